/*
 * Handles point access, point deletion, tunnel shape meshes and cross-section extraction for the
 * point cloud view, against the current octree and the two point-cloud scenes (original and
 * selection). Interactive sections and batches of sections at chainages both run on the shared
 * WorkerPool.SectionWorker. Each caller stores its DoWork and RunWorkerCompleted delegates in
 * WorkerPool fields, attaches them, starts the worker, and detaches them again in the completion
 * handler. Design shape rings are built in ShapeSegmentRings and loaded into both scenes as a
 * triangle mesh and as interval lines. Plan outlines of chainage sections are kept in
 * sectionBounds and loaded into both scenes as one coloured line item by LoadSectionBounds.
 */
using System;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using OpenTK.Graphics.OpenGL4;
using BELMETO.Models;
using BELRORO.Forms;
using BELRORO.Modes;
using BELRORO.Services;
using BELRORO.Controls;
using BELMETO.Maths;
using BELMETO.Services;
using BELMETO.Models.Rendering;

namespace BELRORO.Views
{
	public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
	{

		#region public methods
			
			public PCScene GetCurrentScene()
			{
				// The new PCScene is what comes back for any tab other than the first two, so this
				// method never returns null.
				PCScene scene = new PCScene();
				
				if(tabControlMain.SelectedIndex == 0)
				{
					scene = originalDataControl;
				}
				else if(tabControlMain.SelectedIndex == 1)
				{
					scene = selectedDataControl;
				}
				
				return scene;
			}
			
			public SectionScene GetCurrentSectionScene()
			{
				return null;
			}

			public List<CloudPoint> GetAllPoints()
			{
				// An empty list, not null, is returned both when no cloud is loaded and when the
				// cloud is over the size limit below, so an empty result does not mean the cloud
				// has no points.
				if(CurrentOctree == null)
				{
					return new List<CloudPoint>();
				}
				
				// don't return huge lists!
				if(CurrentOctree.NumPoints > 50000)
				{
					return new List<CloudPoint>();
				}

				List<CloudPoint> allPoints = new List<CloudPoint>();
				List<OctreeNode> nodesInBox = new List<OctreeNode>();
				
				// GetAllNodes fills nodesInBox through the ref list starting from the root, and
				// the points of each node are then loaded with LoadIntoStore and appended in node
				// order.
				CurrentOctree.Root.GetAllNodes(ref nodesInBox);
				
				foreach(OctreeNode node in nodesInBox)
				{
					allPoints.AddRange(node.LoadIntoStore());
				}
				
				return allPoints;
			}
			
			public void DeletePointsFromOctree(ClippingBox deleteArea)
			{
				this.Cursor = Cursors.WaitCursor;
				
				// find all nodes within the clipping box
				List<OctreeNode> nodesInBox = new List<OctreeNode>();
				// CurrentOctree must be loaded before this is called, because it is dereferenced
				// here without a check. GetNodesForBounds collects the nodes touched by the box's
				// bounds, and DeletePoints on each node applies the exact box.
				CurrentOctree.Root.GetNodesForBounds(deleteArea.Bounds, ref nodesInBox);
				
				// delete the points from each node
				Parallel.ForEach(nodesInBox, new ParallelOptions(){ MaxDegreeOfParallelism = 4 }, node => {
					node.DeletePoints(deleteArea);
				});
				
				// delete the render item from each node
				ColorType colorType = ApplicationSettings.PointCloud.GetColorType(SceneType.ORIGINAL);
				ColorType colorType2 = ApplicationSettings.PointCloud.GetColorType(SceneType.SELECTION);
				
				foreach(OctreeNode node in nodesInBox)
				{
					// Only nodes that already had a render item are rebuilt, so nodes that were
					// never drawn are not given GPU data here.
					if(node.RenderItem != null)
					{
						// The old shared item is deleted before the new empty SharedRenderItem
						// takes its place, and the vertices are then reloaded in the original
						// scene's colour type.
						Program.MainForm.DeleteSharedRenderItem(node.RenderItem);

						node.RenderItem = null;
						node.RenderItem = new SharedRenderItem();
						
						node.LoadVertices(colorType);
						
						// If LoadVertices leaves no vertices or colours, the node keeps the empty
						// SharedRenderItem and nothing is created for it. The count is vertices
						// over three, so 300 floats give 100 points.
						if(node.Vertices != null && node.Colors != null)
						{
							Program.MainForm.CreateSharedRenderItem(node.RenderItem, 
							                                        new List<int>{ node.Vertices.Length / 3 }, 
							                                        node.Vertices, 
							                                        node.Colors);
						}
					}
				}
				
				//delete the points still inside the fill scene
				GetCurrentScene().UpdatePointClouds();
				
				//update the section
				if(crossSectionDataControl.CurrentSection?.CalculationPoints.Count > 0)
				{
					// With no current section, the ?. yields null and null > 0 is false, so the
					// section is re-extracted only when it has calculation points. A synthetic
					// left click at (1, 1) stands in for the mouse event.
					UpdateSectionClippingBox(crossSectionDataControl.CurrentSection, GetCurrentScene(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
				}
				
				this.Cursor = Cursors.Default;
			}

		#endregion
		
		#region mode changes

			public void Exit2DModes()
			{
				// The method only acts when the current scene is not 2D and a mode is active. The
				// only mode it closes is DeleteArea.
				if(GetCurrentScene().Is2D || CurrentInterfaceMode == null)
				{
					return;
				}	
				
				if(CurrentInterfaceMode.Mode == InterfaceModes.DeleteArea)
				{
					CurrentInterfaceMode.CloseMode(true);
				}
			}
			
			#endregion
		
		#region cross section functions

			public void RedrawShape()
			{
				// Each of these two calls runs ShapeSegmentRings on its own, so the rings are
				// computed twice.
				UpdateShapeTriangles();
				UpdateShapeInterval();
			}
			
			public void UpdateShapeColor()
			{
				// The shape items carry only vertices, with no colours, so a colour change just
				// rebuilds both items and repaints them through LoadShapeItem.
				RedrawShape();
			}
			
			public void UpdateShapeTriangles()
			{
				// The shape mesh: two triangles for each piece of outline between consecutive rings of a
				// segment. The scenes draw it blended in the shape colour at the shape opacity.
				List<Point3D> triangles = new List<Point3D>();
				foreach(List<List<Point3D>> rings in ShapeSegmentRings())
				{
					// Rings are joined pairwise in chainage order within a segment and never
					// across segments, so a segment with one ring adds no triangles.
					for(int r = 1; r < rings.Count; r++)
					{
						List<Point3D> a = rings[r - 1], b = rings[r];
						// Joining stops at the shorter ring and the wrap index uses that length.
						// An empty ring, where no shape applies, gives n = 0, so no triangles are
						// added next to it.
						int n = Math.Min(a.Count, b.Count);
						for(int j = 0; j < n; j++)
						{
							// The quad a[j], a[j+1], b[j+1], b[j] is split into two triangles.
							// With n = 4, j = 3 wraps to index 0, which closes the tube.
							triangles.AddRange(new[]{ a[j], b[j], b[(j + 1) % n], a[j], b[(j + 1) % n], a[(j + 1) % n] });
						}
					}
				}
				// An empty list unloads the mesh from both scenes.
				LoadShapeItem(RenderItemType.TunnelShape, triangles);
			}
			
			public void UpdateShapeInterval()
			{
				// Every ring (each segment's start and end and every chainage interval) as pairs of line
				// ends, drawn in the interval colour when intervals are shown.
				List<Point3D> lines = new List<Point3D>();
				// The rings of all segments are flattened, so ring edges are drawn but no lines
				// run along the chainage between rings.
				foreach(List<Point3D> ring in ShapeSegmentRings().SelectMany(rings => rings))
				{
					for(int j = 0; j < ring.Count; j++)
					{
						lines.Add(ring[j]);
						// Each edge is written as its two end points, with the last point joined
						// back to the first. A ring of k points gives 2k entries, and an empty
						// ring gives none.
						lines.Add(ring[(j + 1) % ring.Count]);
					}
				}
				LoadShapeItem(RenderItemType.TunnelShapeIntervals, lines);
			}
			
			/// <summary>
			/// The design shape rings of each shape control segment along the current alignment, in world
			/// coordinates: at the segment's start, at each multiple of the chainage interval within it
			/// and at its end. A ring is empty where no shape applies.
			/// </summary>
			List<List<List<Point3D>>> ShapeSegmentRings()
			{
				List<List<List<Point3D>>> segments = new List<List<List<Point3D>>>();
				Alignment alignment = Program.FileController.CurrentAlignment;
				// Without at least two horizontal elements no rings are produced, and both shape
				// items end up unloaded.
				if(alignment == null || alignment.Horizontal.Elements.Count < 2)
				{
					return segments;
				}
				
				// The segments are refreshed before DesignShapeSegments is read, so they follow
				// the current shape control items.
				Geometry.ShapeControl.UpdateSegments();
				// A non-positive interval becomes double.MaxValue, so for positive chainages the
				// loop below adds no intermediate rings, only the start and end.
				double step = ApplicationSettings.Tunnel.ChainageInterval > 0 ? ApplicationSettings.Tunnel.ChainageInterval : double.MaxValue;
				
				foreach(ShapeControlSegment seg in Geometry.ShapeControl.DesignShapeSegments)
				{
					double start = Math.Max(seg.StartChainage, alignment.Horizontal.MinChainage);
					double end = Math.Min(seg.EndChainage, alignment.Horizontal.MaxChainage);
					// Segments are clipped to the alignment's chainage range. A segment wholly
					// outside that range, or one that clips to zero length, is skipped.
					if(end <= start)
					{
						continue;
					}
				
					List<double> chainages = new List<double>{ start };
					// The loop starts at the first multiple of step strictly above start. With
					// start 103, end 135 and step 10, the chainages are 103, 110, 120, 130, 135.
					// With start 100, the first multiple is 110, so 100 is not listed twice.
					for(double ch = (Math.Floor(start / step) + 1) * step; ch < end - 1e-6; ch += step)
					{
						// The 1e-6 margin keeps a multiple equal to end from being added twice.
						// With end 140, 140 fails the test and only the closing 140 is added.
						chainages.Add(ch);
					}
					chainages.Add(end);
				
					// The end ring is taken just inside the segment, so it has this segment's shape and
					// not the next one's. The placed shape gives offsets across the alignment (X) and
					// levels (Y).
					segments.Add(chainages.Select(c => Math.Min(c, end - 1e-6)).Select(ch =>
					{
						// GradeLevel returns the design level and, through the out parameter, the
						// grade. Both go to GetShape together with the cant at the same chainage,
						// so the design shape is placed for that position.
						double level = alignment.Vertical.GradeLevel(ch, out double grade);
						Shape shape = Geometry.ShapeControl.GetShape(ch, alignment, level, alignment.GetCantAtChainage(ch), grade, ShapeType.Design);
				
						// A chainage with no shape gives an empty ring instead of null, which
						// keeps the ring indices of a segment aligned.
						return shape == null ? new List<Point3D>() : shape.ExplodeShape(0, 0, ApplicationSettings.Tunnel.StepSize).Select(p =>
						{
							// The point at this chainage and the shape's offset becomes world X
							// and Y, and the shape's Y becomes world Z.
							Point2D xy = alignment.Horizontal.CoordsAtChAndOffset(ch, p.X);
							return new Point3D(xy.X, xy.Y, p.Y);
						}).ToList();
					}).ToList());
				}
				
				return segments;
			}
			
			/// <summary>
			/// Loads the points as the render item of both scenes, X and Y relative to the centre of B
			/// (the clouds' origin in both scenes) and Z as it is. No points unloads the item.
			/// </summary>
			void LoadShapeItem(RenderItemType type, List<Point3D> points)
			{
				Point3D centre = B.Center;
				// Each point becomes three floats. X and Y are reduced by B's centre before the
				// cast to float, which keeps large world coordinates small enough to hold their
				// precision. Z is kept absolute.
				float[] vertices = points.SelectMany(p => new[]{ (float)(p.X - centre.X), (float)(p.Y - centre.Y), (float)p.Z }).ToArray();
				
				foreach(PCScene scene in new PCScene[]{ originalDataControl, selectedDataControl })
				{
					// The item is unloaded first, so a reload replaces the old geometry instead of
					// adding to it. The count passed is the number of points.
					scene.UnloadRenderItem(type);
					if(points.Count > 0)
					{
						scene.LoadRenderItem(type, points.Count, vertices);
					}
					scene.Invalidate();
				}
			}
			
			public void UpdateShapeFile(Shape newShape)
			{
				// Shapes are keyed by file name with extension, so two paths that share a file
				// name share one entry.
				string shapeNameWithExtension = Path.GetFileName(newShape.FileName);
				
				if(Geometry.ShapeControl.Shapes.ContainsKey(shapeNameWithExtension))
				{
					// An existing entry is replaced in place. Only then are references checked,
					// and only in ShapeItems (Design or DynamicProfile), not in the segment lists.
					Geometry.ShapeControl.Shapes[shapeNameWithExtension] = newShape;
					
					//check if the updated file is a shape used in the tunnel or chainage coords
					if(UpdateShape == true)
						return;
					
					foreach(ShapeControlItem shapeItem in Geometry.ShapeControl.ShapeItems)
					{
						if(shapeItem.Design == shapeNameWithExtension ||
						   shapeItem.DynamicProfile == shapeNameWithExtension)
						{
							UpdateShape = true;
							break;
						}
					}
				}
				else
				{
					// A newly added shape does not raise UpdateShape.
					Geometry.ShapeControl.Shapes.Add(shapeNameWithExtension, newShape);
				}
			}
			
			public void UpdateShapeReference(string oldShapeFile, Shape newShape)
			{
				string oldShapeNameWithExtension = Path.GetFileName(oldShapeFile);
				string newShapeNameWithExtension = Path.GetFileName(newShape.FileName);
				
				// When the new name already exists, the shape goes through UpdateShapeFile, which
				// may also raise UpdateShape from item references. Otherwise it is simply added.
				if(Geometry.ShapeControl.Shapes.ContainsKey(newShapeNameWithExtension))
				{
					UpdateShapeFile(newShape);
				}
				else
				{
					Geometry.ShapeControl.Shapes.Add(newShapeNameWithExtension, newShape);
				}
				
				//add the new link if one is found
				foreach(ShapeControlItem item in Geometry.ShapeControl.ShapeItems)
				{
					// Every item, and every start or end of each segment, that names the old file
					// is renamed to the new one, and each rename raises UpdateShape.
					if(item.Design == oldShapeNameWithExtension)
					{
						item.Design = newShapeNameWithExtension;
						UpdateShape = true;
					}
					if(item.DynamicProfile == oldShapeNameWithExtension)
					{
						item.DynamicProfile = newShapeNameWithExtension;
						UpdateShape = true;
					}
				}
				
				// Both segment lists are checked for null before use, unlike ShapeItems, which is
				// iterated without a check.
				if(Geometry.ShapeControl.DesignShapeSegments != null)
				{
					foreach(ShapeControlSegment seg in Geometry.ShapeControl.DesignShapeSegments)
					{
						if(seg.StartShape == oldShapeNameWithExtension)
						{
							seg.StartShape = newShapeNameWithExtension;
							UpdateShape = true;
						}
						if(seg.EndShape == oldShapeNameWithExtension)
						{
							seg.EndShape = newShapeNameWithExtension;
							UpdateShape = true;
						}
					}
				}
				
				if(Geometry.ShapeControl.DynamicShapeSegments != null)
				{
					foreach(ShapeControlSegment seg in Geometry.ShapeControl.DynamicShapeSegments)
					{
						if(seg.StartShape == oldShapeNameWithExtension)
						{
							seg.StartShape = newShapeNameWithExtension;
							UpdateShape = true;
						}
						if(seg.EndShape == oldShapeNameWithExtension)
						{
							seg.EndShape = newShapeNameWithExtension;
							UpdateShape = true;
						}
					}
				}
				
				// The old entry is removed only after every reference has been moved to the new
				// name.
				if(Geometry.ShapeControl.Shapes.ContainsKey(oldShapeNameWithExtension))
				{
					Geometry.ShapeControl.Shapes.Remove(oldShapeNameWithExtension);
				}
			}
			
			public void GetCrossSection(BELMETOScene s, MouseEventArgs e)
			{
				try
				{
					// Nothing happens without an interface mode, while the section is locked, or
					// for a scene that is not a PCScene. 3D scenes go to Get3DSection, and only 2D
					// scenes use the event queue below.
					if(CurrentInterfaceMode == null || ApplicationSettings.Section.SectionLocked == true)
					{
						return;
					}
					
					PCScene scene = s as PCScene;
					
					if(scene == null)
					{
						return;
					}
					
					if(!scene.Is2D)
					{
						numSections++;
						Get3DSection(scene, e, numSections);
						return;
					}
					
					numSections++;
					// Rapid mouse events are coalesced through sectionEvents. Each call appends
					// its event and waits until it is first in the list, or until the worker is
					// idle and its event is the newest one. In that second case every older event
					// is dropped.
					sectionEvents.Add(e);
					
					while(sectionEvents.First() != e)
					{
						WorkerPool.SectionWorker.CancelAsync();
						
						if((!WorkerPool.SectionWorker.IsBusy) && (sectionEvents.Last() == e))
						{
							sectionEvents.RemoveRange(0, sectionEvents.Count - 1);
							break;
						}
						
						// DoEvents can run nested calls of this method, which append newer events.
						// When there are more than two entries, the second is dropped, so only the
						// oldest and the latest survive. A call whose own event was removed
						// returns without computing anything.
						Application.DoEvents();
						
						if(sectionEvents.Count > 2)
						{
							if(sectionEvents.IndexOf(e) > 1)
							{
								sectionEvents.RemoveAt(1);
							}
						}
						
						if(!sectionEvents.Contains(e))
						{
							return;
						}
					}
					
					// The event that proceeds stays in the list until the next call removes it
					// with RemoveRange, so the list is never left empty after the first section.
					if(!sectionEvents.Contains(e))
					{
						return;
					}
					
					CrossSection section = new CrossSection()
					{
						Name = Path.GetFileNameWithoutExtension(CurrentOctree.FilePath),
						File = Path.GetFileName(CurrentOctree.FilePath)
					};
					
					// distance starts at the largest value and is passed by ref to the
					// closest-point searches below.
					double distance = double.MaxValue; 
					Point3D point = s.GetPointFromScreenPoint(e.X, e.Y);
					
					section.SectionBounds = new Bounds();
					
					if(CurrentInterfaceMode.Mode == BELRORO.Modes.InterfaceModes.LiveSection)
					{
						this.Cursor = Cursors.WaitCursor;
						
						// In LiveSection the section spans the two points of the temporary line,
						// swept by the set distance. When locked to the alignment or in tunnel
						// mode, the alignment name and chainage are recorded only if
						// GetChainageAndOffset finds the section centre on the alignment.
						section.GenerateBoundsFromLineAndSweepDistance(s.TempLine.Points[1], 
						                                               s.TempLine.Points[0], 
						                                               ApplicationSettings.Section.SweepDistance);
						                                               
						if(ApplicationSettings.Section.LockToAlignment || TunnelMode)
						{
							if( Program.FileController.CurrentAlignment != null)
							{
								AlignmentVector5 alignmentPoint = new AlignmentVector5();
							
								if(Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(section.SectionCenter, ref alignmentPoint))
								{
									section.Alignment = Program.FileController.CurrentAlignment.StringName;
									section.Chainage = alignmentPoint.chainage;
								}
							}
						}
					}
					else
					{
						// A perpendicular section takes the bearing from the last temporary-line
						// point to the clicked point and adds π/2, so the section lies at right
						// angles to that line. Otherwise the fixed bearing from the settings, in
						// degrees, is used.
						if(ApplicationSettings.Section.UsePerpendicularSection && s.TempLine.Points.Count >= 1)
						{
							Point3D previousClickPoint = s.TempLine.Points.Last();
							Point3D nextClickPoint = s.GetPointFromScreenPoint(e.X, e.Y);
							
							double bearing = Trig.RPC(previousClickPoint.X, 
							                            previousClickPoint.Y, 
							                            nextClickPoint.X, 
							                            nextClickPoint.Y, 
							                            1);
			
							section.GenerateBoundsFromPoints(point.X, 
							                                 point.Y, 
							                                 ApplicationSettings.Section.Length, 
							                                 ApplicationSettings.Section.SweepDistance, 
							                                 bearing + (Math.PI / 2.0));
						}
						else
						{
							section.GenerateBoundsFromPoints(point.X, 
							                                 point.Y, 
							                                 ApplicationSettings.Section.Length, 
							                                 ApplicationSettings.Section.SweepDistance, 
							                                 Trig.DegToRad(ApplicationSettings.Section.Bearing));
						}
					}
					
					section.ClippingBox.UpdateBounds(s.ModelBounds);
					
					//get the bearing of the wall plane
					double h1 = 0.0;
					double z1 = 0.0;
					
					// The ref overload of RPC returns the bearing from the left centre to the
					// right centre in h1, and that value becomes the section's bearing.
					Trig.RPC(section.SectionCenterLeft.X, section.SectionCenterLeft.Y, 
					         section.SectionCenterRight.X, section.SectionCenterRight.Y, 
					         ref h1, ref z1, 
					         1);

					section.Bearing = h1;

					Point3D modelCenter = s.ModelBounds.Center;

					double modelX = modelCenter.X;
					double modelY = modelCenter.Y;
					
					//get the section bounds to show on the plan view
					if(ApplicationSettings.Section.ShowBounds)
					{
						float[] color = new float[]{};
						float[] normals = new float[]{};
						
						section.ClippingBox.SetBoundsBorders(ref color, ref normals, modelX, modelY, 0.0, 1f, 0.953f, 0.0588f);
					}
					
					if(!WorkerPool.RenderWorker.IsBusy)
					{
						s.Invalidate();
					}
					
					// New handlers are stored only after the worker has stopped. While DoEvents
					// pumps messages, the previous run's completion handler detaches the delegates
					// still held in the WorkerPool fields. Overwriting those fields earlier would
					// make it detach the new handlers and leave the old ones attached.
					if(WorkerPool.SectionWorker.IsBusy)
					{
						WorkerPool.SectionWorker.CancelAsync();
					}
					
					while(WorkerPool.SectionWorker.IsBusy)
					{
						System.Windows.Forms.Application.DoEvents();
						WorkerPool.SectionWorker.CancelAsync();
					}

					//background work
					WorkerPool.SectionWorkerDoWork = new DoWorkEventHandler((object sender, DoWorkEventArgs args) =>
					{
						try
						{
							if(WorkerPool.SectionWorker.CancellationPending)
							{
								args.Cancel = true;
								return;
							}
							
							if(s.Type == SceneType.SELECTION)
							{
								// Selection sections use only unfiltered selection zones, minus
								// the deselection zones. LiveSection takes every point in the box,
								// while a click searches for the points closest along the ray from
								// the cursor.
								List<ZonePolygon> zonesToUse = Geometry.SelectionZones.Where(a => a.Filtered == false).ToList();
								
								if(CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
								{
									if(!CurrentOctree.Root.GetSectionFromSelectionWithoutClosest(ref section, 
									                                                     zonesToUse, 
									                                                     Geometry.DeselectionZones, 
									                                                     ref WorkerPool.SectionWorker,
									                                                     args)) return;
								}
								else
								{
									if(!CurrentOctree.Root.GetSectionFromSelectionWithClosest(s.GetRayFromScreenPoint(e.X, e.Y), 
									                                                      ref section, 
									                                                      zonesToUse, 
									                                                      Geometry.DeselectionZones, 
									                                                      ref distance, 
									                                                      ref WorkerPool.SectionWorker,
									                                                      args)) return;
								}
								
								if(scene.FilteredPoints != null)
								{
									OctreeInterop.GetPointsFromFilter(scene.FilteredPoints, ref section);
								}
								
								// A section with no points is replaced by an empty CrossSection,
								// which still receives the colour and Z range below.
								if(section.OriginalPoints.Count <= 0)
								{
									section = new CrossSection();
								}
								else
								{
									section.CalculationPoints = section.OriginalPoints;
								}
							}
							else
							{
								if(CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
								{
									// The alignment is handed on only when locking is on and a
									// chainage was found. A chainage of 1e+20 is treated as none,
									// and tunnel mode alone does not pass the alignment.
									Alignment alignment = (ApplicationSettings.Section.LockToAlignment && (section.Chainage != 1e+20)) ? Program.FileController.CurrentAlignment : null;
									
									if(!CurrentOctree.Root.GetSectionWithoutClosest(ref section, ref WorkerPool.SectionWorker, args, alignment)) return;
								}
								else
								{
									if(!CurrentOctree.Root.GetSectionWithClosest(s.GetRayFromScreenPoint(e.X, e.Y), ref section, ref distance, ref WorkerPool.SectionWorker, args)) return;
								}
							}
							
							// Design shapes and their results are computed only for live sections
							// under alignment locking or tunnel mode, with an alignment, at least
							// one shape item and GetTunnel true. Every other path takes the
							// original points as the calculation points.
							if( (ApplicationSettings.Section.LockToAlignment || TunnelMode) &&
							   (CurrentInterfaceMode.Mode == InterfaceModes.LiveSection) )
							{
								if(Program.FileController.CurrentAlignment != null && 
								   Geometry.ShapeControl != null && 
								   Geometry.ShapeControl.ShapeItems != null && 
								   Geometry.ShapeControl.ShapeItems.Count >= 1 && 
								   Program.GetTunnel() == true)
								{
									section.GetSectionShapes(Program.FileController.CurrentAlignment, 
									                         Geometry.ShapeControl, 
									                         ApplicationSettings.Tunnel, 
									                         ref WorkerPool.SectionWorker);
									                         
									if(section.DesignShape != null)
									{
										SectionView.CalculateSectionResults(section, -1);
									}
								}
								else
								{
									section.CalculationPoints = section.OriginalPoints;
								}
							}
							else
							{
								section.CalculationPoints = section.OriginalPoints;
							}
							
							if(section.CalculationPoints.Count <= 0)
							{
								section = new CrossSection();
							}
							
							section.SectionColor = ApplicationSettings.PointCloud.GetColorType(s.Type);
							section.SourceMinZ = s.ModelBounds.Min.Z;
							section.SourceMaxZ = s.ModelBounds.Max.Z;
							// The clipping box is narrowed to the section's Y range from its
							// bounds.
							section.ClippingBox.UpdateBounds(section.SectionBounds.Min.Y, section.SectionBounds.Max.Y);
							
							if(WorkerPool.SectionWorker.CancellationPending)
							{
								args.Cancel = true;
								return;
							}
							
							if(WorkerPool.SectionWorker.CancellationPending)
							{
								args.Cancel = true;
							}
							
						}
						catch
						{
							// Any exception in the work becomes a cancellation, so the completion
							// handler discards the result.
							args.Cancel = true;
						}
					});
					
					WorkerPool.SectionWorkerCompleted = new RunWorkerCompletedEventHandler((object sender, RunWorkerCompletedEventArgs args) =>
					{
						// The handlers are detached first, before any early return, so the shared
						// worker is free for the next caller in every case.
						WorkerPool.SectionWorker.DoWork -= WorkerPool.SectionWorkerDoWork;
						WorkerPool.SectionWorker.RunWorkerCompleted -= WorkerPool.SectionWorkerCompleted;
						
						lock(Program.MainForm.CloseLock)
						{
							this.Cursor = Cursors.Default;
							
							if(Program.MainForm.IsClosed) return;
							
							// If the worker has already been started again, or this run was
							// cancelled, the result is dropped. Otherwise it goes to
							// UpdateCrossSection under CloseLock, and only while the main form is
							// open.
							if(WorkerPool.SectionWorker.IsBusy)
							{
								return;
							}
							
							if(args.Cancelled == true)
							{
								return;
							}
							
							if(!WorkerPool.RenderWorker.IsBusy)
							{
								s.Invalidate();
							}
							
							UpdateCrossSection(section, false);
						}
					});
					
					WorkerPool.SectionWorker.DoWork += WorkerPool.SectionWorkerDoWork;
					WorkerPool.SectionWorker.RunWorkerCompleted += WorkerPool.SectionWorkerCompleted;
					WorkerPool.SectionWorker.RunWorkerAsync();
				}
				catch
				{
				}
			}

			public void ReturnCrossSection()
			{
				// The section view's scene is docked and listened to again for its next showing.
				SectionView?.ReturnCrossSection();
				crossSectionDataControl.Visible = true;
				crossSectionDataControl.Enabled = true;
				
				// The click handlers are added again each time the control is docked back.
				crossSectionDataControl.MouseClick += new MouseEventHandler(this.SectionClick);
				crossSectionDataControl.MouseDoubleClick += new MouseEventHandler(this.crossSectionDataControl_MouseDoubleClick);
				
				this.splitContainer1.Panel2.Controls.Add(crossSectionDataControl);
				
				this.splitContainer1.Panel2.Controls.Add(sectionMenuStrip);
				sectionMenuStrip.Dock = DockStyle.Bottom;
				
				crossSectionDataControl.Dock = DockStyle.Fill;
				
				// The section's own panel in splitContainer3 is collapsed, and the lower panel of
				// splitContainer1, which now holds the section control, is shown.
				splitContainer3.Panel2Collapsed = true;
				splitContainer1.Panel2Collapsed = false;
				
				// The "selPoint" one-time buffer is unloaded before the scene is reset.
				Program.MainForm.UnloadBufferFromDictionary(crossSectionDataControl, crossSectionDataControl.OneTimeBuffers, "selPoint");
				
				crossSectionDataControl.Reset();
				
				crossSectionDataControl.Invalidate();
				
				originalDataControl.Invalidate();
				selectedDataControl.Invalidate();
			}
			
			public void ResetCrossSection()
			{
				if(SectionView == null) return;
			}
			
			public void CancelSection()
			{
				// This call blocks on the UI thread, pumping messages, until the worker reports
				// idle, so other UI handlers can run during the wait.
				while(WorkerPool.SectionWorker.IsBusy)
				{
					WorkerPool.SectionWorker.CancelAsync();
					Application.DoEvents();
				}
			}
			
			public void UpdateSection()
			{
				crossSectionDataControl.Invalidate();
			}
			
			public void DrawSectionScale()
			{
				
			}
			
			public void RedrawSection()
			{
				SectionView?.RedrawSection();
			}

			public void ManageSectionChainages()
			{
				if(Program.GetCrossection() == false)
				{
					BELMETOMessageBox.Show(Program.Language.SectionsLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if(Program.FileController.CurrentAlignment == null)
				{
					BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				if(CurrentOctree == null)
				{
					BELMETOMessageBox.Show(Program.Language["MB_0037"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				List<double> chainages = new List<double>();
				List<String> alignments = Helpers.GetAlignmentList(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "/Alignment Strings/");
				// The first entry of the alignment list is dropped before the list goes to the
				// dialog.
				alignments.RemoveAt(0);
				
				if(SectionView != null && SectionView.CrossSectionList != null && SectionView.CrossSectionList.Count >= 1)
				{
					foreach(CrossSection crsect in SectionView.CrossSectionList)
					{
						// Sections already in the view that have a chainage (not 1e+20) are passed
						// to the dialog as existing chainages.
						if(crsect.Chainage != 1e+20)
						{
						 	chainages.Add(crsect.Chainage);
						}
					}
				}
				
				using(TakeSections takeSectionsDialog = new TakeSections(this, alignments, Program.FileController.CurrentAlignment, chainages, CurrentOctree.NumAccepted))
				{
					if(takeSectionsDialog.ShowDialog() == DialogResult.OK)
					{
						// The alignment is updated when requested, even if the chainage list then
						// turns out empty and no sections are taken.
						if(takeSectionsDialog.UpdateAlignment == true)
						{
							Program.FileController.UpdateAlignment(takeSectionsDialog.Alignment);
						}
						
						if(takeSectionsDialog.UpdateAlignment == true || takeSectionsDialog.UpdateChainages == true)
						{
							if(takeSectionsDialog.Chainages.Count <= 0)
							{
								return;
							}

							while(WorkerPool.SectionWorker.IsBusy)
							{
								WorkerPool.SectionWorker.CancelAsync();
								Application.DoEvents();
							}

							BELMETOProgressBar progressDialog = new BELMETOProgressBar(Program.Language["MB_0203"], WorkerPool.SectionWorker);
							progressDialog.EnableSecondaryProgress(false);

							// The colour type and the Z range are read on the UI thread before the
							// worker starts, and every section in the batch reuses them.
							PCScene currentScene = GetCurrentScene();
							ColorType colorType = ApplicationSettings.PointCloud.GetColorType(currentScene.Type);
							
							double minZ = currentScene.ModelBounds.Min.Z;
							double maxZ = currentScene.ModelBounds.Max.Z;
							
							//background work
							WorkerPool.SectionWorkerDoWork = new DoWorkEventHandler((object s, DoWorkEventArgs args) =>
							{
								// The list and the outlines are cleared at the start of the work,
								// so a cancelled batch leaves only the sections taken so far.
								SectionView.CrossSectionList.Clear();
								ClearSectionBounds();

								int i = 0;
								
								foreach(double chainage in takeSectionsDialog.Chainages)
								{
									if(WorkerPool.SectionWorker.CancellationPending == true)
									{
										args.Cancel = true;
										return;
									}
									
									// Progress is shown before i is incremented. For the fourth of
									// 12 chainages it reads 3 of 12 at 25%.
									progressDialog.UpdatePrimaryProgress(string.Format(Program.Language["MB_0202"], i, takeSectionsDialog.Chainages.Count), (int)(100.0 * ((double)i / takeSectionsDialog.Chainages.Count)));
									i++;
									
									// The section runs across the alignment at this chainage, from
									// the report's maximum offset to its minimum offset, and the
									// sweep distance is doubled for these sections.
									Point2D ptMax = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chainage, ApplicationSettings.Report.MaxOffset);
									Point2D ptMin = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chainage, ApplicationSettings.Report.MinOffset);

									CrossSection section = new CrossSection()
									{
										Name = Path.GetFileNameWithoutExtension(CurrentOctree.FilePath),
										File = Path.GetFileName(CurrentOctree.FilePath)
									};
									
									section.GenerateBoundsFromLineAndSweepDistance(ptMax, 
									                                               ptMin, 
									                                               ApplicationSettings.Section.SweepDistance * 2);
									section.Chainage = chainage;
									section.Bearing = Trig.RPC(section.SectionCenterLeft.X, section.SectionCenterLeft.Y, section.SectionCenterRight.X, section.SectionCenterRight.Y, 1);
				
									// A chainage whose section cannot be extracted is skipped, and
									// the batch goes on with the next one.
									if(!CurrentOctree.Root.GetSectionWithoutClosest(ref section, ref WorkerPool.SectionWorker, args, Program.FileController.CurrentAlignment))
									{
										continue;
									}
									
									section.ClippingBox.UpdateBounds(section.SectionBounds.Min.Y, section.SectionBounds.Max.Y);
									
									if(WorkerPool.SectionWorker.CancellationPending)
									{
										args.Cancel = true;
										return;
									}

									section.CalculationPoints = section.OriginalPoints;
									
									double scaleX = 0;
									double scaleY = 0;
									
									ApplicationSettings.Report.GetScaleForSection(section.SectionBounds, ref scaleX, ref scaleY);
									
									if(Program.GetTunnel() == true)
									{
										section.GetSectionShapes(Program.FileController.CurrentAlignment, 
																 Geometry.ShapeControl, 
										                         ApplicationSettings.Tunnel, 
										                         ref WorkerPool.SectionWorker);
										                         
										if(section.DesignShape != null)
										{
											SectionView.CalculateSectionResults(section, -1);
										}
									}
									
									section.ScaleX = scaleX;
									section.ScaleY = scaleY;
									
									section.Alignment = takeSectionsDialog.String;
									section.SectionColor = colorType;
									section.SourceMinZ = minZ;
									section.SourceMaxZ = maxZ;
									
									// Only sections with points are listed and outlined.
									// AddSectionBounds is called from the worker thread, which is
									// why sectionBounds is locked and LoadSectionBounds marshals
									// to the UI thread.
									if(section.CalculationPoints.Count >= 1)
									{
										SectionView.CrossSectionList.Add(section);
										AddSectionBounds(section);
									}
								}
								
								// In scale mode 1 every section gets the largest ScaleX and the
								// largest ScaleY found, taken separately. Scales (100, 50) and
								// (200, 20) both become (200, 50).
								if(ApplicationSettings.Report.ScaleMode == 1)
								{
									double largestX = double.MinValue;
									double largestY = double.MinValue;
									
									foreach(CrossSection section in SectionView.CrossSectionList)
									{
										if(section.ScaleX > largestX)
										{
											largestX = section.ScaleX;
										}
										if(section.ScaleY > largestY)
										{
											largestY = section.ScaleY;
										}
									}
									
									for(int i2 = 0; i2 < SectionView.CrossSectionList.Count; i2++)
									{
										SectionView.CrossSectionList[i2].ScaleX = largestX;
										SectionView.CrossSectionList[i2].ScaleY = largestY;
									}
								}
							});
							
							WorkerPool.SectionWorkerCompleted = new RunWorkerCompletedEventHandler((object s, RunWorkerCompletedEventArgs args) =>
							{
								// The progress dialog is closed and the handlers are detached
								// before the closed-form and cancel checks, so both happen even
								// when the view is not shown.
								GC.Collect();

								progressDialog.Close();
								
								WorkerPool.SectionWorker.DoWork -= WorkerPool.SectionWorkerDoWork;
								WorkerPool.SectionWorker.RunWorkerCompleted -= WorkerPool.SectionWorkerCompleted;
								
								lock(Program.MainForm.CloseLock)
								{
									if(Program.MainForm.IsClosed)
										return;

									this.Cursor = Cursors.Default;

									if(args.Cancelled == true)
									{
										return;
									}
									
									// The section view is popped out if it is hidden, then set up
									// for the new list, and the original scene is repainted to
									// show the new outlines.
									if(!SectionView.Visible)
									{
										PopoutSection();
									}

									SectionView.SetupMode();
									
									originalDataControl.Invalidate();
								}
							});
							
							this.Cursor = Cursors.WaitCursor;

							WorkerPool.SectionWorker.DoWork += WorkerPool.SectionWorkerDoWork;
							WorkerPool.SectionWorker.RunWorkerCompleted += WorkerPool.SectionWorkerCompleted;
							
							progressDialog.Show();
							WorkerPool.SectionWorker.RunWorkerAsync();
						}
					}
				}
			}
			
			public void AddSectionBounds(CrossSection section)
			{
				// Sections without a chainage (1e+20) get no plan outline.
				if(section.Chainage == 1e+20)
				{
					return;
				}
				
				float[] color = new float[]{};
				float[] normals = new float[]{};
				
				// Outlines are built relative to the centre of the original scene's model bounds.
				Point3D modelCenter = originalDataControl.ModelBounds.Center;
				
				double modelX = modelCenter.X;
				double modelY = modelCenter.Y;
				
				section.ClippingBox.SetBoundsBorders(ref color, ref normals, modelX, modelY, 0.0, 1f, 0.953f, 0.0588f);
				
				lock(sectionBounds)
				{
					// The dictionary is keyed by the section object, so adding the same section
					// again replaces its outline.
					sectionBounds[section] = (color, normals);
				}
				LoadSectionBounds();
			}
			
			public void ClearSectionBounds()
			{
				lock(sectionBounds)
				{
					sectionBounds.Clear();
				}
				LoadSectionBounds();
			}
			
			/// <summary>The plan outline (colours, vertices) of each section taken at a chainage.</summary>
			readonly Dictionary<CrossSection, (float[], float[])> sectionBounds = new Dictionary<CrossSection, (float[], float[])>();
			
			/// <summary>
			/// Hands every section outline to both scenes as one set of coloured lines, which the
			/// scenes draw in plan when their section markers are shown.
			/// </summary>
			void LoadSectionBounds()
			{
				if(InvokeRequired)
				{
					// Invoke runs the method on the UI thread and blocks the caller until it
					// finishes, which is how a worker thread can call it.
					Invoke(new MethodInvoker(LoadSectionBounds));
					return;
				}
				float[] colors, vertices;
				lock(sectionBounds)
				{
					// Both arrays come from the same Values enumeration under the lock, so the
					// colours and vertices of each section stay in matching order.
					colors = sectionBounds.Values.SelectMany(b => b.Item1).ToArray();
					// Item2, filled through the normals parameter of SetBoundsBorders, serves as
					// the vertex array, with three floats per vertex.
					vertices = sectionBounds.Values.SelectMany(b => b.Item2).ToArray();
				}
				foreach(PCScene scene in new PCScene[]{ originalDataControl, selectedDataControl })
				{
					scene.UnloadRenderItem(RenderItemType.SectionBounds);
					if(vertices.Length > 0)
					{
						scene.LoadRenderItem(RenderItemType.SectionBounds, vertices.Length / 3, vertices, colors);
					}
					scene.Invalidate();
				}
			}
			
			public void UpdateSectionBoundsColor(CrossSection section)
			{
				if(section.Chainage == 1e+20)
				{
					return;
				}

				float[] color = new float[]{};
				float[] normals = new float[]{};
				
				Point3D modelCenter = originalDataControl.ModelBounds.Center;
				
				double modelX = modelCenter.X;
				double modelY = modelCenter.Y;
				
				section.ClippingBox.SetBoundsBorders(ref color, ref normals, modelX, modelY, 0.0, 1f, 0.953f, 0.0588f);
				
				lock(sectionBounds)
				{
					// Unlike AddSectionBounds, this never adds an entry. A section that is not
					// registered only causes a reload of the existing outlines.
					if(sectionBounds.ContainsKey(section))
					{
						sectionBounds[section] = (color, normals);
					}
				}
				LoadSectionBounds();
			}
			
			#endregion
	}
}
