using System;

namespace BradaVio.Interfaces.Troubleshooter
{
	/// <summary>
	/// A PID value the troubleshooter shows was updated.
	/// </summary>
	public class PidValueUpdateEventArgs : EventArgs
	{
		private readonly string m_message;

		/// <summary>
		/// Creates the arguments with the kernel's message text.
		/// </summary>
		public PidValueUpdateEventArgs(string message)
		{
			m_message = message;
		}

		/// <summary>
		/// The kernel's message text.
		/// </summary>
		public string Message
		{
			get { return m_message; }
		}
	}
}
