using System.Collections.Generic;
using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace BELMETO.Maths
{
    /// <summary>
    /// All lines of one line feature (code) in a model: surveyed strings by string name, and CAD
    /// segments by name, drawn from one shared buffer.
    /// </summary>
    public class LineFeatureCollection
    {
        /// <summary>The feature (code, colour, layer, breakline type) the lines belong to.</summary>
        public LineFeature Feature { get; set; }

        /// <summary>Surveyed strings of this feature by string name (e.g. "KB1", "KB2").</summary>
        public Dictionary<string, List<LineFeatureItem>> FeatureItems { get; set; } = new Dictionary<string, List<LineFeatureItem>>();

        /// <summary>Two-point CAD segments of this feature by name.</summary>
        public Dictionary<string, List<CADLineFeatureItem>> CADFeatureItems { get; set; } = new Dictionary<string, List<CADLineFeatureItem>>();

        public SharedRenderItem RenderItem { get; set; }

        public LineFeatureCollection()
        {
        }

        public LineFeatureCollection(LineFeature feature)
        {
            Feature = feature;
        }
    }

    /// <summary>One surveyed string: model points joined in order.</summary>
    public class LineFeatureItem
    {
        public List<DTMPoint> Points { get; set; } = new List<DTMPoint>();

        /// <summary>The last point joins back to the first.</summary>
        public bool Closed { get; set; }

        /// <summary>String name (the feature code with its number, e.g. "KB1").</summary>
        public string Code { get; set; }

        public string Layer { get; set; } = "Default";

        /// <summary>The collection (feature) the string belongs to.</summary>
        public LineFeatureCollection FeatureCollection { get; set; }
    }

    /// <summary>A two-point CAD segment of a line feature.</summary>
    public class CADLineFeatureItem
    {
        public DTMPoint StartLine { get; set; }

        public DTMPoint EndLine { get; set; }

        public string Layer { get; set; } = "Default";

        public LineFeatureCollection FeatureCollection { get; set; }
    }
}
