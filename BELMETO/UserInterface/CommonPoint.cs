namespace BELMETO.UserInterface
{
    /// <summary>
    /// A point known in two systems, as used to fit a transformation: its surveyed (arbitrary)
    /// coordinates, its coordinates in the origin (control) system, and the residuals left after
    /// the fit.
    /// </summary>
    public class CommonPoint
    {
        public double ArbitraryX { get; set; }
        public double ArbitraryY { get; set; }
        public double ArbitraryZ { get; set; }

        public double OriginX { get; set; }
        public double OriginY { get; set; }
        public double OriginZ { get; set; }

        public double ResidualX { get; set; }
        public double ResidualY { get; set; }
        public double ResidualZ { get; set; }

        /// <summary>The surveyed coordinates under the names the grids show.</summary>
        public double SurveyX
        {
            get { return ArbitraryX; }
            set { ArbitraryX = value; }
        }

        public double SurveyY
        {
            get { return ArbitraryY; }
            set { ArbitraryY = value; }
        }

        public double SurveyZ
        {
            get { return ArbitraryZ; }
            set { ArbitraryZ = value; }
        }
    }
}
