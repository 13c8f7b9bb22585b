/*
 * A Panel that paints through an off-screen buffer so frequent redraws do not flicker.
 */
using System.Windows.Forms;

namespace BradaVio.ScannerApp
{
    class FlickerlessPanel : Panel
    {
        public FlickerlessPanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }
    }
}
