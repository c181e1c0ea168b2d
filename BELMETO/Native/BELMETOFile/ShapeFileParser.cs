/*
 * Reads the main .shp stream of an ESRI shapefile into a list of records, each holding its shape
 * type and its point lists. Read checks the file code and takes the file length from the header.
 * It then walks the records one by one, handing multi-part shapes to ReadMultiPart, and always
 * seeks to the end that each record header gives, so any bytes a shape does not read are skipped.
 * Header integers are big-endian and go through ReadBigEndianInt; everything inside a record is
 * little-endian and is read with BinaryReader directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BELMETO.Models;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// One record of an ESRI .shp file: its shape type and its parts (one part for a point).
    /// </summary>
    internal class ShapeRecord
    {
        /// <summary>
        /// The raw type code from the record, one of the constants in ShapeFileParser.
        /// </summary>
        public int ShapeType;
        /// <summary>
        /// For a point, the single part holds one point; for lines and polygons, each part is one
        /// run of points.
        /// </summary>
        public List<List<Point3D>> Parts = new List<List<Point3D>>();
    }

    /// <summary>
    /// Reads the geometry of an ESRI .shp file: Point (1), PolyLine (3), Polygon (5) and their
    /// Z forms (11, 13, 15). Null shapes are skipped; other types are refused.
    /// </summary>
    internal static class ShapeFileParser
    {
        public const int Point = 1, PolyLine = 3, Polygon = 5, PointZ = 11, PolyLineZ = 13, PolygonZ = 15;

        public static List<ShapeRecord> Read(string path)
        {
            var records = new List<ShapeRecord>();
            // Records are read in file order; an unsupported type or a short file ends the read
            // with an exception, and no records are returned.
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                // Main header: file code 9994 (big-endian), file length in 16-bit words (big-endian),
                // version 1000 and shape type (little-endian), bounding box; 100 bytes in all.
                if (ReadBigEndianInt(reader) != 9994)
                {
                    throw new InvalidDataException("Not an ESRI shape file: " + path);
                }
                // The file length sits at byte 24, after the file code and five unused integers.
                reader.BaseStream.Seek(24, SeekOrigin.Begin);
                // The length is counted in 16-bit words, so it is doubled into bytes: 50 words is
                // 100 bytes, a file with a header and no records. Multiplying by 2L keeps the sum
                // in long arithmetic.
                long fileLength = ReadBigEndianInt(reader) * 2L;
                reader.BaseStream.Seek(100, SeekOrigin.Begin);

                // The loop goes on only while a whole 8-byte record header fits before the stated
                // end.
                while (reader.BaseStream.Position + 8 <= fileLength)
                {
                    ReadBigEndianInt(reader); // record number
                    // The content length is in words too and leaves out the 8-byte record header,
                    // so next is counted from the position just after that header.
                    long contentLength = ReadBigEndianInt(reader) * 2L;
                    long next = reader.BaseStream.Position + contentLength;
                    int shapeType = reader.ReadInt32();

                    var record = new ShapeRecord { ShapeType = shapeType };
                    switch (shapeType)
                    {
                        case 0:
                            // A null shape (type 0) has no geometry and is dropped; the seek below
                            // still moves past its bytes.
                            record = null;
                            break;
                        case Point:
                        case PointZ:
                            // C# evaluates arguments left to right, so the first double read is X
                            // and the second is Y; Z starts at 0 for plain points.
                            var p = new Point3D(reader.ReadDouble(), reader.ReadDouble(), 0.0);
                            if (shapeType == PointZ)
                            {
                                // For PointZ the Z value follows X and Y; any measure after it is
                                // passed over by the seek to next.
                                p.Z = reader.ReadDouble();
                            }
                            record.Parts.Add(new List<Point3D> { p });
                            break;
                        case PolyLine:
                        case Polygon:
                        case PolyLineZ:
                        case PolygonZ:
                            ReadMultiPart(reader, record, shapeType == PolyLineZ || shapeType == PolygonZ);
                            break;
                        default:
                            throw new InvalidDataException("Unsupported shape type " + shapeType + " in " + path);
                    }

                    if (record != null)
                    {
                        records.Add(record);
                    }
                    // Seeking to next, rather than relying on what was read, keeps the loop on
                    // record boundaries, for example past the measure block of Z shapes.
                    reader.BaseStream.Seek(next, SeekOrigin.Begin);
                }
            }
            return records;
        }

        /// <summary>
        /// The body layout is: a bounding box, the part and point counts, the start index of each
        /// part, all X,Y pairs, and then, for Z forms only, a Z range and one Z per point.
        /// </summary>
        private static void ReadMultiPart(BinaryReader reader, ShapeRecord record, bool hasZ)
        {
            // Skips the four doubles of the bounding box.
            reader.BaseStream.Seek(32, SeekOrigin.Current); // bounding box
            int numParts = reader.ReadInt32();
            int numPoints = reader.ReadInt32();
            var starts = new int[numParts];
            for (int i = 0; i < numParts; i++)
            {
                starts[i] = reader.ReadInt32();
            }

            var points = new List<Point3D>(numPoints);
            for (int i = 0; i < numPoints; i++)
            {
                points.Add(new Point3D(reader.ReadDouble(), reader.ReadDouble(), 0.0));
            }

            if (hasZ)
            {
                // Skips the Z range of two doubles; the Z values that follow are set on the points
                // already read, in the same order.
                reader.BaseStream.Seek(16, SeekOrigin.Current); // Z range
                for (int i = 0; i < numPoints; i++)
                {
                    points[i].Z = reader.ReadDouble();
                }
            }

            for (int i = 0; i < numParts; i++)
            {
                // Each part runs from its start index up to the next part's start, and the last
                // part runs up to the point count: with 10 points and starts {0, 4}, the parts
                // hold 4 and 6 points.
                int end = i + 1 < numParts ? starts[i + 1] : numPoints;
                record.Parts.Add(points.GetRange(starts[i], end - starts[i]));
            }
        }

        private static int ReadBigEndianInt(BinaryReader reader)
        {
            var bytes = reader.ReadBytes(4);
            // ReadBytes returns fewer bytes at the end of the stream rather than throwing, so a
            // short read is turned into an exception here.
            if (bytes.Length < 4)
            {
                throw new EndOfStreamException();
            }
            // The most significant byte comes first, so the bytes 00 00 27 0A give 9994.
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }
    }
}
