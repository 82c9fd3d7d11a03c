using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Slidedir;

namespace ReadRegion
{
	/// <summary>
	/// The host's part: ReadRegion &lt;image&gt; &lt;x&gt; &lt;y&gt; &lt;width&gt; &lt;height&gt; &lt;out.png&gt;.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			// Bad usage exits with 2; an unsupported file exits with 1.
			if (args.Length != 6)
			{
				Console.Error.WriteLine("usage: ReadRegion <image> <x> <y> <width> <height> <out.png>");
				return 2;
			}

			using (ISlideReader reader = new MediaImagingReader.MediaImagingReader())
			{
				string path = Path.GetFullPath(args[0]);
				// GetExtension keeps the leading dot and is lowercased, so ".TIF" and ".tif" are
				// treated alike.
				if (!reader.SupportedFileExtensions.Contains(Path.GetExtension(path).ToLowerInvariant()))
				{
					Console.Error.WriteLine("not a supported file: " + path);
					return 1;
				}

				reader.Load(path);
				Console.WriteLine("levels: " + reader.LevelCount);
				Console.WriteLine("level 0: " + reader.LevelWidths[0] + " x " + reader.LevelHeights[0]);
				Console.WriteLine("vendor: " + reader.Vendor);

				int level = reader.GetBestLevelForDownsample(1);
				// long.Parse throws on non-numeric arguments, and nothing here catches it.
				using (var region = reader.ReadRegion(long.Parse(args[1]), long.Parse(args[2]), long.Parse(args[3]), long.Parse(args[4]), level))
				{
					// Always saved as PNG, whatever the output name's extension.
					region.Save(args[5], ImageFormat.Png);
				}
			}
			return 0;
		}
	}
}
