using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using BELMETO.Models.Rendering;
using BELMETO.Services;

namespace BELMETO.Models
{
    /// <summary>
    /// One node of the level-of-detail octree: a cube, the points stored in it (a thinned sample
    /// at its spacing; finer points are in the children) and the drawing state of the scenes.
    /// </summary>
    public partial class OctreeNode
    {
        private readonly object fileLock = new object();
        private string temporaryPath;
        private string committedPath;
        private long savedNumPoints;

        internal OctreeNode(Octree octree, string name, int level, Bounds cube)
        {
            Octree = octree;
            FilePath = name;
            Level = level;
            Bounds = cube;
        }

        public Octree Octree { get; }

        /// <summary>Node name ("r", "r0", "r07", ...), also the file name of its points.</summary>
        public string FilePath { get; }

        /// <summary>Depth below the root (root 0).</summary>
        public int Level { get; }

        /// <summary>The node's cube.</summary>
        public Bounds Bounds { get; }

        /// <summary>Smallest distance kept between the points of this node (root spacing halved per level).</summary>
        public double Spacing
        {
            get { return Octree.Spacing / Math.Pow(2, Level); }
        }

        /// <summary>Child nodes (only the octants that hold points).</summary>
        public List<OctreeNode> Children { get; } = new List<OctreeNode>();

        /// <summary>Points stored in this node.</summary>
        public long NumPoints { get; internal set; }

        /// <summary>Vertex positions (x, y, z per point) waiting to be uploaded, or null.</summary>
        public float[] Vertices { get; set; }

        /// <summary>Vertex colours (r, g, b 0-1 per point) waiting to be uploaded, or null.</summary>
        public float[] Colors { get; set; }

        /// <summary>The uploaded points of this node, shared by the scenes that draw it.</summary>
        public SharedRenderItem RenderItem { get; set; }

        /// <summary>True while the original scene draws this node.</summary>
        public bool IsRendered { get; set; }

        /// <summary>True while the selection scene draws this node.</summary>
        public bool IsSelectedRendered { get; set; }

        /// <summary>True while deleted points wait in a temporary file.</summary>
        internal bool HasTemporaryData
        {
            get { return temporaryPath != null; }
        }

        /// <summary>File the node's points are read from: its temporary file after a deletion, else its node file.</summary>
        public string GetFullPath()
        {
            return temporaryPath ?? Octree.GetNodePath(FilePath);
        }

        /// <summary>All points of this node, read from disk.</summary>
        public IEnumerable<CloudPoint> LoadIntoStore()
        {
            lock (fileLock)
            {
                return NodeFile.Read(GetFullPath(), Octree.OffsetBounds, Octree.Scale);
            }
        }

        /// <summary>Adds this node and all nodes below it, parents first.</summary>
        public void GetAllNodes(ref List<OctreeNode> nodes)
        {
            nodes.Add(this);
            foreach (var child in Children)
            {
                child.GetAllNodes(ref nodes);
            }
        }

        /// <summary>Adds this node and the nodes below it whose cubes meet the box.</summary>
        public void GetNodesForBounds(Bounds bounds, ref List<OctreeNode> nodes)
        {
            if (!Bounds.Intersects3D(bounds))
            {
                return;
            }
            nodes.Add(this);
            foreach (var child in Children)
            {
                child.GetNodesForBounds(bounds, ref nodes);
            }
        }

        /// <summary>
        /// Removes the points inside the box. The remaining points go to a temporary file that
        /// SaveFile keeps and CloseTemporaryNode(false) throws away.
        /// </summary>
        public void DeletePoints(ClippingBox box)
        {
            if (box == null || !box.IsValid)
            {
                return;
            }
            lock (fileLock)
            {
                var points = NodeFile.Read(GetFullPath(), Octree.OffsetBounds, Octree.Scale);
                var kept = points.Where(p => !box.IsInside(p.X, p.Y, p.Z)).ToList();
                long removed = points.Count - kept.Count;
                if (removed == 0)
                {
                    return;
                }
                if (temporaryPath == null)
                {
                    committedPath = Octree.GetNodePath(FilePath);
                    temporaryPath = committedPath + ".tmp";
                    savedNumPoints = NumPoints;
                }
                NodeFile.Write(temporaryPath, kept, Octree.OffsetBounds, Octree.Scale);
                NumPoints = kept.Count;
                Octree.NodeModified(this, removed);
            }
        }

        /// <summary>
        /// Ends a pending deletion: save replaces the node file with the temporary file, otherwise
        /// the temporary file is dropped and the deleted points come back.
        /// </summary>
        public void CloseTemporaryNode(bool save)
        {
            lock (fileLock)
            {
                if (temporaryPath == null)
                {
                    return;
                }
                if (save)
                {
                    if (File.Exists(temporaryPath))
                    {
                        File.Copy(temporaryPath, committedPath, true);
                        File.Delete(temporaryPath);
                    }
                }
                else
                {
                    if (File.Exists(temporaryPath))
                    {
                        File.Delete(temporaryPath);
                    }
                    Octree.NodeRestored(savedNumPoints - NumPoints);
                    NumPoints = savedNumPoints;
                }
                temporaryPath = null;
                committedPath = null;
            }
        }

        /// <summary>
        /// The points of this node inside a selection zone (zones already filtered are left out:
        /// their points are the filtered points) and outside every deselection zone.
        /// </summary>
        public List<CloudPoint> GetSelectedPoints(List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones)
        {
            var result = new List<CloudPoint>();
            var select = ZonesMeetingNode(selectionZones, true);
            if (select.Count == 0)
            {
                return result;
            }
            var deselect = ZonesMeetingNode(deselectionZones, false);
            foreach (var p in LoadIntoStore())
            {
                if (IsSelected(p, select, deselect))
                {
                    result.Add(p);
                }
            }
            return result;
        }

        /// <summary>
        /// Fills Vertices and Colors with the selected points of this node (as GetSelectedPoints),
        /// X and Y relative to the centre of the scene's bounds, coloured by colorType (height
        /// colours over the scene's Z range). Both stay null when the worker is cancelled.
        /// </summary>
        public void LoadVertexData(ColorType colorType, Bounds sceneBounds, bool cancellationPending, BackgroundWorker worker, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones)
        {
            Vertices = null;
            Colors = null;
            if (cancellationPending || (worker != null && worker.CancellationPending))
            {
                return;
            }
            try
            {
                var points = GetSelectedPoints(selectionZones, deselectionZones);
                if (worker != null && worker.CancellationPending)
                {
                    return;
                }
                Point3D centre = sceneBounds != null ? sceneBounds.Center : Octree.TightBounds.Center;
                double minZ = sceneBounds != null ? sceneBounds.Min.Z : Octree.TightBounds.Min.Z;
                double maxZ = sceneBounds != null ? sceneBounds.Max.Z : Octree.TightBounds.Max.Z;
                var converter = Octree.IntensityConverter;
                var verts = new List<float>(points.Count * 3);
                var cols = new List<float>(points.Count * 3);
                const float d = 1.0f / 255.0f;
                foreach (var p in points)
                {
                    int r = p.R, g = p.G, b = p.B;
                    if (!PointColor(p, colorType, minZ, maxZ, converter, ref r, ref g, ref b))
                    {
                        continue;
                    }
                    verts.Add((float)(p.X - centre.X));
                    verts.Add((float)(p.Y - centre.Y));
                    verts.Add((float)p.Z);
                    cols.Add(r * d);
                    cols.Add(g * d);
                    cols.Add(b * d);
                }
                Vertices = verts.ToArray();
                Colors = cols.ToArray();
            }
            catch (IOException)
            {
                Vertices = null;
                Colors = null;
            }
        }

        /// <summary>
        /// The display colour of a point. Returns false for a point that is not drawn (intensity
        /// out of range with out-of-range mode 2).
        /// </summary>
        internal static bool PointColor(CloudPoint p, ColorType colorType, double minZ, double maxZ, IntensityConverter converter, ref int r, ref int g, ref int b)
        {
            switch (colorType)
            {
                case ColorType.HeightMap:
                    Conversions.GetHeightMapFromPoint(minZ, maxZ, p.Z, ref r, ref g, ref b);
                    return true;
                case ColorType.GrayScale:
                    int grey = (int)Math.Round(Conversions.GetGrayScaleFromColor(p.R, p.G, p.B));
                    r = g = b = Math.Max(0, Math.Min(255, grey));
                    return true;
                case ColorType.Intensity:
                    if (converter == null)
                    {
                        return true;
                    }
                    if (p.Intensity < converter.MinIntensity || p.Intensity > converter.MaxIntensity)
                    {
                        if (converter.OutOfRangeMode == 1 && converter.IntensityColorList != null && converter.IntensityColorList.Count > 0)
                        {
                            var c = p.Intensity < converter.MinIntensity ? converter.IntensityColorList.First().Item1 : converter.IntensityColorList.Last().Item2;
                            r = c.R;
                            g = c.G;
                            b = c.B;
                            return true;
                        }
                        return converter.OutOfRangeMode != 2;
                    }
                    converter.GetIntensityColor(p.Intensity, ref r, ref g, ref b);
                    return true;
                default:
                    r = p.R;
                    g = p.G;
                    b = p.B;
                    return true;
            }
        }

        /// <summary>The zones whose boxes meet this node (selection zones only when not filtered).</summary>
        internal List<ZonePolygon> ZonesMeetingNode(List<ZonePolygon> zones, bool skipFiltered)
        {
            var result = new List<ZonePolygon>();
            if (zones == null)
            {
                return result;
            }
            foreach (var zone in zones)
            {
                if (zone == null || (skipFiltered && zone.Filtered))
                {
                    continue;
                }
                if (Bounds.Intersects3D(zone.Bounds))
                {
                    result.Add(zone);
                }
            }
            return result;
        }

        /// <summary>Inside one of the selection zones and none of the deselection zones.</summary>
        internal static bool IsSelected(Point3D p, List<ZonePolygon> select, List<ZonePolygon> deselect)
        {
            bool inside = false;
            foreach (var zone in select)
            {
                if (zone.IsInside(p.X, p.Y, p.Z))
                {
                    inside = true;
                    break;
                }
            }
            if (!inside)
            {
                return false;
            }
            foreach (var zone in deselect)
            {
                if (zone.IsInside(p.X, p.Y, p.Z))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
