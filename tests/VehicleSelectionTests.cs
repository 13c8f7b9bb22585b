/*
 * Drives the scanner application through an AppHarness to check vehicle selection: the
 * side-by-side database menus, the ECU popup, the VIN summary and its Yes or No answer, the three
 * ways back into selection, and the full selection map in Unrestricted mode. The tests read
 * private fields and call non-public methods by reflection through the small helpers at the top,
 * so each field name they pass must match the application's. A test registers its popup and
 * message-box handlers with WhenShown and Answer before entering, then polls with Until or
 * WaitForMenu, because the kernel's next menu arrives later. The last test builds a
 * DBSelectionMenuAdaptor on a Scanner of its own and feeds it maps it cannot finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerApp;
using BradaVio.ScannerApp.Navigation;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Menus;
using Xunit;
using Menu = BradaVio.ScannerBridge.Menus.Menu;
using MenuItem = BradaVio.ScannerBridge.Menus.MenuItem;

namespace Scanner.Tests
{
	public class VehicleSelectionTests
	{
		/// <summary>
		/// The manufacturer preset handed to EnterWithVehicle; every preset in these tests takes
		/// this "KEY=value" form.
		/// </summary>
		private const string Eobd = "MANUFACTURER=EOBD / OBD II";
		/// <summary>
		/// Compared exactly, run of spaces included, against the VIN summary question and the
		/// details bar.
		/// </summary>
		private const string EobdVehicle = "EOBD / OBD II VF1BB05CF26001234   ISO 15765-4 CAN Petrol";

		private static T F<T>(object owner, string name)
		{
			return AppHarness.Field<T>(owner, name);
		}

		/// <summary>
		/// GetMethod looks only at non-public instance methods, so a public name returns null and
		/// Invoke then throws NullReferenceException; an exception from the called method arrives
		/// wrapped in TargetInvocationException.
		/// </summary>
		private static void Call(object owner, string method, params object[] args)
		{
			owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
		}

		private static SideBySideMenuView View(AppHarness h)
		{
			return F<SideBySideMenuView>(h.Scanner, "m_sideBySideMenuView");
		}

		// The menus the side-by-side view shows.
		private static List<MenuControl> Shown(AppHarness h)
		{
			// The cast throws InvalidCastException if the panel ever holds a control that is not a
			// MenuControl.
			return F<Control>(View(h), "m_flowLayoutPanel").Controls.Cast<MenuControl>().ToList();
		}

		// Each shown menu's title and chosen index.
		private static string Titles(AppHarness h)
		{
			// Title and index are joined with no separator, and an unanswered menu reads -1, so
			// "Manufacturer0|Model Year-1" means the first manufacturer option is chosen and the
			// model year is still open.
			return string.Join("|", Shown(h).ConvertAll(m => m.Title + m.SelectedIndex));
		}

		private static string Options(Menu menu)
		{
			return string.Join(",", menu.MenuItems.ConvertAll(i => i.OptionDescription));
		}

		private static string Details(AppHarness h)
		{
			return F<Label>(F<Control>(h.Scanner, "m_vehicleDetailsControl"), "m_detailsLabel").Text;
		}

		private static bool InTreeView(AppHarness h)
		{
			// A reference comparison: true only while the form's current menu view is the very
			// tree view object the workspace holds.
			return F<Control>(h.Scanner, "m_currentMenuView") == F<WorkspaceControl>(h.Scanner, "m_workspaceControl").MenuTreeView;
		}

		// A click on an earlier (disabled) menu's title reaches the panel holding it.
		private static void ClickTitle(MenuControl menu)
		{
			// The point (4, 4) inside the title label goes out to screen coordinates and back into
			// the parent's client coordinates, so the parent's handler gets the spot on the title
			// where the click fell.
			Point point = menu.Parent.PointToClient(F<Label>(menu, "m_titleLabel").PointToScreen(new Point(4, 4)));
			Call(menu.Parent, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
		}

		// An EOBD petrol vehicle to its VIN summary; every popup chooses the first ECU. Logs the
		// vehicle details at each popup and the VIN display at each message box.
		private static List<string> ToSummary(AppHarness h, DialogResult answer)
		{
			List<string> log = new List<string>();
			// Assigned null first so the lambda can name itself; it calls WhenShown with itself
			// again before choosing, so the next popup is answered the same way.
			Action<PopupMenuForm> popups = null;
			// The details are logged before Choose runs, so each entry shows the details bar as it
			// stood while that popup was open.
			popups = popup => { log.Add(Details(h) + (InTreeView(h) ? " (tree)" : "")); h.WhenShown(popups); Call(popup.Controls[0], "Choose", 0); };
			h.WhenShown(popups);
			// Every message box logs the VIN label first; only the load question gets the caller's
			// answer, and every other message box gets OK.
			h.Answer = text =>
			{
				log.Add(F<Label>(F<Control>(View(h), "m_vinDisplayControl"), "m_vinLabel").Text);
				return text.StartsWith("Do you want to load") ? answer : DialogResult.OK;
			};
			h.EnterWithVehicle(Eobd, "YEAR=2001 onwards", "ENGINE=Petrol");
			// The awaited text has Environment.NewLine between the question and the vehicle line,
			// so a change to either part stops the wait matching.
			h.Until(() => h.Messages.Contains("Confirm vehicle details: Do you want to load " + Environment.NewLine + EobdVehicle + "?"), "the VIN summary");
			// With Yes the log holds two entries, the details at the ECU popup and then the VIN at
			// the summary, which is what the Yes test asserts.
			return log;
		}

		private static void EnterUnrestricted(AppHarness h, params string[] vehicle)
		{
			// Set before EnterWithVehicle so the mode already holds when selection starts; the map
			// tests below depend on it to be offered Brada and Verus.
			F<ScannerSettings>(h.Scanner, "m_scannerSettings").OperatingMode = ScannerOperatingMode.Unrestricted;
			h.EnterWithVehicle(vehicle);
		}

		[Fact]
		public void TheEobdDatabasesMenusShowSideBySideWithInstructionAndVin()
		{
			AppHarness.Run(h =>
			{
				// No presets, so the manufacturer is left for the test to choose.
				h.EnterWithVehicle();
				h.Choose(h.WaitForMenu("Manufacturer"), "EOBD / OBD II");
				h.WaitForMenu("Model Year");
				h.Until(() => Titles(h) == "Manufacturer-1|Model Year-1", "the menus side by side");
				// The answered menu stays on show beside the new one but is disabled.
				Assert.False(Shown(h)[0].Enabled);
				Assert.Equal("Select the model year", F<Label>(View(h), "m_instructionLabel").Text);
				Assert.Equal("VIN: -----------------", F<Label>(F<Control>(View(h), "m_vinDisplayControl"), "m_vinLabel").Text);
			});
		}

		[Fact]
		public void TheLoadingDialogShowsWhileTheDatabaseLoads()
		{
			AppHarness.Run(h =>
			{
				bool shown = false;
				h.WhenShown<DatabaseLoadingDialog>(dialog => shown = true);
				h.EnterWithVehicle(Eobd);
				h.WaitForMenu("Model Year");
				// All three must hold in one poll: the dialog was shown at some point, the main
				// form is enabled again, and the dialog is hidden.
				h.Until(() => shown && h.Scanner.Enabled && !F<Form>(h.Scanner, "m_dbLoadingDialog").Visible, "the dialog to close");
			});
		}

		[Fact]
		public void AScannerAppMenuIsAnsweredInThePopup()
		{
			AppHarness.Run(h =>
			{
				string title = null;
				// Index 1 picks the second ECU, whose kernel message the wait below looks for.
				h.WhenShown<PopupMenuForm>(popup => { title = popup.Text; Call(popup.Controls[0], "Choose", 1); });
				h.EnterWithVehicle(Eobd, "YEAR=2001 onwards", "ENGINE=Petrol");
				h.Until(() => h.KernelMessages.Exists(m => m.Text == "The transmission ECU reports no EOBD data."), "the popup's choice");
				Assert.Equal("Select ECU", title);
			});
		}

		[Fact]
		public void ClickingAnEarlierMenusTitleGoesBackToIt()
		{
			AppHarness.Run(h =>
			{
				h.EnterWithVehicle(Eobd, "YEAR=2001 onwards");
				h.WaitForMenu("Fuel Type");
				// The preset model year reads as index 1, and the fuel type is still open.
				h.Until(() => Titles(h) == "Manufacturer0|Model Year1|Fuel Type-1", "three menus");
				// An answered one: selection starts again, answering the menus before it.
				ClickTitle(Shown(h)[1]);
				h.WaitForMenu("Model Year");
				h.Until(() => Titles(h) == "Manufacturer0|Model Year-1", "the model year again");
				// The same option the preset gave, chosen this time by the user.
				Call(Shown(h)[1], "Choose", 1);
				h.WaitForMenu("Fuel Type");
				// One the user chose: the kernel goes back to it.
				ClickTitle(Shown(h)[1]);
				h.WaitForMenu("Model Year");
				h.Until(() => Titles(h) == "Manufacturer0|Model Year1" && Shown(h)[1].Enabled, "the model year to choose again");
			});
		}

		[Fact]
		public void YesShowsTheVehicleAsksForTheTrialAndShowsTheTree()
		{
			// Console output is captured to check the messaging line; the finally puts the
			// original writer back even when an assertion in Run fails.
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				AppHarness.Run(h =>
				{
					Assert.Equal("Select a vehicle|VIN: VF1BB05CF26001234", string.Join("|", ToSummary(h, DialogResult.Yes)));
					h.Until(() => InTreeView(h) && Details(h) == EobdVehicle, "the tree view");
				});
			}
			finally
			{
				Console.SetOut(console);
			}
			// Checked after Run, so the output from the whole run is in the writer.
			Assert.Contains("[Messaging] StartLimitedPeriodActivation", output.ToString());
		}

		[Fact]
		public void NoStartsTheSelectionAgain()
		{
			AppHarness.Run(h =>
			{
				ToSummary(h, DialogResult.No);
				// Only the Manufacturer menu is left, unanswered.
				h.Until(() => Titles(h) == "Manufacturer-1", "the selection again");
				Assert.Equal("Select a vehicle", Details(h));
			});
		}

		[Fact]
		public void ClearAllLeavesTheSelectionToTheUserAndPresetVehicleIdToTheDocument()
		{
			AppHarness.Run(h =>
			{
				h.EnterWithVehicle(Eobd);
				h.WaitForMenu("Model Year");
				// Clearing drops the preset manufacturer, so selection waits at Manufacturer for
				// the user.
				F<Button>(View(h), "m_clearAllButton").PerformClick();
				h.WaitForMenu("Manufacturer");
				h.Until(() => Titles(h) == "Manufacturer-1", "the manufacturer to wait");
				// This button applies the preset manufacturer again, so the first option is chosen
				// and Model Year follows.
				F<Button>(View(h), "m_useTechWipIdButton").PerformClick();
				h.WaitForMenu("Model Year");
				h.Until(() => Titles(h) == "Manufacturer0|Model Year-1", "the preset manufacturer");
			});
		}

		[Fact]
		public void ModifyVehicleIdStartsTheSelectionAgainOnceConfirmed()
		{
			AppHarness.Run(h =>
			{
				ToSummary(h, DialogResult.Yes);
				h.Choose(h.WaitForMenu("Functions"), "Read Codes");
				WorkspaceControl workspace = F<WorkspaceControl>(h.Scanner, "m_workspaceControl");
				h.Until(() => workspace.SelectNewVehicleButtonEnabled, "Modify Vehicle Id");
				// ToolStripButton.PerformClick raises Click synchronously, so the confirmation
				// text is already the last entry in Messages.
				F<ToolStripButton>(workspace, "m_selectNewVehicleToolStripButton").PerformClick();
				Assert.StartsWith("Change Vehicle Identification: ", h.Messages[h.Messages.Count - 1]);
				h.Until(() => Titles(h) == "Manufacturer-1" && !InTreeView(h) && Details(h) == "Select a vehicle", "the selection again");
			});
		}

		[Fact]
		public void TheVehicleDetailsBarRestartsTheSelection()
		{
			AppHarness.Run(h =>
			{
				List<string> log = ToSummary(h, DialogResult.Yes);
				h.Until(() => InTreeView(h), "the tree view");
				F<Button>(F<Control>(h.Scanner, "m_vehicleDetailsControl"), "m_changeVehicleButton").PerformClick();
				// The handlers ToSummary registered are still active and log at the next popup or
				// message box; the third entry must show the details bar reset.
				h.Until(() => log.Count > 2, "the selection again");
				Assert.Equal("Select a vehicle", log[2]);
			});
		}

		[Fact]
		public void TheFullSelectionMapIsOfferedBehindTheLicenceAndGoneBackThrough()
		{
			AppHarness.Run(h =>
			{
				// No presets, so the map's Manufacturer menu comes first.
				EnterUnrestricted(h);
				Menu manufacturer = h.WaitForMenu("Manufacturer");
				// Options are compared in menu order.
				Assert.Equal("Brada,EOBD / OBD II,Verus", Options(manufacturer));
				h.Choose(manufacturer, "Brada");
				Menu vehicle = h.WaitForMenu("Vehicle");
				Assert.Equal("2009 Brada Aurora 1.6L Petrol,Other Brada vehicle", Options(vehicle));
				h.Choose(vehicle, "Other Brada vehicle");
				Assert.Equal("2009,2010", Options(h.WaitForMenu("Year")));
				// Going back from the database's first menu offers the map's levels again.
				h.Bridge.MenuAdaptor.GoBack();
				h.WaitForMenu("Vehicle");
				// A second GoBack from Vehicle reaches the map's Manufacturer level.
				h.Bridge.MenuAdaptor.GoBack();
				h.Choose(h.WaitForMenu("Manufacturer"), "Verus");
				// Verus goes straight to Functions with no database menus in between.
				h.WaitForMenu("Functions");
			});
		}

		[Fact]
		public void AutoNavigationAnswersTheDatabasesMenus()
		{
			AppHarness.Run(h =>
			{
				EnterUnrestricted(h);
				h.Choose(h.WaitForMenu("Manufacturer"), "Brada");
				h.Choose(h.WaitForMenu("Vehicle"), "2009 Brada Aurora 1.6L Petrol");
				h.Until(() => h.Messages.Exists(m => m.Contains("2009 Brada Aurora   1.6L Petrol?")), "the VIN summary");
				// AutoNavigation marks the menus the application answered itself from the chosen
				// map entry rather than the user.
				List<MenuAvailableEventArgs> answered = h.Menus.FindAll(e => e.SenderType == SenderType.AutoNavigation);
				// Four database menus were answered, in this order, each with its first selected
				// item.
				Assert.Equal("Year 2009,Make Brada,Model Aurora,Engine 1.6L Petrol", string.Join(",", answered.ConvertAll(e => e.Menu.Title + " " + e.SelectedItem[0].OptionDescription)));
			});
		}

		[Fact]
		public void AGoToTreeViewItemSwitchesToTheTreeView()
		{
			AppHarness.Run(h =>
			{
				// A Verus preset in Unrestricted mode reaches the tree with no further input.
				EnterUnrestricted(h, "MANUFACTURER=Verus");
				TreeView tree = F<TreeView>(F<WorkspaceControl>(h.Scanner, "m_workspaceControl").MenuTreeView, "m_treeView");
				h.Until(() => InTreeView(h) && Details(h) == "2012 Verus Vega 1.4L Petrol", "the tree view");
				h.Until(() => tree.Nodes.Count == 1 && tree.Nodes[0].Text == "Functions" && tree.Nodes[0].Nodes.Count == 2, "the Functions tree");
				// This vehicle is taken without the confirmation question.
				Assert.DoesNotContain(h.Messages, m => m.StartsWith("Confirm vehicle details"));
			});
		}

		// The map's adaptor on a Scanner of its own.
		private static DBSelectionMenuAdaptor Adaptor(AppHarness h, string map)
		{
			// map.xml in the harness folder is overwritten on every call, so each adaptor reads
			// the map it was just given.
			File.WriteAllText(Path.Combine(h.Folder, "map.xml"), map);
			BradaVio.ScannerBridge.Scanner scanner = new BradaVio.ScannerBridge.Scanner(new DBSelectionMenuAdaptorFactory(null));
			DBSelectionMenuAdaptor adaptor = (DBSelectionMenuAdaptor)scanner.MenuAdaptor;
			// Initialise takes the folder and file name separately and the mode explicitly.
			adaptor.Initialise(null, h.Folder, "map.xml", scanner, ScannerOperatingMode.Unrestricted);
			return adaptor;
		}

		[Fact]
		public void AMapThatCannotBeUsedIsReportedAndAMissingDatabaseRestarts()
		{
			AppHarness.Run(h =>
			{
				// {0} takes an optional data-file element, {1} the MAKE list's selections.
				const string Map = "<?xml version='1.0'?><selection-map>{0}<selection-list type='MAKE'>{1}</selection-list></selection-map>";
				const string A = "<selection value='A'>{0}</selection>";
				// Cleared so Assert.Single sees only the report from the empty map.
				h.Messages.Clear();
				// No data file and an empty MAKE list.
				Adaptor(h, string.Format(Map, "", "")).Run();
				Assert.StartsWith("Database Files Not Found: Unable to load the vehicle selection map", Assert.Single(h.Messages));
				// One MAKE selection, "A", whose data file does not exist in the folder.
				DBSelectionMenuAdaptor adaptor = Adaptor(h, string.Format(Map, "<data-file>Missing.bin</data-file>", string.Format(A, "")));
				bool restarted = false;
				adaptor.Restart += delegate { restarted = true; };
				// Every menu is answered with its first item so Run gets as far as the missing
				// database.
				adaptor.MenuAvailable += (s, e) => adaptor.Select(e.Menu.MenuItems[0]);
				adaptor.Run();
				// Run raised Restart before it returned, since the flag is read right after.
				Assert.True(restarted);
			});
		}
	}
}
