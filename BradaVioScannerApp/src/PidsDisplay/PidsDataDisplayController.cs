/*
 * Drives the PID data display: it wires the scanner's PID data, custom PID list and units setup
 * into the base controller, adds Alarms and Properties buttons to the workspace tool strip, and
 * supplies its own dialogs. While armed for a snapshot, a trigger hit pauses recording or replays
 * playback. An eight-hour timer or a low-memory signal pauses collection and asks whether to
 * clear, save then clear, continue or exit. A saved flag, cleared whenever recording or playback
 * starts, decides whether leaving warns about an unsaved snapshot. Initialise(Scanner,
 * DataWorkspace) must run first, because every handler relies on the fields it sets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using BradaVio.Interfaces.Module;
using BradaVio.ScannerApp.DataDisplay;
using BradaVio.ScannerApp.DataDisplay.Controls;
using BradaVio.ScannerApp.PidsDisplay.Dialogs;
using BradaVio.ScannerBridge;
using BradaVio.ScannerBridge.Pids;
using BradaVio.ScannerBridge.UnitsSetup;


namespace BradaVio.ScannerApp.PidsDisplay
{
    class PidsDataDisplayController : DataDisplayController
    {
        /// <summary>
        /// Raised for save-then-clear in the collection-limit dialog; the buffer is cleared right
        /// after the handlers return, so any save must happen inside the handler.
        /// </summary>
        public event EventHandler SaveBufferRequired;

        #region InitialisationMethods

        /// <summary>
        /// Factory overrides for the base controller; they read m_pidsData and
        /// m_customPidsListAdaptor, which stay null until Initialise(Scanner, DataWorkspace)
        /// assigns them ahead of the parameterless Initialise.
        /// </summary>
        protected override DisplayData CreateDisplayData()
        {
            return new PidsDataAdaptor(m_pidsData);
        }

        protected override DataDisplaySystem CreateDisplaySystem()
        {
            return new PidsDataDisplaySystem(m_customPidsListAdaptor);
        }

        /// <summary>
        /// Hides the base property with a downcast and yields null if the base system is not a
        /// PidsDataDisplaySystem, the type CreateDisplaySystem returns.
        /// </summary>
        public PidsDataDisplaySystem DataDisplaySystem
        {
            get
            {
                return (base.DataDisplaySystem as PidsDataDisplaySystem);
            }

        }

        public PidsDataAdaptor DataSource
        {
            get
            {
                return (base.DataSource as PidsDataAdaptor);
            }
        }

        /// <summary>
        /// A WinForms timer, so Tick runs on the UI thread and can open dialogs directly; it is
        /// started when collection begins and stopped when the display is exited.
        /// </summary>
        System.Windows.Forms.Timer m_collectionTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// The scanner fields are set before the parameterless Initialise, and DataDisplaySystem
        /// and DataSource are used only after it returns, when the watcher and event handlers are
        /// attached to them.
        /// </summary>
        public void Initialise(Scanner scanner, DataWorkspace dataWorkspaceControl)
        {
            m_pidsData = scanner.PidsData;
            m_customPidsListAdaptor = scanner.CustomPidListAdaptor;


            Initialise();
            m_dialogsParent   = dataWorkspaceControl;
            dataWorkspaceControl.SetDataListViewItemCreator(
                new DataTextMultiList.CreateDataListViewItemHandler(CreateBradaVioDataTextListItem));

            // The watcher's TriggerHit drives the snapshot state change in OnTriggerHit; its
            // triggers are invalidated whenever the unit type changes.
            m_dataItemWatcher = new DataItemWatcher(DataDisplaySystem, DataSource);
            m_dataItemWatcher.TriggerHit  += OnTriggerHit;


            m_unitsSetupAdaptor = scanner.UnitsSetupAdaptor;
            m_unitsSetupAdaptor.UnitTypeChanged += new EventHandler<BradaVio.ScannerBridge.UnitsChangedEventArgs>(m_unitsSetupAdaptor_UnitTypeChanged);


            DataSource.DataCollectionStarted +=new EventHandler(DataSource_DataCollectionStarted);
            ExitedDataDisplay        += new EventHandler(PidsDataDisplayController_ExitedDataDisplay);
            ExitingDataDisplay       += new CancelEventHandler(PidsDataDisplayController_ExitingDataDisplay);

            if (DataSource != null)
            {
                DataSource.DataLost += new EventHandler(OnDataItemDataLost);
            }
            DataDisplaySystem.PropertyChanged += new PropertyChangedEventHandler(DataDisplaySystem_PropertyChanged);

            // Eight hours is 28,800,000 ms, well inside the int range of Interval; the timer is
            // only configured here and started in DataSource_DataCollectionStarted.
            m_collectionTimer.Interval = (int)new TimeSpan(8,0,0).TotalMilliseconds; // 8 hours
            m_collectionTimer.Tick    += new EventHandler(OnCollectingDataItemsTooLong);

            // Points the dialog delegates at this class's CheckedDataItemListDialog and
            // IndividualGraphPropertiesDialog versions; EditAlarms goes through
            // ShowItemSelectionDialog.
            ShowItemSelectionDialog = ShowBradaVioItemSelectionDialog;
            ShowPropertiesDialog    = ShowBradaVioPropertiesDialog;

            AddBradaVioUIControls(dataWorkspaceControl);
        }

        private void DataDisplaySystem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched as strings, so they must equal the names the display
            // system passes when it raises PropertyChanged, such as "SnapshotArmed".
            switch (e.PropertyName)
            {
                case "SnapshotArmed":
                    OnSnapshotArmedChanged();
                    break;
                case "RecordOrPlaybackState":
                    SetRecordingOrPlaybackState();
                    break;
            }
        }

        #endregion InitialisationMethods
       
        /// <summary>
        /// Set from outside once snapshot data is saved; SetRecordingOrPlaybackState clears it, and
        /// the exit warning reads it.
        /// </summary>
        public bool CurrentSnapshotSaved
        {
            get
            {
                return m_currentSnapshotSaved;
            }
            set
            {
                m_currentSnapshotSaved = value;
            }
        }

        /// <summary>
        /// Clears the custom item list on the display system and resets the filter's custom-list
        /// interrupt; it runs only when leaving the display is not cancelled.
        /// </summary>
        void ResetCustomPidList()
        {
            PidsDataListFilter dataListFilter = (DataDisplaySystem.DataListFilter as PidsDataListFilter);
            DataDisplaySystem.CustomDataListItems = null;
            dataListFilter.ResetChangeCustomListInterrupt();
        }

        #region EventHandling Methods

        /// <summary>
        /// The custom list is reset only once the user leaves; it stays when the user cancels and
        /// stays on the screen.
        /// </summary>
        void PidsDataDisplayController_ExitingDataDisplay(object sender, CancelEventArgs e)
        {
            // The warning appears only for an armed snapshot whose data is unsaved while the
            // display is Paused, the state a trigger hit produces from Recording; choosing Cancel
            // keeps the user on the screen.
            if (DataDisplaySystem.SnapshotArmed && !m_currentSnapshotSaved
                && DataDisplaySystem.RecordOrPlaybackState == RecordOrPlaybackState.Paused)
            {
                System.Windows.Forms.DialogResult result =
                    UIBase.MessageBoxProvider.ShowMessageBox(
                        "Warning: Snapshot was triggered but the collected data was not saved."
                        + System.Environment.NewLine + "Press OK to continue without saving or press Cancel to return to the current screen.",
                        "Current Snapshot Data Not Saved",
                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                        System.Windows.Forms.MessageBoxIcon.Question);

                if (result == DialogResult.Cancel) 
                {
                    e.Cancel = true;
                }
            }

            // Testing e.Cancel rather than the dialog result also honours a cancellation set by an
            // earlier handler of the same event.
            if (!e.Cancel)
            {
                // Reset custom PID list
                ResetCustomPidList();
            }
        }

        void SetRecordingOrPlaybackState()
        {
            // Recording or Playback starts a new, unsaved run, so the saved flag is cleared;
            // Paused and any other state, such as RePlay, leave it as it is.
            switch (DataDisplaySystem.RecordOrPlaybackState)
            {
                case RecordOrPlaybackState.Recording:
                case RecordOrPlaybackState.Playback:
                    m_currentSnapshotSaved = false;
                    break;
                case RecordOrPlaybackState.Paused:
                    break;
            }
        }

        /// <summary>
        /// Disallows arming a snapshot when none of the listed data items has a trigger set.
        /// </summary>
        void OnSnapshotArmedChanged()
        {
            // Only arming is checked. With no active trigger the property is set back to false,
            // which raises PropertyChanged again and re-enters this method, where the false value
            // does nothing.
            if (DataDisplaySystem.SnapshotArmed)
            {
                bool foundTrigger = false;
                // Only ids in the data list filter are considered when looking for an active
                // trigger.
                foreach(int id in DataDisplaySystem.DataListFilter)
                {
                    if(DataDisplaySystem.GetDataSourceFor(id).IsTriggerActive)
                    {
                        foundTrigger = true;
                        break;
                    }
                }

                if (!foundTrigger)
                {
                    UIBase.MessageBoxProvider.ShowMessageBox("You must set a trigger on a DataItem in order to enable a Snapshot.", "Cannot Arm Snapshot",
                  MessageBoxButtons.OK, MessageBoxIcon.Error);

                    DataDisplaySystem.SnapshotArmed = false;
                }
            }
        }

        void PidsDataDisplayController_ExitedDataDisplay(object sender, EventArgs e)
        {
            // Turns alarms off for every item id in the data source, not only those in the list
            // filter, once the display has been left.
            foreach(int id in DataSource.DataItemIds)
            {
                DataDisplaySystem.GetDataSourceFor(id).AlarmEnabled = false;
            }
        }

        #region Initialisation Methods

        DataListViewItem CreateBradaVioDataTextListItem()
        {
            return new PidsDataListViewItem();
        }

        /// <summary>
        /// EditUnits edits the same adaptor, so a unit change made there reaches this handler.
        /// </summary>
        void m_unitsSetupAdaptor_UnitTypeChanged(object sender, UnitsChangedEventArgs e)
        {
            m_dataItemWatcher.InvalidateTriggers();

        }

        /// <summary>
        /// Appends a separator and the Alarms and Properties buttons to the end of the workspace
        /// tool strip, and installs a GraphsContextMenu bound to this controller.
        /// </summary>
        private void AddBradaVioUIControls(DataWorkspace dataWorkspaceControl)
        {
            ToolStripSeparator toolStripSeparator1 = new ToolStripSeparator();
            toolStripSeparator1.Size = new System.Drawing.Size(6, 27);

            // The buttons are owned by the tool strip once they are added to it.
            ToolStripButton alarmsButton = new ToolStripButton();
            // Magenta pixels in the image are drawn transparent, and the image keeps its own size
            // instead of scaling to the button.
            alarmsButton.Image = Properties.Resources.AlarmImage;
            alarmsButton.ImageScaling = ToolStripItemImageScaling.None;
            alarmsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            alarmsButton.Name = "m_alarmsButton";
            alarmsButton.Size = new System.Drawing.Size(63, 24);
            alarmsButton.Text = "Alarms";
            alarmsButton.Click += new System.EventHandler(this.alarmsButton_Click);

            dataWorkspaceControl.GraphsContextMenu = 
                new GraphsContextMenu(this);

            ToolStripButton graphPropertiesButton = new ToolStripButton();
            graphPropertiesButton.Image = Properties.Resources.DataItemPropertiesImage;
            graphPropertiesButton.ImageScaling = ToolStripItemImageScaling.None;
            graphPropertiesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            graphPropertiesButton.Name = "m_graphPropertiesButton";
            graphPropertiesButton.Size = new System.Drawing.Size(80, 24);
            graphPropertiesButton.Text = "Properties";
            graphPropertiesButton.Click += GraphPropertiesButtonOnClick;

            dataWorkspaceControl.ToolStrip.Items.AddRange(
                new ToolStripItem[] { toolStripSeparator1, alarmsButton, graphPropertiesButton });
        }

        public void GraphPropertiesButtonOnClick(object sender, EventArgs e)
        {
            ShowSharedGraphPropertiesDialog();
        }


        #endregion Initialisation Methods

        #region Dialog Event Handlers Methods

        DialogResult ShowBradaVioItemSelectionDialog(IWin32Window parentForm, string dialogTitle, System.Drawing.Icon dialogIcon, List<CheckedDataItem> items, bool forceSelectAtLeastOne)
        {
            // The using block disposes the dialog once the modal call returns, and the dialog
            // result is passed straight back to the caller.
            using (CheckedDataItemListDialog dialog = new CheckedDataItemListDialog(items, forceSelectAtLeastOne))
            {
                dialog.Text = dialogTitle;
                dialog.Icon = dialogIcon;

                return dialog.ShowDialog(parentForm);
            }
        }

        DialogResult ShowBradaVioPropertiesDialog(IWin32Window parentForm, DataDisplaySystem displaySystem, int dataItemId)
        {
            using (IndividualGraphPropertiesDialog individualPropertiesDialog = new IndividualGraphPropertiesDialog())
            {
                // Uses the display system passed in, downcast to the PIDs type, rather than this
                // controller's own property.
                individualPropertiesDialog.Initialise(displaySystem as PidsDataDisplaySystem);

                individualPropertiesDialog.SetDataSourceId(dataItemId);

                return individualPropertiesDialog.ShowDialog(parentForm);
            }
        }

        #endregion Dialog Event Handlers Methods


        #region Event Handlers Methods

        #region Private Methods

        /// <summary>
        /// Each collection start sets Recording, subscribes OnMemoryLow and starts the eight-hour
        /// timer; FireExitedDataItemDisplay removes the subscription and stops the timer.
        /// </summary>
        void DataSource_DataCollectionStarted(object sender, EventArgs e)
        {
            DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.Recording;
            MemoryMonitor.MemoryLow += OnMemoryLow;
            m_collectionTimer.Start();
        }

        /// <summary>
        /// Because these are undone before the base raises its exit event, neither limit dialog can
        /// open after the display has been left.
        /// </summary>
        protected override void FireExitedDataItemDisplay()
        {
            MemoryMonitor.MemoryLow -= OnMemoryLow;
            m_collectionTimer.Stop();

            base.FireExitedDataItemDisplay();
        }

        void alarmsButton_Click(object sender, EventArgs e)
        {
            EditAlarms();
        }


         #endregion Private Methods

        /// <summary>
        /// Lets the user choose which of the listed discrete-state items have alarms enabled
        /// </summary>
        internal void EditAlarms()
        {
            // Only items whose display hints include the DiscreteState flag are offered; the
            // masked test still matches when other hint flags are also set. Each entry starts with
            // the item's current alarm state.
            List<CheckedDataItem> alarmableItems = new List<CheckedDataItem>();

            foreach (int id in DataDisplaySystem.DataListFilter)
            {
                PidsGraphDataSourceAdaptor target = DataDisplaySystem.GetDataSourceFor(id);

                if ((target.ValueDisplayHints & PidDisplayHints.DiscreteState) == PidDisplayHints.DiscreteState)
                {
                    alarmableItems.Add(
                    new CheckedDataItem(
                        id, 
                        DataSource.GetDataItemName(id), 
                        target.AlarmEnabled, 
                        false));
                }
             }

            // With no selection dialog set, the list is built but nothing is shown or changed.
            if (ShowItemSelectionDialog != null)
            {
                DialogResult result = ShowItemSelectionDialog(m_dialogsParent, "Alarm List", Properties.Resources.AlarmIcon, alarmableItems, false);
                // On OK the choices are read back from the same CheckedDataItem objects given to
                // the dialog; any other result leaves every alarm unchanged.
                if (result == DialogResult.OK)
                {
                    foreach (CheckedDataItem checkedItem in alarmableItems)
                    {
                        DataDisplaySystem.GetDataSourceFor(checkedItem.DataItemId).AlarmEnabled = checkedItem.Checked;
                    }
                }
            }
        }

        private void OnTriggerHit(object sender, EventArgs e)
        {
            
            // A hit matters only while a snapshot is armed: Recording is frozen to Paused and
            // Playback moves to RePlay, and any other state is left alone.
            if (DataDisplaySystem.SnapshotArmed)
            {
                switch (DataDisplaySystem.RecordOrPlaybackState)
                {
                    case RecordOrPlaybackState.Recording:
                        DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.Paused;
                        break;
                    case RecordOrPlaybackState.Playback:
                        DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.RePlay;
                        break;
                }
            }
            
        }

        public void ShowSharedGraphPropertiesDialog()
        {
            // Shown modally with no owner window and disposed once it closes.
            SharedGraphPropertiesDialog dialog = new SharedGraphPropertiesDialog();
            dialog.Initialise(DataDisplaySystem);
            
            dialog.ShowDialog();
            dialog.Dispose();
        }

        public void ShowGraphPropertiesDialog(int dataSourceId)
        {
            IndividualGraphPropertiesDialog propertiesDialog = new IndividualGraphPropertiesDialog();
            propertiesDialog.Initialise(DataDisplaySystem);
            propertiesDialog.SetDataSourceId(dataSourceId);
            propertiesDialog.ShowDialog();

            // The dialog can end on a different item than it opened with; the two ids then swap
            // places in the list filter, e.g. opening on 5 and closing on 8 calls Swap(5, 8).
            if (dataSourceId != propertiesDialog.CurrentDataSourceId)
            {
                DataDisplaySystem.DataListFilter.Swap(dataSourceId, propertiesDialog.CurrentDataSourceId);
            }
            propertiesDialog.Dispose();
        }

        

        void OnCollectingDataItemsTooLong(object sender, EventArgs e)
        {
            // Rebuilds the elapsed time from the interval: 28,800,000 ms times 10,000 ticks per
            // millisecond is 288,000,000,000 ticks, which prints as 08:00:00. TicksPerMillisecond
            // is a long, so the product is computed as long and does not overflow.
            TimeSpan timeRunning = new TimeSpan(m_collectionTimer.Interval * TimeSpan.TicksPerMillisecond);

            string limitReason = timeRunning.ToString() +
                        " has elapsed." +
                        "\nCollecting data for long periods of time can result in low memory problems.";

            ShowCollectionLimitDialog(limitReason, false);
        }

        /// <summary>
        /// Uses the System.Timers ElapsedEventArgs signature to match the MemoryMonitor.MemoryLow
        /// event.
        /// </summary>
        void OnMemoryLow(object sender, System.Timers.ElapsedEventArgs e)
        {
            string limitReason = "Your system is running low on memory." +
                                 "\nTry closing some applications to free up RAM";

            ShowCollectionLimitDialog(limitReason, true);
        }

        /// <summary>
        /// Collection is paused before the dialog opens, so no data builds up while the user
        /// decides. Clear, SaveThenClear and Continue return to Recording, while Exit and any other
        /// result stay Paused.
        /// </summary>
        void ShowCollectionLimitDialog(string explanation, bool reasonIsMemoryLow)
        {
            DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.Paused;

            DataCollectionLimitReachedDialog limitReachedDialog = new DataCollectionLimitReachedDialog();
                
            DataCollectionLimitReachedDialogResult result = limitReachedDialog.ShowDialog(explanation);

            switch (result)
            {
                case DataCollectionLimitReachedDialogResult.Clear:
                    DataSource.Clear();
                    DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.Recording;
                    break;

                case DataCollectionLimitReachedDialogResult.SaveThenClear:
                    // The save event is raised before the buffer is cleared, so subscribers see
                    // the full data; Recording is set before Clear runs.
                    OnSaveBufferRequired();
                    DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.Recording;
                    DataSource.Clear();
                    break;

                case DataCollectionLimitReachedDialogResult.Continue:
                    // The monitor's limit is relaxed only when the dialog came from low memory;
                    // after the eight-hour warning, Continue simply resumes.
                    if (reasonIsMemoryLow)
                    {
                        MemoryMonitor.RelaxLimit();
                    }

                    DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.Recording;
                    break;

                case DataCollectionLimitReachedDialogResult.Exit:
                    // Exit stops reading but leaves the state Paused and the buffer uncleared.
                    DataSource.StopReadingData();
                    break;

                default: // it won't ever get here but anyway...
                    DataSource.Clear();
                    break;
            }
        }

        void OnSaveBufferRequired()
        {
            // With no subscriber nothing is saved, yet SaveThenClear still clears the buffer.
            if (SaveBufferRequired != null)
            {                   
                SaveBufferRequired(this, EventArgs.Empty);
            }
        }

        public void EditUnits()
        {
            // The dialog edits the same UnitsSetupAdaptor whose UnitTypeChanged event invalidates
            // the watcher's triggers, and it is disposed after the modal call.
            UnitsSetupDialog dialog = new UnitsSetupDialog(m_unitsSetupAdaptor);
            dialog.ShowDialog();
            dialog.Dispose();
        }

        /// <summary>
        /// This is for when there is a non-supported data stream from the PCM.
        /// (e.g. no PID communications.)
        /// </summary>
        void OnDataItemDataLost(object sender, EventArgs e)
        {
            // Sets Paused before the message box; the buffer is not cleared here.
            DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.Paused;

            UIBase.MessageBoxProvider.ShowMessageBox(      "Scanner has encountered a problem and has stopped collecting DataItem data." + Environment.NewLine +
                       "Data collected up to this point is still available for review." + Environment.NewLine + Environment.NewLine +
                       "If you wish to restart data collection press \"Exit\" to leave " + Environment.NewLine +
                       "the data collection screen and then select the relevant menu item again.",
                       "Scanner", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Pause and resume only toggle the PidsData update flag; unlike StopReadingData they leave
        /// the display state and the limit timer untouched.
        /// </summary>
        public void PauseReadingData()
        {
            m_pidsData.PausePidsUpdate = true;
        }

        public void ResumeReadingData()
        {
            m_pidsData.PausePidsUpdate = false;
        }




        #endregion Event Handlers Methods

        #endregion EventHandling Methods


        #region ClassMembers

        private PidsData m_pidsData;
        private DataItemWatcher m_dataItemWatcher;
        private UnitsSetupAdaptor m_unitsSetupAdaptor;
        private CustomPidListAdaptor m_customPidsListAdaptor;
        /// <summary>
        /// Owner window for the alarm selection dialog, set to the workspace control in Initialise.
        /// </summary>
        private IWin32Window m_dialogsParent;
        /// <summary>
        /// False until set through CurrentSnapshotSaved, and cleared on every switch to Recording
        /// or Playback.
        /// </summary>
        private bool m_currentSnapshotSaved;

        #endregion ClassMembers
    }

}
