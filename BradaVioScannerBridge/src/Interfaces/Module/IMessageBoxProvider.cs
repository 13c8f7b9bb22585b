using System.Windows.Forms;

namespace BradaVio.Interfaces.Module
{
	/// <summary>
	/// Shows message boxes for a module, so that its host can capture them.
	/// </summary>
	public interface IMessageBoxProvider
	{
		/// <summary>
		/// Shows a message box with a caption.
		/// </summary>
		/// <returns>The button the user pressed.</returns>
		DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);

		/// <summary>
		/// Shows a message box without a caption.
		/// </summary>
		/// <returns>The button the user pressed.</returns>
		DialogResult ShowMessageBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon);

		/// <summary>
		/// Shows a message box with a caption in front of the owner window.
		/// </summary>
		/// <returns>The button the user pressed.</returns>
		DialogResult ShowMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
	}
}
