/*
 * Builds models and alignments from a LandXML document in one pass over its top-level sections.
 * Surfaces come first, each into its own DTM. CgPoints then look for a point at their position in
 * those models in order; only those that find none go into one extra points model, which is made
 * when first needed. Alignments are read last, into the geometry list. Coordinates are stored
 * northing first, so every reader swaps them and passes easting as x.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BELMETO.Import;
using BELMETO.Maths;
using BELMETO.Models;
using Triangle = BELMETO.Models.Triangle;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Reads a LandXML file (1.0 to 1.2; elements are matched by local name):
    /// - each Surface becomes a model: Definition/Pnts/P ("northing easting elevation") are its
    ///   points, Definition/Faces/F ("id id id", invisible faces left out) its triangles and
    ///   SourceData/Breaklines/Breakline its strings (name, desc = feature code, brkType
    ///   "standard" = breakline; a closed string repeats its first point);
    /// - CgPoints/CgPoint (name, code) name and code the model point at the same position, or
    ///   become points of a separate model;
    /// - each Alignment (CoordGeom Line, Curve, Spiral as short straights along its curve, IrregularLine;
    ///   Profile/ProfAlign PVI, ParaCurve, CircCurve; Cant/CantStation) becomes an alignment string.
    /// A file that is not LandXML throws InvalidDataException.
    /// </summary>
    public static class LandXMLImport
    {
        public static MXGENIOImporter.ModelImport Import(string path)
        {
            // XDocument.Load throws on text that isn't well-formed XML, before the root check
            // below runs.
            var document = XDocument.Load(path);
            var root = document.Root;
            if (root == null || root.Name.LocalName != "LandXML")
            {
                throw new InvalidDataException("Not a LandXML file: " + path);
            }

            var result = new MXGENIOImporter.ModelImport();
            var fileName = Path.GetFileNameWithoutExtension(path);

            foreach (var surface in Children(root, "Surfaces").SelectMany(s => Children(s, "Surface")))
            {
                // An unnamed surface is named after the file and its position: the second surface
                // of site.xml becomes site 2.
                result.Models.Add(ReadSurface(surface, fileName + " " + (result.Models.Count + 1)));
            }

            DTM pointsModel = null;
            // Descendants, not Children, so CgPoints nested in groups are found too.
            foreach (var cg in Children(root, "CgPoints").SelectMany(c => Descendants(c, "CgPoint")))
            {
                var v = Numbers(cg.Value);
                if (v.Length < 2)
                {
                    continue; // a reference to another point (pntRef) carries no position
                }
                // Northing comes first: 1000 2000 50 gives x 2000, y 1000, z 50; a point with only
                // two numbers gets z 0.
                double x = v[1], y = v[0], z = v.Length > 2 ? v[2] : 0.0;
                DTMPoint p = null;
                DTM owner = null;
                // Without the create flag the lookup returns null when a model has no point there,
                // so the first surface model holding the position takes the CgPoint.
                foreach (var model in result.Models)
                {
                    p = model.MatchPointFromPointsDictionary(x, y, z);
                    if (p != null)
                    {
                        owner = model;
                        break;
                    }
                }
                if (p == null)
                {
                    // Made once and added to the models, so later CgPoints also search it and
                    // repeated positions share one point.
                    if (pointsModel == null)
                    {
                        pointsModel = new DTM { Name = fileName + " points" };
                        result.Models.Add(pointsModel);
                    }
                    owner = pointsModel;
                    p = pointsModel.MatchPointFromPointsDictionary(x, y, z, true);
                }
                var name = (string)cg.Attribute("name");
                if (!string.IsNullOrWhiteSpace(name))
                {
                    // Name and code overwrite only when present; a blank attribute leaves the
                    // matched point unchanged.
                    p.PointID = name;
                }
                var code = (string)cg.Attribute("code");
                if (!string.IsNullOrWhiteSpace(code))
                {
                    // The feature goes on the model that owns the point.
                    owner.AddPointFeature(p, new PointFeature { Code = code, FieldCode = code });
                }
            }

            foreach (var element in Children(root, "Alignments").SelectMany(a => Children(a, "Alignment")))
            {
                result.Geometry.Add(ReadAlignment(element));
            }
            return result;
        }

        /// <summary>
        /// Reads one Surface into a new DTM. Points are keyed by their id attribute so that faces
        /// can name their corners; the map spans all Definition elements of the surface.
        /// </summary>
        private static DTM ReadSurface(XElement surface, string defaultName)
        {
            var name = (string)surface.Attribute("name");
            var dtm = new DTM { Name = string.IsNullOrWhiteSpace(name) ? defaultName : name };
            var byId = new Dictionary<string, DTMPoint>();

            foreach (var definition in Children(surface, "Definition"))
            {
                foreach (var p in Children(definition, "Pnts").SelectMany(e => Children(e, "P")))
                {
                    var v = Numbers(p.Value);
                    // Fewer than three numbers stops the whole import with an exception rather
                    // than skipping the point.
                    if (v.Length < 3)
                    {
                        throw new InvalidDataException("Surface point without three numbers: " + p.Value);
                    }
                    var point = dtm.MatchPointFromPointsDictionary(v[1], v[0], v[2], true);
                    // Ids are trimmed and a missing id becomes an empty key; a later point with
                    // the same id replaces the earlier entry.
                    byId[((string)p.Attribute("id") ?? "").Trim()] = point;
                }

                // All faces go on surface 1 of the model.
                var triangles = dtm.GetSurface(1);
                foreach (var f in Children(definition, "Faces").SelectMany(e => Children(e, "F")))
                {
                    // Only an i value of 1 after trimming hides a face; a missing attribute counts
                    // as visible.
                    if (((string)f.Attribute("i") ?? "0").Trim() == "1")
                    {
                        continue; // invisible face
                    }
                    // Face ids are split on whitespace only; any ids after the third are ignored.
                    var ids = f.Value.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    // All Pnts of this Definition are read before its Faces, whatever their order
                    // in the file; an id not seen by then throws.
                    if (ids.Length < 3 || !byId.TryGetValue(ids[0], out var a) || !byId.TryGetValue(ids[1], out var b) || !byId.TryGetValue(ids[2], out var c))
                    {
                        throw new InvalidDataException("Face with unknown points: " + f.Value);
                    }
                    dtm.Triangles.Add(new Triangle(triangles, a, b, c));
                }
            }

            foreach (var line in Children(surface, "SourceData").SelectMany(s => Children(s, "Breaklines")).SelectMany(b => Children(b, "Breakline")))
            {
                // PntList3D is used when both lists are given; a breakline with neither list is
                // skipped.
                var list = Children(line, "PntList3D").FirstOrDefault() ?? Children(line, "PntList2D").FirstOrDefault();
                if (list == null)
                {
                    continue;
                }
                bool has3D = list.Name.LocalName == "PntList3D";
                var v = Numbers(list.Value);
                int step = has3D ? 3 : 2;
                var points = new List<DTMPoint>();
                // Only whole groups are read: seven numbers in a 3D list give two points and the
                // seventh is ignored. A 2D list puts its points at z 0.
                for (int i = 0; i + step - 1 < v.Length; i += step)
                {
                    points.Add(dtm.MatchPointFromPointsDictionary(v[i + 1], v[i], has3D ? v[i + 2] : 0.0, true));
                }
                if (points.Count == 0)
                {
                    continue;
                }
                // A closed string repeats its first point at the end; that copy is dropped and the
                // string is marked closed.
                bool closed = points.Count > 2 && points[0] == points[points.Count - 1];
                if (closed)
                {
                    points.RemoveAt(points.Count - 1);
                }

                var stringName = ((string)line.Attribute("name") ?? "").Trim();
                var desc = ((string)line.Attribute("desc") ?? "").Trim();
                // The code comes from desc, else from the name through FileText.FeatureCodeOf,
                // else BREAKLINE; a string without a name is named after its code.
                var code = desc.Length > 0 ? desc : FileText.FeatureCodeOf(stringName);
                if (code.Length == 0)
                {
                    code = "BREAKLINE";
                }
                if (stringName.Length == 0)
                {
                    stringName = code;
                }
                if (!dtm.LineFeatures.TryGetValue(code, out var collection))
                {
                    // brkType is read only from the breakline that creates the feature. A missing
                    // brkType counts as standard; any other value gives a feature that is not a
                    // breakline.
                    var standard = string.Equals((string)line.Attribute("brkType") ?? "standard", "standard", StringComparison.OrdinalIgnoreCase);
                    collection = new LineFeatureCollection(new LineFeature
                    {
                        Code = code,
                        FieldCode = code,
                        BreakLineType = standard ? BreakLineType.BreakLine : BreakLineType.None
                    });
                    dtm.LineFeatures.Add(code, collection);
                }
                // Strings with the same name share one list within their feature, and each
                // breakline adds one more item.
                if (!collection.FeatureItems.TryGetValue(stringName, out var items))
                {
                    items = new List<LineFeatureItem>();
                    collection.FeatureItems.Add(stringName, items);
                }
                items.Add(new LineFeatureItem { Code = stringName, Points = points, Closed = closed, FeatureCollection = collection, Layer = collection.Feature.Layer });
            }

            dtm.SaveRequired = true;
            return dtm;
        }

        /// <summary>
        /// Reads one Alignment: horizontal parts in document order, then the first vertical
        /// profile, then cant, and finally the drawing coordinates.
        /// </summary>
        private static Alignment ReadAlignment(XElement element)
        {
            var alignment = new Alignment { StringName = ((string)element.Attribute("name") ?? "").Trim() };
            // A staStart that doesn't parse leaves the start chainage as the new Alignment set it.
            if (FileText.TryParseNum((string)element.Attribute("staStart"), out double start))
            {
                alignment.Horizontal.StartChainage = start;
            }

            foreach (var geometry in Children(element, "CoordGeom"))
            {
                // Parts are appended in file order; element names not handled below are skipped.
                foreach (var part in geometry.Elements())
                {
                    switch (part.Name.LocalName)
                    {
                        case "Spiral":
                            AddSpiral(alignment.Horizontal, part);
                            break;
                        case "Line":
                        {
                            var s = PointOf(part, "Start");
                            var e = PointOf(part, "End");
                            // Arguments are x and y of the start, then of the end, so each
                            // northing-easting pair is swapped.
                            alignment.Horizontal.AddStraight(s[1], s[0], e[1], e[0]);
                            break;
                        }
                        case "Curve":
                        {
                            var s = PointOf(part, "Start");
                            var c = PointOf(part, "Center");
                            var e = PointOf(part, "End");
                            // Only rot equal to cw, in any letter case, is clockwise; a missing
                            // rot gives a counter-clockwise arc.
                            var clockwise = string.Equals((string)part.Attribute("rot"), "cw", StringComparison.OrdinalIgnoreCase);
                            alignment.Horizontal.AddArc(s[1], s[0], e[1], e[0], c[1], c[0], clockwise);
                            break;
                        }
                        case "IrregularLine":
                        {
                            var list = Children(part, "PntList2D").FirstOrDefault();
                            var v = list == null ? new double[0] : Numbers(list.Value);
                            // Consecutive points make one straight each: six numbers, which are
                            // three points, give two straights; fewer than four numbers give none.
                            for (int i = 0; i + 3 < v.Length; i += 2)
                            {
                                alignment.Horizontal.AddStraight(v[i + 1], v[i], v[i + 3], v[i + 2]);
                            }
                            break;
                        }
                    }
                }
            }

            // Take(1): only the first ProfAlign found across all Profiles is read; the rest are
            // ignored.
            foreach (var profile in Children(element, "Profile").SelectMany(p => Children(p, "ProfAlign")).Take(1))
            {
                foreach (var node in profile.Elements())
                {
                    var v = Numbers(node.Value);
                    // Vertical nodes need both station and elevation; shorter nodes are skipped,
                    // as are element names not handled below.
                    if (v.Length < 2)
                    {
                        continue;
                    }
                    switch (node.Name.LocalName)
                    {
                        case "PVI":
                            // A PVI is a plain grade change, so its curve length is 0.
                            alignment.Vertical.AddPoint(v[0], v[1], 0.0);
                            break;
                        case "ParaCurve":
                        case "CircCurve":
                            FileText.TryParseNum((string)node.Attribute("length"), out double length);
                            // Station and elevation come from the element text; the curve length
                            // comes from the length attribute.
                            alignment.Vertical.AddPoint(v[0], v[1], length);
                            break;
                    }
                }
            }

            foreach (var station in Children(element, "Cant").SelectMany(c => Children(c, "CantStation")))
            {
                // A CantStation is kept only when both station and appliedCant parse.
                if (FileText.TryParseNum((string)station.Attribute("station"), out double chainage) &&
                    FileText.TryParseNum((string)station.Attribute("appliedCant"), out double cant))
                {
                    alignment.CantPoints.Add(new Point2D(chainage, cant));
                }
            }

            // Runs once all horizontal, vertical and cant data above have been added.
            alignment.CalcDrawCoords(alignment.Coords, 0.1);
            return alignment;
        }

        /// <summary>
        /// A transition spiral as 20 short straights: curvature changes evenly along its length
        /// from 1/radiusStart to 1/radiusEnd (an infinite or missing radius is straight), starting
        /// on the bearing from Start to PI; the last straight ends at End. Without a PI or length
        /// it is its chord.
        /// </summary>
        private static void AddSpiral(HorizontalGeometry horizontal, XElement part)
        {
            var s = PointOf(part, "Start");
            var e = PointOf(part, "End");
            var piElement = Children(part, "PI").FirstOrDefault();
            // The PI gives the start bearing; without it, or without a positive length, the spiral
            // falls back to its chord from Start to End.
            var pi = piElement == null ? new double[0] : Numbers(piElement.Value);
            FileText.TryParseNum((string)part.Attribute("length"), out double length);
            if (pi.Length < 2 || length <= 0)
            {
                horizontal.AddStraight(s[1], s[0], e[1], e[0]);
                return;
            }

            double Curvature(string attribute)
            {
                var text = ((string)part.Attribute(attribute) ?? "").Trim();
                // A zero, infinite or unparsable radius means curvature 0, a straight end.
                return FileText.TryParseNum(text, out double r) && r != 0 && !double.IsInfinity(r) ? 1.0 / r : 0.0;
            }
            // Bearings turn clockwise, so positive curvature turns right; rot ccw flips both ends
            // to turn left, and any other or missing rot turns right.
            double sign = string.Equals((string)part.Attribute("rot"), "ccw", StringComparison.OrdinalIgnoreCase) ? -1.0 : 1.0;
            double k0 = sign * Curvature("radiusStart");
            double k1 = sign * Curvature("radiusEnd");

            // Bearings clockwise from north: x grows with sin, y with cos.
            double bearing = Math.Atan2(pi[1] - s[1], pi[0] - s[0]);
            // The walk starts at Start, with x as easting and y as northing; x and y carry each
            // straight's end on to the next, so the pieces join end to end.
            double x = s[1], y = s[0];
            const int steps = 20;
            // Each straight is one twentieth of the length: a length of 100 gives steps of 5.
            double ds = length / steps;
            for (int i = 0; i < steps; i++)
            {
                double mid = (i + 0.5) * ds;
                // The heading at distance m is the start bearing plus the integral of the linear
                // curvature, k0 m + (k1 - k0) m² / (2 L), taken at each step's midpoint. With L
                // 100, k0 0 and k1 0.01 (radius 100), the first step at m 2.5 turns 0.0003125 rad
                // and the last at m 97.5 turns about 0.4753 rad.
                double b = bearing + (k0 * mid + (k1 - k0) * mid * mid / (2 * length));
                double nx = x + ds * Math.Sin(b), ny = y + ds * Math.Cos(b);
                // The last straight is pinned to End, so drift from the stepping leaves no gap
                // before the next part.
                if (i == steps - 1)
                {
                    nx = e[1];
                    ny = e[0];
                }
                horizontal.AddStraight(x, y, nx, ny);
                x = nx;
                y = ny;
            }
        }

        /// <summary>"northing easting" of a child element such as Start, Center or End.</summary>
        private static double[] PointOf(XElement parent, string name)
        {
            var child = Children(parent, name).FirstOrDefault();
            var v = child == null ? new double[0] : Numbers(child.Value);
            // A missing child, or fewer than two numbers, throws and stops the whole import;
            // callers take [0] as northing and [1] as easting.
            if (v.Length < 2)
            {
                throw new InvalidDataException("Alignment " + parent.Name.LocalName + " without " + name);
            }
            return v;
        }

        private static double[] Numbers(string text)
        {
            // Splits on whitespace and commas, so both 1 2 3 and 1,2,3 read as three numbers; null
            // text gives an empty array.
            return (text ?? "").Split(new[] { ' ', '\t', '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(FileText.ParseNum).ToArray();
        }

        private static IEnumerable<XElement> Children(XElement parent, string localName)
        {
            // Direct children only, matched by local name so any LandXML namespace is accepted.
            return parent.Elements().Where(e => e.Name.LocalName == localName);
        }

        private static IEnumerable<XElement> Descendants(XElement parent, string localName)
        {
            // Any depth below the parent.
            return parent.Descendants().Where(e => e.Name.LocalName == localName);
        }
    }
}
