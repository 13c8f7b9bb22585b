// STAND-IN: the example host's window: the Xt module host's menu, the active module's menu strip
// and control, and the host's switching rule (IXtModuleHost).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DortaTro.XtFramework;
using BradaVioXt.ServiceInterfaces;
using BradaVioXt.ServiceInterfaces.VDoc;

namespace XtHost
{
	/// <summary>
	/// Shows the host's menu, the active module's menu strip and its control. Switching follows the
	/// rule: every switching restrictor may refuse; else the current module is deactivated and the
	/// target shown and activated.
	/// </summary>
	internal class HostWindow : Form, IXtModuleHost
	{
		// The sample vehicles: a label, then the value of each level in s_levels (null: none), as
		// the sample VAT Files name them.
		private static readonly string[] s_levels = { "MANUFACTURER", "YEAR", "MAKE", "MODEL", "ENGINE" };
		private static readonly string[][] s_sampleVehicles =
		{
			new string[] { "2009 Brada Aurora 1.6L Petrol", "Brada", "2009", "Brada", "Aurora", "1.6L Petrol" },
			new string[] { "2010 Brada Corvan 2.2L Diesel", "Brada", "2010", "Brada", "Corvan", "2.2L Diesel" },
			new string[] { "2012 Verus Vega 1.4L Petrol", "Verus", "2012", "Verus", "Vega", "1.4L Petrol" },
			new string[] { "EOBD / OBD II petrol vehicle, 2001 onwards", "EOBD / OBD II", "2001 onwards", null, null, "Petrol" },
		};

		private readonly List<IXtModule> m_modules = new List<IXtModule>();
		private readonly VDocService m_documents;
		private readonly FontProvider m_fontProvider;
		private IXtModule m_activeModule;
		private MenuStrip m_moduleMenuStrip;

		private MenuStrip m_hostMenuStrip;
		private ToolStripMenuItem m_vehicleToolStripMenuItem;
		private ToolStripMenuItem m_openVehicleToolStripMenuItem;
		private ToolStripMenuItem m_changeVehicleToolStripMenuItem;
		private ToolStripMenuItem m_modulesToolStripMenuItem;
		private ToolStripMenuItem m_obdDirectToolStripMenuItem;
		private ToolStripMenuItem m_fontToolStripMenuItem;
		private ToolStripMenuItem m_largerToolStripMenuItem;
		private ToolStripMenuItem m_smallerToolStripMenuItem;
		private ToolStripMenuItem m_followLinkToolStripMenuItem;
		private ToolStripMenuItem m_exitToolStripMenuItem;
		private Panel m_modulePanel;

		/// <summary>
		/// Creates the window and registers it in the broker as the IXtModuleHost.
		/// </summary>
		public HostWindow(ServiceBroker broker)
		{
			InitializeComponent();
			broker.Add(typeof(IXtModuleHost), this);
			m_documents = (VDocService)broker.GetService(typeof(IVDocAccessor));
			m_fontProvider = (FontProvider)broker.GetService(typeof(ISSXtFontProvider));
			foreach (string[] vehicle in s_sampleVehicles)
			{
				m_openVehicleToolStripMenuItem.DropDownItems.Add(vehicle[0], null, OnOpenVehicle).Tag = vehicle;
				m_changeVehicleToolStripMenuItem.DropDownItems.Add(vehicle[0], null, OnChangeVehicle).Tag = vehicle;
			}
		}

		/// <summary>
		/// The module activated through the rule when the window is shown, or null.
		/// </summary>
		public IXtModule StartModule { get; set; }

		/// <summary>
		/// The module shown now.
		/// </summary>
		public IXtModule ActiveModule
		{
			get { return m_activeModule; }
		}

		/// <summary>
		/// Initializes the module and adds it; the first module added is shown and activated.
		/// </summary>
		public void AddModule(IXtModule module)
		{
			module.InitializeModule();
			m_modules.Add(module);
			module.Control.Dock = DockStyle.Fill;
			module.Control.Visible = false;
			m_modulePanel.Controls.Add(module.Control);
			m_modulesToolStripMenuItem.DropDownItems.Add(module.Title, null, delegate { ActivateModule(module); });
			if (m_activeModule == null)
			{
				ShowModule(module);
				module.Activate();
			}
		}

		/// <summary>
		/// Switches to the module unless a switching restrictor refuses. Activating the active
		/// module again activates it again without deactivating it.
		/// </summary>
		public bool ActivateModule(IXtModule module)
		{
			foreach (IXtModule each in m_modules)
			{
				IXtSwitchingRestrictor restrictor = each as IXtSwitchingRestrictor;
				if (restrictor != null && !restrictor.CanAllowActivation(m_activeModule, module))
				{
					return false;
				}
			}

			if (module != m_activeModule)
			{
				m_activeModule.Deactivate();
				ShowModule(module);
			}
			module.Activate();
			return true;
		}

		private void ShowModule(IXtModule module)
		{
			m_activeModule = module;
			foreach (IXtModule each in m_modules)
			{
				each.Control.Visible = (each == module);
			}

			if (m_moduleMenuStrip != null)
			{
				Controls.Remove(m_moduleMenuStrip);
			}
			IXtMenuProvider menuProvider = module as IXtMenuProvider;
			m_moduleMenuStrip = (menuProvider == null) ? null : menuProvider.MenuStrip;
			if (m_moduleMenuStrip != null)
			{
				// Between the module panel (index 0) and the host's menu (docked first, at the top).
				m_moduleMenuStrip.Visible = true;
				Controls.Add(m_moduleMenuStrip);
				Controls.SetChildIndex(m_moduleMenuStrip, 1);
			}
			Text = "Xt Host (stand-in) - " + module.Title;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (StartModule != null)
			{
				ActivateModule(StartModule);
			}
		}

		/// <summary>
		/// Closing is cancelled when a module's public CanClose property says false.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			foreach (IXtModule module in m_modules)
			{
				PropertyInfo canClose = module.GetType().GetProperty("CanClose", typeof(bool));
				if (canClose != null && !(bool)canClose.GetValue(module, null))
				{
					e.Cancel = true;
					return;
				}
			}
			base.OnFormClosing(e);
		}

		private static Dictionary<string, string> ToVehicle(string[] values)
		{
			Dictionary<string, string> vehicle = new Dictionary<string, string>();
			for (int i = 0; i < s_levels.Length; i++)
			{
				if (values[i + 1] != null)
				{
					vehicle[s_levels[i]] = values[i + 1];
				}
			}
			return vehicle;
		}

		/// <summary>
		/// A user changes the vehicle document in the document module: the host switches to
		/// TechWipMainSolo through the rule first, and false means a restrictor refused.
		/// </summary>
		private bool ToDocumentModule()
		{
			return ActivateModule(m_modules.Find(each => each is TechWipMainSolo));
		}

		private void OnOpenVehicle(object sender, EventArgs e)
		{
			ToolStripItem item = (ToolStripItem)sender;
			if (ToDocumentModule())
			{
				m_documents.OpenDocument(item.Text, ToVehicle((string[])item.Tag));
			}
		}

		private void OnChangeVehicle(object sender, EventArgs e)
		{
			ToolStripItem item = (ToolStripItem)sender;
			if (ToDocumentModule())
			{
				m_documents.ChangeDocument(item.Text, ToVehicle((string[])item.Tag));
			}
		}

		/// <summary>
		/// IScannerIntegrator is the bridge's, which the host does not reference: the call goes by name.
		/// </summary>
		private void m_obdDirectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			foreach (IXtModule module in m_modules)
			{
				MethodInfo launch = module.GetType().GetMethod("LaunchScannerDirectObdMode", Type.EmptyTypes);
				if (launch != null)
				{
					launch.Invoke(module, null);
				}
			}
		}

		private void OnChangeFontSize(object sender, EventArgs e)
		{
			Font font = m_fontProvider.Font;
			m_fontProvider.ChangeFont(new Font(font.FontFamily, Math.Max(6, font.Size + (float)((ToolStripItem)sender).Tag)));
		}

		private void m_followLinkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (FollowLinkForm form = new FollowLinkForm())
			{
				if (form.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				foreach (IXtModule module in m_modules)
				{
					INavigationLinkHandler handler = module as INavigationLinkHandler;
					if (handler != null)
					{
						handler.FollowLink(form.LinkText);
					}
				}
			}
		}

		private void InitializeComponent()
		{
			this.m_hostMenuStrip = new MenuStrip();
			this.m_vehicleToolStripMenuItem = new ToolStripMenuItem();
			this.m_openVehicleToolStripMenuItem = new ToolStripMenuItem();
			this.m_changeVehicleToolStripMenuItem = new ToolStripMenuItem();
			this.m_modulesToolStripMenuItem = new ToolStripMenuItem();
			this.m_obdDirectToolStripMenuItem = new ToolStripMenuItem();
			this.m_fontToolStripMenuItem = new ToolStripMenuItem();
			this.m_largerToolStripMenuItem = new ToolStripMenuItem();
			this.m_smallerToolStripMenuItem = new ToolStripMenuItem();
			this.m_followLinkToolStripMenuItem = new ToolStripMenuItem();
			this.m_exitToolStripMenuItem = new ToolStripMenuItem();
			this.m_modulePanel = new Panel();
			this.m_hostMenuStrip.SuspendLayout();
			this.SuspendLayout();
			this.m_hostMenuStrip.Items.AddRange(new ToolStripItem[] { this.m_vehicleToolStripMenuItem, this.m_modulesToolStripMenuItem,
				this.m_obdDirectToolStripMenuItem, this.m_fontToolStripMenuItem, this.m_followLinkToolStripMenuItem, this.m_exitToolStripMenuItem });
			this.m_hostMenuStrip.Name = "m_hostMenuStrip";
			this.m_vehicleToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.m_openVehicleToolStripMenuItem, this.m_changeVehicleToolStripMenuItem });
			this.m_vehicleToolStripMenuItem.Text = "&Vehicle";
			this.m_openVehicleToolStripMenuItem.Text = "&Open vehicle document";
			this.m_changeVehicleToolStripMenuItem.Text = "&Change vehicle document";
			this.m_modulesToolStripMenuItem.Text = "&Modules";
			this.m_obdDirectToolStripMenuItem.Text = "OBD &Direct";
			this.m_obdDirectToolStripMenuItem.Click += this.m_obdDirectToolStripMenuItem_Click;
			this.m_fontToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.m_largerToolStripMenuItem, this.m_smallerToolStripMenuItem });
			this.m_fontToolStripMenuItem.Text = "F&ont";
			this.m_largerToolStripMenuItem.Tag = 1f;
			this.m_largerToolStripMenuItem.Text = "&Larger";
			this.m_largerToolStripMenuItem.Click += this.OnChangeFontSize;
			this.m_smallerToolStripMenuItem.Tag = -1f;
			this.m_smallerToolStripMenuItem.Text = "&Smaller";
			this.m_smallerToolStripMenuItem.Click += this.OnChangeFontSize;
			this.m_followLinkToolStripMenuItem.Text = "Follow &link...";
			this.m_followLinkToolStripMenuItem.Click += this.m_followLinkToolStripMenuItem_Click;
			this.m_exitToolStripMenuItem.Text = "E&xit";
			this.m_exitToolStripMenuItem.Click += delegate { this.Close(); };
			this.m_modulePanel.Dock = DockStyle.Fill;
			this.m_modulePanel.Name = "m_modulePanel";
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(1000, 760);
			this.Controls.Add(this.m_modulePanel);
			this.Controls.Add(this.m_hostMenuStrip);
			this.MainMenuStrip = this.m_hostMenuStrip;
			this.Name = "HostWindow";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Xt Host (stand-in)";
			this.m_hostMenuStrip.ResumeLayout(false);
			this.m_hostMenuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
