// Stand-in for netDxf's entities (netDxf.dll): the POINT, LINE, 3DFACE and POLYLINE entities
// of the DXF export and import.
using System.Collections.Generic;
using netDxf.Tables;

namespace netDxf.Entities
{
    /// <summary>
    /// What every entity has: its layer, colour and linetype (ByLayer unless set).
    /// </summary>
    public abstract class EntityObject
    {
        public Layer Layer { get; set; } = Layer.Default;

        public AciColor Color { get; set; } = AciColor.ByLayer;

        public Linetype Linetype { get; set; } = Linetype.ByLayer;
    }

    public class Point : EntityObject
    {
        public Point()
        {
        }

        public Point(Vector3 position)
        {
            Position = position;
        }

        public Vector3 Position { get; set; }
    }

    public class Line : EntityObject
    {
        public Line()
        {
        }

        public Line(Vector3 startPoint, Vector3 endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Vector3 StartPoint { get; set; }

        public Vector3 EndPoint { get; set; }
    }

    /// <summary>
    /// A three- or four-sided face; a triangle repeats its first (or third) corner as the fourth.
    /// </summary>
    public class Face3d : EntityObject
    {
        public Vector3 FirstVertex { get; set; }

        public Vector3 SecondVertex { get; set; }

        public Vector3 ThirdVertex { get; set; }

        public Vector3 FourthVertex { get; set; }
    }

    /// <summary>
    /// A 3D polyline through its vertexes, closed back to the first when IsClosed.
    /// </summary>
    public class Polyline : EntityObject
    {
        public List<PolylineVertex> Vertexes { get; } = new List<PolylineVertex>();

        public bool IsClosed { get; set; }
    }

    public class PolylineVertex
    {
        public PolylineVertex(double x, double y, double z)
        {
            Position = new Vector3(x, y, z);
        }

        public PolylineVertex(Vector3 position)
        {
            Position = position;
        }

        public Vector3 Position { get; set; }
    }
}
