// STAND-IN: the host's own "TechWipMainSolo" module (the vehicle document screen); here only a
// page that points to the host's menus.
using System.Drawing;
using System.Windows.Forms;
using DortaTro.XtFramework;

namespace XtHost
{
	/// <summary>
	/// A module with nothing to do; the scanner lets OBD Direct mode be left only towards it.
	/// </summary>
	internal class TechWipMainSolo : UserControl, IXtModule
	{
		private Label m_label;

		public TechWipMainSolo()
		{
			InitializeComponent();
		}

		public Control Control { get { return this; } }

		public string Title { get { return "TechWipMainSolo"; } }

		public void InitializeModule() { }

		public void Activate() { }

		public void Deactivate() { }

		private void InitializeComponent()
		{
			this.m_label = new Label();
			this.SuspendLayout();
			this.m_label.Dock = DockStyle.Fill;
			this.m_label.Name = "m_label";
			this.m_label.Text = "TechWipMainSolo (stand-in). Open a vehicle document from the Vehicle menu, then choose Modules > Scanner; or choose OBD Direct.";
			this.m_label.TextAlign = ContentAlignment.MiddleCenter;
			this.Controls.Add(this.m_label);
			this.Name = "TechWipMainSolo";
			this.Size = new Size(800, 400);
			this.ResumeLayout(false);
		}
	}
}
