using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace BELRORO.Controls
{
    /// <summary>
    /// Shader plumbing shared by the scenes: the GLSL sources the program ships (looked up by file
    /// name, e.g. "UniformColor.vert") and the compile-and-link step for an OpenTK context.
    /// All vertex data follow one layout: attribute 0 holds x, y, z and attribute 1, when
    /// present, the colour (r, g, b or r, g, b, a in 0..1). "worldMatrix" is projection times
    /// view, so every shader computes worldMatrix * position.
    /// </summary>
    public static class OpenGLHelpers
    {
        /// <summary>
        /// The source of a shader by its file name. Throws for a name the program does not ship,
        /// so a typing slip shows up when the scene loads its shaders.
        /// </summary>
        public static string LoadShaderSource(string name)
        {
            if (name != null && Sources.TryGetValue(name, out string source))
            {
                return source;
            }
            throw new ArgumentException("Unknown shader source: " + name, nameof(name));
        }

        /// <summary>
        /// Compiles the stages and links them into a program in the control's context. Returns the
        /// program handle, or 0 when a stage fails to compile or the program fails to link (the
        /// GL log is written to the console), so callers can skip the draws that need it.
        /// </summary>
        public static int RegisterShaderProgram(GLControl control, string vertexSource, string fragmentSource, string geometrySource = null)
        {
            if (control != null && (control.Context == null || !control.Context.IsCurrent))
            {
                control.MakeCurrent();
            }

            var stages = new List<int>();
            try
            {
                int vertex = CompileStage(ShaderType.VertexShader, vertexSource);
                if (vertex == 0) return 0;
                stages.Add(vertex);

                int fragment = CompileStage(ShaderType.FragmentShader, fragmentSource);
                if (fragment == 0) return 0;
                stages.Add(fragment);

                if (!string.IsNullOrEmpty(geometrySource))
                {
                    int geometry = CompileStage(ShaderType.GeometryShader, geometrySource);
                    if (geometry == 0) return 0;
                    stages.Add(geometry);
                }

                int program = GL.CreateProgram();
                foreach (int stage in stages)
                {
                    GL.AttachShader(program, stage);
                }
                // The layout qualifiers fix these already; binding them too keeps drivers that
                // ignore the qualifiers on the same slots.
                GL.BindAttribLocation(program, 0, "in_position");
                GL.BindAttribLocation(program, 1, "in_color");
                GL.LinkProgram(program);

                GL.GetProgram(program, GetProgramParameterName.LinkStatus, out int linked);
                foreach (int stage in stages)
                {
                    GL.DetachShader(program, stage);
                }
                if (linked == 0)
                {
                    Console.WriteLine("Shader program link failed: " + GL.GetProgramInfoLog(program));
                    GL.DeleteProgram(program);
                    return 0;
                }
                return program;
            }
            finally
            {
                foreach (int stage in stages)
                {
                    GL.DeleteShader(stage);
                }
            }
        }

        /// <summary>
        /// As above, for a program without a geometry stage. The flag says whether a geometry
        /// stage is wanted; with only a vertex and a fragment source there is none to add.
        /// </summary>
        public static int RegisterShaderProgram(GLControl control, string vertexSource, string fragmentSource, bool useGeometryShader)
        {
            return RegisterShaderProgram(control, vertexSource, fragmentSource, (string)null);
        }

        private static int CompileStage(ShaderType type, string source)
        {
            int shader = GL.CreateShader(type);
            GL.ShaderSource(shader, source);
            GL.CompileShader(shader);
            GL.GetShader(shader, ShaderParameter.CompileStatus, out int compiled);
            if (compiled == 0)
            {
                Console.WriteLine(type + " compile failed: " + GL.GetShaderInfoLog(shader));
                GL.DeleteShader(shader);
                return 0;
            }
            return shader;
        }

        #region Sources

        private const string UniformColorVert = @"#version 330
layout(location = 0) in vec3 in_position;
uniform mat4 worldMatrix;
uniform vec3 offset;
void main()
{
    gl_Position = worldMatrix * vec4(in_position - offset, 1.0);
}
";

        private const string UniformColorFrag = @"#version 330
uniform vec4 in_Color;
out vec4 out_Color;
void main()
{
    out_Color = in_Color;
}
";

        // Triangles drawn as their three edges.
        private const string TriangleBorderVert = UniformColorVert;

        private const string TriangleBorderGeom = @"#version 330
layout(triangles) in;
layout(line_strip, max_vertices = 4) out;
void main()
{
    for (int i = 0; i < 3; i++)
    {
        gl_Position = gl_in[i].gl_Position;
        EmitVertex();
    }
    gl_Position = gl_in[0].gl_Position;
    EmitVertex();
    EndPrimitive();
}
";

        private const string TriangleBorderFrag = UniformColorFrag;

        // Each point becomes a circle outline of 'radius' model units around it.
        private const string Circle2DVert = @"#version 330
layout(location = 0) in vec3 in_position;
void main()
{
    gl_Position = vec4(in_position, 1.0);
}
";

        private const string Circle2DGeom = @"#version 330
layout(points) in;
layout(line_strip, max_vertices = 41) out;
uniform mat4 worldMatrix;
uniform float radius;
void main()
{
    vec4 centre = gl_in[0].gl_Position;
    for (int i = 0; i <= 40; i++)
    {
        float angle = 6.28318530718 * float(i) / 40.0;
        gl_Position = worldMatrix * (centre + vec4(radius * cos(angle), radius * sin(angle), 0.0, 0.0));
        EmitVertex();
    }
    EndPrimitive();
}
";

        private const string Circle2DFrag = UniformColorFrag;

        // Per-vertex colours (three or four components) with the scene offset.
        private const string OffsetRGBVert = @"#version 330
layout(location = 0) in vec3 in_position;
layout(location = 1) in vec4 in_color;
uniform mat4 worldMatrix;
uniform vec3 offset;
out vec4 pass_color;
void main()
{
    gl_Position = worldMatrix * vec4(in_position - offset, 1.0);
    pass_color = vec4(in_color.rgb, 1.0);
}
";

        private const string OffsetRGBFrag = @"#version 330
in vec4 pass_color;
out vec4 out_Color;
void main()
{
    out_Color = pass_color;
}
";

        private const string ShaderRGBVert = @"#version 330
layout(location = 0) in vec3 in_position;
layout(location = 1) in vec3 in_color;
uniform mat4 worldMatrix;
out vec4 pass_color;
void main()
{
    gl_Position = worldMatrix * vec4(in_position, 1.0);
    pass_color = vec4(in_color, 1.0);
}
";

        private const string ShaderRGBFrag = OffsetRGBFrag;

        // Overlays: transformed as usual, then put on the near plane so nothing hides them.
        private const string Shader2DVert = @"#version 330
layout(location = 0) in vec3 in_position;
layout(location = 1) in vec3 in_color;
uniform mat4 worldMatrix;
out vec4 pass_color;
void main()
{
    vec4 position = worldMatrix * vec4(in_position, 1.0);
    position.z = -position.w;
    gl_Position = position;
    pass_color = vec4(in_color, 1.0);
}
";

        private const string ShaderRGBAVert = @"#version 330
layout(location = 0) in vec3 in_position;
layout(location = 1) in vec4 in_color;
uniform mat4 worldMatrix;
out vec4 pass_color;
void main()
{
    gl_Position = worldMatrix * vec4(in_position, 1.0);
    pass_color = in_color;
}
";

        private const string ShaderRGBAFrag = OffsetRGBFrag;

        // Points kept only inside the section box: the quad poly1..poly4 in plan and min/max.
        private const string ClippingRGBVert = @"#version 330
layout(location = 0) in vec3 in_position;
layout(location = 1) in vec3 in_color;
out vec3 model_position;
out vec4 vertex_color;
void main()
{
    model_position = in_position;
    vertex_color = vec4(in_color, 1.0);
    gl_Position = vec4(in_position, 1.0);
}
";

        private const string ClippingRGBGeom = @"#version 330
layout(points) in;
layout(points, max_vertices = 1) out;
in vec3 model_position[];
in vec4 vertex_color[];
out vec4 pass_color;
uniform mat4 worldMatrix;
uniform vec2 poly1;
uniform vec2 poly2;
uniform vec2 poly3;
uniform vec2 poly4;
uniform vec3 min;
uniform vec3 max;
float side(vec2 a, vec2 b, vec2 p)
{
    return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
}
void main()
{
    vec3 p = model_position[0];
    if (p.z < min.z || p.z > max.z) return;
    float s1 = side(poly1, poly2, p.xy);
    float s2 = side(poly2, poly3, p.xy);
    float s3 = side(poly3, poly4, p.xy);
    float s4 = side(poly4, poly1, p.xy);
    bool inside = (s1 >= 0.0 && s2 >= 0.0 && s3 >= 0.0 && s4 >= 0.0) || (s1 <= 0.0 && s2 <= 0.0 && s3 <= 0.0 && s4 <= 0.0);
    if (!inside) return;
    gl_Position = worldMatrix * vec4(p, 1.0);
    pass_color = vertex_color[0];
    EmitVertex();
    EndPrimitive();
}
";

        private const string ClippingRGBFrag = OffsetRGBFrag;

        private static readonly Dictionary<string, string> Sources = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "UniformColor.vert", UniformColorVert },
            { "UniformColor.frag", UniformColorFrag },
            { "TriangleBorder.vert", TriangleBorderVert },
            { "TriangleBorder.geom", TriangleBorderGeom },
            { "TriangleBorder.frag", TriangleBorderFrag },
            { "Circle2D.vert", Circle2DVert },
            { "Circle2D.geom", Circle2DGeom },
            { "Circle2D.frag", Circle2DFrag },
            { "OffsetRGB.vert", OffsetRGBVert },
            { "OffsetRGB.frag", OffsetRGBFrag },
            { "ShaderRGB.vert", ShaderRGBVert },
            { "ShaderRGB.frag", ShaderRGBFrag },
            { "2DShader.vert", Shader2DVert },
            { "ShaderRGBA.vert", ShaderRGBAVert },
            { "ShaderRGBA.frag", ShaderRGBAFrag },
            { "ClippingRGB.vert", ClippingRGBVert },
            { "ClippingRGB.geom", ClippingRGBGeom },
            { "ClippingRGB.frag", ClippingRGBFrag },
        };

        #endregion
    }
}
