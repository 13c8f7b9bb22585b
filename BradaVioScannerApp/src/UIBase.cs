/*
 * Declares an app-level UIBase over the DataDisplay UIBase, adding nothing; its constructor only
 * calls the base one.
 */
using BradaVio.ScannerApp.DataDisplay;
using BradaVio.Interfaces.Scanner;
using BradaVio.ScannerApp.PidsDisplay;

namespace BradaVio.ScannerApp
{
    class UIBase : BradaVio.ScannerApp.DataDisplay.UIBase
    {
        public UIBase()
            : base()
        {
        }
    }
}
