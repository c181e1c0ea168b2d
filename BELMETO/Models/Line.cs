using System.Collections.Generic;
using System.Drawing;

namespace BELMETO.Models
{
    /// <summary>
    /// A user line drawn in a point cloud view: vertices with a feature code, colour and width,
    /// numbered by ID within the view's geometry. A poly line is closed (last vertex joins the first).
    /// </summary>
    public class Line
    {
        public int ID { get; private set; }

        public List<Point3D> Points { get; set; } = new List<Point3D>();

        public string Code { get; set; } = "";

        public Color Color { get; set; } = Color.Black;

        /// <summary>Drawing width.</summary>
        public double Thickness { get; set; } = 0.2;

        /// <summary>Closed line.</summary>
        public bool IsPoly { get; set; }

        /// <summary>Code of the line the first vertex was snapped to, if any.</summary>
        public string startLabel { get; set; } = "";

        /// <summary>Code written with the first vertex when the line is exported (with "/ST").</summary>
        public string StartLineCode
        {
            get { return Code; }
        }

        /// <summary>Number of vertices (0 when there is no vertex list).</summary>
        public int PointCount
        {
            get { return Points == null ? 0 : Points.Count; }
        }

        public void SetID(int id)
        {
            ID = id;
        }

        /// <summary>A separate line with copies of the vertices and the same values and ID.</summary>
        public Line Copy()
        {
            var copy = new Line
            {
                Code = Code,
                Color = Color,
                Thickness = Thickness,
                IsPoly = IsPoly,
                startLabel = startLabel,
                Points = new List<Point3D>()
            };
            copy.SetID(ID);
            if (Points != null)
            {
                foreach (var p in Points)
                {
                    copy.Points.Add(p?.Copy());
                }
            }
            return copy;
        }
    }
}
