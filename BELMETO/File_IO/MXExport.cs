/*
 * Writes a model and its alignments as one MX GENIO text file whose layout MXGENIOImporter reads
 * back. The file holds a GENIO header, a FORMAT record fixing how many 23-character fields each
 * data line carries, labelled 080 blocks for points and strings, 090 blocks for triangles, and the
 * alignment blocks. Strings are gathered first so that points already on a string are left out of
 * the loose point block. A FORMAT record is written again before each kind of block whose field
 * count differs, because a format stays in force until the next one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BELMETO.Import;
using BELMETO.Models;

namespace BELMETO.File_IO.Export
{
    /// <summary>
    /// Writes a model and alignment strings as an MX GENIO file (the records MXGENIOImporter reads).
    /// </summary>
    public static class MXExport
    {
        /// <summary>
        /// Writes the model (points on no string as a "*" point string, point features as point
        /// strings labelled with their code, line strings, polylines and lines labelled with their
        /// layer, triangles per surface) and each alignment's plan and profile. False when the
        /// file can't be written.
        /// </summary>
        public static bool WriteMXFile(DTM dtm, string fileName, List<Alignment> alignments)
        {
            if (dtm == null || string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }
            try
            {
                using (var sw = new StreamWriter(fileName, false))
                {
                    // The model name loses any folder and extension, and an empty result falls
                    // back to MODEL so the header always carries a name.
                    var modelName = Path.GetFileNameWithoutExtension(dtm.Name ?? "");
                    sw.WriteLine("GENIO   " + (modelName.Length > 0 ? modelName : "MODEL"));
                    // Three fields per record (X, Y, Z) apply to all the point and string blocks
                    // that follow.
                    sw.WriteLine("001FORMAT(3D23.17)");

                    var onString = new HashSet<DTMPoint>();
                    // Collects line feature items, two-point CAD items, polylines and standard
                    // lines; unlike the point strings below, empty strings are kept here and
                    // dropped only when written.
                    var strings = new List<(string Label, List<DTMPoint> Points, bool Closed)>();
                    foreach (var collection in dtm.LineFeatures)
                    {
                        foreach (var pair in collection.Value.FeatureItems)
                        {
                            foreach (var item in pair.Value)
                            {
                                strings.Add((Label(string.IsNullOrWhiteSpace(item.Code) ? pair.Key : item.Code), item.Points.Where(p => p != null).ToList(), item.Closed));
                            }
                        }
                        foreach (var pair in collection.Value.CADFeatureItems)
                        {
                            foreach (var item in pair.Value.Where(c => c.StartLine != null && c.EndLine != null))
                            {
                                strings.Add((Label(pair.Key), new List<DTMPoint> { item.StartLine, item.EndLine }, false));
                            }
                        }
                    }
                    foreach (var line in dtm.GetPolyLines())
                    {
                        strings.Add((Label(line.Layer), line.Nodes.Where(p => p != null).ToList(), line.IsClosed));
                    }
                    foreach (var line in dtm.GetStandardLines().Where(l => l.StartPoint != null && l.EndPoint != null))
                    {
                        strings.Add((Label(line.Layer), new List<DTMPoint> { line.StartPoint, line.EndPoint }, false));
                    }
                    // Every point on any string is recorded here so it isn't written again as a
                    // loose point.
                    foreach (var s in strings)
                    {
                        onString.UnionWith(s.Points);
                    }

                    var coded = new HashSet<DTMPoint>();
                    var pointStrings = new List<(string Label, List<DTMPoint> Points)>();
                    // Each point feature becomes its own point string, labelled with the feature
                    // code or with the dictionary key when the feature has no code; a point in two
                    // features appears in both.
                    foreach (var pair in dtm.PointFeatures)
                    {
                        var points = pair.Value.Points.Where(p => p != null).ToList();
                        coded.UnionWith(points);
                        pointStrings.Add((Label(pair.Value.Feature?.Code ?? pair.Key), points));
                    }

                    // Only points on no string and in no feature go into the "*" block, which the
                    // importer reads as points with no code, and that block is written first.
                    var loose = dtm.Points.Where(p => !onString.Contains(p) && !coded.Contains(p)).ToList();
                    if (loose.Count > 0)
                    {
                        pointStrings.Insert(0, ("*", loose));
                    }

                    foreach (var ps in pointStrings.Where(s => s.Points.Count > 0))
                    {
                        // The P type makes the importer code every point in the block with the
                        // label.
                        sw.WriteLine("080," + ps.Label + ",P");
                        foreach (var p in ps.Points)
                        {
                            sw.WriteLine(Record(p.X, p.Y, p.Z));
                        }
                    }
                    foreach (var s in strings.Where(s => s.Points.Count > 0))
                    {
                        // The trailing comma leaves the type empty, and the importer reads an
                        // empty type as a line string.
                        sw.WriteLine("080," + s.Label + ",");
                        foreach (var p in s.Points)
                        {
                            sw.WriteLine(Record(p.X, p.Y, p.Z));
                        }
                        // A closed string repeats its first point.
                        if (s.Closed && s.Points.Count > 2)
                        {
                            // For a closed string A, B, C the records are A, B, C, A, and the
                            // importer treats a string whose first and last points match as closed
                            // and drops the repeat; strings of two points or fewer never get the
                            // repeat, which matches the importer's more-than-two check.
                            sw.WriteLine(Record(s.Points[0].X, s.Points[0].Y, s.Points[0].Z));
                        }
                    }

                    var triangles = dtm.Triangles.Where(t => t?.Point1 != null && t.Point2 != null && t.Point3 != null).ToList();
                    if (triangles.Count > 0)
                    {
                        // Triangle records hold nine fields, the X, Y and Z of each of the three
                        // corners, so the format changes before any 090 block.
                        sw.WriteLine("001FORMAT(9D23.17)");
                        // Triangles are grouped by surface ID, with a missing surface written as
                        // 1, giving one 090 block per surface.
                        foreach (var group in triangles.GroupBy(t => t.Surface?.ID ?? 1))
                        {
                            sw.WriteLine("090,TRIN," + group.Key);
                            foreach (var t in group)
                            {
                                sw.WriteLine(Record(t.Point1.X, t.Point1.Y, t.Point1.Z, t.Point2.X, t.Point2.Y, t.Point2.Z, t.Point3.X, t.Point3.Y, t.Point3.Z));
                            }
                        }
                    }

                    if (alignments != null)
                    {
                        foreach (var alignment in alignments.Where(a => a != null && a.Horizontal.Elements.Count > 0))
                        {
                            var label = Label(alignment.StringName);
                            // The plan format is written again for each alignment, since the
                            // triangles or the previous alignment's profile may have left a
                            // different field count in force.
                            sw.WriteLine("001FORMAT(5D23.17)");
                            sw.WriteLine("080," + label + ",A");
                            foreach (var e in alignment.Horizontal.Elements)
                            {
                                // Each plan record is X, Y, chainage, bearing and radius, the
                                // order in which the importer's A block reads them.
                                sw.WriteLine(Record(e.X, e.Y, e.Chainage, e.Bearing, e.Radius));
                            }
                            if (alignment.Vertical.Elements.Count > 0)
                            {
                                // Profile records need three fields: chainage, level and curve
                                // length.
                                sw.WriteLine("001FORMAT(3D23.17)");
                                sw.WriteLine("080," + label + ",V");
                                foreach (var v in alignment.Vertical.Elements)
                                {
                                    sw.WriteLine(Record(v.Chainage, v.Level, v.CurveLength));
                                }
                            }
                        }
                    }

                    // The importer stops at this record and ignores anything after it.
                    sw.WriteLine("FINISH");
                }
                return true;
            }
            catch (IOException)
            {
                // Only write failures become false; other exceptions reach the caller.
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private static string Record(params double[] values)
        {
            // Fields are joined with no separator, and each formatted number is 23 characters
            // long, so the fields land in the fixed columns the importer tries first.
            return string.Concat(values.Select(GenioNumber.Format));
        }

        /// <summary>A string label: no commas, no surrounding spaces, never empty.</summary>
        private static string Label(string text)
        {
            // Commas would split the 080 record into extra parts on import, so they become spaces,
            // and an empty label becomes DEFAULT.
            var label = (text ?? "").Replace(",", " ").Trim();
            return label.Length == 0 ? "DEFAULT" : label;
        }
    }
}
