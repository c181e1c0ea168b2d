using System.Collections.Generic;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Controls;
using BELRORO.Modes;

namespace BELRORO.Tabs
{
    /// <summary>
    /// Break-line tool of the point cloud view: the first left click starts the intersection
    /// line, the line follows the mouse, and the second click ends it; every user line it crosses
    /// in plan is then cut there. Right click or Escape leaves the tool.
    /// </summary>
    public class BreakLineMode : InterfaceMode
    {
        /// <summary>
        /// Set while the view is told of the close, since the point cloud view closes the
        /// current mode again from its handler.
        /// </summary>
        private bool closing;

        public BreakLineMode(PCScene scene)
        {
            Mode = InterfaceModes.BreakLine;
            HelpText = Program.Language["MD_0007"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
            Scene.TempLine = new Line();
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;

            if (e.Button == MouseButtons.Right)
            {
                CloseMode();
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (Scene.TempLine == null || Scene.TempLine.Points == null || Scene.TempLine.Points.Count >= 2)
            {
                Scene.TempLine = new Line();
            }
            Scene.AddLinePoint(Scene.GetPointFromScreenPoint(e.X, e.Y), -1);

            if (Scene.TempLine.Points.Count == 2)
            {
                // The finished line cuts the user lines; the drawn line is then cleared for the
                // next one.
                var breakLine = new Line { Points = new List<Point3D>(Scene.TempLine.Points) };
                (Scene.ParentView as IPointCloudView)?.DoBreakLines(breakLine);
                (Scene.ParentView as IPointCloudView)?.RedrawLines();
                Scene.TempLine = new Line();
                Scene.UnloadRenderItem(RenderItemType.TempLine);
            }
            Scene.Invalidate();
        }

        /// <summary>
        /// After the first click the line stretches to the mouse.
        /// </summary>
        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
                return;
            }
            if (Scene.TempLine != null && Scene.TempLine.Points != null && Scene.TempLine.Points.Count == 1)
            {
                Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
                Scene.Invalidate();
            }
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                CloseMode();
            }
        }

        /// <summary>
        /// Drops a half-drawn line. With updateButton the view is told, so it unchecks the
        /// button and returns to its resting tool.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.TempLine = new Line();
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            Scene.Invalidate();
            if (updateButton && !closing)
            {
                closing = true;
                try
                {
                    (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
                }
                finally
                {
                    closing = false;
                }
            }
        }
    }
}
