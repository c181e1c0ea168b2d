// Stand-in for GlmNet (GlmNet.dll): vec3, vec4, mat4 and the glm matrix builders the scenes
// use, written out with GLM's conventions (column-major, right-handed, depth -1..1).
using System;

namespace GlmNet
{
    /// <summary>
    /// A 3-component float vector.
    /// </summary>
    public struct vec3
    {
        public float x;
        public float y;
        public float z;

        public vec3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public static vec3 operator +(vec3 a, vec3 b) => new vec3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static vec3 operator -(vec3 a, vec3 b) => new vec3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static vec3 operator -(vec3 a) => new vec3(-a.x, -a.y, -a.z);
        public static vec3 operator *(vec3 a, float s) => new vec3(a.x * s, a.y * s, a.z * s);
        public static vec3 operator *(float s, vec3 a) => a * s;

        public float[] to_array() => new[] { x, y, z };

        public override string ToString() => x + ", " + y + ", " + z;
    }

    /// <summary>
    /// A 4-component float vector (a matrix column, or a viewport x, y, width, height).
    /// </summary>
    public struct vec4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public vec4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public vec4(vec3 v, float w) : this(v.x, v.y, v.z, w)
        {
        }

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    case 3: return w;
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    case 3: w = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public static vec4 operator +(vec4 a, vec4 b) => new vec4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        public static vec4 operator *(vec4 a, float s) => new vec4(a.x * s, a.y * s, a.z * s, a.w * s);

        public float[] to_array() => new[] { x, y, z, w };

        public override string ToString() => x + ", " + y + ", " + z + ", " + w;
    }

    /// <summary>
    /// A 4x4 float matrix stored as four columns; m[c][r] is column c, row r. The default value
    /// is the zero matrix.
    /// </summary>
    public struct mat4
    {
        private vec4 c0, c1, c2, c3;

        /// <summary>
        /// A matrix with scale on the diagonal and zeros elsewhere.
        /// </summary>
        public mat4(float scale)
        {
            c0 = new vec4(scale, 0, 0, 0);
            c1 = new vec4(0, scale, 0, 0);
            c2 = new vec4(0, 0, scale, 0);
            c3 = new vec4(0, 0, 0, scale);
        }

        public mat4(vec4 a, vec4 b, vec4 c, vec4 d)
        {
            c0 = a;
            c1 = b;
            c2 = c;
            c3 = d;
        }

        public static mat4 identity() => new mat4(1);

        public vec4 this[int column]
        {
            get
            {
                switch (column)
                {
                    case 0: return c0;
                    case 1: return c1;
                    case 2: return c2;
                    case 3: return c3;
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (column)
                {
                    case 0: c0 = value; break;
                    case 1: c1 = value; break;
                    case 2: c2 = value; break;
                    case 3: c3 = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public float this[int column, int row]
        {
            get => this[column][row];
            set
            {
                vec4 col = this[column];
                col[row] = value;
                this[column] = col;
            }
        }

        /// <summary>
        /// The 16 elements column by column, as glUniformMatrix4 takes them untransposed.
        /// </summary>
        public float[] to_array()
        {
            return new[]
            {
                c0.x, c0.y, c0.z, c0.w,
                c1.x, c1.y, c1.z, c1.w,
                c2.x, c2.y, c2.z, c2.w,
                c3.x, c3.y, c3.z, c3.w
            };
        }

        public static mat4 operator *(mat4 a, mat4 b)
        {
            mat4 result = new mat4(0);
            for (int c = 0; c < 4; c++)
            {
                vec4 bc = b[c];
                result[c] = a.c0 * bc.x + a.c1 * bc.y + a.c2 * bc.z + a.c3 * bc.w;
            }
            return result;
        }

        public static vec4 operator *(mat4 m, vec4 v)
        {
            return m.c0 * v.x + m.c1 * v.y + m.c2 * v.z + m.c3 * v.w;
        }
    }

    /// <summary>
    /// GLM's matrix builders and vector helpers.
    /// </summary>
    public static class glm
    {
        public static float dot(vec3 a, vec3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static vec3 cross(vec3 a, vec3 b)
        {
            return new vec3(a.y * b.z - b.y * a.z, a.z * b.x - b.z * a.x, a.x * b.y - b.x * a.y);
        }

        public static vec3 normalize(vec3 v)
        {
            float length = (float)Math.Sqrt(dot(v, v));
            // A zero-length vector comes back unchanged in this stub; GlmNet divides by the zero
            // length and gives NaN components, so lookAt with up parallel to the view direction
            // also ends differently here.
            return length == 0 ? v : v * (1f / length);
        }

        public static float radians(float degrees) => degrees * (float)Math.PI / 180f;

        /// <summary>
        /// A view matrix for an eye at eye looking at center, with up giving the screen's up.
        /// </summary>
        public static mat4 lookAt(vec3 eye, vec3 center, vec3 up)
        {
            vec3 f = normalize(center - eye);
            vec3 s = normalize(cross(f, up));
            vec3 u = cross(s, f);

            mat4 result = mat4.identity();
            result[0, 0] = s.x;
            result[1, 0] = s.y;
            result[2, 0] = s.z;
            result[0, 1] = u.x;
            result[1, 1] = u.y;
            result[2, 1] = u.z;
            result[0, 2] = -f.x;
            result[1, 2] = -f.y;
            result[2, 2] = -f.z;
            result[3, 0] = -dot(s, eye);
            result[3, 1] = -dot(u, eye);
            result[3, 2] = dot(f, eye);
            return result;
        }

        /// <summary>
        /// An orthographic projection of the box left..right, bottom..top, -zNear..-zFar.
        /// </summary>
        public static mat4 ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            mat4 result = mat4.identity();
            result[0, 0] = 2f / (right - left);
            result[1, 1] = 2f / (top - bottom);
            result[2, 2] = -2f / (zFar - zNear);
            result[3, 0] = -(right + left) / (right - left);
            result[3, 1] = -(top + bottom) / (top - bottom);
            result[3, 2] = -(zFar + zNear) / (zFar - zNear);
            return result;
        }

        /// <summary>
        /// A perspective projection with vertical field of view fovy (radians).
        /// </summary>
        public static mat4 perspective(float fovy, float aspect, float zNear, float zFar)
        {
            float tanHalf = (float)Math.Tan(fovy / 2f);
            mat4 result = new mat4(0);
            result[0, 0] = 1f / (aspect * tanHalf);
            result[1, 1] = 1f / tanHalf;
            result[2, 2] = -(zFar + zNear) / (zFar - zNear);
            result[2, 3] = -1f;
            result[3, 2] = -(2f * zFar * zNear) / (zFar - zNear);
            return result;
        }

        /// <summary>
        /// A perspective projection with vertical field of view fov (radians) for a viewport of
        /// width by height.
        /// </summary>
        public static mat4 perspectiveFov(float fov, float width, float height, float zNear, float zFar)
        {
            float h = (float)(Math.Cos(0.5 * fov) / Math.Sin(0.5 * fov));
            float w = h * height / width;
            mat4 result = new mat4(0);
            result[0, 0] = w;
            result[1, 1] = h;
            result[2, 2] = -(zFar + zNear) / (zFar - zNear);
            result[2, 3] = -1f;
            result[3, 2] = -(2f * zFar * zNear) / (zFar - zNear);
            return result;
        }

        /// <summary>
        /// m followed by a rotation of angle radians about axis v.
        /// </summary>
        public static mat4 rotate(mat4 m, float angle, vec3 v)
        {
            float c = (float)Math.Cos(angle);
            float s = (float)Math.Sin(angle);
            vec3 axis = normalize(v);
            vec3 temp = axis * (1f - c);

            mat4 r = new mat4(0);
            r[0, 0] = c + temp.x * axis.x;
            r[0, 1] = temp.x * axis.y + s * axis.z;
            r[0, 2] = temp.x * axis.z - s * axis.y;
            r[1, 0] = temp.y * axis.x - s * axis.z;
            r[1, 1] = c + temp.y * axis.y;
            r[1, 2] = temp.y * axis.z + s * axis.x;
            r[2, 0] = temp.z * axis.x + s * axis.y;
            r[2, 1] = temp.z * axis.y - s * axis.x;
            r[2, 2] = c + temp.z * axis.z;

            mat4 result = new mat4(0);
            result[0] = m[0] * r[0, 0] + m[1] * r[0, 1] + m[2] * r[0, 2];
            result[1] = m[0] * r[1, 0] + m[1] * r[1, 1] + m[2] * r[1, 2];
            result[2] = m[0] * r[2, 0] + m[1] * r[2, 1] + m[2] * r[2, 2];
            result[3] = m[3];
            return result;
        }

        /// <summary>
        /// m followed by a translation by v.
        /// </summary>
        public static mat4 translate(mat4 m, vec3 v)
        {
            mat4 result = m;
            result[3] = m[0] * v.x + m[1] * v.y + m[2] * v.z + m[3];
            return result;
        }

        /// <summary>
        /// m followed by a scaling by v.
        /// </summary>
        public static mat4 scale(mat4 m, vec3 v)
        {
            mat4 result = m;
            result[0] = m[0] * v.x;
            result[1] = m[1] * v.y;
            result[2] = m[2] * v.z;
            return result;
        }
    }
}
