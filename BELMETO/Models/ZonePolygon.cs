using System.Collections.Generic;

namespace BELMETO.Models
{
    /// <summary>
    /// A selection (or deselection) zone of a point cloud: a plan polygon with a Z range.
    /// </summary>
    public class ZonePolygon : Polygon
    {
        /// <summary>Box around the zone: plan extent of the corners, Z range of the model it was drawn on.</summary>
        public Bounds Bounds { get; set; } = new Bounds();

        /// <summary>True once the zone is finished: its corners are final and it draws closed.</summary>
        public bool RemovedDuplicated { get; private set; }

        /// <summary>True once the cloud points of this zone have been filtered into the selection.</summary>
        public bool Filtered { get; set; }

        /// <summary>True for a zone that removes points from the selection.</summary>
        public bool IsDeselectionZone { get; set; }

        /// <summary>Index of the zone in its list (selection or deselection zones).</summary>
        public int ID { get; private set; }

        public void SetID(int id)
        {
            ID = id;
        }

        /// <summary>
        /// Sets Bounds from the corners in plan and from the model's Z range, so that every height
        /// within the model counts as inside.
        /// </summary>
        public void CalculateBounds(Bounds modelBounds)
        {
            // A closing click on the first corner repeats it; the zone is closed implicitly.
            int last = Points.Count - 1;
            if (last > 0 && Points[last].X == Points[0].X && Points[last].Y == Points[0].Y)
            {
                Points.RemoveAt(last);
            }
            RemovedDuplicated = true;

            Bounds = new Bounds();
            foreach (Point2D p in Points)
            {
                Bounds.Update(p.X, p.Y);
            }
            if (modelBounds != null)
            {
                Bounds.Min.Z = modelBounds.Min.Z;
                Bounds.Max.Z = modelBounds.Max.Z;
            }
        }

        /// <summary>True when the point is within the Z range and inside the polygon in plan.</summary>
        public bool IsInside(double x, double y, double z)
        {
            return Bounds.IsInside(x, y, z) && InPoly2D(x, y);
        }

        /// <summary>A separate zone with copied corners, bounds, flags and ID.</summary>
        public ZonePolygon Copy()
        {
            ZonePolygon copy = new ZonePolygon
            {
                Bounds = Bounds.Copy(),
                Filtered = Filtered,
                IsDeselectionZone = IsDeselectionZone,
                ID = ID,
                Points = new List<Point2D>()
            };
            foreach (Point2D p in Points)
            {
                copy.Points.Add(p is Point3D p3 ? p3.Copy() : new Point2D(p.X, p.Y));
            }
            return copy;
        }
    }
}
