namespace BELMETO.Models
{
    /// <summary>
    /// A point of a point cloud: position, colour (R, G, B of the base point, 0-255) and the
    /// 16-bit intensity.
    /// </summary>
    public class CloudPoint : Point3D
    {
        public ushort Intensity { get; set; }

        public CloudPoint()
        {
        }

        public CloudPoint(double x, double y, double z) : base(x, y, z)
        {
        }

        public CloudPoint(double x, double y, double z, byte r, byte g, byte b, ushort intensity) : base(x, y, z)
        {
            R = r;
            G = g;
            B = b;
            Intensity = intensity;
        }
    }
}
