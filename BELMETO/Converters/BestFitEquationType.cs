namespace BELMETO.Converters
{
    /// <summary>
    /// Best fit methods of a tunnel section, as stored in TunnelSettings.BestFitMethod (the
    /// place in the Tunnel > Settings list; 2 is no best fit): fit a circle to the points, or
    /// shift the design shape to fit them.
    /// </summary>
    public enum BestFitEquationType
    {
        Circle = 0,
        Matrix = 1
    }
}
