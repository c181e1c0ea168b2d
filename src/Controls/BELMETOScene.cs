/*
 * Provides an abstract WinForms OpenGL control that draws background terrain models and point
 * clouds and lets the user move through them in top-down, orbit, drive-through and street-view
 * camera modes. Camera state lives in public fields such as position, focus, zoom values and
 * angles. Each navigation method updates them, rebuilds the view and projection matrices through
 * property setters that keep WorldMatrix equal to view × projection, and asks for a repaint. Scene
 * X and Y are stored relative to OffsetOrigin, which is taken from the first rendered model's
 * centre, while Z stays absolute. GPU buffers are created on the UI thread under the main form's
 * DrawLock after MakeCurrent, and shared items get one VAO per scene, keyed by the scene object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using BELRORO.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Services;
using BELRORO.Views;
using Point = System.Drawing.Point;

namespace BELRORO.Controls
{
    /// <summary>
    /// Subclasses supply drawing, point-cloud paging and point adding through the abstract members;
    /// this base owns the camera, the shader programs and the GPU lifetime of the render items it
    /// creates.
    /// </summary>
    public abstract class BELMETOScene : GLControl
    {
        #region Protected Fields

        /// <summary>
        /// Worker pool created with the control and exposed only to subclasses.
        /// </summary>
        protected SceneWorkers WorkerPool { get; } = new SceneWorkers();

        /// <summary>
        /// Starts top-down; most navigation methods branch on this value, and Rotate,
        /// StartDriveThrough, StartStreetView and the reset and end methods switch it.
        /// </summary>
        protected CameraMode CameraMode = CameraMode.TopDown;
        /// <summary>
        /// Orthographic clip range for every top-down and orbit projection; the negative near value
        /// keeps geometry up to 100000 units behind the camera eye inside the clip volume, so
        /// points above the camera height are still drawn.
        /// </summary>
        protected const float NearZ = -100000f;
        protected const float FarZ = 10000000f;
        /// <summary>
        /// 3π/2 radians; the default and reset value for Yaw and a reference angle in orbit
        /// panning.
        /// </summary>
        protected const double Deg270 = 4.71238898038469;

        #endregion

        #region Private Protected Fields

        /// <summary>
        /// Null until a model is rendered or OffsetOrigin is assigned; the render methods test this
        /// field, not the property, to decide whether to adopt the model centre as the scene
        /// origin.
        /// </summary>
        private protected Point3D offsetOrigin;

        /// <summary>
        /// Circle point program handle and its uniform locations, filled by InitializeShaders; a
        /// handle of zero means the program was not created, and the render methods check for that.
        /// </summary>
        private protected uint shaderCirclePoint;
        private protected int shaderCirclePointMatrixLoc;
        private protected int shaderCirclePointRadiusLoc;
        private protected int shaderCirclePointColorLoc; //Location of the color element in the vertex shader

        /// <summary>
        /// Single-colour program used for filled surfaces, lines, points and blocks; its offset
        /// uniform carries the translation from model to scene coordinates.
        /// </summary>
        private protected uint shaderUniformColor;
        private protected int shaderUniformColorLoc;
        private protected int shaderUniformMatrixLoc;
        private protected int shaderUniformOffsetLoc; //Location of the Offest element in the vertex shader

        /// <summary>
        /// Program and uniforms used to draw surface triangle buffers in one colour for the
        /// triangle passes of RenderBackground.
        /// </summary>
        private protected uint shaderTriangleBorder;
        private protected int shaderTriangleBorderOffsetLoc;
        private protected int shaderTriangleBorderColorLoc; //Location of the color element in the vertex shader
        private protected int shaderTriangleBorderMatrixLoc;

        /// <summary>
        /// Program for point-cloud nodes; only matrix and offset uniforms are looked up, so colour
        /// has to come from the vertex data.
        /// </summary>
        private protected uint shaderOffsetRGB;
        private protected int shaderOffsetRGBMatrixLoc;
        private protected int shaderOffsetRGBOffsetLoc; //Location of the Offest element in the vertex shader
        #endregion

        #region Public Fields

        /// <summary>
        /// Extent-fitting zoom from the last ResetZoomToExtents or UpdateZoom, stored as a negative
        /// world width.
        /// </summary>
        public float StartZoom;
        /// <summary>
        /// Camera height in top-down mode: ProjectedCurrentZoom, raised to one unit above the
        /// model's maximum Z when lower; orbit radii are also derived from it.
        /// </summary>
        public float CurrentZoom;
        /// <summary>
        /// Negative of the visible world width; every orthographic projection here uses
        /// −ProjectedZoom as width and −ProjectedZoom / Aspect as height.
        /// </summary>
        public float ProjectedZoom;
        /// <summary>
        /// Positive visible world width, always set to −ProjectedZoom.
        /// </summary>
        public float ProjectedCurrentZoom;
        /// <summary>
        /// Last mouse position for Pan, Rotate and the zoom window; Pan and Rotate overwrite it
        /// after each move so their offsets are per event, not per drag.
        /// </summary>
        public float MouseStartX;
        public float MouseStartY;
        /// <summary>
        /// Plan position the camera returns to when orbit, drive-through or street view end; set at
        /// the end of pans, resets and zoom-to-window.
        /// </summary>
        public float LastX;
        public float LastY;
        /// <summary>
        /// Camera eye and target in scene coordinates: X and Y relative to OffsetOrigin, Z
        /// absolute.
        /// </summary>
        public Vector3 CameraPosition;
        public Vector3 CameraFocus;
        /// <summary>
        /// Orbit angle from the +Z axis in radians, clamped by Rotate to [0.01, π − 0.01]; Yaw is
        /// the matching azimuth.
        /// </summary>
        public double Roll;
        /// <summary>
        /// Heading angles for drive-through and street view in radians; Rotate wraps Theta into [0,
        /// 2π] and clamps Phi to [0, π].
        /// </summary>
        public double Theta;
        /// <summary>
        /// Current chainage along the alignment during drive-through, clamped to the horizontal
        /// alignment's range by UpdateDriveThrough.
        /// </summary>
        public double CurCH;
        /// <summary>
        /// Street view stores model coordinates here, while Pan in orbit mode and MoveToLocation in
        /// top-down store scene coordinates.
        /// </summary>
        public double CurX;
        public double CurY;
        public double CurZ;
        /// <summary>
        /// Set once the user rotates during drive-through or street view; UpdateDriveThrough then
        /// keeps Theta and Phi instead of re-aiming along the alignment, and StartDriveThrough
        /// clears it.
        /// </summary>
        protected bool CustomRotation;
        /// <summary>
        /// Factor applied to the model extent by ResetZoomToExtents outside cross sections; 1.1
        /// leaves 10 % extra around the model.
        /// </summary>
        public float MarginToModel = 1.1f;
        #endregion

        #region Public Values

        /// <summary>
        /// CROSSSECTION makes ResetZoomToExtents use a fixed 1.2 margin instead of MarginToModel.
        /// </summary>
        public SceneType Type { get; set; } = SceneType.DEFAULT;
        /// <summary>
        /// Extents used for zoom fitting, camera heights and pick rays; InitializeBounds replaces
        /// it with a padded copy.
        /// </summary>
        public Bounds ModelBounds { get; set; } = new Bounds();

        #endregion

        #region Private Protected Values

        /// <summary>
        /// Backing fields for the matrix properties; writing them directly skips the WorldMatrix
        /// refresh that the property setters perform.
        /// </summary>
        private Matrix4 projectionMatrix { get; set; }
        private Matrix4 viewMatrix { get; set; }
        
        /// <summary>
        /// Control size cached by the resets and UpdateZoom and used for pixel-to-world scaling.
        /// </summary>
        private float w;
        private float h;
        /// <summary>
        /// W / H, or 0 while either side is 0.
        /// </summary>
        protected float Aspect { get; private set; }
        /// <summary>
        /// View × projection, recomputed whenever either matrix property is set.
        /// </summary>
        protected Matrix4 WorldMatrix { get; private set; }

        #endregion

        #region Protected Values

        /// <summary>
        /// Setting this recomputes WorldMatrix with the current view matrix, so the combined matrix
        /// matches after every property write.
        /// </summary>
        protected Matrix4 ProjectionMatrix
        {
            get => projectionMatrix;
            set
            {
                projectionMatrix = value;
                WorldMatrix = MultiplyMatrix(projectionMatrix, viewMatrix);
            }
        }

        protected Matrix4 ViewMatrix
        {
            get => viewMatrix;
            set
            {
                viewMatrix = value;
                WorldMatrix = MultiplyMatrix(projectionMatrix, viewMatrix);
            }
        }

        /// <summary>
        /// Recomputes Aspect on each write; with W = 800 and H = 400, Aspect becomes 2.
        /// </summary>
        protected float W
        {
            get => w;
            set
            {
                w = value;
                if (w == 0 || h == 0) Aspect = 0;
                else Aspect = w / h;

                if (w != 0 && h != 0) Aspect = w / h;
            }
        }

        protected float H
        {
            get => h;
            set
            {
                h = value;
                //Check for 0 to avoid a division by zero.
                if (w == 0 || h == 0) Aspect = 0;
                else Aspect = w / h;
            }
        }
        
        /// <summary>
        /// Never returns null: with no origin set a fresh Point3D is returned, and callers subtract
        /// it from model X and Y.
        /// </summary>
        protected Point3D OffsetOrigin
        {
            get => offsetOrigin ?? new Point3D();
            set => offsetOrigin = value;
        }

        #endregion

        #region Public Values

        public Guid ID { get; }

        /// <summary>
        /// When true, AddLinePoint adds a midpoint vertex for two-point lines and the line
        /// rubber-band methods do not request their own repaint.
        /// </summary>
        public bool showSectionMarkers { get; set; } = false;
        public bool Is2D => CameraMode == CameraMode.TopDown;

        /// <summary>
        /// Polygon being picked by the user, in model coordinates; its outline is drawn through the
        /// SelectionPolygon render item.
        /// </summary>
        public Polygon SelectionPolygon { get; set; }
        /// <summary>
        /// Line being drawn, in model coordinates with absolute Z; drawn through the TempLine
        /// render item.
        /// </summary>
        public Line TempLine { get; set; }
        public PolyLine SelectedPolyLine { get; set; }
        public List<PolyLine> HighlightedPolyLines { get; set; }
        public StandardLine SelectedStandardLine { get; set; }
        public List<StandardLine> HighlightedStandardLines { get; set; }
        public LineFeatureItem SelectedLineFeatureItem { get; set; }
        public List<LineFeatureItem> HighlightedLineFeatureItems { get; set; }
        public BELRORO.Views.View ParentView { get; set; }
        public Line VerticalSectionLine { get; set; }

        /// <summary>
        /// Overlay buffers owned by this scene, at most one per type; LoadRenderItem replaces an
        /// entry and UnloadRenderItem deletes its GPU objects before removing it.
        /// </summary>
        public  Dictionary<RenderItemType, RenderItem> RenderItems = new Dictionary<RenderItemType, RenderItem>();

        /// <summary>
        /// Orbit azimuth, starting at 3π/2; Phi starts at π.
        /// </summary>
        public double Yaw = Deg270;
        public double Phi = Math.PI;

        public List<Point3D> SectionMarkerList = new List<Point3D>();

        #endregion

        #region Constructor

        /// <summary>
        /// Only applies the designer layout; shaders are set up separately by InitializeShaders.
        /// </summary>
        public BELMETOScene()
        {
            InitializeComponent();
        }

        #endregion

        #region Abstract Methods
        /// <summary>
        /// Drawing, closing, point-cloud paging and point adding are left to each concrete scene;
        /// the parameterless UpdatePointClouds calls the distance-based overload in drive-through
        /// and street view.
        /// </summary>
        public abstract void CloseScene();
        public abstract void Draw();
        public abstract void UpdatePointClouds(double spacing, Bounds visibleArea);
        public abstract void UpdatePointClouds(double distance, int width, Point3D cameraPos);
        public abstract void AddPoint(MouseEventArgs e);

        #endregion

        #region SceneInitialize

        /// <summary>
        /// Compiles the four shader programs in this control's context and caches their uniform
        /// locations. Called off the UI thread, it re-runs itself through Invoke, which waits for
        /// the delegate, so the returned flag is the UI thread's result. Any exception while
        /// loading or compiling gives false, with handles set before the failure kept.
        /// </summary>
        public virtual bool InitializeShaders(BELRORO.Views.View parentView)
        {
            bool returnValue;
            try
            {
                if (InvokeRequired)
                {
                    returnValue = false;
                    Invoke(new MethodInvoker(() =>
                    {
                        returnValue = InitializeShaders(parentView);
                    }));
                    return returnValue;
                }

                ParentView = parentView;
                // The shared draw lock and MakeCurrent make sure program creation and uniform
                // lookups target this control's context and do not interleave with drawing
                // elsewhere.
                lock (Program.MainForm.DrawLock)
                {
                    MakeCurrent();
                    shaderCirclePoint = Convert.ToUInt32(OpenGLHelpers.RegisterShaderProgram(this, OpenGLHelpers.LoadShaderSource("Circle2D.vert"),OpenGLHelpers.LoadShaderSource("Circle2D.frag"),OpenGLHelpers.LoadShaderSource("Circle2D.geom")));
                    // GL returns −1 for a name the program does not expose, and uniform calls at
                    // location −1 are ignored by GL, so a missing uniform silently has no effect.
                    shaderCirclePointMatrixLoc = GL.GetUniformLocation(shaderCirclePoint, "worldMatrix");
                    shaderCirclePointColorLoc = GL.GetUniformLocation(shaderCirclePoint, "in_Color");
                    shaderCirclePointRadiusLoc = GL.GetUniformLocation(shaderCirclePoint, "radius");
                    
                    shaderUniformColor = Convert.ToUInt32(OpenGLHelpers.RegisterShaderProgram(this, OpenGLHelpers.LoadShaderSource("UniformColor.vert"),OpenGLHelpers.LoadShaderSource("UniformColor.frag")));
                    shaderUniformColorLoc = GL.GetUniformLocation(shaderUniformColor, "in_Color");
                    shaderUniformMatrixLoc = GL.GetUniformLocation(shaderUniformColor, "worldMatrix");
                    shaderUniformOffsetLoc = GL.GetUniformLocation(shaderUniformColor, "offset");

                    shaderTriangleBorder = Convert.ToUInt32(OpenGLHelpers.RegisterShaderProgram(this, OpenGLHelpers.LoadShaderSource("TriangleBorder.vert"),OpenGLHelpers.LoadShaderSource("TriangleBorder.frag"),OpenGLHelpers.LoadShaderSource("TriangleBorder.geom")));
                    shaderTriangleBorderColorLoc = GL.GetUniformLocation(shaderTriangleBorder, "in_Color");
                    shaderTriangleBorderMatrixLoc = GL.GetUniformLocation(shaderTriangleBorder, "worldMatrix"); 
                    shaderTriangleBorderOffsetLoc = GL.GetUniformLocation(shaderTriangleBorder, "offset");
                    
                    // Point-cloud program; only its matrix and offset locations are looked up.
                    shaderOffsetRGB = Convert.ToUInt32(OpenGLHelpers.RegisterShaderProgram(this, (OpenGLHelpers.LoadShaderSource("OffsetRGB.vert")), OpenGLHelpers.LoadShaderSource("OffsetRGB.frag"), false));
                    shaderOffsetRGBMatrixLoc = GL.GetUniformLocation(shaderOffsetRGB, "worldMatrix");
                    shaderOffsetRGBOffsetLoc = GL.GetUniformLocation(shaderOffsetRGB, "offset");
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Stores a padded copy of the bounds so the caller's object is untouched, refits the
        /// camera to it, and for DTM views resets their interface and control modes.
        /// </summary>
        public virtual void InitializeBounds(Bounds bounds)
        {
            var newBounds = new Bounds();
            newBounds.Update(bounds);
            // Flat extents are widened, X by 30 and Y by 10 on each side, so a single point at X =
            // 5 gives X from −25 to 35 and a non-zero zoom width.
            if (bounds.Min.X == bounds.Max.X)
            {
                newBounds.Min.X -= 30;
                newBounds.Max.X += 30;
            }
            if (bounds.Min.Y == bounds.Max.Y)
            {
                newBounds.Min.Y -= 10;
                newBounds.Max.Y += 10;
            }

            this.ModelBounds = newBounds;

            ResetZoomToExtents();

            if (this.ParentView is IDTMView dtmView)
            {
                dtmView.SetDefaultInterfaceMode();
                dtmView.SetDefaultControlMode();
            }
        }

        #endregion

        #region Drawing Methods

        #region Rendering

        /// <summary>
        /// Gives this scene its own VAO over the item's shared buffers, because a vertex array
        /// object is not shared between GL contexts; the VAO is created on first use, then bound.
        /// Returns false when creation failed, and callers then skip the draw.
        /// </summary>
        private protected bool BindOrCreateVAO(BELMETO.Models.Rendering.SharedRenderItem renderItem)
        {
            //Check if existing vbo's exist otherwise create new ones
            if (renderItem.VaoList == null || !renderItem.VaoList.ContainsKey(this))
                this.CreateSharedVertexArray(renderItem);

            if (renderItem.VaoList.TryGetValue(this, out uint factionVao))
            {
                GL.BindVertexArray(factionVao);

                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Draws a DTM in layers: filled surfaces, triangle passes, lines, points and blocks, each
        /// gated by its Show flag and by the program handle being non-zero. Every exit unbinds the
        /// VAO so later buffer calls do not modify it.
        /// </summary>
        private protected void RenderBackground(DTM backgroundModel)
        {
            if (backgroundModel == null || !(backgroundModel.Points?.Count > 0) || !backgroundModel.ShowSettingsEnabled)
            {
                GL.BindVertexArray(0);
                return;
            }
            
            // The first rendered model fixes the scene origin at its bounds centre, so coordinates
            // sent as floats stay near zero; later models are shifted to that origin.
            if (offsetOrigin == null)
                this.OffsetOrigin = backgroundModel.Bounds.Center;
            // Translation from the model's own offset to scene space; Z is zeroed so heights stay
            // absolute, as camera Z is.
            var offset = OffsetOrigin - backgroundModel.ModelOffset;
            offset.Z = 0;
            var translation = new Vector3((float)offset.X, (float)offset.Y, (float)offset.Z);

            //DTM has surface, surface contains triangles
            if (backgroundModel.Surfaces != null)
            {
                // Filled pass over contour surfaces only, each in its own colour scaled from 0–255
                // to 0–1, so 255, 128, 0 becomes 1, about 0.502, 0; the first Count entry gives
                // the vertex count.
                if (backgroundModel.ShowSurfaces && shaderUniformColor != 0)
                {
                    GL.UseProgram(shaderUniformColor);
                    //Add translation, offset
                    GL.Uniform3(shaderUniformOffsetLoc, translation.X, translation.Y, translation.Z);

                    foreach (var surface in backgroundModel.Surfaces)
                    {
                        if (surface.RenderItem == null)
                            continue;
                        if (!surface.Contour)
                            continue;

                        if (this.BindOrCreateVAO(surface.RenderItem))
                        {
                            GL.Uniform4(shaderUniformColorLoc, surface.R / 255f, surface.G / 255f, surface.B / 255f, 1);
                            //Render
                            GL.DrawArrays(PrimitiveType.Triangles, 0, surface.RenderItem.Count.FirstOrDefault());
                        }
                    }
                }

                // Triangle-program pass over the same contour surface buffers, all in the model's
                // ShowColor.
                if (backgroundModel.ShowTriangles && shaderTriangleBorder != 0)
                {
                    GL.UseProgram(shaderTriangleBorder);
                    //Add translation, offset
                    GL.Uniform3(shaderTriangleBorderOffsetLoc, translation.X, translation.Y, translation.Z);
                    GL.Uniform4(shaderTriangleBorderColorLoc, backgroundModel.ShowColor.R / 255f, backgroundModel.ShowColor.G / 255f, backgroundModel.ShowColor.B / 255f, 1);

                    foreach (var surface in backgroundModel.Surfaces)
                    {
                        if (surface.RenderItem == null)
                            continue;
                        if (!surface.Contour)
                            continue;

                        if (this.BindOrCreateVAO(surface.RenderItem))
                        {
                            //Render
                            GL.DrawArrays(PrimitiveType.Triangles, 0, surface.RenderItem.Count.FirstOrDefault());
                        }
                    }
                }

                // Same pass for surfaces whose Contour flag is false, which the two passes above
                // skip.
                if (backgroundModel.ShowNonContourableTriangles && shaderTriangleBorder != 0)
                {
                    GL.UseProgram(shaderTriangleBorder);
                    //Add translation, offset
                    GL.Uniform3(shaderTriangleBorderOffsetLoc, translation.X, translation.Y, translation.Z);
                    GL.Uniform4(shaderTriangleBorderColorLoc, backgroundModel.ShowColor.R / 255f, backgroundModel.ShowColor.G / 255f, backgroundModel.ShowColor.B / 255f, 1);

                    foreach (var surface in backgroundModel.Surfaces)
                    {
                        if (surface.RenderItem == null)
                            continue;
                        if (surface.Contour)
                            continue;

                        if (this.BindOrCreateVAO(surface.RenderItem))
                        {
                            //Render
                            GL.DrawArrays(PrimitiveType.Triangles, 0, surface.RenderItem.Count.FirstOrDefault());
                        }
                    }
                }
            }

            // Lines and points share the uniform-colour program and the model's ShowColor, and run
            // whether or not the model has surfaces.
            if (shaderUniformColor != 0)
            {
                GL.UseProgram(shaderUniformColor);
                GL.Uniform3(shaderUniformOffsetLoc, translation.X, translation.Y, translation.Z);
                GL.GetUniformLocation(shaderUniformColor, "in_Color");
                GL.Uniform4(shaderUniformColorLoc, backgroundModel.ShowColor.R / 255f, backgroundModel.ShowColor.G / 255f, backgroundModel.ShowColor.B / 255f, 1);

                if (backgroundModel.ShowLines)
                {
                    GL.LineWidth(1f);
                    if (backgroundModel.LineFeatures != null)
                    {
                        //Render all LineFeatures
                        foreach (var key in backgroundModel.LineFeatures.Keys)
                        {
                            var linefeature = backgroundModel.LineFeatures[key];

                            if (linefeature.RenderItem == null) continue;
                            if (!BindOrCreateVAO(linefeature.RenderItem)) continue;

                            var j = 0;
                            foreach (var featureCount in linefeature.RenderItem.Count)
                            {
                                GL.DrawArrays(PrimitiveType.LineStrip, j, featureCount);
                                j += featureCount;
                            }
                        }
                    }

                    //Render PolyLines
                    var polyLinesCollection = backgroundModel.GetPolyLineCollection();
                    // Polylines use the same packed layout: one collection buffer, one LineStrip
                    // draw per strip, the start index advanced by each count.
                    if (polyLinesCollection.RenderItem != null && this.BindOrCreateVAO(polyLinesCollection.RenderItem))
                    {
                        int PolyLineCount = 0, index = 0;
                        foreach (var count in polyLinesCollection.RenderItem.Count)
                        {
                            GL.Uniform4(shaderUniformColorLoc, (float)backgroundModel.ShowColor.R / 255, (float)backgroundModel.ShowColor.G / 255, (float)backgroundModel.ShowColor.B / 255, 1);

                            GL.DrawArrays(PrimitiveType.LineStrip, index, count);
                            index += count;

                            PolyLineCount++;
                        }
                    }

                    //Render StandardLines
                    var standardLinesCollection = backgroundModel.GetStandardLineCollection();
                    // Standard lines follow the polyline layout exactly, from their own collection
                    // buffer.
                    if (standardLinesCollection.RenderItem != null && this.BindOrCreateVAO(standardLinesCollection.RenderItem))
                    {
                        var StandardLineCount = 0;
                        var index = 0;
                        foreach (var count in standardLinesCollection.RenderItem.Count)
                        {
                            GL.Uniform4(shaderUniformColorLoc, (float)backgroundModel.ShowColor.R / 255, (float)backgroundModel.ShowColor.G / 255, (float)backgroundModel.ShowColor.B / 255, 1);

                            GL.DrawArrays(PrimitiveType.LineStrip, index, count);
                            index += count;

                            StandardLineCount++;
                        }
                    }
                }

                //Points
                if (backgroundModel.ShowPoints)
                {
                    if (backgroundModel.AllPointsRenderItem != null && BindOrCreateVAO(backgroundModel.AllPointsRenderItem))
                    {
                        GL.Uniform4(shaderUniformColorLoc, (float)backgroundModel.ShowColor.R / 255, (float)backgroundModel.ShowColor.G / 255, (float)backgroundModel.ShowColor.B / 255, 1);

                        GL.PointSize(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Background Model Point Size")));
                        GL.PointSize(ApplicationSettings.DTM.PointSize);
                        // Draws the first Count entry of the combined point buffer as points.
                        GL.DrawArrays(PrimitiveType.Points, 0, backgroundModel.AllPointsRenderItem.Count[0]);
                    }
                }
            }
            

            //Render blocks
            if (backgroundModel.ShowBlocks)
            {
                // Each block line is a two-vertex strip, stored in insert order; blockStart
                // advances even for inserts on hidden layers so later lines still read their own
                // vertices, which holds only if the buffer was filled in this same insert order.
                var blocks = backgroundModel.GetBlockCollection();
                if (blocks.RenderItem != null && BindOrCreateVAO(blocks.RenderItem))
                {
                    GL.LineWidth(1f);
                    var blockStart = 0;

                    foreach (var insert in backgroundModel.GetListOfAllBlockInsertsUsed())
                    {
                            
                        foreach (var blockLine in
                            blocks.BlockDefinitions[insert.BlockDefinitionHandle].BlockLines)
                        {
                            var count = 2;

                            if (backgroundModel.GetLayer(insert.Layer).Draw)
                            {
                                GL.Uniform4(shaderUniformColorLoc, (float)backgroundModel.ShowColor.R / 255, (float)backgroundModel.ShowColor.G / 255, (float)backgroundModel.ShowColor.B / 255, 1);
                                GL.DrawArrays(PrimitiveType.LineStrip, blockStart, count);
                            }
                            blockStart += count;
                        }
                    }
                }
            }
            
            // Unbinding leaves no VAO bound for later GL calls to alter.
            GL.BindVertexArray(0);
        }

        /// <summary>
        /// Draws the octree nodes this scene has loaded, each node as points from its own buffer,
        /// using the point-cloud program and the configured point size.
        /// </summary>
        private protected void RenderBackground(Octree backgroundModel, ShowSettings settings)
        {
            if (backgroundModel == null || backgroundModel.SceneNodes == null || shaderOffsetRGB == 0)
            {
                GL.BindVertexArray(0);
                return;
            }
            // Each scene keeps its own node list in SceneNodes; a scene without an entry draws
            // nothing.
            if (!backgroundModel.SceneNodes.TryGetValue(this, out var nodes) || nodes == null)
            {
                GL.BindVertexArray(0);
                return;
            }

            if (offsetOrigin == null)
                this.OffsetOrigin = backgroundModel.Bounds.Center;
            // Unlike the DTM path, Z is kept in this translation, and the octree's tight bounds
            // centre is the reference.
            var offset = this.OffsetOrigin - backgroundModel.TightBounds.Center;
            var translation = new Vector3((float)offset.X, (float)offset.Y, (float)offset.Z);
            GL.UseProgram(shaderOffsetRGB);
            GL.Uniform3(shaderOffsetRGBOffsetLoc, translation.X, translation.Y, translation.Z);
            GL.PointSize(ApplicationSettings.PointCloud.OriPointSize);
            foreach (var node in nodes)
            {
                if (node.RenderItem == null) continue;
                if (!this.BindOrCreateVAO(node.RenderItem)) continue;

                GL.DrawArrays(PrimitiveType.Points, 0, node.RenderItem.Count.FirstOrDefault());
            }

            GL.BindVertexArray(0);
        }

        /// <summary>
        /// Frees this scene's GPU state for a data source by its type; types other than DTM and
        /// Octree are ignored.
        /// </summary>
        public void UnloadModelFromScene(BELMETO.Models.Datasource datasource)
        {
            if (datasource == null) return;
            if (datasource is BELMETO.Models.DTM dtm)
            {
                this.UnloadDTMFromScene(dtm);
                return;
            }
            if (datasource is BELMETO.Models.Octree octree)
            {
                this.UnloadOctreeFromScene(octree);
                return;
            }
        }

        /// <summary>
        /// Deletes only this scene's VAOs for the DTM's line features, point features and surfaces;
        /// the shared buffers stay for other scenes.
        /// </summary>
        private protected void UnloadDTMFromScene(BELMETO.Models.DTM  dtm)
        {
            if (dtm == null) return;

            foreach (var feature in dtm.LineFeatures)
                this.DeleteSharedVertexArray(feature.Value.RenderItem);
            foreach (var feature in dtm.PointFeatures)
                this.DeleteSharedVertexArray(feature.Value.RenderItem);
            foreach (var item in dtm.Surfaces)
                this.DeleteSharedVertexArray(item.RenderItem);
        }

        /// <summary>
        /// Detaches this scene from an octree. A node loaded only by this scene is unloaded
        /// completely, while a node also in another scene's list keeps its buffers and only loses
        /// this scene's VAO. Highlight render items created for this scene are deleted outright.
        /// </summary>
        private protected void UnloadOctreeFromScene(BELMETO.Models.Octree octree)
        {
            if (octree == null) return;
            if (octree.SceneNodes != null && octree.SceneNodes.TryGetValue(this, out var nodes))
            {
                if (nodes == null || nodes.Count <= 0)
                {
                    octree.SceneNodes.Remove(this);
                    return;
                }
                else
                {
                    foreach (var node in nodes)
                    {
                        bool unique = true;
                        // Scans the other scenes' node lists; with N nodes and S scenes this is up
                        // to N × S list searches.
                        foreach (var scene in octree.SceneNodes.Keys)
                        {
                            if (scene == this) continue;
                            if (!octree.SceneNodes[scene].Contains(node)) continue;

                            unique = false;
                            break;
                        }

                        if (unique)
                        {
                            node.UnloadNode();
                        }
                        else
                        {
                            this.DeleteSharedVertexArray(node.RenderItem);
                        }
                    }
                    // Clearing and removing the entry stops RenderBackground from drawing these
                    // nodes for this scene.
                    nodes.Clear();
                    octree.SceneNodes.Remove(this);
                }
            }
            if (octree.SelectedSceneNodes != null && octree.SelectedSceneNodes.TryGetValue(this, out var highlightedNodes))
            {
                if (highlightedNodes == null || highlightedNodes.Count <= 0)
                {
                    octree.SelectedSceneNodes.Remove(this);
                }
                else
                {
                    foreach (var node in highlightedNodes)
                    {
                        if (node.Item2 != null)
                            this.DeleteRenderItem(node.Item2);
                    }

                    highlightedNodes.Clear();
                    octree.SelectedSceneNodes.Remove(this);
                }
            }
        }

        /// <summary>
        /// Deletes the GPU objects of the overlay of this type and forgets it; nothing happens if
        /// none is loaded.
        /// </summary>
        public void UnloadRenderItem(RenderItemType renderItemType)
        {
            if (RenderItems.TryGetValue(renderItemType, out RenderItem item))
            {
                this.DeleteRenderItem(item);
                this.RenderItems.Remove(renderItemType);
            }
        }

        /// <summary>
        /// Replaces the overlay of this type, deleting the old buffers first so the dictionary
        /// never holds two items for a type; the new item is added even when CreateRenderItem
        /// returned early, for example with a count of 0.
        /// </summary>
        public void LoadRenderItem(RenderItemType renderItemType, int count, float[] vertices, float[] colors = null)
        {
            this.UnloadRenderItem(renderItemType);

            var vertexBuffer = new RenderItem();
            CreateRenderItem(vertexBuffer, count, vertices, colors);

            RenderItems.Add(renderItemType, vertexBuffer);
        }
        #endregion

        /// <summary>
        /// Top-down and orbit only repaint. Drive-through and street view take the visible width as
        /// the distance between the bottom-left and bottom-right screen corners unprojected at
        /// window depth 0, then ask the subclass to reload clouds for that width, the larger
        /// control side and the camera position in model coordinates.
        /// </summary>
        public virtual void UpdatePointClouds()
        {
            //view == Top View
            if (CameraMode == CameraMode.TopDown)
            {
                Invalidate();
            }
            else if (CameraMode == CameraMode.Orbit)
            {
                Invalidate();
            }
            else if (CameraMode == CameraMode.DriveThrough || CameraMode == CameraMode.StreetView)
            {
                //If DriveThrough, change the point cloud

                Vector3 BL = UnProject(new Vector3(0, 0, 0), this.ViewMatrix, this.ProjectionMatrix, new Vector4(0, 0, this.Width, this.Height));
                Vector3 BR = UnProject(new Vector3(this.Width, 0, 0), this.ViewMatrix, this.ProjectionMatrix, new Vector4(0, 0, this.Width, this.Height));

                double distance = BELMETO.Maths.Vector.Fn3DDistance(BR.X, BR.Y, BR.Z, BL.X, BL.Y, BL.Z);

                //Take cameraFocus and the camera location (offset), determine visible area.
                var offset = new Point3D();
                // The property never returns null, so the origin is always taken.
                if (OffsetOrigin != null)
                {
                    offset = OffsetOrigin;
                }

                // Only X and Y get the origin added back; camera Z is already absolute.
                Point3D camPos = new Point3D()
                {
                    X = this.CameraPosition.X + offset.X,
                    Y = this.CameraPosition.Y + offset.Y,
                    Z = this.CameraPosition.Z
                };

                this.UpdatePointClouds(distance, Math.Max(Width, Height), camPos);
                Invalidate();
            }
        }
        
        public virtual bool ContainsPointClouds()
        {
            return false;
        }
        #endregion

        #region Navigation
        #region General

        /// <summary>
        /// Returns to top-down view. With extents, it fits ModelBounds: the width is the larger of
        /// the X extent and the Y extent × W / H, times the margin. X 0–100, Y 0–50, W 800, H 400,
        /// margin 1.1 give 110 both ways, so ProjectedZoom is −110 and the view 110 × 55. Without
        /// extents, SetFocusToCamera moves the focus under the camera and sets a 100-unit view;
        /// otherwise the camera moves over the focus.
        /// </summary>
        public virtual void ResetZoomToExtents(bool extents = true, bool SetFocusToCamera = false)
        {
            W = Width;
            H = Height;
                
            Roll = 0;
            Yaw = Deg270;
            CameraMode = CameraMode.TopDown;

            if (extents)
            {
                if (this.Type == SceneType.CROSSSECTION)
                    StartZoom = (float)-Math.Max((this.ModelBounds.Max.X - ModelBounds.Min.X) * ((W / W)) * 1.2, (ModelBounds.Max.Y - ModelBounds.Min.Y) * ((W / H)) * 1.2);
                else
                    StartZoom = (float)-Math.Max((this.ModelBounds.Max.X - ModelBounds.Min.X) * ((W / W)) * this.MarginToModel,(ModelBounds.Max.Y - ModelBounds.Min.Y) * ((W / H)) * this.MarginToModel);

                ProjectedZoom = StartZoom;
                ProjectedCurrentZoom = -ProjectedZoom;

                //Set max height camera
                if (ProjectedCurrentZoom >= ModelBounds.Max.Z)
                    CurrentZoom = ProjectedCurrentZoom;
                else
                    CurrentZoom = (float)ModelBounds.Max.Z + 1;
                #region update projectionMatrix
                // Width −ProjectedZoom and height that over Aspect keep the view in the control's
                // shape.
                ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);
                #endregion
                #region update camera
                // When Max.Z is Double.MinValue the focus height falls back to 0 instead of that
                // value.
                if (ModelBounds.Max.Z == Double.MinValue)
                    CameraFocus = new Vector3(0, 0, 0);
                else
                    CameraFocus = new Vector3(0, 0, (float)this.ModelBounds.Max.Z);

                // Camera straight above scene X,Y 0, which is OffsetOrigin in model terms.
                CameraPosition = new Vector3(0, 0, this.CurrentZoom);
                #endregion
            }
            else if(SetFocusToCamera)
            {
                CameraFocus.X = CameraPosition.X;
                CameraFocus.Y = CameraPosition.Y;

                CameraPosition.Z += 10;

                ProjectedZoom = -100;
                ProjectedCurrentZoom = -ProjectedZoom;

                ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);
            }
            else
            {
                CameraPosition.X = CameraFocus.X;
                CameraPosition.Y = CameraFocus.Y;
            }
            
            // Up vector +Y puts world +Y at the top of the screen in top-down view.
            this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 1f, 0.0f));
            
            // The new plan position becomes the return point for later mode changes.
            LastX = CameraPosition.X;
            LastY = CameraPosition.Y;
            // Refresh paints at once, unlike the Invalidate used elsewhere, which only queues a
            // repaint.
            this.Refresh();
        }
    
        /// <summary>
        /// Returns to top-down over the current focus without touching zoom or projection, so the
        /// projection stays whatever the previous mode set.
        /// </summary>
        public void ResetZoom()
        {
            Roll = 0;
            Yaw = Deg270;

            CameraMode = CameraMode.TopDown;
            
            CameraPosition.X = CameraFocus.X;
            CameraPosition.Y = CameraFocus.Y;

            this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 1f, 0.0f));
                
            LastX = CameraPosition.X;
            LastY = CameraPosition.Y;
            Invalidate();
        }

        /// <summary>
        /// OnSizeChanged calls this. It refreshes W, H and Aspect and rebuilds the projection with
        /// the unchanged ProjectedZoom, so the visible width in world units stays fixed and the
        /// height follows the new shape. StartZoom is recomputed without any margin.
        /// </summary>
        public virtual void UpdateZoom()
        {
            W = Width;
            H = Height;

            if (this.ModelBounds == null)
                return;
            StartZoom = (float)-Math.Max((this.ModelBounds.Max.X - ModelBounds.Min.X) * ((W / W)), (ModelBounds.Max.Y - ModelBounds.Min.Y) * ((W / H)));
            

            //Set max height camera
            if(ProjectedCurrentZoom >= ModelBounds.Max.Z)
                CurrentZoom = ProjectedCurrentZoom;
            else
                CurrentZoom = (float)ModelBounds.Max.Z + 1;

            // Top-down also re-seats the focus at Max.Z and the camera at CurrentZoom; orbit
            // places the camera on the sphere around the focus from Yaw and Roll.
            switch (this.CameraMode)
            {
                case CameraMode.TopDown:
                default:
                    ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);
                    //set the new focus  
                    CameraFocus = new Vector3(CameraFocus.X, CameraFocus.Y, (float)this.ModelBounds.Max.Z);
                    CameraPosition = new Vector3(CameraPosition.X, CameraPosition.Y, CurrentZoom);

                    this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 1.0f, 0.0f));

                    Invalidate();
                    break;
                case CameraMode.Orbit:
                    ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);

                    // Orbit distance is half the camera height above the model top: CurrentZoom
                    // 110 with Max.Z 20 gives radial 90, so the camera sits 45 units from the
                    // focus.
                    double radial = CurrentZoom - this.ModelBounds.Max.Z;

                    CameraPosition = new Vector3();
                    CameraPosition.X = this.CameraFocus.X + (float)((radial / 2) * Math.Cos(this.Yaw) * Math.Sin(this.Roll));
                    CameraPosition.Y = this.CameraFocus.Y + (float)((radial / 2) * Math.Sin(this.Yaw) * Math.Sin(this.Roll));
                    CameraPosition.Z = this.CameraFocus.Z + (float)((radial / 2) * Math.Cos(this.Roll));

                    Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Each wheel notch scales the view width by 1.01⁴ ≈ 1.041 for a negative delta (zoom out)
        /// or 0.99⁴ ≈ 0.961 for a positive one (zoom in); a delta of two notches gives 0.99⁸ ≈
        /// 0.923. Integer division turns a partial notch into 0 ticks and a factor of 1. Camera
        /// position and view matrix are left unchanged.
        /// </summary>
        public virtual void Zoom(MouseEventArgs e)
        {
            float zoomMultiplier = 1f;

            int numTicks = (e.Delta / SystemInformation.MouseWheelScrollDelta);
            if (numTicks < 0)
                zoomMultiplier = (float)Math.Pow(1.01f, Math.Abs(numTicks * 4));
            else
                zoomMultiplier = (float)Math.Pow(0.99f, Math.Abs(numTicks * 4));

            ProjectedZoom *= zoomMultiplier;
            ProjectedCurrentZoom = -ProjectedZoom;

            //Set max height camera
            if (ProjectedCurrentZoom >= ModelBounds.Max.Z)
                CurrentZoom = ProjectedCurrentZoom;
            else
                CurrentZoom = (float)ModelBounds.Max.Z + 1;

            #region update projectionMatrix
            this.ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);
            #endregion
            Invalidate();
        }

        /// <summary>
        /// Converts the mouse move since the last event into world units at the current scale,
        /// −ProjectedZoom / W per pixel. With ProjectedZoom −110 and W 800 that is 0.1375, so a
        /// 40-pixel drag to the right shifts camera and focus by −5.5 in X and the scene follows
        /// the cursor. Screen Y grows downward, hence the reversed subtraction for Y.
        /// </summary>
        public virtual void Pan(MouseEventArgs e)
        {
            float zoom = -(ProjectedZoom / W);
            float xOffset = -((e.X - MouseStartX) * zoom);
            float yOffset = -((MouseStartY - e.Y) * zoom);

            MouseStartX = e.X;
            MouseStartY = e.Y;

            switch (this.CameraMode)
            {
                case CameraMode.TopDown:
                default:
                    // Top-down moves camera and focus together, keeping the camera straight above
                    // at CurrentZoom.
                    CameraPosition = new Vector3(CameraPosition.X + xOffset, CameraPosition.Y + yOffset, CurrentZoom);
                    if(ModelBounds.Max.Z == Double.MinValue)
                        CameraFocus = new Vector3(CameraFocus.X + xOffset, CameraFocus.Y + yOffset, 0f);
                    else
                        CameraFocus = new Vector3(CameraFocus.X + xOffset, CameraFocus.Y + yOffset, (float)this.ModelBounds.Max.Z);

                    this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 1.0f, 0.0f));

                    Invalidate();
                    break;
                case CameraMode.Orbit:
                    double x1 = 0;
                    double xOffsetNew = 0, yOffsetNew = 0;
                    double zOffsetNew2 = 0;
                    double distance = 0;


                    // Orbit pan: the screen offsets pass through Trig.PRC with angles built from
                    // Yaw and Roll to give X, Y and Z shifts, which move focus and camera by the
                    // same amount so the orbit direction and distance are kept.
                    Trig.PRC(0, 0, Math.PI - this.Yaw, xOffset, ref x1, ref distance, 1);
                    xOffsetNew += x1;
                    yOffsetNew += distance;

                    Trig.PRC(0, 0, (Deg270 - this.Yaw), -yOffset, ref x1, ref distance, 1);
                    xOffsetNew += x1;
                    yOffsetNew += distance;

                    Trig.PRC(0, 0, (Deg270 - this.Roll), yOffset, ref x1, ref distance, 1);
                    zOffsetNew2 += distance;

                    CameraFocus.X -= (float)xOffsetNew;
                    CameraFocus.Y -= (float)yOffsetNew;
                    CameraFocus.Z -= (float)zOffsetNew2;

                    CameraPosition.X -= (float)xOffsetNew;
                    CameraPosition.Y -= (float)yOffsetNew;
                    CameraPosition.Z -= (float)zOffsetNew2;

                    // Records the plan position in scene coordinates.
                    CurX = CameraPosition.X;
                    CurY = CameraPosition.Y;

                    // Orbit views use +Z as up, unlike top-down, which uses +Y.
                    this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 0.0f, 1.0f));

                    Invalidate();
                    break;
            }
        }

        /// <summary>
        /// End of a pan drag: the camera's plan position becomes the pan position that later
        /// zooms and rotations start from, and the scene is drawn there.
        /// </summary>
        public virtual void PanFinal()
        {
            LastX = CameraPosition.X;
            LastY = CameraPosition.Y;
            Invalidate();
        }
        
        /// <summary>
        /// In top-down or orbit, a drag switches to orbit and turns the camera around the focus at
        /// 0.002 radians per pixel: horizontal motion changes Yaw, vertical motion changes Roll. In
        /// drive-through or street view the same rate turns Theta and Phi and re-aims the focus
        /// from the fixed camera position.
        /// </summary>
        public virtual void Rotate(MouseEventArgs e)
        {
            //Currently Orbit.
            if(CameraMode == CameraMode.TopDown || CameraMode == CameraMode.Orbit)
            {
                CameraMode = CameraMode.Orbit;

                Yaw -= (e.X - MouseStartX) * 0.002f;
                Roll -= (e.Y - MouseStartY) * 0.002f;
                MouseStartX = e.X;
                MouseStartY = e.Y;

                // Keeps Roll 0.01 away from 0 and π so the view direction never lines up with the
                // +Z up vector, where LookAt has no defined orientation.
                if (Roll > Math.PI - 0.01)
                {
                    Roll = Math.PI - 0.01;
                }
                else if (Roll < 0.01)
                {
                    Roll = 0.01;
                }

                // Wraps Yaw into [0, 2π]; one turn is removed per call, enough for per-event
                // steps.
                if (Yaw > Math.PI * 2)
                {
                    Yaw -= Math.PI * 2;
                }
                else if (Yaw < 0)
                {
                    Yaw += Math.PI * 2;
                }

                this.CameraPosition = new OpenTK.Vector3();
                double radial = CurrentZoom - this.ModelBounds.Max.Z;

                // Spherical placement with Roll measured from +Z and Yaw as azimuth: Roll π/2 puts
                // the camera level with the focus, Roll near 0 almost straight above it.
                CameraPosition.X = CameraFocus.X + (float)((radial / 2) * Math.Cos(this.Yaw) * Math.Sin(this.Roll));
                CameraPosition.Y = CameraFocus.Y + (float)((radial / 2) * Math.Sin(this.Yaw) * Math.Sin(this.Roll));
                CameraPosition.Z = CameraFocus.Z + (float)((radial / 2) * Math.Cos(this.Roll));

                #region update projectionMatrix
                this.ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);
                #endregion

                this.ViewMatrix = Matrix4.LookAt(new Vector3(this.CameraPosition.X, this.CameraPosition.Y, this.CameraPosition.Z), new Vector3(this.CameraFocus.X, this.CameraFocus.Y, this.CameraFocus.Z), new OpenTK.Vector3(0.0f, 0.0f, 1.0f));
                
                Invalidate();
            }
            else if(CameraMode == CameraMode.DriveThrough || CameraMode == CameraMode.StreetView)
            {
                var newMouse = e.Location;

                var difX = (float)(newMouse.X - MouseStartX);
                var difY = (float)(newMouse.Y - MouseStartY);
                MouseStartX = newMouse.X;
                MouseStartY = newMouse.Y;

                // Theta wraps around a full turn, while Phi is clamped to [0, π] rather than
                // wrapped.
                Theta -= difX * 0.002f;
                Phi -= difY * 0.002f;

                if (Theta < 0)
                    Theta += (Math.PI * 2);
                else if (Theta > Math.PI * 2)
                    Theta -= (Math.PI * 2);

                if (Phi < 0)
                    Phi = 0;
                else if (Phi > Math.PI)
                    Phi = Math.PI;

                // Marks the heading as user-chosen so UpdateDriveThrough keeps it.
                CustomRotation = true;
                this.CameraFocus = new Vector3();

                double x = 0, z = 0;
                // The focus is rebuilt through Trig.PRC with distance 10: X and Y from the
                // camera's plan position and Theta, then Z from the camera's Y and Z with Phi.
                Trig.PRC(this.CameraPosition.X, this.CameraPosition.Y, Theta, 10, ref x, ref z, 1);
                CameraFocus.X = (float)x;
                CameraFocus.Y = (float)z;

                Trig.PRC(this.CameraPosition.Y, this.CameraPosition.Z, Phi, 10, ref x, ref z, 1);
                CameraFocus.Z = (float)z;

                this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 0.0f, 1.0f));

                Invalidate();
            }
        }

        /// <summary>
        /// Rebuilds the view for the current mode from stored values. Top-down recentres on
        /// LastX/LastY, looking at the model's minimum Z; orbit places the camera around the
        /// existing focus; drive-through re-aims the focus from Theta and Phi; street view only
        /// updates the focus height from Phi, keeping its X and Y.
        /// </summary>
        public virtual void UpdateRotation()
        {
            if (CameraMode == CameraMode.TopDown)
            {
                CameraFocus = new Vector3(LastX, LastY, (float)this.ModelBounds.Min.Z);
                CameraPosition = new Vector3(LastX, LastY, CurrentZoom);

                ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 1f, 0.0f));
                this.ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);


                Invalidate();
            }
            else if (CameraMode == CameraMode.Orbit)
            {
                this.CameraPosition = new OpenTK.Vector3();
                // Distance here is measured from the model's minimum Z: CurrentZoom 110 with Min.Z
                // 0 gives radial 110 and a camera 55 units from the focus.
                double radial = this.CurrentZoom - this.ModelBounds.Min.Z;
                CameraPosition.X = CameraFocus.X + (float)((radial / 2) * Math.Cos(this.Yaw) * Math.Sin(this.Roll));
                CameraPosition.Y = CameraFocus.Y + (float)((radial / 2) * Math.Sin(this.Yaw) * Math.Sin(this.Roll));
                CameraPosition.Z = CameraFocus.Z + (float)((radial / 2) * Math.Cos(this.Roll));
                
                this.ViewMatrix = Matrix4.LookAt(new Vector3(this.CameraPosition.X, this.CameraPosition.Y, this.CameraPosition.Z), new Vector3(this.CameraFocus.X, this.CameraFocus.Y, this.CameraFocus.Z), new OpenTK.Vector3(0.0f, 0.0f, 1.0f));
                this.ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);

                Invalidate();
            }
            else if(CameraMode == CameraMode.DriveThrough)
            {
                this.CameraFocus = new Vector3();

                double x = 0, z = 0;
                Trig.PRC(this.CameraPosition.X, this.CameraPosition.Y, Theta, 10, ref x, ref z, 1);
                CameraFocus.X = (float)x;
                CameraFocus.Y = (float)z;

                Trig.PRC(this.CameraPosition.Y, this.CameraPosition.Z, Phi, 10, ref x, ref z, 1);
                CameraFocus.Z = (float)z;

                this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 0.0f, 1.0f));

                Invalidate();
            }
            else if(CameraMode == CameraMode.StreetView)
            {
                double x = 0, z = 0;
                Trig.PRC(this.CameraPosition.Y, this.CameraPosition.Z, Phi, 10, ref x, ref z, 1);
                CameraFocus.Z = (float)z;

                this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 0.0f, 1.0f));

                Invalidate();
            }
        }

        /// <summary>
        /// Centres the view on a model coordinate. Top-down moves camera and focus to its plan
        /// position; orbit moves the focus to it, with Z taken as absolute, and shifts the camera
        /// by the same vector so the viewing angle and distance are kept. Other modes ignore the
        /// call.
        /// </summary>
        public virtual void MoveToLocation(double x, double y, double z)
        {
            //Currently TopDown && Orbit.
            if (CameraMode == CameraMode.TopDown)
            {
                var offset = OffsetOrigin;
                var newX = (float)(x - offset.X);
                var newY = (float)(y - offset.Y);

                CameraPosition.X = newX;
                CameraPosition.Y = newY;

                CameraFocus.X = newX;
                CameraFocus.Y = newY;

                CurX = newX;
                CurY = newY;

                this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 1.0f, 0.0f));

                Invalidate();
            }
            else if(CameraMode == CameraMode.Orbit)
            {
                var offset = OffsetOrigin;
                var newX = (float)(x - offset.X);
                var newY = (float)(y - offset.Y);

                var newZ = z;

                var difX = this.CameraFocus.X - newX;
                var difY = this.CameraFocus.Y - newY;
                var difZ = this.CameraFocus.Z - (float)newZ;

                CameraFocus.X = newX;
                CameraFocus.Y = newY;
                CameraFocus.Z = (float)newZ;

                CameraPosition.X -= difX;
                CameraPosition.Y -= difY;
                CameraPosition.Z -= difZ;

                this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 0.0f, 1.0f));

                Invalidate();
            }
        }
        #region Zoom to Window
        /// <summary>
        /// In top-down mode, shows the zoom-window rectangle from the drag start to the cursor,
        /// converting both corners from pixels to scene coordinates around the camera and drawing
        /// it at the model's top height. In other modes the rectangle is removed.
        /// </summary>
        public virtual void UpdateZoomWindow(MouseEventArgs e)
        {
            //TopView.
            if (CameraMode == CameraMode.TopDown)
            {
                float MinX = 0f;
                float MinY = 0f;
                float MaxX = 0f;
                float MaxY = 0f;

                // World units per pixel; Width / 2 and Height / 2 are integer halves of the
                // control size, and Y is negated because screen Y grows downward.
                double zoom = -(ProjectedZoom / Width);

                MinX = (float)(((MouseStartX - Width / 2) * zoom) + CameraPosition.X);
                MinY = (float)((-((MouseStartY - Height / 2) * zoom)) + CameraPosition.Y);
                MaxX = (float)(((e.X - Width / 2) * zoom) + CameraPosition.X);
                MaxY = (float)((-((e.Y - Height / 2) * zoom)) + CameraPosition.Y);

                float Z = (float)ModelBounds.Max.Z;

                // Four corners in order around the rectangle; the render item is replaced on every
                // mouse move.
                float[] vertices = new float[]
                {
                    MinX, MinY, Z,
                    MinX, MaxY, Z,
                    MaxX, MaxY, Z,
                    MaxX, MinY, Z,
                };

                this.LoadRenderItem(RenderItemType.ZoomWindow, 4, vertices);
                Invalidate();
            }
            else
            {
                this.UnloadRenderItem(RenderItemType.ZoomWindow);
                Invalidate();
            }
            
        }

        /// <summary>
        /// Zooms the top-down view to the dragged window: its centre becomes the camera plan
        /// position and LastX/LastY, and the new width is the larger of the window width and its
        /// height × W / H. With W 800, H 400, ProjectedZoom −110 and a drag from (100,100) to
        /// (300,200), the window is 27.5 × 13.75 units and the new width 27.5. The rectangle
        /// overlay is removed in every mode; no repaint is requested.
        /// </summary>
        public virtual void ZoomToWindow(double startX, double startY, double endX, double endY)
        {
            this.UnloadRenderItem(RenderItemType.ZoomWindow);
            // View == TopView
            if (CameraMode == CameraMode.TopDown)
            {
                float zoom = -(this.ProjectedZoom / this.W);
                double minX = (((startX - this.w / 2) )* zoom) + CameraPosition.X;
                double maxX = (((endX - this.w / 2) )* zoom) + CameraPosition.X;
                double minY = (-(((startY - this.H / 2) ) * zoom)) + CameraPosition.Y;
                double maxY = (-(((endY - this.H / 2) ) * zoom)) + CameraPosition.Y;

                float x = (float)((minX + maxX) / 2);
                float y = (float)((minY + maxY) / 2);
                LastX = x;
                LastY = y;

                // Abs makes the result the same for any drag direction.
                var newZoom = -(float)Math.Max(Math.Abs(maxX - minX) * ((float)W / W), Math.Abs(maxY - minY) * ((float)W / H));
                ProjectedZoom = newZoom;
                ProjectedCurrentZoom = -ProjectedZoom;

                //Set max height camera
                if (ProjectedCurrentZoom >= ModelBounds.Max.Z)
                    CurrentZoom = ProjectedCurrentZoom;
                else
                    CurrentZoom = (float)ModelBounds.Max.Z + 1;

                if (ModelBounds.Max.Z == Double.MinValue)
                    CameraFocus = new Vector3(x, y, 0);
                else
                    CameraFocus = new Vector3(x, y, (float)this.ModelBounds.Max.Z);

                CameraPosition = new Vector3(x, y, CurrentZoom);



                #region update projectionMatrix
                this.ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);
                #endregion
                this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 1.0f, 0.0f));


            }
        }

        
        #endregion //Zoom to Window
        #endregion
        #region Driving Thru

        /// <summary>
        /// Initial start of the drive thru
        /// </summary>
        /// <param name="chosenChainage"></param>
        public virtual bool StartDriveThrough(ref double chosenChainage)
        {
            // Needs an alignment with horizontal and vertical parts, else returns false before
            // changing anything. It asks for a start chainage, places the camera there at the
            // registry horizontal offset and at grade level plus the vertical offset, and aims 10
            // units ahead along the bearing, at the grade 10 chainage further on. The chosen
            // chainage goes back through the ref argument.
            var alignment = Program.FileController.CurrentAlignment;
            if (alignment == null) return false;


            if (alignment.Horizontal == null || alignment.Horizontal.Elements?.Count <= 0) return false;
            if (alignment.Vertical == null || alignment.Vertical.Elements?.Count <= 0) return false;

            this.CameraMode = CameraMode.DriveThrough;
            this.CustomRotation = false;

            //Ask which chainage you want to start.
            CurCH = alignment.Horizontal.Elements.FirstOrDefault().Chainage;
            // Defaults to the first horizontal element's chainage; the dialog's value is used only
            // when it returns OK with its custom option set.
            var enterCH = new EnterChainage(CurCH);
            enterCH.ShowDialog();

            if(enterCH.DialogResult == DialogResult.OK && enterCH.useCustom == true)
            {
                CurCH = enterCH.chainage;
            }
            chosenChainage = CurCH;

            // Offsets are read from the registry as integers, defaulting to 0 here.
            var vertOffset = Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Vertical Offset", "0"));
            var horzOffset = Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Horizontal Offset", "0"));

            var modelPoint = alignment.Horizontal.CoordsAtChAndOffset(this.CurCH, horzOffset, out var bearing);
            var Z = alignment.Vertical.GradeLevel(this.CurCH) + vertOffset;

            var offsetOrigin = OffsetOrigin;

            this.CameraPosition = new Vector3((float)(modelPoint.X - offsetOrigin.X), (float)(modelPoint.Y - offsetOrigin.Y), (float)Z);

            var modelPointFront = Trig.PRC(modelPoint.X, modelPoint.Y, bearing, 10);
            var ch = this.CurCH + 10;
            // Past the alignment end the look-ahead grade is taken at the last element's chainage.
            if (!alignment.IsOnHzAlignment(ch))
            {
                ch = alignment.Horizontal.Elements.LastOrDefault().Chainage;
            }
            var ZFront = alignment.Vertical.GradeLevel(ch) + vertOffset;

            this.CameraFocus = new Vector3((float)(modelPointFront.X - offsetOrigin.X), (float)(modelPointFront.Y - offsetOrigin.Y), (float)ZFront);

            double dx = 0, dy = 0;
            Trig.RPC(this.CameraPosition.X, this.CameraPosition.Y, this.CameraFocus.X, this.CameraFocus.Y, ref dx, ref dy);

            // Theta and Phi start from the camera-to-focus geometry, so later rotations and
            // UpdateRotation continue from the aligned heading.
            this.Theta = Trig.RPC(this.CameraPosition.X, this.CameraPosition.Y, this.CameraFocus.X, this.CameraFocus.Y);
            this.Phi = Trig.RPC(0, this.CameraPosition.Z, dy, this.CameraFocus.Z);

            // 45° perspective with aspect (W / 2) / (H / 2), equal to W / H, near 1 and far 1000
            // units.
            this.ProjectionMatrix = Matrix4.CreatePerspectiveFieldOfView(MathHelper.DegreesToRadians(45), (float)(this.W / 2) / ((float)this.H / 2), 1f, 1000f);
            this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 0.0f, 1.0f));

            Focus(); //Set focus back to the openGL control, so that it doesn't directly take the subsequent mouse scroll event
            // Re-aims the focus from the new Theta and Phi.
            UpdateRotation();

            // Updates the container's readout for the current chainage and offsets.
            this.ParentView.ViewContainer.UpdateCoordsFromChOffset(CurCH, horzOffset, this.ParentView.Geometry?.ShapeControl, vertOffset);
            return true;
        }

        /// <summary>
        /// Moves the drive-through camera to chainage ch, clamped to the horizontal alignment's
        /// range (with 0–500, 520 becomes 500), and rebuilds the look-ahead focus the same way
        /// StartDriveThrough does. Unless the user has rotated, Theta and Phi are re-derived so the
        /// view follows the alignment. Without an alignment it returns at once.
        /// </summary>
        public virtual void UpdateDriveThrough(double ch)
        {
            var alignment = Program.FileController.CurrentAlignment;
            if (alignment == null) return;

            var minChaingae = alignment.Horizontal.MinChainage;
            var maxChainage = alignment.Horizontal.MaxChainage;

            if (ch > maxChainage)
                ch = maxChainage;
            else if (ch < minChaingae)
                ch = minChaingae;

            this.CurCH = ch;

            // Registry defaults here are 2 vertical and 0 horizontal.
            var vertOffset = Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Vertical Offset", "2"));
            var horzOffset = Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Horizontal Offset", "0"));

            var modelPoint = alignment.Horizontal.CoordsAtChAndOffset(this.CurCH, horzOffset, out var bearing);
            var Z = alignment.Vertical.GradeLevel(this.CurCH) + vertOffset;

            var offsetOrigin = OffsetOrigin;

            this.CameraPosition = new Vector3((float)(modelPoint.X - offsetOrigin.X), (float)(modelPoint.Y - offsetOrigin.Y), (float)Z);

            //Distance of 10
            var modelPointFront = Trig.PRC(modelPoint.X, modelPoint.Y, bearing, 10);
            ch = this.CurCH + 10;
            if (!alignment.IsOnHzAlignment(ch))
            {
                ch = alignment.Horizontal.Elements.LastOrDefault().Chainage;
            }
            var ZFront = alignment.Vertical.GradeLevel(ch) + vertOffset;

            this.CameraFocus = new Vector3((float)(modelPointFront.X - offsetOrigin.X), (float)(modelPointFront.Y - offsetOrigin.Y), (float)ZFront);


            double dx = 0, dy = 0;
            Trig.RPC(this.CameraPosition.X, this.CameraPosition.Y, this.CameraFocus.X, this.CameraFocus.Y, ref dx, ref dy);

            // After a manual rotation the user's heading is kept as the camera moves along.
            if (!CustomRotation)
            {
                this.Theta = dx;
                this.Phi = Trig.RPC(0, this.CameraPosition.Z, dy, this.CameraFocus.Z);
            }

            UpdateRotation();

            this.ParentView.ViewContainer.UpdateCoordsFromChOffset(CurCH, horzOffset, this.ParentView.Geometry?.ShapeControl, vertOffset);
        }

        /// <summary>
        /// Returns to top-down at LastX/LastY and CurrentZoom, looking at the model's minimum Z,
        /// restores the orthographic projection and sends fixed values to the container's
        /// coordinate and chainage readouts; no repaint is requested.
        /// </summary>
        public virtual void EndDriveThrough()
        {
            //bring back to top view
            CameraMode = CameraMode.TopDown;

            this.CameraPosition = new Vector3(this.LastX, this.LastY, this.CurrentZoom);
            this.CameraFocus = new Vector3(this.LastX, this.LastY, (float)this.ModelBounds.Min.Z);

            this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 1.0f, 0.0f));
            this.ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);

            ParentView.ViewContainer.UpdateCoords(1e20, 1e20, -999);
            ParentView.ViewContainer.UpdateChOffset(1e20, 1e20, "");
        }
        #endregion

        #region StreetView

        /// <summary>
        /// Enters street view at a model coordinate: the camera sits there with X and Y shifted by
        /// the origin, and the focus is placed 10 units away through Trig.PRC with angle 0 at the
        /// same height. Theta and Phi are then derived from that pair.
        /// </summary>
        public virtual void StartStreetView(double x, double y, double z)
        {
            this.CameraMode = CameraMode.StreetView;

            CurX = x;
            CurY = y;
            CurZ = z;

            var offset = OffsetOrigin;
            this.CameraPosition = new Vector3((float)(CurX - offset.X), (float)(CurY - offset.Y), (float)(CurZ));

            double xnew = 0, ynew = 0;
            Trig.PRC(this.CameraPosition.X, this.CameraPosition.Y, 0, 10, ref xnew, ref ynew, 1);
            this.CameraFocus = new Vector3((float)xnew, (float)ynew, (float)CurZ);

            double a = 0, x1 = 0;
            Trig.RPC(this.CameraPosition.X, this.CameraPosition.Y, this.CameraFocus.X, this.CameraFocus.Y, ref a, ref x1);

            this.Theta = Trig.RPC(this.CameraPosition.X, this.CameraPosition.Y, this.CameraFocus.X, this.CameraFocus.Y);
            this.Phi = Trig.RPC(0, this.CameraFocus.Z, x1, this.CameraFocus.Z);

            // Writes the projection field directly; WorldMatrix still includes it because the
            // ViewMatrix setter on the next line recomputes it from both fields, so this order
            // must stay.
            this.projectionMatrix = Matrix4.CreatePerspectiveFieldOfView(MathHelper.DegreesToRadians(45), (float)(this.W / 2) / ((float)this.H / 2), 1f, 1000f);
            this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 0.0f, 1.0f));

            UpdateRotation();
            ParentView.ViewContainer.UpdateChOffsetFromCoords(x, y, z);
        }

        /// <summary>
        /// Moves the street-view camera to a new model coordinate, keeping Theta and Phi and
        /// rebuilding the focus 10 units along them.
        /// </summary>
        public virtual void UpdateStreetView(double x, double y, double z)
        {
            CurX = x;
            CurY = y;
            CurZ = z;

            var offset = OffsetOrigin;

            this.CameraPosition = new Vector3((float)(CurX - offset.X), (float)(CurY - offset.Y), (float)CurZ);

            double xnew = 0, z2 = 0;
            Trig.PRC(this.CameraPosition.X, this.CameraPosition.Y, this.Theta, 10, ref xnew, ref z2, 1);
            this.CameraFocus = new Vector3((float)xnew, (float)z2, (float)CurZ);

            Trig.PRC(this.CameraPosition.Y, this.CameraPosition.Z, this.Phi, 10, ref xnew, ref z2, 1);
            this.CameraFocus.Z = (float)z2;

            // Direct field write; UpdateRotation then sets the ViewMatrix property, which
            // refreshes WorldMatrix.
            this.viewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 0.0f, 1.0f));
            UpdateRotation();

            ParentView.ViewContainer.UpdateChOffsetFromCoords(x, y, z);
        }

        /// <summary>
        /// Mirrors EndDriveThrough: top-down at LastX/LastY and CurrentZoom with the orthographic
        /// projection restored.
        /// </summary>
        public virtual void EndStreetView()
        {
            //bring back to top view
            CameraMode = CameraMode.TopDown;

            this.CameraPosition = new Vector3(LastX, LastY, CurrentZoom);
            this.CameraFocus = new Vector3(LastX, LastY, (float)this.ModelBounds.Min.Z);

            this.ViewMatrix = Matrix4.LookAt(this.CameraPosition, this.CameraFocus, new OpenTK.Vector3(0.0f, 1.0f, 0.0f));
            this.ProjectionMatrix = Matrix4.CreateOrthographic(-this.ProjectedZoom, -this.ProjectedZoom / this.Aspect, NearZ, FarZ);

            ParentView.ViewContainer.UpdateCoords(1e20, 1e20, -999);
            ParentView.ViewContainer.UpdateChOffset(1e20, 1e20, "");
        }

        #endregion
        #endregion

        #region VBO VAO

        /// <summary>
        /// Builds a VAO with a position buffer at attribute 0, three floats per vertex, and, when
        /// colours are given, a colour buffer at attribute 1, also read as three floats per vertex.
        /// Runs on the UI thread under the draw lock, deleting any VAO already on the item first.
        /// Count is stored only after the uploads; an exception ends the method quietly. A null
        /// item, null vertices or a count ≤ 0 do nothing.
        /// </summary>
        public void CreateRenderItem(RenderItem item, int count, float[] vertices, float[] colors = null)
        {
            if (item == null || count <= 0 || vertices == null)
                return;

            if (base.InvokeRequired)
            {
                base.Invoke(new MethodInvoker(() =>
                {
                    CreateRenderItem(item, count, vertices, colors);
                }));
                return;
            }

            try
            {
                lock (Program.MainForm.DrawLock)
                {
                    //If already existent, delete first
                    if (item.Vao != 0)
                        DeleteRenderItem(item);

                    //vbo
                    MakeCurrent();
                    uint[] temp = new uint[1];
                    GL.GenVertexArrays(1, temp);
                    item.Vao = temp[0];
                    GL.BindVertexArray(item.Vao);

                    GL.GenBuffers(1, temp);
                    item.VboXyz = temp[0];
                    GL.BindBuffer(BufferTarget.ArrayBuffer, item.VboXyz);
                    // Byte size is the float count times 4; four vertices give 12 floats and 48
                    // bytes.
                    GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(vertices.Length * sizeof(float)), vertices, BufferUsageHint.StaticDraw);

                    GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero); //0: position data, 3: xyz data, false: normalized, 0: stride, & data.
                    GL.EnableVertexAttribArray(0);

                    if (colors != null)
                    {
                        GL.GenBuffers(1, temp);
                        item.VboRgba = temp[0];
                        GL.BindBuffer(BufferTarget.ArrayBuffer, item.VboRgba);
                        GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(colors.Length * sizeof(float)), colors, BufferUsageHint.StaticDraw);

                        GL.VertexAttribPointer(1, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                        GL.EnableVertexAttribArray(1);
                    }

                    // Unbinding the VAO keeps later buffer binds from altering this item's
                    // attribute setup.
                    GL.BindVertexArray(0);

                    item.Count = count;
                }
            }
            catch (Exception)
            {
                return;
            }
        }
        
        /// <summary>
        /// Deletes both buffers and the VAO of an item on the UI thread under the draw lock; GL
        /// ignores zero names, so an item without a colour buffer is handled. Errors are swallowed.
        /// </summary>
        public void DeleteRenderItem(RenderItem item)
        {
            //If existing, delete
            if (item == null)
                return;

            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        DeleteRenderItem(item);
                    }));
                }
                else
                {
                    try
                    {
                        lock (Program.MainForm.DrawLock)
                        {
                            MakeCurrent();
                            GL.DeleteBuffers(2, new uint[] { item.VboXyz, item.VboRgba });
                            GL.DeleteVertexArrays(1, new uint[] { item.Vao });

                            item = null;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Creates this scene's VAO over an item's existing shared buffers, replacing any VAO it
        /// already had, and records it in VaoList keyed by this scene. The colour attribute depends
        /// on the item type: three floats for XYZRGB, four for XYZRGBA, none otherwise. On failure
        /// the item has no entry for this scene, which BindOrCreateVAO reports as false.
        /// </summary>
        public void CreateSharedVertexArray(SharedRenderItem renderItem)
        {
            if (renderItem == null)
                return;
            try
            {
                if (renderItem.VaoList != null && renderItem.VaoList.ContainsKey(this))
                {
                    DeleteSharedVertexArray(renderItem);
                }

                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        CreateSharedVertexArray(renderItem);
                    }));
                }
                else
                {
                    try
                    {
                        lock (Program.MainForm.DrawLock)
                        {
                            MakeCurrent();
                            uint[] temp = new uint[1];
                            GL.GenVertexArrays(1, temp);
                            GL.BindVertexArray(temp[0]);

                            GL.BindBuffer(BufferTarget.ArrayBuffer, renderItem.VboXyz);
                            GL.EnableVertexAttribArray(0);
                            GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                            if (renderItem.Type == VertexBufferType.XYZRGB)
                            {
                                GL.BindBuffer(BufferTarget.ArrayBuffer, renderItem.VboRgba);
                                GL.EnableVertexAttribArray(1);
                                GL.VertexAttribPointer(1, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                            }
                            else if (renderItem.Type == VertexBufferType.XYZRGBA)
                            {
                                GL.BindBuffer(BufferTarget.ArrayBuffer, renderItem.VboRgba);
                                GL.EnableVertexAttribArray(1);
                                GL.VertexAttribPointer(1, 4, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                            }
                            GL.BindVertexArray(0);

                            if (renderItem.VaoList == null)
                                renderItem.VaoList = new Dictionary<object, uint>();

                            // Keyed by the scene object, so each control keeps its own VAO for the
                            // same buffers.
                            if (renderItem.VaoList.ContainsKey(this))
                                renderItem.VaoList[this] = temp[0];
                            else
                                renderItem.VaoList.Add(this, temp[0]);
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// Deletes only this scene's VAO for a shared item and removes its key; the shared buffers
        /// and other scenes' VAOs stay.
        /// </summary>
        public void DeleteSharedVertexArray(SharedRenderItem renderItem)
        {
            if (renderItem == null || renderItem.VaoList == null || !renderItem.VaoList.ContainsKey(this))
                return;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        DeleteSharedVertexArray(renderItem);
                    }));
                }
                else
                {
                    try
                    {
                        lock (Program.MainForm.DrawLock)
                        {
                            MakeCurrent();
                            if (renderItem.VaoList.TryGetValue(this, out var factionVao))
                            {
                                GL.DeleteVertexArrays(1, new uint[] { factionVao });
                                renderItem.VaoList.Remove(this);
                            }
                        }
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            catch
            {
                
            }
        }
        #endregion

        #region Math
        /// <summary>
        /// Each result row is left's rows weighted by right's row of the same index, which is right
        /// × left in the usual product. WorldMatrix = MultiplyMatrix(projection, view) is therefore
        /// view × projection, the order in which OpenTK's row-vector transforms apply them.
        /// </summary>
        public static OpenTK.Matrix4 MultiplyMatrix(OpenTK.Matrix4 left, OpenTK.Matrix4 right)
        {
            //Matrix multiplication code from the OpenTK library.

            Vector4 row0 = new Vector4();
            Vector4 row1 = new Vector4();
            Vector4 row2 = new Vector4();
            Vector4 row3 = new Vector4();
            row0 = ((right.Row0.X * left.Row0) + (right.Row0.Y * left.Row1) + (right.Row0.Z * left.Row2) + (right.Row0.W * left.Row3));
            row1 = ((right.Row1.X * left.Row0) + (right.Row1.Y * left.Row1) + (right.Row1.Z * left.Row2) + (right.Row1.W * left.Row3));
            row2 = ((right.Row2.X * left.Row0) + (right.Row2.Y * left.Row1) + (right.Row2.Z * left.Row2) + (right.Row2.W * left.Row3));
            row3 = ((right.Row3.X * left.Row0) + (right.Row3.Y * left.Row1) + (right.Row3.Z * left.Row2) + (right.Row3.W * left.Row3));
            Matrix4 result = new Matrix4(row0, row1, row2, row3);

            return result;
        }

        /// <summary>
        /// Turns a pixel and depth into a world point: the pixel maps to normalised device
        /// coordinates (x 200 of 800 gives −0.5, y 150 of 600 gives +0.5 after the flip), then the
        /// inverse projection and inverse view apply, with a divide by W unless W is near zero.
        /// Depth is used directly as device z, so 0 is midway through the clip range and 1 is the
        /// far plane.
        /// </summary>
        public static Vector3 UnProject2(Vector3 mouse, Matrix4 projection, Matrix4 view, Size viewport)
        {
            Vector4 vec;

            vec.X = 2.0f * mouse.X / (float)viewport.Width - 1;
            vec.Y = -(2.0f * mouse.Y / (float)viewport.Height - 1);
            vec.Z = mouse.Z;
            vec.W = 1.0f;

            Matrix4 viewInv = Matrix4.Invert(view);
            Matrix4 projInv = Matrix4.Invert(projection);

            Vector4.Transform(ref vec, ref projInv, out vec);
            Vector4.Transform(ref vec, ref viewInv, out vec);

            if (vec.W > float.Epsilon || vec.W < -float.Epsilon)
            {
                vec.X /= vec.W;
                vec.Y /= vec.W;
                vec.Z /= vec.W;
            }

            return new Vector3(vec.X, vec.Y, vec.Z);
        }

        /// <summary>
        /// Maps window coordinates inside the viewport to device coordinates, X, Y and Z from [0,
        /// 1] to [−1, 1] with W 1 staying 1, applies the transposed inverse of model × proj and
        /// divides by W. Window depth 0 thus becomes device z −1.
        /// </summary>
        public static Vector3 UnProject( Vector3 win,  Matrix4 model,  Matrix4 proj,  Vector4 viewPort)
        {
            Matrix4 projModel = MultiplyMatrix(proj, model);
            Matrix4 invProjModel = projModel.Inverted();


            var GLWin = new Vector4(win, 1.0f);
            GLWin.X = (GLWin.X - viewPort[0]) / viewPort[2];
            GLWin.Y = (GLWin.Y - viewPort[1]) / viewPort[3];

            GLWin.X = GLWin.X * 2 - 1;
            GLWin.Y = GLWin.Y * 2 - 1;
            GLWin.Z = GLWin.Z * 2 - 1;
            GLWin.W = GLWin.W * 2 - 1;

            var obj = Vector4.Transform(GLWin, Matrix4.Transpose(invProjModel));

            return new Vector3(obj / obj.W);
        }

        /// <summary>
        /// Applies the transposed model and proj matrices, divides by W, maps X, Y and Z from [−1,
        /// 1] to [0, 1] and scales X and Y into the viewport; Z comes back as a 0–1 depth.
        /// </summary>
        public static Vector3 Project(Vector3 obj, Matrix4 model, Matrix4 proj, Vector4 viewPort)
        {
            Vector4 temp = new Vector4(obj, 1);

            //model and proj are 4x4 matrix inputs
            temp = Vector4.Transform(temp, Matrix4.Transpose(model));

            temp = Vector4.Transform(temp, Matrix4.Transpose(proj));
            
            temp /= temp.W;

            temp.X = temp.X * 0.5f + 0.5f;
            temp.Y = temp.Y * 0.5f + 0.5f;
            temp.Z = temp.Z * 0.5f + 0.5f;
            temp.W = temp.W * 0.5f + 0.5f;
                
            temp[0] = temp[0] * viewPort[2] + viewPort[0];
            temp[1] = temp[1] * viewPort[3] + viewPort[1];

            return new Vector3(temp.X, temp.Y, temp.Z);
        }

        /// <summary>
        /// Flattens row by row: row i, column j goes to index i × 4 + j, so index 6 is row 1,
        /// column 2.
        /// </summary>
        public static float[] Matrix4ToArray(Matrix4 matrix)
        {
            float[] returnmatrix = new float[16];

            for(int i = 0; i < 4; i++)
            {
                for(int j = 0; j < 4; j++)
                {
                    returnmatrix[i * 4 + j] = matrix[i, j];
                }
            }

            return returnmatrix;
        }
        #endregion
        /// <summary>
        /// Makes this context current before GLControl handles the resize, then refits the
        /// projection; errors during resizing are ignored.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            try
            {
                MakeCurrent();
                base.OnSizeChanged(e);
                this.UpdateZoom();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Top-down maps pixels linearly around the camera: with W 800, a scale of 0.1375 and
        /// screenX 500, X = 13.75 + camera X + origin X; Y is flipped because screen Y grows
        /// downward, and Z is always 0. Other modes unproject the pixel at depth 0 and add the
        /// origin back to X and Y.
        /// </summary>
        public virtual Point3D GetPointFromScreenPoint(int screenX, int screenY)
        {
            if (CameraMode == CameraMode.TopDown)
            {
                Vector3 BL = new Vector3(screenX - (W / 2), screenY - (H / 2), CurrentZoom);
                var zoom = -(double)ProjectedZoom / W;
                var offset = OffsetOrigin;

                var x = BL.X * zoom + CameraPosition.X + offset.X;
                var y = -(BL.Y * zoom - CameraPosition.Y) + offset.Y;
                return new Point3D(x, y, 0);
            }

            //Project the mouse in & out to find the values in model space.
            Vector3 Start = UnProject2(new Vector3(screenX, screenY, 0.0f), ProjectionMatrix, ViewMatrix, new System.Drawing.Size(base.Width, base.Height));
            Vector3 End = UnProject2(new Vector3(screenX, screenY, 1.0f), ProjectionMatrix, ViewMatrix, new System.Drawing.Size(base.Width, base.Height));

            var originOffset = OffsetOrigin;

            return new Point3D(Start.X + originOffset.X, Start.Y + originOffset.Y, Start.Z);
        }

        /// <summary>
        /// Top-down picks along a vertical ray through the plan point under the cursor, from 10
        /// above the model's maximum Z to 10 below its minimum. Other modes cast from depth 0
        /// toward depth 1 and set the end at start plus 1000 times that direction.
        /// </summary>
        public virtual Ray GetRayFromScreenPoint(int screenX, int screenY)
        {
            if (CameraMode == CameraMode.TopDown)
            {
                var ray = new Ray();
                var point = GetPointFromScreenPoint(screenX, screenY);

                ray.Origin = new Point3D(point.X, point.Y, ModelBounds.Max.Z + 10);
                ray.End = new Point3D(point.X, point.Y, ModelBounds.Min.Z - 10);
                ray.Direction = ray.End - ray.Origin;
                return ray;
            }

            //Project the mouse in & out to find the values in model space.
            Vector3 Start2 = UnProject2(new Vector3(screenX, screenY, 0.0f), projectionMatrix, viewMatrix, new System.Drawing.Size(base.Width, base.Height));
            Vector3 End2 = UnProject2(new Vector3(screenX, screenY, 1.0f), projectionMatrix, viewMatrix, new System.Drawing.Size(base.Width, base.Height));

            Point3D raydir = new Point3D()
            {
                X = (End2.X - Start2.X),
                Y = (End2.Y - Start2.Y),
                Z = (End2.Z - Start2.Z)
            };
            Point3D rayStart = new Point3D()
            {
                X = Start2.X + OffsetOrigin.X,
                Y = Start2.Y + OffsetOrigin.Y,
                Z = Start2.Z
            };

            return new Ray(rayStart, raydir, new Point3D(rayStart.X, rayStart.Y, rayStart.Z) + raydir * 1000);
        }

        /// <summary>
        /// Each loaded background model offers its closest point, and the one nearest in plan
        /// distance wins; null when no model offers one or the input is null.
        /// </summary>
        public virtual Point3D FindClosestModelPoint(Point2D point)
        {
            if (point == null) return null;

            Point3D returnPoint = null;

            //Check the model space.
            if(Program.FileController.BackgroundModels != null)
            {
                double distance = 0;

                double maxDist = double.MaxValue;

                foreach (var model in Program.FileController.BackgroundModels)
                {
                    if (model == null) continue;

                    var dtm = model;
                    var modelPoint = dtm.GetClosestPoint(point, false, true, true);
                    if (modelPoint == null) continue;

                    distance = BELMETO.Maths.Vector.FnDistance(point.X, point.Y, modelPoint.X, modelPoint.Y);
                    if (distance < maxDist)
                    {
                        maxDist = distance;
                        returnPoint = modelPoint;
                    }
                }
            }

            return returnPoint;
        }

        /// <summary>
        /// Same plan-distance search as FindClosestModelPoint, typed as DTMPoint.
        /// </summary>
        public virtual DTMPoint FindClosestDTMPoint(Point2D point)
        {
            if (point == null) return null;

            DTMPoint returnPoint = null;
            if (Program.FileController.BackgroundModels != null)
            {
                double distance = 0;

                double maxDist = double.MaxValue;

                foreach (var model in Program.FileController.BackgroundModels)
                {
                    if (model == null) continue;

                    var dtm = model;
                    var modelPoint = dtm.GetClosestPoint(point, false, true, true);
                    if (modelPoint == null) continue;

                    distance = BELMETO.Maths.Vector.FnDistance(point.X, point.Y, modelPoint.X, modelPoint.Y);
                    if (distance < maxDist)
                    {
                        maxDist = distance;
                        returnPoint = modelPoint;
                    }
                }
            }

            return returnPoint;
        }

        /// <summary>
        /// For a pick ray, each model offers its closest point, and the one nearest to the line
        /// through the ray's origin and end wins.
        /// </summary>
        public virtual Point3D FindClosestModelPoint(Ray ray)
        {
            if (ray == null) return null;

            //Check the model space.
            Point3D returnPoint = null;
            if (Program.FileController.BackgroundModels != null)
            {
                double distance = 0;

                double maxDist = double.MaxValue;

                foreach (var model in Program.FileController.BackgroundModels)
                {
                    if (model == null) continue;

                    var dtm = model;
                    var modelPoint = dtm.GetClosestPoint(ray, true);
                    if (modelPoint == null) continue;

                    distance = BELMETO.Maths.Vector.ClosestDistanceOnALine(ray.Origin.X, ray.Origin.Y, ray.Origin.Z, ray.End.X, ray.End.Y, ray.End.Z, modelPoint.X, modelPoint.Y, modelPoint.Z);
                    if (distance < maxDist)
                    {
                        maxDist = distance;
                        returnPoint = modelPoint;
                    }
                }
            }

            return returnPoint;
        }

        /// <summary>
        /// Adds a model point to the selection polygon, or replaces the one at replaceAt, stored as
        /// Point2D, then re-uploads all points as a flat outline with X and Y relative to the
        /// origin and Z 0.
        /// </summary>
        public virtual void AddPolygonPoint(Point3D point, int replaceAt = -1)
        {
            if (point == null) return;

            if (SelectionPolygon == null)
                SelectionPolygon = new Polygon();
            if (SelectionPolygon.Points == null)
                SelectionPolygon.Points = new List<Point2D>();

            if (replaceAt < 0)
                SelectionPolygon.Points.Add((Point2D)point);
            else
            {
                SelectionPolygon.Points.RemoveAt(replaceAt);
                SelectionPolygon.Points.Insert(replaceAt, (Point2D)point);
            }
            var offset = OffsetOrigin;

            int Count = SelectionPolygon.Points.Count;
            float[] vertices = new float[Count * 3];
            int vertOffset = 0;

            for (int i = 0; i < Count; i++)
            {
                var pt = SelectionPolygon.Points[i];
                vertices[vertOffset++] = (float)(pt.X - offset.X);
                vertices[vertOffset++] = (float)(pt.Y - offset.Y);
                vertices[vertOffset++] = 0.0f;
            }
            this.LoadRenderItem(RenderItemType.SelectionPolygon, Count, vertices, null);

            Invalidate(); //Redraws the scene
        }

        /// <summary>
        /// Draws the stored polygon plus the cursor position as a trailing vertex without storing
        /// it; with no stored points the overlay is removed.
        /// </summary>
        public virtual void AddPolygonRubberBand(Point3D point)
        {
            if (point == null) return;

            if (SelectionPolygon == null || SelectionPolygon.Points?.Count <= 0)
            {
                this.UnloadRenderItem(RenderItemType.SelectionPolygon);
                Invalidate(); //Redraws the scene
                return;
            }

            var offset = OffsetOrigin;

            int Count = SelectionPolygon.Points.Count;
            float[] vertices = new float[(Count + 1) * 3];
            int vertOffset = 0;

            for (int i = 0; i < Count; i++)
            {
                var pt = (Point2D) this.SelectionPolygon.Points[i];
                vertices[vertOffset++] = (float)(pt.X - offset.X);
                vertices[vertOffset++] = (float)(pt.Y - offset.Y);
                vertices[vertOffset++] = 0.0f;
            }

            vertices[vertOffset++] = (float)(point.X - offset.X);
            vertices[vertOffset++] = (float)(point.Y - offset.Y);
            vertices[vertOffset++] = 0.0f;

            this.LoadRenderItem(RenderItemType.SelectionPolygon, Count + 1, vertices, null);

            Invalidate(); //Redraws the scene
        }

        /// <summary>
        /// Drops the last stored point and redraws the rubber band to the current mouse position.
        /// </summary>
        public virtual void RemoveLastPolygonPoint()
        {
            if (SelectionPolygon == null || SelectionPolygon.Points?.Count <= 0)
            {
                this.UnloadRenderItem(RenderItemType.SelectionPolygon);
                return;
            }

            this.SelectionPolygon.Points.RemoveAt(this.SelectionPolygon.Points.Count - 1);

            var pos = this.PointToClient(Program.MainForm.GetMousePos());
            this.AddPolygonRubberBand(GetPointFromScreenPoint(pos.X, pos.Y));
        }

        /// <summary>
        /// Needs at least three points, else the overlay is removed. The first point is appended
        /// again to close the outline, so four points give five vertices.
        /// </summary>
        public virtual void FinalizePolygonSelection()
        {
            if (this.SelectionPolygon?.Points == null || this.SelectionPolygon.Points.Count < 3)
            {
                this.UnloadRenderItem(RenderItemType.SelectionPolygon);
                Invalidate(); //Redraws the scene
                return;
            }
                        
            var offset = OffsetOrigin;

            int Count = SelectionPolygon.Points.Count;
            float[] vertices = new float[(Count + 1) * 3];
            int vertOffset = 0;
            
            for (int i = 0; i < Count; i++)
            {
                var pt = this.SelectionPolygon.Points[i];
                vertices[vertOffset++] = (float)(pt.X - OffsetOrigin.X);
                vertices[vertOffset++] = (float)(pt.Y - OffsetOrigin.Y);
                vertices[vertOffset++] = 0.0f;
            }
            var initPoint = SelectionPolygon.Points[0];
            vertices[vertOffset++] = (float)(initPoint.X - offset.X);
            vertices[vertOffset++] = (float)(initPoint.Y - offset.Y);
            vertices[vertOffset++] = 0.0f;

            this.LoadRenderItem(RenderItemType.SelectionPolygon, Count + 1, vertices, null);

            Invalidate(); //Redraws the scene
        }

        /// <summary>
        /// Closes the outline the way FinalizePolygonSelection does when at least three points
        /// exist.
        /// </summary>
        public virtual void FinalizePolygonVolume()
        {
                        
            if (this.SelectionPolygon != null && this.SelectionPolygon.Points?.Count < 3)
            {
                this.UnloadRenderItem(RenderItemType.SelectionPolygon);
                Invalidate(); //Redraws the scene
                return;
            }
                        
            var offset = OffsetOrigin;

            int Count = SelectionPolygon.Points.Count;
            float[] vertices = new float[(Count + 1) * 3];
            int vertOffset = 0;
            
            for (int i = 0; i < Count; i++)
            {
                var pt = this.SelectionPolygon.Points[i];
                vertices[vertOffset++] = (float)(pt.X - OffsetOrigin.X);
                vertices[vertOffset++] = (float)(pt.Y - OffsetOrigin.Y);
                vertices[vertOffset++] = 0.0f;
            }
            var initPoint = SelectionPolygon.Points[0];
            vertices[vertOffset++] = (float)(initPoint.X - offset.X);
            vertices[vertOffset++] = (float)(initPoint.Y - offset.Y);
            vertices[vertOffset++] = 0.0f;

            this.LoadRenderItem(RenderItemType.SelectionPolygon, Count + 1, vertices, null);

            Invalidate(); //Redraws the scene
        }

        /// <summary>
        /// Redraws the stored points as an open outline, without the closing vertex that the
        /// polygon finalizers append.
        /// </summary>
        public virtual void FinalizeAddBreakline(DTMPoint p1 = null, DTMPoint p2 = null)
        {
            if (this.SelectionPolygon != null && this.SelectionPolygon.Points?.Count < 3)
            {
                this.UnloadRenderItem(RenderItemType.SelectionPolygon);
                Invalidate(); //Redraws the scene
                return;
            }

            int Count = this.SelectionPolygon.Points.Count;
            float[] vertices = new float[Count * 3];
            int vertOffset = 0;

            for (int i = 0; i < Count; i++)
            {
                var pt = this.SelectionPolygon.Points[i];
                vertices[vertOffset++] = (float)(pt.X - OffsetOrigin.X);
                vertices[vertOffset++] = (float)(pt.Y - OffsetOrigin.Y);
                vertices[vertOffset++] = 0.0f;
            }

            this.LoadRenderItem(RenderItemType.SelectionPolygon, Count, vertices, null);

            Invalidate(); //Redraws the scene
        }

        /// <summary>
        /// Same open-outline redraw as FinalizeAddBreakline.
        /// </summary>
        public virtual void FinalizeChangeSurfaceByLine(int newSurface = 0)
        {
            if (this.SelectionPolygon != null && this.SelectionPolygon.Points?.Count < 3)
            {
                this.UnloadRenderItem(RenderItemType.SelectionPolygon);
                Invalidate(); //Redraws the scene
                return;
            }

            int Count = this.SelectionPolygon.Points.Count;
            float[] vertices = new float[Count * 3];
            int vertOffset = 0;

            for (int i = 0; i < Count; i++)
            {
                var pt = this.SelectionPolygon.Points[i];
                vertices[vertOffset++] = (float)(pt.X - OffsetOrigin.X);
                vertices[vertOffset++] = (float)(pt.Y - OffsetOrigin.Y);
                vertices[vertOffset++] = 0.0f;
            }

            this.LoadRenderItem(RenderItemType.SelectionPolygon, Count, vertices, null);

            Invalidate(); //Redraws the scene
        }

        /// <summary>
        /// Closes the outline the way FinalizePolygonSelection does.
        /// </summary>
        public virtual void FinalizeChangeSurfaceInPoly(int newSurface = 0)
        {
            if (this.SelectionPolygon != null && this.SelectionPolygon.Points?.Count < 3)
            {
                this.UnloadRenderItem(RenderItemType.SelectionPolygon);
                Invalidate(); //Redraws the scene
                return;
            }

            var offset = OffsetOrigin;
            
            int Count = SelectionPolygon.Points.Count;
            float[] vertices = new float[(Count + 1) * 3];
            int vertOffset = 0;
            
            for (int i = 0; i < Count; i++)
            {
                var pt = this.SelectionPolygon.Points[i];
                vertices[vertOffset++] = (float)(pt.X - OffsetOrigin.X);
                vertices[vertOffset++] = (float)(pt.Y - OffsetOrigin.Y);
                vertices[vertOffset++] = 0.0f;
            }
            var initPoint = SelectionPolygon.Points[0];
            vertices[vertOffset++] = (float)(initPoint.X - offset.X);
            vertices[vertOffset++] = (float)(initPoint.Y - offset.Y);
            vertices[vertOffset++] = 0.0f;

            this.LoadRenderItem(RenderItemType.SelectionPolygon, Count + 1, vertices, null);

            Invalidate(); //Redraws the scene
        }

        public virtual void FinalizeChangeSurfaceAttachedToLine(int newSurface = 0, int side = 0)
        {
            Invalidate(); //Redraws the scene
        }

        public virtual void HightlightNearestLine()
        {
            Invalidate(); //Redraws the scene
        }
        
        /// <summary>
        /// Adds or replaces a point of the temporary line and re-uploads it, keeping each point's
        /// absolute Z. With section markers on and exactly two points, the buffer holds three
        /// vertices with the midpoint last, while the recorded count stays at the number of line
        /// points. No repaint is requested while section markers are shown.
        /// </summary>
        public virtual void AddLinePoint(Point3D point, int replaceAt = -1)
        {
            if (this.TempLine == null)
                this.TempLine = new Line();
            if (this.TempLine.Points == null)
                this.TempLine.Points = new List<Point3D>();

            if(replaceAt < 0)
                this.TempLine.Points.Add(point);
            else
            {
                this.TempLine.Points.RemoveAt(replaceAt);
                this.TempLine.Points.Insert(replaceAt, point);
            }

            var offset = OffsetOrigin;

            int Count = this.TempLine.Points.Count;
            float[] vertices = null;
            if (this.showSectionMarkers && this.TempLine.Points.Count == 2)
            {
                vertices = new float[(3) * 3]; //Allows you to have a 3rd point in the middle of your 2 points. This is to draw the direction of the section.
                int vertOffset = 0;

                for (int i = 0; i < Count; i++)
                {
                    var pt = this.TempLine.Points[i];
                    vertices[vertOffset++] = (float)(pt.X - offset.X);
                    vertices[vertOffset++] = (float)(pt.Y - offset.Y);
                    vertices[vertOffset++] = (float)(pt.Z);
                }

                Point3D midPoint = new Point3D();
                midPoint = (this.TempLine.Points[0] + this.TempLine.Points[1]) / 2;
                vertices[vertOffset++] = (float)(midPoint.X - offset.X);
                vertices[vertOffset++] = (float)(midPoint.Y - offset.Y);
                vertices[vertOffset++] = (float)(midPoint.Z);
            }
            else
            {
                vertices = new float[Count * 3];
                int vertOffset = 0;

                for (int i = 0; i < Count; i++)
                {
                    var pt = this.TempLine.Points[i];
                    vertices[vertOffset++] = (float)(pt.X - offset.X);
                    vertices[vertOffset++] = (float)(pt.Y - offset.Y);
                    vertices[vertOffset++] = (float)(pt.Z);
                }
            }

            this.LoadRenderItem(RenderItemType.TempLine, Count, vertices, null); 
                                    
            if (!this.showSectionMarkers)
                Invalidate(); //Redraws the scene
        }
        
        /// <summary>
        /// Uploads a vertical section line with X and Y relative to the origin and Z absolute; no
        /// repaint is requested.
        /// </summary>
        public virtual void CreateVerticalSectionLineVertices(Line VerticalLine)
        {
            if (VerticalLine == null) return;

            var offset = OffsetOrigin;
            
            int Count = VerticalLine.Points.Count;
            float[] vertices = new float[(Count) * 3];
            int vertOffset = 0;
            
            for (int i = 0; i < Count; i++)
            {
                var pt = VerticalLine.Points[i];
                vertices[vertOffset++] = (float)(pt.X - offset.X);
                vertices[vertOffset++] = (float)(pt.Y - offset.Y);
                vertices[vertOffset++] = (float)(pt.Z);
            }

            this.LoadRenderItem(RenderItemType.VerticalSectionLine, Count, vertices, null);
        }
        private void BELMETOScene_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Temporary line plus the cursor as a trailing vertex; with no stored points the overlay
        /// is removed.
        /// </summary>
        public virtual void AddLineRubberBand(Point3D point)
        {
            if (this.TempLine == null || this.TempLine.Points?.Count <= 0)
            {
                this.UnloadRenderItem(RenderItemType.TempLine);
                Invalidate(); //Redraws the scene
                return;
            }

            var offset = OffsetOrigin;

            int Count = this.TempLine.Points.Count;
            float[] vertices = new float[(Count + 1) * 3];
            int vertOffset = 0;

            for (int i = 0; i < this.TempLine.Points.Count; i++)
            {
                var pt = this.TempLine.Points[i];
                vertices[vertOffset++] = (float)(pt.X - offset.X);
                vertices[vertOffset++] = (float)(pt.Y - offset.Y);
                vertices[vertOffset++] = (float)pt.Z;
            }

            vertices[vertOffset++] = (float)(point.X - offset.X);
            vertices[vertOffset++] = (float)(point.Y - offset.Y);
            vertices[vertOffset++] = (float)point.Z;

            this.LoadRenderItem(RenderItemType.TempLine, Count + 1, vertices);

            if (!this.showSectionMarkers)
                Invalidate(); //Redraws the scene
        }

        /// <summary>
        /// Builds three marker shapes along the start–end segment: one at the midpoint and two at
        /// distance/2 − 0.07 × distance from it along bearing and bearing − π, which is 43 units
        /// each way for a 100-unit segment. Each shape has three vertices 0.07 × distance from its
        /// centre at bearing offsets 0°, 90° and 180°, nine vertices in all.
        /// </summary>
        public virtual void AddDirectionTriangle(Point3D startPoint, Point3D endPoint)
        {
            if (this.TempLine == null || this.TempLine.Points?.Count <= 0)
            {
                this.UnloadRenderItem(RenderItemType.SectionDirectionTriangle);
                Invalidate(); //Redraws the scene
                return;
            }
            
            var triangleToAdd = new Line();
            var offset = OffsetOrigin;
            int repeatTriangle = 3;
            float[] vertices = new float[(repeatTriangle * 9)];

            double x = 0, y = 0;

            Point3D midPoint = new Point3D();
            Point3D crossPoint = new Point3D();
            
            // Midpoint as start − (start − end) / 2.
            midPoint = startPoint - ((startPoint - endPoint) / 2);
            double bearing = Trig.RPC(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
            var distance = Vector.FnDistance(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);

            //Fraction of the distance cut off at the ends.
            double cutoffDistance = 0.07; 

            for (int i=0; i < repeatTriangle; i++)
            {
                if(i == 0)
                {
                    crossPoint.X = midPoint.X;
                    crossPoint.Y = midPoint.Y;                    
                }
                else if(i == 1)
                {
                    Trig.PRC(midPoint.X, midPoint.Y, bearing, (distance / 2) - (distance * cutoffDistance), ref x, ref y, 1);
                    crossPoint.X = x;
                    crossPoint.Y = y;
                }
                else if(i == 2)
                {
                    Trig.PRC(midPoint.X, midPoint.Y, bearing - Math.PI, (distance / 2) - (distance * cutoffDistance), ref x, ref y, 1);
                    crossPoint.X = x;
                    crossPoint.Y = y;
                }

                var newBearing = 0;
                for (int j = 0; j < repeatTriangle; j++)
                {
                    Point3D temp = new Point3D();
                    var triangleBearing = bearing - ((double)newBearing * Math.PI / 180);

                    Trig.PRC(crossPoint.X, crossPoint.Y, triangleBearing, (distance * cutoffDistance), ref x, ref y, 1);
                    temp.X = x;
                    temp.Y = y;
                    temp.Z = crossPoint.Z;

                    triangleToAdd.Points.Add(temp);

                    newBearing = newBearing + 90;
                }
            }

            var newOffset = 0;
            for (int i = 0; i < repeatTriangle * 3; i++)
            {
                var pt = triangleToAdd.Points[i];
                vertices[newOffset++] = (float)(pt.X - offset.X);
                vertices[newOffset++] = (float)(pt.Y - offset.Y);
                vertices[newOffset++] = (float)pt.Z;
            }

            this.LoadRenderItem(RenderItemType.SectionDirectionTriangle, repeatTriangle * 3, vertices);
            Invalidate();            
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes designer components before the GLControl itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        private IContainer components = null;

        #region ---> Private Methods               
        /// <summary>
        /// Designer layout: a 250 × 250 control with the Load handler attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BELMETOScene
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Name = "BELMETOScene";
            this.Size = new System.Drawing.Size(250, 250);
            this.Load += new System.EventHandler(this.BELMETOScene_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
