using System;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.DataDisplay.Controls
{
    /// <summary>
    /// The data list: a row for each item shown, with its value in the sample shown.
    /// </summary>
    internal class DataTextMultiList : ListView
    {
        /// <summary>
        /// Creates a row of the list.
        /// </summary>
        public delegate DataListViewItem CreateDataListViewItemHandler();

        private ColumnHeader m_nameColumnHeader;
        private ColumnHeader m_valueColumnHeader;
        private ColumnHeader m_unitsColumnHeader;

        public DataTextMultiList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets what creates the rows; plain rows without one.
        /// </summary>
        public CreateDataListViewItemHandler CreateItem { get; set; }

        /// <summary>
        /// Makes a row for each item shown.
        /// </summary>
        public void SetItems(DataDisplaySystem displaySystem)
        {
            BeginUpdate();
            Items.Clear();
            foreach (int id in displaySystem.DataListFilter)
            {
                DataListViewItem item = (CreateItem != null) ? CreateItem() : new DataListViewItem();
                item.Initialise(displaySystem, id);
                Items.Add(item);
            }
            EndUpdate();
            UpdateValues(displaySystem);
        }

        /// <summary>
        /// Shows the values of the sample shown.
        /// </summary>
        public void UpdateValues(DataDisplaySystem displaySystem)
        {
            int sampleIndex = Math.Min(displaySystem.CurrentSampleNumber, displaySystem.DataSource.SampleCount) - 1;
            foreach (DataListViewItem item in Items)
            {
                item.UpdateValue(displaySystem, sampleIndex);
            }
        }

        private void InitializeComponent()
        {
            this.m_nameColumnHeader = new ColumnHeader();
            this.m_valueColumnHeader = new ColumnHeader();
            this.m_unitsColumnHeader = new ColumnHeader();
            this.SuspendLayout();
            //
            // m_nameColumnHeader
            //
            this.m_nameColumnHeader.Text = "Data Item";
            this.m_nameColumnHeader.Width = 260;
            //
            // m_valueColumnHeader
            //
            this.m_valueColumnHeader.Text = "Value";
            this.m_valueColumnHeader.Width = 100;
            //
            // m_unitsColumnHeader
            //
            this.m_unitsColumnHeader.Text = "Units";
            this.m_unitsColumnHeader.Width = 80;
            //
            // DataTextMultiList
            //
            this.Columns.AddRange(new ColumnHeader[] {
            this.m_nameColumnHeader,
            this.m_valueColumnHeader,
            this.m_unitsColumnHeader});
            this.FullRowSelect = true;
            this.HideSelection = false;
            this.MultiSelect = false;
            this.Name = "DataTextMultiList";
            this.View = View.Details;
            this.ResumeLayout(false);
        }
    }
}
