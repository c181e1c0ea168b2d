/*
 * Exports a model to a comma-separated GPF point file and a companion triangle file that refers to
 * points by their GPF record number. Points are gathered from the model's point list, its point
 * features, its triangles and its line and CAD strings. Each free point is written once, while
 * string points are written in string order with start and close markers. A dictionary filled
 * while the GPF is written keeps each point's first record number, and the triangle file reads
 * from it, so the GPF must be complete before any triangle is written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BELMETO.Import;
using BELMETO.Models;

namespace BELMETO.Export
{
    /// <summary>
    /// Writes a model as a GPF point file with its triangles in a ".tri" file beside it (the
    /// layout SurveyFiles.ReadGPF reads).
    /// </summary>
    public class DTMExports
    {
        /// <summary>
        /// Writes path + ".gpf" and, when the model has triangles, path + ".tri" (path has no
        /// extension). Points on no string come first, with their point feature code; then each
        /// string, its first point coded "NAME/ST", a closed string's last "NAME/CLOSE", the rest
        /// "NAME". Triangle records are "First,Second,Third,Surface", numbering GPF records from 1.
        /// False when a file can't be written.
        /// </summary>
        public static bool ExportDtmToGPF(DTM dtm, string path)
        {
            if (dtm == null || string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            var gpfPath = path + ".gpf";
            var triPath = path + ".tri";
            try
            {
                // Maps each point to the record number of its first GPF line; a point written
                // again on another string keeps its first number.
                var recordOf = new Dictionary<DTMPoint, int>();
                int record = 0;

                using (var sw = new StreamWriter(gpfPath, false))
                {
                    // Every call takes the next record number, so numbers follow data line order
                    // below the header, with the first data line numbered 1.
                    void Write(DTMPoint p, string code)
                    {
                        record++;
                        if (!recordOf.ContainsKey(p))
                        {
                            recordOf.Add(p, record);
                        }
                        // A blank PointID is replaced by the record number, so for example the
                        // fifth data line gets ID 5.
                        var id = string.IsNullOrWhiteSpace(p.PointID) ? record.ToString(CultureInfo.InvariantCulture) : p.PointID;
                        sw.WriteLine(string.Join(",", Clean(id), Clean(code), F(p.X), F(p.Y), F(p.Z),
                            p.R.ToString(CultureInfo.InvariantCulture), p.G.ToString(CultureInfo.InvariantCulture), p.B.ToString(CultureInfo.InvariantCulture)));
                    }

                    sw.WriteLine(SurveyFiles.GpfHeader);

                    // Line feature items with at least one non-null point, and CAD items with both
                    // ends, become strings; an item with a blank code takes its dictionary key as
                    // its name.
                    var strings = new List<(string Name, List<DTMPoint> Points, bool Closed)>();
                    foreach (var collection in dtm.LineFeatures.Values)
                    {
                        foreach (var pair in collection.FeatureItems)
                        {
                            foreach (var item in pair.Value)
                            {
                                var points = item.Points.Where(p => p != null).ToList();
                                if (points.Count > 0)
                                {
                                    strings.Add((string.IsNullOrWhiteSpace(item.Code) ? pair.Key : item.Code, points, item.Closed));
                                }
                            }
                        }
                        foreach (var pair in collection.CADFeatureItems)
                        {
                            foreach (var item in pair.Value.Where(i => i.StartLine != null && i.EndLine != null))
                            {
                                strings.Add((pair.Key, new List<DTMPoint> { item.StartLine, item.EndLine }, false));
                            }
                        }
                    }

                    // Points on any string are written only as part of their strings, never among
                    // the free points.
                    var onString = new HashSet<DTMPoint>(strings.SelectMany(s => s.Points));
                    var pointCode = new Dictionary<DTMPoint, string>();
                    foreach (var pair in dtm.PointFeatures)
                    {
                        foreach (var p in pair.Value.Points)
                        {
                            // When a point belongs to several point features, the first feature
                            // met keeps its code.
                            if (p != null && !pointCode.ContainsKey(p))
                            {
                                pointCode.Add(p, pair.Value.Feature?.Code ?? pair.Key);
                            }
                        }
                    }

                    // Free candidates are the model points, coded points missing from the point
                    // list and all triangle corners, so every triangle corner that is not on a
                    // string gets a record before the triangle file looks it up.
                    var loose = new List<DTMPoint>(dtm.Points);
                    loose.AddRange(pointCode.Keys.Where(p => !dtm.Points.Contains(p)));
                    foreach (var t in dtm.Triangles)
                    {
                        loose.AddRange(new[] { t.Point1, t.Point2, t.Point3 }.Where(p => p != null));
                    }
                    // The set drops repeats, since a corner shared by several triangles appears
                    // many times in the candidate list.
                    var written = new HashSet<DTMPoint>();
                    foreach (var p in loose)
                    {
                        if (!onString.Contains(p) && written.Add(p))
                        {
                            Write(p, pointCode.TryGetValue(p, out var code) ? code : "");
                        }
                    }

                    foreach (var s in strings)
                    {
                        for (int i = 0; i < s.Points.Count; i++)
                        {
                            var code = s.Name;
                            // For a closed string KERB with points A, B, C, the codes are KERB/ST,
                            // KERB and KERB/CLOSE; a one-point string gets only /ST, and the first
                            // point is never repeated at the end.
                            if (i == 0)
                            {
                                code += "/ST";
                            }
                            else if (i == s.Points.Count - 1 && s.Closed)
                            {
                                code += "/CLOSE";
                            }
                            Write(s.Points[i], code);
                        }
                    }
                }

                // Only triangles with all three corners set are written, and each of those corners
                // already has a record number, because it was written either as a free point or on
                // a string.
                var triangles = dtm.Triangles.Where(t => t?.Point1 != null && t.Point2 != null && t.Point3 != null).ToList();
                if (triangles.Count == 0)
                {
                    // With no triangles, an old .tri at the same path is removed so it can't be
                    // paired with the new point numbers.
                    if (File.Exists(triPath))
                    {
                        File.Delete(triPath);
                    }
                    return true;
                }
                // The GPF is already closed at this point, so if this write fails the method
                // returns false but the new .gpf stays on disk.
                using (var sw = new StreamWriter(triPath, false))
                {
                    foreach (var t in triangles)
                    {
                        // A triangle with no surface is written as surface 1.
                        sw.WriteLine(string.Join(",", recordOf[t.Point1], recordOf[t.Point2], recordOf[t.Point3], t.Surface?.ID ?? 1));
                    }
                }
                return true;
            }
            catch (IOException)
            {
                // Write failures on either file end in false; exceptions of any other type reach
                // the caller.
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Text must not break the comma-separated columns.</summary>
        private static string Clean(string text)
        {
            // Commas and line breaks become spaces, so an ID or code can't add columns or records.
            return (text ?? "").Replace(",", " ").Replace('\r', ' ').Replace('\n', ' ');
        }

        private static string F(double v)
        {
            // Three decimals in the invariant culture, so 1234.56789 becomes 1234.568 with a point
            // as separator whatever the system locale.
            return v.ToString("0.000", CultureInfo.InvariantCulture);
        }
    }
}
