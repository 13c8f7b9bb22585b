using System;
using System.Collections.Generic;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.Menus
{
	/// <summary>
	/// A menu is waiting for the user.
	/// </summary>
	public class MenuAvailableEventArgs : EventArgs
	{
		private readonly SenderType m_senderType;
		private readonly Menu m_menu;
		private readonly List<MenuItem> m_selectedItem;
		private readonly string m_vinMask;
		private readonly bool m_showCloseButton;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		/// <param name="senderType">Who raised the menu.</param>
		/// <param name="menu">The menu.</param>
		/// <param name="selectedItem">The items already chosen for it (by a filter), or null.</param>
		/// <param name="vinMask">The VIN known so far.</param>
		/// <param name="showCloseButton">Whether the menu may be closed without a choice.</param>
		public MenuAvailableEventArgs(SenderType senderType, Menu menu, List<MenuItem> selectedItem, string vinMask, bool showCloseButton)
		{
			m_senderType = senderType;
			m_menu = menu;
			m_selectedItem = selectedItem;
			m_vinMask = vinMask;
			m_showCloseButton = showCloseButton;
		}

		/// <summary>
		/// Who raised the menu.
		/// </summary>
		public SenderType SenderType
		{
			get { return m_senderType; }
		}

		/// <summary>
		/// The menu.
		/// </summary>
		public Menu Menu
		{
			get { return m_menu; }
		}

		/// <summary>
		/// The items already chosen for the menu (by a filter), or null.
		/// </summary>
		public List<MenuItem> SelectedItem
		{
			get { return m_selectedItem; }
		}

		/// <summary>
		/// The VIN known so far.
		/// </summary>
		public string VINMask
		{
			get { return m_vinMask; }
		}

		/// <summary>
		/// Whether the menu may be closed without a choice.
		/// </summary>
		public bool ShowCloseButton
		{
			get { return m_showCloseButton; }
		}
	}

	/// <summary>
	/// An item of the menu was chosen.
	/// </summary>
	public class MenuSelectedEventArgs : EventArgs
	{
		private readonly MenuItem m_menuItem;

		public MenuSelectedEventArgs(MenuItem menuItem)
		{
			m_menuItem = menuItem;
		}

		/// <summary>
		/// The chosen item.
		/// </summary>
		public MenuItem MenuItem
		{
			get { return m_menuItem; }
		}
	}
}
