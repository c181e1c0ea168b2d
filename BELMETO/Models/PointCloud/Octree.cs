using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Models.Rendering;

namespace BELMETO.Models
{
    /// <summary>
    /// A converted point cloud: the level-of-detail octree of a project file (.nrgpc) and its work
    /// directory. The project file is text: a header of Key=Value lines (work directory, scale,
    /// root spacing, point counts, bounds) and, after "[Nodes]", one "name count" line per node.
    /// The points of node "r03" lie in &lt;WorkDir&gt;\data\r\r03.bin (see NodeFile). A node's
    /// name is "r" and then one digit per level, the child's octant (4 = upper X half, 2 = upper
    /// Y half, 1 = upper Z half), so its cube follows from the octree's cube.
    /// </summary>
    public partial class Octree : Datasource
    {
        internal const string FileHeader = "NRGPC 1";

        /// <summary>Project file name, e.g. "site.nrgpc" (the merge renames it while it swaps files).</summary>
        public string Name { get; set; }

        /// <summary>Folder that holds the data folder of the node files.</summary>
        public string WorkDir { get; set; }

        public OctreeNode Root { get; internal set; }

        /// <summary>The cube the octree divides (its corner is the origin of the stored coordinates).</summary>
        public Bounds Bounds { get; internal set; } = new Bounds();

        /// <summary>Origin of the node files' integer coordinates: the octree's cube.</summary>
        public Bounds OffsetBounds
        {
            get { return Bounds; }
        }

        /// <summary>Box around the points themselves.</summary>
        public Bounds TightBounds { get; internal set; } = new Bounds();

        /// <summary>Size of one integer step of the stored coordinates.</summary>
        public double Scale { get; internal set; } = 0.001;

        /// <summary>Point spacing of the root node; each level halves it.</summary>
        public double Spacing { get; internal set; }

        /// <summary>Points read from the source files.</summary>
        public long NumPoints { get; internal set; }

        /// <summary>
        /// Points held by the octree now (deleted points are taken off). Unsigned 32-bit, as the
        /// counts of the scenes (long) and of the sections dialog (ulong) both take it.
        /// </summary>
        public uint NumAccepted { get; internal set; }

        /// <summary>True while deleted points wait in temporary node files for SaveFile.</summary>
        public bool PointsDeleted
        {
            get { return ModifiedNodes != null && ModifiedNodes.Any(n => n != null && n.HasTemporaryData); }
        }

        /// <summary>Nodes with points deleted since the last save.</summary>
        public List<OctreeNode> ModifiedNodes { get; set; } = new List<OctreeNode>();

        /// <summary>Nodes each scene (the key) shows.</summary>
        public Dictionary<object, List<OctreeNode>> SceneNodes { get; set; } = new Dictionary<object, List<OctreeNode>>();

        /// <summary>Nodes each selection scene (the key) shows, with the render item of their selected points.</summary>
        public Dictionary<object, List<(OctreeNode, RenderItem)>> SelectedSceneNodes { get; set; } = new Dictionary<object, List<(OctreeNode, RenderItem)>>();

        /// <summary>Nodes drawn in the original scene.</summary>
        public List<OctreeNode> LoadedNodes { get; set; } = new List<OctreeNode>();

        /// <summary>Nodes drawn in the selection scene.</summary>
        public List<OctreeNode> SelectedLoadedNodes { get; set; } = new List<OctreeNode>();

        /// <summary>Colours of intensity-coloured points.</summary>
        public IntensityConverter IntensityConverter { get; set; }

        private readonly object modifiedLock = new object();

        /// <summary>
        /// An octree for the project file at filePath. The work directory defaults to the folder
        /// beside it with the same name; LoadStateFromDisk reads the file.
        /// </summary>
        public Octree(string filePath)
        {
            FilePath = filePath;
            Name = Path.GetFileName(filePath);
            string dir = Path.GetDirectoryName(filePath) ?? "";
            WorkDir = Path.Combine(dir, Path.GetFileNameWithoutExtension(filePath));
        }

        /// <summary>
        /// Reads the project file: header values and the node tree. Throws when the file is not a
        /// project file of this program.
        /// </summary>
        public void LoadStateFromDisk()
        {
            string[] lines = File.ReadAllLines(FilePath);
            if (lines.Length == 0 || lines[0].Trim() != FileHeader)
            {
                throw new InvalidDataException(Path.GetFileName(FilePath) + " is not a converted point cloud project.");
            }
            var nodeCounts = new List<KeyValuePair<string, long>>();
            bool inNodes = false;
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                if (line == "[Nodes]")
                {
                    inNodes = true;
                    continue;
                }
                if (inNodes)
                {
                    string[] parts = line.Split(' ');
                    if (parts.Length >= 2)
                    {
                        nodeCounts.Add(new KeyValuePair<string, long>(parts[0], long.Parse(parts[1], CultureInfo.InvariantCulture)));
                    }
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string key = line.Substring(0, eq);
                string value = line.Substring(eq + 1);
                switch (key)
                {
                    case "WorkDir":
                        WorkDir = Path.IsPathRooted(value) ? value : Path.Combine(Path.GetDirectoryName(FilePath) ?? "", value);
                        break;
                    case "Scale":
                        Scale = ParseDouble(value);
                        break;
                    case "Spacing":
                        Spacing = ParseDouble(value);
                        break;
                    case "NumPoints":
                        NumPoints = long.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "NumAccepted":
                        NumAccepted = uint.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "Bounds":
                        Bounds = ParseBounds(value);
                        break;
                    case "TightBounds":
                        TightBounds = ParseBounds(value);
                        break;
                }
            }
            BuildTree(nodeCounts);
        }

        /// <summary>
        /// Keeps the points deleted so far (their temporary node files replace the node files)
        /// and writes the project file at FilePath, with the work directory as it is now.
        /// </summary>
        public void SaveFile()
        {
            lock (modifiedLock)
            {
                foreach (var node in ModifiedNodes.ToList())
                {
                    node?.CloseTemporaryNode(true);
                }
                ModifiedNodes.Clear();
            }

            var sb = new StringBuilder();
            sb.AppendLine(FileHeader);
            sb.AppendLine("WorkDir=" + StoredWorkDir());
            sb.AppendLine("Scale=" + Format(Scale));
            sb.AppendLine("Spacing=" + Format(Spacing));
            sb.AppendLine("NumPoints=" + NumPoints.ToString(CultureInfo.InvariantCulture));
            sb.AppendLine("NumAccepted=" + NumAccepted.ToString(CultureInfo.InvariantCulture));
            sb.AppendLine("Bounds=" + FormatBounds(Bounds));
            sb.AppendLine("TightBounds=" + FormatBounds(TightBounds));
            sb.AppendLine("[Nodes]");
            var nodes = new List<OctreeNode>();
            if (Root != null)
            {
                Root.GetAllNodes(ref nodes);
            }
            foreach (var node in nodes)
            {
                sb.AppendLine(node.FilePath + " " + node.NumPoints.ToString(CultureInfo.InvariantCulture));
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        /// <summary>Node file path of a node name in the current work directory.</summary>
        internal string GetNodePath(string nodeName)
        {
            return Path.Combine(WorkDir ?? "", "data", "r", nodeName + ".bin");
        }

        /// <summary>Records a node whose points were deleted (called from the deleting threads).</summary>
        internal void NodeModified(OctreeNode node, long removed)
        {
            lock (modifiedLock)
            {
                NumAccepted = (uint)Math.Max(0, NumAccepted - removed);
                if (!ModifiedNodes.Contains(node))
                {
                    ModifiedNodes.Add(node);
                }
            }
        }

        /// <summary>Gives back points of a node whose deletion was discarded.</summary>
        internal void NodeRestored(long restored)
        {
            lock (modifiedLock)
            {
                NumAccepted = (uint)(NumAccepted + restored);
            }
        }

        /// <summary>Builds the node objects from "name count" pairs (parents named before children or not).</summary>
        internal void BuildTree(IEnumerable<KeyValuePair<string, long>> nodeCounts)
        {
            var byName = new Dictionary<string, OctreeNode>();
            Root = null;
            foreach (var pair in nodeCounts.OrderBy(p => p.Key.Length))
            {
                string name = pair.Key;
                if (name == "r")
                {
                    Root = new OctreeNode(this, name, 0, Bounds.Copy()) { NumPoints = pair.Value };
                    byName[name] = Root;
                    continue;
                }
                OctreeNode parent;
                if (!byName.TryGetValue(name.Substring(0, name.Length - 1), out parent))
                {
                    continue;
                }
                int octant = name[name.Length - 1] - '0';
                var node = new OctreeNode(this, name, parent.Level + 1, ChildCube(parent.Bounds, octant)) { NumPoints = pair.Value };
                parent.Children.Add(node);
                byName[name] = node;
            }
        }

        /// <summary>The cube of a child octant (4 = upper X, 2 = upper Y, 1 = upper Z).</summary>
        internal static Bounds ChildCube(Bounds cube, int octant)
        {
            Point3D c = cube.Center;
            double minX = (octant & 4) != 0 ? c.X : cube.Min.X;
            double maxX = (octant & 4) != 0 ? cube.Max.X : c.X;
            double minY = (octant & 2) != 0 ? c.Y : cube.Min.Y;
            double maxY = (octant & 2) != 0 ? cube.Max.Y : c.Y;
            double minZ = (octant & 1) != 0 ? c.Z : cube.Min.Z;
            double maxZ = (octant & 1) != 0 ? cube.Max.Z : c.Z;
            return new Bounds(minX, minY, minZ, maxX, maxY, maxZ);
        }

        /// <summary>The work directory as written to the file: its folder name when it sits beside the project file.</summary>
        private string StoredWorkDir()
        {
            try
            {
                string work = Path.GetFullPath((WorkDir ?? "").TrimEnd('\\', '/'));
                string projectDir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
                if (string.Equals(Path.GetDirectoryName(work), projectDir, StringComparison.OrdinalIgnoreCase))
                {
                    return Path.GetFileName(work);
                }
                return work;
            }
            catch (ArgumentException)
            {
                return WorkDir;
            }
        }

        private static string Format(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        private static double ParseDouble(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string FormatBounds(Bounds b)
        {
            return string.Join(" ", new[] { b.Min.X, b.Min.Y, b.Min.Z, b.Max.X, b.Max.Y, b.Max.Z }.Select(Format));
        }

        private static Bounds ParseBounds(string s)
        {
            double[] v = s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(ParseDouble).ToArray();
            return v.Length == 6 ? new Bounds(v[0], v[1], v[2], v[3], v[4], v[5]) : new Bounds();
        }
    }
}
