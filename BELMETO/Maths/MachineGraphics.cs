using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// The marks that show a tunnel boring machine in a section drawing (X offset, Y level):
    /// front and rear points of its axis, and small top, bottom, left and right marks round the
    /// rear that show pitch and roll.
    /// </summary>
    public class MachineGraphics
    {
        public Point2D FrontVector { get; set; } = new Point2D();

        public Point2D RearVector { get; set; } = new Point2D();

        public Point2D TopVector { get; set; } = new Point2D();

        public Point2D BottomVector { get; set; } = new Point2D();

        public Point2D LeftVector { get; set; } = new Point2D();

        public Point2D RightVector { get; set; } = new Point2D();
    }
}
