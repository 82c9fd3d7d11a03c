/*
 * Finds edges in a picture. The source is converted to 8-bit grayscale, turned into a GDI+ bitmap,
 * run through AForge's Canny edge detector in place, and converted back to a BitmapSource. The
 * grayscale step gives the detector the single-channel input it works on.
 */
using System.Drawing;
using AForge.Imaging.Filters;
using TouchMicroscopyCoreUtils.Imaging;
using System.Windows.Media.Imaging;
using ImageConverter = TouchMicroscopyCoreUtils.Imaging.ImageConverter;

namespace ImageAnalyser
{
    public class CannyAnalyser
    {
        public static BitmapSource Analyse(BitmapSource source)
        {
            using (var image = ImageConverter.ToBitmap(new FormatConvertedBitmap(source, System.Windows.Media.PixelFormats.Gray8, null, 1)))
            {
                //获取图像的宽高
                using (var bitmap = new Bitmap(image.Width, image.Height))
                //创建一个新的画笔
                using (var photoGraphics = Graphics.FromImage(bitmap))
                {
                    photoGraphics.DrawImage(image, 0, 0);
                    //设置笔刷
                    using (var brush = new SolidBrush(Color.Red))
                    //设置画笔
                    using (var pen = new Pen(brush))
                    {
                        var detector = new CannyEdgeDetector();
                        // The edge map overwrites the grayscale pixels of image itself, so the
                        // returned bitmap holds only edges.
                        detector.ApplyInPlace(image);

                        return ImageConverter.ToBitmapSource(image);
                    }
                }
            }
        }
    }
}
