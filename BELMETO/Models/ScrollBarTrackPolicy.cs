namespace BELMETO.Models.CogoPointPropertyHelpers
{
    /// <summary>
    /// Which scroll bars of a grid move the view while their thumb is dragged (rather than on release).
    /// </summary>
    public enum ScrollBarTrackPolicy
    {
        Off = 0,
        Vertical = 1,
        Horizontal = 2,
        Both = 3
    }
}
