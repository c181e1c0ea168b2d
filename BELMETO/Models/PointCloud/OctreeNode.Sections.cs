using System.Collections.Generic;
using System.ComponentModel;
using BELMETO.Services;

namespace BELMETO.Models
{
    public partial class OctreeNode
    {
        /// <summary>
        /// Adds every cloud point inside the section's clipping box (from this node and all below
        /// it) to the section. False when the worker was cancelled (args.Cancel is then set).
        /// </summary>
        public bool GetSectionPoints(ref CrossSection section, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            double distance = double.MaxValue;
            return CollectSection(section, null, null, null, null, ref distance, worker, args);
        }

        /// <summary>
        /// As GetSectionPoints. With an alignment (a section placed on it at a chainage), each
        /// point's distance out of the section plane is its own chainage less the section's, so
        /// the points keep their true chainages on a curve.
        /// </summary>
        public bool GetSectionWithoutClosest(ref CrossSection section, ref BackgroundWorker worker, DoWorkEventArgs args, Alignment alignment = null)
        {
            double distance = double.MaxValue;
            return CollectSection(section, null, null, alignment, null, ref distance, worker, args);
        }

        /// <summary>
        /// As GetSectionPoints, also finding the section point nearest the ray: it becomes the
        /// section's ClosestPoint and distance its distance from the ray (when nearer than given).
        /// </summary>
        public bool GetSectionWithClosest(Ray ray, ref CrossSection section, ref double distance, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            return CollectSection(section, null, null, null, ray, ref distance, worker, args);
        }

        /// <summary>As GetSectionPoints, for the selected points only (see GetSelectedPoints).</summary>
        public bool GetSectionFromSelectionWithoutClosest(ref CrossSection section, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            double distance = double.MaxValue;
            return CollectSection(section, selectionZones ?? new List<ZonePolygon>(), deselectionZones ?? new List<ZonePolygon>(), null, null, ref distance, worker, args);
        }

        /// <summary>As GetSectionWithClosest, for the selected points only.</summary>
        public bool GetSectionFromSelectionWithClosest(Ray ray, ref CrossSection section, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones, ref double distance, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            return CollectSection(section, selectionZones ?? new List<ZonePolygon>(), deselectionZones ?? new List<ZonePolygon>(), null, ray, ref distance, worker, args);
        }

        /// <summary>
        /// Inside the box's corners in plan and between its Z limits; a box whose Z limits are not
        /// set yet (a section about to take them from its points) limits nothing in height.
        /// </summary>
        internal static bool InsideBox(ClippingBox box, double x, double y, double z)
        {
            var b = box.Bounds;
            if (b.Min.Z <= b.Max.Z && (z < b.Min.Z || z > b.Max.Z))
            {
                return false;
            }
            return b.IsInside2D(x, y, z) && box.InPoly2D(x, y);
        }

        private bool CollectSection(CrossSection section, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones, Alignment alignment, Ray ray, ref double distance, BackgroundWorker worker, DoWorkEventArgs args)
        {
            if (section?.ClippingBox == null)
            {
                return true;
            }
            var box = section.ClippingBox;
            if (box.Points == null || box.Points.Count < 3 || !box.Bounds.IsValid)
            {
                return true;
            }
            bool onAlignment = alignment?.Horizontal != null && section.Chainage != 1e20;
            var nodes = new List<OctreeNode>();
            GetNodesForBounds(box.Bounds, ref nodes);
            foreach (var node in nodes)
            {
                if (worker != null && worker.CancellationPending)
                {
                    if (args != null) args.Cancel = true;
                    return false;
                }
                List<ZonePolygon> select = null, deselect = null;
                if (selectionZones != null)
                {
                    select = node.ZonesMeetingNode(selectionZones, true);
                    if (select.Count == 0)
                    {
                        continue;
                    }
                    deselect = node.ZonesMeetingNode(deselectionZones, false);
                }
                foreach (var p in node.LoadIntoStore())
                {
                    if (!InsideBox(box, p.X, p.Y, p.Z))
                    {
                        continue;
                    }
                    if (select != null && !IsSelected(p, select, deselect))
                    {
                        continue;
                    }
                    var position = new AlignmentVector5();
                    if (onAlignment && alignment.Horizontal.GetChainageAndOffset(new Point2D(p.X, p.Y), ref position))
                    {
                        var sp = section.AddPoint(p.X, p.Y, p.Z, (byte)p.R, (byte)p.G, (byte)p.B);
                        sp.Z = position.chainage - section.Chainage;
                    }
                    else
                    {
                        section.AddPoint(p.X, p.Y, p.Z, (byte)p.R, (byte)p.G, (byte)p.B);
                    }
                    if (ray != null)
                    {
                        double along;
                        double d = OctreeInterop.DistanceToRay(ray, p.X, p.Y, p.Z, out along);
                        if (d < distance)
                        {
                            distance = d;
                            section.ClosestPoint = p;
                        }
                    }
                }
            }
            return true;
        }
    }
}
