namespace BELRORO.Controls
{
    /// <summary>
    /// The file formats a point cloud view exports to.
    /// </summary>
    public enum OutPutFormat
    {
        BINARY,
        GPF,
        XYZ
    }
}
