using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using View = BELRORO.Views.View;
using GlmNet;
using SharpGL.Shaders;
using SharpGL.VertexBuffers;

namespace BELRORO.Controls
{
    /// <summary>
    /// Base of the SharpGL-drawn scenes (the point cloud scene and the simple cross section). It
    /// keeps the camera of an orthographic plan view and the vertex-buffer dictionaries the
    /// scenes draw from. Vertices are uploaded with X/Y relative to ModelBounds.Center and Z as
    /// is; LastX/LastY is the pan offset of the view centre from the model centre and
    /// -projZoomLevel the view width in model units. A buffer list holds the vertex array at [0]
    /// and the vertex count at [3] (the layout MainWindow.LoadBufferToDictionary writes).
    /// Subclasses add their own camera modes by overriding the virtual members.
    /// </summary>
    public class Scene : SharpGL.OpenGLControl
    {
        #region Model and geometry

        /// <summary>
        /// Which of the view's scenes this is; the settings pick colours and sizes by it.
        /// </summary>
        public SceneType Type { get; set; } = SceneType.DEFAULT;

        /// <summary>
        /// The view that owns the scene; its Geometry holds the user's lines, points and zones.
        /// </summary>
        public View ParentView { get; set; }

        /// <summary>
        /// Bounds of the data shown; their centre is the origin of the uploaded vertices.
        /// </summary>
        public Bounds ModelBounds { get; set; } = new Bounds();

        /// <summary>
        /// The bounds given at the last reset, kept for overlays drawn above everything.
        /// </summary>
        public Bounds MaxBounds { get; set; } = new Bounds();

        /// <summary>
        /// The line being drawn (measuring line, section line, new user line).
        /// </summary>
        public Line TempLine { get; set; } = new Line();

        /// <summary>
        /// The polygon being drawn for a selection or deselection zone.
        /// </summary>
        public ZonePolygon SelectionPolygon { get; set; } = new ZonePolygon();

        public bool ShowPolygon { get; set; }
        public bool ShowZoomWindow { get; set; }
        public bool ShowCrossSectionAssist { get; set; }

        /// <summary>
        /// Number of points currently loaded into the point buffers.
        /// </summary>
        public int Points { get; set; }

        #endregion

        #region Buffers

        public Dictionary<string, List<object>> PointBuffers = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> LineToolBuffers = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> OneTimeBuffers = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> ZoneBorderBuffers = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> CodedPointBuffers = new Dictionary<string, List<object>>();

        /// <summary>
        /// Program for position + RGB vertex buffers, created by the subclass once its context
        /// exists.
        /// </summary>
        protected ShaderProgram rgbShader;

        #endregion

        #region Camera

        /// <summary>
        /// Control size in pixels at the last Initialize, and their ratio.
        /// </summary>
        protected float w = 1, h = 1, aspect = 1;

        /// <summary>
        /// The negative view width that shows the whole model.
        /// </summary>
        protected float StartZoom = -1;

        /// <summary>
        /// Negative view width in use; projCurZoom is its negation.
        /// </summary>
        protected float projZoomLevel = -1;
        protected float projCurZoom = 1;

        /// <summary>
        /// Camera height (curZoom) and its negation, kept at least one unit above the model.
        /// </summary>
        protected float ZoomLevel = -1;
        protected float curZoom = 1;

        /// <summary>
        /// Pan offset of the view centre from the model centre.
        /// </summary>
        public float LastX;
        public float LastY;

        /// <summary>
        /// Movement of the last pan step in model units.
        /// </summary>
        protected float lookOffsetX;
        protected float lookOffsetY;

        /// <summary>
        /// Mouse position a rotation drag is measured from.
        /// </summary>
        protected int mouseStartX;
        protected int mouseStartY;

        /// <summary>
        /// Heading and vertical look angle for the perspective camera modes.
        /// </summary>
        public double Theta;
        public double Phi = Math.PI / 2;

        /// <summary>
        /// Chainage of the camera while driving along the alignment.
        /// </summary>
        public double curCh;

        public mat4 ProjectionMatrix { get; set; }
        public mat4 ViewMatrix { get; set; }

        /// <summary>
        /// Projection times view, the matrix the shaders take as "worldMatrix".
        /// </summary>
        public mat4 WorldMatrix => ProjectionMatrix * ViewMatrix;

        #endregion

        public Scene()
        {
            ProjectionMatrix = glm.ortho(-0.5f, 0.5f, -0.5f, 0.5f, -1000f, 100000f);
            ViewMatrix = glm.lookAt(new vec3(0, 0, 1), new vec3(0, 0, 0), new vec3(0, 1, 0));
        }

        #region Set-up and drawing

        /// <summary>
        /// Sizes the plan view to the control and the bounds. A reset starts again from the whole
        /// model centred; updateZoom refits the zoom to the bounds; otherwise the user's zoom and
        /// pan are kept.
        /// </summary>
        public virtual void Initialize(Bounds bounds, bool reset = false, bool updateZoom = false)
        {
            if (bounds == null) return;
            w = Math.Max(Width, 1);
            h = Math.Max(Height, 1);
            if (reset)
            {
                ResetValues();
                MaxBounds = bounds.Copy();
            }
            ModelBounds = bounds;
            if (reset || updateZoom)
            {
                StartZoom = FitZoom(bounds);
                projZoomLevel = StartZoom;
                projCurZoom = -projZoomLevel;
                SetCameraHeight();
            }
            aspect = w / h;
            UpdatePlanMatrices();
        }

        /// <summary>
        /// Draws one frame: clears to the scene's background colour and draws the point buffers
        /// as points and the line-tool buffers as line strips. Subclasses draw their own layers.
        /// </summary>
        public virtual void Draw()
        {
            lock (Program.MainForm.DrawLock)
            {
                OpenGL.MakeCurrent();
                var background = Type == SceneType.CROSSSECTION
                    ? ApplicationSettings.Section.BackgroundColor
                    : ApplicationSettings.PointCloud.GetBackgroundColor(Type);
                OpenGL.ClearColor(background.R / 255.0f, background.G / 255.0f, background.B / 255.0f, 0.0f);
                OpenGL.Clear(SharpGL.OpenGL.GL_COLOR_BUFFER_BIT | SharpGL.OpenGL.GL_DEPTH_BUFFER_BIT);
                if (rgbShader == null) return;

                rgbShader.Bind(OpenGL);
                rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                OpenGL.Enable(SharpGL.OpenGL.GL_DEPTH_TEST);
                foreach (List<object> buffer in PointBuffers.Values)
                {
                    DrawBuffer(buffer, SharpGL.OpenGL.GL_POINTS);
                }
                foreach (List<object> buffer in LineToolBuffers.Values)
                {
                    DrawBuffer(buffer, SharpGL.OpenGL.GL_LINE_STRIP);
                }
                rgbShader.Unbind(OpenGL);
            }
        }

        private void DrawBuffer(List<object> buffer, uint mode)
        {
            if (buffer == null || buffer.Count < 4) return;
            if (!(buffer[0] is VertexBufferArray vertexBufferArray)) return;
            vertexBufferArray.Bind(OpenGL);
            OpenGL.DrawArrays(mode, 0, (int)buffer[3]);
            vertexBufferArray.Unbind(OpenGL);
        }

        /// <summary>
        /// Empties the scene: every buffer is released, the line and polygon being drawn are
        /// dropped and the camera goes back to the centred plan view.
        /// </summary>
        public virtual void CloseScene()
        {
            foreach (var buffers in new[] { PointBuffers, LineToolBuffers, OneTimeBuffers, ZoneBorderBuffers, CodedPointBuffers })
            {
                foreach (string key in buffers.Keys.ToList())
                {
                    Program.MainForm.UnloadBufferFromDictionary(this, buffers, key);
                }
                buffers.Clear();
            }
            TempLine = new Line();
            SelectionPolygon = new ZonePolygon();
            ShowPolygon = false;
            ShowZoomWindow = false;
            ShowCrossSectionAssist = false;
            Points = 0;
            ResetValues();
            Invalidate();
        }

        /// <summary>
        /// Clears the pan offset, the drag state and the look angles.
        /// </summary>
        public virtual void ResetValues()
        {
            LastX = 0;
            LastY = 0;
            lookOffsetX = 0;
            lookOffsetY = 0;
            mouseStartX = 0;
            mouseStartY = 0;
            Theta = 0;
            Phi = Math.PI / 2;
        }

        /// <summary>
        /// Back to the plan view of the whole model.
        /// </summary>
        public virtual void Reset()
        {
            Initialize(ModelBounds, true);
            Invalidate();
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Multiplies the view width by the factor: below 1 zooms in (-200 × 0.8 shows 160 units).
        /// </summary>
        public virtual void Zoom(float zoom)
        {
            if (zoom <= 0) return;
            projZoomLevel *= zoom;
            projCurZoom = -projZoomLevel;
            SetCameraHeight();
            aspect = w / h;
            UpdatePlanMatrices();
            Invalidate();
        }

        /// <summary>
        /// Zooms to a dragged screen rectangle: its centre becomes the view centre and the larger
        /// of its width and its aspect-scaled height the view width.
        /// </summary>
        public virtual void ZoomToWindow(float startX, float startY, float endX, float endY)
        {
            float worldPerPixel = -(projZoomLevel / w);
            float xMin = ((startX - w / 2) * worldPerPixel) + LastX;
            float xMax = ((endX - w / 2) * worldPerPixel) + LastX;
            float yMin = -((startY - h / 2) * worldPerPixel) + LastY;
            float yMax = -((endY - h / 2) * worldPerPixel) + LastY;

            float width = (float)Math.Max(Math.Abs(xMax - xMin), Math.Abs(yMax - yMin) * (w / h));
            // A click without a drag would give a zero-wide view.
            if (width <= 0) return;

            LastX = (xMin + xMax) / 2.0f;
            LastY = (yMin + yMax) / 2.0f;
            projZoomLevel = -width;
            projCurZoom = width;
            SetCameraHeight();
            UpdatePlanMatrices();
            Invalidate();
        }

        /// <summary>
        /// Moves the view by a mouse movement in pixels so the content follows the cursor; both
        /// axes use the horizontal scale.
        /// </summary>
        public virtual void Pan(float moveX, float moveY)
        {
            float worldPerPixel = -projZoomLevel / w;
            lookOffsetX = -(moveX * worldPerPixel);
            lookOffsetY = -(moveY * worldPerPixel);
            LastX += lookOffsetX;
            LastY += lookOffsetY;
            UpdatePlanMatrices();
            Invalidate();
        }

        /// <summary>
        /// End of a pan drag.
        /// </summary>
        public virtual void PanFinal()
        {
            Invalidate();
        }

        /// <summary>
        /// Rebuilds the matrices from the stored camera state.
        /// </summary>
        public virtual void UpdateRotation()
        {
            UpdatePlanMatrices();
            Invalidate();
        }

        /// <summary>
        /// A plan-only scene does not rotate; the drag position is kept so the next drag step is
        /// measured from here.
        /// </summary>
        public virtual void DoRotation(MouseEventArgs e)
        {
            mouseStartX = e.X;
            mouseStartY = e.Y;
        }

        /// <summary>
        /// Centres the view on the model coordinates given, keeping the zoom.
        /// </summary>
        public virtual void MoveToLocation(double x, double y)
        {
            Point3D center = ModelBounds.Center;
            LastX = (float)(x - center.X);
            LastY = (float)(y - center.Y);
            UpdatePlanMatrices();
            Invalidate();
        }

        #endregion

        #region Picking

        /// <summary>
        /// The model point under a screen position in plan view, at the top of the model.
        /// </summary>
        public virtual CloudPoint GetPointFromScreenPoint(int screenX, int screenY)
        {
            float worldPerPixel = -(projZoomLevel / w);
            Point3D center = ModelBounds.Center;
            double x = (screenX - w / 2.0) * worldPerPixel + LastX + center.X;
            // Screen Y grows downward.
            double y = -((screenY - h / 2.0) * worldPerPixel) + LastY + center.Y;
            return new CloudPoint(x, y, TopZ);
        }

        /// <summary>
        /// The vertical ray through the model under a screen position, from the top of the model
        /// to its bottom.
        /// </summary>
        public virtual Ray GetRayFromScreenPoint(int screenX, int screenY)
        {
            CloudPoint point = GetPointFromScreenPoint(screenX, screenY);
            Ray ray = new Ray();
            ray.Origin = new Point3D(point.X, point.Y, TopZ);
            ray.End = new Point3D(point.X, point.Y, BottomZ);
            ray.Direction = ray.End - ray.Origin;
            return ray;
        }

        /// <summary>
        /// Window coordinates (origin bottom-left, depth 0..1) back to model space through the
        /// inverse of projection × model, as gluUnProject does.
        /// </summary>
        public static vec3 UnProject(vec3 win, mat4 model, mat4 proj, vec4 viewport)
        {
            double[] m = Multiply(proj.to_array(), model.to_array());
            double[] inverse = Invert(m);
            if (inverse == null) return new vec3(0, 0, 0);

            double nx = (win.x - viewport.x) / viewport.z * 2.0 - 1.0;
            double ny = (win.y - viewport.y) / viewport.w * 2.0 - 1.0;
            double nz = win.z * 2.0 - 1.0;

            // Column-major: element (row r, column c) is at c * 4 + r.
            double ox = inverse[0] * nx + inverse[4] * ny + inverse[8] * nz + inverse[12];
            double oy = inverse[1] * nx + inverse[5] * ny + inverse[9] * nz + inverse[13];
            double oz = inverse[2] * nx + inverse[6] * ny + inverse[10] * nz + inverse[14];
            double ow = inverse[3] * nx + inverse[7] * ny + inverse[11] * nz + inverse[15];
            if (ow == 0) return new vec3(0, 0, 0);
            return new vec3((float)(ox / ow), (float)(oy / ow), (float)(oz / ow));
        }

        #endregion

        #region Drawing tools

        /// <summary>
        /// Adds the clicked plan point to the line being drawn and reloads its buffer.
        /// </summary>
        public virtual void AddLinePoint(MouseEventArgs e, string key)
        {
            if (TempLine == null) TempLine = new Line();
            CloudPoint point = GetPointFromScreenPoint(e.X, e.Y);
            TempLine.Points.Add(new Point3D(point.X, point.Y, point.Z));
            LoadLineBuffer(LineToolBuffers, key, TempLine.Points, null);
            Invalidate();
        }

        /// <summary>
        /// Shows the line being drawn with a last segment to the cursor.
        /// </summary>
        public virtual void AddLineRubberBand(MouseEventArgs e, string key)
        {
            if (TempLine == null || TempLine.Points.Count == 0) return;
            CloudPoint point = GetPointFromScreenPoint(e.X, e.Y);
            LoadLineBuffer(LineToolBuffers, key, TempLine.Points, new Point3D(point.X, point.Y, point.Z));
            Invalidate();
        }

        /// <summary>
        /// Adds a coded point at the clicked plan position to the view's geometry.
        /// </summary>
        public virtual void AddPoint(MouseEventArgs e)
        {
            if (ParentView == null) return;
            CloudPoint point = GetPointFromScreenPoint(e.X, e.Y);
            CodedPoint newPoint = new CodedPoint(point.X, point.Y, point.Z, 0, 0, 0, "", 0.2f);
            newPoint.SetID(ParentView.Geometry.Points.Count);
            ParentView.Geometry.Points.Add(newPoint);
            ParentView.SavedUserData = false;
            (ParentView as IPointCloudView)?.AddPointToScene(newPoint);
            Invalidate();
        }

        /// <summary>
        /// Adds the clicked plan point to the selection polygon and shows it.
        /// </summary>
        public virtual void AddPolygonPoint(MouseEventArgs e, string key)
        {
            if (SelectionPolygon == null) SelectionPolygon = new ZonePolygon();
            CloudPoint point = GetPointFromScreenPoint(e.X, e.Y);
            SelectionPolygon.Points.Add(new Point3D(point.X, point.Y, point.Z));
            ShowPolygon = true;
            LoadLineBuffer(OneTimeBuffers, key, SelectionPolygon.Points, null);
            Invalidate();
        }

        /// <summary>
        /// Shows the polygon being drawn with a last edge to the cursor, until it is closed.
        /// </summary>
        public virtual void AddPolygonRubberBand(MouseEventArgs e, string key)
        {
            if (SelectionPolygon == null || SelectionPolygon.RemovedDuplicated || SelectionPolygon.Points.Count == 0) return;
            CloudPoint point = GetPointFromScreenPoint(e.X, e.Y);
            LoadLineBuffer(OneTimeBuffers, key, SelectionPolygon.Points, new Point3D(point.X, point.Y, point.Z));
            Invalidate();
        }

        /// <summary>
        /// Turns the polygon drawn into a selection (or deselection) zone of the view and starts
        /// a new polygon.
        /// </summary>
        public virtual void FinalizePolygonSelection(MouseEventArgs e, string key, bool isDeselect)
        {
            if (SelectionPolygon == null || SelectionPolygon.Points.Count < 3) return;
            ZonePolygon zone = new ZonePolygon();
            foreach (Point2D point in SelectionPolygon.Points)
            {
                // Zones are tested in plan only.
                zone.Points.Add(new Point3D(point.X, point.Y, 0));
            }
            zone.CalculateBounds(ModelBounds);
            zone.IsDeselectionZone = isDeselect;
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, key);
            if (ParentView is IPointCloudView pointCloudView)
            {
                pointCloudView.AddZoneToScene(zone);
            }
            else if (ParentView != null)
            {
                if (isDeselect) ParentView.Geometry.DeselectionZones.Add(zone);
                else ParentView.Geometry.SelectionZones.Add(zone);
                ParentView.SavedUserData = false;
            }
            SelectionPolygon = new ZonePolygon();
            ShowPolygon = false;
            Invalidate();
        }

        /// <summary>
        /// Reports the plan point under the cursor to the view as its current point.
        /// </summary>
        public virtual void SelectPoint(MouseEventArgs e, bool showPopup = false)
        {
            CloudPoint point = GetPointFromScreenPoint(e.X, e.Y);
            (ParentView as IPointCloudView)?.UpdateCurrentPoint(point.X, point.Y, point.Z, 0, 0, 0, false, "", showPopup);
        }

        /// <summary>
        /// Drags a handle of the section line: hook 0 moves its start to the cursor, hook 1 its
        /// end and hook 2 the whole line so that its centre follows the cursor.
        /// </summary>
        public virtual void RedrawSection(MouseEventArgs e, string key, int hookID)
        {
            if (TempLine == null || TempLine.Points.Count < 2) return;
            CloudPoint cursor = GetPointFromScreenPoint(e.X, e.Y);
            Point3D start = TempLine.Points.First();
            Point3D end = TempLine.Points.Last();
            if (hookID == 0)
            {
                start = new Point3D(cursor.X, cursor.Y, start.Z);
            }
            else if (hookID == 1)
            {
                end = new Point3D(cursor.X, cursor.Y, end.Z);
            }
            else if (hookID == 2)
            {
                double dx = cursor.X - (start.X + end.X) / 2.0;
                double dy = cursor.Y - (start.Y + end.Y) / 2.0;
                start = new Point3D(start.X + dx, start.Y + dy, start.Z);
                end = new Point3D(end.X + dx, end.Y + dy, end.Z);
            }
            else
            {
                return;
            }
            TempLine.Points = new List<Point3D> { start, end };
            Point3D center = new Point3D((start.X + end.X) / 2.0, (start.Y + end.Y) / 2.0, (start.Z + end.Z) / 2.0);
            DrawSectionPoints(start, end, center);
            Invalidate();
        }

        /// <summary>
        /// Shows the section line from start to end (just its start while only that is known).
        /// </summary>
        public virtual void DrawSectionPoints(Point3D start, Point3D end, Point3D center)
        {
            if (start == null)
            {
                Program.MainForm.UnloadBufferFromDictionary(this, LineToolBuffers, "tLine");
                return;
            }
            var points = new List<Point3D> { start };
            if (end != null) points.Add(end);
            LoadLineBuffer(LineToolBuffers, "tLine", points, null);
            Invalidate();
        }

        /// <summary>
        /// Loads points (plus an optional cursor point) as one buffer in the TempLine colour,
        /// X/Y relative to the model centre and drawn at the top of the model.
        /// </summary>
        private void LoadLineBuffer<T>(Dictionary<string, List<object>> buffers, string key, List<T> points, Point3D extra) where T : Point2D
        {
            int count = points.Count + (extra != null ? 1 : 0);
            if (count == 0) return;
            float[] vertices = new float[count * 3];
            float[] colours = new float[count * 3];
            Point3D center = ModelBounds.Center;
            float z = (float)TopZ;
            var colour = TempLine?.Color ?? System.Drawing.Color.Black;
            int i = 0;
            foreach (Point2D point in points.Cast<Point2D>().Concat(extra != null ? new Point2D[] { extra } : new Point2D[0]))
            {
                vertices[i] = (float)(point.X - center.X);
                vertices[i + 1] = (float)(point.Y - center.Y);
                vertices[i + 2] = z;
                colours[i] = colour.R / 255.0f;
                colours[i + 1] = colour.G / 255.0f;
                colours[i + 2] = colour.B / 255.0f;
                i += 3;
            }
            Program.MainForm.LoadBufferToDictionary(this, buffers, key, vertices, colours);
        }

        #endregion

        #region Camera helpers

        /// <summary>
        /// Top and bottom of the model, 0 while the bounds hold no height.
        /// </summary>
        private double TopZ => ModelBounds.Max.Z >= ModelBounds.Min.Z ? ModelBounds.Max.Z : 0.0;
        private double BottomZ => ModelBounds.Max.Z >= ModelBounds.Min.Z ? ModelBounds.Min.Z : 0.0;

        /// <summary>
        /// Minus the larger of the bounds' width and aspect-scaled height.
        /// </summary>
        private float FitZoom(Bounds bounds)
        {
            double width = Math.Max(bounds.Max.X - bounds.Min.X, (bounds.Max.Y - bounds.Min.Y) * (w / h));
            if (!(width > 0) || double.IsInfinity(width)) width = 1;
            return -(float)width;
        }

        /// <summary>
        /// The camera sits at the view width above the model but never below one unit over its
        /// top.
        /// </summary>
        private void SetCameraHeight()
        {
            double top = TopZ;
            if (projCurZoom >= top)
            {
                ZoomLevel = projZoomLevel;
                curZoom = projCurZoom;
            }
            else
            {
                ZoomLevel = -(float)top - 1.0f;
                curZoom = (float)top + 1.0f;
            }
        }

        /// <summary>
        /// Orthographic plan projection of the current width and a camera looking straight down
        /// on the pan position with north up.
        /// </summary>
        private void UpdatePlanMatrices()
        {
            float top = PlanFocusHeight();
            ProjectionMatrix = glm.ortho(projZoomLevel / 2.0f, projCurZoom / 2.0f, projZoomLevel / 2.0f / aspect, projCurZoom / 2.0f / aspect, -1000f, 100000f);
            ViewMatrix = glm.lookAt(new vec3(LastX, LastY, curZoom), new vec3(LastX, LastY, top), new vec3(0, 1, 0));
        }

        private float PlanFocusHeight()
        {
            double top = TopZ;
            if (top >= curZoom) return curZoom - 1;
            return (float)top;
        }

        /// <summary>
        /// a × b for 4×4 matrices stored column-major.
        /// </summary>
        private static double[] Multiply(float[] a, float[] b)
        {
            var result = new double[16];
            for (int column = 0; column < 4; column++)
            {
                for (int row = 0; row < 4; row++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += (double)a[k * 4 + row] * b[column * 4 + k];
                    }
                    result[column * 4 + row] = sum;
                }
            }
            return result;
        }

        /// <summary>
        /// Inverse of a 4×4 matrix by Gauss-Jordan elimination with partial pivoting, or null when
        /// it is singular. The storage order is kept (the inverse of the transpose is the
        /// transpose of the inverse).
        /// </summary>
        private static double[] Invert(double[] m)
        {
            var a = new double[4, 8];
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    a[r, c] = m[r * 4 + c];
                }
                a[r, r + 4] = 1;
            }
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 4; r++)
                {
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
                }
                if (Math.Abs(a[pivot, col]) < 1e-300) return null;
                if (pivot != col)
                {
                    for (int c = 0; c < 8; c++)
                    {
                        double t = a[col, c]; a[col, c] = a[pivot, c]; a[pivot, c] = t;
                    }
                }
                double p = a[col, col];
                for (int c = 0; c < 8; c++) a[col, c] /= p;
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    double f = a[r, col];
                    if (f == 0) continue;
                    for (int c = 0; c < 8; c++) a[r, c] -= f * a[col, c];
                }
            }
            var result = new double[16];
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    result[r * 4 + c] = a[r, c + 4];
                }
            }
            return result;
        }

        #endregion
    }
}
