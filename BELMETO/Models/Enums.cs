namespace BELMETO.Models
{
    /// <summary>
    /// How cloud points are coloured. Saved as its number and taken from the colour combo's index, so the order is fixed.
    /// </summary>
    public enum ColorType
    {
        RGB = 0,
        HeightMap = 1,
        GrayScale = 2,
        Intensity = 3,
        Clearance = 4
    }

    /// <summary>
    /// Opacity of drawn indicators and shapes, in the order of the opacity combos (100%, 75%, 50%, 25%).
    /// </summary>
    public enum OpacityPercent
    {
        Opacity100 = 0,
        Opacity75 = 1,
        Opacity50 = 2,
        Opacity25 = 3
    }

    /// <summary>
    /// Hatching of a filled area (overbreak shading), in the order the shading dialog offers them.
    /// </summary>
    public enum FillType
    {
        NONE = 0,
        SOLIDFILL = 1,
        HORIZONTALLINES = 2,
        VERTICALLINES = 3,
        DIAGONALLEFT = 4,
        DIAGONALRIGHT = 5,
        CROSSGRID = 6,
        DIAGONALCROSSGRID = 7
    }

    /// <summary>
    /// How a coordinate filter is applied to the cloud: in plan, in 3D, or by the user's own limits.
    /// </summary>
    public enum FilterType
    {
        FILTER2D = 0,
        FILTER3D = 1,
        FILTERCUSTOM = 2
    }

    /// <summary>
    /// The role of a scene within a view.
    /// </summary>
    public enum SceneType
    {
        DEFAULT = 0,
        ORIGINAL = 1,
        SELECTION = 2,
        CROSSSECTION = 3,
        VIEW = 4
    }
}
