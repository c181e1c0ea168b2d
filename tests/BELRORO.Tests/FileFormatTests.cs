/*
 * Checks the model readers and writers for the native format, LandXML, MX GENIO, GPF and the .pdf
 * survey list, ESRI ASCII grids, shapefiles and DXF. Each test either writes SampleModel out and
 * reads it back, or reads a small file built here by hand. Every test instance gets its own
 * temporary folder: Write and PathOf put files there and Dispose removes it. Models are compared
 * through text keys with coordinates rounded to three decimals, and points, triangles and strings
 * are sorted lists, so storage order and a triangle's start corner don't matter while a string's
 * direction and closure do. Broken or foreign input is expected to raise InvalidDataException,
 * except for DXF, where a failed read leaves DXFFile null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Export;
using BELMETO.File_IO.Export;
using BELMETO.Import;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Native.BELMETOFile;
using Xunit;
using Triangle = BELMETO.Models.Triangle;

namespace BELRORO.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test and calls Dispose after it, so each test starts
    /// with a fresh, empty folder and leaves nothing behind.
    /// </summary>
    public class FileFormatTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form (32 hex digits, no dashes) keeps the folders of parallel or
        /// repeated runs apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "belmeto-files-" + Guid.NewGuid().ToString("N"));

        public FileFormatTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The delete is recursive, so every file a test wrote goes with the folder, including
            // sidecar files such as survey.tri.
            Directory.Delete(folder, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// Overwrites any file of the same name and returns the full path, so a test can pass it
        /// straight to a reader.
        /// </summary>
        private string Write(string name, string text)
        {
            var path = PathOf(name);
            File.WriteAllText(path, text);
            return path;
        }

        // Four corners and a centre point, four triangles (two on surface 2), a closed string KB1,
        // an open string KB2, a point coded TREE; coordinates exact to the millimetre.
        private static DTM SampleModel()
        {
            var dtm = new DTM { Name = "sample" };
            var a = new DTMPoint(1000.125, 2000.250, 10.5) { PointID = "A" };
            var b = new DTMPoint(1010.000, 2000.000, 11.0) { PointID = "B" };
            var c = new DTMPoint(1010.000, 2010.000, 12.0) { PointID = "C" };
            var d = new DTMPoint(1000.000, 2010.000, 13.0) { PointID = "D" };
            var m = new DTMPoint(1005.000, 2005.000, 9.875) { PointID = "M" };
            var tree = new DTMPoint(1020.000, 2020.000, 8.0) { PointID = "T1" };
            foreach (var p in new[] { a, b, c, d, m, tree })
            {
                dtm.Points.Add(p);
            }
            // Surfaces are taken from the model by ID 1 and 2; the round-trip tests expect
            // triangle surface IDs 1, 1, 2, 2 to come back.
            var s1 = dtm.GetSurface(1);
            var s2 = dtm.GetSurface(2);
            // Every triangle shares the centre point M, so the four fan around it and cover the
            // square A-B-C-D.
            dtm.Triangles.Add(new Triangle(s1, a, b, m));
            dtm.Triangles.Add(new Triangle(s1, b, c, m));
            dtm.Triangles.Add(new Triangle(s2, c, d, m));
            dtm.Triangles.Add(new Triangle(s2, d, a, m));

            // One collection under the key KB holds both strings; each item code maps to a list of
            // items, here one each.
            var kb = new LineFeatureCollection(new LineFeature { Code = "KB", FieldCode = "KB*", BreakLineType = BreakLineType.BreakLine });
            // KB1 lists its four corners once and is marked closed by Closed = true, not by
            // repeating A at the end.
            kb.FeatureItems["KB1"] = new List<LineFeatureItem> { new LineFeatureItem { Code = "KB1", Closed = true, Points = new List<DTMPoint> { a, b, c, d }, FeatureCollection = kb } };
            // KB2 stays open and runs A, M, C, so StringKeys checks its point order as well as its
            // points.
            kb.FeatureItems["KB2"] = new List<LineFeatureItem> { new LineFeatureItem { Code = "KB2", Points = new List<DTMPoint> { a, m, c }, FeatureCollection = kb } };
            dtm.LineFeatures["KB"] = kb;
            dtm.AddPointFeature(tree, new PointFeature { Code = "TREE", FieldCode = "TREE" });
            return dtm;
        }

        /// <summary>
        /// Three decimals in the invariant culture give a period separator on any machine, and two
        /// coordinates match whenever they round alike; for example, Z = 10.5 becomes "10.500".
        /// </summary>
        private static string Key(Point3D p)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.000},{1:0.000},{2:0.000}", p.X, p.Y, p.Z);
        }

        private static List<string> PointKeys(DTM dtm)
        {
            // Sorting makes storage order irrelevant, but duplicates are kept, so a point read
            // back twice changes the list and fails the comparison.
            return dtm.Points.Select(Key).OrderBy(k => k).ToList();
        }

        // Triangles as their corner sets, so start corner and order do not matter.
        private static List<string> TriangleKeys(DTM dtm)
        {
            // For example, corners (a, b, m) and (m, a, b) give the same three sorted keys joined
            // by "|", so the two compare equal.
            return dtm.Triangles.Select(t => string.Join("|", new[] { Key(t.Point1), Key(t.Point2), Key(t.Point3) }.OrderBy(k => k))).OrderBy(k => k).ToList();
        }

        private static List<string> StringKeys(DTM dtm)
        {
            // Each string becomes "collection:item:closed:p1;p2;...". KB2, for example, gives
            // "KB:KB2:False:1000.125,2000.250,10.500;1005.000,2005.000,9.875;1010.000,2010.000,12.000".
            // The points keep their order, so a reversed string would not match.
            return dtm.LineFeatures.SelectMany(c => c.Value.FeatureItems.SelectMany(i => i.Value.Select(item =>
                c.Key + ":" + item.Code + ":" + item.Closed + ":" + string.Join(";", item.Points.Select(Key))))).OrderBy(k => k).ToList();
        }

        /// <summary>
        /// Compares only coordinates, triangle corner sets, strings and the codes of point
        /// features. Model names, point IDs, surfaces and layers are checked separately by the
        /// tests that need them.
        /// </summary>
        private static void AssertSameModel(DTM expected, DTM actual)
        {
            Assert.Equal(PointKeys(expected), PointKeys(actual));
            Assert.Equal(TriangleKeys(expected), TriangleKeys(actual));
            Assert.Equal(StringKeys(expected), StringKeys(actual));
            Assert.Equal(expected.PointFeatures.Keys.OrderBy(k => k), actual.PointFeatures.Keys.OrderBy(k => k));
        }

        // ---- native ----

        [Fact]
        public void NativeWriteThenReadGivesTheSameModel()
        {
            var dtm = SampleModel();
            // Layer visibility, a point's layer, a polyline, a standard line, a block definition
            // with an insert and a features library are added. This lets the native round trip
            // cover model parts that the other formats here don't carry.
            dtm.GetLayer("Kerbs").Draw = false;
            // Points[0] is A in SampleModel's order, which the later assert looks up by its ID.
            dtm.Points[0].Layers = "Kerbs";
            var line = new PolyLine { Layer = "Kerbs", Colour = Color.FromArgb(10, 20, 30), IsClosed = true };
            line.Nodes.AddRange(new[] { new DTMPoint(1, 2, 3), new DTMPoint(4, 5, 6), new DTMPoint(7, 8, 9) });
            dtm.AddPolyline(line);
            // Points[1] and Points[2] are B and C, so the line read back must start at B.
            dtm.AddStandardLine(new StandardLine { StartPoint = dtm.Points[1], EndPoint = dtm.Points[2], Layer = "Kerbs" });
            dtm.GetBlockDefinitionsDictionary()["B1"] = new BlockDefinition { Name = "Tree", BlockLines = { new BlockLine { StartPoint = new Point3D(0, 0, 0), EndPoint = new Point3D(1, 1, 0) } } };
            // Points[5] is the tree point T1; the insert refers to its block by the dictionary key
            // "B1", not by the block's name "Tree".
            dtm.Points[5].BlockInserts.Add(new BELMETO.Volumes.BlockInsert { BlockDefinitionHandle = "B1", Rotation = 0.5 });
            dtm.FeaturesDictionary['K'] = new List<Feature> { new LineFeature { Code = "KB", FieldCode = "KB*", R = 255, BreakLineType = BreakLineType.BreakLine } };
            var path = PathOf("model.belmeto");

            // WriteFile reports success through its return value; the third argument is a project
            // name.
            Assert.True(new BELMETOWrite().WriteFile(dtm, path, "Project"));
            var read = new BELMETORead().ReadFile(path);

            AssertSameModel(dtm, read);
            // The reader names the model after the file, replacing the written name "sample".
            Assert.Equal("model.belmeto", read.Name);
            // Sorting the surface IDs keeps this check independent of triangle order.
            Assert.Equal(new[] { 1, 1, 2, 2 }, read.Triangles.Select(t => t.Surface.ID).OrderBy(i => i));
            Assert.False(read.DrawingLayers["Kerbs"].Draw);
            Assert.Equal("Kerbs", read.Points.Single(p => p.PointID == "A").Layers);
            Assert.Equal(BreakLineType.BreakLine, read.LineFeatures["KB"].Feature.BreakLineType);
            var readLine = read.GetPolyLines().Single();
            Assert.True(readLine.IsClosed);
            Assert.Equal(30, readLine.Colour.B);
            Assert.Equal(new[] { "1.000,2.000,3.000", "4.000,5.000,6.000", "7.000,8.000,9.000" }, readLine.Nodes.Select(Key));
            Assert.Equal(6, read.Points.Count); // polyline nodes stay out of the model's own points
            Assert.Equal("B", read.GetStandardLines().Single().StartPoint.PointID);
            Assert.Equal(0.5, read.Points.Single(p => p.PointID == "T1").BlockInserts.Single().Rotation);
            Assert.Single(read.GetBlockDefinitionsDictionary()["B1"].BlockLines);
            Assert.Equal(255, read.FeaturesDictionary['K'].Single().R);
        }

        [Fact]
        public void NativeFeaturesBlockIsReadOnItsOwn()
        {
            var path = PathOf("features.belmeto");
            var features = new Dictionary<char, List<Feature>>
            {
                ['K'] = new List<Feature> { new LineFeature { Code = "KB", FieldCode = "KB*", G = 200, BreakLineType = BreakLineType.BreakLine } },
                ['T'] = new List<Feature> { new PointFeature { Code = "TREE", FieldCode = "TREE", Layer = "Trees" } }
            };
            // Only the features block is written, with no file tag or other sections, to show that
            // ParseFeatures works on that block alone.
            using (var sw = new StreamWriter(path))
            {
                new BELMETOWrite().WriteFeaturesLibrary(features, sw);
            }

            var reader = new BELMETORead();
            List<Feature> parsed;
            using (var sr = new StreamReader(path))
            {
                // ReadSection collects the section opened by "[FEATURES/]" from the open reader,
                // and ParseFeatures turns it into Feature objects.
                parsed = reader.ParseFeatures(reader.ReadSection(sr, "[FEATURES/]"));
            }

            // The asserts expect the K list's line feature before the T list's point feature, with
            // field code, colour, break line type and layer all kept.
            Assert.Equal(2, parsed.Count);
            var line = Assert.IsType<LineFeature>(parsed[0]);
            Assert.Equal("KB*", line.FieldCode);
            Assert.Equal(200, line.G);
            Assert.Equal(BreakLineType.BreakLine, line.BreakLineType);
            Assert.Equal("Trees", Assert.IsType<PointFeature>(parsed[1]).Layer);
        }

        [Fact]
        public void NativeFileWithABrokenRecordThrowsInvalidData()
        {
            // The file tag passes the kind check, so the failure has to come from the point
            // record, where a tab-separated coordinate field holds text.
            var path = Write("broken.belmeto", BELMETOWrite.FileTag + "\n[POINTS/]\n1\tA\tnot-a-number\t2\t3\t0\t0\t0\tCoordinate\tDefault\n[/POINTS]\n");
            Assert.Throws<InvalidDataException>(() => new BELMETORead().ReadFile(path));
        }

        [Fact]
        public void NativeReaderRefusesAFileOfAnotherKind()
        {
            // The first line is not the file tag, so the file is refused as a whole.
            var path = Write("other.belmeto", "this is not a model\n");
            Assert.Throws<InvalidDataException>(() => new BELMETORead().ReadFile(path));
        }

        // ---- LandXML ----

        [Fact]
        public void LandXmlSurfaceBreaklinesAndAlignmentAreRead()
        {
            // LandXML lists coordinates northing first. P id="2" at "0 10 2" becomes x 10, y 0, z
            // 2, as the expected key "10.000,0.000,2.000" shows.
            var path = Write("site.xml",
                "<?xml version=\"1.0\"?>\n" +
                "<LandXML xmlns=\"http://www.landxml.org/schema/LandXML-1.2\" version=\"1.2\">\n" +
                " <Surfaces><Surface name=\"Ground\">\n" +
                "  <SourceData><Breaklines><Breakline name=\"TOE1\" brkType=\"standard\"><PntList3D>0 0 1 10 10 3</PntList3D></Breakline></Breaklines></SourceData>\n" +
                "  <Definition surfType=\"TIN\"><Pnts><P id=\"1\">0 0 1</P><P id=\"2\">0 10 2</P><P id=\"3\">10 10 3</P><P id=\"4\">10 0 4</P></Pnts>\n" +
                "   <Faces><F>1 2 3</F><F>1 3 4</F><F i=\"1\">2 3 4</F></Faces></Definition>\n" +
                " </Surface></Surfaces>\n" +
                " <Alignments><Alignment name=\"ML\" staStart=\"100\"><CoordGeom>\n" +
                "  <Line><Start>0 0</Start><End>100 0</End></Line>\n" +
                "  <Curve rot=\"cw\"><Start>100 0</Start><Center>100 50</Center><End>150 50</End></Curve>\n" +
                " </CoordGeom><Profile><ProfAlign><PVI>100 5</PVI><ParaCurve length=\"20\">150 10</ParaCurve><PVI>300 5</PVI></ProfAlign></Profile></Alignment></Alignments>\n" +
                "</LandXML>");

            var import = LandXMLImport.Import(path);

            var model = Assert.Single(import.Models);
            Assert.Equal("Ground", model.Name);
            Assert.Equal(new[] { "0.000,0.000,1.000", "0.000,10.000,4.000", "10.000,0.000,2.000", "10.000,10.000,3.000" }, PointKeys(model));
            // Three faces are listed, but the one carrying i="1", which LandXML uses to mark an
            // invisible face, is not counted.
            Assert.Equal(2, model.Triangles.Count);
            // The breakline TOE1 becomes item TOE1 in a collection keyed TOE. It stays open, and
            // its two points take the same northing-first swap.
            Assert.Equal(new[] { "TOE:TOE1:False:0.000,0.000,1.000;10.000,10.000,3.000" }, StringKeys(model));
            Assert.Equal(BreakLineType.BreakLine, model.LineFeatures["TOE"].Feature.BreakLineType);

            var alignment = Assert.Single(import.Geometry);
            Assert.Equal("ML", alignment.StringName);
            // staStart="100" sets the first chainage.
            Assert.Equal(100, alignment.Horizontal.MinChainage, 6);
            // Worked: the straight from 0,0 to 100,0 is 100 long, and the arc of radius 50 turns a
            // quarter circle, 50·π/2 ≈ 78.54. The end chainage is therefore 100 + 100 + 78.54 ≈
            // 278.54.
            Assert.Equal(100 + 100 + Math.PI * 50 / 2, alignment.Horizontal.MaxChainage, 6);
            Assert.Equal(50.0, alignment.Horizontal.Elements[1].Radius, 6); // clockwise: positive radius
            // The ParaCurve's length="20" arrives as the CurveLength of the second vertical
            // element, the one at 150.
            Assert.Equal(20.0, alignment.Vertical.Elements[1].CurveLength);
        }

        [Fact]
        public void LandXmlWriteThenReadGivesTheSameModelAndAlignment()
        {
            var dtm = SampleModel();
            var alignment = new Alignment { StringName = "ML" };
            // Chainage starts at 50 rather than 0, so the comparison below also covers the start
            // chainage.
            alignment.Horizontal.StartChainage = 50;
            alignment.Horizontal.AddStraight(0, 0, 0, 100);
            alignment.Horizontal.AddArc(0, 100, 50, 150, 50, 100, true);
            alignment.Vertical.AddPoint(50, 5, 0);
            // The third argument comes back as this vertical element's CurveLength, 30 here.
            alignment.Vertical.AddPoint(120, 9, 30);
            // The cant point is read as (chainage, cant): 0.1 at chainage 60, checked through
            // GetCantAtChainage.
            alignment.CantPoints.Add(new Point2D(60, 0.1));
            var path = PathOf("out.xml");

            Assert.True(XMLExport.CreateLandXMLFile(dtm, "Project", path, new List<Alignment> { alignment }));
            var import = LandXMLImport.Import(path);

            var model = Assert.Single(import.Models);
            AssertSameModel(dtm, model);
            // Point IDs survive as well: the point at A's coordinates must still be called A.
            Assert.Equal("A", model.Points.Single(p => Key(p) == "1000.125,2000.250,10.500").PointID);
            var read = Assert.Single(import.Geometry);
            Assert.Equal(alignment.Horizontal.Elements.Count, read.Horizontal.Elements.Count);
            for (int i = 0; i < read.Horizontal.Elements.Count; i++)
            {
                // Compared to 6 decimals, since chainages and radii pass through text.
                Assert.Equal(alignment.Horizontal.Elements[i].Chainage, read.Horizontal.Elements[i].Chainage, 6);
                Assert.Equal(alignment.Horizontal.Elements[i].Radius, read.Horizontal.Elements[i].Radius, 6);
            }
            Assert.Equal(30, read.Vertical.Elements[1].CurveLength);
            Assert.Equal(0.1, read.GetCantAtChainage(60), 9);
        }

        [Fact]
        public void LandXmlSpiralFollowsItsCurveNotItsChord()
        {
            // Clothoid from straight to radius 100 over 50 m, turning right from due north.
            double x = 0, y = 0;
            // Midpoint rule over 10000 steps of 5 mm. At distance s the bearing is s²/(2·R·L) with
            // R = 100 and L = 50, so at the end it reaches 2500/10000 = 0.25 radians.
            const int n = 10000;
            for (int i = 0; i < n; i++)
            {
                double s = (i + 0.5) * 50.0 / n;
                double b = s * s / (2 * 100.0 * 50.0);
                // The bearing is measured from north, so the sine gives the easting step and the
                // cosine the northing step.
                x += 50.0 / n * Math.Sin(b);
                y += 50.0 / n * Math.Cos(b);
            }
            // End is written northing first (y, then x), matching LandXML order. Start and PI both
            // lie on the north axis, so the spiral leaves heading due north.
            var path = Write("spiral.xml", string.Format(CultureInfo.InvariantCulture,
                "<LandXML><Alignments><Alignment name=\"S\" staStart=\"0\"><CoordGeom>" +
                "<Spiral length=\"50\" radiusStart=\"INF\" radiusEnd=\"100\" rot=\"cw\" spiType=\"clothoid\"><Start>0 0</Start><PI>30 0</PI><End>{0} {1}</End></Spiral>" +
                "</CoordGeom></Alignment></Alignments></LandXML>", y, x));

            var alignment = Assert.Single(LandXMLImport.Import(path).Geometry);

            // The chainage must equal the spiral length of 50. The straight chord from start to
            // end is shorter, so a reader that measured the chord would fall below 50.
            Assert.Equal(50.0, alignment.Horizontal.MaxChainage, 1);
            // The last element's bearing should equal the 0.25 radians the integration reaches at
            // the end.
            Assert.Equal(0.25, alignment.Horizontal.Elements.Last().Bearing, 1);
        }

        [Fact]
        public void LandXmlOfAnotherKindIsRefused()
        {
            // Well-formed XML whose root element is not LandXML.
            var path = Write("other.xml", "<Project><Name>x</Name></Project>");
            Assert.Throws<InvalidDataException>(() => LandXMLImport.Import(path));
        }

        // ---- MX GENIO ----

        private static string D(double v)
        {
            // The fixed 23-character field, built independently of the writer.
            if (v == 0) return "0.00000000000000000D+00";
            // The exponent puts the mantissa in [0.1, 1). For 2065.5: log10 ≈ 3.31, floor 3, plus
            // 1 gives e = 4 and m = 0.20655.
            int e = (int)Math.Floor(Math.Log10(Math.Abs(v))) + 1;
            var m = Math.Abs(v) / Math.Pow(10, e);
            // Formats seventeen decimals, then cuts off the leading "0.": 0.20655 gives
            // "20655000000000000".
            var digits = m.ToString("0.00000000000000000", CultureInfo.InvariantCulture).Substring(2);
            // Sign and point, 17 digits, "D" and a signed two-digit exponent make 23 characters.
            // For example, 2065.5 becomes "0.20655000000000000D+04" and -4.25 becomes
            // "-.42500000000000000D+01", where the minus takes the place of the leading zero.
            return (v < 0 ? "-." : "0.") + digits + "D" + (e < 0 ? "-" : "+") + Math.Abs(e).ToString("00");
        }

        [Fact]
        public void GenioStringsPointsAndTrianglesAreRead()
        {
            var text = new StringBuilder();
            text.AppendLine("GENIO   GROUND");
            text.AppendLine("017,NORM");
            // The Fortran-style format declares three 23-character D fields per line for the point
            // lines that follow.
            text.AppendLine("001FORMAT(3D23.17)");
            // The 080 record opens string A000; the lines after it are its points.
            text.AppendLine("080,A000,    ,5=       0.0,       0.0,100007703");
            // Three distinct points, a repeat of the first, then a record at 0,0.
            foreach (var p in new[] { (2065.5, 1989.75, 31.0), (2063.5, 1989.5, 31.5), (2063.75, 1988.75, 32.0), (2065.5, 1989.75, 31.0), (0.0, 0.0, 31.0) })
            {
                text.AppendLine(D(p.Item1) + D(p.Item2) + D(p.Item3));
            }
            // A string record ending in ",P" yields a point feature coded LAMP rather than a
            // string.
            text.AppendLine("080,LAMP,P");
            text.AppendLine(D(2070) + D(1990) + D(30));
            // The format switches to nine fields per line, so one line carries all three corners
            // of a triangle.
            text.AppendLine("001FORMAT(9D23.17)");
            text.AppendLine("090,TRIN,1");
            // The corners are the string's own three points, so the triangle adds no new points.
            text.AppendLine(D(2065.5) + D(1989.75) + D(31) + D(2063.5) + D(1989.5) + D(31.5) + D(2063.75) + D(1988.75) + D(32));
            text.AppendLine("FINISH");
            var path = Write("ground.txt", text.ToString());

            var import = new MXGENIOImporter().ImportGENIO(path);

            var model = Assert.Single(import.Models);
            Assert.Equal("GROUND", model.Name);
            // Three string points plus the LAMP point; the closing repeat and the 0,0 record add
            // none.
            Assert.Equal(4, model.Points.Count);
            // The repeated first point closes the string; the 0,0 record is a null point.
            Assert.Equal(new[] { "A:A000:True:2065.500,1989.750,31.000;2063.500,1989.500,31.500;2063.750,1988.750,32.000" }, StringKeys(model));
            Assert.Equal("2070.000,1990.000,30.000", Key(model.PointFeatures["LAMP"].Points.Single()));
            Assert.Single(model.Triangles);
            Assert.Empty(import.Geometry);
        }

        [Fact]
        public void GenioWriteThenReadGivesTheSameModelAndAlignment()
        {
            var dtm = SampleModel();
            // This X needs all 17 significant digits. The exact == check below shows the D23.17
            // fields carry the double without loss, negative level included.
            dtm.Points.Add(new DTMPoint(1030.3333333333333, 2030.1, -4.25));
            var alignment = new Alignment { StringName = "MC01" };
            alignment.Horizontal.AddStraight(0, 0, 100, 0);
            alignment.Horizontal.AddArc(100, 0, 150, -50, 100, -50, true);
            alignment.Vertical.AddPoint(0, 5, 0);
            alignment.Vertical.AddPoint(80, 7, 40);
            var path = PathOf("model.txt");

            Assert.True(MXExport.WriteMXFile(dtm, path, new List<Alignment> { alignment }));
            var import = new MXGENIOImporter().ImportGENIO(path);

            var model = Assert.Single(import.Models);
            AssertSameModel(dtm, model);
            Assert.Contains(model.Points, p => p.X == 1030.3333333333333 && p.Z == -4.25);
            Assert.Equal(new[] { 1, 1, 2, 2 }, model.Triangles.Select(t => t.Surface.ID).OrderBy(i => i));
            var read = Assert.Single(import.Geometry);
            Assert.Equal("MC01", read.StringName);
            // Position, chainage and radius of every horizontal element must match exactly, in
            // order.
            Assert.Equal(alignment.Horizontal.Elements.Select(e => (e.X, e.Y, e.Chainage, e.Radius)), read.Horizontal.Elements.Select(e => (e.X, e.Y, e.Chainage, e.Radius)));
            // The level 7 of the second vertical point is read back.
            Assert.Equal(7.0, read.Vertical.Elements[1].Level);
        }

        [Fact]
        public void GenioDataRecordThatCannotBeReadThrows()
        {
            // Header, format line and string record are all well formed, so the failure must come
            // from the data line that holds no D fields.
            var path = Write("bad.txt", "GENIO   X\n001FORMAT(3D23.17)\n080,A000,\nnot a number at all\n");
            Assert.Throws<InvalidDataException>(() => new MXGENIOImporter().ImportGENIO(path));
        }

        // ---- GPF and the .pdf survey file ----

        [Fact]
        public void GpfCodesMakeStringsAndPointFeaturesAndTriFileTriangles()
        {
            // The trailing 0,128,0 on point 1 comes back as its colour, with 128 as G. A code
            // ending /ST starts a string and /CLOSE ends it closed. Point 5 has no code and joins
            // nothing.
            var path = Write("survey.gpf",
                SurveyFiles.GpfHeader + "\n" +
                "1,TREE,5.0,5.0,1.0,0,128,0\n" +
                "2,KB1/ST,0.0,0.0,1.0\n" +
                "3,KB1,10.0,0.0,2.0\n" +
                "4,KB1/CLOSE,10.0,10.0,3.0\n" +
                "5,,0.0,10.0,4.0\n");
            // The .tri file beside survey.gpf holds one triangle per line as three point IDs and a
            // surface ID: 2,3,4 on surface 1, and 2,4,5 on surface 3.
            Write("survey.tri", "2,3,4,1\n2,4,5,3\n");

            var dtm = SurveyFiles.ReadGPF(path);

            Assert.Equal("survey.gpf", dtm.Name);
            // All five records become points, whether coded or not.
            Assert.Equal(5, dtm.Points.Count);
            Assert.Equal("1", dtm.PointFeatures["TREE"].Points.Single().PointID);
            Assert.Equal(128, dtm.PointFeatures["TREE"].Points.Single().G);
            // String KB1 is filed under a collection keyed KB.
            Assert.Equal(new[] { "KB:KB1:True:0.000,0.000,1.000;10.000,0.000,2.000;10.000,10.000,3.000" }, StringKeys(dtm));
            Assert.Equal(2, dtm.Triangles.Count);
            // Triangles keep the order of the .tri file, so the second line's surface 3 sits at
            // index 1.
            Assert.Equal(3, dtm.Triangles[1].Surface.ID);
        }

        [Fact]
        public void GpfWriteThenReadGivesTheSameModel()
        {
            var dtm = SampleModel();
            // The path has no extension; the read below appends ".gpf" to it.
            var basePath = PathOf("export");

            Assert.True(DTMExports.ExportDtmToGPF(dtm, basePath));
            var read = SurveyFiles.ReadGPF(basePath + ".gpf");

            AssertSameModel(dtm, read);
            Assert.Equal(new[] { 1, 1, 2, 2 }, read.Triangles.Select(t => t.Surface.ID).OrderBy(i => i));
            // Point IDs survive the round trip as well as coordinates.
            Assert.Equal(new[] { "A", "B", "C", "D", "M", "T1" }, read.Points.Select(p => p.PointID).OrderBy(s => s));
        }

        [Fact]
        public void GpfRecordThatCannotBeReadThrows()
        {
            // The first record is valid, so the exception comes from the second, whose coordinates
            // are letters.
            var path = Write("bad.gpf", SurveyFiles.GpfHeader + "\n1,,1,2,3\n2,,x,y,z\n");
            Assert.Throws<InvalidDataException>(() => SurveyFiles.ReadGPF(path));
        }

        [Fact]
        public void PdfSurveyFileIsReadAsIdEastingNorthingLevelCode()
        {
            // Lines starting with ";" are skipped. Each record is ID, easting, northing, level and
            // an optional code. A bare code makes a point feature, and "/ST" starts a string that
            // the next WALL record continues.
            var path = Write("stations.pdf", "; control\nCP1,100.0,200.0,10.0\nCP2,110.0,200.0,11.0,PEG\nW1,0,0,0,WALL/ST\nW2,5,0,0,WALL\n");

            var dtm = SurveyFiles.ReadPDF(path);

            // Four records; the comment line is not counted.
            Assert.Equal(4, dtm.Points.Count);
            Assert.Equal("100.000,200.000,10.000", Key(dtm.Points.Single(p => p.PointID == "CP1")));
            Assert.Equal("CP2", dtm.PointFeatures["PEG"].Points.Single().PointID);
            // The WALL string stays open, since nothing closes it.
            Assert.Equal(new[] { "WALL:WALL:False:0.000,0.000,0.000;5.000,0.000,0.000" }, StringKeys(dtm));
        }

        // ---- ESRI ASCII grid ----

        [Fact]
        public void AscGridCellsBecomePointsAndTriangles()
        {
            // Worked: x centres are 100 + 10·col + 5, giving 105, 115 and 125. The -9999 in the
            // middle of the bottom row matches NODATA_value.
            var path = Write("tile.asc", "ncols 3\nnrows 2\nxllcorner 100\nyllcorner 200\ncellsize 10\nNODATA_value -9999\n1 2 3\n4 -9999 6\n");

            // The second argument is the clip model; null keeps every cell.
            var dtm = SurveyFiles.ReadASC(new List<string> { path }, null);

            // Cell centres: top row is y = 215, bottom row y = 205; the NODATA cell is left out.
            Assert.Equal(new[] { "105.000,205.000,4.000", "105.000,215.000,1.000", "115.000,215.000,2.000", "125.000,205.000,6.000", "125.000,215.000,3.000" }, PointKeys(dtm));
            // Between the three columns of centres lie two squares. Each has lost its corner at
            // the NODATA cell, which matches one triangle apiece.
            Assert.Equal(2, dtm.Triangles.Count);
        }

        [Fact]
        public void AscTilesJoinAndAClipModelKeepsOnlyCellsInsideIt()
        {
            // xllcenter places centres directly: west covers x 0 and 1, east covers x 2 and 3,
            // both over y 0 and 1. The levels 1 and 2 tell the tiles apart.
            var west = Write("west.asc", "ncols 2\nnrows 2\nxllcenter 0\nyllcenter 0\ncellsize 1\n1 1\n1 1\n");
            var east = Write("east.asc", "ncols 2\nnrows 2\nxllcenter 2\nyllcenter 0\ncellsize 1\n2 2\n2 2\n");

            var joined = SurveyFiles.ReadASC(new List<string> { west, east }, null);
            Assert.Equal(8, joined.Points.Count);
            Assert.Equal(6, joined.Triangles.Count); // three cells, the middle one across the join

            var clip = new DTM();
            var a = new DTMPoint(-0.5, -0.5, 0);
            var b = new DTMPoint(1.5, -0.5, 0);
            var c = new DTMPoint(1.5, 1.5, 0);
            clip.Points.Add(a);
            clip.Points.Add(b);
            clip.Points.Add(c);
            clip.Triangles.Add(new Triangle(clip.GetSurface(1), a, b, c));
            // The clip triangle covers points on or below the line y = x, within -0.5 to 1.5. So
            // (0,1) lies outside, (0,0) and (1,1) sit on its edge and are kept, and every east
            // cell is beyond x = 1.5.
            var clipped = SurveyFiles.ReadASC(new List<string> { west, east }, clip);
            Assert.Equal(new[] { "0.000,0.000,1.000", "1.000,0.000,1.000", "1.000,1.000,1.000" }, PointKeys(clipped));
        }

        // ---- ESRI shape ----

        private static byte[] BigEndian(int v)
        {
            // Shapefile record headers use big-endian integers, while record content is
            // little-endian, as BinaryWriter writes by default. On a little-endian machine,
            // reversing GetBytes gives the big-endian form.
            var b = BitConverter.GetBytes(v);
            Array.Reverse(b);
            return b;
        }

        // A .shp of one PointZ and one PolygonZ ring (closed by repeating its first vertex).
        private string WriteShapeFile()
        {
            // Records are built in memory first, because the main header must state the total file
            // length.
            var records = new MemoryStream();
            var w = new BinaryWriter(records);
            // record 1: PointZ (type 11): x, y, z, m
            w.Write(BigEndian(1)); w.Write(BigEndian(18)); w.Write(11); w.Write(5.0); w.Write(6.0); w.Write(7.0); w.Write(0.0);
            // record 2: PolygonZ (type 15), 1 part, 4 points
            var ring = new[] { (0.0, 0.0, 1.0), (10.0, 0.0, 2.0), (10.0, 10.0, 3.0), (0.0, 0.0, 1.0) };
            // Content length in 16-bit words: 4 bytes type, 32 box, 8 for part and point counts, 4
            // for one part index, 4·16 for x,y, 16 for the z range and 4·8 for z values. That
            // totals 160 bytes, or 80 words.
            int contentWords = (4 + 32 + 8 + 4 + ring.Length * 16 + 16 + ring.Length * 8) / 2;
            // Record number 2, then the content length, both big-endian, then shape type 15
            // little-endian.
            w.Write(BigEndian(2)); w.Write(BigEndian(contentWords)); w.Write(15);
            // Bounding box as xmin, ymin, xmax, ymax.
            w.Write(0.0); w.Write(0.0); w.Write(10.0); w.Write(10.0);
            // One part and four points; the part starts at point index 0.
            w.Write(1); w.Write(ring.Length); w.Write(0);
            foreach (var p in ring) { w.Write(p.Item1); w.Write(p.Item2); }
            // Z range 1 to 3, then the z of each point in ring order.
            w.Write(1.0); w.Write(3.0);
            foreach (var p in ring) { w.Write(p.Item3); }
            w.Flush();

            var path = PathOf("parcels.shp");
            using (var file = new BinaryWriter(File.Create(path)))
            {
                file.Write(BigEndian(9994));
                file.Write(new byte[20]);
                // The 100-byte main header holds the file code, 20 unused bytes, the file length
                // in 16-bit words, version and shape type. The 64 bytes of bounding box after them
                // are left zero.
                file.Write(BigEndian((int)((100 + records.Length) / 2)));
                file.Write(1000);
                file.Write(15);
                file.Write(new byte[64]);
                file.Write(records.ToArray());
            }
            return path;
        }

        [Fact]
        public void ShapeFilePointsAndPolygonRingsAreRead()
        {
            var dtm = new ESRIReader().ReadFile(WriteShapeFile());

            // The ring's repeated closing vertex is not added twice, so three ring points plus the
            // PointZ make four.
            Assert.Equal(new[] { "0.000,0.000,1.000", "10.000,0.000,2.000", "10.000,10.000,3.000", "5.000,6.000,7.000" }, PointKeys(dtm));
            var ring = dtm.GetPolyLines().Single();
            Assert.True(ring.IsClosed);
            Assert.Equal(3, ring.Nodes.Count);
            // The layer name is the file name without its extension.
            Assert.Equal("parcels", ring.Layer);
        }

        // ---- DXF ----

        [Fact]
        public void DxfEntitiesBecomePointsTrianglesStringsAndLines()
        {
            // netDxf writes the drawing, so the reader is tested against a file produced by a
            // separate library.
            var doc = new netDxf.DxfDocument();
            doc.AddEntity(new netDxf.Entities.Point(new netDxf.Vector3(5, 5, 1)) { Layer = new netDxf.Tables.Layer("Spots") });
            // The fourth vertex repeats the first, making this 3D face a triangle.
            doc.AddEntity(new netDxf.Entities.Face3d
            {
                Layer = new netDxf.Tables.Layer("TriangleSurface_3_Road"),
                FirstVertex = new netDxf.Vector3(0, 0, 0),
                SecondVertex = new netDxf.Vector3(10, 0, 1),
                ThirdVertex = new netDxf.Vector3(10, 10, 2),
                FourthVertex = new netDxf.Vector3(0, 0, 0)
            });
            // The linetype KB1 turns this polyline into string KB1 of collection KB. The fence
            // polyline below has no linetype and stays a plain polyline.
            var kerb = new netDxf.Entities.Polyline { Layer = new netDxf.Tables.Layer("Lines"), Linetype = new netDxf.Tables.Linetype("KB1") };
            kerb.Vertexes.Add(new netDxf.Entities.PolylineVertex(0, 0, 0));
            kerb.Vertexes.Add(new netDxf.Entities.PolylineVertex(10, 10, 2));
            doc.AddEntity(kerb);
            var fence = new netDxf.Entities.Polyline { Layer = new netDxf.Tables.Layer("Fences") };
            fence.Vertexes.Add(new netDxf.Entities.PolylineVertex(20, 0, 0));
            fence.Vertexes.Add(new netDxf.Entities.PolylineVertex(20, 10, 0));
            doc.AddEntity(fence);
            // A LINE entity becomes a standard line.
            doc.AddEntity(new netDxf.Entities.Line(new netDxf.Vector3(30, 0, 0), new netDxf.Vector3(30, 10, 0)) { Layer = new netDxf.Tables.Layer("Fences") });
            var path = PathOf("drawing.dxf");
            Assert.True(doc.Save(path));

            var import = new DXFImport(path);
            Assert.NotNull(import.DXFFile);
            var dtm = import.ExtractDTM();

            Assert.Equal(8, dtm.Points.Count);
            var triangle = Assert.Single(dtm.Triangles);
            // Surface ID 3 and name Road come from the face's layer name "TriangleSurface_3_Road".
            Assert.Equal(3, triangle.Surface.ID);
            Assert.Equal("Road", triangle.Surface.Name);
            Assert.Equal(new[] { "KB:KB1:False:0.000,0.000,0.000;10.000,10.000,2.000" }, StringKeys(dtm));
            Assert.Equal("Fences", dtm.GetPolyLines().Single().Layer);
            Assert.Equal("30.000,10.000,0.000", Key(dtm.GetStandardLines().Single().EndPoint));
            // A point's DXF layer is kept in its Layers property.
            Assert.Equal("Spots", dtm.Points.Single(p => p.X == 5).Layers);
        }

        [Fact]
        public void DxfThatCannotBeReadLeavesNoDocument()
        {
            var path = Write("broken.dxf", "this is\nnot a drawing\n");
            // The constructor doesn't throw on an unreadable file; it leaves DXFFile null instead.
            Assert.Null(new DXFImport(path).DXFFile);
        }
    }
}
