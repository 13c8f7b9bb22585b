using System;
using System.Collections.Generic;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.Menus
{
	/// <summary>
	/// Hands the kernel's menus to the views and the user's choice back to the kernel.
	/// </summary>
	public class MenuAdaptor : UserInteractor, IMenuAdaptor
	{
		private string m_currentVINMask = StringConstants.EMPTY_VIN_MASK;
		private int m_selectedId = -1;

		/// <summary>
		/// Raised when a menu waits for the user.
		/// </summary>
		public event EventHandler<MenuAvailableEventArgs> MenuAvailable;

		/// <summary>
		/// Raised when an item is chosen.
		/// </summary>
		public event EventHandler<MenuSelectedEventArgs> MenuSelected;

		/// <summary>
		/// Gets/sets the current VIN mask.
		/// </summary>
		public string CurrentVINMask
		{
			get { return m_currentVINMask; }
			set { m_currentVINMask = value; }
		}

		/// <summary>
		/// The id of the item chosen last.
		/// </summary>
		public int SelectedId
		{
			get { return m_selectedId; }
		}

		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.Menu = new MenuCallback(OnKernelMenu);
		}

		private int OnKernelMenu(SenderType sender, long menuId, string optionType, string title, string instruction, string[] options, bool[] hasChildren)
		{
			List<MenuItem> items = new List<MenuItem>();
			for (int i = 0; i < options.Length; i++)
			{
				items.Add(new MenuItem(options[i], i, options[i], hasChildren[i]));
			}
			return ShowMenu(sender, new Menu(menuId, optionType, title, instruction, items));
		}

		/// <summary>
		/// Shows a kernel menu and waits for the answer: the chosen item's id, or a MenuResponse
		/// for back or interrupt. Derived adaptors may answer it themselves.
		/// </summary>
		protected virtual int ShowMenu(SenderType sender, Menu menu)
		{
			return WaitForAnswer(new MenuAvailableEventArgs(sender, menu, null, m_currentVINMask, false));
		}

		/// <summary>
		/// Raises MenuAvailable and waits for Select, GoBack or Interrupt.
		/// </summary>
		protected int WaitForAnswer(MenuAvailableEventArgs args)
		{
			return Ask(MenuAvailable, args, (int)MenuResponse.Interrupt);
		}

		/// <summary>
		/// Raises MenuAvailable for a menu the adaptor answers itself.
		/// </summary>
		protected void OnMenuAvailable(MenuAvailableEventArgs args)
		{
			RaiseEvent(MenuAvailable, args);
		}

		/// <summary>
		/// Exits the menu and goes back to the previous menu.
		/// </summary>
		public virtual void GoBack()
		{
			Answer((int)MenuResponse.Back);
		}

		/// <summary>
		/// Interrupts the menu.
		/// </summary>
		public virtual void Interrupt()
		{
			Answer((int)MenuResponse.Interrupt);
		}

		/// <summary>
		/// Chooses an item of the menu.
		/// </summary>
		public virtual void Select(MenuItem selectedMenuItem)
		{
			m_selectedId = selectedMenuItem.Id;
			RaiseEvent(MenuSelected, new MenuSelectedEventArgs(selectedMenuItem));
			Answer(selectedMenuItem.Id);
		}
	}
}
