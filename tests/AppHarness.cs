using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BradaVio.Interfaces.Module;
using BradaVio.ScannerApp;
using BradaVio.ScannerBridge.Menus;
using BradaVio.ScannerBridge.Messages;
using BradaVioXt.ServiceInterfaces;
using BradaVioXt.ServiceInterfaces.VDoc;
using XtHost;
using Menu = BradaVio.ScannerBridge.Menus.Menu;
using Xunit;

namespace Scanner.Tests
{
	/// <summary>
	/// The module in the example host, as the host program joins them, on a UI thread of its own.
	/// Message boxes are answered by Answer and recorded in Messages; the kernel's menus and
	/// messages are recorded as they are offered. Each test gets a fresh scan tool state (with the
	/// shipped firmware installed) and breadcrumb log.
	/// </summary>
	internal sealed class AppHarness : IDisposable, IMessageBoxProvider
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		public readonly ServiceBroker Broker;
		public readonly VDocService Documents;
		public readonly HostWindow Host;
		public readonly TechWipMainSolo TechWip = new TechWipMainSolo();
		public readonly XtScannerControl Scanner;
		public readonly List<string> Messages = new List<string>();
		public readonly List<MenuAvailableEventArgs> Menus = new List<MenuAvailableEventArgs>();
		public readonly List<ScannerMessage> KernelMessages = new List<ScannerMessage>();
		public Func<string, DialogResult> Answer = delegate { return DialogResult.OK; };

		/// <summary>
		/// Runs the test on a new STA thread with a fresh harness, and rethrows what it threw.
		/// </summary>
		public static void Run(Action<AppHarness> test)
		{
			Exception failure = null;
			Thread thread = new Thread(delegate()
			{
				try
				{
					using (AppHarness harness = new AppHarness())
					{
						test(harness);
					}
				}
				catch (Exception e)
				{
					failure = e;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (failure != null)
			{
				throw new Exception("The test failed on the UI thread", failure);
			}
		}

		private AppHarness()
		{
			Directory.CreateDirectory(Folder);
			Environment.SetEnvironmentVariable("SCANNER_TOOL_STATE", Path.Combine(Folder, "tool.state"));
			Environment.SetEnvironmentVariable("XT_BREADCRUMB_LOG", Path.Combine(Folder, "breadcrumbs.log"));
			File.WriteAllText(Path.Combine(Folder, "tool.state"), "firmware=3.2.1\n");
			// The test host is not the program, so the sample VAT Files are found through the setting.
			BradaVio.ScannerApp.Properties.Settings.Default.PrimaryVATFileFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VAT Files");

			Broker = Program.CreateBroker();
			BrokerRoot.Broker = Broker;
			Documents = (VDocService)Broker.GetService(typeof(IVDocAccessor));
			Host = new HostWindow(Broker);
			Host.Show();
			Host.AddModule(TechWip);

			XmlElement config = new XmlDocument().CreateElement("module");
			config.SetAttribute("Name", "Scanner");
			config.SetAttribute("Title", "Scanner");
			Scanner = new XtScannerControl(Broker, config);
			UIBase.MessageBoxProvider = this;
			Host.AddModule(Scanner);

			Bridge.MenuAdaptor.MenuAvailable += delegate(object sender, MenuAvailableEventArgs e) { Menus.Add(e); };
			Bridge.MessageAdaptor.MessageAvailable += delegate(object sender, MessageAvailableEventArgs e) { KernelMessages.Add(e.Message); };
		}

		/// <summary>
		/// The module's bridge.
		/// </summary>
		public BradaVio.ScannerBridge.Scanner Bridge
		{
			get { return Field<BradaVio.ScannerBridge.Scanner>(Scanner, "m_scanner"); }
		}

		/// <summary>
		/// A private field of the module's parts, as the program sees it.
		/// </summary>
		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		/// <summary>
		/// Opens a vehicle document for the vehicle (level=value pairs such as "YEAR=2010") and
		/// switches to the scanner.
		/// </summary>
		public void EnterWithVehicle(params string[] vehicle)
		{
			Dictionary<string, string> levels = new Dictionary<string, string>();
			foreach (string level in vehicle)
			{
				levels.Add(level.Split('=')[0], level.Split('=')[1]);
			}
			Documents.OpenDocument("Test vehicle", levels);
			Assert.True(Host.ActivateModule(Scanner));
		}

		/// <summary>
		/// Pumps the UI until the condition holds (10 s at most).
		/// </summary>
		public void Until(Func<bool> condition, string what)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!condition())
			{
				Assert.True(DateTime.Now < end, "timed out waiting for " + what + "; message boxes: " + string.Join(" | ", Messages) + "; menus: " + string.Join(" | ", Menus.ConvertAll(e => e.Menu.Title)));
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// The next menu offered whose title is the given one.
		/// </summary>
		public Menu WaitForMenu(string title)
		{
			Until(() => Menus.Exists(e => e.Menu.Title == title), "the menu " + title);
			MenuAvailableEventArgs offered = Menus.FindLast(e => e.Menu.Title == title);
			Menus.Clear();
			return offered.Menu;
		}

		/// <summary>
		/// Chooses an option of a menu, as the menu views do.
		/// </summary>
		public void Choose(Menu menu, string option)
		{
			Bridge.MenuAdaptor.Select(menu.MenuItems.Find(item => item.OptionDescription == option));
		}

		/// <summary>
		/// Runs the action on the first form of the type that opens, from inside its modal loop.
		/// </summary>
		public void WhenShown<T>(Action<T> action) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is T && form.Visible)
					{
						timer.Stop();
						action((T)form);
						return;
					}
				}
			};
			timer.Start();
		}

		public DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Messages.Add(caption + ": " + text);
			return Answer(text);
		}

		public DialogResult ShowMessageBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return ShowMessageBox(text, null, buttons, icon);
		}

		public DialogResult ShowMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return ShowMessageBox(text, caption, buttons, icon);
		}

		public void Dispose()
		{
			Bridge.Shutdown();
			Host.Dispose();
			Directory.Delete(Folder, true);
		}
	}
}
