/*
 * Reads a DXF drawing through netDxf once at construction and, on each ExtractDTM call, builds a
 * new DTM from it. ExtractDTM reads layers first, so their colours are set before any entity. It
 * then reads points, 3D faces, polylines and lines. Every corner and vertex goes through Point,
 * which looks the position up in the model, so entities meeting at one position share one point.
 * The helpers map DXF layers to names, face layers to triangle surfaces, polylines with a linetype
 * to line feature strings, and ACI colours to drawing colours, falling back from entity colour to
 * layer colour to black.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BELMETO.Import;
using BELMETO.Maths;
using BELMETO.Models;
using netDxf;
using Triangle = BELMETO.Models.Triangle;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Turns a DXF drawing into a model. DXFFile is null when the file can't be read as a DXF.
    /// </summary>
    public class DXFImport
    {
        /// <summary>
        /// Kept for the object's life; each ExtractDTM call reads it again into a new DTM, so
        /// repeated calls give separate models.
        /// </summary>
        public DxfDocument DXFFile { get; private set; }

        public DXFImport(string path)
        {
            DXFFile = DxfDocument.Load(path);
        }

        /// <summary>
        /// The model of the drawing, each thing on its DXF layer (layers keep their colours):
        /// POINTs become model points; 3DFACEs triangles (on the surface a layer
        /// "TriangleSurface_&lt;id&gt;_&lt;name&gt;" names, otherwise surface 1); POLYLINEs with a linetype of
        /// their own become strings of the line feature that linetype names, other polylines
        /// polylines; LINEs standard lines. Every corner and vertex is a model point (one point for
        /// one position). Colour index 7 (white or black by background) is taken as black.
        /// </summary>
        public DTM ExtractDTM()
        {
            var dtm = new DTM();
            // A missing document gives an empty model instead of an exception, so callers need no
            // null check of their own.
            if (DXFFile == null)
            {
                return dtm;
            }

            // A layer colour of ByLayer, ByBlock or none falls back to black.
            foreach (var layer in DXFFile.Layers)
            {
                dtm.GetLayer(layer.Name).Colour = ToColor(layer.Color, Color.Black);
            }

            foreach (var point in DXFFile.Points)
            {
                Point(dtm, point.Position, point.Layer);
            }

            // A DXF face always has four vertices; a three-sided face repeats its third vertex as
            // its fourth.
            foreach (var face in DXFFile.Faces3d)
            {
                var surface = SurfaceOf(dtm, face);
                // The != tests below compare the returned points, so they rely on Point giving one
                // model point for one position; a corner repeated in the face becomes the same
                // point.
                var a = Point(dtm, face.FirstVertex, face.Layer);
                var b = Point(dtm, face.SecondVertex, face.Layer);
                var c = Point(dtm, face.ThirdVertex, face.Layer);
                var d = Point(dtm, face.FourthVertex, face.Layer);
                // First triangle a-b-c, kept only when its three corners are different points.
                if (a != b && b != c && c != a)
                {
                    dtm.Triangles.Add(new Triangle(surface, a, b, c));
                }
                // Second triangle a-c-d covers the other half of a quadrilateral. For a
                // three-sided face d is c, so this test fails and only one triangle is added; a
                // face with four distinct corners gives two triangles that share the diagonal a-c.
                if (d != a && d != c && a != c)
                {
                    dtm.Triangles.Add(new Triangle(surface, a, c, d));
                }
            }

            foreach (var polyline in DXFFile.Polylines)
            {
                var nodes = new List<DTMPoint>();
                // Consecutive vertices at one position are collapsed, so zero-length segments
                // never reach the model.
                foreach (var v in polyline.Vertexes)
                {
                    var p = Point(dtm, v.Position, polyline.Layer);
                    if (nodes.Count == 0 || nodes[nodes.Count - 1] != p)
                    {
                        nodes.Add(p);
                    }
                }
                bool closed = polyline.IsClosed;
                // A closing repeat of the first vertex is dropped and the line is marked closed:
                // vertices A, B, C, A become nodes A, B, C with closed set, and A, B, A becomes A,
                // B closed.
                if (nodes.Count > 2 && nodes[0] == nodes[nodes.Count - 1])
                {
                    nodes.RemoveAt(nodes.Count - 1);
                    closed = true;
                }
                // A polyline without vertices adds nothing.
                if (nodes.Count == 0)
                {
                    continue;
                }

                var linetype = polyline.Linetype;
                // ByLayer, missing and plain linetypes fall through to an ordinary polyline below;
                // only a linetype set on the entity itself makes a feature string.
                if (linetype != null && !linetype.IsByLayer && !IsPlain(linetype.Name))
                {
                    AddString(dtm, linetype.Name, nodes, closed, LayerName(polyline.Layer), polyline.Color);
                    continue;
                }
                var line = new PolyLine
                {
                    Layer = LayerName(polyline.Layer),
                    Colour = EntityColor(polyline.Color, polyline.Layer),
                    IsClosed = closed
                };
                line.Nodes.AddRange(nodes);
                dtm.AddPolyline(line);
            }

            foreach (var line in DXFFile.Lines)
            {
                // Both ends go through Point, so a line sharing an end with a polyline or a face
                // shares that model point.
                dtm.AddStandardLine(new StandardLine
                {
                    StartPoint = Point(dtm, line.StartPoint, line.Layer),
                    EndPoint = Point(dtm, line.EndPoint, line.Layer),
                    Layer = LayerName(line.Layer),
                    Colour = EntityColor(line.Color, line.Layer)
                });
            }

            // The returned layer is not used; the call asks the model for a Default layer, as the
            // loop above does for each DXF layer.
            dtm.GetLayer("Default");
            return dtm;
        }

        /// <summary>
        /// Every entity position goes through this lookup with the entity's layer name; the true
        /// argument lets it add a point when none is at the position.
        /// </summary>
        private static DTMPoint Point(DTM dtm, Vector3 v, netDxf.Tables.Layer layer)
        {
            return dtm.MatchPointFromPointsDictionary(v.X, v.Y, v.Z, true, LayerName(layer));
        }

        private static string LayerName(netDxf.Tables.Layer layer)
        {
            // Entities without a layer go on layer 0, the DXF default layer.
            return layer?.Name ?? "0";
        }

        private static bool IsPlain(string linetype)
        {
            // Case-insensitive; both names mean the polyline has no linetype of its own, so it
            // stays a plain polyline.
            return string.Equals(linetype, "Continuous", StringComparison.OrdinalIgnoreCase) || string.Equals(linetype, "ByBlock", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The surface a face's layer names ("TriangleSurface_3_Road" is surface 3 "Road"), else surface 1.</summary>
        private static TriangleSurface SurfaceOf(DTM dtm, netDxf.Entities.Face3d face)
        {
            var name = LayerName(face.Layer);
            // The split stops at three parts, so underscores in the surface name survive:
            // TriangleSurface_3_Road_Main gives id 3 and name Road_Main.
            var parts = name.Split(new[] { '_' }, 3);
            if (parts.Length >= 2 && parts[0].Equals("TriangleSurface", StringComparison.OrdinalIgnoreCase) && int.TryParse(parts[1], out int id))
            {
                // Checked before GetSurface is called, so name and colour are taken only from the
                // first face that brings a surface in; later faces on that surface change nothing.
                bool isNew = !dtm.Surfaces.Any(s => s.ID == id);
                var surface = dtm.GetSurface(id);
                if (isNew)
                {
                    // A name of Default, or no name after the id, leaves the surface unnamed.
                    surface.Name = parts.Length > 2 && parts[2] != "Default" ? parts[2] : null;
                    // Only an explicit face colour is copied; otherwise the surface keeps the
                    // colour it already had.
                    if (face.Color != null && !face.Color.IsByLayer && !face.Color.IsByBlock)
                    {
                        var c = ToColor(face.Color, Color.Black);
                        surface.R = c.R;
                        surface.G = c.G;
                        surface.B = c.B;
                    }
                }
                return surface;
            }
            // Layers with any other name, and ids that don't parse, put the triangle on surface 1.
            return dtm.GetSurface(1);
        }

        private static void AddString(DTM dtm, string name, List<DTMPoint> nodes, bool closed, string layer, AciColor color)
        {
            // Strings are grouped twice: first by the feature code derived from the linetype name,
            // then by the full linetype name within that feature.
            var code = FileText.FeatureCodeOf(name);
            // Layer and colour of a new feature come from the polyline that creates it; later
            // polylines with the same code add strings without changing them.
            if (!dtm.LineFeatures.TryGetValue(code, out var collection))
            {
                var feature = new LineFeature { Code = code, FieldCode = code, Layer = layer };
                if (color != null && !color.IsByLayer && !color.IsByBlock)
                {
                    var c = ToColor(color, Color.Black);
                    feature.R = c.R;
                    feature.G = c.G;
                    feature.B = c.B;
                }
                collection = new LineFeatureCollection(feature);
                dtm.LineFeatures.Add(code, collection);
            }
            // Each linetype name keeps its own list, so every polyline with that linetype adds one
            // more item to it.
            if (!collection.FeatureItems.TryGetValue(name, out var items))
            {
                items = new List<LineFeatureItem>();
                collection.FeatureItems.Add(name, items);
            }
            items.Add(new LineFeatureItem { Code = name, Points = nodes, Closed = closed, Layer = layer, FeatureCollection = collection });
        }

        private static Color EntityColor(AciColor color, netDxf.Tables.Layer layer)
        {
            // Null, ByLayer and ByBlock colours take the colour of the entity's layer, which
            // ToColor turns into black when the layer colour is itself unset.
            if (color == null || color.IsByLayer || color.IsByBlock)
            {
                return ToColor(layer?.Color, Color.Black);
            }
            return ToColor(color, Color.Black);
        }

        private static Color ToColor(AciColor color, Color fallback)
        {
            if (color == null || color.IsByLayer || color.IsByBlock)
            {
                return fallback;
            }
            // Index 7 counts only when no true colour is set; a true colour takes precedence over
            // the index.
            if (!color.UseTrueColor && color.Index == 7)
            {
                return Color.Black;
            }
            return color.ToColor();
        }
    }
}
