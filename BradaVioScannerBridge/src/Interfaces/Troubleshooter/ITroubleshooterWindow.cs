using System.Windows.Forms;

namespace BradaVio.Interfaces.Troubleshooter
{
	/// <summary>
	/// The troubleshooter plug-in's window, which the scanner shows in its workspace.
	/// </summary>
	public interface ITroubleshooterWindow
	{
		/// <summary>
		/// Gets the control that shows the troubleshooter.
		/// </summary>
		Control TroubleshooterControl { get; }

		/// <summary>
		/// Connects the troubleshooter to the scanner's bridge.
		/// </summary>
		/// <param name="bridge">The bridge whose events drive the troubleshooter.</param>
		void Initialise(ITroubleshooterBridge bridge);
	}
}
