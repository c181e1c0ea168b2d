/*
 * Renders a point cloud and its overlays with OpenGL inside a scene control, and turns mouse and
 * camera input into view changes. Draw walks several buffer dictionaries and draws them in a fixed
 * order with three shader programs built by SetupShaders. In each entry, item 0 is a
 * VertexBufferArray and item 3 is the vertex count. The top-down, orbit, drive-through and
 * street-view camera modes share CameraPos, cameraFocus, the zoom fields and the LastX/LastY pan
 * offsets. Each camera method rebuilds ViewMatrix and ProjectionMatrix from that state and usually
 * ends with UpdateVisibleArea, which reports the visible region to the parent view. Picking
 * methods turn a screen position into a world point or ray, find a cloud point, and store the
 * temporary line, section markers, coded points or selection polygon back as buffers whose X and Y
 * are offsets from the model bounds' centre while Z stays absolute.
 */
using GlmNet;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Services;
using BELRORO.Modes;
using BELRORO.Services;
using SharpGL;
using SharpGL.Shaders;
using SharpGL.VertexBuffers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace BELRORO.Controls
{
    public class PointCloudScene : Scene
    {
        #region Properties

        /// <summary>
        /// Cleared by CloseScene and ClearFilteredPoints; it does not itself decide what is drawn,
        /// since RedrawFilteredPoints looks only at FilteredPoints.
        /// </summary>
        public bool hasFilteredPoints = false;
        /// <summary>
        /// Candidate points shown as the "filtered" point buffer after GetActiveFilteredPoints
        /// removes those inside zones; the selection-scene point searches also receive this list. A
        /// null list is treated as empty by the redraw code.
        /// </summary>
        public List<CloudPoint> FilteredPoints;
        /// <summary>
        /// Points shown as the "selPoints" point buffer after the same zone exclusion as the
        /// filtered set; null is treated as empty, and ClearSelectedPoints swaps in a new empty
        /// list.
        /// </summary>
        public List<CloudPoint> SelectedPoints;

        /// <summary>
        /// Eye position for the current camera mode, in the same space as the vertex buffers: X and
        /// Y relative to the model bounds' centre, Z absolute. GetPointFromScreenPoint and
        /// UpdateVisibleArea add the centre back to get world coordinates.
        /// </summary>
        public vec3 CameraPos;
        /// <summary>
        /// Only the top-down mode counts as 2D; orbit, drive-through and street view all take the
        /// 3D branches in drawing and picking.
        /// </summary>
        public bool Is2D { get { return cameraMode == CameraMode.TopDown; } }
        public Dictionary<string, List<object>> TextureBuffers = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> TextureCoordBuffers = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> BoundryBuffers = new Dictionary<string, List<object>>();
        #endregion

        #region Shaders
        /// <summary>
        /// Set only once all three shader programs are built, so Initialize runs SetupShaders on
        /// its first call and skips it afterwards.
        /// </summary>
        private bool shadersCreated = false;
        private ShaderProgram textureShader;
        private ShaderProgram rgbaShader;
        private ShaderProgram rgb2DShader;
        private uint clippingProgram;
        private uint polyLineProgram;
        private const int attributeIndexTexturePosition = 2;
        #endregion

        #region Camera & View
        /// <summary>
        /// Point the view matrix aims at, in the same centre-relative space as CameraPos. Orbit
        /// places the camera on a sphere around it, pan moves it together with the camera, and
        /// drive-through and street view rebuild it ahead of the camera.
        /// </summary>
        private vec3 cameraFocus = new vec3();
        private System.Threading.Timer driveThroughTimer = null;
        /// <summary>
        /// Set when the user drags the view during drive-through or street view. While it is set,
        /// UpdateDriveThrough keeps the user's Theta and Phi instead of recomputing them from the
        /// alignment; StartDriveThrough and the drive-through branch of Reset clear it.
        /// </summary>
        private bool customRotation = false;
        /// <summary>
        /// Orbit polar angle in radians, measured from straight above the focus, so 0 looks
        /// straight down. DoRotation keeps it between 0.01 and pi minus 0.01.
        /// </summary>
        public double Roll = 0.0;
        /// <summary>
        /// Orbit azimuth in radians about the vertical axis. It starts at the same value as deg270,
        /// and DoRotation wraps it back into the range 0 to 2*pi.
        /// </summary>
        public double Yaw = 4.71238898038469;
        /// <summary>
        /// Value Yaw is reset to; the orbit branch of Pan also subtracts Yaw and Roll from it to
        /// get the angles passed to Trig.PRC.
        /// </summary>
        double deg270 = 4.71238898038469;
        #endregion


        #region DriveThroughAndStreetView
        /// <summary>
        /// Last street-view position in world coordinates, stored by StartStreetView and
        /// UpdateStreetView so Initialize can rebuild the street view after a resize.
        /// </summary>
        double curX;
        double curY;
        double curZ;
        #endregion

        /// <summary>
        /// Drives nearly every branch in this class: projection type, view construction, picking
        /// path and which overlays are drawn. New scenes start in top-down.
        /// </summary>
        private CameraMode cameraMode = CameraMode.TopDown;

        #region Constructors
        public PointCloudScene()
        {
        }
        #endregion

        #region OpenGLMethods

        /// <summary>
        /// Creates the shader programs used by Draw and sets the clear colour. It must run with
        /// this control's GL context current, which the code below arranges. It is called lazily
        /// from Initialize.
        /// </summary>
        public void SetupShaders()
        {
            // Control members must be used on the thread that created the control, so a call from
            // another thread is re-run there synchronously and this call returns.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    SetupShaders();
                }));
                return;
            }

            // GL calls act on the context current on this thread; if another context is current,
            // this control's context is made current first so the programs are created in it.
            if (Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
            {
                OpenGL.MakeCurrent();
            }
            // The background colour comes from per-scene-type settings; Draw sets the clear colour
            // again on every frame with components divided by 255.
            Color bgColor = ApplicationSettings.PointCloud.GetBackgroundColor(Type);
            OpenGL.ClearColor(bgColor.R, bgColor.G, bgColor.B, 255f);
            // Each shader source is loaded by file name through OpenGLHelpers; the vertex stage
            // loaded here is paired with the RGB fragment stage to form rgb2DShader.
            string vertSource1 = OpenGLHelpers.LoadShaderSource("2DShader.vert");
            string vertSource2 = OpenGLHelpers.LoadShaderSource("ShaderRGB.vert");
            string fragSource2 = OpenGLHelpers.LoadShaderSource("ShaderRGB.frag");
            string vertSource3 = OpenGLHelpers.LoadShaderSource("ShaderRGBA.vert");
            string fragSource3 = OpenGLHelpers.LoadShaderSource("ShaderRGBA.frag");
            string vertSource4 = OpenGLHelpers.LoadShaderSource("ClippingRGB.vert");
            string geomSource4 = OpenGLHelpers.LoadShaderSource("ClippingRGB.geom");
            string fragSource4 = OpenGLHelpers.LoadShaderSource("ClippingRGB.frag");

            // Per-vertex RGB program used for most geometry. Attribute 0 is bound to in_position
            // and 1 to in_color, so every vertex buffer drawn with it must put positions and
            // colours at those indices.
            rgbShader = new ShaderProgram();
            rgbShader.Create(OpenGL, vertSource2, fragSource2, null);
            rgbShader.BindAttributeLocation(OpenGL, 0, "in_position");
            rgbShader.BindAttributeLocation(OpenGL, 1, "in_color");
            rgbShader.AssertValid(OpenGL);

            // Same fragment stage as the RGB program with a separate vertex stage; Draw switches
            // to it for overlays in top-down frames.
            rgb2DShader = new ShaderProgram();
            rgb2DShader.Create(OpenGL, vertSource1, fragSource2, null);
            rgb2DShader.BindAttributeLocation(OpenGL, 0, "in_position");
            rgb2DShader.BindAttributeLocation(OpenGL, 1, "in_color");
            rgb2DShader.AssertValid(OpenGL);

            // RGBA program; Draw uses it with alpha blending for translucent triangle sets: the
            // "seg" meshes, the cross-section panels and the 3D selected-point marker.
            rgbaShader = new ShaderProgram();
            rgbaShader.Create(OpenGL, vertSource3, fragSource3, null);
            rgbaShader.BindAttributeLocation(OpenGL, 0, "in_position");
            rgbaShader.BindAttributeLocation(OpenGL, 1, "in_color");
            rgbaShader.AssertValid(OpenGL);
            // Set only after all three programs are created and validated, so an exception above
            // leaves it false and the next Initialize tries again.
            shadersCreated = true;
        }

        /// <summary>
        /// Sets projection and view for the current camera mode from the given bounds. With reset,
        /// the camera goes back to top-down and the zoom is fitted to the bounds. With updateZoom,
        /// StartZoom and the clamped camera height are recomputed while the current projection
        /// width is kept. Any exception is swallowed, leaving the previous matrices in place.
        /// </summary>
        public override void Initialize(Bounds bounds, bool reset = false, bool updateZoom = false)
        {
            try
            {
                if (!shadersCreated)
                    SetupShaders();
                // The stored size is refreshed on every call, so a resize followed by Initialize
                // updates the aspect ratio and every pixel-to-world scale derived from w and h.
                w = Width;
                h = Height;
                if (reset)
                {
                    // A reset always returns to top-down, clears the accumulated pan and angles
                    // through ResetValues, and remembers these bounds as MaxBounds.
                    cameraMode = CameraMode.TopDown;
                    ResetValues();
                    MaxBounds = bounds.Copy();
                    // Fits the larger extent into view. Example with bounds 200 wide and 100 tall
                    // in an 800 by 400 control: w/w is 1 and w/h is 2, so the maximum of 200*1 and
                    // 100*2 is 200, and StartZoom is -200.
                    StartZoom = -(float)Math.Max((bounds.Max.X - bounds.Min.X) * (w / w), (bounds.Max.Y - bounds.Min.Y) * (w / h));
                    // projZoomLevel holds the negated and projCurZoom the positive width of the
                    // orthographic view in world units; after a reset both start from StartZoom.
                    projZoomLevel = StartZoom;
                    projCurZoom = -projZoomLevel;
                    // The view width also serves as camera height. If it would put the camera at
                    // or below the highest point of the model, the camera is held one unit above
                    // Max.Z so every point stays in front of the eye; the projection width is
                    // unaffected.
                    if (-StartZoom >= bounds.Max.Z)
                    {
                        ZoomLevel = projZoomLevel;
                        curZoom = projCurZoom;
                    }
                    else
                    {
                        ZoomLevel = -(float)bounds.Max.Z + 1.0f;
                        curZoom = (float)bounds.Max.Z + 1.0f;
                    }
                }
                if (updateZoom)
                {
                    // Recomputes the fitted zoom for the new bounds but keeps projZoomLevel, so
                    // the user's current zoom survives a bounds update; only the camera height is
                    // clamped again.
                    StartZoom = -(float)Math.Max((bounds.Max.X - bounds.Min.X) * (w / w), (bounds.Max.Y - bounds.Min.Y) * (w / h));
                    if (-projZoomLevel >= bounds.Max.Z)
                    {
                        ZoomLevel = projZoomLevel;
                        curZoom = projCurZoom;
                    }
                    else
                    {
                        ZoomLevel = -(float)bounds.Max.Z - 1.0f;
                        curZoom = (float)bounds.Max.Z + 1.0f;
                    }
                }
                // Stored before building matrices because UpdateVisibleArea and the orbit distance
                // below read ModelBounds rather than the parameter.
                ModelBounds = bounds;
                aspect = w / h;
                if (cameraMode == CameraMode.TopDown)
                {
                    // Orthographic box centred on the camera. Example with projZoomLevel -200,
                    // projCurZoom 200 and aspect 2: left -100, right 100, bottom -50, top 50, so
                    // the view spans 200 world units across.
                    ProjectionMatrix = glm.ortho(projZoomLevel / 2.0f, projCurZoom / 2.0f, projZoomLevel / 2.0f / aspect, projCurZoom / 2.0f / aspect, -1000f, 100000f);
                    // Camera and focus share LastX/LastY and differ only in height, so the camera
                    // looks straight down onto the top of the model.
                    cameraFocus = new vec3(LastX, LastY, (float)bounds.Max.Z);
                    CameraPos = new vec3(LastX, LastY, curZoom);
                    // With up set to +Y, world north-up Y maps to screen up in the top-down view.
                    ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 1, 0));
                    UpdateVisibleArea();
                }
                else if (cameraMode == CameraMode.Orbit)
                {
                    // The orbit view uses twice the top-down width at the same zoom; with
                    // projZoomLevel -200 the horizontal span is -200 to 200.
                    ProjectionMatrix = glm.ortho(2 * projZoomLevel / 2.0f, 2 * projCurZoom / 2.0f, 2 * projZoomLevel / 2.0f / aspect, 2 * projCurZoom / 2.0f / aspect, -1000f, 100000f);
                    CameraPos = new vec3();
                    // The orbit radius is half the camera's height above the model top. Example:
                    // curZoom 200 and Max.Z 100 give dist 100 and a radius of 50.
                    double dist = curZoom - ModelBounds.Max.Z;
                    // Spherical placement around the focus with azimuth Yaw and polar angle Roll.
                    // With radius 50, Roll 0 puts the camera 50 units straight above the focus;
                    // Roll pi/2 with Yaw 0 puts it 50 units along +X at focus height.
                    CameraPos.x = cameraFocus.x + (float)(dist / 2 * Math.Cos(Yaw) * Math.Sin(Roll));
                    CameraPos.y = cameraFocus.y + (float)(dist / 2 * Math.Sin(Yaw) * Math.Sin(Roll));
                    CameraPos.z = cameraFocus.z + (float)(dist / 2 * Math.Cos(Roll));
                    // Orbit views keep world +Z as screen up, unlike the top-down view, which uses
                    // +Y.
                    ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0.0f, 0.0f, 1.0f));
                    UpdateVisibleArea();
                }
                else if (cameraMode == CameraMode.DriveThrough)
                {
                    // A 45 degree field of view is converted to radians by dividing by 180/pi.
                    // Only the ratio of the two size arguments matters to perspectiveFov, so
                    // passing w/2 and h/2 gives the control's own aspect.
                    ProjectionMatrix = glm.perspectiveFov(45.0f / (180f / (float)Math.PI), w/2, h/2, 1.0f, 1000.0f);
                    // Rebuilds the drive-through camera at the current chainage so a resize keeps
                    // the same place on the alignment.
                    UpdateDriveThrough(curCh);
                }
                else if (cameraMode == CameraMode.StreetView)
                {
                    ProjectionMatrix = glm.perspectiveFov(45.0f / (180f / (float)Math.PI), w/2, h/2, 1.0f, 1000.0f);
					// Rebuilds the street view at the last stored position, keeping the user's
					// Theta and Phi.
					UpdateStreetView(curX, curY, curZ);
                }
            }
            catch
            {

            }
        }

        void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // PointCloudScene
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.Name = "PointCloudScene";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Returns the camera to top-down and hides the cross-section assist before the base class
        /// closes the scene, so the next scene starts from the default state.
        /// </summary>
        public override void CloseScene()
        {
            cameraMode = CameraMode.TopDown;
            ShowCrossSectionAssist = false;
            hasFilteredPoints = false;
            base.CloseScene();
        }

        /// <summary>
        /// Restores the orbit angles to their starting values and then lets the base class reset
        /// its own state, such as the pan offsets that Initialize reads after a reset.
        /// </summary>
        public override void ResetValues()
        {
            Roll = 0;
            Yaw = deg270;
            base.ResetValues();
        }
                        
        /// <summary>
        /// Renders one frame in a fixed order: cloud points, meshes, user lines and points,
        /// alignment string, zones, selection polygon, temporary line, cross-section assist,
        /// section markers, selected-point marker and zoom window. Later passes can paint over
        /// earlier ones where depth testing is off. Any exception is written to the console and
        /// ends the frame early.
        /// </summary>
        public override void Draw()
		{
			try
			{
				// Drawing must happen on the control's thread, so a call from another thread is
				// re-run there synchronously and this call returns.
				if (InvokeRequired)
				{
					Invoke(new MethodInvoker(() => { Draw(); }));
					return;
				}
                // The shared draw lock keeps this frame from overlapping other work that takes the
                // same lock on the main form.
                lock (Program.MainForm.DrawLock)
                {
                    // Read once so every branch of this frame uses the same mode.
                    bool is2D = Is2D;
                    if (Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
                    {
                        OpenGL.MakeCurrent();
                    }
                    Color bgColor = ApplicationSettings.PointCloud.GetBackgroundColor(Type);
                    // GL clear colours are in the 0 to 1 range, so each 0 to 255 component is
                    // divided by 255; the alpha is 0.
                    OpenGL.ClearColor(bgColor.R / 255.0f, bgColor.G / 255.0f, bgColor.B / 255.0f, 0.0f);
                    OpenGL.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);
                    OpenGL.Enable(OpenGL.GL_DEPTH_TEST);
                    // Until SetupShaders has run, the frame is left as a cleared background.
                    if (rgbShader == null || rgbaShader == null || rgb2DShader == null)
                        return;
                    float pointSize = ApplicationSettings.PointCloud.GetPointSize(Type);
                    rgbShader.Bind(OpenGL);
                    // The world matrix is uploaded each time a program is bound, because a uniform
                    // belongs to the program it was set on.
                    rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                    if (ApplicationSettings.PointCloud.GetShowPointCloud(Type))
                    {
                        //Draw point cloud
                        
                        bool cliped = false;
                        ClippingBox sectionBox = null;
                        // Clipping to a section box is considered only in 3D views with
                        // ClipOutsideSection on, while the parent is in live-section mode with a
                        // two-point temporary line and is a cross-section view. Even then it is
                        // used only when sectionBox is non-null and valid.
                        if (!is2D && ApplicationSettings.Section.ClipOutsideSection)
                        {
                            if (ParentView is IInterfaceMode)
                            {
                                if ((ParentView as IInterfaceMode).CurrentInterfaceMode != null &&
                                    (ParentView as IInterfaceMode).CurrentInterfaceMode.Mode == InterfaceModes.LiveSection &&
                                    TempLine.PointCount == 2 &&
                                    ParentView is ICrossSection)
                                {
                                    if (sectionBox != null && sectionBox.IsValid)
                                    {
                                        cliped = true;
                                    }
                                }
                            }
                        }
                        if (cliped)
                        {
                            // In the clipped case the clipping program replaces rgbShader for the
                            // cloud pass. The box corners and min/max are shifted by the model
                            // centre in X and Y to match the vertex data, while Z stays absolute.
                            rgbShader.Unbind(OpenGL);
                            OpenGL.UseProgram(clippingProgram);
                            Point3D center = ModelBounds.Center;
                            OpenGL.UniformMatrix4(OpenGL.GetUniformLocation(clippingProgram, "worldMatrix"), 1, false, WorldMatrix.to_array());
                            OpenGL.Uniform2(OpenGL.GetUniformLocation(clippingProgram, "poly1"), (float)(sectionBox.Points[0].X - center.X), (float)(sectionBox.Points[0].Y - center.Y));
                            OpenGL.Uniform2(OpenGL.GetUniformLocation(clippingProgram, "poly2"), (float)(sectionBox.Points[1].X - center.X), (float)(sectionBox.Points[1].Y - center.Y));
                            OpenGL.Uniform2(OpenGL.GetUniformLocation(clippingProgram, "poly3"), (float)(sectionBox.Points[2].X - center.X), (float)(sectionBox.Points[2].Y - center.Y));
                            OpenGL.Uniform2(OpenGL.GetUniformLocation(clippingProgram, "poly4"), (float)(sectionBox.Points[3].X - center.X), (float)(sectionBox.Points[3].Y - center.Y));
                            OpenGL.Uniform3(OpenGL.GetUniformLocation(clippingProgram, "min"), (float)(sectionBox.Bounds.Min.X - center.X), (float)(sectionBox.Bounds.Min.Y - center.Y), (float)sectionBox.Bounds.Min.Z);
                            OpenGL.Uniform3(OpenGL.GetUniformLocation(clippingProgram, "max"), (float)(sectionBox.Bounds.Max.X - center.X), (float)(sectionBox.Bounds.Max.Y - center.Y), (float)sectionBox.Bounds.Max.Z);                            
                        }
                        
                        // Every PointBuffers entry is drawn as points at the configured size,
                        // including the "filtered" and "selPoints" entries built further down.
                        // Entries with fewer than four items are skipped because item 3, the
                        // vertex count, would be missing.
                        foreach (string bufferKey in PointBuffers.Keys)
                        {
                            List<object> buffer = PointBuffers[bufferKey];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.PointSize(pointSize);
                                OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, pointCount);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }
                        if (cliped)
                        {
                            // After a clipped pass the RGB program is restored so the following
                            // passes see the same state as an unclipped frame.
                            rgbShader.Bind(OpenGL);
                            rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                        }
                    }
                    //draw shape
                    bool drawMesh = ApplicationSettings.PointCloud.GetShowShape(Type);
                    // Bound again here unconditionally, so the mesh pass starts from the RGB
                    // program whichever path the point pass took.
                    rgbShader.Bind(OpenGL);
                    rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                    if (drawMesh)
                    {
                        //Draw Mesh
						if (ApplicationSettings.Tunnel.ShowRails)
						{
							// The two rail meshes are drawn only when both buffers exist and are
							// complete; one rail alone is not drawn.
							if (OneTimeBuffers.ContainsKey("LRail") && OneTimeBuffers.ContainsKey("RRail"))
							{
								List<object> buffer = OneTimeBuffers["LRail"];
								List<object> buffer2 = OneTimeBuffers["RRail"];
                                if (buffer.Count >= 4 && buffer2.Count >= 4)
                                {
                                    VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                    int indexCount = (int)buffer[3];
                                    vertexBufferArray.Bind(OpenGL);
                                    OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, indexCount);

                                    vertexBufferArray = buffer2[0] as VertexBufferArray;
                                    indexCount = (int)buffer2[3];
                                    vertexBufferArray.Bind(OpenGL);
                                    OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, indexCount);
                                }
                            }
                        }
                        // Interval markers come from two optional buffers, "calcInt" and
                        // "calcIntSE", each drawn as 2-pixel line pairs.
                        if (ApplicationSettings.Tunnel.ShowIntervals)
                        {
                            if (OneTimeBuffers.ContainsKey("calcInt"))
                            {
                                List<object> fullBuffer = OneTimeBuffers["calcInt"];
                                if (fullBuffer.Count >= 4)
                                {
                                    VertexBufferArray vertexBufferArray = fullBuffer[0] as VertexBufferArray;
                                    int pointCount = (int)fullBuffer[3];
                                    vertexBufferArray.Bind(OpenGL);
                                    OpenGL.LineWidth(2);
                                    OpenGL.DrawArrays(OpenGL.GL_LINES, 0, pointCount);
                                    vertexBufferArray.Unbind(OpenGL);
                                }
                            }
                            if (OneTimeBuffers.ContainsKey("calcIntSE"))
                            {
                                List<object> fullBuffer = OneTimeBuffers["calcIntSE"];
                                if (fullBuffer.Count >= 4)
                                {
                                    VertexBufferArray vertexBufferArray = fullBuffer[0] as VertexBufferArray;
                                    int pointCount = (int)fullBuffer[3];
                                    vertexBufferArray.Bind(OpenGL);
                                    OpenGL.LineWidth(2);
                                    OpenGL.DrawArrays(OpenGL.GL_LINES, 0, pointCount);
                                    vertexBufferArray.Unbind(OpenGL);
                                }
                            }
                        }
                        rgbShader.Unbind(OpenGL);
                        // Keys beginning with "seg" hold RGBA triangles, so the RGBA program is
                        // bound for them and the RGB program is restored afterwards.
                        rgbaShader.Bind(OpenGL);
                        rgbaShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                        foreach (string key in OneTimeBuffers.Keys)
                        {
                            if (key.StartsWith("seg"))
                            {
                                List<object> buffer = OneTimeBuffers[key];
                                if (buffer.Count >= 4)
                                {
                                    VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                    int indexCount = (int)buffer[3];
                                    vertexBufferArray.Bind(OpenGL);
                                    // Standard alpha blending makes these triangles translucent
                                    // according to their alpha. Blending is enabled here and is
                                    // not turned off again in this method.
                                    OpenGL.BlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
                                    OpenGL.Enable(OpenGL.GL_BLEND);

                                    OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, indexCount);
                                    vertexBufferArray.Unbind(OpenGL);
                                }
                            }
                        }
                        rgbaShader.Unbind(OpenGL);
                        rgbShader.Bind(OpenGL);
                        rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                    }
                    // From here on, top-down frames draw overlays with rgb2DShader and without
                    // depth testing, so they are painted over the cloud in call order; the
                    // matching unbind and depth re-enable come at the end of the frame.
                    if (is2D)
                    {
                        rgbShader.Unbind(OpenGL);
                        rgb2DShader.Bind(OpenGL);
                        rgb2DShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                        OpenGL.Disable(OpenGL.GL_DEPTH_TEST);
                    }
                    //Line
                    if (ApplicationSettings.PointCloud.GetShowLines(Type))
                    {
                        // With point display on, each geometry line is drawn from its buffer keyed
                        // by the line ID and its vertices from the buffer keyed by "p" plus that
                        // ID.
                        if (ApplicationSettings.Line.ShowPoints)
                        {
                            foreach (Line line in ParentView.Geometry.Lines)
                            {
                                string lineID = line.ID.ToString();
                                string pointID = "p" + lineID;
                                if (LineToolBuffers.ContainsKey(lineID))
                                {
                                    List<object> lineBuffer = LineToolBuffers[lineID];
                                    if (lineBuffer.Count >= 4)
                                    {
                                        VertexBufferArray vertexBufferArray = lineBuffer[0] as VertexBufferArray;
                                        int pointCount = (int)lineBuffer[3];
                                        // A line whose buffer holds no vertices is skipped
                                        // entirely, including its vertex-point buffer.
                                        if (pointCount == 0)
                                            continue;
                                        vertexBufferArray.Bind(OpenGL);
                                        // Width in pixels is five times the line thickness with a
                                        // floor of 1: thickness 0.4 gives 2, and thickness 0.1
                                        // gives 1.
                                        OpenGL.LineWidth((float)Math.Max(line.Thickness * 5, 1));
                                        // Polygons close back to their first vertex with a line
                                        // loop; open lines use a strip.
                                        OpenGL.DrawArrays(line.IsPoly ? OpenGL.GL_LINE_LOOP : OpenGL.GL_LINE_STRIP, 0, pointCount);
                                        vertexBufferArray.Unbind(OpenGL);
                                    }
                                }
                                if (LineToolBuffers.ContainsKey(pointID))
                                {
                                    List<object> pointBuffer = LineToolBuffers[pointID];
                                    if (pointBuffer.Count >= 4)
                                    {
                                        VertexBufferArray vertexBufferArray = pointBuffer[0] as VertexBufferArray;
                                        int pointCount = (int)pointBuffer[3];
                                        if (pointCount != 0)
                                        {
                                            vertexBufferArray.Bind(OpenGL);
                                            OpenGL.PointSize((float)ApplicationSettings.Line.PointSize);
                                            OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, pointCount);
                                            vertexBufferArray.Unbind(OpenGL);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (Line line in ParentView.Geometry.Lines)
                            {
                                string lineID = line.ID.ToString();
                                if (LineToolBuffers.ContainsKey(lineID))
                                {
                                    List<object> lineBuffer = LineToolBuffers[lineID];
                                    if (lineBuffer.Count >= 4)
                                    {
                                        VertexBufferArray vertexBufferArray = lineBuffer[0] as VertexBufferArray;
                                        int pointCount = (int)lineBuffer[3];
                                        if (pointCount != 0)
                                        {
                                            vertexBufferArray.Bind(OpenGL);
                                            OpenGL.LineWidth((float)Math.Max(line.Thickness * 5, 1));
                                            OpenGL.DrawArrays(line.IsPoly ? OpenGL.GL_LINE_LOOP : OpenGL.GL_LINE_STRIP, 0, pointCount);
                                            vertexBufferArray.Unbind(OpenGL);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //Point
                    if (ApplicationSettings.PointCloud.GetShowPoints(Type))
                    {
                        // Each coded point is a single-vertex buffer keyed by the point's ID, so
                        // exactly one vertex is drawn per point.
                        foreach (CodedPoint item in ParentView.Geometry.Points)
                        {
                            string id = item.ID.ToString();
                            if (CodedPointBuffers.ContainsKey(id))
                            {
                                VertexBufferArray vertexBufferArray = CodedPointBuffers[id][0] as VertexBufferArray;
                                if (vertexBufferArray != null)
                                {
                                    vertexBufferArray.Bind(OpenGL);
                                    OpenGL.PointSize((float)ApplicationSettings.Point.PointSize);
                                    OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, 1);
                                    vertexBufferArray.Unbind(OpenGL);
                                }
                            }
                        }
                    }

                    // The alignment string is one line strip stored under "alignment", with a
                    // width taken from settings.
                    if (ApplicationSettings.PointCloud.GetShowString(Type))
                    {
                        if (OneTimeBuffers.ContainsKey("alignment"))
                        {
                            List<object> buffer = OneTimeBuffers["alignment"];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth((float)ApplicationSettings.PointCloud.StringThickness);
                                OpenGL.DrawArrays(OpenGL.GL_LINE_STRIP, 0, pointCount);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }
                    }
                    // Zone borders are drawn only in top-down frames. Keys are "s" or "d" followed
                    // by the zone ID (see AddZoneBorder), and the Contains tests pick the
                    // selection or deselection set.
                    if (is2D && ApplicationSettings.PointCloud.GetShowSelectionZones(Type))
                    {
                        foreach (string zone in ZoneBorderBuffers.Keys)
                        {
                            if (zone.Contains("s"))
                            {
                                VertexBufferArray vertexBufferArray = ZoneBorderBuffers[zone][0] as VertexBufferArray;
                                int pointCount = (int)ZoneBorderBuffers[zone][3];
                                if (vertexBufferArray != null || pointCount != 0)
                                {
                                    vertexBufferArray.Bind(OpenGL);
                                    OpenGL.LineWidth(1);
                                    OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, pointCount);
                                    vertexBufferArray.Unbind(OpenGL);
                                }
                            }
                        }
                    }
                    if (is2D && ApplicationSettings.PointCloud.GetShowDeselectionZones(Type))
                    {
                        foreach (string zone in ZoneBorderBuffers.Keys)
                        {
                            if (zone.Contains("d"))
                            {
                                VertexBufferArray vertexBufferArray = ZoneBorderBuffers[zone][0] as VertexBufferArray;
                                int pointCount = (int)ZoneBorderBuffers[zone][3];
                                if (vertexBufferArray != null || pointCount != 0)
                                {
                                    vertexBufferArray.Bind(OpenGL);
                                    OpenGL.LineWidth(1);
                                    OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, pointCount);
                                    vertexBufferArray.Unbind(OpenGL);
                                }
                            }
                        }
                    }
                    // While the selection polygon is being drawn, its outline is an open strip;
                    // once RemovedDuplicated is set it is drawn closed.
                    if (is2D && ShowPolygon)
                    {
                        if (OneTimeBuffers.ContainsKey("selPoly"))
                        {
                            List<object> buffer = OneTimeBuffers["selPoly"];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth(1);
                                OpenGL.DrawArrays(SelectionPolygon.RemovedDuplicated ? OpenGL.GL_LINE_LOOP : OpenGL.GL_LINE_STRIP, 0, pointCount);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }
                    }

                    // The temporary line being drawn or the live section line. Its width is fifty
                    // times its thickness with a floor of 1, so the live-section thickness of 0.5
                    // gives 25.
                    if (LineToolBuffers.ContainsKey("tLine"))
                    {
                        List<object> buffer = LineToolBuffers["tLine"];
                        if (buffer.Count >= 4)
                        {
                            VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                            int pointCount = (int)buffer[3];
                            vertexBufferArray.Bind(OpenGL);
                            OpenGL.LineWidth((float)Math.Max(TempLine.Thickness * 50, 1));
                            OpenGL.DrawArrays(OpenGL.GL_LINE_STRIP, 0, pointCount);
                            vertexBufferArray.Unbind(OpenGL);
                        }
                    }
                    // Vertex markers of the temporary line, loaded under "tPoints" by the line
                    // tools; they are shown only when line points are enabled.
                    if (LineToolBuffers.ContainsKey("tPoints"))
                    {
                        if (ApplicationSettings.Line.ShowPoints)
                        {
                            List<object> buffer = LineToolBuffers["tPoints"];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.PointSize((float)ApplicationSettings.Line.PointSize);
                                OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, pointCount);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }
                    }
                    // The cross-section assist is drawn with depth testing off so it stays visible
                    // through the cloud; depth testing is turned back on at the end of this block
                    // only for 3D frames.
                    if (ShowCrossSectionAssist)
                    {
                        if (OneTimeBuffers.ContainsKey("xSec"))
                        {
                            OpenGL.Disable(OpenGL.GL_DEPTH_TEST);
                            if (OneTimeBuffers.ContainsKey("xSecPanels"))
                            {
                                if (!is2D)
                                {
                                    // Translucent section panels appear only in 3D and need the
                                    // RGBA program with blending; the RGB program is restored
                                    // immediately after.
                                    List<object> buffers = OneTimeBuffers["xSecPanels"];
                                    if (buffers.Count >= 4)
                                    {
                                        rgbShader.Unbind(OpenGL);
                                        rgbaShader.Bind(OpenGL);
                                        rgbaShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                                        VertexBufferArray vertexBufferArray = buffers[0] as VertexBufferArray;
                                        int indexCount = (int)buffers[3];
                                        vertexBufferArray.Bind(OpenGL);
                                        OpenGL.BlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
                                        OpenGL.Enable(OpenGL.GL_BLEND);

                                        OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, indexCount);
                                        vertexBufferArray.Unbind(OpenGL);
                                        rgbaShader.Unbind(OpenGL);
                                        rgbShader.Bind(OpenGL);
                                        rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                                    }
                                }
                            }
                            if (OneTimeBuffers.ContainsKey("xSecHooks"))
                            {
                                if (!is2D)
                                {
                                    List<object> buffers = OneTimeBuffers["xSecHooks"];
                                    if (buffers.Count >= 4)
                                    {
                                        VertexBufferArray vertexBufferArray = buffers[0] as VertexBufferArray;
                                        int indexCount = (int)buffers[3];
                                        vertexBufferArray.Bind(OpenGL);
                                        OpenGL.LineWidth(2);
                                        OpenGL.DrawArrays(OpenGL.GL_LINES, 0, indexCount);
                                        vertexBufferArray.Unbind(OpenGL);
                                    }
                                }
                            }
                            // The section lines in "xSec" are drawn in both modes; the outline in
                            // "xSecTop" is added only in top-down frames.
                            List<object> buffer = OneTimeBuffers["xSec"];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth(1);
                                OpenGL.DrawArrays(OpenGL.GL_LINES, 0, pointCount);
                                vertexBufferArray.Unbind(OpenGL);
                                if (OneTimeBuffers.ContainsKey("xSecTop") && is2D)
                                {
                                    buffer = OneTimeBuffers["xSecTop"];
                                    if (buffer.Count >= 4)
                                    {
                                        vertexBufferArray = buffer[0] as VertexBufferArray;
                                        pointCount = (int)buffer[3];
                                        vertexBufferArray.Bind(OpenGL);
                                        OpenGL.LineWidth(1);
                                        OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, pointCount);
                                        vertexBufferArray.Unbind(OpenGL);
                                    }
                                }
                            }
                            if (!is2D)
                                OpenGL.Enable(OpenGL.GL_DEPTH_TEST);
                        }
                    }
                    if (ApplicationSettings.PointCloud.GetShowSectionMarkers(Type))
                    {
                    }
                    // The start, centre and end markers of a live section are filled discs built
                    // by DrawSectionPoints and AddLinePoint, and they are drawn only in top-down
                    // frames.
                    if (is2D)
                    {
                        if (OneTimeBuffers.ContainsKey("SectionStart"))
                        {
                            List<object> buffer = OneTimeBuffers["SectionStart"];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth(1);
                                OpenGL.DrawArrays(OpenGL.GL_TRIANGLE_FAN, 0, pointCount);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }

                        if (OneTimeBuffers.ContainsKey("SectionCenter"))
                        {
                            List<object> buffer = OneTimeBuffers["SectionCenter"];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth(1);
                                OpenGL.DrawArrays(OpenGL.GL_TRIANGLE_FAN, 0, pointCount);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }

                        if (OneTimeBuffers.ContainsKey("SectionEnd"))
                        {
                            List<object> buffer = OneTimeBuffers["SectionEnd"];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth(1);
                                OpenGL.DrawArrays(OpenGL.GL_TRIANGLE_FAN, 0, pointCount);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }
                    }
                    if (OneTimeBuffers.ContainsKey("selPoint"))
                    {
                        // The "selPoint" buffer is drawn as an outline in top-down frames. In 3D
                        // it is drawn as translucent triangles with the RGBA program, optionally
                        // preceded by axis lines from "selPointVectors".
                        if (is2D)
                        {
                            List<object> buffer = OneTimeBuffers["selPoint"];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth(ApplicationSettings.PointCloud.Indicator2DLineWidth);
                                OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, pointCount);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }
                        else
                        {

                            if (OneTimeBuffers.ContainsKey("selPointVectors"))
                            {
                                if (ApplicationSettings.PointCloud.ShowIndicatorAxis)
                                {
                                    List<object> buffer = OneTimeBuffers["selPointVectors"];
                                    if (buffer.Count >= 4)
                                    {
                                        VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                        int pointCount = (int)buffer[3];
                                        vertexBufferArray.Bind(OpenGL);
                                        OpenGL.LineWidth(1);
                                        OpenGL.DrawArrays(OpenGL.GL_LINES, 0, pointCount);
                                        vertexBufferArray.Unbind(OpenGL);
                                    }
                                }
                            }
                            rgbShader.Unbind(OpenGL);
                            rgbaShader.Bind(OpenGL);
                            rgbaShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                            List<object> fullBuffer = OneTimeBuffers["selPoint"];
                            if (fullBuffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = fullBuffer[0] as VertexBufferArray;
                                int indexCount = (int)fullBuffer[3];
                                vertexBufferArray.Bind(OpenGL);

                                OpenGL.BlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
                                OpenGL.Enable(OpenGL.GL_BLEND);
                                OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, indexCount);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                            rgbaShader.Unbind(OpenGL);
                            rgbShader.Bind(OpenGL);
                            rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                        }
                    }
                    if (OneTimeBuffers.ContainsKey("hPoints"))
                    {
                        List<object> buffer = OneTimeBuffers["hPoints"];
                        if (buffer.Count >= 4)
                        {
                            VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                            int pointCount = (int)buffer[3];
                            vertexBufferArray.Bind(OpenGL);
                            // Points in "hPoints" are drawn at a fixed 10-pixel size, independent
                            // of the point-size settings.
                            OpenGL.PointSize(10);
                            OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, pointCount);
                            vertexBufferArray.Unbind(OpenGL);
                        }
                    }

                    if (ShowZoomWindow)
                    {
                        if (OneTimeBuffers.ContainsKey("zoomW"))
                        {
                            List<object> buffer = OneTimeBuffers["zoomW"];
                            if (buffer.Count >= 4)
                            {
                                VertexBufferArray vertexBufferArray = buffer[0] as VertexBufferArray;
                                int pointCount = (int)buffer[3];
                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth(1);
                                // The zoom rectangle is drawn as exactly four vertices, whatever
                                // count item 3 holds.
                                OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, 4);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }
                    }
                    // Unbinds whichever program is active at this point: the 2D program in
                    // top-down frames, where depth testing is also restored, or the RGB program
                    // otherwise.
                    if (is2D)
                    {
                        rgb2DShader.Unbind(OpenGL);
                        OpenGL.Enable(OpenGL.GL_DEPTH_TEST);
                    }
                    else
                    {
                        rgbShader.Unbind(OpenGL);
                    }
                }
			}
			catch(Exception ex)
			{
				// Errors are written to the console only; the lock statement still releases
				// DrawLock.
				System.Console.WriteLine(ex.Message);
			}
		}
        
        /// <summary>
        /// Works out the region the camera currently shows and passes it, with a
        /// world-units-per-pixel spacing, to the parent view when it is a point-cloud view, then
        /// repaints. Zoom, reset, window zoom and the camera-mode methods call it after changing
        /// the matrices.
        /// </summary>
        public void UpdateVisibleArea()
        {
            if(cameraMode == CameraMode.TopDown)
            {
                //calculate max spacing
                double maxS = projCurZoom / Math.Max(w, h);
                //calculate visible area
                double xMin, xMax, yMin, yMax;
                Point3D center = ModelBounds.Center;
                // A square of side projCurZoom centred on the pan offset is turned back into world
                // coordinates by adding the model centre. Example: centre (1000, 5000), LastX 10,
                // width 200 gives xMin 910 and xMax 1110.
                xMin = -projCurZoom / 2 + center.X + LastX;
                yMin = -projCurZoom / 2 + center.Y + LastY;
                xMax = projCurZoom / 2 + center.X + LastX;
                yMax = projCurZoom / 2 + center.Y + LastY;
                // The reported bounds keep the full Z range of the model, because the top-down
                // view sees every height.
                Bounds newBounds = new Bounds(xMin, yMin, ModelBounds.Min.Z, xMax, yMax, ModelBounds.Max.Z);
                (ParentView as IPointCloudView)?.UpdateVisibleBounds(this, maxS, newBounds);
                Invalidate();
            }
            else if(cameraMode == CameraMode.Orbit)
            {
                // In orbit mode the camera eye is recomputed with the same spherical formula as
                // DoRotation, and that point, shifted back into world X and Y, is reported as the
                // centre of interest.
                vec3 bl = new vec3(0, 0, 0);
                vec3 br = new vec3(Width, 0, 0);
                vec3 start = Scene.UnProject(bl, ViewMatrix, ProjectionMatrix, new vec4(0, 0, Width, Height));
                vec3 end = Scene.UnProject(br, ViewMatrix, ProjectionMatrix, new vec4(0, 0, Width, Height));
                double screenWidth = Vector.Fn3DDistance(end.x, end.y, end.z, start.x, start.y, start.z);
                Point3D modelCenter = ModelBounds.Center;
                Point3D newCenter;
                vec3 cameraTarget;
                cameraTarget = new vec3();
                double dist = curZoom - ModelBounds.Max.Z;
                double startDist = StartZoom;
                double lastDist = curZoom;
                cameraTarget.x = cameraFocus.x + (float)(dist / 2 * Math.Cos(Yaw) * Math.Sin(Roll));
                cameraTarget.y = cameraFocus.y + (float)(dist / 2 * Math.Sin(Yaw) * Math.Sin(Roll));
                cameraTarget.z = cameraFocus.z + (float)(dist / 2 * Math.Cos(Roll));
                newCenter = new Point3D(cameraTarget.x + modelCenter.X, cameraTarget.y + modelCenter.Y, cameraTarget.z);

                mat4 vm = glm.lookAt(cameraTarget, cameraFocus, new vec3(0.0f, 0.0f, 1.0f));
                // A perspective matrix at the standard 45 degree field is used to estimate scale,
                // and the distance between the unprojected bottom-left and bottom-right screen
                // corners becomes the spacing value.
                mat4 pm = glm.perspectiveFov(45.0f / (180f / (float)Math.PI), w/2, h/2, 1.0f, 1000.0f);
                vec3 blNew = Scene.UnProject(new vec3(0, 0, 0), vm, pm, new vec4(0, 0, Width, Height));
                vec3 brNew = Scene.UnProject(new vec3(Width, 0, 0), vm, pm, new vec4(0, 0, Width, Height));
                double maxS = Vector.Fn3DDistance(brNew.x, brNew.y, brNew.z, blNew.x, blNew.y, blNew.z);
                (ParentView as IPointCloudView)?.UpdateVisibleBounds3D(this, newCenter, maxS, Math.Max(Width, Height));
                Invalidate();
            }
            else if(cameraMode == CameraMode.DriveThrough || 
                    cameraMode == CameraMode.StreetView)
            {
                // In the perspective modes the reported centre is the camera itself, shifted back
                // into world X and Y, and the scale is the world length of the bottom screen edge
                // on the near plane.
                vec3 bl = new vec3(0, 0, 0);
                vec3 br = new vec3(Width, 0, 0);
                vec3 start = Scene.UnProject(bl, ViewMatrix, ProjectionMatrix, new vec4(0, 0, Width, Height));
                vec3 end = Scene.UnProject(br, ViewMatrix, ProjectionMatrix, new vec4(0, 0, Width, Height));
                double screenWidth = Vector.Fn3DDistance(end.x, end.y, end.z, start.x, start.y, start.z);
                Point3D modelCenter = ModelBounds.Center;
                Point3D newCenter = new Point3D(CameraPos.x + modelCenter.X, CameraPos.y + modelCenter.Y, CameraPos.z);
                (ParentView as IPointCloudView)?.UpdateVisibleBounds3D(this, newCenter, screenWidth, Math.Max(Width, Height));
                Invalidate();
            }
        }
        
        /// <summary>
        /// Scales the orthographic width by zoom in top-down and orbit modes and rebuilds the
        /// projection. Live-section markers are refreshed before the visible area is reported. The
        /// perspective modes ignore zooming.
        /// </summary>
        public override void Zoom(float zoom)
        {
            if(cameraMode == CameraMode.TopDown || cameraMode == CameraMode.Orbit)
            {
                // A factor below 1 narrows the view: projZoomLevel -200 with zoom 0.5 becomes
                // -100, so 100 world units fit across.
                projZoomLevel *= zoom;
                projCurZoom = -projZoomLevel;
                // Same camera-height clamp as in Initialize. With a view width of 100 and Max.Z
                // 120, the camera sits at 121 while the projection still spans 100 units.
                if (projCurZoom >= ModelBounds.Max.Z)
                {
                    ZoomLevel = projZoomLevel;
                    curZoom = projCurZoom;
                }
                else
                {
                    ZoomLevel = -(float)ModelBounds.Max.Z - 1.0f;
                    curZoom = (float)ModelBounds.Max.Z + 1.0f;
                }
                aspect = w / h;
                // Orbit views use twice the width, matching Initialize and DoRotation, so zooming
                // does not change the apparent scale when switching between them.
                float extent = cameraMode == CameraMode.Orbit ? 2.0f : 1.0f;
                ProjectionMatrix = glm.ortho(extent * projZoomLevel / 2.0f, extent * projCurZoom / 2.0f, extent * projZoomLevel / 2.0f / aspect, extent * projCurZoom / 2.0f / aspect, -1000f, 100000f);
                Invalidate();
            }
            else if(cameraMode == CameraMode.DriveThrough || 
                    cameraMode == CameraMode.StreetView)
            {
                return;
            }
            // The selected-point indicator is removed on each view change handled here, as it is
            // in Pan, ZoomWithMove, UpdateRotation and Reset.
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");

            BELRORO.Modes.InterfaceMode mode = (ParentView as IInterfaceMode)?.CurrentInterfaceMode;
            if (mode != null)
            {
                // Section marker radii depend on projZoomLevel, so in live-section mode they are
                // rebuilt for the new zoom. With one picked point, the second end follows the
                // mouse.
                if(mode.Mode == InterfaceModes.LiveSection)
                {
                    if(TempLine.Points != null && TempLine.Points.Count == 2)
                    {
                        Point3D start = TempLine.Points.First();
                        Point3D end = TempLine.Points.Last();
                        Point3D center = (start + end) / 2.0;
                        DrawSectionPoints(start, end, center);
                    }
                    else if(TempLine.Points != null && TempLine.Points.Count == 1)
                    {
                        Point3D start = TempLine.Points.First();
                        DrawSectionPoints(start, null, null);
                    }
                }
            }
            UpdateVisibleArea();
        }

        /// <summary>
        /// Shifts the view by a mouse movement in pixels. It does not report the visible area;
        /// PanFinal does that when the drag ends.
        /// </summary>
        public override void Pan(float moveX, float moveY)
        {
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
            // World units per pixel come from the view width: projZoomLevel -200 in an 800-pixel
            // control gives 0.25, so a 40-pixel drag moves LastX by -10.
            float worldXPerPixel = -(float)projZoomLevel / w;
            lookOffsetX = moveX * worldXPerPixel;
            lookOffsetY = moveY * worldXPerPixel;
            // The offsets are negated so the scene follows the mouse rather than the camera.
            lookOffsetX = -lookOffsetX;
            lookOffsetY = -lookOffsetY;
            LastX += -(moveX * worldXPerPixel);
            LastY += -(moveY * worldXPerPixel);
            if (cameraMode == CameraMode.TopDown)
            {
                // Top-down panning simply moves camera and focus together above the new offset.
                CameraPos = new vec3(LastX, LastY, curZoom);
                cameraFocus = new vec3(LastX, LastY, (float)ModelBounds.Max.Z);
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 1, 0));
            }
            else if (cameraMode == CameraMode.Orbit)
            {
                double lnUnitsX = 0, lnUnitsY = 0;
                double lnOffsetX;
                double lnOffsetY;
                double lnOffsetZ;
                lnOffsetX = 0;
                lnOffsetY = 0;
                double startZoom = StartZoom;
                double maxBndsZ = ModelBounds.Max.Z;
                // In orbit mode the offsets are passed through Trig.PRC with angles derived from
                // Yaw, deg270 and Roll. The summed results shift focus and camera by the same
                // amount, so the viewing direction is unchanged.
                Trig.PRC(0, 0, Math.PI - Yaw, lookOffsetX, ref lnUnitsX, ref lnUnitsY, 1);
                lnOffsetX += lnUnitsX;
                lnOffsetY += lnUnitsY;
                Trig.PRC(0, 0, deg270 - Yaw, -lookOffsetY, ref lnUnitsX, ref lnUnitsY, 1);
                lnOffsetX += lnUnitsX;
                lnOffsetY += lnUnitsY;
                lnOffsetZ = 0;
                Trig.PRC(0, 0, deg270 - Roll, lookOffsetY, ref lnUnitsX, ref lnUnitsY, 1);
                lnOffsetZ += lnUnitsY;
                cameraFocus.x -= (float)lnOffsetX;
                cameraFocus.y -= (float)lnOffsetY;
                cameraFocus.z -= (float)lnOffsetZ;
                CameraPos.x -= (float)lnOffsetX;
                CameraPos.y -= (float)lnOffsetY;
                CameraPos.z -= (float)lnOffsetZ;
                ProjectionMatrix = glm.ortho(2.0f * projZoomLevel / 2.0f, 2.0f * projCurZoom / 2.0f, 2.0f * projZoomLevel / 2.0f / aspect, 2.0f * projCurZoom / 2.0f / aspect, -1000f, 100000f);
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0f, 0f, 1f));
            }
        }

        /// <summary>
        /// Zooms the top-down view and shifts it toward the cursor in one step; other modes return
        /// at once.
        /// </summary>
        public void ZoomWithMove(float zoom, float screenX, float screenY)
        {
            if (cameraMode != CameraMode.TopDown)
                return;
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
            float oldZoomLevel = projZoomLevel;
            float wantedZoom = projZoomLevel * zoom;
            // The requested width is always applied to the projection. When the camera height
            // would fall to or below the model top, only the camera height is held at Max.Z plus
            // 1.
            if (-wantedZoom >= ModelBounds.Max.Z)
            {
                ZoomLevel = wantedZoom;
                curZoom = -ZoomLevel;
                projZoomLevel = ZoomLevel;
                projCurZoom = curZoom;
            }
            else
            {
                projZoomLevel = wantedZoom;
                projCurZoom = -projZoomLevel;
                ZoomLevel = -(float)ModelBounds.Max.Z - 1;
                curZoom = (float)ModelBounds.Max.Z + 1;
            }

            CloudPoint pntMove = new CloudPoint();

            // Cursor offset from the control's centre in pixels. The shift uses the old zoom's
            // scale: with screenX 500 in an 800-pixel control and old width 200, the offset is 100
            // pixels, the scale 0.25, and moveX 25.
            vec3 worldCoords = new vec3(screenX - w / 2f, screenY - h / 2f, curZoom);
            float mvIncrement = -(float)oldZoomLevel / w;
            float moveX = worldCoords.x * mvIncrement;
            // Screen y grows downward while world Y grows up, so the vertical shift is negated.
            float moveY = -(worldCoords.y * mvIncrement);
            Console.WriteLine("X: " + screenX.ToString() + ", Y: " + screenY.ToString());
            // The int casts truncate the shift to whole world units.
            LastX += (int)moveX;
            LastY += (int)moveY;
            ViewMatrix = glm.lookAt(new vec3(LastX, LastY, curZoom), new vec3(LastX, LastY, (float)ModelBounds.Max.Z), new vec3(0, 1, 0));
            ProjectionMatrix = glm.ortho(projZoomLevel / 2.0f, projCurZoom / 2.0f, projZoomLevel / 2.0f / aspect, projCurZoom / 2.0f / aspect, -1000f, 10000f);

            BELRORO.Modes.InterfaceMode mode = (ParentView as IInterfaceMode)?.CurrentInterfaceMode;
            if (mode != null)
            {
                if (mode.Mode == InterfaceModes.LiveSection)
                {
                    if (TempLine.Points != null && TempLine.Points.Count == 2)
                    {
                        Point3D start = TempLine.Points.First();
                        Point3D end = TempLine.Points.Last();
                        Point3D center = (start + end) / 2.0;
                        DrawSectionPoints(start, end, center);
                    }
                    else if (TempLine.Points != null && TempLine.Points.Count == 1)
                    {
                        Point3D start = TempLine.Points.First();
                        DrawSectionPoints(start, null, null);
                    }
                }
            }
            UpdateVisibleArea();
        }

        /// <summary>
        /// Called when a pan drag ends; in top-down and orbit modes it clears the point indicator
        /// and reports the visible area, which Pan leaves out.
        /// </summary>
        public override void PanFinal()
        {
            if (cameraMode == CameraMode.TopDown || cameraMode == CameraMode.Orbit)
            {
                Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
                UpdateVisibleArea();
            }
        }

        /// <summary>
        /// Rebuilds the view matrix from the current angles and positions after something else
        /// changed them, and clears the point indicator. Drive-through and street view call it
        /// after moving the camera.
        /// </summary>
        public override void UpdateRotation()
        {
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");

            if (cameraMode == CameraMode.TopDown)
            {
                cameraFocus = new vec3(LastX, LastY, (float)ModelBounds.Max.Z);
                CameraPos = new vec3(LastX, LastY, curZoom);
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 1, 0));
                ProjectionMatrix = glm.ortho(projZoomLevel / 2.0f, projCurZoom / 2.0f, projZoomLevel / 2.0f / aspect, projCurZoom / 2.0f / aspect, -1000f, 100000f);
                Invalidate();
            }
            else if (cameraMode == CameraMode.Orbit)
            {
                CameraPos = new vec3();
                double dist = curZoom - ModelBounds.Max.Z;
                CameraPos.x = cameraFocus.x + (float)(dist / 2 * Math.Cos(Yaw) * Math.Sin(Roll));
                CameraPos.y = cameraFocus.y + (float)(dist / 2 * Math.Sin(Yaw) * Math.Sin(Roll));
                CameraPos.z = cameraFocus.z + (float)(dist / 2 * Math.Cos(Roll));
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0.0f, 0.0f, 1.0f));
                ProjectionMatrix = glm.ortho(2 * projZoomLevel / 2.0f, 2 * projCurZoom / 2.0f, 2 * projZoomLevel / 2.0f / aspect, 2 * projCurZoom / 2.0f / aspect, -1000f, 100000f);
                Invalidate();
            }
            else if (cameraMode == CameraMode.DriveThrough)
            {
                cameraFocus = new vec3();
				// The drive-through focus comes from Trig.PRC with the camera position, Theta and
				// 10.0 for X and Y, and with the camera's Y and Z and Phi for its height.
				Point2D point = Trig.PRC(CameraPos.x, CameraPos.y, Theta, 10.0);
                cameraFocus.x = (float)point.X;
                cameraFocus.y = (float)point.Y;
				point = Trig.PRC(CameraPos.y, CameraPos.z, Phi, 10.0);
                cameraFocus.z = (float)point.Y;
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 0, 1));
                Invalidate();
            }
            else if (cameraMode == CameraMode.StreetView)
            {
				// In street view only the focus height is recomputed from Phi; its X and Y stay as
				// last set.
				Point2D point = Trig.PRC(CameraPos.y, CameraPos.z, Phi, 10.0);
                cameraFocus.z = (float)point.Y;
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 0, 1));
                Invalidate();
            }
        }

        /// <summary>
        /// Turns a mouse drag into camera rotation. Starting from top-down this switches to orbit.
        /// In drive-through and street view it changes the Theta and Phi look angles instead.
        /// </summary>
        public override void DoRotation(MouseEventArgs e)
        {
            if (cameraMode == CameraMode.TopDown || cameraMode == CameraMode.Orbit)
            {
                var mouseEnd = new Point(e.Location.X, e.Location.Y);
                // Any rotation drag in top-down mode enters orbit mode, so Is2D becomes false from
                // here on.
                cameraMode = CameraMode.Orbit;
                // Sensitivity is 0.002 radians per pixel: a 50-pixel drag to the right lowers Yaw
                // by 0.1, and a drag down lowers Roll.
                Yaw = Yaw - (((mouseEnd.X - mouseStartX) * 0.002f));
                Roll = Roll - (((mouseEnd.Y - mouseStartY) * 0.002f));
                // The drag start is moved to the current position, so each call applies only the
                // movement since the previous call.
                mouseStartX = mouseEnd.X;
                mouseStartY = mouseEnd.Y;
                // Roll is kept just short of 0 and pi because at those values the view direction
                // would be parallel to the +Z up vector given to lookAt.
                if (Roll > Math.PI - 0.01) Roll = Math.PI - 0.01;
                else if (Roll < 0.01) Roll = 0.01;
                // Yaw is wrapped by one turn when it leaves 0 to 2*pi; the sines and cosines are
                // unchanged, so the camera does not jump.
                if (Yaw > Math.PI * 2)
                {
                    Yaw -= Math.PI * 2;
                }
                else if (Yaw < 0)
                {
                    Yaw += Math.PI * 2;
                }
                CameraPos = new vec3();
                double dist = curZoom - ModelBounds.Max.Z;
                // Camera placement uses the same spherical formula as Initialize, around the
                // unchanged focus.
                CameraPos.x = cameraFocus.x + (float)(dist / 2 * Math.Cos(Yaw) * Math.Sin(Roll));
                CameraPos.y = cameraFocus.y + (float)(dist / 2 * Math.Sin(Yaw) * Math.Sin(Roll));
                CameraPos.z = cameraFocus.z + (float)(dist / 2 * Math.Cos(Roll));

                ProjectionMatrix = glm.ortho(2.0f * projZoomLevel / 2.0f, 2.0f * projCurZoom / 2.0f, 2.0f * projZoomLevel / 2.0f / aspect, 2.0f * projCurZoom / 2.0f / aspect, -1000f, 100000f);
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0.0f, 0.0f, 1.0f));
                Invalidate();

            }
            else if (cameraMode == CameraMode.DriveThrough || cameraMode == CameraMode.StreetView)
            {
                var mouseEnd = e.Location;
                int xPos = mouseEnd.X - mouseStartX;
                int yPos = mouseEnd.Y - mouseStartY;

                mouseStartX = mouseEnd.X;
                mouseStartY = mouseEnd.Y;

                // Same 0.002 radians-per-pixel sensitivity as the orbit drag.
                Theta -= xPos * 0.002f;
                Phi -= yPos * 0.002f;

                // Theta wraps around a full turn, while Phi below is clamped to 0 to pi so the
                // view cannot tip past vertical.
                if (Theta < 0)
                {
                    Theta += Math.PI * 2;
                }
                else if (Theta > Math.PI * 2)
                {
                    Theta -= Math.PI * 2;
                }

                if (Phi < 0)
                {
                    Phi = 0;
                }
                else if (Phi > Math.PI)
                {
                    Phi = Math.PI;
                }
                // Marks the angles as user-chosen so the next UpdateDriveThrough keeps them.
                customRotation = true;
                cameraFocus = new vec3();
                Point2D point;
                point = Trig.PRC(CameraPos.x, CameraPos.y, Theta, 10.0);
                cameraFocus.x = (float)point.X;
                cameraFocus.y = (float)point.Y;
                point = Trig.PRC(CameraPos.y, CameraPos.z, Phi, 10.0);
                cameraFocus.z = (float)point.Y;
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 0, 1));
                Invalidate();
            }
        }

        /// <summary>
        /// Returns the view to a default. Top-down and orbit both go back to a fitted top-down
        /// view. Drive-through re-aims along the alignment by recomputing Theta and Phi from the
        /// current camera and focus. Street view faces angle 0 at camera height.
        /// </summary>
        public override void Reset()
        {
            if (cameraMode == CameraMode.TopDown || cameraMode == CameraMode.Orbit)
            {
                ResetValues();
                Roll = 0.0;
                Yaw = deg270;
                cameraMode = CameraMode.TopDown;
                // Same fit as the reset path of Initialize, using the stored ModelBounds.
                StartZoom = -(float)Math.Max((ModelBounds.Max.X - ModelBounds.Min.X) * (w / w), (ModelBounds.Max.Y - ModelBounds.Min.Y) * (w / h));
                projZoomLevel = StartZoom;
                projCurZoom = -projZoomLevel;
                if (-StartZoom >= ModelBounds.Max.Z)
                {
                    ZoomLevel = projZoomLevel;
                    curZoom = projCurZoom;
                }
                else
                {
                    ZoomLevel = -(float)ModelBounds.Max.Z - 1.0f;
                    curZoom = (float)ModelBounds.Max.Z + 1.0f;
                }
                aspect = w / h;
                ProjectionMatrix = glm.ortho(projZoomLevel / 2.0f, projCurZoom / 2.0f, projZoomLevel / 2.0f / aspect, projCurZoom / 2.0f / aspect, -1000f, 100000f);
                cameraFocus = new vec3(LastX, LastY, (float)ModelBounds.Max.Z);
                CameraPos = new vec3(LastX, LastY, curZoom);
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 1, 0));
                Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
                BELRORO.Modes.InterfaceMode mode = (ParentView as IInterfaceMode)?.CurrentInterfaceMode;
                if (mode != null)
                {
                    if (mode.Mode == InterfaceModes.LiveSection)
                    {
                        if (TempLine.Points?.Count == 2)
                        {
                            Point3D start = TempLine.Points.First();
                            Point3D end = TempLine.Points.Last();
                            Point3D center = (start + end) / 2.0;
                            DrawSectionPoints(start, end, center);
                        }
                        else if (TempLine.Points?.Count == 1)
                        {
                            Point3D start = TempLine.Points.First();
                            DrawSectionPoints(start, null, null);
                        }
                    }
                }

                UpdateVisibleArea();
            }
            else if (cameraMode == CameraMode.DriveThrough)
            {
                double tempX = 0, tempY = 0;
                Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, ref tempX, ref tempY, 1);
                // Theta and Phi are taken back from the current camera-to-focus geometry, and
                // customRotation is cleared so later chainage updates aim along the alignment
                // again.
                Theta = Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, 1);
                Phi = Trig.RPC(0, CameraPos.z, tempY, cameraFocus.z, 1);
                UpdateRotation();
                customRotation = false;
            }
            else if (cameraMode == CameraMode.StreetView)
            {
                double tempX = 0, tempY = 0;
                // Street view resets to looking along angle 0 at the camera's own height by
                // rebuilding the focus from Trig.PRC with 0 and 10.0.
                Point2D point = Trig.PRC(CameraPos.x, CameraPos.y, 0.0, 10.0);
                tempX = (float)point.X;
                tempY = (float)point.Y;
                cameraFocus = new vec3((float)tempX, (float)tempY, CameraPos.z);
                Theta = Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, 1);
                Phi = Trig.RPC(0, CameraPos.z, 10, cameraFocus.z, 1);
                UpdateRotation();
            }
        }

        /// <summary>
        /// Centres the view on a world X/Y position. LastX/LastY store it relative to the model
        /// centre: x = centre.X + 50 gives LastX 50.
        /// </summary>
        public override void MoveToLocation(double x, double y)
        {
            Point3D center = ModelBounds.Center;
            double centerX = center.X, centerY = center.Y;

            LastX = (float)(x - centerX);
            LastY = (float)(y - centerY);
            float lx = LastX, ly = LastY;
            vec3 cameraPos = new vec3(lx, ly, curZoom);
            cameraFocus = new vec3(lx, ly, (float)ModelBounds.Max.Z);
            ViewMatrix = glm.lookAt(cameraPos, cameraFocus, new vec3(0, 1, 0));
            // Outside top-down, the fresh top-down view matrix is rotated by Yaw about X and Roll
            // about Z.
            if (!Is2D)
            {
                ViewMatrix = glm.rotate(ViewMatrix, (float)Yaw, new vec3(1, 0, 0));
                ViewMatrix = glm.rotate(ViewMatrix, (float)Roll, new vec3(0, 0, 1));
            }
            UpdateVisibleArea();
        }

        /// <summary>
        /// Zooms the top-down view to a rectangle dragged in pixels: its centre becomes the new pan
        /// offset and its larger extent the new view width.
        /// </summary>
        public override void ZoomToWindow(float startX, float startY, float endX, float endY)
        {
            // The rubber-band rectangle is removed first because the zoom it showed is now
            // applied.
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "zoomW");
            float xMin = 0.0f, yMin = 0.0f, xMax = 0.0f, yMax = 0.0f, x = 0.0f, y = 0.0f;
            float worldPerPixel = 1.0f;
            // Example with an 800 by 400 control, width 200 (scale 0.25) and LastX = LastY = 0: a
            // drag from (100,100) to (300,200) gives x from -75 to -25 and y from 25 to 0 (y is
            // negated), so the centre is (-50, 12.5).
            worldPerPixel = -(projZoomLevel / w);
            xMin = ((startX - w / 2) * worldPerPixel) + LastX;
            xMax = ((endX - w / 2) * worldPerPixel) + LastX;
            yMin = -((startY - h / 2) * worldPerPixel) + LastY;
            yMax = -((endY - h / 2) * worldPerPixel) + LastY;

            x = (xMin + xMax) / 2.0f;
            y = (yMin + yMax) / 2.0f;

            LastX = x;
            LastY = y;
            // Continuing the example: the maximum of 50*1 and 25*2 is 50, so the new width is 50.
            // Abs lets the drag run in any direction.
            float zoom = -(float)Math.Max(Math.Abs(xMax - xMin) * (w / w), Math.Abs(yMax - yMin) * (w / h));

            projZoomLevel = zoom;
            projCurZoom = -projZoomLevel;
            if (projCurZoom >= ModelBounds.Max.Z)
            {
                ZoomLevel = projZoomLevel;
                curZoom = projCurZoom;
            }
            else
            {
                curZoom = (float)ModelBounds.Max.Z + 1.0f;
                ZoomLevel = -(float)ModelBounds.Max.Z - 1.0f;
            }
            ProjectionMatrix = glm.ortho(projZoomLevel / 2.0f, projCurZoom / 2.0f, projZoomLevel / 2.0f / aspect, projCurZoom / 2.0f / aspect, 0f, 100000f);

            CameraPos = new vec3(LastX, LastY, curZoom);
            cameraFocus = new vec3(LastX, LastY, (float)ModelBounds.Max.Z);
            ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 1, 0));

            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");

            BELRORO.Modes.InterfaceMode mode = (ParentView as IInterfaceMode)?.CurrentInterfaceMode;
            if (mode != null)
            {
                if (mode.Mode == InterfaceModes.LiveSection)
                {
                    if (TempLine.Points != null && TempLine.Points.Count == 2)
                    {
                        Point3D start = TempLine.Points.First();
                        Point3D end = TempLine.Points.Last();
                        Point3D center = (start + end) / 2.0;
                        DrawSectionPoints(start, end, center);
                    }
                    else if (TempLine.Points != null && TempLine.Points.Count == 1)
                    {
                        Point3D start = TempLine.Points.First();
                        DrawSectionPoints(start, null, null);
                    }
                }
            }
            UpdateVisibleArea();
        }

        /// <summary>
        /// Switches to drive-through at the start of the current alignment, placing the camera at
        /// the configured horizontal and vertical offsets and aiming 10 units ahead. Without a
        /// current alignment it does nothing; errors are written to the console.
        /// </summary>
        public void StartDriveThrough()
        {
            try
            {
                if (Program.FileController.CurrentAlignment == null)
                {
                    return;
                }
                //set the correct settings to the camera mode
                cameraMode = CameraMode.DriveThrough;

                customRotation = false;

                // Drive-through starts at the chainage of the first horizontal element.
                HorizontalElement first = Program.FileController.CurrentAlignment.Horizontal.Elements.First();
                curCh = first.Chainage;
				double forward;
                // forward receives the direction used to aim the camera ahead along the alignment.
                Point2D coords = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(curCh, ApplicationSettings.PointCloud.DriveThroughHorizontalOffset, out forward);
                double zPos = Program.FileController.CurrentAlignment.Vertical.GradeLevel(curCh) + ApplicationSettings.PointCloud.DriveThroughVerticalOffset;
                // The world position is made relative to Min plus half of Size in X and Y,
                // matching the vertex buffers; the height is the grade level plus the vertical
                // offset.
                CameraPos = new vec3((float)(coords.X - (ModelBounds.Min.X + ModelBounds.Size.X / 2.0)), (float)(coords.Y - (ModelBounds.Min.Y + ModelBounds.Size.Y / 2.0)), (float)zPos);
                cameraFocus = new vec3();
                Point2D point;

                // The aim point in X and Y comes from Trig.PRC with the world position, forward
                // and 10.0, and is shifted into the same relative space.
                point = Trig.PRC(coords.X, coords.Y, forward, 10.0);

                cameraFocus.x = (float)(point.X - (ModelBounds.Min.X + ModelBounds.Size.X / 2.0));
                cameraFocus.y = (float)(point.Y - (ModelBounds.Min.Y + ModelBounds.Size.Y / 2.0));
                // The aim height follows the grade 10 chainage units further on, so the view tilts
                // with the vertical profile.
                double zPos2 = Program.FileController.CurrentAlignment.Vertical.GradeLevel(curCh + 10) + ApplicationSettings.PointCloud.DriveThroughVerticalOffset;
                cameraFocus.z = (float)zPos2;
                double tempX = 0, tempY = 0;
                Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, ref tempX, ref tempY, 1);
                // Theta and Phi are derived from the camera-to-focus geometry so that later mouse
                // rotation and UpdateRotation start from the initial aim.
                Theta = Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, 1);
                Phi = Trig.RPC(0, CameraPos.z, tempY, cameraFocus.z, 1);
                ProjectionMatrix = glm.perspectiveFov(45.0f / (180f / (float)Math.PI), w/2, h/2, 1.0f, 1000.0f);
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 0, 1));
                // Keyboard focus goes to this control, presumably so movement keys reach the
                // scene.
                Focus();
                UpdateRotation();
                UpdateVisibleArea();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Moves the drive-through camera to chainage ch, clamped to the alignment's range, and
        /// re-aims it along the alignment unless the user has rotated the view. A line being drawn
        /// is stretched to the mouse again.
        /// </summary>
        public void UpdateDriveThrough(double ch)
        {
            try
            {
                if (Program.FileController.CurrentAlignment == null)
                {
                    return;
                }
                double minCh = Program.FileController.CurrentAlignment.Horizontal.MinChainage, maxCh = Program.FileController.CurrentAlignment.Horizontal.MaxChainage;
                // Out-of-range chainages are clamped: with a range of 0 to 4800, a request for
                // 5000 becomes 4800 and one for -10 becomes 0.
                if (ch >= maxCh)
                {
                    ch = maxCh;
                }
                if (ch <= minCh)
                {
                    ch = minCh;
                }
                curCh = ch;
				double forward;
                Point2D coords = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(curCh, ApplicationSettings.PointCloud.DriveThroughHorizontalOffset, out forward);
                double zPos = Program.FileController.CurrentAlignment.Vertical.GradeLevel(curCh) + ApplicationSettings.PointCloud.DriveThroughVerticalOffset;
                CameraPos = new vec3((float)(coords.X - (ModelBounds.Min.X + ModelBounds.Size.X / 2.0)), (float)(coords.Y - (ModelBounds.Min.Y + ModelBounds.Size.Y / 2.0)), (float)zPos);
                Point2D point;
                point = Trig.PRC(coords.X, coords.Y, forward, 10.0);
                cameraFocus.x = (float)point.X - (float)(ModelBounds.Min.X + ModelBounds.Size.X / 2.0);
                cameraFocus.y = (float)point.Y - (float)(ModelBounds.Min.Y + ModelBounds.Size.Y / 2.0);
                double zPos2 = Program.FileController.CurrentAlignment.Vertical.GradeLevel(curCh + 10) + ApplicationSettings.PointCloud.DriveThroughVerticalOffset;
                cameraFocus.z = (float)zPos2;
                double tempX = 0, tempY = 0;

                Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, ref tempX, ref tempY, 1);
                // After a user drag, Theta and Phi are kept, so the camera moves along the
                // alignment while keeping the chosen look direction.
                if (!customRotation)
                {
                    Theta = Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, 1);
                    Phi = Trig.RPC(0, CameraPos.z, tempY, cameraFocus.z, 1);
                }

                if (TempLine != null)
                {
                    if (TempLine.Points != null)
                    {
                        // With one committed point, the rubber band is redrawn to the current
                        // mouse position because the view under the cursor has moved.
                        if (TempLine.Points.Count == 1)
                        {
                            Point p = PointToClient(Program.MainForm.GetMousePos());
                            MouseEventArgs e = new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0);
                            AddLineRubberBand(e, "tLine");
                        }
                    }
                }
                UpdateRotation();
                UpdateVisibleArea();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Leaves drive-through for top-down using the stored LastX/LastY and zoom, which
        /// drive-through does not change, so the previous top-down view returns. Errors are written
        /// to the console.
        /// </summary>
        public void EndDriveThrough()
        {
            try
            {
                //set the correct settings to the camera mode
                cameraMode = CameraMode.TopDown;
                CameraPos = new vec3(LastX, LastY, curZoom);
                cameraFocus = new vec3(LastX, LastY, (float)ModelBounds.Max.Z);
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 1, 0));
                ProjectionMatrix = glm.ortho(projZoomLevel / 2.0f, projCurZoom / 2.0f, projZoomLevel / 2.0f / aspect, projCurZoom / 2.0f / aspect, 0f, 100000f);
                UpdateVisibleArea();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Enters street view at a world position facing angle 0 at eye height z, derives Theta and
        /// Phi from that aim, and sets a perspective projection.
        /// </summary>
        public void StartStreetView(double x, double y, double z)
        {
            cameraMode = CameraMode.StreetView;
            curX = x; curY = y; curZ = z;
            CameraPos = new vec3((float)(x - (ModelBounds.Min.X + ModelBounds.Size.X / 2.0)), (float)(y - (ModelBounds.Min.Y + ModelBounds.Size.Y / 2.0)), (float)z);
            cameraMode = CameraMode.StreetView;
            Point2D point;
            point = Trig.PRC(CameraPos.x, CameraPos.y, 0, 10.0);
            cameraFocus = new vec3((float)point.X, (float)point.Y, (float)z);
            double tempX = 0, tempY = 0;
            Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, ref tempX, ref tempY, 1);
            Theta = Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, 1);
            Phi = Trig.RPC(0, CameraPos.z, tempY, cameraFocus.z, 1);
            ProjectionMatrix = glm.perspectiveFov(45.0f / (180f / (float)Math.PI), w/2, h/2, 1.0f, 1000.0f);
            ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 0, 1));
            UpdateVisibleArea();
            UpdateRotation();
        }

        /// <summary>
        /// Moves the street-view camera to a new world position while keeping the current Theta and
        /// Phi look direction; a line being drawn follows the mouse again.
        /// </summary>
        public void UpdateStreetView(double x, double y, double z)
        {
            curX = x; curY = y; curZ = z;
            vec3 delta = new vec3(cameraFocus.x - CameraPos.x, cameraFocus.y - CameraPos.y, cameraFocus.z - CameraPos.z);
            CameraPos = new vec3((float)(x - (ModelBounds.Min.X + ModelBounds.Size.X / 2.0)), (float)(y - (ModelBounds.Min.Y + ModelBounds.Size.Y / 2.0)), (float)z);
            Point2D point;
            // The focus is rebuilt from the new position with the stored angles, so walking does
            // not turn the view.
            point = Trig.PRC(CameraPos.x, CameraPos.y, Theta, 10.0);
            cameraFocus = new vec3((float)point.X, (float)point.Y, (float)z);
            point = Trig.PRC(CameraPos.y, CameraPos.z, Phi, 10.0);
            cameraFocus.z = (float)point.Y;
            double tempX = 0, tempY = 0;
            Trig.RPC(CameraPos.x, CameraPos.y, cameraFocus.x, cameraFocus.y, ref tempX, ref tempY, 1);
            ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 0, 1));
            UpdateVisibleArea();
            if (TempLine != null)
            {
                if (TempLine.Points != null)
                {
                    if (TempLine.Points.Count == 1)
                    {
                        Point p = PointToClient(Program.MainForm.GetMousePos());
                        MouseEventArgs e = new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0);
                        AddLineRubberBand(e, "tLine");
                    }
                }
            }
            UpdateRotation();
        }

        /// <summary>
        /// Leaves street view for the stored top-down view, as EndDriveThrough does.
        /// </summary>
        public void EndStreetView()
        {
            try
            {
                //set the correct settings to the camera mode
                cameraMode = CameraMode.TopDown;
                CameraPos = new vec3(LastX, LastY, curZoom);
                cameraFocus = new vec3(LastX, LastY, (float)ModelBounds.Max.Z);
                ViewMatrix = glm.lookAt(CameraPos, cameraFocus, new vec3(0, 1, 0));
                ProjectionMatrix = glm.ortho(projZoomLevel / 2.0f, projCurZoom / 2.0f, projZoomLevel / 2.0f / aspect, projCurZoom / 2.0f / aspect, 0f, 100000f);
                UpdateVisibleArea();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Adds a picked point to the temporary line and rebuilds its buffers. It waits for any
        /// running section worker and cancels the parent's section first. When no point is found
        /// under the cursor, or the parent is not a point-cloud view, nothing changes. Live-section
        /// mode also draws start and end disc markers in top-down frames.
        /// </summary>
        public override void AddLinePoint(MouseEventArgs e, string key)
        {
            double pntX = 0, pntY = 0, pntZ = 0;
            byte r = 0, g = 0, b = 0;
            ushort intensity = 0;
            BELRORO.Modes.InterfaceMode mode = (ParentView as IInterfaceMode)?.CurrentInterfaceMode;
            BELRORO.Modes.ControlMode Cmode = (ParentView as IControlMode)?.CurrentControlMode;
            if (mode != null)
            {
                // Pumps window messages while repeatedly asking the section worker to cancel, so
                // this blocks the UI handler until the worker stops.
                while (WorkerPool.SectionWorker.IsBusy)
                {
                    System.Windows.Forms.Application.DoEvents();
                    WorkerPool.SectionWorker.CancelAsync();
                }

                if (!(ParentView is IPointCloudView pointCloudView))
                {
                    return;
                }
                (ParentView as ICrossSection)?.CancelSection();
                // In live-section top-down mode the point is the unprojected screen position with
                // no cloud search. The selection scene searches the filtered and selected points
                // with the zones. Any other scene takes the octree point closest to the screen
                // ray.
                if (mode.Mode == InterfaceModes.LiveSection && Is2D)
                {
                    CloudPoint screenPoint = GetPointFromScreenPoint(e.X, e.Y);
                    pntX = screenPoint.X;
                    pntY = screenPoint.Y;
                    pntZ = screenPoint.Z;
                }
                else if (Type == SceneType.SELECTION)
                {
                    if (!OctreeInterop.FindClosePointFromSelection(GetRayFromScreenPoint(e.X, e.Y), FilteredPoints, SelectedPoints, ParentView.Geometry.SelectionZones, ParentView.Geometry.DeselectionZones, pointCloudView.CurrentOctree, ref pntX, ref pntY, ref pntZ, ref r, ref g, ref b, ref intensity))
                    {
                        return;
                    }
                    pointCloudView.UpdateCurrentPoint(pntX, pntY, pntZ, r, g, b, false);
                }
                else
                {
                    if (!OctreeInterop.FindClosestPoint(GetRayFromScreenPoint(e.X, e.Y), pointCloudView.CurrentOctree, ref pntX, ref pntY, ref pntZ, ref r, ref g, ref b, ref intensity))
                    {
                        return;
                    }
                    pointCloudView.UpdateCurrentPoint(pntX, pntY, pntZ, r, g, b, false);
                }

                // The temporary line is created on the first pick, so later methods can rely on it
                // once a point has been added.
                if (TempLine == null)
                {
                    TempLine = new Line();
                }

                TempLine.Points.Add(new Point3D(pntX, pntY, pntZ));
                // Each point takes three floats; the colour arrays match the position array so the
                // buffer loader can pair them.
                float[] points = new float[TempLine.Points.Count * 3];
                float[] colours = new float[TempLine.Points.Count * 3];
                float[] pointColours = new float[TempLine.Points.Count * 3];
                Point3D modelCenter = ModelBounds.Center;
                double centerX = modelCenter.X;
                double centerY = modelCenter.Y;
                float cR = 0f, cG = 0f, cB = 0f;
                float pR = 0f, pG = 0f, pB = 0f;
                if (mode.Mode == InterfaceModes.AddLine)
                {
                    // In add-line mode the line takes the last used feature's colour (black if
                    // there is none) and the current line width; other modes use a thickness of
                    // 0.5.
                    BELMETO.Models.Feature feature = ApplicationSettings.Feature.LastLineFeature;
                    if (feature != null)
                    {
                        cR = feature.R / 255.0f;
                        cG = feature.G / 255.0f;
                        cB = feature.B / 255.0f;
                    }
                    TempLine.Thickness = ApplicationSettings.Feature.CurrentLineWidth;
                }
                else
                {
                    TempLine.Thickness = 0.5;
                }
                // Vertex markers use either the line's colour or the configured point colour.
                if (ApplicationSettings.Line.UseLineColor)
                {
                    pR = cR;
                    pG = cG;
                    pB = cB;
                }
                else
                {
                    pR = ApplicationSettings.Line.PointColor.R / 255.0f;
                    pG = ApplicationSettings.Line.PointColor.G / 255.0f;
                    pB = ApplicationSettings.Line.PointColor.B / 255.0f;
                }

                if (mode.Mode == InterfaceModes.LiveSection)
                {
                    bool is2D = Is2D;
                    // Holds 60 xyz vertices for one marker disc.
                    float[] sPoints = new float[30 * 3 * 2];
                    float[] sColours = new float[30 * 3 * 2];
                    int y = 0;
                    for (int i = 0; i < TempLine.Points.Count; i++)
                    {
                        Point3D item = TempLine.Points[i];
                        points[y] = (float)(item.X - centerX);
                        colours[y++] = cR;
                        points[y] = (float)(item.Y - centerY);
                        colours[y++] = cG;
                        // In top-down frames the line lies on the model top, so it is not hidden
                        // by points drawn at their own height.
                        points[y] = is2D ? (float)ModelBounds.Max.Z : (float)item.Z;
                        colours[y++] = cB;
                        if (is2D)
                        {
                            string id = "";
                            // The first point gets a red disc under "SectionStart" and the second
                            // a blue disc under "SectionEnd".
                            if (i == 0)
                            {
                                pR = 1;
                                pG = 0;
                                pB = 0;
                                id = "SectionStart";
                            }
                            else if(i == 1)
                            {
                                pR = 0;
                                pG = 0;
                                pB = 1;
                                id = "SectionEnd";
                            }
                            // The radius scales the bounds' size per pixel by the zoom ratio, so
                            // the disc keeps a steady screen size. Example: width 200 over 800
                            // pixels at half the fitted width gives 200/800 * 0.5 * 7 = 0.875
                            // units.
                            double circleRad = 0;
                            if (ModelBounds.Size.X > ModelBounds.Size.Y)
                            {
                                circleRad = ModelBounds.Size.X / Width * (projZoomLevel / StartZoom) * 7;
                            }
                            else
                            {
                                circleRad = ModelBounds.Size.Y / Height * (projZoomLevel / StartZoom) * 7;
                            }
                            List<Point3D> points2 = Geometry.GenerateCircle(item.X - centerX, item.Y - centerY, ModelBounds.Max.Z, circleRad, 60);
                            int y2 = 0;
                            for (int j = 0; j < points2.Count(); j++)
                            {
                                Point3D point = points2.ElementAt(j);
                                sPoints[y2] = (float)point.X;
                                sColours[y2++] = pR;
                                sPoints[y2] = (float)point.Y;
                                sColours[y2++] = pG;
                                sPoints[y2] = (float)point.Z;
                                sColours[y2++] = pB;
                            }
                            Program.MainForm.LoadBufferToDictionary(this, OneTimeBuffers, id, sPoints, sColours);
                        }
                    }
                    // Live-section lines get only the line buffer; the vertex-marker buffer is
                    // built in the other branch.
                    Program.MainForm.LoadBufferToDictionary(this, LineToolBuffers, key, points, colours);
                }
                else
                {
                    int y = 0;
                    for (int i = 0; i < TempLine.Points.Count; i++)
                    {
                        Point3D item = TempLine.Points[i];
                        points[y] = (float)(item.X - centerX);
                        colours[y] = cR;
                        pointColours[y++] = pR;
                        points[y] = (float)(item.Y - centerY);
                        colours[y] = cG;
                        pointColours[y++] = pG;
                        points[y] = (float)item.Z;
                        colours[y] = cB;
                        pointColours[y++] = pB;
                    }
                    Program.MainForm.LoadBufferToDictionary(this, LineToolBuffers, key, points, colours);
                    // The marker buffer key is made by replacing "Line" with "Points" in the key,
                    // so "tLine" pairs with the "tPoints" buffer read by Draw.
                    Program.MainForm.LoadBufferToDictionary(this, LineToolBuffers, key.Replace("Line", "Points"), points, pointColours);
                }
            }
        }

        /// <summary>
        /// Redraws the temporary line with one extra trailing vertex at the mouse position while
        /// drawing, and shows bearing and distance to the cursor in top-down mode. It returns with
        /// no temporary line, no committed points or no interface mode.
        /// </summary>
        public override void AddLineRubberBand(MouseEventArgs e, string key)
        {
            if (TempLine == null)
            {
                return;
            }
            float[] points;
            float[] colourLines;
            float[] colour;
            if (TempLine.Points.Count < 1)
            {
                return;
            }
            BELRORO.Modes.InterfaceMode mode = (ParentView as IInterfaceMode)?.CurrentInterfaceMode;
            BELRORO.Modes.ControlMode Cmode = (ParentView as IControlMode)?.CurrentControlMode;
            if (mode == null)
            {
                return;
            }
            // In live-section top-down mode the section markers are rebuilt instead, with the
            // mouse as the free end.
            if (mode.Mode == InterfaceModes.LiveSection && Is2D)
            {
                Point3D start = TempLine.Points.First();
                DrawSectionPoints(start, null, null);
                return;
            }
            // One slot more than the committed points, for the cursor vertex.
            int newSize = TempLine.Points.Count + 1;
            points = new float[newSize * 3];
            colourLines = new float[newSize * 3];
            colour = new float[newSize * 3];
            Point3D modelCenter = ModelBounds.Center;
            double centerX = modelCenter.X;
            double centerY = modelCenter.Y;
            float cR = 0f, cG = 0f, cB = 0f;
            float pR = 0f, pG = 0f, pB = 0f;
            if (mode.Mode == InterfaceModes.AddLine)
            {
                BELMETO.Models.Feature feature = ApplicationSettings.Feature.LastLineFeature;
                if (feature != null)
                {
                    cR = feature.R / 255.0f;
                    cG = feature.G / 255.0f;
                    cB = feature.B / 255.0f;
                }
                TempLine.Thickness = ApplicationSettings.Feature.CurrentLineWidth;
            }
            else
            {
                TempLine.Thickness = 0.5;
            }
            if (ApplicationSettings.Line.UseLineColor)
            {
                pR = cR;
                pG = cG;
                pB = cB;
            }
            else
            {
                pR = ApplicationSettings.Line.PointColor.R / 255.0f;
                pG = ApplicationSettings.Line.PointColor.G / 255.0f;
                pB = ApplicationSettings.Line.PointColor.B / 255.0f;
            }

            int i = 0;
            CloudPoint screenPoint = new CloudPoint();
            for (int j = 0; j < TempLine.Points.Count; j++)
            {
                Point3D curPoint = TempLine.Points[j];
                points[i] = (float)(curPoint.X - centerX);
                colourLines[i] = cR;
                colour[i++] = pR;
                points[i] = (float)(curPoint.Y - centerY);
                colourLines[i] = cG;
                colour[i++] = pG;
                points[i] = (float)curPoint.Z;
                colourLines[i] = cB;
                colour[i++] = pB;
            }
            // The cursor vertex is the unprojected screen position, not a picked cloud point, so
            // it moves smoothly between points.
            screenPoint = GetPointFromScreenPoint(e.X, e.Y);
            points[i] = (float)(screenPoint.X - centerX);
            colourLines[i] = cR;
            colour[i++] = pR;
            points[i] = (float)(screenPoint.Y - centerY);
            colourLines[i] = cG;
            colour[i++] = pG;
            points[i] = (float)screenPoint.Z;
            colourLines[i] = cB;
            colour[i++] = pB;
            if (Is2D)
            {
                double brg = 0.0, dist = 0.0;
                // Bearing and distance run from the last committed point to the cursor; the
                // bearing is formatted according to the window's bearing format setting.
                Trig.RPC(TempLine.Points.Last().X, TempLine.Points.Last().Y, screenPoint.X, screenPoint.Y, ref brg, ref dist, 1);

                (ParentView as IPointCloudView)?.UpdateBearingDistance(BELMETO.Services.Conversions.GetBrgFromFormat(ApplicationSettings.Window.BrgFormat, brg), dist);
            }
            // The line and marker buffers are updated in place under the paired keys.
            Program.MainForm.UpdateBufferInDictionary(this, LineToolBuffers, key, points, true, colourLines, true);
            Program.MainForm.UpdateBufferInDictionary(this, LineToolBuffers, key.Replace("Line", "Points"), points, true, colour, true);
            Invalidate();
        }

        /// <summary>
        /// Adds a coded point at the cloud point picked under the cursor, styled by the last point
        /// feature, and passes it to the geometry and the parent view. Nothing is added when no
        /// point is found or the parent is not a point-cloud view.
        /// </summary>
        public override void AddPoint(MouseEventArgs e)
        {
            double pntX = 0, pntY = 0, pntZ = 0;
            byte r = 0, g = 0, b = 0;
            ushort intensity = 0;
            if (!(ParentView is IPointCloudView pointCloudView))
            {
                return;
            }
            (ParentView as ICrossSection)?.CancelSection();
            if (Type == SceneType.SELECTION)
            {
                if (!OctreeInterop.FindClosePointFromSelection(GetRayFromScreenPoint(e.X, e.Y), FilteredPoints, SelectedPoints, ParentView.Geometry.SelectionZones, ParentView.Geometry.DeselectionZones, pointCloudView.CurrentOctree, ref pntX, ref pntY, ref pntZ, ref r, ref g, ref b, ref intensity))
                {
                    return;
                }
            }
            else
            {
                if (!BELMETO.Services.OctreeInterop.FindClosestPoint(GetRayFromScreenPoint(e.X, e.Y), pointCloudView.CurrentOctree, ref pntX, ref pntY, ref pntZ, ref r, ref g, ref b, ref intensity))
                {
                    return;
                }
            }
            pointCloudView.UpdateCurrentPoint(pntX, pntY, pntZ, r, g, b, false);
            BELMETO.Models.Feature feature = ApplicationSettings.Feature.LastPointFeature;
            // Defaults to an empty code with a width of 0.2; the feature's colour and code replace
            // them when a feature is set.
            CodedPoint newPoint = new CodedPoint(pntX, pntY, pntZ, 0, 0, 0, "", 0.2f);
            if (feature != null)
            {
                newPoint.Color = System.Drawing.Color.FromArgb(feature.R, feature.G, feature.B);
                newPoint.Code = feature.Code;
            }
            newPoint.Thickness = (float)ApplicationSettings.Feature.CurrentPointWidth;
            // The ID is the list count before adding, so with 5 existing points the new point gets
            // ID 5.
            newPoint.SetID(ParentView.Geometry.Points.Count);
            ParentView.Geometry.Points.Add(newPoint);
            pointCloudView.AddPointToScene(newPoint);
        }
        
        /// <summary>
        /// Appends the unprojected cursor position to the selection polygon and reloads its outline
        /// buffer with black vertices at Z 0.
        /// </summary>
        public override void AddPolygonPoint(MouseEventArgs e, string key)
        {
            CloudPoint screenPoint = GetPointFromScreenPoint(e.X, e.Y);
            SelectionPolygon.Points.Add(new Point3D(screenPoint.X, screenPoint.Y, screenPoint.Z));
            float[] points = new float[SelectionPolygon.Points.Count * 3];
            float[] colours = new float[SelectionPolygon.Points.Count * 3];
            Point3D modelCenter = ModelBounds.Center;
            int j = 0;
            for (int i = 0; i < SelectionPolygon.Points.Count; i++)
            {
                Point2D ponit = SelectionPolygon.Points[i];
                points[j] = (float)(ponit.X - modelCenter.X);
                colours[j++] = 0.0f;
                points[j] = (float)(ponit.Y - modelCenter.Y);
                colours[j++] = 0.0f;
                points[j] = 0.0f;
                colours[j++] = 0.0f;
            }
            Program.MainForm.LoadBufferToDictionary(this, OneTimeBuffers, key, points, colours);
        }

        /// <summary>
        /// Redraws the selection polygon outline plus a trailing vertex at the cursor. It stops
        /// once the polygon has been closed by RemovedDuplicated.
        /// </summary>
        public override void AddPolygonRubberBand(MouseEventArgs e, string key)
        {
            if (SelectionPolygon.RemovedDuplicated)
                return;
            int newSize = SelectionPolygon.Points.Count + 1;
            float[] points = new float[newSize * 3];
            float[] colours = new float[newSize * 3];
            Point3D modelCenter = ModelBounds.Center;
            int x = 0;
            for (int i = 0; i < SelectionPolygon.Points.Count; i++)
            {
                Point2D curPOint = SelectionPolygon.Points[i];
                points[x] = (float)(curPOint.X - modelCenter.X);
                colours[x++] = 0.0f;
                points[x] = (float)(curPOint.Y - modelCenter.Y);
                colours[x++] = 0.0f;
                // The rubber-band outline is placed at the model top height, while AddPolygonPoint
                // uses 0; with depth testing off in top-down frames the outline still draws over
                // the cloud.
                points[x] = (float)ModelBounds.Max.Z;
                colours[x++] = 0.0f;
            }
            CloudPoint screenPoint = GetPointFromScreenPoint(e.X, e.Y);
            points[x] = (float)(screenPoint.X - modelCenter.X);
            colours[x++] = 0.0f;
            points[x] = (float)(screenPoint.Y - modelCenter.Y);
            colours[x++] = 0.0f;
            points[x] = (float)ModelBounds.Max.Z;
            colours[x++] = 0.0f;
            Program.MainForm.LoadBufferToDictionary(this, OneTimeBuffers, key, points, colours);
            Invalidate();
        }

        /// <summary>
        /// Closes the selection polygon: it recolours its outline blue, starts a progress bar,
        /// copies the vertices into a new zone marked as selection or deselection, and hands the
        /// zone to the parent point-cloud view. Then it starts a fresh polygon and hides the
        /// outline.
        /// </summary>
        public override void FinalizePolygonSelection(MouseEventArgs e, string key, bool isDeselect)
        {
            SelectionPolygon.CalculateBounds(ModelBounds);
            float[] points = new float[SelectionPolygon.Points.Count * 3];
            float[] colours = new float[SelectionPolygon.Points.Count * 3];
            Point3D modelCenter = ModelBounds.Center;
            int j = 0;
            for (int i = 0; i < SelectionPolygon.Points.Count; i++)
            {
                Point2D point = SelectionPolygon.Points[i];
                points[j] = (float)(point.X - modelCenter.X);
                colours[j++] = 0.0f;
                points[j] = (float)(point.Y - modelCenter.Y);
                // Colour (0, 0.047, 1) marks the finished outline.
                colours[j++] = 0.047F;
                points[j] = 0.0f;
                colours[j++] = 1.0f;
            }
            Program.MainForm.UpdateBufferInDictionary(this, OneTimeBuffers, key, points, true, colours, true);
            Invalidate();
            Program.MainForm.StartProgressBar(Program.Language["MB_0152"], true);
            ZonePolygon zonePolygon = new ZonePolygon();
            foreach (Point2D ponit2D in SelectionPolygon.Points)
            {
                zonePolygon.Points.Add(new Point3D(ponit2D.X, ponit2D.Y, 0));
            }
            zonePolygon.CalculateBounds(ModelBounds);
            zonePolygon.IsDeselectionZone = isDeselect;
            if (!(ParentView is IPointCloudView ppc))
            {
                return;
            }
            ppc.AddZoneToScene(zonePolygon);
            // A new polygon replaces the used one, so the zone handed over keeps its own copy of
            // the vertices.
            SelectionPolygon = new ZonePolygon();
            ShowPolygon = false;
        }

        /// <summary>
        /// Picks the cloud point under the cursor and reports it to the parent view, optionally
        /// with a popup. It returns without a report when nothing is found or the parent is not a
        /// point-cloud view.
        /// </summary>
        public override void SelectPoint(MouseEventArgs e, bool showPopup = false)
        {
            CloudPoint screenPoint = GetPointFromScreenPoint(e.X, e.Y);
            double pntX = 0, pntY = 0, pntZ = 0;
            byte r = 0, g = 0, b = 0;
            ushort intensity = 0;
            if (!(ParentView is IPointCloudView pointCloudView))
            {
                return;
            }
            (ParentView as ICrossSection)?.CancelSection();
            if (Type == SceneType.SELECTION)
            {
                if (!OctreeInterop.FindClosePointFromSelection(GetRayFromScreenPoint(e.X, e.Y), FilteredPoints, SelectedPoints, ParentView.Geometry.SelectionZones, ParentView.Geometry.DeselectionZones, pointCloudView.CurrentOctree, ref pntX, ref pntY, ref pntZ, ref r, ref g, ref b, ref intensity))
                {
                    return;
                }
            }
            else
            {
                if (!OctreeInterop.FindClosestPoint(GetRayFromScreenPoint(e.X, e.Y), pointCloudView.CurrentOctree, ref pntX, ref pntY, ref pntZ, ref r, ref g, ref b, ref intensity))
                {
                    return;
                }
            }
            pointCloudView.UpdateCurrentPoint(pntX, pntY, pntZ, r, g, b, false, "", showPopup);
        }

        /// <summary>
        /// Top-down uses the base mapping. Other modes unproject the screen position onto the near
        /// plane and return that point in world coordinates.
        /// </summary>
        public override CloudPoint GetPointFromScreenPoint(int screenX, int screenY)
        {
            if (cameraMode == CameraMode.TopDown)
                return base.GetPointFromScreenPoint(screenX, screenY);
            // WinForms measures y down from the top, while the viewport given to UnProject starts
            // at the bottom, so y is flipped. Window depth 0 and 1 give points on the near and far
            // planes.
            vec3 near = Scene.UnProject(new vec3(screenX, Height - screenY, 0.0f), ViewMatrix, ProjectionMatrix, new vec4(0, 0, Width, Height));
            vec3 far = Scene.UnProject(new vec3(screenX, Height - screenY, 1.0f), ViewMatrix, ProjectionMatrix, new vec4(0, 0, Width, Height));
            Point3D vector3 = new Point3D();
            vector3.X = CameraPos.x + (ModelBounds.Min.X + ModelBounds.Size.X / 2.0);
            vector3.Y = CameraPos.y + (ModelBounds.Min.Y + ModelBounds.Size.Y / 2.0);
            vector3.Z = CameraPos.z;
            Point3D direction = new Point3D(far.x - near.x, far.y - near.y, far.z - near.z);
            // The near-plane point is shifted back into world X and Y by adding Min plus half of
            // Size; Z is already absolute.
            return new CloudPoint(near.x + (ModelBounds.Min.X + ModelBounds.Size.X / 2.0), near.y + (ModelBounds.Min.Y + ModelBounds.Size.Y / 2.0), near.z);
        }

        /// <summary>
        /// Builds the picking ray used by the point searches. Top-down uses the base ray; other
        /// modes run from the near-plane point toward the far-plane point.
        /// </summary>
        public override BELMETO.Models.Ray GetRayFromScreenPoint(int screenX, int screenY)
        {
            if (Is2D)
            {
                return base.GetRayFromScreenPoint(screenX, screenY);
            }
            vec3 near = Scene.UnProject(new vec3(screenX, Height - screenY, 0.0f), ViewMatrix, ProjectionMatrix, new vec4(0, 0, Width, Height));
            vec3 far = Scene.UnProject(new vec3(screenX, Height - screenY, 1.0f), ViewMatrix, ProjectionMatrix, new vec4(0, 0, Width, Height));
            Point3D dir = new Point3D(far.x - near.x, far.y - near.y, far.z - near.z);
            Point3D center = new Point3D(near.x + (ModelBounds.Min.X + ModelBounds.Size.X / 2.0), near.y + (ModelBounds.Min.Y + ModelBounds.Size.Y / 2.0), near.z);
            // The third argument is the near point pushed 1000 times the near-to-far vector along
            // the ray; FindClosestLine measures distance against the segment from Origin to End.
            return new BELMETO.Models.Ray(center, dir, new Point3D(center.X, center.Y, center.Z) + dir * 1000);
        }

        /// <summary>
        /// Moves one part of the live section while it is dragged. Hook 0 moves the start, hook 1
        /// the end, and hook 2 the whole section about its centre. When locked to an alignment, the
        /// result is forced perpendicular to it. The new points go to DrawSectionPoints.
        /// </summary>
        public override void RedrawSection(MouseEventArgs e, string key, int hookID)
        {
            float[] sPoints = new float[6 * 1];
            float[] sColours = new float[6 * 1];
            float[] cPoints = new float[30 * 3 * 2];
            float[] cColours = new float[30 * 3 * 2];
            Point3D start = new Point3D();
            Point3D end = new Point3D();
            Point3D center = new Point3D();
            // Section locking applies when the setting is on or the parent is in tunnel mode;
            // without a current alignment the section falls back to free editing.
            if(ApplicationSettings.Section.LockToAlignment || (ParentView as ITunnel)?.TunnelMode == true)
            {
                if(Program.FileController.CurrentAlignment != null)
                {
                    double offset = 0;
                    double chainage = 0;
                    Point2D screenPointOT = new Point2D();
                    // For hooks 0 and 1 the half-width is the distance from the cursor to the
                    // section's midpoint, so dragging an end outward widens both sides equally.
                    if (hookID == 0)
                    {
                        CloudPoint screenPoint = GetPointFromScreenPoint(e.X, e.Y);
                        Point3D MiddlePointTL = (TempLine.Points.Last() + TempLine.Points.First()) / 2.0;
                        offset = Vector.FnDistance(screenPoint.X, screenPoint.Y, MiddlePointTL.X, MiddlePointTL.Y);
                        screenPointOT.X = screenPoint.X;
                        screenPointOT.Y = screenPoint.Y;
                    }
                    else if(hookID == 1)
                    {
                        CloudPoint screenPoint = GetPointFromScreenPoint(e.X, e.Y);
                        Point3D MiddlePointTL = (TempLine.Points.Last() + TempLine.Points.First()) / 2.0;
                        offset = Vector.FnDistance(screenPoint.X, screenPoint.Y, MiddlePointTL.X, MiddlePointTL.Y);
                        screenPointOT.X = screenPoint.X;
                        screenPointOT.Y = screenPoint.Y;
                    }
                    else if (hookID == 2)
                    {
                        var tempP1 = TempLine.Points.First();
                        var tempP2 = TempLine.Points.Last();
                        CloudPoint screenPoint = GetPointFromScreenPoint(e.X, e.Y);
                        // For hook 2 the half-width stays half the current section length, so
                        // moving the section keeps its width.
                        offset = Vector.FnDistance(tempP1.X, tempP1.Y, tempP2.X, tempP2.Y) / 2.0;
                        screenPointOT.X = screenPoint.X;
                        screenPointOT.Y = screenPoint.Y;
                    }

                    AlignmentVector5 output = new AlignmentVector5();
                    // The chainage is that of the cursor projected onto the alignment; when the
                    // projection fails, the nearer end of the alignment is used instead.
                    if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(screenPointOT, ref output))
                    {
                        chainage = output.chainage;
                    }
                    else
                    {
                        double chStart = Program.FileController.CurrentAlignment.Horizontal.Elements.First().Chainage, chEnd = Program.FileController.CurrentAlignment.Horizontal.Elements.Last().Chainage;
                        Point2D pos = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chStart, 0.0);
                        Point3D s = new Point3D(pos.X, pos.Y, 0);
                        pos = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chEnd, 0.0);
                        Point3D e1 = new Point3D(pos.X, pos.Y, 0);
                        double ss = Vector.FnDistance(screenPointOT.X, screenPointOT.Y, s.X, s.Y), es = Vector.FnDistance(screenPointOT.X, screenPointOT.Y, e1.X, e1.Y);
                        //Check if ss or es are closer
                        if (ss <= es)
                            chainage = chStart;
                        else
                            chainage = chEnd - 0.001;
                    }

                    // All three points take the grade elevation at that chainage; centre, start
                    // and end lie at offsets 0, -offset and +offset, square to the alignment.
                    double alignmentElevation = Program.FileController.CurrentAlignment.Vertical.GradeLevel(chainage);
                    screenPointOT = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chainage, 0.0);
                    center = new Point3D(screenPointOT.X, screenPointOT.Y, alignmentElevation);
                    screenPointOT = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chainage, -offset);
                    start = new Point3D(screenPointOT.X, screenPointOT.Y, alignmentElevation);
                    screenPointOT = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chainage, offset);
                    end = new Point3D(screenPointOT.X, screenPointOT.Y, alignmentElevation);
                }
                else 
                {
                    if (hookID == 0)
                    {
                        // Free editing: hook 0 replaces the start, hook 1 replaces the end, and
                        // the centre is recomputed as the midpoint.
                        start = GetPointFromScreenPoint(e.X, e.Y);
                        end = TempLine.Points.Last().Copy();
                        center = (start + end) / 2.0;
                    }
                    else if (hookID == 1)
                    {
                        start = TempLine.Points.First().Copy();
                        end = GetPointFromScreenPoint(e.X, e.Y);
                        center = (start + end) / 2.0;
                    }
                    else if (hookID == 2)
                    {
                        // Hook 2 keeps each end's offset from the old midpoint and reapplies it
                        // around the cursor, moving the section without turning it.
                        center = GetPointFromScreenPoint(e.X, e.Y);
                        Point3D p1 = TempLine.Points.First();
                        Point3D p2 = TempLine.Points.Last();
                        Point3D mp = (p1 + p2) / 2.0;
                        Point3D p1off = p1 - mp;
                        Point3D p2off = p2 - mp;
                        start = center + p1off;
                        end = center + p2off;
                    }
                }
            }
            else
            {
                if (hookID == 0)
                {
                    start = GetPointFromScreenPoint(e.X, e.Y);
                    end = TempLine.Points.Last().Copy();
                    center = (start + end) / 2.0;
                }
                else if (hookID == 1)
                {
                    start = TempLine.Points.First().Copy();
                    end = GetPointFromScreenPoint(e.X, e.Y);
                    center = (start + end) / 2.0;
                }
                else if (hookID == 2)
                {
                    center = GetPointFromScreenPoint(e.X, e.Y);
                    Point3D p1 = TempLine.Points.First();
                    Point3D p2 = TempLine.Points.Last();
                    Point3D mp = (p1 + p2) / 2.0;
                    Point3D p1off = p1 - mp;
                    Point3D p2off = p2 - mp;
                    start = center + p1off;
                    end = center + p2off;
                }
            }
            DrawSectionPoints(start, end, center);
        }

        /// <summary>
        /// Rebuilds the live-section line and markers from the given points; a null end is taken
        /// from the current mouse position. In 3D only the line is kept and the disc markers are
        /// removed. In top-down the line sits at the top of MaxBounds, with start, centre and end
        /// discs at the model top.
        /// </summary>
        public override void DrawSectionPoints(Point3D start, Point3D end, Point3D center)
        {
            int y = 0;
            float[] tempPoints = new float[3 * 2];
            float[] tempColors = new float[3 * 2];
            float modelMax = (float)ModelBounds.Max.Z;

            if (!Is2D)
            {
                // A null start removes the line; this happens before any point has been placed.
                if (start != null)
                {
                    tempPoints[0] = (float)(start.X - ModelBounds.Center.X);
                    tempPoints[1] = (float)(start.Y - ModelBounds.Center.Y);
                    tempPoints[2] = (float)start.Z;
                    tempColors[0] = 0;
                    tempColors[1] = 0;
                    tempColors[2] = 0;
                    if (end != null)
                    {
                        tempPoints[3] = (float)(end.X - ModelBounds.Center.X);
                        tempPoints[4] = (float)(end.Y - ModelBounds.Center.Y);
                        tempPoints[5] = (float)end.Z;
                        tempColors[3] = 0;
                        tempColors[4] = 0;
                        tempColors[5] = 0;
                    }
                    else
                    {
                        // With no end given, the end follows the mouse, which gives the
                        // rubber-band section during the first drag.
                        System.Drawing.Point p = Program.MainForm.GetMousePos();
                        System.Drawing.Point e = PointToClient(p);
                        end = GetPointFromScreenPoint(e.X, e.Y);
                        center = (start + end) / 2.0;
                        tempPoints[3] = (float)(end.X - ModelBounds.Center.X);
                        tempPoints[4] = (float)(end.Y - ModelBounds.Center.Y);
                        tempPoints[5] = (float)end.Z;
                        tempColors[3] = 0;
                        tempColors[4] = 0;
                        tempColors[5] = 0;
                    }

                    Program.MainForm.UpdateBufferInDictionary(this, LineToolBuffers, "tLine", tempPoints, true, tempColors, true);
                }
                else
                {
                    Program.MainForm.UnloadBufferFromDictionary(this, LineToolBuffers, "tLine");
                }

                // Top-down disc markers would not be drawn in 3D anyway, so they are unloaded
                // here.
                Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "SectionStart");
                Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "SectionCenter");
                Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "SectionEnd");
                Invalidate();
                return;
            }

            if (start != null)
            {
                tempPoints[0] = (float)(start.X - ModelBounds.Center.X);
                tempPoints[1] = (float)(start.Y - ModelBounds.Center.Y);
                // The line height comes from MaxBounds, the bounds stored at the last reset, while
                // the discs use the current model top.
                tempPoints[2] = (float)MaxBounds.Max.Z;
                tempColors[0] = 0;
                tempColors[1] = 0;
                tempColors[2] = 0;
                if (end != null)
                {
                    tempPoints[3] = (float)(end.X - ModelBounds.Center.X);
                    tempPoints[4] = (float)(end.Y - ModelBounds.Center.Y);
                    tempPoints[5] = (float)MaxBounds.Max.Z;
                    tempColors[3] = 0;
                    tempColors[4] = 0;
                    tempColors[5] = 0;
                }
                else
                {
                    System.Drawing.Point p = Program.MainForm.GetMousePos();
                    System.Drawing.Point e = PointToClient(p);
                    end = GetPointFromScreenPoint(e.X, e.Y);
                    center = (start + end) / 2.0;
                    tempPoints[3] = (float)(end.X - ModelBounds.Center.X);
                    tempPoints[4] = (float)(end.Y - ModelBounds.Center.Y);
                    tempPoints[5] = (float)MaxBounds.Max.Z;
                    tempColors[3] = 0;
                    tempColors[4] = 0;
                    tempColors[5] = 0;
                }

                Program.MainForm.UpdateBufferInDictionary(this, LineToolBuffers, "tLine", tempPoints, true, tempColors, true);
            }
            else
            {
                Program.MainForm.UnloadBufferFromDictionary(this, LineToolBuffers, "tLine");
            }
            // Same screen-size-preserving radius as AddLinePoint; it is recomputed on every call,
            // which is why zoom changes rebuild the markers.
            double maxRad = 0;
            if (ModelBounds.Size.X > ModelBounds.Size.Y)
            {
                maxRad = ModelBounds.Size.X / Width * (projZoomLevel / StartZoom) * 7;
            }
            else
            {
                maxRad = ModelBounds.Size.Y / Height * (projZoomLevel / StartZoom) * 7;
            }
            if (start != null)
            {
                tempPoints = new float[6 * 30];
                tempColors = new float[6 * 30];
                // Holds 60 vertices. Colours are set at one channel per vertex: the start's stride
                // puts 1 in red, the end's in blue and the centre's in green, so the discs show
                // red, blue and green.
                var points = Geometry.GenerateCircle(start.X - ModelBounds.Center.X, start.Y - ModelBounds.Center.Y, maxRad, 60);
                foreach (Point2D point in points)
                {
                    tempColors[y] = 1;
                    tempPoints[y++] = (float)point.X;
                    tempPoints[y++] = (float)point.Y;
                    tempPoints[y++] = modelMax;
                }
                Program.MainForm.UpdateBufferInDictionary(this, OneTimeBuffers, "SectionStart", tempPoints, true, tempColors, true);
            }
            else
            {
                Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "SectionStart");
            }

            if (end != null)
            {
                y = 0;
                tempPoints = new float[6 * 30];
                tempColors = new float[6 * 30];
                var points = Geometry.GenerateCircle(end.X - ModelBounds.Center.X, end.Y - ModelBounds.Center.Y, maxRad, 60);
                foreach (Point2D point in points)
                {
                    tempPoints[y++] = (float)point.X;
                    tempPoints[y++] = (float)point.Y;
                    tempColors[y] = 1;
                    tempPoints[y++] = modelMax;
                }
                Program.MainForm.UpdateBufferInDictionary(this, OneTimeBuffers, "SectionEnd", tempPoints, true, tempColors, true);
            }
            else
            {
                Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "SectionEnd");
            }

            if (center != null)
            {
                y = 0;
                tempPoints = new float[6 * 30];
                tempColors = new float[6 * 30];
                var points = Geometry.GenerateCircle(center.X - ModelBounds.Center.X, center.Y - ModelBounds.Center.Y, maxRad, 60);
                foreach (Point2D point in points)
                {
                    tempPoints[y++] = (float)point.X;
                    tempColors[y] = 1;
                    tempPoints[y++] = (float)point.Y;
                    tempPoints[y++] = modelMax;
                }
                Program.MainForm.UpdateBufferInDictionary(this, OneTimeBuffers, "SectionCenter", tempPoints, true, tempColors, true);
            }
            else
            {
                Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "SectionCenter");
            }
            // Once both ends exist, the temporary line is replaced with the new points, so the
            // next drag starts from the moved section.
            if (TempLine.Points != null && TempLine.Points.Count == 2 && start != null && end != null)
            {
                TempLine.Points.Clear();
                TempLine.Points.Add(start);
                TempLine.Points.Add(end);
            }
            Invalidate();
        }

        /// <summary>
        /// Returns the line owning the vertex nearest to the picking ray, checking every vertex of
        /// every line. It returns null for an empty list or any exception.
        /// </summary>
        public BELMETO.Models.Line FindClosestLine(MouseEventArgs e, List<Line> lines, BELMETO.Models.DTMPoint LastClosestPoint = null)
        {
            try
            {
                Line closest = null;
                BELMETO.Models.Ray ray = GetRayFromScreenPoint(e.X, e.Y);
                double closestDist = double.MaxValue;
                foreach (Line line in lines)
                {
                    foreach (Point3D item in line.Points)
                    {
                        // Distance from a vertex to the ray from Origin to End; a strict less-than
                        // keeps the first line when two are equally close.
                        double dist = Vector.ClosestDistanceOnALine(ray.Origin.X, ray.Origin.Y, ray.Origin.Z, ray.End.X, ray.End.Y, ray.End.Z, item.X, item.Y, item.Z);
                        if (dist < closestDist)
                        {
                            closest = line;
                            closestDist = dist;
                        }
                    }
                }
                return closest;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Empties the filtered set and removes its buffer through RedrawFilteredPoints.
        /// </summary>
        public void ClearFilteredPoints()
        {
            FilteredPoints = new List<CloudPoint>();
            hasFilteredPoints = false;
            RedrawFilteredPoints();
        }

        /// <summary>
        /// Rebuilds the "filtered" point buffer from the filtered points outside the zones,
        /// coloured by the scene's colour type. An empty result unloads the buffer. With count set,
        /// the number of points written is added to Points.
        /// </summary>
        public void RedrawFilteredPoints(bool count = false)
        {
            if (FilteredPoints == null || FilteredPoints.Count <= 0)
            {
                Program.MainForm.UnloadBufferFromDictionary(this, PointBuffers, "filtered");
                Invalidate();
                return;
            }
            List<CloudPoint> localFilteredPoints = GetActiveFilteredPoints();
            if (localFilteredPoints == null || localFilteredPoints.Count <= 0)
            {
                Program.MainForm.UnloadBufferFromDictionary(this, PointBuffers, "filtered");
                Invalidate();
                return;
            }
            Point3D modelCenter = ModelBounds.Center;
            double centerX = modelCenter.X;
            double centerY = modelCenter.Y;

            // Stored colours are 0 to 255 and GL wants 0 to 1, so each component is scaled by
            // 1/255.
            float div = 1.0f / 255.0f;
            int req = 0, g = 0, b = 0;//R, G, B duplicates

            //colors
            ColorType type = ApplicationSettings.PointCloud.GetColorType(Type);

            // The height map spans the model's own Z range, so colours stretch across the lowest
            // and highest points.
            double minClearanceZ = ModelBounds.Min.Z;
            double maxClearanceZ = ModelBounds.Max.Z;
            switch (type)
            {
                // RGB, Clearance and any unlisted type all use the point's own colour.
                case ColorType.RGB:
                case ColorType.Clearance:
                default:
                    {
                        float[] points = new float[localFilteredPoints.Count * 3];
                        float[] colours = new float[localFilteredPoints.Count * 3];
                        int j = 0;
                        for (int i = 0; i < localFilteredPoints.Count; i++)
                        {
                            CloudPoint point = localFilteredPoints[i];
                            points[j] = (float)(point.X - centerX);
                            colours[j++] = point.R * div;
                            points[j] = (float)(point.Y - centerY);
                            colours[j++] = point.G * div;
                            points[j] = (float)point.Z;
                            colours[j++] = point.B * div;
                        }
                        // Every point in this branch is written, so the array length over 3 equals
                        // the point count.
                        if (count)
                            Points += points.Length / 3;
                        Program.MainForm.LoadBufferToDictionary(this, PointBuffers, "filtered", points, colours);
                    }
                    break;
                case ColorType.HeightMap:
                    {
                        float[] points = new float[localFilteredPoints.Count * 3];
                        float[] colours = new float[localFilteredPoints.Count * 3];
                        int j = 0;
                        for (int i = 0; i < localFilteredPoints.Count; i++)
                        {
                            CloudPoint point = localFilteredPoints[i];
                            BELMETO.Services.Conversions.GetHeightMapFromPoint(minClearanceZ, maxClearanceZ, point.Z, ref req, ref g, ref b);
                            points[j] = (float)(point.X - centerX);
                            colours[j++] = req * div;
                            points[j] = (float)(point.Y - centerY);
                            colours[j++] = g * div;
                            points[j] = (float)point.Z;
                            colours[j++] = b * div;
                        }
                        if (count)
                            Points += points.Length / 3;
                        Program.MainForm.LoadBufferToDictionary(this, PointBuffers, "filtered", points, colours);
                    }
                    break;
                case ColorType.GrayScale:
                    {
                        float[] points = new float[localFilteredPoints.Count * 3];
                        float[] colours = new float[localFilteredPoints.Count * 3];
                        int j = 0;
                        for (int i = 0; i < localFilteredPoints.Count; i++)
                        {
                            CloudPoint point = localFilteredPoints[i];
                            // One gray value derived from the point's colour fills all three
                            // channels.
                            float grayScale = BELMETO.Services.Conversions.GetGrayScaleFromColor(point.R, point.G, point.B) * div;
                            points[j] = (float)(point.X - centerX);
                            colours[j++] = grayScale;
                            points[j] = (float)(point.Y - centerY);
                            colours[j++] = grayScale;
                            points[j] = (float)point.Z;
                            colours[j++] = grayScale;
                        }
                        if (count)
                            Points += points.Length / 3;
                        Program.MainForm.LoadBufferToDictionary(this, PointBuffers, "filtered", points, colours);
                    }
                    break;
                case ColorType.Intensity:
                    {
                        // Lists are used because some out-of-range points are dropped, so the
                        // final count is unknown in advance.
                        List<float> points = new List<float>();
                        List<float> colours = new List<float>();
                        ushort intensity = 0;
                        int minIntensity = ApplicationSettings.PointCloud.IntensityConverter.MinIntensity;
                        int maxIntensity = ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity;
                        int outOfRangeMode = ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode;
                        // The colour for points below the range is the first entry's Item1, and
                        // for points above it the last entry's Item2.
                        System.Drawing.Color lowColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.FirstOrDefault().Item1;
                        System.Drawing.Color highColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.LastOrDefault().Item2;
                        for (int i = 0; i < localFilteredPoints.Count; i++)
                        {
                            CloudPoint point = localFilteredPoints[i];
                            intensity = point.Intensity;
                            // Out-of-range handling: with range 100 to 2000, a point of intensity
                            // 50 keeps its own colour in mode 0, takes the low colour in mode 1,
                            // and is left out in any other mode.
                            if (intensity < minIntensity || intensity > maxIntensity)
                            {
                                if (outOfRangeMode == 0)
                                {
                                    points.Add((float)(point.X - centerX));
                                    points.Add((float)(point.Y - centerY));
                                    points.Add((float)point.Z);
                                    colours.Add(point.R * div);
                                    colours.Add(point.G * div);
                                    colours.Add(point.B * div);
                                }
                                else if (outOfRangeMode == 1)
                                {
                                    points.Add((float)(point.X - centerX));
                                    points.Add((float)(point.Y - centerY));
                                    points.Add((float)point.Z);
                                    if (intensity < minIntensity)
                                    {
                                        colours.Add(lowColor.R * div);
                                        colours.Add(lowColor.G * div);
                                        colours.Add(lowColor.B * div);
                                    }
                                    else
                                    {
                                        colours.Add(highColor.R * div);
                                        colours.Add(highColor.G * div);
                                        colours.Add(highColor.B * div);
                                    }
                                }
                            }
                            else
                            {
                                points.Add((float)(point.X - centerX));
                                points.Add((float)(point.Y - centerY));
                                points.Add((float)point.Z);
                                // In-range intensities are mapped to a colour by the intensity
                                // converter.
                                ApplicationSettings.PointCloud.IntensityConverter.GetIntensityColor(intensity, ref req, ref g, ref b);
                                colours.Add(req * div);
                                colours.Add(g * div);
                                colours.Add(b * div);
                            }
                        }
                        if (count)
                            Points += points.Count / 3;
                        Program.MainForm.LoadBufferToDictionary(this, PointBuffers, "filtered", points.ToArray(), colours.ToArray());
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the filtered points that are inside no unfiltered selection zone and no
        /// deselection zone, tested in 2D. If an exception occurs, the points collected so far are
        /// returned.
        /// </summary>
        public List<CloudPoint> GetActiveFilteredPoints()
        {
            List<CloudPoint> res = new List<CloudPoint>();
            try
            {
                if (FilteredPoints == null || FilteredPoints.Count <= 0)
                    return res;
                foreach (CloudPoint filteredPoint in FilteredPoints)
                {
                    bool draw = true;
                    foreach (ZonePolygon zone in ParentView.Geometry.SelectionZones)
                    {
                        // Selection zones marked Filtered are ignored here; the others hide the
                        // points inside them.
                        if (!zone.Filtered)
                        {
                            if (zone.InPoly2D(filteredPoint.X, filteredPoint.Y))
                            {
                                draw = false; break;
                            }
                        }
                    }

                    if (draw)
                    {
                        // Deselection zones always hide the points inside them.
                        foreach (ZonePolygon zone in ParentView.Geometry.DeselectionZones)
                        {
                            if (zone.InPoly2D(filteredPoint.X, filteredPoint.Y))
                            {
                                draw = false; break;
                            }
                        }
                        if (draw)
                            res.Add(filteredPoint);
                    }
                }
                return res;
            }
            catch
            {
                return res;
            }
        }

        /// <summary>
        /// Empties the selected set and removes its buffer through RedrawSelectedPoints.
        /// </summary>
        public void ClearSelectedPoints()
        {
            SelectedPoints = new List<CloudPoint>();
            RedrawSelectedPoints(false);
        }

        /// <summary>
        /// Builds the "selPoints" buffer from SelectedPoints with the same zone exclusion, colour
        /// handling and counting as RedrawFilteredPoints.
        /// </summary>
        public void RedrawSelectedPoints(bool count = false)
        {
            if (SelectedPoints == null || SelectedPoints.Count <= 0)
            {
                Program.MainForm.UnloadBufferFromDictionary(this, PointBuffers, "selPoints");
                Invalidate();
                return;
            }
            List<CloudPoint> localSelectedPoints = GetActiveSelectedPoints();
            if (localSelectedPoints == null || localSelectedPoints.Count <= 0)
            {
                Program.MainForm.UnloadBufferFromDictionary(this, PointBuffers, "selPoints");
                Invalidate();
                return;
            }
            Point3D modelCenter = ModelBounds.Center;
            double centerX = modelCenter.X;
            double centerY = modelCenter.Y;

            float div = 1.0f / 255.0f;
            int req = 0, g = 0, b = 0;//R, G, B duplicates

            //colors
            ColorType type = ApplicationSettings.PointCloud.GetColorType(Type);

            double minClearanceZ = ModelBounds.Min.Z;
            double maxClearanceZ = ModelBounds.Max.Z;
            switch (type)
            {
                case ColorType.RGB:
                case ColorType.Clearance:
                default:
                    {
                        float[] points = new float[localSelectedPoints.Count * 3];
                        float[] colours = new float[localSelectedPoints.Count * 3];
                        int j = 0;
                        for (int i = 0; i < localSelectedPoints.Count; i++)
                        {
                            CloudPoint point = localSelectedPoints[i];
                            points[j] = (float)(point.X - centerX);
                            colours[j++] = point.R * div;
                            points[j] = (float)(point.Y - centerY);
                            colours[j++] = point.G * div;
                            points[j] = (float)point.Z;
                            colours[j++] = point.B * div;
                        }
                        if (count)
                            Points += points.Length / 3;
                        Program.MainForm.LoadBufferToDictionary(this, PointBuffers, "selPoints", points, colours);
                    }
                    break;
                case ColorType.HeightMap:
                    {
                        float[] points = new float[localSelectedPoints.Count * 3];
                        float[] colours = new float[localSelectedPoints.Count * 3];
                        int j = 0;
                        for (int i = 0; i < localSelectedPoints.Count; i++)
                        {
                            CloudPoint point = localSelectedPoints[i];
                            BELMETO.Services.Conversions.GetHeightMapFromPoint(minClearanceZ, maxClearanceZ, point.Z, ref req, ref g, ref b);
                            points[j] = (float)(point.X - centerX);
                            colours[j++] = req * div;
                            points[j] = (float)(point.Y - centerY);
                            colours[j++] = g * div;
                            points[j] = (float)point.Z;
                            colours[j++] = b * div;
                        }
                        if (count)
                            Points += points.Length / 3;
                        Program.MainForm.LoadBufferToDictionary(this, PointBuffers, "selPoints", points, colours);
                    }
                    break;
                case ColorType.GrayScale:
                    {
                        float[] points = new float[localSelectedPoints.Count * 3];
                        float[] colours = new float[localSelectedPoints.Count * 3];
                        int j = 0;
                        for (int i = 0; i < localSelectedPoints.Count; i++)
                        {
                            CloudPoint point = localSelectedPoints[i];
                            float grayScale = BELMETO.Services.Conversions.GetGrayScaleFromColor(point.R, point.G, point.B) * div;
                            points[j] = (float)(point.X - centerX);
                            colours[j++] = grayScale;
                            points[j] = (float)(point.Y - centerY);
                            colours[j++] = grayScale;
                            points[j] = (float)point.Z;
                            colours[j++] = grayScale;
                        }
                        if (count)
                            Points += points.Length / 3;
                        Program.MainForm.LoadBufferToDictionary(this, PointBuffers, "selPoints", points, colours);
                    }
                    break;
                case ColorType.Intensity:
                    {
                        List<float> points = new List<float>();
                        List<float> colours = new List<float>();
                        ushort intensity = 0;
                        int minIntensity = ApplicationSettings.PointCloud.IntensityConverter.MinIntensity;
                        int maxIntensity = ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity;
                        int outOfRangeMode = ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode;
                        System.Drawing.Color lowColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.FirstOrDefault().Item1;
                        System.Drawing.Color highColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.LastOrDefault().Item2;
                        for (int i = 0; i < localSelectedPoints.Count; i++)
                        {
                            CloudPoint point = localSelectedPoints[i];
                            intensity = point.Intensity;
                            if (intensity < minIntensity || intensity > maxIntensity)
                            {
                                if (outOfRangeMode == 0)
                                {
                                    points.Add((float)(point.X - centerX));
                                    points.Add((float)(point.Y - centerY));
                                    points.Add((float)point.Z);
                                    colours.Add(point.R * div);
                                    colours.Add(point.G * div);
                                    colours.Add(point.B * div);
                                }
                                else if (outOfRangeMode == 1)
                                {
                                    points.Add((float)(point.X - centerX));
                                    points.Add((float)(point.Y - centerY));
                                    points.Add((float)point.Z);
                                    if (intensity < minIntensity)
                                    {
                                        colours.Add(lowColor.R * div);
                                        colours.Add(lowColor.G * div);
                                        colours.Add(lowColor.B * div);
                                    }
                                    else
                                    {
                                        colours.Add(highColor.R * div);
                                        colours.Add(highColor.G * div);
                                        colours.Add(highColor.B * div);
                                    }
                                }
                            }
                            else
                            {
                                points.Add((float)(point.X - centerX));
                                points.Add((float)(point.Y - centerY));
                                points.Add((float)point.Z);
                                ApplicationSettings.PointCloud.IntensityConverter.GetIntensityColor(intensity, ref req, ref g, ref b);
                                colours.Add(req * div);
                                colours.Add(g * div);
                                colours.Add(b * div);
                            }
                        }
                        if (count)
                            Points += points.Count / 3;
                        Program.MainForm.LoadBufferToDictionary(this, PointBuffers, "selPoints", points.ToArray(), colours.ToArray());
                    }
                    break;
            }

        }

        /// <summary>
        /// Returns the selected points that fall in no unfiltered selection zone and no deselection
        /// zone; the points collected so far are returned on an exception.
        /// </summary>
        public List<CloudPoint> GetActiveSelectedPoints()
        {
            List<CloudPoint> res = new List<CloudPoint>();
            try
            {
                if (SelectedPoints == null || SelectedPoints.Count <= 0)
                    return res;
                foreach (CloudPoint filteredPoint in SelectedPoints)
                {
                    bool draw = true;
                    foreach (ZonePolygon zone in ParentView.Geometry.SelectionZones)
                    {
                        if (!zone.Filtered)
                        {
                            if (zone.InPoly2D(filteredPoint.X, filteredPoint.Y))
                            {
                                draw = false; break;
                            }
                        }
                    }

                    if (draw)
                    {
                        foreach (ZonePolygon zone in ParentView.Geometry.DeselectionZones)
                        {
                            if (zone.InPoly2D(filteredPoint.X, filteredPoint.Y))
                            {
                                draw = false; break;
                            }
                        }
                        if (draw)
                            res.Add(filteredPoint);
                    }
                }
                return res;
            }
            catch
            {
                return res;
            }
        }

        /// <summary>
        /// Removes every selection and deselection zone from the geometry and unloads all border
        /// buffers.
        /// </summary>
        public void ClearZoneBorders()
        {
            ParentView.Geometry.SelectionZones.Clear();
            ParentView.Geometry.DeselectionZones.Clear();
            int index = 0;
            // index stays 0, so the loop runs until the dictionary is empty, relying on each
            // unload to remove the key it is given.
            while (index < ZoneBorderBuffers.Count)
            {
                Program.MainForm.UnloadBufferFromDictionary(this, ZoneBorderBuffers, ZoneBorderBuffers.Keys.First());
            }
            Invalidate();
        }

        /// <summary>
        /// Adds one zone's border buffer; null zones and zones without points are ignored.
        /// </summary>
        public void AddZoneBorder(ZonePolygon zone)
        {
            if (zone == null || zone.Points == null || zone.Points.Count <= 0)
            {
                return;
            }
            Point3D center = ModelBounds.Center;
            double centerX = center.X, centerY = center.Y;
            float[] points = new float[zone.Points.Count * 3];
            float[] colours = new float[zone.Points.Count * 3];
            int j = 0;
            // Deselection borders are red and selection borders black.
            float cR = zone.IsDeselectionZone ? 1.0f : 0.0f, cG = 0.0f, cB = 0.0f;
            for (int i = 0; i < zone.Points.Count; i++)
            {
                Point2D curPOint = zone.Points[i];
                points[j] = (float)(curPOint.X - centerX);
                colours[j++] = cR;
                points[j] = (float)(curPOint.Y - centerY);
                colours[j++] = cG;
                // Z is 0 because borders are drawn only in top-down frames, where depth testing is
                // off.
                points[j] = 0.0f;
                colours[j++] = cB;
            }
            // The "d" or "s" prefix is what Draw's Contains tests use to tell the two sets apart.
            Program.MainForm.LoadBufferToDictionary(this, ZoneBorderBuffers, (zone.IsDeselectionZone ? "d" : "s") + zone.ID.ToString(), points, colours);
        }

        /// <summary>
        /// Rebuilds all border buffers from the geometry's current zones after unloading the old
        /// ones, skipping null or empty zones.
        /// </summary>
        public void RedrawZoneBorders()
        {
            // Unloads until the dictionary is empty, relying on each unload to remove the first
            // key.
            while (ZoneBorderBuffers.Count > 0)
            {
                Program.MainForm.UnloadBufferFromDictionary(this, ZoneBorderBuffers, ZoneBorderBuffers.Keys.First());
            }
            // Selection zones are processed before deselection zones; the prefix in each key keeps
            // the two sets' buffers apart.
            List<BELMETO.Models.ZonePolygon> zones = new List<BELMETO.Models.ZonePolygon>();
            zones.AddRange(ParentView.Geometry.SelectionZones);
            zones.AddRange(ParentView.Geometry.DeselectionZones);
            Point3D center = ModelBounds.Center;
            double centerX = center.X, centerY = center.Y;
            foreach (BELMETO.Models.ZonePolygon zone in zones)
            {
                if (zone != null)
                {
                    if (zone.Points != null)
                    {
                        if (zone.Points.Count > 0)
                        {
                            float[] points = new float[zone.Points.Count * 3];
                            float[] colours = new float[zone.Points.Count * 3];
                            int j = 0;
                            float cR = zone.IsDeselectionZone ? 1.0f : 0.0f, cG = 0.0f, cB = 0.0f;
                            for (int i = 0; i < zone.Points.Count; i++)
                            {
                                Point2D curPOint = zone.Points[i];
                                points[j] = (float)(curPOint.X - centerX);
                                colours[j++] = cR;
                                points[j] = (float)(curPOint.Y - centerY);
                                colours[j++] = cG;
                                points[j] = 0.0f;
                                colours[j++] = cB;
                            }
                            Program.MainForm.LoadBufferToDictionary(this, ZoneBorderBuffers, (zone.IsDeselectionZone ? "d" : "s") + zone.ID.ToString(), points, colours);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
