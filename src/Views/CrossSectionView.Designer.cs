using BELRORO.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Views
{
    partial class CrossSectionView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrossSectionView));
            this.buttonReport = new BELMETOToggleButton();
            this.buttonZoomExtents = new BELMETOToggleButton();
            this.buttonZoomWindow = new BELMETOToggleButton();
            this.buttonPickPoint = new BELMETOToggleButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.sectionPointBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.sectionScene = new SectionScene();
            this.ShowOnAlignmentToggleButton = new BELMETOToggleButton();
            this.ShowLineIntersectionsToggleButton = new BELMETOToggleButton();
            this.ShowModelIntersectionsToggleButton = new BELMETOToggleButton();
            this.sectionGrid = new FarPoint.Win.Spread.FpSpread(FarPoint.Win.Spread.LegacyBehaviors.None, resources.GetObject("resource1"));
            this.sheet1 = this.sectionGrid.GetSheet(0);
            ((System.ComponentModel.ISupportInitialize)(this.sectionPointBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sectionGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonReport
            // 
            this.buttonReport.Image = global::BELRORO.Properties.Resources.Report;
            this.buttonReport.Location = new System.Drawing.Point(33, 3);
            this.buttonReport.Name = "buttonReport";
            this.buttonReport.Size = new System.Drawing.Size(24, 24);
            this.buttonReport.TabIndex = 7;
            this.buttonReport.UseVisualStyleBackColor = true;
            this.buttonReport.Click += new System.EventHandler(this.buttonReport_Click);
            // 
            // buttonZoomExtents
            // 
            this.buttonZoomExtents.Image = global::BELRORO.Properties.Resources.ZoomExtents;
            this.buttonZoomExtents.Location = new System.Drawing.Point(3, 49);
            this.buttonZoomExtents.Name = "buttonZoomExtents";
            this.buttonZoomExtents.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomExtents.TabIndex = 3;
            this.buttonZoomExtents.UseVisualStyleBackColor = true;
            // 
            // buttonZoomWindow
            // 
            this.buttonZoomWindow.CheckOnClick = true;
            this.buttonZoomWindow.Image = global::BELRORO.Properties.Resources.ZoomWindow;
            this.buttonZoomWindow.Location = new System.Drawing.Point(3, 79);
            this.buttonZoomWindow.Name = "buttonZoomWindow";
            this.buttonZoomWindow.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomWindow.TabIndex = 1;
            this.buttonZoomWindow.UseVisualStyleBackColor = true;
            this.buttonZoomWindow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonZoomWindow_MouseUp);
            // 
            // buttonPickPoint
            // 
            this.buttonPickPoint.CheckOnClick = true;
            this.buttonPickPoint.Image = global::BELRORO.Properties.Resources.Select;
            this.buttonPickPoint.Location = new System.Drawing.Point(3, 3);
            this.buttonPickPoint.Name = "buttonPickPoint";
            this.buttonPickPoint.Size = new System.Drawing.Size(24, 24);
            this.buttonPickPoint.TabIndex = 0;
            this.buttonPickPoint.UseVisualStyleBackColor = true;
            this.buttonPickPoint.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonPickPoint_MouseUp);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.toolTip1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.toolTip1.InitialDelay = 150;
            this.toolTip1.ReshowDelay = 100;
            // 
            // sectionPointBindingSource
            // 
            this.sectionPointBindingSource.DataSource = typeof(BELMETO.Models.SectionPoint);
            // 
            // sectionScene
            // 
            this.sectionScene.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.sectionScene.BackColor = System.Drawing.Color.Black;
            this.sectionScene.Dock = System.Windows.Forms.DockStyle.Left;
            this.sectionScene.getLineIntersections = true;
            this.sectionScene.getModelIntersections = true;
            this.sectionScene.HighlightedPointsList = null;
            this.sectionScene.Location = new System.Drawing.Point(0, 0);
            this.sectionScene.ModelBounds = ((BELMETO.Models.Bounds)(resources.GetObject("sectionScene.ModelBounds")));
            this.sectionScene.Name = "sectionScene";
            this.sectionScene.ParentView = null;
            this.sectionScene.sectionEndPoint = null;
            this.sectionScene.sectionStartPoint = null;
            this.sectionScene.SelectedPointsList = null;
            this.sectionScene.SelectionPolygon = null;
            this.sectionScene.showSectionMarkers = false;
            this.sectionScene.showSectionOnAlignment = false;
            this.sectionScene.Size = new System.Drawing.Size(801, 392);
            this.sectionScene.TabIndex = 8;
            this.sectionScene.TempLine = null;
            this.sectionScene.Type = BELMETO.Models.SceneType.DEFAULT;
            this.sectionScene.VerticalSectionLine = null;
            this.sectionScene.VSync = false;
            // 
            // ShowOnAlignmentToggleButton
            // 
            this.ShowOnAlignmentToggleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ShowOnAlignmentToggleButton.CheckOnClick = true;
            this.ShowOnAlignmentToggleButton.Location = new System.Drawing.Point(483, 3);
            this.ShowOnAlignmentToggleButton.Name = "ShowOnAlignmentToggleButton";
            this.ShowOnAlignmentToggleButton.Size = new System.Drawing.Size(102, 23);
            this.ShowOnAlignmentToggleButton.TabIndex = 12;
            this.ShowOnAlignmentToggleButton.Text = "Lock to Alignment";
            this.ShowOnAlignmentToggleButton.UseVisualStyleBackColor = true;
            this.ShowOnAlignmentToggleButton.Click += new System.EventHandler(this.ShowOnAlignmentToggleButton_Click);
            // 
            // ShowLineIntersectionsToggleButton
            // 
            this.ShowLineIntersectionsToggleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ShowLineIntersectionsToggleButton.Checked = true;
            this.ShowLineIntersectionsToggleButton.CheckOnClick = true;
            this.ShowLineIntersectionsToggleButton.Location = new System.Drawing.Point(591, 3);
            this.ShowLineIntersectionsToggleButton.Name = "ShowLineIntersectionsToggleButton";
            this.ShowLineIntersectionsToggleButton.Size = new System.Drawing.Size(102, 23);
            this.ShowLineIntersectionsToggleButton.TabIndex = 13;
            this.ShowLineIntersectionsToggleButton.Text = "Line Intersections";
            this.ShowLineIntersectionsToggleButton.UseVisualStyleBackColor = true;
            this.ShowLineIntersectionsToggleButton.Click += new System.EventHandler(this.ShowLineIntersectionsToggleButton_Click);
            // 
            // ShowModelIntersectionsToggleButton
            // 
            this.ShowModelIntersectionsToggleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ShowModelIntersectionsToggleButton.Checked = true;
            this.ShowModelIntersectionsToggleButton.CheckOnClick = true;
            this.ShowModelIntersectionsToggleButton.Location = new System.Drawing.Point(699, 3);
            this.ShowModelIntersectionsToggleButton.Name = "ShowModelIntersectionsToggleButton";
            this.ShowModelIntersectionsToggleButton.Size = new System.Drawing.Size(102, 23);
            this.ShowModelIntersectionsToggleButton.TabIndex = 14;
            this.ShowModelIntersectionsToggleButton.Text = "Model Intersections";
            this.ShowModelIntersectionsToggleButton.UseVisualStyleBackColor = true;
            this.ShowModelIntersectionsToggleButton.Click += new System.EventHandler(this.ShowModelIntersectionsToggleButton_Click);
            // 
            // sectionGrid
            // 
            this.sectionGrid.AccessibleDescription = "sectionGrid, Sheet1, Row 0, Column 0";
            this.sectionGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
            this.sectionGrid.Font = new System.Drawing.Font("Calibri", 11F);
            this.sectionGrid.Location = new System.Drawing.Point(805, -1);
            this.sectionGrid.Name = "sectionGrid";
            this.sectionGrid.Size = new System.Drawing.Size(175, 393);
            this.sectionGrid.TabIndex = 15;
            // 
            // sheet1
            // 
            this.sheet1.DataMember = "";
            // 
            // CrossSectionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.sectionGrid);
            this.Controls.Add(this.ShowModelIntersectionsToggleButton);
            this.Controls.Add(this.ShowLineIntersectionsToggleButton);
            this.Controls.Add(this.ShowOnAlignmentToggleButton);
            this.Controls.Add(this.buttonReport);
            this.Controls.Add(this.buttonPickPoint);
            this.Controls.Add(this.buttonZoomExtents);
            this.Controls.Add(this.buttonZoomWindow);
            this.Controls.Add(this.sectionScene);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Name = "CrossSectionView";
            this.Size = new System.Drawing.Size(980, 392);
            this.Load += new System.EventHandler(this.CrossSectionForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CrossSectionForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.sectionPointBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sectionGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private BELMETOToggleButton buttonPickPoint;
        private BELMETOToggleButton buttonZoomExtents;
        private BELMETOToggleButton buttonZoomWindow;
        private BELMETOToggleButton buttonReport;
        private ToolTip toolTip1;
        private BindingSource sectionPointBindingSource;
        private SectionScene sectionScene;
        private BELMETOToggleButton ShowOnAlignmentToggleButton;
        private BELMETOToggleButton ShowLineIntersectionsToggleButton;
        private BELMETOToggleButton ShowModelIntersectionsToggleButton;
        private FarPoint.Win.Spread.FpSpread sectionGrid;
        private FarPoint.Win.Spread.SheetView sheet1;
    }
}
