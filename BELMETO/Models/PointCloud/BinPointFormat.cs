using System.IO;
using System.Text;

namespace BELMETO.Models
{
    /// <summary>
    /// Layout of the binary point files of BinPointWriter: the header "NRGBIN01", then tagged
    /// records until the end of the file:
    /// 'P' cloud point (X, Y, Z doubles; R, G, B bytes; UInt16 intensity),
    /// 'L' line vertex (X, Y, Z doubles; code string),
    /// 'C' coded point (X, Y, Z doubles; R, G, B bytes; code string),
    /// 'B' bounds (min X, Y, Z, max X, Y, Z doubles).
    /// </summary>
    internal static class BinPointFormat
    {
        public const string Magic = "NRGBIN01";
        public const byte PointTag = (byte)'P';
        public const byte LineTag = (byte)'L';
        public const byte CodedTag = (byte)'C';
        public const byte BoundsTag = (byte)'B';

        internal class Record
        {
            public byte Tag;
            public double X, Y, Z;
            public byte R, G, B;
            public ushort Intensity;
            public string Code;
            public Bounds Bounds;
        }

        public static void WriteHeader(BinaryWriter writer)
        {
            writer.Write(Encoding.ASCII.GetBytes(Magic));
        }

        public static bool ReadHeader(BinaryReader reader)
        {
            byte[] magic = reader.ReadBytes(Magic.Length);
            return magic.Length == Magic.Length && Encoding.ASCII.GetString(magic) == Magic;
        }

        /// <summary>The next record, or null at the end of the file (or at a cut-off record).</summary>
        public static Record ReadRecord(BinaryReader reader)
        {
            try
            {
                int tag = reader.BaseStream.ReadByte();
                if (tag < 0)
                {
                    return null;
                }
                var rec = new Record { Tag = (byte)tag };
                switch (rec.Tag)
                {
                    case PointTag:
                        ReadXyz(reader, rec);
                        rec.R = reader.ReadByte();
                        rec.G = reader.ReadByte();
                        rec.B = reader.ReadByte();
                        rec.Intensity = reader.ReadUInt16();
                        break;
                    case LineTag:
                        ReadXyz(reader, rec);
                        rec.Code = reader.ReadString();
                        break;
                    case CodedTag:
                        ReadXyz(reader, rec);
                        rec.R = reader.ReadByte();
                        rec.G = reader.ReadByte();
                        rec.B = reader.ReadByte();
                        rec.Code = reader.ReadString();
                        break;
                    case BoundsTag:
                        rec.Bounds = new Bounds(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(),
                            reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
                        break;
                    default:
                        throw new InvalidDataException("Unknown record in point file.");
                }
                return rec;
            }
            catch (EndOfStreamException)
            {
                return null;
            }
        }

        private static void ReadXyz(BinaryReader reader, Record rec)
        {
            rec.X = reader.ReadDouble();
            rec.Y = reader.ReadDouble();
            rec.Z = reader.ReadDouble();
        }
    }
}
