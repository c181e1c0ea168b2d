// Stand-in for netDxf's DxfDocument (netDxf.dll): a drawing of points, lines, 3D faces and
// polylines on layers, saved as an ASCII DXF (AutoCAD R12, AC1009: HEADER, TABLES with LTYPE
// and LAYER, ENTITIES) and loaded back from such a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using netDxf.Collections;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Tables;

namespace netDxf
{
    /// <summary>
    /// A DXF drawing. AddEntity puts an entity in the drawing and its layer and linetype in the
    /// tables (an entry of the same name already there is used instead).
    /// </summary>
    public class DxfDocument
    {
        private readonly List<Point> points = new List<Point>();
        private readonly List<Line> lines = new List<Line>();
        private readonly List<Face3d> faces = new List<Face3d>();
        private readonly List<Polyline> polylines = new List<Polyline>();

        public DxfDocument()
        {
            Layers.Add(Layer.Default);
            Linetypes.Add(Linetype.Continuous);
        }

        public HeaderVariables DrawingVariables { get; } = new HeaderVariables();

        public Layers Layers { get; } = new Layers();

        public Linetypes Linetypes { get; } = new Linetypes();

        public IEnumerable<Point> Points => points;

        public IEnumerable<Line> Lines => lines;

        public IEnumerable<Face3d> Faces3d => faces;

        /// <summary>
        /// The POLYLINE entities, and LWPOLYLINE ones read from a file (at their elevation).
        /// </summary>
        public IEnumerable<Polyline> Polylines => polylines;

        public void AddEntity(EntityObject entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            entity.Layer = Layers.Add(entity.Layer ?? Layer.Default);
            entity.Layer.Linetype = AddLinetype(entity.Layer.Linetype ?? Linetype.Continuous);
            entity.Color = entity.Color ?? AciColor.ByLayer;
            entity.Linetype = AddLinetype(entity.Linetype ?? Linetype.ByLayer);

            switch (entity)
            {
                case Point point: points.Add(point); break;
                case Line line: lines.Add(line); break;
                case Face3d face: faces.Add(face); break;
                case Polyline polyline: polylines.Add(polyline); break;
                // Only points, lines, 3D faces and polylines are taken in this stub, and every
                // other entity type throws, unlike netDxf, which supports many more entity types.
                default: throw new ArgumentException("Entity type not supported: " + entity.GetType().Name, nameof(entity));
            }
        }

        private Linetype AddLinetype(Linetype linetype)
        {
            return linetype.IsByLayer || linetype.IsByBlock ? linetype : Linetypes.Add(linetype);
        }

        #region Writing

        /// <summary>
        /// Writes the drawing as an ASCII DXF; true when the file was written.
        /// </summary>
        public bool Save(string file)
        {
            // Layers given a linetype after they were added still need it in the table.
            foreach (Layer layer in Layers)
            {
                layer.Linetype = AddLinetype(layer.Linetype ?? Linetype.Continuous);
            }

            using (var writer = new StreamWriter(file, false, new UTF8Encoding(false)))
            {
                var dxf = new DxfWriter(writer);
                WriteHeader(dxf);
                WriteTables(dxf);
                WriteEntities(dxf);
                dxf.Pair(0, "EOF");
            }
            return true;
        }

        private void WriteHeader(DxfWriter dxf)
        {
            dxf.Pair(0, "SECTION");
            dxf.Pair(2, "HEADER");
            dxf.Pair(9, "$ACADVER");
            // This stub always writes version AC1009 (R12) and ignores DrawingVariables.AcadVer,
            // unlike netDxf, which writes the version set in DrawingVariables and supports only
            // AutoCad2000 and later.
            dxf.Pair(1, "AC1009");
            dxf.Pair(9, "$LASTSAVEDBY");
            dxf.Pair(1, DrawingVariables.LastSavedBy ?? string.Empty);
            dxf.Pair(9, "$INSBASE");
            dxf.Point(10, new Vector3(0, 0, 0));
            GetExtents(out Vector3 min, out Vector3 max);
            dxf.Pair(9, "$EXTMIN");
            dxf.Point(10, min);
            dxf.Pair(9, "$EXTMAX");
            dxf.Point(10, max);
            dxf.Pair(0, "ENDSEC");
        }

        private void WriteTables(DxfWriter dxf)
        {
            dxf.Pair(0, "SECTION");
            dxf.Pair(2, "TABLES");

            dxf.Pair(0, "TABLE");
            dxf.Pair(2, "LTYPE");
            dxf.Pair(70, Linetypes.Count);
            foreach (Linetype linetype in Linetypes)
            {
                dxf.Pair(0, "LTYPE");
                dxf.Pair(2, linetype.Name);
                dxf.Pair(70, 0);
                dxf.Pair(3, linetype.Description ?? string.Empty);
                // Every linetype is written here with no dash segments (72/73/40 fixed), so a
                // dashed pattern is not kept, unlike netDxf, which writes the linetype's segments.
                dxf.Pair(72, 65);
                dxf.Pair(73, 0);
                dxf.Pair(40, 0.0);
            }
            dxf.Pair(0, "ENDTAB");

            dxf.Pair(0, "TABLE");
            dxf.Pair(2, "LAYER");
            dxf.Pair(70, Layers.Count);
            foreach (Layer layer in Layers)
            {
                dxf.Pair(0, "LAYER");
                dxf.Pair(2, layer.Name);
                dxf.Pair(70, 0);
                AciColor color = layer.Color ?? AciColor.FromCadIndex(7);
                dxf.Pair(62, color.IsByLayer || color.IsByBlock ? 7 : color.Index);
                dxf.Pair(6, layer.Linetype.Name);
            }
            dxf.Pair(0, "ENDTAB");

            dxf.Pair(0, "ENDSEC");
        }

        private void WriteEntities(DxfWriter dxf)
        {
            dxf.Pair(0, "SECTION");
            dxf.Pair(2, "ENTITIES");
            foreach (Point point in points)
            {
                WriteCommon(dxf, "POINT", point);
                dxf.Point(10, point.Position);
            }
            foreach (Line line in lines)
            {
                WriteCommon(dxf, "LINE", line);
                dxf.Point(10, line.StartPoint);
                dxf.Point(11, line.EndPoint);
            }
            foreach (Face3d face in faces)
            {
                WriteCommon(dxf, "3DFACE", face);
                dxf.Point(10, face.FirstVertex);
                dxf.Point(11, face.SecondVertex);
                dxf.Point(12, face.ThirdVertex);
                dxf.Point(13, face.FourthVertex);
                dxf.Pair(70, 0);
            }
            foreach (Polyline polyline in polylines)
            {
                WriteCommon(dxf, "POLYLINE", polyline);
                dxf.Pair(66, 1);
                dxf.Point(10, new Vector3(0, 0, 0));
                // 8: a 3D polyline; 1: closed.
                dxf.Pair(70, 8 | (polyline.IsClosed ? 1 : 0));
                foreach (PolylineVertex vertex in polyline.Vertexes)
                {
                    dxf.Pair(0, "VERTEX");
                    dxf.Pair(8, polyline.Layer.Name);
                    dxf.Point(10, vertex.Position);
                    // 32: a vertex of a 3D polyline.
                    dxf.Pair(70, 32);
                }
                dxf.Pair(0, "SEQEND");
                dxf.Pair(8, polyline.Layer.Name);
            }
            dxf.Pair(0, "ENDSEC");
        }

        private static void WriteCommon(DxfWriter dxf, string type, EntityObject entity)
        {
            dxf.Pair(0, type);
            dxf.Pair(8, entity.Layer.Name);
            if (!entity.Linetype.IsByLayer)
            {
                dxf.Pair(6, entity.Linetype.Name);
            }
            if (!entity.Color.IsByLayer)
            {
                // Only the colour index (62) is written in this stub, so a true colour is lost on
                // saving, unlike netDxf, which also writes group 420 for true colours.
                dxf.Pair(62, entity.Color.Index);
            }
        }

        private void GetExtents(out Vector3 min, out Vector3 max)
        {
            var all = new List<Vector3>();
            all.AddRange(points.Select(p => p.Position));
            foreach (Line line in lines)
            {
                all.Add(line.StartPoint);
                all.Add(line.EndPoint);
            }
            foreach (Face3d face in faces)
            {
                all.Add(face.FirstVertex);
                all.Add(face.SecondVertex);
                all.Add(face.ThirdVertex);
                all.Add(face.FourthVertex);
            }
            foreach (Polyline polyline in polylines)
            {
                all.AddRange(polyline.Vertexes.Select(v => v.Position));
            }
            if (all.Count == 0)
            {
                min = max = new Vector3(0, 0, 0);
                return;
            }
            min = new Vector3(all.Min(v => v.X), all.Min(v => v.Y), all.Min(v => v.Z));
            max = new Vector3(all.Max(v => v.X), all.Max(v => v.Y), all.Max(v => v.Z));
        }

        private sealed class DxfWriter
        {
            private readonly TextWriter writer;

            public DxfWriter(TextWriter writer)
            {
                this.writer = writer;
            }

            public void Pair(int code, string value)
            {
                writer.Write(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
                writer.Write("\r\n");
                writer.Write(value);
                writer.Write("\r\n");
            }

            public void Pair(int code, int value) => Pair(code, value.ToString(CultureInfo.InvariantCulture).PadLeft(6));

            public void Pair(int code, double value) => Pair(code, Number(value));

            public void Point(int code, Vector3 v)
            {
                Pair(code, v.X);
                Pair(code + 10, v.Y);
                Pair(code + 20, v.Z);
            }

            private static string Number(double value)
            {
                if (double.IsNaN(value) || double.IsInfinity(value)) value = 0;
                return value.ToString("0.0###############", CultureInfo.InvariantCulture);
            }
        }

        #endregion

        #region Reading

        /// <summary>
        /// Reads an ASCII DXF: the header's $ACADVER and $LASTSAVEDBY, the LTYPE and LAYER tables,
        /// and the POINT, LINE, 3DFACE, POLYLINE and LWPOLYLINE entities of the ENTITIES section
        /// (block definitions are not read). Returns null when the file cannot be read as one
        /// (missing, binary, or broken).
        /// </summary>
        public static DxfDocument Load(string file)
        {
            try
            {
                if (!File.Exists(file)) return null;
                using (var reader = new StreamReader(file, Encoding.Default, true))
                {
                    var pairs = new List<KeyValuePair<int, string>>();
                    string codeLine;
                    while ((codeLine = reader.ReadLine()) != null)
                    {
                        // A binary DXF makes this stub return null, unlike netDxf, which reads
                        // binary DXF files as well as ASCII ones.
                        if (pairs.Count == 0 && codeLine.StartsWith("AutoCAD Binary DXF", StringComparison.Ordinal)) return null;
                        string value = reader.ReadLine();
                        if (value == null) break;
                        if (!int.TryParse(codeLine.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int code)) return null;
                        pairs.Add(new KeyValuePair<int, string>(code, value.Trim()));
                    }
                    if (pairs.Count == 0) return null;
                    var document = new DxfDocument();
                    document.Read(pairs);
                    return document;
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private void Read(List<KeyValuePair<int, string>> pairs)
        {
            int i = 0;
            while (i < pairs.Count)
            {
                if (pairs[i].Key == 0 && pairs[i].Value == "SECTION" && i + 1 < pairs.Count && pairs[i + 1].Key == 2)
                {
                    string section = pairs[i + 1].Value;
                    int end = i + 2;
                    while (end < pairs.Count && !(pairs[end].Key == 0 && pairs[end].Value == "ENDSEC")) end++;
                    List<KeyValuePair<int, string>> body = pairs.GetRange(i + 2, end - (i + 2));
                    switch (section)
                    {
                        case "HEADER": ReadHeader(body); break;
                        case "TABLES": ReadTables(body); break;
                        case "ENTITIES": ReadEntities(body); break;
                    }
                    i = end + 1;
                }
                else
                {
                    i++;
                }
            }
        }

        private void ReadHeader(List<KeyValuePair<int, string>> body)
        {
            for (int i = 0; i + 1 < body.Count; i++)
            {
                if (body[i].Key != 9) continue;
                if (body[i].Value == "$ACADVER") DrawingVariables.AcadVer = body[i + 1].Value;
                if (body[i].Value == "$LASTSAVEDBY") DrawingVariables.LastSavedBy = body[i + 1].Value;
            }
        }

        private void ReadTables(List<KeyValuePair<int, string>> body)
        {
            foreach (List<KeyValuePair<int, string>> record in SplitRecords(body))
            {
                string type = record[0].Value;
                if (type == "LTYPE")
                {
                    string name = Value(record, 2);
                    if (name == null) continue;
                    Linetypes.Add(new Linetype(name) { Description = Value(record, 3) ?? string.Empty });
                }
                else if (type == "LAYER")
                {
                    string name = Value(record, 2);
                    if (name == null) continue;
                    var layer = new Layer(name);
                    layer.Color = ReadColor(record) ?? AciColor.FromCadIndex(7);
                    string linetype = Value(record, 6);
                    if (linetype != null) layer.Linetype = Linetypes[linetype] ?? new Linetype(linetype);
                    // The file's entry replaces the default layer "0".
                    Layer existing = Layers[layer.Name];
                    if (existing != null)
                    {
                        existing.Color = layer.Color;
                        existing.Linetype = layer.Linetype;
                    }
                    else
                    {
                        Layers.Add(layer);
                    }
                }
            }
        }

        private void ReadEntities(List<KeyValuePair<int, string>> body)
        {
            Polyline open = null;
            foreach (List<KeyValuePair<int, string>> record in SplitRecords(body))
            {
                string type = record[0].Value;
                switch (type)
                {
                    case "POINT":
                        AddRead(new Point(ReadPoint(record, 10)), record);
                        break;
                    case "LINE":
                        AddRead(new Line(ReadPoint(record, 10), ReadPoint(record, 11)), record);
                        break;
                    case "3DFACE":
                        AddRead(new Face3d
                        {
                            FirstVertex = ReadPoint(record, 10),
                            SecondVertex = ReadPoint(record, 11),
                            ThirdVertex = ReadPoint(record, 12),
                            FourthVertex = ReadPoint(record, 13)
                        }, record);
                        break;
                    case "POLYLINE":
                        open = new Polyline { IsClosed = (Int(record, 70) & 1) == 1 };
                        AddRead(open, record);
                        break;
                    case "VERTEX":
                        // Spline frame points (16) and mesh faces without position (128 alone)
                        // are not vertexes of the line.
                        int flags = Int(record, 70);
                        if (open != null && (flags & 16) == 0 && !((flags & 128) != 0 && (flags & 64) == 0))
                        {
                            open.Vertexes.Add(new PolylineVertex(ReadPoint(record, 10)));
                        }
                        break;
                    case "SEQEND":
                        open = null;
                        break;
                    case "LWPOLYLINE":
                        AddRead(ReadLwPolyline(record), record);
                        break;
                }
            }
        }

        private static Polyline ReadLwPolyline(List<KeyValuePair<int, string>> record)
        {
            var polyline = new Polyline { IsClosed = (Int(record, 70) & 1) == 1 };
            double elevation = Double(record, 38);
            double? x = null;
            foreach (KeyValuePair<int, string> pair in record)
            {
                if (pair.Key == 10)
                {
                    x = ParseDouble(pair.Value);
                }
                else if (pair.Key == 20 && x.HasValue)
                {
                    polyline.Vertexes.Add(new PolylineVertex(x.Value, ParseDouble(pair.Value), elevation));
                    x = null;
                }
            }
            return polyline;
        }

        private void AddRead(EntityObject entity, List<KeyValuePair<int, string>> record)
        {
            string layerName = Value(record, 8);
            entity.Layer = Layers[layerName ?? "0"] ?? new Layer(layerName);
            entity.Color = ReadColor(record) ?? AciColor.ByLayer;
            string linetype = Value(record, 6);
            if (linetype != null)
            {
                entity.Linetype = string.Equals(linetype, "ByLayer", StringComparison.OrdinalIgnoreCase)
                    ? Linetype.ByLayer
                    : Linetypes[linetype] ?? new Linetype(linetype);
            }
            AddEntity(entity);
        }

        /// <summary>
        /// The colour of a record: a true colour (420) when given, otherwise the index (62; a
        /// negative layer colour means the layer is off and keeps its colour).
        /// </summary>
        private static AciColor ReadColor(List<KeyValuePair<int, string>> record)
        {
            string trueColor = Value(record, 420);
            if (trueColor != null)
            {
                int rgb = int.Parse(trueColor, NumberStyles.Integer, CultureInfo.InvariantCulture);
                return new AciColor(System.Drawing.Color.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF));
            }
            string index = Value(record, 62);
            if (index == null) return null;
            int value = Math.Abs(int.Parse(index, NumberStyles.Integer, CultureInfo.InvariantCulture));
            return value > 256 ? null : new AciColor((short)value);
        }

        /// <summary>
        /// Splits a section body into records, each starting at a 0 group.
        /// </summary>
        private static IEnumerable<List<KeyValuePair<int, string>>> SplitRecords(List<KeyValuePair<int, string>> body)
        {
            List<KeyValuePair<int, string>> current = null;
            foreach (KeyValuePair<int, string> pair in body)
            {
                if (pair.Key == 0)
                {
                    if (current != null) yield return current;
                    current = new List<KeyValuePair<int, string>>();
                }
                current?.Add(pair);
            }
            if (current != null) yield return current;
        }

        private static string Value(List<KeyValuePair<int, string>> record, int code)
        {
            for (int i = 1; i < record.Count; i++)
            {
                if (record[i].Key == code) return record[i].Value;
            }
            return null;
        }

        private static int Int(List<KeyValuePair<int, string>> record, int code)
        {
            string value = Value(record, code);
            return value == null ? 0 : int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static double Double(List<KeyValuePair<int, string>> record, int code)
        {
            string value = Value(record, code);
            return value == null ? 0 : ParseDouble(value);
        }

        private static Vector3 ReadPoint(List<KeyValuePair<int, string>> record, int code)
        {
            return new Vector3(Double(record, code), Double(record, code + 10), Double(record, code + 20));
        }

        private static double ParseDouble(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
