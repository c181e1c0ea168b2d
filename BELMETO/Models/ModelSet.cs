/*
 * Holds a list of terrain models with display and merge flags, and builds one combined model from
 * them. GlobalOffset gives a shared origin from the first non-null model, CopyMergeSettings
 * carries the flags from one set to another, and MergeModels walks the models in list order. For
 * each model it copies points, layers, lines, point features, blocks, catalogues and triangles
 * into a new model. Each model's points go through one per-model map, so every object that
 * referred to a point refers to the same copy. Surface IDs are shifted so that surfaces from
 * different models do not collide, and the merged model gets fresh bounds with its offset at their
 * centre.
 */
using System.Collections.Generic;
using System.Linq;
using BELMETO.Maths;
using BELMETO.Native.BELMETOFile;
using BELMETO.Volumes;

namespace BELMETO.Models
{
    /// <summary>
    /// A list of models shown or merged together. The Show flags say what is drawn and what a
    /// merge takes over; all models share the first model's offset.
    /// </summary>
    public class ModelSet : List<DTM>
    {
        /// <summary>
        /// All flags start true, so a new set draws and merges everything.
        /// </summary>
        public bool ShowPoints { get; set; } = true;

        public bool ShowLines { get; set; } = true;

        public bool ShowBlocks { get; set; } = true;

        public bool ShowSurfaces { get; set; } = true;

        public bool ShowTriangles { get; set; } = true;

        public bool ShowNonContourableTriangles { get; set; } = true;

        public bool ShowAlignment { get; set; } = true;

        /// <summary>Merge also joins the models' feature catalogues.</summary>
        public bool MergeFeatures { get; set; } = true;

        /// <summary>The render origin shared by the set: the first model's offset.</summary>
        public Point3D GlobalOffset
        {
            get
            {
                // Null entries are skipped; an empty set, or one holding only nulls, gives a
                // default-constructed Point3D.
                var first = this.FirstOrDefault(m => m != null);
                return first?.ModelOffset ?? new Point3D();
            }
        }

        /// <summary>Takes over the Show and merge flags of another set.</summary>
        public void CopyMergeSettings(ModelSet other)
        {
            // A null source leaves every flag unchanged; only the eight flags are copied, and the
            // models in the list are never touched.
            if (other == null)
            {
                return;
            }
            ShowPoints = other.ShowPoints;
            ShowLines = other.ShowLines;
            ShowBlocks = other.ShowBlocks;
            ShowSurfaces = other.ShowSurfaces;
            ShowTriangles = other.ShowTriangles;
            ShowNonContourableTriangles = other.ShowNonContourableTriangles;
            ShowAlignment = other.ShowAlignment;
            MergeFeatures = other.MergeFeatures;
        }

        /// <summary>
        /// One new model made of copies of the models in the set: their points (ShowPoints), line
        /// features, polylines and standard lines (ShowLines), blocks (ShowBlocks), triangles of
        /// contourable (ShowTriangles) and non-contourable (ShowNonContourableTriangles) surfaces,
        /// with the surfaces kept apart (ShowSurfaces) or all on surface 1, layers, and with
        /// MergeFeatures the feature catalogues. Points used by copied lines or triangles are
        /// always copied. The originals are not changed.
        /// </summary>
        public DTM MergeModels()
        {
            var merged = new DTM();
            // Running shift added to surface IDs. After each model it grows by that model's
            // highest surface ID among copied triangles, e.g. a first model with surfaces 1 and 2
            // turns the next model's surface 1 into 3.
            int surfaceBase = 0;
            foreach (var model in this)
            {
                // Null models are skipped and add nothing to the surface shift.
                if (model == null)
                {
                    continue;
                }
                // Maps each original point of this model to its copy. The map is rebuilt for each
                // model, so a point object found in two models is copied twice.
                var copies = new Dictionary<DTMPoint, DTMPoint>();
                // Returns the one copy of p, making it on first use and adding it to the merged
                // points at that moment. This is how points reached only through lines or
                // triangles end up in the merged model even with ShowPoints off. Null stays null.
                DTMPoint Copy(DTMPoint p)
                {
                    if (p == null)
                    {
                        return null;
                    }
                    if (!copies.TryGetValue(p, out var copy))
                    {
                        copy = p.DeepCopy();
                        copies.Add(p, copy);
                        merged.Points.Add(copy);
                    }
                    return copy;
                }

                if (ShowPoints)
                {
                    foreach (var p in model.Points)
                    {
                        Copy(p);
                    }
                }

                // Layers are merged whatever the flags, and matched by name; the first model to
                // bring a name decides its Draw, Colour and Lineweight, and later models' settings
                // for that name are ignored.
                foreach (var layer in model.DrawingLayers.Values)
                {
                    if (!merged.DrawingLayers.ContainsKey(layer.Name))
                    {
                        merged.DrawingLayers.Add(layer.Name, new DrawingLayer(layer.Name) { Draw = layer.Draw, Colour = layer.Colour, Lineweight = layer.Lineweight });
                    }
                }

                if (ShowLines)
                {
                    foreach (var pair in model.LineFeatures)
                    {
                        // Collections are matched by key; the first model's feature definition is
                        // copied and kept, and later models only add items to it.
                        if (!merged.LineFeatures.TryGetValue(pair.Key, out var collection))
                        {
                            collection = new LineFeatureCollection((LineFeature)pair.Value.Feature?.Copy());
                            merged.LineFeatures.Add(pair.Key, collection);
                        }
                        foreach (var items in pair.Value.FeatureItems)
                        {
                            if (!collection.FeatureItems.TryGetValue(items.Key, out var list))
                            {
                                list = new List<LineFeatureItem>();
                                collection.FeatureItems.Add(items.Key, list);
                            }
                            foreach (var item in items.Value)
                            {
                                // Each item gets copied points and is pointed at the merged
                                // collection, not the source one.
                                list.Add(new LineFeatureItem
                                {
                                    Points = item.Points.Select(Copy).ToList(),
                                    Closed = item.Closed,
                                    Code = item.Code,
                                    Layer = item.Layer,
                                    FeatureCollection = collection
                                });
                            }
                        }
                        foreach (var items in pair.Value.CADFeatureItems)
                        {
                            if (!collection.CADFeatureItems.TryGetValue(items.Key, out var list))
                            {
                                list = new List<CADLineFeatureItem>();
                                collection.CADFeatureItems.Add(items.Key, list);
                            }
                            foreach (var item in items.Value)
                            {
                                list.Add(new CADLineFeatureItem
                                {
                                    StartLine = Copy(item.StartLine),
                                    EndLine = Copy(item.EndLine),
                                    Layer = item.Layer,
                                    FeatureCollection = collection
                                });
                            }
                        }
                    }
                    // Polylines and standard lines are rebuilt around copied nodes, keeping their
                    // own colour, layer and lineweight settings.
                    foreach (var line in model.GetPolyLines())
                    {
                        merged.AddPolyline(new PolyLine
                        {
                            Nodes = line.Nodes.Select(Copy).ToList(),
                            Colour = line.Colour,
                            Layer = line.Layer,
                            Lineweight = line.Lineweight,
                            LwByLayer = line.LwByLayer,
                            IsClosed = line.IsClosed
                        });
                    }
                    foreach (var line in model.GetStandardLines())
                    {
                        merged.AddStandardLine(new StandardLine
                        {
                            StartPoint = Copy(line.StartPoint),
                            EndPoint = Copy(line.EndPoint),
                            Colour = line.Colour,
                            Layer = line.Layer,
                            Lineweight = line.Lineweight,
                            LwByLayer = line.LwByLayer
                        });
                    }
                }

                // Point features are merged even with ShowPoints off, and then keep only points
                // already copied by the point and line steps above. Triangle corners are copied
                // later, so they are not yet in the map at this step.
                foreach (var pair in model.PointFeatures)
                {
                    if (!merged.PointFeatures.TryGetValue(pair.Key, out var collection))
                    {
                        collection = new PointFeatureCollection { Feature = (PointFeature)pair.Value.Feature?.Copy() };
                        merged.PointFeatures.Add(pair.Key, collection);
                    }
                    foreach (var p in pair.Value.Points)
                    {
                        if (ShowPoints || copies.ContainsKey(p))
                        {
                            collection.Points.Add(Copy(p));
                        }
                    }
                }

                if (ShowBlocks)
                {
                    // Block definitions are matched by key and the first one wins; the definition
                    // object itself is added, not a copy.
                    foreach (var pair in model.GetBlockDefinitionsDictionary())
                    {
                        if (!merged.GetBlockDefinitionsDictionary().ContainsKey(pair.Key))
                        {
                            merged.GetBlockDefinitionsDictionary().Add(pair.Key, pair.Value);
                        }
                    }
                }
                else
                {
                    // With blocks hidden, block inserts are cleared on the copies made so far,
                    // that is, those from the point and line steps.
                    foreach (var copy in copies.Values)
                    {
                        copy.BlockInserts.Clear();
                    }
                }

                // Catalogue lists are matched by key. Within a list a feature is added only when
                // no entry of the same type and code is there yet, so the first model's version of
                // a duplicate wins.
                if (MergeFeatures && model.FeaturesDictionary != null)
                {
                    foreach (var pair in model.FeaturesDictionary)
                    {
                        if (!merged.FeaturesDictionary.TryGetValue(pair.Key, out var list))
                        {
                            list = new List<Feature>();
                            merged.FeaturesDictionary.Add(pair.Key, list);
                        }
                        foreach (var feature in pair.Value)
                        {
                            if (!list.Any(f => f.GetType() == feature.GetType() && f.Code == feature.Code))
                            {
                                list.Add(feature.Copy());
                            }
                        }
                    }
                }

                // Surfaces: each model's surfaces get their own IDs in the merged model.
                var surfaceMap = new Dictionary<TriangleSurface, TriangleSurface>();
                int highest = 0;
                foreach (var t in model.Triangles)
                {
                    // Null and incomplete triangles are dropped.
                    if (t == null || !t.IsComplete)
                    {
                        continue;
                    }
                    // A triangle without a surface counts as contourable.
                    bool contour = t.Surface == null || t.Surface.Contour;
                    if ((contour && !ShowTriangles) || (!contour && !ShowNonContourableTriangles))
                    {
                        continue;
                    }
                    TriangleSurface surface;
                    // Without separate surfaces, or with no source surface, contourable triangles
                    // go to surface 1 and the others to surface 0.
                    if (!ShowSurfaces || t.Surface == null)
                    {
                        surface = contour ? merged.GetSurface(1) : merged.GetSurface(0);
                    }
                    else if (!surfaceMap.TryGetValue(t.Surface, out surface))
                    {
                        // Surface 0 keeps ID 0 in every model, so those triangles are pooled;
                        // other IDs are shifted. For example, surface 2 of a model that follows
                        // one whose highest ID was 3 becomes 5. The new surface takes the source's
                        // name, colour and flags, and surfaceMap makes later triangles of the same
                        // source surface reuse it.
                        int id = t.Surface.ID == 0 ? 0 : t.Surface.ID + surfaceBase;
                        surface = merged.GetSurface(id);
                        surface.Name = t.Surface.Name;
                        surface.R = t.Surface.R;
                        surface.G = t.Surface.G;
                        surface.B = t.Surface.B;
                        surface.Contour = t.Surface.Contour;
                        surface.Volume = t.Surface.Volume;
                        surface.Locked = t.Surface.Locked;
                        surface.Dip = t.Surface.Dip;
                        surfaceMap.Add(t.Surface, surface);
                    }
                    // Only triangles that passed the filters count toward highest, so a surface
                    // whose triangles were all filtered out does not widen the shift.
                    if (t.Surface != null && t.Surface.ID > highest)
                    {
                        highest = t.Surface.ID;
                    }
                    // All three corners go through Copy, so triangles that share a corner still
                    // share it in the merged model.
                    merged.Triangles.Add(new Triangle(surface, Copy(t.Point1), Copy(t.Point2), Copy(t.Point3)));
                }
                // The shift only matters when surfaces are kept apart, so it only grows then.
                if (ShowSurfaces)
                {
                    surfaceBase += highest;
                }
            }

            // Bounds are rebuilt from every merged point, and the merged model's offset is set to
            // their centre rather than to any source model's offset; SaveRequired is then set to
            // true.
            merged.Bounds = new Bounds();
            foreach (var p in merged.Points)
            {
                merged.Bounds.Update(p);
            }
            merged.ModelOffset = merged.Bounds.Center;
            merged.SaveRequired = true;
            return merged;
        }
    }
}
