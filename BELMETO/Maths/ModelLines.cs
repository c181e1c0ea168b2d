using System.Collections.Generic;
using System.Drawing;
using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace BELMETO.Maths
{
    /// <summary>
    /// A drawn (CAD) polyline of a model: its nodes are model points; drawn in its own colour and
    /// line weight, or the weight of its layer.
    /// </summary>
    public class PolyLine
    {
        public List<DTMPoint> Nodes { get; set; } = new List<DTMPoint>();

        public Color Colour { get; set; } = Color.Black;

        public string Layer { get; set; } = "Default";

        public int Lineweight { get; set; } = 1;

        /// <summary>Use the layer's line weight instead of the polyline's own.</summary>
        public bool LwByLayer { get; set; }

        /// <summary>The last node joins back to the first.</summary>
        public bool IsClosed { get; set; }

        public PolyLine()
        {
        }
    }

    /// <summary>
    /// A drawn (CAD) two-point line of a model.
    /// </summary>
    public class StandardLine
    {
        public DTMPoint StartPoint { get; set; }

        public DTMPoint EndPoint { get; set; }

        public Color Colour { get; set; } = Color.Black;

        public string Layer { get; set; } = "Default";

        public int Lineweight { get; set; } = 1;

        /// <summary>Use the layer's line weight instead of the line's own.</summary>
        public bool LwByLayer { get; set; }
    }

    /// <summary>All polylines of a model, drawn from one shared buffer (one strip per polyline, in list order).</summary>
    public class CollectionOfAllPolyLines
    {
        public List<PolyLine> PolyLines { get; set; } = new List<PolyLine>();

        public SharedRenderItem RenderItem { get; set; }
    }

    /// <summary>All standard lines of a model, drawn from one shared buffer (two vertices per line, in list order).</summary>
    public class CollectionOfAllStandardLines
    {
        public List<StandardLine> StandardLines { get; set; } = new List<StandardLine>();

        public SharedRenderItem RenderItem { get; set; }
    }

    /// <summary>One line of a block definition, in the block's own coordinates.</summary>
    public class BlockLine
    {
        public Point3D StartPoint { get; set; } = new Point3D();

        public Point3D EndPoint { get; set; } = new Point3D();
    }

    /// <summary>A block (symbol) made of lines, inserted at model points.</summary>
    public class BlockDefinition
    {
        public string Name { get; set; }

        public List<BlockLine> BlockLines { get; set; } = new List<BlockLine>();
    }

    /// <summary>The block definitions of a model by handle, drawn from one shared buffer of all inserts.</summary>
    public class CollectionOfBlocks
    {
        public Dictionary<string, BlockDefinition> BlockDefinitions { get; set; } = new Dictionary<string, BlockDefinition>();

        public SharedRenderItem RenderItem { get; set; }
    }
}
