using System.Globalization;
using BELMETO.Native.BELMETOFile;

namespace BELMETO.Models
{
    /// <summary>
    /// A feature code of the catalogue (point or line). FieldCode is the code as typed in the field,
    /// where '?' and '*' stand for a string number (e.g. "KB*" for KB1, KB2, ...); Code is it
    /// without those characters.
    /// </summary>
    public class Feature
    {
        public string Code { get; set; }

        public string FieldCode { get; set; }

        public int R { get; set; }

        public int G { get; set; }

        public int B { get; set; }

        /// <summary>Drawing width of the feature's points or lines.</summary>
        public double Width { get; set; } = 1.0;

        public string Layer { get; set; } = "Default";

        public bool Show { get; set; } = true;

        public Feature()
        {
        }

        /// <summary>
        /// A feature from a features-file entry: the key is the field code and the values are
        /// R, G, B, width and layer, each optional.
        /// </summary>
        protected Feature(string fieldCode, string[] values)
        {
            FieldCode = (fieldCode ?? "").Trim();
            Code = FieldCode.Replace("?", "").Replace("*", "");
            if (values == null)
            {
                return;
            }
            if (values.Length > 0 && int.TryParse(values[0].Trim(), out int r)) R = Clamp(r);
            if (values.Length > 1 && int.TryParse(values[1].Trim(), out int g)) G = Clamp(g);
            if (values.Length > 2 && int.TryParse(values[2].Trim(), out int b)) B = Clamp(b);
            if (values.Length > 3 && double.TryParse(values[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double width) && width > 0) Width = width;
            if (values.Length > 4 && !string.IsNullOrWhiteSpace(values[4])) Layer = values[4].Trim();
        }

        /// <summary>A separate feature with the same values (and the same kind).</summary>
        public Feature Copy()
        {
            return (Feature)MemberwiseClone();
        }

        /// <summary>
        /// Puts the feature on the named layer and makes sure the model has that layer.
        /// A blank name means the "Default" layer.
        /// </summary>
        public void AddToLayer(DTM model, string layerName)
        {
            Layer = string.IsNullOrWhiteSpace(layerName) ? "Default" : layerName.Trim();
            if (model != null)
            {
                model.GetLayer(Layer);
            }
        }

        /// <summary>The code, as shown in lists and kept in the recent-features setting.</summary>
        public override string ToString()
        {
            return Code ?? "";
        }

        private static int Clamp(int value)
        {
            return value < 0 ? 0 : value > 255 ? 255 : value;
        }
    }

    /// <summary>A point feature code.</summary>
    public class PointFeature : Feature
    {
        public PointFeature()
        {
        }

        public PointFeature(string fieldCode, string[] values) : base(fieldCode, values)
        {
        }
    }

    /// <summary>
    /// A line feature code: how its strings are drawn and whether they are breaklines of the model.
    /// </summary>
    public class LineFeature : Feature
    {
        public BreakLineType BreakLineType { get; set; } = BreakLineType.None;

        /// <summary>Line type name used when the feature is drawn in plan.</summary>
        public string PlanFeature { get; set; }

        public int LineWeight { get; set; } = 1;

        /// <summary>Use the layer's line weight instead of the feature's own.</summary>
        public bool LwByLayer { get; set; }

        public LineFeature()
        {
        }

        /// <summary>
        /// A line feature from a features-file entry (see Feature); breakLine marks entries of the
        /// "Break Lines" section.
        /// </summary>
        public LineFeature(string fieldCode, string[] values, bool breakLine) : base(fieldCode, values)
        {
            BreakLineType = breakLine ? BreakLineType.BreakLine : BreakLineType.None;
        }
    }
}
