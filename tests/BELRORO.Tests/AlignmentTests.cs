/*
 * Checks the alignment geometry and cross-section code against cases worked by hand. It covers
 * chainage and offset on a straight followed by a circular arc, the inverse point lookup, and an
 * alignment saved and reloaded. It also cuts a section through a flat plane of triangles, measures
 * overbreak of a surveyed ring round a circular design, and round-trips a shape file and the
 * project setting string. Most tests share the StraightAndArc fixture, whose coordinates keep
 * every expected value easy to compute. The file tests write under a unique temp name and delete
 * it in a finally block.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using BELMETO.Models;
using BELMETO.Settings;
using Xunit;

namespace BELRORO.Tests
{
    public class AlignmentTests
    {
        // North from (0,0) to (0,100), then a right-hand arc of radius 50 about (50,100) to (50,150).
        private static Alignment StraightAndArc()
        {
            Alignment alignment = new Alignment { StringName = "Test" };
            alignment.Horizontal.AddStraight(0, 0, 0, 100);
            // The arc starts where the straight ends, at (0,100), 50 west of the centre (50,100),
            // and ends 50 north of it at (50,150). That is a quarter circle of length 50π/2 ≈
            // 78.54, so the alignment runs to chainage about 178.54.
            alignment.Horizontal.AddArc(0, 100, 50, 150, 50, 100, true);
            return alignment;
        }

        /// <summary>
        /// GetChainageAndOffset fills result by ref and returns false when it cannot place the
        /// point, which fails the test at once; chainage and offset are then compared to six
        /// decimal places.
        /// </summary>
        private static void AssertChainageAndOffset(Alignment alignment, double x, double y, double chainage, double offset)
        {
            AlignmentVector5 result = new AlignmentVector5();
            Assert.True(alignment.Horizontal.GetChainageAndOffset(new Point2D(x, y), ref result));
            Assert.Equal(chainage, result.chainage, 6);
            Assert.Equal(offset, result.offset, 6);
        }

        private static void AssertStraightAndArc(Alignment alignment)
        {
            // On the straight: right of the line is east.
            AssertChainageAndOffset(alignment, 5, 40, 40, 5);
            AssertChainageAndOffset(alignment, -5, 40, 40, -5);
            // Halfway round the arc: towards its centre is right, away from it is left.
            double ch = 100 + 50 * Math.PI / 4;
            double s = Math.Sqrt(0.5);
            // Radius 45 is 5 inside the arc, on the centre side, and must give +5; radius 55 on
            // the next line is 5 outside and must give −5.
            AssertChainageAndOffset(alignment, 50 - 45 * s, 100 + 45 * s, ch, 5);
            AssertChainageAndOffset(alignment, 50 - 55 * s, 100 + 55 * s, ch, -5);
        }

        [Fact]
        public void ChainageAndOffsetOnStraightAndArc()
        {
            AssertStraightAndArc(StraightAndArc());
        }

        [Fact]
        public void PointAtChainageAndOffsetIsTheInverse()
        {
            Alignment alignment = StraightAndArc();
            // Chainage 130 lies on the arc (100 to about 178.5), so this exercises the curved
            // case; offset −2.5 is to the left, away from the centre.
            Point2D p = alignment.Horizontal.CoordsAtChAndOffset(130, -2.5);
            AssertChainageAndOffset(alignment, p.X, p.Y, 130, -2.5);
        }

        [Fact]
        public void AlignmentSurvivesSaveAndLoad()
        {
            // A GUID-named folder keeps runs apart, and the finally block removes it whether or
            // not the asserts pass.
            string folder = Path.Combine(Path.GetTempPath(), "align-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(folder, "Test", "Test.nst");
            try
            {
                Alignment original = StraightAndArc();
                // The vertical profile gives the loaded alignment a level to compare.
                // GradeLevel(75) is checked against the original rather than a fixed figure, so
                // this proves only that the profile survives the file.
                original.Vertical.AddPoint(0, 10, 0);
                original.Vertical.AddPoint(150, 25, 0);
                original.SaveNST(file);

                Alignment loaded = new Alignment();
                loaded.LoadNST(file);

                Assert.Equal("Test", loaded.StringName);
                Assert.Equal(original.Horizontal.MaxChainage, loaded.Horizontal.MaxChainage, 9);
                // Reusing AssertStraightAndArc proves the reloaded geometry gives the same
                // chainages and offsets, arc direction included, not just the same length.
                AssertStraightAndArc(loaded);
                Assert.Equal(original.Vertical.GradeLevel(75), loaded.Vertical.GradeLevel(75), 9);
            }
            finally
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void SectionThroughPlaneGivesItsProfile()
        {
            // The plane z = 0.5 x + 1 over the square (0,0)-(10,10), in two triangles.
            DTMPoint a = new DTMPoint(0, 0, 1), b = new DTMPoint(10, 0, 6), c = new DTMPoint(10, 10, 6), d = new DTMPoint(0, 10, 1);
            // Both triangles share the diagonal a–c. The section line y = 5 therefore meets edge
            // a–d at x = 0, the diagonal at x = 5 and edge b–c at x = 10.
            List<Triangle> triangles = new List<Triangle> { new Triangle { Point1 = a, Point2 = b, Point3 = c }, new Triangle { Point1 = a, Point2 = c, Point3 = d } };

            CrossSection section = new CrossSection();
            // The section runs from (10,5) to (0,5) with centre (5,5). The expected points put the
            // x = 0 crossing first, at −5 with level 1, then x = 5 at 0 with level 0.5·5 + 1 =
            // 3.5.
            section.GenerateBoundsFromLineAndSweepDistance(new Point2D(10, 5), new Point2D(0, 5), 1.0);
            section.AddSurfacePoints(triangles);

            // Crossings at x = 0, 5 and 10, measured from the section centre (5, 5).
            Assert.Equal(3, section.OriginalPoints.Count);
            double[] along = { -5, 0, 5 };
            double[] level = { 1, 3.5, 6 };
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(along[i], section.OriginalPoints[i].X, 9);
                Assert.Equal(level[i], section.OriginalPoints[i].Y, 9);
            }
        }

        [Fact]
        public void OverbreakOfCircleSurveyedOutsideIsTheRing()
        {
            // Straight alignment north at level 0; circular design of radius 3 centred 3 m above it.
            Alignment alignment = new Alignment();
            alignment.Horizontal.AddStraight(0, 0, 0, 100);
            alignment.Vertical.AddPoint(0, 0, 0);
            alignment.Vertical.AddPoint(100, 0, 0);

            Shape circle = new Shape();
            // The two elements are half circles of radius 3, from (0,0) up to (0,6) and back,
            // making a full circle centred 3 above the alignment level.
            circle.Elements.Add(new ShapeElement { StartX = 0, StartY = 0, EndX = 0, EndY = 6, Radius = 3 });
            circle.Elements.Add(new ShapeElement { StartX = 0, StartY = 6, EndX = 0, EndY = 0, Radius = 3 });
            ShapeControl control = new ShapeControl();
            control.Shapes.Add("Circle.NRGSHP", circle);
            // The control item at chainage 0 names the design by the same key used in Shapes, so
            // the section at chainage 50 picks up the circle.
            control.ShapeItems.Add(new ShapeControlItem { Chainage = 0, Design = "Circle.NRGSHP" });

            CrossSection section = new CrossSection { Chainage = 50 };
            section.GenerateBoundsFromLineAndSweepDistance(new Point2D(10, 50), new Point2D(-10, 50), 1.0);
            // 360 survey points, one degree apart, lie on a circle of radius 3.1 about the same
            // centre at northing 50, so every point is 0.1 outside the design.
            for (int i = 0; i < 360; i++)
            {
                double angle = i * Math.PI / 180;
                section.AddPoint(3.1 * Math.Sin(angle), 50, 3 + 3.1 * Math.Cos(angle), 0, 0, 0);
            }

            BackgroundWorker worker = null;
            // worker is passed by ref as null, so the call runs with no progress reporter.
            section.GetSectionShapes(alignment, control, new TunnelSettings(), ref worker);

            Assert.NotNull(section.DesignShape);
            // Overbreak is the ring between radii 3.1 and 3, π(9.61 − 9) ≈ 1.916, checked to three
            // decimals because the 360-point polygon only approximates the circle. Nothing lies
            // inside the design, so underbreak is zero.
            Assert.Equal(Math.PI * (3.1 * 3.1 - 3 * 3), section.Overbreak, 3);
            Assert.Equal(0.0, section.Underbreak, 6);
        }

        [Fact]
        public void ShapeFileReadsBackTheSame()
        {
            string file = Path.Combine(Path.GetTempPath(), "shape-" + Guid.NewGuid().ToString("N") + ".NRGSHP");
            try
            {
                Shape shape = new Shape { LayerName = "Tunnel A" };
                // A straight side (radius 0), an arc of radius 2.5 and a closing arc of negative
                // radius, so the sign of the radius must survive the file.
                shape.Elements.Add(new ShapeElement { StartX = -2.5, StartY = 0, EndX = -2.5, EndY = 2.25, Radius = 0 });
                shape.Elements.Add(new ShapeElement { StartX = -2.5, StartY = 2.25, EndX = 2.5, EndY = 2.25, Radius = 2.5 });
                shape.Elements.Add(new ShapeElement { StartX = 2.5, StartY = 2.25, EndX = -2.5, EndY = 0, Radius = -7.125 });
                shape.config.CenterOffsetX = 0.125;
                shape.config.CenterOffsetY = -1.1;
                shape.config.YFrom = 2;
                shape.config.CantPercent = 75;
                shape.config.IgnoreRotaition = true;
                shape.WriteShapeFile(file, "");

                Shape read = new Shape();
                Assert.True(read.ReadShapeFile(file, ""));

                Assert.Equal("Tunnel A", read.LayerName);
                // config is compared as a whole, so the offsets, YFrom, CantPercent and
                // IgnoreRotaition set above must all read back equal.
                Assert.Equal(shape.config, read.config);
                Assert.Equal(shape.Elements.Count, read.Elements.Count);
                for (int i = 0; i < shape.Elements.Count; i++)
                {
                    // This is exact double comparison, so the file must keep every digit of each
                    // coordinate and radius.
                    Assert.Equal(shape.Elements[i].StartX, read.Elements[i].StartX);
                    Assert.Equal(shape.Elements[i].StartY, read.Elements[i].StartY);
                    Assert.Equal(shape.Elements[i].EndX, read.Elements[i].EndX);
                    Assert.Equal(shape.Elements[i].EndY, read.Elements[i].EndY);
                    Assert.Equal(shape.Elements[i].Radius, read.Elements[i].Radius);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ProjectSettingStringRoundTrips()
        {
            Project project = new Project("Bridge")
            {
                ProjectPath = @"C:\Surveys\Jobs|2024",
                Created = new DateTime(2023, 4, 5, 6, 7, 8, DateTimeKind.Local),
                Modified = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Local),
                ScaleFactor = 0.9996012,
                ExtentsMinX = 1000.5,
                ExtentsMinY = -2000.25,
                ExtentsMaxX = 3000.125,
                ExtentsMaxY = 4000.0625
            };

            // Writes the project to its setting string and parses that into a new Project. The
            // path holds '|' and backslashes, the dates carry seconds and Local kind, and the
            // scale factor has seven decimals; all must come back exactly equal.
            Project read = new Project("Bridge").FormatFromSettingString(project.FormatToSettingString());

            Assert.Equal(project.Name, read.Name);
            Assert.Equal(project.ProjectPath, read.ProjectPath);
            Assert.Equal(project.Created, read.Created);
            Assert.Equal(project.Modified, read.Modified);
            Assert.Equal(project.ScaleFactor, read.ScaleFactor);
            Assert.Equal(project.ExtentsMinX, read.ExtentsMinX);
            Assert.Equal(project.ExtentsMinY, read.ExtentsMinY);
            Assert.Equal(project.ExtentsMaxX, read.ExtentsMaxX);
            Assert.Equal(project.ExtentsMaxY, read.ExtentsMaxY);
        }
    }
}
