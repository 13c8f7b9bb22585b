namespace BradaVio.ScannerBridge.Messages
{
	/// <summary>
	/// The user's answer to a message.
	/// </summary>
	public enum MessageResult
	{
		/// <summary>
		/// The reject button was pressed.
		/// </summary>
		Reject = 0,

		/// <summary>
		/// The confirm button was pressed.
		/// </summary>
		Confirm = 1
	}
}
