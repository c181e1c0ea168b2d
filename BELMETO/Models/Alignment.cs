using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Maths;
using BELMETO.Models.Rendering;

namespace BELMETO.Models
{
    /// <summary>
    /// An alignment string: plan geometry (straights and arcs), level profile and cant, kept in a
    /// .nst file under the project's "Alignment Strings" folder.
    ///
    /// The .nst file is text, one record a line, fields separated by commas, numbers written with
    /// a full stop for the decimal sign:
    ///   ;BELMETO Alignment String Version 1
    ///   NAME,&lt;string name&gt;
    ///   START,&lt;start chainage&gt;
    ///   H,&lt;chainage&gt;,&lt;x&gt;,&lt;y&gt;,&lt;bearing (radians)&gt;,&lt;radius to next H (0 straight, + right, - left)&gt;
    ///   V,&lt;chainage&gt;,&lt;level&gt;,&lt;vertical curve length&gt;
    ///   C,&lt;chainage&gt;,&lt;cant&gt;
    /// H lines run in chainage order; the last one is the end of the string. Lines starting with
    /// ';' are comments.
    /// </summary>
    public class Alignment
    {
        private const string FileHeader = ";BELMETO Alignment String Version 1";

        public HorizontalGeometry Horizontal { get; set; } = new HorizontalGeometry();

        public VerticalProfile Vertical { get; set; } = new VerticalProfile();

        /// <summary>Cant (superelevation of the outer rail, in metres) against chainage: X chainage, Y cant.</summary>
        public List<Point2D> CantPoints { get; set; } = new List<Point2D>();

        public string StringName { get; set; } = "";

        /// <summary>The .nst file the string was read from or written to.</summary>
        public string StringFile { get; set; } = "";

        /// <summary>Import details shown when an alignment is chosen from an imported file.</summary>
        public AlignmentProperties Properties { get; set; } = new AlignmentProperties();

        /// <summary>The vertex buffer of the drawn string (null until rendered).</summary>
        public SharedRenderItem RenderItem { get; set; }

        /// <summary>The offset the rendered vertices are taken relative to.</summary>
        public Point3D ModelOffset { get; set; }

        /// <summary>Drawing coordinates (X, Y, grade level) along the string, refreshed when it is loaded or made.</summary>
        public List<Point3D> Coords { get; set; } = new List<Point3D>();

        /// <summary>Cant at a chainage, linear between the given values and held beyond them; 0 when there is none.</summary>
        public double GetCantAtChainage(double chainage)
        {
            if (CantPoints == null || CantPoints.Count == 0)
            {
                return 0.0;
            }
            List<Point2D> cant = CantPoints.OrderBy(c => c.X).ToList();
            if (chainage <= cant[0].X)
            {
                return cant[0].Y;
            }
            for (int i = 0; i < cant.Count - 1; i++)
            {
                if (chainage <= cant[i + 1].X)
                {
                    double run = cant[i + 1].X - cant[i].X;
                    if (run <= 0.0)
                    {
                        return cant[i + 1].Y;
                    }
                    return cant[i].Y + (cant[i + 1].Y - cant[i].Y) * (chainage - cant[i].X) / run;
                }
            }
            return cant[cant.Count - 1].Y;
        }

        /// <summary>True when the chainage lies within the plan geometry.</summary>
        public bool IsOnHzAlignment(double chainage)
        {
            return Horizontal.Elements.Count >= 2 && chainage >= Horizontal.MinChainage && chainage <= Horizontal.MaxChainage;
        }

        /// <summary>The folder that holds the string's file, or "" when it has none.</summary>
        public string Directory()
        {
            if (string.IsNullOrEmpty(StringFile))
            {
                return "";
            }
            return Path.GetDirectoryName(NativePath(StringFile)) ?? "";
        }

        /// <summary>Points along the string every interval (and at each element), at the design level.</summary>
        public List<DTMPoint> GetPoints(double interval)
        {
            List<DTMPoint> points = new List<DTMPoint>();
            foreach (double chainage in Horizontal.SampleChainages(interval))
            {
                Point2D p = Horizontal.CoordsAtChAndOffset(chainage, 0.0);
                points.Add(new DTMPoint(p.X, p.Y, Vertical.GradeLevel(chainage)));
            }
            return points;
        }

        /// <summary>Replaces the list's contents with drawing coordinates every interval along the string.</summary>
        public void CalcDrawCoords(List<Point3D> coords, double interval)
        {
            if (coords == null)
            {
                return;
            }
            coords.Clear();
            foreach (double chainage in Horizontal.SampleChainages(interval))
            {
                Point2D p = Horizontal.CoordsAtChAndOffset(chainage, 0.0);
                coords.Add(new Point3D(p.X, p.Y, Vertical.GradeLevel(chainage)));
            }
        }

        /// <summary>
        /// Makes the string from a drawn line: straights through its points, the point levels as
        /// the profile, chainage from 0. The name is taken from the file name.
        /// </summary>
        public void LineToString(List<Point3D> points, string fileName)
        {
            Horizontal = new HorizontalGeometry();
            Vertical = new VerticalProfile();
            CantPoints = new List<Point2D>();
            StringFile = fileName ?? "";
            StringName = string.IsNullOrEmpty(fileName) ? "" : Path.GetFileNameWithoutExtension(NativePath(fileName));
            if (points == null)
            {
                return;
            }
            for (int i = 0; i < points.Count - 1; i++)
            {
                Horizontal.AddStraight(points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y);
            }
            // Each point's level goes at the chainage the plan geometry gives it.
            double chainage = Horizontal.MinChainage;
            for (int i = 0; i < points.Count; i++)
            {
                if (i > 0)
                {
                    chainage += Vector.FnDistance(points[i - 1].X, points[i - 1].Y, points[i].X, points[i].Y);
                }
                if (i == 0 || Vector.FnDistance(points[i - 1].X, points[i - 1].Y, points[i].X, points[i].Y) > 1e-6)
                {
                    Vertical.Elements.Add(new VerticalElement { Chainage = chainage, Level = points[i].Z });
                }
            }
            UpdateCoords();
        }

        /// <summary>Reads a .nst file. A missing or unreadable file leaves an empty string named after the file.</summary>
        public void LoadNST(string path)
        {
            Horizontal = new HorizontalGeometry();
            Vertical = new VerticalProfile();
            CantPoints = new List<Point2D>();
            StringFile = path ?? "";
            StringName = string.IsNullOrEmpty(path) ? "" : Path.GetFileNameWithoutExtension(NativePath(path));
            Coords = new List<Point3D>();
            if (string.IsNullOrEmpty(path) || !File.Exists(NativePath(path)))
            {
                return;
            }

            foreach (string rawLine in File.ReadAllLines(NativePath(path)))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                string[] f = line.Split(',');
                switch (f[0].Trim().ToUpperInvariant())
                {
                    case "NAME":
                        if (f.Length > 1)
                        {
                            StringName = line.Substring(line.IndexOf(',') + 1);
                        }
                        break;
                    case "START":
                        if (f.Length > 1 && TryNumber(f[1], out double start))
                        {
                            Horizontal.StartChainage = start;
                        }
                        break;
                    case "H":
                        if (f.Length >= 6 && TryNumber(f[1], out double ch) && TryNumber(f[2], out double x) && TryNumber(f[3], out double y)
                            && TryNumber(f[4], out double brg) && TryNumber(f[5], out double radius))
                        {
                            Horizontal.Elements.Add(new HorizontalElement { Chainage = ch, X = x, Y = y, Bearing = brg, Radius = radius });
                        }
                        break;
                    case "V":
                        if (f.Length >= 4 && TryNumber(f[1], out double vch) && TryNumber(f[2], out double level) && TryNumber(f[3], out double vc))
                        {
                            Vertical.Elements.Add(new VerticalElement { Chainage = vch, Level = level, CurveLength = vc });
                        }
                        break;
                    case "C":
                        if (f.Length >= 3 && TryNumber(f[1], out double cch) && TryNumber(f[2], out double cant))
                        {
                            CantPoints.Add(new Point2D(cch, cant));
                        }
                        break;
                }
            }
            Horizontal.Elements = Horizontal.Elements.OrderBy(e => e.Chainage).ToList();
            Vertical.Elements = Vertical.Elements.OrderBy(e => e.Chainage).ToList();
            UpdateCoords();
        }

        /// <summary>Writes the string to a .nst file, making its folder when needed.</summary>
        public void SaveNST(string path)
        {
            string file = NativePath(path);
            string folder = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(folder) && !System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(FileHeader);
            sb.AppendLine("NAME," + StringName);
            sb.AppendLine("START," + Number(Horizontal.StartChainage));
            foreach (HorizontalElement e in Horizontal.Elements)
            {
                sb.AppendLine("H," + Number(e.Chainage) + "," + Number(e.X) + "," + Number(e.Y) + "," + Number(e.Bearing) + "," + Number(e.Radius));
            }
            foreach (VerticalElement v in Vertical.Elements)
            {
                sb.AppendLine("V," + Number(v.Chainage) + "," + Number(v.Level) + "," + Number(v.CurveLength));
            }
            foreach (Point2D c in CantPoints)
            {
                sb.AppendLine("C," + Number(c.X) + "," + Number(c.Y));
            }
            File.WriteAllText(file, sb.ToString());
            StringFile = path;
        }

        private void UpdateCoords()
        {
            double length = Horizontal.MaxChainage - Horizontal.MinChainage;
            Coords = new List<Point3D>();
            CalcDrawCoords(Coords, Math.Max(length / 2000.0, 0.1));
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

    /// <summary>Import details of an alignment, shown as text in a property grid.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AlignmentProperties
    {
        public string AlignmentName { get; set; } = "";

        public string HorizontalLength { get; set; } = "";

        public string HorizontalElements { get; set; } = "";

        public string SourceFile { get; set; } = "";

        public string SourceFileType { get; set; } = "";

        public override string ToString()
        {
            return AlignmentName;
        }
    }
}
