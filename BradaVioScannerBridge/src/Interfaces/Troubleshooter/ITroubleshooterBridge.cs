using System;

namespace BradaVio.Interfaces.Troubleshooter
{
	/// <summary>
	/// The scanner's side of the troubleshooter: the kernel's troubleshooter events.
	/// </summary>
	public interface ITroubleshooterBridge
	{
		/// <summary>
		/// Gets or sets how often, in milliseconds, the troubleshooter's PID values are refreshed.
		/// </summary>
		int PidRefreshInterval { get; set; }

		/// <summary>
		/// Raised when a functional test ends.
		/// </summary>
		event EventHandler FunctionalTestEnd;

		/// <summary>
		/// Raised when the troubleshooter starts.
		/// </summary>
		event EventHandler TroubleshooterStart;

		/// <summary>
		/// Raised when the troubleshooter stops.
		/// </summary>
		event EventHandler TroubleshooterStop;

		/// <summary>
		/// Raised when a PID value the troubleshooter shows is updated.
		/// </summary>
		event EventHandler<PidValueUpdateEventArgs> PidValueUpdate;

		/// <summary>
		/// Raised when the troubleshooter meets an error it cannot go on from.
		/// </summary>
		event EventHandler<MessageEventArgs> FatalError;
	}
}
