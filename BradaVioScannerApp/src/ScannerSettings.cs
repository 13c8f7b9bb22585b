using System;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerApp.Navigation;
using BradaVio.ScannerBridge;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// The module's settings for the bridge: the unit preferences (Metric until changed) and the
    /// operating mode the licence check leaves.
    /// </summary>
    internal class ScannerSettings : IScannerSettings
    {
        private UnitType m_temperatureUnits = UnitType.Metric;
        private UnitType m_speedUnits = UnitType.Metric;
        private UnitType m_airPressureUnits = UnitType.Metric;
        private UnitType m_otherPressureUnits = UnitType.Metric;

        /// <summary>
        /// Raised when a unit preference changes to another value.
        /// </summary>
        public event EventHandler<UnitsChangedEventArgs> UnitTypeChanged;

        /// <summary>
        /// Unrestricted, or Restricted (EOBD only) without a licence.
        /// </summary>
        public ScannerOperatingMode OperatingMode { get; set; }

        public UnitType TemperatureUnits
        {
            get { return m_temperatureUnits; }
            set { SetUnits(ref m_temperatureUnits, value); }
        }

        public UnitType SpeedUnits
        {
            get { return m_speedUnits; }
            set { SetUnits(ref m_speedUnits, value); }
        }

        public UnitType AirPressureUnits
        {
            get { return m_airPressureUnits; }
            set { SetUnits(ref m_airPressureUnits, value); }
        }

        public UnitType OtherPressureUnits
        {
            get { return m_otherPressureUnits; }
            set { SetUnits(ref m_otherPressureUnits, value); }
        }

        private void SetUnits(ref UnitType units, UnitType value)
        {
            if (units != value)
            {
                units = value;
                if (UnitTypeChanged != null)
                {
                    UnitTypeChanged(this, new UnitsChangedEventArgs());
                }
            }
        }
    }
}
