// Replaces the AForge.NET corner detector and blob counter, which no package registry here
// serves: only the members that the analysers in ImageAnalyser call, written from those
// callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace AForge.Imaging
{
    /// <summary>
    /// Moravec's corner measure on the grey level: the smallest sum of squared differences
    /// between a window and the same window shifted one pixel in any of eight directions.
    /// </summary>
    public class MoravecCornersDetector
    {
        /// <summary>
        /// AForge's detector takes the window size and threshold as constructor arguments,
        /// defaulting to 3 and 500; this stub fixes the window at 3 (radius 1) and the threshold at
        /// 500.
        /// </summary>
        private const int WindowRadius = 1;
        private const int Threshold = 500;

        public List<IntPoint> ProcessImage(Bitmap image)
        {
            int width = image.Width;
            int height = image.Height;
            byte[] grey = Pixels.Grey(Pixels.Read(image));

            var measure = new int[width * height];
            int margin = WindowRadius + 1;
            for (int y = margin; y < height - margin; y++)
            {
                for (int x = margin; x < width - margin; x++)
                {
                    int least = int.MaxValue;
                    for (int v = -1; v <= 1; v++)
                    {
                        for (int u = -1; u <= 1; u++)
                        {
                            if (u == 0 && v == 0)
                            {
                                continue;
                            }
                            int sum = 0;
                            for (int j = -WindowRadius; j <= WindowRadius; j++)
                            {
                                for (int i = -WindowRadius; i <= WindowRadius; i++)
                                {
                                    int d = grey[(y + j) * width + x + i] - grey[(y + j + v) * width + x + i + u];
                                    sum += d * d;
                                }
                            }
                            least = System.Math.Min(least, sum);
                        }
                    }
                    measure[y * width + x] = least;
                }
            }

            // One point per local maximum: among equal neighbours the first in scan order wins.
            var corners = new List<IntPoint>();
            int reach = 2 * WindowRadius + 1;
            for (int y = margin; y < height - margin; y++)
            {
                for (int x = margin; x < width - margin; x++)
                {
                    int m = measure[y * width + x];
                    if (m >= Threshold && IsLocalMaximum(measure, width, height, x, y, reach))
                    {
                        corners.Add(new IntPoint(x, y));
                    }
                }
            }
            return corners;
        }

        private static bool IsLocalMaximum(int[] measure, int width, int height, int x, int y, int reach)
        {
            int m = measure[y * width + x];
            for (int ny = System.Math.Max(0, y - reach); ny <= System.Math.Min(height - 1, y + reach); ny++)
            {
                for (int nx = System.Math.Max(0, x - reach); nx <= System.Math.Min(width - 1, x + reach); nx++)
                {
                    int n = measure[ny * width + nx];
                    bool earlier = ny < y || (ny == y && nx < x);
                    if (n > m || (n == m && earlier))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public class Blob
    {
        public Blob(int id, Rectangle rectangle)
        {
            ID = id;
            Rectangle = rectangle;
        }

        public int ID { get; }

        /// <summary>
        /// The blob's bounding rectangle.
        /// </summary>
        public Rectangle Rectangle { get; }
    }

    /// <summary>
    /// Labels the connected (8-neighbour) regions of non-black pixels.
    /// </summary>
    public class BlobCounter
    {
        private readonly List<Blob> _blobs = new List<Blob>();
        private int[] _labels = new int[0];
        private int _width;

        public bool FilterBlobs { get; set; }
        public int MinWidth { get; set; }
        public int MinHeight { get; set; }

        public void ProcessImage(BitmapData imageData)
        {
            int[] pixels = Pixels.Read(imageData);
            int width = imageData.Width;
            int height = imageData.Height;
            _width = width;
            _labels = new int[pixels.Length];
            _blobs.Clear();

            var pending = new Stack<int>();
            for (int start = 0; start < pixels.Length; start++)
            {
                if (_labels[start] != 0 || (pixels[start] & 0xFFFFFF) == 0)
                {
                    continue;
                }
                int id = _blobs.Count + 1;
                int left = width, top = height, right = -1, bottom = -1;
                _labels[start] = id;
                pending.Push(start);
                while (pending.Count > 0)
                {
                    int i = pending.Pop();
                    int x = i % width;
                    int y = i / width;
                    left = System.Math.Min(left, x);
                    right = System.Math.Max(right, x);
                    top = System.Math.Min(top, y);
                    bottom = System.Math.Max(bottom, y);
                    for (int ny = System.Math.Max(0, y - 1); ny <= System.Math.Min(height - 1, y + 1); ny++)
                    {
                        for (int nx = System.Math.Max(0, x - 1); nx <= System.Math.Min(width - 1, x + 1); nx++)
                        {
                            int j = ny * width + nx;
                            if (_labels[j] == 0 && (pixels[j] & 0xFFFFFF) != 0)
                            {
                                _labels[j] = id;
                                pending.Push(j);
                            }
                        }
                    }
                }
                _blobs.Add(new Blob(id, new Rectangle(left, top, right - left + 1, bottom - top + 1)));
            }
        }

        /// <summary>
        /// The blobs of the last image; with FilterBlobs, those narrower than MinWidth or lower
        /// than MinHeight are left out.
        /// </summary>
        public Blob[] GetObjectsInformation()
        {
            return _blobs.Where(b => !FilterBlobs || (b.Rectangle.Width >= MinWidth && b.Rectangle.Height >= MinHeight)).ToArray();
        }

        /// <summary>
        /// The leftmost and rightmost pixel of each row of the blob, and the top and bottom pixel
        /// of each column.
        /// </summary>
        public List<IntPoint> GetBlobsEdgePoints(Blob blob)
        {
            var points = new List<IntPoint>();
            Rectangle r = blob.Rectangle;
            AddEnds(points, blob.ID, r.Top, r.Bottom, r.Left, r.Right, (line, step) => new IntPoint(step, line));
            AddEnds(points, blob.ID, r.Left, r.Right, r.Top, r.Bottom, (line, step) => new IntPoint(line, step));
            return points;
        }

        private void AddEnds(List<IntPoint> points, int id, int lineFrom, int lineTo, int stepFrom, int stepTo, Func<int, int, IntPoint> at)
        {
            for (int line = lineFrom; line < lineTo; line++)
            {
                var ends = Enumerable.Range(stepFrom, stepTo - stepFrom)
                    .Select(step => at(line, step))
                    .Where(p => _labels[p.Y * _width + p.X] == id)
                    .ToList();
                if (ends.Count > 0)
                {
                    points.Add(ends[0]);
                    if (ends.Count > 1)
                    {
                        points.Add(ends[ends.Count - 1]);
                    }
                }
            }
        }
    }
}
