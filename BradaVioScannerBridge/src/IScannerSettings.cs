using System;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge 
{
	/// <summary>
	/// Unit preferences the bridge applies when it shows values; listeners learn of changes through
	/// UnitTypeChanged.
	/// </summary>
	public interface IScannerSettings
	{
		/// <summary>
		/// Gets or sets the current temperature setting to use -
		/// Celcius or Fahrenheit
		/// </summary>
		UnitType TemperatureUnits { get; set; }
	
		/// <summary>
		/// Gets or sets the current speed setting to use -
		/// MPH or KPH
		/// </summary>
		UnitType SpeedUnits { get; set; }

		/// <summary>
		/// Gets or sets the current pressure setting to use -
		/// kPa or psi
		/// </summary>
		UnitType AirPressureUnits { get; set; }

		/// <summary>
		/// Gets or sets the current fuel pump pressure sensor setting to use -
		/// kPa or psi
		/// </summary>
		UnitType OtherPressureUnits { get; set; }

		/// <summary>
		/// Event is fired when the units change.
		/// </summary>
		event EventHandler<UnitsChangedEventArgs> UnitTypeChanged;
	}
}
