/*
 * Serialises a DTM into the section text format that BELMETORead parses. WriteFile first numbers
 * every point the model refers to with NumberPoints, then writes the sections in the order the
 * reader rebuilds them, writing point references as those numbers. The index dictionary and the
 * allPoints list are the shared state that keeps the numbers consistent across sections. Fields
 * pass through the Text, Int, Num and Bool helpers and are joined with tabs by Row, and
 * WriteFeaturesLibrary reuses the FEATURES writer to produce a file holding only the catalogue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BELMETO.Maths;
using BELMETO.Models;
using static BELMETO.Native.BELMETOFile.FileText;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Writes the native model file (.belmeto): a plain text file of tab-separated records in
    /// sections "[NAME/]" ... "[/NAME]". Points are numbered by their order in [POINTS/] (from 0);
    /// triangles, strings, lines and block inserts refer to them by that number. BELMETORead
    /// reads it back.
    /// </summary>
    public class BELMETOWrite
    {
        /// <summary>First line of every native file.</summary>
        public const string FileTag = "BELMETO MODEL FILE 1";

        /// <summary>
        /// Writes the whole model (layers, feature catalogue, surfaces, points, triangles, point
        /// and line features, polylines, lines, blocks) to path. False when the file can't be written.
        /// </summary>
        public bool WriteFile(DTM dtm, string path, string projectName)
        {
            // A null model or a blank path returns false without touching the file system.
            if (dtm == null || string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            try
            {
                // The false argument means an existing file is overwritten, not appended to.
                using (var sw = new StreamWriter(path, false))
                {
                    // Numbering comes before any output because every later section needs the
                    // final index; points reached only through lines or features are numbered
                    // after the model's own points.
                    var index = NumberPoints(dtm, out var allPoints);

                    sw.WriteLine(FileTag);
                    sw.WriteLine("[HEADER/]");
                    sw.WriteLine(Row("Project", Text(projectName)));
                    sw.WriteLine(Row("Name", Text(dtm.Name)));
                    // The reader never reads HEADER, so these rows are informational; the
                    // timestamp uses a fixed invariant format.
                    sw.WriteLine(Row("Saved", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
                    // This counts allPoints, including points outside dtm.Points, so it can exceed
                    // dtm.Points.Count.
                    sw.WriteLine(Row("Points", Int(allPoints.Count)));
                    sw.WriteLine(Row("Triangles", Int(dtm.Triangles?.Count ?? 0)));
                    sw.WriteLine("[/HEADER]");

                    sw.WriteLine("[LAYERS/]");
                    if (dtm.DrawingLayers != null)
                    {
                        foreach (var pair in dtm.DrawingLayers)
                        {
                            var l = pair.Value;
                            // Field order (name, draw, R, G, B, line weight) must match the
                            // reader's LAYERS parsing.
                            sw.WriteLine(Row(Text(pair.Key), Bool(l.Draw), Int(l.Colour.R), Int(l.Colour.G), Int(l.Colour.B), Int(l.Lineweight)));
                        }
                    }
                    sw.WriteLine("[/LAYERS]");

                    WriteFeaturesSection(dtm.FeaturesDictionary, sw);

                    sw.WriteLine("[SURFACES/]");
                    foreach (var s in dtm.Surfaces)
                    {
                        sw.WriteLine(Row(Int(s.ID), Text(s.Name), Int(s.R), Int(s.G), Int(s.B), Bool(s.Contour), Bool(s.Locked), Bool(s.Volume), Num(s.Dip)));
                    }
                    sw.WriteLine("[/SURFACES]");

                    // InModel is 1 for the model's own points; 0 for points that only lines or
                    // features use.
                    sw.WriteLine("[POINTS/]");
                    // The HashSet gives constant-time membership tests instead of scanning
                    // dtm.Points for every written point.
                    var modelPoints = new HashSet<DTMPoint>(dtm.Points);
                    foreach (var p in allPoints)
                    {
                        // Field 0 becomes the reader's in-model flag, and the rest follow the
                        // POINTS order that ReadModel expects.
                        sw.WriteLine(Row(Bool(modelPoints.Contains(p)), Text(p.PointID), Num(p.X), Num(p.Y), Num(p.Z),
                            Int(p.R), Int(p.G), Int(p.B), p.Type.ToString(), Text(p.Layers)));
                    }
                    sw.WriteLine("[/POINTS]");

                    sw.WriteLine("[TRIANGLES/]");
                    foreach (var t in dtm.Triangles)
                    {
                        // Triangles with a missing vertex are skipped; NumberPoints skipped null
                        // vertices too, so the index lookups below only meet numbered points.
                        if (t?.Point1 == null || t.Point2 == null || t.Point3 == null)
                        {
                            continue;
                        }
                        // A triangle with no surface is written with surface ID 1.
                        sw.WriteLine(Row(Int(index[t.Point1]), Int(index[t.Point2]), Int(index[t.Point3]), Int(t.Surface?.ID ?? 1)));
                    }
                    sw.WriteLine("[/TRIANGLES]");

                    // One record per point feature: code, point numbers, then the feature itself.
                    sw.WriteLine("[POINTFEATURES/]");
                    foreach (var pair in dtm.PointFeatures)
                    {
                        // Indices drops null points; a collection without a feature ends after its
                        // point numbers, which the reader takes as a null feature.
                        var fields = new List<string> { Text(pair.Key), Indices(pair.Value.Points, index) };
                        if (pair.Value.Feature != null)
                        {
                            fields.AddRange(FeatureFields(pair.Value.Feature));
                        }
                        sw.WriteLine(Row(fields.ToArray()));
                    }
                    sw.WriteLine("[/POINTFEATURES]");

                    // F opens a collection (code, feature); S is one of its strings; C one of its
                    // CAD segments.
                    sw.WriteLine("[LINEFEATURES/]");
                    foreach (var pair in dtm.LineFeatures)
                    {
                        // F carries the collection key; the S and C records written after it
                        // repeat their group name in field 1 and belong to this F until the next
                        // one.
                        var fields = new List<string> { "F", Text(pair.Key) };
                        if (pair.Value.Feature != null)
                        {
                            fields.AddRange(FeatureFields(pair.Value.Feature));
                        }
                        sw.WriteLine(Row(fields.ToArray()));
                        foreach (var items in pair.Value.FeatureItems)
                        {
                            foreach (var item in items.Value)
                            {
                                sw.WriteLine(Row("S", Text(items.Key), Text(item.Code), Bool(item.Closed), Text(item.Layer), Indices(item.Points, index)));
                            }
                        }
                        foreach (var items in pair.Value.CADFeatureItems)
                        {
                            foreach (var item in items.Value)
                            {
                                // Segments missing an end are skipped, since NumberPoints never
                                // numbered a null.
                                if (item.StartLine == null || item.EndLine == null)
                                {
                                    continue;
                                }
                                sw.WriteLine(Row("C", Text(items.Key), Text(item.Layer), Int(index[item.StartLine]), Int(index[item.EndLine])));
                            }
                        }
                    }
                    sw.WriteLine("[/LINEFEATURES]");

                    sw.WriteLine("[POLYLINES/]");
                    foreach (var line in dtm.GetPolyLines())
                    {
                        // Indices drops null nodes, so fewer node numbers than Nodes entries can
                        // be written.
                        sw.WriteLine(Row(Text(line.Layer), Int(line.Colour.R), Int(line.Colour.G), Int(line.Colour.B), Int(line.Lineweight),
                            Bool(line.LwByLayer), Bool(line.IsClosed), Indices(line.Nodes, index)));
                    }
                    sw.WriteLine("[/POLYLINES]");

                    sw.WriteLine("[STANDARDLINES/]");
                    foreach (var line in dtm.GetStandardLines())
                    {
                        // Lines missing an end are skipped, just as NumberPoints ignored their
                        // nulls.
                        if (line.StartPoint == null || line.EndPoint == null)
                        {
                            continue;
                        }
                        sw.WriteLine(Row(Text(line.Layer), Int(line.Colour.R), Int(line.Colour.G), Int(line.Colour.B), Int(line.Lineweight),
                            Bool(line.LwByLayer), Int(index[line.StartPoint]), Int(index[line.EndPoint])));
                    }
                    sw.WriteLine("[/STANDARDLINES]");

                    // D opens a block definition (handle, name); L is one of its lines.
                    sw.WriteLine("[BLOCKS/]");
                    foreach (var pair in dtm.GetBlockDefinitionsDictionary())
                    {
                        sw.WriteLine(Row("D", Text(pair.Key), Text(pair.Value.Name)));
                        foreach (var bl in pair.Value.BlockLines)
                        {
                            // Block lines store raw coordinates, not point numbers, so block
                            // geometry needs no entry in the point index.
                            sw.WriteLine(Row("L", Num(bl.StartPoint.X), Num(bl.StartPoint.Y), Num(bl.StartPoint.Z), Num(bl.EndPoint.X), Num(bl.EndPoint.Y), Num(bl.EndPoint.Z)));
                        }
                    }
                    sw.WriteLine("[/BLOCKS]");

                    sw.WriteLine("[BLOCKINSERTS/]");
                    // Inserts are found by walking allPoints, so only inserts on numbered points
                    // are written, each record starting with its point's number.
                    foreach (var p in allPoints)
                    {
                        foreach (var bi in p.BlockInserts)
                        {
                            // A null scale is written as 1, 1, 1 and a null offset as a new
                            // Point3D().
                            var scale = bi.Scale ?? new Point3D(1, 1, 1);
                            var offset = bi.InsertionOffset ?? new Point3D();
                            sw.WriteLine(Row(Int(index[p]), Text(bi.BlockDefinitionHandle), Text(bi.Layer), Int(bi.Colour.R), Int(bi.Colour.G), Int(bi.Colour.B),
                                Num(scale.X), Num(scale.Y), Num(scale.Z), Num(bi.Rotation), Num(offset.X), Num(offset.Y), Num(offset.Z)));
                        }
                    }
                    sw.WriteLine("[/BLOCKINSERTS]");
                }
                // Reached after the using block has closed the file.
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a feature catalogue as a native file holding only its [FEATURES/] block (a
        /// features template), and flushes the writer.
        /// </summary>
        public void WriteFeaturesLibrary(Dictionary<char, List<Feature>> features, StreamWriter sw)
        {
            // No other section is written, and ReadSection with "[FEATURES/]" followed by
            // ParseFeatures reads the result back.
            sw.WriteLine(FileTag);
            WriteFeaturesSection(features, sw);
            // Flushed but not closed, so the caller still owns the writer.
            sw.Flush();
        }

        /// <summary>
        /// The [FEATURES/] block: one record per catalogue feature, its dictionary letter first,
        /// then the feature fields (see FeatureFields).
        /// </summary>
        private static void WriteFeaturesSection(Dictionary<char, List<Feature>> features, StreamWriter sw)
        {
            // A null catalogue still writes the empty start and end pair, so the reader finds a
            // closed section.
            sw.WriteLine("[FEATURES/]");
            if (features != null)
            {
                foreach (var pair in features)
                {
                    foreach (var feature in pair.Value)
                    {
                        if (feature == null)
                        {
                            continue;
                        }
                        // The key letter comes first so the reader can rebuild the dictionary;
                        // ParseFeature then reads from offset 1.
                        var fields = new List<string> { pair.Key.ToString() };
                        fields.AddRange(FeatureFields(feature));
                        sw.WriteLine(Row(fields.ToArray()));
                    }
                }
            }
            sw.WriteLine("[/FEATURES]");
        }

        /// <summary>
        /// A feature as fields: kind (P or L), code, field code, R, G, B, width, layer, show; a line
        /// feature adds breakline type, line weight, weight-by-layer and plan feature.
        /// </summary>
        internal static IEnumerable<string> FeatureFields(Feature f)
        {
            // Nine common fields, then four for a line feature; the order must match
            // ParseFeature's offsets, e.g. plan feature at index 12.
            var fields = new List<string>
            {
                f is LineFeature ? "L" : "P",
                Text(f.Code), Text(f.FieldCode), Int(f.R), Int(f.G), Int(f.B), Num(f.Width), Text(f.Layer), Bool(f.Show)
            };
            if (f is LineFeature lf)
            {
                fields.Add(lf.BreakLineType.ToString());
                fields.Add(Int(lf.LineWeight));
                fields.Add(Bool(lf.LwByLayer));
                fields.Add(Text(lf.PlanFeature));
            }
            return fields;
        }

        /// <summary>
        /// Numbers every point the file refers to: the model's points in order, then points that
        /// only lines, features or blocks use.
        /// </summary>
        private static Dictionary<DTMPoint, int> NumberPoints(DTM dtm, out List<DTMPoint> allPoints)
        {
            var index = new Dictionary<DTMPoint, int>();
            var list = new List<DTMPoint>();
            // Add skips nulls and points already numbered, so a point shared by several triangles
            // or lines gets one number, the first it was reached with; numbers are list positions,
            // so index[list[i]] equals i.
            void Add(DTMPoint p)
            {
                if (p != null && !index.ContainsKey(p))
                {
                    index.Add(p, list.Count);
                    list.Add(p);
                }
            }

            // Model points go first, so they take the lowest numbers in their own order.
            foreach (var p in dtm.Points)
            {
                Add(p);
            }
            // Then every other referenced point is numbered in section order, e.g. model points A
            // and B plus a triangle A, B, C gives A=0, B=1, C=2.
            foreach (var t in dtm.Triangles)
            {
                Add(t?.Point1);
                Add(t?.Point2);
                Add(t?.Point3);
            }
            foreach (var collection in dtm.PointFeatures.Values)
            {
                collection.Points.ForEach(Add);
            }
            foreach (var collection in dtm.LineFeatures.Values)
            {
                foreach (var item in collection.FeatureItems.Values.SelectMany(v => v))
                {
                    item.Points.ForEach(Add);
                }
                foreach (var item in collection.CADFeatureItems.Values.SelectMany(v => v))
                {
                    Add(item.StartLine);
                    Add(item.EndLine);
                }
            }
            foreach (var line in dtm.GetPolyLines())
            {
                line.Nodes.ForEach(Add);
            }
            foreach (var line in dtm.GetStandardLines())
            {
                Add(line.StartPoint);
                Add(line.EndPoint);
            }

            allPoints = list;
            return index;
        }

        private static string Indices(IEnumerable<DTMPoint> points, Dictionary<DTMPoint, int> index)
        {
            // Space-separated numbers with nulls dropped, e.g. points numbered 4, 7 and 9 give "4
            // 7 9", which PointsOf reads back.
            return string.Join(" ", points.Where(p => p != null).Select(p => Int(index[p])));
        }

        private static string Row(params string[] fields)
        {
            // The reader splits on the same tab character, so field positions must match on both
            // sides.
            return string.Join("\t", fields);
        }
    }
}
