/*
 * Contract for handing a form's key-down and key-up events to an implementer.
 */
using System.Windows.Forms;

namespace BELRORO
{
    public interface IKeyboard
    {
        void DoKeyDown(object sender, KeyEventArgs e);

        void DoKeyUp(object sender, KeyEventArgs e);
    }
}
