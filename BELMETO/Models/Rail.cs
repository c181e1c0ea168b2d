using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace BELMETO.Models
{
    /// <summary>
    /// The rail head profile drawn at each rail of a tunnel section, read from SupportPath\Rail.txt:
    /// one "x,y" point a line (metres), X across from the rail's gauge point (positive away from
    /// the track centre), Y up from rail level. Lines that are not two numbers are skipped.
    /// The left rail uses the profile mirrored.
    /// </summary>
    public class Rail
    {
        /// <summary>The profile outline; empty when no file was read.</summary>
        public static List<Point2D> Profile { get; private set; } = new List<Point2D>();

        /// <summary>Reads the profile; a missing or unreadable file leaves it empty.</summary>
        public static void ReadRailFile(string fileName)
        {
            Profile = ProfileFile.Read(fileName);
        }
    }

    /// <summary>
    /// The train (vehicle) outline checked against a tunnel shape, read from SupportPath\Train.txt:
    /// one "x,y" point a line (metres), X across from the track centre, Y up from rail level.
    /// </summary>
    public class Train
    {
        public static List<Point2D> Profile { get; private set; } = new List<Point2D>();

        /// <summary>Reads the outline; a missing or unreadable file leaves it empty.</summary>
        public static void ReadTrainFile(string fileName)
        {
            Profile = ProfileFile.Read(fileName);
        }
    }

    internal static class ProfileFile
    {
        internal static List<Point2D> Read(string fileName)
        {
            List<Point2D> points = new List<Point2D>();
            if (string.IsNullOrEmpty(fileName))
            {
                return points;
            }
            string path = Path.DirectorySeparatorChar == '\\' ? fileName : fileName.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
            {
                return points;
            }
            try
            {
                foreach (string raw in File.ReadAllLines(path))
                {
                    string[] f = raw.Split(new[] { ',', ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (f.Length >= 2 &&
                        double.TryParse(f[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x) &&
                        double.TryParse(f[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
                    {
                        points.Add(new Point2D(x, y));
                    }
                }
            }
            catch (IOException)
            {
                points.Clear();
            }
            return points;
        }
    }
}
