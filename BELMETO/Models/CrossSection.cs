using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using BELMETO.Converters;
using BELMETO.Maths;
using BELMETO.Settings;

namespace BELMETO.Models
{
    /// <summary>
    /// A cross section: a line in plan (from SectionCenterLeft to SectionCenterRight, on the
    /// Bearing), a sweep either side of it (the ClippingBox), the points found in it, and, on an
    /// alignment with tunnel shapes, the design shape and dynamic profile, rails, best fit,
    /// clearances and the over/underbreak against the design shape.
    ///
    /// Section points, shapes and fits are in the section frame (see SectionPoint): X along the
    /// section from SectionCenter, Y level. A chainage of 1e20 means the section is on no
    /// alignment.
    /// </summary>
    public class CrossSection
    {
        #region Result keys (display text, key)

        public static readonly (string, string) ResultMinClearance = ("Min Clearance", "MinClearance");
        public static readonly (string, string) ResultMaxClearance = ("Max Clearance", "MaxClearance");
        public static readonly (string, string) ResultOverbreak = ("Overbreak Area", "Overbreak");
        public static readonly (string, string) ResultUnderbreak = ("Underbreak Area", "Underbreak");
        public static readonly (string, string) ResultAlignmentE = ("Alignment E", "AlignmentE");
        public static readonly (string, string) ResultAlignmentN = ("Alignment N", "AlignmentN");
        public static readonly (string, string) ResultAlignmentL = ("Alignment L", "AlignmentL");
        public static readonly (string, string) ResultTunnelCentreE = ("Tunnel Centre E", "TunnelCentreE");
        public static readonly (string, string) ResultTunnelCentreN = ("Tunnel Centre N", "TunnelCentreN");
        public static readonly (string, string) ResultTunnelCentreL = ("Tunnel Centre L", "TunnelCentreL");
        public static readonly (string, string) ResultCant = ("Cant", "Cant");
        public static readonly (string, string) ResultBestFitDX = ("Best Fit dX", "BestFitDX");
        public static readonly (string, string) ResultBestFitDY = ("Best Fit dY", "BestFitDY");
        public static readonly (string, string) ResultBestFitE = ("Best Fit E", "BestFitE");
        public static readonly (string, string) ResultBestFitN = ("Best Fit N", "BestFitN");
        public static readonly (string, string) ResultBestFitL = ("Best Fit L", "BestFitL");
        public static readonly (string, string) ResultMinClearanceAfterShift = ("Min Clearance After Shift", "MinClearanceAfterShift");
        public static readonly (string, string) ResultMaxClearanceAfterShift = ("Max Clearance After Shift", "MaxClearanceAfterShift");
        public static readonly (string, string) ResultCircleFitCentreX = ("Circle Centre X", "CircleFitCentreX");
        public static readonly (string, string) ResultCircleFitCentreY = ("Circle Centre Y", "CircleFitCentreY");
        public static readonly (string, string) ResultRadius = ("Radius", "Radius");
        public static readonly (string, string) ResultCircleFitE = ("Circle Centre E", "CircleFitE");
        public static readonly (string, string) ResultCircleFitN = ("Circle Centre N", "CircleFitN");
        public static readonly (string, string) ResultCircleFitL = ("Circle Centre L", "CircleFitL");
        public static readonly (string, string) ResultCircleFitAxisOffsetX = ("Circle Axis Offset X", "CircleFitAxisOffsetX");
        public static readonly (string, string) ResultCircleFitAxisOffsetY = ("Circle Axis Offset Y", "CircleFitAxisOffsetY");

        #endregion

        /// <summary>Name of the source (the cloud or model the section was taken from).</summary>
        public string Name { get; set; } = "";

        public string File { get; set; } = "";

        /// <summary>Name of the alignment string the chainage belongs to.</summary>
        public string Alignment { get; set; } = "";

        public double Chainage { get; set; } = 1e20;

        /// <summary>Bearing of the section line, from its left end to its right end (radians clockwise from north).</summary>
        public double Bearing { get; set; }

        public Point3D SectionCenter { get; set; } = new Point3D();

        public Point3D SectionCenterLeft { get; set; } = new Point3D();

        public Point3D SectionCenterRight { get; set; } = new Point3D();

        /// <summary>The alignment point in the section frame (X along the section, Y grade level).</summary>
        public Point2D StringCenter { get; set; } = new Point2D();

        public ClippingBox ClippingBox { get; set; } = new ClippingBox();

        /// <summary>Extent of the section points: X along the section, Y level, Z out of the plane.</summary>
        public Bounds SectionBounds { get; set; } = new Bounds();

        public List<SectionPoint> OriginalPoints { get; set; } = new List<SectionPoint>();

        /// <summary>The points the results are worked from (the original points less excluded clearances).</summary>
        public List<SectionPoint> CalculationPoints { get; set; } = new List<SectionPoint>();

        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
        public double CurScaleX { get; set; }
        public double CurScaleY { get; set; }

        /// <summary>Whether the section goes into a report.</summary>
        public bool Print { get; set; } = true;

        public ColorType SectionColor { get; set; }

        public double SourceMinZ { get; set; }
        public double SourceMaxZ { get; set; }

        /// <summary>The cloud point nearest the pick that made the section.</summary>
        public CloudPoint ClosestPoint { get; set; }

        public Shape DesignShape { get; set; }
        public Shape DynamicShape { get; set; }
        public List<Point2D> DesignPoints { get; set; } = new List<Point2D>();
        public List<Point2D> DynamicPoints { get; set; } = new List<Point2D>();
        public List<Point2D> FittedDesignPoints { get; set; } = new List<Point2D>();
        public List<Point2D> FittedDynamicPoints { get; set; } = new List<Point2D>();

        /// <summary>Each calculation point (X, Y) with its clearance to the design shape as Z (positive outside: overbreak).</summary>
        public List<Point3D> Clearances { get; set; } = new List<Point3D>();

        /// <summary>Clearances of the points to the design shape moved by the best fit.</summary>
        public List<Point3D> ClearancesAfterShift { get; set; } = new List<Point3D>();

        /// <summary>Outline of the fitted circle (circle best fit only).</summary>
        public List<Point2D> BestFitCircle { get; set; } = new List<Point2D>();

        /// <summary>Centre of the fitted circle (section frame), or for a shape fit the shift (across, up) that fits the design shape.</summary>
        public Point2D BestFitCenter { get; set; } = new Point2D();

        public double BestFitRadius { get; set; }

        public List<Point2D> LeftRail { get; set; } = new List<Point2D>();
        public List<Point2D> RightRail { get; set; } = new List<Point2D>();
        public List<Point2D> FittedLeftRail { get; set; } = new List<Point2D>();
        public List<Point2D> FittedRightRail { get; set; } = new List<Point2D>();

        /// <summary>Area outside the design shape but inside the surveyed profile (m²).</summary>
        public double Overbreak { get; set; }

        /// <summary>Area inside the design shape but outside the surveyed profile (m²).</summary>
        public double Underbreak { get; set; }

        /// <summary>Cant (m) at the section's chainage.</summary>
        public double Cant { get; set; }

        /// <summary>General values of the section, by label, as printed in reports.</summary>
        public Dictionary<string, string> Data { get; set; } = new Dictionary<string, string>();

        /// <summary>Results by (display text, key), as printed in reports when their key is chosen.</summary>
        public Dictionary<(string, string), string> Results { get; set; } = new Dictionary<(string, string), string>();

        private Alignment sourceAlignment;
        private int bestFitMethod;
        private double fitShiftX;
        private double fitShiftY;
        /// <summary>+1 when the section runs left to right across the alignment, -1 when it runs right to left.</summary>
        private int sectionDirection = 1;

        #region Section line and points

        /// <summary>
        /// A section of the given length centred on (x, y), along the bearing (its left end is
        /// behind the centre), with the sweep distance split either side.
        /// </summary>
        public void GenerateBoundsFromPoints(double x, double y, double length, double sweepDistance, double bearing)
        {
            Point2D left = Trig.PRC(x, y, bearing, -length / 2.0);
            Point2D right = Trig.PRC(x, y, bearing, length / 2.0);
            SetLine(left, right, sweepDistance);
        }

        /// <summary>A section from the second point (its left end) to the first (its right end), with the sweep split either side.</summary>
        public void GenerateBoundsFromLineAndSweepDistance(Point2D right, Point2D left, double sweepDistance)
        {
            SetLine(left, right, sweepDistance);
        }

        private void SetLine(Point2D left, Point2D right, double sweepDistance)
        {
            SectionCenterLeft = new Point3D(left.X, left.Y, 0.0);
            SectionCenterRight = new Point3D(right.X, right.Y, 0.0);
            SectionCenter = new Point3D((left.X + right.X) / 2.0, (left.Y + right.Y) / 2.0, 0.0);
            Bearing = Trig.RPC(left.X, left.Y, right.X, right.Y);
            double half = sweepDistance / 2.0;
            double side = Bearing + Math.PI / 2.0;
            double minZ = ClippingBox.Bounds.Min.Z, maxZ = ClippingBox.Bounds.Max.Z;
            ClippingBox = new ClippingBox();
            ClippingBox.Points = new List<Point2D>
            {
                Trig.PRC(left.X, left.Y, side, -half),
                Trig.PRC(right.X, right.Y, side, -half),
                Trig.PRC(right.X, right.Y, side, half),
                Trig.PRC(left.X, left.Y, side, half)
            };
            ClippingBox.GeneratePanelInfo();
            ClippingBox.Bounds.Min.Z = minZ;
            ClippingBox.Bounds.Max.Z = maxZ;
        }

        /// <summary>Adds a point given in plan and level, in the section frame, and grows the section bounds.</summary>
        public SectionPoint AddPoint(double x, double y, double z, byte r, byte g, byte b)
        {
            Trig.DistanceAndOffsetFromLine(SectionCenter.X, SectionCenter.Y, Bearing, x, y, out double along, out double right);
            SectionPoint p = new SectionPoint(along, z, -right) { R = r, G = g, B = b };
            OriginalPoints.Add(p);
            SectionBounds.Update(p.X, p.Y, p.Z);
            return p;
        }

        /// <summary>
        /// Adds the points where the section line crosses the edges of the triangles (the
        /// surface's profile along the section), in order along the section. Returns how many
        /// were added.
        /// </summary>
        public int AddSurfacePoints(IEnumerable<Triangle> triangles)
        {
            List<SectionPoint> found = new List<SectionPoint>();
            double ax = SectionCenterLeft.X, ay = SectionCenterLeft.Y;
            double dx = SectionCenterRight.X - ax, dy = SectionCenterRight.Y - ay;
            double len2 = dx * dx + dy * dy;
            if (triangles == null || len2 <= 0.0)
            {
                return 0;
            }
            foreach (Triangle t in triangles)
            {
                if (t == null || t.Point1 == null || t.Point2 == null || t.Point3 == null)
                {
                    continue;
                }
                DTMPoint[] corners = { t.Point1, t.Point2, t.Point3 };
                for (int k = 0; k < 3; k++)
                {
                    DTMPoint p = corners[k];
                    DTMPoint q = corners[(k + 1) % 3];
                    double ex = q.X - p.X, ey = q.Y - p.Y;
                    double den = dx * ey - dy * ex;
                    if (Math.Abs(den) < 1e-12)
                    {
                        continue;
                    }
                    double wx = p.X - ax, wy = p.Y - ay;
                    double s = (wx * ey - wy * ex) / den;   // along the section line, 0..1
                    double u = (wx * dy - wy * dx) / den;   // along the edge, 0..1
                    if (s < -1e-9 || s > 1 + 1e-9 || u < -1e-9 || u > 1 + 1e-9)
                    {
                        continue;
                    }
                    double x = ax + s * dx, y = ay + s * dy;
                    double z = p.Z + u * (q.Z - p.Z);
                    Trig.DistanceAndOffsetFromLine(SectionCenter.X, SectionCenter.Y, Bearing, x, y, out double along, out double right);
                    if (found.Any(f => Math.Abs(f.X - along) < 1e-7))
                    {
                        continue;
                    }
                    found.Add(new SectionPoint(along, z, 0.0)
                    {
                        R = (byte)Math.Max(0, Math.Min(255, p.R + u * (q.R - p.R))),
                        G = (byte)Math.Max(0, Math.Min(255, p.G + u * (q.G - p.G))),
                        B = (byte)Math.Max(0, Math.Min(255, p.B + u * (q.B - p.B)))
                    });
                }
            }
            foreach (SectionPoint p in found.OrderBy(f => f.X))
            {
                OriginalPoints.Add(p);
                SectionBounds.Update(p.X, p.Y, p.Z);
            }
            return found.Count;
        }

        /// <summary>
        /// The calculation point nearest the ray's plan position taken as a point of the section
        /// view (X along, Y level), within 2% of the section's size. Gives its X, Y, the distance
        /// square to the section (positive to the right of the bearing) and its colour.
        /// </summary>
        public bool FindClosestPointOnRay(Ray ray, ref double x, ref double y, ref double d, ref byte r, ref byte g, ref byte b)
        {
            int index = -1;
            return FindClosestPointOnRay(ray, ref x, ref y, ref d, ref r, ref g, ref b, ref index);
        }

        /// <summary>As the other overload, also giving the index of the point in CalculationPoints.</summary>
        public bool FindClosestPointOnRay(Ray ray, ref double x, ref double y, ref double d, ref byte r, ref byte g, ref byte b, ref int index)
        {
            List<SectionPoint> points = CalculationPoints != null && CalculationPoints.Count > 0 ? CalculationPoints : OriginalPoints;
            if (ray == null || ray.Origin == null || points == null || points.Count == 0)
            {
                return false;
            }
            double size = SectionBounds.IsValid ? Math.Max(SectionBounds.Size.X, SectionBounds.Size.Y) : 0.0;
            double tolerance = Math.Max(size * 0.02, 0.05);
            double best = double.MaxValue;
            int bestIndex = -1;
            for (int i = 0; i < points.Count; i++)
            {
                double dist = Vector.FnDistance(points[i].X, points[i].Y, ray.Origin.X, ray.Origin.Y);
                if (dist < best)
                {
                    best = dist;
                    bestIndex = i;
                }
            }
            if (bestIndex < 0 || best > tolerance)
            {
                return false;
            }
            SectionPoint p = points[bestIndex];
            x = p.X;
            y = p.Y;
            d = -p.Z;
            r = p.R;
            g = p.G;
            b = p.B;
            index = bestIndex;
            return true;
        }

        #endregion

        #region Tunnel shapes

        /// <summary>
        /// Places the design shape and dynamic profile in force at the section's chainage (found
        /// from its centre when it has none), with the rails, then works out clearances, best fit,
        /// fitted shapes, data and results. Stops early when the worker is cancelled.
        /// </summary>
        public void GetSectionShapes(Alignment alignment, ShapeControl shapeControl, TunnelSettings tunnel, ref BackgroundWorker worker)
        {
            DesignShape = null;
            DynamicShape = null;
            DesignPoints = new List<Point2D>();
            DynamicPoints = new List<Point2D>();
            LeftRail = new List<Point2D>();
            RightRail = new List<Point2D>();
            Clearances = new List<Point3D>();
            if (alignment == null || shapeControl == null)
            {
                return;
            }
            tunnel = tunnel ?? new TunnelSettings();
            sourceAlignment = alignment;

            if (Chainage == 1e20)
            {
                AlignmentVector5 at = new AlignmentVector5();
                if (!alignment.Horizontal.GetChainageAndOffset(SectionCenter, ref at))
                {
                    return;
                }
                Chainage = at.chainage;
                Alignment = alignment.StringName;
            }
            if (!alignment.IsOnHzAlignment(Chainage))
            {
                return;
            }

            double level = alignment.Vertical.GradeLevel(Chainage, out double grade);
            Cant = alignment.GetCantAtChainage(Chainage);
            Point2D onString = alignment.Horizontal.CoordsAtChAndOffset(Chainage, 0.0, out double alignmentBearing);
            Trig.DistanceAndOffsetFromLine(SectionCenter.X, SectionCenter.Y, Bearing, onString.X, onString.Y, out double stringAlong, out double stringSide);
            sectionDirection = Math.Cos(Bearing - (alignmentBearing + Math.PI / 2.0)) >= 0 ? 1 : -1;
            StringCenter = new Point2D(stringAlong, level);

            if (worker != null && worker.CancellationPending)
            {
                return;
            }

            Shape design = shapeControl.GetShape(Chainage, alignment, level, Cant, grade, ShapeType.Design);
            Shape dynamic = shapeControl.GetShape(Chainage, alignment, level, Cant, grade, ShapeType.Dynamic);
            DesignShape = design != null ? ToSectionFrame(design) : null;
            DynamicShape = dynamic != null ? ToSectionFrame(dynamic) : null;
            double step = tunnel.StepSize > 0 ? tunnel.StepSize : 0.1;
            DesignPoints = DesignShape != null ? DesignShape.ExplodeShape(0, 0, step) : new List<Point2D>();
            DynamicPoints = DynamicShape != null ? DynamicShape.ExplodeShape(0, 0, step) : new List<Point2D>();

            double gauge = tunnel.Gauge;
            BuildRails(gauge, level, 0.0, 0.0, LeftRail, RightRail);

            if (worker != null && worker.CancellationPending)
            {
                return;
            }

            CalculateClearances(tunnel);
            CalculateBestFit(tunnel, false, tunnel.BestFitMethod);
            CalculateFittedShapes(alignment, shapeControl, tunnel);
            CalculateData();
            CalculateResults();
        }

        /// <summary>A shape given in (offset, level) turned into the section frame (mirrored when the section runs right to left).</summary>
        private Shape ToSectionFrame(Shape placed)
        {
            Shape s = placed.Copy();
            s.Elements.Clear();
            foreach (ShapeElement e in placed.Elements)
            {
                s.Elements.Add(new ShapeElement
                {
                    StartX = StringCenter.X + sectionDirection * e.StartX,
                    StartY = e.StartY,
                    EndX = StringCenter.X + sectionDirection * e.EndX,
                    EndY = e.EndY,
                    Radius = sectionDirection * e.Radius,
                    Layer = e.Layer
                });
            }
            return s;
        }

        /// <summary>Rail profiles at each rail, turned with the cant about the low rail and moved by (shiftX, shiftY), in the section frame.</summary>
        private void BuildRails(double gauge, double level, double shiftX, double shiftY, List<Point2D> left, List<Point2D> right)
        {
            double half = gauge / 2.0;
            double theta = gauge > 0 ? Math.Asin(Math.Max(-1.0, Math.Min(1.0, Cant / gauge))) : 0.0;
            double cos = Math.Cos(theta), sin = Math.Sin(theta);
            double pivot = theta > 0 ? half : theta < 0 ? -half : 0.0;
            Func<double, double, Point2D> track = (x, y) =>
            {
                double dx = x - pivot;
                double ox = pivot + dx * cos + y * sin;
                double oy = -dx * sin + y * cos + level;
                return new Point2D(StringCenter.X + sectionDirection * ox + shiftX, oy + shiftY);
            };
            List<Point2D> profile = Rail.Profile;
            if (profile == null || profile.Count == 0)
            {
                left.Add(track(-half, 0.0));
                right.Add(track(half, 0.0));
                return;
            }
            foreach (Point2D p in profile)
            {
                right.Add(track(half + p.X, p.Y));
                left.Add(track(-half - p.X, p.Y));
            }
        }

        /// <summary>Clearance of each calculation point to the design shape, leaving out points beyond the excluded clearance.</summary>
        private void CalculateClearances(TunnelSettings tunnel)
        {
            Clearances = new List<Point3D>();
            List<SectionPoint> source = OriginalPoints ?? new List<SectionPoint>();
            if (DesignShape == null)
            {
                CalculationPoints = source;
                return;
            }
            List<Point2D> outline = DesignShape.ExplodeShape(0, 0, 0.02);
            double exclude = tunnel != null ? tunnel.ExcludeClearences : 1e20;
            List<SectionPoint> kept = new List<SectionPoint>();
            foreach (SectionPoint p in source)
            {
                double c = ClearanceTo(DesignShape, outline, p.X, p.Y);
                if (exclude < 1e20 && exclude > 0 && Math.Abs(c) > exclude)
                {
                    continue;
                }
                kept.Add(p);
                Clearances.Add(new Point3D(p.X, p.Y, c));
            }
            CalculationPoints = kept;
        }

        private static double ClearanceTo(Shape shape, List<Point2D> outline, double x, double y)
        {
            double distance = 0.0, offset = 0.0;
            shape.DistanceAndOffsetFromShape(x, y, ref distance, ref offset);
            return outline.Count >= 3 && Geometry.InPoly2D(outline, x, y) ? -offset : offset;
        }

        /// <summary>
        /// Fits the calculation points: method 0 (Circle) the best circle through them, 1 (Matrix)
        /// the shift of the design shape that best fits them (least squares on the clearances;
        /// across only when the vertical alignment is held), any other none. With recalculate set, the
        /// clearances are worked out again first.
        /// </summary>
        public void CalculateBestFit(TunnelSettings tunnel, bool recalculate, int method)
        {
            tunnel = tunnel ?? new TunnelSettings();
            if (recalculate)
            {
                CalculateClearances(tunnel);
            }
            bestFitMethod = method;
            BestFitCircle = new List<Point2D>();
            BestFitCenter = new Point2D();
            BestFitRadius = 0.0;
            fitShiftX = 0.0;
            fitShiftY = 0.0;
            List<SectionPoint> points = CalculationPoints ?? new List<SectionPoint>();

            if (method == (int)BestFitEquationType.Matrix && DesignShape != null && points.Count >= 2)
            {
                FitShapeShift(points, tunnel.HoldVerticalAlignment, out fitShiftX, out fitShiftY);
                BestFitCenter = new Point2D(sectionDirection * fitShiftX, fitShiftY);
            }
            else if (method == (int)BestFitEquationType.Circle && points.Count >= 3)
            {
                if (FitCircle(points, out double cx, out double cy, out double radius))
                {
                    BestFitCenter = new Point2D(cx, cy);
                    BestFitRadius = radius;
                    BestFitCircle = Geometry.GenerateCircle(cx, cy, radius, 72);
                    if (DesignShape != null)
                    {
                        Point2D centre = DesignShape.ShapeCentre;
                        fitShiftX = cx - centre.X;
                        fitShiftY = tunnel.HoldVerticalAlignment ? 0.0 : cy - centre.Y;
                    }
                }
            }
        }

        /// <summary>Gauss-Newton on the point-to-outline distances for the shift (dx, dy) of the design shape.</summary>
        private void FitShapeShift(List<SectionPoint> points, bool holdVertical, out double shiftX, out double shiftY)
        {
            shiftX = 0.0;
            shiftY = 0.0;
            for (int iteration = 0; iteration < 20; iteration++)
            {
                Shape moved = DesignShape.Shifted(shiftX, shiftY);
                double sxx = 0, sxy = 0, syy = 0, bx = 0, by = 0;
                foreach (SectionPoint p in points)
                {
                    double best = double.MaxValue;
                    Point2D nearest = null;
                    foreach (ShapeElement e in moved.Elements)
                    {
                        Shape.NearestOnElement(e, p.X, p.Y, out Point2D near, out double along);
                        double dist = Vector.FnDistance(near.X, near.Y, p.X, p.Y);
                        if (dist < best)
                        {
                            best = dist;
                            nearest = near;
                        }
                    }
                    if (nearest == null || best < 1e-12)
                    {
                        continue;
                    }
                    double nx = (p.X - nearest.X) / best, ny = (p.Y - nearest.Y) / best;
                    sxx += nx * nx;
                    sxy += nx * ny;
                    syy += ny * ny;
                    bx += nx * best;
                    by += ny * best;
                }
                double dx, dy;
                if (holdVertical)
                {
                    dx = sxx > 1e-12 ? bx / sxx : 0.0;
                    dy = 0.0;
                }
                else
                {
                    double det = sxx * syy - sxy * sxy;
                    if (Math.Abs(det) < 1e-12)
                    {
                        break;
                    }
                    dx = (bx * syy - by * sxy) / det;
                    dy = (by * sxx - bx * sxy) / det;
                }
                shiftX += dx;
                shiftY += dy;
                if (Math.Abs(dx) < 1e-7 && Math.Abs(dy) < 1e-7)
                {
                    break;
                }
            }
        }

        /// <summary>Least squares circle: an algebraic start refined on the geometric distances.</summary>
        private static bool FitCircle(List<SectionPoint> points, out double cx, out double cy, out double radius)
        {
            cx = cy = radius = 0.0;
            int n = points.Count;
            double mx = points.Average(p => p.X), my = points.Average(p => p.Y);
            // Algebraic fit about the mean: u² + v² + D u + E v + F = 0.
            double suu = 0, svv = 0, suv = 0, su = 0, sv = 0, suuu = 0, svvv = 0, suvv = 0, svuu = 0;
            foreach (SectionPoint p in points)
            {
                double u = p.X - mx, v = p.Y - my;
                suu += u * u; svv += v * v; suv += u * v; su += u; sv += v;
                suuu += u * u * u; svvv += v * v * v; suvv += u * v * v; svuu += v * u * u;
            }
            double det = suu * svv - suv * suv;
            if (Math.Abs(det) < 1e-12)
            {
                return false;
            }
            double rhsU = (suuu + suvv) / 2.0, rhsV = (svvv + svuu) / 2.0;
            double uc = (rhsU * svv - rhsV * suv) / det;
            double vc = (rhsV * suu - rhsU * suv) / det;
            cx = uc + mx;
            cy = vc + my;
            radius = Math.Sqrt(uc * uc + vc * vc + (suu + svv) / n);

            for (int iteration = 0; iteration < 50; iteration++)
            {
                double[,] a = new double[3, 3];
                double[] g = new double[3];
                foreach (SectionPoint p in points)
                {
                    double dx = p.X - cx, dy = p.Y - cy;
                    double dist = Math.Sqrt(dx * dx + dy * dy);
                    if (dist < 1e-12)
                    {
                        continue;
                    }
                    double[] j = { -dx / dist, -dy / dist, -1.0 };
                    double res = dist - radius;
                    for (int r = 0; r < 3; r++)
                    {
                        g[r] -= j[r] * res;
                        for (int c = 0; c < 3; c++)
                        {
                            a[r, c] += j[r] * j[c];
                        }
                    }
                }
                double[] delta = Solve3(a, g);
                if (delta == null)
                {
                    break;
                }
                cx += delta[0];
                cy += delta[1];
                radius += delta[2];
                if (Math.Abs(delta[0]) + Math.Abs(delta[1]) + Math.Abs(delta[2]) < 1e-10)
                {
                    break;
                }
            }
            return radius > 0;
        }

        private static double[] Solve3(double[,] a, double[] b)
        {
            double det = a[0, 0] * (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1]) - a[0, 1] * (a[1, 0] * a[2, 2] - a[1, 2] * a[2, 0]) + a[0, 2] * (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]);
            if (Math.Abs(det) < 1e-15)
            {
                return null;
            }
            double[] x = new double[3];
            for (int k = 0; k < 3; k++)
            {
                double[,] m = (double[,])a.Clone();
                for (int r = 0; r < 3; r++)
                {
                    m[r, k] = b[r];
                }
                x[k] = (m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0]) + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0])) / det;
            }
            return x;
        }

        /// <summary>
        /// The design shape, dynamic profile and rails moved by the best fit, the clearances to
        /// the moved design shape, and the over/underbreak against the design shape.
        /// </summary>
        public void CalculateFittedShapes(Alignment alignment, ShapeControl shapeControl, TunnelSettings tunnel)
        {
            if (alignment != null)
            {
                sourceAlignment = alignment;
            }
            tunnel = tunnel ?? new TunnelSettings();
            double step = tunnel.StepSize > 0 ? tunnel.StepSize : 0.1;
            FittedDesignPoints = DesignShape != null ? DesignShape.ExplodeShape(fitShiftX, fitShiftY, step) : new List<Point2D>();
            FittedDynamicPoints = DynamicShape != null ? DynamicShape.ExplodeShape(fitShiftX, fitShiftY, step) : new List<Point2D>();
            FittedLeftRail = new List<Point2D>();
            FittedRightRail = new List<Point2D>();
            if (LeftRail.Count > 0 && fitShiftX == 0.0 && fitShiftY == 0.0)
            {
                FittedLeftRail.AddRange(LeftRail.Select(p => new Point2D(p.X, p.Y)));
                FittedRightRail.AddRange(RightRail.Select(p => new Point2D(p.X, p.Y)));
            }
            else if (LeftRail.Count > 0)
            {
                BuildRails(tunnel.Gauge, StringCenter.Y, fitShiftX, fitShiftY, FittedLeftRail, FittedRightRail);
            }

            ClearancesAfterShift = new List<Point3D>();
            Overbreak = 0.0;
            Underbreak = 0.0;
            if (DesignShape == null)
            {
                return;
            }
            Shape fitted = DesignShape.Shifted(fitShiftX, fitShiftY);
            List<Point2D> outline = fitted.ExplodeShape(0, 0, 0.02);
            foreach (SectionPoint p in CalculationPoints ?? new List<SectionPoint>())
            {
                ClearancesAfterShift.Add(new Point3D(p.X, p.Y, ClearanceTo(fitted, outline, p.X, p.Y)));
            }
            CalculateOverUnderbreak(DesignShape, out double over, out double under);
            Overbreak = over;
            Underbreak = under;
        }

        /// <summary>
        /// Areas between the surveyed profile and the shape, by rays from the shape's centre: the
        /// profile's distance from the centre is interpolated between neighbouring points in
        /// angle, the shape's is exact. Angles where the survey has a gap wider than 20 degrees
        /// (or three times the usual spacing) add nothing.
        /// </summary>
        public void CalculateOverUnderbreak(Shape shape, out double overbreak, out double underbreak)
        {
            overbreak = 0.0;
            underbreak = 0.0;
            List<SectionPoint> points = CalculationPoints ?? new List<SectionPoint>();
            if (shape == null || points.Count < 3)
            {
                return;
            }
            Point2D centre = shape.ShapeCentre;
            List<double[]> polar = points
                .Select(p => new[] { Trig.RPC(centre.X, centre.Y, p.X, p.Y), Vector.FnDistance(centre.X, centre.Y, p.X, p.Y) })
                .Where(a => a[1] > 1e-9)
                .OrderBy(a => a[0])
                .ToList();
            if (polar.Count < 3)
            {
                return;
            }
            List<double> gaps = new List<double>();
            for (int i = 0; i < polar.Count; i++)
            {
                double next = i + 1 < polar.Count ? polar[i + 1][0] : polar[0][0] + 2.0 * Math.PI;
                gaps.Add(next - polar[i][0]);
            }
            List<double> sorted = gaps.OrderBy(g => g).ToList();
            double maxGap = Math.Max(Trig.DegToRad(20.0), 3.0 * sorted[sorted.Count / 2]);

            const int steps = 7200;
            double dTheta = 2.0 * Math.PI / steps;
            int j = 0;
            for (int k = 0; k < steps; k++)
            {
                double theta = (k + 0.5) * dTheta;
                // The pair of survey points either side of this angle (wrapping round).
                while (j < polar.Count && polar[j][0] <= theta)
                {
                    j++;
                }
                double[] before = j > 0 ? polar[j - 1] : new[] { polar[polar.Count - 1][0] - 2.0 * Math.PI, polar[polar.Count - 1][1] };
                double[] after = j < polar.Count ? polar[j] : new[] { polar[0][0] + 2.0 * Math.PI, polar[0][1] };
                double span = after[0] - before[0];
                if (span > maxGap)
                {
                    continue;
                }
                double rs = span > 1e-12 ? before[1] + (after[1] - before[1]) * (theta - before[0]) / span : before[1];
                double rd = shape.RayDistance(centre.X, centre.Y, theta);
                if (rd < 0)
                {
                    continue;
                }
                double diff = (rs * rs - rd * rd) / 2.0 * dTheta;
                if (diff > 0)
                {
                    overbreak += diff;
                }
                else
                {
                    underbreak -= diff;
                }
            }
        }

        #endregion

        #region Data and results

        /// <summary>General values of the section for reports: chainage, alignment, bearing, points and levels, and the design area.</summary>
        public void CalculateData()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["Chainage"] = Chainage == 1e20 ? "N/A" : Format(Chainage);
            if (!string.IsNullOrEmpty(Alignment))
            {
                data["Alignment"] = Alignment;
            }
            data["Bearing"] = Trig.DegToDMS(Trig.RadToDeg(Bearing));
            List<SectionPoint> points = CalculationPoints ?? new List<SectionPoint>();
            data["Points"] = points.Count.ToString(CultureInfo.CurrentCulture);
            if (points.Count > 0)
            {
                data["Min Level"] = Format(points.Min(p => p.Y));
                data["Max Level"] = Format(points.Max(p => p.Y));
            }
            if (DesignShape != null)
            {
                data["Design Area"] = Format(DesignShape.Area());
            }
            Data = data;
        }

        /// <summary>The results of the section for its best fit method (see the Result keys).</summary>
        public void CalculateResults()
        {
            Dictionary<(string, string), string> results = new Dictionary<(string, string), string>();
            if (Clearances.Count > 0)
            {
                results[ResultMinClearance] = Format(Clearances.Min(c => c.Z));
                results[ResultMaxClearance] = Format(Clearances.Max(c => c.Z));
            }
            if (DesignShape != null)
            {
                results[ResultOverbreak] = Format(Overbreak);
                results[ResultUnderbreak] = Format(Underbreak);
            }
            Alignment alignment = sourceAlignment;
            bool onAlignment = alignment != null && Chainage != 1e20;
            if (onAlignment)
            {
                Point2D a = alignment.Horizontal.CoordsAtChAndOffset(Chainage, 0.0);
                results[ResultAlignmentE] = Format(a.X);
                results[ResultAlignmentN] = Format(a.Y);
                results[ResultAlignmentL] = Format(StringCenter.Y);
                results[ResultCant] = Format(Cant);
            }
            if (DesignShape != null && onAlignment)
            {
                Point2D centre = DesignShape.ShapeCentre;
                Point2D world = ToWorld(centre.X);
                results[ResultTunnelCentreE] = Format(world.X);
                results[ResultTunnelCentreN] = Format(world.Y);
                results[ResultTunnelCentreL] = Format(centre.Y);
            }
            if (bestFitMethod == (int)BestFitEquationType.Matrix && DesignShape != null)
            {
                results[ResultBestFitDX] = Format(sectionDirection * fitShiftX);
                results[ResultBestFitDY] = Format(fitShiftY);
                if (onAlignment)
                {
                    Point2D centre = DesignShape.ShapeCentre;
                    Point2D world = ToWorld(centre.X + fitShiftX);
                    results[ResultBestFitE] = Format(world.X);
                    results[ResultBestFitN] = Format(world.Y);
                    results[ResultBestFitL] = Format(centre.Y + fitShiftY);
                }
            }
            if (bestFitMethod == (int)BestFitEquationType.Circle && BestFitRadius > 0)
            {
                results[ResultRadius] = Format(BestFitRadius);
                results[ResultCircleFitCentreX] = Format(sectionDirection * (BestFitCenter.X - StringCenter.X));
                results[ResultCircleFitCentreY] = Format(BestFitCenter.Y - StringCenter.Y);
                if (onAlignment)
                {
                    Point2D world = ToWorld(BestFitCenter.X);
                    results[ResultCircleFitE] = Format(world.X);
                    results[ResultCircleFitN] = Format(world.Y);
                    results[ResultCircleFitL] = Format(BestFitCenter.Y);
                }
                if (DesignShape != null)
                {
                    Point2D centre = DesignShape.ShapeCentre;
                    results[ResultCircleFitAxisOffsetX] = Format(sectionDirection * (BestFitCenter.X - centre.X));
                    results[ResultCircleFitAxisOffsetY] = Format(BestFitCenter.Y - centre.Y);
                }
            }
            if ((fitShiftX != 0.0 || fitShiftY != 0.0) && ClearancesAfterShift.Count > 0)
            {
                results[ResultMinClearanceAfterShift] = Format(ClearancesAfterShift.Min(c => c.Z));
                results[ResultMaxClearanceAfterShift] = Format(ClearancesAfterShift.Max(c => c.Z));
            }
            Results = results;
        }

        /// <summary>Plan position of a point of the section line given by its X in the section frame.</summary>
        private Point2D ToWorld(double along)
        {
            return Trig.PRC(SectionCenter.X, SectionCenter.Y, Bearing, along);
        }

        private static string Format(double value)
        {
            return value.ToString("0.000", CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
