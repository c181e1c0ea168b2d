using BELMETO.Models;
using BELRORO.Controls;
using System.Windows.Forms;

namespace BELRORO
{
    /// <summary>
    /// Tunnel shapes shown in the 3D view. Features refer to shapes by name, which is why renaming
    /// goes through UpdateShapeReference.
    /// </summary>
    public interface ITunnel
    {
        /// <summary>
        /// A plain settable flag. The interface sets no rule on who turns it on or off.
        /// </summary>
        bool TunnelMode { get; set; }

        bool UpdateShape { get; set; }

        void RedrawShape();

        /// <summary>
        /// Changes a shape's colour
        /// </summary>
        void UpdateShapeColor();

        /// <summary>
        /// Changes a shape's number of slices
        /// </summary>
        void UpdateShapeTriangles();

        /// <summary>
        /// Changes a shape's interval setting - how regularly the shape will be drawn in the 3D View
        /// </summary>
        void UpdateShapeInterval();

        /// <summary>
        /// Updates the shape with a new file
        /// </summary>
        /// <param name="newShape">The new shape to replace the old one</param>
        void UpdateShapeFile(Shape newShape);

        /// <summary>
        /// Changes the referenced shape to another in all features
        /// </summary>
        /// <param name="oldShapeName">The Original Shape's name</param>
        /// <param name="newShape">The new shape to replace the old name</param>
        void UpdateShapeReference(string oldShapeName, Shape newShape);
    }
}
