using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Maths;

namespace BELMETO.Models
{
    /// <summary>
    /// One row of a shape control: from this chainage on, the design shape and dynamic profile
    /// to use (file names of loaded shapes, or "None"), and whether the shapes change gradually
    /// (morph) into those of the next row.
    /// </summary>
    public class ShapeControlItem
    {
        public double Chainage { get; set; } = 1e20;

        public string Design { get; set; } = "None";

        public string DynamicProfile { get; set; } = "None";

        public bool MorphShape { get; set; }
    }

    /// <summary>A stretch of chainage between two shape control rows and the shapes at its ends.</summary>
    public class ShapeControlSegment
    {
        public double StartChainage { get; set; }

        public double EndChainage { get; set; }

        public string StartShape { get; set; } = "None";

        public string EndShape { get; set; } = "None";

        public bool Morph { get; set; }
    }

    /// <summary>
    /// Which tunnel shapes apply where along the alignment: loaded shapes by file name, the rows
    /// that pick them by chainage, and the centre (X, Y) and angle step (radians) about which
    /// one shape is morphed into the next.
    ///
    /// Shape control file (.SHC), text, full stop decimals:
    ///   ;BELMETO Shape Control File Version 1
    ///   [control]    x=, y=, angle=, layer=
    ///   [items]      chainage,design,dynamic profile,morph (1 or 0)
    /// </summary>
    public class ShapeControl
    {
        private const string FileHeader = ";BELMETO Shape Control File Version 1";

        public Dictionary<string, Shape> Shapes { get; set; } = new Dictionary<string, Shape>(StringComparer.OrdinalIgnoreCase);

        public List<ShapeControlItem> ShapeItems { get; set; } = new List<ShapeControlItem>();

        public double X { get; set; }

        public double Y { get; set; }

        public double Angle { get; set; } = Math.PI / 30.0;

        public string LayerName { get; set; } = "";

        /// <summary>Stretches of design shapes between the rows, rebuilt from ShapeItems when shapes are looked up.</summary>
        public List<ShapeControlSegment> DesignShapeSegments { get; set; }

        /// <summary>Stretches of dynamic profiles between the rows.</summary>
        public List<ShapeControlSegment> DynamicShapeSegments { get; set; }

        /// <summary>Loads every shape file (.SHP and .NRGSHP) of the folder, keyed by file name; shapes already loaded under a name are replaced.</summary>
        public void SetupShapes(string folder, double gauge)
        {
            string dir = NativePath(folder ?? "");
            if (!Directory.Exists(dir))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(dir))
            {
                string ext = Path.GetExtension(file).ToUpperInvariant();
                if (ext != ".SHP" && ext != ".NRGSHP")
                {
                    continue;
                }
                Shape shape = new Shape(file, gauge);
                if (shape.Elements.Count > 0)
                {
                    Shapes[Path.GetFileName(file)] = shape;
                }
            }
            UpdateSegments();
        }

        /// <summary>
        /// Reads a shape control file: the interpolation centre, angle and layer, and the rows.
        /// Shapes named by the rows are looked for among the loaded shapes, then beside the file.
        /// </summary>
        public void Import(string fileName, double gauge)
        {
            string path = NativePath(fileName ?? "");
            if (!File.Exists(path))
            {
                return;
            }
            List<ShapeControlItem> items = new List<ShapeControlItem>();
            string part = "";
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("["))
                {
                    part = line.Trim('[', ']').ToLowerInvariant();
                    continue;
                }
                if (part == "control")
                {
                    int eq = line.IndexOf('=');
                    if (eq <= 0)
                    {
                        continue;
                    }
                    string key = line.Substring(0, eq).Trim().ToLowerInvariant();
                    string value = line.Substring(eq + 1).Trim();
                    double number;
                    switch (key)
                    {
                        case "x": if (TryNumber(value, out number)) X = number; break;
                        case "y": if (TryNumber(value, out number)) Y = number; break;
                        case "angle": if (TryNumber(value, out number) && number > 0) Angle = number; break;
                        case "layer": LayerName = value; break;
                    }
                }
                else if (part == "items")
                {
                    string[] f = line.Split(',');
                    if (f.Length < 3)
                    {
                        continue;
                    }
                    if (!TryNumber(f[0], out double chainage))
                    {
                        chainage = 1e20;
                    }
                    items.Add(new ShapeControlItem
                    {
                        Chainage = chainage,
                        Design = f[1].Trim() == "" ? "None" : f[1].Trim(),
                        DynamicProfile = f[2].Trim() == "" ? "None" : f[2].Trim(),
                        MorphShape = f.Length > 3 && f[3].Trim() == "1"
                    });
                }
            }
            ShapeItems = items;

            string folder = Path.GetDirectoryName(path) ?? "";
            foreach (ShapeControlItem item in items)
            {
                foreach (string name in new[] { item.Design, item.DynamicProfile })
                {
                    if (name == "None" || Shapes.ContainsKey(name))
                    {
                        continue;
                    }
                    string beside = Path.Combine(folder, name);
                    if (File.Exists(beside))
                    {
                        Shapes[name] = new Shape(beside, gauge);
                    }
                }
            }
            UpdateSegments();
        }

        /// <summary>Writes the shape control file.</summary>
        public void Export(string fileName)
        {
            string path = NativePath(fileName);
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(FileHeader);
            sb.AppendLine("[control]");
            sb.AppendLine("x=" + Number(X));
            sb.AppendLine("y=" + Number(Y));
            sb.AppendLine("angle=" + Number(Angle));
            sb.AppendLine("layer=" + (LayerName ?? ""));
            sb.AppendLine("[items]");
            foreach (ShapeControlItem item in ShapeItems)
            {
                sb.AppendLine(Number(item.Chainage) + "," + (item.Design ?? "None") + "," + (item.DynamicProfile ?? "None") + "," + (item.MorphShape ? "1" : "0"));
            }
            File.WriteAllText(path, sb.ToString());
        }

        /// <summary>Rebuilds the design and dynamic stretches from the rows, in chainage order.</summary>
        public void UpdateSegments()
        {
            List<ShapeControlItem> rows = OrderedItems();
            DesignShapeSegments = new List<ShapeControlSegment>();
            DynamicShapeSegments = new List<ShapeControlSegment>();
            for (int i = 0; i < rows.Count; i++)
            {
                ShapeControlItem row = rows[i];
                ShapeControlItem next = i + 1 < rows.Count ? rows[i + 1] : null;
                DesignShapeSegments.Add(new ShapeControlSegment
                {
                    StartChainage = row.Chainage == 1e20 ? double.MinValue : row.Chainage,
                    EndChainage = next != null ? next.Chainage : double.MaxValue,
                    StartShape = row.Design ?? "None",
                    EndShape = next != null ? (next.Design ?? "None") : (row.Design ?? "None"),
                    Morph = row.MorphShape && next != null
                });
                DynamicShapeSegments.Add(new ShapeControlSegment
                {
                    StartChainage = row.Chainage == 1e20 ? double.MinValue : row.Chainage,
                    EndChainage = next != null ? next.Chainage : double.MaxValue,
                    StartShape = row.DynamicProfile ?? "None",
                    EndShape = next != null ? (next.DynamicProfile ?? "None") : (row.DynamicProfile ?? "None"),
                    Morph = row.MorphShape && next != null
                });
            }
        }

        private List<ShapeControlItem> OrderedItems()
        {
            // A row without a chainage (1e20) is left out, unless it is the only row: the single
            // shape of Tunnel > Settings, which applies at every chainage.
            List<ShapeControlItem> items = ShapeItems ?? new List<ShapeControlItem>();
            return items.Where(i => i.Chainage != 1e20 || items.Count == 1).OrderBy(i => i.Chainage).ToList();
        }

        /// <summary>The stretch that holds the chainage: the last row at or before it (rows before the first do not apply).</summary>
        private ShapeControlSegment SegmentAt(List<ShapeControlSegment> segments, double chainage)
        {
            ShapeControlSegment found = null;
            foreach (ShapeControlSegment s in segments)
            {
                if (s.StartChainage <= chainage + 1e-9)
                {
                    found = s;
                }
            }
            return found;
        }

        /// <summary>
        /// The shape in force at a chainage, in its own frame (morphed between rows where asked),
        /// or null where no shape applies.
        /// </summary>
        public Shape GetShapeAtChainage(double chainage, ShapeType type)
        {
            UpdateSegments();
            ShapeControlSegment seg = SegmentAt(type == ShapeType.Design ? DesignShapeSegments : DynamicShapeSegments, chainage);
            if (seg == null || !Shapes.TryGetValue(seg.StartShape, out Shape start))
            {
                return null;
            }
            if (!seg.Morph || seg.EndShape == seg.StartShape || !Shapes.TryGetValue(seg.EndShape, out Shape end) || seg.EndChainage <= seg.StartChainage)
            {
                return start;
            }
            double t = (chainage - seg.StartChainage) / (seg.EndChainage - seg.StartChainage);
            return Interpolate(start, end, Math.Max(0.0, Math.Min(1.0, t)));
        }

        /// <summary>
        /// A shape between two others: rays from (X, Y) every Angle radians meet both outlines,
        /// and the new outline runs through the points the fraction t of the way from the first
        /// crossing to the second. Rays that miss either outline are left out.
        /// </summary>
        public Shape Interpolate(Shape from, Shape to, double t)
        {
            Shape result = new Shape { config = from.config.Copy(), Gauge = from.Gauge, LayerName = from.LayerName };
            double step = Angle > 1e-6 ? Angle : Math.PI / 30.0;
            int count = (int)Math.Ceiling(2.0 * Math.PI / step - 1e-9);
            List<Point2D> pts = new List<Point2D>();
            for (int k = 0; k < count; k++)
            {
                double bearing = k * 2.0 * Math.PI / count;
                double a = from.RayDistance(X, Y, bearing);
                double b = to.RayDistance(X, Y, bearing);
                if (a < 0 || b < 0)
                {
                    continue;
                }
                double r = a + (b - a) * t;
                pts.Add(Trig.PRC(X, Y, bearing, r));
            }
            for (int i = 0; i < pts.Count; i++)
            {
                Point2D p = pts[i];
                Point2D q = pts[(i + 1) % pts.Count];
                result.Elements.Add(new ShapeElement { StartX = p.X, StartY = p.Y, EndX = q.X, EndY = q.Y });
            }
            return result;
        }

        /// <summary>
        /// The shape at a chainage placed in the section frame (X offset, Y level) for the given
        /// level, cant (m) and grade (rise over run), or null where none applies.
        /// </summary>
        public Shape GetShape(double chainage, Alignment alignment, double level, double cant, double grade, ShapeType type)
        {
            Shape shape = GetShapeAtChainage(chainage, type);
            if (shape == null)
            {
                return null;
            }
            int curve = alignment != null ? Math.Sign(alignment.Horizontal.RadiusAtChainage(chainage)) : 0;
            return shape.Place(curve, cant, Math.Atan(grade), level);
        }

        /// <summary>Names of the design shape and dynamic profile in force at the chainage, for the status bar.</summary>
        public string GetShapeString(double chainage, Alignment alignment)
        {
            UpdateSegments();
            ShapeControlSegment design = SegmentAt(DesignShapeSegments, chainage);
            ShapeControlSegment dynamic = SegmentAt(DynamicShapeSegments, chainage);
            if (design == null && dynamic == null)
            {
                return "";
            }
            if (alignment != null && alignment.Horizontal.Elements.Count >= 2 && !alignment.IsOnHzAlignment(chainage))
            {
                return "";
            }
            return "Shape: " + SegmentText(design) + "  Profile: " + SegmentText(dynamic);
        }

        private static string SegmentText(ShapeControlSegment seg)
        {
            if (seg == null)
            {
                return "None";
            }
            return seg.Morph && seg.EndShape != seg.StartShape ? seg.StartShape + " > " + seg.EndShape : seg.StartShape;
        }

        private static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static bool TryNumber(string text, out double value)
        {
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static string NativePath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
