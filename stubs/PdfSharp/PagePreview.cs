// Stand-in for PDFsharp's PagePreview control (PdfSharp.Forms in PdfSharp.dll): shows one page
// by calling the render function with an XGraphics over the control's Graphics, zoomed and
// scrolled.
using System;
using System.Drawing;
using System.Windows.Forms;
using PdfSharp.Drawing;

namespace PdfSharp.Forms
{
    /// <summary>
    /// How the page is fitted: a percentage (10 to 800), or one of the fits below.
    /// </summary>
    public enum Zoom
    {
        Mininum = 10,
        Maximum = 800,
        Percent800 = 800,
        Percent600 = 600,
        Percent400 = 400,
        Percent200 = 200,
        Percent150 = 150,
        Percent100 = 100,
        Percent75 = 75,
        Percent50 = 50,
        Percent25 = 25,
        Percent10 = 10,
        /// <summary>The page width fills the view.</summary>
        BestFit = -1,
        /// <summary>The whole page fits in the view.</summary>
        FullPage = -3,
        /// <summary>The page at its real size on screen.</summary>
        OriginalSize = -4
    }

    /// <summary>
    /// A page preview: a grey desk with the white page on it, drawn by the render function in
    /// points; scroll bars move over a page larger than the view.
    /// </summary>
    public class PagePreview : UserControl
    {
        private const int DeskMargin = 8;
        private readonly Panel viewport = new Panel();
        private readonly PageCanvas canvas;
        private Action<XGraphics> renderFunction;
        private XSize pageSize = PageSizeConverter.ToSize(PdfSharp.PageSize.A4);
        private Zoom zoom = Zoom.FullPage;
        private int zoomPercent = 100;

        public PagePreview()
        {
            canvas = new PageCanvas(this) { Dock = DockStyle.Fill };
            viewport.Controls.Add(canvas);
            HScrollBar = new HScrollBar { Dock = DockStyle.Bottom, Minimum = 0, Maximum = 0 };
            VScrollBar = new VScrollBar { Dock = DockStyle.Right, Minimum = 0, Maximum = 0 };
            viewport.Dock = DockStyle.Fill;
            Controls.Add(viewport);
            Controls.Add(HScrollBar);
            Controls.Add(VScrollBar);
            HScrollBar.ValueChanged += (s, e) => canvas.Invalidate();
            VScrollBar.ValueChanged += (s, e) => canvas.Invalidate();
            viewport.Resize += (s, e) => LayoutPage();
        }

        public HScrollBar HScrollBar { get; }

        public VScrollBar VScrollBar { get; }

        /// <summary>
        /// The page size in points.
        /// </summary>
        public XSize PageSize
        {
            get => pageSize;
            set
            {
                pageSize = value;
                LayoutPage();
            }
        }

        public Zoom Zoom
        {
            get => zoom;
            set
            {
                zoom = value;
                LayoutPage();
            }
        }

        /// <summary>
        /// The zoom in percent; setting it zooms to that percentage (10 to 800).
        /// </summary>
        public int ZoomPercent
        {
            get => zoomPercent;
            set
            {
                zoom = (Zoom)Math.Max((int)Zoom.Mininum, Math.Min((int)Zoom.Maximum, value));
                LayoutPage();
            }
        }

        /// <summary>
        /// The function that draws the page; it is called on every repaint.
        /// </summary>
        public void SetRenderFunction(Action<XGraphics> renderEvent)
        {
            renderFunction = renderEvent;
            canvas.Invalidate();
        }

        /// <summary>
        /// Screen pixels per point at the current zoom.
        /// </summary>
        private float Scale => zoomPercent / 100f * canvas.DpiX / 72f;

        private void LayoutPage()
        {
            Size view = viewport.ClientSize;
            float dpiX = canvas.DpiX, dpiY = canvas.DpiY;
            double pageWidth = Math.Max(pageSize.Width, 1) / 72.0 * dpiX;
            double pageHeight = Math.Max(pageSize.Height, 1) / 72.0 * dpiY;
            double fitWidth = Math.Max(view.Width - 2 * DeskMargin, 1) / pageWidth * 100;
            double fitHeight = Math.Max(view.Height - 2 * DeskMargin, 1) / pageHeight * 100;
            switch (zoom)
            {
                case Zoom.FullPage: zoomPercent = (int)Math.Max(1, Math.Min(fitWidth, fitHeight)); break;
                case Zoom.BestFit: zoomPercent = (int)Math.Max(1, fitWidth); break;
                case Zoom.OriginalSize: zoomPercent = 100; break;
                default: zoomPercent = (int)zoom; break;
            }

            Size content = ContentSize();
            SetScrollBar(HScrollBar, content.Width, view.Width);
            SetScrollBar(VScrollBar, content.Height, view.Height);
            canvas.Invalidate();
        }

        private static void SetScrollBar(ScrollBar bar, int content, int view)
        {
            if (content <= view || view <= 0)
            {
                bar.Value = 0;
                bar.Maximum = 0;
                bar.LargeChange = 1;
                bar.Enabled = false;
                return;
            }
            bar.Enabled = true;
            bar.Maximum = content;
            bar.LargeChange = view;
            bar.SmallChange = Math.Max(1, view / 10);
            bar.Value = Math.Min(bar.Value, Math.Max(0, content - view));
        }

        /// <summary>
        /// The page in pixels with the desk margin around it.
        /// </summary>
        private Size ContentSize()
        {
            return new Size((int)(pageSize.Width * Scale) + 2 * DeskMargin, (int)(pageSize.Height * canvas.DpiY / 72f * zoomPercent / 100f) + 2 * DeskMargin);
        }

        private void PaintPage(Graphics g)
        {
            g.Clear(SystemColors.AppWorkspace);
            Size content = ContentSize();
            Size view = canvas.ClientSize;
            int left = content.Width <= view.Width ? (view.Width - content.Width) / 2 : -HScrollBar.Value;
            int top = content.Height <= view.Height ? (view.Height - content.Height) / 2 : -VScrollBar.Value;
            var page = new Rectangle(left + DeskMargin, top + DeskMargin, content.Width - 2 * DeskMargin, content.Height - 2 * DeskMargin);
            using (var shadow = new SolidBrush(Color.FromArgb(96, 0, 0, 0)))
            {
                g.FillRectangle(shadow, page.X + 3, page.Y + 3, page.Width, page.Height);
            }
            g.FillRectangle(Brushes.White, page);
            if (renderFunction == null) return;

            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            try
            {
                g.SetClip(page);
                g.TranslateTransform(page.X, page.Y);
                g.ScaleTransform(Scale, canvas.DpiY / 72f * zoomPercent / 100f);
                renderFunction(XGraphics.FromGraphics(g, pageSize));
            }
            catch (Exception exception)
            {
                g.Restore(state);
                state = g.Save();
                g.DrawString(exception.Message, Font, Brushes.DarkRed, new RectangleF(page.X + 4, page.Y + 4, page.Width - 8, page.Height - 8));
            }
            finally
            {
                g.Restore(state);
            }
        }

        /// <summary>
        /// The surface the page is painted on.
        /// </summary>
        private sealed class PageCanvas : Control
        {
            private readonly PagePreview owner;

            public PageCanvas(PagePreview owner)
            {
                this.owner = owner;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            }

            public float DpiX
            {
                get
                {
                    if (!IsHandleCreated) return 96f;
                    using (Graphics g = CreateGraphics()) return g.DpiX;
                }
            }

            public float DpiY
            {
                get
                {
                    if (!IsHandleCreated) return 96f;
                    using (Graphics g = CreateGraphics()) return g.DpiY;
                }
            }

            protected override void OnHandleCreated(EventArgs e)
            {
                base.OnHandleCreated(e);
                owner.LayoutPage();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                owner.PaintPage(e.Graphics);
            }
        }
    }
}
