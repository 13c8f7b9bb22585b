/*
 * Shows one message at a time from a MessageAdaptor and sends the user's answer back to it. After
 * construction, Initialise must be called so that OnMessageAvailable receives each new message.
 * For each message it fills in the title, text, watermark image and return-code line, relabels
 * both toolbar buttons from the message's confirm and reject options, and re-enables them. A click
 * on either button disables both buttons, shows a wait title and passes Confirm or Reject to the
 * adaptor through SetResult, so the view stays locked until the next message arrives.
 */
using System;
using System.Windows.Forms;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerApp.Properties;
using BradaVio.ScannerBridge.Messages;

namespace BradaVio.ScannerApp
{
    internal partial class MessageView : BaseWorkspaceControl
    {
        /// <summary>
        /// Set by Initialise; both click handlers call SetResult on it, so Initialise must run
        /// before the buttons can be used.
        /// </summary>
        private MessageAdaptor m_messageAdaptor;

        public MessageView()
        {
            InitializeComponent();

            // These are only starting labels; SetConfirmOptionText and SetRejectOptionText
            // overwrite both button texts for every message.
            YesToolStripButton.Text = "OK";
            YesToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            YesToolStripButton.Click += ConfirmOptionOnClick;

            NoToolStripButton.Text = Resources.ContinueButtonText;
            NoToolStripButton.Click += RejectOptionOnClick;
        }

        /// <summary>
        /// Stores the adaptor that the click handlers answer to, and gives the title label to the
        /// base class as its TitleControl.
        /// </summary>
        public void Initialise(MessageAdaptor messageAdaptor)
        {
            m_messageAdaptor = messageAdaptor;
            m_messageAdaptor.MessageAvailable += OnMessageAvailable;
            TitleControl = m_titleLabel;
        }

        private void OnMessageAvailable(object sender, MessageAvailableEventArgs e)
        {
            m_textLabel.Text = e.Message.Text;
            // Any message type other than the three listed gets the info watermark.
            switch (e.Message.MessageType)
            {
                case MessageType.Error:
                    m_textLabel.WatermarkImage = Resources.ErrorBackgroundImage;
                    break;
                case MessageType.Question:
                    m_textLabel.WatermarkImage = Resources.QuestionBackgroundImage;
                    break;
                case MessageType.DetectorConnection:
                    m_textLabel.WatermarkImage = Resources.ConnectionBackgroundImage;
                    break;
                default:
                    m_textLabel.WatermarkImage = Resources.InfoBackgroundImage;
                    break;
            }
            m_titleLabel.Text = e.Message.Title;
            // An empty title lets the text start where the title starts instead of below it; with
            // the designer sizes (title Top 37, Bottom 50), the text starts at 50 with a title and
            // at 37 without one.
            m_textLabel.Top = string.IsNullOrEmpty(m_titleLabel.Text) ? m_titleLabel.Top : m_titleLabel.Bottom;
            // Fills down to the return-code label; with the designer sizes, 298 - 50 = 248.
            m_textLabel.Height = m_supplementalInformationLabel.Top - m_textLabel.Top;
            m_textLabel.Width = Width;

            if (e.Message.SupplementalInformation == null)
            {
                // Without supplemental information, the text runs to the view's own bottom
                // instead, for example 312 - 50 = 262.
                m_textLabel.Height = Height - m_textLabel.Top;
            }
            // Cleared for every message, so a return code from an earlier message does not remain
            // when this message has none or is of another type.
            m_supplementalInformationLabel.Text = string.Empty;

            SetConfirmOptionText(e);
            SetRejectOptionText(e);

            // Undoes the disabling done by SetViewWaitStateOnButtonClick, so the buttons accept a
            // click again once a new message is shown.
            YesToolStripButton.Enabled = true;
            NoToolStripButton.Enabled = true;

            if (e.Message.SupplementalInformationType == SupplementalInformationType.ReturnCode)
            {
                m_supplementalInformationLabel.Text = "Return code: " + e.Message.SupplementalInformation;
            }
        }

        private void SetRejectOptionText(MessageAvailableEventArgs e)
        {
            // Reset on every call because the Exit case switches to ImageAndText; without this
            // reset, later messages would keep the image style.
            NoToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;

            switch (e.Message.RejectOption)
            {
                case RejectOptions.Custom:
                    NoToolStripButton.Text = e.Message.RejectCustomText;
                    break;
                case RejectOptions.Abort:
                    NoToolStripButton.Text = "Abort";
                    break;
                case RejectOptions.Cancel:
                    NoToolStripButton.Text = "Cancel";
                    break;
                case RejectOptions.Exit:
                    NoToolStripButton.Text = "Exit";
                    NoToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    break;
                case RejectOptions.No:
                    NoToolStripButton.Text = "No";
                    break;
                case RejectOptions.Return:
                    NoToolStripButton.Text = "Return";
                    break;
                case RejectOptions.Restart:
                    NoToolStripButton.Text = "Restart";
                    break;
                case RejectOptions.SelectAnotherSystem:
                    NoToolStripButton.Text = "Select Another System";
                    break;
                case RejectOptions.None:
                case RejectOptions.OK:
                    NoToolStripButton.Text = string.Empty;
                    break;
                default:
                    // Any reject option not listed above throws, so a new enum member needs its
                    // own case here.
                    throw new NotImplementedException("RejectOption not implmented, id: " + (int)e.Message.RejectOption);
            }
        }

        private void SetConfirmOptionText(MessageAvailableEventArgs e)
        {
            // Custom takes its label from the message, while None and OK leave the button with no
            // text.
            switch (e.Message.ConfirmOption)
            {
                case ConfirmOptions.Custom:
                    YesToolStripButton.Text = e.Message.ConfirmCustomText;
                    break;
                case ConfirmOptions.Accept:
                    YesToolStripButton.Text = "OK";
                    break;
                case ConfirmOptions.Continue:
                    YesToolStripButton.Text = "Continue";
                    break;
                case ConfirmOptions.Resume:
                    YesToolStripButton.Text = "Resume";
                    break;
                case ConfirmOptions.Repeat:
                    YesToolStripButton.Text = "Repeat";
                    break;
                case ConfirmOptions.Retry:
                    YesToolStripButton.Text = "Retry";
                    break;
                case ConfirmOptions.Save:
                    YesToolStripButton.Text = "Save";
                    break;
                case ConfirmOptions.Program:
                    YesToolStripButton.Text = "Program";
                    break;
                case ConfirmOptions.Change:
                    YesToolStripButton.Text = "Change";
                    break;
                case ConfirmOptions.Yes:
                    YesToolStripButton.Text = "Yes";
                    break;
                case ConfirmOptions.None:
                case ConfirmOptions.OK:
                    YesToolStripButton.Text = string.Empty;
                    break;
                default:
                    // Any confirm option not listed above throws, so a new enum member needs its
                    // own case here.
                    throw new NotImplementedException("ConfirmOption not implmented, id: " + (int)e.Message.ConfirmOption);
            }
        }

        private void ConfirmOptionOnClick(object sender, EventArgs e)
        {
            // Both buttons are disabled before the result is sent, so a repeated click cannot send
            // a second result before the next message re-enables them.
            SetViewWaitStateOnButtonClick();
            m_messageAdaptor.SetResult(MessageResult.Confirm);    
        }

        private void RejectOptionOnClick(object sender, EventArgs e)
        {
            SetViewWaitStateOnButtonClick();
            m_messageAdaptor.SetResult(MessageResult.Reject);
        }

        /// <summary>
        /// Holds the view in a waiting state until OnMessageAvailable shows the next message; the
        /// text is moved below the title because the title is now non-empty even when the message
        /// had none.
        /// </summary>
        private void SetViewWaitStateOnButtonClick()
        {
            YesToolStripButton.Enabled = false;
            NoToolStripButton.Enabled = false;
            m_titleLabel.Text = "Please wait...";
            m_textLabel.Top = m_titleLabel.Bottom;
        }
    }
}
