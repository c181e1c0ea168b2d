namespace BELMETO.Models
{
    /// <summary>
    /// One piece of a tunnel shape outline, in the shape's frame (X across, Y up): a straight
    /// (Radius 0) or a circular arc from the start to the end point. A positive radius turns
    /// clockwise (centre to the right of the chord), a negative one anticlockwise; the arc is
    /// the shorter one between its ends.
    /// </summary>
    public class ShapeElement
    {
        public double StartX { get; set; }

        public double StartY { get; set; }

        public double EndX { get; set; }

        public double EndY { get; set; }

        public double Radius { get; set; }

        /// <summary>Drawing layer the element goes to when exported.</summary>
        public string Layer { get; set; } = "";

        public ShapeElement Copy()
        {
            return new ShapeElement { StartX = StartX, StartY = StartY, EndX = EndX, EndY = EndY, Radius = Radius, Layer = Layer };
        }
    }
}
