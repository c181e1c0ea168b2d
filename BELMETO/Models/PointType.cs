namespace BELMETO.Models
{
    /// <summary>
    /// What a model point stands for. False points are construction points that take no part in
    /// the model's extents.
    /// </summary>
    public enum PointType
    {
        Coordinate,
        FalsePoint
    }
}
