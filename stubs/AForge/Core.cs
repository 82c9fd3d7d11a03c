// Replaces the AForge.NET core types, which no package registry here serves: only the members that
// the analysers in ImageAnalyser call, written from those callers.
namespace AForge
{
    public struct IntPoint
    {
        public int X;
        public int Y;

        public IntPoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Point
    {
        public float X;
        public float Y;

        public Point(float x, float y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// A closed range of whole numbers, both ends included.
    /// </summary>
    public struct IntRange
    {
        public IntRange(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min { get; }
        public int Max { get; }

        public bool IsInside(int value)
        {
            return value >= Min && value <= Max;
        }
    }
}
