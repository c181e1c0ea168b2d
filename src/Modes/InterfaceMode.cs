using System;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// Base of the editing tools (add line, select by polygon, live section...). The view hands
    /// each mouse and key event to the active mode; what a tool does not handle itself falls back
    /// to the plain navigation here: a middle-button drag pans and the wheel zooms.
    /// </summary>
    public class InterfaceMode
    {
        /// <summary>
        /// The scene the tool works in.
        /// </summary>
        public BELMETOScene Scene { get; set; }

        /// <summary>
        /// Which tool this is; the view uses it to find the toolbar button.
        /// </summary>
        public InterfaceModes Mode { get; set; }

        /// <summary>
        /// The prompt shown in the main window's status line while the tool is active.
        /// </summary>
        public string HelpText { get; set; }

        /// <summary>
        /// Optional panel the view docks below the scene while the tool is active.
        /// </summary>
        public Control HelpPanel { get; set; }

        /// <summary>
        /// The section scene a live-section tool draws its cross section into.
        /// </summary>
        public SectionScene SectionScene { get; set; }

        /// <summary>
        /// Index of the surface that the change-surface tools assign triangles to.
        /// </summary>
        public int surfaceSelectionIndex { get; set; }

        /// <summary>
        /// Records the press position, from which drags and rubber bands are measured.
        /// </summary>
        public virtual void DoMouseDown(MouseEventArgs e)
        {
            if (Scene == null) return;
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;
        }

        /// <summary>
        /// Ends a middle-button pan.
        /// </summary>
        public virtual void DoMouseUp(MouseEventArgs e)
        {
            if (Scene == null) return;
            if (e.Button == MouseButtons.Middle)
            {
                Scene.PanFinal();
            }
        }

        /// <summary>
        /// Pans the scene while the middle button is held.
        /// </summary>
        public virtual void DoMouseMove(MouseEventArgs e)
        {
            if (Scene == null) return;
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                Scene.Pan(e);
            }
        }

        /// <summary>
        /// Zooms the scene about its centre.
        /// </summary>
        public virtual void DoMouseWheel(MouseEventArgs e)
        {
            if (Scene == null) return;
            Scene.Zoom(e);
        }

        /// <summary>
        /// Escape leaves the tool.
        /// </summary>
        public virtual void DoKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                CloseMode();
            }
        }

        /// <summary>
        /// Tools that react to a released key (modifier tracking) override this; a plain tool
        /// ignores it.
        /// </summary>
        public virtual void DoKeyUp(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Leaves the tool. With updateButton the parent view is told, so it clears the tool and
        /// unchecks its button.
        /// </summary>
        public virtual void CloseMode(bool updateButton = true)
        {
            if (Scene == null) return;
            Scene.Invalidate();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

        /// <summary>
        /// Refreshes the help panel after the view's settings changed (e.g. tunnel mode on or off).
        /// </summary>
        public virtual void UpdatePanel()
        {
            if (HelpPanel == null) return;
            (HelpPanel as ISetup)?.SetupMenu();
            HelpPanel.Invalidate();
        }

        /// <summary>
        /// Plan (X, Y) segment tests used by the tools that select by a drawn line.
        /// </summary>
        protected static class Intersection
        {
            /// <summary>
            /// True when segment a1-a2 and segment b1-b2 cross or touch in plan.
            /// </summary>
            public static bool IntersectLines(Point3D a1, Point3D a2, Point3D b1, Point3D b2)
            {
                if (a1 is null || a2 is null || b1 is null || b2 is null) return false;

                double d1 = Cross(b1, b2, a1);
                double d2 = Cross(b1, b2, a2);
                double d3 = Cross(a1, a2, b1);
                double d4 = Cross(a1, a2, b2);

                // The ends of each segment lie on opposite sides of the other one.
                if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
                    return true;

                // An end lying on the other segment counts as crossing.
                if (d1 == 0 && OnSegment(b1, b2, a1)) return true;
                if (d2 == 0 && OnSegment(b1, b2, a2)) return true;
                if (d3 == 0 && OnSegment(a1, a2, b1)) return true;
                if (d4 == 0 && OnSegment(a1, a2, b2)) return true;
                return false;
            }

            /// <summary>
            /// Twice the signed area of p, q, r: positive when r is left of p→q.
            /// </summary>
            private static double Cross(Point3D p, Point3D q, Point3D r)
            {
                return (q.X - p.X) * (r.Y - p.Y) - (q.Y - p.Y) * (r.X - p.X);
            }

            /// <summary>
            /// For r collinear with p-q: whether r lies within the segment's extent.
            /// </summary>
            private static bool OnSegment(Point3D p, Point3D q, Point3D r)
            {
                return r.X >= Math.Min(p.X, q.X) && r.X <= Math.Max(p.X, q.X)
                    && r.Y >= Math.Min(p.Y, q.Y) && r.Y <= Math.Max(p.Y, q.Y);
            }
        }
    }
}
