using System.Linq;

namespace BradaVio.ScannerBridge
{
	/// <summary>
	/// Response code for code list screen.
	/// </summary>
	public enum CodeListScreenResponse
	{
		/// <summary>
		/// Timeout received 
		/// </summary>
		Timeout = -3,

		/// <summary>
		/// Code screen exited abnormally
		/// </summary>
		Interupt = -2,

		/// <summary>
		/// nothing selected in the list
		/// </summary>
		NoCodeSelected = -1,

		/// <summary>
		/// Code selected from the list
		/// </summary>
		CodeSelected =0
	}
}
