namespace BELMETO.Converters
{
    /// <summary>
    /// Best fit methods of a tunnel section, as stored in TunnelSettings.BestFitMethod (0 is no
    /// best fit): shift the design shape to fit the points, or fit a circle to them.
    /// </summary>
    public enum BestFitEquationType
    {
        Matrix = 1,
        Circle = 2
    }
}
