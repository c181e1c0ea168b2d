using System.Collections.Generic;
using BELMETO.Volumes;

namespace BELMETO.Models
{
    /// <summary>
    /// A point of a terrain model. It knows the triangles that use it, the drawing layers it is on
    /// and the blocks inserted at it.
    /// </summary>
    public class DTMPoint : Point3D
    {
        /// <summary>The model triangles that have this point as a corner.</summary>
        public List<Triangle> Triangles { get; set; } = new List<Triangle>();

        /// <summary>Survey point name or number.</summary>
        public string PointID { get; set; }

        public PointType Type { get; set; } = PointType.Coordinate;

        /// <summary>Names of the drawing layers the point is on, separated by spaces; the first is its own layer.</summary>
        public string Layers { get; set; } = "Default";

        /// <summary>Bearing (radians) of the line through the point, for the direction arrow drawn when it is highlighted.</summary>
        public double HighlightBearing { get; set; }

        /// <summary>Blocks (symbols) drawn at this point.</summary>
        public List<BlockInsert> BlockInserts { get; set; } = new List<BlockInsert>();

        public DTMPoint()
        {
        }

        public DTMPoint(double x, double y, double z) : base(x, y, z)
        {
        }

        public DTMPoint(Point3D point) : base(point.X, point.Y, point.Z)
        {
            R = point.R;
            G = point.G;
            B = point.B;
            SectionLabel = point.SectionLabel;
        }

        /// <summary>
        /// A separate point with the same position, colour, name, type, layers and blocks, but
        /// attached to no triangles.
        /// </summary>
        public DTMPoint DeepCopy()
        {
            var copy = new DTMPoint(X, Y, Z)
            {
                R = R,
                G = G,
                B = B,
                SectionLabel = SectionLabel,
                PointID = PointID,
                Type = Type,
                Layers = Layers,
                HighlightBearing = HighlightBearing
            };
            foreach (var insert in BlockInserts)
            {
                copy.BlockInserts.Add(insert.Copy());
            }
            return copy;
        }
    }
}
