using System;
using System.Collections.Generic;
using BELMETO.Maths;

namespace BELMETO.Models
{
    /// <summary>
    /// The plan geometry of an alignment: straights and circular arcs joined end to end. Each
    /// element holds its start chainage, position, tangent bearing and the radius up to the next
    /// element; the last element is the end point. Bearings are radians clockwise from north,
    /// offsets are positive to the right looking up chainage.
    /// </summary>
    public class HorizontalGeometry
    {
        private const double Tolerance = 1e-6;

        public List<HorizontalElement> Elements { get; set; } = new List<HorizontalElement>();

        /// <summary>Chainage given to the first element added by AddStraight or AddArc.</summary>
        public double StartChainage { get; set; }

        public double MinChainage
        {
            get { return Elements.Count > 0 ? Elements[0].Chainage : 0.0; }
        }

        public double MaxChainage
        {
            get { return Elements.Count > 0 ? Elements[Elements.Count - 1].Chainage : 0.0; }
        }

        #region Building

        /// <summary>Appends a straight from (x1, y1) to (x2, y2); it starts where the alignment ends so far.</summary>
        public void AddStraight(double x1, double y1, double x2, double y2)
        {
            double bearing = 0.0, length = 0.0;
            Trig.RPC(x1, y1, x2, y2, ref bearing, ref length);
            if (length < Tolerance)
            {
                return;
            }
            HorizontalElement start = StartElement(x1, y1, bearing);
            start.Radius = 0.0;
            Elements.Add(new HorizontalElement { Chainage = start.Chainage + length, X = x2, Y = y2, Bearing = bearing });
        }

        /// <summary>
        /// Appends a circular arc from (x1, y1) to (x2, y2) about the centre (cx, cy), turning
        /// clockwise (to the right) or anticlockwise.
        /// </summary>
        public void AddArc(double x1, double y1, double x2, double y2, double cx, double cy, bool clockwise)
        {
            double radius = Vector.FnDistance(cx, cy, x1, y1);
            if (radius < Tolerance)
            {
                AddStraight(x1, y1, x2, y2);
                return;
            }
            double b1 = Trig.RPC(cx, cy, x1, y1);
            double b2 = Trig.RPC(cx, cy, x2, y2);
            // Turned angle from start to end in the direction of travel; coincident ends are a full circle.
            double sweep = clockwise ? NormalizePositive(b2 - b1) : NormalizePositive(b1 - b2);
            if (sweep < 1e-12)
            {
                sweep = 2.0 * Math.PI;
            }
            double signedRadius = clockwise ? radius : -radius;
            double startBearing = clockwise ? b1 + Math.PI / 2.0 : b1 - Math.PI / 2.0;
            double endBearing = clockwise ? b2 + Math.PI / 2.0 : b2 - Math.PI / 2.0;
            HorizontalElement start = StartElement(x1, y1, NormalizePositive(startBearing));
            start.Radius = signedRadius;
            Elements.Add(new HorizontalElement { Chainage = start.Chainage + sweep * radius, X = x2, Y = y2, Bearing = NormalizePositive(endBearing) });
        }

        /// <summary>
        /// The element a new stretch starts from: the current end point when the new start meets
        /// it, otherwise a new element (a gap in the alignment is bridged in chainage only).
        /// </summary>
        private HorizontalElement StartElement(double x, double y, double bearing)
        {
            if (Elements.Count > 0)
            {
                HorizontalElement last = Elements[Elements.Count - 1];
                double gap = Vector.FnDistance(last.X, last.Y, x, y);
                if (gap < 1e-4)
                {
                    last.Bearing = bearing;
                    return last;
                }
                HorizontalElement jump = new HorizontalElement { Chainage = last.Chainage + gap, X = x, Y = y, Bearing = bearing };
                last.Radius = 0.0;
                Elements.Add(jump);
                return jump;
            }
            HorizontalElement first = new HorizontalElement { Chainage = StartChainage, X = x, Y = y, Bearing = bearing };
            Elements.Add(first);
            return first;
        }

        #endregion

        #region Chainage and offset

        /// <summary>
        /// Chainage and offset of a point. False when the alignment has no length or the point lies
        /// before its start or beyond its end.
        /// </summary>
        public bool GetChainageAndOffset(Point2D point, ref AlignmentVector5 result)
        {
            if (point == null)
            {
                return false;
            }
            return GetChainageAndOffset(point.X, point.Y, ref result);
        }

        /// <summary>As the Point2D overload, for a 3D point whose level is ignored.</summary>
        public bool GetChainageAndOffset(Point3D point, out AlignmentVector5 result)
        {
            result = new AlignmentVector5();
            if (point == null)
            {
                return false;
            }
            return GetChainageAndOffset(point.X, point.Y, ref result);
        }

        public bool GetChainageAndOffset(double x, double y, ref AlignmentVector5 result)
        {
            if (result == null)
            {
                result = new AlignmentVector5();
            }
            if (Elements.Count < 2)
            {
                return false;
            }

            double bestDistance = double.MaxValue;
            double bestChainage = 0.0, bestOffset = 0.0;
            bool bestBeforeStart = false, bestAfterEnd = false;

            for (int i = 0; i < Elements.Count - 1; i++)
            {
                HorizontalElement e = Elements[i];
                double length = Elements[i + 1].Chainage - e.Chainage;
                if (length <= 0.0)
                {
                    continue;
                }
                double s, offset;
                ProjectOnElement(e, length, x, y, out s, out offset);
                bool before = s < -Tolerance;
                bool after = s > length + Tolerance;
                double clamped = Math.Max(0.0, Math.Min(length, s));
                Point2D onLine = PointOnElement(e, clamped, out double tangent);
                double distance = Vector.FnDistance(onLine.X, onLine.Y, x, y);
                if (distance < bestDistance - 1e-9)
                {
                    bestDistance = distance;
                    bestChainage = e.Chainage + clamped;
                    if (!before && !after)
                    {
                        bestOffset = offset;
                    }
                    else
                    {
                        // Beyond the element the offset is the straight distance to its end point,
                        // on the side given by the tangent there.
                        Trig.DistanceAndOffsetFromLine(onLine.X, onLine.Y, tangent, x, y, out double along, out double side);
                        bestOffset = side >= 0 ? distance : -distance;
                    }
                    bestBeforeStart = before && i == 0;
                    bestAfterEnd = after && i == Elements.Count - 2;
                }
            }

            if (bestBeforeStart || bestAfterEnd)
            {
                return false;
            }
            result.chainage = bestChainage;
            result.offset = bestOffset;
            return true;
        }

        /// <summary>Distance along the element (may fall outside 0..length) and signed offset of a point.</summary>
        private static void ProjectOnElement(HorizontalElement e, double length, double x, double y, out double s, out double offset)
        {
            if (e.Radius == 0.0)
            {
                Trig.DistanceAndOffsetFromLine(e.X, e.Y, e.Bearing, x, y, out s, out offset);
                return;
            }
            double r = Math.Abs(e.Radius);
            Point2D centre = ArcCentre(e);
            double toPoint = Trig.RPC(centre.X, centre.Y, x, y);
            double fromCentre = Vector.FnDistance(centre.X, centre.Y, x, y);
            double turned;
            if (e.Radius > 0)
            {
                turned = (toPoint + Math.PI / 2.0) - e.Bearing;
                offset = r - fromCentre;
            }
            else
            {
                turned = e.Bearing - (toPoint - Math.PI / 2.0);
                offset = fromCentre - r;
            }
            // Wrap the turned angle to the half turn either side of the middle of the arc.
            double sweep = length / r;
            double mid = sweep / 2.0;
            double d = turned - mid;
            d -= 2.0 * Math.PI * Math.Floor((d + Math.PI) / (2.0 * Math.PI));
            s = (d + mid) * r;
        }

        private static Point2D ArcCentre(HorizontalElement e)
        {
            // The centre lies square to the right of the tangent for a right-hand curve (positive radius).
            return new Point2D(e.X + e.Radius * Math.Cos(e.Bearing), e.Y - e.Radius * Math.Sin(e.Bearing));
        }

        /// <summary>Position and tangent bearing at distance s along the element (s may run past its ends).</summary>
        private static Point2D PointOnElement(HorizontalElement e, double s, out double bearing)
        {
            if (e.Radius == 0.0)
            {
                bearing = e.Bearing;
                return new Point2D(e.X + s * Math.Sin(e.Bearing), e.Y + s * Math.Cos(e.Bearing));
            }
            Point2D centre = ArcCentre(e);
            bearing = e.Bearing + s / e.Radius;
            return new Point2D(centre.X - e.Radius * Math.Cos(bearing), centre.Y + e.Radius * Math.Sin(bearing));
        }

        /// <summary>Index of the element whose stretch holds the chainage; chainages outside use the first or last stretch.</summary>
        private int ElementIndexAt(double chainage)
        {
            int last = Elements.Count - 2;
            for (int i = 0; i < last; i++)
            {
                if (chainage < Elements[i + 1].Chainage)
                {
                    return i;
                }
            }
            return last;
        }

        /// <summary>Plan position at a chainage and offset. Chainages outside the alignment run on along its end tangents.</summary>
        public Point2D CoordsAtChAndOffset(double chainage, double offset)
        {
            return CoordsAtChAndOffset(chainage, offset, out double bearing);
        }

        /// <summary>Plan position at a chainage and offset, and the bearing of the alignment there.</summary>
        public Point2D CoordsAtChAndOffset(double chainage, double offset, out double bearing)
        {
            bearing = 0.0;
            if (Elements.Count == 0)
            {
                return new Point2D(0.0, offset);
            }
            Point2D centreLine;
            if (Elements.Count == 1)
            {
                HorizontalElement only = Elements[0];
                bearing = only.Bearing;
                centreLine = new Point2D(only.X, only.Y);
            }
            else if (chainage < MinChainage)
            {
                HorizontalElement first = Elements[0];
                bearing = first.Bearing;
                double back = chainage - first.Chainage;
                centreLine = new Point2D(first.X + back * Math.Sin(bearing), first.Y + back * Math.Cos(bearing));
            }
            else if (chainage > MaxChainage)
            {
                int i = Elements.Count - 2;
                HorizontalElement e = Elements[i];
                Point2D end = PointOnElement(e, Elements[i + 1].Chainage - e.Chainage, out bearing);
                double on = chainage - Elements[i + 1].Chainage;
                centreLine = new Point2D(end.X + on * Math.Sin(bearing), end.Y + on * Math.Cos(bearing));
            }
            else
            {
                HorizontalElement e = Elements[ElementIndexAt(chainage)];
                centreLine = PointOnElement(e, chainage - e.Chainage, out bearing);
            }
            bearing = NormalizePositive(bearing);
            // Right of the bearing (sin b, cos b) is (cos b, -sin b).
            return new Point2D(centreLine.X + offset * Math.Cos(bearing), centreLine.Y - offset * Math.Sin(bearing));
        }

        /// <summary>
        /// Squares a section line to the alignment: from the point, square across the alignment to
        /// the same offset on the other side. False when the point is off the alignment or on its
        /// centre line (no width to the section).
        /// </summary>
        public bool GetSectionExtents(Point3D point, out Point3D start, out Point3D end)
        {
            start = point;
            end = point;
            AlignmentVector5 result = new AlignmentVector5();
            if (point == null || !GetChainageAndOffset(point.X, point.Y, ref result) || Math.Abs(result.offset) < Tolerance)
            {
                return false;
            }
            Point2D a = CoordsAtChAndOffset(result.chainage, result.offset);
            Point2D b = CoordsAtChAndOffset(result.chainage, -result.offset);
            start = new Point3D(a.X, a.Y, point.Z);
            end = new Point3D(b.X, b.Y, point.Z);
            return true;
        }

        /// <summary>Radius in force at a chainage (0 on a straight), signed as the elements are.</summary>
        public double RadiusAtChainage(double chainage)
        {
            if (Elements.Count < 2 || chainage < MinChainage || chainage > MaxChainage)
            {
                return 0.0;
            }
            return Elements[ElementIndexAt(chainage)].Radius;
        }

        #endregion

        /// <summary>
        /// Chainages at which the alignment is drawn or sampled: every interval along each element,
        /// plus each element's own start and the end.
        /// </summary>
        internal List<double> SampleChainages(double interval)
        {
            List<double> chainages = new List<double>();
            if (Elements.Count == 0)
            {
                return chainages;
            }
            if (interval <= 0.0)
            {
                interval = Math.Max((MaxChainage - MinChainage) / 1000.0, 0.001);
            }
            for (int i = 0; i < Elements.Count - 1; i++)
            {
                double start = Elements[i].Chainage;
                double length = Elements[i + 1].Chainage - start;
                int steps = Math.Max(1, (int)Math.Ceiling(length / interval - 1e-9));
                for (int k = 0; k < steps; k++)
                {
                    chainages.Add(start + length * k / steps);
                }
            }
            chainages.Add(MaxChainage);
            return chainages;
        }

        internal static double NormalizePositive(double angle)
        {
            double twoPi = 2.0 * Math.PI;
            angle %= twoPi;
            if (angle < 0)
            {
                angle += twoPi;
            }
            return angle;
        }
    }
}
