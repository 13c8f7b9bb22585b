using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.PrintingAndImageSaving
{
    /// <summary>
    /// Prints the picture of a control on a printer the user chooses.
    /// </summary>
    internal static class PrintProvider
    {
        /// <summary>
        /// Takes the control's picture, shows the print properties dialog (the default printer
        /// preselected), then prints the picture on the chosen printer as one page: fitted to the
        /// page's margins when Fit To Page is checked, else at its actual size from the margins'
        /// top left corner. Nothing is printed when the user cancels.
        /// </summary>
        public static void PrintControl(Control control)
        {
            using (Bitmap picture = SaveImageProvider.DrawControl(control))
            using (PrintProperties printProperties = new PrintProperties(new PrinterSettings().PrinterName))
            {
                printProperties.StartPosition = FormStartPosition.CenterParent;
                if (printProperties.ShowDialog(control) != DialogResult.OK)
                {
                    return;
                }

                using (PrintDocument document = new PrintDocument())
                {
                    // With no printer selected the document keeps the default printer.
                    if (printProperties.SelectedPrinter != null)
                    {
                        document.PrinterSettings.PrinterName = printProperties.SelectedPrinter;
                    }
                    bool fitToPage = printProperties.FitToPage;
                    document.PrintPage += delegate(object sender, PrintPageEventArgs e)
                    {
                        Rectangle margins = e.MarginBounds;
                        if (fitToPage)
                        {
                            float scale = Math.Min((float) margins.Width / picture.Width, (float) margins.Height / picture.Height);
                            e.Graphics.DrawImage(picture, margins.X, margins.Y, picture.Width * scale, picture.Height * scale);
                        }
                        else
                        {
                            e.Graphics.DrawImage(picture, margins.Location);
                        }
                    };
                    document.Print();
                }
            }
        }
    }
}
