/*
 * Four possible results of the data collection limit dialog, numbered from zero.
 */
namespace BradaVio.ScannerApp.PidsDisplay.Dialogs
{
    internal enum DataCollectionLimitReachedDialogResult
    {
        Clear = 0,
        SaveThenClear,
        Continue,
        Exit
    }
}
