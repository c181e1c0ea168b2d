// Stand-in for SharpGL.VertexBuffers (SharpGL.dll): a vertex array object and the vertex
// buffers bound into it, made and bound with OpenTK's GL in the current context.
using System;
using OpenTK.Graphics.OpenGL;

namespace SharpGL.VertexBuffers
{
    /// <summary>
    /// A vertex array object: Create makes it, Bind selects it (with the attribute buffers set
    /// while it was bound) for DrawArrays, Unbind deselects it.
    /// </summary>
    public class VertexBufferArray
    {
        /// <summary>
        /// The GL name of the vertex array (0 before Create).
        /// </summary>
        public uint VertexBufferArrayObject { get; private set; }

        public void Create(OpenGL gl)
        {
            GL.GenVertexArrays(1, out uint id);
            VertexBufferArrayObject = id;
        }

        public void Bind(OpenGL gl)
        {
            GL.BindVertexArray(VertexBufferArrayObject);
        }

        public void Unbind(OpenGL gl)
        {
            GL.BindVertexArray(0);
        }

        public void Delete(OpenGL gl)
        {
            if (VertexBufferArrayObject != 0)
            {
                GL.DeleteVertexArray(VertexBufferArrayObject);
                VertexBufferArrayObject = 0;
            }
        }
    }

    /// <summary>
    /// An array buffer feeding one vertex attribute of the bound vertex array.
    /// </summary>
    public class VertexBuffer
    {
        /// <summary>
        /// The GL name of the buffer (0 before Create).
        /// </summary>
        public uint VertexBufferObject { get; private set; }

        public void Create(OpenGL gl)
        {
            GL.GenBuffers(1, out uint id);
            VertexBufferObject = id;
        }

        public void Bind(OpenGL gl)
        {
            GL.BindBuffer(BufferTarget.ArrayBuffer, VertexBufferObject);
        }

        public void Unbind(OpenGL gl)
        {
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
        }

        /// <summary>
        /// Uploads rawData to this (bound) buffer and points attribute attributeIndex at it,
        /// stride floats per vertex (e.g. 3 for x, y, z; 4 for r, g, b, a).
        /// </summary>
        public void SetData(OpenGL gl, uint attributeIndex, float[] rawData, bool isNormalised, int stride)
        {
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(rawData.Length * sizeof(float)), rawData, BufferUsageHint.StaticDraw);
            GL.VertexAttribPointer(attributeIndex, stride, VertexAttribPointerType.Float, isNormalised, 0, IntPtr.Zero);
            GL.EnableVertexAttribArray(attributeIndex);
        }

        public void Delete(OpenGL gl)
        {
            if (VertexBufferObject != 0)
            {
                GL.DeleteBuffer(VertexBufferObject);
                VertexBufferObject = 0;
            }
        }
    }
}
