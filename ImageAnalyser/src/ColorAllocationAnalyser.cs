/*
 * Measures how much of a picture is coloured rather than gray and writes the result onto it.
 * Analyse counts the pixels through CalcGrayScaleAllocation and turns the coloured count into a
 * percentage of all pixels. It then hands the text to WriteTextToBitmapSource, which draws it over
 * the original BitmapSource rather than over the converted GDI+ bitmap.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TouchMicroscopyCoreUtils.Imaging;
using Point = System.Windows.Point;
using ImageConverter = TouchMicroscopyCoreUtils.Imaging.ImageConverter;

namespace ImageAnalyser
{
    public class ColorAllocationAnalyser
    {
        /// <summary>
        /// 分析当前图片中的颜色分布,构建颜色分布样板
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static BitmapSource Analyse(BitmapSource source)
        {
            using (var image = ImageConverter.ToBitmap(source))
            {
                int grayPixel;
                int colorPixel;
                CalcGrayScaleAllocation(image, out grayPixel, out colorPixel);

                // The cast to double keeps the division from truncating; for example, 2,500
                // coloured pixels in a 100×100 image give 0.25, which is shown as 25.00 %.
                double percentage = (double) colorPixel/(image.Width*image.Height);
                percentage *= 100;

                //在图像上绘制文字
                var text = new FormattedText(
                    "Extracted Area Allocation: " + percentage.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " %",
                    System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface("Klavika"),
                    50,
                    System.Windows.Media.Brushes.Red);
                return WriteTextToBitmapSource(source, text, new Point(50,50));
            }

        }

        /// <summary>
        /// A pixel counts as coloured when it is not fully transparent and its red, green and blue
        /// values differ. Every other pixel counts as gray, including fully transparent ones, so
        /// the two counts always add up to Width × Height.
        /// </summary>
        private static unsafe void CalcGrayScaleAllocation(Bitmap image, out int grayPixel, out int colorPixel)
        {
            grayPixel = 0;
            colorPixel = 0;

            // Make a clone of bitmap in 32 bit format
            using (Bitmap clone = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (Graphics gr = Graphics.FromImage(clone))
                {
                    gr.DrawImage(image, 0, 0);
                }

                // In a 32bpp ARGB copy each row is exactly Width × 4 bytes, so the loop can read
                // every pixel as one int through a single running index.
                var bits = clone.LockBits(new Rectangle(0, 0, clone.Width, clone.Height), ImageLockMode.ReadOnly, clone.PixelFormat);
                int* scan0 = (int*) bits.Scan0;

                for (int i = 0; i < bits.Height * bits.Width; i++)
                {
                    // The int holds the pixel as 0xAARRGGBB, the form Color.FromArgb expects; for
                    // example, (255, 120, 120, 120) counts as gray and (255, 120, 121, 120) as
                    // coloured.
                    var color = System.Drawing.Color.FromArgb(scan0[i]);
                    if (color.A != 0)
                    {
                        //筛选出除灰色以外的颜色
                        if (color.R != color.G || color.G != color.B)
                        {
                            colorPixel += 1;
                            continue;
                        }
                    }
                    grayPixel += 1;
                }

                clone.UnlockBits(bits);
            }
        }

        /// <summary>
        /// Renders the source at its size in device-independent units, which the output's pixels
        /// cover exactly at the source's DPI, and writes the text at the given position in
        /// device-independent units; the output keeps the source's size and DPI.
        /// </summary>
        public static BitmapSource WriteTextToBitmapSource(BitmapSource bitmap, FormattedText text, Point position)
        {
            DrawingVisual visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                dc.DrawImage(bitmap, new Rect(0, 0, bitmap.Width, bitmap.Height));
                dc.DrawText(text, position);
            }

            RenderTargetBitmap target =
                new RenderTargetBitmap(bitmap.PixelWidth, bitmap.PixelHeight, bitmap.DpiX, bitmap.DpiY, PixelFormats.Default);
            target.Render(visual);

            return target;
        }
    }
}
