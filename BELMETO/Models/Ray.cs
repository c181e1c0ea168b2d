namespace BELMETO.Models
{
    /// <summary>
    /// A pick ray through the model: from Origin towards End, with Direction = End - Origin (not normalised).
    /// </summary>
    public class Ray
    {
        public Point3D Origin { get; set; }

        public Point3D End { get; set; }

        public Point3D Direction { get; set; }

        public Ray()
        {
            Origin = new Point3D();
            End = new Point3D();
            Direction = new Point3D();
        }

        public Ray(Point3D origin, Point3D direction, Point3D end)
        {
            Origin = origin;
            Direction = direction;
            End = end;
        }
    }
}
