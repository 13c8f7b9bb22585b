/*
 * Drives the scanner module inside a host that AppHarness.Run builds, acting as a user or the host
 * would and checking the module's menus, messages, active module and vehicle document. Shared
 * helpers install dialog answers and popup handlers before the step that shows them, walk the
 * vehicle selection to the Functions menu, read private state by reflection and let time pass.
 * Some tests write tool.state in the harness folder first, so the tool's connection or firmware is
 * set before the module reads it. The last test calls the troubleshooter loader directly, with no
 * host.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BradaVio.Interfaces.Troubleshooter;
using BradaVio.ScannerApp;
using BradaVioXt.ServiceInterfaces;
using BradaVioXt.XtUtilities;
using DortaTro.XtFramework;
using Microsoft.Win32;
using XtHost;
using Xunit;
using Settings = BradaVio.ScannerApp.Properties.Settings;

namespace Scanner.Tests
{
	/// <summary>
	/// The module's shell in the example host: licence, entering and leaving, OBD Direct, vehicle
	/// document changes, closing, font, the tool disconnected, About, breadcrumbs, power events and
	/// the troubleshooter loader.
	/// </summary>
	public class AppShellTests
	{
		/// <summary>
		/// Vehicle document lines in KEY=value form naming manufacturer, year and fuel, so entering
		/// with them goes past those three menus without a manual choice.
		/// </summary>
		private static readonly string[] Petrol = { "MANUFACTURER=EOBD / OBD II", "YEAR=2001 onwards", "ENGINE=Petrol" };

		/// <summary>
		/// Takes the selection from the ECU menu (a popup) to the Functions menu: the engine ECU is
		/// chosen as a click does and the vehicle details are confirmed with Yes.
		/// </summary>
		private static void ToFunctions(AppHarness h)
		{
			// Both handlers must be in place before the step that leads to the ECU popup; the load
			// question is answered Yes and any other message box OK.
			h.Answer = text => text.StartsWith("Do you want to load") ? DialogResult.Yes : DialogResult.OK;
			// Choose is not public, so it is invoked by reflection on the popup's first child
			// control with index 0, the first entry.
			h.WhenShown<PopupMenuForm>(popup => typeof(MenuControl).GetMethod("Choose", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup.Controls[0], new object[] { 0 }));
		}

		// From the Manufacturer menu to Functions, choosing EOBD petrol by hand.
		private static BradaVio.ScannerBridge.Menus.Menu ByHandToFunctions(AppHarness h, BradaVio.ScannerBridge.Menus.Menu manufacturer)
		{
			// Each choice is made on the menu that WaitForMenu returns for the title that should
			// come next.
			h.Choose(manufacturer, "EOBD / OBD II");
			h.Choose(h.WaitForMenu("Model Year"), "2001 onwards");
			h.Choose(h.WaitForMenu("Fuel Type"), "Petrol");
			ToFunctions(h);
			return h.WaitForMenu("Functions");
		}

		/// <summary>
		/// Tests poll this to know the kernel is running, for example after Live Data is chosen.
		/// </summary>
		private static bool Communicates(AppHarness h)
		{
			return AppHarness.Field<int>(h.Scanner, "m_executingStateMachineCount") > 0;
		}

		private static VehicleSelectionHandlerMode SelectionMode(AppHarness h)
		{
			// Tests compare the mode of the selection service that the host's broker hands out
			// with BuiltinDialog.
			return ((IVehicleSelectionHandler)h.Broker.GetService(typeof(IVehicleSelectionHandler))).Mode;
		}

		private static void Pump(AppHarness h, int milliseconds)
		{
			// The condition turns true only once the given milliseconds have passed, so h.Until
			// lets that much time go by; tests use it before asserting that no menu appeared.
			System.DateTime end = System.DateTime.Now.AddMilliseconds(milliseconds);
			h.Until(() => System.DateTime.Now > end, "time to pass");
		}

		[Fact]
		public void WithoutALicenceTheModuleWarnsAndOffersOnlyEobd()
		{
			AppHarness.Run(h =>
			{
				// The licence warning is collected before the module is ever entered.
				Assert.Contains(h.Messages, m => m.StartsWith("Scanner Authentication: You do not have a valid license"));
				h.EnterWithVehicle("YEAR=2010");
				// A document with only YEAR=2010 leaves the Manufacturer menu open, and without a
				// licence its one entry is EOBD / OBD II.
				Assert.Equal(new[] { "EOBD / OBD II" }, h.WaitForMenu("Manufacturer").MenuItems.ConvertAll(i => i.OptionDescription));
			});
		}

		[Fact]
		public void WithoutAVatFolderTheDatabaseFilesAreNotFound()
		{
			AppHarness.Run(h =>
			{
				// Both folders point at a subfolder that is never created, so the database is not
				// found and no menu is offered.
				Settings.Default.PrimaryVATFileFolder = Path.Combine(h.Folder, "none");
				Settings.Default.SecondaryVATFileFolder = Path.Combine(h.Folder, "none");
				try
				{
					h.EnterWithVehicle(Petrol);
					Assert.Contains("Database Files Not Found: Unable to locate the database files", h.Messages);
					Assert.Empty(h.Menus);
				}
				finally
				{
					Settings.Default.SecondaryVATFileFolder = "VAT Files";
				}
			});
		}

		[Fact]
		public void EnteringWithoutAVehicleDocumentIsRefusedAndWithOneTheSelectionStarts()
		{
			AppHarness.Run(h =>
			{
				// With no current vehicle document, activation returns false and TechWip stays
				// active.
				Assert.False(h.Host.ActivateModule(h.Scanner));
				Assert.Same(h.TechWip, h.Host.ActiveModule);
				Assert.Contains("Scanner: You must select a Vehicle ID prior to using the diagnostic tools.", h.Messages);
				h.EnterWithVehicle(Petrol);
				Assert.Same(h.Scanner, h.Host.ActiveModule);
				ToFunctions(h);
				h.WaitForMenu("Functions");
			});
		}

		[Fact]
		public void ObdDirectEntersWithItsOwnDocumentAndLeavesOnlyTowardsTechWipMainSolo()
		{
			AppHarness.Run(h =>
			{
				OtherModule other = new OtherModule();
				h.Host.AddModule(other);
				// OBD Direct creates its own document described as OBDII/EOBD, so none is needed
				// beforehand.
				h.Scanner.LaunchScannerDirectObdMode();
				Assert.Same(h.Scanner, h.Host.ActiveModule);
				Assert.Equal("OBDII/EOBD", ((VDoc)h.Documents.Current).Description);
				h.WaitForMenu("Manufacturer");

				Assert.False(h.Host.ActivateModule(other));
				Assert.Contains(": You must select Vehicle ID to exit OBD Direct mode.", h.Messages);
				VDoc direct = (VDoc)h.Documents.Current;
				// Leaving towards TechWip is allowed; it deletes the OBD Direct document and
				// leaves no current document.
				Assert.True(h.Host.ActivateModule(h.TechWip));
				Assert.Null(h.Documents.Current);
				Assert.True(direct.IsDeleted);

				// Out of OBD Direct mode, entering asks for a vehicle document again.
				Assert.False(h.Host.ActivateModule(h.Scanner));
			});
		}

		[Fact]
		public void TheHostsVehicleMenuGoesToTechWipMainSoloFirstSoObdDirectDeletesOnlyItsOwnDocument()
		{
			AppHarness.Run(h =>
			{
				h.Scanner.LaunchScannerDirectObdMode();
				VDoc direct = (VDoc)h.Documents.Current;
				h.WaitForMenu("Manufacturer");
				// Clicks the first entry under the host's open vehicle menu, reached through its
				// private field.
				AppHarness.Field<ToolStripMenuItem>(h.Host, "m_openVehicleToolStripMenuItem").DropDownItems[0].PerformClick();
				Assert.Same(h.TechWip, h.Host.ActiveModule);
				Assert.True(direct.IsDeleted);
				// Only the OBD Direct document is deleted; the one the menu opened stays current,
				// so the scanner can be entered again.
				Assert.False(((VDoc)h.Documents.Current).IsDeleted);
				Assert.True(h.Host.ActivateModule(h.Scanner));
				h.WaitForMenu("Manufacturer");
				// The side-by-side view's Clear All button restarts the selection at Manufacturer.
				AppHarness.Field<Button>(AppHarness.Field<SideBySideMenuView>(h.Scanner, "m_sideBySideMenuView"), "m_clearAllButton").PerformClick();
				h.WaitForMenu("Manufacturer");
			});
		}

		[Fact]
		public void WhileTheKernelCommunicatesClosingLeavingAndDocumentChangesAreRefusedAndResumeWarns()
		{
			AppHarness.Run(h =>
			{
				SystemSuspensionFilter filter = AppHarness.Field<SystemSuspensionFilter>(h.Scanner, "m_suspensionFilter");
				h.Scanner.LaunchScannerDirectObdMode();
				BradaVio.ScannerBridge.Menus.Menu functions = ByHandToFunctions(h, h.WaitForMenu("Manufacturer"));
				// A resume while nothing is communicating produces no suspend warning.
				filter.OnPowerModeChanged(null, new PowerModeChangedEventArgs(PowerModes.Resume));
				Assert.Empty(h.Messages.FindAll(m => m.Contains("suspended")));
				h.Choose(functions, "Live Data");
				// The refusals below must happen mid-communication, so the test waits for the
				// state machine count to rise.
				h.Until(() => Communicates(h), "live data");

				h.Host.Close();
				// Close is refused: the host form stays visible and the busy message is shown.
				Assert.True(h.Host.Visible);
				Assert.Contains("Scanner: Scanner is currently communicating with hardware." + System.Environment.NewLine + "Please complete the current task before continuing.", h.Messages);
				Assert.False(h.Host.ActivateModule(h.TechWip));
				Assert.Contains(": You cannot exit OBD Direct mode while Scanner is communicating.", h.Messages);
				// While communicating the change is ignored and the OBD Direct document stays
				// current.
				h.Documents.ChangeDocument("Other", new System.Collections.Generic.Dictionary<string, string>());
				Assert.Equal("OBDII/EOBD", ((VDoc)h.Documents.Current).Description);
				filter.OnPowerModeChanged(null, new PowerModeChangedEventArgs(PowerModes.Resume));
				Assert.Contains(h.Messages, m => m.StartsWith("Scanner: Scanner has detected that you suspended the computer whilst it was communicating"));
			});
		}

		[Fact]
		public void AVehicleDocumentChangeRestartsSelectionOnTheNextActivate()
		{
			AppHarness.Run(h =>
			{
				// The document names only the manufacturer, so the selection stops at Model Year.
				h.EnterWithVehicle("MANUFACTURER=EOBD / OBD II");
				h.WaitForMenu("Model Year");
				Assert.True(h.Host.ActivateModule(h.TechWip));
				h.Documents.ChangeDocument("Petrol", new System.Collections.Generic.Dictionary<string, string> { { "MANUFACTURER", "EOBD / OBD II" }, { "YEAR", "2001 onwards" } });
				// With the scanner inactive, the new document offers no menu even after 300 ms.
				Pump(h, 300);
				Assert.Empty(h.Menus);
				Assert.True(h.Host.ActivateModule(h.Scanner));
				// On activation the selection restarts from the new document, which already names
				// the year, so it stops at Fuel Type.
				h.WaitForMenu("Fuel Type");

				// Without a change, activating again goes on where it was.
				Assert.True(h.Host.ActivateModule(h.TechWip));
				Assert.True(h.Host.ActivateModule(h.Scanner));
				Pump(h, 300);
				Assert.Empty(h.Menus);
			});
		}

		[Fact]
		public void TheHostsFontChangeReachesTheModuleWithItsWarning()
		{
			AppHarness.Run(h =>
			{
				FontProvider fonts = (FontProvider)h.Broker.GetService(typeof(ISSXtFontProvider));
				// The change goes through the host's font service, not through the module.
				fonts.ChangeFont(new Font(FontFamily.GenericSansSerif, 14f));
				Assert.Contains("Warning: Some changes may not take effect until you restart the application", h.Messages);
				Assert.Equal(14f, h.Scanner.Font.Size);
			});
		}

		[Fact]
		public void TheDisconnectStepOffersTheRestartDialogAndRetryChecksTheFirmwareAndRunsAgainToAnIdleThatCanClose()
		{
			AppHarness.Run(h =>
			{
				h.EnterWithVehicle(Petrol);
				ToFunctions(h);
				bool asked = false;
				// The handler makes the tool report firmware 1.0 before answering Retry, so the
				// retried check reports a mismatch.
				h.WhenShown<NoScannerHardwareConnectionDialog>(d =>
				{
					asked = true;
					File.WriteAllText(Path.Combine(h.Folder, "tool.state"), "firmware=1.0\n");
					d.DialogResult = DialogResult.Retry;
				});
				h.Choose(h.WaitForMenu("Functions"), "Disconnect Tool");
				h.Until(() => asked, "the restart dialog");
				Assert.Contains(h.Messages, m => m.Contains("The firmware on your Scanner hardware device does not match"));
				BradaVio.ScannerBridge.Menus.Menu manufacturer = h.WaitForMenu("Manufacturer");
				// After Retry the selection does not fall back to the built-in dialog.
				Assert.NotEqual(VehicleSelectionHandlerMode.BuiltinDialog, SelectionMode(h));
				ByHandToFunctions(h, manufacturer);
				Assert.True(h.Scanner.CanClose);
			});
		}

		[Fact]
		public void AToolNotConnectedAtInitOffersTheRestartDialogAndItsOtherAnswerSelectsBuiltin()
		{
			AppHarness.Run(h =>
			{
				// The tool reports itself disconnected from the start, so entering shows the
				// restart dialog.
				File.WriteAllText(Path.Combine(h.Folder, "tool.state"), "connected=false\nfirmware=3.2.1\n");
				bool asked = false;
				h.WhenShown<NoScannerHardwareConnectionDialog>(d => { asked = true; d.DialogResult = DialogResult.Cancel; });
				h.EnterWithVehicle(Petrol);
				h.Until(() => asked, "the restart dialog");
				// Cancel, the dialog's other answer, switches vehicle selection to the built-in
				// dialog.
				Assert.Equal(VehicleSelectionHandlerMode.BuiltinDialog, SelectionMode(h));
				// The manufacturer now waits for the user.
				Pump(h, 300);
				Assert.Equal("Manufacturer", h.Menus[h.Menus.Count - 1].Menu.Title);
			});
		}

		[Fact]
		public void AboutShowsTheToolsFirmwareAndTheFirmwareFile()
		{
			AppHarness.Run(h =>
			{
				string installed = null, file = null;
				// The labels are read while the About form is shown, then it is closed so the test
				// can go on.
				h.WhenShown<About>(about =>
				{
					installed = AppHarness.Field<Label>(about, "m_installedFirmwareLabel").Text;
					file = AppHarness.Field<Label>(about, "m_firmwareFileLabel").Text;
					about.Close();
				});
				AppHarness.Field<ToolStripMenuItem>(h.Scanner, "m_aboutScannerToolStripMenuItem").PerformClick();
				// With no tool.state written, both labels show 3.2.1.
				Assert.Equal("Scan tool firmware: 3.2.1", installed);
				Assert.Equal("Firmware file: 3.2.1", file);
			});
		}

		[Fact]
		public void BreadcrumbsTraceTheScannersEventsAlsoAfterARestart()
		{
			AppHarness.Run(h =>
			{
				string log = Path.Combine(h.Folder, "breadcrumbs.log");
				h.EnterWithVehicle("MANUFACTURER=EOBD / OBD II");
				h.WaitForMenu("Model Year");
				// The log is read again for each check, so every assertion sees what was written
				// by then.
				Assert.Contains("Scanner: Loading database: ", File.ReadAllText(log));
				Assert.Contains("Scanner: Menu offered: Model Year", File.ReadAllText(log));

				h.Documents.ChangeDocument("Petrol", new System.Collections.Generic.Dictionary<string, string> { { "MANUFACTURER", "EOBD / OBD II" }, { "YEAR", "2001 onwards" } });
				// The module is still active, yet activation succeeds and the changed document
				// restarts the selection at Fuel Type.
				Assert.True(h.Host.ActivateModule(h.Scanner));
				h.WaitForMenu("Fuel Type");
				Assert.Contains("Scanner: Menu offered: Fuel Type", File.ReadAllText(log));
			});
		}

		[Fact]
		public void TheLoaderTakesTheFirstLibraryOnTheSearchPathsThatHoldsATroubleshooter()
		{
			string folder = Path.GetDirectoryName(typeof(AppShellTests).Assembly.Location);
			// A unique temporary folder holding a text file named A.dll, so a file that is not a
			// library must be passed over.
			string notALibrary = Path.Combine(Path.GetTempPath(), "tsct-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(notALibrary);
			File.WriteAllText(Path.Combine(notALibrary, "A.dll"), "not a library");
			try
			{
				TroubleshooterLoader loader = new TroubleshooterLoader();
				// None of the three paths yields a troubleshooter: the relative path, the folder's
				// A.dll and the bridge library, so the result is null.
				Assert.Null(loader.FindAndLoadTroubleshooterLibrary(@".\TSCT\Troubleshooter.Presentation.dll", Path.Combine(notALibrary, "*.dll"), Path.Combine(folder, "BradaVio.ScannerBridge.dll")));
				// After passing over A.dll the search reaches this assembly, which holds
				// TestTroubleshooterWindow.
				ITroubleshooterWindow window = loader.FindAndLoadTroubleshooterLibrary(Path.Combine(notALibrary, "*.dll"), Path.Combine(folder, "Scanner.Tests.dll"));
				Assert.IsType<TestTroubleshooterWindow>(window);
			}
			finally
			{
				// Removes the temporary folder and its file even when an assertion fails.
				Directory.Delete(notALibrary, true);
			}
		}

		/// <summary>
		/// A module with no behaviour, added to the host as a target other than TechWip.
		/// </summary>
		private sealed class OtherModule : UserControl, IXtModule
		{
			public Control Control { get { return this; } }
			public string Title { get { return "Other"; } }
			public void InitializeModule() { }
			public void Activate() { }
			public void Deactivate() { }
		}
	}

	/// <summary>
	/// A troubleshooter plug-in for the loader to find.
	/// </summary>
	public class TestTroubleshooterWindow : ITroubleshooterWindow
	{
		/// <summary>
		/// The loader test checks only the returned type, so no control is provided.
		/// </summary>
		public Control TroubleshooterControl { get { return null; } }
		public void Initialise(ITroubleshooterBridge bridge) { }
	}
}
