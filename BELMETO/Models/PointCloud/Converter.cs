using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace BELMETO.Models
{
    /// <summary>
    /// Converts raw point files (LAS, and the temporary .bin of an ASCII import) into an octree
    /// project: the project file and the node files under &lt;outputDirectory&gt;\data\r.
    /// Every point is stored exactly once: a node keeps one point per cell of its spacing and
    /// passes the others down to its children; the deepest level keeps all it receives.
    /// </summary>
    public class Converter
    {
        /// <summary>Cells per cube edge of every node (root spacing = cube edge / this).</summary>
        internal const int GridSize = 128;

        /// <summary>Deepest level, whatever the spacing.</summary>
        internal const int MaxDepth = 20;

        /// <summary>A node whose whole subtree holds no more points than this takes them all in and drops its children.</summary>
        internal const int CollapseLimit = 4096;

        /// <summary>Points buffered in memory before the node files are written.</summary>
        internal const int FlushThreshold = 1000000;

        private readonly string outputDirectory;
        private readonly string projectName;
        private readonly string projectPath;
        private readonly List<string> files;

        /// <param name="outputDirectory">Work directory of the project (the data folder goes in it).</param>
        /// <param name="projectName">Project file name, e.g. "site.nrgpc".</param>
        /// <param name="projectPath">Full path of the project file.</param>
        /// <param name="files">Raw point files to convert.</param>
        public Converter(string outputDirectory, string projectName, string projectPath, List<string> files)
        {
            this.outputDirectory = outputDirectory;
            this.projectName = projectName;
            this.projectPath = projectPath;
            this.files = files ?? new List<string>();
        }

        /// <summary>
        /// Builds the project from the files. Progress goes to the worker as ConversionProgress;
        /// a cancel request sets e.Cancel and stops. Unreadable files throw (the caller shows
        /// the message).
        /// </summary>
        public void Convert(BackgroundWorker worker, ref DoWorkEventArgs e)
        {
            var sources = new List<IPointSource>();
            try
            {
                Report(worker, new ConversionProgress { Stage = ConversionStage.GetBounds });
                foreach (string file in files)
                {
                    sources.Add(PointSources.Open(file));
                    if (Cancelled(worker, e))
                    {
                        return;
                    }
                }
                Build(worker, e, sources);
            }
            finally
            {
                foreach (var source in sources)
                {
                    source.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the project from the points of the open octree and the files together (the
        /// open project is only read).
        /// </summary>
        public void MergePointCloud(BackgroundWorker worker, Octree current, ref DoWorkEventArgs e)
        {
            var sources = new List<IPointSource>();
            try
            {
                Report(worker, new ConversionProgress { Stage = ConversionStage.GetBounds });
                if (current != null)
                {
                    sources.Add(new OctreePointSource(current));
                }
                foreach (string file in files)
                {
                    sources.Add(PointSources.Open(file));
                    if (Cancelled(worker, e))
                    {
                        return;
                    }
                }
                Build(worker, e, sources);
            }
            finally
            {
                foreach (var source in sources)
                {
                    source.Dispose();
                }
            }
        }

        private void Build(BackgroundWorker worker, DoWorkEventArgs e, List<IPointSource> sources)
        {
            var bounds = new Bounds();
            long total = 0;
            foreach (var source in sources)
            {
                if (source.Count > 0)
                {
                    bounds.Update(source.Bounds);
                }
                total += source.Count;
            }
            if (total == 0 || !bounds.IsValid)
            {
                throw new InvalidDataException("The point cloud files hold no points.");
            }
            if (bounds.Min.Z > bounds.Max.Z)
            {
                bounds.Min.Z = bounds.Max.Z = 0;
            }

            // The octree divides a cube from the low corner of the points' box.
            double edge = Math.Max(bounds.Size.X, Math.Max(bounds.Size.Y, bounds.Size.Z));
            if (edge <= 0)
            {
                edge = 1.0;
            }
            edge *= 1.0001;
            var cube = new Bounds(bounds.Min.X, bounds.Min.Y, bounds.Min.Z, bounds.Min.X + edge, bounds.Min.Y + edge, bounds.Min.Z + edge);
            double scale = Math.Max(0.001, edge / 2.0e9);
            double spacing = edge / GridSize;
            int maxLevel = 0;
            while (maxLevel < MaxDepth && spacing / Math.Pow(2, maxLevel + 1) >= scale)
            {
                maxLevel++;
            }

            string dataDir = Path.Combine(outputDirectory, "data", "r");
            Directory.CreateDirectory(dataDir);
            // Node files are appended to while flushing, so files of an earlier run must go.
            foreach (string stale in Directory.GetFiles(dataDir, "*.bin"))
            {
                File.Delete(stale);
            }
            var builder = new OctreeBuilder(dataDir, cube, scale, spacing, maxLevel);

            long done = 0;
            foreach (var source in sources)
            {
                long filePoints = 0;
                CloudPoint p;
                while ((p = source.ReadNext()) != null)
                {
                    builder.Add(p);
                    filePoints++;
                    done++;
                    if (filePoints % 100000 == 0)
                    {
                        if (Cancelled(worker, e))
                        {
                            return;
                        }
                        Report(worker, new ConversionProgress
                        {
                            Stage = ConversionStage.BuildingOctree,
                            PrimaryPercentage = Percent(done, total),
                            SecondaryPercentrage = Percent(filePoints, source.Count),
                            SecondaryMessage = source.Name,
                            currentFilePoints = filePoints,
                            TotalFilePoints = source.Count
                        });
                    }
                    if (builder.Buffered >= FlushThreshold)
                    {
                        Report(worker, new ConversionProgress { Stage = ConversionStage.FlushingOctree, PrimaryPercentage = Percent(done, total) });
                        builder.Flush();
                    }
                }
            }
            if (Cancelled(worker, e))
            {
                return;
            }

            Report(worker, new ConversionProgress { Stage = ConversionStage.FinalizingOctree, PrimaryPercentage = 100 });
            builder.Flush();
            builder.CollapseSmallSubtrees();

            var octree = new Octree(projectPath)
            {
                Name = projectName,
                WorkDir = outputDirectory,
                Bounds = cube,
                TightBounds = builder.TightBounds,
                Scale = scale,
                Spacing = spacing,
                NumPoints = done,
                NumAccepted = (uint)builder.Stored
            };
            octree.BuildTree(builder.NodeCounts());
            octree.SaveFile();
        }

        private static int Percent(long part, long whole)
        {
            return whole <= 0 ? 0 : (int)Math.Min(100, part * 100 / whole);
        }

        private static bool Cancelled(BackgroundWorker worker, DoWorkEventArgs e)
        {
            if (worker != null && worker.CancellationPending)
            {
                if (e != null)
                {
                    e.Cancel = true;
                }
                return true;
            }
            return false;
        }

        private static void Report(BackgroundWorker worker, ConversionProgress progress)
        {
            if (worker != null && worker.WorkerReportsProgress)
            {
                worker.ReportProgress(progress.PrimaryPercentage, progress);
            }
        }

        /// <summary>
        /// The octree while it is built: per node the occupied cells of its grid, the points
        /// waiting to be written, and how many it holds.
        /// </summary>
        private class OctreeBuilder
        {
            private class BuildNode
            {
                public string Name;
                public int Level;
                public Bounds Cube;
                public double CellSize;
                public HashSet<int> Cells = new HashSet<int>();
                public BuildNode[] Children = new BuildNode[8];
                public MemoryStream Pending = new MemoryStream();
                public long Count;
                public bool Removed;
            }

            private readonly string dataDir;
            private readonly Bounds cube;
            private readonly double scale;
            private readonly int maxLevel;
            private readonly BuildNode root;
            private readonly List<BuildNode> all = new List<BuildNode>();
            private readonly byte[] record = new byte[NodeFile.RecordSize];

            public long Buffered { get; private set; }

            public long Stored { get; private set; }

            public Bounds TightBounds { get; } = new Bounds();

            public OctreeBuilder(string dataDir, Bounds cube, double scale, double spacing, int maxLevel)
            {
                this.dataDir = dataDir;
                this.cube = cube;
                this.scale = scale;
                this.maxLevel = maxLevel;
                root = NewNode("r", 0, cube, spacing);
            }

            private BuildNode NewNode(string name, int level, Bounds nodeCube, double cellSize)
            {
                var node = new BuildNode { Name = name, Level = level, Cube = nodeCube, CellSize = cellSize };
                all.Add(node);
                return node;
            }

            public void Add(CloudPoint p)
            {
                TightBounds.Update(p.X, p.Y, p.Z);
                BuildNode node = root;
                while (true)
                {
                    if (node.Level >= maxLevel || node.Cells.Add(CellIndex(node, p)))
                    {
                        Store(node, p);
                        return;
                    }
                    int octant = Octant(node.Cube, p);
                    if (node.Children[octant] == null)
                    {
                        node.Children[octant] = NewNode(node.Name + octant, node.Level + 1, Octree.ChildCube(node.Cube, octant), node.CellSize / 2);
                    }
                    node = node.Children[octant];
                }
            }

            private static int CellIndex(BuildNode node, CloudPoint p)
            {
                int ix = Clamp((int)((p.X - node.Cube.Min.X) / node.CellSize));
                int iy = Clamp((int)((p.Y - node.Cube.Min.Y) / node.CellSize));
                int iz = Clamp((int)((p.Z - node.Cube.Min.Z) / node.CellSize));
                return (ix * GridSize + iy) * GridSize + iz;
            }

            private static int Clamp(int i)
            {
                return i < 0 ? 0 : i >= GridSize ? GridSize - 1 : i;
            }

            private static int Octant(Bounds nodeCube, CloudPoint p)
            {
                Point3D c = nodeCube.Center;
                return (p.X >= c.X ? 4 : 0) | (p.Y >= c.Y ? 2 : 0) | (p.Z >= c.Z ? 1 : 0);
            }

            private void Store(BuildNode node, CloudPoint p)
            {
                NodeFile.Encode(p, cube, scale, record, 0);
                node.Pending.Write(record, 0, record.Length);
                node.Count++;
                Stored++;
                Buffered++;
            }

            /// <summary>Appends the waiting points to the node files.</summary>
            public void Flush()
            {
                foreach (var node in all)
                {
                    if (node.Pending.Length == 0)
                    {
                        continue;
                    }
                    using (var stream = new FileStream(Path.Combine(dataDir, node.Name + ".bin"), FileMode.Append, FileAccess.Write))
                    {
                        node.Pending.WriteTo(stream);
                    }
                    node.Pending.SetLength(0);
                }
                Buffered = 0;
            }

            /// <summary>
            /// Folds subtrees of few points into their top node (after the last flush), so the
            /// tree does not end in many nodes of a handful of points each.
            /// </summary>
            public void CollapseSmallSubtrees()
            {
                Collapse(root);
            }

            /// <summary>Returns the points of the subtree below and including node.</summary>
            private long Collapse(BuildNode node)
            {
                long total = node.Count;
                bool hasChildren = false;
                foreach (var child in node.Children)
                {
                    if (child != null)
                    {
                        total += Collapse(child);
                        hasChildren = true;
                    }
                }
                if (hasChildren && total <= CollapseLimit)
                {
                    using (var stream = new FileStream(Path.Combine(dataDir, node.Name + ".bin"), FileMode.Append, FileAccess.Write))
                    {
                        for (int i = 0; i < node.Children.Length; i++)
                        {
                            if (node.Children[i] != null)
                            {
                                AppendSubtree(node.Children[i], stream);
                                node.Children[i] = null;
                            }
                        }
                    }
                    node.Count = total;
                }
                return total;
            }

            private void AppendSubtree(BuildNode node, Stream target)
            {
                string path = Path.Combine(dataDir, node.Name + ".bin");
                if (File.Exists(path))
                {
                    using (var source = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        source.CopyTo(target);
                    }
                    File.Delete(path);
                }
                foreach (var child in node.Children)
                {
                    if (child != null)
                    {
                        AppendSubtree(child, target);
                    }
                }
                node.Removed = true;
            }

            public IEnumerable<KeyValuePair<string, long>> NodeCounts()
            {
                return all.Where(n => !n.Removed).Select(n => new KeyValuePair<string, long>(n.Name, n.Count));
            }
        }
    }
}
