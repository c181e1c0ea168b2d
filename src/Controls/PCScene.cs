using System;
using System.ComponentModel;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Services;
using BELRORO;
using BELRORO.Properties;
using BELRORO.Services;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BELRORO.Controls
{
    /// <summary>
    /// Adds this scene's own four shader programs and the octree it draws to the base scene. The
    /// uniform-colour, triangle-border, offset and circle-point programs, RenderItems, the camera
    /// fields and the GL context are used here but are not declared in this class.
    /// </summary>
    public class PCScene : BELMETOScene
    {
        /// <summary>
        /// Program handle for per-vertex RGB colour, used for the cloud, the terrain and the
        /// section markers. A value of 0 means the program was not built, and each draw here that
        /// uses it checks for 0 first.
        /// </summary>
        private protected uint shaderRGB;
        /// <summary>
        /// Uniform locations are read once in InitializeShaders and belong to the handle read with
        /// them. Draw uploads the world matrix through each MatrixLoc field on every frame.
        /// </summary>
        private protected int shaderRGBMatrixLoc;
        private protected uint shaderRGBA;
        private protected int shaderRGBAMatrixLoc;
        private protected uint shader2DRGB;
        private protected int shader2DRGBMatrixLoc;
        /// <summary>
        /// Program used by RenderForeground when the cloud is clipped to the live section box. It
        /// is the only program here that is built with a geometry stage.
        /// </summary>
        private protected uint shaderClippingRGB;
        private protected int shaderClippingRGBMatrixLoc;
        /// <summary>
        /// Locations for the four corners of the clip box. Each corner is sent as an X,Y pair
        /// shifted by the cloud's tight-bounds centre.
        /// </summary>
        private protected int shaderClippingRGBPoly1Loc;
        private protected int shaderClippingRGBPoly2Loc;
        private protected int shaderClippingRGBPoly3Loc;
        private protected int shaderClippingRGBPoly4Loc;
        /// <summary>
        /// Locations for the clip box's min and max corners. X and Y are shifted like the corners,
        /// and Z stays absolute.
        /// </summary>
        private protected int shaderClippingRGBMinZLoc;
        private protected int shaderClippingRGBMaxZLoc;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The octree this scene draws. InitializeBounds replaces it with the view's current
        /// octree. While it is null, cloud drawing, reloads and debounced reload requests all do
        /// nothing.
        /// </summary>
        public BELMETO.Models.Octree ForegroundModel { get; set; }

        /// <summary>
        /// Source list for the FilteredPoints render item. It only reaches the GPU through
        /// RedrawFilteredPoints, after zone filtering.
        /// </summary>
        public List<BELMETO.Models.CloudPoint> FilteredPoints { get; set; }

        /// <summary>
        /// Source list for the SelectedPoints render item. It only reaches the GPU through
        /// RedrawSelectedPoints, after zone filtering.
        /// </summary>
        public List<BELMETO.Models.CloudPoint> SelectedPoints { get; set; }

        /// <summary>
        /// Running total that each Redraw method adds to when asked to count points. Nothing in
        /// this class resets it.
        /// </summary>
        public long PointsCount { get; set; }

        /// <summary>
        /// Only the designer setup runs here. Shaders are built later, when InitializeShaders is
        /// called directly or from OnHandleCreated.
        /// </summary>
        public PCScene()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Frees the model's nodes for this scene and every render item, with this scene's context
        /// current and under DrawLock. Any exception is swallowed, which stops freeing at that
        /// point and leaves the remaining items in place.
        /// </summary>
        public override void CloseScene()
        {
            // When called from another thread, the method reruns itself synchronously on the UI
            // thread, which owns the GL context, and returns without doing the work here.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CloseScene));
                return;
            }
            try
            {
                lock (Program.MainForm.DrawLock)
                {
                    MakeCurrent();
                    UnloadModelFromScene(ForegroundModel);
                    // The index stays 0 and each pass removes the first key, so the loop ends when
                    // the dictionary is empty. Removing entries inside a foreach over Keys would
                    // throw, because the collection changes during enumeration.
                    for (int index = 0; index < RenderItems.Keys.Count;)
                    {
                        RenderItemType item = RenderItems.Keys.ElementAt(index);
                        DeleteRenderItem(RenderItems[item]);
                        RenderItems.Remove(item);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws one frame in a fixed order: clear, world matrix to each built program, terrain,
        /// cloud, alignment string, tunnel shape, section markers, drawn geometry, selection
        /// polygon, temporary line, point indicator, selected points, zoom window, then swap. Later
        /// items cover earlier ones where depth allows. In 2D, depth testing is off, so order alone
        /// decides what shows. Any exception is swallowed, so a failing frame is never swapped onto
        /// the screen.
        /// </summary>
        public override void Draw()
        {
            try
            {
                // Off the UI thread, Invoke blocks the caller until the UI thread has drawn the
                // frame.
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(Draw));
                }
                else
                {
                    // DrawLock keeps this frame from interleaving with shader setup, scene
                    // closing, or any other GL work that takes the same lock.
                    lock (Program.MainForm.DrawLock)
                    {
                        MakeCurrent();
                        Color backgroundColor = ApplicationSettings.PointCloud.GetBackgroundColor(Type);
                        // Each channel is divided by 255 into the 0–1 range GL expects. For
                        // example, a channel of 128 becomes about 0.502.
                        GL.ClearColor(backgroundColor.R / (float)byte.MaxValue, backgroundColor.G / (float)byte.MaxValue, backgroundColor.B / (float)byte.MaxValue, 1f);
                        GL.Clear(ClearBufferMask.DepthBufferBit | ClearBufferMask.ColorBufferBit);
                        // In plan every item lies in one layer, so depth testing is off and draw
                        // order wins. In 3D, Lequal lets a later draw at exactly the same depth
                        // still pass.
                        if (Is2D)
                        {
                            GL.Disable(EnableCap.DepthTest);
                        }
                        else
                        {
                            GL.Enable(EnableCap.DepthTest);
                            GL.DepthFunc(DepthFunction.Lequal);
                        }
                        int pointSize = ApplicationSettings.PointCloud.GetPointSize(Type);
                        // The same world matrix goes to every built program now, so the draws
                        // below only need to bind a program. A handle of 0 is skipped, so a
                        // program that was never built gets no uniform call.
                        float[] array = BELMETOScene.Matrix4ToArray(WorldMatrix);
                        if (shaderUniformColor != 0U)
                        {
                            GL.UseProgram(shaderUniformColor);
                            GL.UniformMatrix4(shaderUniformMatrixLoc, 1, false, array);
                        }
                        if (shaderTriangleBorder != 0U)
                        {
                            GL.UseProgram(shaderTriangleBorder);
                            GL.UniformMatrix4(shaderTriangleBorderMatrixLoc, 1, false, array);
                        }
                        if (shaderOffsetRGB != 0U)
                        {
                            GL.UseProgram(shaderOffsetRGB);
                            GL.UniformMatrix4(shaderOffsetRGBMatrixLoc, 1, false, array);
                        }
                        if (shaderClippingRGB != 0U)
                        {
                            GL.UseProgram(shaderClippingRGB);
                            GL.UniformMatrix4(shaderClippingRGBMatrixLoc, 1, false, array);
                        }
                        if (shaderRGB != 0U)
                        {
                            GL.UseProgram(shaderRGB);
                            GL.UniformMatrix4(shaderRGBMatrixLoc, 1, false, array);
                        }
                        if (shaderRGBA != 0U)
                        {
                            GL.UseProgram(shaderRGBA);
                            GL.UniformMatrix4(shaderRGBAMatrixLoc, 1, false, array);
                        }
                        GL.UseProgram(0);
                        // A background terrain model goes first, so in plan the cloud shows over it.
                        if (shaderRGB != 0U && RenderItems.TryGetValue(RenderItemType.BackgroundModel, out RenderItem terrain))
                        {
                            GL.UseProgram(shaderRGB);
                            GL.BindVertexArray(terrain.Vao);
                            GL.DrawArrays(PrimitiveType.Triangles, 0, terrain.Count);
                        }
                        if (ApplicationSettings.PointCloud.GetShowPointCloud(Type))
                            RenderForeground();
                        // The string needs its Show setting, a current alignment and that
                        // alignment's render item. Nothing is drawn while OffsetOrigin is null.
                        if (ApplicationSettings.PointCloud.GetShowString(Type) && Program.FileController.CurrentAlignment != null && Program.FileController.CurrentAlignment.RenderItem != null)
                        {
                            // The shader offset is OffsetOrigin minus the string's ModelOffset, or
                            // minus (0,0,0) when the string has none. For example, (1000, 2000,
                            // 50) less (900, 1900, 0) gives (100, 100, 50).
                            Point3D point3D = Program.FileController.CurrentAlignment.ModelOffset ?? new Point3D();
                            if (OffsetOrigin != null)
                            {
                                Point3D offset = OffsetOrigin - point3D;
                                Vector3 vector3 = new Vector3((float)offset.X, (float)offset.Y, (float)offset.Z);
                                GL.UseProgram(shaderUniformColor);
                                GL.Uniform3(shaderUniformOffsetLoc, vector3.X, vector3.Y, vector3.Z);
                                Color stringColor = ApplicationSettings.PointCloud.StringColor;
                                GL.Uniform4(shaderUniformColorLoc, stringColor.R / (float)byte.MaxValue, stringColor.G / (float)byte.MaxValue, stringColor.B / (float)byte.MaxValue, 1f);
                                // If BindOrCreateVAO returns false, the draw is skipped. Only the
                                // first entry of the item's Count is used as the strip length.
                                if (BindOrCreateVAO(Program.FileController.CurrentAlignment.RenderItem))
                                    GL.DrawArrays(PrimitiveType.LineStrip, 0, Program.FileController.CurrentAlignment.RenderItem.Count.FirstOrDefault());
                            }
                        }
                        // The tunnel shape: its rings when intervals are shown, then its mesh
                        // blended in the shape colour at the shape opacity (100, 75, 50 or 25
                        // percent), without writing depth so the far side shows through.
                        if (ApplicationSettings.PointCloud.GetShowShape(Type))
                        {
                            // Rings and mesh both use the uniform-colour program with a zero
                            // offset, each with its own colour.
                            GL.UseProgram(shaderUniformColor);
                            GL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                            Color intervalColor = ApplicationSettings.Tunnel.IntervalColor;
                            Color shapeColor = ApplicationSettings.Tunnel.ShapeColor;
                            if (ApplicationSettings.Tunnel.ShowIntervals && RenderItems.TryGetValue(RenderItemType.TunnelShapeIntervals, out RenderItem rings))
                            {
                                GL.Uniform4(shaderUniformColorLoc, intervalColor.R / (float)byte.MaxValue, intervalColor.G / (float)byte.MaxValue, intervalColor.B / (float)byte.MaxValue, 1f);
                                GL.LineWidth(2f);
                                GL.BindVertexArray(rings.Vao);
                                GL.DrawArrays(PrimitiveType.Lines, 0, rings.Count);
                            }
                            if (RenderItems.TryGetValue(RenderItemType.TunnelShape, out RenderItem mesh))
                            {
                                // Alpha is 1 − 0.25 × the opacity value, so a value of 0 gives 1.0
                                // and a value of 3 gives 0.25.
                                GL.Uniform4(shaderUniformColorLoc, shapeColor.R / (float)byte.MaxValue, shapeColor.G / (float)byte.MaxValue, shapeColor.B / (float)byte.MaxValue, (float)(1 - 0.25 * (int)ApplicationSettings.Tunnel.ShapeOpacity));
                                GL.Enable(EnableCap.Blend);
                                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
                                // Depth writes are turned back on straight after the mesh. With
                                // the mask off, later draws would not write depth, and the next
                                // frame's depth clear would leave the buffer untouched.
                                GL.DepthMask(false);
                                GL.BindVertexArray(mesh.Vao);
                                GL.DrawArrays(PrimitiveType.Triangles, 0, mesh.Count);
                                GL.DepthMask(true);
                                GL.Disable(EnableCap.Blend);
                            }
                        }
                        // The outlines of the sections taken at chainages, in plan only.
                        if (Is2D && shaderRGB != 0U && ApplicationSettings.PointCloud.GetShowSectionMarkers(Type) && RenderItems.TryGetValue(RenderItemType.SectionBounds, out RenderItem markers))
                        {
                            GL.UseProgram(shaderRGB);
                            GL.LineWidth(1f);
                            GL.BindVertexArray(markers.Vao);
                            GL.DrawArrays(PrimitiveType.Lines, 0, markers.Count);
                        }
                        // Lines, coded points and zones from the view's geometry are drawn after
                        // the shape and markers and before the interactive overlays.
                        RenderGeometry();
                        // The polygon being drawn for a selection is shown as an open black strip
                        // with no offset. FinalizePolygonSelection clears it.
                        if (SelectionPolygon != null && RenderItems.TryGetValue(RenderItemType.SelectionPolygon, out RenderItem renderItem1))
                        {
                            GL.UseProgram(shaderUniformColor);
                            GL.Uniform4(shaderUniformColorLoc, 0.0f, 0.0f, 0.0f, 0.0f);
                            GL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                            GL.LineWidth(1f);
                            GL.BindVertexArray(renderItem1.Vao);
                            GL.DrawArrays(PrimitiveType.LineStrip, 0, renderItem1.Count);
                        }
                        // The temporary line is drawn in its own colour. When lines show points,
                        // the same buffer is drawn again as points, in the point colour unless
                        // UseLineColor is set.
                        if (TempLine != null && RenderItems.TryGetValue(RenderItemType.TempLine, out RenderItem renderItem2))
                        {
                            GL.UseProgram(shaderUniformColor);
                            GL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                            GL.Uniform4(shaderUniformColorLoc, TempLine.Color.R / (float)byte.MaxValue, TempLine.Color.G / (float)byte.MaxValue, TempLine.Color.B / (float)byte.MaxValue, 1f);
                            GL.LineWidth(1f);
                            GL.BindVertexArray(renderItem2.Vao);
                            GL.DrawArrays(PrimitiveType.LineStrip, 0, renderItem2.Count);
                            if (ApplicationSettings.Line.ShowPoints)
                            {
                                if (!ApplicationSettings.Line.UseLineColor)
                                    GL.Uniform4(shaderUniformColorLoc, ApplicationSettings.Line.PointColor.R / (float)byte.MaxValue, ApplicationSettings.Line.PointColor.G / (float)byte.MaxValue, ApplicationSettings.Line.PointColor.B / (float)byte.MaxValue, 1f);
                                GL.PointSize(ApplicationSettings.Line.PointSize);
                                GL.DrawArrays(PrimitiveType.Points, 0, renderItem2.Count);
                            }
                        }
                        // Only in 2D: a single point goes through the circle-point program, and
                        // its radius uniform follows the current zoom.
                        if (RenderItems.TryGetValue(RenderItemType.PointIndicator, out RenderItem renderItem3) && Is2D && shaderCirclePoint != 0U)
                        {
                            GL.UseProgram(shaderCirclePoint);
                            GL.UniformMatrix4(shaderCirclePointMatrixLoc, 1, false, array);
                            Color indicator2Dcolor = ApplicationSettings.PointCloud.Indicator2DColor;
                            GL.Uniform4(shaderCirclePointColorLoc, indicator2Dcolor.R / (float)byte.MaxValue, indicator2Dcolor.G / (float)byte.MaxValue, indicator2Dcolor.B / (float)byte.MaxValue, 1f);
                            // The radius is 14 divided by (the smaller of Width/size X and
                            // Height/size Y, over ProjectedZoom/StartZoom). Width 800 over 400
                            // gives 2, Height 600 over 200 gives 3, so 2 is used. A zoom ratio of
                            // 0.5 turns that into 4, and the radius is 14/4 = 3.5.
                            float val1 = 14f / (float)(Math.Min(Width / ModelBounds.Size.X, Height / ModelBounds.Size.Y) / (ProjectedZoom / StartZoom));
                            GL.Uniform1(shaderCirclePointRadiusLoc, val1);
                            GL.LineWidth(1f);
                            GL.BindVertexArray(renderItem3.Vao);
                            GL.DrawArrays(PrimitiveType.Points, 0, 1);
                        }
                        // Selected points are drawn in the fixed colour (1, 0.5, 1) at size 3,
                        // over the cloud that was drawn earlier.
                        if (RenderItems.TryGetValue(RenderItemType.SelectedPoints, out RenderItem renderItem4))
                        {
                            GL.UseProgram(shaderUniformColor);
                            GL.Uniform4(shaderUniformColorLoc, 1f, 0.5f, 1f, 1f);
                            GL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                            GL.PointSize(3f);
                            GL.BindVertexArray(renderItem4.Vao);
                            GL.DrawArrays(PrimitiveType.Points, 0, renderItem4.Count);
                        }
                        // The rubber band for zoom to window, drawn as a closed black outline.
                        if (RenderItems.TryGetValue(RenderItemType.ZoomWindow, out RenderItem renderItem5))
                        {
                            GL.UseProgram(shaderUniformColor);
                            GL.Uniform4(shaderUniformColorLoc, 0.0f, 0.0f, 0.0f, 1f);
                            GL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                            GL.LineWidth(1f);
                            GL.BindVertexArray(renderItem5.Vao);
                            GL.DrawArrays(PrimitiveType.LineLoop, 0, renderItem5.Count);
                        }
                        // The frame ends with depth testing on and no program or vertex array
                        // bound, whatever the overlays left behind.
                        GL.Enable(EnableCap.DepthTest);
                        GL.BindVertexArray(0);
                        GL.UseProgram(0);
                        // The finished frame is shown.
                        SwapBuffers();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws the nodes loaded for this scene with either the clipping program or the plain RGB
        /// program. With no model, only the vertex array is unbound. With no RGB program and no
        /// clipping, it returns before drawing anything.
        /// </summary>
        private void RenderForeground()
        {
            if (ForegroundModel != null)
            {
                bool flag1 = false;
                ClippingBox clippingBox = null;
                // The clipping shader is chosen only in 3D, in LiveSection mode, with clipping
                // enabled, a two-point temporary line and a valid clipping box on the live
                // section. Otherwise the plain RGB shader is used.
                if (shaderClippingRGB != 0U && !Is2D && ApplicationSettings.Section.ClipOutsideSection && ParentView is IInterfaceMode parentView && parentView.CurrentInterfaceMode != null && parentView.CurrentInterfaceMode.Mode == Modes.InterfaceModes.LiveSection)
                {
                    // A null TempLine gives a null count, which the lifted comparison treats as
                    // not equal to 2, so clipping stays off.
                    int? pointCount = TempLine?.PointCount;
                    int num = 2;
                    if ((pointCount.GetValueOrDefault() == num & pointCount.HasValue) && ParentView is ICrossSection crossSection && (clippingBox = crossSection.SectionView?.LiveSection?.ClippingBox) != null && clippingBox.IsValid)
                        flag1 = true;
                }
                // Corners and bounds are shifted by the tight-bounds centre in X and Y only, the
                // same way node vertices are stored, and Z stays absolute. For example, corner
                // (1005, 2003) with centre (1000, 2000) is sent as (5, 3).
                if (flag1)
                {
                    GL.UseProgram(shaderClippingRGB);
                    Point3D center = ForegroundModel.TightBounds.Center;
                    GL.Uniform2(shaderClippingRGBPoly1Loc, (float)(clippingBox.Points[0].X - center.X), (float)(clippingBox.Points[0].Y - center.Y));
                    GL.Uniform2(shaderClippingRGBPoly2Loc, (float)(clippingBox.Points[1].X - center.X), (float)(clippingBox.Points[1].Y - center.Y));
                    GL.Uniform2(shaderClippingRGBPoly3Loc, (float)(clippingBox.Points[2].X - center.X), (float)(clippingBox.Points[2].Y - center.Y));
                    GL.Uniform2(shaderClippingRGBPoly4Loc, (float)(clippingBox.Points[3].X - center.X), (float)(clippingBox.Points[3].Y - center.Y));
                    GL.Uniform3(shaderClippingRGBMinZLoc, (float)(clippingBox.Bounds.Min.X - center.X), (float)(clippingBox.Bounds.Min.Y - center.Y), (float)clippingBox.Bounds.Min.Z);
                    GL.Uniform3(shaderClippingRGBMaxZLoc, (float)(clippingBox.Bounds.Max.X - center.X), (float)(clippingBox.Bounds.Max.Y - center.Y), (float)clippingBox.Bounds.Max.Z);
                }
                else
                {
                    if (shaderRGB == 0U)
                        return;
                    GL.UseProgram(shaderRGB);
                }
                // Point size is read from the settings for this scene's type on every call.
                GL.PointSize(ApplicationSettings.PointCloud.GetPointSize(Type));
                // A selection scene draws the per-node items stored under this scene in
                // SelectedSceneNodes. Other scenes draw each node's own item from SceneNodes. Both
                // dictionaries are keyed by scene, so several scenes can share one octree without
                // drawing each other's nodes.
                if (Type == SceneType.SELECTION)
                {
                    if (ForegroundModel.SelectedSceneNodes.TryGetValue(this, out List<(OctreeNode, RenderItem)> valueTupleList) && valueTupleList != null && valueTupleList.Count > 0)
                    {
                        foreach ((OctreeNode _, RenderItem Item2) in valueTupleList)
                        {
                            if (Item2 != null)
                            {
                                GL.BindVertexArray(Item2.Vao);
                                GL.DrawArrays(PrimitiveType.Points, 0, Item2.Count);
                            }
                        }
                    }
                }
                else if (ForegroundModel.SceneNodes.TryGetValue(this, out List<OctreeNode> octreeNodeList) && octreeNodeList != null && octreeNodeList.Count > 0)
                {
                    foreach (OctreeNode octreeNode in octreeNodeList)
                    {
                        // A node is skipped when it has no render item or when its vertex array
                        // can't be bound or created.
                        if (octreeNode.RenderItem != null && BindOrCreateVAO(octreeNode.RenderItem))
                            GL.DrawArrays(PrimitiveType.Points, 0, octreeNode.RenderItem.Count.FirstOrDefault());
                    }
                }
            }
            GL.BindVertexArray(0);
        }

        /// <summary>
        /// The view's lines, coded points and zones, each under its Show setting, drawn as the
        /// first commit's PointCloudScene draws them: a line in its colour, five pixels wide per
        /// unit of thickness (at least one), closed when it is a polygon, with its vertices marked
        /// in the line point colour when lines show points; a coded point (none at 0,0,0) in its
        /// feature colour or the point colour; zone borders in plan only, selection zones black
        /// and deselection zones red. X and Y are taken from the model-bounds centre, as the
        /// cloud's are.
        /// </summary>
        private void RenderGeometry()
        {
            // Nothing is drawn without the view's geometry or the uniform-colour program.
            ViewData geometry = ParentView?.Geometry;
            if (geometry == null || shaderUniformColor == 0U)
                return;
            GL.UseProgram(shaderUniformColor);
            GL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
            if (ApplicationSettings.PointCloud.GetShowLines(Type))
            {
                foreach (Line line in geometry.Lines.Where(l => l.Points != null && l.Points.Count > 0))
                {
                    // Thickness 0.2 gives 1 pixel and 0.6 gives 3 pixels. Anything at or below 0.2
                    // is held at 1.
                    GL.LineWidth((float)Math.Max(line.Thickness * 5, 1));
                    DrawVertices(line.Points, line.Color, line.IsPoly ? PrimitiveType.LineLoop : PrimitiveType.LineStrip);
                    if (ApplicationSettings.Line.ShowPoints)
                    {
                        GL.PointSize((float)ApplicationSettings.Line.PointSize);
                        DrawVertices(line.Points, ApplicationSettings.Line.UseLineColor ? line.Color : ApplicationSettings.Line.PointColor, PrimitiveType.Points);
                    }
                }
            }
            if (ApplicationSettings.PointCloud.GetShowPoints(Type))
            {
                GL.PointSize((float)ApplicationSettings.Point.PointSize);
                // Points are grouped by the colour they will be drawn in, so there is one draw per
                // colour rather than one per point. With UseFeatureColor off, every point falls
                // into a single group.
                foreach (IGrouping<Color, CodedPoint> points in geometry.Points.Where(p => p.X != 0 || p.Y != 0 || p.Z != 0).GroupBy(p => ApplicationSettings.Point.UseFeatureColor ? p.Color : ApplicationSettings.Point.PointColor))
                    DrawVertices(points, points.Key, PrimitiveType.Points);
            }
            // Zone borders are always 1 pixel wide. They are only drawn in 2D, with Z flattened to
            // 0 so they lie on the plan.
            GL.LineWidth(1f);
            // The Show setting for each zone is chosen by its IsDeselectionZone flag, not by the
            // list it came from.
            foreach (ZonePolygon zone in geometry.SelectionZones.Concat(geometry.DeselectionZones))
            {
                if (Is2D && zone?.Points != null && (zone.IsDeselectionZone ? ApplicationSettings.PointCloud.GetShowDeselectionZones(Type) : ApplicationSettings.PointCloud.GetShowSelectionZones(Type)))
                    DrawVertices(zone.Points.Select(p => new Point3D(p.X, p.Y, 0.0)), zone.IsDeselectionZone ? Color.Red : Color.Black, PrimitiveType.LineLoop);
            }
            GL.BindVertexArray(0);
        }

        /// <summary>
        /// Draws the points in one colour with the uniform-colour program bound, through a render
        /// item made for this draw only.
        /// </summary>
        private void DrawVertices(IEnumerable<Point3D> points, Color color, PrimitiveType type)
        {
            // Each point becomes three floats: X and Y less the model-bounds centre, and Z as it
            // is. For example, (1010, 2020, 5) with centre (1000, 2000) gives (10, 20, 5).
            Point3D center = ModelBounds.Center;
            float[] vertices = points.SelectMany(p => new[] { (float)(p.X - center.X), (float)(p.Y - center.Y), (float)p.Z }).ToArray();
            // An empty set returns before any render item is made, so nothing is created or
            // deleted.
            if (vertices.Length == 0)
                return;
            RenderItem item = new RenderItem();
            CreateRenderItem(item, vertices.Length / 3, vertices);
            GL.Uniform4(shaderUniformColorLoc, color.R / (float)byte.MaxValue, color.G / (float)byte.MaxValue, color.B / (float)byte.MaxValue, 1f);
            GL.BindVertexArray(item.Vao);
            GL.DrawArrays(type, 0, item.Count);
            GL.BindVertexArray(0);
            // The item exists only for this one draw. The caller's program, line width and point
            // size stay as they were set.
            DeleteRenderItem(item);
        }

        /// <summary>
        /// Reloads octree nodes for a visible area at a given point spacing on the shared render
        /// worker, then repaints. The worker and its handler fields live in WorkerPool and are
        /// shared, so the previous job is cancelled and both handlers are replaced before this job
        /// starts.
        /// </summary>
        public override void UpdatePointClouds(double spacing, Bounds visibleArea)
        {
            // Cancels the running job and pumps messages until the worker is no longer busy. The
            // caller is blocked until then.
            while (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();
                Application.DoEvents();
            }
            // Runs off the UI thread. It gathers the nodes for the area, then builds render items
            // for them unless a cancel arrives. A selection scene also passes the view's selection
            // and deselection zones.
            WorkerPool.RenderWorkerDoWork = (sender, e) => 
            {
                if (ForegroundModel != null)
                {
                    List<OctreeNode> nodesToLoad = new List<OctreeNode>();
                    GeometryExtensionMethods.FindNodesToLoad(ForegroundModel.Root, spacing, visibleArea, e, ref nodesToLoad);
                    // A cancel seen after the node search skips the build and marks the run as
                    // cancelled, so the completion handler doesn't repaint.
                    if (WorkerPool.RenderWorker.CancellationPending)
                    {
                        e.Cancel = true;
                    }
                    else if (Type == SceneType.SELECTION)
                    {
                        GeometryExtensionMethods.UpdateSelectedRenderItems(ForegroundModel, this, nodesToLoad, ParentView.Geometry.SelectionZones, ParentView.Geometry.DeselectionZones, e);
                    }
                    else
                    {
                        GeometryExtensionMethods.UpdateOriginalRenderItems(ForegroundModel, this, nodesToLoad, e);
                    }
                }
            };
            // Runs when the job ends. It detaches both handlers so the next start has only its
            // own, then repaints unless the run was cancelled or the main form has closed.
            // CloseLock keeps the closed check and Invalidate together.
            WorkerPool.RenderWorkerCompleted = (sender, e) => 
            {
                WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed || e.Cancelled)
                    {
                        return;
                    }
                    Invalidate();
                }
            };
            WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
            WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
            WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same flow as the overload above, but nodes are chosen from a camera position, a distance
        /// and a width instead of an area.
        /// </summary>
        public override void UpdatePointClouds(double distance, int width, Point3D cameraPos)
        {
            while (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();
                Application.DoEvents();
            }
            WorkerPool.RenderWorkerDoWork = (sender, e) => 
            {
                if (ForegroundModel != null)
                {
                    List<OctreeNode> nodesToLoad = new List<OctreeNode>();
                    GeometryExtensionMethods.FindNodesToLoad(ForegroundModel.Root, distance, width, cameraPos, e, ref nodesToLoad);
                    if (WorkerPool.RenderWorker.CancellationPending)
                    {
                        e.Cancel = true;
                    }
                    else if (Type == SceneType.SELECTION)
                    {
                        GeometryExtensionMethods.UpdateSelectedRenderItems(ForegroundModel, this, nodesToLoad, ParentView.Geometry.SelectionZones, ParentView.Geometry.DeselectionZones, e);
                    }
                    else
                    {
                        GeometryExtensionMethods.UpdateOriginalRenderItems(ForegroundModel, this, nodesToLoad, e);
                    }
                }
            };
            WorkerPool.RenderWorkerCompleted = (sender, e) => 
            {
                WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed || e.Cancelled)
                    {
                        return;
                    }
                    Invalidate();
                }
            };
            WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
            WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
            WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// A scene with a foreground model counts as holding clouds even before any node is loaded.
        /// </summary>
        public override bool ContainsPointClouds()
        {
            if (ForegroundModel != null)
                return true;
            return base.ContainsPointClouds();
        }

        /// <summary>
        /// After the base step, and only while a cloud is shown, the closed polygon becomes a zone
        /// of the view. Its points are copied, its bounds are worked out against ModelBounds, and
        /// it is flagged as a deselection zone when the mode is DeselectByPolygon. In every case
        /// the polygon and its render item are then dropped and the scene repaints.
        /// </summary>
        public override void FinalizePolygonSelection()
        {
            base.FinalizePolygonSelection();
            if (ForegroundModel != null)
            {
                ZonePolygon zonePolygon = new ZonePolygon();
                foreach (Point2D point in SelectionPolygon.Points)
                    zonePolygon.Points.Add(point);
                zonePolygon.CalculateBounds(ModelBounds);
                if (ParentView is IInterfaceMode parentView)
                    zonePolygon.IsDeselectionZone = parentView.CurrentInterfaceMode?.Mode == Modes.InterfaceModes.DeselectByPolygon;
                (ParentView as IPointCloudView)?.AddZoneToScene(zonePolygon);
            }
            UnloadRenderItem(RenderItemType.SelectionPolygon);
            SelectionPolygon = null;
            Invalidate();
        }

        /// <summary>
        /// Rebuilds the SelectedPoints render item from the points that survive zone filtering,
        /// coloured by this scene's colour type. If none are left, the item is unloaded instead.
        /// Positions go in one array and colours in a parallel array, three floats per point in the
        /// same order.
        /// </summary>
        public void RedrawSelectedPoints(bool countPoints = false)
        {
            if (SelectedPoints == null || SelectedPoints.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.SelectedPoints);
                Invalidate();
            }
            else
            {
                List<CloudPoint> selectedPoints = GetActiveSelectedPoints();
                if (selectedPoints == null || selectedPoints.Count <= 0)
                {
                    UnloadRenderItem(RenderItemType.SelectedPoints);
                    Invalidate();
                }
                else
                {
                    Point3D offsetOrigin = OffsetOrigin;
                    float[] array1 = new float[0];
                    float[] array2 = new float[0];
                    int r = 0;
                    int g = 0;
                    int b = 0;
                    // 255 times this factor is 1.0, so it maps a byte channel to the 0–1 range.
                    // For example, 128 gives about 0.502.
                    float num1 = 3.921569E-3f;
                    switch (ApplicationSettings.PointCloud.GetColorType(Type))
                    {
                        // Colour by height, with each point's Z placed between the model's min and
                        // max Z.
                        case ColorType.HeightMap:
                            array1 = new float[selectedPoints.Count * 3];
                            array2 = new float[selectedPoints.Count * 3];
                            double z1 = ModelBounds.Min.Z;
                            double z2 = ModelBounds.Max.Z;
                            int index3 = 0;
                            for (int index4 = 0; index4 < selectedPoints.Count; ++index4)
                            {
                                CloudPoint cloudPoint = selectedPoints[index4];
                                Conversions.GetHeightMapFromPoint(z1, z2, cloudPoint.Z, ref r, ref g, ref b);
                                // X and Y are shifted by OffsetOrigin, as the cloud's are, and Z
                                // is kept absolute. A null OffsetOrigin throws here.
                                array1[index3] = (float)(cloudPoint.X - offsetOrigin.X);
                                array2[index3++] = r * num1;
                                array1[index3] = (float)(cloudPoint.Y - offsetOrigin.Y);
                                array2[index3++] = g * num1;
                                array1[index3] = (float)cloudPoint.Z;
                                array2[index3++] = b * num1;
                            }
                            break;
                        // One grey value, worked out from the point's RGB, fills all three colour
                        // channels.
                        case ColorType.GrayScale:
                            array1 = new float[selectedPoints.Count * 3];
                            array2 = new float[selectedPoints.Count * 3];
                            int index5 = 0;
                            for (int index6 = 0; index6 < selectedPoints.Count; ++index6)
                            {
                                CloudPoint cloudPoint = selectedPoints[index6];
                                float num2 = Conversions.GetGrayScaleFromColor(cloudPoint.R, cloudPoint.G, cloudPoint.B) * num1;
                                array1[index5] = (float)(cloudPoint.X - offsetOrigin.X);
                                array2[index5++] = num2;
                                array1[index5] = (float)(cloudPoint.Y - offsetOrigin.Y);
                                array2[index5++] = num2;
                                array1[index5] = (float)cloudPoint.Z;
                                array2[index5++] = num2;
                            }
                            break;
                        // Points outside [MinIntensity, MaxIntensity] depend on OutOfRangeMode.
                        // Mode 0 keeps them in their own RGB. Mode 1 paints them in the list's
                        // first colour if too low or its last colour if too high. Any other value
                        // leaves them out. Lists are used because the final count isn't known in
                        // advance. With a range of 100–200, a point at 250 under mode 1 gets the
                        // last colour.
                        case ColorType.Intensity:
                            List<float> source1 = new List<float>();
                            List<float> source2 = new List<float>();
                            ushort num3 = 0;
                            int minIntensity = ApplicationSettings.PointCloud.IntensityConverter.MinIntensity;
                            int maxIntensity = ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity;
                            int outOfRangeMode = ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode;
                            Color color1 = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.FirstOrDefault().Item1;
                            Color color2 = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.LastOrDefault().Item2;
                            for (int index7 = 0; index7 < selectedPoints.Count; ++index7)
                            {
                                CloudPoint cloudPoint = selectedPoints[index7];
                                num3 = cloudPoint.Intensity;
                                if (num3 < minIntensity || num3 > maxIntensity)
                                {
                                    if (outOfRangeMode == 0)
                                    {
                                        source1.Add((float)(cloudPoint.X - offsetOrigin.X));
                                        source1.Add((float)(cloudPoint.Y - offsetOrigin.Y));
                                        source1.Add((float)cloudPoint.Z);
                                        source2.Add(cloudPoint.R * num1);
                                        source2.Add(cloudPoint.G * num1);
                                        source2.Add(cloudPoint.B * num1);
                                    }
                                    else if (outOfRangeMode == 1)
                                    {
                                        source1.Add((float)(cloudPoint.X - offsetOrigin.X));
                                        source1.Add((float)(cloudPoint.Y - offsetOrigin.Y));
                                        source1.Add((float)cloudPoint.Z);
                                        if (num3 < minIntensity)
                                        {
                                            source2.Add(color1.R * num1);
                                            source2.Add(color1.G * num1);
                                            source2.Add(color1.B * num1);
                                        }
                                        else
                                        {
                                            source2.Add(color2.R * num1);
                                            source2.Add(color2.G * num1);
                                            source2.Add(color2.B * num1);
                                        }
                                    }
                                }
                                else
                                {
                                    source1.Add((float)(cloudPoint.X - offsetOrigin.X));
                                    source1.Add((float)(cloudPoint.Y - offsetOrigin.Y));
                                    source1.Add((float)cloudPoint.Z);
                                    ApplicationSettings.PointCloud.IntensityConverter.GetIntensityColor(num3, ref r, ref g, ref b);
                                    source2.Add(r * num1);
                                    source2.Add(g * num1);
                                    source2.Add(b * num1);
                                }
                            }
                            array1 = source1.ToArray();
                            array2 = source2.ToArray();
                            break;
                        // RGB, and any colour type not listed, uses each point's own colour.
                        case ColorType.RGB:
                        default:
                            array1 = new float[selectedPoints.Count * 3];
                            array2 = new float[selectedPoints.Count * 3];
                            int index1 = 0;
                            for (int index2 = 0; index2 < selectedPoints.Count; ++index2)
                            {
                                CloudPoint cloudPoint = selectedPoints[index2];
                                array1[index1] = (float)(cloudPoint.X - offsetOrigin.X);
                                array2[index1++] = cloudPoint.R * num1;
                                array1[index1] = (float)(cloudPoint.Y - offsetOrigin.Y);
                                array2[index1++] = cloudPoint.G * num1;
                                array1[index1] = (float)cloudPoint.Z;
                                array2[index1++] = cloudPoint.B * num1;
                            }
                            break;
                    }
                    // The count comes from the position array, which in intensity mode can be
                    // shorter than the input list.
                    int totalPoints = array1.Length / 3;
                    // PointsCount keeps growing across calls, since nothing in this class resets
                    // it.
                    if (countPoints)
                        PointsCount += totalPoints;
                    LoadRenderItem(RenderItemType.SelectedPoints, totalPoints, array1, array2);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Keeps the selected points that are outside every selection zone whose Filtered is false
        /// and outside every deselection zone, using a 2D point-in-polygon test on X and Y. Once a
        /// point is found in a selection zone, its deselection check is skipped. Null or empty
        /// input, or missing geometry, gives an empty list. Any exception returns the points
        /// gathered so far.
        /// </summary>
        public List<CloudPoint> GetActiveSelectedPoints()
        {
            List<CloudPoint> cloudPointList = new List<CloudPoint>();
            try
            {
                // ParentView is dereferenced without a null check, so a null view throws and the
                // catch returns the empty list.
                if (SelectedPoints != null && SelectedPoints.Count > 0 && ParentView.Geometry != null)
                {
                    foreach (CloudPoint selectedPoint in SelectedPoints)
                    {
                        bool flag = true;
                        foreach (ZonePolygon selectionZone in ParentView.Geometry.SelectionZones)
                        {
                            if (!selectionZone.Filtered && selectionZone.InPoly2D(selectedPoint.X, selectedPoint.Y))
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (flag)
                        {
                            foreach (ZonePolygon deselectionZone in ParentView.Geometry.DeselectionZones)
                            {
                                if (deselectionZone.InPoly2D(selectedPoint.X, selectedPoint.Y))
                                {
                                    flag = false;
                                    break;
                                }
                            }
                            if (flag)
                                cloudPointList.Add(selectedPoint);
                        }
                    }
                }
                return cloudPointList;
            }
            catch
            {
                return cloudPointList;
            }
        }

        /// <summary>
        /// Applies the same zone rules as GetActiveSelectedPoints to FilteredPoints. Here a null
        /// ParentView is tested up front instead of being caught.
        /// </summary>
        public List<CloudPoint> GetActiveFilteredPoints()
        {
            List<CloudPoint> cloudPointList = new List<CloudPoint>();
            try
            {
                if (FilteredPoints != null && FilteredPoints.Count > 0 && ParentView?.Geometry != null)
                {
                    foreach (CloudPoint filteredPoint in FilteredPoints)
                    {
                        bool flag = true;
                        foreach (ZonePolygon selectionZone in ParentView.Geometry.SelectionZones)
                        {
                            if (!selectionZone.Filtered && selectionZone.InPoly2D(filteredPoint.X, filteredPoint.Y))
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (flag)
                        {
                            foreach (ZonePolygon deselectionZone in ParentView.Geometry.DeselectionZones)
                            {
                                if (deselectionZone.InPoly2D(filteredPoint.X, filteredPoint.Y))
                                {
                                    flag = false;
                                    break;
                                }
                            }
                            if (flag)
                                cloudPointList.Add(filteredPoint);
                        }
                    }
                }
                return cloudPointList;
            }
            catch
            {
                return cloudPointList;
            }
        }

        /// <summary>
        /// Builds the FilteredPoints render item the same way RedrawSelectedPoints builds its item,
        /// from the zone-filtered FilteredPoints. If none are left, the item is unloaded instead.
        /// </summary>
        public void RedrawFilteredPoints(bool countPoints = false)
        {
            if (FilteredPoints == null || FilteredPoints.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.FilteredPoints);
                Invalidate();
            }
            else
            {
                List<CloudPoint> filteredPoints = GetActiveFilteredPoints();
                if (filteredPoints == null || filteredPoints.Count <= 0)
                {
                    UnloadRenderItem(RenderItemType.FilteredPoints);
                    Invalidate();
                }
                else
                {
                    Point3D offsetOrigin = OffsetOrigin;
                    float[] array1 = new float[0];
                    float[] array2 = new float[0];
                    int r = 0;
                    int g = 0;
                    int b = 0;
                    float num1 = 3.921569E-3f;
                    switch (ApplicationSettings.PointCloud.GetColorType(Type))
                    {
                        case ColorType.HeightMap:
                            array1 = new float[filteredPoints.Count * 3];
                            array2 = new float[filteredPoints.Count * 3];
                            double z1 = ModelBounds.Min.Z;
                            double z2 = ModelBounds.Max.Z;
                            int index3 = 0;
                            for (int index4 = 0; index4 < filteredPoints.Count; ++index4)
                            {
                                CloudPoint cloudPoint = filteredPoints[index4];
                                Conversions.GetHeightMapFromPoint(z1, z2, cloudPoint.Z, ref r, ref g, ref b);
                                array1[index3] = (float)(cloudPoint.X - offsetOrigin.X);
                                array2[index3++] = r * num1;
                                array1[index3] = (float)(cloudPoint.Y - offsetOrigin.Y);
                                array2[index3++] = g * num1;
                                array1[index3] = (float)cloudPoint.Z;
                                array2[index3++] = b * num1;
                            }
                            break;
                        case ColorType.GrayScale:
                            array1 = new float[filteredPoints.Count * 3];
                            array2 = new float[filteredPoints.Count * 3];
                            int index5 = 0;
                            for (int index6 = 0; index6 < filteredPoints.Count; ++index6)
                            {
                                CloudPoint cloudPoint = filteredPoints[index6];
                                float num2 = Conversions.GetGrayScaleFromColor(cloudPoint.R, cloudPoint.G, cloudPoint.B) * num1;
                                array1[index5] = (float)(cloudPoint.X - offsetOrigin.X);
                                array2[index5++] = num2;
                                array1[index5] = (float)(cloudPoint.Y - offsetOrigin.Y);
                                array2[index5++] = num2;
                                array1[index5] = (float)cloudPoint.Z;
                                array2[index5++] = num2;
                            }
                            break;
                        case ColorType.Intensity:
                            List<float> source1 = new List<float>();
                            List<float> source2 = new List<float>();
                            ushort cloudPointIntensity = 0;
                            int minIntensity = ApplicationSettings.PointCloud.IntensityConverter.MinIntensity;
                            int maxIntensity = ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity;
                            int outOfRangeMode = ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode;
                            Color minColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.FirstOrDefault().Item1;
                            Color maxColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.LastOrDefault().Item2;
                            for (int index7 = 0; index7 < filteredPoints.Count; ++index7)
                            {
                                CloudPoint cloudPoint = filteredPoints[index7];
                                cloudPointIntensity = cloudPoint.Intensity;
                                if (cloudPointIntensity < minIntensity || cloudPointIntensity > maxIntensity)
                                {
                                    if (outOfRangeMode == 0)
                                    {
                                        source1.Add((float)(cloudPoint.X - offsetOrigin.X));
                                        source1.Add((float)(cloudPoint.Y - offsetOrigin.Y));
                                        source1.Add((float)cloudPoint.Z);
                                        source2.Add(cloudPoint.R * num1);
                                        source2.Add(cloudPoint.G * num1);
                                        source2.Add(cloudPoint.B * num1);
                                    }
                                    else if (outOfRangeMode == 1)
                                    {
                                        source1.Add((float)(cloudPoint.X - offsetOrigin.X));
                                        source1.Add((float)(cloudPoint.Y - offsetOrigin.Y));
                                        source1.Add((float)cloudPoint.Z);
                                        if (cloudPointIntensity < minIntensity)
                                        {
                                            source2.Add(minColor.R * num1);
                                            source2.Add(minColor.G * num1);
                                            source2.Add(minColor.B * num1);
                                        }
                                        else
                                        {
                                            source2.Add(maxColor.R * num1);
                                            source2.Add(maxColor.G * num1);
                                            source2.Add(maxColor.B * num1);
                                        }
                                    }
                                }
                                else
                                {
                                    source1.Add((float)(cloudPoint.X - offsetOrigin.X));
                                    source1.Add((float)(cloudPoint.Y - offsetOrigin.Y));
                                    source1.Add((float)cloudPoint.Z);
                                    ApplicationSettings.PointCloud.IntensityConverter.GetIntensityColor(cloudPointIntensity, ref r, ref g, ref b);
                                    source2.Add(r * num1);
                                    source2.Add(g * num1);
                                    source2.Add(b * num1);
                                }
                            }
                            array1 = source1.ToArray();
                            array2 = source2.ToArray();
                            break;
                        case ColorType.RGB:
                        default:
                            array1 = new float[filteredPoints.Count * 3];
                            array2 = new float[filteredPoints.Count * 3];
                            int index1 = 0;
                            for (int index2 = 0; index2 < filteredPoints.Count; ++index2)
                            {
                                CloudPoint cloudPoint = filteredPoints[index2];
                                array1[index1] = (float)(cloudPoint.X - offsetOrigin.X);
                                array2[index1++] = cloudPoint.R * num1;
                                array1[index1] = (float)(cloudPoint.Y - offsetOrigin.Y);
                                array2[index1++] = cloudPoint.G * num1;
                                array1[index1] = (float)cloudPoint.Z;
                                array2[index1++] = cloudPoint.B * num1;
                            }
                            break;
                    }
                    int totalPoints = array1.Length / 3;
                    if (countPoints)
                        PointsCount += totalPoints;
                    LoadRenderItem(RenderItemType.FilteredPoints, totalPoints, array1, array2);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Picks the cloud point under the mouse and appends it to the view's geometry as a coded
        /// point. It does nothing unless the parent is a point cloud view and a point is found. Any
        /// open cross section is cancelled first, even when the pick then fails.
        /// </summary>
        public override void AddPoint(MouseEventArgs e)
        {
            double xOut = 0.0;
            double yOut = 0.0;
            double zOut = 0.0;
            byte rOut = 0;
            byte gOut = 0;
            byte bOut = 0;
            ushort intensityOut = 0;
            if (!(ParentView is IPointCloudView parentView))
                return;
            (ParentView as ICrossSection)?.CancelSection();
            // A selection scene picks only among its filtered and selected points, honouring the
            // zones. Other scenes search the whole current octree along the ray from the mouse.
            if (Type == SceneType.SELECTION)
            {
                if (!OctreeInterop.FindClosePointFromSelection(GetRayFromScreenPoint(e.X, e.Y), FilteredPoints, SelectedPoints, ParentView.Geometry.SelectionZones, ParentView.Geometry.DeselectionZones, parentView.CurrentOctree, ref xOut, ref yOut, ref zOut, ref rOut, ref gOut, ref bOut, ref intensityOut))
                    return;
            }
            else if (!OctreeInterop.FindClosestPoint(GetRayFromScreenPoint(e.X, e.Y), parentView.CurrentOctree, ref xOut, ref yOut, ref zOut, ref rOut, ref gOut, ref bOut, ref intensityOut))
                return;
            parentView.UpdateCurrentPoint(xOut, yOut, zOut, rOut, gOut, bOut, false, "", false);
            Feature lastPointFeature = ApplicationSettings.Feature.LastPointFeature;
            // The point starts black, with no code and a width of 0.2. The last used feature, if
            // any, then sets its colour and code, and the width is replaced by the current point
            // width.
            CodedPoint codedPoint = new CodedPoint(xOut, yOut, zOut, (byte)0, (byte)0, (byte)0, "", 0.2f);
            if (lastPointFeature != null)
            {
                codedPoint.Color = Color.FromArgb(lastPointFeature.R, lastPointFeature.G, lastPointFeature.B);
                codedPoint.Code = lastPointFeature.Code;
            }
            codedPoint.Thickness = (float)ApplicationSettings.Feature.CurrentPointWidth;
            // The ID is the point count before adding, so IDs run 0, 1, 2 as long as points are
            // only ever appended.
            codedPoint.SetID(ParentView.Geometry.Points.Count);
            ParentView.Geometry.Points.Add(codedPoint);
            parentView.AddPointToScene(codedPoint);
        }

        #region The view's cloud

        /// <summary>
        /// Every repaint of the control draws the scene over the whole control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The viewport is kept at least 1×1, so a zero-size control still gives GL a valid
            // size. If the context can't be made current, the paint ends without drawing.
            base.OnPaint(e);
            try
            {
                MakeCurrent();
                GL.Viewport(0, 0, Math.Max(Width, 1), Math.Max(Height, 1));
            }
            catch (Exception)
            {
                return;
            }
            Draw();
        }

        /// <summary>
        /// The drawn scene, read back as the SharpGL control gives it (a GL control draws nothing
        /// through GDI+).
        /// </summary>
        public new void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            // Draw is passed in as the callback that renders the frame being read back.
            SharpGL.OpenGLControl.DrawToBitmap(this, Draw, bitmap, targetBounds);
        }

        /// <summary>
        /// Restarted by each zoom or pan, so the cloud is reloaded once the view has settled.
        /// </summary>
        private System.Windows.Forms.Timer pointCloudUpdateTimer;

        /// <summary>
        /// Loads the base shaders and the programs this scene draws with: per-vertex RGB (the
        /// cloud), RGBA, RGB on the near plane, and RGB clipped to the section box.
        /// </summary>
        public override bool InitializeShaders(BELRORO.Views.View parentView)
        {
            // Called off the UI thread, the method reruns itself there and returns that result.
            if (InvokeRequired)
            {
                bool result = false;
                Invoke(new MethodInvoker(() => { result = InitializeShaders(parentView); }));
                return result;
            }
            // The base programs are built first. A false result there skips this scene's programs,
            // leaving their handles at 0, so the draws that need them are skipped.
            if (!base.InitializeShaders(parentView))
                return false;
            try
            {
                lock (Program.MainForm.DrawLock)
                {
                    MakeCurrent();
                    // Each handle is paired with its uniform locations here. A uniform name the
                    // program lacks gives -1, and GL silently ignores uniform calls made at -1.
                    shaderRGB = Convert.ToUInt32(OpenGLHelpers.RegisterShaderProgram(this, OpenGLHelpers.LoadShaderSource("ShaderRGB.vert"), OpenGLHelpers.LoadShaderSource("ShaderRGB.frag")));
                    shaderRGBMatrixLoc = GL.GetUniformLocation(shaderRGB, "worldMatrix");

                    shaderRGBA = Convert.ToUInt32(OpenGLHelpers.RegisterShaderProgram(this, OpenGLHelpers.LoadShaderSource("ShaderRGBA.vert"), OpenGLHelpers.LoadShaderSource("ShaderRGBA.frag")));
                    shaderRGBAMatrixLoc = GL.GetUniformLocation(shaderRGBA, "worldMatrix");

                    shader2DRGB = Convert.ToUInt32(OpenGLHelpers.RegisterShaderProgram(this, OpenGLHelpers.LoadShaderSource("2DShader.vert"), OpenGLHelpers.LoadShaderSource("ShaderRGB.frag")));
                    shader2DRGBMatrixLoc = GL.GetUniformLocation(shader2DRGB, "worldMatrix");

                    // The clipping program's poly1 to poly4, min and max uniforms are filled per
                    // frame by RenderForeground, and only when clipping applies.
                    shaderClippingRGB = Convert.ToUInt32(OpenGLHelpers.RegisterShaderProgram(this, OpenGLHelpers.LoadShaderSource("ClippingRGB.vert"), OpenGLHelpers.LoadShaderSource("ClippingRGB.frag"), OpenGLHelpers.LoadShaderSource("ClippingRGB.geom")));
                    shaderClippingRGBMatrixLoc = GL.GetUniformLocation(shaderClippingRGB, "worldMatrix");
                    shaderClippingRGBPoly1Loc = GL.GetUniformLocation(shaderClippingRGB, "poly1");
                    shaderClippingRGBPoly2Loc = GL.GetUniformLocation(shaderClippingRGB, "poly2");
                    shaderClippingRGBPoly3Loc = GL.GetUniformLocation(shaderClippingRGB, "poly3");
                    shaderClippingRGBPoly4Loc = GL.GetUniformLocation(shaderClippingRGB, "poly4");
                    shaderClippingRGBMinZLoc = GL.GetUniformLocation(shaderClippingRGB, "min");
                    shaderClippingRGBMaxZLoc = GL.GetUniformLocation(shaderClippingRGB, "max");
                }
                return true;
            }
            catch
            {
                // Any exception, whether from loading a source or from GL, reports failure.
                // Programs built before the failure keep their handles.
                return false;
            }
        }

        /// <summary>
        /// A scene in a tab not yet shown gets its window (and GL context) late: its shaders are
        /// made then, and its share of the cloud is loaded afresh.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Without a parent view there is nothing to set up yet.
            if (ParentView == null)
                return;
            InitializeShaders(ParentView);
            if (ForegroundModel != null)
            {
                // Existing node items for this scene are dropped, and a fresh load is requested
                // through the debounce timer, the same way a zoom requests one.
                UnloadModelFromScene(ForegroundModel);
                RequestPointCloudUpdate();
            }
        }

        /// <summary>
        /// The scene shows its view's current cloud. Node vertices are stored relative to the
        /// cloud's tight-bounds centre, so that centre is the scene's origin. A selection scene
        /// drops the nodes built for the previous selection, since new bounds mean new zones.
        /// </summary>
        public override void InitializeBounds(Bounds bounds)
        {
            // A parent that isn't a point cloud view yields null, which unloads the old model and
            // clears ForegroundModel.
            Octree octree = (ParentView as IPointCloudView)?.CurrentOctree;
            if (octree != ForegroundModel)
            {
                UnloadModelFromScene(ForegroundModel);
                ForegroundModel = octree;
            }
            else if (Type == SceneType.SELECTION && octree != null)
            {
                // When the octree is unchanged, a selection scene still drops its nodes so they
                // are rebuilt against the new zones.
                UnloadModelFromScene(octree);
            }
            // The origin is set before the reload that follows, which places and clips nodes
            // relative to it. It is null when there is no octree.
            OffsetOrigin = octree?.TightBounds.Center;
            base.InitializeBounds(bounds);
            UpdatePointClouds();
        }

        /// <summary>
        /// The base centres the camera on the origin; here the view is centred on the scene's own
        /// bounds (a selection can lie anywhere in the cloud).
        /// </summary>
        public override void ResetZoomToExtents(bool extents = true, bool SetFocusToCamera = false)
        {
            base.ResetZoomToExtents(extents, SetFocusToCamera);
            // Only a full extents reset with a known origin and valid bounds moves the camera.
            if (!extents || offsetOrigin == null || ModelBounds == null || !ModelBounds.IsValid)
                return;
            Point3D center = ModelBounds.Center;
            // The camera moves from the origin to the bounds centre. Centre (1050, 2020) with
            // origin (1000, 2000) moves both camera and focus by (50, 20), so the view direction
            // stays the same.
            float dx = (float)(center.X - offsetOrigin.X);
            float dy = (float)(center.Y - offsetOrigin.Y);
            if (dx == 0 && dy == 0)
                return;
            CameraPosition.X += dx;
            CameraPosition.Y += dy;
            CameraFocus.X += dx;
            CameraFocus.Y += dy;
            // The view matrix is rebuilt from the moved camera with Y up, and LastX and LastY are
            // kept equal to the new camera X and Y.
            ViewMatrix = Matrix4.LookAt(CameraPosition, CameraFocus, new Vector3(0.0f, 1f, 0.0f));
            LastX = CameraPosition.X;
            LastY = CameraPosition.Y;
            Refresh();
        }

        /// <summary>
        /// Plan and orbit views load the cloud for what is on screen: the view's footprint (the
        /// whole scene in orbit) at the spacing of one pixel. Other camera modes keep the base
        /// behaviour.
        /// </summary>
        public override void UpdatePointClouds()
        {
            // Falls back to the base reload when there is no model or view, when the mode is
            // neither TopDown nor Orbit, or when the bounds are invalid.
            if (ForegroundModel == null || ParentView == null || (CameraMode != CameraMode.TopDown && CameraMode != CameraMode.Orbit) || !ModelBounds.IsValid)
            {
                base.UpdatePointClouds();
                return;
            }
            // ProjectedZoom 200 and Aspect 2 give a 200 × 100 area. With W 800 and H 400, the
            // larger of the two, 800, gives a spacing of 0.25. A zero or negative Aspect leaves
            // height equal to width.
            double width = Math.Abs(ProjectedZoom);
            double height = Aspect > 0 ? width / Aspect : width;
            double pixels = Math.Max(Math.Max(W, H), 1);
            Bounds visibleArea;
            if (CameraMode == CameraMode.TopDown)
            {
                Point3D origin = OffsetOrigin;
                // CameraFocus is in scene coordinates, so adding OffsetOrigin takes it back to
                // cloud coordinates. The Z range covers the whole model.
                double x = CameraFocus.X + origin.X;
                double y = CameraFocus.Y + origin.Y;
                visibleArea = new Bounds(x - width / 2, y - height / 2, ModelBounds.Min.Z, x + width / 2, y + height / 2, ModelBounds.Max.Z);
            }
            else
            {
                // Orbit can look anywhere in the cloud, so the whole bounds are used. The worker
                // gets a copy rather than ModelBounds itself.
                visibleArea = ModelBounds.Copy();
            }
            UpdatePointClouds(width / pixels, visibleArea);
        }

        public override void Zoom(MouseEventArgs e)
        {
            // Each camera change restarts the debounce, and the reload itself happens when the
            // timer fires.
            base.Zoom(e);
            RequestPointCloudUpdate();
        }

        public override void PanFinal()
        {
            base.PanFinal();
            RequestPointCloudUpdate();
        }

        public override void ZoomToWindow(double startX, double startY, double endX, double endY)
        {
            base.ZoomToWindow(startX, startY, endX, endY);
            RequestPointCloudUpdate();
        }

        /// <summary>
        /// Reloads the cloud 300 ms after the last request.
        /// </summary>
        private void RequestPointCloudUpdate()
        {
            // With no model there is nothing to reload, so the timer is neither created nor
            // restarted.
            if (ForegroundModel == null)
                return;
            if (pointCloudUpdateTimer == null)
            {
                // The timer is created on first use. It ticks on the UI thread, and its Tick stops
                // it, so one burst of requests gives exactly one reload.
                pointCloudUpdateTimer = new System.Windows.Forms.Timer { Interval = 300 };
                pointCloudUpdateTimer.Tick += (sender, args) =>
                {
                    pointCloudUpdateTimer.Stop();
                    UpdatePointClouds();
                };
            }
            // Stop then Start restarts the full 300 ms. For example, requests at 0 ms and 200 ms
            // give a single reload at 500 ms.
            pointCloudUpdateTimer.Stop();
            pointCloudUpdateTimer.Start();
        }

        #endregion

        /// <summary>
        /// Disposes the designer's components when disposing is true, then hands the rest to the
        /// base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: an empty component container and font-based autoscaling.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
