using System;
using System.Collections.Concurrent;
using System.IO;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Menus;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scanner.Tests
{
	/// <summary>
	/// Runs a test database through the bridge and the stand-in kernel, collecting the adaptors'
	/// events so a test can answer them as the views would. Each test gets a fresh scan tool state.
	/// </summary>
	internal sealed class BridgeHarness : IDisposable, IMenuAdaptorFactory
	{
		private readonly BlockingCollection<EventArgs> m_events = new BlockingCollection<EventArgs>();
		public readonly BradaVio.ScannerBridge.Scanner Scanner;
		public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		public BridgeHarness()
		{
			Directory.CreateDirectory(Folder);
			Environment.SetEnvironmentVariable("SCANNER_TOOL_STATE", Path.Combine(Folder, "tool.state"));
			Scanner = new BradaVio.ScannerBridge.Scanner(this);
			Scanner.MenuAdaptor.MenuAvailable += (s, e) => m_events.Add(e);
		}

		public MenuAdaptor CreateMenuAdaptor()
		{
			return new MenuAdaptor();
		}

		/// <summary>
		/// Starts the test database and returns its first menu.
		/// </summary>
		public Menu Start(string database = "Bridge.xml")
		{
			Assert.Equal(InitReturnCodes.Success, Scanner.Init(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", database)));
			return Next<MenuAvailableEventArgs>().Menu;
		}

		/// <summary>
		/// The next event the adaptors raised, which must be of the given type.
		/// </summary>
		public T Next<T>() where T : EventArgs
		{
			EventArgs e;
			Assert.True(m_events.TryTake(out e, 10000), "no event from the kernel");
			return Assert.IsType<T>(e);
		}

		/// <summary>
		/// Chooses the named option of the menu now waiting.
		/// </summary>
		public void Choose(Menu menu, string option)
		{
			Scanner.MenuAdaptor.Select(menu.MenuItems.Find(item => item.OptionDescription == option));
		}

		public void Dispose()
		{
			Scanner.Shutdown();
			Directory.Delete(Folder, true);
		}
	}
}
