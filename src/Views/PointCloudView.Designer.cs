using BELRORO.Controls;

namespace BELRORO.Views
{
    partial class PointCloudView
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void buttonPickPoint_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PickPoint();
        }
        private void buttonZoomWindow_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                ZoomWindow();
            else 
                CloseCurrentMovementMode( BELMETO.Models.SceneType.ORIGINAL, false );
        }
        private void buttonZoomRealTime_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                ZoomRealTime();
            else 
                CloseCurrentMovementMode( BELMETO.Models.SceneType.ORIGINAL, false );
        }
        private void buttonZoomExtents_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ZoomExtents();
        }
        private void buttonRotate_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                Rotate();
            else 
                CloseCurrentMovementMode( BELMETO.Models.SceneType.ORIGINAL, false );
        }
        private void buttonPan_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                Pan();
            else 
                CloseCurrentMovementMode(BELMETO.Models.SceneType.ORIGINAL, false);
        }
        private void buttonSelectByPolygon_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                SelectByPolygon();
            else 
                CloseCurrentInterfaceMode(BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.SelectByPolygon);
        }
        private void buttonDeselectByPolygon_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                DeselectByPolygon();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.DeselectByPolygon);
        }
        private void buttonSelectWithinClosedLine_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SelectWithinClosedLine();
        }
        private void buttonSelectAll_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SelectAll();
        }
        private void buttonDeselectAll_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DeselectAll();
        }
        private void buttonFilter_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            AddFilter();
        }
        private void buttonRemoveFilter_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            RemoveFilter();
        }
        private void buttonAddPoint_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                AddPoint();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.AddPoint);
        }
        private void buttonAddLine_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                AddLine();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.AddLine);
        }
        private void buttonRemovePoint_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            RemovePoints(true);
        }
        private void buttonRemoveLine_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            RemoveLines(true);
        }
        private void buttonDriveThrough_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                DriveThrough();
            else 
                CloseCurrentControlMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes .ControlModes.DriveThrough);
        }
        private void buttonStreetView_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                StreetView();
            else 
                CloseCurrentControlMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.ControlModes.StreetView);
        }
        private void buttonLineToString_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                LineToString();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.LineToString);
        }
        private void buttonPointToPoint_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                PointToPoint();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.PointToPoint);
        }
        private void buttonCrossSection_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                CrossSection();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.LiveSection);
        }
        private void buttonTakeSections_Click(object sender, System.EventArgs e)
        {
            ManageSectionChainages();
        }
        private void buttonSelectPoint_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                SelectPoint();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.SelectPoint);
        }
        private void buttonDragPoint_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                DragPoint();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.DragPoint);
        }
        private void buttonInsertPointOnLine_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                InsertPointOnLine();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.InsertPointOnLine);
        }
        private void buttonDeletePoint_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                DeletePoint();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.DeletePoint);
        }
        private void buttonBreakLines_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                BreakLines();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.BreakLine);
        }
        private void buttonDeleteLine_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked) 
                DeleteLine();
            else 
                CloseCurrentInterfaceMode( BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.DeleteLine);
        }

        private void tabDisplay_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (tabDisplay == null)
            {
                TunnelMode = false;
            }
            else if (tabDisplay.SelectedTab == null)
            {
                TunnelMode = false;
            }
            else if (tabDisplay.SelectedTab.Name != "TabTunnelPage")
            {
                TunnelMode = false;
            }
            else
            {
                TunnelMode = true;
            }

            CurrentInterfaceMode?.UpdatePanel();

            return;
        }
        private void buttonDeleteArea_Click(object sender, System.EventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
                DeleteArea();
            else
                CloseCurrentInterfaceMode(BELMETO.Models.SceneType.ORIGINAL, BELRORO.Modes.InterfaceModes.DeleteArea);
        }

        private void originalDataControl_Load(object sender, System.EventArgs e)
        {
        }

    }
}
