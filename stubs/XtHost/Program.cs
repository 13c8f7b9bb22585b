// STAND-IN: the example host program. It does the Xt module host's part and no more: builds the
// broker with the stand-in services, creates the modules named in XtHost.modules.xml as a host
// does, and shows them in the host window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DortaTro.XtFramework;
using BradaVioXt.ServiceInterfaces;
using BradaVioXt.ServiceInterfaces.VDoc;
using Renrizo.BradaVio.ReferenceWebInterfaces;
using VerusServiceInterfaces.Messaging;

namespace XtHost
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			ServiceBroker broker = CreateBroker();
			BrokerRoot.Broker = broker;

			HostWindow window = new HostWindow(broker);
			window.AddModule(new TechWipMainSolo());
			foreach (IXtModule module in LoadModules(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XtHost.modules.xml"), broker))
			{
				window.AddModule(module);
				if (window.StartModule == null)
				{
					window.StartModule = module;
				}
			}
			Application.Run(window);
		}

		/// <summary>
		/// A broker holding every stand-in service (the window adds itself as IXtModuleHost).
		/// </summary>
		internal static ServiceBroker CreateBroker()
		{
			ServiceBroker broker = new ServiceBroker();
			VDocService documents = new VDocService();
			broker.Add(typeof(IXtAuthorization), new AuthorizationService());
			broker.Add(typeof(ISSXtFontProvider), new FontProvider());
			broker.Add(typeof(IVDocAccessor), documents);
			broker.Add(typeof(IVDocController), documents);
			broker.Add(typeof(IVehicleSelectionHandler), new VehicleSelectionHandler(documents));
			broker.Add(typeof(IVerusServiceMessaging), new VerusServiceMessaging());
			broker.Add(typeof(IReferenceWebIntegrator), new ReferenceWebIntegrator());
			return broker;
		}

		/// <summary>
		/// Creates each module the file names (&lt;module assembly="..." type="..." Name="..." Title="..."/&gt;)
		/// through its constructor (IXtServiceBroker broker, XmlElement config).
		/// </summary>
		internal static List<IXtModule> LoadModules(string modulesFile, IXtServiceBroker broker)
		{
			List<IXtModule> modules = new List<IXtModule>();
			XmlDocument document = new XmlDocument();
			document.Load(modulesFile);
			foreach (XmlElement config in document.DocumentElement.SelectNodes("module"))
			{
				Assembly assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(modulesFile), config.GetAttribute("assembly")));
				Type type = assembly.GetType(config.GetAttribute("type"), true);
				modules.Add((IXtModule)Activator.CreateInstance(type, broker, config));
			}
			return modules;
		}
	}
}
