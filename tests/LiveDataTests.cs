/*
 * Runs live data scenarios: each test reaches Functions with a petrol vehicle, enters Live Data or
 * Data Lost, and drives the workspace, its dialogs and the module's menus through private fields
 * found by reflection. The display's state is read from the PIDs controller's DataDisplaySystem
 * and the bridge's PidsData, whose sample count h.Until polls. Each test goes through Run, because
 * the display saves choices such as view mode and graph count. File dialogs are answered by a
 * timer started before the click that opens them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BradaVio.Graphs.SimpleClient;
using BradaVio.ScannerApp;
using BradaVio.ScannerApp.DataDisplay;
using BradaVio.ScannerApp.DataDisplay.Controls;
using BradaVio.ScannerApp.PidsDisplay;
using BradaVio.ScannerApp.PidsDisplay.Dialogs;
using BradaVio.ScannerApp.Properties;
using Xunit;

namespace Scanner.Tests
{
	// The sample EOBD database's live data: PID 0 Engine speed (800 to 3200 by 150), 2 Coolant
	// temperature, 4 Brake switch (a discrete state).
	public class LiveDataTests
	{
		// Runs the test and puts back the settings the display saves.
		private static void Run(Action<AppHarness> test)
		{
			// Copies every setting's current value before the run.
			Dictionary<string, object> kept = new Dictionary<string, object>();
			foreach (SettingsProperty p in Settings.Default.Properties)
			{
				kept[p.Name] = Settings.Default[p.Name];
			}
			try
			{
				AppHarness.Run(test);
			}
			finally
			{
				foreach (string name in kept.Keys)
				{
					Settings.Default[name] = kept[name];
				}
				// Saves the restored values, since the display may have saved its own during the
				// test.
				Settings.Default.Save();
			}
		}

		private static T F<T>(object owner, string name)
		{
			return AppHarness.Field<T>(owner, name);
		}

		private static FieldInfo Hidden(Type type, string name)
		{
			// Private instance or static fields, used for framework internals and MemoryMonitor's
			// statics.
			return type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
		}

		private static BradaVio.ScannerBridge.Menus.Menu Functions(AppHarness h)
		{
			// Set before entering so the load question gets Yes and the ECU popup's first entry is
			// chosen when they appear.
			h.Answer = text => text.StartsWith("Do you want to load") ? DialogResult.Yes : DialogResult.OK;
			h.WhenShown<PopupMenuForm>(popup => typeof(MenuControl).GetMethod("Choose", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup.Controls[0], new object[] { 0 }));
			h.EnterWithVehicle("MANUFACTURER=EOBD / OBD II", "YEAR=2001 onwards", "ENGINE=Petrol");
			return h.WaitForMenu("Functions");
		}

		private static DataWorkspace Workspace(AppHarness h)
		{
			return F<WorkspaceControl>(h.Scanner, "m_workspaceControl").PidWorkspace;
		}

		private static PidsDataDisplaySystem System(AppHarness h)
		{
			return F<PidsDataDisplayController>(h.Scanner, "m_pidsController").DataDisplaySystem;
		}

		private static BradaVio.ScannerBridge.Pids.PidsData Pids(AppHarness h)
		{
			return h.Bridge.PidsData;
		}

		private static DataWorkspace Enter(AppHarness h, string function)
		{
			h.Choose(Functions(h), function);
			// More than three samples let Last look back up to three from the newest.
			h.Until(() => Workspace(h).Visible && Pids(h).SampleCount > 3, "live data");
			return Workspace(h);
		}

		// Clicks a tool strip item or a button.
		private static void Click(object owner, string name)
		{
			// Anything that is neither a Button nor a ToolStripItem is ignored.
			object item = F<object>(owner, name);
			(item as Button)?.PerformClick();
			(item as ToolStripItem)?.PerformClick();
		}

		// A PID's value in the sample that is back from the newest.
		private static double Last(AppHarness h, int pid, int back)
		{
			// Back 0 is the newest; with 10 samples, back 3 reads index 6.
			return Pids(h).GetSampleValue(pid, Pids(h).SampleCount - 1 - back);
		}

		private static PidsGraphDataSourceAdaptor Trigger(AppHarness h, int samplesAfter, double high, double low)
		{
			// The trigger goes on PID 0, engine speed, while the samples-after count applies to
			// the whole display.
			System(h).SamplesToTakeAfterTrigger = samplesAfter;
			PidsGraphDataSourceAdaptor engine = System(h).GetDataSourceFor(0);
			engine.IsTriggerActive = true;
			engine.HighTriggerPosition = high;
			engine.LowTriggerPosition = low;
			return engine;
		}

		// Answers the next file dialog (Mono's own form) with the path.
		private static void AnswerFileDialog(string path)
		{
			// Polls every 50 ms for the visible dialog form, reaches the FileDialog through the
			// form's owner field, fills its private name box and clicks its button, then stops
			// after that one.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Visible && form.GetType().Name == "DialogForm")
					{
						timer.Stop();
						object dialog = F<object>(form, "owner");
						((ComboBox)Hidden(typeof(FileDialog), "fileNameComboBox").GetValue(dialog)).Text = path;
						((Button)Hidden(typeof(FileDialog), "openSaveButton").GetValue(dialog)).PerformClick();
						return;
					}
				}
			};
			timer.Start();
		}

		[Fact]
		public void TheViewMenuShowsTheListTheGraphsOrBothAndKeepsTheChoice()
		{
			Run(h =>
			{
				SplitContainer split = F<SplitContainer>(Enter(h, "Live Data"), "m_splitContainer");
				Func<string, string> view = item =>
				{
					Click(h.Scanner, item);
					// Each click gives the shown panels followed by the saved PidViewMode, such as
					// "graphs GraphOnly".
					return (split.Panel1Collapsed ? "" : "list ") + (split.Panel2Collapsed ? "" : "graphs ") + Settings.Default.PidViewMode;
				};
				Assert.Equal("graphs GraphOnly", view("m_graphToolStripMenuItem"));
				Assert.Equal("list TableOnly", view("m_listToolStripMenuItem"));
				Assert.Equal("list graphs TableAndGraph", view("m_graphandListToolStripMenuItem"));
				Assert.True(F<ToolStripMenuItem>(h.Scanner, "m_graphandListToolStripMenuItem").Checked);
			});
		}

		[Fact]
		public void ChosenItemsAreTheOnesListedAndTheOnlyOnesTheKernelReads()
		{
			Run(h =>
			{
				DataWorkspace workspace = Enter(h, "Live Data");
				h.WhenShown<CheckedDataItemListDialog>(d =>
				{
					CheckedListBox list = F<CheckedListBox>(d, "m_checkedListBox");
					// A click on the list's empty area leaves the selected item as it is.
					list.SelectedIndex = 4;
					// The cursor is put near the list's right edge, beside the items, before
					// OnClick is invoked directly.
					Cursor.Position = list.PointToScreen(new Point(list.Width - 20, list.Height / 2));
					typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
					// Unchecking items 1 to 3 leaves 0 and 4 chosen, which the filter then holds.
					for (int i = 1; i < 4; i++)
					{
						list.SetItemChecked(i, false);
					}
					Click(d, "m_saveButton");
				});
				Click(workspace, "m_itemsButton");
				Assert.Equal(new[] { 0, 4 }, System(h).DataListFilter);
				// PID 1 turns NaN once the kernel stops reading it, while PID 4 still has values.
				h.Until(() => double.IsNaN(Last(h, 1, 0)) && !double.IsNaN(Last(h, 4, 0)), "the kernel to read only the chosen PIDs");
			});
		}

		[Fact]
		public void AlarmsAreOfferedForDiscreteStatesFromTheEditMenuAndTheToolStrip()
		{
			Run(h =>
			{
				DataWorkspace workspace = Enter(h, "Live Data");
				ListViewItem brake = F<DataTextMultiList>(workspace, "m_dataList").Items[4];
				// Row 4 is the brake switch; the test waits for On before any alarm is set.
				h.Until(() => brake.SubItems[1].Text == "On", "the brake on");
				Assert.NotEqual(Color.Red, brake.BackColor);
				List<string> offered = new List<string>();
				h.WhenShown<CheckedDataItemListDialog>(d =>
				{
					CheckedListBox list = F<CheckedListBox>(d, "m_checkedListBox");
					// Records title, first item and count: only the discrete brake switch is
					// offered, as one entry.
					offered.Add(d.Text + ": " + list.Items[0] + " of " + list.Items.Count);
					list.SetItemChecked(0, true);
					Click(d, "m_saveButton");
				});
				Click(h.Scanner, "m_alarmsToolStripMenuItem");
				h.Until(() => brake.SubItems[1].Text == "On" && brake.BackColor == Color.Red, "the alarm");

				// The tool strip opens the same list with the saved choice checked, and Cancel
				// leaves it so.
				h.WhenShown<CheckedDataItemListDialog>(d => { offered.Add(F<CheckedListBox>(d, "m_checkedListBox").GetItemChecked(0) + ""); Click(d, "m_cancelButton"); });
				workspace.ToolStrip.Items["m_alarmsButton"].PerformClick();
				Assert.Equal(new[] { "Alarm List: Brake switch of 1", "True" }, offered);
			});
		}

		[Fact]
		public void SharedGraphPropertiesApplyToEveryGraphAndAreSaved()
		{
			Run(h =>
			{
				DataWorkspace workspace = Enter(h, "Live Data");
				h.WhenShown<SharedGraphPropertiesDialog>(d =>
				{
					F<NumericUpDown>(d, "m_numberOfGraphsUpDown").Value = 2;
					F<CheckBox>(d, "m_gridCheckBox").Checked = false;
					Click(d, "m_okButton");
				});
				workspace.ToolStrip.Items["m_graphPropertiesButton"].PerformClick();
				Control.ControlCollection graphs = F<Panel>(workspace, "m_graphsPanel").Controls;
				Assert.Equal(2, graphs.Count);
				Assert.False(((SimpleGraph)graphs[1]).ShowGrid);
				// The graph count is saved to settings, which Run restores.
				Assert.Equal(2, Settings.Default.NumberOfGraphs);
			});
		}

		[Fact]
		public void AGraphsOwnPropertiesSetItsTriggerWhichWidensItsRange()
		{
			Run(h =>
			{
				DataWorkspace workspace = Enter(h, "Live Data");
				h.WhenShown<IndividualGraphPropertiesDialog>(d =>
				{
					F<CheckBox>(d, "m_triggerCheckBox").Checked = true;
					F<NumericUpDown>(d, "m_highTriggerUpDown").Value = 5000;
					F<NumericUpDown>(d, "m_lowTriggerUpDown").Value = 500;
					Click(d, "m_okButton");
				});
				SimpleGraph graph = (SimpleGraph)F<Panel>(workspace, "m_graphsPanel").Controls[0];
				// A right click on the graph opens its context menu.
				typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(graph, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 20, 20, 0) });
				workspace.GraphsContextMenu.Items[0].PerformClick();
				// Engine speed stays within 800 to 3200, so triggers at 500 and 5000 widen the Y
				// range to them, and the two visible markers sit at the levels.
				Assert.Equal(new[] { 500.0, 5000 }, new[] { graph.YAxisRange.Minimum, graph.YAxisRange.Maximum });
				Assert.Equal(new[] { 5000.0, 500 }, new List<SimpleGraphMarker>(graph.Markers).FindAll(m => m.Visible).ConvertAll(m => m.Position));
			});
		}

		[Fact]
		public void UnitsAreSetUpWhileTheWorkspaceIsHiddenAndTheStreamUsesThem()
		{
			Run(h =>
			{
				BradaVio.ScannerBridge.Menus.Menu functions = Functions(h);
				// Index 1 of the temperature list gives the °F unit that PID 2 shows below.
				h.WhenShown<UnitsSetupDialog>(d => { F<ComboBox>(d, "m_temperatureComboBox").SelectedIndex = 1; Click(d, "m_okButton"); });
				Click(h.Scanner, "m_unitsSetupToolStripMenuItem");
				h.Choose(functions, "Live Data");
				h.Until(() => Workspace(h).Visible, "live data");
				Assert.Equal("\u00b0F", Pids(h).GetPidUnits(2));
				// Units setup is disabled while the workspace is shown.
				Assert.False(F<ToolStripMenuItem>(h.Scanner, "m_unitsSetupToolStripMenuItem").Enabled);
			});
		}

		[Fact]
		public void AnArmedSnapshotPausesAfterTheTriggerAndLeavingAsksUntilSaved()
		{
			Run(h =>
			{
				DataWorkspace workspace = Enter(h, "Live Data");
				PidsDataDisplaySystem system = System(h);
				Click(workspace, "m_snapshotButton");
				// Without a trigger, arming is refused with this message and the button stays
				// unchecked.
				Assert.Equal(new[] { "Cannot Arm Snapshot: You must set a trigger on a DataItem in order to enable a Snapshot." }, h.Messages.FindAll(m => m.StartsWith("Cannot")));
				Assert.False(system.SnapshotArmed || F<ToolStripButton>(workspace, "m_snapshotButton").Checked);

				// Engine speed reaches 3200, above the 3000 level, so the snapshot fires and the
				// display pauses two samples later.
				Trigger(h, 2, 3000, 0);
				Click(workspace, "m_snapshotButton");
				h.Until(() => system.RecordOrPlaybackState == RecordOrPlaybackState.Paused, "the snapshot");
				// The warning about the triggered snapshot is answered Cancel, so the workspace
				// stays open.
				h.Answer = text => text.StartsWith("Warning: Snapshot was triggered") ? DialogResult.Cancel : DialogResult.OK;
				Click(workspace, "m_exitButton");
				Assert.True(workspace.Visible);
				string path = Path.Combine(h.Folder, "snapshot.pids");
				AnswerFileDialog(path);
				// Saving the collected data to the answered path means leaving afterwards shows no
				// message.
				Click(h.Scanner, "m_collectedDataToolStripMenuItem");
				Assert.True(File.Exists(path));
				h.Messages.Clear();
				Click(workspace, "m_exitButton");
				Assert.False(workspace.Visible);
				Assert.Empty(h.Messages);
			});
		}

		[Fact]
		public void TheCollectionLimitDialogGoesOnClearsSavesOrStops()
		{
			// MemoryMonitor's limit and flags are private statics, so they are set by reflection
			// and the limit is kept for the finally block.
			Action<string, object> set = (name, value) => Hidden(typeof(MemoryMonitor), name).SetValue(null, value);
			Func<object> limit = () => Hidden(typeof(MemoryMonitor), "s_limit").GetValue(null);
			object kept = limit();
			try
			{
				Run(h =>
				{
					// A timer on this thread, no earlier test's handlers, and a tiny limit.
					set("s_timer", null);
					set("s_memoryLow", null);
					set("s_limit", 2L);
					Enter(h, "Live Data");
					Assert.True(F<System.Windows.Forms.Timer>(F<PidsDataDisplayController>(h.Scanner, "m_pidsController"), "m_collectionTimer").Enabled);
					string saved = Path.Combine(h.Folder, "limit.pids");
					// Each limit dialog button is tried in turn, and exit ends the loop back at
					// Functions.
					foreach (string button in new[] { "m_continueButton", "m_clearButton", "m_saveButton", "m_exitButton" })
					{
						h.Until(() => Pids(h).SampleCount > 3, "samples");
						string reason = null;
						h.WhenShown<DataCollectionLimitReachedDialog>(d => { reason = d.Reason; Click(d, button); });
						// Started each round so the save button's file dialog is answered with
						// saved.
						AnswerFileDialog(saved);
						set("s_low", false);
						h.Until(() => reason != null, "the limit dialog");
						if (button == "m_exitButton")
						{
							h.WaitForMenu("Functions");
							break;
						}
						Assert.Equal(RecordOrPlaybackState.Recording, System(h).RecordOrPlaybackState);
						// Continue keeps the samples, while clear and save leave at most one.
						Assert.Equal(button == "m_continueButton", Pids(h).SampleCount > 1);
						Assert.Equal(button == "m_saveButton", File.Exists(saved));
						// Continue raises the limit from 2 to 3, clear and save leave it at 2, and
						// it is set to 2 for the next round.
						Assert.Equal(button == "m_continueButton" ? 3L : 2L, limit());
						set("s_limit", 2L);
					}
				});
			}
			finally
			{
				set("s_limit", kept);
				set("s_low", false);
				set("s_memoryLow", null);
				set("s_timer", null);
			}
		}

		[Fact]
		public void LostDataPausesTheDisplayAndTellsTheUser()
		{
			Run(h =>
			{
				Enter(h, "Data Lost");
				h.Until(() => h.Messages.Exists(m => m.StartsWith("Scanner: Scanner has encountered a problem")), "the data lost message");
				Assert.Equal(RecordOrPlaybackState.Paused, System(h).RecordOrPlaybackState);
				// The Data Lost function stops after 25 samples and the display pauses.
				Assert.Equal(25, Pids(h).SampleCount);
			});
		}

		[Fact]
		public void AShorterSessionAfterAPausedOneShowsItsItemsAndKeepsItsFirstSample()
		{
			Run(h =>
			{
				DataWorkspace workspace = Enter(h, "Live Data");
				Click(workspace, "m_recordButton");
				Click(workspace, "m_exitButton");
				Enter(h, "Data Lost");
				h.Until(() => h.Messages.Exists(m => m.StartsWith("Scanner: Scanner has encountered")), "the data lost message");
				// The second session's list holds only PIDs 0 and 1, with one graph each.
				Assert.Equal(new[] { 0, 1 }, System(h).DataListFilter);
				Assert.Equal(2, F<Panel>(workspace, "m_graphsPanel").Controls.Count);
				// Its first sample keeps engine speed at 800, the bottom of its range.
				Assert.Equal(800, Pids(h).GetSampleValue(0, 0));
			});
		}

		[Fact]
		public void SavedDataLoadsBackAndPlaysBackAndOtherFilesAreRefused()
		{
			Run(h =>
			{
				string path = Path.Combine(h.Folder, "collected.pids");
				// A .txt file of plain text is refused with one error message.
				File.WriteAllText(path + ".txt", "not collected data\n");
				AnswerFileDialog(path + ".txt");
				Click(h.Scanner, "m_loadToolStripMenuItem");
				Assert.Equal(new[] { "ERROR: Scanner was unable to open this file." }, h.Messages.FindAll(m => m.StartsWith("ERROR")));

				DataWorkspace workspace = Enter(h, "Live Data");
				Click(workspace, "m_recordButton");
				int count = Pids(h).SampleCount;
				AnswerFileDialog(path);
				Click(h.Scanner, "m_collectedDataToolStripMenuItem");
				Click(workspace, "m_exitButton");
				h.WaitForMenu("Functions");
				AnswerFileDialog(path);
				Click(h.Scanner, "m_loadToolStripMenuItem");
				PidsDataDisplaySystem system = System(h);
				// The loaded data opens the workspace stopped for playback with as many samples as
				// were saved.
				h.Until(() => workspace.Visible && system.RecordOrPlaybackState == RecordOrPlaybackState.PlaybackStopped, "the loaded data");
				Assert.Equal(count, Pids(h).SampleCount);
				Click(workspace, "m_playButton");
				// Play advances the current sample, and reaching 3 shows playback moves.
				h.Until(() => system.CurrentSampleNumber == 3, "playback");
			});
		}

		[Fact]
		public void OnlyAValueBeyondALevelHitsAndTheSnapshotTakesTheSetSamplesAfterIt()
		{
			Run(h =>
			{
				Enter(h, "Live Data");
				// The levels equal engine speed's extremes of 800 and 3200, so no value goes
				// beyond them and nothing fires.
				PidsGraphDataSourceAdaptor engine = Trigger(h, 3, 3200, 800);
				System(h).SnapshotArmed = true;
				int from = Pids(h).SampleCount;
				// Engine speed goes 800 to 3200 by 150, 16 steps up and 16 down, so more than 33
				// new samples cover a whole cycle.
				h.Until(() => Pids(h).SampleCount > from + 33, "a whole cycle of engine speed");
				Assert.Equal(RecordOrPlaybackState.Recording, System(h).RecordOrPlaybackState);

				// At 3100 the peak of 3200 goes beyond the level and fires the trigger.
				engine.HighTriggerPosition = 3100;
				h.Until(() => System(h).RecordOrPlaybackState == RecordOrPlaybackState.Paused, "the snapshot");
				// Three samples follow the trigger, so the sample three back from the newest is
				// the 3200 peak that fired it.
				Assert.Equal(3200, Last(h, 0, 3));
			});
		}
	}
}
