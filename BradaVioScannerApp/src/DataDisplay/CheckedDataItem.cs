namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// A data item offered in a list to tick.
    /// </summary>
    internal class CheckedDataItem
    {
        /// <summary>
        /// Creates the item; an always retrieved item is never offered and always counts as ticked.
        /// </summary>
        public CheckedDataItem(int dataItemId, string text, bool isChecked, bool alwaysRetrieved)
        {
            DataItemId = dataItemId;
            Text = text;
            Checked = isChecked;
            AlwaysRetrieved = alwaysRetrieved;
        }

        /// <summary>
        /// Gets the data item's id.
        /// </summary>
        public int DataItemId { get; }

        /// <summary>
        /// Gets the text shown.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Gets or sets whether the item is ticked.
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// Gets whether the item is always retrieved.
        /// </summary>
        public bool AlwaysRetrieved { get; }
    }
}
