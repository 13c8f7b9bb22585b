/*
 * Contract for filtering a Menu into a MenuFilterResponse and exposing the selected items as a
 * list; the extended variant adds a read-write go-back flag.
 */
using System.Collections.Generic;
using BradaVio.ScannerBridge.Menus;
using BradaVio.ScannerBridge;

namespace BradaVio.ScannerApp.Navigation
{
    public interface IMenuFilter
    {
        List<MenuItem> SelectedItem
        {
            get;
        }

        MenuFilterResponse Filter(Menu menu);
    }

    public interface IExtendedMenuFilter : IMenuFilter
    {
        bool LastResponseWasGoBack
        {
            get;
            set;
        }
    }
}
