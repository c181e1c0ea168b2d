/*
 * Point-picking interface mode: a left or right press stores the pointer position and asks the
 * parent view, if it implements IDatasource, to select the point closest to the click; a middle
 * drag goes to the base handler.
 */
using System.Windows.Forms;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class PickPointMode : InterfaceMode
    {
        public PickPointMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.PickPoint;
            HelpText = Program.Language["MD_0016"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;

            // Both buttons pick the same way; nothing is selected when the parent view is not an
            // IDatasource.
            if(e.Button == MouseButtons.Right || e.Button == MouseButtons.Left)
            {
                IDatasource datasourceView = Scene.ParentView as IDatasource;
                datasourceView?.SelectClosestPoint(e);
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if(Control.MouseButtons.HasFlag(MouseButtons.Middle))
            {
                base.DoMouseMove(e);
                return;
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        /// <summary>
        /// DriveThroughMode does not pass Escape to this mode; it closes drive-through instead.
        /// </summary>
        public override void DoKeyDown(KeyEventArgs e)
        {
            
        }

        public override void CloseMode(bool updateButton = true)
        {
        }


    }
}
