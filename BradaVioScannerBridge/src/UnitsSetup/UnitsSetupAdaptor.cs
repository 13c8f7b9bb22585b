using System;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.UnitsSetup
{
	/// <summary>
	/// Gives the unit preferences of the scanner settings to the units setup screen and to the
	/// kernel, which asks which unit system each quantity is shown in.
	/// </summary>
	public class UnitsSetupAdaptor
	{
		private IScannerSettings m_scannerSettings;

		/// <summary>
		/// Raised when a unit preference of the settings changes.
		/// </summary>
		public event EventHandler<UnitsChangedEventArgs> UnitTypeChanged;

		/// <summary>
		/// Sets the settings that hold the unit preferences; their UnitTypeChanged is passed on.
		/// </summary>
		internal IScannerSettings ScannerSettings
		{
			set
			{
				if (m_scannerSettings != null)
				{
					m_scannerSettings.UnitTypeChanged -= OnUnitTypeChanged;
				}
				m_scannerSettings = value;
				if (m_scannerSettings != null)
				{
					m_scannerSettings.UnitTypeChanged += OnUnitTypeChanged;
				}
			}
		}

		/// <summary>
		/// Gets or sets the unit system temperatures are shown in.
		/// </summary>
		public UnitType TemperatureUnits
		{
			get { return m_scannerSettings.TemperatureUnits; }
			set { m_scannerSettings.TemperatureUnits = value; }
		}

		/// <summary>
		/// Gets or sets the unit system speeds are shown in.
		/// </summary>
		public UnitType SpeedUnits
		{
			get { return m_scannerSettings.SpeedUnits; }
			set { m_scannerSettings.SpeedUnits = value; }
		}

		/// <summary>
		/// Gets or sets the unit system air pressures are shown in.
		/// </summary>
		public UnitType AirPressureUnits
		{
			get { return m_scannerSettings.AirPressureUnits; }
			set { m_scannerSettings.AirPressureUnits = value; }
		}

		/// <summary>
		/// Gets or sets the unit system other pressures (such as the fuel pump's) are shown in.
		/// </summary>
		public UnitType OtherPressureUnits
		{
			get { return m_scannerSettings.OtherPressureUnits; }
			set { m_scannerSettings.OtherPressureUnits = value; }
		}

		/// <summary>
		/// The unit system a quantity (Temperature, Speed, AirPressure, OtherPressure) is shown in;
		/// Metric for any other quantity or without settings.
		/// </summary>
		internal UnitType GetUnits(string quantity)
		{
			if (m_scannerSettings == null)
			{
				return UnitType.Metric;
			}

			switch (quantity)
			{
				case "Temperature":
					return m_scannerSettings.TemperatureUnits;
				case "Speed":
					return m_scannerSettings.SpeedUnits;
				case "AirPressure":
					return m_scannerSettings.AirPressureUnits;
				case "OtherPressure":
					return m_scannerSettings.OtherPressureUnits;
				default:
					return UnitType.Metric;
			}
		}

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.Units = new UnitsCallback(GetUnits);
		}

		private void OnUnitTypeChanged(object sender, UnitsChangedEventArgs e)
		{
			EventHandler<UnitsChangedEventArgs> handler = UnitTypeChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}
