using System;
using System.Linq;
using BradaVio.ScannerBridge.Menus;
using BradaVio.ScannerBridge.Messages;
using BradaVio.ScannerBridge.Codes;
using BradaVio.ScannerBridge.DTCs;
using BradaVio.ScannerBridge.VinSummary;
using BradaVio.ScannerBridge.LegacyDisplay;
using System.ComponentModel;
using BradaVio.Interfaces.Troubleshooter;
using BradaVio.Interfaces.Scanner;

namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Description of methods exported from bridge.
	/// </summary>
	/// <remarks>
	/// To be used by the client application to create an instance of the bridge 
	/// used to access the methods of the ShopStrem internals.
	/// </remarks>
	public interface IScanner
	{		
		/// <summary>
		/// Retrieves the troubleshooter's bridge
		/// </summary>
		/// <returns></returns>
		ITroubleshooterBridge GetTroubleshooterBridge();

		/// <summary>
		/// Disables the classes exposed by this adaptor.
		/// </summary>
		void Shutdown();

		/// <summary>
		/// Initializes the SMK.
		/// </summary>
		InitReturnCodes Init(string binFileName);

		/// <summary>
		/// Adaptor to influence the behaviour of the busy notification
		/// </summary>
		BusyNotificationAdaptor BusyNotificationAdaptor { get; }

		/// <summary>
		/// Adaptor for interacting with the LCD.
		/// </summary>
		LCDAdaptor LCDAdaptor { get; }

		/// <summary>
		/// Adaptor for interacting with the LEDs.
		/// </summary>
		LEDAdaptor LEDAdaptor { get; }		

		/// <summary>
		/// Raised when the vector list has been loaded and provides notification
		/// of progress.
		/// </summary>
		event System.EventHandler<DatabaseLoadingEventArgs> LoadingDatabaseStarted;

		/// <summary>
		///  Raised when loading of the databse once the loading has finished.
		/// </summary>
		event System.EventHandler<UserInteractorEventArgs> LoadingDatabaseFinished;

		/// <summary>
		/// Maintains the current synchronization target for the bridge. This value
		/// is set by the user of the bridge.
		/// </summary>
		ISynchronizeInvoke Synchronizer { set; }

		/// <summary>
		/// Information about displaying messages, notices, questions and confirmations
		/// </summary>
		MessageAdaptor MessageAdaptor { get; }

		/// <summary>
		/// Used for responsing to progress notifications.
		/// </summary>
		ProgressAdaptor ProgressAdaptor { get; }

		/// <summary>
		/// Gets/Sets the menu interactions, at the moment it does not affect bridge too much
		/// </summary>
		MenuAdaptor MenuAdaptor { get; set; }

		/// <summary>
		/// Raised when the bridge is entering the state machine
		/// </summary>
		event EventHandler<StateMachineEntryExitEventArgs> EnteringStateMachine;

		/// <summary>
		/// Raised when the bridge is leaving the state machine
		/// </summary>
		event EventHandler<StateMachineEntryExitEventArgs> LeavingStateMachine;

		/// <summary>
		/// Gets the adaptor for displaying and interacting with code lists.
		/// </summary>
		CodeListAdaptor CodeListAdaptor { get; }

		/// <summary>
		/// Gets the adaptor for displaying and interacting with VIN summary.
		/// </summary>
		VINSummaryAdaptor VINSummaryAdaptor { get; }

		/// <summary>
		/// Sets the settings adaptor.
		/// </summary>
		IScannerSettings ScannerSettings { set; }

		/// <summary>
		/// Raised when the UI should setup any UI items that it needs to
		/// since the vector list has now been loaded into the bridge and
		/// the body of the bridge has been initialised
		/// </summary>
		event System.EventHandler<UserInteractorEventArgs> InitialiseTroubleshooterUI;

		/// <summary>
		/// Raised when the ScannerManagerIdentifies that it cannot communicate 
		/// with the Scanner Hardware any more and hence this client application
		/// should shutdown gracefully.
		/// </summary>
		event System.EventHandler<System.EventArgs> ScannerHardwareDisconnected;

		/// <summary>
		/// adaptor for interacting with the dtc status requests on troubleshooter
		/// </summary>
		DTCStatusAdaptor DTCStatusAdaptor { get; }
	}
}
