// Replaces the AForge.NET shape checks, which no package registry here serves: only the members
// that SimpleShapeAnalyser calls, written from that caller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AForge.Math.Geometry
{
    public enum PolygonSubType
    {
        Unknown,
        Rectangle
    }

    public class SimpleShapeChecker
    {
        // A shape passes when its points stray from it by no more than the larger of these: a
        // fixed part of a pixel, or a share of the shape's size.
        private const float PixelTolerance = 0.5f;
        private const float RelativeTolerance = 0.03f;
        private const float AngleTolerance = 7f;

        /// <summary>
        /// The centre is that of the points' bounding box and the radius their mean distance
        /// from it; a circle when those distances keep, on average, within the tolerance.
        /// </summary>
        public bool IsCircle(List<IntPoint> edgePoints, out Point center, out float radius)
        {
            center = new Point((edgePoints.Min(p => p.X) + edgePoints.Max(p => p.X)) / 2f,
                (edgePoints.Min(p => p.Y) + edgePoints.Max(p => p.Y)) / 2f);
            Point c = center;
            List<float> distances = edgePoints.Select(p => Distance(p.X, p.Y, c.X, c.Y)).ToList();
            float mean = distances.Average();
            radius = mean;
            return distances.Average(d => System.Math.Abs(d - mean)) <= Tolerance(mean);
        }

        /// <summary>
        /// A quadrilateral when the fitted corners are four and every point lies near a side.
        /// </summary>
        public bool IsQuadrilateral(List<IntPoint> edgePoints, out List<IntPoint> corners)
        {
            corners = PointsCloud.FindQuadrilateralCorners(edgePoints);
            if (corners.Count != 4)
            {
                return false;
            }

            List<IntPoint> c = corners;
            float side = Enumerable.Range(0, 4).Average(i => Distance(c[i].X, c[i].Y, c[(i + 1) % 4].X, c[(i + 1) % 4].Y));
            float tolerance = System.Math.Max(1f, Tolerance(side));
            return edgePoints.All(p => Enumerable.Range(0, 4).Min(i => DistanceToSide(p, c[i], c[(i + 1) % 4])) <= tolerance);
        }

        /// <summary>
        /// Rectangle when there are four corners and each angle is right within the tolerance.
        /// </summary>
        public PolygonSubType CheckPolygonSubType(List<IntPoint> corners)
        {
            if (corners.Count != 4)
            {
                return PolygonSubType.Unknown;
            }
            for (int i = 0; i < 4; i++)
            {
                IntPoint previous = corners[(i + 3) % 4], corner = corners[i], next = corners[(i + 1) % 4];
                double angle = System.Math.Atan2(previous.Y - corner.Y, previous.X - corner.X)
                    - System.Math.Atan2(next.Y - corner.Y, next.X - corner.X);
                double degrees = System.Math.Abs(System.Math.IEEERemainder(angle * 180 / System.Math.PI, 360));
                if (System.Math.Abs(degrees - 90) > AngleTolerance)
                {
                    return PolygonSubType.Unknown;
                }
            }
            return PolygonSubType.Rectangle;
        }

        private static float Tolerance(float size)
        {
            return System.Math.Max(PixelTolerance, RelativeTolerance * size);
        }

        internal static float Distance(float x1, float y1, float x2, float y2)
        {
            return (float)System.Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
        }

        private static float DistanceToSide(IntPoint p, IntPoint a, IntPoint b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y;
            float lengthSquared = dx * dx + dy * dy;
            float t = lengthSquared == 0 ? 0 : System.Math.Min(1, System.Math.Max(0, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared));
            return Distance(p.X, p.Y, a.X + t * dx, a.Y + t * dy);
        }
    }

    public static class PointsCloud
    {
        /// <summary>
        /// The corners of the quadrilateral that best fits the points, in order around it: the
        /// point farthest from their centre, the point farthest from that one, and the point
        /// farthest from the line through them on each side. A side with no point well off that
        /// line gives no corner, so a triangle has three.
        /// </summary>
        public static List<IntPoint> FindQuadrilateralCorners(List<IntPoint> cloud)
        {
            float cx = (float)cloud.Average(p => p.X), cy = (float)cloud.Average(p => p.Y);
            IntPoint first = Farthest(cloud, p => SimpleShapeChecker.Distance(p.X, p.Y, cx, cy));
            IntPoint second = Farthest(cloud, p => SimpleShapeChecker.Distance(p.X, p.Y, first.X, first.Y));

            float dx = second.X - first.X, dy = second.Y - first.Y;
            float length = System.Math.Max(1f, SimpleShapeChecker.Distance(first.X, first.Y, second.X, second.Y));
            Func<IntPoint, float> side = p => (dx * (p.Y - first.Y) - dy * (p.X - first.X)) / length;
            IntPoint left = Farthest(cloud, side), right = Farthest(cloud, p => -side(p));
            float leftDistance = side(left), rightDistance = -side(right);

            // A side keeps its corner unless it lies within a pixel, or a tenth of the other
            // side's reach, of the line; the farther side always keeps one.
            float limit = System.Math.Max(1f, 0.1f * System.Math.Max(leftDistance, rightDistance));
            var corners = new List<IntPoint> { first };
            if (leftDistance > limit || leftDistance >= rightDistance)
            {
                corners.Add(left);
            }
            corners.Add(second);
            if (rightDistance > limit || rightDistance > leftDistance)
            {
                corners.Add(right);
            }
            return corners;
        }

        private static IntPoint Farthest(List<IntPoint> cloud, Func<IntPoint, float> distance)
        {
            return cloud.Aggregate((best, p) => distance(p) > distance(best) ? p : best);
        }
    }
}
