/*
 * Measures between two points picked on the scene. Left clicks put up to two points in
 * Scene.TempLine, and a third click starts a new pair; while one point is placed, a rubber band
 * follows the cursor. When the second point lands, UpdatePointToPointInfo sends the bearing and
 * distance to the view. It also builds a column-aligned text block with plan distance, 3D
 * distance, height difference and gradient for the view's output panel. A right click or Escape
 * clears the line and the output and returns a terrain view to its default mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class PointToPointMode : InterfaceMode
    {
        #region Construction

        public PointToPointMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.PointToPoint;
            HelpText = Program.Language["MD_0017"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        #endregion

        #region Button Events

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // A right click records the position and leaves the mode at once, even
            // mid-measurement.
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                CloseMode();
                if(Scene.ParentView is IDTMView)
                {
                    (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                AddLinePoint(e);
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
                return;
            }
            // The rubber band follows the cursor only while a single point is placed; with none or
            // a finished pair the move changes nothing.
            if (Scene.TempLine.Points.Count == 1)
            {
                Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.CloseMode();
                if (Scene.ParentView is IDTMView)
                {
                    (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Closing also clears the measurement text in a point-cloud view and leaves an empty
            // line, so the next activation starts with no points.
            Scene.UnloadRenderItem(RenderItemType.TempLine);

            (Scene.ParentView as IPointCloudView)?.CloseCogoOutput();
            Scene.TempLine = new Line();
            Scene.Invalidate();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode).CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

        #endregion

        #region Helper Methods

        private void AddLinePoint(MouseEventArgs e)
        {
            // A complete pair is discarded so the third click begins a new measurement instead of
            // growing the line.
            if (Scene.TempLine.Points.Count >= 2)
            {
                Scene.TempLine.Points = new List<Point3D>();
            }
            Scene.AddLinePoint(Scene.GetPointFromScreenPoint(e.X, e.Y), -1);
            Scene.Invalidate();

            if(Scene.TempLine.Points.Count == 1)
            {
                HelpText = Program.Language["MD_0018"];
                Program.MainForm.UpdateHelpText(HelpText);
            }
            else if (Scene.TempLine.Points.Count == 2)
            {
                // The help text goes back to the prompt shown on entry, since the next click
                // starts a new pair.
                UpdatePointToPointInfo(e);
                HelpText = Program.Language["MD_0017"];

                Program.MainForm.UpdateHelpText(HelpText);
            }
        }

        private void UpdatePointToPointInfo(MouseEventArgs e)
        {
            if (Scene.TempLine == null)
            {
                return;
            }
            if(Scene.TempLine.Points.Count < 2)
            {
                return;
            }

            double brg = 0;
            double dis = 0;

            Point3D p1 = ((Point3D)Scene.TempLine.Points[0]);
            Point3D p2 = ((Point3D)Scene.TempLine.Points[1]);

            // Bearing and plan distance from the first point to the second. In a 3D scene the
            // distance passed to the view is replaced by the slope distance including Z.
            Trig.RPC(p1.X, p1.Y, p2.X, p2.Y, ref brg, ref dis);
            if (!Scene.Is2D)
            {
                dis = Vector.Fn3DDistance(p1.X, p1.Y, p1.Z, p2.X, p2.Y, p2.Z);
            }

            string line1 = "";
            int maxCount = 0;

            // maxCount starts as the digit width of the bearing's integer part, or a fixed 9 for
            // the degree text. Any other format leaves the bearing text empty and the width at 0.
            switch (ApplicationSettings.Window.BrgFormat)
            {
                case "Degrees":
                    line1 = Trig.DegToDMS(Trig.RadToDeg(brg));
                    maxCount = 9;
                    break;
                case "Rads":
                    line1 = brg.ToString("0.000");
                    maxCount = Math.Floor(brg).ToString().Count();
                    break;
                case "Grads":
                    line1 = Trig.RadToGrad(brg).ToString("0.000");
                    maxCount = Math.Floor(Trig.RadToGrad(brg)).ToString().Count();
                    break;
            }

            int maxCount0 = maxCount;

            (Scene.ParentView as IPointCloudView)?.UpdateBearingDistance(line1, dis);

            // These are recomputed from the two points whatever the scene's dimension, so the text
            // always shows plan and 3D distance separately.
            double newDistnce = Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
            double newDistance3D = Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y) + (p1.Z - p2.Z) * (p1.Z - p2.Z));
            double newHeight = Math.Abs(p1.Z - p2.Z);
            // Gradient is plan distance over height difference, shown below as 1:n; for example,
            // 123.4 plan over 20.0 height gives 6.170.
            double newGradient = newDistnce / newHeight;

            // Each count is the number of characters in the value's integer part, so 123.4 gives
            // 3. Raising maxCount to the largest count keeps every pad below non-negative.
            int count1 = Math.Floor(newDistnce).ToString().Count();
            int count2 = Math.Floor(newDistance3D).ToString().Count();
            int count3 = Math.Floor(newHeight).ToString().Count();
            int count4 = Math.Floor(newGradient).ToString().Count();
            List<int> counts = new List<int>();
            counts.Add(count1);
            counts.Add(count2);
            counts.Add(count3);
            counts.Add(count4);
            counts.ForEach(n =>
            {
                if (n > maxCount)
                {
                    maxCount = n;
                }
            });

            string line2 = Program.Language["PC_0006"] + ":   ";
            string line3 = Program.Language["PC_0008"] + ":   ";
            string line4 = Program.Language["PC_0009"] + ":   ";
            string line5 = Program.Language["PC_0010"] + ":   ";
            string line6 = Program.Language["PC_0011"] + " 1:    ";

            // The labels are padded to the longest one so that every value starts after the same
            // column.
            int highLength = 0;
            if (line2.Length > highLength)
            {
                highLength = line2.Length;
            }
            if (line3.Length > highLength)
            {
                highLength = line3.Length;
            }
            if (line4.Length > highLength)
            {
                highLength = line4.Length;
            }
            if (line5.Length > highLength)
            {
                highLength = line5.Length;
            }
            if (line6.Length > highLength)
            {
                highLength = line6.Length;
            }

            while (line2.Length < highLength)
            {
                line2 += " ";
            }
            while (line3.Length < highLength)
            {
                line3 += " ";
            }
            while (line4.Length < highLength)
            {
                line4 += " ";
            }
            while (line5.Length < highLength)
            {
                line5 += " ";
            }
            while (line6.Length < highLength)
            {
                line6 += " ";
            }

            string fullString = "";

            // The extra spaces right-align the integer parts, since every number has three
            // decimals. In Grads, a bearing of 45.5 (width 2), plan 123.4 (3), 3D about 125.0 (3),
            // height 20.0 (2) and gradient 6.17 (1) give maxCount 3 and pads of 1, 0, 0, 1 and 2.
            fullString = fullString + line2 + new string(' ', maxCount - maxCount0) + line1 + "\r\n";
            fullString = fullString + line3 + new string(' ', maxCount - count1) + newDistnce.ToString("0.000") + "\r\n";
            fullString = fullString + line4 + new string(' ', maxCount - count2) + newDistance3D.ToString("0.000") + "\r\n";
            fullString = fullString + line5 + new string(' ', maxCount - count3) + newHeight.ToString("0.000") + "\r\n";
            fullString = fullString + line6 + new string(' ', maxCount - count4) + newGradient.ToString("0.000");

            (Scene.ParentView as IPointCloudView)?.UpdateCogoOutput(fullString);
        }
        #endregion

    }
}
