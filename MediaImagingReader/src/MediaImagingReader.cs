/*
 * Presents an ordinary raster image file as a slide with a single level. Load decodes the whole
 * file once into a frozen Pbgra32 bitmap kept in _sourceImage, and fills the level arrays with one
 * full-resolution entry. ReadRegion crops rectangles from that bitmap and converts them to
 * System.Drawing bitmaps. Load must run before ReadRegion, and Dispose drops the bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Slidedir;
using TouchMicroscopyCoreUtils.Imaging;

namespace MediaImagingReader
{
	public class MediaImagingReader : ISlideReader
	{
		private BitmapSource _sourceImage;
		public ICollection<string> SupportedFileExtensions => new[] { ".tif", ".tiff", ".bmp", ".gif", ".ico", ".jpg", ".png" };
		public IDictionary<string, string> Properties { get; private set; }
		public string PluginVersion { get; private set; }
		public long[] LevelWidths { get; private set; }
		public long[] LevelHeights { get; private set; }
		public double[] LevelDownsamples { get; private set; }
		public int LevelCount { get; private set; }
		public string Vendor { get; private set; }
		public ICollection<string> AssociatedImages { get; private set; }

		public void Load(string filename)
		{
			// OnLoad decodes all pixels at creation, and converting to Pbgra32 gives every crop
			// the same pixel format.
			_sourceImage = new FormatConvertedBitmap(BitmapFrame.Create(new Uri(filename, UriKind.RelativeOrAbsolute),
				BitmapCreateOptions.IgnoreImageCache, BitmapCacheOption.OnLoad), PixelFormats.Pbgra32, null, 0.0);
			// Freezing makes the bitmap read-only, so it can be used from threads other than the
			// one that created it.
			_sourceImage.Freeze();

			LevelWidths = new long[] { _sourceImage.PixelWidth };
			LevelHeights = new long[] { _sourceImage.PixelHeight };
			LevelDownsamples = new[] { 1.0d };
			LevelCount = 1;
			PluginVersion = "v1";
			Vendor = "Unknown";
			Properties = new Dictionary<string, string>();
		}

		public int GetBestLevelForDownsample(double downsample)
		{
			// Only level 0 exists, so every downsample maps to it.
			return 0;
		}

		public Bitmap ReadRegion(long x, long y, long width, long height, int level)
		{
			BitmapSource crop;
			try
			{
				// CroppedBitmap throws ArgumentException when the rectangle is not wholly inside
				// the image, which sends the request to the clipping path below.
				crop = new CroppedBitmap(_sourceImage, new Int32Rect((int)x, (int)y, (int)width, (int)height));
			}
			catch (ArgumentException)
			{
				//It's possible that the requested coordinates are out of range.
				//When this occurs, the part inside the image is copied to its place and the rest is
				//sent back uninitialized, i.e. transparent
				var region = new Bitmap((int)width, (int)height);
				// For example, a 100x100 image with a request of x=-10, y=0, w=50, h=50 gives
				// inside = (0,0,40,50). That area is drawn at offset (10,0), and the recursive
				// read succeeds because it lies within bounds.
				var inside = Rectangle.Intersect(new Rectangle((int)x, (int)y, (int)width, (int)height),
					new Rectangle(0, 0, _sourceImage.PixelWidth, _sourceImage.PixelHeight));
				if (!inside.IsEmpty)
				{
					using (var part = ReadRegion(inside.X, inside.Y, inside.Width, inside.Height, level))
					using (var graphics = Graphics.FromImage(region))
					{
						// SourceCopy writes the pixels unchanged instead of blending them over the
						// empty region.
						graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
						graphics.DrawImage(part, new Rectangle(inside.X - (int)x, inside.Y - (int)y, inside.Width, inside.Height));
					}
				}
				return region;
			}

			var frame = BitmapFrame.Create(crop);
			frame.Freeze();
			return TouchMicroscopyCoreUtils.Imaging.ImageConverter.ToBitmap(frame); //The only reliable conversion to Bitmap format.
		}

		public Bitmap ReadAssociatedImage(string name)
		{
			throw new NotSupportedException("A standard image does not have associated images");
		}

		public void Dispose()
		{
			_sourceImage = null;
		}
	}
}
