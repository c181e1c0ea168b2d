using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BELMETO.Maths;

namespace BELMETO.Models
{
    /// <summary>
    /// A tunnel shape: a closed outline of straights and arcs in the shape's own frame (X across,
    /// positive right; Y up), with the settings (config) that place it against the alignment.
    ///
    /// Shape file (written by WriteShapeFile, read by ReadShapeFile), text, full stop decimals:
    ///   ;BELMETO Shape File Version 2
    ///   [settings]   key=value lines: layer and each TunnelConfig value (the gauge is the project's)
    ///   [elements]   one element a line: startx,starty,endx,endy,radius[,layer]
    /// Version 1 shape file (read by ImportSHP): one vertex a line, "x y [radius]" or
    /// "x,y[,radius]", the radius belonging to the piece from that vertex to the next; the outline
    /// closes back to the first vertex. Lines that do not start with a number are skipped.
    /// </summary>
    public class Shape
    {
        private const string FileHeader = ";BELMETO Shape File Version 2";
        private const string FileExtension = ".NRGSHP";
        private const string FileFilter = "Shape Files (*.NRGSHP;*.SHP)|*.NRGSHP;*.SHP";

        public BindingList<ShapeElement> Elements { get; set; } = new BindingList<ShapeElement>();

        public TunnelConfig config { get; set; } = new TunnelConfig();

        /// <summary>Full path of the file the shape was read from or written to; empty for a new shape.</summary>
        public string FileName { get; set; } = string.Empty;

        public string LayerName { get; set; } = string.Empty;

        /// <summary>Rail gauge (m) used to turn cant into a rotation.</summary>
        public double Gauge { get; set; } = 1.435;

        /// <summary>True once the shape has been edited since it was read or written.</summary>
        public bool Changed { get; set; }

        /// <summary>Coordinates of the highlighted point in the last drawing.</summary>
        public double DispXOffset { get; set; }

        public double DispYOffset { get; set; }

        /// <summary>Where the alignment point lies in this shape's frame (moved with the shape by a transformation).</summary>
        private Point2D axisOrigin = new Point2D(0, 0);

        /// <summary>Corners of the carriage outline in this shape's frame, when it has carriage dimensions.</summary>
        private List<Point2D> carriage = new List<Point2D>();

        public Shape()
        {
        }

        /// <summary>A shape read from a shape file (current or version 1); an unreadable file gives an empty shape.</summary>
        public Shape(string fileName, double gauge)
        {
            Gauge = gauge;
            if (!string.IsNullOrEmpty(fileName))
            {
                ReadShapeFile(fileName, Path.GetDirectoryName(NativePath(fileName)) ?? "");
            }
        }

        /// <summary>Centre of the outline's extent (for a circle, its centre).</summary>
        public Point2D ShapeCentre
        {
            get
            {
                List<Point2D> outline = ExplodeShape(0, 0, 0.05);
                if (outline.Count == 0)
                {
                    return new Point2D(0, 0);
                }
                return new Point2D((outline.Min(p => p.X) + outline.Max(p => p.X)) / 2.0, (outline.Min(p => p.Y) + outline.Max(p => p.Y)) / 2.0);
            }
        }

        public Shape Copy()
        {
            Shape copy = new Shape
            {
                config = config.Copy(),
                FileName = FileName,
                LayerName = LayerName,
                Gauge = Gauge,
                Changed = Changed,
                axisOrigin = new Point2D(axisOrigin.X, axisOrigin.Y),
                carriage = carriage.Select(p => new Point2D(p.X, p.Y)).ToList()
            };
            foreach (ShapeElement e in Elements)
            {
                copy.Elements.Add(e.Copy());
            }
            return copy;
        }

        #region Files

        /// <summary>
        /// Reads a shape file. An empty name asks for the file, starting in the folder; a name
        /// without a folder is looked for in the folder. Files without the current header are read
        /// as version 1 shape files. False when nothing was read.
        /// </summary>
        public bool ReadShapeFile(string fileName, string folder)
        {
            string path = fileName;
            if (string.IsNullOrEmpty(path))
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = FileFilter;
                    if (!string.IsNullOrEmpty(folder) && Directory.Exists(NativePath(folder)))
                    {
                        dialog.InitialDirectory = NativePath(folder);
                    }
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                    path = dialog.FileName;
                }
            }
            else if (!Path.IsPathRooted(NativePath(path)) && !string.IsNullOrEmpty(folder))
            {
                path = Path.Combine(NativePath(folder), path);
            }
            path = NativePath(path);
            if (!File.Exists(path))
            {
                return false;
            }

            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (IOException)
            {
                return false;
            }
            if (!lines.Any(l => l.Trim() == FileHeader))
            {
                if (!ImportSHP(path))
                {
                    return false;
                }
                FileName = path;
                Changed = false;
                return true;
            }

            TunnelConfig newConfig = new TunnelConfig();
            BindingList<ShapeElement> newElements = new BindingList<ShapeElement>();
            string layer = "";
            string part = "";
            foreach (string raw in lines)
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
                if (part == "settings")
                {
                    int eq = line.IndexOf('=');
                    if (eq <= 0)
                    {
                        continue;
                    }
                    string key = line.Substring(0, eq).Trim().ToLowerInvariant();
                    string value = line.Substring(eq + 1).Trim();
                    if (key == "layer")
                    {
                        layer = value;
                    }
                    else if (TryNumber(value, out double number))
                    {
                        SetConfigValue(newConfig, key, number);
                    }
                }
                else if (part == "elements")
                {
                    string[] f = line.Split(',');
                    if (f.Length >= 5 && TryNumber(f[0], out double sx) && TryNumber(f[1], out double sy) && TryNumber(f[2], out double ex)
                        && TryNumber(f[3], out double ey) && TryNumber(f[4], out double r))
                    {
                        newElements.Add(new ShapeElement { StartX = sx, StartY = sy, EndX = ex, EndY = ey, Radius = r, Layer = f.Length > 5 ? f[5] : "" });
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            Elements = newElements;
            config = newConfig;
            LayerName = layer;
            FileName = path;
            Changed = false;
            return true;
        }

        /// <summary>
        /// Writes the shape file. An empty name asks for one, starting in the folder; a name
        /// without a folder is written into the folder (made when missing).
        /// </summary>
        public void WriteShapeFile(string fileName, string folder)
        {
            string path = fileName;
            string nativeFolder = string.IsNullOrEmpty(folder) ? "" : NativePath(folder);
            if (string.IsNullOrEmpty(path))
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "Shape Files (*.NRGSHP)|*.NRGSHP";
                    dialog.DefaultExt = FileExtension;
                    if (nativeFolder != "" && Directory.Exists(nativeFolder))
                    {
                        dialog.InitialDirectory = nativeFolder;
                    }
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    path = dialog.FileName;
                }
            }
            else if (!Path.IsPathRooted(NativePath(path)) && nativeFolder != "")
            {
                path = Path.Combine(nativeFolder, path);
            }
            path = NativePath(path);
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(FileHeader);
            sb.AppendLine("[settings]");
            sb.AppendLine("layer=" + LayerName);
            foreach (KeyValuePair<string, double> kv in ConfigValues(config))
            {
                sb.AppendLine(kv.Key + "=" + Number(kv.Value));
            }
            sb.AppendLine("[elements]");
            foreach (ShapeElement e in Elements)
            {
                sb.AppendLine(Number(e.StartX) + "," + Number(e.StartY) + "," + Number(e.EndX) + "," + Number(e.EndY) + "," + Number(e.Radius) + "," + (e.Layer ?? ""));
            }
            File.WriteAllText(path, sb.ToString());
            FileName = path;
            Changed = false;
        }

        /// <summary>
        /// Reads a version 1 shape file. The shape gets no file name (saving asks for one) and is
        /// marked changed. False when the file has fewer than two vertices or cannot be read.
        /// </summary>
        public bool ImportSHP(string fileName)
        {
            string path = NativePath(fileName ?? "");
            if (!File.Exists(path))
            {
                return false;
            }
            List<double[]> vertices = new List<double[]>();
            try
            {
                foreach (string raw in File.ReadAllLines(path))
                {
                    string[] f = raw.Split(new[] { ' ', ',', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (f.Length < 2 || !TryNumber(f[0], out double x) || !TryNumber(f[1], out double y))
                    {
                        continue;
                    }
                    double r = 0.0;
                    if (f.Length >= 3 && !TryNumber(f[2], out r))
                    {
                        r = 0.0;
                    }
                    vertices.Add(new[] { x, y, r });
                }
            }
            catch (IOException)
            {
                return false;
            }
            if (vertices.Count < 2)
            {
                return false;
            }
            BindingList<ShapeElement> newElements = new BindingList<ShapeElement>();
            for (int i = 0; i < vertices.Count; i++)
            {
                double[] a = vertices[i];
                double[] b = vertices[(i + 1) % vertices.Count];
                if (a[0] == b[0] && a[1] == b[1])
                {
                    continue;
                }
                newElements.Add(new ShapeElement { StartX = a[0], StartY = a[1], EndX = b[0], EndY = b[1], Radius = a[2] });
            }
            Elements = newElements;
            config = new TunnelConfig();
            LayerName = Path.GetFileNameWithoutExtension(path);
            FileName = string.Empty;
            Changed = true;
            return true;
        }

        private static IEnumerable<KeyValuePair<string, double>> ConfigValues(TunnelConfig c)
        {
            yield return new KeyValuePair<string, double>("centreoffsetx", c.CenterOffsetX);
            yield return new KeyValuePair<string, double>("centreoffsety", c.CenterOffsetY);
            yield return new KeyValuePair<string, double>("righthandx", c.RightHandX);
            yield return new KeyValuePair<string, double>("righthandy", c.RightHandY);
            yield return new KeyValuePair<string, double>("lefthandx", c.LeftHandX);
            yield return new KeyValuePair<string, double>("lefthandy", c.LeftHandY);
            yield return new KeyValuePair<string, double>("applycant", c.ApplyCant);
            yield return new KeyValuePair<string, double>("yfrom", c.YFrom);
            yield return new KeyValuePair<string, double>("measurex", c.MeasureX);
            yield return new KeyValuePair<string, double>("measurey", c.MeasureY);
            yield return new KeyValuePair<string, double>("yvert", c.YVert);
            yield return new KeyValuePair<string, double>("cantpercent", c.CantPercent);
            yield return new KeyValuePair<string, double>("ignorerotation", c.IgnoreRotaition ? 1 : 0);
            yield return new KeyValuePair<string, double>("carriagedim1", c.CarrriageDim1);
            yield return new KeyValuePair<string, double>("carriagedim2", c.CarrriageDim2);
            yield return new KeyValuePair<string, double>("carriagedim3", c.CarrriageDim3);
        }

        private void SetConfigValue(TunnelConfig c, string key, double v)
        {
            switch (key)
            {
                case "centreoffsetx": c.CenterOffsetX = v; break;
                case "centreoffsety": c.CenterOffsetY = v; break;
                case "righthandx": c.RightHandX = v; break;
                case "righthandy": c.RightHandY = v; break;
                case "lefthandx": c.LeftHandX = v; break;
                case "lefthandy": c.LeftHandY = v; break;
                case "applycant": c.ApplyCant = (int)v; break;
                case "yfrom": c.YFrom = (int)v; break;
                case "measurex": c.MeasureX = (int)v; break;
                case "measurey": c.MeasureY = (int)v; break;
                case "yvert": c.YVert = (int)v; break;
                case "cantpercent": c.CantPercent = v; break;
                case "ignorerotation": c.IgnoreRotaition = v != 0; break;
                case "carriagedim1": c.CarrriageDim1 = v; break;
                case "carriagedim2": c.CarrriageDim2 = v; break;
                case "carriagedim3": c.CarrriageDim3 = v; break;
            }
        }

        #endregion

        #region Placing the shape

        /// <summary>
        /// The shape placed at a chainage of the alignment, in the section frame: X the offset
        /// from the alignment, Y the level. Cant, grade and the curve direction come from the
        /// alignment.
        /// </summary>
        public Shape GetTansformedShape(Alignment alignment, double chainage)
        {
            if (alignment == null)
            {
                return GetTansformedShape(0, 0.0, 0.0);
            }
            double level = alignment.Vertical.GradeLevel(chainage, out double grade);
            double cant = alignment.GetCantAtChainage(chainage);
            int curve = Math.Sign(alignment.Horizontal.RadiusAtChainage(chainage));
            return Place(curve, cant, Math.Atan(grade), level);
        }

        /// <summary>The shape placed for a curve direction, cant (m), grade angle and level.</summary>
        internal Shape Place(int curve, double cant, double gradeRadians, double level)
        {
            return Transform(curve, CantAngle(cant), cant * config.CantPercent / 100.0, gradeRadians, level);
        }

        /// <summary>
        /// The shape placed against the alignment point (0, 0) on a curve (positive right-hand,
        /// negative left-hand, 0 straight), with the track canted by the angle in degrees
        /// (positive lifts the left rail) and the given grade angle in radians.
        /// </summary>
        public Shape GetTansformedShape(int curve, double cantDegrees, double gradeRadians)
        {
            double theta = Trig.DegToRad(cantDegrees) * config.CantPercent / 100.0;
            return Transform(curve, theta, Gauge * Math.Sin(theta), gradeRadians, 0.0);
        }

        /// <summary>Cant (m) as a rotation of the track, allowing for the percentage of cant used.</summary>
        internal double CantAngle(double cant)
        {
            if (Gauge <= 0.0)
            {
                return 0.0;
            }
            double ratio = cant * config.CantPercent / 100.0 / Gauge;
            return Math.Asin(Math.Max(-1.0, Math.Min(1.0, ratio)));
        }

        /// <summary>
        /// Places the shape: curve and centre offsets, stretch for a shape measured square to the
        /// grade, then onto the canted track at its Y origin, then up by the level.
        /// </summary>
        private Shape Transform(int curve, double theta, double cantMetres, double gradeRadians, double level)
        {
            TunnelConfig c = config;
            double offX = c.CenterOffsetX + (curve > 0 ? c.RightHandX : curve < 0 ? c.LeftHandX : 0.0);
            double offY = c.CenterOffsetY + (curve > 0 ? c.RightHandY : curve < 0 ? c.LeftHandY : 0.0);
            double cosGrade = Math.Cos(gradeRadians);
            double stretch = (c.YVert == 1 && Math.Abs(cosGrade) > 1e-6) ? 1.0 / cosGrade : 1.0;

            double half = Gauge / 2.0;
            double cos = Math.Cos(theta), sin = Math.Sin(theta);
            // The track turns (clockwise for positive cant) about its low rail.
            double pivotX = theta > 0 ? half : theta < 0 ? -half : 0.0;
            Func<double, Point2D> rail = x => new Point2D(pivotX + (x - pivotX) * cos, -(x - pivotX) * sin);
            Point2D left = rail(-half);
            Point2D right = rail(half);
            Point2D centre = rail(0.0);

            Point2D origin;
            Point2D ux, uy;
            bool rotate = c.ApplyCant == 0 && !c.IgnoreRotaition && theta != 0.0;
            if (c.ApplyCant == 1)
            {
                // The tunnel centre moves across with the canted track; the shape does not turn.
                double centreHeight = ShapeCentre.Y + offY;
                origin = new Point2D(Math.Tan(theta) * centreHeight, Math.Abs(cantMetres) / 2.0);
                ux = new Point2D(1, 0);
                uy = new Point2D(0, 1);
            }
            else
            {
                switch (c.YFrom)
                {
                    case 1:
                        origin = new Point2D(0.0, 0.0);
                        break;
                    case 2:
                        origin = new Point2D(centre.X, left.Y);
                        break;
                    case 3:
                        origin = new Point2D(centre.X, right.Y);
                        break;
                    default:
                        origin = new Point2D(centre.X, Math.Min(left.Y, right.Y));
                        break;
                }
                ux = rotate && c.MeasureX == 1 ? new Point2D(cos, -sin) : new Point2D(1, 0);
                uy = rotate && c.MeasureY == 1 ? new Point2D(sin, cos) : new Point2D(0, 1);
            }

            Func<double, double, Point2D> map = (x, y) =>
            {
                double px = x + offX;
                double py = (y + offY) * stretch;
                return new Point2D(origin.X + px * ux.X + py * uy.X, origin.Y + px * ux.Y + py * uy.Y + level);
            };

            // Arcs stay arcs only while the mapping keeps shape (a turn and a shift).
            bool conformal = stretch == 1.0 && Math.Abs(ux.X * uy.X + ux.Y * uy.Y) < 1e-12;

            Shape result = new Shape
            {
                config = c.Copy(),
                FileName = FileName,
                LayerName = LayerName,
                Gauge = Gauge,
                Changed = Changed
            };
            foreach (ShapeElement e in Elements)
            {
                if (conformal || e.Radius == 0.0)
                {
                    Point2D s = map(e.StartX, e.StartY);
                    Point2D en = map(e.EndX, e.EndY);
                    result.Elements.Add(new ShapeElement { StartX = s.X, StartY = s.Y, EndX = en.X, EndY = en.Y, Radius = e.Radius, Layer = e.Layer });
                }
                else
                {
                    List<Point2D> pts = ExplodeElement(e, 0.05);
                    for (int i = 0; i < pts.Count - 1; i++)
                    {
                        Point2D s = map(pts[i].X, pts[i].Y);
                        Point2D en = map(pts[i + 1].X, pts[i + 1].Y);
                        result.Elements.Add(new ShapeElement { StartX = s.X, StartY = s.Y, EndX = en.X, EndY = en.Y, Layer = e.Layer });
                    }
                }
            }
            result.axisOrigin = new Point2D(0.0, level);
            if (c.CarrriageDim1 > 0 && c.CarrriageDim3 > 0)
            {
                // The carriage sits on the track: width centred, floor height above the rails.
                double w = c.CarrriageDim1 / 2.0, floor = c.CarrriageDim2, top = c.CarrriageDim2 + c.CarrriageDim3;
                Point2D trackUx = new Point2D(cos, -sin), trackUy = new Point2D(sin, cos);
                foreach (Point2D corner in new[] { new Point2D(-w, floor), new Point2D(w, floor), new Point2D(w, top), new Point2D(-w, top) })
                {
                    result.carriage.Add(new Point2D(centre.X + corner.X * trackUx.X + corner.Y * trackUy.X, centre.Y + corner.X * trackUx.Y + corner.Y * trackUy.Y + level));
                }
            }
            return result;
        }

        /// <summary>The shape moved by (dx, dy).</summary>
        public Shape Shifted(double dx, double dy)
        {
            Shape copy = Copy();
            foreach (ShapeElement e in copy.Elements)
            {
                e.StartX += dx;
                e.StartY += dy;
                e.EndX += dx;
                e.EndY += dy;
            }
            copy.axisOrigin = new Point2D(axisOrigin.X + dx, axisOrigin.Y + dy);
            foreach (Point2D p in copy.carriage)
            {
                p.X += dx;
                p.Y += dy;
            }
            return copy;
        }

        #endregion

        #region Geometry

        /// <summary>
        /// The outline as points (arcs split every step metres, at least every ~2 degrees), moved
        /// by (offsetX, offsetY). Consecutive elements share their joining point once.
        /// </summary>
        public List<Point2D> ExplodeShape(double offsetX, double offsetY, double step)
        {
            List<Point2D> points = new List<Point2D>();
            foreach (ShapeElement e in Elements)
            {
                List<Point2D> pts = ExplodeElement(e, step);
                for (int i = 0; i < pts.Count; i++)
                {
                    Point2D p = new Point2D(pts[i].X + offsetX, pts[i].Y + offsetY);
                    if (points.Count > 0 && Math.Abs(points[points.Count - 1].X - p.X) < 1e-9 && Math.Abs(points[points.Count - 1].Y - p.Y) < 1e-9)
                    {
                        continue;
                    }
                    points.Add(p);
                }
            }
            if (points.Count > 2 && Math.Abs(points[0].X - points[points.Count - 1].X) < 1e-9 && Math.Abs(points[0].Y - points[points.Count - 1].Y) < 1e-9)
            {
                points.RemoveAt(points.Count - 1);
            }
            return points;
        }

        /// <summary>
        /// Distance round the outline (from the start of the first element) to the point of the
        /// outline nearest (x, y), and how far (x, y) is from it.
        /// </summary>
        public void DistanceAndOffsetFromShape(double x, double y, ref double distance, ref double offset)
        {
            double best = double.MaxValue;
            double run = 0.0;
            foreach (ShapeElement e in Elements)
            {
                NearestOnElement(e, x, y, out Point2D near, out double along);
                double d = Vector.FnDistance(near.X, near.Y, x, y);
                if (d < best)
                {
                    best = d;
                    distance = run + along;
                    offset = d;
                }
                run += ElementLength(e);
            }
        }

        /// <summary>Distance from (x, y) to the outline: positive outside the shape, negative inside.</summary>
        public double Clearance(double x, double y)
        {
            double distance = 0.0, offset = 0.0;
            DistanceAndOffsetFromShape(x, y, ref distance, ref offset);
            List<Point2D> outline = ExplodeShape(0, 0, 0.02);
            return outline.Count >= 3 && Geometry.InPoly2D(outline, x, y) ? -offset : offset;
        }

        /// <summary>
        /// Distance from (cx, cy) along the bearing to the farthest crossing with the outline,
        /// or -1 when the ray misses it.
        /// </summary>
        public double RayDistance(double cx, double cy, double bearing)
        {
            double dx = Math.Sin(bearing), dy = Math.Cos(bearing);
            double best = -1.0;
            foreach (ShapeElement e in Elements)
            {
                if (e.Radius == 0.0 || !ArcGeometry(e, out Point2D centre, out double r, out double startBrg, out double sweep))
                {
                    // Ray against segment: solve c + t d = s + u (e - s).
                    double ex = e.EndX - e.StartX, ey = e.EndY - e.StartY;
                    double den = dx * ey - dy * ex;
                    if (Math.Abs(den) < 1e-12)
                    {
                        continue;
                    }
                    double qx = e.StartX - cx, qy = e.StartY - cy;
                    double t = (qx * ey - qy * ex) / den;
                    double u = (qx * dy - qy * dx) / den;
                    if (t >= 0 && u >= -1e-9 && u <= 1 + 1e-9 && t > best)
                    {
                        best = t;
                    }
                    continue;
                }
                // Ray against circle, then keep crossings that lie on the arc.
                double fx = cx - centre.X, fy = cy - centre.Y;
                double b = fx * dx + fy * dy;
                double cc = fx * fx + fy * fy - r * r;
                double disc = b * b - cc;
                if (disc < 0)
                {
                    continue;
                }
                double root = Math.Sqrt(disc);
                foreach (double t in new[] { -b - root, -b + root })
                {
                    if (t < 0)
                    {
                        continue;
                    }
                    double px = cx + t * dx, py = cy + t * dy;
                    if (OnArc(e, centre, startBrg, sweep, px, py) && t > best)
                    {
                        best = t;
                    }
                }
            }
            return best;
        }

        /// <summary>Area inside the outline.</summary>
        public double Area()
        {
            List<Point2D> outline = ExplodeShape(0, 0, 0.02);
            double area2 = 0.0;
            for (int i = 0; i < outline.Count; i++)
            {
                Point2D a = outline[i];
                Point2D b = outline[(i + 1) % outline.Count];
                area2 += a.X * b.Y - b.X * a.Y;
            }
            return Math.Abs(area2) / 2.0;
        }

        /// <summary>Centre, radius, bearing from the centre to the start, and swept angle of an arc element.</summary>
        internal static bool ArcGeometry(ShapeElement e, out Point2D centre, out double radius, out double startBearing, out double sweep)
        {
            centre = null;
            radius = Math.Abs(e.Radius);
            startBearing = 0.0;
            sweep = 0.0;
            double chord = Vector.FnDistance(e.StartX, e.StartY, e.EndX, e.EndY);
            if (e.Radius == 0.0 || chord < 1e-12)
            {
                return false;
            }
            double half = chord / 2.0;
            radius = Math.Max(radius, half);
            double h = Math.Sqrt(Math.Max(radius * radius - half * half, 0.0));
            double chordBearing = Trig.RPC(e.StartX, e.StartY, e.EndX, e.EndY);
            double side = e.Radius > 0 ? 1.0 : -1.0;
            // Right of the chord direction (sin b, cos b) is (cos b, -sin b).
            centre = new Point2D((e.StartX + e.EndX) / 2.0 + side * h * Math.Cos(chordBearing), (e.StartY + e.EndY) / 2.0 - side * h * Math.Sin(chordBearing));
            startBearing = Trig.RPC(centre.X, centre.Y, e.StartX, e.StartY);
            sweep = 2.0 * Math.Asin(Math.Min(half / radius, 1.0));
            return true;
        }

        private static bool OnArc(ShapeElement e, Point2D centre, double startBearing, double sweep, double x, double y)
        {
            double brg = Trig.RPC(centre.X, centre.Y, x, y);
            double turned = e.Radius > 0 ? brg - startBearing : startBearing - brg;
            turned %= 2.0 * Math.PI;
            if (turned < 0)
            {
                turned += 2.0 * Math.PI;
            }
            return turned <= sweep + 1e-9 || turned >= 2.0 * Math.PI - 1e-9;
        }

        internal static double ElementLength(ShapeElement e)
        {
            if (ArcGeometry(e, out Point2D c, out double r, out double sb, out double sweep))
            {
                return r * sweep;
            }
            return Vector.FnDistance(e.StartX, e.StartY, e.EndX, e.EndY);
        }

        /// <summary>The element as points from start to end, arcs split every step (and at least every ~2 degrees).</summary>
        internal static List<Point2D> ExplodeElement(ShapeElement e, double step)
        {
            List<Point2D> pts = new List<Point2D>();
            if (!ArcGeometry(e, out Point2D centre, out double r, out double startBearing, out double sweep))
            {
                pts.Add(new Point2D(e.StartX, e.StartY));
                pts.Add(new Point2D(e.EndX, e.EndY));
                return pts;
            }
            if (step <= 0)
            {
                step = 0.1;
            }
            int n = Math.Max(1, (int)Math.Ceiling(Math.Max(r * sweep / step, sweep / 0.035)));
            double dir = e.Radius > 0 ? 1.0 : -1.0;
            pts.Add(new Point2D(e.StartX, e.StartY));
            for (int i = 1; i < n; i++)
            {
                pts.Add(Trig.PRC(centre.X, centre.Y, startBearing + dir * sweep * i / n, r));
            }
            pts.Add(new Point2D(e.EndX, e.EndY));
            return pts;
        }

        /// <summary>The point of the element nearest (x, y), and its distance along the element.</summary>
        internal static void NearestOnElement(ShapeElement e, double x, double y, out Point2D near, out double along)
        {
            if (ArcGeometry(e, out Point2D centre, out double r, out double startBearing, out double sweep))
            {
                double brg = Trig.RPC(centre.X, centre.Y, x, y);
                double turned = e.Radius > 0 ? brg - startBearing : startBearing - brg;
                turned %= 2.0 * Math.PI;
                if (turned < 0)
                {
                    turned += 2.0 * Math.PI;
                }
                if (turned <= sweep)
                {
                    near = Trig.PRC(centre.X, centre.Y, brg, r);
                    along = turned * r;
                    return;
                }
                // Off the arc: whichever end is nearer.
                double toStart = Vector.FnDistance(e.StartX, e.StartY, x, y);
                double toEnd = Vector.FnDistance(e.EndX, e.EndY, x, y);
                near = toStart <= toEnd ? new Point2D(e.StartX, e.StartY) : new Point2D(e.EndX, e.EndY);
                along = toStart <= toEnd ? 0.0 : r * sweep;
                return;
            }
            double ex = e.EndX - e.StartX, ey = e.EndY - e.StartY;
            double len2 = ex * ex + ey * ey;
            double t = len2 > 0 ? ((x - e.StartX) * ex + (y - e.StartY) * ey) / len2 : 0.0;
            t = Math.Max(0.0, Math.Min(1.0, t));
            near = new Point2D(e.StartX + t * ex, e.StartY + t * ey);
            along = t * Math.Sqrt(len2);
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Draws the shape fitted into the panel (Y up), below topMargin pixels: the outline, the
        /// highlighted element (its start point becomes DispXOffset/DispYOffset), the axes through
        /// the alignment point, the carriage outline, survey points (moved by xOffset, yOffset;
        /// numbered when labelPoints), a second set of points, and the machine marks.
        /// </summary>
        public void DrawShape(PaintEventArgs e, Control panel, int highlight, bool drawAxis, bool drawCarriage,
            List<Point2D> points = null, List<Point2D> otherPoints = null, MachineGraphics machine = null,
            double xOffset = 0.0, double yOffset = 0.0, int topMargin = 0, bool labelPoints = false)
        {
            if (e == null || panel == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            List<Point2D> outline = ExplodeShape(0, 0, 0.02);
            List<Point2D> shifted = points?.Select(p => new Point2D(p.X + xOffset, p.Y + yOffset)).ToList() ?? new List<Point2D>();

            Bounds b = new Bounds();
            foreach (Point2D p in outline) b.Update(p.X, p.Y);
            foreach (Point2D p in shifted) b.Update(p.X, p.Y);
            if (otherPoints != null) foreach (Point2D p in otherPoints) b.Update(p.X, p.Y);
            if (drawCarriage) foreach (Point2D p in carriage) b.Update(p.X, p.Y);
            if (machine != null)
            {
                foreach (Point2D p in new[] { machine.FrontVector, machine.RearVector, machine.TopVector, machine.BottomVector, machine.LeftVector, machine.RightVector })
                {
                    if (p != null) b.Update(p.X, p.Y);
                }
            }
            if (!b.IsValid)
            {
                return;
            }

            const int margin = 20;
            double width = Math.Max(1, panel.ClientSize.Width - 2 * margin);
            double height = Math.Max(1, panel.ClientSize.Height - topMargin - 2 * margin);
            double sizeX = Math.Max(b.Size.X, 1e-3), sizeY = Math.Max(b.Size.Y, 1e-3);
            double scale = Math.Min(width / sizeX, height / sizeY);
            double left = margin + (width - sizeX * scale) / 2.0;
            double top = topMargin + margin + (height - sizeY * scale) / 2.0;
            Func<double, double, PointF> toScreen = (x, y) => new PointF((float)(left + (x - b.Min.X) * scale), (float)(top + (b.Max.Y - y) * scale));

            using (Pen axisPen = new Pen(Color.Gray, 1) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
            using (Pen shapePen = new Pen(Color.Blue, 2))
            using (Pen highlightPen = new Pen(Color.Red, 3))
            using (Pen carriagePen = new Pen(Color.DarkGreen, 1))
            using (Pen machinePen = new Pen(Color.Magenta, 2))
            using (Brush pointBrush = new SolidBrush(Color.Black))
            using (Brush otherBrush = new SolidBrush(Color.DarkOrange))
            using (Font font = new Font("Arial", 8))
            {
                if (drawAxis)
                {
                    PointF o = toScreen(axisOrigin.X, axisOrigin.Y);
                    g.DrawLine(axisPen, 0, o.Y, panel.ClientSize.Width, o.Y);
                    g.DrawLine(axisPen, o.X, topMargin, o.X, panel.ClientSize.Height);
                }
                for (int i = 0; i < Elements.Count; i++)
                {
                    List<Point2D> pts = ExplodeElement(Elements[i], 0.02);
                    PointF[] screen = pts.Select(p => toScreen(p.X, p.Y)).ToArray();
                    if (screen.Length >= 2)
                    {
                        g.DrawLines(i == highlight ? highlightPen : shapePen, screen);
                    }
                }
                if (highlight >= 0 && highlight < Elements.Count)
                {
                    ShapeElement h = Elements[highlight];
                    DispXOffset = h.StartX;
                    DispYOffset = h.StartY;
                    PointF s = toScreen(h.StartX, h.StartY);
                    g.DrawEllipse(highlightPen, s.X - 4, s.Y - 4, 8, 8);
                }
                if (drawCarriage && carriage.Count >= 3)
                {
                    g.DrawPolygon(carriagePen, carriage.Select(p => toScreen(p.X, p.Y)).ToArray());
                }
                for (int i = 0; i < shifted.Count; i++)
                {
                    PointF s = toScreen(shifted[i].X, shifted[i].Y);
                    g.FillEllipse(pointBrush, s.X - 3, s.Y - 3, 6, 6);
                    if (labelPoints)
                    {
                        g.DrawString((i + 1).ToString(), font, pointBrush, s.X + 4, s.Y - 12);
                    }
                }
                if (otherPoints != null)
                {
                    foreach (Point2D p in otherPoints)
                    {
                        PointF s = toScreen(p.X, p.Y);
                        g.FillRectangle(otherBrush, s.X - 2, s.Y - 2, 4, 4);
                    }
                }
                if (machine != null && machine.FrontVector != null && machine.RearVector != null)
                {
                    PointF rear = toScreen(machine.RearVector.X, machine.RearVector.Y);
                    g.DrawLine(machinePen, toScreen(machine.FrontVector.X, machine.FrontVector.Y), rear);
                    foreach (Point2D p in new[] { machine.TopVector, machine.BottomVector, machine.LeftVector, machine.RightVector })
                    {
                        if (p != null)
                        {
                            g.DrawLine(machinePen, rear, toScreen(p.X, p.Y));
                        }
                    }
                }
            }
        }

        #endregion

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
