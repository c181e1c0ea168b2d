/*
 * Takes cross-sections through DTM models and shows and edits them in an OpenGL scene.
 * GenerateCrossSection replaces ModelList[0] with a new section model that holds one polyline per
 * source, the foreground model first and then each background model in order, and fits the view to
 * it. Draw clears the frame, loads the world matrix into each available shader and calls
 * RenderSection for the model geometry. It then draws the overlays kept in RenderItems: selected
 * and highlighted points, arrows, the polygon, the temp line, the vertical line, the indicator and
 * the zoom window. The selection, cut/fill and surface tools work on ModelList[0] and rebuild
 * render items from vertices shifted by OffsetOrigin, which Draw sets. GL work runs on the UI
 * thread under Program.MainForm.DrawLock, and exceptions during drawing and closing are ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using OpenTK.Graphics.OpenGL;

using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Maths;
using BELRORO.Services;

namespace BELRORO.Controls
{
	public partial class SectionScene : BELMETOScene
	{
		/// <summary>
		/// Passed to DTM.GetSection as the model-intersection flag each time
		/// GenerateCrossSectionPolyLine runs, so a change affects only sections generated
		/// afterwards.
		/// </summary>
		public bool getModelIntersections { get; set; } = true;
		/// <summary>
		/// Passed to GetSection as the line-intersection flag and read at each section generation,
		/// like the model flag above.
		/// </summary>
		public bool getLineIntersections { get; set; } = true;

		#region Section Scene Variables

		/// <summary>
		/// Entry 0 is the section model. GenerateCrossSection replaces it and most methods read
		/// ModelList[0], while RenderSection and CloseScene walk every entry.
		/// </summary>
		public ModelSet ModelList { get; set; } //Model currently open in interface

		#region Selected Areas

		/// <summary>
		/// FinalizePolygonSelection adds to this set when it is non-empty and replaces it
		/// otherwise. RedrawSelectedPoints turns it into the SelectedPoints render item.
		/// </summary>
		public HashSet<DTMPoint> SelectedPointsList { get; set; }

		/// <summary>
		/// FinalizeChangeSurfaceAttachedToLine walks this set as a chain of segments.
		/// RedrawSelectedPoints and RedrawSection clear it.
		/// </summary>
		public HashSet<DTMPoint> HighlightedPointsList { get; set; }

		#endregion
		#region Section Information

		public bool showSectionOnAlignment { get; set; } = false;

		/// <summary>
		/// Set together with sectionEndPoint from the arguments of the last GenerateCrossSection
		/// call.
		/// </summary>
		public Point3D sectionStartPoint { get; set; }

		public Point3D sectionEndPoint { get; set; }

		/// <summary>
		/// Source DTM of the current section. RenderSection reads its ShowSurfaces and
		/// ShowSettingsEnabled for every polyline strip, so GenerateCrossSection must have set it
		/// before a section with polylines is drawn.
		/// </summary>
		public DTM foregroundModelSectionTakenFrom { get; set; }
		#endregion

		#endregion
		#region Initialization
		public SectionScene()
        {
			InitializeComponent();
        }

        #endregion

        #region Scene Methods

        /// <summary>
        /// Makes this control's GL context current so other code can issue GL calls against it.
        /// </summary>
        public void MakeSceneCurrent()
        {
            if (InvokeRequired)
            {
                // Re-enters on the control's thread and returns, so the context is only made
                // current on the UI thread.
                Invoke(new MethodInvoker(() => MakeSceneCurrent()));
                return;
            }

            try
            {
                // Draw and CloseScene take the same DrawLock, so this cannot interleave with them.
                // Any failure is ignored.
                lock (Program.MainForm.DrawLock)
                {
                    MakeCurrent();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Unloads every model in ModelList through the file controller, then releases every render
        /// item, with the context current and DrawLock held.
        /// </summary>
        public override void CloseScene()
        {
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(() => CloseScene()));
				return;
			}

			try
			{
				lock (Program.MainForm.DrawLock)
				{
					MakeCurrent();

					foreach (DTM model in ModelList)
					{
						// If the file controller declines to unload a model, closing stops here
						// and that model and all render items stay loaded.
						if (!Program.FileController.UnloadFile(model)) return;

						UnloadModelFromScene(model);
					}

					// The index stays at 0, so the loop keeps taking the first remaining key until
					// RenderItems is empty. This depends on each UnloadRenderItem call removing
					// its key.
					for (int i = 0; i < RenderItems.Keys.Count;)
						UnloadRenderItem(RenderItems.Keys.ElementAt(i));
				}
			}
			catch (Exception) { }
		}

        #endregion

        #region Draw Methods

        /// <summary>
        /// Paints one frame: the background, then the model geometry through RenderSection, then
        /// each overlay whose render item exists, in a fixed order so that later items lie over
        /// earlier ones.
        /// </summary>
        public override void Draw()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() => Draw()));
                    return;
                }

                lock (Program.MainForm.DrawLock)
                {
                    MakeCurrent();

                    //Set scene background color
					Color c = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Live Section Background Colour")));
					// The registry holds a packed ARGB integer. Only R, G and B are used, each
					// scaled from 0..255 to 0..1, so 51 becomes 0.2.
					GL.ClearColor((float)c.R / 255f, (float)c.G / 255f, (float)c.B / 255f, 0f);
					GL.Clear(ClearBufferMask.DepthBufferBit | ClearBufferMask.ColorBufferBit);
                    // In 2D, depth testing is off and later draws simply paint over earlier ones.
                    // In 3D, Lequal lets geometry at equal depth, such as a border over its fill,
                    // still pass.
                    if (Is2D) GL.Disable(EnableCap.DepthTest);
                    else
                    {
                        GL.Enable(EnableCap.DepthTest);
						GL.DepthFunc(DepthFunction.Lequal);
                    }

                    //Setup offset origin
                    OffsetOrigin = null;
					// OffsetOrigin is reset every frame and taken from the section model only when
					// that model's bounds are valid. The Redraw methods subtract it from their
					// vertices.
					if (ModelList[0] != null && ModelList[0].Bounds.IsValid) OffsetOrigin = ModelList[0].ModelOffset;

					//Setup world matrix
					float[] matrix = Matrix4ToArray(WorldMatrix);
					// The same world matrix is loaded into each shader program that exists. A
					// program id of 0 is skipped here and by every later draw that checks it.
					if (shaderUniformColor != 0)
					{
						GL.UseProgram(shaderUniformColor);
						GL.UniformMatrix4(shaderUniformMatrixLoc, 1, false, matrix);
					}
					if (shaderTriangleBorder != 0)
					{
						GL.UseProgram(shaderTriangleBorder);
						GL.UniformMatrix4(shaderTriangleBorderMatrixLoc, 1, false, matrix);
					}
					if (shaderOffsetRGB != 0)
					{
						GL.UseProgram(shaderOffsetRGB);
						GL.UniformMatrix4(shaderOffsetRGBMatrixLoc, 1, false, matrix);
					}
					GL.UseProgram(0);


					//Load everything in batches by shader
					RenderSection();
					// The section's closest point, over its points, in its own colour.
					if (shaderOffsetRGB != 0 && RenderItems.TryGetValue(RenderItemType.SectionMarkerPoint, out RenderItem closest))
					{
						GL.UseProgram(shaderOffsetRGB);
						GL.Uniform3(shaderOffsetRGBOffsetLoc, 0f, 0f, 0f);
						GL.PointSize((float)ApplicationSettings.Section.ClosestPointSize);
						GL.BindVertexArray(closest.Vao);
						GL.DrawArrays(PrimitiveType.Points, 0, closest.Count);
					}
					// Selected points appear only when DTM point display is on. Their colour and
					// size are read from the registry on every frame.
					if (ApplicationSettings.DTM.ShowPoints && RenderItems.TryGetValue(RenderItemType.SelectedPoints, out RenderItem selectedPts))
                    {
						GL.UseProgram(shaderUniformColor);
						Color c2 = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Selected Point Colour")));
						GL.Uniform4(shaderUniformColorLoc, (float)c2.R / 255f, (float)c2.G / 255f, (float)c2.B / 255f, 1f);
						GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
						GL.PointSize((float)Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Selected Point Size")));
						GL.BindVertexArray(selectedPts.Vao);
						GL.DrawArrays(PrimitiveType.Points, 0, selectedPts.Count);
                    }
					// Highlighted points ignore the ShowPoints setting and use their own registry
					// colour and size.
					if (RenderItems.TryGetValue(RenderItemType.HighlightedPoints, out RenderItem highlightedPts))
					{
						GL.UseProgram(shaderUniformColor);
						Color c2 = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Colour")));
						GL.Uniform4(shaderUniformColorLoc, (float)c2.R / 255f, (float)c2.G / 255f, (float)c2.B / 255f, 1f);
						GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
						GL.PointSize((float)Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Size")));
						GL.BindVertexArray(highlightedPts.Vao);
						GL.DrawArrays(PrimitiveType.Points, 0, highlightedPts.Count);
					}
					// Direction arrows are the filled triangles built by RedrawHighlightedPoints.
					// They are coloured from ApplicationSettings rather than from the registry.
					if (RenderItems.TryGetValue(RenderItemType.DirectionArrows, out RenderItem arrows))
					{
						GL.UseProgram(shaderUniformColor);
						GL.Uniform4(shaderUniformColorLoc,
							(float)ApplicationSettings.DTM.HighlightedPointColour.R / 255f,
							(float)ApplicationSettings.DTM.HighlightedPointColour.G / 255f,
							(float)ApplicationSettings.DTM.HighlightedPointColour.B / 255f,
							1f);
						GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
						GL.LineWidth(10f);
						GL.BindVertexArray(arrows.Vao);
						GL.DrawArrays(PrimitiveType.Triangles, 0, arrows.Count);
					}
					// Drawn as an open LineStrip, so the polygon's closing edge shows only if the
					// polygon's own points repeat the first vertex.
					if (SelectionPolygon != null && RenderItems.TryGetValue(RenderItemType.SelectionPolygon, out RenderItem selectionPoly))
					{
						GL.UseProgram(shaderUniformColor);
						GL.Uniform4(shaderUniformColorLoc, 0f, 0f, 0f, 0f);
						GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
						GL.LineWidth(1f);
						GL.BindVertexArray(selectionPoly.Vao);
						GL.DrawArrays(PrimitiveType.LineStrip, 0, selectionPoly.Count);
					}
					if (TempLine != null && RenderItems.TryGetValue(RenderItemType.TempLine, out RenderItem tempLine))
					{
						GL.UseProgram(shaderUniformColor);
						GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);

						// The temp line uses its own colour. Its vertices come from the TempLine
						// render item, not from the Line object, which only gates drawing.
						GL.Uniform4(shaderUniformColorLoc, (float)TempLine.Color.R / 255f, (float)TempLine.Color.G / 255f, (float)TempLine.Color.B / 255f, 1f);
						GL.LineWidth(1f);
						GL.BindVertexArray(tempLine.Vao);
						GL.DrawArrays(PrimitiveType.LineStrip, 0, tempLine.Count);

						//Draw points over line if set
						if (ApplicationSettings.Line.ShowPoints)
						{
							// When UseLineColor is set, the line colour uniform is left in place
							// so the points match the line. The same vertices are then drawn again
							// as points.
							if (!ApplicationSettings.Line.UseLineColor) GL.Uniform4(shaderUniformColorLoc, (float)ApplicationSettings.Line.PointColor.R / 255f, (float)ApplicationSettings.Line.PointColor.G / 255f, (float)ApplicationSettings.Line.PointColor.B / 255f, 1f);
							GL.PointSize((float)ApplicationSettings.Line.PointSize);
							GL.DrawArrays(PrimitiveType.Points, 0, tempLine.Count);
						}
					}
					// Drawn in black from the VerticalSectionLine render item that
					// DrawVerticalPositionLine builds.
					if (VerticalSectionLine != null && RenderItems.TryGetValue(RenderItemType.VerticalSectionLine, out RenderItem sectionLine))
					{
						GL.UseProgram(shaderUniformColor);
						GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);

						GL.Uniform4(shaderUniformColorLoc, 0f, 0f, 0f, 1f);
						GL.LineWidth(1f);
						GL.BindVertexArray(sectionLine.Vao);
						GL.DrawArrays(PrimitiveType.LineStrip, 0, sectionLine.Count);
					}
					if (Is2D && shaderCirclePoint != 0 &&
						RenderItems.TryGetValue(RenderItemType.PointIndicator, out RenderItem point))
					{
						GL.UseProgram(shaderCirclePoint);
						GL.UniformMatrix4(shaderCirclePointMatrixLoc, 1, false, matrix);
						GL.Uniform4(shaderCirclePointColorLoc,
							(float)ApplicationSettings.PointCloud.Indicator2DColor.R / 255f,
							(float)ApplicationSettings.PointCloud.Indicator2DColor.G / 255f,
							(float)ApplicationSettings.PointCloud.Indicator2DColor.B / 255f,
							1f);
						// Converts a fixed 14 into model units by dividing by the scale. For
						// example, Width 800 over size X 400 gives 2 and Height 600 over size Y
						// 200 gives 3; the minimum is 2, so at a zoom ratio of 1 the radius is 7.
						float radius = 14.0f / (float)(Math.Min((float)Width / ModelBounds.Size.X, (float)Height / ModelBounds.Size.Y) / (ProjectedZoom / StartZoom));
						GL.Uniform1(shaderCirclePointRadiusLoc, radius);
						GL.LineWidth(1f);
						GL.BindVertexArray(point.Vao);
						GL.DrawArrays(PrimitiveType.Points, 0, point.Count);
					}
					if (Is2D && shaderUniformColor != 0 &&
						RenderItems.TryGetValue(RenderItemType.ZoomWindow, out RenderItem zoomWindow))
					{
						GL.UseProgram(shaderUniformColor);
						GL.Uniform4(shaderUniformColorLoc, 0f, 0f, 0f, 1f);
						GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
						GL.LineWidth(1f);
						GL.BindVertexArray(zoomWindow.Vao);
						// LineLoop joins the last vertex back to the first, closing the zoom
						// rectangle.
						GL.DrawArrays(PrimitiveType.LineLoop, 0, zoomWindow.Count);
					}

					// The VAO and program are unbound after the swap, so the next GL user starts
					// with nothing bound.
					SwapBuffers();
					GL.BindVertexArray(0);
					GL.UseProgram(0);
                }
            }
            catch (Exception) { }
		}

		/// <summary>
		/// Draws each model in ModelList: contourable surface fills, triangle borders, line
		/// features, section polylines, standard lines and then points. It expects Draw to have
		/// made the context current and loaded the matrices.
		/// </summary>
		public void RenderSection()
        {
			foreach (DTM model in ModelList)
			{
				if (model == null) continue;
				if (model.Points == null || model.Points.Count <= 0) continue;

				//Render surfaces
				if (model.Surfaces != null)
				{
					//Render colors
					if (model.ShowSurfaces && shaderUniformColor != 0)
					{
						GL.UseProgram(shaderUniformColor);
						GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
						foreach (TriangleSurface surface in model.Surfaces)
						{
							// Only contourable surfaces get a fill. Each surface buffer is drawn
							// as one block whose vertex count is the first entry of Count.
							if (surface.RenderItem == null || !surface.Contour) continue;
							if (!BindOrCreateVAO(surface.RenderItem)) continue;
							GL.Uniform4(shaderUniformColorLoc, (float)surface.R / 255f, (float)surface.G / 255f, (float)surface.B / 255f, 1f);
							GL.DrawArrays(PrimitiveType.Triangles, 0, surface.RenderItem.Count.FirstOrDefault());
						}
					}
					//Render Borders
					if (shaderTriangleBorder != 0)
					{
						GL.UseProgram(shaderTriangleBorder);
						// In 3D, borders and lines get a -0.01 offset uniform that the fills do
						// not. In 2D, where depth testing is off, they get none.
						if (Is2D) GL.Uniform3(shaderTriangleBorderOffsetLoc, 0f, 0f, 0f);
						else GL.Uniform3(shaderTriangleBorderOffsetLoc, 0f, 0f, -0.01f);
						if (model.ShowTriangles)
						{
							// Contourable triangles are outlined in green and non-contourable ones
							// in blue, each set behind its own model flag.
							GL.Uniform4(shaderTriangleBorderColorLoc, 0f, 0.5f, 0f, 1f);
							foreach (TriangleSurface surface in model.Surfaces)
							{
								if (surface.RenderItem == null || !surface.Contour) continue;
								if (!BindOrCreateVAO(surface.RenderItem)) continue;
								GL.DrawArrays(PrimitiveType.Triangles, 0, surface.RenderItem.Count.FirstOrDefault());
							}
						}
						if (model.ShowNonContourableTriangles)
						{
							GL.Uniform4(shaderTriangleBorderColorLoc, 0f, 0f, 0.5f, 1f);
							foreach (TriangleSurface surface in model.Surfaces)
							{
								if (surface.RenderItem == null || surface.Contour) continue;
								if (!BindOrCreateVAO(surface.RenderItem)) continue;
								GL.DrawArrays(PrimitiveType.Triangles, 0, surface.RenderItem.Count.FirstOrDefault());
							}
						}
					}
				}

				if (shaderUniformColor != 0)
				{
					GL.UseProgram(shaderUniformColor);
					if (Is2D) GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, 0f);
					else GL.Uniform3(shaderUniformOffsetLoc, 0f, 0f, -0.01f);

					if (model.ShowLines && model.LineFeatures != null)
					{
						GL.LineWidth(1f);

						//Render Line Features
						foreach (string key in model.LineFeatures.Keys)
						{
							LineFeatureCollection lineFeature = model.LineFeatures[key];
							if (lineFeature.RenderItem == null) continue;
							// The two DTM settings hide break lines and all other line features
							// independently.
							if (lineFeature.Feature.BreakLineType == BreakLineType.BreakLine && !ApplicationSettings.DTM.ShowBreakLines) continue;
							if (lineFeature.Feature.BreakLineType != BreakLineType.BreakLine && !ApplicationSettings.DTM.ShowLineFeatures) continue;
							if (!BindOrCreateVAO(lineFeature.RenderItem)) continue;

							GL.Uniform4(shaderUniformColorLoc, (float)lineFeature.Feature.R / 255f, (float)lineFeature.Feature.G / 255f, (float)lineFeature.Feature.B / 255f, 1f);
							// Count lists the lengths of the strips packed in one buffer. With
							// counts 3 and 5, the strips drawn are vertices 0-2 and then 3-7.
							int offset = 0;
							foreach (int count in lineFeature.RenderItem.Count)
							{
								GL.DrawArrays(PrimitiveType.LineStrip, offset, count);
								offset += count;
							}
						}

						//Render section polylines, first from the foreground model then from each background model
						CollectionOfAllPolyLines polyLines = model.GetPolyLineCollection();
						// The strips follow the order in which GenerateCrossSection added
						// polylines: the first is the foreground section and each later one
						// belongs to the background model at the same position.
						if (polyLines.RenderItem != null && BindOrCreateVAO(polyLines.RenderItem))
						{
							Color color = Color.Black;
							int modelIndex = 0;
							int vertexOffset = 0;
							bool isBackgroundModel = false;
							foreach (int count in polyLines.RenderItem.Count)
							{
								// Surface colours apply only when the foreground source both shows
								// surfaces and has show settings enabled.
								bool useSurfaceColours = foregroundModelSectionTakenFrom.ShowSurfaces && foregroundModelSectionTakenFrom.ShowSettingsEnabled;
								bool drawLine = true;

								for (int i = 0; i < count - 1; i++)
								{
									// Only the first strip takes per-node colours, from the node
									// that starts each segment of polyline 0.
									if (useSurfaceColours && !isBackgroundModel)
									{
										DTMPoint node = polyLines.PolyLines[0].Nodes[i];
										color = Color.FromArgb((int)node.R, (int)node.G, (int)node.B);
									}
									else if (isBackgroundModel)
									{
										// Strip n, from 1 on, belongs to BackgroundModels[n - 1].
										// That model's ShowColor is used, and the strip is hidden
										// when its show settings are off.
										DTM backgroundModel = Program.FileController.BackgroundModels[modelIndex - 1];
										color = backgroundModel.ShowColor;
										drawLine = backgroundModel.ShowSettingsEnabled;
									}

									if (drawLine)
									{
										GL.Uniform4(shaderUniformColorLoc, (float)color.R / 255f, (float)color.G / 255f, (float)color.B / 255f, 1f);
										// Each segment is drawn as its own 2-vertex strip so that
										// it can have its own colour.
										GL.DrawArrays(PrimitiveType.LineStrip, vertexOffset, 2);
									}
									vertexOffset++;
								}
								// After count-1 segments, this extra step skips the strip's last
								// vertex to reach the next strip's first. With counts 4 and 3,
								// segments start at 0, 1, 2 and then 4, 5, and the offset ends at
								// 7.
								vertexOffset++;
								modelIndex++;
								isBackgroundModel = true;
							}
						}

						// Render Standard Lines
						CollectionOfAllStandardLines standardLines = model.GetStandardLineCollection();
						if (standardLines.RenderItem != null && BindOrCreateVAO(standardLines.RenderItem))
						{
							int lineIndex = 0;
							int vertexOffset = 0;
							foreach (int count in standardLines.RenderItem.Count)
							{
								//check to see if layer draw is set
								if (model.GetLayer(standardLines.StandardLines[lineIndex].Layer).Draw)
								{
									Color colour = standardLines.StandardLines[lineIndex].Colour;
									GL.Uniform4(shaderUniformColorLoc, (float)colour.R / 255f, (float)colour.G / 255f, (float)colour.B / 255f, 1f);
									GL.DrawArrays(PrimitiveType.LineStrip, vertexOffset, count);
								}
								// The offset advances even for hidden lines, so later lines keep
								// their positions in the shared buffer.
								vertexOffset += count;
								lineIndex++;
							}
						}
					}

					//Render points
					if (model.ShowPoints && model.AllPointsRenderItem != null && BindOrCreateVAO(model.AllPointsRenderItem))
					{
						// Points that carry their own colours (a section view's section) are drawn
						// in them at the section point size.
						if (model.AllPointsRenderItem.Type != VertexBufferType.XYZ && shaderOffsetRGB != 0)
						{
							GL.UseProgram(shaderOffsetRGB);
							GL.Uniform3(shaderOffsetRGBOffsetLoc, 0f, 0f, 0f);
							GL.PointSize((float)ApplicationSettings.Section.PointSize);
						}
						else
						{
							// Plain XYZ points use the registry live-section colour and size, as
							// do all points when the RGB shader is missing. The uniform-colour
							// program bound above stays in use.
							Color c = Color.FromArgb(Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Live Section Point Colour")));
							GL.Uniform4(shaderUniformColorLoc, (float)c.R / 255f, (float)c.G / 255f, (float)c.B / 255f, 1f);
							GL.PointSize((float)Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Live Section Point Size")));
						}
						// Only the first block of the point buffer is drawn.
						GL.DrawArrays(PrimitiveType.Points, 0, model.AllPointsRenderItem.Count[0]);
					}
				}
				GL.BindVertexArray(0);
			}
		}

		#endregion

		/// <summary>
		/// Runs a job on the shared render worker and repaints this control when the job finishes
		/// without being cancelled.
		/// </summary>
		public override void UpdatePointClouds(double spacing, Bounds visibleArea)
		{
			// A running job is cancelled and the message loop is pumped until the worker stops, so
			// new handlers are attached to an idle worker. The caller is blocked meanwhile.
			if (WorkerPool.RenderWorker.IsBusy) WorkerPool.RenderWorker.CancelAsync();
			while (WorkerPool.RenderWorker.IsBusy) Application.DoEvents();

			//Load/Update point clouds
			WorkerPool.RenderWorkerDoWork = new DoWorkEventHandler(
				(object sender, DoWorkEventArgs e) =>
				{
				var models = Program.FileController.BackgroundModels;
				});
			WorkerPool.RenderWorkerCompleted = new RunWorkerCompletedEventHandler(
				(object sender, RunWorkerCompletedEventArgs e) =>
				{
				// Both handlers are detached first so they fire for this run only. The repaint
				// then happens under CloseLock, unless the main form has closed or the run was
				// cancelled.
				WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
					WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;
					lock (Program.MainForm.CloseLock)
					{
						if (Program.MainForm.IsClosed || e.Cancelled) return;
						Invalidate();
					}
				});
			WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
			WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
			WorkerPool.RenderWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Uses the same worker handshake and completion repaint as the overload above.
		/// </summary>
		public override void UpdatePointClouds(double distance, int width, Point3D cameraPos)
		{
			if (WorkerPool.RenderWorker.IsBusy) WorkerPool.RenderWorker.CancelAsync();
			while (WorkerPool.RenderWorker.IsBusy) Application.DoEvents();

			//Load/Update point clouds
			WorkerPool.RenderWorkerDoWork = new DoWorkEventHandler(
				(object sender, DoWorkEventArgs e) =>
				{
					var models = Program.FileController.BackgroundModels;
				});
			WorkerPool.RenderWorkerCompleted = new RunWorkerCompletedEventHandler(
				(object sender, RunWorkerCompletedEventArgs e) =>
				{
					WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
					WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;
					lock (Program.MainForm.CloseLock)
					{
						if (Program.MainForm.IsClosed || e.Cancelled) return;
						Invalidate();
					}
				});
			WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
			WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
			WorkerPool.RenderWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Rebuilds the render data of the section model, not of the DTM the section was taken
		/// from.
		/// </summary>
		public void UpdateForegroundModel()
        {
			ModelList[0].RenderModel();
		}

		/// <summary>
		/// Returns null when there is no section model. Otherwise the section model finds the
		/// closest point to the 2D position.
		/// </summary>
		public override Point3D FindClosestModelPoint(BELMETO.Models.Point2D point)
        {
			if (ModelList[0] != null)
			{
				return ModelList[0].GetClosestPoint(point, false, true, true);
			}else return null;
		}

		public override Point3D FindClosestModelPoint(Ray ray)
		{
			if (ModelList[0] != null)
			{
				return ModelList[0].GetClosestPoint(ray, true);
			}
			else return null;
		}

        /// <summary>
        /// Selects the section model's points that lie inside the drawn polygon, then clears the
        /// polygon.
        /// </summary>
        public override void FinalizePolygonSelection()
        {
            base.FinalizePolygonSelection();

            Program.MainForm.Cursor = Cursors.WaitCursor;

            if (ModelList[0] != null)
            {
                //Select points within polygon in currently open models only
                if (SelectedPointsList != null && SelectedPointsList.Count > 0)
                {
                    //Only add modifyable points if adding to list
                    foreach (DTMPoint pt in ModelList[0].Points)
                    {
                        // A non-empty selection is extended: points already chosen are kept and
                        // the points inside the polygon are added.
                        if (!SelectedPointsList.Contains(pt) && SelectionPolygon.InPoly2D(pt.X, pt.Y)) SelectedPointsList.Add(pt);
                    }
                }else
                {
                    // With no current selection, the set is replaced by exactly the points inside
                    // the polygon, tested in X and Y.
                    SelectedPointsList = new HashSet<DTMPoint>();
                    foreach (DTMPoint pt in ModelList[0].Points)
                    {
                        if (SelectionPolygon.InPoly2D(pt.X, pt.Y)) SelectedPointsList.Add(pt);
                    }
                }
            }
            // RedrawSelectedPoints also clears HighlightedPointsList, so a new selection ends any
            // highlight.
            RedrawSelectedPoints();

            UnloadRenderItem(RenderItemType.SelectionPolygon);
            SelectionPolygon = null;
            Invalidate();

            Program.MainForm.Cursor = Cursors.Default;
        }

		/// <summary>
		/// The section form of the polygon volume: the cut and fill areas, inside the drawn
		/// polygon, between the section of the foreground model (the section model's first line)
		/// and the section of the first background model (its second line). Fill is where the
		/// foreground lies above, cut where it lies below; both are shown as the plan job shows
		/// its volumes.
		/// </summary>
		public override void FinalizePolygonVolume()
		{
			// A volume is computed only when the section has at least two polylines and the
			// polygon has at least three vertices. Otherwise the polygon is just cleared.
			base.FinalizePolygonVolume();
			Program.MainForm.Cursor = Cursors.WaitCursor;
			List<PolyLine> lines = ModelList?[0]?.GetPolyLines();
			if (lines != null && lines.Count >= 2 && SelectionPolygon?.Points != null && SelectionPolygon.Points.Count >= 3)
			{
				// Both lines are sorted by distance so that LevelAt can scan them as ordered
				// segments.
				List<DTMPoint> top = lines[0].Nodes.OrderBy(p => p.X).ToList();
				List<DTMPoint> bottom = lines[1].Nodes.OrderBy(p => p.X).ToList();
				// Every vertex distance from either line becomes a strip edge, so both lines are
				// straight inside each strip. Distances 0, 5 and 10 from one line and 3 and 10
				// from the other give strips 0-3, 3-5 and 5-10.
				List<double> breaks = top.Select(p => p.X).Concat(bottom.Select(p => p.X)).Distinct().OrderBy(x => x).ToList();
				double cut = 0, fill = 0;
				for (int i = 0; i + 1 < breaks.Count; i++)
				{
					double x0 = breaks[i], x1 = breaks[i + 1];
					double? top0 = LevelAt(top, x0), top1 = LevelAt(top, x1), bottom0 = LevelAt(bottom, x0), bottom1 = LevelAt(bottom, x1);
					// A strip adds nothing when either line is missing at one of its ends, as
					// happens beyond the shorter line.
					if (top0 == null || top1 == null || bottom0 == null || bottom1 == null) continue;
					double d0 = top0.Value - bottom0.Value, d1 = top1.Value - bottom1.Value;
					// A strip where the lines cross is split at the crossing, so each part is all
					// cut or all fill.
					var parts = new List<(double a, double b, double da, double db)>();
					if (d0 * d1 < 0)
					{
						// The lines cross where the linear difference reaches zero. With x0 = 0,
						// x1 = 10, d0 = 2 and d1 = -3, xz = 10 * 2 / 5 = 4, giving a fill of 4
						// over 0-4 and a cut of 9 over 4-10.
						double xz = x0 + (x1 - x0) * d0 / (d0 - d1);
						parts.Add((x0, xz, d0, 0));
						parts.Add((xz, x1, 0, d1));
					}
					else
					{
						parts.Add((x0, x1, d0, d1));
					}
					foreach (var part in parts)
					{
						double xm = (part.a + part.b) / 2;
						// Both lines have levels at the part's midpoint, because each sorted line
						// covers every distance between its own ends. The test point lies halfway
						// between the two lines.
						double middle = (LevelAt(top, xm).Value + LevelAt(bottom, xm).Value) / 2;
						if (!SelectionPolygon.InPoly2D(xm, middle)) continue;
						// Trapezoid area from the level differences at the part's two ends. A
						// positive area adds to fill and a negative one adds to cut.
						double area = (part.b - part.a) * (part.da + part.db) / 2;
						if (area > 0) fill += area;
						else cut -= area;
					}
				}
				// The cursor is reset before the message box so that the box does not wait under a
				// busy cursor.
				Program.MainForm.Cursor = Cursors.Default;
				MessageBox.Show("Cut: " + ApplicationSettings.Window.GetDecimalString(cut) + "\n" + "Fill:  " + ApplicationSettings.Window.GetDecimalString(fill));
			}
			UnloadRenderItem(RenderItemType.SelectionPolygon);
			SelectionPolygon = null;
			Invalidate();
			Program.MainForm.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Level of a section line (points in distance order) at a distance along it; null
		/// outside the line.
		/// </summary>
		private static double? LevelAt(List<DTMPoint> line, double x)
		{
			// Takes the first segment that contains x. At a shared vertex, the earlier segment
			// gives the level.
			for (int i = 0; i + 1 < line.Count; i++)
			{
				DTMPoint a = line[i], b = line[i + 1];
				if (x < a.X || x > b.X) continue;
				// Linear interpolation. On (0, 10)-(10, 20) at x = 4 this gives 10 + 10 * 4 / 10 =
				// 14. A segment of zero width returns the level of its first point.
				return b.X - a.X < 1e-12 ? a.Y : a.Y + (b.Y - a.Y) * (x - a.X) / (b.X - a.X);
			}
			// A one-point line has a level only at its own distance. Every other x outside the
			// line gives null.
			return line.Count == 1 && Math.Abs(line[0].X - x) < 1e-12 ? line[0].Y : (double?)null;
		}

		/// <summary>
		/// Moves every unlocked triangle of the section model that the drawn line passes through to
		/// the surface at newIndex, then refreshes the model.
		/// </summary>
		public override void FinalizeChangeSurfaceByLine(int newIndex = 0)
		{
			base.FinalizeChangeSurfaceByLine();

			Program.MainForm.Cursor = Cursors.WaitCursor;

			if (ModelList[0] != null && ModelList[0].Triangles != null && ModelList[0].Triangles.Count > 0)
			{
				// SelectionPolygon is used here as the drawn line and must be set whenever the
				// section model has triangles.
				List<Point2D> polygon = SelectionPolygon.Points;
				TriangleSurface newSurface = ModelList[0].GetSurface(newIndex);

				foreach (BELMETO.Models.Triangle triangle in ModelList[0].Triangles)
				{
					if (triangle.PolyLineThrough(polygon) && !triangle.Surface.Locked) triangle.UpdateSurface(newSurface);
				}

				// Only the surface list is passed, so UpdateModel refreshes the model after the
				// surface reassignment.
				ModelList[0].UpdateModel(null, null, ModelList[0].Surfaces, null);
			}

			UnloadRenderItem(RenderItemType.SelectionPolygon);
			SelectionPolygon = null;
			Invalidate();

			Program.MainForm.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Like the line version, but moves the unlocked triangles that TriangleInPoly reports as
		/// inside the polygon.
		/// </summary>
		public override void FinalizeChangeSurfaceInPoly(int newIndex = 0)
        {
            base.FinalizeChangeSurfaceInPoly();

            Program.MainForm.Cursor = Cursors.WaitCursor;

            if (ModelList[0] != null && ModelList[0].Triangles != null && ModelList[0].Triangles.Count > 0)
            {
                List<Point2D> polygon = SelectionPolygon.Points;
                TriangleSurface newSurface = ModelList[0].GetSurface(newIndex);

                foreach (BELMETO.Models.Triangle triangle in ModelList[0].Triangles)
                {
                    if (triangle.TriangleInPoly(polygon) && !triangle.Surface.Locked) triangle.UpdateSurface(newSurface);
                }

                ModelList[0].UpdateModel(null, null, ModelList[0].Surfaces, null);
            }

            UnloadRenderItem(RenderItemType.SelectionPolygon);
            SelectionPolygon = null;
            Invalidate();

            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Moves the unlocked triangles around the chain of highlighted points to the surface at
        /// newIndex. When side is non-zero, only triangles whose centre lies on that side of the
        /// chain are moved.
        /// </summary>
        public override void FinalizeChangeSurfaceAttachedToLine(int newIndex = 0, int side = 0)
        {
            base.FinalizeChangeSurfaceAttachedToLine();

            Program.MainForm.Cursor = Cursors.WaitCursor;

            if (ModelList[0] != null && ModelList[0].Triangles != null && ModelList[0].Triangles.Count > 0)
            {
                if (HighlightedPointsList != null && HighlightedPointsList.Count > 0)
                {
                    TriangleSurface newSurface = ModelList[0].GetSurface(newIndex);
                    // The chain order is the order in which the set enumerates its points.
                    List<DTMPoint> highlightedPoints = HighlightedPointsList.ToList();

                    foreach (DTMPoint pt in highlightedPoints)
                    {
                        if (pt.Triangles == null || pt.Triangles.Count == 0) continue;
                        foreach (BELMETO.Models.Triangle triangle in pt.Triangles)
                        {
                            if (!triangle.Surface.Locked)
                            {
                                DTMPoint pt1 = new DTMPoint();
                                DTMPoint pt2 = new DTMPoint();
                                // Each point's triangles are tested against the segment to the
                                // next point, and the last point uses the segment from the point
                                // before it. A chain of one point is skipped.
                                if (pt == highlightedPoints.Last())
                                {
                                    if (pt == highlightedPoints.First()) continue;
                                    pt1 = highlightedPoints.ElementAt(highlightedPoints.IndexOf(pt) - 1);
                                    pt2 = pt;
                                }else
                                {
                                    if (pt == highlightedPoints.Last()) continue;
                                    pt1 = pt;
                                    pt2 = highlightedPoints.ElementAt(highlightedPoints.IndexOf(pt) + 1);
                                }

                                if (triangle != null)
                                {
                                    bool add = true;

                                    Point2D cent = BELMETO.Maths.Triangle.TriangleCentre(triangle.Point1.X, triangle.Point1.Y, triangle.Point2.X, triangle.Point2.Y, triangle.Point3.X, triangle.Point3.Y);
                                    // The centre is classified against the segment with a 1e-3
                                    // tolerance, and the triangle moves only if that result equals
                                    // side.
                                    if (side != 0) add = Vector.FnOnLine3(pt1.X, pt1.Y, pt2.X, pt2.Y, cent.X, cent.Y, 1e-3) == side;

                                    if (add) triangle.UpdateSurface(newSurface);
                                }
                            }
                        }
                    }
                }

                ModelList[0].UpdateModel(null, null, ModelList[0].Surfaces, null);
            }

            // Only the highlighted-points render item is dropped. HighlightedPointsList and the
            // direction arrows stay in place.
            UnloadRenderItem(RenderItemType.HighlightedPoints);
            Invalidate();

            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Clears the highlight list and loads the selected points as the SelectedPoints render
        /// item, or unloads that item when nothing is selected. Either way, it queues a repaint.
        /// </summary>
        public void RedrawSelectedPoints()
        {
			if (HighlightedPointsList != null) HighlightedPointsList.Clear();

			//Create selected point render item
			if (SelectedPointsList != null && SelectedPointsList.Count > 0)
            {
				Point3D offset = OffsetOrigin;

				int count = SelectedPointsList.Count;
				float[] vertices = new float[3 * count];
				int offsetV = 0;
				foreach (var pt in SelectedPointsList)
                {
					// Vertices are stored relative to OffsetOrigin, as last set by Draw, so floats
					// keep their precision. A point at (1005.2, 2003.1, 50) with origin (1000,
					// 2000) becomes (5.2, 3.1, 50). Z is not shifted.
					vertices[offsetV++] = (float)(pt.X - offset.X);
					vertices[offsetV++] = (float)(pt.Y - offset.Y);
					vertices[offsetV++] = (float)(pt.Z);
                }

				LoadRenderItem(RenderItemType.SelectedPoints, count, vertices);
				Invalidate();
			}else
            {
				UnloadRenderItem(RenderItemType.SelectedPoints);
				Invalidate();
			}
		}

		/// <summary>
		/// Builds the same offset vertex array from SelectedPointsList but loads it as the TempLine
		/// render item, which Draw shows only while TempLine is set.
		/// </summary>
		public void RedrawSection()
		{
			if (HighlightedPointsList != null) HighlightedPointsList.Clear();

			//Create selected point render item
			if (SelectedPointsList != null && SelectedPointsList.Count > 0)
			{
				Point3D offset = OffsetOrigin;

				int count = SelectedPointsList.Count;
				float[] vertices = new float[3 * count];
				int offsetV = 0;
				foreach (var pt in SelectedPointsList)
				{
					vertices[offsetV++] = (float)(pt.X - offset.X);
					vertices[offsetV++] = (float)(pt.Y - offset.Y);
					vertices[offsetV++] = (float)(pt.Z);
				}

				LoadRenderItem(RenderItemType.TempLine, count, vertices);
				Invalidate();
			}
			else
			{
				UnloadRenderItem(RenderItemType.SelectedPoints);
				Invalidate();
			}
		}

		/// <summary>
		/// Loads the highlighted points and, for each one, an arrowhead triangle. With an empty
		/// list, both render items are unloaded. A null list leaves everything unchanged.
		/// </summary>
		public void RedrawHighlightedPoints()
        {
			if (HighlightedPointsList == null) return;

			//Create highlighted point and arrow render item
			if (HighlightedPointsList.Count > 0)
			{
				Point3D offset = OffsetOrigin;

				int count = HighlightedPointsList.Count;
				float[] vertices = new float[3 * count];
				int offsetV = 0;
				foreach (var pt in HighlightedPointsList)
				{
					vertices[offsetV++] = (float)(pt.X - offset.X);
					vertices[offsetV++] = (float)(pt.Y - offset.Y);
					vertices[offsetV++] = (float)(pt.Z);
				}

				LoadRenderItem(RenderItemType.HighlightedPoints, count, vertices);

				count = HighlightedPointsList.Count * 3;
				float[] arrowVerts = new float[count * 9];
				offsetV = 0;
				foreach (var pt in HighlightedPointsList)
				{
					//Draw arrowheads (2 lines) at each end of highlighted point indicator
					double ang = pt.HighlightBearing + (Math.PI * 0.85);
					// The two wing angles are the bearing turned by 0.85 pi either way. The first
					// is wrapped back by 2 pi when it exceeds pi.
					if (ang > Math.PI) ang = ang - 2.0 * Math.PI;
					Point2D tempPoint = Trig.PRC(pt.X, pt.Y, ang, 0.5, 1);
					ang = pt.HighlightBearing - (Math.PI * 0.85);
					if (ang > 2.0 * Math.PI) ang = ang - 2.0 * Math.PI;
					Point2D tempPoint2 = Trig.PRC(pt.X, pt.Y, ang, 0.5, 1);

					// Each triangle is wing, point, wing, with the highlighted point at the apex
					// and the wing points placed by Trig.PRC at 0.5 from it.
					arrowVerts[offsetV++] = (float)(tempPoint.X - offset.X);
					arrowVerts[offsetV++] = (float)(tempPoint.Y - offset.Y);
					arrowVerts[offsetV++] = (float)pt.Z;
					arrowVerts[offsetV++] = (float)(pt.X - offset.X);
					arrowVerts[offsetV++] = (float)(pt.Y - offset.Y);
					arrowVerts[offsetV++] = (float)pt.Z;
					arrowVerts[offsetV++] = (float)(tempPoint2.X - offset.X);
					arrowVerts[offsetV++] = (float)(tempPoint2.Y - offset.Y);
					arrowVerts[offsetV++] = (float)pt.Z;
				}

				LoadRenderItem(RenderItemType.DirectionArrows, count, arrowVerts);
				Invalidate();
			}
			else
			{
				UnloadRenderItem(RenderItemType.HighlightedPoints);
				UnloadRenderItem(RenderItemType.DirectionArrows);
				Invalidate();
			}
		}

		/// <summary>
		/// Same as UpdateForegroundModel: rebuilds the section model's render data.
		/// </summary>
		public void UpdateSection() => ModelList[0].RenderModel();

		/// <summary>
		/// Adds a point to the section model and its point features, zooms to extents when it is
		/// the first point, re-renders the model and highlights the new point.
		/// </summary>
		public override void AddPoint(MouseEventArgs e)
		{
			DTMPoint addPoint = new DTMPoint();
			addPoint.X = 7.0;
			addPoint.Y = 7.0;
			addPoint.Z = 1.0;
			// Non-finite plan coordinates are reset to 0 so that the point stays inside finite
			// bounds.
			if (double.IsInfinity(addPoint.X) || double.IsInfinity(addPoint.Y) || double.IsNaN(addPoint.X) || double.IsNaN(addPoint.Y))
			{
				addPoint.Y = addPoint.X = 0;
			}

			ModelList[0].Points.Add(addPoint);
			ModelList[0].AddPointFeature(addPoint);

			if (ModelList[0].Points.Count == 1) (ParentView as IDTMView)?.ZoomExtents();

			ModelList[0].RenderModel();

			(ParentView as IDTMView)?.HighlightPoint(addPoint, true);
		}

		public void DrawVerticalPositionLine(double distanceAlongSection)
        {
			// Needs a section model with at least two points.
			if (ModelList[0] == null || ModelList[0].Points == null || ModelList[0].Points.Count <= 1) return;

			double length = Vector.FnDistance(ModelList[0].Points[0].X, ModelList[0].Points[0].Y, ModelList[0].Points[ModelList[0].Points.Count - 1].X, ModelList[0].Points[ModelList[0].Points.Count - 1].Y);

            VerticalSectionLine = new Line();
            // The line stands at the given distance and reaches 1000 above the section's highest Z
            // bound and 1000 below its lowest, so it spans the whole view.
            Point3D pt1 = new Point3D(distanceAlongSection, ModelList[0].Bounds.Max.Z + 1000, 0.0);
            Point3D pt2 = new Point3D(distanceAlongSection, ModelList[0].Bounds.Min.Z - 1000, 0.0);
			VerticalSectionLine.Points.Add(pt1);
			VerticalSectionLine.Points.Add(pt2);

			CreateVerticalSectionLineVertices(VerticalSectionLine);

			Invalidate();
			Update();
		}

		/// <summary>
		/// Rebuilds the section shown in this scene from the line between startPoint and endPoint,
		/// then fits the view and reloads the parent view's grid.
		/// </summary>
		public void GenerateCrossSection(DTM modelSectionTakenFrom, Point3D startPoint, Point3D endPoint)
		{
			//Clear current section and setup temp polyline to hold section points
			foregroundModelSectionTakenFrom = modelSectionTakenFrom;
			sectionStartPoint = startPoint;
			sectionEndPoint = endPoint;

            // The previous section model is deleted before a new one is created in its place.
            if (ModelList[0] != null) ModelList[0].DeleteModel();
            ModelList[0] = Program.FileController.CreateNewModel();
			DTM section = ModelList[0];

			// The foreground section comes first and is the only one coloured by surfaces.
			// Background sections follow in BackgroundModels order, which RenderSection relies on
			// when it colours each strip.
			GenerateCrossSectionPolyLine(modelSectionTakenFrom, startPoint, endPoint, modelSectionTakenFrom.ShowSurfaces);
			foreach (DTM backgroundModel2 in Program.FileController.BackgroundModels)
			{
				GenerateCrossSectionPolyLine(backgroundModel2, startPoint, endPoint, false);
			}

			if (ModelList[0].Points != null && ModelList[0].Points.Count >= 0)
			{
				UpdateSectionBoundsAndExtents();
				Update();
				(ParentView as Views.LiveSectionView).LoadGrid();
			}

		}

		/// <summary>
		/// Adds one polyline to the section model and fills it with the points GetSection returns,
		/// copying position, colour and any section label.
		/// </summary>
		public void GenerateCrossSectionPolyLine(DTM dtmToTakeSectionFrom, Point3D startPoint, Point3D endPoint, bool showSurfaceColours = false)

		{
			PolyLine tempPolyLine = new PolyLine();
			// The polyline is added before it is filled, so NumberOfPolyLines() == 1 marks the
			// first call on a fresh section model.
			ModelList[0].AddPolyline(tempPolyLine);

			List<Point3D> sectionPoints = dtmToTakeSectionFrom.GetSection(startPoint, endPoint, getLineIntersections, getModelIntersections, showSurfaceColours);
			if (sectionPoints != null && sectionPoints.Count >= 0)
			{
				foreach (Point3D point in sectionPoints)
				{
					DTMPoint newPoint = new DTMPoint
					{
						X = point.X,
						Y = point.Y,
						Z = point.Z,
						R = point.R,
						G = point.G,
						B = point.B,
					};
					if (point.SectionLabel != null)
					{
						newPoint.SectionLabel = point.SectionLabel;
					}
					// Only the first polyline's nodes also go into the model's Points. Bounds,
					// selection, closest-point search and point drawing therefore see the
					// foreground section only.
					if (ModelList[0].NumberOfPolyLines() == 1)
					{
						ModelList[0].Points.Add(newPoint);
						tempPolyLine.Nodes.Add(ModelList[0].Points[ModelList[0].Points.Count - 1]);
					}else
					{
						tempPolyLine.Nodes.Add(newPoint);
					}

				}
			}
		}

		/// <summary>
		/// Recomputes the section model's bounds and render data, then fits the scene to them as a
		/// cross-section view.
		/// </summary>
		public void UpdateSectionBoundsAndExtents()
		{
			DTM section = ModelList[0];
			if (section.Points == null) return;
			Bounds bounds = new Bounds();
			foreach (DTMPoint currPoint in section.Points)
			{
				// False points are left out, so they do not stretch the bounds.
				if (currPoint.Type != PointType.FalsePoint) bounds.Update(currPoint);
			}
			section.Bounds = bounds;
			// The bounds centre becomes the model offset, which Draw copies into OffsetOrigin.
			section.ModelOffset = bounds.Center;
			section.UpdateBounds = false;
			section.RenderModel();

			InitializeBounds(bounds);
			UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.PointIndicator);
			Type = SceneType.CROSSSECTION;

			// Resets zoom to the new extents after the scene bounds are reinitialised, then
			// repaints.
			ResetZoomToExtents(true, false);
			UpdateBounds();
			Invalidate();
		}
	}
}
