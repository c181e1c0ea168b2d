using System;
using System.Collections.Generic;
using System.IO;

namespace BELMETO.Models
{
    /// <summary>
    /// The point records of an octree node file (data\r\&lt;node&gt;.bin). Each record is 18 bytes:
    /// X, Y, Z as Int32 steps of Octree.Scale above OffsetBounds.Min, then R, G, B, one spare
    /// byte and the UInt16 intensity.
    /// </summary>
    internal static class NodeFile
    {
        public const int RecordSize = 18;

        public static void Encode(CloudPoint p, Bounds offsetBounds, double scale, byte[] buffer, int offset)
        {
            WriteInt(buffer, offset, (int)Math.Round((p.X - offsetBounds.Min.X) / scale));
            WriteInt(buffer, offset + 4, (int)Math.Round((p.Y - offsetBounds.Min.Y) / scale));
            WriteInt(buffer, offset + 8, (int)Math.Round((p.Z - offsetBounds.Min.Z) / scale));
            buffer[offset + 12] = ClampByte(p.R);
            buffer[offset + 13] = ClampByte(p.G);
            buffer[offset + 14] = ClampByte(p.B);
            buffer[offset + 15] = 0;
            buffer[offset + 16] = (byte)(p.Intensity & 0xFF);
            buffer[offset + 17] = (byte)(p.Intensity >> 8);
        }

        public static CloudPoint Decode(byte[] buffer, int offset, Bounds offsetBounds, double scale)
        {
            return new CloudPoint(
                BitConverter.ToInt32(buffer, offset) * scale + offsetBounds.Min.X,
                BitConverter.ToInt32(buffer, offset + 4) * scale + offsetBounds.Min.Y,
                BitConverter.ToInt32(buffer, offset + 8) * scale + offsetBounds.Min.Z,
                buffer[offset + 12], buffer[offset + 13], buffer[offset + 14],
                BitConverter.ToUInt16(buffer, offset + 16));
        }

        /// <summary>All points of a node file; an empty list when the file does not exist.</summary>
        public static List<CloudPoint> Read(string path, Bounds offsetBounds, double scale)
        {
            var points = new List<CloudPoint>();
            if (!File.Exists(path))
            {
                return points;
            }
            byte[] data = File.ReadAllBytes(path);
            int count = data.Length / RecordSize;
            points.Capacity = count;
            for (int i = 0; i < count; i++)
            {
                points.Add(Decode(data, i * RecordSize, offsetBounds, scale));
            }
            return points;
        }

        /// <summary>Writes (replaces) a node file with the given points.</summary>
        public static void Write(string path, IList<CloudPoint> points, Bounds offsetBounds, double scale)
        {
            byte[] data = new byte[points.Count * RecordSize];
            for (int i = 0; i < points.Count; i++)
            {
                Encode(points[i], offsetBounds, scale, data, i * RecordSize);
            }
            File.WriteAllBytes(path, data);
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)value;
            buffer[offset + 1] = (byte)(value >> 8);
            buffer[offset + 2] = (byte)(value >> 16);
            buffer[offset + 3] = (byte)(value >> 24);
        }

        private static byte ClampByte(int v)
        {
            return (byte)(v < 0 ? 0 : v > 255 ? 255 : v);
        }
    }
}
