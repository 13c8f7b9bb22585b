using BradaVio.Interfaces.Module;
using BradaVioXt.ServiceInterfaces;

namespace BradaVio.ScannerApp.DataDisplay
{
    /// <summary>
    /// Services every view shares: the message box provider and the host's font provider.
    /// </summary>
    public class UIBase
    {
        /// <summary>
        /// Shows the module's message boxes.
        /// </summary>
        public static IMessageBoxProvider MessageBoxProvider { get; set; }

        /// <summary>
        /// The host's font provider, or null.
        /// </summary>
        public static ISSXtFontProvider XtFontProvider { get; set; }
    }
}
