using System;
using System.Linq;
using System.Windows.Forms;

using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace BELRORO.Modes
{
    /// <summary>
    /// Interaction mode in which a left click selects the cloud points within the nearest closed
    /// line. A middle click or Escape closes it and returns the view to its default mode. Other
    /// mouse input goes to the base handlers.
    /// </summary>
    public class SelectWithinClosedLineMode : InterfaceMode
    {
        public SelectWithinClosedLineMode(Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.SelectWithinClosedLine;
            HelpText = Program.Language["MD_0027"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // The press position is recorded for every button, not only the middle button that
            // closes the mode.
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;
            if (e.Button == MouseButtons.Middle)
            {
                CloseMode();
                ((Scene.ParentView as IDTMView)as IDTMView)?.SetDefaultInterfaceMode();
            }
            else if (e.Button == MouseButtons.Left && Scene.ParentView is IPointCloudView pointCloudView)
            {
                // The closed line with the vertex nearest the click in plan becomes a selection zone.
                Point3D click = Scene.GetPointFromScreenPoint(e.X, e.Y);
                Line nearest = Scene.ParentView.Geometry.Lines.Where(l => l.IsPoly && l.Points.Count > 2)
                    .OrderBy(l => l.Points.Min(p => Vector.FnDistance(click.X, click.Y, p.X, p.Y))).FirstOrDefault();
                if (nearest == null)
                {
                    return;
                }
                ZonePolygon zone = new ZonePolygon();
                foreach (Point3D p in nearest.Points)
                {
                    zone.Points.Add(new Point2D(p.X, p.Y));
                }
                zone.CalculateBounds(Scene.ModelBounds);
                pointCloudView.AddZoneToScene(zone);
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            base.DoMouseMove(e);
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    CloseMode();
                    ((Scene.ParentView as IDTMView)as IDTMView)?.SetDefaultInterfaceMode();
                    break;
            }
        }

        /// <summary>
        /// Passing updateButton as false redraws the scene without calling
        /// CloseCurrentInterfaceMode on the parent view.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.Invalidate();

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(this.Scene.Type, this.Mode);
            }
        }

    }
}
