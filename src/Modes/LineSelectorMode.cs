/*
 * Lets the user select the line closest to a click and offset it through a right-click menu. Mouse
 * moves ask the parent view to highlight the closest lines, and left clicks select the closest
 * line. Right clicks also select it, then show an Offset Line menu whose item calls
 * OffsetSelectedLine. Closing deselects all lines in the current scene.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// This class can be used to select a line by clicking, with a context menu to offset the selected line
    /// </summary>
    public class LineSelectorMode : InterfaceMode
    {
        private BELMETO.Models.DTMPoint LastClosestPoint;

        /// <summary>
        /// Constructor of class
        /// </summary>
        public LineSelectorMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.LineSelector;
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

            if (e.Button == MouseButtons.Left)
            {
                (Scene.ParentView as IDTMView)?.SelectClosestLine(e, true);
            }
            else if (e.Button == MouseButtons.Right)
            {
                (Scene.ParentView as IDTMView)?.SelectClosestLine(e, true);

                // Selecting first means the menu acts on the line under the right click. A new
                // menu is built on each right click and shown at the cursor's screen position.
                ContextMenuStrip c_menu = new ContextMenuStrip
                {
                    Renderer = new BELMETOToolStripRenderer()
                };
                ToolStripMenuItem menuItem6 = new ToolStripMenuItem("Offset Line");
                c_menu.Items.Add(menuItem6);
                // The offset runs only if the menu item is clicked; dismissing the menu leaves the
                // selection in place.
                menuItem6.Click += new EventHandler((s, args) =>
                {
                    (Scene.ParentView as IDTMView)?.OffsetSelectedLine();
                });
                c_menu.Show(Cursor.Position);
            }
        }
        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            { base.DoMouseMove(e); return; }

            // Updates the stored position on every move, then refreshes the hover highlight.
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;
            (Scene.ParentView as IDTMView)?.HighlightClosestLines(e);
        }
        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }
        public override void DoKeyDown(KeyEventArgs e)
        {
        }
        public override void CloseMode(bool updateButton = true)
        {
            (Scene.ParentView as IDTMView)?.GetCurrentScene().DeselectAllLines();

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

    }

}
