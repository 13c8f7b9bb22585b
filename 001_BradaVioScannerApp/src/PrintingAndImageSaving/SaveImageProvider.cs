using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace BradaVio.ScannerApp.PrintingAndImageSaving
{
    /// <summary>
    /// Saves the picture of a control to an image file the user chooses.
    /// </summary>
    internal static class SaveImageProvider
    {
        private static readonly ImageFormat[] s_filterFormats = { ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Bmp };

        /// <summary>
        /// Asks for a file name (PNG, JPEG or BMP), then saves the control's picture by that name,
        /// in the format its extension names, else in the format of the chosen filter. Nothing is
        /// saved when the user cancels.
        /// </summary>
        public static void SaveControl(Control control)
        {
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = "PNG Image (*.png)|*.png|JPEG Image (*.jpg)|*.jpg;*.jpeg|Bitmap Image (*.bmp)|*.bmp";
                saveDialog.Title = "Save Screenshot";
                saveDialog.FileName = "Screenshot";
                if (saveDialog.ShowDialog(control) != DialogResult.OK)
                {
                    return;
                }

                ImageFormat format = s_filterFormats[saveDialog.FilterIndex - 1];
                switch (Path.GetExtension(saveDialog.FileName).ToLowerInvariant())
                {
                    case ".png": format = ImageFormat.Png; break;
                    case ".jpg":
                    case ".jpeg": format = ImageFormat.Jpeg; break;
                    case ".bmp": format = ImageFormat.Bmp; break;
                }

                using (Bitmap picture = DrawControl(control))
                {
                    picture.Save(saveDialog.FileName, format);
                }
            }
        }

        /// <summary>
        /// Gets the control's picture, its child controls included, at the control's size.
        /// </summary>
        internal static Bitmap DrawControl(Control control)
        {
            Bitmap picture = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(picture, new Rectangle(Point.Empty, control.Size));
            DrawChildren(control, picture, Point.Empty);
            return picture;
        }

        // Mono's DrawToBitmap paints the control alone, so each visible child is painted over it,
        // bottom of the z-order first (on .NET this paints the same children again).
        private static void DrawChildren(Control parent, Bitmap picture, Point parentOffset)
        {
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                Control child = parent.Controls[i];
                if (child.Visible)
                {
                    Point offset = new Point(parentOffset.X + child.Left, parentOffset.Y + child.Top);
                    child.DrawToBitmap(picture, new Rectangle(offset, child.Size));
                    DrawChildren(child, picture, offset);
                }
            }
        }
    }
}
