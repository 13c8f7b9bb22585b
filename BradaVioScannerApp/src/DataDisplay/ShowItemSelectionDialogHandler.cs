using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// Shows a dialog to tick data items; the items' Checked flags hold the answer on OK.
    /// </summary>
    internal delegate DialogResult ShowItemSelectionDialogHandler(IWin32Window parentForm, string dialogTitle, Icon dialogIcon, List<CheckedDataItem> items, bool forceSelectAtLeastOne);
}
