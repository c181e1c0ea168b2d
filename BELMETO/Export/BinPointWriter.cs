using System.IO;
using BELMETO.Models;

namespace BELMETO.Export
{
    /// <summary>
    /// Writes the binary point file (BinPointFormat): the temporary file of an ASCII import,
    /// which the converter reads, and the BINARY export.
    /// </summary>
    public class BinPointWriter : PointWriter
    {
        private readonly BinaryWriter writer;

        public BinPointWriter(string path)
        {
            writer = new BinaryWriter(new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, 1 << 16));
            BinPointFormat.WriteHeader(writer);
        }

        /// <summary>Writes one cloud point: position, colour and intensity.</summary>
        public void Write(double x, double y, double z, byte r, byte g, byte b, ushort intensity)
        {
            WriteCloudPoint(x, y, z, r, g, b, intensity);
        }

        /// <summary>Writes the box around the points (after the points; the converter takes it as the file's bounds).</summary>
        public void WriteBounds(Bounds bounds)
        {
            writer.Write(BinPointFormat.BoundsTag);
            writer.Write(bounds.Min.X);
            writer.Write(bounds.Min.Y);
            writer.Write(bounds.Min.Z);
            writer.Write(bounds.Max.X);
            writer.Write(bounds.Max.Y);
            writer.Write(bounds.Max.Z);
        }

        public void Close()
        {
            writer.Close();
        }

        public override void CloseWriter()
        {
            Close();
        }

        public override void WriteLinePoint(double x, double y, double z, string code)
        {
            writer.Write(BinPointFormat.LineTag);
            writer.Write(x);
            writer.Write(y);
            writer.Write(z);
            writer.Write(code ?? "");
        }

        protected override void WriteCloudPoint(double x, double y, double z, byte r, byte g, byte b, ushort intensity)
        {
            writer.Write(BinPointFormat.PointTag);
            writer.Write(x);
            writer.Write(y);
            writer.Write(z);
            writer.Write(r);
            writer.Write(g);
            writer.Write(b);
            writer.Write(intensity);
        }

        protected override void WriteCodedPoint(double x, double y, double z, byte r, byte g, byte b, string code)
        {
            writer.Write(BinPointFormat.CodedTag);
            writer.Write(x);
            writer.Write(y);
            writer.Write(z);
            writer.Write(r);
            writer.Write(g);
            writer.Write(b);
            writer.Write(code ?? "");
        }
    }
}
