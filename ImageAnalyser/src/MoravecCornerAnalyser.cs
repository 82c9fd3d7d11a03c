/*
 * Marks the corner points found by AForge's Moravec detector on a GDI+ copy of the source and
 * returns that copy as a BitmapSource. Detection runs on the bitmap before anything is drawn on
 * it, so the red marks never feed back into the result.
 */
using System.Collections.Generic;
using System.Drawing;
using AForge;
using AForge.Imaging;
using AForge.Imaging.Filters;
using System.Windows.Media.Imaging;
using TouchMicroscopyCoreUtils.Imaging;
using ImageConverter = TouchMicroscopyCoreUtils.Imaging.ImageConverter;


namespace ImageAnalyser
{
    /// <summary>
    /// Moravec角点检测
    /// </summary>
    public class MoravecCornerAnalyser
    {
        public static BitmapSource Analyse(BitmapSource source)
        {
            using (var image = ImageConverter.ToBitmap(source))
            {
                //创建一个新的画笔
                using (var photoGraphics = Graphics.FromImage(image))
                //设置笔刷
                using (var brush = new SolidBrush(Color.Red))
                //设置画笔
                using (var pen = new Pen(brush))
                {
                    //初始化Moravec算法
                    MoravecCornersDetector mcd = new MoravecCornersDetector();
                    //处理图片,查找图片所有的点位,返回一个IntPoint集合
                    List<IntPoint> points = mcd.ProcessImage(image);
                    // Each corner is outlined by a 3×3 square that starts one pixel up and to the
                    // left of it; a corner at (10, 10) gets a square spanning (9, 9) to (12, 12).
                    foreach (IntPoint point in points)
                    {
                        // 画矩形圈中检测到的点
                        photoGraphics.DrawRectangle(pen, point.X - 1, point.Y - 1, 3, 3);
                    }
                    return ImageConverter.ToBitmapSource(image);
                }
            }
        }
    }
}
