using System.Collections.Generic;
using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// The model points of one point feature (code), drawn from one shared buffer.
    /// </summary>
    public class PointFeatureCollection
    {
        public PointFeature Feature { get; set; }

        public List<DTMPoint> Points { get; set; } = new List<DTMPoint>();

        public SharedRenderItem RenderItem { get; set; }
    }
}
