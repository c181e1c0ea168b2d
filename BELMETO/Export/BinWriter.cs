/*
 * Serializes point cloud user data to a binary file through one BinaryWriter that the constructor
 * opens. The file starts with a header of magic bytes, the version and the cloud path, followed by
 * any number of tagged sections, each a tag byte, an item count and the items in a fixed field
 * order. The section methods may be called in any order and as often as needed after construction.
 * Close must come last to flush and release the file, and a reader must take the fields in exactly
 * the order written here.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using BELMETO.Models;

namespace BELMETO.Export
{
    /// <summary>
    /// Writes a point cloud user data file (.pcdat): the path of the cloud it belongs to, then
    /// sections of user lines, coded points, selection and deselection zones and filtered
    /// points, each a tag, a count and the items (see BinReader). Sections may repeat.
    /// </summary>
    public class BinWriter
    {
        /// <summary>
        /// Written as raw ASCII bytes with no length prefix, unlike the length-prefixed strings
        /// elsewhere in the file, so a reader takes exactly its eight characters.
        /// </summary>
        internal const string Magic = "NRGPCDAT";
        internal const int Version = 1;
        /// <summary>
        /// Each section begins with one of these single-byte tags, which tells a reader which item
        /// layout follows the count.
        /// </summary>
        internal const byte LinesTag = (byte)'L';
        internal const byte PointsTag = (byte)'P';
        internal const byte SelectionTag = (byte)'S';
        internal const byte DeselectionTag = (byte)'D';
        internal const byte FilteredTag = (byte)'F';

        /// <summary>
        /// Owns the file stream from construction until Close, and every method appends to it in
        /// call order.
        /// </summary>
        private readonly BinaryWriter writer;

        /// <param name="path">The .pcdat file (replaced when it exists).</param>
        /// <param name="pointCloudFile">The project file of the cloud the data belongs to.</param>
        public BinWriter(string path, string pointCloudFile)
        {
            string dir = Path.GetDirectoryName(path);
            // Missing folders are created first, because FileStream fails on a path whose folder
            // doesn't exist; a bare file name has an empty directory and skips this step.
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // FileMode.Create truncates an existing file, and the UTF-8 encoding governs every
            // Write(string), which prefixes each string with its 7-bit encoded byte length.
            writer = new BinaryWriter(new FileStream(path, FileMode.Create, FileAccess.Write), Encoding.UTF8);
            writer.Write(Encoding.ASCII.GetBytes(Magic));
            writer.Write(Version);
            // Null becomes an empty string, because BinaryWriter.Write(string) throws on null.
            writer.Write(pointCloudFile ?? "");
        }

        public void WriteLines(List<Line> lines)
        {
            writer.Write(LinesTag);
            // The count goes before the items so a reader knows how many to take, and the list
            // itself must not be null.
            writer.Write(lines.Count);
            foreach (var line in lines)
            {
                // Null text fields are written as empty strings, for the same reason as the header
                // path.
                writer.Write(line.Code ?? "");
                writer.Write(line.startLabel ?? "");
                // The colour goes out as one 32-bit ARGB integer.
                writer.Write(line.Color.ToArgb());
                writer.Write(line.Thickness);
                writer.Write(line.IsPoly);
                // A null point list is written as a zero count, so every line item always has its
                // count field.
                var points = line.Points ?? new List<Point3D>();
                writer.Write(points.Count);
                foreach (var p in points)
                {
                    writer.Write(p.X);
                    writer.Write(p.Y);
                    writer.Write(p.Z);
                }
            }
        }

        public void WritePoints(List<CodedPoint> points)
        {
            writer.Write(PointsTag);
            writer.Write(points.Count);
            foreach (var p in points)
            {
                writer.Write(p.X);
                writer.Write(p.Y);
                writer.Write(p.Z);
                writer.Write(p.R);
                writer.Write(p.G);
                writer.Write(p.B);
                writer.Write(p.Code ?? "");
                writer.Write(p.Thickness);
            }
        }

        /// <summary>Writes selection zones (selection true) or deselection zones.</summary>
        public void WriteZones(List<ZonePolygon> zones, bool selection)
        {
            writer.Write(selection ? SelectionTag : DeselectionTag);
            writer.Write(zones.Count);
            foreach (var zone in zones)
            {
                writer.Write(zone.Filtered);
                // A missing Bounds is written from a default Bounds, so all six coordinates are
                // always present.
                var b = zone.Bounds ?? new Bounds();
                writer.Write(b.Min.X);
                writer.Write(b.Min.Y);
                writer.Write(b.Min.Z);
                writer.Write(b.Max.X);
                writer.Write(b.Max.Y);
                writer.Write(b.Max.Z);
                var points = zone.Points ?? new List<Point2D>();
                writer.Write(points.Count);
                foreach (var p in points)
                {
                    writer.Write(p.X);
                    writer.Write(p.Y);
                }
            }
        }

        public void WriteFilteredPoints(List<CloudPoint> points)
        {
            writer.Write(FilteredTag);
            writer.Write(points.Count);
            foreach (var p in points)
            {
                writer.Write(p.X);
                writer.Write(p.Y);
                writer.Write(p.Z);
                // Each colour channel is cast to a single byte, so a reader takes three bytes for
                // the colour before the intensity.
                writer.Write((byte)p.R);
                writer.Write((byte)p.G);
                writer.Write((byte)p.B);
                writer.Write(p.Intensity);
            }
        }

        public void Close()
        {
            // Closing the writer also flushes and closes the FileStream beneath it, and nothing
            // may be written after this call.
            writer.Close();
        }
    }
}
