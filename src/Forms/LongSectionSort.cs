namespace BELRORO.Forms
{
    /// <summary>
    /// The order in which a long section export lists its points.
    /// </summary>
    public enum LongSectionSort
    {
        CHAINAGE,
        HEIGHT,
        RADIALLY
    }
}
