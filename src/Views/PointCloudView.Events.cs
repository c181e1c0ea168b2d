/*
 * Handles the toolbar actions and control events of a point cloud view with an original scene and
 * a selected-data scene, plus a cross-section control. Three mode slots are kept: a control mode,
 * a movement mode and an interface mode. Toolbar methods clear the movement and interface slots,
 * ask CanActivateMode, then install a new mode object and show its help. Mouse events on both
 * scene controls go to the control mode first, then the movement mode, then the interface mode.
 * SectionClick turns a click in the section control into a point in the current scene.
 */
using BELMETO;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Modes;
using BELRORO.Services;
using BELRORO.Tabs;

namespace BELRORO.Views {
	#region PointCloudView
	public partial class PointCloudView:View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl {
		#region ToolStrip Buttons
		#region RemoveFilter
		/// <summary>
		/// Clears the filter result from the selected-data scene. A filter run still in progress is
		/// cancelled first, and a warning follows once it stops. Nothing further happens without an
		/// octree, with no filtered points, or if the user does not answer Yes.
		/// </summary>
		private void RemoveFilter() {
			if(WorkerPool.FilterWorker.IsBusy) {
				WorkerPool.FilterWorker.CancelAsync();

				// CancelAsync only asks for cancellation, so the UI thread keeps pumping messages
				// with DoEvents until the worker reports it is no longer busy.
				while(WorkerPool.FilterWorker.IsBusy) {
					Application.DoEvents();
				}

				BELMETOMessageBox.Show(Program.Language["MB_0150"], Program.Language["MW_0019"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			if(CurrentOctree == null) {
				return;
			}

			if(selectedDataControl.FilteredPoints == null || selectedDataControl.FilteredPoints.Count <= 0) {
				return;
			}

			if(BELMETOMessageBox.Show(Program.Language["MB_0059"], Program.Language.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
				return;
			}

			// An empty list replaces the old one rather than null, so later Count checks such as
			// the one above keep working.
			selectedDataControl.FilteredPoints = new List<CloudPoint>();
			selectedDataControl.UnloadRenderItem(RenderItemType.FilteredPoints);

			// Every selection zone is marked unfiltered, so none of them still claims a filter
			// result after the points are gone.
			foreach(ZonePolygon zone in Geometry.SelectionZones) {
				zone.Filtered = false;
			}

			// After the scene is unloaded the user data is marked unsaved, and the point clouds
			// are rebuilt and redrawn.
			selectedDataControl.UnloadModelFromScene(CurrentOctree);
			SavedUserData = false;
			selectedDataControl.UpdatePointClouds();
			selectedDataControl.Invalidate();
		}
		#endregion

		#region AddPoint
		/// <summary>
		/// Like the other toolbar mode methods, this clears the movement and interface modes first
		/// and then asks CanActivateMode whether the current control mode allows the new mode. If
		/// it does not, a message naming the refused mode and the current control mode is shown.
		/// </summary>
		private void AddPoint() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			if(CanActivateMode(InterfaceModes.AddPoint)) {
				CheckModeButton(InterfaceModes.AddPoint, true, 0, false);
				CurrentInterfaceMode = new AddPointMode(GetCurrentScene());
				// The mode's help panel goes into cell (0, 1) of tableLayoutPanel1, and the help
				// text is also sent to the main form.
				tableLayoutPanel1.Controls.Add(CurrentInterfaceMode.HelpPanel, 0, 1);
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.AddPoint.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region AddLine
		private void AddLine() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			if(CanActivateMode(InterfaceModes.AddLine)) {
				CheckModeButton(InterfaceModes.AddLine, true, 0, false);
				CurrentInterfaceMode = new AddLineMode(GetCurrentScene());
				// AddLine puts up only the help panel and does not send help text to the main
				// form.
				tableLayoutPanel1.Controls.Add(CurrentInterfaceMode.HelpPanel, 0, 1);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.AddLine.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region RemovePoints
		/// <summary>
		/// Clears all user points after a confirmation, which showWarning set to false skips. A
		/// null or empty list returns with no prompt.
		/// </summary>
		private void RemovePoints(bool showWarning = true) {
			if(Geometry.Points == null) {
				return;
			}

			if(Geometry.Points.Count <= 0) {
				return;
			}

			if(showWarning && BELMETOMessageBox.Show(Program.Language["MB_0061"], Program.Language.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
				return;
			}

			Geometry.Points.Clear();
			this.GetCurrentScene().Invalidate();
		}
		#endregion

		#region RemoveLines
		/// <summary>
		/// Same flow as RemovePoints, applied to the line list.
		/// </summary>
		private void RemoveLines(bool showWarning = true) {
			if(Geometry.Lines == null) {
				return;
			}

			if(Geometry.Lines.Count <= 0) {
				return;
			}

			if(showWarning && BELMETOMessageBox.Show(Program.Language["MB_0062"], Program.Language.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
				return;
			}

			Geometry.Lines.Clear();
			this.GetCurrentScene().Invalidate();
		}
		#endregion

		#region DriveThrough
		/// <summary>
		/// Drive-through mode needs a current alignment. Without one, the button is unchecked, the
		/// help text of the remaining movement or interface mode is restored, and a warning is
		/// shown.
		/// </summary>
		private void DriveThrough() {
			if(Program.FileController.CurrentAlignment == null) {
				CheckModeButton(ControlModes.DriveThrough, false);
				if(CurrentMovementMode != null) {
					Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
				} else if(CurrentInterfaceMode != null) {
					Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
				}
				BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			ActiveControl = null;
			// The start value is passed by reference to StartDriveThrough, and whatever it holds
			// afterwards is given to DriveThroughMode. The mode change only happens when
			// StartDriveThrough returns true.
			double start = -999999;

			if(GetCurrentScene().StartDriveThrough(ref start)) {
				// Once the new control mode is set, any active movement or interface mode on its
				// banned lists is cleared. Every banned button is then disabled so the user cannot
				// pick those modes while it runs.
				UncheckLastControlMode();
				CheckModeButton(ControlModes.DriveThrough, true);
				CurrentControlMode = new DriveThroughMode(GetCurrentScene(), start);
				Program.MainForm.UpdateHelpText(CurrentControlMode.HelpText);

				if(CurrentMovementMode != null && CurrentControlMode.BannedMovementModes.Contains(CurrentMovementMode.Mode)) {
					UncheckLastMovementMode(false);
				}

				if(CurrentInterfaceMode != null && CurrentControlMode.BannedInterfaceModes.Contains(CurrentInterfaceMode.Mode)) {
					UncheckLastInterfaceMode();
				}

				foreach(InterfaceModes toolStrip in CurrentControlMode.BannedInterfaceModes) {
					EnableDisableButton(toolStrip, false);
				}

				foreach(MovementModes mode in CurrentControlMode.BannedMovementModes) {
					EnableDisableButton(mode, false);
				}
			}
		}
		#endregion

		#region StreetView
		/// <summary>
		/// Switches to street view with no precondition and applies the same banned-mode handling
		/// as DriveThrough.
		/// </summary>
		private void StreetView() {
			UncheckLastControlMode();
			CheckModeButton(ControlModes.StreetView, true);
			CurrentControlMode = new StreetViewMode(GetCurrentScene());
			Program.MainForm.UpdateHelpText(CurrentControlMode.HelpText);

			if(CurrentMovementMode != null && CurrentControlMode.BannedMovementModes.Contains(CurrentMovementMode.Mode)) {
				UncheckLastMovementMode(false);
			}

			if(CurrentInterfaceMode != null && CurrentControlMode.BannedInterfaceModes.Contains(CurrentInterfaceMode.Mode)) {
				UncheckLastInterfaceMode();
			}

			foreach(InterfaceModes toolStrip in CurrentControlMode.BannedInterfaceModes) {
				EnableDisableButton(toolStrip, false);
			}

			foreach(MovementModes mode in CurrentControlMode.BannedMovementModes) {
				EnableDisableButton(mode, false);
			}

			// Clearing ActiveControl moves focus off any child control.
			ActiveControl = null;
		}
		#endregion
		
		#region LineToString
		private void LineToString() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			// String lines can only be made once the project has both a path and a name. Otherwise
			// the method warns and stops, leaving no interface mode active, because both were
			// cleared just above.
			if(string.IsNullOrEmpty(Program.ProjectController.CurrentProject.ProjectPath) || string.IsNullOrEmpty(Program.ProjectController.CurrentProject.Name)) {
				BELMETOMessageBox.Show(Program.Language["MB_0207"], Program.Language["MB_0208"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(CanActivateMode(InterfaceModes.LineToString)) {
				CheckModeButton(InterfaceModes.LineToString, true, 0, false);
				CurrentInterfaceMode = new LineToStringMode(GetCurrentScene());
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.LineToString.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
		#endregion
		
		#region Methods
		#region PointToPoint
		/// <summary>
		/// Besides activating the mode, this saves the current tab of tabDisplay in
		/// tabDisplayStartIndex and switches tabDisplay to index 1.
		/// </summary>
		private void PointToPoint() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			if(CanActivateMode(InterfaceModes.PointToPoint)) {
				CheckModeButton(InterfaceModes.PointToPoint, true, 0, false);
				CurrentInterfaceMode = new PointToPointMode(GetCurrentScene());
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
				tabDisplayStartIndex = tabDisplay.SelectedIndex;
				tabDisplay.SelectedIndex = 1;
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.PointToPoint.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
		
		#region CrossSection
		private void CrossSection() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			if(CanActivateMode(InterfaceModes.LiveSection)) {
				CheckModeButton(InterfaceModes.LiveSection, true, 0, false);
				// The live section mode gets null as its second constructor argument and shows a
				// help panel rather than help text.
				CurrentInterfaceMode = new LiveSectionMode(GetCurrentScene(), null);
				tableLayoutPanel1.Controls.Add(CurrentInterfaceMode.HelpPanel, 0, 1);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.LiveSection.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
		
		#region BreakLines
		private void BreakLines() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			if(CanActivateMode(InterfaceModes.BreakLine)) {
				CheckModeButton(InterfaceModes.BreakLine, true, 0, false);
				CurrentInterfaceMode = new BreakLineMode(GetCurrentScene());
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.BreakLine.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region SelectPoint
		private void SelectPoint() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			if(CanActivateMode(InterfaceModes.SelectPoint)) {
				CheckModeButton(InterfaceModes.SelectPoint, true, 0, false);
				CurrentInterfaceMode = new SelectPointMode(GetCurrentScene());
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.SelectPoint.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
		
		#region DragPoint
		/// <summary>
		/// The scene is read before activation, so the mode is built on the scene that was current
		/// when the method started.
		/// </summary>
		private void DragPoint() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();
			var currentScene = GetCurrentScene();

			if(CanActivateMode(InterfaceModes.DragPoint)) {
				CheckModeButton(InterfaceModes.DragPoint, true, 0, false);
				CurrentInterfaceMode = new DragPointMode(currentScene);
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.DragPoint.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region InsertPointOnLine
		private void InsertPointOnLine() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			if(CanActivateMode(InterfaceModes.InsertPointOnLine)) {
				CheckModeButton(InterfaceModes.InsertPointOnLine, true, 0, false);
				CurrentInterfaceMode = new InsertPointOnLineMode(GetCurrentScene());
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.InsertPointOnLine.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
		
		#region DeletePoint
		private void DeletePoint() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			if(CanActivateMode(InterfaceModes.DeletePoint)) {
				CheckModeButton(InterfaceModes.DeletePoint, true, 0, false);
				CurrentInterfaceMode = new DeletePointMode(GetCurrentScene());
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.DeletePoint.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region PopoutSection
		/// <summary>
		/// Detaches the cross-section control and its menu strip from splitContainer1's second
		/// panel and unhooks its click and double-click handlers. While detached it no longer sends
		/// clicks to SectionClick or double-clicks back here. Panel 2 of splitContainer1 is then
		/// collapsed and panel 2 of splitContainer3 is shown.
		/// </summary>
		private void PopoutSection() {
			this.crossSectionDataControl.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.SectionClick);
			this.crossSectionDataControl.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(this.crossSectionDataControl_MouseDoubleClick);
			this.splitContainer1.Panel2.Controls.Remove(this.crossSectionDataControl);
			this.splitContainer1.Panel2.Controls.Remove(this.sectionMenuStrip);
			this.splitContainer1.Panel2Collapsed = true;
			this.splitContainer3.Panel2Collapsed = false;
		}
		#endregion

		#region DeleteLine
		private void DeleteLine() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();

			if(CanActivateMode(InterfaceModes.DeleteLine)) {
				CheckModeButton(InterfaceModes.DeleteLine, true, 0, false);
				CurrentInterfaceMode = new DeleteLineMode(GetCurrentScene());
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.DeleteLine.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region DeleteArea
		/// <summary>
		/// Area deletion only works in a 2D scene. In 3D the user is warned and the DeleteArea
		/// button is unchecked before any activation check.
		/// </summary>
		private void DeleteArea() {
			UncheckLastMovementMode(false);
			UncheckLastInterfaceMode();
			PCScene current = this.GetCurrentScene();

			if(!current.Is2D) {
				BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.CheckModeButton(InterfaceModes.DeleteArea, false, 0, false);
				return;
			}

			if(CanActivateMode(InterfaceModes.DeleteArea)) {
				CheckModeButton(InterfaceModes.DeleteArea, true, 0, false);
				CurrentInterfaceMode = new DeleteAreaMode(current);
				Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
			} else {
				BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.DeleteArea.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
		#endregion
		
		#region Events
		#region OriginalData_OpenGLDraw
		private void OriginalData_OpenGLDraw(object sender,SharpGL.RenderEventArgs e) {
			this.originalDataControl.Draw();
		}
		#endregion

		#region OriginalData_MouseMove
		/// <summary>
		/// While a control mode is active it takes every move, together with the interface mode,
		/// and the coordinate readout is not updated. Otherwise the coordinates are refreshed and
		/// the move goes to the movement mode, or failing that to the interface mode.
		/// </summary>
		private void OriginalData_MouseMove(object sender,MouseEventArgs e) {
			if(CurrentControlMode != null) {
				CurrentControlMode.DoMouseMove(e, CurrentInterfaceMode);
			} else {
				UpdateMouseCoords(originalDataControl, e);

				if(CurrentMovementMode != null) {
					CurrentMovementMode.DoMouseMove(e);
				} else if(CurrentInterfaceMode != null) {
					CurrentInterfaceMode.DoMouseMove(e);
				}
			}
		}
		#endregion
		
		#region OriginalData_MouseWheel
		private void OriginalData_MouseWheel(object sender,MouseEventArgs e) {
			// The wheeled control gets focus before the event is passed on.
			originalDataControl.Focus();
			if(CurrentControlMode != null) {
				CurrentControlMode.DoMouseWheel(e, CurrentInterfaceMode);
				return;
			} 
			if(CurrentMovementMode!=null) {
				CurrentMovementMode.DoMouseWheel(e);
				return;
			} 
			if(CurrentInterfaceMode!=null) {
				CurrentInterfaceMode.DoMouseWheel(e);
			}
		}
		#endregion
		
		#region OriginalData_MouseUp
		/// <summary>
		/// Dispatch order is control mode, then movement mode, then interface mode. Only the first
		/// one set receives the event, and only the control mode also gets the interface mode.
		/// </summary>
		private void OriginalData_MouseUp(object sender,MouseEventArgs e) {
			if(CurrentControlMode != null) {
				CurrentControlMode.DoMouseUp(e, CurrentInterfaceMode);
				return;
			} 
			if(CurrentMovementMode!=null) {
				CurrentMovementMode.DoMouseUp(e);
				return;
			} 
			if(CurrentInterfaceMode!=null) {
				CurrentInterfaceMode.DoMouseUp(e);
			}
		}
		#endregion

		#region OriginalData_MouseDown
		private void OriginalData_MouseDown(object sender,MouseEventArgs e) {
			if(CurrentControlMode != null) {
				CurrentControlMode.DoMouseDown(e, CurrentInterfaceMode);
				return;
			} 
			if(CurrentMovementMode!=null) {
				CurrentMovementMode.DoMouseDown(e);
				return;
			} 
			if(CurrentInterfaceMode!=null) {
				CurrentInterfaceMode.DoMouseDown(e);
			}
		}
		#endregion
		
		#region OriginalData_Resized
		private void OriginalData_Resized(object sender,EventArgs e) {
		}
		#endregion

		#region SelectedData_OpenGLDraw
		private void SelectedData_OpenGLDraw(object sender,SharpGL.RenderEventArgs e) {
			this.selectedDataControl.Draw();
		}
		#endregion
		
		#region SelectedData_MouseMove
		/// <summary>
		/// Same dispatch as OriginalData_MouseMove, but coordinates are read from the selected-data
		/// control.
		/// </summary>
		private void SelectedData_MouseMove(object sender,MouseEventArgs e) {
			if(CurrentControlMode != null) {
				CurrentControlMode.DoMouseMove(e, CurrentInterfaceMode);
			} else {
				UpdateMouseCoords(selectedDataControl, e);

				if(CurrentMovementMode != null) {
					CurrentMovementMode.DoMouseMove(e);
				} else if(CurrentInterfaceMode != null) {
					CurrentInterfaceMode.DoMouseMove(e);
				}
			}
		}
		#endregion
		
		#region SelectedData_MouseWheel
		private void SelectedData_MouseWheel(object sender,MouseEventArgs e) {
			selectedDataControl.Focus();
			if(CurrentControlMode != null) {
				CurrentControlMode.DoMouseWheel(e, CurrentInterfaceMode);
				return;
			} 
			if(CurrentMovementMode!=null) {
				CurrentMovementMode.DoMouseWheel(e);
				return;
			} 
			if(CurrentInterfaceMode!=null) {
				CurrentInterfaceMode.DoMouseWheel(e);
			}
		}
		#endregion
		
		#region SelectedData_MouseUp
		private void SelectedData_MouseUp(object sender,MouseEventArgs e) {
			if(CurrentControlMode != null) {
				CurrentControlMode.DoMouseUp(e, CurrentInterfaceMode);
				return;
			} 
			if(CurrentMovementMode!=null) {
				CurrentMovementMode.DoMouseUp(e);
				return;
			} 
			if(CurrentInterfaceMode!=null) {
				CurrentInterfaceMode.DoMouseUp(e);
			}
		}
		#endregion
		
		#region SelectedData_MouseDown
		private void SelectedData_MouseDown(object sender,MouseEventArgs e) {
			if(CurrentControlMode != null) {
				CurrentControlMode.DoMouseDown(e, CurrentInterfaceMode);
				return;
			} 
			if(CurrentMovementMode!=null) {
				CurrentMovementMode.DoMouseDown(e);
				return;
			} 
			if(CurrentInterfaceMode!=null) {
				CurrentInterfaceMode.DoMouseDown(e);
			}
		}
		#endregion
		
		#region SelectedData_Resized
		private void SelectedData_Resized(object sender,EventArgs e) {
		}
		#endregion

		#region tabControlMain_SelectedIndexChanged
		/// <summary>
		/// Any tab change clears all three mode slots and falls back to PickPoint on the newly
		/// current scene, so no mode stays tied to the previous scene. The property grid is pointed
		/// back at the view settings.
		/// </summary>
		private void tabControlMain_SelectedIndexChanged(object sender,EventArgs e) {
			PCScene currentScene = this.GetCurrentScene();
			PCScene lastScene = this.GetLastScene();

			if(CurrentControlMode != null) {
				UncheckLastControlMode();
			}

			if(CurrentMovementMode != null) {
				UncheckLastMovementMode(false);
			}

			if(CurrentInterfaceMode != null) {
				UncheckLastInterfaceMode();
			}

			CurrentInterfaceMode = new PickPointMode(currentScene);
			CheckModeButton(InterfaceModes.PickPoint, true, 0, false);

			propertyMainScene.SelectedObject = settings;

			// Selecting by polygon is enabled only on the original scene and deselecting only on
			// the selection scene. Scene types other than these two leave both buttons as they
			// are.
			switch(currentScene.Type) {
				case SceneType.ORIGINAL:
					EnableDisableButton(InterfaceModes.SelectByPolygon, true);
					EnableDisableButton(InterfaceModes.DeselectByPolygon, false);
				break;
				
				case SceneType.SELECTION:
					EnableDisableButton(InterfaceModes.SelectByPolygon, false);
					EnableDisableButton(InterfaceModes.DeselectByPolygon, true);

					// The selection scene is rebuilt within its model bounds only when
					// redrawSelectedScene is set.
					if(redrawSelectedScene) {
						RedrawSelection(selectedDataControl.ModelBounds, false, false);
					}
				break;
			}

			currentScene.Invalidate();
		}
		#endregion
		
		#region menuPanel_SizeChanged
		private void menuPanel_SizeChanged(object sender,EventArgs e) {
		}
		#endregion
		
		#region splitContainer1_SplitterMoved
		private void splitContainer1_SplitterMoved(object sender,SplitterEventArgs e) {
			// Each splitter move stores its new distance in the application settings.
			ApplicationSettings.PointCloud.SplitDist1=splitContainer1.SplitterDistance;
		}
		#endregion
		
		#region splitContainer2_SplitterMoved
		private void splitContainer2_SplitterMoved(object sender,SplitterEventArgs e) {
			ApplicationSettings.PointCloud.SplitDist2=splitContainer2.SplitterDistance;
		}
		#endregion
		
		#region buttonModifyShape_Click
		private void buttonModifyShape_Click(object sender,EventArgs e) {
			Program.MainForm.UpdateDefaultDisplaySettings(SettingsMode.Tunnel);
		}
		#endregion
		
		#region viewTooltip_Draw
		/// <summary>
		/// The tooltip is drawn by hand: the back colour fills the bounds, then the text is drawn 3
		/// px right and 2 px down. Long text wraps at word breaks and ends with an ellipsis.
		/// </summary>
		private void viewTooltip_Draw(object sender,DrawToolTipEventArgs e) {
			using(SolidBrush bgFill=new SolidBrush(viewTooltip.BackColor)) {
				e.Graphics.FillRectangle(bgFill,e.Bounds);
			}
			
			TextRenderer.DrawText(e.Graphics,e.ToolTipText,e.Font,
			                      new System.Drawing.Point(e.Bounds.X+3,e.Bounds.Y+2),
			                      viewTooltip.ForeColor,
			                      TextFormatFlags.EndEllipsis|TextFormatFlags.TextBoxControl|TextFormatFlags.WordBreak);
		}
		#endregion
		
		#region crossSectionDataControl_MouseDoubleClick
		void crossSectionDataControl_MouseDoubleClick(object sender,MouseEventArgs e) {
			this.PopoutSection();
		}
		#endregion
		
		#region CrossSectionDataControl_OpenGLDraw
		private void CrossSectionDataControl_OpenGLDraw(object sender,SharpGL.RenderEventArgs e) {
			// A draw raised on another thread is run again on the UI thread with a blocking Invoke
			// and then returns, so Draw only ever runs on the UI thread.
			if(this.InvokeRequired) {
				this.Invoke((MethodInvoker)delegate {
				            	this.CrossSectionDataControl_OpenGLDraw(sender,e);
				            });
				return;
			}
			this.crossSectionDataControl.Draw();
		}
		#endregion
		
		#region SectionClick
		/// <summary>
		/// Allows the user to add points and lines in the LiveSection control.
		/// </summary>
		public void SectionClick(object sender,MouseEventArgs e) {
			// Section clicks do nothing unless the section is locked and the interface mode is
			// AddLine, AddPoint or InsertPointOnLine.
			if(!ApplicationSettings.Section.SectionLocked) {
				return;
			}

			if(CurrentInterfaceMode == null) {
				return;
			}

			if(CurrentInterfaceMode.Mode != InterfaceModes.AddLine && CurrentInterfaceMode.Mode != InterfaceModes.AddPoint && CurrentInterfaceMode.Mode != InterfaceModes.InsertPointOnLine) {
				return;
			}

			double x = 0, y = 0, z = 0;
			byte r = 0, g = 0, b = 0;
			PCScene currentScene = GetCurrentScene();
			// A ray is cast through the clicked section point along Z, from the section's top
			// bound to its bottom bound. The closest section point on that ray supplies the
			// coordinates and colour used below.
			CloudPoint point = this.crossSectionDataControl.GetPointFromScreenPoint(e.X, e.Y);

			Ray point2Point = new Ray();
			point2Point.Origin = new Point3D(point.X, point.Y, this.crossSectionDataControl.ModelBounds.Max.Z);
			point2Point.End = new Point3D(point.X, point.Y, this.crossSectionDataControl.ModelBounds.Min.Z);
			point2Point.Direction = point2Point.End - point2Point.Origin;


			if(this.crossSectionDataControl.CurrentSection.FindClosestPointOnRay(point2Point, ref x, ref y,ref z, ref r, ref g, ref b)) {
				double e1 = 0;
				double e2 = 0;
				double n = 0;
				double n2 = 0;

				// Trig.PRC is called with the section centre, bearing and x, and fills e1 and e2.
				// It is called again from there with the bearing turned a quarter circle (π/2) and
				// with z, and fills n and n2.
				Trig.PRC(this.crossSectionDataControl.CurrentSection.SectionCenter.X,
				         this.crossSectionDataControl.CurrentSection.SectionCenter.Y,
				         this.crossSectionDataControl.CurrentSection.Bearing, x,
				         ref e1, ref e2, 1);

				Trig.PRC(e1, e2, this.crossSectionDataControl.CurrentSection.Bearing + (Math.PI / 2), z, ref n, ref n2, 1);
				// The axes are reordered: n becomes x, the old y moves into z, and n2 becomes y.
				// For example, a hit with y = 12.5 gives a point with z = 12.5.
				x = n;
				z = y;
				y = n2;

				// Only one "cPoint" marker buffer exists at a time, so the previous marker is
				// unloaded before the new one is loaded.
				Program.MainForm.UnloadBufferFromDictionary(this.crossSectionDataControl, this.crossSectionDataControl.OneTimeBuffers, "cPoint");

				float[] vertices = new float[3];
				float[] colors = new float[3];
				Point3D modelCenter = this.crossSectionDataControl.ModelBounds.Center;

				Trig.DistanceAndOffsetFromLine(this.crossSectionDataControl.CurrentSection.SectionCenter.X,
				                               this.crossSectionDataControl.CurrentSection.SectionCenter.Y,
				                               this.crossSectionDataControl.CurrentSection.Bearing,
				                               x, y, ref e1, ref e2);

				// The marker is placed relative to the section's model-bounds centre, so its
				// vertices hold small offsets rather than large coordinates. Its depth is fixed at
				// 0.
				vertices[0] = (float)(e1 - modelCenter.X);
				vertices[1] = (float)(z - modelCenter.Y);
				vertices[2] = 0f;

				if(ApplicationSettings.Section.UseClosestPointColor) {
					// Byte colours are scaled to the 0 to 1 range, so 255 becomes 1.0 and 128
					// about 0.502.
					colors[0] = (float)(r / 255.0f);
					colors[1] = (float)(g / 255.0f);
					colors[2] = (float)(b / 255.0f);
				} else {
					colors[0] = (float)(ApplicationSettings.Section.ClosestPointColor.R / 255.0f);
					colors[1] = (float)(ApplicationSettings.Section.ClosestPointColor.G / 255.0f);
					colors[2] = (float)(ApplicationSettings.Section.ClosestPointColor.B / 255.0f);
				}

				Program.MainForm.LoadBufferToDictionary(this.crossSectionDataControl, this.crossSectionDataControl.OneTimeBuffers, "cPoint", vertices, colors, false);
				this.crossSectionDataControl.Invalidate();

				if(CurrentInterfaceMode.Mode == InterfaceModes.AddLine) {
					// The new point is added to the temporary line and the whole line buffer is
					// rebuilt from every point. Each x and y is taken relative to the scene's
					// bounds centre and z is pinned to the scene's top bound. Three points give 9
					// floats, which is 3 vertices.
					currentScene.TempLine.Points.Add(new Point3D(x,y,z));

					currentScene.UnloadRenderItem(RenderItemType.TempLine);

					double rX = currentScene.ModelBounds.Center.X;
					double rY = currentScene.ModelBounds.Center.Y;
					vertices = new float[currentScene.TempLine.Points.Count * 3];

					int pCount = 0;
					for(int i = 0; i < currentScene.TempLine.Points.Count; i++) {
						Point3D temp = currentScene.TempLine.Points[i];
						vertices[pCount++] = (float)(temp.X - rX);
						vertices[pCount++] = (float)(temp.Y - rY);
						vertices[pCount++] = (float)currentScene.ModelBounds.Max.Z;
					}

					currentScene.LoadRenderItem(RenderItemType.TempLine, vertices.Length / 3, vertices);
				} else if(CurrentInterfaceMode.Mode == InterfaceModes.AddPoint) {
					// The new coded point takes the last used point feature's colour and code when
					// there is one, and otherwise keeps the constructor defaults. Its ID is the
					// list count before it is added, so the first point gets 0.
					UpdateCurrentPoint(x, y, z, r, g, b);
					Feature feature = ApplicationSettings.Feature.LastPointFeature;
					CodedPoint coded = new CodedPoint(x, y, z, 0, 0, 0, "", 0.2f);

					if(feature != null) {
						coded.Color = System.Drawing.Color.FromArgb(feature.R, feature.G, feature.B);
						coded.Code = feature.Code;
					}

					coded.Thickness = (float)ApplicationSettings.Feature.CurrentPointWidth;
					coded.SetID(Geometry.Points.Count);
					Geometry.Points.Add(coded);
					GetCurrentScene().Invalidate();
				} else if(CurrentInterfaceMode.Mode == InterfaceModes.InsertPointOnLine) {
					(CurrentInterfaceMode as InsertPointOnLineMode)?.InsertPoint(x, y, z, r, g, b);
				}
			}
		}

		#region buttonPopoutSection_Click
		/// <summary>
		/// Both the toolbar button and the menu item detach the section in the same way.
		/// </summary>
		private void buttonPopoutSection_Click(object sender,EventArgs e) {
			this.PopoutSection();
		}
		#endregion
		
		#region expandToolStripMenuItem_Click
		private void expandToolStripMenuItem_Click(object sender,EventArgs e) {
			this.PopoutSection();
		}
		#endregion
		
		#region buttonPrintSection_Click
		/// <summary>
		/// If SectionView is null, nothing is printed. A section that is missing or has no original
		/// points falls back to the overload without arguments.
		/// </summary>
		private void buttonPrintSection_Click(object sender,MouseEventArgs e) {
			// The strip's print button reports the section the strip shows.
			if(crossSectionDataControl.CurrentSection != null && crossSectionDataControl.CurrentSection.OriginalPoints.Count > 0)
				SectionView?.PrintReport(new List<CrossSection> { crossSectionDataControl.CurrentSection });
			else
				SectionView?.PrintReport();
		}
		#endregion
		#endregion
		#endregion
	}
	#endregion
}
