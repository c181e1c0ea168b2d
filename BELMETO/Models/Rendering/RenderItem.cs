namespace BELMETO.Models.Rendering
{
    /// <summary>
    /// One scene's own GL objects for a single drawable: a vertex array, its position buffer, an
    /// optional colour buffer and the number of vertices to draw. The scene that owns the context
    /// creates and deletes the objects (BELMETOScene.CreateRenderItem / DeleteRenderItem); a zero
    /// handle means "not created".
    /// </summary>
    public class RenderItem
    {
        /// <summary>
        /// Vertex array object, valid only in the context of the scene that made it.
        /// </summary>
        public uint Vao { get; set; }

        /// <summary>
        /// Buffer of three floats (x, y, z) per vertex, bound to attribute 0.
        /// </summary>
        public uint VboXyz { get; set; }

        /// <summary>
        /// Colour buffer bound to attribute 1, or 0 when the item has none.
        /// </summary>
        public uint VboRgba { get; set; }

        /// <summary>
        /// Number of vertices to draw (not floats).
        /// </summary>
        public int Count { get; set; }
    }
}
