using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge.Codes;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Shows a code list: each code with its attributes, the code number as a link. Yes chooses
    /// the selected code and No leaves the list; either answer disables the view until the next
    /// list.
    /// </summary>
    internal class CodeListView : BaseWorkspaceControl
    {
        private CodeListAdaptor m_codeListAdaptor;
        private bool m_waiting;
        private Label m_titleLabel;
        private ListViewWithLinkColumn m_codeListView;
        private ColumnHeader m_codeColumnHeader;
        private ColumnHeader m_descriptionColumnHeader;
        private ColumnHeader m_statusColumnHeader;

        /// <summary>
        /// Raised when a code number is clicked; LinkText is the code number.
        /// </summary>
        public event EventHandler<LinkClickedEventArgs> PCodeLinkClicked;

        /// <summary>
        /// Creates the view; Initialise connects it to the code list adaptor.
        /// </summary>
        public CodeListView()
        {
            InitializeComponent();

            YesToolStripButton.Text = "Select";
            YesToolStripButton.Click += SelectOnClick;
            NoToolStripButton.Text = "Exit";
            NoToolStripButton.Click += ExitOnClick;
            TitleControl = m_titleLabel;
            SetButtonsEnabled();
        }

        private void InitializeComponent()
        {
            m_titleLabel = new Label();
            m_codeListView = new ListViewWithLinkColumn();
            m_codeColumnHeader = new ColumnHeader();
            m_descriptionColumnHeader = new ColumnHeader();
            m_statusColumnHeader = new ColumnHeader();
            SuspendLayout();
            //
            // m_titleLabel
            //
            m_titleLabel.AutoEllipsis = true;
            m_titleLabel.Dock = DockStyle.Top;
            m_titleLabel.Location = new Point(0, 0);
            m_titleLabel.Name = "m_titleLabel";
            m_titleLabel.Size = new Size(322, 20);
            m_titleLabel.TabIndex = 1;
            m_titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            // m_codeListView
            //
            m_codeListView.Columns.AddRange(new ColumnHeader[] {
                m_codeColumnHeader,
                m_descriptionColumnHeader,
                m_statusColumnHeader});
            m_codeListView.Dock = DockStyle.Fill;
            m_codeListView.FullRowSelect = true;
            m_codeListView.HideSelection = false;
            m_codeListView.Location = new Point(0, 20);
            m_codeListView.MultiSelect = false;
            m_codeListView.Name = "m_codeListView";
            m_codeListView.Size = new Size(322, 267);
            m_codeListView.TabIndex = 2;
            m_codeListView.View = View.Details;
            m_codeListView.DrawColumnHeader += CodeListViewOnDrawColumnHeader;
            m_codeListView.MouseClick += CodeListViewOnMouseClick;
            m_codeListView.SelectedIndexChanged += CodeListViewOnSelectedIndexChanged;
            //
            // m_codeColumnHeader
            //
            m_codeColumnHeader.Text = "Code";
            m_codeColumnHeader.Width = 70;
            //
            // m_descriptionColumnHeader
            //
            m_descriptionColumnHeader.Text = "Description";
            m_descriptionColumnHeader.Width = 170;
            //
            // m_statusColumnHeader
            //
            m_statusColumnHeader.Text = "Status";
            m_statusColumnHeader.Width = 80;
            //
            // CodeListView
            //
            Controls.Add(m_codeListView);
            Controls.Add(m_titleLabel);
            Name = "CodeListView";
            Controls.SetChildIndex(m_titleLabel, 0);
            Controls.SetChildIndex(m_codeListView, 0);
            ResumeLayout(false);
        }

        /// <summary>
        /// Subscribes to the adaptor's code lists; call it once.
        /// </summary>
        public void Initialise(CodeListAdaptor codeListAdaptor)
        {
            m_codeListAdaptor = codeListAdaptor;
            m_codeListAdaptor.CodeListAvailable += OnCodeListAvailable;
        }

        /// <summary>
        /// One row per code: the code number (a link), then its attributes in CodeAttributeType
        /// order, which is the order of the columns.
        /// </summary>
        private void OnCodeListAvailable(object sender, CodeListAvailableEventArgs e)
        {
            m_titleLabel.Text = e.Title;
            m_codeListView.BeginUpdate();
            m_codeListView.Items.Clear();
            foreach (CodeListItem code in e.CodeListItems)
            {
                LinkSubItem link = new LinkSubItem();
                link.Text = code.CodeNumber;
                link.Link = code.CodeNumber;
                link.LinkClicked += CodeOnLinkClicked;
                ListViewItem row = new ListViewItem(new ListViewItem.ListViewSubItem[] {
                    link,
                    new ListViewItem.ListViewSubItem(null, code.CodeListAttributeList[(int)CodeAttributeType.Description].AttributeValue),
                    new ListViewItem.ListViewSubItem(null, code.CodeListAttributeList[(int)CodeAttributeType.Status].AttributeValue)}, -1);
                row.Tag = code;
                m_codeListView.Items.Add(row);
            }
            m_codeListView.EndUpdate();
            m_waiting = true;
            SetButtonsEnabled();
        }

        private void CodeOnLinkClicked(object sender, LinkClickedEventArgs e)
        {
            if (PCodeLinkClicked != null)
            {
                PCodeLinkClicked(this, e);
            }
        }

        private void CodeListViewOnMouseClick(object sender, MouseEventArgs e)
        {
            LinkSubItem link = m_codeListView.HitTest(e.Location).SubItem as LinkSubItem;
            if (link != null)
            {
                link.FireLinkClicked(link.Link);
            }
        }

        /// <summary>
        /// The list is owner-drawn for its links; the headers keep their usual look.
        /// </summary>
        private void CodeListViewOnDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void CodeListViewOnSelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonsEnabled();
        }

        private void SelectOnClick(object sender, EventArgs e)
        {
            CodeListItem code = (CodeListItem)m_codeListView.SelectedItems[0].Tag;
            m_waiting = false;
            SetButtonsEnabled();
            m_codeListAdaptor.SelectCode(code);
        }

        private void ExitOnClick(object sender, EventArgs e)
        {
            m_waiting = false;
            SetButtonsEnabled();
            m_codeListAdaptor.Exit();
        }

        /// <summary>
        /// The view takes an answer only while a list waits for one; Yes also needs a selected code.
        /// </summary>
        private void SetButtonsEnabled()
        {
            YesToolStripButton.Enabled = m_waiting && m_codeListView.SelectedItems.Count > 0;
            NoToolStripButton.Enabled = m_waiting;
        }
    }
}
