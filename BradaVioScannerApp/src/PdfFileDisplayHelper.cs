/*
 * Opens a document file whose name is appended directly to the application's startup path, with no
 * separator added, so the name must begin with one. Files whose extension is .pdf in any letter
 * case are passed to iexplore.exe as an argument; other files are started through the shell so
 * that their associated program opens them. ShowDocumentFile returns false when the file does not
 * exist, and ShowDocumentNotFoundError shows the matching error box for the caller to use in that
 * case.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Resources;
using static BradaVio.ScannerApp.DataDisplay.UIBase;
using System.Drawing.Imaging;

namespace BradaVio.ScannerApp
{
    ///<summary>
    ///<para>
    ///<b>Provides:</b> a static way to open a document file located relative to the program's startup directory.
    ///PDF files are opened in Internet Explorer; other files are opened with their associated program.
    ///</para>
    ///</summary>
    internal static class PdfFileDisplayHelper
    {
        public static bool ShowDocumentFile(string documentFileName)
        {
            Process p = new Process();
            documentFileName = Application.StartupPath + documentFileName;
            if (File.Exists(documentFileName))
            {
                FileInfo mf = new FileInfo(documentFileName);
                if (mf.Extension.ToUpper() == ".PDF")
                {
                    p.StartInfo.FileName = "iexplore.exe";
                    // The quotes keep a path that contains spaces as a single argument.
                    p.StartInfo.Arguments = "\"" + mf.FullName + "\"";
                    p.Start();
                }
                else
                {
                    p.StartInfo.FileName = documentFileName;
                    p.StartInfo.UseShellExecute = true;
                    p.StartInfo.RedirectStandardOutput = false;
                    p.StartInfo.RedirectStandardError = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.Start();
                }
                // Disposing the Process object releases its handle without closing the program
                // that was started.
                p.Dispose();
                return true;
            }
            else
            {
                p.Dispose();
                return false;
            }
        }

        public static void ShowDocumentNotFoundError(Control messageBoxParent)
        {
            MessageBoxProvider.ShowMessageBox(
                messageBoxParent,
                "Unable to find help file.",
                "External File Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }
}
