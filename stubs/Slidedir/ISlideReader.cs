// Stands in for the plug-in contract of the slide viewer that loads the slide readers; that host
// program is not here. Only the members that MediaImagingReader offers the host.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Slidedir
{
	public interface ISlideReader : IDisposable
	{
		ICollection<string> SupportedFileExtensions { get; }
		IDictionary<string, string> Properties { get; }
		string PluginVersion { get; }
		long[] LevelWidths { get; }
		long[] LevelHeights { get; }
		double[] LevelDownsamples { get; }
		int LevelCount { get; }
		string Vendor { get; }
		ICollection<string> AssociatedImages { get; }

		void Load(string filename);
		int GetBestLevelForDownsample(double downsample);
		Bitmap ReadRegion(long x, long y, long width, long height, int level);
		Bitmap ReadAssociatedImage(string name);
	}
}
