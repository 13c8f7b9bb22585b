// STAND-IN: the Xt host's plain services (broker, licence, font, vehicle document, vehicle
// selection, trial messaging, reference search), just enough for the module and the example host.
// What a service "records" is one line on Console.Out, e.g. "[ReferenceSearch] P0300".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DortaTro.XtFramework;
using BradaVioXt.ServiceInterfaces;
using BradaVioXt.ServiceInterfaces.VDoc;
using Renrizo.BradaVio.ReferenceWebInterfaces;
using VerusServiceInterfaces.Messaging;

namespace XtHost
{
	/// <summary>
	/// Hands out the services added to it.
	/// </summary>
	internal class ServiceBroker : IXtServiceBroker
	{
		private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

		/// <summary>
		/// Adds (or replaces) the service of a type.
		/// </summary>
		public void Add(Type serviceType, object service)
		{
			m_services[serviceType] = service;
		}

		/// <summary>
		/// The service of the type, or null.
		/// </summary>
		public object GetService(Type serviceType)
		{
			object service;
			m_services.TryGetValue(serviceType, out service);
			return service;
		}
	}

	/// <summary>
	/// The licence service. It always refuses: its token carries no signature.
	/// </summary>
	internal class AuthorizationService : IXtAuthorization
	{
		/// <summary>
		/// Refuses the feature.
		/// </summary>
		public IXtAuthenticationToken IsFeatureAuthorized(string featureName, Version version, string challenge)
		{
			Console.WriteLine("[Authorization] refused " + featureName + " " + version);
			return new RefusedToken();
		}

		private class RefusedToken : IXtAuthenticationToken
		{
			public string authenticationSignature
			{
				get { return null; }
			}
		}
	}

	/// <summary>
	/// The host's font; ChangeFont raises FontChanged.
	/// </summary>
	internal class FontProvider : ISSXtFontProvider
	{
		private Font m_font = Control.DefaultFont;

		/// <summary>
		/// Raised after the font changed.
		/// </summary>
		public event EventHandler<FontChangedEventArgs> FontChanged;

		/// <summary>
		/// The host's font.
		/// </summary>
		public Font Font
		{
			get { return m_font; }
		}

		/// <summary>
		/// Sets the font and raises FontChanged.
		/// </summary>
		public void ChangeFont(Font font)
		{
			m_font = font;
			if (FontChanged != null)
			{
				FontChanged(this, new FontChangedEventArgs());
			}
		}
	}

	/// <summary>
	/// A vehicle document: its vehicle (BINOptionType level to value, e.g. YEAR=2010) and description.
	/// </summary>
	internal class VDoc : IVDoc, ITechview
	{
		public VDoc(string description, Dictionary<string, string> vehicle)
		{
			Description = description;
			Vehicle = vehicle;
		}

		public string Description { get; private set; }

		public Dictionary<string, string> Vehicle { get; private set; }

		public ITechview Techview
		{
			get { return this; }
		}

		public bool IsDeleted { get; set; }
	}

	/// <summary>
	/// A request for a work-in-progress document.
	/// </summary>
	internal class VDocWIPRequest : IVDocWIPRequest
	{
		public VDocWIPRequest(string description)
		{
			Description = description;
		}

		public string Description { get; private set; }
	}

	/// <summary>
	/// The vehicle documents: which one is current; opening, changing, saving and closing one.
	/// While AcceptChange is false every change is refused (ignored and logged).
	/// </summary>
	internal class VDocService : IVDocAccessor, IVDocController
	{
		private bool m_acceptChange = true;

		public event EventHandler<VDocEventArgs> VDocChanged;
		public event EventHandler<VDocEventArgs> VDocOpened;

		/// <summary>
		/// The current document, or null.
		/// </summary>
		public IVDoc Current { get; private set; }

		/// <summary>
		/// Whether a change of document is accepted now.
		/// </summary>
		public bool AcceptChange
		{
			set { m_acceptChange = value; }
		}

		/// <summary>
		/// Opens a document for the vehicle and raises VDocOpened.
		/// </summary>
		public void OpenDocument(string description, Dictionary<string, string> vehicle)
		{
			SetCurrent(new VDoc(description, vehicle), VDocOpened);
		}

		/// <summary>
		/// Makes a document for the vehicle current and raises VDocChanged.
		/// </summary>
		public void ChangeDocument(string description, Dictionary<string, string> vehicle)
		{
			SetCurrent(new VDoc(description, vehicle), VDocChanged);
		}

		public IVDocWIPRequest CreateVDocWIPRequest(int id, Guid guid, int number, string description, string text1, string text2, string text3)
		{
			return new VDocWIPRequest(description);
		}

		/// <summary>
		/// Makes the request's work-in-progress document (no vehicle) current and raises VDocChanged.
		/// </summary>
		public void Change(ref IVDocWIPRequest request)
		{
			SetCurrent(new VDoc(((VDocWIPRequest)request).Description, new Dictionary<string, string>()), VDocChanged);
		}

		public void Save()
		{
			Console.WriteLine("[VDoc] saved " + Describe());
		}

		public void Close()
		{
			Console.WriteLine("[VDoc] closed " + Describe());
			Current = null;
		}

		private void SetCurrent(VDoc document, EventHandler<VDocEventArgs> handler)
		{
			if (!m_acceptChange)
			{
				Console.WriteLine("[VDoc] change to " + document.Description + " refused: the module does not accept changes now");
				return;
			}

			Current = document;
			Console.WriteLine("[VDoc] current: " + document.Description);
			if (handler != null)
			{
				handler(this, new VDocEventArgs());
			}
		}

		private string Describe()
		{
			VDoc current = Current as VDoc;
			return current == null ? "(none)" : current.Description + (current.IsDeleted ? " (deleted)" : "");
		}
	}

	/// <summary>
	/// Answers vehicle selection menus from the current document's vehicle while Mode is External.
	/// </summary>
	internal class VehicleSelectionHandler : IVehicleSelectionHandler
	{
		private readonly VDocService m_documents;

		public VehicleSelectionHandler(VDocService documents)
		{
			m_documents = documents;
		}

		public VehicleSelectionHandlerMode Mode { get; set; }

		/// <summary>
		/// The index of the option equal to the vehicle's value for the menu's level, or -1.
		/// </summary>
		public int SelectOption(string menuType, IList<string> options)
		{
			VDoc document = m_documents.Current as VDoc;
			string value;
			if (Mode != VehicleSelectionHandlerMode.External || document == null || menuType == null || !document.Vehicle.TryGetValue(menuType, out value))
			{
				return -1;
			}
			return options.IndexOf(value);
		}
	}

	/// <summary>
	/// Trial messaging: records that a limited period activation was asked for.
	/// </summary>
	internal class VerusServiceMessaging : IVerusServiceMessaging
	{
		public void StartLimitedPeriodActivation()
		{
			Console.WriteLine("[Messaging] StartLimitedPeriodActivation");
		}
	}

	/// <summary>
	/// Reference search: records the text it was given.
	/// </summary>
	internal class ReferenceWebIntegrator : IReferenceWebIntegrator
	{
		public void LaunchReferenceSearch(string searchText)
		{
			Console.WriteLine("[ReferenceSearch] " + searchText);
		}
	}
}
