using System.Drawing;
using BELMETO.Models;

namespace BELMETO.Volumes
{
    /// <summary>
    /// A block placed at a model point: its definition is scaled, turned about the block origin,
    /// then moved by the insertion offset onto the point.
    /// </summary>
    public class BlockInsert
    {
        /// <summary>Key of the block definition in the model's block dictionary.</summary>
        public string BlockDefinitionHandle { get; set; }

        public string Layer { get; set; } = "Default";

        public Color Colour { get; set; } = Color.Black;

        public Point3D Scale { get; set; } = new Point3D(1, 1, 1);

        /// <summary>Turn in the plan about the block origin.</summary>
        public double Rotation { get; set; }

        public Point3D InsertionOffset { get; set; } = new Point3D();

        internal BlockInsert Copy()
        {
            return new BlockInsert
            {
                BlockDefinitionHandle = BlockDefinitionHandle,
                Layer = Layer,
                Colour = Colour,
                Scale = Scale?.Copy(),
                Rotation = Rotation,
                InsertionOffset = InsertionOffset?.Copy()
            };
        }
    }
}
