// Replaces the AForge.NET filters, which no package registry here serves: only the members that
// the analysers in ImageAnalyser call, written from those callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging.Filters
{
    public class ColorFiltering
    {
        private static readonly int Black = Color.Black.ToArgb();

        public IntRange Red { get; set; } = new IntRange(0, 255);
        public IntRange Green { get; set; } = new IntRange(0, 255);
        public IntRange Blue { get; set; } = new IntRange(0, 255);

        /// <summary>
        /// As SimpleShapeAnalyser reads it: false keeps the pixels whose red, green and blue all
        /// lie in their ranges and fills all others with black; true fills the pixels in range.
        /// </summary>
        public bool FillOutsideRange { get; set; }

        public void ApplyInPlace(BitmapData imageData)
        {
            int[] pixels = Pixels.Read(imageData);
            for (int i = 0; i < pixels.Length; i++)
            {
                var c = Color.FromArgb(pixels[i]);
                bool inside = Red.IsInside(c.R) && Green.IsInside(c.G) && Blue.IsInside(c.B);
                if (inside == FillOutsideRange)
                {
                    pixels[i] = Black;
                }
            }
            Pixels.Write(imageData, pixels);
        }
    }

    /// <summary>
    /// Canny's edge detector: Gaussian smoothing, Sobel gradient, thinning to the local maxima
    /// along the gradient, then two thresholds joined by hysteresis. Edges become white, the rest
    /// black.
    /// </summary>
    public class CannyEdgeDetector
    {
        private const double Sigma = 1.4;
        private const int KernelRadius = 2;
        private const double LowThreshold = 20;
        private const double HighThreshold = 100;

        private const byte Weak = 1;
        private const byte Strong = 2;

        public void ApplyInPlace(Bitmap image)
        {
            int width = image.Width;
            int height = image.Height;
            double[] smooth = Smooth(Pixels.Grey(Pixels.Read(image)), width, height);

            var magnitude = new double[width * height];
            var offset = new int[width * height];
            for (int y = 1; y < height - 1; y++)
            {
                for (int x = 1; x < width - 1; x++)
                {
                    int i = y * width + x;
                    double gx = smooth[i - width + 1] + 2 * smooth[i + 1] + smooth[i + width + 1]
                        - smooth[i - width - 1] - 2 * smooth[i - 1] - smooth[i + width - 1];
                    double gy = smooth[i + width - 1] + 2 * smooth[i + width] + smooth[i + width + 1]
                        - smooth[i - width - 1] - 2 * smooth[i - width] - smooth[i - width + 1];
                    magnitude[i] = System.Math.Sqrt(gx * gx + gy * gy);

                    // The neighbour along the gradient, from its direction rounded to 45 degrees.
                    double angle = System.Math.Atan2(gy, gx) * 180 / System.Math.PI;
                    switch ((int)System.Math.Round((angle + 180) / 45) % 4)
                    {
                        case 0: offset[i] = 1; break;
                        case 1: offset[i] = width + 1; break;
                        case 2: offset[i] = width; break;
                        default: offset[i] = width - 1; break;
                    }
                }
            }

            var edges = new byte[width * height];
            var strong = new Stack<int>();
            for (int y = 2; y < height - 2; y++)
            {
                for (int x = 2; x < width - 2; x++)
                {
                    int i = y * width + x;
                    double m = magnitude[i];
                    if (m < LowThreshold || m <= magnitude[i - offset[i]] || m < magnitude[i + offset[i]])
                    {
                        continue;
                    }
                    edges[i] = m >= HighThreshold ? Strong : Weak;
                    if (edges[i] == Strong)
                    {
                        strong.Push(i);
                    }
                }
            }

            // Weak edges stay only where they join a strong one.
            while (strong.Count > 0)
            {
                int i = strong.Pop();
                foreach (int j in new[] { i - width - 1, i - width, i - width + 1, i - 1, i + 1, i + width - 1, i + width, i + width + 1 })
                {
                    if (edges[j] == Weak)
                    {
                        edges[j] = Strong;
                        strong.Push(j);
                    }
                }
            }

            var pixels = new int[width * height];
            int white = Color.White.ToArgb();
            int black = Color.Black.ToArgb();
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = edges[i] == Strong ? white : black;
            }
            Pixels.Write(image, pixels);
        }

        /// <summary>
        /// Gaussian smoothing, a row pass then a column pass, with the border pixels repeated.
        /// </summary>
        private static double[] Smooth(byte[] grey, int width, int height)
        {
            var kernel = new double[2 * KernelRadius + 1];
            double sum = 0;
            for (int k = -KernelRadius; k <= KernelRadius; k++)
            {
                kernel[k + KernelRadius] = System.Math.Exp(-k * k / (2 * Sigma * Sigma));
                sum += kernel[k + KernelRadius];
            }
            for (int k = 0; k < kernel.Length; k++)
            {
                kernel[k] /= sum;
            }

            double[] rows = Pass(Array.ConvertAll(grey, g => (double)g), width, height, kernel, 1, 0);
            return Pass(rows, width, height, kernel, 0, 1);
        }

        private static double[] Pass(double[] source, int width, int height, double[] kernel, int dx, int dy)
        {
            var result = new double[source.Length];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    double value = 0;
                    for (int k = -KernelRadius; k <= KernelRadius; k++)
                    {
                        value += kernel[k + KernelRadius] * source[Clamp(y + k * dy, height) * width + Clamp(x + k * dx, width)];
                    }
                    result[y * width + x] = value;
                }
            }
            return result;
        }

        private static int Clamp(int value, int length)
        {
            return System.Math.Min(System.Math.Max(value, 0), length - 1);
        }
    }
}
