using System.Diagnostics;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Views;
using Xunit;

namespace BELRORO.Tests
{
    [Collection("Desk")]
    public class DtmViewShotTmp
    {
        [Fact]
        public void Shot()
        {
            Desk.Run(() =>
            {
                Desk.Start();
                var t = typeof(DtmViewJobTests);
                DTM model = (DTM)t.GetMethod("Ground", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { true, true, 0.0 });
                DTMView view = Program.MainForm.CreateNewDTMView(model);
                Program.MainForm.WindowState = FormWindowState.Maximized;
                Desk.Pump(1500);
                view.ToggleStringList(true);
                view.ToggleModelInfoWindow(true);
                view.DoToolBarAction(BELRORO.Services.Action.ZoomExtents);
                view.DoToolBarAction(BELRORO.Services.Action.SelectByPolygon);
                var scene = view.GetCurrentScene();
                var click = t.GetMethod("Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                click.Invoke(null, new object[] { scene, 15.0, 12.0, MouseButtons.Left });
                click.Invoke(null, new object[] { scene, 65.0, 12.0, MouseButtons.Left });
                click.Invoke(null, new object[] { scene, 65.0, 62.0, MouseButtons.Left });
                click.Invoke(null, new object[] { scene, 65.0, 62.0, MouseButtons.Right });
                scene.Invalidate();
                Desk.Pump(2000);
                System.Console.WriteLine("DIAG handle=" + scene.IsHandleCreated + " visible=" + scene.Visible + " size=" + scene.ClientSize + " ctx=" + (scene.Context != null) + " valid=" + model.Bounds.IsValid);
                System.EventHandler<System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs> h = (s, e) => System.Console.WriteLine("DIAG first chance " + e.Exception);
                System.AppDomain.CurrentDomain.FirstChanceException += h;
                scene.Draw();
                System.AppDomain.CurrentDomain.FirstChanceException -= h;
                var px = new byte[4];
                scene.MakeCurrent();
                OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);
                OpenTK.Graphics.OpenGL.GL.ReadPixels(scene.ClientSize.Width / 2, scene.ClientSize.Height / 2, 1, 1, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, px);
                System.Console.WriteLine("DIAG pixel " + string.Join(",", px) + " err=" + OpenTK.Graphics.OpenGL.GL.GetError() + " version=" + OpenTK.Graphics.OpenGL.GL.GetString(OpenTK.Graphics.OpenGL.StringName.Version));
                Process.Start("import", "-window root /tmp/dtmview-shot.png").WaitForExit();
                Program.MainForm.RemoveView(view, true);
            });
        }
    }
}
