/*
 * Static geometry helpers for the designer that work on System.Drawing and Special.Drawing points.
 * They cover midpoints, projecting a point onto a line, distances, bounding boxes, rounding,
 * translating point arrays and finding which side of a line a point lies on. The methods are
 * independent and keep no state; the array methods return new arrays and leave their input
 * unchanged.
 */
using System.Drawing;

namespace Alnotor.GlyphDesigner
{
    public sealed class Geom
    {
        /// <summary>
        /// Integer division truncates toward zero: the midpoint of X 1 and 2 is 1, and of -1 and -2
        /// is -1.
        /// </summary>
        public static Point GetMidlePoint(Point p1, Point p2)
        {
            return new Point((p1.X + p2.X)/2, (p1.Y + p2.Y)/2);
        }

        public static PointF GetMidlePoint(PointF p1, PointF p2)
        {
            return new PointF((p1.X + p2.X)/2, (p1.Y + p2.Y)/2);
        }

        /// <summary>
        /// Projects onto the infinite line through the two points: t is the dot product of (p -
        /// point0) and (point1 - point0), divided by the squared length. Example: point0 (0,0),
        /// point1 (10,0) and p (3,5) give t 0.3 and the result (3,0). t may fall outside 0..1.
        /// Coinciding direction points give 0/0, so both coordinates come out NaN.
        /// </summary>
        public static PointF ProjectPointToDirection(Point p, Point directionPoint0, Point directionPoint1)
        {
            double lengthSquared =
                (directionPoint0.X - directionPoint1.X)*(directionPoint0.X - directionPoint1.X) +
                (directionPoint0.Y - directionPoint1.Y)*(directionPoint0.Y - directionPoint1.Y);
            double t = ((directionPoint0.Y - p.Y)*(directionPoint0.Y - directionPoint1.Y) -
                           (directionPoint0.X - p.X)*(directionPoint1.X - directionPoint0.X))/lengthSquared;

            return new PointF((float)(directionPoint0.X + t*(directionPoint1.X - directionPoint0.X)),
                (float)(directionPoint0.Y + t*(directionPoint1.Y - directionPoint0.Y)));
        }

        /// <summary>
        /// The same projection for float points; coinciding direction points again yield NaN.
        /// </summary>
        public static PointF ProjectPointToDirection(PointF p, PointF directionPoint0, PointF directionPoint1)
        {
            double lengthSquared =
                (directionPoint0.X - directionPoint1.X)*(directionPoint0.X - directionPoint1.X) +
                (directionPoint0.Y - directionPoint1.Y)*(directionPoint0.Y - directionPoint1.Y);
            double t = ((directionPoint0.Y - p.Y)*(directionPoint0.Y - directionPoint1.Y) -
                           (directionPoint0.X - p.X)*(directionPoint1.X - directionPoint0.X))/lengthSquared;

            return new PointF((float) (directionPoint0.X + t*(directionPoint1.X - directionPoint0.X)),
                (float) (directionPoint0.Y + t*(directionPoint1.Y - directionPoint0.Y)));
        }

        /// <summary>
        /// Each coordinate is rounded to the nearest integer through Point.Round.
        /// </summary>
        public static Point[] RoundPoints(PointF[] pnts)
        {
            var result = new Point[pnts.Length];

            for (int i = 0; i < pnts.Length; i++)
            {
                result[i] = Point.Round(pnts[i]);
            }
            return result;
        } 

        /// <summary>
        /// Needs at least one point, since pnts[0] seeds the extremes; an empty array throws
        /// IndexOutOfRangeException. min and max track X, while left and right track Y. Example:
        /// (2,5), (7,1) and (4,9) give Rectangle(2,1,5,8).
        /// </summary>
        public static Rectangle GetBoundingBox(Point[] pnts)
        {
            int left, right, min, max;

            min = max = pnts[0].X;
            left = right = pnts[0].Y;

            for (int i = 1; i < pnts.Length; i++)
            {
                if (pnts[i].X < min)
                {
                    min = pnts[i].X;
                }
                if (pnts[i].X > max)
                {
                    max = pnts[i].X;
                }
                if (pnts[i].Y < left)
                {
                    left = pnts[i].Y;
                }
                if (pnts[i].Y > right)
                {
                    right = pnts[i].Y;
                }
            }

            return new Rectangle(min, left, max - min, right - left);
        }

        public static Point[] ShiftPoints(Point[] pnts, int dx, int dy)
        {
            var res = new Point[pnts.Length];

            for (int i = 0; i < pnts.Length; i++)
            {
                res[i] = new Point(pnts[i].X + dx,
                                   pnts[i].Y + dy);
            }

            return res;
        }

        /// <summary>
        /// Integer offsets are added to float coordinates; the float overload below takes
        /// fractional shifts.
        /// </summary>
        public static PointF[] ShiftPointsF(PointF[] pnts, int dx, int dy)
        {
            var res = new PointF[pnts.Length];

            for (int i = 0; i < pnts.Length; i++)
            {
                res[i] = new PointF(pnts[i].X + dx,
                                    pnts[i].Y + dy);
            }

            return res;
        }

        public static PointF[] ShiftPointsF(PointF[] pnts, float dx, float dy)
        {
            var res = new PointF[pnts.Length];

            for (int i = 0; i < pnts.Length; i++)
            {
                res[i] = new PointF(pnts[i].X + dx,
                                    pnts[i].Y + dy);
            }

            return res;
        }

        public static Special.Drawing.PointF[] ShiftPointsF(Special.Drawing.PointF[] pnts, int dx, int dy)
        {
            var res = new Special.Drawing.PointF[pnts.Length];

            for (int i = 0; i < pnts.Length; i++)
            {
                res[i] = new Special.Drawing.PointF(pnts[i].X + dx,
                                    pnts[i].Y + dy);
            }

            return res;
        }

        public static Special.Drawing.Point[] ShiftPoints(Special.Drawing.Point[] pnts, int dx, int dy)
        {
            var res = new Special.Drawing.Point[pnts.Length];

            for (int i = 0; i < pnts.Length; i++)
            {
                res[i] = new Special.Drawing.Point(pnts[i].X + dx,
                                                   pnts[i].Y + dy);
            }

            return res;
        }

        public static Special.Drawing.PointF[] ShiftPoints(Special.Drawing.PointF[] pnts, int dx, int dy)
        {
            var res = new Special.Drawing.PointF[pnts.Length];

            for (int i = 0; i < pnts.Length; i++)
            {
                res[i] = new Special.Drawing.PointF(pnts[i].X + dx,
                                                   pnts[i].Y + dy);
            }

            return res;
        }

        /// <summary>
        /// The result is truncated, not rounded: from (0,0) to (1,1) is about 1.414 and returns 1.
        /// </summary>
        public static int GetDistance(Point p1, Point p2)
        {
            return (int)System.Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) 
                + (p1.Y - p2.Y) * (p1.Y - p2.Y));
        }

        public static float GetDistance(PointF p1, PointF p2)
        {
            return (float)System.Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X)
                + (p1.Y - p2.Y) * (p1.Y - p2.Y));
        }

        /// <summary>
        /// The sign of the 2D cross product of (point1 - point0) and (p - point0) picks the side.
        /// Example: point0 (0,0), point1 (10,0) and p (0,5) give 10*5 - 0*0 = 50, so Left. Only an
        /// exact zero gives OnLine; there is no tolerance.
        /// </summary>
        public static PointPosition ClassifyPoint(PointF p, PointF directionPoint0, PointF directionPoint1)
        {
            var lineVector = new PointF(directionPoint1.X - directionPoint0.X, directionPoint1.Y - directionPoint0.Y);
            var pointVector = new PointF(p.X - directionPoint0.X, p.Y - directionPoint0.Y);

            float cross = lineVector.X*pointVector.Y - lineVector.Y*pointVector.X;

            if (cross > 0)
            {
                return PointPosition.Left;
            }
            if (cross < 0)
            {
                return PointPosition.Right;
            }
            return PointPosition.OnLine;
        }
    }
}
