using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// Runs a data display: builds its data and system, lets the user choose the items shown and
    /// leave the display.
    /// </summary>
    internal abstract class DataDisplayController
    {
        /// <summary>
        /// Raised when the user asks to leave the display; a handler can cancel.
        /// </summary>
        public event CancelEventHandler ExitingDataDisplay;

        /// <summary>
        /// Raised once the display was left.
        /// </summary>
        public event EventHandler ExitedDataDisplay;

        /// <summary>
        /// Gets or sets the dialog used to tick data items.
        /// </summary>
        public ShowItemSelectionDialogHandler ShowItemSelectionDialog { get; set; }

        /// <summary>
        /// Gets or sets the dialog used for a data item's graph properties.
        /// </summary>
        public ShowPropertiesDialogHandler ShowPropertiesDialog { get; set; }

        /// <summary>
        /// Gets the display's state.
        /// </summary>
        public DataDisplaySystem DataDisplaySystem { get; private set; }

        /// <summary>
        /// Gets the data shown.
        /// </summary>
        public DisplayData DataSource { get; private set; }

        protected abstract DisplayData CreateDisplayData();

        protected abstract DataDisplaySystem CreateDisplaySystem();

        /// <summary>
        /// Creates the display data, then the display system, and gives it the data.
        /// </summary>
        protected void Initialise()
        {
            DataSource = CreateDisplayData();
            DataDisplaySystem = CreateDisplaySystem();
            DataDisplaySystem.Initialise(DataSource);
        }

        /// <summary>
        /// Lets the user tick the items shown (at least one); the ticked ones are shown.
        /// </summary>
        public void SelectDataItems(IWin32Window parentForm)
        {
            List<int> shown = new List<int>(DataDisplaySystem.DataListFilter);
            List<CheckedDataItem> items = new List<CheckedDataItem>();
            foreach (int id in DataSource.DataItemIds)
            {
                items.Add(new CheckedDataItem(id, DataSource.GetDataItemName(id), shown.Contains(id), false));
            }

            if (ShowItemSelectionDialog != null
                && ShowItemSelectionDialog(parentForm, "Data Item List", null, items, true) == DialogResult.OK)
            {
                List<int> chosen = new List<int>();
                foreach (CheckedDataItem item in items)
                {
                    if (item.Checked)
                    {
                        chosen.Add(item.DataItemId);
                    }
                }
                DataDisplaySystem.CustomDataListItems = chosen;
            }
        }

        /// <summary>
        /// Leaves the display unless a handler of ExitingDataDisplay cancels: stops the data and
        /// any playback.
        /// </summary>
        public void ExitDataDisplay()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (ExitingDataDisplay != null)
            {
                ExitingDataDisplay(this, e);
            }
            if (e.Cancel)
            {
                return;
            }

            DataSource.StopReadingData();
            if (DataDisplaySystem.RecordOrPlaybackState == RecordOrPlaybackState.Playback)
            {
                DataDisplaySystem.RecordOrPlaybackState = RecordOrPlaybackState.PlaybackStopped;
            }
            FireExitedDataItemDisplay();
        }

        /// <summary>
        /// Saves the user's settings and raises ExitedDataDisplay.
        /// </summary>
        protected virtual void FireExitedDataItemDisplay()
        {
            DataDisplaySystem.SaveUserSettings();
            if (ExitedDataDisplay != null)
            {
                ExitedDataDisplay(this, EventArgs.Empty);
            }
        }
    }
}
