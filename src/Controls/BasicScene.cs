/*
 * Draws terrain models and overlay items into an OpenGL control. Draw, CloseScene and
 * MakeSceneCurrent switch to the UI thread and hold Program.MainForm.DrawLock. Draw clears the
 * frame and uploads the world matrix to each shader program that exists. It then calls
 * RenderModels for surfaces, triangle borders, lines, points and blocks, and draws overlays
 * (selected and highlighted points, arrows, selection polygon, temporary line, 2D markers,
 * alignment, zoom window) before swapping buffers. RedrawSelectedPoints and
 * RedrawHighlightedPoints build vertex arrays into RenderItems, which Draw reads on the next
 * repaint. CloseScene unloads files and render items, and UpdatePointClouds runs jobs on the
 * shared WorkerPool.RenderWorker.
 */
using BELMETO.Models;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models.Rendering;
using BELMETO.Services;
using BELRORO.Services;

namespace BELRORO.Controls
{
    /// <summary>
    /// Control used for rendering a rich 3D scene using OpenGL
    /// </summary>
    public class BasicScene : BELMETOScene
    {
        /// <summary>
        /// Designer container, created in InitializeComponent and disposed in Dispose when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Models drawn by RenderModels; Draw also reads its GlobalOffset and Show flags every
        /// frame. Several methods treat ModelList[0] as the foreground model. If this is null, Draw
        /// throws at the offset step, the exception is swallowed and the cleared frame is never
        /// swapped.
        /// </summary>
        public ModelSet ModelList { get; set; }
        /// <summary>
        /// Source for RedrawSelectedPoints; Draw never reads this set directly, only the
        /// SelectedPoints render item built from it, so changes show only after
        /// RedrawSelectedPoints runs.
        /// </summary>
        public HashSet<DTMPoint> SelectedPointsList { get; set; }
        /// <summary>
        /// Source for RedrawHighlightedPoints. RedrawSelectedPoints empties this set but leaves the
        /// HighlightedPoints and DirectionArrows render items loaded until RedrawHighlightedPoints
        /// is called and unloads them.
        /// </summary>
        public HashSet<DTMPoint> HighlightedPointsList { get; set; }

		/// <summary>
		/// Default constructor
		/// </summary>
		public BasicScene()
        {
            // Creates the components container and sets font-based auto scaling.
            InitializeComponent();
        }

        /// <summary>
        /// Makes the scene's rendering context the current one, and initializes the size of the viewport
        /// </summary>
        public void MakeSceneCurrent()
        {
            // Invoke is synchronous, so a caller on another thread blocks until the UI thread has
            // run the call.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { MakeSceneCurrent(); });
                return;
            }

            // Any failure from MakeCurrent is swallowed, so the caller cannot tell whether the
            // context actually became current.
            try
            {
                //Make sure we don't try to render while the map is in the middle of being made current (i.e. shuffling stuff around in memory, while we're trying to render it)
                lock (Program.MainForm.DrawLock)
                {
                    // Holding DrawLock keeps Draw, which takes the same lock, from rendering while
                    // the context is being switched.
                    MakeCurrent();
                }
            }
            catch (Exception)
            {
                //Ignore any exceptions
            }
        }

        /// <summary>
        /// Unloads each model through the file controller, then removes every render item, all
        /// under DrawLock on the UI thread.
        /// </summary>
        public override void CloseScene()
        {
            // Marshals the whole close onto the UI thread, where the OpenGL context is used.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { CloseScene(); });
                return;
            }

            try
            {
                //Make sure we don't try to render while the map is in the middle of being closed (i.e. shuffling stuff around in memory, while we're trying to render it)
                lock (Program.MainForm.DrawLock)
                {
                    // Makes this control's context current first, so the GL objects released by
                    // the unload calls below belong to it.
                    MakeCurrent();

                    //Unbind everything to make sure it can't possibly be rendered while the data is being disposed		

                    foreach (var model in  ModelList)
                    {
                        // If the file controller declines to unload a model, the whole close stops
                        // here. Models already unloaded stay unloaded, and the remaining models
                        // and all render items are left in place.
                        var fileClosed = Program.FileController.UnloadFile(model);
                        if (fileClosed == false)
                        {
                            return;
                        }

                        // Removes the model's render data from the scene only after its file was
                        // unloaded successfully.
                        UnloadModelFromScene(model);
                    }

                    // The loop has no increment and always takes the first key, so it ends only
                    // once each UnloadRenderItem call has removed that key and RenderItems is
                    // empty.
                    for (var i1 = 0; i1 < RenderItems.Keys.Count;)
                    {
                        // RenderItems keys are cast back to RenderItemType before being passed to
                        // UnloadRenderItem.
                        UnloadRenderItem((RenderItemType) RenderItems.Keys.ElementAt(i1));
                    }
                }
            }
            catch (Exception)
            {
                //Ignore any exceptions
            }
        }

        /// <summary>
        /// Draws all objects in the scene
        /// </summary>
        public override void Draw()
        {
            // Registry, conversion or GL errors anywhere below are swallowed, so a failing frame
            // is dropped silently instead of reaching the caller.
            try
            {
                // Repaints requested from other threads are run synchronously on the UI thread.
                if (InvokeRequired)
                {
                    Invoke((MethodInvoker)delegate { Draw(); });
                    return;
                }

                //Make sure we don't try to render while the map is in the middle of being closed (i.e. shuffling stuff around in memory, while we're trying to render it)
                lock (Program.MainForm.DrawLock)
                {
                    //Always ensure the rendering context belongs to this control, no matter what else has happened
                    MakeCurrent();

                    //Get the configured 'no data' colour
                    var noDataColour =
                        System.Drawing.Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting(
                            "BELMETO", "Display Settings", "Model Background Colour")));

                    //Clear the previous rendered content
                    GL.ClearColor((float)noDataColour.R / 255f, (float)noDataColour.G / 255f, (float)noDataColour.B / 255f,
                        0.0f);
                    // The clear colour comes from the registry value "Model Background Colour",
                    // stored as an ARGB integer. Each channel is divided by 255 and alpha is
                    // forced to 0.
                    GL.Clear(ClearBufferMask.DepthBufferBit | ClearBufferMask.ColorBufferBit);

                    // In 3D the depth test uses Lequal, so a fragment at the same depth as one
                    // already drawn still passes. In 2D the depth test is off and later draws
                    // simply paint over earlier ones.
                    if (Is2D == false)
                    {
                        //Enable the depth buffer
                        GL.Enable(EnableCap.DepthTest);
                        GL.DepthFunc(DepthFunction.Lequal);
                    }
                    else
                    {
                        //Disable the depth buffer
                        GL.Disable(EnableCap.DepthTest);
                    }

                    // OffsetOrigin is refreshed from the model set each frame.
                    // RedrawSelectedPoints, RedrawHighlightedPoints and the alignment step all
                    // subtract it from coordinates.
                    OffsetOrigin = ModelList.GlobalOffset;

                    // The world matrix is converted to a float array once and shared by every
                    // shader upload below.
                    var mat = Matrix4ToArray(WorldMatrix);

                    // A program handle of 0 means that shader is missing, so its matrix upload is
                    // skipped. A program must be active before its uniform can be set, hence
                    // UseProgram comes first each time.
                    if (shaderUniformColor != 0)
                    {
                        GL.UseProgram(shaderUniformColor);
                        GL.UniformMatrix4(shaderUniformMatrixLoc, 1, false, mat);
                    }

                    // The triangle border program gets the same world matrix through its own
                    // uniform location.
                    if (shaderTriangleBorder != 0)
                    {
                        GL.UseProgram(shaderTriangleBorder);
                        GL.UniformMatrix4(shaderTriangleBorderMatrixLoc, 1, false, mat);
                    }

                    // The offset RGB program is given the matrix here as well, even though none of
                    // the draws in this method use it.
                    if (shaderOffsetRGB != 0)
                    {
                        GL.UseProgram(shaderOffsetRGB);
                        GL.UniformMatrix4(shaderOffsetRGBMatrixLoc, 1, false, mat);
                    }

                    //Always reset after using a shader
                    GL.UseProgram(0);

                    //Render the model items
                    RenderModels();

                    //Render the selected points
                    if (ModelList.ShowPoints && RenderItems.TryGetValue(RenderItemType.SelectedPoints, out var selected))
                    {
                        // Selected points are drawn only when point display is on and
                        // RedrawSelectedPoints has loaded the SelectedPoints render item.
                        GL.UseProgram(shaderUniformColor);

                        var selectedPointColour =
                            System.Drawing.Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting(
                                "BELMETO", "Display Settings", "Selected Point Colour")));

                        // Registry colours are byte channels scaled to 0–1, e.g. an R of 255
                        // becomes 1.0 and 51 becomes 0.2; alpha is fixed at 1.
                        GL.Uniform4(shaderUniformColorLoc, (float)selectedPointColour.R / 255, (float)selectedPointColour.G / 255, (float)selectedPointColour.B / 255, 1.0f);
                        // Offset is zero because RedrawSelectedPoints already subtracted
                        // OffsetOrigin from X and Y when building the vertices.
                        GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
                        // The point size comes from the "Selected Point Size" registry value,
                        // converted to an integer.
                        GL.PointSize(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Selected Point Size")));

                        GL.BindVertexArray(selected.Vao);
                        // Count is the number of points, since each vertex holds three floats.
                        GL.DrawArrays(PrimitiveType.Points, 0, selected.Count);
                    }

                    //Render the highlighted points
                    
                    if (ModelList.ShowPoints && RenderItems.TryGetValue(RenderItemType.HighlightedPoints, out var hightlighted))
                    {

                        // Highlighted points follow the same steps as selected points, with their
                        // own registry colour and size.
                        GL.UseProgram(shaderUniformColor);

                        var highlightedPointColour =
                            System.Drawing.Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting(
                                "BELMETO", "Display Settings", "Highlighted Point Colour")));

                        GL.Uniform4(shaderUniformColorLoc, (float)highlightedPointColour.R / 255, (float)highlightedPointColour.G / 255, (float)highlightedPointColour.B / 255, 1.0f);
                        GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.PointSize(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Size")));

                        GL.BindVertexArray(hightlighted.Vao);
                        GL.DrawArrays(PrimitiveType.Points, 0, hightlighted.Count);
                    }


                    //Render the direction arrows
                    if (ModelList.ShowPoints && RenderItems.TryGetValue(RenderItemType.DirectionArrows, out var directionArrow))
                    {
                        // Direction arrows use the highlighted point colour from
                        // ApplicationSettings.DTM, not from the registry.
                        GL.UseProgram(shaderUniformColor);
                        GL.Uniform4(shaderUniformColorLoc, ApplicationSettings.DTM.HighlightedPointColour.R / 255f,
                            ApplicationSettings.DTM.HighlightedPointColour.G / 255f, ApplicationSettings.DTM.HighlightedPointColour.B / 255f, 1.0f);
                        GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.LineWidth(10.0f);

                        GL.BindVertexArray(directionArrow.Vao);
                        // RedrawHighlightedPoints loads three vertices per highlighted point, so
                        // each point yields one triangle.
                        GL.DrawArrays(PrimitiveType.Triangles, 0, directionArrow.Count);
                    }

                    //Render the selection polygon
                    if (SelectionPolygon != null && RenderItems.TryGetValue(RenderItemType.SelectionPolygon, out var selectionPoly))
                    {
                        // The selection polygon is drawn as an open strip in black with alpha 0,
                        // only while SelectionPolygon is set and its render item exists.
                        GL.UseProgram(shaderUniformColor);
                        GL.Uniform4(shaderUniformColorLoc, 0.0f, 0.0f, 0.0f, 0.0f);
                        GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.LineWidth(1.0f);

                        GL.BindVertexArray(selectionPoly.Vao);
                        GL.DrawArrays(PrimitiveType.LineStrip, 0, selectionPoly.Count);
                    }


                    //Render the temp line
                    if (TempLine != null && RenderItems.TryGetValue(RenderItemType.TempLine, out var tempLine))
                    {
                        // The temporary line is drawn in its own colour, and the same vertices may
                        // then be drawn again as points.
                        GL.UseProgram(shaderUniformColor);
                        GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.Uniform4(shaderUniformColorLoc, TempLine.Color.R / 255f, TempLine.Color.G / 255f,
                            TempLine.Color.B / 255f, 1.0f);
                        GL.LineWidth(1.0f);

                        GL.BindVertexArray(tempLine.Vao);
                        GL.DrawArrays(PrimitiveType.LineStrip, 0, tempLine.Count);

                        if (ApplicationSettings.Line.ShowPoints)
                        {
                            // When UseLineColor is true the colour uniform still holds the line
                            // colour set above, so the points match the line.
                            if (!ApplicationSettings.Line.UseLineColor)
                            {
                                GL.Uniform4(shaderUniformColorLoc, ApplicationSettings.Line.PointColor.R / 255f,
                                    ApplicationSettings.Line.PointColor.G / 255f,
                                    ApplicationSettings.Line.PointColor.B / 255f, 1.0f);
                            }

                            GL.PointSize(ApplicationSettings.Line.PointSize);

                            // Reuses the VAO still bound from the line strip, so the points sit
                            // exactly on the line's vertices.
                            GL.DrawArrays(PrimitiveType.Points, 0, tempLine.Count);
                        }
                    }


                    //Render the section markers
                    if (Is2D == true && shaderCirclePoint != 0 && RenderItems.TryGetValue(RenderItemType.SectionMarkerPoint, out var renderPoint))
                    {
                        // Section markers are drawn only in 2D with the circle point program. That
                        // program gets the world matrix here because the earlier upload loop does
                        // not cover it.
                        GL.UseProgram(shaderCirclePoint);

                        GL.UniformMatrix4(shaderCirclePointMatrixLoc, 1, false, mat);
                        GL.Uniform4(shaderCirclePointColorLoc,
                            ApplicationSettings.PointCloud.Indicator2DColor.R / 255f,
                            ApplicationSettings.PointCloud.Indicator2DColor.G / 255f,
                            ApplicationSettings.PointCloud.Indicator2DColor.B / 255f, 1.0f);

                        // Divides 14 by the smaller of the width and height ratios, after dividing
                        // that ratio by the zoom ratio. E.g. an 800×600 control with 100×100
                        // bounds gives min(8, 6) = 6. A ProjectedZoom twice StartZoom turns that
                        // into 3, so the radius is 14/3 ≈ 4.67.
                        var pixelSize = 14f / (float)
                                         (Math.Min(Width / ModelBounds.Size.X, Height / ModelBounds.Size.Y) /
                                          (ProjectedZoom / StartZoom));
                        // The radius uniform set from this value is recomputed every frame, so
                        // marker size follows the current zoom.
                        GL.Uniform1(shaderCirclePointRadiusLoc, pixelSize);

                        GL.LineWidth(1.0f);

                        GL.BindVertexArray(renderPoint.Vao);
                        GL.DrawArrays(PrimitiveType.Points, 0, renderPoint.Count);
                    }

                    //Render the point indicator
                    if (Is2D == true && shaderCirclePoint != 0 && RenderItems.TryGetValue(RenderItemType.PointIndicator, out var renderPointIndicator))
                    {
                        // The point indicator uses the same program, colour and radius calculation
                        // as the section markers.
                        GL.UseProgram(shaderCirclePoint);

                        GL.UniformMatrix4(shaderCirclePointMatrixLoc, 1, false, mat);
                        GL.Uniform4(shaderCirclePointColorLoc,
                            ApplicationSettings.PointCloud.Indicator2DColor.R / 255f,
                            ApplicationSettings.PointCloud.Indicator2DColor.G / 255f,
                            ApplicationSettings.PointCloud.Indicator2DColor.B / 255f, 1.0f);

                        var pixelSize = 14f / (float)
                                         (Math.Min(Width / ModelBounds.Size.X, Height / ModelBounds.Size.Y) /
                                          (ProjectedZoom / StartZoom));
                        GL.Uniform1(shaderCirclePointRadiusLoc, pixelSize);

                        GL.LineWidth(1.0f);

                        GL.BindVertexArray(renderPointIndicator.Vao);
                        GL.DrawArrays(PrimitiveType.Points, 0, renderPointIndicator.Count);
                    }

                    // The current alignment is drawn only when alignment display is on and both
                    // the alignment and its render item exist.
                    if (ModelList.ShowAlignment && Program.FileController.CurrentAlignment != null && Program.FileController.CurrentAlignment.RenderItem != null)
                    {
                        //Render the selected alignment
                        var modelOffset = Program.FileController.CurrentAlignment.ModelOffset;

                        // An alignment without its own ModelOffset is given a default-constructed
                        // Point3D in its place.
                        if (modelOffset == null)
                        {
                            modelOffset = new Point3D();
                        }

                        if (OffsetOrigin != null)
                        {
                            // The difference between the scene origin and the alignment's offset
                            // goes to the offset uniform. E.g. OffsetOrigin (1000, 2000, 0) and
                            // ModelOffset (900, 2000, 0) give (100, 0, 0).
                            var alignmentOffset = OffsetOrigin - modelOffset;

                            Vector3 v =
#pragma warning disable 618
                                new Vector3((float)alignmentOffset.X, (float)alignmentOffset.Y,
#pragma warning restore 618
                                    (float)alignmentOffset.Z);

                            // The offset uniform is set after activating the program because
                            // uniforms apply to the active program.
                            GL.UseProgram(shaderUniformColor);
                            GL.Uniform3(shaderUniformOffsetLoc, v.X, v.Y, v.Z);
                            GL.Uniform4(shaderUniformColorLoc, ApplicationSettings.PointCloud.StringColor.R / 255f,
                                ApplicationSettings.PointCloud.StringColor.G / 255f,
                                ApplicationSettings.PointCloud.StringColor.B / 255f, 1.0f);

                            // BindOrCreateVAO reports whether a VAO is bound, and the draw happens
                            // only then. Count.FirstOrDefault gives 0, so nothing is drawn, when
                            // the count list is empty.
                            if (BindOrCreateVAO(Program.FileController.CurrentAlignment.RenderItem))
                            {
                                GL.DrawArrays(PrimitiveType.LineStrip, 0, Program.FileController.CurrentAlignment.RenderItem.Count.FirstOrDefault());
                            }
                        }
                    }

                    //Render the Zoom Window
                    if (Is2D == true && shaderUniformColor != 0 && RenderItems.TryGetValue(RenderItemType.ZoomWindow, out var zoomWindow))
                    {
                        GL.UseProgram(shaderUniformColor);
                        GL.Uniform4(shaderUniformColorLoc, 0f, 0f, 0f, 1f);
                        GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
                        GL.LineWidth(1.0f);

                        GL.BindVertexArray(zoomWindow.Vao);
                        GL.DrawArrays(PrimitiveType.LineLoop, 0, zoomWindow.Count);
                    }

                    // Presents the finished frame. Then the VAO and program are unbound so later
                    // GL work in this context starts from a clean binding.
                    SwapBuffers();

                    GL.BindVertexArray(0);
                    GL.UseProgram(0);
                }
            }
            catch (Exception)
            {
                //Ignore any exceptions
            }
        }

        /// <summary>
        /// Renders the model items
        /// </summary>
        public void RenderModels()
        {
            //Render the models
            foreach (var model in ModelList)
            {
                // Null entries in the model set are skipped. After each model the VAO is unbound.
                if (model != null)
                {
                    // A model is drawn only if it has at least one point and its show setting is
                    // enabled; a null Points list fails this test.
                    if (model.Points?.Count > 0 && model.ShowSettingsEnabled)
                    {
                        //Only visible when not a V file
                        if (!(model.Surfaces is null))
                        {
                            //Render the surface of the triangles
                            if (ModelList.ShowSurfaces && shaderUniformColor != 0)
                            {
                                // Fill pass: only contourable surfaces are filled, each with its
                                // own R, G and B, with no offset.
                                GL.UseProgram(shaderUniformColor);
                                GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
								foreach (var triangleSurface in model.Surfaces)
                                {
                                    if (triangleSurface.RenderItem != null)
                                    {
                                        if (triangleSurface.Contour == true)
                                        {
                                            if (BindOrCreateVAO(triangleSurface.RenderItem))
                                            {
                                                GL.Uniform4(shaderUniformColorLoc, triangleSurface.R / 255f, triangleSurface.G / 255f, triangleSurface.B / 255f, 1.0f);
                                                // Each surface's render item holds one block of
                                                // triangle vertices, so only the first count is
                                                // used.
                                                GL.DrawArrays(PrimitiveType.Triangles, 0, triangleSurface.RenderItem.Count.FirstOrDefault());
                                            }
                                        }
                                    }
								}
                            }

                            //Render the borders of the triangles
                            if (shaderTriangleBorder != 0)
                            {
                                // Border pass with the triangle border program, used whether or
                                // not surface filling is on.
                                GL.UseProgram(shaderTriangleBorder);

                                //Force V File to think it's 2D
                                if (Is2D == true)
                                {
                                    // In 2D the depth test is off, so no offset is needed to keep
                                    // borders visible.
                                    GL.Uniform3(shaderTriangleBorderOffsetLoc, 0f, 0f, 0f);
                                }
                                else
                                {
                                    //Need to offset it slightly so the borders aren't clipped
                                    GL.Uniform3(shaderTriangleBorderOffsetLoc, 0f, 0f, -0.01f);
                                }

                                // The colour is read with a Green ARGB string as default, used
                                // when the registry has no value for it.
                                if (ModelList.ShowTriangles)
                                {
                                    //Render the triangles which are contourable

                                    //Never reset to OpenGL default Green (255) because it could potentially clash with point cloud colours

                                    var foregroundContourableTriangleColour =
                                        System.Drawing.Color.FromArgb(
                                            Convert.ToInt32(Program.RegistryController.GetRegistrySetting(
                                                "BELMETO", "Display Settings",
                                                "Foreground Contourable Triangle Colour",
                                                System.Drawing.Color.Green.ToArgb().ToString())));
                                    GL.Uniform4(shaderUniformColorLoc, foregroundContourableTriangleColour.R / 255f,
                                        foregroundContourableTriangleColour.G / 255f,
                                        foregroundContourableTriangleColour.B / 255f, 1.0f);

                                    GL.LineWidth(1.0f);

									// Contourable surfaces are drawn again here, using the border
									// program and the single colour read above.
									foreach (var triangleSurface in model.Surfaces)
                                    {
                                        if (triangleSurface.RenderItem != null)
                                        {
                                            //Render the triangles which are contourable
                                            if (triangleSurface.Contour == true)
                                            {
                                                if (BindOrCreateVAO(triangleSurface.RenderItem))
                                                {
                                                    GL.DrawArrays(PrimitiveType.Triangles, 0, triangleSurface.RenderItem.Count.FirstOrDefault());
                                                }
                                            }
                                        }
									}
                                }

                                // Non-contourable surfaces use their own registry colour,
                                // defaulting to Blue. They are drawn only when Contour is false.
                                if (ModelList.ShowNonContourableTriangles)
                                {
                                    //Render the triangles which are NOT contourable
                                    var foregroundNonContourableTriangleColour =
                                        System.Drawing.Color.FromArgb(
                                            Convert.ToInt32(Program.RegistryController.GetRegistrySetting(
                                                "BELMETO", "Display Settings",
                                                "Foreground Non-Contourable Triangle Colour",
                                                System.Drawing.Color.Blue.ToArgb().ToString())));
                                    GL.Uniform4(shaderUniformColorLoc,
                                        foregroundNonContourableTriangleColour.R / 255f,
                                        foregroundNonContourableTriangleColour.G / 255f,
                                        foregroundNonContourableTriangleColour.B / 255f, 1.0f);
									foreach (var triangleSurface in model.Surfaces)
                                    {
                                        if (triangleSurface.RenderItem != null)
                                        {
                                            //Render the triangles which are not contourable
                                            if (triangleSurface.Contour == false)
                                            {
                                                if (BindOrCreateVAO(triangleSurface.RenderItem))
                                                {
                                                    GL.DrawArrays(PrimitiveType.Triangles, 0, triangleSurface.RenderItem.Count.FirstOrDefault());
                                                }
                                            }
                                        }
									}
                                }
                            }
                        }

                        // Lines, points and blocks are all drawn with the uniform colour program,
                        // sharing the Z offset chosen here.
                        if (shaderUniformColor != 0)
                        {
                            GL.UseProgram(shaderUniformColor);

                            //Force V File to think it's 2D
                            if (Is2D == true)
                            {
                                // In 2D the offset stays zero, as with the triangle borders.
                                GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
                            }
                            else
                            {
                                //If false, Need to offset it slightly so the lines aren't clipped
                                GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, -0.01f);
                            }

                            // Line features are drawn only when line display is on and the model
                            // has a feature dictionary.
                            if (ModelList.ShowLines && model.LineFeatures != null)
                            {
                                GL.LineWidth(1.0f);
                                foreach (var key in model.LineFeatures.Keys)
                                {
                                    LineFeatureCollection featCollection = model.LineFeatures[key];

                                    if (featCollection.RenderItem != null)
                                    {
                                        //Render the lines
                                        if (featCollection.Feature.BreakLineType == BreakLineType.BreakLine ||
                                            ApplicationSettings.DTM.ShowLineFeatures)
                                        {
                                            if (BindOrCreateVAO(featCollection.RenderItem))
                                            {
                                                GL.Uniform4(shaderUniformColorLoc, featCollection.Feature.R / 255f,
                                                    featCollection.Feature.G / 255f, featCollection.Feature.B / 255f,
                                                    1.0f);

                                                // The feature's own weight applies first, and is
                                                // replaced by its layer's line weight when LwByLayer
                                                // is set.
                                                GL.LineWidth(featCollection.Feature.LineWeight);
                                                if ((featCollection.Feature.LwByLayer))
                                                {
                                                    GL.LineWidth(model.GetLayer(featCollection.Feature.Layer).Lineweight);
                                                }

                                                // One VAO holds every strip of the feature back to
                                                // back, and Count lists their vertex counts in
                                                // order. E.g. counts [4, 3] draw vertices 0–3 and
                                                // then 4–6.
                                                var start = 0;
                                                foreach (var count in featCollection.RenderItem.Count)
                                                {
                                                    GL.DrawArrays(PrimitiveType.LineStrip, start, count);
                                                    start += count;
                                                }
                                            }
                                        }
                                    }
                                }

                                GL.LineWidth(1.0f);
                                //Render the Polylines
                                var polyLines = model.GetPolyLineCollection();
                                // Polylines share one VAO. The i-th Count entry is drawn with
                                // PolyLines[i]'s width and colour, so both lists must be in the
                                // same order and of the same length.
                                if (polyLines.RenderItem != null)
                                {
                                    if (BindOrCreateVAO(polyLines.RenderItem))
                                    {
                                        var lineCounter = 0;
                                        var start = 0;
                                        foreach (var count in polyLines.RenderItem.Count)
                                        {
                                            // Width is set per polyline, with the layer's weight
                                            // taking over when LwByLayer is set.
                                            GL.LineWidth(polyLines.PolyLines[lineCounter].Lineweight);
                                            if (polyLines.PolyLines[lineCounter].LwByLayer)
                                            {
                                                GL.LineWidth(model.GetLayer(polyLines.PolyLines[lineCounter].Layer).Lineweight);
                                            }

                                            GL.Uniform4(shaderUniformColorLoc,
                                                polyLines.PolyLines[lineCounter].Colour.R / 255f,
                                                polyLines.PolyLines[lineCounter].Colour.G / 255f,
                                                polyLines.PolyLines[lineCounter].Colour.B / 255f, 1.0f);

                                            GL.DrawArrays(PrimitiveType.LineStrip, start, count);

                                            // start moves past this strip's vertices and
                                            // lineCounter moves to the next polyline, keeping the
                                            // two lists in step.
                                            start += count;
                                            lineCounter++;
                                        }
                                    }
                                }

                                //Render the Standard Lines
                                var standardLines = model.GetStandardLineCollection();
                                // Standard lines follow the same layout as polylines: one VAO with
                                // one Count entry per entry in StandardLines.
                                if (standardLines.RenderItem != null)
                                {
                                    if (BindOrCreateVAO(standardLines.RenderItem))
                                    {
                                        var lineCounter = 0;
                                        var start = 0;
                                        foreach (var count in standardLines.RenderItem.Count)
                                        {
                                            GL.LineWidth(standardLines.StandardLines[lineCounter].Lineweight);
                                            if (standardLines.StandardLines[lineCounter].LwByLayer)
                                            {
                                                GL.LineWidth(model.GetLayer(standardLines.StandardLines[lineCounter].Layer).Lineweight);
                                            }

                                            GL.Uniform4(shaderUniformColorLoc,
                                                standardLines.StandardLines[lineCounter].Colour.R / 255f,
                                                standardLines.StandardLines[lineCounter].Colour.G / 255f,
                                                standardLines.StandardLines[lineCounter].Colour.B / 255f, 1.0f);

                                            GL.DrawArrays(PrimitiveType.LineStrip, start, count);

                                            start += count;
                                            lineCounter += 1;
                                        }
                                    }
                                }
                            }

                            // Points and blocks are drawn only when point display is on.
                            if (ModelList.ShowPoints)
                            {
                                //Render the points
                                if (model.AllPointsRenderItem != null)
                                {
                                    // The colour and size of all model points come from the
                                    // registry settings "Model Point Colour" and "Model Point
                                    // Size".
                                    if (BindOrCreateVAO(model.AllPointsRenderItem))
                                    {
                                        var modelPointColour =
                                            System.Drawing.Color.FromArgb(
                                                Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO",
                                                    "Display Settings", "Model Point Colour")));
                                        GL.Uniform4(shaderUniformColorLoc, modelPointColour.R / 255f,
                                            modelPointColour.G / 255f, modelPointColour.B / 255f, 1.0f);
                                        GL.PointSize(Convert.ToInt32(Program.RegistryController.GetRegistrySetting(
                                            "BELMETO", "Display Settings", "Model Point Size")));

                                        // Count[0] is the whole point count, so this render item
                                        // must hold at least one count entry.
                                        GL.DrawArrays(PrimitiveType.Points, 0, model.AllPointsRenderItem.Count[0]);
                                    }
                                }

                                // Blocks are drawn only when block display is also enabled.
                                if (ModelList.ShowBlocks == true)
                                {
                                    //Render the blocks
                                    var blocks = model.GetBlockCollection();
                                    if (blocks.RenderItem != null)
                                    {
                                        if (BindOrCreateVAO(blocks.RenderItem))
                                        {
                                            GL.LineWidth(1.0f);
                                            // Every line of every block definition used by each
                                            // insert takes two vertices in the shared buffer, in
                                            // the order walked here.
                                            var start = 0;

                                            foreach (var blockInsert in model.GetListOfAllBlockInsertsUsed())
                                            {
                                                foreach (BlockLine blockLines in
                                                    blocks.BlockDefinitions[blockInsert.BlockDefinitionHandle]
                                                        .BlockLines)
                                                {
                                                    var count = 2;
                                                    // Lines on a layer whose Draw flag is off are
                                                    // skipped, but start still advances by 2. E.g. an
                                                    // insert with 3 lines on a hidden layer moves the
                                                    // next insert's first line to start 6.
                                                    if (model.GetLayer(blockInsert.Layer).Draw == true)
                                                    {
                                                        GL.Uniform4(shaderUniformColorLoc, blockInsert.Colour.R / 255f,
                                                            blockInsert.Colour.G / 255f, blockInsert.Colour.B / 255f,
                                                            1.0f);
                                                        GL.DrawArrays(PrimitiveType.LineStrip, start, count);
                                                    }

                                                    start += count;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Unbinds the VAO after each model so no binding carries over to the next one or
                // to the overlays.
                GL.BindVertexArray(0);
            }
        }

        /// <summary>
        /// Forces an update of all of the point cloud render status
        /// </summary>
        public override void UpdatePointClouds(double spacing, Bounds visibleArea)
        {
            // Only one job may run on the shared worker. A running job is asked to cancel, and
            // Application.DoEvents keeps window messages flowing until IsBusy clears.
            while (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();

                //Wait for the worker to complete
                while (WorkerPool.RenderWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }

            // The job only reads Program.FileController.BackgroundModels and discards the result.
            WorkerPool.RenderWorkerDoWork =
                delegate(object sender, DoWorkEventArgs e)
                {
                    //Get the models to render
                    _ = Program.FileController.BackgroundModels;
                };

            // The completion handler removes both delegates from the worker, so the next call
            // starts with only its own handlers attached.
            WorkerPool.RenderWorkerCompleted =
                delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                    WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                    WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;

                    // Under CloseLock the repaint is skipped if the main form is closed or the job
                    // was cancelled.
                    lock (Program.MainForm.CloseLock)
                    {
                        //Break if the form is closing, or the form has been disposed
                        if (Program.MainForm.IsClosed || e.Cancelled == true)
                        {
                            return;
                        }

                        Invalidate();
                    }
                };

            // The delegates are kept in WorkerPool fields so the completion handler can remove
            // exactly the ones added here.
            WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
            WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
            WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Forces an update of all of the point cloud render status
        /// </summary>
        public override void UpdatePointClouds(double distance, int width, Point3D cameraPos)
        {
            // Uses the same cancel-and-wait step as the other overload before reusing the shared
            // worker.
            while (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();

                //Wait for the worker to complete
                while (WorkerPool.RenderWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }

            // The job walks BackgroundModels, when the property is not null, without changing any
            // of them.
            WorkerPool.RenderWorkerDoWork =
                delegate(object sender, DoWorkEventArgs e)
                {
                    if (Program.FileController.BackgroundModels != null)
                    {
                        foreach (var model in Program.FileController.BackgroundModels)
                        {
                            //never reduce the point density
                        }
                    }
                };

            WorkerPool.RenderWorkerCompleted =
                delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                    // Detaches both handlers so they do not run again on a later job.
                    WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                    WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;

                    // CloseLock and the closed or cancelled check guard the repaint, as in the
                    // other overload.
                    lock (Program.MainForm.CloseLock)
                    {
                        //Break if the form is closing, or the form has been disposed
                        if (Program.MainForm.IsClosed || e.Cancelled == true)
                        {
                            return;
                        }

                        Invalidate();
                    }
                };

            // Attaches the new handlers and then starts the worker.
            WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
            WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
            WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Finds the model point closest to the given 2D point
        /// </summary>
        /// <returns>A point whether from the cloud or one of the models</returns>
        public override Point3D FindClosestModelPoint(Point2D point)
        {
            // Only the first model in the set is searched. The base search is used when that entry
            // is null.
            if (ModelList[0] != null)
	        {
                return ModelList[0].GetClosestPoint(point, false, true, true);
	        }
            return base.FindClosestModelPoint(point);
        }

        /// <summary>
        /// Finds the model point closest to the given ray
        /// </summary>
        /// <returns>A point whether from the cloud or one of the models</returns>
        public override Point3D FindClosestModelPoint(Ray ray)
        {
            // Ray search follows the same rule: the first model when present, otherwise the base
            // implementation.
            if (ModelList[0] != null)
            {
	            return ModelList[0].GetClosestPoint(ray, true);
            }
            return base.FindClosestModelPoint(ray);
        }

        /// <summary>
        /// Rebuilds the SelectedPoints render item from SelectedPointsList and repaints.
        /// </summary>
        public void RedrawSelectedPoints()
        {
            // Clearing the highlights here does not unload their render items; a later
            // RedrawHighlightedPoints call does that.
            if (HighlightedPointsList != null)
            {
                HighlightedPointsList.Clear();
            }
            // A null or empty selection unloads the render item, so Draw stops showing selected
            // points.
            if (SelectedPointsList is { Count: > 0 })
            {
                //Get all of the selected points into a single array, ready for rendering
                var offset = OffsetOrigin;
                var countSelected = SelectedPointsList.Count;
                // Three floats per point. X and Y are shifted by OffsetOrigin and Z is left as is.
                // E.g. (1050.5, 2010, 12) with offset (1000, 2000) becomes (50.5, 10, 12), keeping
                // values small enough to hold their precision as floats.
                var selectedPoints = new float[countSelected * 3];
                var count = 0;

                foreach (var point in SelectedPointsList)
                {
                    selectedPoints[count++] = (float) (point.X - offset.X);
                    selectedPoints[count++] = (float) (point.Y - offset.Y);
                    selectedPoints[count++] = (float) (point.Z);
                }

                //Bind everything and create the render item
                LoadRenderItem(RenderItemType.SelectedPoints, countSelected, selectedPoints, null);
            }
            else
            {
                // Unloading, like loading, is followed by Invalidate, so the next Draw reflects
                // the change.
                UnloadRenderItem(RenderItemType.SelectedPoints);
            }
            Invalidate();

        }

        /// <summary>
        /// Rebuilds the HighlightedPoints and DirectionArrows render items from
        /// HighlightedPointsList and repaints.
        /// </summary>
        public void RedrawHighlightedPoints()
        {
            // With a null set it returns before unloading or repainting, so any items already
            // loaded stay on screen.
            if (HighlightedPointsList == null)
            {
                return;
            }
            if (HighlightedPointsList is { Count: > 0 })
            {
                //Get all of the highlighted points into a single array, ready for rendering
                var offset = OffsetOrigin;
                var countHighlighted = HighlightedPointsList.Count;
                var highlightedPoints = new float[countHighlighted * 3];
                var count = 0;

                foreach (var point in HighlightedPointsList)
                {
                    highlightedPoints[count++] = (float) (point.X - offset.X);
                    highlightedPoints[count++] = (float) (point.Y - offset.Y);
                    highlightedPoints[count++] = (float) (point.Z);
                }

                //Bind everything and create the render item
                LoadRenderItem(RenderItemType.HighlightedPoints, countHighlighted, highlightedPoints, null);

                // Each highlighted point adds three arrow vertices, and the vertex count given to
                // LoadRenderItem is this number.
                var arrowPoints = HighlightedPointsList.Count * 3;
                var arrowCount = new float[arrowPoints * 9];
                var directionArrows = arrowCount;
                count = 0;

                foreach (var point in HighlightedPointsList)
                {
                    // The two wing bearings are HighlightBearing plus and minus the same fixed
                    // angle. The first is wrapped by 2π when it passes π, the second only when it
                    // passes 2π.
                    var bearing = point.HighlightBearing + 2.670353755551324;
                    if (bearing > Math.PI)
                    {
                        bearing -= Math.PI * 2;
                    }

                    // Trig.PRC gives each wing vertex from the point, its bearing and the values
                    // 0.5 and 1.
                    var p1 = Trig.PRC(point.X, point.Y, bearing, 0.5, 1);
                    bearing = point.HighlightBearing - 2.670353755551324;
                    if (bearing > Math.PI * 2)
                    {
                        bearing -= Math.PI * 2;
                    }

                    var p2 = Trig.PRC(point.X, point.Y, bearing, 0.5, 1);

                    // Each arrow is stored as one triangle: first wing, the point itself, second
                    // wing. All three share the point's Z, with X and Y shifted by OffsetOrigin.
                    directionArrows[count++] = (float) (p1.X - offset.X);
                    directionArrows[count++] = (float) (p1.Y - offset.Y);
                    directionArrows[count++] = (float) (point.Z);

                    directionArrows[count++] = (float) (point.X - offset.X);
                    directionArrows[count++] = (float) (point.Y - offset.Y);
                    directionArrows[count++] = (float) (point.Z);

                    directionArrows[count++] = (float) (p2.X - offset.X);
                    directionArrows[count++] = (float) (p2.Y - offset.Y);
                    directionArrows[count++] = (float) (point.Z);

                }

                LoadRenderItem(RenderItemType.DirectionArrows, arrowPoints, directionArrows, null);
            }
            else
            {
                // When the set is empty both the points and their arrows are removed together, so
                // no arrows are left without a point.
                UnloadRenderItem(RenderItemType.HighlightedPoints);
                UnloadRenderItem(RenderItemType.DirectionArrows);
            }

            Invalidate();

        }

        /// <summary>
        /// Renders every model against the first model's ModelOffset, so all models share one
        /// origin.
        /// </summary>
        public void UpdateForegroundModel()
        {
            var modelOffset = ModelList[0].ModelOffset;
            foreach (var model in ModelList)
            {
                GeometryExtensionMethods.RenderModel(model, modelOffset);
            }
        }

        public override void AddPoint(MouseEventArgs e)
        {

        }


        /// <summary>
        /// Adds additional triangles inside a polyline destructively to the model and renders it.
        /// When the points property is altered this needs to be called again!!
        /// Inits the model, sets triangle surface
        /// </summary>
        public void TriangulateInsideofPolygon(List<DTMPoint> edgeOutline)
        {
            // Fills holes inside a polygon by triangulating copies of its outline points. Only new
            // triangles whose centre falls outside every existing triangle of the first model are
            // added to it.
            if (ModelList[0] != null)
	        {
                // Nothing changes unless the first model already has at least one triangle.
                if ((ModelList[0].Triangles != null) && (ModelList[0].Triangles.Count > 0))
                {
                    ModelList[0].RenderModel(null);
                    // A temporary DTM holds deep copies of the outline points, so triangulating it
                    // leaves the caller's points untouched.
                    var newTriangles = new DTM();

                    foreach (var point in edgeOutline)
                    {
                        newTriangles.Points.Add(point.DeepCopy());
                    }

                    newTriangles.TriangulateModel(false, null, null);

                    var triangleSurface = new TriangleSurface();
                    // Whatever was created above is replaced, and the new triangles are assigned
                    // to surface 1 of the first model.
                    triangleSurface = ModelList[0].GetSurface(1); // by default there will always be one surface.

                    foreach (var newTriangle in newTriangles.Triangles)
                    {
                        var centre = BELMETO.Maths.Triangle.TriangleCentre(newTriangle.Point1.X, newTriangle.Point1.Y,
                            newTriangle.Point2.X, newTriangle.Point2.Y, newTriangle.Point3.X, newTriangle.Point3.Y);
                        // The centre test decides overlap: a new triangle whose centre lies in an
                        // existing triangle is dropped, keeping existing triangles as they are.
                        var findTriangleResult = ModelList[0].FindTriangle(centre.X, centre.Y, null);

                        if (findTriangleResult == null)
                        {
                            // Each vertex is matched against, or added to, the model's point
                            // dictionary with the "Default" code, so new triangles share point
                            // objects with the model.
                            var point1 = ModelList[0].MatchPointFromPointsDictionary(newTriangle.Point1.X,
                                newTriangle.Point1.Y, newTriangle.Point1.Z, false, "Default", true);
                            var point2 = ModelList[0].MatchPointFromPointsDictionary(newTriangle.Point2.X,
                                newTriangle.Point2.Y, newTriangle.Point2.Z, false, "Default", true);
                            var point3 = ModelList[0].MatchPointFromPointsDictionary(newTriangle.Point3.X,
                                newTriangle.Point3.Y, newTriangle.Point3.Z, false, "Default", true);

                            // If any of the three vertices fails to match, a message box is shown
                            // and only that triangle is skipped; the loop carries on.
                            if (point1 == null | point2 == null | point3 == null)
                            {
                                MessageBox.Show(
                                    "Error trying to match point from points dictionary. Method: TriangulateInsideofPolygon");
                                continue;
                            }

                            var triangle = new BELMETO.Models.Triangle(triangleSurface, point1, point2, point3);
                            ModelList[0].Triangles.Add(triangle);
                        }
                    }

                    // The model is rendered and initialised again after the additions so its
                    // render data and internal state include the new triangles.
                    ModelList[0].RenderModel(null);
                    ModelList[0].InitModel();

                    newTriangles = new DTM();
                }
	        }
            Invalidate();

            // Resets the cursor even when nothing was triangulated.
            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose, then the base
            // control disposes itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: creates the container released in Dispose and scales the control by
        /// font.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
