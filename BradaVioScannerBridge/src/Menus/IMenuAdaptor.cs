using System;

namespace BradaVio.ScannerBridge.Menus
{
	/// <summary>
	/// Adaptor to influence how menus are dispalyed and navigated-
	/// used by reference in the client application as a way of extending
	/// functionality such as filtering.
	/// </summary>
	public interface IMenuAdaptor
	{
		/// <summary>
		/// Gets/sets the current VIN mask.
		/// </summary>
		string CurrentVINMask { get; set; }

		/// <summary>
		/// Event handler that raises when the menu is available.
		/// </summary>
		event EventHandler<MenuAvailableEventArgs> MenuAvailable;
		
		/// <summary>
		/// Event handler that raises when the menu is selected.
		/// </summary>
		event EventHandler<MenuSelectedEventArgs> MenuSelected;

		/// <summary>
		/// Exits the menu and goes back to the previous menu
		/// </summary>
		void GoBack();

		/// <summary>
		/// Interrupt the troubleshooter.
		/// </summary>
		void Interrupt();

		/// <summary>
		/// Returns the ID of the selected menu item by first retrieving it from the scanner using the 
		/// API and then releases the menu back to the state machine.
		/// </summary>
		/// <param name="selectedMenuItem">.</param>
		void Select(MenuItem selectedMenuItem);

		/// <summary>
		/// The currently selected ID.
		/// </summary>
		int SelectedId { get; }
	}
}
