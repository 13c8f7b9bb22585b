using System;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.VinSummary
{
	/// <summary>
	/// Adapts the kernel's VIN summary to the UI and hands the user's confirmation back.
	/// </summary>
	public class VINSummaryAdaptor : UserInteractor
	{
		private VINSummary m_vinSummary;

		/// <summary>
		/// Raised when the kernel shows a VIN summary; it waits until SetResponse.
		/// </summary>
		public event EventHandler<VINSummaryAvailableEventArgs> VINSummaryAvailable;

		/// <summary>
		/// Raised when the user confirms the vehicle.
		/// </summary>
		public event EventHandler<VehicleConfirmedEventArgs> VehicleConfirmed;

		/// <summary>
		/// The last summary the kernel sent; null after CreateVINSummaryInfo.
		/// </summary>
		public VINSummary VINSummary
		{
			get { return m_vinSummary; }
		}

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.VINSummary = new VINSummaryCallback(OnVINSummary);
		}

		// Returns 1 when the vehicle is confirmed, 0 otherwise.
		private int OnVINSummary(int summaryType, string vin, string make, string[] questions, string[] answers)
		{
			m_vinSummary = new VINSummary(summaryType, vin, make, questions, answers);
			return Ask(VINSummaryAvailable, new VINSummaryAvailableEventArgs(m_vinSummary), 0);
		}

		/// <summary>
		/// Starts a fresh summary before a vehicle selection run.
		/// </summary>
		public void CreateVINSummaryInfo()
		{
			m_vinSummary = null;
		}

		/// <summary>
		/// Answers the VIN summary. VehicleDetailsConfirmed raises VehicleConfirmed and confirms
		/// the vehicle, Yes confirms it, any other response does not. VehicleConfirmed is raised
		/// on the caller's (the UI's) thread before the kernel goes on, so its handlers can listen
		/// to the menus that follow.
		/// </summary>
		/// <param name="response">The user's response.</param>
		/// <param name="vehicleDetails">The vehicle's description.</param>
		public void SetResponse(VINSummaryResponse response, string vehicleDetails)
		{
			switch (response)
			{
				case VINSummaryResponse.VehicleDetailsConfirmed:
					if (VehicleConfirmed != null)
					{
						VehicleConfirmed(this, new VehicleConfirmedEventArgs(vehicleDetails));
					}
					Answer((int)VINSummaryResponse.Yes);
					break;
				case VINSummaryResponse.Yes:
					Answer((int)VINSummaryResponse.Yes);
					break;
				default:
					Answer((int)VINSummaryResponse.No);
					break;
			}
		}
	}
}
