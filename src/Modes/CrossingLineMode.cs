/*
 * Selects points by drawing a two-point line across line features. Each left click adds a point to
 * the scene's TempLine. Once it holds two, SelectByLine adds to the DTM scene's SelectedPointsList
 * every visible point of each drawn feature the line crosses, and the temporary line is cleared so
 * the next click starts a new one. The rubber band is shown only while one point waits for its
 * partner, and the help text alternates between the two prompts. Right click or Escape clears the
 * line and returns the view to its default mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELRORO;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// This class can be used to make a selection by a line, delineation mode
    /// </summary>
    public class CrossingLineMode : InterfaceMode
    {

        /// <summary>
        /// Constructor of class
        /// </summary>
        public CrossingLineMode(BELMETOScene scene) : base()
        {
            Mode = InterfaceModes.CrossingLine;
            HelpText = Program.Language["MD_0035"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            //left mouse button
            if (e.Button == MouseButtons.Left)
            {
                // A missing line, or one that is already complete, is replaced so that this click
                // becomes the first point of a new line.
                if (Scene.TempLine == null || Scene.TempLine.Points == null || Scene.TempLine.Points.Count >= 2)
                {
                    Scene.TempLine = new Line();
                }

                Scene.AddLinePoint(Scene.GetPointFromScreenPoint(e.X, e.Y));

                //if we have 2 points -> end line and select by line
                if (Scene.TempLine.Points.Count == 2)
                {
                    // Restores the first-point prompt for the next line before selecting.
                    HelpText = Program.Language["MD_0035"];
                    Program.MainForm.UpdateHelpText(HelpText);
                    // Runs while TempLine still holds both points, because SelectByLine reads them
                    // and returns early otherwise.
                    SelectByLine();

                    //clear the line
                    Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.TempLine);
                    Scene.Invalidate();
                    // Starts an empty line so the next left click begins afresh.
                    Scene.TempLine = new Line();
                }
                //if we have only 1 point -> wait for second
                else if (Scene.TempLine.Points.Count == 1)
                {
                    // One point is placed, so the prompt asks for the second.
                    HelpText = Program.Language["MD_0036"];
                    Program.MainForm.UpdateHelpText(HelpText);
                }
            }

            // The press position is recorded for every button, after any left-click handling.
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;

            //right mouse button
            if (e.Button == MouseButtons.Right)
            {
                // A right click leaves the mode without selecting, even when one point is already
                // placed.
                CloseMode();

                if (Scene.ParentView is IDTMView)
                {
                    (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
        }
        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
                return;
            }

            // Exactly one point means the line is in progress; with zero or two points no rubber
            // band is drawn.
            if (Scene.TempLine?.Points?.Count == 1)
            {
                Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
        }
        public override void DoKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                CloseMode(true);

                if (Scene.ParentView is IDTMView)
                {
                    (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
        }
        public override void CloseMode(bool updateButton = true)
        {
            //clear the line
            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.TempLine);
            Scene.Invalidate();
            Scene.TempLine = new Line();

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

        /// <summary>
        /// Adds to the existing selection without clearing it, so repeated lines accumulate points.
        /// It acts only on a DTMScene; any other scene type is left unchanged.
        /// </summary>
        private void SelectByLine()
        {
            if (Scene.TempLine?.Points.Count != 2)
            {
                return;
            }

            DTMScene dtmScene = Scene as DTMScene;
            if (dtmScene != null)
            {
                // There is nothing to select against when the foreground model is missing or has
                // no points.
                if (dtmScene.ForegroundModel == null || dtmScene.ForegroundModel.Points?.Count <= 0)
                {
                    return;
                }

                // Creates the selection set on first use.
                if (dtmScene.SelectedPointsList == null)
                {
                    dtmScene.SelectedPointsList = new HashSet<DTMPoint>();
                }

                if (dtmScene.ForegroundModel.LineFeatures != null)
                {
                    Point3D lineP1 = Scene.TempLine.Points.First();
                    Point3D lineP2 = Scene.TempLine.Points.Last();

                    // Each feature type maps to a collection that holds ordinary feature items and
                    // CAD items, each keyed by id to a list.
                    foreach (string lfType in dtmScene.ForegroundModel.LineFeatures.Keys)
                    {
                        LineFeatureCollection lfCollection = dtmScene.ForegroundModel.LineFeatures[lfType];
                        if (lfCollection == null)
                        {
                            continue;
                        }

                        if (lfCollection.FeatureItems != null)
                        {
                            foreach (string lfId in lfCollection.FeatureItems.Keys)
                            {
                                List<LineFeatureItem> lfItemList = lfCollection.FeatureItems[lfId];
                                if (lfItemList?.Count <= 0)
                                {
                                    continue;
                                }

                                foreach (LineFeatureItem lfItem in lfItemList)
                                {
                                    // Items on layers that are not drawn are skipped entirely.
                                    if (dtmScene.ForegroundModel.GetLayer(lfItem.Layer).Draw)
                                    {
                                        DTMPoint p2 = null;
                                        bool intersected = false;

                                        // Each point is paired with the next one and the last with
                                        // the first, so the item is tested as a closed ring:
                                        // points A, B, C test AB, BC and CA.
                                        for (int index = 0; index < lfItem.Points.Count; index++)
                                        {
                                            DTMPoint item = lfItem.Points[index];
                                            if (index + 1 >= lfItem.Points.Count)
                                            {
                                                //join the last point back to the first
                                                p2 = lfItem.Points[0];
                                            }
                                            else
                                            {
                                                p2 = lfItem.Points[index + 1];
                                            }

                                            if (Intersection.IntersectLines(item, p2, lineP1, lineP2))
                                            {
                                                intersected = true;
                                                // One crossing is enough, so the remaining segments
                                                // are not tested.
                                                break;
                                            }
                                        }

                                        if (intersected)
                                        {
                                            // The whole item is selected, but only points on at
                                            // least one visible layer are added.
                                            foreach (DTMPoint p in lfItem.Points)
                                            {
                                                if (dtmScene.ForegroundModel.IsOneOrMoreLayerVisible(p) &&
                                                    !dtmScene.SelectedPointsList.Contains(p))
                                                {
                                                    dtmScene.SelectedPointsList.Add(p);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (lfCollection.CADFeatureItems != null)
                        {
                            foreach (string lfId in lfCollection.CADFeatureItems.Keys)
                            {
                                List<CADLineFeatureItem> lfItemList = lfCollection.CADFeatureItems[lfId];
                                if (lfItemList?.Count <= 0)
                                {
                                    continue;
                                }

                                foreach (CADLineFeatureItem lfItem in lfItemList)
                                {
                                    // A CAD item is a single segment from StartLine to EndLine and
                                    // needs both ends to be tested.
                                    if (lfItem?.StartLine == null)
                                    {
                                        continue;
                                    }

                                    if (lfItem?.EndLine == null)
                                    {
                                        continue;
                                    }

                                    // On a crossing, each endpoint is added on its own, and only
                                    // if it lies on a visible layer.
                                    if (Intersection.IntersectLines(lfItem.StartLine, lfItem.EndLine, lineP1, lineP2))
                                    {
                                        if (!dtmScene.SelectedPointsList.Contains(lfItem.StartLine) &&
                                            dtmScene.ForegroundModel.IsOneOrMoreLayerVisible(lfItem.StartLine))
                                        {
                                            dtmScene.SelectedPointsList.Add(lfItem.StartLine);
                                        }
                                        if (!dtmScene.SelectedPointsList.Contains(lfItem.EndLine) &&
                                            dtmScene.ForegroundModel.IsOneOrMoreLayerVisible(lfItem.EndLine))
                                        {
                                            dtmScene.SelectedPointsList.Add(lfItem.EndLine);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Redraws the selection markers and repaints once, after all features have been
                // processed.
                dtmScene.RedrawSelectedPoints();
                dtmScene.Invalidate();
            }
        }
    }
}
