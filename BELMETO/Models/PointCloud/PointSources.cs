/*
 * Gives the point-cloud converter one pull interface over three sources: LAS files, the program's
 * own binary point files, and the points of an octree already in memory. PointSources.Open picks
 * the file reader by extension. Each source learns Count and Bounds when it is constructed, then
 * hands out points one at a time from ReadNext until that returns null. The file readers own their
 * stream, close it if construction fails, and must be disposed by the caller. ReadNext advances a
 * single position, so each source is read through once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BELMETO.Models
{
    /// <summary>
    /// A raw point file read one point at a time by the converter.
    /// </summary>
    internal interface IPointSource : IDisposable
    {
        /// <summary>Name shown in the progress dialog.</summary>
        string Name { get; }

        /// <summary>Number of points the source holds.</summary>
        long Count { get; }

        /// <summary>Box around all points (from the file header where there is one).</summary>
        Bounds Bounds { get; }

        /// <summary>Next point, or null at the end.</summary>
        CloudPoint ReadNext();
    }

    /// <summary>
    /// Opens the converter's input files by extension: LAS, the temporary .bin of an ASCII
    /// import, and refuses the formats no reader exists for.
    /// </summary>
    internal static class PointSources
    {
        public static IPointSource Open(string path)
        {
            // Matching is case-insensitive through the upper-cased extension; a path with no
            // extension falls to the default and is refused.
            string ext = Path.GetExtension(path).ToUpperInvariant();
            switch (ext)
            {
                case ".LAS":
                    return new LasReader(path);
                case ".BIN":
                    return new BinPointReader(path);
                case ".LAZ":
                    throw new NotSupportedException("Compressed LAS (LAZ) files can't be read: " + Path.GetFileName(path) + ". Convert it to LAS first.");
                case ".E57":
                    throw new NotSupportedException("E57 files can't be read directly: " + Path.GetFileName(path) + ".");
                default:
                    throw new NotSupportedException("Point cloud format not supported: " + Path.GetFileName(path));
            }
        }
    }

    /// <summary>
    /// Reads LAS 1.0-1.4 files with point data formats 0-3: coordinates through the header's
    /// scale and offset, intensity, and RGB (formats 2 and 3) reduced to 8 bits when the file
    /// stores 16-bit colour.
    /// </summary>
    internal class LasReader : IPointSource
    {
        private readonly BinaryReader reader;
        private readonly int recordLength;
        private readonly int format;
        private readonly double scaleX, scaleY, scaleZ, offsetX, offsetY, offsetZ;
        private readonly int colorOffset;
        /// <summary>
        /// Set at most once, by DetectColorDepth, before the first point is handed out.
        /// </summary>
        private bool colorIs16Bit;
        /// <summary>
        /// Records handed out so far; ReadNext stops once this reaches Count.
        /// </summary>
        private long read;
        /// <summary>
        /// One buffer of recordLength bytes, reused by every read so that no array is made per
        /// point.
        /// </summary>
        private readonly byte[] record;

        public string Name { get; }

        public long Count { get; }

        public Bounds Bounds { get; }

        public int VersionMajor { get; }

        public int VersionMinor { get; }

        public LasReader(string path)
        {
            Name = Path.GetFileName(path);
            var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 1 << 16);
            reader = new BinaryReader(stream);
            try
            {
                // 227 bytes is the LAS 1.0 public header size, so a shorter file cannot hold the
                // fields read below; the first four bytes must be the LASF signature.
                if (stream.Length < 227 || Encoding.ASCII.GetString(reader.ReadBytes(4)) != "LASF")
                {
                    throw new InvalidDataException(Name + " is not a LAS file.");
                }
                // The positions follow the LAS public header layout: version at 24; header size,
                // point data offset, record count, format and record length from 94; then the
                // legacy point count; then scale factors, offsets and max/min pairs from 131.
                stream.Position = 24;
                VersionMajor = reader.ReadByte();
                VersionMinor = reader.ReadByte();
                stream.Position = 94;
                ushort headerSize = reader.ReadUInt16();
                uint pointOffset = reader.ReadUInt32();
                reader.ReadUInt32(); // number of variable length records
                byte formatId = reader.ReadByte();
                recordLength = reader.ReadUInt16();
                uint legacyCount = reader.ReadUInt32();
                stream.Position = 131;
                scaleX = reader.ReadDouble();
                scaleY = reader.ReadDouble();
                scaleZ = reader.ReadDouble();
                offsetX = reader.ReadDouble();
                offsetY = reader.ReadDouble();
                offsetZ = reader.ReadDouble();
                double maxX = reader.ReadDouble();
                double minX = reader.ReadDouble();
                double maxY = reader.ReadDouble();
                double minY = reader.ReadDouble();
                double maxZ = reader.ReadDouble();
                double minZ = reader.ReadDouble();
                Bounds = new Bounds(minX, minY, minZ, maxX, maxY, maxZ);

                // The top two bits of the format byte are set in compressed files, so they are
                // checked before the format number is tested.
                if ((formatId & 0xC0) != 0)
                {
                    throw new NotSupportedException("Compressed LAS (LAZ) data can't be read: " + Name + ".");
                }
                format = formatId;
                if (format > 3)
                {
                    throw new NotSupportedException("LAS point data format " + format + " can't be read (formats 0 to 3 are supported): " + Name + ".");
                }
                // Minimum record sizes: format 0 is 20 bytes, format 1 adds an 8-byte GPS time
                // (28), format 2 adds 6 bytes of RGB (26), and format 3 has both (34). Colour
                // therefore starts at byte 20 in format 2 and at byte 28 in format 3. Longer
                // records are accepted, because whole records of recordLength are read. The check
                // also keeps recordLength above zero for the division below.
                int minLength = format == 0 ? 20 : format == 1 ? 28 : format == 2 ? 26 : 34;
                if (recordLength < minLength)
                {
                    throw new InvalidDataException(Name + ": point record length " + recordLength + " is too short for format " + format + ".");
                }
                colorOffset = format == 2 ? 20 : format == 3 ? 28 : -1;

                long count = legacyCount;
                // In LAS 1.4 a 64-bit point count sits at byte 247; it replaces the 32-bit count
                // only when it is nonzero.
                if (VersionMajor == 1 && VersionMinor >= 4 && headerSize >= 255)
                {
                    stream.Position = 247;
                    ulong count64 = reader.ReadUInt64();
                    if (count64 > 0)
                    {
                        count = (long)count64;
                    }
                }
                // A header count beyond the file's length is cut to the records really present.
                long available = (stream.Length - pointOffset) / recordLength;
                // Example: a 1,000,227-byte file with points starting at 227 and 20-byte records
                // holds 50,000 records, so a header count of 60,000 becomes 50,000. A point offset
                // past the end gives a negative quotient, which Max turns into 0.
                Count = Math.Max(0, Math.Min(count, available));
                record = new byte[recordLength];

                if (colorOffset >= 0)
                {
                    // DetectColorDepth moves the stream, so the position is set back to the first
                    // record afterwards.
                    DetectColorDepth(pointOffset);
                }
                stream.Position = pointOffset;
            }
            catch
            {
                // Disposing the reader closes the file stream, so a rejected file does not stay
                // open; the exception is then rethrown.
                reader.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The LAS standard asks for 16-bit colour, but many writers store 0-255. The first
        /// points decide: any component above 255 means 16-bit colour.
        /// </summary>
        private void DetectColorDepth(uint pointOffset)
        {
            reader.BaseStream.Position = pointOffset;
            // Samples at most the first 10,000 records. If none has a component above 255 the
            // colour stays 8-bit, so a 16-bit file whose sampled colours are all very dark is read
            // as 8-bit.
            long sample = Math.Min(Count, 10000);
            for (long i = 0; i < sample; i++)
            {
                // A short read at the end of the file ends the sample early.
                if (reader.Read(record, 0, recordLength) != recordLength)
                {
                    break;
                }
                if (BitConverter.ToUInt16(record, colorOffset) > 255 || BitConverter.ToUInt16(record, colorOffset + 2) > 255 || BitConverter.ToUInt16(record, colorOffset + 4) > 255)
                {
                    colorIs16Bit = true;
                    return;
                }
            }
        }

        public CloudPoint ReadNext()
        {
            // Past Count, null is returned even if the stream holds more bytes.
            if (read >= Count)
            {
                return null;
            }
            int got = 0;
            // Read may return fewer bytes than asked for, so this loops until a whole record is
            // filled; reaching the end of the stream mid-record yields null and does not count the
            // record.
            while (got < recordLength)
            {
                int n = reader.Read(record, got, recordLength - got);
                if (n <= 0)
                {
                    return null;
                }
                got += n;
            }
            read++;
            // Coordinates are stored as 32-bit integers: a raw X of 123456 with scale 0.001 and
            // offset 500000 gives 500123.456. Intensity is the 16-bit value at byte 12.
            var p = new CloudPoint(
                BitConverter.ToInt32(record, 0) * scaleX + offsetX,
                BitConverter.ToInt32(record, 4) * scaleY + offsetY,
                BitConverter.ToInt32(record, 8) * scaleZ + offsetZ)
            {
                Intensity = BitConverter.ToUInt16(record, 12)
            };
            if (colorOffset >= 0)
            {
                int r = BitConverter.ToUInt16(record, colorOffset);
                int g = BitConverter.ToUInt16(record, colorOffset + 2);
                int b = BitConverter.ToUInt16(record, colorOffset + 4);
                // Shifting keeps the high byte: 65535 becomes 255 and 32768 becomes 128.
                if (colorIs16Bit)
                {
                    r >>= 8;
                    g >>= 8;
                    b >>= 8;
                }
                p.R = r;
                p.G = g;
                p.B = b;
            }
            else
            {
                // Without colour the point is shown grey by its intensity.
                int grey = p.Intensity >> 8;
                // The high byte of the 16-bit intensity is used, so 40000 gives 156, and any
                // intensity below 256 gives 0, which is black.
                p.R = p.G = p.B = grey;
            }
            return p;
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }

    /// <summary>
    /// Reads the cloud points ('P' records) of a file written by BinPointWriter; the bounds come
    /// from its trailing bounds record, or from the points when there is none.
    /// </summary>
    internal class BinPointReader : IPointSource
    {
        private readonly BinaryReader reader;

        public string Name { get; }

        public long Count { get; }

        public Bounds Bounds { get; }

        public BinPointReader(string path)
        {
            Name = Path.GetFileName(path);
            reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 1 << 16));
            try
            {
                if (!BinPointFormat.ReadHeader(reader))
                {
                    throw new InvalidDataException(Name + " is not a point file written by this program.");
                }
                // The position just after the header is kept so that the stream can be rewound
                // there once counting is done.
                long start = reader.BaseStream.Position;
                long count = 0;
                Bounds bounds = new Bounds();
                Bounds trailer = null;
                // The whole file is scanned once in the constructor to count point records and
                // gather their bounds, so opening a file costs a full pass before the first point
                // is read. A null record ends the scan.
                while (true)
                {
                    var rec = BinPointFormat.ReadRecord(reader);
                    if (rec == null)
                    {
                        break;
                    }
                    if (rec.Tag == BinPointFormat.PointTag)
                    {
                        count++;
                        bounds.Update(rec.X, rec.Y, rec.Z);
                    }
                    else if (rec.Tag == BinPointFormat.BoundsTag)
                    {
                        trailer = rec.Bounds;
                    }
                }
                Count = count;
                // The trailer's bounds are used only when present and valid; otherwise the bounds
                // gathered from the points are used, and with no points these are a default
                // Bounds.
                Bounds = trailer != null && trailer.IsValid ? trailer : bounds;
                reader.BaseStream.Position = start;
            }
            catch
            {
                reader.Dispose();
                throw;
            }
        }

        public CloudPoint ReadNext()
        {
            // Records other than points, such as the bounds trailer, are skipped; a null record
            // ends the data.
            while (true)
            {
                var rec = BinPointFormat.ReadRecord(reader);
                if (rec == null)
                {
                    return null;
                }
                if (rec.Tag == BinPointFormat.PointTag)
                {
                    return new CloudPoint(rec.X, rec.Y, rec.Z, rec.R, rec.G, rec.B, rec.Intensity);
                }
            }
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }

    /// <summary>
    /// Every point of an existing octree, node by node (the merge reads the open cloud this way).
    /// </summary>
    internal class OctreePointSource : IPointSource
    {
        private readonly List<OctreeNode> nodes = new List<OctreeNode>();
        private int nodeIndex;
        private List<CloudPoint> current;
        private int pointIndex;

        public string Name { get; }

        public long Count { get; }

        public Bounds Bounds { get; }

        public OctreePointSource(Octree octree)
        {
            Name = octree.Name;
            if (octree.Root != null)
            {
                // A null root leaves the node list empty, so Count is 0 and ReadNext returns null
                // at once.
                octree.Root.GetAllNodes(ref nodes);
            }
            long count = 0;
            foreach (var node in nodes)
            {
                // Count is the sum of the nodes' NumPoints, taken before any node is loaded.
                count += node.NumPoints;
            }
            Count = count;
            Bounds = octree.TightBounds.Copy();
        }

        public CloudPoint ReadNext()
        {
            // Nodes are loaded one at a time, only once the previous one is used up. An empty
            // node, or one whose store is not a List<CloudPoint> (current is then null), is passed
            // over and the next node is loaded.
            while (current == null || pointIndex >= current.Count)
            {
                if (nodeIndex >= nodes.Count)
                {
                    return null;
                }
                current = nodes[nodeIndex++].LoadIntoStore() as List<CloudPoint>;
                pointIndex = 0;
            }
            return current[pointIndex++];
        }

        /// <summary>
        /// No file is held, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
