// STAND-IN: the Xt host's service contracts, written from the module's callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using DortaTro.XtFramework;

namespace BradaVioXt.ServiceInterfaces
{
	/// <summary>Who answers vehicle selection menus: the vehicle document (External), the module itself, or its dialog.</summary>
	public enum VehicleSelectionHandlerMode { External, Builtin, BuiltinDialog, GoBack }

	/// <summary>The broker every part of the module can reach.</summary>
	public static class BrokerRoot
	{
		public static IXtServiceBroker Broker { get; set; }
	}

	/// <summary>
	/// Holds the current vehicle document's vehicle and, while its mode is External, answers
	/// vehicle selection menus from it.
	/// </summary>
	public interface IVehicleSelectionHandler
	{
		VehicleSelectionHandlerMode Mode { get; set; }

		/// <summary>The index of the option that the vehicle names for a menu of this type (a BINOptionType), or -1.</summary>
		int SelectOption(string menuType, IList<string> options);
	}

	/// <summary>The host's font, and its changes.</summary>
	public interface ISSXtFontProvider
	{
		Font Font { get; }
		event EventHandler<FontChangedEventArgs> FontChanged;
	}

	/// <summary>The host's font changed.</summary>
	public class FontChangedEventArgs : EventArgs
	{
	}

	/// <summary>Follows a link to another module's content.</summary>
	public interface INavigationLinkHandler
	{
		bool FollowLink(string linkText);
	}
}

namespace BradaVioXt.ServiceInterfaces.VDoc
{
	/// <summary>The current vehicle document, and its changes.</summary>
	public interface IVDocAccessor
	{
		IVDoc Current { get; }
		bool AcceptChange { set; }
		event EventHandler<VDocEventArgs> VDocChanged;
		event EventHandler<VDocEventArgs> VDocOpened;
	}

	/// <summary>A vehicle document.</summary>
	public interface IVDoc
	{
		ITechview Techview { get; }
	}

	/// <summary>A document's technician view.</summary>
	public interface ITechview
	{
		bool IsDeleted { get; set; }
	}

	/// <summary>Creates, changes, saves and closes vehicle documents.</summary>
	public interface IVDocController
	{
		IVDocWIPRequest CreateVDocWIPRequest(int id, Guid guid, int number, string description, string text1, string text2, string text3);
		void Change(ref IVDocWIPRequest request);
		void Save();
		void Close();
	}

	/// <summary>A request for a work-in-progress document.</summary>
	public interface IVDocWIPRequest
	{
	}

	/// <summary>A vehicle document was opened or changed.</summary>
	public class VDocEventArgs : EventArgs
	{
	}
}

namespace VerusServiceInterfaces.Messaging
{
	/// <summary>The host's messaging service.</summary>
	public interface IVerusServiceMessaging
	{
		void StartLimitedPeriodActivation();
	}
}

namespace Renrizo.BradaVio.ReferenceWebInterfaces
{
	/// <summary>Searches the reference web for a text.</summary>
	public interface IReferenceWebIntegrator
	{
		void LaunchReferenceSearch(string searchText);
	}
}
