/*
 * Builds a LandXML 1.2 document in memory with LINQ to XML and saves it in one step. The document
 * holds units and project, named and coded points, alignments and a single TIN surface. Points are
 * numbered once into a dictionary and a matching ordered list, and the same numbers serve both the
 * surface's point list and its triangle faces, so numbering must finish before Pnts and Faces are
 * built. All positions are written northing first through the NE helpers. Alignments go through
 * WriteAlignment, which turns chainage-ordered plan elements into line and curve segments.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BELMETO.Models;

namespace BELMETO.File_IO.Export
{
    /// <summary>
    /// Writes a model and alignment strings as LandXML 1.2 (the layout LandXMLImport reads).
    /// </summary>
    public static class XMLExport
    {
        /// <summary>
        /// Every element name is built from this namespace, so all elements, children included, sit
        /// in the LandXML 1.2 namespace rather than the empty one.
        /// </summary>
        private static readonly XNamespace Ns = "http://www.landxml.org/schema/LandXML-1.2";

        /// <summary>
        /// Writes the model as one TIN Surface (all its points in Pnts, its triangles in Faces, its
        /// strings as Breaklines), the names and codes of its points as CgPoints, and each
        /// alignment's plan (CoordGeom Line and Curve), profile (PVI, ParaCurve) and cant. False
        /// when the file can't be written.
        /// </summary>
        public static bool CreateLandXMLFile(DTM dtm, string projectName, string fileName, List<Alignment> alignments)
        {
            if (dtm == null || string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            // Local time is read once and used for both the date and the time attributes, so the
            // two can't disagree across midnight.
            var now = DateTime.Now;
            // Angles and directions are declared in radians, matching the bearings that
            // WriteAlignment passes to cosine and sine.
            var root = new XElement(Ns + "LandXML",
                new XAttribute("version", "1.2"),
                new XAttribute("date", now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                new XAttribute("time", now.ToString("HH:mm:ss", CultureInfo.InvariantCulture)),
                new XElement(Ns + "Units",
                    new XElement(Ns + "Metric",
                        new XAttribute("areaUnit", "squareMeter"),
                        new XAttribute("linearUnit", "meter"),
                        new XAttribute("volumeUnit", "cubicMeter"),
                        new XAttribute("temperatureUnit", "celsius"),
                        new XAttribute("pressureUnit", "milliBars"),
                        new XAttribute("angularUnit", "radians"),
                        new XAttribute("directionUnit", "radians"))),
                new XElement(Ns + "Project", new XAttribute("name", projectName ?? "")),
                new XElement(Ns + "Application", new XAttribute("name", "BELRORO")));

            // Every model point, and any triangle or string point the list lacks, numbered from 1.
            var ids = new Dictionary<DTMPoint, int>();
            // Holds points in numbering order; a point's number is always its position in this
            // list plus one, which lets Pnts be written in ID order.
            var ordered = new List<DTMPoint>();
            void Number(DTMPoint p)
            {
                // Null points and points already numbered are skipped, so a point shared by many
                // triangles keeps its first number.
                if (p != null && !ids.ContainsKey(p))
                {
                    ordered.Add(p);
                    ids.Add(p, ordered.Count);
                }
            }
            foreach (var p in dtm.Points)
            {
                Number(p);
            }
            // Triangle corners missing from the model's point list still get numbers, so every
            // Faces lookup below finds an ID.
            foreach (var t in dtm.Triangles)
            {
                Number(t?.Point1);
                Number(t?.Point2);
                Number(t?.Point3);
            }

            var codes = new Dictionary<DTMPoint, string>();
            foreach (var pair in dtm.PointFeatures)
            {
                // A point in several point features keeps the first code met, and coded points
                // outside the point list are numbered too, so they appear in CgPoints and Pnts.
                foreach (var p in pair.Value.Points.Where(p => p != null && !codes.ContainsKey(p)))
                {
                    codes.Add(p, pair.Value.Feature?.Code ?? pair.Key);
                    Number(p);
                }
            }

            var cgPoints = new XElement(Ns + "CgPoints");
            foreach (var p in ordered)
            {
                codes.TryGetValue(p, out var code);
                // Points with neither an ID nor a code add nothing beyond Pnts, so they are left
                // out of CgPoints.
                if (string.IsNullOrWhiteSpace(p.PointID) && code == null)
                {
                    continue;
                }
                // The text is northing, easting, elevation, so X 500, Y 1000, Z 20 gives "1000 500
                // 20".
                var cg = new XElement(Ns + "CgPoint", NE(p) + " " + N(p.Z));
                if (!string.IsNullOrWhiteSpace(p.PointID))
                {
                    cg.Add(new XAttribute("name", p.PointID));
                }
                if (code != null)
                {
                    cg.Add(new XAttribute("code", code));
                }
                cgPoints.Add(cg);
            }
            // The element is added only when it has children, so no empty CgPoints appears.
            if (cgPoints.HasElements)
            {
                root.Add(cgPoints);
            }

            // An alignment needs at least two plan elements, because WriteAlignment builds each
            // segment from an element and the one after it, and the Any check keeps an empty
            // Alignments element out.
            if (alignments != null && alignments.Any(a => a != null && a.Horizontal.Elements.Count > 1))
            {
                var list = new XElement(Ns + "Alignments");
                foreach (var alignment in alignments.Where(a => a != null && a.Horizontal.Elements.Count > 1))
                {
                    list.Add(WriteAlignment(alignment));
                }
                root.Add(list);
            }

            var breaklines = new XElement(Ns + "Breaklines");
            foreach (var collection in dtm.LineFeatures)
            {
                // Only collections whose feature is a BreakLine give standard breaklines; all
                // others, including those with no feature, are written as nonDestructive.
                var standard = collection.Value.Feature?.BreakLineType == BreakLineType.BreakLine;
                foreach (var pair in collection.Value.FeatureItems)
                {
                    foreach (var item in pair.Value)
                    {
                        var points = item.Points.Where(p => p != null).ToList();
                        if (points.Count == 0)
                        {
                            continue;
                        }
                        // A closed item repeats its first point at the end, so A, B, C becomes A,
                        // B, C, A; items of two points or fewer are never repeated.
                        if (item.Closed && points.Count > 2)
                        {
                            points.Add(points[0]);
                        }
                        // Breaklines carry their own coordinates rather than point IDs, so their
                        // points need no numbers.
                        breaklines.Add(new XElement(Ns + "Breakline",
                            new XAttribute("name", string.IsNullOrWhiteSpace(item.Code) ? pair.Key : item.Code),
                            new XAttribute("desc", collection.Key),
                            new XAttribute("brkType", standard ? "standard" : "nonDestructive"),
                            new XElement(Ns + "PntList3D", string.Join(" ", points.Select(p => NE(p) + " " + N(p.Z))))));
                    }
                }
            }

            // Every numbered point goes into Pnts with its ID, in numbering order.
            var pnts = new XElement(Ns + "Pnts", ordered.Select(p => new XElement(Ns + "P", new XAttribute("id", ids[p]), NE(p) + " " + N(p.Z))));
            // Triangles missing a corner are left out, and the rest refer to their corners by
            // number, all of which were assigned above.
            var faces = new XElement(Ns + "Faces", dtm.Triangles
                .Where(t => t?.Point1 != null && t.Point2 != null && t.Point3 != null)
                .Select(t => new XElement(Ns + "F", ids[t.Point1] + " " + ids[t.Point2] + " " + ids[t.Point3])));

            var surfaceName = Path.GetFileNameWithoutExtension(dtm.Name ?? "");
            // The surface takes the model name without folder or extension, or Surface when that
            // is empty.
            var surface = new XElement(Ns + "Surface", new XAttribute("name", surfaceName.Length > 0 ? surfaceName : "Surface"));
            // SourceData goes before Definition, and only when there is at least one breakline.
            if (breaklines.HasElements)
            {
                surface.Add(new XElement(Ns + "SourceData", breaklines));
            }
            surface.Add(new XElement(Ns + "Definition", new XAttribute("surfType", "TIN"), pnts, faces));
            root.Add(new XElement(Ns + "Surfaces", surface));

            try
            {
                // Only the save touches the disk, so only its IO and access errors become false;
                // any failure while building the tree reaches the caller.
                new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(fileName);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private static XElement WriteAlignment(Alignment alignment)
        {
            var h = alignment.Horizontal;
            var geometry = new XElement(Ns + "CoordGeom");
            // Each element starts the segment that runs to the next element, so the last element
            // only closes the final segment, and N elements give N - 1 segments.
            for (int i = 0; i + 1 < h.Elements.Count; i++)
            {
                var s = h.Elements[i];
                var e = h.Elements[i + 1];
                // Segment length is the chainage difference, so elements at chainages 100 and 250
                // give 150.
                var length = N(e.Chainage - s.Chainage);
                // A zero radius marks a straight, and any other value marks a circular arc.
                if (s.Radius == 0.0)
                {
                    geometry.Add(new XElement(Ns + "Line", new XAttribute("length", length),
                        new XElement(Ns + "Start", NE(s.X, s.Y)),
                        new XElement(Ns + "End", NE(e.X, e.Y))));
                }
                else
                {
                    // The centre lies |R| from the start at right angles to the tangent: to the right
                    // for a clockwise (positive radius) curve.
                    var r = Math.Abs(s.Radius);
                    // With bearing 0 and radius 100 at (0, 0) the centre is (100, 0), and with
                    // radius -100 it is (-100, 0).
                    var side = s.Radius > 0 ? 1.0 : -1.0;
                    var cx = s.X + side * r * Math.Cos(s.Bearing);
                    var cy = s.Y - side * r * Math.Sin(s.Bearing);
                    // The radius is always written positive, and the turn direction goes into rot
                    // instead.
                    geometry.Add(new XElement(Ns + "Curve",
                        new XAttribute("rot", s.Radius > 0 ? "cw" : "ccw"),
                        new XAttribute("radius", N(r)),
                        new XAttribute("length", length),
                        new XElement(Ns + "Start", NE(s.X, s.Y)),
                        new XElement(Ns + "Center", NE(cx, cy)),
                        new XElement(Ns + "End", NE(e.X, e.Y))));
                }
            }

            // Length and start station come from the horizontal chainage range, so a range of 1000
            // to 1850 gives length 850 and staStart 1000.
            var element = new XElement(Ns + "Alignment",
                new XAttribute("name", alignment.StringName ?? ""),
                new XAttribute("length", N(h.MaxChainage - h.MinChainage)),
                new XAttribute("staStart", N(h.MinChainage)),
                geometry);

            if (alignment.Vertical.Elements.Count > 0)
            {
                var prof = new XElement(Ns + "ProfAlign", new XAttribute("name", alignment.StringName ?? ""));
                foreach (var v in alignment.Vertical.Elements)
                {
                    // A vertical element with a positive curve length becomes a parabolic curve of
                    // that length, and any other becomes a plain intersection point; both hold
                    // chainage then level.
                    prof.Add(v.CurveLength > 0
                        ? new XElement(Ns + "ParaCurve", new XAttribute("length", N(v.CurveLength)), N(v.Chainage) + " " + N(v.Level))
                        : new XElement(Ns + "PVI", N(v.Chainage) + " " + N(v.Level)));
                }
                element.Add(new XElement(Ns + "Profile", new XAttribute("name", alignment.StringName ?? ""), prof));
            }

            // Cant points hold the station in X and the applied cant in Y.
            if (alignment.CantPoints.Count > 0)
            {
                element.Add(new XElement(Ns + "Cant", new XAttribute("name", alignment.StringName ?? ""),
                    alignment.CantPoints.Select(c => new XElement(Ns + "CantStation",
                        new XAttribute("station", N(c.X)), new XAttribute("appliedCant", N(c.Y))))));
            }
            return element;
        }

        /// <summary>LandXML positions are "northing easting".</summary>
        private static string NE(Point3D p)
        {
            return NE(p.X, p.Y);
        }

        private static string NE(double x, double y)
        {
            // Y goes first as the northing and X second as the easting.
            return N(y) + " " + N(x);
        }

        private static string N(double v)
        {
            // The round-trip format in the invariant culture writes enough digits to read back the
            // same double, always with a point as the decimal separator.
            return v.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
