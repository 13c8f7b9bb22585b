/*
 * Confirms the sample EOBD petrol vehicle through the Functions helper and then checks each
 * workspace view the Core "Functions" menu leads to: the menu tree, the workspace menu list,
 * messages, progress and busy bars, the code list with its reference search, the DTC status
 * request and details, and the LCD with its LEDs. Each test drives a view by setting its private
 * controls and clicking its tool strip buttons, found by field name through reflection, then polls
 * with Until or WaitForMenu for the kernel's next step. Most tests end by going back to Functions
 * and waiting for it, so the kernel is at that menu when the harness finishes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BradaVio.ScannerApp;
using Renrizo.BradaVio.ReferenceWebInterfaces;
using Xunit;
using Menu = BradaVio.ScannerBridge.Menus.Menu;

namespace Scanner.Tests
{
	/// <summary>
	/// The workspace views after the vehicle is confirmed, on the sample EOBD
	/// database: Restricted mode, petrol, the Engine ECU, then the Core "Functions" menu.
	/// </summary>
	public class WorkspaceViewsTests
	{
		/// <summary>
		/// The workspace is a private field of the main form, reached by name.
		/// </summary>
		private static WorkspaceControl Workspace(AppHarness h)
		{
			return AppHarness.Field<WorkspaceControl>(h.Scanner, "m_workspaceControl");
		}

		private static T Part<T>(object view, string name)
		{
			return AppHarness.Field<T>(view, name);
		}

		/// <summary>
		/// PerformClick raises the button's Click synchronously, so the view has acted on it when
		/// this returns.
		/// </summary>
		private static void Click(Control view, string button)
		{
			Part<ToolStripButton>(view, button).PerformClick();
		}

		/// <summary>
		/// Confirms the sample EOBD petrol vehicle (the ECU from the popup, Yes to the VIN summary)
		/// and returns the Functions menu; with a function named, chooses it too.
		/// </summary>
		private static Menu Functions(AppHarness h, string function = null)
		{
			// Only the load question is answered Yes; any other message box gets OK.
			h.Answer = text => text.StartsWith("Do you want to load") ? DialogResult.Yes : DialogResult.OK;
			// Calls the non-public Choose on the popup's first control with index 0, the first
			// ECU.
			h.WhenShown<PopupMenuForm>(popup => typeof(MenuControl).GetMethod("Choose", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup.Controls[0], new object[] { 0 }));
			h.EnterWithVehicle("MANUFACTURER=EOBD / OBD II", "YEAR=2001 onwards", "ENGINE=Petrol");
			Menu functions = h.WaitForMenu("Functions");
			if (function != null)
			{
				// The Functions menu itself is still returned, for tests that need it after
				// choosing.
				h.Choose(functions, function);
			}
			return functions;
		}

		/// <summary>
		/// The tree controller is made when VehicleConfirmed arrives; the first Core menu must not
		/// be raised to the menu adaptor's handlers before that.
		/// </summary>
		[Fact]
		public void TheMenuTreeShowsTheFirstMenuAfterConfirmation()
		{
			AppHarness.Run(h =>
			{
				Functions(h);
				TreeView tree = Part<TreeView>(Workspace(h).MenuTreeView, "m_treeView");
				// Polled because the tree fills after confirmation; Functions holds ten options.
				h.Until(() => tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.Count == 10, "the Functions tree");
				Assert.Equal("Functions", tree.Nodes[0].Text);
				// The tenth option is a submenu, and its child under it is the loading placeholder
				// used below.
				Assert.Equal("More Functions", tree.Nodes[0].Nodes[9].Text);
				Assert.True(tree.Nodes[0].IsExpanded);
				// A loading placeholder has no path to it, so nothing is sent to the kernel.
				TreeViewController controller = Part<TreeViewController>(Workspace(h).MenuTreeView, "m_treeViewController");
				Assert.Throws<ArgumentException>(() => controller.Select(tree.Nodes[0].Nodes[9].Nodes[0]));
			});
		}

		[Fact]
		public void TheWorkspaceMenuSelectsAndGoesBack()
		{
			AppHarness.Run(h =>
			{
				Functions(h);
				WorkspaceMenuView view = Workspace(h).WorkspaceMenuView;
				ListBox options = Part<ListBox>(view, "m_optionsListBox");
				h.Until(() => view.Visible && options.Items.Count == 10, "the Functions options");
				Assert.Equal("Functions", Part<Label>(view, "m_titleLabel").Text);
				// Index 9 is More Functions.
				options.SelectedIndex = 9;
				Click(view, "YesToolStripButton");
				// The list is disabled right after Yes until the kernel's next menu arrives.
				Assert.False(options.Enabled);
				h.WaitForMenu("More Functions");
				h.Until(() => options.Items.Count == 2 && options.Enabled, "the More Functions options");
				// No on the workspace menu goes back one menu.
				Click(view, "NoToolStripButton");
				h.WaitForMenu("Functions");
			});
		}

		[Fact]
		public void AMessageShowsItsTextAndAnswersWithEitherButton()
		{
			AppHarness.Run(h =>
			{
				// A decimal comma must not reach the text's style sheet.
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
				Functions(h, "Messages");
				MessageView view = Workspace(h).MessageView;
				Label title = Part<Label>(view, "m_titleLabel");
				// The first message of the Messages function.
				h.Until(() => view.Visible && title.Text == "Clear Codes", "the first message");
				Assert.Equal("Clear all stored codes?", Part<Control>(view, "m_textLabel").Text);
				Assert.Contains("font-size:8.25pt;", Part<string>(Part<Control>(view, "m_textLabel"), "m_htmlText"));
				Assert.Equal("Return code: RC 0x12", Part<Label>(view, "m_supplementalInformationLabel").Text);
				// Mono paints no text in a label shorter than its font's height plus one.
				Assert.True(title.Height > title.Font.Height, "the title is too short to be painted");
				// Both buttons carry the message's own captions.
				Assert.Equal(new[] { "Yes", "No" }, new[] { Part<ToolStripButton>(view, "YesToolStripButton").Text, Part<ToolStripButton>(view, "NoToolStripButton").Text });
				Click(view, "YesToolStripButton");
				h.Until(() => title.Text == "Communication Error", "the message after Yes");
				// The next message's No button reads Exit.
				Assert.Equal("Exit", Part<ToolStripButton>(view, "NoToolStripButton").Text);
				Click(view, "NoToolStripButton");
				h.WaitForMenu("Functions");
			});
		}

		[Fact]
		public void ProgressThenBusyShowInTheProgressView()
		{
			AppHarness.Run(h =>
			{
				Functions(h, "Progress");
				ProgressView view = Workspace(h).ProgressView;
				ProgressBar progress = Part<ProgressBar>(view, "m_progressBar");
				ProgressBar busy = Part<ProgressBar>(view, "m_busyProgressBar");
				// The progress bar must show a value above zero before the busy bar takes over.
				h.Until(() => view.Visible && progress.Visible && progress.Value > 0, "progress");
				Assert.Equal("Erasing codes", Part<Label>(view, "m_taskLabel").Text);
				h.Until(() => busy.Visible, "busy");
				Assert.Equal("Resetting the ECU", Part<Label>(view, "m_busyLabel").Text);
				// Once busy shows, the progress bar is hidden.
				Assert.False(progress.Visible);
				h.WaitForMenu("Functions");
				// The busy bar is hidden only after the return to Functions.
				h.Until(() => !busy.Visible, "busy to end");
			});
		}

		[Fact]
		public void ACodeLinkSearchesTheReferenceOrSaysTheSearchFailed()
		{
			AppHarness.Run(h =>
			{
				Functions(h, "Read Codes");
				CodeListView view = Workspace(h).CodeListView;
				ListView list = Part<ListView>(view, "m_codeListView");
				h.Until(() => view.Visible && list.Items.Count == 3, "the code list");
				Assert.Equal(new[] { "P0300", "Random/multiple cylinder misfire detected", "Confirmed" },
					new[] { list.Items[0].SubItems[0].Text, list.Items[0].SubItems[1].Text, list.Items[0].SubItems[2].Text });
				// Five pixels into the code column, halfway down the row.
				Rectangle link = list.Items[0].SubItems[0].Bounds;
				MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, link.X + 5, link.Y + link.Height / 2, 0);
				// Control.OnMouseClick is protected, so reflection raises a click on the list
				// without mouse input.
				MethodInfo onMouseClick = typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
				TextWriter console = Console.Out;
				StringWriter output = new StringWriter();
				Console.SetOut(output);
				try
				{
					// Console is captured because the reference search writes "[ReferenceSearch]
					// P0300" there.
					onMouseClick.Invoke(list, new object[] { click });
				}
				finally
				{
					Console.SetOut(console);
				}
				Assert.Contains("[ReferenceSearch] P0300", output.ToString());
				// With the integrator registered as null in the broker, the next click reports a
				// failed search in a message box.
				h.Broker.Add(typeof(IReferenceWebIntegrator), null);
				onMouseClick.Invoke(list, new object[] { click });
				Assert.Contains(h.Messages, m => m.StartsWith("Search failed: The search could not be performed."));
				// No on the code list returns to Functions.
				Click(view, "NoToolStripButton");
				h.WaitForMenu("Functions");
			});
		}

		[Fact]
		public void DtcStatusIsAskedForAndShownOrItsErrorReported()
		{
			AppHarness.Run(h =>
			{
				Menu functions = Functions(h, "DTC Status");
				DTCStatusSelectionView selection = Workspace(h).DTCStatusSelectionView;
				TextBox code = Part<TextBox>(selection, "m_codeTextBox");
				// No is enabled at once; Yes stays disabled until a code is entered.
				h.Until(() => selection.Visible && Part<ToolStripButton>(selection, "NoToolStripButton").Enabled, "the DTC request");
				Assert.False(Part<ToolStripButton>(selection, "YesToolStripButton").Enabled);
				code.Text = "P0300";
				// Index 1 is the status type the details view later shows as SinceClear.
				Part<ComboBox>(selection, "m_statusTypeComboBox").SelectedIndex = 1;
				Click(selection, "YesToolStripButton");
				DTCStatusDetailsView details = Workspace(h).DTCStatusDetailsView;
				h.Until(() => details.Visible && Part<ToolStripButton>(details, "YesToolStripButton").Enabled, "the DTC status");
				Assert.Equal(new[] { "P0300", "SinceClear", "Failed" },
					new[] { Part<Label>(details, "m_codeValueLabel").Text, Part<Label>(details, "m_statusTypeValueLabel").Text, Part<Label>(details, "m_stateValueLabel").Text });
				Click(details, "YesToolStripButton");
				// The same selection view is reused for the second request, so its status type
				// stays as set above.
				h.Choose(h.WaitForMenu("Functions"), "DTC Status");
				h.Until(() => selection.Visible && Part<ToolStripButton>(selection, "YesToolStripButton").Enabled, "the second DTC request");
				code.Text = "P0500";
				Click(selection, "YesToolStripButton");
				h.WaitForMenu("Functions");
				// For P0500 the kernel reports an error instead of details, and the flow returns
				// to Functions.
				Assert.Contains("DTC Error: The ECU does not report a status for P0500", h.Messages);
			});
		}

		[Fact]
		public void TheLcdShowsItsLinesAndTheLedsTheirStates()
		{
			AppHarness.Run(h =>
			{
				Functions(h, "LCD and LEDs");
				LCDView view = Workspace(h).LCDView;
				Label lcd = Part<Label>(view, "m_lcdLabel");
				Control leds = Part<Control>(view, "m_ledPanel");
				Func<string> states = () => LedStates(leds);
				// Waits for the first LED message to reach the kernel messages before reading the
				// LCD.
				h.Until(() => h.KernelMessages.Count == 1, "the first LED message");
				Assert.Equal("ENGINE ECU" + Environment.NewLine + "IGNITION ON", lcd.Text);
				// "+---" means only the first lamp is lit.
				h.Until(() => states() == "+---", "LED 1 lit");
				// Yes on the message view lets the LED sequence go on.
				Click(Workspace(h).MessageView, "YesToolStripButton");
				h.Until(() => states() == "++++" && view.Visible, "every LED lit on the LCD view");
				h.Until(() => h.KernelMessages.Count == 2, "the second LED message");
				Click(Workspace(h).MessageView, "YesToolStripButton");
				h.Until(() => states() == "----" && view.Visible, "every LED out on the LCD view");
				h.WaitForMenu("Functions");
				// The LCD is emptied once Functions is back.
				h.Until(() => lcd.Text == string.Empty, "the LCD cleared");
			});
		}

		/// <summary>
		/// One character per lamp, in the panel's control order: "+" when its BackColor is
		/// LimeGreen, "-" for any other colour; a panel with no lamps gives an empty string.
		/// </summary>
		private static string LedStates(Control leds)
		{
			string states = string.Empty;
			foreach (Control lamp in leds.Controls)
			{
				states += lamp.BackColor == Color.LimeGreen ? "+" : "-";
			}
			return states;
		}
	}
}
