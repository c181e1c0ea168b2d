/*
 * Contract for selecting the model point or line nearest a mouse event.
 */
using BELMETO.Models;
using System.Windows.Forms;

namespace BELRORO
{
    public interface IDatasource
    {
        void SelectClosestPoint(MouseEventArgs e);

        void SelectClosestLineOld(MouseEventArgs e, ref DTMPoint lastClosestPoint);
    }
}
