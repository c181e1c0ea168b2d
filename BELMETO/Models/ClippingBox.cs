using System.Collections.Generic;

namespace BELMETO.Models
{
    /// <summary>
    /// The box that clips the cloud around a section (or marks an area to delete): four plan corners
    /// in order round the box, and a Z range held in Bounds.
    /// </summary>
    public class ClippingBox : Polygon
    {
        // One half-plane per side panel: inward normal (nx, ny) and offset d, inside when nx*x + ny*y >= d.
        private double[] panelNx;
        private double[] panelNy;
        private double[] panelD;

        /// <summary>Plan extent of the corners and the Z limits of the box.</summary>
        public Bounds Bounds { get; set; } = new Bounds();

        /// <summary>True when the box has at least three corners and a plan and Z extent.</summary>
        public bool IsValid
        {
            get { return Points != null && Points.Count >= 3 && Bounds.IsValid && Bounds.Min.Z <= Bounds.Max.Z; }
        }

        /// <summary>
        /// Plan extent from the corners (the model's when there are none), Z limits from the model.
        /// </summary>
        public void UpdateBounds(Bounds modelBounds)
        {
            if (modelBounds == null)
            {
                return;
            }
            SetPlanBounds();
            if (Points.Count == 0)
            {
                Bounds.Update(modelBounds.Min.X, modelBounds.Min.Y);
                Bounds.Update(modelBounds.Max.X, modelBounds.Max.Y);
            }
            Bounds.Min.Z = modelBounds.Min.Z;
            Bounds.Max.Z = modelBounds.Max.Z;
        }

        /// <summary>Plan extent from the corners, and the given Z limits.</summary>
        public void UpdateBounds(double minZ, double maxZ)
        {
            SetPlanBounds();
            Bounds.Min.Z = System.Math.Min(minZ, maxZ);
            Bounds.Max.Z = System.Math.Max(minZ, maxZ);
        }

        private void SetPlanBounds()
        {
            double minZ = Bounds.Min.Z;
            double maxZ = Bounds.Max.Z;
            Bounds = new Bounds();
            foreach (Point2D p in Points)
            {
                Bounds.Update(p.X, p.Y);
            }
            Bounds.Min.Z = minZ;
            Bounds.Max.Z = maxZ;
        }

        /// <summary>
        /// Works out the side panels (one vertical plane per edge, facing inwards) from the corners,
        /// and the plan extent with them. Called whenever the corners have moved.
        /// </summary>
        public void GeneratePanelInfo()
        {
            int n = Points.Count;
            panelNx = new double[n];
            panelNy = new double[n];
            panelD = new double[n];
            if (n < 3)
            {
                return;
            }
            // Signed area tells the winding: positive is anticlockwise (X east, Y north).
            double area2 = 0;
            for (int i = 0; i < n; i++)
            {
                Point2D a = Points[i];
                Point2D b = Points[(i + 1) % n];
                area2 += a.X * b.Y - b.X * a.Y;
            }
            double sign = area2 >= 0 ? 1.0 : -1.0;
            for (int i = 0; i < n; i++)
            {
                Point2D a = Points[i];
                Point2D b = Points[(i + 1) % n];
                // Left normal of edge a->b points inside for an anticlockwise polygon.
                double nx = -(b.Y - a.Y) * sign;
                double ny = (b.X - a.X) * sign;
                panelNx[i] = nx;
                panelNy[i] = ny;
                panelD[i] = nx * a.X + ny * a.Y;
            }
            SetPlanBounds();
        }

        /// <summary>True when the point is between the Z limits and inside every side panel.</summary>
        public bool IsInside(double x, double y, double z)
        {
            if (!IsValid || !Bounds.IsInside(x, y, z))
            {
                return false;
            }
            if (panelD == null || panelD.Length != Points.Count)
            {
                GeneratePanelInfo();
            }
            for (int i = 0; i < panelD.Length; i++)
            {
                if (panelNx[i] * x + panelNy[i] * y < panelD[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Outline of the box in plan at height z, as line pairs (GL_LINES): vertices relative to
        /// (centreX, centreY), and one r, g, b colour per vertex.
        /// </summary>
        public void SetBoundsBorders(ref float[] colors, ref float[] vertices, double centreX, double centreY, double z, float r, float g, float b)
        {
            int n = Points.Count;
            if (n < 2)
            {
                colors = new float[0];
                vertices = new float[0];
                return;
            }
            vertices = new float[n * 6];
            colors = new float[n * 6];
            int k = 0;
            for (int i = 0; i < n; i++)
            {
                Point2D a = Points[i];
                Point2D c = Points[(i + 1) % n];
                vertices[k] = (float)(a.X - centreX); colors[k++] = r;
                vertices[k] = (float)(a.Y - centreY); colors[k++] = g;
                vertices[k] = (float)z; colors[k++] = b;
                vertices[k] = (float)(c.X - centreX); colors[k++] = r;
                vertices[k] = (float)(c.Y - centreY); colors[k++] = g;
                vertices[k] = (float)z; colors[k++] = b;
            }
        }

        /// <summary>A separate box with copied corners and bounds.</summary>
        public ClippingBox Copy()
        {
            ClippingBox copy = new ClippingBox { Bounds = Bounds.Copy(), Points = new List<Point2D>() };
            foreach (Point2D p in Points)
            {
                copy.Points.Add(p is Point3D p3 ? p3.Copy() : new Point2D(p.X, p.Y));
            }
            return copy;
        }
    }
}
