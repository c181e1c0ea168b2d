namespace BELMETO.Models
{
    /// <summary>
    /// An intersection point of a vertical alignment: chainage, level and the length of the
    /// parabolic vertical curve centred on it (0 for a plain change of grade).
    /// </summary>
    public class VerticalElement
    {
        public double Chainage { get; set; }

        public double Level { get; set; }

        public double CurveLength { get; set; }
    }
}
