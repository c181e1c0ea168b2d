/*
 * Loads a .pcdat file in one pass: a magic string, a format version, the cloud's project file
 * name, and then any number of tagged sections, each made of a tag byte, an item count and that
 * many items. ReadFile sends each section to ReadLine, ReadCodedPoint, ReadZone or ReadCloudPoint.
 * Those read the fields in the exact order BinWriter writes them, so the reader and the writer
 * must change together. Results build up in local lists and replace the public ones only after the
 * whole file has been read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using BELMETO.Export;
using BELMETO.Models;

namespace BELMETO.Tools
{
    /// <summary>
    /// Reads a point cloud user data file (.pcdat) written by BinWriter.
    /// </summary>
    public class BinReader
    {
        private readonly string path;

        public BinReader(string path)
        {
            // Only stores the path; nothing is read until ReadFile is called.
            this.path = path;
        }

        /// <summary>Project file of the cloud the data belongs to.</summary>
        public string PointCloudFile { get; private set; }

        public List<Line> Lines { get; private set; } = new List<Line>();

        public List<CodedPoint> Points { get; private set; } = new List<CodedPoint>();

        public List<ZonePolygon> SelectionZones { get; private set; } = new List<ZonePolygon>();

        public List<ZonePolygon> DeselectionZones { get; private set; } = new List<ZonePolygon>();

        public List<CloudPoint> FilteredPoints { get; private set; } = new List<CloudPoint>();

        /// <summary>
        /// Reads the file. False (with empty lists) when it is missing, not a user data file or
        /// damaged.
        /// </summary>
        public bool ReadFile()
        {
            var lines = new List<Line>();
            var points = new List<CodedPoint>();
            var selection = new List<ZonePolygon>();
            var deselection = new List<ZonePolygon>();
            var filtered = new List<CloudPoint>();
            try
            {
                // Strings are read as length-prefixed UTF-8, the encoding given here;
                // FileShare.Read lets other readers open the file at the same time.
                using (var reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read), Encoding.UTF8))
                {
                    byte[] magic = reader.ReadBytes(BinWriter.Magic.Length);
                    // The magic is compared as ASCII text over exactly its own length, and a file
                    // shorter than that fails the length check.
                    if (magic.Length != BinWriter.Magic.Length || Encoding.ASCII.GetString(magic) != BinWriter.Magic)
                    {
                        return false;
                    }
                    int version = reader.ReadInt32();
                    // Files from a newer writer are refused; this version and older ones are read
                    // with the same layout.
                    if (version > BinWriter.Version)
                    {
                        return false;
                    }
                    string cloud = reader.ReadString();
                    int tag;
                    // ReadByte gives -1 only at the end of the stream, so a file must end right
                    // after a whole section; a section cut short throws EndOfStreamException, an
                    // IOException, and the read returns false.
                    while ((tag = reader.BaseStream.ReadByte()) >= 0)
                    {
                        // A count of 0 or less reads no items; a tag may appear more than once,
                        // and its items are then appended.
                        int count = reader.ReadInt32();
                        switch ((byte)tag)
                        {
                            case BinWriter.LinesTag:
                                for (int i = 0; i < count; i++) lines.Add(ReadLine(reader));
                                break;
                            case BinWriter.PointsTag:
                                for (int i = 0; i < count; i++) points.Add(ReadCodedPoint(reader));
                                break;
                            case BinWriter.SelectionTag:
                                // The zone kind comes from the tag, not from the file, so
                                // selection and deselection zones share one layout.
                                for (int i = 0; i < count; i++) selection.Add(ReadZone(reader, false));
                                break;
                            case BinWriter.DeselectionTag:
                                for (int i = 0; i < count; i++) deselection.Add(ReadZone(reader, true));
                                break;
                            case BinWriter.FilteredTag:
                                for (int i = 0; i < count; i++) filtered.Add(ReadCloudPoint(reader));
                                break;
                            default:
                                // After an unknown tag the size of its items is not known, so the
                                // rest of the file cannot be read and the whole read fails.
                                return false;
                        }
                    }
                    // Set only after every section has been read.
                    PointCloudFile = cloud;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                // Only I/O, access and argument errors, such as a bad path, become false; any
                // other exception passes to the caller.
                return false;
            }
            // A failed read returns before this point and leaves the lists that were there before,
            // which are empty on a new reader.
            Lines = lines;
            Points = points;
            SelectionZones = selection;
            DeselectionZones = deselection;
            FilteredPoints = filtered;
            return true;
        }

        private static Line ReadLine(BinaryReader reader)
        {
            // Object initializer members are assigned in the order written, which is the file
            // order: code, start label, packed ARGB colour, thickness, poly flag.
            var line = new Line
            {
                Code = reader.ReadString(),
                startLabel = reader.ReadString(),
                Color = Color.FromArgb(reader.ReadInt32()),
                Thickness = reader.ReadDouble(),
                IsPoly = reader.ReadBoolean(),
                Points = new List<Point3D>()
            };
            // The point count comes next, then X, Y and Z for each point.
            int n = reader.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                line.Points.Add(new Point3D(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble()));
            }
            return line;
        }

        private static CodedPoint ReadCodedPoint(BinaryReader reader)
        {
            // Each coded point is X, Y and Z as doubles, red, green and blue as 32-bit ints, the
            // code string, and a 32-bit float thickness.
            double x = reader.ReadDouble(), y = reader.ReadDouble(), z = reader.ReadDouble();
            int r = reader.ReadInt32(), g = reader.ReadInt32(), b = reader.ReadInt32();
            string code = reader.ReadString();
            float thickness = reader.ReadSingle();
            return new CodedPoint(x, y, z, r, g, b, code, thickness);
        }

        private static ZonePolygon ReadZone(BinaryReader reader, bool deselection)
        {
            // The Filtered flag comes first, then six doubles passed to Bounds in file order, then
            // the count and the 2D outline points.
            var zone = new ZonePolygon { IsDeselectionZone = deselection, Filtered = reader.ReadBoolean() };
            zone.Bounds = new Bounds(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
            int n = reader.ReadInt32();
            zone.Points = new List<Point2D>();
            for (int i = 0; i < n; i++)
            {
                zone.Points.Add(new Point2D(reader.ReadDouble(), reader.ReadDouble()));
            }
            return zone;
        }

        private static CloudPoint ReadCloudPoint(BinaryReader reader)
        {
            // Each point takes a fixed 29 bytes: three 8-byte doubles, three single bytes and a
            // 16-bit unsigned value.
            return new CloudPoint(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(),
                reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadUInt16());
        }
    }
}
