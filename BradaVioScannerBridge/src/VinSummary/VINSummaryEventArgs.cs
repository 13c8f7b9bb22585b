using System;

namespace BradaVio.ScannerBridge.VinSummary
{
	/// <summary>
	/// The kernel shows a VIN summary.
	/// </summary>
	public class VINSummaryAvailableEventArgs : EventArgs
	{
		private readonly VINSummary m_vinSummary;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		/// <param name="vinSummary">The summary.</param>
		public VINSummaryAvailableEventArgs(VINSummary vinSummary)
		{
			m_vinSummary = vinSummary;
		}

		/// <summary>
		/// The summary.
		/// </summary>
		public VINSummary VINSummary
		{
			get { return m_vinSummary; }
		}
	}

	/// <summary>
	/// The user confirmed the vehicle (or, with empty details, dropped it).
	/// </summary>
	public class VehicleConfirmedEventArgs : EventArgs
	{
		private readonly string m_vehicleDetails;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		/// <param name="vehicleDetails">The vehicle's description.</param>
		public VehicleConfirmedEventArgs(string vehicleDetails)
		{
			m_vehicleDetails = vehicleDetails;
		}

		/// <summary>
		/// The vehicle's description.
		/// </summary>
		public string VehicleDetails
		{
			get { return m_vehicleDetails; }
		}
	}
}
