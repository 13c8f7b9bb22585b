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
        /// Takes the control's picture, then asks for a file name (PNG, JPEG or BMP) and saves the
        /// picture by that name, in the format its extension names, else in the format of the
        /// chosen filter. Nothing is saved when the user cancels.
        /// </summary>
        public static void SaveControl(Control control)
        {
            using (Bitmap picture = DrawControl(control))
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

                picture.Save(saveDialog.FileName, format);
            }
        }

        /// <summary>
        /// Gets the control's picture as the screen shows it, at the control's size: copied from
        /// the screen, since Mono's DrawToBitmap paints neither list items nor tool strip items.
        /// </summary>
        internal static Bitmap DrawControl(Control control)
        {
            // The menu that was clicked has just closed: what it covered is painted again first.
            Application.DoEvents();
            Bitmap picture = new Bitmap(control.Width, control.Height);
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                graphics.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.Size);
            }
            return picture;
        }
    }
}
