/*
 * Draws one foreground DTM model over the background models supplied by the file controller, and
 * edits that model's triangulation from finished mouse selections. Draw is the per-frame path: it
 * clears the frame, uploads the world matrix to each available shader, renders the background
 * models, calls RenderForeground, and then draws the helper buffers held in RenderItems under
 * their RenderItemType keys. The Redraw helpers and Finalize methods rebuild those buffers from
 * the selection fields. They subtract OffsetOrigin, which Draw sets from the foreground model's
 * offset. MakeSceneCurrent, CloseScene and Draw re-invoke themselves on the UI thread and do their
 * GL work under Program.MainForm.DrawLock after making this control's context current.
 */
using BELMETO;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Volumes;
using BELRORO.Services;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Triangle = BELMETO.Models.Triangle;

namespace BELRORO.Controls
{
    /// <summary>
    /// Scene control for DTM models. Besides the foreground model and two point sets, it works
    /// mostly through state inherited from BELMETOScene: the RenderItems map, shader program
    /// handles and their uniform locations, the selected and highlighted line fields,
    /// SelectionPolygon, TempLine and the Is2D flag.
    /// </summary>
    public class DTMScene : BELMETOScene
    {
        /// <summary>
        /// Designer container created in InitializeComponent and released in Dispose when disposing
        /// is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Model drawn in front and edited by the Finalize, AddPoint and DeletePoint methods. When
        /// it is null, most drawing and editing steps are skipped. When its bounds are valid, its
        /// ModelOffset becomes OffsetOrigin during Draw.
        /// </summary>
        public DTM ForegroundModel { get; set; }
        /// <summary>
        /// List contains references to all world elements selected with mouse Left Click.
        /// </summary>
        public HashSet<DTMPoint> SelectedPointsList { get; set; }
        /// <summary>
        /// Points currently highlighted. RedrawHighlightedPoints turns them into the
        /// HighlightedPoints and DirectionArrows buffers, and RedrawSelectedPoints empties the set.
        /// FinalizeChangeSurfaceAttachedToLine reads the set in its enumeration order as the points
        /// of a line.
        /// </summary>
        public HashSet<DTMPoint> HighlightedPointsList { get; set; }
        /// <summary>
        /// Only sets up the designer container; the model, point sets and GPU buffers are all
        /// assigned later by callers.
        /// </summary>
        public DTMScene()
        {
            InitializeComponent();
        }

        #region Current

        /// <summary>
        /// Makes this control's GL context current. A call from another thread is passed
        /// synchronously to the UI thread, and the original call then returns. The switch runs
        /// under DrawLock, so it cannot interleave with a Draw that holds the same lock. Any
        /// exception it raises is swallowed.
        /// </summary>
        public void MakeSceneCurrent()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    this.MakeSceneCurrent();
                }));
                return;
            }
            try
            {
                lock (Program.MainForm.DrawLock)
                {
                    MakeCurrent();
                }
            }
            catch (Exception) { }
        }
        
        #endregion

        #region Close

        /// <summary>
        /// Unloads the foreground model through the file controller, then removes it from the scene
        /// and releases every render buffer. If UnloadFile returns false, the method returns with
        /// the scene unchanged. The method marshals to the UI thread like MakeSceneCurrent and
        /// swallows exceptions.
        /// </summary>
        public override void CloseScene()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    this.CloseScene();
                }));
                return;
            }
            try
            {
                lock (Program.MainForm.DrawLock)
                {
                    // The context must be current before buffers are released, because GL objects
                    // belong to the context that created them.
                    MakeCurrent();
                    if (!Program.FileController.UnloadFile(this.ForegroundModel))
                    {
                        return;
                    }
                    UnloadModelFromScene(this.ForegroundModel);
                    // i is never advanced. Each pass unloads whatever key comes first, so the loop
                    // ends only when UnloadRenderItem has removed every key from RenderItems.
                    int i = 0;
                    while (i < RenderItems.Keys.Count)
                    {
                        UnloadRenderItem(RenderItems.Keys.ElementAt(i));
                    }
                }
            }
            catch (Exception) { }
        }
        
        #endregion

        #region Draw

        /// <summary>
        /// Renders the background models, the foreground model and all selection and helper items.
        /// </summary>
        public override void Draw()
        {
            // The whole frame sits inside this try, including the Invoke below. Any exception ends
            // the frame silently, possibly before SwapBuffers is reached.
            try{   
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate ()
                    {
                        this.Draw();
                    }));
                    return;
                }
                lock (Program.MainForm.DrawLock)
                {
                    MakeCurrent();
                    // The background colour is read from the registry as a packed ARGB integer.
                    // Each channel is scaled from 0–255 to 0–1 for GL, so 128 becomes about 0.502,
                    // and alpha is fixed at 0.
                    Color bgColor =
                        Color.FromArgb(
                            Convert.ToInt32(
                                Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Background Colour", null)));
                    GL.ClearColor(
                        bgColor.R / 255f, 
                        bgColor.G / 255f, 
                        bgColor.B / 255f, 
                        0f);
                    //Clear the color buffers before rendering the new triangles, else we are just writing on top of the previouly drawn items
                    GL.Clear(ClearBufferMask.DepthBufferBit | ClearBufferMask.ColorBufferBit);

                    //Enable this for proper transparency rendering
                    //https://www.khronos.org/opengl/wiki/Transparency_Sorting
                    if (Is2D)
                    {
                        // With the depth test off, later draws always paint over earlier ones, so
                        // in 2D the call order below is the stacking order.
                        GL.Disable(EnableCap.DepthTest);
                    }
                    else
                    {
                        // Lequal lets a fragment at exactly the stored depth pass, so items drawn
                        // again over faces at the same depth still show.
                        GL.Enable(EnableCap.DepthTest);
                        GL.DepthFunc(DepthFunction.Lequal);
                    }

                    // OffsetOrigin is reset every frame and set only when the foreground model has
                    // valid bounds. The Redraw helpers subtract it from every coordinate, so they
                    // depend on a frame having set it first.
                    this.OffsetOrigin = null;
                    if (ForegroundModel != null && ForegroundModel.Bounds.IsValid)
                    {
                        this.OffsetOrigin = ForegroundModel.ModelOffset;
                    }

                    // The world matrix is flattened once per frame. GL.UniformMatrix4 writes to
                    // the program currently in use, so each shader is bound before its upload. A
                    // handle of 0 is GL's "no program", so that shader is skipped.
                    float[] WorldArray = BELMETOScene.Matrix4ToArray(WorldMatrix);
                    if (this.shaderUniformColor != 0)
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        GL.UniformMatrix4(this.shaderUniformMatrixLoc, 1, false, WorldArray);
                    }
                    if (this.shaderTriangleBorder != 0)
                    {
                        GL.UseProgram(this.shaderTriangleBorder);
                        GL.UniformMatrix4(this.shaderTriangleBorderMatrixLoc, 1, false, WorldArray);
                    }
                    if (this.shaderOffsetRGB != 0)
                    {
                        GL.UseProgram(this.shaderOffsetRGB);
                        GL.UniformMatrix4(this.shaderOffsetRGBMatrixLoc, 1, false, WorldArray);
                    }
                    // Leaves no program bound, so every later draw must select its own shader
                    // explicitly.
                    GL.UseProgram(0);

                    // The background set is refreshed against the current foreground model every
                    // frame. Only non-null entries that are DTMs are passed to RenderBackground.
                    // Background goes first so the foreground and overlays are drawn after it.
                    Program.FileController.SetBackgroundModels(ForegroundModel);
                    if (Program.FileController.BackgroundModels != null && Program.FileController.BackgroundModels.Count > 0)
                    {
                        foreach (var model in Program.FileController.BackgroundModels)
                        {
                            if (model != null && model is DTM dtm)
                            {
                                this.RenderBackground(dtm);
                            }
                        }
                    }
                    RenderForeground();

                    // we need to re-apply the new lineweight before any rendering happens...
                    GL.LineWidth(4f);
                    // Selection overlays use the flat-colour shader with a zero offset uniform,
                    // because their vertices already had OffsetOrigin subtracted when the buffer
                    // was built. Each overlay needs both its selection field set and its buffer
                    // present in RenderItems.
                    if (this.SelectedPolyLine != null && RenderItems.TryGetValue(RenderItemType.SelectedPolyLine, out RenderItem ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        GL.Uniform3(
                            this.shaderUniformOffsetLoc, 
                            0f, 
                            0f, 
                            0f);
                        GL.Uniform4(
                            this.shaderUniformColorLoc, 
                            (float)this.SelectedPolyLine.Colour.R / 255f, 
                            (float)this.SelectedPolyLine.Colour.G / 255f, 
                            (float)this.SelectedPolyLine.Colour.B / 255f, 
                            1f);
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(
                            PrimitiveType.LineStrip, 
                            0, 
                            ri.Count);
                    }
                    // also draw the highlighted polylines
                    if (this.HighlightedPolyLines != null && RenderItems.TryGetValue(RenderItemType.HighlightedPolyLines, out ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        GL.Uniform3(
                            this.shaderUniformOffsetLoc,
                            0f,
                            0f,
                            0f);
                        // All highlighted polylines share one buffer in list order, and each is
                        // drawn as its own strip from a running offset. With 3 and 4 nodes, the
                        // first strip covers vertices 0–2 and the second 3–6. This only lines up
                        // because RedrawHighlightedPolyLines fills the buffer from the same list
                        // in the same order.
                        int arrayIndex = 0;
                        foreach (PolyLine polyline in this.HighlightedPolyLines)
                        {
                            GL.Uniform4(
                                this.shaderUniformColorLoc,
                                (float)polyline.Colour.R / 255f,
                                (float)polyline.Colour.G / 255f,
                                (float)polyline.Colour.B / 255f,
                                1f);
                            GL.BindVertexArray(ri.Vao);
                            GL.DrawArrays(
                                PrimitiveType.LineStrip,
                                arrayIndex,
                                polyline.Nodes.Count);
                            arrayIndex += polyline.Nodes.Count;
                        }
                    }

                    if (this.SelectedStandardLine != null && RenderItems.TryGetValue(RenderItemType.SelectedStandardLine, out ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        GL.Uniform3(
                            this.shaderUniformOffsetLoc,
                            0f,
                            0f,
                            0f);
                        GL.Uniform4(
                            this.shaderUniformColorLoc,
                            (float)this.SelectedStandardLine.Colour.R / 255f,
                            (float)this.SelectedStandardLine.Colour.G / 255f,
                            (float)this.SelectedStandardLine.Colour.B / 255f,
                            1f);
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(
                            PrimitiveType.LineStrip,
                            0,
                            ri.Count);
                    }
                    // also draw the highlighted standard lines
                    if (this.HighlightedStandardLines != null && RenderItems.TryGetValue(RenderItemType.HighlightedStandardLines, out ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        GL.Uniform3(
                            this.shaderUniformOffsetLoc,
                            0f,
                            0f,
                            0f);
                        // Each highlighted standard line takes exactly two vertices, so the n-th
                        // line starts at vertex 2n, e.g. the third line at 4.
                        int arrayIndex = 0;
                        foreach (StandardLine standardLine in this.HighlightedStandardLines)
                        {
                            GL.Uniform4(
                                this.shaderUniformColorLoc,
                                (float)standardLine.Colour.R / 255f,
                                (float)standardLine.Colour.G / 255f,
                                (float)standardLine.Colour.B / 255f,
                                1f);
                            GL.BindVertexArray(ri.Vao);
                            GL.DrawArrays(
                                PrimitiveType.LineStrip,
                                arrayIndex,
                                2);
                            arrayIndex += 2;
                        }
                    }

                    // A line feature item takes its colour from its collection's Feature, not from
                    // the item itself.
                    if (this.SelectedLineFeatureItem != null && RenderItems.TryGetValue(RenderItemType.SelectedLineFeatureItem, out ri))
                    {

                        GL.UseProgram(this.shaderUniformColor);
                        GL.Uniform3(
                            this.shaderUniformOffsetLoc,
                            0f,
                            0f,
                            0f);
                        GL.Uniform4(
                            this.shaderUniformColorLoc,
                            (float)this.SelectedLineFeatureItem.FeatureCollection.Feature.R / 255f,
                            (float)this.SelectedLineFeatureItem.FeatureCollection.Feature.G / 255f,
                            (float)this.SelectedLineFeatureItem.FeatureCollection.Feature.B / 255f,
                            1f);
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(
                            PrimitiveType.LineStrip,
                            0,
                            ri.Count);
                    }
                    // also draw the highlighted line feature items
                    if (this.HighlightedLineFeatureItems != null && RenderItems.TryGetValue(RenderItemType.HighlightedLineFeatureItems, out ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        GL.Uniform3(
                            this.shaderUniformOffsetLoc,
                            0f,
                            0f,
                            0f);
                        // Same running-offset scheme as the polylines, advancing by each item's
                        // Points.Count.
                        int arrayIndex = 0;
                        foreach (LineFeatureItem lineFeatureItem in this.HighlightedLineFeatureItems)
                        {
                            GL.Uniform4(
                                this.shaderUniformColorLoc,
                                (float)lineFeatureItem.FeatureCollection.Feature.R / 255f,
                                (float)lineFeatureItem.FeatureCollection.Feature.G / 255f,
                                (float)lineFeatureItem.FeatureCollection.Feature.B / 255f,
                                1f);
                            GL.BindVertexArray(ri.Vao);
                            GL.DrawArrays(
                                PrimitiveType.LineStrip,
                                arrayIndex,
                                lineFeatureItem.Points.Count);
                            arrayIndex += lineFeatureItem.Points.Count;
                        }
                    }

                    // Width returns to 1 before the point and helper items, so line width set for
                    // the thick selection strips does not carry over.
                    GL.LineWidth(1f);

                    // done with the lines, make sure the lineWidth is reset to 1...
                    if (this.ForegroundModel != null && this.ForegroundModel.ShowPoints && RenderItems.TryGetValue(RenderItemType.SelectedPoints, out ri))
                    {
                        // Selected points are drawn only when the model's ShowPoints is on. Colour
                        // and size are read from the registry every frame, defaulting to pink and
                        // 8; the size text is converted to an integer.
                        GL.UseProgram(this.shaderUniformColor);
                        Color selColor = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Selected Point Colour", Color.Pink.ToArgb().ToString())));
                        GL.Uniform4(this.shaderUniformColorLoc, (float)selColor.R / 255f, (float)selColor.G / 255f, (float)selColor.B / 255f, 1f);
                        GL.Uniform3(this.shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.PointSize(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Selected Point Size", "8")));
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(PrimitiveType.Points, 0, ri.Count);
                    }

                    // Highlighted points are drawn whether or not ShowPoints is on, defaulting to
                    // blue at size 8.
                    if (RenderItems.TryGetValue(RenderItemType.HighlightedPoints, out ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        Color selColor = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Colour", Color.Blue.ToArgb().ToString())));
                        GL.Uniform4(this.shaderUniformColorLoc, (float)selColor.R / 255f, (float)selColor.G / 255f, (float)selColor.B / 255f, 1f);
                        GL.Uniform3(this.shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.PointSize(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Size", "8")));
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(PrimitiveType.Points, 0, ri.Count);
                    }

                    // Direction arrows are filled triangles, three vertices for each highlighted
                    // point, coloured with the same registry value as highlighted points but with
                    // no default passed.
                    if (RenderItems.TryGetValue(RenderItemType.DirectionArrows, out ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        Color selColor = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Colour", null)));
                        GL.Uniform4(this.shaderUniformColorLoc, (float)selColor.R / 255f, (float)selColor.G / 255f, (float)selColor.B / 255f, 1f);
                        GL.Uniform3(this.shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.LineWidth(6f);
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(PrimitiveType.Triangles, 0, ri.Count);
                    }
                    GL.LineWidth(1f);

                    // The selection polygon is drawn as an open strip through its points, with all
                    // four colour components at zero.
                    if (this.SelectionPolygon != null && RenderItems.TryGetValue(RenderItemType.SelectionPolygon, out ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        GL.Uniform4(this.shaderUniformColorLoc, 0f, 0f, 0f, 0f);
                        GL.Uniform3(this.shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.LineWidth(1f);
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(PrimitiveType.LineStrip, 0, ri.Count);
                    }

                    // Drawn only while a TempLine exists. The buffer starts with three triangles
                    // of three vertices each, drawn at first = 0, 3 and 6 with a separate colour
                    // per pass. The whole buffer is then traced as one black line strip over them.
                    if (this.TempLine != null && RenderItems.TryGetValue(RenderItemType.SectionDirectionTriangle, out ri))
                    {
                        int first = 0;
                        int count = 3;
                        for (int i = 0; i < 3; i++)
                        {
                            GL.UseProgram(this.shaderUniformColor);
                            GL.Uniform3(this.shaderUniformOffsetLoc, 0f, 0f, 0f);
                            if (i == 0)
                            {
                                GL.Uniform4(this.shaderUniformColorLoc, 255f, 255f, 0f, 1f);
                            }
                            if (i == 1)
                            {
                                GL.Uniform4(this.shaderUniformColorLoc, 0f, 0f, 255f, 1f);
                            }
                            if (i == 2)
                            {
                                GL.Uniform4(this.shaderUniformColorLoc, 255f, 0f, 0f, 1f);
                            }
                            GL.LineWidth(1f);
                            GL.BindVertexArray(ri.Vao);
                            GL.DrawArrays(PrimitiveType.Triangles, first, count);
                            first += 3;
                        }
                        GL.Uniform4(this.shaderUniformColorLoc, 0f, 0f, 0f, 1f);
                        GL.DrawArrays(PrimitiveType.LineStrip, 0, ri.Count);
                    }
                    
                    // The temporary line is drawn in its own colour. If the line settings ask for
                    // points, its vertices are drawn again as points, in the configured point
                    // colour, or in the line colour still set in the uniform when UseLineColor is
                    // on.
                    if (this.TempLine != null && RenderItems.TryGetValue(RenderItemType.TempLine, out ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        GL.Uniform3(
                            this.shaderUniformOffsetLoc, 
                            0f, 
                            0f, 
                            0f);
                        GL.Uniform4(
                            this.shaderUniformColorLoc,
                            (float)this.TempLine.Color.R / 255f,
                            (float)this.TempLine.Color.G / 255f,
                            (float)this.TempLine.Color.B / 255f,
                            1f);
                        GL.LineWidth(1f);
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(
                            PrimitiveType.LineStrip,
                            0,
                            ri.Count);
                        if (ApplicationSettings.Line.ShowPoints)
                        {
                            if (!ApplicationSettings.Line.UseLineColor)
                            {
                                GL.Uniform4(
                                    this.shaderUniformColorLoc, 
                                    (float)ApplicationSettings.Line.PointColor.R / 255f, 
                                    (float)ApplicationSettings.Line.PointColor.G / 255f, 
                                    (float)ApplicationSettings.Line.PointColor.B / 255f, 
                                    1f);
                            }
                            GL.PointSize((float)ApplicationSettings.Line.PointSize);
                            GL.DrawArrays(PrimitiveType.Points, 0, ri.Count);
                        }
                    }
                    
                    // The section marker is drawn only in 2D with the circle-point shader. That
                    // shader gets the world matrix here because the upload above covers only the
                    // other three shaders.
                    if (this.Is2D && this.shaderCirclePoint != 0 && RenderItems.TryGetValue(RenderItemType.SectionMarkerPoint, out ri))
                    {
                        GL.UseProgram(this.shaderCirclePoint);
                        GL.UniformMatrix4(this.shaderCirclePointMatrixLoc, 1, false, WorldArray);
                        GL.Uniform4(
                            this.shaderCirclePointColorLoc,
                            (float)ApplicationSettings.PointCloud.Indicator2DColor.R / 255f,
                            (float)ApplicationSettings.PointCloud.Indicator2DColor.G / 255f,
                            (float)ApplicationSettings.PointCloud.Indicator2DColor.B / 255f,
                            1f);
                        // Example: Width 800, Height 600 and bounds 400 by 200 give min(2, 3) = 2.
                        // With ProjectedZoom equal to StartZoom the radius is 14 / 2 = 7. With
                        // ProjectedZoom twice StartZoom it is 14 / (2 / 2) = 14.
                        float radius = 14 /
                            (float)(
                                Math.Min(Width / ModelBounds.Size.X, Height / ModelBounds.Size.Y) /
                                (ProjectedZoom / StartZoom));
                        GL.Uniform1(this.shaderCirclePointRadiusLoc, radius);
                        GL.LineWidth(1f);
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(PrimitiveType.Points, 0, ri.Count);
                    }
                    
                    // The point indicator uses the same shader, colour and radius formula as the
                    // section marker, but is drawn in both 2D and 3D.
                    if (this.shaderCirclePoint != 0 && RenderItems.TryGetValue(RenderItemType.PointIndicator, out ri))
                    {
                        GL.UseProgram(this.shaderCirclePoint);
                        GL.UniformMatrix4(this.shaderCirclePointMatrixLoc, 1, false, WorldArray);
                        GL.Uniform4(
                            this.shaderCirclePointColorLoc,
                            (float)ApplicationSettings.PointCloud.Indicator2DColor.R / 255f,
                            (float)ApplicationSettings.PointCloud.Indicator2DColor.G / 255f,
                            (float)ApplicationSettings.PointCloud.Indicator2DColor.B / 255f,
                            1f);
                        float radius = 14 /
                            (float)(
                                Math.Min(Width / ModelBounds.Size.X, Height / ModelBounds.Size.Y) /
                                (ProjectedZoom / StartZoom));
                        GL.LineWidth(1f);
                        GL.Uniform1(this.shaderCirclePointRadiusLoc, radius);
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(PrimitiveType.Points, 0, ri.Count);
                    }

                    // Draw Alignment if exists
                    if (this.ForegroundModel != null && this.ForegroundModel.ShowAlignment && Program.FileController.CurrentAlignment != null &&
                        Program.FileController.CurrentAlignment.RenderItem != null)
                    {
                        // The alignment carries its own ModelOffset, taken as zero when null. The
                        // offset uniform holds OffsetOrigin minus that offset: an origin of (1000,
                        // 2000, 0) and an alignment offset of (990, 2010, 0) give (10, -10, 0).
                        // Nothing is drawn while OffsetOrigin is null.
                        Point3D alignmentOffset = Program.FileController.CurrentAlignment.ModelOffset ?? new Point3D();
                        if (this.OffsetOrigin != null)
                        {
                            Point3D UsedOffset = this.OffsetOrigin - alignmentOffset;
                            var Offset = new OpenTK.Vector3((float)UsedOffset.X, (float)UsedOffset.Y, (float)UsedOffset.Z);
                            GL.UseProgram(this.shaderUniformColor);
                            GL.Uniform3(
                                this.shaderUniformOffsetLoc,
                                Offset.X,
                                Offset.Y,
                                Offset.Z);
                            Color colColor = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Alignment Colour", Color.Black.ToArgb().ToString())));
                            GL.Uniform4(
                                this.shaderUniformColorLoc,
                                (float)colColor.R / 255f,
                                (float)colColor.G / 255f,
                                (float)colColor.B / 255f,
                                1f);
                            GL.LineWidth(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Alignment Size", "1")));
                            // BindOrCreateVAO returning false skips the draw. The first Count
                            // entry is the vertex total, and FirstOrDefault yields 0 for an empty
                            // list.
                            if (BindOrCreateVAO(Program.FileController.CurrentAlignment.RenderItem))
                            {
                                GL.DrawArrays(
                                    PrimitiveType.LineStrip, 0,
                                    Program.FileController.CurrentAlignment.RenderItem.Count.FirstOrDefault());
                            }
                        }
                    }

                    // The zoom window is a closed outline in 2D only, so LineLoop joins its last
                    // vertex back to the first.
                    if (this.Is2D && this.shaderUniformColor != 0 && RenderItems.TryGetValue(RenderItemType.ZoomWindow, out ri))
                    {
                        GL.UseProgram(this.shaderUniformColor);
                        GL.Uniform4(this.shaderUniformColorLoc, 0f, 0f, 0f, 1f);
                        GL.Uniform3(this.shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.LineWidth(1f);
                        GL.BindVertexArray(ri.Vao);
                        GL.DrawArrays(PrimitiveType.LineLoop, 0, ri.Count);
                    }
                    // Swaps the finished frame to the screen, then unbinds the VAO and program so
                    // no state leaks into the next GL user of this context.
                    SwapBuffers();
                    GL.BindVertexArray(0);
                    GL.UseProgram(0);
                }
            }catch (Exception) { }
        }
        /// <summary>
        /// This method renders the foreground DTM model
        /// </summary>
        public void RenderForeground()
        {
            // Draws the foreground in a fixed order: filled contour surfaces, then triangle
            // borders, line features, polylines, standard lines, points and block lines. It
            // expects the caller (Draw) to have made the context current under the lock and set
            // the depth state. Nothing is drawn unless the model has points and
            // ShowSettingsEnabled is on.
            if (this.ForegroundModel != null)
            {
                if (this.ForegroundModel.Points?.Count > 0 && this.ForegroundModel.ShowSettingsEnabled )
                {
                    if (this.ForegroundModel.Surfaces != null)
                    {
                        // draw just the triangles using shaderUniformColor = default colours, no borders...
                        if (this.ForegroundModel.ShowSurfaces && this.shaderUniformColor != 0)
                        {
                            // Zero offset here, so the filled faces sit at their true depth and
                            // the borders and lines drawn later can be shifted relative to them.
                            GL.UseProgram(this.shaderUniformColor);
                            GL.Uniform3(
                                this.shaderUniformOffsetLoc,
                                0f,
                                0f,
                                0f);
                            // Only surfaces with Contour set are filled, each in its own RGB at
                            // full alpha. A surface without a render buffer is skipped.
                            foreach (TriangleSurface surface in this.ForegroundModel.Surfaces)
                            {
                                if (surface.RenderItem != null && surface.Contour)
                                {
                                    if (BindOrCreateVAO(surface.RenderItem))
                                    {
                                        GL.Uniform4(
                                            this.shaderUniformColorLoc, 
                                            (float)surface.R / 255f, 
                                            (float)surface.G / 255f, 
                                            (float)surface.B / 255f, 
                                            1f);
                                        GL.DrawArrays(
                                            PrimitiveType.Triangles, 0,
                                            surface.RenderItem.Count.FirstOrDefault());
                                    }
                                }
                            }
                        }
                        // draw just the triangles with fat borders using the shaderTriangleBorder
                        if (this.shaderTriangleBorder != 0)
                        {
                            // The border shader has a Z offset of -0.01 in 3D and none in 2D. This
                            // separates the outlines in depth from the faces filled just before;
                            // in 2D the depth test is off, so no shift is needed.
                            GL.UseProgram(this.shaderTriangleBorder);
                            if (this.Is2D)
                            {
                                GL.Uniform3(
                                    this.shaderTriangleBorderOffsetLoc,
                                    0f,
                                    0f,
                                    0f);
                            }
                            else
                            {
                                GL.Uniform3(
                                    this.shaderTriangleBorderOffsetLoc,
                                    0f,
                                    0f,
                                    -0.01f);
                            }
                            // green contourable triangles
                            if (ForegroundModel.ShowTriangles)
                            {
                                Color triColor = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Foreground Contourable Triangle Colour", Color.Green.ToArgb().ToString())));
                                GL.Uniform4(
                                    this.shaderUniformColorLoc,
                                    (float)triColor.R / 255f,
                                    (float)triColor.G / 255f,
                                    (float)triColor.B / 255f,
                                    1f);
                                GL.LineWidth(1f);
                                // Contour surfaces get their borders in one registry colour
                                // (default green) and non-contour surfaces in another (default
                                // blue). Each surface falls into exactly one of the two passes by
                                // its Contour flag.
                                foreach (TriangleSurface surface in this.ForegroundModel.Surfaces)
                                {
                                    if (surface.RenderItem != null && surface.Contour)
                                    {
                                        if (BindOrCreateVAO(surface.RenderItem))
                                        {
                                            GL.DrawArrays(
                                                PrimitiveType.Triangles, 0,
                                                surface.RenderItem.Count.FirstOrDefault());
                                        }
                                    }
                                }
                            }
                            // blue non-contourablke triangles
                            if (ForegroundModel.ShowNonContourableTriangles)
                            {
                                Color triColor = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Foreground Non-Contourable Triangle Colour", Color.Blue.ToArgb().ToString())));
                                GL.Uniform4(
                                    this.shaderUniformColorLoc,
                                    (float)triColor.R / 255f,
                                    (float)triColor.G / 255f,
                                    (float)triColor.B / 255f,
                                    1f);
                                foreach (TriangleSurface surface in this.ForegroundModel.Surfaces)
                                {
                                    if (surface.RenderItem != null && !surface.Contour)
                                    {
                                        if (BindOrCreateVAO(surface.RenderItem))
                                        {
                                            GL.DrawArrays(
                                                PrimitiveType.Triangles, 
                                                0,
                                                surface.RenderItem.Count.FirstOrDefault());
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Every remaining line and point draw uses the flat-colour shader, with the
                    // same -0.01 Z shift in 3D as the borders.
                    if (this.shaderUniformColor != 0)
                    {
                        // always use the shaderUniformColor after this point... 
                        GL.UseProgram(this.shaderUniformColor);
                        if (this.Is2D)
                        {
                            GL.Uniform3(
                                this.shaderUniformOffsetLoc,
                                0f,
                                0f,
                                0f);
                        }
                        else
                        {
                            GL.Uniform3(
                                this.shaderUniformOffsetLoc,
                                0f,
                                0f,
                                -0.01f);
                        }
                        
                        // lines not in layers contained tin (not models)
                        if (this.ForegroundModel.ShowLines)
                        {
                            if (this.ForegroundModel.LineFeatures != null)
                            {
                                // Each line feature collection has its own buffer, so first
                                // restarts at 0 for it. RenderItem.Count holds one strip length
                                // per item: counts [4, 2] draw vertices 0–3, then 4–5. Width comes
                                // from the feature, or from its layer when LwByLayer is set. The
                                // whole collection is skipped when its layer's Draw or the
                                // feature's Show is off.
                                foreach (string lineFeatureKey in this.ForegroundModel.LineFeatures.Keys)
                                {
                                    LineFeatureCollection lineFeatureCollection =
                                        this.ForegroundModel.LineFeatures[lineFeatureKey];
                                    if (lineFeatureCollection.RenderItem != null)
                                    {
                                        if (BindOrCreateVAO(lineFeatureCollection.RenderItem))
                                        {
                                            GL.Uniform4(
                                                this.shaderUniformColorLoc,
                                                (float)lineFeatureCollection.Feature.R / 255f,
                                                (float)lineFeatureCollection.Feature.G / 255f,
                                                (float)lineFeatureCollection.Feature.B / 255f,
                                                1f);
                                            GL.LineWidth((float)lineFeatureCollection.Feature.LineWeight);
                                            if (lineFeatureCollection.Feature.LwByLayer)
                                            {
                                                GL.LineWidth((float)this.ForegroundModel.GetLayer(lineFeatureCollection.Feature.Layer).Lineweight);
                                            }
                                            int first = 0;
                                            if (this.ForegroundModel.GetLayer(lineFeatureCollection.Feature.Layer).Draw && lineFeatureCollection.Feature.Show)
                                            {
                                                foreach (int count in lineFeatureCollection.RenderItem.Count)
                                                {
                                                    GL.DrawArrays(PrimitiveType.LineStrip, first, count);
                                                    first += count;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            
                            // Count entries run in step with PolyLines by index j. A polyline on a
                            // hidden layer is skipped, but first and j still advance, so the
                            // polylines after it read the right vertices.
                            CollectionOfAllPolyLines polyLineCollection = this.ForegroundModel.GetPolyLineCollection();
                            if (polyLineCollection.RenderItem != null)
                            {
                                if (BindOrCreateVAO(polyLineCollection.RenderItem))
                                {
                                    int j = 0;
                                    int first = 0;
                                    foreach (int count in polyLineCollection.RenderItem.Count)
                                    {
                                        if (this.ForegroundModel.GetLayer(polyLineCollection.PolyLines[j].Layer).Draw)
                                        {
                                            GL.LineWidth((float)polyLineCollection.PolyLines[j].Lineweight);
                                            if (polyLineCollection.PolyLines[j].LwByLayer)
                                            {
                                                GL.LineWidth((float)this.ForegroundModel.GetLayer(polyLineCollection.PolyLines[j].Layer).Lineweight);
                                            }
                                            GL.Uniform4(
                                                this.shaderUniformColorLoc,
                                                (float)polyLineCollection.PolyLines[j].Colour.R / 255f,
                                                (float)polyLineCollection.PolyLines[j].Colour.G / 255f,
                                                (float)polyLineCollection.PolyLines[j].Colour.B / 255f,
                                                1f);
                                            GL.DrawArrays(
                                                PrimitiveType.LineStrip, 
                                                first, 
                                                count);
                                        }
                                        first += count;
                                        j++;
                                    }
            
                                }
                            }
                            
                            GL.LineWidth(1f);
                            // Standard lines follow the same parallel-index scheme as polylines:
                            // one strip per Count entry, with offsets advancing past hidden
                            // layers.
                            CollectionOfAllStandardLines standardLineCollection = this.ForegroundModel.GetStandardLineCollection();
                            if (standardLineCollection.RenderItem != null)
                            {
                                if (BindOrCreateVAO(standardLineCollection.RenderItem))
                                {
                                    int j = 0;
                                    int first = 0;
                                    foreach (int count in standardLineCollection.RenderItem.Count)
                                    {
                                        if (this.ForegroundModel.GetLayer(standardLineCollection.StandardLines[j].Layer).Draw)
                                        {
                                            GL.LineWidth((float)standardLineCollection.StandardLines[j].Lineweight);
                                            if (standardLineCollection.StandardLines[j].LwByLayer)
                                            {
                                                GL.LineWidth((float)this.ForegroundModel.GetLayer(standardLineCollection.StandardLines[j].Layer).Lineweight);
                                            }
                                            GL.Uniform4(
                                                this.shaderUniformColorLoc,
                                                (float)standardLineCollection.StandardLines[j].Colour.R / 255f,
                                                (float)standardLineCollection.StandardLines[j].Colour.G / 255f,
                                                (float)standardLineCollection.StandardLines[j].Colour.B / 255f,
                                                1f);
                                            GL.DrawArrays(
                                                PrimitiveType.LineStrip,
                                                first,
                                                count);
                                        }
                                        first += count;
                                        j++;
                                    }
            
                                }
                            }
                            GL.LineWidth(1f);
                        }
                        // All model points go out in one draw of Count[0] vertices. Colour and
                        // size come from the registry with no defaults passed.
                        if (this.ForegroundModel.ShowPoints && this.ForegroundModel.AllPointsRenderItem != null)
                        {
                            if (BindOrCreateVAO(this.ForegroundModel.AllPointsRenderItem))
                            {
                                Color perimColor = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Point Colour", null)));
                                GL.Uniform4(
                                    this.shaderUniformColorLoc,
                                    (float)perimColor.R / 255f,
                                    (float)perimColor.G / 255f,
                                    (float)perimColor.B / 255f,
                                    1f);
                                GL.PointSize(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Point Size", null)));

                                GL.DrawArrays(
                                    PrimitiveType.Points, 
                                    0, 
                                    this.ForegroundModel.AllPointsRenderItem.Count[0]);
                            }
                        }
                    }
                    // render the blocks last as they use a different shader
                    if (this.ForegroundModel.ShowBlocks)
                    {
                        // Each BlockLine of each used insert takes two vertices, and first
                        // advances whether or not the insert's layer is drawn. The offsets
                        // therefore match only if the buffer was built in
                        // GetListOfAllBlockInsertsUsed order, then BlockLines order. Colour comes
                        // from the insert.
                        CollectionOfBlocks blockCollection = this.ForegroundModel.GetBlockCollection();
                        if (blockCollection.RenderItem != null)
                        {
                            if (BindOrCreateVAO(blockCollection.RenderItem))
                            {
                                GL.LineWidth(1f);
                                int first = 0;
                                foreach (BlockInsert blockInsert in this.ForegroundModel.GetListOfAllBlockInsertsUsed())
                                {
                                    foreach (BlockLine blockLine in blockCollection.BlockDefinitions[blockInsert.BlockDefinitionHandle].BlockLines)
                                    {
                                        int count = 2;
                                        if (this.ForegroundModel.GetLayer(blockInsert.Layer).Draw)
                                        {
                                            GL.Uniform4(
                                                this.shaderUniformColorLoc, 
                                                (float)blockInsert.Colour.R / 255f, 
                                                (float)blockInsert.Colour.G / 255f, 
                                                (float)blockInsert.Colour.B / 255f, 
                                                1f);
                                            GL.DrawArrays(
                                                PrimitiveType.LineStrip, 
                                                first, 
                                                count);
                                        }
                                        first += count;
                                    }
                                }
                            }
                        }
                    }
                    GL.LineWidth(1f);
                }          
            }
            //finally unbind Vertex Array
            GL.BindVertexArray(0);
        }
        #endregion

        #region clouds

        /// <summary>
        /// Restarts the render worker for a new job. A running job is cancelled, and DoEvents keeps
        /// the UI message loop running until the worker is no longer busy, so its completion can be
        /// handled on the UI thread. The new delegates are then stored, subscribed and started.
        /// </summary>
        public override void UpdatePointClouds(double spacing, Bounds visibleArea)
        {
            if (this.WorkerPool.RenderWorker.IsBusy)
            {
                this.WorkerPool.RenderWorker.CancelAsync();
            }
            while (this.WorkerPool.RenderWorker.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
            }

            this.WorkerPool.RenderWorkerDoWork = delegate (object sender, DoWorkEventArgs e)// do_work
            {
                var models = Program.FileController.BackgroundModels;
            };
            this.WorkerPool.RenderWorkerCompleted = delegate (object sender, RunWorkerCompletedEventArgs e)
            {
                // We need to remove the delegate so we don't have issues in the case of DTM then PC scene loaded jobs.
                this.WorkerPool.RenderWorker.DoWork -= this.WorkerPool.RenderWorkerDoWork;
                this.WorkerPool.RenderWorker.RunWorkerCompleted -= this.WorkerPool.RenderWorkerCompleted;
                // CloseLock keeps this from invalidating a form that is being closed. A cancelled
                // job ends without a repaint.
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed || e.Cancelled)
                    {
                        return;
                    }
                    this.Invalidate();
                }
            };

            this.WorkerPool.RenderWorker.DoWork += this.WorkerPool.RenderWorkerDoWork;
            this.WorkerPool.RenderWorker.RunWorkerCompleted += this.WorkerPool.RenderWorkerCompleted;
            this.WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Follows the same cancel, wait, subscribe and start sequence as the other overload.
        /// Completion triggers a repaint unless the main form is closed or the job was cancelled.
        /// </summary>
        public override void UpdatePointClouds(double distance, int width, Point3D cameraPos)
        {
            if (this.WorkerPool.RenderWorker.IsBusy)
            {
                this.WorkerPool.RenderWorker.CancelAsync();
            }
            while (this.WorkerPool.RenderWorker.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
            }

            this.WorkerPool.RenderWorkerDoWork = delegate (object sender, DoWorkEventArgs e)// do_work
            {
            };
            this.WorkerPool.RenderWorkerCompleted = delegate (object sender, RunWorkerCompletedEventArgs e)
            {
                // We need to remove the delegate so we don't have issues in the case of DTM then PC scene loaded jobs.
                this.WorkerPool.RenderWorker.DoWork -= this.WorkerPool.RenderWorkerDoWork;
                this.WorkerPool.RenderWorker.RunWorkerCompleted -= this.WorkerPool.RenderWorkerCompleted;
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed || e.Cancelled)
                    {
                        return;
                    }
                    this.Invalidate();
                }
            };

            this.WorkerPool.RenderWorker.DoWork += this.WorkerPool.RenderWorkerDoWork;
            this.WorkerPool.RenderWorker.RunWorkerCompleted += this.WorkerPool.RenderWorkerCompleted;
            this.WorkerPool.RenderWorker.RunWorkerAsync();
        }

        #endregion

        #region Read 3D Data

        /// <summary>
        /// This function finds the point on the foreground model that the ray passes through. Returns the 3D point on the model face. Returns an invalid Point3D if z test fails
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override Point3D FindClosestModelPoint(Point2D point)
        {
            // With a foreground model, the plan lookup is its GetClosestPoint called with false;
            // without one, the base scene answers.
            if (this.ForegroundModel != null)
            {
                return this.ForegroundModel.GetClosestPoint(point, false);
            }
            return base.FindClosestModelPoint(point);
        }
        /// <summary>
        /// Finds the point on the model closest to the Ray passed through. 
        /// </summary>
        /// <param name="ray"></param>
        /// <returns></returns>
        public override Point3D FindClosestModelPoint(Ray ray)
        {
            // The ray form calls the model's GetClosestPoint with true, and otherwise falls back
            // to the base scene.
            if (this.ForegroundModel != null)
            {
                return this.ForegroundModel.GetClosestPoint(ray, true);
            }
            return base.FindClosestModelPoint(ray);
        }

        #endregion

        #region Selection Finalizers

        /// <summary>
        /// This method finishes the polygon selection process. Checks the polygon and returns any points on the selected surface that lay within it.
        /// </summary>
        public override void FinalizePolygonSelection()
        {
            // The base scene finishes its own part first. SelectionPolygon is still set here and
            // is cleared only at the end of this method.
            base.FinalizePolygonSelection();
            Program.MainForm.Cursor = Cursors.WaitCursor;

            // if there are any selected points already, select any additional points
            if (this.ForegroundModel != null)
            {
                // An existing selection is extended rather than replaced. Points already selected
                // skip the polygon test, and the HashSet keeps each point only once.
                if (this.SelectedPointsList != null && this.SelectedPointsList.Count > 0)
                {
                    foreach (DTMPoint currentPoint in this.ForegroundModel.Points)
                    {
                        //for each point that belongs to a visible DTM point collection
                        if (!this.SelectedPointsList.Contains(currentPoint) &&
                            this.ForegroundModel.IsOneOrMoreLayerVisible(currentPoint))
                        {
                            // Only points on at least one visible layer whose X and Y fall inside
                            // the polygon are added; Z plays no part.
                            if (this.SelectionPolygon.InPoly2D(currentPoint.X, currentPoint.Y))
                            {
                                this.SelectedPointsList.Add(currentPoint);
                            }
                        }
                    }
                }
                else
                {
                    // create the list
                    this.SelectedPointsList = new HashSet<DTMPoint>();
                    // or just select any points in the polygon
                    foreach (DTMPoint currentPoint in this.ForegroundModel.Points)
                    {
                        //for each point that belongs to a visible DTM point collection
                        if (this.ForegroundModel.IsOneOrMoreLayerVisible(currentPoint) && 
                            this.SelectionPolygon.InPoly2D(currentPoint.X, currentPoint.Y))
                        {
                            this.SelectedPointsList.Add(currentPoint);
                        }
                    }
                }
            }
            // Rebuilding the selected-points buffer also empties HighlightedPointsList. The
            // polygon buffer and field are dropped afterwards, so the next frame no longer draws
            // the outline.
            RedrawSelectedPoints();
            UnloadRenderItem(RenderItemType.SelectionPolygon);
            this.SelectionPolygon = null;
            base.Invalidate();
            Program.MainForm.Cursor = Cursors.Default;
        }
        /// <summary>
        /// This method finishes the polygon volume process. Checks the polygon and returns the volume between the layer.
        /// </summary>
        public override void FinalizePolygonVolume()
        {
            base.FinalizePolygonVolume();
            Program.MainForm.Cursor = Cursors.WaitCursor;
            // Needs a foreground model with triangles and a background model list; otherwise only
            // the polygon cleanup at the end runs.
            if (this.ForegroundModel != null && 
                this.ForegroundModel.Triangles != null && 
                this.ForegroundModel.Triangles.Count > 0 &&
                Program.FileController.BackgroundModels != null)
            {
                int CurrentIndex = 0;
                if (Program.FileController.BackgroundModels.Count > 0 && Program.FileController.BackgroundModels != null)
                {
                    // find only triangles in polygon
                        DTM new_model = new DTM();
                        // Foreground triangles whose TriangleCentre lies inside the polygon are
                        // added by reference to a fresh DTM, so only that subset is measured.
                        foreach (var currentTriangle in ForegroundModel.Triangles)
                        {
                            var TriCent = BELMETO.Maths.Triangle.TriangleCentre(currentTriangle.Point1.X, currentTriangle.Point1.Y, 
                                currentTriangle.Point2.X, currentTriangle.Point2.Y, currentTriangle.Point3.X, currentTriangle.Point3.Y);
                            if (SelectionPolygon.InPoly2D(TriCent.X, TriCent.Y))
                            {
                                new_model.Triangles.Add(currentTriangle);
                            }
                        }


                    Program.MainForm.Cursor = Cursors.WaitCursor;
                    DTM second_model = new DTM();
                    // The volume is always taken against the first background model. The method
                    // returns early if that model is null or has no triangles.
                    second_model = Program.FileController.BackgroundModels.ElementAt(CurrentIndex);
                    DTM model2;
                    if (second_model != null)
                    {
                        model2 = second_model;
                    }
                    else
                    {
                        return;
                    }
                    if (model2.Triangles == null || model2.Triangles.Count <= 0)
                    {
                        return;
                    }

                    // calc volume
                    var result = new_model.CalculateVolume(model2);

                    // Cut and fill are each formatted through GetDecimalString and shown on
                    // separate lines in a message box.
                    string resultString = "Cut: " + ApplicationSettings.Window.GetDecimalString(result.Cut) + "\n" + "Fill:  " + ApplicationSettings.Window.GetDecimalString(result.Fill);
                    Program.MainForm.Cursor = Cursors.Default;
                    MessageBox.Show(resultString);
                }
            }
            UnloadRenderItem(RenderItemType.SelectionPolygon);
            this.SelectionPolygon = null;
            base.Invalidate();
            Program.MainForm.Cursor = Cursors.Default;
        }

		/// <summary>
		/// Adds a new breakline to the dtm.
		/// </summary>
		/// <param name="start">If not null, the user has selected exactly two points and this is the first selected point.</param>
		/// <param name="end">If not null, the user has selected exactly two points and this is the second selected point.</param>
		public override void FinalizeAddBreakline(DTMPoint start, DTMPoint end)
        {
            // The base scene is always given nulls, while start and end are kept for the
            // retriangulation below.
            base.FinalizeAddBreakline(null, null);
            Program.MainForm.Cursor = Cursors.WaitCursor;
            if (this.ForegroundModel != null && this.ForegroundModel.Triangles != null && this.ForegroundModel.Triangles.Count > 0)
            {
                // Select the triangles line goes through
                var triangles = new List<Triangle>();
                // Collects every triangle crossed by the segment between the first two points of
                // SelectionPolygon.
                foreach (var currentTriangle in ForegroundModel.Triangles)
                {
                    if (currentTriangle.LineThrough(SelectionPolygon.Points[0], SelectionPolygon.Points[1], false))
                    {
                        triangles.Add(currentTriangle);
                    }
                }

                // Dispose, but keep all points
                var points = new List<DTMPoint>();
                // Each vertex of a crossed triangle is kept once: two triangles sharing an edge
                // yield four points. Each triangle is then detached from its three vertices'
                // triangle lists, from its surface and from the model, leaving a hole to refill.
                if (triangles != null && triangles.Count > 0)
                {
                    foreach (var nextTri in triangles)
                    {
                        if (!points.Contains(nextTri.Point1))
                        {
                            points.Add(nextTri.Point1);
                        }
                        if (!points.Contains(nextTri.Point2))
                        {
                            points.Add(nextTri.Point2);
                        }
                        if (!points.Contains(nextTri.Point3))
                        {
                            points.Add(nextTri.Point3);
                        }

                        nextTri.Point1.Triangles.Remove(nextTri);
                        nextTri.Point2.Triangles.Remove(nextTri);
                        nextTri.Point3.Triangles.Remove(nextTri);

                        nextTri.Surface.RemoveTriangle(nextTri);
                        this.ForegroundModel.Triangles.Remove(nextTri);
                    }
                }
                
                // The model is updated with the crossed triangles gone, before the hole is
                // retriangulated.
                this.ForegroundModel.UpdateModel(null,null,null);
                // Create sub model
                var model = new DTM();
                // Deep copies let the sub-model triangulate without changing the model's own point
                // objects.
                foreach (var point in points)
                {
                    model.Points.Add(point.DeepCopy());
                }

                // Retriangulate the new data (including forced breakline)
                model.TriangulateModel(false, start, end);

                // Add new triangles
                var currentSurface = new TriangleSurface();
                // New triangles are put on the surface returned by GetSurface(1); the
                // TriangleSurface created just before is replaced.
                currentSurface = this.ForegroundModel.GetSurface(1);
                foreach (var triangle in model.Triangles)
                {
                    //It looks like we're building a new model and while I'm doing this I need to check if the model triangle list contains the triangle
                    //if it doesn't then I add it but I need to make sure that the triangle object is pointing to the Point objects and not separate copies.
                    Point2D centre = BELMETO.Maths.Triangle.TriangleCentre(triangle.Point1.X, triangle.Point1.Y, triangle.Point2.X, triangle.Point2.Y, triangle.Point3.X, triangle.Point3.Y);
                    // Only triangles whose centre falls in no existing foreground triangle, that
                    // is inside the hole, are added. Their corners are matched back by X, Y and Z
                    // to the model's own points, so they share point objects with their
                    // neighbours. If a corner cannot be matched, a message is shown and that
                    // triangle is skipped.
                    if (this.ForegroundModel.FindTriangle(centre.X, centre.Y) == null)
                    {
                        var point1 = this.ForegroundModel.MatchPointFromPointsDictionary(triangle.Point1.X, triangle.Point1.Y, triangle.Point1.Z);
                        var point2 = this.ForegroundModel.MatchPointFromPointsDictionary(triangle.Point2.X, triangle.Point2.Y, triangle.Point2.Z);
                        var point3 = this.ForegroundModel.MatchPointFromPointsDictionary(triangle.Point3.X, triangle.Point3.Y, triangle.Point3.Z);
                        if (point1 == null || point2 == null || point3 == null)
                        {
                            MessageBox.Show("Error trying to match point from points dictionary. Method: FinalizeAddBreakline");
                            continue;
                        }
                        var newTriangle = new Triangle(currentSurface, point1, point2, point3);
                        
                        this.ForegroundModel.Triangles.Add(newTriangle);
                    }
                    
                }
                // Updates and reinitialises the model after the new triangles are added, so its
                // derived data reflects the edited triangulation.
                this.ForegroundModel.UpdateModel(null, null, null);
                this.ForegroundModel.InitModel();
                model = null;
            }
            UnloadRenderItem(RenderItemType.SelectionPolygon);
            this.SelectionPolygon = null;
            base.Invalidate();
            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Triangulates only the given outline points and adds the resulting triangles whose centre
        /// is not already covered by a foreground triangle. This fills the gaps inside the outline
        /// with triangles that reuse the model's point objects, matched by coordinates. The model
        /// is rendered before and after.
        /// </summary>
        public void TriangulateInsideofPolygon(List<DTMPoint> edgeOutline)
        {
            if (this.ForegroundModel != null && this.ForegroundModel.Triangles != null && this.ForegroundModel.Triangles.Count > 0)
            {

                this.ForegroundModel.RenderModel(null);
                // Create sub model
                var model = new DTM();
                foreach (var point in edgeOutline)
                {
                    model.Points.Add(point.DeepCopy());
                }

                // Retriangulate the new data
                model.TriangulateModel(false, null, null);

                // Add new triangles
                var currentSurface = new TriangleSurface();
                currentSurface = this.ForegroundModel.GetSurface(1);
                // Same centre test and point matching as in FinalizeAddBreakline. New triangles go
                // on the surface from GetSurface(1).
                foreach (var triangle in model.Triangles)
                {
                    //It looks like we're building a new model and while I'm doing this I need to check if the model triangle list contains the triangle
                    //if it doesn't then I add it but I need to make sure that the triangle object is pointing to the Point objects and not separate copies.
                    Point2D centre = BELMETO.Maths.Triangle.TriangleCentre(triangle.Point1.X, triangle.Point1.Y, triangle.Point2.X, triangle.Point2.Y, triangle.Point3.X, triangle.Point3.Y);
                    if (this.ForegroundModel.FindTriangle(centre.X, centre.Y) == null)
                    {
                        var point1 = this.ForegroundModel.MatchPointFromPointsDictionary(triangle.Point1.X, triangle.Point1.Y, triangle.Point1.Z);
                        var point2 = this.ForegroundModel.MatchPointFromPointsDictionary(triangle.Point2.X, triangle.Point2.Y, triangle.Point2.Z);
                        var point3 = this.ForegroundModel.MatchPointFromPointsDictionary(triangle.Point3.X, triangle.Point3.Y, triangle.Point3.Z);
                        if (point1 == null || point2 == null || point3 == null)
                        {
                            MessageBox.Show("Error trying to match point from points dictionary. Method: TriangulateInsideofPolygon");
                        }
                        var newTriangle = new Triangle(currentSurface, point1, point2, point3);
                        
                        this.ForegroundModel.Triangles.Add(newTriangle);
                    }


                }
                this.ForegroundModel.RenderModel(null);
                this.ForegroundModel.InitModel();
                model = null;
            }
            base.Invalidate();
            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Moves every triangle crossed by the polyline in SelectionPolygon to the surface at
        /// newIndex. The base scene is called without the index.
        /// </summary>
        public override void FinalizeChangeSurfaceByLine(int newIndex = 0)
        {

            base.FinalizeChangeSurfaceByLine();
            Program.MainForm.Cursor = Cursors.WaitCursor;

            // If there is a DTM...
            if (this.ForegroundModel != null &&
                     this.ForegroundModel.Triangles != null &&
                     this.ForegroundModel.Triangles.Count > 0)
            {
                // find points in query
                List<Point2D> polyLine = this.SelectionPolygon.Points;
                var newSurface = this.ForegroundModel.GetSurface(newIndex);
                foreach (var currentTriangle in this.ForegroundModel.Triangles)
                {
                    // find triangles that intersect the line (polyline defined by on screen input)
                    if (currentTriangle.PolyLineThrough(polyLine) && !currentTriangle.Surface.Locked)
                    {
                        currentTriangle.UpdateSurface(newSurface);
                    }
                }

                // Update
                this.ForegroundModel.UpdateModel(null, null, this.ForegroundModel.Surfaces);
            }

            UnloadRenderItem(RenderItemType.SelectionPolygon);
            this.SelectionPolygon = null;
            base.Invalidate();
            Program.MainForm.Cursor = Cursors.Default;
        }
        /// <summary>
        /// This method finishes the change surface. Checks the polygon and changes the surface on the selected points.
        /// </summary>
        public override void FinalizeChangeSurfaceInPoly(int newIndex = 0)
        {
            // Same steps as FinalizeChangeSurfaceByLine, but it moves triangles that
            // TriangleInPoly places inside the polygon rather than those crossed by it.
            base.FinalizeChangeSurfaceInPoly();
            Program.MainForm.Cursor = Cursors.WaitCursor;
            if (this.ForegroundModel != null && 
                this.ForegroundModel.Triangles != null && 
                this.ForegroundModel.Triangles.Count > 0)
            {
                List<Point2D> polyLine = this.SelectionPolygon.Points;
                var newSurface = this.ForegroundModel.GetSurface(newIndex);
                foreach (var currentTriangle in this.ForegroundModel.Triangles)
                {
                    if (currentTriangle.TriangleInPoly(polyLine) && !currentTriangle.Surface.Locked)
                    {
                        currentTriangle.UpdateSurface(newSurface);
                    }
                }
                // Update
                this.ForegroundModel.UpdateModel(null, null, this.ForegroundModel.Surfaces);
            }
            UnloadRenderItem(RenderItemType.SelectionPolygon);
            this.SelectionPolygon = null;
            base.Invalidate();
            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Treats the highlighted points, in enumeration order, as a line and moves the unlocked
        /// triangles touching its points to the surface at newIndex. With side 0, every such
        /// triangle moves. Otherwise a triangle moves only if FnOnLine3 of its centre against the
        /// local segment returns side.
        /// </summary>
        public override void FinalizeChangeSurfaceAttachedToLine(int newIndex = 0, int side = 0)
        {
            base.FinalizeChangeSurfaceAttachedToLine();
            Program.MainForm.Cursor = Cursors.WaitCursor;
            if (this.ForegroundModel != null &&
                this.ForegroundModel.Triangles != null &&
                this.ForegroundModel.Triangles.Count > 0)
            {
				if (this.HighlightedPointsList != null && this.HighlightedPointsList.Count > 0)
				{
					var newSurface = this.ForegroundModel.GetSurface(newIndex);
					var pointList = this.HighlightedPointsList.ToList();
					foreach (var point in pointList)
					{
						//each point on the selected line;
						if (point.Triangles != null && point.Triangles.Count != 0)
						{
							foreach (var triangle in point.Triangles)
							{
								//each of the triangles attached to those points
								if (triangle.Surface.Locked)
								{
									continue;
								}
								var nextPoint = new DTMPoint();
								var lastPoint = new DTMPoint();
								// The segment always runs from the earlier list point to the later
								// one. With points A, B and C, A's triangles test A→B, B's test
								// B→C, and C's also test B→C, so side keeps one meaning along the
								// whole line. A single highlighted point gives no segment and is
								// skipped.
								if (point == pointList.Last())
								{
									//if this is that last point, make nextPoint equal to the last point in the list and current Point equal to the second to last point
									if (point == pointList.First())//if only 1 point selected then do nothing else switch pionts to get correct line
									{
										continue;
									}
									nextPoint = pointList.ElementAt(pointList.IndexOf(point) - 1);
									lastPoint = point;
								}
								else
								{
									if (point == pointList.Last())
									{
										continue;
									}
									nextPoint = point;
									lastPoint = pointList.ElementAt(pointList.IndexOf(point) + 1);
								}
								//define the line to check;
								
								if (triangle != null)
								{
									//set this flag to true initially becuase if side value is 0 then it means that we don't
									//want to do any checking for sidedness.
									bool shouldUpdate = true;
									//check sided ness of triangle centroid point
									var TriCent = BELMETO.Maths.Triangle.TriangleCentre(triangle.Point1.X, triangle.Point1.Y, triangle.Point2.X, triangle.Point2.Y, triangle.Point3.X, triangle.Point3.Y);
									if (side != 0)
									{
										// A centre whose FnOnLine3 result differs from side is
										// left on its current surface.
										shouldUpdate = Vector.FnOnLine3(nextPoint.X, nextPoint.Y, lastPoint.X, lastPoint.Y, TriCent.X, TriCent.Y) == side;
									}

									if (shouldUpdate)
									{
										triangle.UpdateSurface(newSurface);
									}
								}
							}
						}
					}
				}
				// Update
				this.ForegroundModel.UpdateModel(null, null, this.ForegroundModel.Surfaces);
            }
            // Drops the highlighted-points buffer after the change; HighlightedPointsList itself
            // is left as it is.
            UnloadRenderItem(RenderItemType.HighlightedPoints);
            base.Invalidate();
            Program.MainForm.Cursor = Cursors.Default;
        }

        #endregion

        #region Redraw Helpers
        
        /// <summary>
        /// Refreshes the parent grid's row colours and empties the highlighted set before
        /// rebuilding the selected-points buffer. An empty or null selection unloads the buffer
        /// instead.
        /// </summary>
        public void RedrawSelectedPoints()
        {
			if(ParentView is IDTMView)
			{
				(ParentView as IDTMView)?.RefreshGridRowColours();
			}

			if (this.HighlightedPointsList != null)
			{
			this.HighlightedPointsList.Clear();
			}
			if (this.SelectedPointsList == null || 
				this.SelectedPointsList.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.SelectedPoints);
                base.Invalidate();
                return;
            }
            // Example: point (1005.5, 2003, 12) with an origin of (1000, 2000, z) is stored as
            // (5.5, 3, 12). Z is never offset. Subtracting first keeps the values small before the
            // cast to float, which holds only about seven significant digits.
            Point3D centre = this.OffsetOrigin;

            // Note: The model is now offset to (0,0) so (x - dX, ...)
            int floatCount = this.SelectedPointsList.Count;
            float[] floatArray = new float[floatCount * 3];
            int arrayIndex = 0;
            foreach (DTMPoint currentPoint in this.SelectedPointsList)
            {
                floatArray[arrayIndex++] = (float)(currentPoint.X - centre.X);
                floatArray[arrayIndex++] = (float)(currentPoint.Y - centre.Y);
                floatArray[arrayIndex++] = (float)(currentPoint.Z);
            }

			LoadRenderItem(RenderItemType.SelectedPoints, floatCount, floatArray);
            base.Invalidate();
        }

        /// <summary>
        /// One vertex per node in node order, matching the LineStrip that Draw uses. Without a
        /// polyline or with no nodes, the buffer is unloaded.
        /// </summary>
        public void RedrawSelectedPolyLine()
        {
            if (this.SelectedPolyLine == null || this.SelectedPolyLine.Nodes.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.SelectedPolyLine);
                base.Invalidate();
                return;
            }
            Point3D centre = this.OffsetOrigin;

            // Note: The model is now offset to (0,0) so (x - dX, ...)
            int floatCount = this.SelectedPolyLine.Nodes.Count;
            float[] floatArray = new float[floatCount * 3];
            int arrayIndex = 0;
            foreach (DTMPoint currentPoint in this.SelectedPolyLine.Nodes)
            {
                floatArray[arrayIndex++] = (float)(currentPoint.X - centre.X);
                floatArray[arrayIndex++] = (float)(currentPoint.Y - centre.Y);
                floatArray[arrayIndex++] = (float)(currentPoint.Z);
            }

            LoadRenderItem(RenderItemType.SelectedPolyLine, floatCount, floatArray);
            base.Invalidate();
        }

        /// <summary>
        /// A first pass totals the nodes of all highlighted polylines to size the array. The second
        /// pass writes them in list order, which Draw's running offsets depend on.
        /// </summary>
        public void RedrawHighlightedPolyLines()
        {
            if (this.HighlightedPolyLines == null || this.HighlightedPolyLines.Count == 0)
            {
                UnloadRenderItem(RenderItemType.HighlightedPolyLines);
                base.Invalidate();
                return;
            }
            Point3D centre = this.OffsetOrigin;

            // Note: The model is now offset to (0,0) so (x - dX, ...)
            int floatCount = 0;
            foreach (PolyLine polyline in this.HighlightedPolyLines)
            {
                floatCount += polyline.Nodes.Count;
            }
            float[] floatArray = new float[floatCount * 3];
            int arrayIndex = 0;
            foreach (PolyLine polyline in this.HighlightedPolyLines)
            {
                foreach (DTMPoint currentPoint in polyline.Nodes)
                {
                    floatArray[arrayIndex++] = (float)(currentPoint.X - centre.X);
                    floatArray[arrayIndex++] = (float)(currentPoint.Y - centre.Y);
                    floatArray[arrayIndex++] = (float)(currentPoint.Z);
                }
            }

            LoadRenderItem(RenderItemType.HighlightedPolyLines, floatCount, floatArray);
            base.Invalidate();
        }

        /// <summary>
        /// Exactly two vertices, start then end. The buffer is unloaded if either end is missing.
        /// </summary>
        public void RedrawSelectedStandardLine()
        {
            if (this.SelectedStandardLine == null ||
                this.SelectedStandardLine.StartPoint == null ||
                this.SelectedStandardLine.EndPoint == null)
            {
                UnloadRenderItem(RenderItemType.SelectedStandardLine);
                base.Invalidate();
                return;
            }
            Point3D centre = this.OffsetOrigin;

            // Note: The model is now offset to (0,0) so (x - dX, ...)
            int floatCount = 2;
            float[] floatArray = new float[floatCount * 3];
            int arrayIndex = 0;
            floatArray[arrayIndex++] = (float)(this.SelectedStandardLine.StartPoint.X - centre.X);
            floatArray[arrayIndex++] = (float)(this.SelectedStandardLine.StartPoint.Y - centre.Y);
            floatArray[arrayIndex++] = (float)(this.SelectedStandardLine.StartPoint.Z);
            floatArray[arrayIndex++] = (float)(this.SelectedStandardLine.EndPoint.X - centre.X);
            floatArray[arrayIndex++] = (float)(this.SelectedStandardLine.EndPoint.Y - centre.Y);
            floatArray[arrayIndex++] = (float)(this.SelectedStandardLine.EndPoint.Z);

            LoadRenderItem(RenderItemType.SelectedStandardLine, floatCount, floatArray);
            base.Invalidate();
        }

        /// <summary>
        /// Start and end of each line, so n lines give 2n vertices. This matches the fixed step of
        /// 2 in Draw.
        /// </summary>
        public void RedrawHighlightedStandardLines()
        {
            if (this.HighlightedStandardLines == null || this.HighlightedStandardLines.Count == 0)
            {
                UnloadRenderItem(RenderItemType.HighlightedStandardLines);
                base.Invalidate();
                return;
            }
            Point3D centre = this.OffsetOrigin;

            // Note: The model is now offset to (0,0) so (x - dX, ...)
            int floatCount = this.HighlightedStandardLines.Count * 2;
            float[] floatArray = new float[floatCount * 3];
            int arrayIndex = 0;
            foreach (StandardLine nextLine in this.HighlightedStandardLines)
            {
                floatArray[arrayIndex++] = (float)(nextLine.StartPoint.X - centre.X);
                floatArray[arrayIndex++] = (float)(nextLine.StartPoint.Y - centre.Y);
                floatArray[arrayIndex++] = (float)(nextLine.StartPoint.Z);
                floatArray[arrayIndex++] = (float)(nextLine.EndPoint.X - centre.X);
                floatArray[arrayIndex++] = (float)(nextLine.EndPoint.Y - centre.Y);
                floatArray[arrayIndex++] = (float)(nextLine.EndPoint.Z);
            }

            LoadRenderItem(RenderItemType.HighlightedStandardLines, floatCount, floatArray);
            base.Invalidate();
        }

        /// <summary>
        /// One vertex per item point; an item that is null, has null points or has no points
        /// unloads the buffer.
        /// </summary>
        public void RedrawSelectedLineFeatureItem()
        {
            if (this.SelectedLineFeatureItem == null || 
                this.SelectedLineFeatureItem.Points == null || 
                this.SelectedLineFeatureItem.Points.Count == 0)
            {
                UnloadRenderItem(RenderItemType.SelectedLineFeatureItem);
                base.Invalidate();
                return;
            }
            Point3D centre = this.OffsetOrigin;

            // Note: The model is now offset to (0,0) so (x - dX, ...)
            int floatCount = this.SelectedLineFeatureItem.Points.Count;
            float[] floatArray = new float[floatCount * 3];
            int arrayIndex = 0;
            foreach (DTMPoint next in this.SelectedLineFeatureItem.Points)
            {
                floatArray[arrayIndex++] = (float)(next.X - centre.X);
                floatArray[arrayIndex++] = (float)(next.Y - centre.Y);
                floatArray[arrayIndex++] = (float)(next.Z);
            }

            LoadRenderItem(RenderItemType.SelectedLineFeatureItem, floatCount, floatArray);
            base.Invalidate();
        }

        /// <summary>
        /// Totals the points of all items first, then writes them in list order, which Draw's
        /// running offsets depend on.
        /// </summary>
        public void RedrawHighlightedLineFeatureItems()
        {
            if (this.HighlightedLineFeatureItems == null || this.HighlightedLineFeatureItems.Count == 0)
            {
                UnloadRenderItem(RenderItemType.HighlightedLineFeatureItems);
                base.Invalidate();
                return;
            }
            Point3D centre = this.OffsetOrigin;

            // Note: The model is now offset to (0,0) so (x - dX, ...)
            int floatCount = 0;
            foreach (LineFeatureItem feature in this.HighlightedLineFeatureItems)
            {
                floatCount += feature.Points.Count;
            }
            float[] floatArray = new float[floatCount * 3];
            int arrayIndex = 0;
            foreach (LineFeatureItem feature in this.HighlightedLineFeatureItems)
            {
                foreach (DTMPoint currentPoint in feature.Points)
                {
                    floatArray[arrayIndex++] = (float)(currentPoint.X - centre.X);
                    floatArray[arrayIndex++] = (float)(currentPoint.Y - centre.Y);
                    floatArray[arrayIndex++] = (float)(currentPoint.Z);
                }
            }

            LoadRenderItem(RenderItemType.HighlightedLineFeatureItems, floatCount, floatArray);
            base.Invalidate();
        }

        /// <summary>
        /// Clears all six selected and highlighted line fields together with their buffers, plus
        /// the highlighted-point and arrow buffers; HighlightedPointsList itself is kept. Refresh
        /// repaints at once instead of waiting for a later paint.
        /// </summary>
        public void DeselectAllLines()
        {
            this.SelectedPolyLine = null;
            this.UnloadRenderItem(RenderItemType.SelectedPolyLine);
            this.SelectedStandardLine = null;
            this.UnloadRenderItem(RenderItemType.SelectedStandardLine);
            this.SelectedLineFeatureItem = null;
            this.UnloadRenderItem(RenderItemType.SelectedLineFeatureItem);

            this.HighlightedPolyLines = null;
            this.UnloadRenderItem(RenderItemType.HighlightedPolyLines);
            this.HighlightedStandardLines = null;
            this.UnloadRenderItem(RenderItemType.HighlightedStandardLines);
            this.HighlightedLineFeatureItems = null;
            this.UnloadRenderItem(RenderItemType.HighlightedLineFeatureItems);

            this.UnloadRenderItem(RenderItemType.HighlightedPoints);
            this.UnloadRenderItem(RenderItemType.DirectionArrows);

            this.Refresh();
        }

        /// <summary>
        /// A null set leaves every buffer as it is, while an empty set unloads both the point and
        /// the arrow buffers. With directionArrow true, an arrow triangle is also built at each
        /// point.
        /// </summary>
        public void RedrawHighlightedPoints(bool directionArrow = true)
        {
            if (this.HighlightedPointsList == null)
            {
                return;
            }
            if (this.HighlightedPointsList.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.HighlightedPoints);
                this.UnloadRenderItem(RenderItemType.DirectionArrows);
                base.Invalidate();
                return;
            }
            Point3D centre = this.OffsetOrigin;

            // Note: The model is now offset to (0,0) so (x - dX, ...)
            int floatCount = this.HighlightedPointsList.Count;
            float[] floatArray = new float[floatCount * 3];
            int arrayIndex = 0;
            foreach (DTMPoint currentPoint in this.HighlightedPointsList)
            {
                floatArray[arrayIndex++] = (float)(currentPoint.X - centre.X);
                floatArray[arrayIndex++] = (float)(currentPoint.Y - centre.Y);
                floatArray[arrayIndex++] = (float)(currentPoint.Z);
            }

            LoadRenderItem(RenderItemType.HighlightedPoints, floatCount, floatArray);

            if (directionArrow)
            {
                int floatCountArrow = this.HighlightedPointsList.Count * 3;
                float[] floatArrayArrow = new float[floatCountArrow * 9];
                arrayIndex = 0;

                foreach (DTMPoint currentPoint in this.HighlightedPointsList)
                {
                    // The arrow's side points lie at the point's HighlightBearing ±153°, and each
                    // is computed by Trig.PRC. With a bearing of 0, they are at about +2.670 and
                    // -2.670 radians. With a bearing of 3, the left one is 5.670 - 6.283 = -0.613
                    // radians after the wrap.
                    double bearingLeft = currentPoint.HighlightBearing + 153.0 * Math.PI / 180.0;
                    if (bearingLeft > Math.PI)
                    {
                        bearingLeft = bearingLeft - 2 * Math.PI;
                    }
                    Point2D leftPerpRef = Trig.PRC(currentPoint.X, currentPoint.Y, bearingLeft, 0.5, 1);
                    
                    double bearingRight = currentPoint.HighlightBearing - 153.0 * Math.PI / 180.0;
                    if (bearingRight > 2 * Math.PI)
                    {
                        bearingRight = bearingRight - 2 * Math.PI;
                    }
                    Point2D rightPerpRef = Trig.PRC(currentPoint.X, currentPoint.Y, bearingRight, 0.5, 1);

                    // Vertices go left side point, then the highlighted point as tip, then right
                    // side point. All three keep the point's Z and are offset by OffsetOrigin like
                    // the other buffers.
                    floatArrayArrow[arrayIndex++] = (float)(leftPerpRef.X - centre.X);
                    floatArrayArrow[arrayIndex++] = (float)(leftPerpRef.Y - centre.Y);
                    floatArrayArrow[arrayIndex++] = (float)(currentPoint.Z);
                    floatArrayArrow[arrayIndex++] = (float)(currentPoint.X - centre.X);
                    floatArrayArrow[arrayIndex++] = (float)(currentPoint.Y - centre.Y);
                    floatArrayArrow[arrayIndex++] = (float)(currentPoint.Z);
                    floatArrayArrow[arrayIndex++] = (float)(rightPerpRef.X - centre.X);
                    floatArrayArrow[arrayIndex++] = (float)(rightPerpRef.Y - centre.Y);
                    floatArrayArrow[arrayIndex++] = (float)(currentPoint.Z);
                }
                LoadRenderItem(RenderItemType.DirectionArrows, floatCountArrow, floatArrayArrow);
            }
            
            base.Invalidate();
        }

        /// <summary>
        /// This method re-renders the foreground model.
        /// </summary>
        public void UpdateForegroundModel()
        {
            // Re-renders the foreground model with a null argument, the same call AddPoint and
            // DeletePoint use after editing.
            this.ForegroundModel.RenderModel(null);
        }
        #endregion

        #region Workspace

        /// <summary>
        /// Creates a model point from the mouse click and edits triangulation.
        /// </summary>
        /// <param name="e"></param>
        public override void AddPoint(MouseEventArgs e)
        {
            // Turns the click into a model point. If X or Y is infinite or NaN, both are set to 0.
            // The single | evaluates all four checks.
            var newPoint = new DTMPoint(this.GetPointFromScreenPoint(e.X, e.Y));
            if (double.IsInfinity(newPoint.X) | double.IsInfinity(newPoint.Y) | double.IsNaN(newPoint.X) | double.IsNaN(newPoint.Y))
            { newPoint.Y = newPoint.X = 0; }
            this.ForegroundModel.Points.Add(newPoint);
            // The first point ever added triggers a zoom to extents in the parent view.
            if (ForegroundModel.Points.Count == 1)
            {
                (ParentView as IDTMView)?.ZoomExtents();
            }
            // Re-renders the model, then asks the parent view to highlight the new point.
            this.ForegroundModel.RenderModel(null);//Just renders triangles
            (ParentView as IDTMView)?.HighlightPoint(newPoint);
        }

        /// <summary>
        /// Deletes the visible foreground point nearest the click (in plan, or along the ray in
        /// 3D): the hole it leaves in the triangles is filled again from the points around it,
        /// and it leaves the strings, lines and point features that hold it, the selection and
        /// the model.
        /// </summary>
        public void DeletePoint(MouseEventArgs e)
        {
            if (ForegroundModel == null) return;
            // In plan the nearest point is searched from the click's model position; in 3D it is
            // searched along the ray from the click.
            DTMPoint point = Is2D
                ? ForegroundModel.GetClosestPoint(GetPointFromScreenPoint(e.X, e.Y))
                : ForegroundModel.GetClosestPoint(GetRayFromScreenPoint(e.X, e.Y));
            if (point == null) return;

            // The point leaves the triangulation while it is still in the model's point list.
            ForegroundModel.RemovePointFromTriangleModel(point);
            // The point is removed from every line feature item, and items left with no points are
            // dropped. CAD items that start or end at the point are dropped whole.
            foreach (var collection in ForegroundModel.LineFeatures.Values)
            {
                foreach (var items in collection.FeatureItems.Values)
                {
                    foreach (var item in items) item.Points.Remove(point);
                    items.RemoveAll(item => item.Points.Count == 0);
                }
                foreach (var items in collection.CADFeatureItems.Values)
                {
                    items.RemoveAll(item => item.StartLine == point || item.EndLine == point);
                }
            }
            foreach (var collection in ForegroundModel.PointFeatures.Values)
            {
                collection.Points.Remove(point);
            }
            foreach (var line in ForegroundModel.GetPolyLines())
            {
                line.Nodes.Remove(point);
            }
            // Removing the node can leave a polyline with fewer than two nodes, which is then
            // dropped. Standard lines ending at the point are dropped as well.
            ForegroundModel.GetPolyLines().RemoveAll(line => line.Nodes.Count < 2);
            ForegroundModel.GetStandardLines().RemoveAll(line => line.StartPoint == point || line.EndPoint == point);
            ForegroundModel.Points.Remove(point);
            SelectedPointsList?.Remove(point);
            HighlightedPointsList?.Remove(point);

            // Marks the model as needing a save and re-renders it. The selection buffer is then
            // rebuilt from the trimmed set, which also empties the highlighted set.
            ForegroundModel.SaveRequired = true;
            ForegroundModel.RenderModel(null);
            RedrawSelectedPoints();
            (ParentView as Views.DTMView)?.UpdateView();
        }
        #endregion

        #region dispose

        /// <summary>
        /// Disposes the designer container when disposing is true, then the base scene.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: creates the component container and scales the control by font.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
