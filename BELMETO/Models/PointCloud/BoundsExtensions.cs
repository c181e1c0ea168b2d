using System;

namespace BELMETO.Models
{
    /// <summary>
    /// Box tests the octree walks need on node cubes.
    /// </summary>
    public static class OctreeBoundsExtensions
    {
        /// <summary>
        /// True when the boxes overlap in plan and in height. A box whose Z range is unset
        /// (minimum above maximum) limits nothing in height.
        /// </summary>
        public static bool Intersects3D(this Bounds a, Bounds b)
        {
            if (a == null || b == null || !a.Intersects2D(b))
            {
                return false;
            }
            if (a.Min.Z > a.Max.Z || b.Min.Z > b.Max.Z)
            {
                return true;
            }
            return b.Min.Z <= a.Max.Z && b.Max.Z >= a.Min.Z;
        }

        /// <summary>
        /// The point spacing one screen pixel covers at this box in a perspective view:
        /// originalDist is the width the view shows at unit distance, originalWidth its width in
        /// pixels, and the distance is from the camera to the nearest point of the box (at least 1).
        /// </summary>
        public static double CalcSpacingFromDistance(this Bounds box, double originalDist, int originalWidth, Point3D cameraPos)
        {
            double dx = Math.Max(0, Math.Max(box.Min.X - cameraPos.X, cameraPos.X - box.Max.X));
            double dy = Math.Max(0, Math.Max(box.Min.Y - cameraPos.Y, cameraPos.Y - box.Max.Y));
            double dz = Math.Max(0, Math.Max(box.Min.Z - cameraPos.Z, cameraPos.Z - box.Max.Z));
            double distance = Math.Max(1.0, Math.Sqrt(dx * dx + dy * dy + dz * dz));
            return originalDist / Math.Max(1, originalWidth) * distance;
        }
    }
}
