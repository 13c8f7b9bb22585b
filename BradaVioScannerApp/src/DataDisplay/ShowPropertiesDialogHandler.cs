using System.Windows.Forms;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// Shows the graph properties dialog of a data item.
    /// </summary>
    internal delegate DialogResult ShowPropertiesDialogHandler(IWin32Window parentForm, DataDisplaySystem displaySystem, int dataItemId);
}
