/*
 * Checks the geometry helpers against cases worked out by hand. It covers point-in-polygon on a
 * concave outline, distance along and offset from a line given by a bearing, side-of-line signs,
 * bearings clockwise from north, polar and rectangular round trips with angle-unit conversions,
 * and a Bursa-Wolf fit fed points made with known parameters. Each test stands alone and shares
 * only the fixed U-shaped outline.
 */
using System;
using System.Collections.Generic;
using BELMETO.Maths;
using BELMETO.Models;
using Xunit;

namespace BELRORO.Tests
{
    public class GeometryTests
    {
        // A "U" open to the north: 0..30 wide, 0..20 high, with a notch 10..20 wide cut down to y = 10.
        private static readonly List<Point2D> UShape = new List<Point2D>
        {
            new Point2D(0, 0), new Point2D(30, 0), new Point2D(30, 20), new Point2D(20, 20),
            new Point2D(20, 10), new Point2D(10, 10), new Point2D(10, 20), new Point2D(0, 20)
        };

        [Fact]
        public void PointInsideConcavePolygonIsInside()
        {
            // The first two points lie in the arms above the notch floor, on either side of it.
            // (15, 5) lies below the floor, on the same vertical as the notch, and must still
            // count as inside.
            Assert.True(Geometry.InPoly2D(UShape, 5, 15));   // left arm
            Assert.True(Geometry.InPoly2D(UShape, 25, 15));  // right arm
            Assert.True(Geometry.InPoly2D(UShape, 15, 5));   // base under the notch
        }

        [Fact]
        public void PointOutsidePolygonIsOutside()
        {
            // The three points lie just west of the outline, north of the notch's opening, and
            // just east of the outline.
            Assert.False(Geometry.InPoly2D(UShape, -1, 5));
            Assert.False(Geometry.InPoly2D(UShape, 15, 25));
            Assert.False(Geometry.InPoly2D(UShape, 31, 10));
        }

        [Fact]
        public void PointInConcaveNotchIsOutside()
        {
            // (15, 15) falls within the outline's 0..30 x 0..20 box but also inside the notch
            // 10..20 x 10..20, so only the polygon itself can reject it.
            Assert.False(Geometry.InPoly2D(UShape, 15, 15));
            // The points are copied into a new list, so nothing the zone does to its own list
            // reaches the shared UShape.
            var zone = new ZonePolygon { Points = new List<Point2D>(UShape) };
            // The bounds run in z from -5 to 5, so the z = 0 queries below fall inside them and
            // the answers turn on the plan shape.
            zone.CalculateBounds(new Bounds(0, 0, -5, 30, 20, 5));
            Assert.False(zone.IsInside(15, 15, 0));
            Assert.True(zone.IsInside(5, 15, 0));
        }

        [Fact]
        public void OffsetIsPositiveRightOfLineAndNegativeLeft()
        {
            // Line from (100, 200) bearing 90 degrees (due east). South is to its right.
            double brg = Math.PI / 2;
            // Bearings run clockwise from north. (104, 197) is 4 m east and 3 m south of the
            // start, so it is 4 along the line and 3 to its right, giving +3. (104, 203) is 3 m
            // north, to the left, giving -3.
            Trig.DistanceAndOffsetFromLine(100, 200, brg, 104, 197, out double d1, out double o1);
            Assert.Equal(4.0, d1, 9);
            Assert.Equal(3.0, o1, 9);
            Trig.DistanceAndOffsetFromLine(100, 200, brg, 104, 203, out double d2, out double o2);
            Assert.Equal(4.0, d2, 9);
            Assert.Equal(-3.0, o2, 9);
        }

        [Fact]
        public void DistanceAlongLineRunsPastItsEnds()
        {
            // Line from (0, 0) bearing 45 degrees; a point behind the start and one beyond a 10 m segment.
            double brg = Math.PI / 4;
            double d = 0, o = 0;
            // (-3, -3) lies on the line's backward extension, so its distance is -√18 = -4.243 and
            // its offset is 0.
            Trig.DistanceAndOffsetFromLine(0, 0, brg, -3, -3, ref d, ref o);
            Assert.Equal(-Math.Sqrt(18), d, 9);
            Assert.Equal(0.0, o, 9);
            // For (20, 10), the distance along is (20 + 10)/√2 = 21.213 and the right offset is
            // (20 - 10)/√2 = 7.071. This ref overload overwrites d and o from the previous call.
            Trig.DistanceAndOffsetFromLine(0, 0, brg, 20, 10, ref d, ref o);
            Assert.Equal(30 / Math.Sqrt(2), d, 9);
            Assert.Equal(10 / Math.Sqrt(2), o, 9);
            // The distance to the segment itself, beyond its end, is the distance to that end.
            Assert.Equal(5.0, Vector.ClosestDistanceOnALine(0, 0, 0, 10, 0, 0, 13, 4, 0), 9);
            // (-1, 0, 1) lies before the segment's start, so its distance is measured to the
            // origin: √(1² + 1²) = √2.
            Assert.Equal(Math.Sqrt(2), Vector.ClosestDistanceOnALine(0, 0, 0, 10, 0, 0, -1, 0, 1), 9);
        }

        [Fact]
        public void SideOfLineMatchesOffsetSign()
        {
            // Heading east from (0, 0) to (10, 0), the point (5, -2) is on the right and gives 1,
            // matching a positive offset, and (5, 2) gives -1. With the tolerance 1e-3, (5,
            // 0.0005) is only 0.0005 off the line and counts as on it (0).
            Assert.Equal(1, Vector.FnOnLine3(0, 0, 10, 0, 5, -2));
            Assert.Equal(-1, Vector.FnOnLine3(0, 0, 10, 0, 5, 2));
            Assert.Equal(0, Vector.FnOnLine3(0, 0, 10, 0, 5, 0.0005, 1e-3));
        }

        [Fact]
        public void BearingsRunClockwiseFromNorth()
        {
            // A target due north gives 0, east π/2, south π and west 3π/2, so west comes out as
            // 1.5π rather than -π/2.
            Assert.Equal(0.0, Trig.RPC(0, 0, 0, 5), 12);
            Assert.Equal(Math.PI / 2, Trig.RPC(0, 0, 5, 0), 12);
            Assert.Equal(Math.PI, Trig.RPC(0, 0, 0, -5), 12);
            Assert.Equal(1.5 * Math.PI, Trig.RPC(0, 0, -5, 0), 12);
        }

        [Fact]
        public void PolarRectangularRoundTripReturnsThePoint()
        {
            double[][] ends = { new[] { 512345.678, 171234.5 }, new[] { 512300.0, 171300.0 }, new[] { 512200.1, 171100.2 }, new[] { 512400.9, 171000.3 } };
            foreach (double[] end in ends)
            {
                double brg = 0, dist = 0;
                // Bearing and distance are taken from a fixed centre to each end and then turned
                // back into coordinates. With eastings of six digits, the round trip must still
                // return each end to 6 decimals, and the bearing must fall within 0..2π.
                Trig.RPC(512300.0, 171200.0, end[0], end[1], ref brg, ref dist);
                Assert.InRange(brg, 0.0, 2 * Math.PI);
                Point2D back = Trig.PRC(512300.0, 171200.0, brg, dist);
                Assert.Equal(end[0], back.X, 6);
                Assert.Equal(end[1], back.Y, 6);
            }
            // 123.758333333° is 123° plus 0.758333333 × 60 = 45.5 minutes, which is 45' and 0.5 ×
            // 60 = 30". The trip through radians must not disturb that.
            Assert.Equal("123°45'30\"", Trig.DegToDMS(Trig.RadToDeg(Trig.DegToRad(123.758333333))));
            Assert.Equal(250.0, Trig.RadToGrad(Trig.GradToRad(250.0)), 9);
        }

        [Fact]
        public void BursaWolfFitRecoversKnownTransformation()
        {
            // The known parameters are tilts of about 2 and 1 mrad, a large kappa, a scale 40 ppm
            // above 1 and a large translation.
            double omega = 0.0021, phi = -0.0013, kappa = 1.234, scale = 1.00004;
            double tx = 512000.0, ty = 171000.0, tz = 45.0;
            double[,] r = Rotation(omega, phi, kappa);
            double[][] machine = { new[] { 0.0, 0.0, 0.0 }, new[] { 1.2, -0.5, 0.8 }, new[] { -1.1, -2.0, 0.3 }, new[] { 0.4, -6.5, -0.9 }, new[] { 1.5, 2.5, 1.2 } };

            // Each control point pairs a machine coordinate with t + scale × R × m, where R comes
            // from Rotation. InitialiseTransformation does the fit after all points are added.
            var fit = new BursaWolfTransformation();
            foreach (double[] m in machine)
            {
                double x = tx + scale * (r[0, 0] * m[0] + r[0, 1] * m[1] + r[0, 2] * m[2]);
                double y = ty + scale * (r[1, 0] * m[0] + r[1, 1] * m[1] + r[1, 2] * m[2]);
                double z = tz + scale * (r[2, 0] * m[0] + r[2, 1] * m[1] + r[2, 2] * m[2]);
                fit.AddControlPoint(m[0], m[1], m[2], x, y, z);
            }
            fit.InitialiseTransformation();

            // The data fit exactly, so every parameter must come back to 8 decimals (translations
            // to 5) and every residual must be below 1e-6. ResultPitch is expected to equal omega
            // × 1000.
            Assert.Equal(omega, fit.ResultOmega(), 8);
            Assert.Equal(phi, fit.ResultPhi(), 8);
            Assert.Equal(kappa, fit.ResultKappa(), 8);
            Assert.Equal(scale, fit.ResultScale(), 8);
            Assert.Equal(tx, fit.ResultTranslationX(), 5);
            Assert.Equal(ty, fit.ResultTranslationY(), 5);
            Assert.Equal(tz, fit.ResultTranslationZ(), 5);
            Assert.Equal(omega * 1000, fit.ResultPitch, 5);
            for (int i = 0; i < machine.Length; i++)
            {
                DTMPoint res = fit.GetControlResidual(i);
                Assert.True(Math.Abs(res.X) < 1e-6 && Math.Abs(res.Y) < 1e-6 && Math.Abs(res.Z) < 1e-6);
            }
            double hx = 0, hy = 0, hz = 0;
            // The first machine point is the origin, so it must transform to the translation
            // itself.
            fit.TransformCoordinate(0, 0, 0, ref hx, ref hy, ref hz);
            Assert.Equal(tx, hx, 5);
            Assert.Equal(ty, hy, 5);
            Assert.Equal(tz, hz, 5);
        }

        [Fact]
        public void BursaWolfResidualShowsABadControlPoint()
        {
            var fit = new BursaWolfTransformation();
            double[][] pts = { new[] { 0.0, 0.0, 0.0 }, new[] { 10.0, 0.0, 0.0 }, new[] { 0.0, 10.0, 0.0 }, new[] { 10.0, 10.0, 2.0 }, new[] { 5.0, 5.0, 5.0 } };
            for (int i = 0; i < pts.Length; i++)
            {
                // Only point 4 is raised, by 0.05 in z, and the rest follow a pure shift of (100,
                // 200, 10). The fit need not leave the whole 0.05 at point 4, so the test asks
                // only for more than 0.02 there and a smaller residual at point 0.
                double bump = i == 4 ? 0.05 : 0.0;
                fit.AddControlPoint(pts[i][0], pts[i][1], pts[i][2], pts[i][0] + 100, pts[i][1] + 200, pts[i][2] + 10 + bump);
            }
            fit.InitialiseTransformation();
            Assert.True(Math.Abs(fit.GetControlResidual(4).Z) > 0.02);
            Assert.True(Math.Abs(fit.GetControlResidual(0).Z) < Math.Abs(fit.GetControlResidual(4).Z));
        }

        // R = Rz(kappa) * Ry(phi) * Rx(omega)
        private static double[,] Rotation(double omega, double phi, double kappa)
        {
            // c and s are the cosines and sines of each angle. They are used only to build the
            // exact target coordinates the fit must recover.
            double co = Math.Cos(omega), so = Math.Sin(omega);
            double cp = Math.Cos(phi), sp = Math.Sin(phi);
            double ck = Math.Cos(kappa), sk = Math.Sin(kappa);
            return new double[,]
            {
                { ck * cp, ck * sp * so - sk * co, ck * sp * co + sk * so },
                { sk * cp, sk * sp * so + ck * co, sk * sp * co - ck * so },
                { -sp, cp * so, cp * co }
            };
        }
    }
}
