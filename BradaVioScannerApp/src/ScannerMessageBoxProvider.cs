/*
 * Implements the module's IMessageBoxProvider by passing each call to the WinForms MessageBox.Show
 * overload of the same shape and returning the button the user pressed.
 */
using System.Windows.Forms;
using BradaVio.Interfaces.Module;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shows the module's message boxes with MessageBox.Show.
    /// </summary>
    internal class ScannerMessageBoxProvider : IMessageBoxProvider
    {
        public DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public DialogResult ShowMessageBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // This MessageBox.Show overload needs a caption, so the box gets an empty title.
            return MessageBox.Show(text, string.Empty, buttons, icon);
        }

        public DialogResult ShowMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
