// Stand-in for SharpGL's Win32 wgl imports (SharpGL.dll): the current-context check and switch
// the scenes make, answered from OpenTK's GraphicsContext instead of opengl32.dll.
using System;
using OpenTK.Graphics;

namespace SharpGL
{
    public static class Win32
    {
        /// <summary>
        /// The handle of the context current on this thread (zero when none is).
        /// </summary>
        public static IntPtr wglGetCurrentContext()
        {
            return GraphicsContext.CurrentContext is IGraphicsContextInternal current ? (IntPtr)current.Context : IntPtr.Zero;
        }

        /// <summary>
        /// Makes the context with handle renderContext current (the device context is the
        /// control's window, which OpenTK already knows). A zero handle releases the current
        /// context. Returns false for a handle that belongs to no OpenGLControl.
        /// </summary>
        public static bool wglMakeCurrent(IntPtr deviceContext, IntPtr renderContext)
        {
            if (renderContext == IntPtr.Zero)
            {
                GraphicsContext.CurrentContext?.MakeCurrent(null);
                return true;
            }
            OpenGLControl control = OpenGLControl.FromContextHandle(renderContext);
            if (control == null) return false;
            control.MakeCurrent();
            return true;
        }
    }
}
