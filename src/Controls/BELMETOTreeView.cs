/*
 * A TreeView that paints every node itself, in a light or a dark colour scheme taken from
 * application settings. The constructor turns on owner drawing and records the current theme.
 * OnInvalidated rechecks the setting on each invalidation and resets BackColor and ForeColor when
 * the theme has changed, or on the first call. OnDrawNode uses the stored theme to fill each row,
 * draw its text and draw an expand arrow for nodes with children. Right-button presses and drags
 * also select the node under the pointer.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BELRORO.Properties;

namespace BELRORO.Controls
{
    public class BELMETOTreeView : TreeView
    {
        /// <summary>
        /// Forces the first OnInvalidated call to apply colours even when the stored theme already
        /// matches the setting.
        /// </summary>
        private bool first = true;
        /// <summary>
        /// Bold copy of the control font, used for node text in theme 0 and rebuilt whenever Font
        /// changes.
        /// </summary>
        private Font boldFont;
        private int theme;

        /// <summary>
        /// Sent with a mask and a value; here only the double-buffer bit is set in both, which
        /// leaves other extended styles untouched.
        /// </summary>
        private const int TVM_SETEXTENDEDSTYLE = 0x112C;
        private const int TVM_GETEXTENDEDSTYLE = 0x112D;
        private const int TVS_EX_DOUBLEBUFFER = 0x0004;

        public BELMETOTreeView()
        {
            boldFont = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
            // OwnerDrawAll means OnDrawNode paints the whole row, including the expand glyphs,
            // which is why the arrows are drawn by hand below.
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            ItemHeight = 18;
            FontChanged += TreeViewFontChanged;
            HideSelection = false;
            theme = ApplicationSettings.Window.Theme;
        }



        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern System.IntPtr SendMessage(System.IntPtr hWnd, int msg, System.IntPtr wp, System.IntPtr lp);

        /// <summary>
        /// The message needs a window handle, so the style is applied here rather than in the
        /// constructor.
        /// </summary>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            SendMessage(this.Handle, TVM_SETEXTENDEDSTYLE, (System.IntPtr)TVS_EX_DOUBLEBUFFER, (System.IntPtr)TVS_EX_DOUBLEBUFFER);

            base.OnHandleCreated(e);
        }

        private void TreeViewFontChanged(object sender, System.EventArgs e)
        {
            boldFont = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click on empty space returns before base.OnMouseDown, so the base
                // handler never sees it.
                TreeNode rClickNode = GetNodeAt(e.Location);

                if (rClickNode == null)
                {
                    return;
                }

                SelectedNode = rClickNode;
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode rClickNode = GetNodeAt(e.Location);

                if (rClickNode == null)
                {
                    return;
                }

                // The comparison avoids reassigning SelectedNode on every move while the button
                // stays over the same node.
                if (SelectedNode != rClickNode)
                {
                    SelectedNode = rClickNode;
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            int tColour = ApplicationSettings.Window.Theme;
            if ((theme != tColour) || first)
            {
                theme = tColour;
                first = false;

                // A theme other than 0 or 1 leaves the colours as they were.
                switch (theme)
                {
                    case 0:
                        BackColor = Color.FromArgb(255, 255, 255);
                        ForeColor = Color.Black;
                        break;

                    case 1:
                        BackColor = Color.FromArgb(96, 96, 96);
                        ForeColor = Color.White;
                        break;
                }
            }

            base.OnInvalidated(e);
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // Nothing is drawn when the bounds rectangle has no area.
            if (e.Bounds.Height < 1 || e.Bounds.Width < 1)
            {
                return;
            }

            // Each level indents 12 pixels. For example, a level-2 node with Bounds.Left 0 gets
            // indentX 24, its arrow at x 26 and its text at x 44.
            int indentX = e.Bounds.Left + (e.Node.Level * 12);

            e.DrawDefault = false;

            // For an unknown theme neither case runs, so no background or text is painted and only
            // the arrow below may be drawn.
            switch (theme)
            {
                case 0:
                    if (e.State.HasFlag(TreeNodeStates.Selected))
                    {
                        using (SolidBrush backgroundBackgroundBrush = new SolidBrush(Color.FromArgb(215, 220, 255)))
                        {
                            e.Graphics.FillRectangle(backgroundBackgroundBrush, e.Bounds);
                        }
                    }
                    else
                    {
                        using (SolidBrush backgroundBackgroundBrush = new SolidBrush(Color.FromArgb(255, 255, 255)))
                        {
                            e.Graphics.FillRectangle(backgroundBackgroundBrush, e.Bounds);
                        }
                    }

                    // Text starts 20 pixels past the indent, leaving room for the arrow drawn at
                    // indentX + 2.
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, boldFont, new Point(indentX + 20, (int)(e.Bounds.Top + 4)), Color.Black);
                    break;
                case 1:
                    if (e.State.HasFlag(TreeNodeStates.Selected))
                    {
                        using (SolidBrush backgroundBackgroundBrush = new SolidBrush(Color.FromArgb(100, 105, 110)))
                        {
                            e.Graphics.FillRectangle(backgroundBackgroundBrush, e.Bounds);
                        }
                    }
                    else
                    {
                        using (SolidBrush backgroundBackgroundBrush = new SolidBrush(Color.FromArgb(96, 96, 96)))
                        {
                            e.Graphics.FillRectangle(backgroundBackgroundBrush, e.Bounds);
                        }
                    }

                    TextRenderer.DrawText(e.Graphics, e.Node.Text, Font, new Point(indentX + 20, (int)(e.Bounds.Top + 4)), Color.White);
                    break;
            }



            // Only nodes with children get an arrow: pointing down when expanded and right when
            // collapsed.
            if (e.Node.Nodes.Count > 0)
            {
                if (e.Node.IsExpanded)
                {
                    e.Graphics.DrawImage(Resources.DownThinArrow, indentX + 2, e.Bounds.Top + 2);
                }
                else
                {
                    e.Graphics.DrawImage(Resources.RightThinArrow, indentX + 2, e.Bounds.Top + 2);
                }
            }
        }
    }
}
