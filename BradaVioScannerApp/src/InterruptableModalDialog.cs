using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// A modal dialog that the module can close from outside, for example when the scanner
    /// restarts. Every such dialog that is showing can be closed at once.
    /// </summary>
    internal class InterruptableModalDialog : Form
    {
        private static readonly List<InterruptableModalDialog> s_openDialogs = new List<InterruptableModalDialog>();
        private bool m_forcingClose;

        public InterruptableModalDialog()
        {
            Shown += delegate { s_openDialogs.Add(this); };
            FormClosed += delegate { s_openDialogs.Remove(this); };
        }

        /// <summary>
        /// True while the dialog is being closed from outside; a dialog that refuses to close
        /// lets this close go through.
        /// </summary>
        protected bool ForcingClose
        {
            get { return m_forcingClose; }
        }

        /// <summary>
        /// Closes the dialog whatever it is waiting for.
        /// </summary>
        public void ForceCloseModalDialog()
        {
            m_forcingClose = true;
            Close();
            m_forcingClose = false;
        }

        /// <summary>
        /// Closes every interruptable dialog that is showing.
        /// </summary>
        public static void ShutdownAllInterruptableModalDialogs()
        {
            foreach (InterruptableModalDialog dialog in s_openDialogs.ToArray())
            {
                dialog.ForceCloseModalDialog();
            }
        }
    }
}
