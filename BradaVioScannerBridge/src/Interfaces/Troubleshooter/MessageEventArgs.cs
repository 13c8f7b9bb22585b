using System;

namespace BradaVio.Interfaces.Troubleshooter
{
	/// <summary>
	/// An event that carries a message text.
	/// </summary>
	public class MessageEventArgs : EventArgs
	{
		private readonly string m_message;

		/// <summary>
		/// Creates the arguments with the message text.
		/// </summary>
		public MessageEventArgs(string message)
		{
			m_message = message;
		}

		/// <summary>
		/// The message text.
		/// </summary>
		public string Message
		{
			get { return m_message; }
		}
	}
}
