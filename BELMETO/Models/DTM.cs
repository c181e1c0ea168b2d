/*
 * Holds a terrain model and answers point, layer, feature and triangle queries on it. Points live
 * in a BindingList whose change events clear a lazily built lookup keyed by exact coordinates, so
 * point matching stays fast until the list is edited. Drawing layers are created on demand by
 * GetLayer, which feature linking, layer-string generation and point creation all call. Line
 * features, drawn polylines and standard lines are walked together to gather line points,
 * breaklines, exclusions and layer names. Strings with a blank layer only add a layer to their
 * points after InterpretFeatures has copied in their feature's layer, so that call comes before
 * GeneratePointLayerStrings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using BELMETO.Maths;
using BELMETO.Models.Rendering;
using BELMETO.Native.BELMETOFile;
using BELMETO.Volumes;

namespace BELMETO.Models
{
    /// <summary>
    /// A terrain model: points, the triangles between them grouped into surfaces, line and point
    /// features, drawn (CAD) lines and blocks, and drawing layers. Positions are kept in full
    /// coordinates; ModelOffset is the origin the render buffers are built around.
    /// </summary>
    public partial class DTM : Datasource
    {
        /// <summary>
        /// Backing list for Points; the setter moves the ListChanged subscription whenever the list
        /// is swapped.
        /// </summary>
        private BindingList<DTMPoint> points;
        /// <summary>
        /// Cache from exact (X, Y, Z) to the first point with those coordinates; null means it must
        /// be rebuilt before use, which MatchPointFromPointsDictionary does lazily.
        /// </summary>
        private Dictionary<(double, double, double), DTMPoint> pointsDictionary;

        /// <summary>
        /// Field initialisers run before this body, so Surfaces already exists when surface 1 is
        /// added; going through the Points setter hooks the change handler.
        /// </summary>
        public DTM()
        {
            Points = new BindingList<DTMPoint>();
            Surfaces.Add(NewSurface(1));
        }

        #region Properties

        public string Name { get; set; }

        public BindingList<DTMPoint> Points
        {
            get { return points; }
            // The handler is taken off the old list so that edits to a list the model no longer
            // holds stop clearing the cache.
            set
            {
                if (points != null)
                {
                    points.ListChanged -= PointsChanged;
                }
                points = value;
                if (points != null)
                {
                    points.ListChanged += PointsChanged;
                }
                // The cache indexed the old list, so it is dropped and rebuilt from the new one on
                // the next match.
                pointsDictionary = null;
            }
        }

        /// <summary>
        /// FindTriangle and GetModelIntersection skip null and incomplete entries, so the list may
        /// briefly hold triangles still being built.
        /// </summary>
        public List<Triangle> Triangles { get; set; } = new List<Triangle>();

        /// <summary>
        /// GetSurface re-sorts by ID after adding, and CreateNewSurface appends max ID + 1, so a
        /// list that starts in ascending ID order stays that way.
        /// </summary>
        public List<TriangleSurface> Surfaces { get; set; } = new List<TriangleSurface>();

        /// <summary>Line features by feature code.</summary>
        public Dictionary<string, LineFeatureCollection> LineFeatures { get; set; } = new Dictionary<string, LineFeatureCollection>();

        /// <summary>Point features by feature code.</summary>
        public Dictionary<string, PointFeatureCollection> PointFeatures { get; set; } = new Dictionary<string, PointFeatureCollection>();

        /// <summary>The feature catalogue of the model, grouped by the first letter of the field code.</summary>
        public Dictionary<char, List<Feature>> FeaturesDictionary { get; set; } = new Dictionary<char, List<Feature>>();

        /// <summary>
        /// Ordered by name with the default string comparer; entries appear through GetLayer.
        /// </summary>
        public SortedDictionary<string, DrawingLayer> DrawingLayers { get; set; } = new SortedDictionary<string, DrawingLayer>();

        /// <summary>Source and size facts shown when the model is chosen from an import.</summary>
        public ModelProperties Properties { get; set; } = new ModelProperties();

        public Bounds Bounds { get; set; } = new Bounds();

        /// <summary>Origin the render buffers are built around (normally the centre of Bounds).</summary>
        public Point3D ModelOffset { get; set; } = new Point3D();

        /// <summary>Set when the extents must be worked out again from the points.</summary>
        public bool UpdateBounds { get; set; } = true;

        public bool SaveRequired { get; set; }

        public SharedRenderItem AllPointsRenderItem { get; set; }

        /// <summary>Colour the model is drawn in when it is a background model.</summary>
        public Color ShowColor { get; set; } = Color.Gray;

        /// <summary>When false the model is not drawn at all.</summary>
        public bool ShowSettingsEnabled { get; set; } = true;

        public bool ShowPoints { get; set; } = true;

        public bool ShowLines { get; set; } = true;

        public bool ShowSurfaces { get; set; } = true;

        public bool ShowTriangles { get; set; } = true;

        public bool ShowNonContourableTriangles { get; set; } = true;

        public bool ShowBlocks { get; set; } = true;

        public bool ShowAlignment { get; set; } = true;

        /// <summary>True when the model holds nothing worth saving (no points, triangles or lines).</summary>
        public bool IsEmpty
        {
            get
            {
                // Blocks, surfaces, layers and point features are not checked, so a model holding
                // only those counts as empty; an empty LineFeatures dictionary passes the last
                // test.
                return (Points == null || Points.Count == 0) &&
                    (Triangles == null || Triangles.Count == 0) &&
                    NumberOfPolyLines() == 0 &&
                    NumberOfStandardLines() == 0 &&
                    (LineFeatures == null || LineFeatures.Values.All(c => c.FeatureItems.Count == 0 && c.CADFeatureItems.Count == 0));
            }
        }

        /// <summary>
        /// These three collections are created once and never replaced here, so the references
        /// handed out by the getters below stay valid for the model's life.
        /// </summary>
        private CollectionOfAllPolyLines polyLines = new CollectionOfAllPolyLines();
        private CollectionOfAllStandardLines standardLines = new CollectionOfAllStandardLines();
        private CollectionOfBlocks blocks = new CollectionOfBlocks();

        #endregion

        #region Comparison

        /// <summary>True for the same model object, or two models read from the same file.</summary>
        public bool IsTheSameAs(DTM other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // A model with no path yet, such as a new unsaved one, only matches itself by
            // reference.
            if (string.IsNullOrWhiteSpace(FilePath) || string.IsNullOrWhiteSpace(other.FilePath))
            {
                return false;
            }
            // A path that is exactly the temp folder names no file, so two such models never count
            // as the same.
            if (FilePath == Path.GetTempPath() || other.FilePath == Path.GetTempPath())
            {
                return false;
            }
            try
            {
                // GetFullPath resolves relative and dotted forms, so "a\..\b.x" and "b.x" in the
                // same working folder compare equal; case is ignored.
                return string.Equals(Path.GetFullPath(FilePath), Path.GetFullPath(other.FilePath), StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // GetFullPath throws on malformed paths; the raw strings are then compared, still
                // ignoring case.
                return string.Equals(FilePath, other.FilePath, StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion

        #region Layers

        /// <summary>
        /// The drawing layer of that name; a layer not yet in the model is added (drawn, default
        /// colour). A blank name means "Default".
        /// </summary>
        public DrawingLayer GetLayer(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                name = "Default";
            }
            // The table may have been set to null from outside; it is recreated so the add below
            // cannot fail.
            if (DrawingLayers == null)
            {
                DrawingLayers = new SortedDictionary<string, DrawingLayer>();
            }
            // Only a missing name is added, so repeated calls with the same name return the same
            // layer object and keep its settings.
            if (!DrawingLayers.TryGetValue(name, out var layer))
            {
                layer = new DrawingLayer(name);
                DrawingLayers.Add(name, layer);
            }
            return layer;
        }

        /// <summary>True when at least one of the point's layers is drawn (a point on no layer is on "Default").</summary>
        public bool IsOneOrMoreLayerVisible(DTMPoint point)
        {
            if (point == null)
            {
                return false;
            }
            // A layer the model does not list yet counts as drawn (the table is not changed here).
            foreach (var name in LayerNames(point))
            {
                // A null table means every layer counts as drawn. Example: Layers "A B" with A
                // hidden and B not listed returns true through B.
                if (DrawingLayers == null || !DrawingLayers.TryGetValue(name, out var layer) || layer.Draw)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes each point's Layers string: its own layer (the first name already there, or
        /// "Default") followed by the layers of the strings, lines and point features it belongs to.
        /// </summary>
        public void GeneratePointLayerStrings()
        {
            // Extra layers per point, in the order first met, without repeats.
            var extra = new Dictionary<DTMPoint, List<string>>();
            // Null points and blank layer names are ignored, so strings whose layer is still blank
            // add nothing.
            void Add(DTMPoint p, string layer)
            {
                if (p == null || string.IsNullOrWhiteSpace(layer))
                {
                    return;
                }
                if (!extra.TryGetValue(p, out var list))
                {
                    list = new List<string>();
                    extra.Add(p, list);
                }
                if (!list.Contains(layer))
                {
                    list.Add(layer);
                }
            }
            // For feature strings every point takes the string's layer; for CAD items only the two
            // end points do.
            foreach (var collection in LineFeatures.Values)
            {
                foreach (var items in collection.FeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        foreach (var p in item.Points)
                        {
                            Add(p, item.Layer);
                        }
                    }
                }
                foreach (var items in collection.CADFeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        Add(item.StartLine, item.Layer);
                        Add(item.EndLine, item.Layer);
                    }
                }
            }
            // Point features add the layer of their catalogue feature; a collection with no
            // feature adds nothing.
            foreach (var collection in PointFeatures.Values)
            {
                foreach (var p in collection.Points)
                {
                    Add(p, collection.Feature?.Layer);
                }
            }
            foreach (var line in polyLines.PolyLines)
            {
                foreach (var p in line.Nodes)
                {
                    Add(p, line.Layer);
                }
            }
            foreach (var line in standardLines.StandardLines)
            {
                Add(line.StartPoint, line.Layer);
                Add(line.EndPoint, line.Layer);
            }
            // AllModelPoints also yields line points that are not in Points, so those points get a
            // Layers string too.
            foreach (var p in AllModelPoints())
            {
                // Splitting on a null separator array splits on any whitespace, and only the first
                // name is kept; earlier extra names are dropped and rebuilt, so running this twice
                // gives the same strings. Example: "Road Kerb" on a polyline in layer "Survey" and
                // a string in layer "Road" becomes "Road Survey".
                var own = string.IsNullOrWhiteSpace(p.Layers) ? "Default" : p.Layers.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[0];
                var names = new List<string> { own };
                if (extra.TryGetValue(p, out var list))
                {
                    names.AddRange(list.Where(n => n != own));
                }
                p.Layers = string.Join(" ", names);
                foreach (var name in names)
                {
                    // Registers each name used so the layer table lists every layer a point refers
                    // to.
                    GetLayer(name);
                }
            }
        }

        /// <summary>
        /// Blank means the point is on "Default"; otherwise whitespace separates names, so a layer
        /// name cannot itself contain spaces here.
        /// </summary>
        private static IEnumerable<string> LayerNames(DTMPoint point)
        {
            if (string.IsNullOrWhiteSpace(point.Layers))
            {
                return new[] { "Default" };
            }
            return point.Layers.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        }

        #endregion

        #region Features

        /// <summary>
        /// Links every line and point feature collection to the catalogue feature of the same code
        /// (colour, layer, breakline type), links each string back to its collection, and adds the
        /// layers the features use.
        /// </summary>
        public void InterpretFeatures()
        {
            // Keys carry a kind prefix, so a line and a point feature may share a code; lookups
            // ignore case.
            var catalogue = new Dictionary<string, Feature>(StringComparer.OrdinalIgnoreCase);
            if (FeaturesDictionary != null)
            {
                foreach (var list in FeaturesDictionary.Values)
                {
                    foreach (var feature in list)
                    {
                        // When the catalogue repeats a kind and code, the first feature met wins.
                        if (feature?.Code != null && !catalogue.ContainsKey(KindKey(feature)))
                        {
                            catalogue.Add(KindKey(feature), feature);
                        }
                    }
                }
            }
            foreach (var pair in LineFeatures)
            {
                var collection = pair.Value;
                // A catalogue hit replaces any feature already set; a miss keeps it, and only a
                // collection with none gets the fallback below.
                if (catalogue.TryGetValue("L:" + pair.Key, out var known) && known is LineFeature lineFeature)
                {
                    collection.Feature = lineFeature;
                }
                if (collection.Feature == null)
                {
                    // The fallback feature takes the dictionary key as both codes, so every
                    // collection ends with a non-null Feature.
                    collection.Feature = new LineFeature { Code = pair.Key, FieldCode = pair.Key };
                }
                GetLayer(collection.Feature.Layer);
                foreach (var items in collection.FeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        item.FeatureCollection = collection;
                        // A string with no layer of its own inherits the feature's layer; a string
                        // with a layer keeps it.
                        if (string.IsNullOrWhiteSpace(item.Layer))
                        {
                            item.Layer = collection.Feature.Layer;
                        }
                        GetLayer(item.Layer);
                    }
                }
                foreach (var items in collection.CADFeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        item.FeatureCollection = collection;
                        // CAD items are not given the feature layer; a blank one is still
                        // registered as "Default" through GetLayer, while the item's own Layer
                        // stays blank.
                        GetLayer(item.Layer);
                    }
                }
            }
            foreach (var pair in PointFeatures)
            {
                // Same linking for point features, keyed with the "P:" prefix.
                if (catalogue.TryGetValue("P:" + pair.Key, out var known) && known is PointFeature pointFeature)
                {
                    pair.Value.Feature = pointFeature;
                }
                if (pair.Value.Feature == null)
                {
                    pair.Value.Feature = new PointFeature { Code = pair.Key, FieldCode = pair.Key };
                }
                GetLayer(pair.Value.Feature.Layer);
            }
        }

        private static string KindKey(Feature feature)
        {
            // Anything that is not a LineFeature is filed as a point feature.
            return (feature is LineFeature ? "L:" : "P:") + feature.Code;
        }

        /// <summary>
        /// Adds a point to the point feature of that feature's code (the "Default" feature when
        /// none is given), creating the collection when needed.
        /// </summary>
        public void AddPointFeature(DTMPoint point, PointFeature feature = null)
        {
            if (point == null)
            {
                return;
            }
            // A blank or missing code files the point under "Default".
            var code = string.IsNullOrWhiteSpace(feature?.Code) ? "Default" : feature.Code;
            if (!PointFeatures.TryGetValue(code, out var collection))
            {
                // The given feature is used only when the collection is created; for an existing
                // code the collection keeps the feature it has.
                collection = new PointFeatureCollection { Feature = feature ?? new PointFeature { Code = code, FieldCode = code } };
                PointFeatures.Add(code, collection);
            }
            // Contains is a linear scan of the collection; it keeps a point from being listed
            // twice.
            if (!collection.Points.Contains(point))
            {
                collection.Points.Add(point);
            }
        }

        /// <summary>The breakline segments of the model's line features, as pairs of model points.</summary>
        internal List<(DTMPoint, DTMPoint)> BreakLineSegments()
        {
            var segments = new List<(DTMPoint, DTMPoint)>();
            foreach (var collection in LineFeatures.Values)
            {
                // Only collections whose feature is marked BreakLine give segments; collections
                // without a feature are skipped.
                if (collection?.Feature == null || collection.Feature.BreakLineType != BreakLineType.BreakLine)
                {
                    continue;
                }
                foreach (var items in collection.FeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        var pts = item.Points;
                        // Consecutive pairs: an open string of 4 points gives 3 segments.
                        for (int i = 0; i + 1 < pts.Count; i++)
                        {
                            segments.Add((pts[i], pts[i + 1]));
                        }
                        // A closed string of more than two points adds the closing edge, so a
                        // closed 4-point string gives 4 segments.
                        if (item.Closed && pts.Count > 2)
                        {
                            segments.Add((pts[pts.Count - 1], pts[0]));
                        }
                    }
                }
                foreach (var items in collection.CADFeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        // A CAD item gives one segment, and only when both ends are set.
                        if (item.StartLine != null && item.EndLine != null)
                        {
                            segments.Add((item.StartLine, item.EndLine));
                        }
                    }
                }
            }
            return segments;
        }

        /// <summary>Points that belong only to line features marked ExcludeFromModel.</summary>
        internal HashSet<DTMPoint> ExcludedPoints()
        {
            var excluded = new HashSet<DTMPoint>();
            var kept = new HashSet<DTMPoint>();
            foreach (var collection in LineFeatures.Values)
            {
                // Only line features are looked at: a point on an excluded feature that also sits
                // on any other line feature lands in both sets and is kept.
                var target = collection?.Feature != null && collection.Feature.BreakLineType == BreakLineType.ExcludeFromModel ? excluded : kept;
                foreach (var items in collection.FeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        foreach (var p in item.Points)
                        {
                            target.Add(p);
                        }
                    }
                }
                foreach (var items in collection.CADFeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        if (item.StartLine != null) target.Add(item.StartLine);
                        if (item.EndLine != null) target.Add(item.EndLine);
                    }
                }
            }
            // Removes shared points. Example: P on an excluded string and on an ordinary kerb
            // string is not returned.
            excluded.ExceptWith(kept);
            return excluded;
        }

        #endregion

        #region Lines and blocks

        /// <summary>
        /// The live collection is returned, so callers' edits change the model directly; the same
        /// holds for the getters below.
        /// </summary>
        public CollectionOfAllPolyLines GetPolyLineCollection()
        {
            return polyLines;
        }

        public CollectionOfAllStandardLines GetStandardLineCollection()
        {
            return standardLines;
        }

        public CollectionOfBlocks GetBlockCollection()
        {
            return blocks;
        }

        public List<PolyLine> GetPolyLines()
        {
            return polyLines.PolyLines;
        }

        public List<StandardLine> GetStandardLines()
        {
            return standardLines.StandardLines;
        }

        public int NumberOfPolyLines()
        {
            // A null inner list counts as zero lines.
            return polyLines.PolyLines?.Count ?? 0;
        }

        public int NumberOfStandardLines()
        {
            return standardLines.StandardLines?.Count ?? 0;
        }

        public void AddPolyline(PolyLine polyLine)
        {
            // Null lines are ignored rather than stored.
            if (polyLine != null)
            {
                polyLines.PolyLines.Add(polyLine);
            }
        }

        public void AddStandardLine(StandardLine line)
        {
            if (line != null)
            {
                standardLines.StandardLines.Add(line);
            }
        }

        /// <summary>Block definitions by handle.</summary>
        public Dictionary<string, BlockDefinition> GetBlockDefinitionsDictionary()
        {
            return blocks.BlockDefinitions;
        }

        /// <summary>
        /// Every block insert of the model's points whose definition exists, in point order: the
        /// order the block buffer is built in.
        /// </summary>
        public List<BlockInsert> GetListOfAllBlockInsertsUsed()
        {
            var inserts = new List<BlockInsert>();
            var definitions = GetBlockDefinitionsDictionary();
            // Only inserts on points in Points are gathered; nodes held only by lines or features
            // are not searched.
            if (definitions == null || Points == null)
            {
                return inserts;
            }
            foreach (var p in Points)
            {
                if (p.BlockInserts == null)
                {
                    continue;
                }
                foreach (var insert in p.BlockInserts)
                {
                    // Inserts with no handle, or whose handle has no definition, are left out so
                    // the list matches the definitions that can be drawn.
                    if (insert?.BlockDefinitionHandle != null && definitions.ContainsKey(insert.BlockDefinitionHandle))
                    {
                        inserts.Add(insert);
                    }
                }
            }
            return inserts;
        }

        #endregion

        #region Surfaces

        /// <summary>
        /// The surface with that ID, created when missing. Surface 0 holds non-contourable
        /// triangles (not filled, contoured, exported or counted in volumes).
        /// </summary>
        public TriangleSurface GetSurface(int id)
        {
            // With repeated IDs the first surface in the list is returned.
            var surface = Surfaces.FirstOrDefault(s => s.ID == id);
            if (surface == null)
            {
                surface = NewSurface(id);
                Surfaces.Add(surface);
                // Keeps ascending ID order after a surface is added out of sequence.
                Surfaces.Sort((a, b) => a.ID.CompareTo(b.ID));
            }
            return surface;
        }

        /// <summary>Adds a surface with the next free ID; an empty colour picks one from a palette.</summary>
        public TriangleSurface CreateNewSurface(Color colour, string name, bool contour, bool volume, bool locked)
        {
            // IDs are never reused: with IDs 0, 1 and 3 the new one is 4; with no surfaces it is
            // 1.
            int id = Surfaces.Count == 0 ? 1 : Surfaces.Max(s => s.ID) + 1;
            var surface = NewSurface(id);
            // Only Color.Empty counts as empty, so black is applied as given; an empty colour
            // keeps the palette colour NewSurface chose.
            if (!colour.IsEmpty)
            {
                surface.R = colour.R;
                surface.G = colour.G;
                surface.B = colour.B;
            }
            surface.Name = name;
            surface.Contour = contour;
            surface.Volume = volume;
            surface.Locked = locked;
            Surfaces.Add(surface);
            return surface;
        }

        /// <summary>
        /// Ten default surface colours, picked by surface ID.
        /// </summary>
        private static readonly Color[] SurfacePalette =
        {
            Color.FromArgb(128, 128, 128), Color.FromArgb(34, 139, 34), Color.FromArgb(210, 180, 140),
            Color.FromArgb(70, 130, 180), Color.FromArgb(205, 92, 92), Color.FromArgb(218, 165, 32),
            Color.FromArgb(147, 112, 219), Color.FromArgb(60, 179, 113), Color.FromArgb(244, 164, 96),
            Color.FromArgb(100, 149, 237)
        };

        private static TriangleSurface NewSurface(int id)
        {
            // The index is the ID modulo the palette size: ID 12 gives entry 2, (210, 180, 140).
            var colour = SurfacePalette[Math.Abs(id) % SurfacePalette.Length];
            var surface = new TriangleSurface
            {
                ID = id,
                R = colour.R,
                G = colour.G,
                B = colour.B
            };
            // Surface 0 is switched off for contouring and volumes, matching its role for
            // non-contourable triangles.
            if (id == 0)
            {
                surface.Contour = false;
                surface.Volume = false;
            }
            return surface;
        }

        #endregion

        #region Points

        /// <summary>
        /// Any list change clears the cache; a point moved without raising ListChanged can still
        /// leave it stale, which the retry in MatchPointFromPointsDictionary handles.
        /// </summary>
        private void PointsChanged(object sender, ListChangedEventArgs e)
        {
            pointsDictionary = null;
        }

        /// <summary>
        /// The model point at exactly (x, y, z) (or (x, y) when matchZ is false). When there is none
        /// and addIfMissing is set, a new point on the given layer is added and returned; otherwise null.
        /// </summary>
        public DTMPoint MatchPointFromPointsDictionary(double x, double y, double z, bool addIfMissing = false, string layer = "Default", bool matchZ = true)
        {
            // Two passes: the first uses the existing cache; on a miss the cache is dropped and
            // rebuilt once, so each miss costs a full rebuild.
            for (int attempt = 0; attempt < 2; attempt++)
            {
                if (pointsDictionary == null)
                {
                    pointsDictionary = new Dictionary<(double, double, double), DTMPoint>();
                    foreach (var p in Points)
                    {
                        // When points share coordinates only the first in list order is cached and
                        // can be found.
                        var key = (p.X, p.Y, p.Z);
                        if (!pointsDictionary.ContainsKey(key))
                        {
                            pointsDictionary.Add(key, p);
                        }
                    }
                }
                if (matchZ)
                {
                    // The coordinate check rejects a cached point that has moved since the cache
                    // was built, which forces the second pass.
                    if (pointsDictionary.TryGetValue((x, y, z), out var found) && found.X == x && found.Y == y && found.Z == z)
                    {
                        return found;
                    }
                }
                else
                {
                    // Plan-only matching scans the list in order and returns the first hit; it
                    // never uses or rebuilds the cache.
                    foreach (var p in Points)
                    {
                        if (p.X == x && p.Y == y)
                        {
                            return p;
                        }
                    }
                    // No retry for plan matching, as the list was searched directly.
                    break;
                }
                // The dictionary may be stale (a point moved); build it again once.
                pointsDictionary = null;
            }
            if (!addIfMissing)
            {
                return null;
            }
            // A blank layer gives "Default".
            var newPoint = new DTMPoint(x, y, z) { Layers = string.IsNullOrWhiteSpace(layer) ? "Default" : layer };
            // Adding raises ListChanged, which clears the cache so the next match rebuilds it with
            // this point.
            Points.Add(newPoint);
            // Only the first space-separated name is registered as a layer.
            GetLayer(newPoint.Layers.Split(' ')[0]);
            return newPoint;
        }

        /// <summary>
        /// The model point nearest to the plan position (in 3D when use3D is set and a Point3D is
        /// given). visibleOnly skips points on hidden layers; includeLinePoints also considers the
        /// nodes of the drawn lines. Null when there is no candidate.
        /// </summary>
        public DTMPoint GetClosestPoint(Point2D point, bool use3D = false, bool visibleOnly = true, bool includeLinePoints = true)
        {
            if (point == null)
            {
                return null;
            }
            // The 3D distance is used only when the argument really is a Point3D; otherwise use3D
            // has no effect.
            var point3D = use3D ? point as Point3D : null;
            DTMPoint best = null;
            double bestDistance = double.MaxValue;
            foreach (var p in CandidatePoints(includeLinePoints))
            {
                if (visibleOnly && !IsOneOrMoreLayerVisible(p))
                {
                    continue;
                }
                double dx = p.X - point.X, dy = p.Y - point.Y;
                // Squared distances order the candidates the same as distances, so no square root
                // is needed.
                double d = dx * dx + dy * dy;
                if (point3D != null)
                {
                    double dz = p.Z - point3D.Z;
                    d += dz * dz;
                }
                // Strict comparison keeps the first of equally near candidates, and
                // CandidatePoints yields Points before line points.
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = p;
                }
            }
            return best;
        }

        /// <summary>
        /// The model point nearest to the line of the ray (perpendicular distance); visibleOnly
        /// skips points on hidden layers. Null when there is no candidate.
        /// </summary>
        public DTMPoint GetClosestPoint(Ray ray, bool visibleOnly = true)
        {
            if (ray?.Origin == null)
            {
                return null;
            }
            // A zero direction is possible when the ray has neither a distinct End nor a
            // Direction.
            var direction = RayDirection(ray);
            double length2 = direction.X * direction.X + direction.Y * direction.Y + direction.Z * direction.Z;
            DTMPoint best = null;
            double bestDistance = double.MaxValue;
            foreach (var p in CandidatePoints(true))
            {
                if (visibleOnly && !IsOneOrMoreLayerVisible(p))
                {
                    continue;
                }
                double vx = p.X - ray.Origin.X, vy = p.Y - ray.Origin.Y, vz = p.Z - ray.Origin.Z;
                double d;
                // With a zero direction the distance falls back to the squared distance from the
                // ray origin.
                if (length2 == 0)
                {
                    d = vx * vx + vy * vy + vz * vz;
                }
                else
                {
                    // |v x dir|^2 / |dir|^2
                    double cx = vy * direction.Z - vz * direction.Y;
                    double cy = vz * direction.X - vx * direction.Z;
                    double cz = vx * direction.Y - vy * direction.X;
                    // Squared distance to the whole line, so points behind the origin also count.
                    // Example: origin (0,0,0), direction (0,0,2), point (3,4,5): the cross product
                    // is (8,-6,0), 100 / 4 = 25, a distance of 5.
                    d = (cx * cx + cy * cy + cz * cz) / length2;
                }
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = p;
                }
            }
            return best;
        }

        /// <summary>
        /// Lazy: the lists are read while the caller enumerates, so they must not be changed during
        /// a search.
        /// </summary>
        private IEnumerable<DTMPoint> CandidatePoints(bool includeLinePoints)
        {
            if (Points != null)
            {
                foreach (var p in Points)
                {
                    yield return p;
                }
            }
            if (!includeLinePoints)
            {
                yield break;
            }
            // The set starts with Points; Add returns false for a point already met, so each line
            // point appears once and none repeats a model point.
            var inModel = Points == null ? new HashSet<DTMPoint>() : new HashSet<DTMPoint>(Points);
            foreach (var p in LinePoints())
            {
                if (inModel.Add(p))
                {
                    yield return p;
                }
            }
        }

        /// <summary>The nodes of the drawn lines and the points of the line features.</summary>
        private IEnumerable<DTMPoint> LinePoints()
        {
            // Nulls are skipped here, but a node shared by several lines is yielded each time;
            // CandidatePoints removes the repeats.
            foreach (var line in polyLines.PolyLines)
            {
                foreach (var p in line.Nodes)
                {
                    if (p != null) yield return p;
                }
            }
            foreach (var line in standardLines.StandardLines)
            {
                if (line.StartPoint != null) yield return line.StartPoint;
                if (line.EndPoint != null) yield return line.EndPoint;
            }
            foreach (var collection in LineFeatures.Values)
            {
                foreach (var items in collection.FeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        foreach (var p in item.Points)
                        {
                            if (p != null) yield return p;
                        }
                    }
                }
                foreach (var items in collection.CADFeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        if (item.StartLine != null) yield return item.StartLine;
                        if (item.EndLine != null) yield return item.EndLine;
                    }
                }
            }
        }

        /// <summary>Model points plus the points of lines and features, each once.</summary>
        private IEnumerable<DTMPoint> AllModelPoints()
        {
            return CandidatePoints(true);
        }

        #endregion

        #region Triangle queries

        /// <summary>
        /// The triangle that contains the plan position (x, y) (edges count), or null. A start
        /// triangle, when given, is tried first with its neighbours.
        /// </summary>
        public Triangle FindTriangle(double x, double y, Triangle start = null)
        {
            if (Triangles == null)
            {
                return null;
            }
            // Trying the given triangle and those sharing its corners first avoids a full scan
            // when queries move in small steps.
            if (start != null && start.IsComplete)
            {
                if (start.Contains(x, y))
                {
                    return start;
                }
                foreach (var corner in new[] { start.Point1, start.Point2, start.Point3 })
                {
                    foreach (var t in corner.Triangles)
                    {
                        // The Triangles.Contains check, a linear scan, keeps out triangles still
                        // held by a point but already taken out of the model.
                        if (t != start && t.Contains(x, y) && Triangles.Contains(t))
                        {
                            return t;
                        }
                    }
                }
            }
            // Fallback scan in list order; the first triangle that contains the position is
            // returned.
            foreach (var t in Triangles)
            {
                if (t == null || !t.IsComplete)
                {
                    continue;
                }
                double minX = Math.Min(t.Point1.X, Math.Min(t.Point2.X, t.Point3.X));
                double maxX = Math.Max(t.Point1.X, Math.Max(t.Point2.X, t.Point3.X));
                // A bounding-box test with a 1e-9 margin rejects most triangles before the exact
                // Contains test.
                if (x < minX - 1e-9 || x > maxX + 1e-9)
                {
                    continue;
                }
                double minY = Math.Min(t.Point1.Y, Math.Min(t.Point2.Y, t.Point3.Y));
                double maxY = Math.Max(t.Point1.Y, Math.Max(t.Point2.Y, t.Point3.Y));
                if (y < minY - 1e-9 || y > maxY + 1e-9)
                {
                    continue;
                }
                if (t.Contains(x, y))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Where the ray first meets the model's triangles (nearest to its origin, in front of it),
        /// with the triangle it meets; null (and a null triangle) when it misses.
        /// </summary>
        public Point3D GetModelIntersection(Ray ray, out Triangle triangle)
        {
            triangle = null;
            if (ray?.Origin == null || Triangles == null)
            {
                return null;
            }
            var o = ray.Origin;
            var d = RayDirection(ray);
            double bestT = double.MaxValue;
            foreach (var t in Triangles)
            {
                if (t == null || !t.IsComplete)
                {
                    continue;
                }
                // Moller-Trumbore
                double e1x = t.Point2.X - t.Point1.X, e1y = t.Point2.Y - t.Point1.Y, e1z = t.Point2.Z - t.Point1.Z;
                double e2x = t.Point3.X - t.Point1.X, e2y = t.Point3.Y - t.Point1.Y, e2z = t.Point3.Z - t.Point1.Z;
                double px = d.Y * e2z - d.Z * e2y, py = d.Z * e2x - d.X * e2z, pz = d.X * e2y - d.Y * e2x;
                double det = e1x * px + e1y * py + e1z * pz;
                // A near-zero determinant means the ray runs parallel to the triangle's plane, so
                // it is skipped; a zero direction lands here for every triangle.
                if (Math.Abs(det) < 1e-15)
                {
                    continue;
                }
                double inv = 1.0 / det;
                double sx = o.X - t.Point1.X, sy = o.Y - t.Point1.Y, sz = o.Z - t.Point1.Z;
                double u = (sx * px + sy * py + sz * pz) * inv;
                // The 1e-9 margins on the barycentric values let hits exactly on edges and corners
                // count.
                if (u < -1e-9 || u > 1 + 1e-9)
                {
                    continue;
                }
                double qx = sy * e1z - sz * e1y, qy = sz * e1x - sx * e1z, qz = sx * e1y - sy * e1x;
                double v = (d.X * qx + d.Y * qy + d.Z * qz) * inv;
                if (v < -1e-9 || u + v > 1 + 1e-9)
                {
                    continue;
                }
                // tt is measured in lengths of the unnormalised direction, which is enough for
                // comparing hits on the same ray.
                double tt = (e2x * qx + e2y * qy + e2z * qz) * inv;
                // Hits behind the origin are ignored; the smallest tt is the nearest hit in front.
                if (tt >= 0 && tt < bestT)
                {
                    bestT = tt;
                    triangle = t;
                }
            }
            if (triangle == null)
            {
                return null;
            }
            double hx = o.X + bestT * d.X, hy = o.Y + bestT * d.Y;
            // Z is taken from the hit triangle at the hit's plan position rather than from the
            // ray.
            return new Point3D(hx, hy, triangle.InterpolateZ(hx, hy));
        }

        private static Point3D RayDirection(Ray ray)
        {
            // A distinct End wins, giving the direction End minus Origin; otherwise Direction is
            // used, and with neither a zero vector.
            if (ray.End != null && (ray.End.X != ray.Origin.X || ray.End.Y != ray.Origin.Y || ray.End.Z != ray.Origin.Z))
            {
                return ray.End - ray.Origin;
            }
            return ray.Direction ?? new Point3D();
        }

        #endregion

        #region Triangle editing helpers

        /// <summary>Takes a triangle out of its points, its surface and the model.</summary>
        internal void DetachTriangle(Triangle t)
        {
            // Null corners are tolerated; each removal runs on a list that still exists.
            t.Point1?.Triangles.Remove(t);
            t.Point2?.Triangles.Remove(t);
            t.Point3?.Triangles.Remove(t);
            t.Surface?.RemoveTriangle(t);
            Triangles.Remove(t);
        }

        /// <summary>Makes a triangle (registered with points and surface) and adds it to the model.</summary>
        internal Triangle AttachTriangle(TriangleSurface surface, DTMPoint a, DTMPoint b, DTMPoint c)
        {
            // The counterpart of DetachTriangle: after construction the triangle is only appended
            // to the model's list here.
            var t = new Triangle(surface, a, b, c);
            Triangles.Add(t);
            return t;
        }

        #endregion
    }

    /// <summary>Source and size facts of a model, as text for display.</summary>
    public class ModelProperties
    {
        public string ModelName { get; set; }

        public string SourceFile { get; set; }

        public string SourceFileType { get; set; }

        /// <summary>
        /// Counts and extents are kept as text, so whoever fills them also chooses the number
        /// format.
        /// </summary>
        public string PointCount { get; set; }

        public string TriangleCount { get; set; }

        public string MinX { get; set; }

        public string MinY { get; set; }

        public string MaxX { get; set; }

        public string MaxY { get; set; }
    }
}
