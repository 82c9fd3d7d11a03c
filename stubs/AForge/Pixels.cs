// Part of the replacement for AForge.NET, which no package registry here serves: pixel access for
// the 32bpp ARGB bitmaps that ImageConverter.ToBitmap makes, the one format the callers hand in.
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AForge.Imaging
{
    internal static class Pixels
    {
        /// <summary>
        /// The ARGB values of locked 32bpp data, row after row, without the row padding.
        /// </summary>
        public static int[] Read(BitmapData data)
        {
            var pixels = new int[data.Width * data.Height];
            for (int y = 0; y < data.Height; y++)
            {
                Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * data.Width, data.Width);
            }
            return pixels;
        }

        public static void Write(BitmapData data, int[] pixels)
        {
            for (int y = 0; y < data.Height; y++)
            {
                Marshal.Copy(pixels, y * data.Width, data.Scan0 + y * data.Stride, data.Width);
            }
        }

        public static int[] Read(Bitmap image)
        {
            var data = Lock(image, ImageLockMode.ReadOnly);
            var pixels = Read(data);
            image.UnlockBits(data);
            return pixels;
        }

        public static void Write(Bitmap image, int[] pixels)
        {
            var data = Lock(image, ImageLockMode.WriteOnly);
            Write(data, pixels);
            image.UnlockBits(data);
        }

        /// <summary>
        /// The grey level of each pixel, from its red, green and blue by their luminance weights.
        /// </summary>
        public static byte[] Grey(int[] pixels)
        {
            var grey = new byte[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                var c = Color.FromArgb(pixels[i]);
                grey[i] = (byte)(0.299 * c.R + 0.587 * c.G + 0.114 * c.B + 0.5);
            }
            return grey;
        }

        private static BitmapData Lock(Bitmap image, ImageLockMode mode)
        {
            return image.LockBits(new Rectangle(0, 0, image.Width, image.Height), mode, PixelFormat.Format32bppArgb);
        }
    }
}
