/*
 * Finds shapes in a picture and outlines each one by kind. The colour filter and BlobCounter work
 * on the locked pixel data, and the bits are unlocked before Graphics draws on the same bitmap.
 * The edge points come from the labels BlobCounter stored during ProcessImage. Each blob is tested
 * as a circle first, then as a quadrilateral, and otherwise gets a fitted outline: yellow marks
 * circles, green marks rectangles, blue marks other quadrilaterals and red marks everything else.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using AForge;
using AForge.Imaging;
using AForge.Imaging.Filters;
using AForge.Math;
using AForge.Math.Geometry;
using TouchMicroscopyCoreUtils.Imaging;
using ImageConverter = TouchMicroscopyCoreUtils.Imaging.ImageConverter;

namespace ImageAnalyser
{
    /// <summary>
    /// 简单形状检测
    /// </summary>
    public class SimpleShapeAnalyser
    {
        public static BitmapSource Analyse(BitmapSource source)
        {
            using (var image = ImageConverter.ToBitmap(source))
            {
                // lock image for further processing
                var data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, image.PixelFormat);

                // process the image
                ColorFiltering colorFilter = new ColorFiltering();

                // With FillOutsideRange false, the pixels whose three channels all lie in 0–128
                // are the ones filled; for example, (100, 120, 90) is filled, while (100, 200, 90)
                // keeps its colour because green is above 128.
                colorFilter.Red = new IntRange(0, 128);
                colorFilter.Green = new IntRange(0, 128);
                colorFilter.Blue = new IntRange(0, 128);
                colorFilter.FillOutsideRange = false;

                colorFilter.ApplyInPlace(data);

                // locate blobs
                BlobCounter blobCounter = new BlobCounter();

                blobCounter.FilterBlobs = true;
                // With FilterBlobs on, a blob narrower or shorter than 5 pixels is dropped, so a 4
                // × 20 blob never reaches the shape checks.
                blobCounter.MinHeight = 5;
                blobCounter.MinWidth = 5;
                blobCounter.ProcessImage(data);
                var blobs = blobCounter.GetObjectsInformation();
                image.UnlockBits(data);

                SimpleShapeChecker shapeChecker = new SimpleShapeChecker();
                var graphics = Graphics.FromImage(image);

                Pen otherShapePen = new Pen(Color.Red, 2);
                Pen circlePen = new Pen(Color.Yellow, 2);
                Pen rectanglePen = new Pen(Color.Green, 2);
                Pen quadrilateralPen = new Pen(Color.Blue, 2);

                // blobs processing
                for (int i = 0, n = blobs.Length; i < n; i++)
                {
                    // get edge points of the blob
                    List<IntPoint> edgePoints = blobCounter.GetBlobsEdgePoints(blobs[i]);

                    AForge.Point center;
                    float radius;
                    // is circle ?
                    if (shapeChecker.IsCircle(edgePoints, out center, out radius))
                    {
                        // The ellipse is drawn from its bounding box; a centre of (40, 30) with
                        // radius 10 gives a 20 × 20 box at (30, 20).
                        graphics.DrawEllipse(circlePen,
                            center.X - radius, center.Y - radius,
                            radius * 2, radius * 2);
                    }
                    else
                    {
                        List<IntPoint> corners;
                        // is triangle or quadrilateral
                        if (shapeChecker.IsQuadrilateral(edgePoints, out corners))
                        {
                            // get sub type
                            PolygonSubType subType = shapeChecker.CheckPolygonSubType(corners);

                            if (subType == PolygonSubType.Rectangle)
                            {
                                graphics.DrawPolygon(rectanglePen, ToPointsArray(corners));
                            }
                            else
                            {
                                graphics.DrawPolygon(quadrilateralPen, ToPointsArray(corners));
                            }
                        }
                        else
                        {
                            // do multi-line fitting
                            corners = PointsCloud.FindQuadrilateralCorners(edgePoints);

                            // The corners fitted by FindQuadrilateralCorners approximate the blob,
                            // so shapes that passed neither test still get a polygon outline.
                            graphics.DrawPolygon(otherShapePen, ToPointsArray(corners));
                        }
                    }
                }

                otherShapePen.Dispose();
                rectanglePen.Dispose();
                quadrilateralPen.Dispose();
                circlePen.Dispose();
                graphics.Dispose();
               
                return ImageConverter.ToBitmapSource(image);
            }
        }

        /// <summary>
        /// DrawPolygon takes System.Drawing points, so each AForge IntPoint is copied coordinate by
        /// coordinate, keeping the corner order.
        /// </summary>
        private static System.Drawing.Point[] ToPointsArray(List<IntPoint> points)
        {
            return points.Select(p => new System.Drawing.Point(p.X, p.Y)).ToArray();
        }
    }
}
