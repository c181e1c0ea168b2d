using System.Collections.Generic;
using BELMETO.Models;

namespace BELMETO.Export
{
    /// <summary>
    /// Writes exported points to a file: cloud points (in their display colours), coded points
    /// and the vertices of user lines. The file format is the derived writer's.
    /// </summary>
    public abstract class PointWriter
    {
        /// <summary>Writes one cloud point with its own colour.</summary>
        public void Write(CloudPoint p)
        {
            if (p != null)
            {
                WriteCloudPoint(p.X, p.Y, p.Z, Clamp(p.R), Clamp(p.G), Clamp(p.B), p.Intensity);
            }
        }

        /// <summary>
        /// Writes cloud points in the colours the scene shows them: colorType as the scene uses
        /// it, height colours over the Z range of bounds, intensity colours from converter. Points
        /// the scene leaves out (intensity out of range in mode 2) are not written.
        /// </summary>
        public void WriteAllPoints(List<CloudPoint> points, Bounds bounds, ColorType colorType, IntensityConverter converter)
        {
            if (points == null)
            {
                return;
            }
            double minZ = bounds != null ? bounds.Min.Z : 0.0;
            double maxZ = bounds != null ? bounds.Max.Z : 0.0;
            foreach (var p in points)
            {
                int r = p.R, g = p.G, b = p.B;
                if (!OctreeNode.PointColor(p, colorType, minZ, maxZ, converter, ref r, ref g, ref b))
                {
                    continue;
                }
                WriteCloudPoint(p.X, p.Y, p.Z, Clamp(r), Clamp(g), Clamp(b), p.Intensity);
            }
        }

        /// <summary>Writes the user's coded points with their codes and colours.</summary>
        public void WriteAllPoints(List<CodedPoint> points)
        {
            if (points == null)
            {
                return;
            }
            foreach (var p in points)
            {
                WriteCodedPoint(p.X, p.Y, p.Z, Clamp(p.R), Clamp(p.G), Clamp(p.B), p.Code ?? "");
            }
        }

        /// <summary>Writes one vertex of a user line with its code (e.g. "KERB/ST", "KERB").</summary>
        public abstract void WriteLinePoint(double x, double y, double z, string code);

        /// <summary>Finishes and closes the file.</summary>
        public abstract void CloseWriter();

        protected abstract void WriteCloudPoint(double x, double y, double z, byte r, byte g, byte b, ushort intensity);

        protected abstract void WriteCodedPoint(double x, double y, double z, byte r, byte g, byte b, string code);

        private static byte Clamp(int v)
        {
            return (byte)(v < 0 ? 0 : v > 255 ? 255 : v);
        }
    }
}
