/*
 * Copies already-filtered cloud points that fall inside a cross-section's clipping box into that
 * section, colours included, testing each point with OctreeNode.InsideBox.
 */
using System.Collections.Generic;
using BELMETO.Models;

namespace BELMETO.Services
{
    public static partial class OctreeInterop
    {
        /// <summary>Adds the filtered points that lie inside the section's clipping box to the section (as OctreeNode.GetSectionPoints).</summary>
        public static void GetPointsFromFilter(List<CloudPoint> filteredPoints, ref CrossSection section)
        {
            // A clipping box needs at least three corners and valid bounds; otherwise, or with no
            // points or section, the section is left unchanged.
            if (filteredPoints == null || section?.ClippingBox == null || section.ClippingBox.Points.Count < 3 || !section.ClippingBox.Bounds.IsValid)
            {
                return;
            }
            foreach (var p in filteredPoints)
            {
                if (p != null && OctreeNode.InsideBox(section.ClippingBox, p.X, p.Y, p.Z))
                {
                    section.AddPoint(p.X, p.Y, p.Z, (byte)p.R, (byte)p.G, (byte)p.B);
                }
            }
        }
    }
}
