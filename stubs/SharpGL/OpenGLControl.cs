// Stand-in for SharpGL's OpenGLControl (SharpGL.WinForms.dll): a control that draws with
// OpenGL. It is OpenTK's GLControl (so mouse, keyboard and focus reach it directly) and raises
// OpenGLDraw on every paint with its context current, then swaps the buffers; DrawToBitmap
// gives the drawn scene, read back from GL.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using OpenTK.Graphics;

namespace SharpGL
{
    /// <summary>
    /// Handler of OpenGLControl.OpenGLDraw.
    /// </summary>
    public delegate void RenderEventHandler(object sender, RenderEventArgs args);

    /// <summary>
    /// Arguments of OpenGLDraw: the GDI+ surface of the paint that triggered the draw.
    /// </summary>
    public class RenderEventArgs : EventArgs
    {
        public RenderEventArgs(System.Drawing.Graphics graphics)
        {
            Graphics = graphics;
        }

        public System.Drawing.Graphics Graphics { get; }
    }

    /// <summary>
    /// A GL control in SharpGL's shape: an OpenGL object for the calls, OpenGLDraw raised on each
    /// paint, and a redraw timer when RenderTrigger is TimerBased.
    /// </summary>
    public class OpenGLControl : OpenTK.GLControl, ISupportInitialize
    {
        private static readonly Dictionary<IntPtr, OpenGLControl> byContext = new Dictionary<IntPtr, OpenGLControl>();

        private readonly Timer redrawTimer = new Timer();
        private RenderTrigger renderTrigger = RenderTrigger.TimerBased;
        private int frameRate = 20;
        private bool initializing;

        public OpenGLControl()
        {
            OpenGL = new OpenGL(this);
            redrawTimer.Tick += (s, e) => Invalidate();
            UpdateTimer();
        }

        /// <summary>
        /// The GL calls of this control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpenGL OpenGL { get; }

        /// <summary>
        /// Raised on each paint, with this control's context current and the viewport set to
        /// the control; the buffers are swapped after the handlers return.
        /// </summary>
        public event RenderEventHandler OpenGLDraw;

        /// <summary>
        /// The version asked for. OpenTK gives the driver's compatibility context, which covers
        /// every version listed (Mesa's is 4.5).
        /// </summary>
        public Version.OpenGLVersion OpenGLVersion { get; set; } = Version.OpenGLVersion.OpenGL2_1;

        /// <summary>
        /// Kept as set; the context is always made on the control's own window.
        /// </summary>
        public RenderContextType RenderContextType { get; set; } = RenderContextType.NativeWindow;

        /// <summary>
        /// Whether to show the frame rate (SharpGL draws it over the scene; here nothing is drawn).
        /// </summary>
        public bool DrawFPS { get; set; }

        /// <summary>
        /// Redraws per second while RenderTrigger is TimerBased; 0 stops the timer.
        /// </summary>
        public int FrameRate
        {
            get => frameRate;
            set { frameRate = value; UpdateTimer(); }
        }

        /// <summary>
        /// TimerBased redraws FrameRate times a second; Manual redraws only when invalidated.
        /// </summary>
        public RenderTrigger RenderTrigger
        {
            get => renderTrigger;
            set { renderTrigger = value; UpdateTimer(); }
        }

        /// <summary>
        /// The OpenTK handle of this control's context, or zero before the window exists.
        /// </summary>
        internal IntPtr ContextHandle
        {
            get
            {
                if (!IsHandleCreated || !(Context is IGraphicsContextInternal context)) return IntPtr.Zero;
                return (IntPtr)context.Context;
            }
        }

        /// <summary>
        /// Makes this control's context current; the context exists once the window does.
        /// </summary>
        public new void MakeCurrent()
        {
            if (!IsHandleCreated || Context == null)
            {
                throw new InvalidOperationException("The OpenGL context of " + Name + " does not exist yet (the control has no window).");
            }
            base.MakeCurrent();
        }

        /// <summary>
        /// The control whose context has this handle, for Win32.wglMakeCurrent.
        /// </summary>
        internal static OpenGLControl FromContextHandle(IntPtr handle)
        {
            lock (byContext)
            {
                return byContext.TryGetValue(handle, out OpenGLControl control) ? control : null;
            }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            UpdateTimer();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            IntPtr handle = ContextHandle;
            if (handle != IntPtr.Zero)
            {
                lock (byContext) byContext[handle] = this;
            }
            UpdateTimer();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            IntPtr handle = ContextHandle;
            if (handle != IntPtr.Zero)
            {
                lock (byContext) byContext.Remove(handle);
            }
            redrawTimer.Stop();
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (DesignMode || Context == null) return;
            base.MakeCurrent();
            OpenTK.Graphics.OpenGL.GL.Viewport(0, 0, Math.Max(Width, 1), Math.Max(Height, 1));
            OpenGLDraw?.Invoke(this, new RenderEventArgs(e.Graphics));
            SwapBuffers();
        }

        /// <summary>
        /// The drawn scene, as SharpGL's control gives a bitmap: the scene is drawn (OpenGLDraw
        /// with this control's context current) and its pixels read into the bitmap.
        /// </summary>
        public new void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            DrawToBitmap(this, () => OpenGLDraw?.Invoke(this, new RenderEventArgs(null)), bitmap, targetBounds);
        }

        /// <summary>
        /// Draws a GL control's scene over the whole control with its context current, reads the
        /// pixels back and puts them into the bitmap at the target's corner, clipped to the
        /// target. GL counts rows from the bottom, so the rows are flipped.
        /// </summary>
        public static void DrawToBitmap(OpenTK.GLControl control, System.Action draw, Bitmap bitmap, Rectangle targetBounds)
        {
            int width = Math.Max(control.Width, 1), height = Math.Max(control.Height, 1);
            control.MakeCurrent();
            OpenTK.Graphics.OpenGL.GL.Viewport(0, 0, width, height);
            draw();
            OpenTK.Graphics.OpenGL.GL.Finish();
            using (Bitmap image = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                // 24-bit rows are padded to four bytes, as GL packs them by default.
                BitmapData data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.PackAlignment, 4);
                OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Back);
                OpenTK.Graphics.OpenGL.GL.ReadPixels(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, data.Scan0);
                image.UnlockBits(data);
                image.RotateFlip(RotateFlipType.RotateNoneFlipY);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.SetClip(targetBounds);
                    graphics.DrawImageUnscaled(image, targetBounds.X, targetBounds.Y);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                redrawTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void UpdateTimer()
        {
            bool run = !initializing && !DesignMode && IsHandleCreated && renderTrigger == RenderTrigger.TimerBased && frameRate > 0;
            if (run)
            {
                redrawTimer.Interval = Math.Max(1, 1000 / frameRate);
                redrawTimer.Start();
            }
            else
            {
                redrawTimer.Stop();
            }
        }
    }
}
