using System;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Controls;
using OpenTK.Graphics.OpenGL;
using View = BELRORO.Views.View;

namespace BELRORO.Tools
{
    /// <summary>
    /// A plain viewer of a set of models (the first is the foreground), as the input/output
    /// forms show them: the scene only, with a middle-button drag to pan and the wheel to zoom.
    /// </summary>
    public class BasicView : View
    {
        private readonly BasicScene basicScene;

        public BasicView()
        {
            basicScene = new BasicScene { Dock = DockStyle.Fill, Name = "basicScene" };
            Controls.Add(basicScene);
            Name = "BasicView";
        }

        public BasicScene GetCurrentBasicScene()
        {
            return basicScene;
        }

        /// <summary>
        /// Sets up the scene once the view has its container and the scene its models.
        /// </summary>
        public override void Initialize()
        {
            basicScene.InitializeShaders(this);
            basicScene.Paint += BasicScene_Paint;
            basicScene.MouseDown += BasicScene_MouseDown;
            basicScene.MouseMove += BasicScene_MouseMove;
            basicScene.MouseUp += BasicScene_MouseUp;
            basicScene.MouseWheel += BasicScene_MouseWheel;
            base.Initialize();
        }

        /// <summary>
        /// Frames the model; an empty model gets a small frame about the origin.
        /// </summary>
        public override void LoadForegroundModel(DTM model)
        {
            if (model == null) return;
            Bounds frame = model.Bounds != null && model.Bounds.IsValid ? model.Bounds : new Bounds(0, 0, 0, 0, 0, 0);
            basicScene.InitializeBounds(frame);
            basicScene.Invalidate();
        }

        private void BasicScene_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                lock (Program.MainForm.DrawLock)
                {
                    basicScene.MakeCurrent();
                    GL.Viewport(0, 0, basicScene.ClientSize.Width, basicScene.ClientSize.Height);
                }
            }
            catch (Exception) { }
            basicScene.Draw();
        }

        private void BasicScene_MouseDown(object sender, MouseEventArgs e)
        {
            basicScene.Focus();
            basicScene.MouseStartX = e.X;
            basicScene.MouseStartY = e.Y;
        }

        private void BasicScene_MouseMove(object sender, MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                basicScene.Pan(e);
                basicScene.Invalidate();
            }
            if (ViewContainer != null)
            {
                Point3D point = basicScene.GetPointFromScreenPoint(e.X, e.Y);
                if (point != null) ViewContainer.UpdateCoords(point.X, point.Y);
            }
        }

        private void BasicScene_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                basicScene.PanFinal();
                basicScene.Invalidate();
            }
        }

        private void BasicScene_MouseWheel(object sender, MouseEventArgs e)
        {
            basicScene.Zoom(e);
            basicScene.Invalidate();
        }
    }
}
