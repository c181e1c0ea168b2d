using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BELMETO.Models
{
    /// <summary>
    /// Thins the selected cloud points on a grid: FILTER3D keeps one point per cube of the given
    /// distance, FILTER2D one per square (heights ignored), FILTERCUSTOM one per box of the X, Y
    /// and Z spacings (a spacing of 0 or less leaves that axis undivided). Of the points in a
    /// cell, the one nearest the cell's centre stays. The grid starts at the cloud's low corner.
    /// </summary>
    public class GridFilter
    {
        private readonly FilterType filterType;
        private readonly Octree octree;
        private readonly double[] arguments;
        private readonly List<ZonePolygon> selectionZones;
        private readonly List<ZonePolygon> deselectionZones;

        public GridFilter(FilterType filterType, Octree octree, double[] arguments, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones)
        {
            this.filterType = filterType;
            this.octree = octree;
            this.arguments = arguments ?? new double[0];
            this.selectionZones = selectionZones ?? new List<ZonePolygon>();
            this.deselectionZones = deselectionZones ?? new List<ZonePolygon>();
        }

        /// <summary>
        /// Puts the thinned points of every selection zone (whether filtered before or not) that
        /// are outside all deselection zones into points. A cancel request sets args.Cancel.
        /// </summary>
        public void DoFilter(ref List<CloudPoint> points, ref BackgroundWorker worker, ref DoWorkEventArgs args)
        {
            if (points == null)
            {
                points = new List<CloudPoint>();
            }
            points.Clear();
            if (octree?.Root == null || selectionZones.Count == 0)
            {
                return;
            }

            double sx, sy, sz;
            GetSpacings(out sx, out sy, out sz);
            Point3D origin = octree.TightBounds.IsValid ? octree.TightBounds.Min : octree.Bounds.Min;

            var cells = new Dictionary<(long, long, long), (CloudPoint point, double distance)>();
            var nodes = new List<OctreeNode>();
            octree.Root.GetAllNodes(ref nodes);
            foreach (var node in nodes)
            {
                if (worker != null && worker.CancellationPending)
                {
                    if (args != null) args.Cancel = true;
                    points.Clear();
                    return;
                }
                var select = node.ZonesMeetingNode(selectionZones, false);
                if (select.Count == 0)
                {
                    continue;
                }
                var deselect = node.ZonesMeetingNode(deselectionZones, false);
                foreach (var p in node.LoadIntoStore())
                {
                    if (!OctreeNode.IsSelected(p, select, deselect))
                    {
                        continue;
                    }
                    long ix = Cell(p.X - origin.X, sx);
                    long iy = Cell(p.Y - origin.Y, sy);
                    long iz = Cell(p.Z - origin.Z, sz);
                    double d = Offset(p.X - origin.X, sx, ix) + Offset(p.Y - origin.Y, sy, iy) + Offset(p.Z - origin.Z, sz, iz);
                    var key = (ix, iy, iz);
                    if (!cells.TryGetValue(key, out var kept) || d < kept.distance)
                    {
                        cells[key] = (p, d);
                    }
                }
            }
            points.AddRange(cells.Values.Select(v => v.point));
        }

        private void GetSpacings(out double sx, out double sy, out double sz)
        {
            double first = arguments.Length > 0 ? arguments[0] : 0.0;
            switch (filterType)
            {
                case FilterType.FILTER2D:
                    sx = sy = first;
                    sz = 0.0;
                    break;
                case FilterType.FILTERCUSTOM:
                    sx = first;
                    sy = arguments.Length > 1 ? arguments[1] : 0.0;
                    sz = arguments.Length > 2 ? arguments[2] : 0.0;
                    break;
                default:
                    sx = sy = sz = first;
                    break;
            }
        }

        /// <summary>Cell number along one axis (0 for an undivided axis).</summary>
        private static long Cell(double offset, double spacing)
        {
            return spacing > 0 ? (long)Math.Floor(offset / spacing) : 0;
        }

        /// <summary>Squared distance from the cell's centre along one axis (0 for an undivided axis).</summary>
        private static double Offset(double offset, double spacing, long cell)
        {
            if (spacing <= 0)
            {
                return 0.0;
            }
            double d = offset - (cell + 0.5) * spacing;
            return d * d;
        }
    }
}
