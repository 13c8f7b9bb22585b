using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// The bar above the menus: the vehicle's details (and its BEN when DisplayBen). While a vehicle
    /// is being selected it shows "Select a vehicle" until details come; once the vehicle is
    /// confirmed (TreeView mode) it also offers "Change vehicle", which raises RestartVehicleSelection.
    /// </summary>
    internal class VehicleDetailsControl : UserControl
    {
        private Label m_detailsLabel;
        private Button m_changeVehicleButton;
        private string m_vehicleDetails;
        private string m_ben;
        private bool m_displayBen;
        private VehicleDetailsMode m_mode = VehicleDetailsMode.SelectVehicle;

        /// <summary>
        /// Raised when the user asks to select another vehicle.
        /// </summary>
        public event EventHandler RestartVehicleSelection;

        /// <summary>
        /// Raised when DisplayBen changes.
        /// </summary>
        public event EventHandler DisplayBenChanged;

        public VehicleDetailsControl()
        {
            InitializeComponent();
            UpdateDetails();
        }

        /// <summary>
        /// Whether the BEN is shown after the vehicle details.
        /// </summary>
        public bool DisplayBen
        {
            get { return m_displayBen; }
            set
            {
                if (m_displayBen != value)
                {
                    m_displayBen = value;
                    UpdateDetails();
                    if (DisplayBenChanged != null)
                    {
                        DisplayBenChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// The vehicle's BEN, or null.
        /// </summary>
        public string BEN
        {
            get { return m_ben; }
            set
            {
                m_ben = value;
                UpdateDetails();
            }
        }

        /// <summary>
        /// The vehicle's details, or null.
        /// </summary>
        public string VehicleDetails
        {
            get { return m_vehicleDetails; }
            set
            {
                m_vehicleDetails = value;
                UpdateDetails();
            }
        }

        /// <summary>
        /// SelectVehicle while a vehicle is chosen; TreeView once it is confirmed.
        /// </summary>
        public void SetMode(VehicleDetailsMode mode)
        {
            m_mode = mode;
            m_changeVehicleButton.Visible = (mode == VehicleDetailsMode.TreeView);
            UpdateDetails();
        }

        /// <summary>
        /// Forgets the vehicle's details and BEN.
        /// </summary>
        public void ClearVehicleDetails()
        {
            m_vehicleDetails = null;
            m_ben = null;
            UpdateDetails();
        }

        private void UpdateDetails()
        {
            string text = m_vehicleDetails;
            if (string.IsNullOrEmpty(text) && m_mode == VehicleDetailsMode.SelectVehicle)
            {
                text = "Select a vehicle";
            }
            if (m_displayBen && !string.IsNullOrEmpty(m_ben))
            {
                text += "    BEN: " + m_ben;
            }
            m_detailsLabel.Text = text;
        }

        private void m_changeVehicleButton_Click(object sender, EventArgs e)
        {
            if (RestartVehicleSelection != null)
            {
                RestartVehicleSelection(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.m_detailsLabel = new Label();
            this.m_changeVehicleButton = new Button();
            this.SuspendLayout();
            //
            // m_detailsLabel
            //
            this.m_detailsLabel.AutoEllipsis = true;
            this.m_detailsLabel.Dock = DockStyle.Fill;
            this.m_detailsLabel.Name = "m_detailsLabel";
            this.m_detailsLabel.TabIndex = 0;
            this.m_detailsLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // m_changeVehicleButton
            //
            this.m_changeVehicleButton.Dock = DockStyle.Right;
            this.m_changeVehicleButton.Name = "m_changeVehicleButton";
            this.m_changeVehicleButton.Size = new Size(110, 24);
            this.m_changeVehicleButton.TabIndex = 1;
            this.m_changeVehicleButton.Text = "Change vehicle";
            this.m_changeVehicleButton.UseVisualStyleBackColor = true;
            this.m_changeVehicleButton.Visible = false;
            this.m_changeVehicleButton.Click += this.m_changeVehicleButton_Click;
            //
            // VehicleDetailsControl
            //
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_detailsLabel);
            this.Controls.Add(this.m_changeVehicleButton);
            this.Name = "VehicleDetailsControl";
            this.Size = new Size(400, 24);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
