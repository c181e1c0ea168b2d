namespace BELMETO.Models
{
    /// <summary>
    /// Which raw point cloud files an import or merge dialog offers.
    /// </summary>
    public enum PointCloudFileFormat
    {
        ALL,
        LAS,
        LAZ,
        E57,
        ASCII
    }
}
