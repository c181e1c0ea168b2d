using System;
using System.Collections.Generic;
using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// A tunnel boring machine template: its name, shield radius, the offset of the shield centre
    /// from the machine's reference point, the chainage at which the tunnel starts, the machine
    /// length, and its control points (targets) in machine coordinates: X across, Y along the
    /// machine from the cutting head (rear is negative), Z up.
    /// </summary>
    public class TBMControlPoints
    {
        public string TBMID { get; set; } = "";

        public double ShieldRadius { get; set; }

        public double CentreOffsetX { get; set; }

        public double CentreOffsetY { get; set; }

        public double StartChainage { get; set; }

        public double TBMLength { get; set; }

        public List<DTMPoint> Points { get; set; } = new List<DTMPoint>();

        /// <summary>The control point with the given ID (case ignored), or null.</summary>
        public DTMPoint GetPoint(string pointId)
        {
            if (pointId == null)
            {
                return null;
            }
            foreach (DTMPoint p in Points)
            {
                if (string.Equals(p.PointID, pointId.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return p;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return TBMID;
        }
    }
}
