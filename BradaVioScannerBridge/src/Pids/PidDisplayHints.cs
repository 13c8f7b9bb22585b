using System;

namespace BradaVio.ScannerBridge.Pids
{
	/// <summary>
	/// How a PID's values are best shown.
	/// </summary>
	[Flags]
	public enum PidDisplayHints
	{
		/// <summary>
		/// No hint: the values are plain numbers.
		/// </summary>
		None = 0,

		/// <summary>
		/// The PID is a discrete state: its values show as on/off.
		/// </summary>
		DiscreteState = 1
	}
}
