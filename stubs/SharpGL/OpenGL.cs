// Stand-in for SharpGL's OpenGL class (SharpGL.dll): the GL_* constants and the calls the
// point cloud scenes make, each handed on to OpenTK's GL for whichever context is current.
using System;
using OpenTK.Graphics.OpenGL;

namespace SharpGL
{
    /// <summary>
    /// The GL entry points of one OpenGLControl. Every call goes to the context that is current
    /// on the calling thread, as in SharpGL; MakeCurrent makes the owning control's context current.
    /// </summary>
    public class OpenGL
    {
        public const uint GL_POINTS = 0x0000;
        public const uint GL_LINES = 0x0001;
        public const uint GL_LINE_LOOP = 0x0002;
        public const uint GL_LINE_STRIP = 0x0003;
        public const uint GL_TRIANGLES = 0x0004;
        public const uint GL_TRIANGLE_STRIP = 0x0005;
        public const uint GL_TRIANGLE_FAN = 0x0006;
        public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const uint GL_COLOR_BUFFER_BIT = 0x00004000;
        public const uint GL_SRC_ALPHA = 0x0302;
        public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const uint GL_DEPTH_TEST = 0x0B71;
        public const uint GL_BLEND = 0x0BE2;

        private readonly OpenGLControl owner;

        internal OpenGL(OpenGLControl owner)
        {
            this.owner = owner;
            RenderContextProvider = new RenderContextProvider(owner);
        }

        /// <summary>
        /// The handles of the owning control's context and window.
        /// </summary>
        public RenderContextProvider RenderContextProvider { get; }

        /// <summary>
        /// Makes the owning control's context current on this thread.
        /// </summary>
        public void MakeCurrent()
        {
            owner.MakeCurrent();
        }

        public void Clear(uint mask)
        {
            GL.Clear((ClearBufferMask)mask);
        }

        public void ClearColor(float red, float green, float blue, float alpha)
        {
            GL.ClearColor(red, green, blue, alpha);
        }

        public void Enable(uint cap)
        {
            GL.Enable((EnableCap)cap);
        }

        public void Disable(uint cap)
        {
            GL.Disable((EnableCap)cap);
        }

        public void BlendFunc(uint sourceFactor, uint destinationFactor)
        {
            GL.BlendFunc((BlendingFactorSrc)sourceFactor, (BlendingFactorDest)destinationFactor);
        }

        public void DrawArrays(uint mode, int first, int count)
        {
            GL.DrawArrays((PrimitiveType)mode, first, count);
        }

        public void LineWidth(float width)
        {
            GL.LineWidth(width);
        }

        public void PointSize(float size)
        {
            GL.PointSize(size);
        }

        public void UseProgram(uint program)
        {
            GL.UseProgram(program);
        }

        public int GetUniformLocation(uint program, string name)
        {
            return GL.GetUniformLocation(program, name);
        }

        public void Uniform2(int location, float v0, float v1)
        {
            GL.Uniform2(location, v0, v1);
        }

        public void Uniform3(int location, float v0, float v1, float v2)
        {
            GL.Uniform3(location, v0, v1, v2);
        }

        /// <summary>
        /// Sets count column-major 4x4 matrices (16 floats each) on a uniform of the bound program.
        /// </summary>
        public void UniformMatrix4(int location, int count, bool transpose, float[] value)
        {
            GL.UniformMatrix4(location, count, transpose, value);
        }
    }

    /// <summary>
    /// The context and window handles of an OpenGLControl, as SharpGL's render context provider
    /// gives them: RenderContextHandle is the OpenTK context handle, DeviceContextHandle the
    /// window the context draws to.
    /// </summary>
    public class RenderContextProvider
    {
        private readonly OpenGLControl owner;

        internal RenderContextProvider(OpenGLControl owner)
        {
            this.owner = owner;
        }

        public IntPtr RenderContextHandle => owner.ContextHandle;

        public IntPtr DeviceContextHandle => owner.IsHandleCreated ? owner.Handle : IntPtr.Zero;
    }
}
