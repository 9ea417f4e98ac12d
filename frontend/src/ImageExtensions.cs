/*
 * Lets a System.Drawing bitmap become a WPF ImageSource with extension syntax, delegating to
 * ImageTransition.
 */
using System.Windows.Media;

namespace frontend
{
    public static class ImageExtensions
    {
        /// <summary>The extension form of ImageTransition.BitmapToBitmapSource.</summary>
        public static ImageSource BitmapToBitmapSource(this System.Drawing.Bitmap bitmap) => global::ImageTransition.BitmapToBitmapSource(bitmap);
    }
}
