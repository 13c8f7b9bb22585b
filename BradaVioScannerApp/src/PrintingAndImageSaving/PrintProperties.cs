/*
 * Shows the installed printers, preselects the one whose name equals the given default, and offers
 * a fit-to-page choice that callers read through FitToPage and SelectedPrinter after the dialog
 * closes.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.PrintingAndImageSaving
{
    internal partial class PrintProperties : InterruptableModalDialog
    {
        public PrintProperties(string defaultPrinter)
        {
            InitializeComponent();
            // With no printers the list stays empty and Print is disabled.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                m_printButton.Enabled = false;
                return;
            }

            foreach (string installedPrinter in PrinterSettings.InstalledPrinters)
            {
                m_installedPrintersComboBox.Items.Add(installedPrinter);
                // Exact, case-sensitive match; if no name matches, nothing is preselected.
                if (defaultPrinter == installedPrinter)
                {
                    m_installedPrintersComboBox.SelectedIndex =
                        m_installedPrintersComboBox.Items.IndexOf(defaultPrinter);
                }
            }
        }

        public bool FitToPage
        {
            get
            {
                return m_fitToPageCheckBox.Checked;
            }
        }

        public string SelectedPrinter
        {
            get
            {
                // Null while no item is selected.
                return m_installedPrintersComboBox.SelectedItem as string;
            }
        }
    }
}
