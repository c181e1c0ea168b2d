using System.Collections.Generic;

namespace BELMETO.Models.Rendering
{
    /// <summary>
    /// Vertex data uploaded once into the shared buffer-store context and drawn by every scene.
    /// Buffers are shared between contexts, vertex arrays are not, so each scene keeps its own
    /// vertex array in <see cref="VaoList"/>, keyed by the scene object.
    /// </summary>
    public class SharedRenderItem
    {
        /// <summary>
        /// Buffer of three floats (x, y, z) per vertex.
        /// </summary>
        public uint VboXyz { get; set; }

        /// <summary>
        /// Colour buffer (three or four floats per vertex, see <see cref="Type"/>), or 0 when none.
        /// </summary>
        public uint VboRgba { get; set; }

        /// <summary>
        /// Layout of the uploaded data, which tells a scene how to bind the colour attribute.
        /// </summary>
        public VertexBufferType Type { get; set; } = VertexBufferType.XYZ;

        /// <summary>
        /// Vertex count of each strip or part, packed back to back in the buffers.
        /// </summary>
        public List<int> Count { get; set; } = new List<int>();

        /// <summary>
        /// Each scene's vertex array for these buffers, keyed by the scene. Null until the first
        /// scene binds the item.
        /// </summary>
        public Dictionary<object, uint> VaoList { get; set; }
    }
}
