/*
 * Scales an image to a requested size by drawing it with high-quality bicubic interpolation onto a
 * new bitmap. If any step throws, it returns the input image unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BrabeFen
{
    public class ImageHelper
    {
        public Image ResizeBitmap(Image imgToResize, Size size)
        {
            Bitmap b = null;
            try
            {
                // A zero or negative width or height makes the Bitmap constructor throw, which
                // lands in the fallback.
                b = new Bitmap(size.Width, size.Height);
                using (var g = Graphics.FromImage(b))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(imgToResize, 0, 0, size.Width, size.Height);
                }
                return b;
            }
            catch
            {
                // Disposes the partly built bitmap, so only the caller's own image is handed back.
                b?.Dispose();
                Console.WriteLine("Image could not be resized");
                return imgToResize;
            }
        }
    }
}
