/*
 * Contract for analysers that take a bitmap and return a processed bitmap.
 */
using System.Windows.Media.Imaging;

namespace ImageAnalyser
{
    interface IImageAnalyser
    {
        BitmapSource Analyse(BitmapSource sourceBitmap);
    }
}
