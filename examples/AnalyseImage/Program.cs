using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using ImageAnalyser;

namespace AnalyseImage
{
    /// <summary>
    /// AnalyseImage &lt;canny|corners|shapes|colours&gt; &lt;in&gt; &lt;out.png&gt;
    /// </summary>
    public static class Program
    {
        private static readonly Dictionary<string, Func<BitmapSource, BitmapSource>> Analysers = new Dictionary<string, Func<BitmapSource, BitmapSource>>
        {
            { "canny", CannyAnalyser.Analyse },
            { "corners", MoravecCornerAnalyser.Analyse },
            { "shapes", SimpleShapeAnalyser.Analyse },
            { "colours", ColorAllocationAnalyser.Analyse }
        };

        [STAThread]
        public static int Main(string[] args)
        {
            Func<BitmapSource, BitmapSource> analyse;
            // A wrong argument count and an unknown analyser name both print usage and exit with
            // 2; the name lookup is case-sensitive, so "Canny" is rejected.
            if (args.Length != 3 || !Analysers.TryGetValue(args[0], out analyse))
            {
                Console.Error.WriteLine("usage: AnalyseImage <canny|corners|shapes|colours> <in> <out.png>");
                return 2;
            }

            // Uri needs an absolute path, hence GetFullPath. OnLoad decodes the whole image up
            // front, so the file is not read again later.
            var source = BitmapFrame.Create(new Uri(Path.GetFullPath(args[1])), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            var encoder = new PngBitmapEncoder();
            // The result is always PNG-encoded, whatever extension the output name has.
            encoder.Frames.Add(BitmapFrame.Create(analyse(source)));
            // File.Create overwrites an existing output file.
            using (var output = File.Create(args[2]))
            {
                encoder.Save(output);
            }
            return 0;
        }
    }
}
