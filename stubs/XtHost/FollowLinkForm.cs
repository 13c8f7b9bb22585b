// STAND-IN: the example host's prompt for the text of a link to follow (INavigationLinkHandler).
using System.Drawing;
using System.Windows.Forms;

namespace XtHost
{
	/// <summary>
	/// Asks for a link text (e.g. a code such as P0300); OK or Cancel.
	/// </summary>
	internal class FollowLinkForm : Form
	{
		private TextBox m_linkTextBox;
		private Button m_okButton;
		private Button m_cancelButton;

		public FollowLinkForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The text entered.
		/// </summary>
		public string LinkText { get { return m_linkTextBox.Text; } }

		private void InitializeComponent()
		{
			this.m_linkTextBox = new TextBox();
			this.m_okButton = new Button();
			this.m_cancelButton = new Button();
			this.SuspendLayout();
			this.m_linkTextBox.Location = new Point(12, 12);
			this.m_linkTextBox.Name = "m_linkTextBox";
			this.m_linkTextBox.Size = new Size(300, 20);
			this.m_okButton.DialogResult = DialogResult.OK;
			this.m_okButton.Location = new Point(156, 44);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.Text = "OK";
			this.m_cancelButton.DialogResult = DialogResult.Cancel;
			this.m_cancelButton.Location = new Point(237, 44);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Text = "Cancel";
			this.AcceptButton = this.m_okButton;
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new Size(324, 79);
			this.Controls.AddRange(new Control[] { this.m_linkTextBox, this.m_okButton, this.m_cancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FollowLinkForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Follow link: link text";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
