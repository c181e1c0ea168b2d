namespace BELMETO.Models
{
    /// <summary>
    /// How a tunnel shape is placed against the alignment (what the shape settings wizard edits):
    /// centre offset, extra offsets on right- and left-hand curves, the point its Y is measured
    /// from (0 low rail, 1 the string, 2 left rail, 3 right rail), whether X and Y follow the cant
    /// (0 horizontal/vertical, 1 square to the rails), whether Y is square to the grade (YVert 1),
    /// how cant is applied (0 rotate the shape with the track, 1 move the tunnel centre only),
    /// the percentage of cant used, and the carriage (critical point) dimensions: width, floor
    /// height above rail and height.
    /// </summary>
    public class TunnelConfig
    {
        public double CenterOffsetX { get; set; }
        public double CenterOffsetY { get; set; }
        public double RightHandX { get; set; }
        public double RightHandY { get; set; }
        public double LeftHandX { get; set; }
        public double LeftHandY { get; set; }
        public int ApplyCant { get; set; }
        public int YFrom { get; set; }
        public int MeasureX { get; set; }
        public int MeasureY { get; set; }
        public int YVert { get; set; }
        public double CantPercent { get; set; } = 100.0;
        public bool IgnoreRotaition { get; set; }
        public double CarrriageDim1 { get; set; }
        public double CarrriageDim2 { get; set; }
        public double CarrriageDim3 { get; set; }

        public TunnelConfig Copy()
        {
            return (TunnelConfig)MemberwiseClone();
        }

        /// <summary>Two configs are equal when every setting is.</summary>
        public override bool Equals(object obj)
        {
            TunnelConfig o = obj as TunnelConfig;
            return o != null &&
                   CenterOffsetX == o.CenterOffsetX && CenterOffsetY == o.CenterOffsetY &&
                   RightHandX == o.RightHandX && RightHandY == o.RightHandY &&
                   LeftHandX == o.LeftHandX && LeftHandY == o.LeftHandY &&
                   ApplyCant == o.ApplyCant && YFrom == o.YFrom && MeasureX == o.MeasureX &&
                   MeasureY == o.MeasureY && YVert == o.YVert && CantPercent == o.CantPercent &&
                   IgnoreRotaition == o.IgnoreRotaition && CarrriageDim1 == o.CarrriageDim1 &&
                   CarrriageDim2 == o.CarrriageDim2 && CarrriageDim3 == o.CarrriageDim3;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int h = CenterOffsetX.GetHashCode();
                h = h * 31 + CenterOffsetY.GetHashCode();
                h = h * 31 + YFrom;
                h = h * 31 + ApplyCant;
                h = h * 31 + CantPercent.GetHashCode();
                return h;
            }
        }
    }
}
