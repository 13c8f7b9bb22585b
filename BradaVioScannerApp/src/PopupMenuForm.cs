/*
 * Shows a modal popup menu whenever the menu adaptor raises MenuAvailable for the scanner app
 * while the form is active. Initialise must run before Stop, since one subscribes the handler and
 * the other removes it. Each menu replaces the hosted MenuControl, sizes the form and blocks in
 * ShowDialog. A selection is passed to the adaptor and ends the dialog; any other close either
 * goes back or is refused, and m_finished carries that outcome between the handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge.Menus;

namespace BradaVio.ScannerApp
{
    class PopupMenuForm : InterruptableModalDialog
    {
        private MenuAdaptor m_menuAdaptor;
        /// <summary>
        /// While false, incoming menus are ignored and no dialog opens.
        /// </summary>
        private bool m_active = true;
        private Control m_parent;
        /// <summary>
        /// Reset before each ShowDialog and set once the menu is answered, either by a selection or
        /// by GoBack.
        /// </summary>
        private bool m_finished;
        private System.ComponentModel.IContainer components;

        public PopupMenuForm(Control parent)
        {
            this.InitializeComponent();
            m_parent = parent;
            this.Font = parent.Font;
        }

        public void Initialise(MenuAdaptor menuAdaptor)
        {
            m_menuAdaptor = menuAdaptor;
            m_menuAdaptor.MenuAvailable += OnMenuAvailable;
        }

        public void Stop()
        {
            m_menuAdaptor.MenuAvailable -= OnMenuAvailable;
        }

        public bool Active
        {
            get { return m_active; }
            set { m_active = value; }
        }

        public void OnMenuAvailable(object sender, MenuAvailableEventArgs e)
        {
            if (m_active && e.SenderType == SenderType.ScannerApp)
            {
                // The earlier menu view is disposed, so its window handle is released.
                if (this.Controls.Count > 0)
                    this.Controls[0].Dispose();
                this.Controls.Clear();
                MenuControl menuView = new MenuControl();
                menuView.Font = this.Font;
                menuView.Dock = DockStyle.Fill;
                menuView.OptionSelected += MenuViewOnOptionSelected;
                menuView.PopulateMenuList(e.Menu, e.SelectedItem);
                this.Text = this.GetFormTitle(e.Menu.Title);
                this.Width = this.GetFormWidth(menuView);
                this.ControlBox = e.ShowCloseButton;

                this.Controls.Add(menuView);

                m_finished = false;
                // ShowDialog blocks this handler until the form closes.
                this.ShowDialog(m_parent);
            }
        }

        private int GetFormWidth(MenuControl menuControl)
        {
            // Takes the wider of title and menu: a title measuring 120.4 gives 150, a 140-wide
            // menu with 6 of margin gives 146, so the form is 150 wide.
            SizeF textSize = this.MeasureString(this.Text, SystemFonts.CaptionFont);
            int titleWidth = Convert.ToInt32(textSize.Width) + 30;
            int menuWidth = menuControl.Width + menuControl.Margin.Horizontal;

            return titleWidth > menuWidth ? titleWidth : menuWidth;
        }

        private string GetFormTitle(string eventArgsTitle)
        {
            string title = "Scanner";

            // A null or empty title keeps "Scanner"; otherwise leading and trailing spaces and
            // colons are trimmed, so "Select item: " becomes "Select item".
            if (eventArgsTitle != null && eventArgsTitle != string.Empty)
            {
                title = eventArgsTitle;
                string trimCharacters = " :";
                title = title.Trim(trimCharacters.ToCharArray());
            }

            return title;
        }

        private SizeF MeasureString(string text, Font font)
        {
            using (Graphics graphics = this.CreateGraphics())
            using (StringFormat format = new StringFormat(StringFormat.GenericDefault))
            {
                // The 500 layout width makes long titles wrap instead of widening the measurement.
                return graphics.MeasureString(text, font, 500, format);
            }
        }

        private void MenuViewOnOptionSelected(object sender, OptionSelectedEventArgs e)
        {
            m_menuAdaptor.Select(e.MenuItem);
            // Set before Close so the closing handler lets the form close.
            m_finished = true;
            this.Close();
        }

        private void PopupMenuFormOnFormClosing(object sender, FormClosingEventArgs e)
        {
            // With a close button, closing without a selection counts as going back in the menu.
            if (this.ControlBox && !m_finished)
            {
                m_menuAdaptor.GoBack();
                m_finished = true;
            }

            // Without a close button, an unanswered menu stays open unless the base class is
            // forcing the close.
            if (!m_finished && !this.ForcingClose)
            {
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(194, 222);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PopupMenuForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Popup Menu View";
            this.FormClosing += this.PopupMenuFormOnFormClosing;
            this.ResumeLayout(false);
        }
    }
}
