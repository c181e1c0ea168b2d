using System;
using System.Collections.Generic;
using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// Plan polygon tests and generated outlines (circles, arcs, spheres) for drawing.
    /// </summary>
    public static class Geometry
    {
        /// <summary>
        /// True when (x, y) is inside the closed polygon (even-odd rule, so concave outlines and
        /// notches are handled). Fewer than three corners is never inside.
        /// </summary>
        public static bool InPoly2D(IReadOnlyList<Point2D> polygon, double x, double y)
        {
            if (polygon == null || polygon.Count < 3)
            {
                return false;
            }
            bool inside = false;
            int n = polygon.Count;
            for (int i = 0, j = n - 1; i < n; j = i++)
            {
                Point2D a = polygon[i];
                Point2D b = polygon[j];
                if ((a.Y > y) != (b.Y > y))
                {
                    double xCross = a.X + (y - a.Y) * (b.X - a.X) / (b.Y - a.Y);
                    if (x < xCross)
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }

        /// <summary>A circle of segments points round (centreX, centreY), starting north and going clockwise.</summary>
        public static List<Point2D> GenerateCircle(double centreX, double centreY, double radius, int segments)
        {
            List<Point2D> points = new List<Point2D>(Math.Max(segments, 0));
            for (int i = 0; i < segments; i++)
            {
                points.Add(Trig.PRC(centreX, centreY, 2.0 * Math.PI * i / segments, radius));
            }
            return points;
        }

        /// <summary>As GenerateCircle, in the horizontal plane at height z.</summary>
        public static List<Point3D> GenerateCircle(double centreX, double centreY, double z, double radius, int segments)
        {
            List<Point3D> points = new List<Point3D>(Math.Max(segments, 0));
            foreach (Point2D p in GenerateCircle(centreX, centreY, radius, segments))
            {
                points.Add(new Point3D(p.X, p.Y, z));
            }
            return points;
        }

        /// <summary>
        /// Points along a clockwise arc of the given radius from the start point to the end point, the
        /// centre to the right of the chord (the shorter arc). When start and end coincide the arc is
        /// the whole circle, centred radius south of the start; it then has segments points and the
        /// caller closes it, otherwise segments + 1 points including both ends.
        /// </summary>
        public static List<Point2D> GenerateArc(double startX, double startY, double endX, double endY, double radius, int segments)
        {
            List<Point2D> points = new List<Point2D>();
            if (segments < 1 || radius <= 0.0)
            {
                return points;
            }
            double chord = Vector.FnDistance(startX, startY, endX, endY);
            double centreX, centreY, sweep;
            if (chord < 1e-9)
            {
                centreX = startX;
                centreY = startY - radius;
                sweep = 2.0 * Math.PI;
            }
            else
            {
                double half = chord / 2.0;
                double r = Math.Max(radius, half);
                double h = Math.Sqrt(Math.Max(r * r - half * half, 0.0));
                double chordBearing = Trig.RPC(startX, startY, endX, endY);
                Point2D centre = Trig.PRC((startX + endX) / 2.0, (startY + endY) / 2.0, chordBearing + Math.PI / 2.0, h);
                centreX = centre.X;
                centreY = centre.Y;
                radius = r;
                sweep = 2.0 * Math.Asin(Math.Min(half / r, 1.0));
            }
            double startBearing = Trig.RPC(centreX, centreY, startX, startY);
            int count = sweep >= 2.0 * Math.PI ? segments : segments + 1;
            for (int i = 0; i < count; i++)
            {
                points.Add(Trig.PRC(centreX, centreY, startBearing + sweep * i / segments, radius));
            }
            return points;
        }

        /// <summary>
        /// A UV sphere round (x, y, z): rings from the top pole to the bottom pole, each ring holding
        /// segments + 1 points (the first repeated at the end), segments / 2 bands.
        /// </summary>
        public static List<List<Point3D>> GenerateSphereMap(double x, double y, double z, double radius, int segments)
        {
            int bands = Math.Max(segments / 2, 2);
            int around = Math.Max(segments, 3);
            List<List<Point3D>> rings = new List<List<Point3D>>(bands + 1);
            for (int i = 0; i <= bands; i++)
            {
                double polar = Math.PI * i / bands;
                double ringRadius = radius * Math.Sin(polar);
                double ringZ = z + radius * Math.Cos(polar);
                List<Point3D> ring = new List<Point3D>(around + 1);
                for (int j = 0; j <= around; j++)
                {
                    double a = 2.0 * Math.PI * j / around;
                    ring.Add(new Point3D(x + ringRadius * Math.Sin(a), y + ringRadius * Math.Cos(a), ringZ));
                }
                rings.Add(ring);
            }
            return rings;
        }

        /// <summary>
        /// Triangles (GL_TRIANGLES) between neighbouring rings of a sphere map: vertices x, y, z
        /// relative to (originX, originY), and one r, g, b, alpha colour per vertex, shaded by how
        /// far each facet faces a light from above and to the south-west. With append the new
        /// triangles follow what the arrays already hold; otherwise they replace it.
        /// </summary>
        public static void CalcShadedTransparentTriangles(List<List<Point3D>> sphereMap, ref float[] vertices, ref float[] colours, float r, float g, float b, float alpha, double originX, double originY, bool append)
        {
            List<float> verts = new List<float>();
            List<float> cols = new List<float>();
            if (append)
            {
                if (vertices != null) verts.AddRange(vertices);
                if (colours != null) cols.AddRange(colours);
            }
            // Unit vector towards the light.
            double lx = -0.4, ly = -0.4, lz = 0.824621125;
            if (sphereMap != null)
            {
                for (int i = 0; i + 1 < sphereMap.Count; i++)
                {
                    List<Point3D> upper = sphereMap[i];
                    List<Point3D> lower = sphereMap[i + 1];
                    int n = Math.Min(upper.Count, lower.Count);
                    for (int j = 0; j + 1 < n; j++)
                    {
                        AddShadedTriangle(verts, cols, upper[j], lower[j], lower[j + 1], r, g, b, alpha, originX, originY, lx, ly, lz);
                        AddShadedTriangle(verts, cols, upper[j], lower[j + 1], upper[j + 1], r, g, b, alpha, originX, originY, lx, ly, lz);
                    }
                }
            }
            vertices = verts.ToArray();
            colours = cols.ToArray();
        }

        private static void AddShadedTriangle(List<float> verts, List<float> cols, Point3D p1, Point3D p2, Point3D p3, float r, float g, float b, float alpha, double originX, double originY, double lx, double ly, double lz)
        {
            double ux = p2.X - p1.X, uy = p2.Y - p1.Y, uz = p2.Z - p1.Z;
            double vx = p3.X - p1.X, vy = p3.Y - p1.Y, vz = p3.Z - p1.Z;
            double nx = uy * vz - uz * vy;
            double ny = uz * vx - ux * vz;
            double nz = ux * vy - uy * vx;
            double len = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            if (len == 0.0)
            {
                // Degenerate (a pole): nothing to draw.
                return;
            }
            double lambert = Math.Abs(nx * lx + ny * ly + nz * lz) / len;
            // A quarter ambient light, the rest from the facet's angle to the light.
            float shade = (float)(0.25 + 0.75 * lambert);
            foreach (Point3D p in new[] { p1, p2, p3 })
            {
                verts.Add((float)(p.X - originX));
                verts.Add((float)(p.Y - originY));
                verts.Add((float)p.Z);
                cols.Add(r * shade);
                cols.Add(g * shade);
                cols.Add(b * shade);
                cols.Add(alpha);
            }
        }
    }
}
