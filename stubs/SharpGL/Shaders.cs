// Stand-in for SharpGL.Shaders.ShaderProgram (SharpGL.dll): compiles and links a vertex and
// fragment shader with OpenTK's GL in the current context, binds it and sets its uniforms.
using System;
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;

namespace SharpGL.Shaders
{
    /// <summary>
    /// A linked GLSL program. Create compiles both stages and links them (throwing with the GL
    /// log when either fails); Bind/Unbind select it for the draws that follow.
    /// </summary>
    public class ShaderProgram
    {
        /// <summary>
        /// The GL name of the program (0 before Create).
        /// </summary>
        public uint ShaderProgramObject { get; private set; }

        /// <summary>
        /// Compiles and links the program. attributeLocations (may be null) binds attribute names
        /// to slots before the link.
        /// </summary>
        public void Create(OpenGL gl, string vertexShaderSource, string fragmentShaderSource, Dictionary<uint, string> attributeLocations)
        {
            int vertex = Compile(ShaderType.VertexShader, vertexShaderSource);
            int fragment;
            try
            {
                fragment = Compile(ShaderType.FragmentShader, fragmentShaderSource);
            }
            catch
            {
                GL.DeleteShader(vertex);
                throw;
            }

            int program = GL.CreateProgram();
            GL.AttachShader(program, vertex);
            GL.AttachShader(program, fragment);
            if (attributeLocations != null)
            {
                foreach (KeyValuePair<uint, string> location in attributeLocations)
                {
                    GL.BindAttribLocation((uint)program, location.Key, location.Value);
                }
            }
            GL.LinkProgram(program);
            GL.DetachShader(program, vertex);
            GL.DetachShader(program, fragment);
            GL.DeleteShader(vertex);
            GL.DeleteShader(fragment);
            ShaderProgramObject = (uint)program;
        }

        /// <summary>
        /// Binds an attribute name to a slot; as in GL, it takes effect at the program's next link
        /// (the shipped shaders fix their slots with layout qualifiers).
        /// </summary>
        public void BindAttributeLocation(OpenGL gl, uint location, string attribute)
        {
            GL.BindAttribLocation(ShaderProgramObject, location, attribute);
        }

        /// <summary>
        /// Throws when the program did not link, with the GL log.
        /// </summary>
        public void AssertValid(OpenGL gl)
        {
            if (ShaderProgramObject == 0)
            {
                throw new InvalidOperationException("The shader program has not been created.");
            }
            GL.GetProgram(ShaderProgramObject, GetProgramParameterName.LinkStatus, out int linked);
            if (linked == 0)
            {
                throw new InvalidOperationException("The shader program failed to link: " + GL.GetProgramInfoLog((int)ShaderProgramObject));
            }
        }

        public void Bind(OpenGL gl)
        {
            GL.UseProgram(ShaderProgramObject);
        }

        public void Unbind(OpenGL gl)
        {
            GL.UseProgram(0);
        }

        public int GetUniformLocation(OpenGL gl, string uniformName)
        {
            return GL.GetUniformLocation(ShaderProgramObject, uniformName);
        }

        /// <summary>
        /// Sets a mat4 uniform from 16 column-major floats (the program must be bound).
        /// </summary>
        public void SetUniformMatrix4(OpenGL gl, string uniformName, float[] m)
        {
            GL.UniformMatrix4(GetUniformLocation(gl, uniformName), 1, false, m);
        }

        public void Delete(OpenGL gl)
        {
            if (ShaderProgramObject != 0)
            {
                GL.DeleteProgram(ShaderProgramObject);
                ShaderProgramObject = 0;
            }
        }

        private static int Compile(ShaderType type, string source)
        {
            int shader = GL.CreateShader(type);
            GL.ShaderSource(shader, source ?? string.Empty);
            GL.CompileShader(shader);
            GL.GetShader(shader, ShaderParameter.CompileStatus, out int compiled);
            if (compiled == 0)
            {
                string log = GL.GetShaderInfoLog(shader);
                GL.DeleteShader(shader);
                throw new InvalidOperationException(type + " failed to compile: " + log);
            }
            return shader;
        }
    }
}
