/*
 * Parses the tab-separated section text written by BELMETOWrite back into a DTM. ReadFile checks
 * the tag line, SplitSections groups each section's lines into tab-split records keyed by section
 * name, and ReadModel rebuilds the model section by section. The order is fixed: layers, feature
 * catalogue, surfaces and points come first, then everything that refers to points by number. All
 * points are kept in one list in file order so those numbers resolve to shared objects.
 * ReadSection and ParseFeatures work from a stream and raw lines apart from ReadFile, and they
 * skip bad feature records instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Volumes;
using Triangle = BELMETO.Models.Triangle;
using static BELMETO.Native.BELMETOFile.FileText;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Reads the native model file (.belmeto) that BELMETOWrite writes. A file that is not a native
    /// file, or whose records are broken, throws InvalidDataException.
    /// </summary>
    public class BELMETORead
    {
        /// <summary>
        /// Reads the model at path. The model is named after the file and keeps its path; it needs
        /// no save.
        /// </summary>
        public DTM ReadFile(string path)
        {
            var lines = File.ReadAllLines(path);
            // The tag is compared after Trim, so surrounding whitespace is allowed; an empty file
            // or any other first line is rejected before parsing begins.
            if (lines.Length == 0 || lines[0].Trim() != BELMETOWrite.FileTag)
            {
                throw new InvalidDataException("Not a BELMETO model file: " + path);
            }

            // SplitSections throws InvalidDataException itself, outside the try below, for text
            // between sections or for a section with no end line.
            var sections = SplitSections(lines);
            var dtm = new DTM
            {
                Name = Path.GetFileName(path),
                FilePath = path,
                DrawingLayers = new SortedDictionary<string, DrawingLayer>()
            };

            // Errors of these types become InvalidDataException naming the file, for example too
            // few fields in a record (IndexOutOfRangeException) or a point number past the end of
            // the list (ArgumentOutOfRangeException, an ArgumentException); any other type passes
            // through unchanged.
            try
            {
                ReadModel(dtm, sections);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is KeyNotFoundException || e is OverflowException)
            {
                throw new InvalidDataException("Broken record in " + path + ": " + e.Message, e);
            }

            dtm.GetLayer("Default");
            // Set after ReadModel, so the loaded model starts as unmodified whatever the earlier
            // steps set.
            dtm.SaveRequired = false;
            return dtm;
        }

        /// <summary>
        /// The lines of one section read from the reader's position: those between the line
        /// sectionTag (e.g. "[FEATURES/]") and its end line ("[/FEATURES]"). Empty when the
        /// section is not there.
        /// </summary>
        public List<string> ReadSection(StreamReader reader, string sectionTag)
        {
            var result = new List<string>();
            var endTag = EndTagOf(sectionTag);
            string line;
            bool inside = false;
            // Lines before sectionTag are skipped and reading stops at the end tag or end of
            // stream, so the reader is left just past the end line; with no end tag, every later
            // line is returned.
            while ((line = reader.ReadLine()) != null)
            {
                if (!inside)
                {
                    // The start-tag line itself is consumed and not added.
                    inside = line.Trim() == sectionTag;
                    continue;
                }
                if (line.Trim() == endTag)
                {
                    break;
                }
                // Blank lines are dropped, but kept lines are returned untrimmed, so a leading
                // empty tab field keeps its position.
                if (line.Trim().Length > 0)
                {
                    result.Add(line);
                }
            }
            return result;
        }

        /// <summary>The features of [FEATURES/] records, in file order; unreadable records are skipped.</summary>
        public List<Feature> ParseFeatures(List<string> featureLines)
        {
            var features = new List<Feature>();
            // A null list gives an empty result rather than an exception.
            if (featureLines == null)
            {
                return features;
            }
            foreach (var line in featureLines)
            {
                var fields = line.Split('\t');
                try
                {
                    // Offset 1 skips the dictionary letter that WriteFeaturesSection puts first in
                    // each record; a record with an unknown kind throws FormatException and is
                    // skipped below.
                    features.Add(ParseFeature(fields, 1));
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    // not a feature record
                }
            }
            return features;
        }

        /// <summary>
        /// Fills dtm from the split sections. The order matters: triangles, features, lines and
        /// block inserts look up points by their number in the list built from POINTS, and
        /// triangles look up surfaces read from SURFACES.
        /// </summary>
        private static void ReadModel(DTM dtm, Dictionary<string, List<string[]>> sections)
        {
            foreach (var f in Section(sections, "LAYERS"))
            {
                // Fields are name, draw flag, R, G, B and line weight; a repeated name overwrites
                // the earlier layer.
                dtm.DrawingLayers[f[0]] = new DrawingLayer(f[0])
                {
                    Draw = ParseBool(f[1]),
                    Colour = Color.FromArgb(ParseInt(f[2]), ParseInt(f[3]), ParseInt(f[4])),
                    Lineweight = ParseInt(f[5])
                };
            }

            // The catalogue is replaced even when the file has no FEATURES section, which leaves
            // it empty.
            dtm.FeaturesDictionary = new Dictionary<char, List<Feature>>();
            foreach (var f in Section(sections, "FEATURES"))
            {
                // The first character of field 0 is the dictionary key, and an empty field falls
                // back to a space; features with the same letter collect in file order.
                var key = f[0].Length > 0 ? f[0][0] : ' ';
                if (!dtm.FeaturesDictionary.TryGetValue(key, out var list))
                {
                    list = new List<Feature>();
                    dtm.FeaturesDictionary.Add(key, list);
                }
                list.Add(ParseFeature(f, 1));
            }

            var surfaces = Section(sections, "SURFACES");
            // Surfaces are cleared only when the file lists some, so a file without them keeps
            // whatever dtm.Surfaces already held.
            if (surfaces.Count > 0)
            {
                dtm.Surfaces.Clear();
                foreach (var f in surfaces)
                {
                    // Fields are ID, name (empty means null), R, G, B, contour, locked, volume and
                    // dip.
                    dtm.Surfaces.Add(new TriangleSurface
                    {
                        ID = ParseInt(f[0]),
                        Name = f[1].Length == 0 ? null : f[1],
                        R = (byte)ParseInt(f[2]),
                        G = (byte)ParseInt(f[3]),
                        B = (byte)ParseInt(f[4]),
                        Contour = ParseBool(f[5]),
                        Locked = ParseBool(f[6]),
                        Volume = ParseBool(f[7]),
                        Dip = ParseNum(f[8])
                    });
                }
            }

            // points holds every record in file order, so numbers written by BELMETOWrite index
            // straight into it; modelPoints keeps only those flagged in field 0.
            var points = new List<DTMPoint>();
            var modelPoints = new List<DTMPoint>();
            foreach (var f in Section(sections, "POINTS"))
            {
                // Fields are in-model flag, ID (empty means null), X, Y, Z, R, G, B, type name and
                // layers (empty becomes "Default").
                var p = new DTMPoint(ParseNum(f[2]), ParseNum(f[3]), ParseNum(f[4]))
                {
                    PointID = f[1].Length == 0 ? null : f[1],
                    R = ParseInt(f[5]),
                    G = ParseInt(f[6]),
                    B = ParseInt(f[7]),
                    Type = (PointType)Enum.Parse(typeof(PointType), f[8]),
                    Layers = f[9].Length == 0 ? "Default" : f[9]
                };
                points.Add(p);
                if (ParseBool(f[0]))
                {
                    modelPoints.Add(p);
                }
            }
            // dtm.Points is replaced, not merged; points used only by lines or features stay out
            // of it but remain reachable through points.
            dtm.Points = new System.ComponentModel.BindingList<DTMPoint>(modelPoints);

            foreach (var f in Section(sections, "TRIANGLES"))
            {
                // Field 3 is the surface ID and the first three fields are point numbers, e.g. the
                // record 0 1 2 1 joins points 0, 1 and 2 on surface 1.
                var surface = dtm.GetSurface(ParseInt(f[3]));
                dtm.Triangles.Add(new Triangle(surface, points[ParseInt(f[0])], points[ParseInt(f[1])], points[ParseInt(f[2])]));
            }

            foreach (var f in Section(sections, "POINTFEATURES"))
            {
                // Field 0 is the code used as key, field 1 the space-separated point numbers, and
                // the feature fields start at field 2; they are absent when the collection had
                // none, and a feature of the wrong kind becomes null through as.
                var collection = new PointFeatureCollection
                {
                    Feature = f.Length > 2 ? ParseFeature(f, 2) as PointFeature : null,
                    Points = PointsOf(f[1], points)
                };
                dtm.PointFeatures[f[0]] = collection;
            }

            LineFeatureCollection current = null;
            // Records depend on order: an F record opens a collection and the S and C records
            // after it attach to current, so an S or C record must follow an F.
            foreach (var f in Section(sections, "LINEFEATURES"))
            {
                switch (f[0])
                {
                    case "F":
                        current = new LineFeatureCollection(f.Length > 2 ? ParseFeature(f, 2) as LineFeature : null);
                        dtm.LineFeatures[f[1]] = current;
                        break;
                    case "S":
                        // S fields are group name, code (empty means null), closed flag, layer and
                        // point numbers; strings that share a group name collect into one list
                        // through ItemsOf.
                        var item = new LineFeatureItem
                        {
                            Code = f[2].Length == 0 ? null : f[2],
                            Closed = ParseBool(f[3]),
                            Layer = f[4],
                            Points = PointsOf(f[5], points),
                            FeatureCollection = current
                        };
                        ItemsOf(current.FeatureItems, f[1]).Add(item);
                        break;
                    case "C":
                        // C fields are group name, layer, and the start and end point numbers.
                        ItemsOf(current.CADFeatureItems, f[1]).Add(new CADLineFeatureItem
                        {
                            Layer = f[2],
                            StartLine = points[ParseInt(f[3])],
                            EndLine = points[ParseInt(f[4])],
                            FeatureCollection = current
                        });
                        break;
                    default:
                        throw new FormatException("Unknown line feature record " + f[0]);
                }
            }

            foreach (var f in Section(sections, "POLYLINES"))
            {
                // Fields are layer, R, G, B, line weight, weight-by-layer, closed flag and node
                // point numbers.
                dtm.AddPolyline(new PolyLine
                {
                    Layer = f[0],
                    Colour = Color.FromArgb(ParseInt(f[1]), ParseInt(f[2]), ParseInt(f[3])),
                    Lineweight = ParseInt(f[4]),
                    LwByLayer = ParseBool(f[5]),
                    IsClosed = ParseBool(f[6]),
                    Nodes = PointsOf(f[7], points)
                });
            }

            foreach (var f in Section(sections, "STANDARDLINES"))
            {
                // Fields are layer, R, G, B, line weight, weight-by-layer, and start and end point
                // numbers.
                dtm.AddStandardLine(new StandardLine
                {
                    Layer = f[0],
                    Colour = Color.FromArgb(ParseInt(f[1]), ParseInt(f[2]), ParseInt(f[3])),
                    Lineweight = ParseInt(f[4]),
                    LwByLayer = ParseBool(f[5]),
                    StartPoint = points[ParseInt(f[6])],
                    EndPoint = points[ParseInt(f[7])]
                });
            }

            BlockDefinition definition = null;
            // As with LINEFEATURES, each L record adds a line to the latest D definition, which is
            // keyed by the handle in field 1; an L record must follow a D.
            foreach (var f in Section(sections, "BLOCKS"))
            {
                if (f[0] == "D")
                {
                    definition = new BlockDefinition { Name = f[2].Length == 0 ? null : f[2] };
                    dtm.GetBlockDefinitionsDictionary()[f[1]] = definition;
                }
                else if (f[0] == "L")
                {
                    // L fields are start X, Y, Z and then end X, Y, Z, written as plain
                    // coordinates rather than point numbers.
                    definition.BlockLines.Add(new BlockLine
                    {
                        StartPoint = new Point3D(ParseNum(f[1]), ParseNum(f[2]), ParseNum(f[3])),
                        EndPoint = new Point3D(ParseNum(f[4]), ParseNum(f[5]), ParseNum(f[6]))
                    });
                }
                else
                {
                    throw new FormatException("Unknown block record " + f[0]);
                }
            }

            foreach (var f in Section(sections, "BLOCKINSERTS"))
            {
                // Field 0 is the number of the point that carries the insert, followed by block
                // handle, layer, R, G, B, scale X Y Z, rotation and insertion offset X Y Z.
                points[ParseInt(f[0])].BlockInserts.Add(new BlockInsert
                {
                    BlockDefinitionHandle = f[1],
                    Layer = f[2],
                    Colour = Color.FromArgb(ParseInt(f[3]), ParseInt(f[4]), ParseInt(f[5])),
                    Scale = new Point3D(ParseNum(f[6]), ParseNum(f[7]), ParseNum(f[8])),
                    Rotation = ParseNum(f[9]),
                    InsertionOffset = new Point3D(ParseNum(f[10]), ParseNum(f[11]), ParseNum(f[12]))
                });
            }
        }

        /// <summary>
        /// A feature from its fields starting at offset: kind (P or L), code, field code, R, G, B,
        /// width, layer, show, and for a line feature breakline type, line weight, weight-by-layer
        /// and plan feature.
        /// </summary>
        private static Feature ParseFeature(string[] f, int offset)
        {
            Feature feature;
            var kind = f[offset];
            // Line-only fields sit at offset+9 to offset+12, after the nine common ones; for
            // example, in a FEATURES record the offset is 1, so kind is f[1] and plan feature is
            // f[13].
            if (kind == "L")
            {
                feature = new LineFeature
                {
                    BreakLineType = (BreakLineType)Enum.Parse(typeof(BreakLineType), f[offset + 9]),
                    LineWeight = ParseInt(f[offset + 10]),
                    LwByLayer = ParseBool(f[offset + 11]),
                    PlanFeature = f[offset + 12].Length == 0 ? null : f[offset + 12]
                };
            }
            else if (kind == "P")
            {
                feature = new PointFeature();
            }
            else
            {
                // An unknown kind is a FormatException, which ParseFeatures skips and ReadFile
                // wraps as InvalidDataException.
                throw new FormatException("Unknown feature kind " + kind);
            }
            feature.Code = f[offset + 1];
            feature.FieldCode = f[offset + 2];
            feature.R = ParseInt(f[offset + 3]);
            feature.G = ParseInt(f[offset + 4]);
            feature.B = ParseInt(f[offset + 5]);
            feature.Width = ParseNum(f[offset + 6]);
            feature.Layer = f[offset + 7];
            feature.Show = ParseBool(f[offset + 8]);
            return feature;
        }

        private static List<DTMPoint> PointsOf(string indices, List<DTMPoint> points)
        {
            // Resolves space-separated point numbers, e.g. "4 7 9" to points[4], points[7] and
            // points[9]; an empty string gives an empty list and repeated spaces are ignored.
            return indices.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => points[ParseInt(s)]).ToList();
        }

        private static List<T> ItemsOf<T>(Dictionary<string, List<T>> items, string name)
        {
            // Adds an empty list for a new name first, so every record with the same name appends
            // to one list.
            if (!items.TryGetValue(name, out var list))
            {
                list = new List<T>();
                items.Add(name, list);
            }
            return list;
        }

        private static List<string[]> Section(Dictionary<string, List<string[]>> sections, string name)
        {
            // A missing section reads as no records, so a file may leave out any section; the
            // empty list is not stored.
            return sections.TryGetValue(name, out var records) ? records : new List<string[]>();
        }

        /// <summary>The records of every section by section name, each split at tabs.</summary>
        private static Dictionary<string, List<string[]>> SplitSections(string[] lines)
        {
            var sections = new Dictionary<string, List<string[]>>();
            string current = null;
            for (int i = 1; i < lines.Length; i++)
            {
                var line = lines[i];
                var trimmed = line.Trim();
                if (current == null)
                {
                    // Start lines look like "[NAME/]", and Substring drops the "[" and the "/]",
                    // e.g. "[POINTS/]" gives "POINTS".
                    if (trimmed.StartsWith("[") && trimmed.EndsWith("/]"))
                    {
                        current = trimmed.Substring(1, trimmed.Length - 3);
                        // A repeated section name appends its records to those already collected
                        // under it.
                        if (!sections.ContainsKey(current))
                        {
                            sections.Add(current, new List<string[]>());
                        }
                    }
                    else if (trimmed.Length > 0)
                    {
                        // Only blank lines may sit between sections; the reported line number
                        // counts from 1.
                        throw new InvalidDataException("Text outside a section at line " + (i + 1));
                    }
                    continue;
                }
                if (trimmed == "[/" + current + "]")
                {
                    current = null;
                    continue;
                }
                // Lines are split untrimmed so leading empty fields keep their position; a line of
                // only spaces still becomes a one-field record.
                if (line.Length > 0)
                {
                    sections[current].Add(line.Split('\t'));
                }
            }
            // Reaching the end while still inside a section means its end line is missing.
            if (current != null)
            {
                throw new InvalidDataException("Section " + current + " is not closed");
            }
            return sections;
        }

        private static string EndTagOf(string sectionTag)
        {
            // E.g. "[FEATURES/]" reduces to "FEATURES" and gives "[/FEATURES]"; a tag without the
            // slash, "[FEATURES]", gives the same end tag.
            var name = sectionTag.Trim().TrimStart('[').TrimEnd(']').TrimEnd('/');
            return "[/" + name + "]";
        }
    }
}
