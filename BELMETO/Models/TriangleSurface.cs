using System.Collections.Generic;
using BELMETO.Models.Rendering;

namespace BELMETO.Models
{
    /// <summary>
    /// A named group of model triangles with its own colour. Only contourable surfaces are filled
    /// and contoured, only volume surfaces count in volumes, and locked surfaces keep their
    /// triangles when surfaces are reassigned.
    /// </summary>
    public class TriangleSurface
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        /// <summary>Contourable: filled, contoured and sectioned as ground.</summary>
        public bool Contour { get; set; } = true;

        /// <summary>Triangles of a locked surface are not moved to another surface.</summary>
        public bool Locked { get; set; }

        /// <summary>Whether the surface takes part in volume calculations.</summary>
        public bool Volume { get; set; } = true;

        /// <summary>Dip value entered for the surface.</summary>
        public double Dip { get; set; }

        public List<Triangle> Triangles { get; set; } = new List<Triangle>();

        public SharedRenderItem RenderItem { get; set; }

        public TriangleSurface()
        {
        }

        /// <summary>Adds the triangle to this surface (a triangle calls this when it joins the surface).</summary>
        public void AddTriangle(Triangle triangle)
        {
            if (triangle != null)
            {
                Triangles.Add(triangle);
            }
        }

        /// <summary>Takes the triangle off this surface.</summary>
        public void RemoveTriangle(Triangle triangle)
        {
            Triangles.Remove(triangle);
        }
    }
}
