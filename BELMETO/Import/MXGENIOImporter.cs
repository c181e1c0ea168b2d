/*
 * Parses MX GENIO text into DTM models and alignments in one pass over the lines, holding the
 * current format, block kind, label and surface as state. A command line closes the open block
 * through EndBlock and then sets up the next block. EndBlock hands the collected records to
 * AddBlock for model blocks, or to AddAlignment for plan and profile blocks. ReadRecord decodes
 * each data line into the current format's field count. Alignment blocks with the same label are
 * merged across the whole file, and each alignment's drawing coordinates are computed only once
 * all its records are in.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Native.BELMETOFile;
using Triangle = BELMETO.Models.Triangle;

namespace BELMETO.Import
{
    /// <summary>
    /// Reads MX GENIO files (.txt, .crd): models, their strings and triangles, and alignment
    /// strings. The records (as MXExport writes them):
    ///   GENIO   &lt;model name&gt;          starts a model
    ///   001FORMAT(nD23.17)            the data records that follow hold n fixed fields of 23 characters
    ///                                 (Fortran D format, e.g. "0.51234567800000000D+06")
    ///   080,&lt;label&gt;[,&lt;type&gt;]          a string, its points in the data records that follow:
    ///                                 type blank: a line string (a closed one repeats its first point),
    ///                                 P: separate points coded with the label ("*" for no code),
    ///                                 A: alignment plan, records X, Y, chainage, bearing, radius,
    ///                                 V: alignment profile, records chainage, level, curve length
    ///   090,&lt;label&gt;,&lt;surface&gt;         triangles, one record of 9 fields (three corners X, Y, Z) each
    ///   FINISH or 999                 end of the file
    /// Other option records ("017,...", "003,...") are passed over. Points at X 0, Y 0 are null
    /// points and are skipped. A data record that can't be read throws InvalidDataException.
    /// </summary>
    public class MXGENIOImporter
    {
        /// <summary>The models and alignment strings read from a file.</summary>
        public class ModelImport
        {
            /// <summary>
            /// Holds one DTM per GENIO header, plus one more for model data met before any header.
            /// </summary>
            public List<DTM> Models { get; set; } = new List<DTM>();

            /// <summary>
            /// Alignments appear in the order their labels are first met.
            /// </summary>
            public List<Alignment> Geometry { get; set; } = new List<Alignment>();
        }

        /// <summary>
        /// None means no string is open, so a data line at that point is an error; the other values
        /// choose where EndBlock sends the records.
        /// </summary>
        private enum BlockKind { None, Line, Points, Plan, Profile, Triangles }

        public ModelImport ImportGENIO(string path)
        {
            var result = new ModelImport();
            var lines = File.ReadAllLines(path);
            var fileName = Path.GetFileNameWithoutExtension(path);
            // Keyed by label, so a plan block and a profile block of the same name fill one
            // alignment, even across models.
            var alignments = new Dictionary<string, Alignment>();

            // Created on the first GENIO line, or from the file name when a model block comes
            // before any header.
            DTM model = null;
            // A format persists across blocks until the next FORMAT record; without one, records
            // are read as three fields of 23 characters.
            int fields = 3, width = 23;
            var kind = BlockKind.None;
            string label = null;
            int surfaceId = 1;
            var records = new List<double[]>();

            // Flushes the records of the open block and resets the state, and does nothing but
            // reset when no block is open; plan and profile blocks never create a model.
            void EndBlock()
            {
                if (kind != BlockKind.None)
                {
                    if (kind == BlockKind.Plan || kind == BlockKind.Profile)
                    {
                        AddAlignment(result, alignments, label, kind, records);
                    }
                    else
                    {
                        if (model == null)
                        {
                            model = NewModel(result, fileName);
                        }
                        AddBlock(model, kind, label, surfaceId, records);
                    }
                }
                kind = BlockKind.None;
                records = new List<double[]>();
            }

            for (int i = 0; i < lines.Length; i++)
            {
                // Only the end is trimmed for the record itself, since leading spaces count toward
                // the fixed 23-character columns; the fully trimmed copy is used to recognise
                // commands.
                var line = lines[i].TrimEnd();
                var trimmed = line.Trim();
                if (trimmed.Length == 0)
                {
                    continue;
                }

                if (trimmed.StartsWith("GENIO", StringComparison.OrdinalIgnoreCase))
                {
                    EndBlock();
                    // "GENIO   NAME" gives the name NAME, and a bare GENIO takes the file name.
                    var name = trimmed.Substring(5).Trim();
                    model = NewModel(result, name.Length > 0 ? name : fileName);
                    continue;
                }
                if (trimmed.Equals("FINISH", StringComparison.OrdinalIgnoreCase) || trimmed == "999")
                {
                    EndBlock();
                    // Lines after the end record are never read.
                    break;
                }
                // Every command closes the open block first, so a FORMAT record must come before
                // the 080 or 090 record whose data it describes, never between them.
                if (IsCommand(trimmed))
                {
                    EndBlock();
                    var option = trimmed.Substring(0, 3);
                    if (trimmed.Substring(3).StartsWith("FORMAT", StringComparison.OrdinalIgnoreCase))
                    {
                        // Changes only the field count and width; the open block was already ended
                        // above.
                        ParseFormat(trimmed, ref fields, ref width);
                    }
                    else if (option == "080")
                    {
                        // "080,KERB,P" gives label KERB and type P; a missing or unknown type,
                        // including the empty one left by a trailing comma, means a line string.
                        var parts = trimmed.Split(',');
                        label = parts.Length > 1 ? parts[1].Trim() : "";
                        var type = parts.Length > 2 ? parts[2].Trim().ToUpperInvariant() : "";
                        kind = type == "P" ? BlockKind.Points : type == "A" ? BlockKind.Plan : type == "V" ? BlockKind.Profile : BlockKind.Line;
                    }
                    else if (option == "090")
                    {
                        var parts = trimmed.Split(',');
                        label = parts.Length > 1 ? parts[1].Trim() : "";
                        // A missing or unreadable surface number gives surface 1.
                        surfaceId = parts.Length > 2 && int.TryParse(parts[2].Trim(), out int s) ? s : 1;
                        kind = BlockKind.Triangles;
                    }
                    // Other option records, such as 017 or 003, only end the open block and are
                    // otherwise passed over.
                    continue;
                }

                if (kind == BlockKind.None)
                {
                    // The line number in the message counts from 1.
                    throw new InvalidDataException("Data outside a string at line " + (i + 1) + " of " + path);
                }
                // Each record holds exactly the current field count, however many numbers the line
                // carries.
                records.Add(ReadRecord(line, fields, width, i + 1));
            }
            // Closes the last block when the file has no FINISH or 999 record.
            EndBlock();

            foreach (var alignment in result.Geometry)
            {
                // Drawing coordinates are computed after the whole file is read, so both the plan
                // and the profile of an alignment are in place whatever their order in the file.
                alignment.CalcDrawCoords(alignment.Coords, 0.1);
            }
            return result;
        }

        /// <summary>A command line: three digits then a comma or a keyword ("080,A000", "001FORMAT(3D23.17)").</summary>
        private static bool IsCommand(string line)
        {
            // Data records don't match this test: a fixed field such as "0.12345000000000000D+04"
            // has a point as its second character.
            return line.Length >= 4 && char.IsDigit(line[0]) && char.IsDigit(line[1]) && char.IsDigit(line[2]) && (line[3] == ',' || char.IsLetter(line[3]));
        }

        private static void ParseFormat(string line, ref int fields, ref int width)
        {
            // FORMAT(3D23.17): 3 fields of width 23.
            var open = line.IndexOf('(');
            // Throws when either parenthesis is missing or they are out of order.
            var close = line.IndexOf(')');
            if (open < 0 || close < open)
            {
                throw new InvalidDataException("Bad format record: " + line);
            }
            var spec = line.Substring(open + 1, close - open - 1).ToUpperInvariant();
            // The first D, E or F separates the field count from the width; in "3D23.17" it sits
            // at index 1 and the point at index 4, giving 3 fields of width 23. A letter with no
            // count before it, or a point before the letter, throws.
            var d = spec.IndexOfAny(new[] { 'D', 'E', 'F' });
            var dot = spec.IndexOf('.');
            if (d <= 0 || dot < d)
            {
                throw new InvalidDataException("Bad format record: " + line);
            }
            fields = int.Parse(spec.Substring(0, d), CultureInfo.InvariantCulture);
            width = int.Parse(spec.Substring(d + 1, dot - d - 1), CultureInfo.InvariantCulture);
        }

        private static double[] ReadRecord(string line, int fields, int width, int lineNumber)
        {
            var values = new double[fields];
            // Fixed columns are tried first and need a line at least fields × width long, so three
            // fields of 23 need 69 characters.
            bool fixedOk = line.Length >= fields * width;
            for (int f = 0; fixedOk && f < fields; f++)
            {
                // Any unreadable fixed field, including one of only spaces, hands the whole record
                // over to the free layout.
                fixedOk = GenioNumber.TryParse(line.Substring(f * width, width), out values[f]);
            }
            if (fixedOk)
            {
                return values;
            }
            // Free layout: the fields separated by spaces or commas.
            var tokens = line.Split(new[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // Tokens beyond the field count are ignored, while too few tokens, or one that isn't a
            // number, throws.
            if (tokens.Length < fields)
            {
                throw new InvalidDataException("Bad data record at line " + lineNumber);
            }
            for (int f = 0; f < fields; f++)
            {
                if (!GenioNumber.TryParse(tokens[f], out values[f]))
                {
                    throw new InvalidDataException("Bad data record at line " + lineNumber);
                }
            }
            return values;
        }

        private static DTM NewModel(ModelImport result, string name)
        {
            // Each model is added to the result as soon as it is created, so models keep their
            // file order.
            var model = new DTM { Name = name };
            result.Models.Add(model);
            return model;
        }

        private static void AddBlock(DTM model, BlockKind kind, string label, int surfaceId, List<double[]> records)
        {
            if (kind == BlockKind.Triangles)
            {
                // Triangles go to the surface with the block's number, so "090,TRIN,2" uses
                // surface 2.
                var surface = model.GetSurface(surfaceId);
                foreach (var r in records)
                {
                    // A format of fewer than nine fields makes every triangle record fail here.
                    if (r.Length < 9)
                    {
                        throw new InvalidDataException("Triangle records need 9 fields");
                    }
                    // Each corner goes through the same MatchPointFromPointsDictionary call as
                    // string points, with Z taken from the record.
                    var a = model.MatchPointFromPointsDictionary(r[0], r[1], r[2], true);
                    var b = model.MatchPointFromPointsDictionary(r[3], r[4], r[5], true);
                    var c = model.MatchPointFromPointsDictionary(r[6], r[7], r[8], true);
                    model.Triangles.Add(new Triangle(surface, a, b, c));
                }
                return;
            }

            var points = new List<DTMPoint>();
            foreach (var r in records)
            {
                // Only X and Y decide a null point, and its Z is ignored; with a two-field format,
                // Z is taken as 0.
                if (r[0] == 0.0 && r[1] == 0.0)
                {
                    continue; // null point
                }
                points.Add(model.MatchPointFromPointsDictionary(r[0], r[1], r.Length > 2 ? r[2] : 0.0, true));
            }

            if (kind == BlockKind.Points)
            {
                // Points in a "*" or unlabelled block still reach the model through the match call
                // above but get no feature, and each labelled block makes its own PointFeature.
                if (label != "*" && label.Length > 0)
                {
                    var feature = new PointFeature { Code = label, FieldCode = label };
                    foreach (var p in points)
                    {
                        model.AddPointFeature(p, feature);
                    }
                }
                return;
            }

            // A line block left with no points, for instance one of only null points, adds
            // nothing.
            if (points.Count == 0)
            {
                return;
            }
            // A string is closed when it has more than two points and its first and last points
            // compare equal, so records A, B, C, A become the closed string A, B, C, while a
            // two-record A, A stays open.
            bool closed = points.Count > 2 && points[0] == points[points.Count - 1];
            if (closed)
            {
                points.RemoveAt(points.Count - 1);
            }
            // Items are grouped into a collection keyed by the feature code taken from the label,
            // and within that collection by the full label; a new collection gets a LineFeature
            // with that code.
            var code = FileText.FeatureCodeOf(label);
            if (!model.LineFeatures.TryGetValue(code, out var collection))
            {
                collection = new LineFeatureCollection(new LineFeature { Code = code, FieldCode = code });
                model.LineFeatures.Add(code, collection);
            }
            if (!collection.FeatureItems.TryGetValue(label, out var items))
            {
                items = new List<LineFeatureItem>();
                collection.FeatureItems.Add(label, items);
            }
            // The item's layer is copied from its collection's feature.
            items.Add(new LineFeatureItem { Code = label, Points = points, Closed = closed, FeatureCollection = collection, Layer = collection.Feature.Layer });
        }

        private static void AddAlignment(ModelImport result, Dictionary<string, Alignment> alignments, string label, BlockKind kind, List<double[]> records)
        {
            // The first block with a label creates the alignment, and later blocks with that label
            // add to it.
            if (!alignments.TryGetValue(label, out var alignment))
            {
                alignment = new Alignment { StringName = label };
                alignments.Add(label, alignment);
                result.Geometry.Add(alignment);
            }
            if (kind == BlockKind.Plan)
            {
                foreach (var r in records)
                {
                    // Plan records need five fields, so a plan block must follow a five-field
                    // format.
                    if (r.Length < 5)
                    {
                        throw new InvalidDataException("Alignment plan records need 5 fields");
                    }
                    alignment.Horizontal.Elements.Add(new HorizontalElement { X = r[0], Y = r[1], Chainage = r[2], Bearing = r[3], Radius = r[4] });
                }
                if (alignment.Horizontal.Elements.Count > 0)
                {
                    // The start chainage always comes from the first plan element, so a second
                    // plan block with the same label leaves it unchanged.
                    alignment.Horizontal.StartChainage = alignment.Horizontal.Elements[0].Chainage;
                }
            }
            else
            {
                foreach (var r in records)
                {
                    // A profile record without a third field gets curve length 0.
                    alignment.Vertical.AddPoint(r[0], r[1], r.Length > 2 ? r[2] : 0.0);
                }
            }
        }
    }

    /// <summary>Numbers in the Fortran D format of GENIO fields.</summary>
    internal static class GenioNumber
    {
        /// <summary>
        /// The value in 23 characters with 17 significant digits ("0.12345678901234567D+03",
        /// "-.12345678901234567D+03"), enough to give back the same double.
        /// </summary>
        public static string Format(double value)
        {
            // Zero, NaN and infinities all come out as zero.
            if (value == 0.0 || double.IsNaN(value) || double.IsInfinity(value))
            {
                return "0.00000000000000000D+00";
            }
            // "E16" gives d.dddddddddddddddde+XXX: 17 digits; 0.ddd form has exponent + 1.
            var e = Math.Abs(value).ToString("E16", CultureInfo.InvariantCulture);
            // 1234.5 gives "1.2345000000000000E+003", so the digits without the point are
            // 12345000000000000 and the exponent is 3 + 1 = 4, making the result
            // "0.12345000000000000D+04".
            var mark = e.IndexOf('E');
            var digits = e.Substring(0, mark).Replace(".", "");
            var exponent = int.Parse(e.Substring(mark + 1), CultureInfo.InvariantCulture) + 1;
            var sb = new StringBuilder();
            // The minus sign takes the place of the leading 0, which keeps the field at 23
            // characters for two-digit exponents.
            sb.Append(value < 0 ? "-." : "0.");
            sb.Append(digits);
            sb.Append('D');
            sb.Append(exponent < 0 ? '-' : '+');
            sb.Append(Math.Abs(exponent).ToString("00", CultureInfo.InvariantCulture));
            return sb.ToString();
        }

        public static bool TryParse(string text, out double value)
        {
            // D or d exponents become E so that double.TryParse reads them, surrounding spaces in
            // a fixed field are trimmed, and a null or blank field fails.
            text = (text ?? "").Trim().Replace('D', 'E').Replace('d', 'E');
            // The invariant culture fixes the decimal point whatever the system locale.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
