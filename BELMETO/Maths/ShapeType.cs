namespace BELMETO.Maths
{
    /// <summary>Which shape of a shape control item is wanted: the design shape or the dynamic profile.</summary>
    public enum ShapeType
    {
        Design = 0,
        Dynamic = 1
    }
}
