namespace BELMETO.Models
{
    /// <summary>
    /// How a line feature takes part in triangulation: not at all special (None), as a breakline
    /// whose segments become triangle edges (BreakLine), or left out of the model (ExcludeFromModel).
    /// </summary>
    public enum BreakLineType
    {
        None,
        BreakLine,
        ExcludeFromModel
    }
}
