namespace BELRORO.Extensions
{
    /// <summary>Best fit choices of the section report that BELMETO.Converters.BestFitEquationType does not name.</summary>
    public static class BestFit
    {
        /// <summary>No best fit (TunnelSettings.BestFitMethod 2, after Circle 0 and Matrix 1).</summary>
        public const int FitNoBestFit = 2;
    }
}
