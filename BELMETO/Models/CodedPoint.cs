using System.Drawing;

namespace BELMETO.Models
{
    /// <summary>
    /// A user point drawn in a point cloud view: a position with a feature code, colour and
    /// drawing width, numbered by ID within the view's geometry.
    /// </summary>
    public class CodedPoint : Point3D
    {
        public int ID { get; private set; }

        public string Code { get; set; }

        /// <summary>Drawing width.</summary>
        public float Thickness { get; set; }

        /// <summary>Colour of the point (its R, G and B).</summary>
        public Color Color
        {
            get { return Color.FromArgb(R, G, B); }
            set
            {
                R = value.R;
                G = value.G;
                B = value.B;
            }
        }

        public CodedPoint(double x, double y, double z, int r, int g, int b, string code, float thickness) : base(x, y, z)
        {
            R = r;
            G = g;
            B = b;
            Code = code;
            Thickness = thickness;
        }

        public void SetID(int id)
        {
            ID = id;
        }

        /// <summary>A separate point with the same values and ID.</summary>
        public new CodedPoint Copy()
        {
            var copy = new CodedPoint(X, Y, Z, R, G, B, Code, Thickness) { SectionLabel = SectionLabel };
            copy.SetID(ID);
            return copy;
        }
    }
}
