using System;
using System.Collections.Generic;
using System.ComponentModel;
using BELMETO.Models;

namespace BELMETO.Services
{
    /// <summary>
    /// Searches of a converted point cloud that the views and modes run: the cloud point nearest
    /// a pick ray, the same restricted to the selection, filtered points into a section, and
    /// the save dialog filter of an export format.
    /// </summary>
    public static partial class OctreeInterop
    {
        /// <summary>
        /// The cloud point nearest the ray (smallest distance from the line between Origin and
        /// End; of equal ones the nearer to Origin). False when the octree has no points.
        /// </summary>
        public static bool FindClosestPoint(Ray ray, Octree octree, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity)
        {
            var best = Search(ray, octree, null, null, null, null, null);
            return Output(best, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
        }

        /// <summary>FindClosestPoint on a worker: a cancel request sets args.Cancel and returns false.</summary>
        public static bool FindClosestPoint(Ray ray, Octree octree, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            var best = Search(ray, octree, null, null, null, worker, args);
            return Output(best, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
        }

        /// <summary>
        /// The selected point nearest the ray: filtered points, picked points and the cloud points
        /// inside a selection zone that is not filtered, none of them inside a deselection zone.
        /// </summary>
        public static bool FindClosePointFromSelection(Ray ray, List<CloudPoint> filteredPoints, List<CloudPoint> selectedPoints, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones, Octree octree, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity)
        {
            var extra = new List<CloudPoint>();
            if (filteredPoints != null) extra.AddRange(filteredPoints);
            if (selectedPoints != null) extra.AddRange(selectedPoints);
            var best = Search(ray, octree, extra, selectionZones ?? new List<ZonePolygon>(), deselectionZones ?? new List<ZonePolygon>(), null, null);
            return Output(best, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
        }

        /// <summary>FindClosePointFromSelection (filtered points only) on a worker.</summary>
        public static bool FindClosePointFromSelection(Ray ray, List<CloudPoint> filteredPoints, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones, Octree octree, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            var best = Search(ray, octree, filteredPoints ?? new List<CloudPoint>(), selectionZones ?? new List<ZonePolygon>(), deselectionZones ?? new List<ZonePolygon>(), worker, args);
            return Output(best, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
        }

        /// <summary>Save dialog filter of an export format (BINARY, GPF or XYZ).</summary>
        public static string GetOutputFilter(Enum format)
        {
            switch (format?.ToString())
            {
                case "BINARY":
                    return "Binary Point Files (*.bin)|*.bin";
                case "GPF":
                    return "GPF Files (*.gpf)|*.gpf";
                case "XYZ":
                    return "XYZ Files (*.xyz)|*.xyz";
                default:
                    return "All Files (*.*)|*.*";
            }
        }

        private class Candidate
        {
            public CloudPoint Point;
            public double Distance = double.MaxValue;
            public double Along = double.MaxValue;

            public void Offer(CloudPoint p, Ray ray)
            {
                double along;
                double d = DistanceToRay(ray, p.X, p.Y, p.Z, out along);
                if (d < Distance || (d == Distance && along < Along))
                {
                    Point = p;
                    Distance = d;
                    Along = along;
                }
            }
        }

        /// <summary>
        /// Best-first walk of the nodes by the distance from the ray to their cubes, stopping
        /// when no node can hold a nearer point. With zones (not null) only selected points count;
        /// extra points are offered too (outside the deselection zones).
        /// </summary>
        private static Candidate Search(Ray ray, Octree octree, List<CloudPoint> extra, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones, BackgroundWorker worker, DoWorkEventArgs args)
        {
            var best = new Candidate();
            if (ray == null || ray.Origin == null || ray.End == null)
            {
                return best;
            }
            if (extra != null)
            {
                foreach (var p in extra)
                {
                    if (p != null && !InAnyZone(p, deselectionZones))
                    {
                        best.Offer(p, ray);
                    }
                }
            }
            if (octree?.Root == null)
            {
                return best;
            }

            var queue = new SortedList<double, List<OctreeNode>>();
            Enqueue(queue, octree.Root, ray);
            while (queue.Count > 0)
            {
                if (worker != null && worker.CancellationPending)
                {
                    if (args != null) args.Cancel = true;
                    best.Point = null;
                    return best;
                }
                double bound = queue.Keys[0];
                if (bound > best.Distance)
                {
                    break;
                }
                var list = queue.Values[0];
                var node = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (list.Count == 0)
                {
                    queue.RemoveAt(0);
                }

                List<ZonePolygon> select = null, deselect = null;
                if (selectionZones != null)
                {
                    select = node.ZonesMeetingNode(selectionZones, true);
                    deselect = node.ZonesMeetingNode(deselectionZones, false);
                }
                // A zone that misses a node misses its children too.
                if (select != null && select.Count == 0)
                {
                    continue;
                }
                foreach (var p in node.LoadIntoStore())
                {
                    if (select == null || OctreeNode.IsSelected(p, select, deselect))
                    {
                        best.Offer(p, ray);
                    }
                }
                foreach (var child in node.Children)
                {
                    Enqueue(queue, child, ray);
                }
            }
            return best;
        }

        private static void Enqueue(SortedList<double, List<OctreeNode>> queue, OctreeNode node, Ray ray)
        {
            Point3D c = node.Bounds.Center;
            Point3D s = node.Bounds.Size;
            double radius = Math.Sqrt(s.X * s.X + s.Y * s.Y + s.Z * s.Z) / 2.0;
            double along;
            double lowerBound = Math.Max(0.0, DistanceToRay(ray, c.X, c.Y, c.Z, out along) - radius);
            List<OctreeNode> list;
            if (!queue.TryGetValue(lowerBound, out list))
            {
                list = new List<OctreeNode>();
                queue.Add(lowerBound, list);
            }
            list.Add(node);
        }

        /// <summary>Distance from a point to the segment Origin-End, and how far along it the nearest spot is.</summary>
        internal static double DistanceToRay(Ray ray, double x, double y, double z, out double along)
        {
            double dx = ray.End.X - ray.Origin.X;
            double dy = ray.End.Y - ray.Origin.Y;
            double dz = ray.End.Z - ray.Origin.Z;
            double px = x - ray.Origin.X;
            double py = y - ray.Origin.Y;
            double pz = z - ray.Origin.Z;
            double len2 = dx * dx + dy * dy + dz * dz;
            double t = len2 > 0 ? (px * dx + py * dy + pz * dz) / len2 : 0.0;
            t = Math.Max(0.0, Math.Min(1.0, t));
            along = t;
            double ex = px - t * dx;
            double ey = py - t * dy;
            double ez = pz - t * dz;
            return Math.Sqrt(ex * ex + ey * ey + ez * ez);
        }

        private static bool InAnyZone(CloudPoint p, List<ZonePolygon> zones)
        {
            if (zones == null)
            {
                return false;
            }
            foreach (var zone in zones)
            {
                if (zone != null && zone.IsInside(p.X, p.Y, p.Z))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Output(Candidate best, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity)
        {
            if (best.Point == null)
            {
                return false;
            }
            var p = best.Point;
            x = p.X;
            y = p.Y;
            z = p.Z;
            r = (byte)Math.Max(0, Math.Min(255, p.R));
            g = (byte)Math.Max(0, Math.Min(255, p.G));
            b = (byte)Math.Max(0, Math.Min(255, p.B));
            intensity = p.Intensity;
            return true;
        }
    }
}
