namespace BELMETO.Models
{
    /// <summary>What a section view shows: a terrain-model section, a point cloud section, or either with a tunnel shape.</summary>
    public enum CrossSectionType
    {
        Section = 0,
        PointCloudSection = 1,
        PointCloudTunnelSection = 2,
        TunnelSection = 3
    }
}
