namespace BELMETO.Models.Rendering
{
    /// <summary>
    /// What a shared vertex buffer holds per vertex.
    /// </summary>
    public enum VertexBufferType
    {
        /// <summary>Positions only; the colour comes from a uniform.</summary>
        XYZ,
        /// <summary>Positions plus a colour buffer of three floats per vertex.</summary>
        XYZRGB,
        /// <summary>Positions plus a colour buffer of four floats per vertex.</summary>
        XYZRGBA
    }
}
