/*
 * Windows Forms dialog for editing a DTM's feature definitions in a spreadsheet grid, importing
 * them from .ini or .belmeto files or from saved templates, and exporting the grid as a template.
 * The constructor passes the model's feature dictionary and the two public lists to
 * DTMHelpers.DeconstructFeatureDict, and the Load event then calls PopulateGrid. Every import,
 * export and save first calls ReadGrid, which copies the grid's rows back into LineFeaturesList
 * before anything is merged or written. Imports end with PopulateGrid to redraw. Save and Exit
 * reads the grid once more and closes with DialogResult.OK, while Cancel closes without reading
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using System.IO;

using BELMETO.Models;
using BELRORO.Controls;
using BELRORO.Forms.Settings;
using BELRORO.Services;

#pragma warning disable 618
namespace BELRORO.Forms {
	public partial class FeaturesManager : Form {
		#region Controls
		private System.ComponentModel.IContainer components;
		private FpSpread featuresGrid;
		private Button btnImportIniFeatures;
		private Button btnImportBelmetoFeatures;
		private Button btnSaveExit;
		private Button btnExit;
		private Button btnAddFeature;
		private Button btnDeleteFeature;
		private Button btnDeleteAll;
		private ComboBox comboTemplates;
		private Button btnCreateTemplate;
		private ToolTip toolTip1;
		private Button btnRemoveTemplate;
		private Button btnLoadTemplate;
		private Button btnSaveTemplate;
		private Label lbl;
		private SheetView featuresGrid_Sheet1;
		#endregion

		#region Properties
		DTM Model { get; set; }

		/// <summary>
		/// Rebuilt from scratch by ReadGrid, which turns every non-blank grid row into a
		/// LineFeature.
		/// </summary>
		public List<Feature> LineFeaturesList { get; set; }
		/// <summary>
		/// ReadGrid never touches this list; only DeconstructFeatureDict receives it.
		/// </summary>
		public List<Feature> PointFeaturesList { get; set; }
		#endregion

		public FeaturesManager(DTM dtm) {
			Model = dtm;

			LineFeaturesList = new List<Feature>();
			PointFeaturesList = new List<Feature>();

			// C# cannot pass properties by ref, so the lists are copied into locals first; append
			// is false here because nothing is loaded yet.
			List<Feature> lineFeatures = LineFeaturesList;
			List<Feature> pointFeatures = PointFeaturesList;
			DTMHelpers.DeconstructFeatureDict(Model.FeaturesDictionary, ref lineFeatures, ref pointFeatures, false);

			// The grid and combo box must exist before LoadAllFeatureTemplates binds the combo and
			// the context menu is attached to the grid.
			InitializeComponent();
			LoadAllFeatureTemplates();
			GridCellsContextMenuSetup();

			featuresGrid.ScrollBarTrackPolicy = ScrollBarTrackPolicy.Both;
		}

		public void CreateTemplate() {
			// ReadGrid runs first so that the written template matches the grid, edits included.
			ReadGrid();

			List<Feature> allFeatures = new List<Feature>();
			allFeatures.AddRange(LineFeaturesList);
			allFeatures.AddRange(PointFeaturesList);

			// An empty grid skips the write and reports failure; the && stops
			// WriteFeaturesAsTemplate from being called with no features.
			if(allFeatures.Count > 0 && FeaturesIO.WriteFeaturesAsTemplate(allFeatures, null)) BELMETOMessageBox.Show("Template created.");
			else BELMETOMessageBox.Show("Failed to create template.");

			// The combo box is rebound so that a newly written template shows up in the list.
			LoadAllFeatureTemplates();
		}

		public void ReadGrid() {
			SheetView sv = featuresGrid.Sheets[0];
			LineFeaturesList = new List<Feature>();

			for(int i = 0; i < sv.RowCount; i++) {
				LineFeature f = new LineFeature();

				f.FieldCode = sv.GetText(i, sv.Columns["Feature"].Index);

				if(string.IsNullOrWhiteSpace(f.FieldCode)) continue;

				// Code is FieldCode with every '?' and '*' removed, e.g. "RD*" gives "RD" and "?K"
				// gives "K".
				f.Code = f.FieldCode.Replace("?", "").Replace("*", "");
				f.Show = (bool)sv.GetValue(i, sv.Columns["Show"].Index);
				f.AddToLayer(Model, sv.Cells[i, sv.Columns["Layer"].Index].Text);
				Color c = (Color)sv.GetValue(i, sv.Columns["Colour"].Index);
				f.R = c.R;
				f.G = c.G;
				f.B = c.B;
				f.PlanFeature = sv.GetText(i, sv.Columns["Linetype"].Index);

				// Lineweight falls back to 1 unless the cell parses as a positive integer: "3"
				// gives 3, while "0" or "abc" stay at 1.
				int lineWeight = 1;
				f.LineWeight = lineWeight;
				if(int.TryParse(sv.GetText(i, sv.Columns["Lineweight"].Index), out lineWeight) && lineWeight > 0) f.LineWeight = lineWeight;

				f.LwByLayer = (bool)sv.GetValue(i, sv.Columns["Lineweight By Layer"].Index);

				// The text is matched against the enum names; blank or unmatched text leaves
				// BreakLineType at the LineFeature's default.
				if(!string.IsNullOrWhiteSpace(sv.Cells[i, sv.Columns["Breakline Type"].Index].Text)) {
					string breaklineType = sv.Cells[i, sv.Columns["Breakline Type"].Index].Text;
					if(breaklineType == BreakLineType.BreakLine.ToString()) f.BreakLineType = BreakLineType.BreakLine;
					if(breaklineType == BreakLineType.ExcludeFromModel.ToString()) f.BreakLineType = BreakLineType.ExcludeFromModel;
					if(breaklineType == BreakLineType.None.ToString()) f.BreakLineType = BreakLineType.None;
				}

				LineFeaturesList.Add(f);
			}
		}

		public void LoadAllFeatureTemplates() {
			List<string> fileNames = FeatureTemplateController.GetAllTemplates();
			List<FeatureTemplate> templates = new List<FeatureTemplate>();
			// A null list of names yields an empty template list, so the combo box is still bound.
			if(fileNames != null) {
				for(int i = 0; i < fileNames.Count; i++) {
					templates.Add(new FeatureTemplate(fileNames[i]));
				}
			}

			// Text is cleared before rebinding so that no stale typed text remains.
			comboTemplates.Text = "";
			comboTemplates.DataSource = templates;
			comboTemplates.DisplayMember = nameof(FeatureTemplate.FileName);
			comboTemplates.ValueMember = nameof(FeatureTemplate.FilePath);
		}

		public void ImportSelectedTemplate() {
			if(comboTemplates.SelectedIndex == -1) return;

			bool appendTemplate = false;

			// The path stays empty when the selected template's file no longer exists.
			string filePath = "";

			FeatureTemplate t = (FeatureTemplate)comboTemplates.SelectedItem;

			if(!string.IsNullOrWhiteSpace(t.FilePath) && File.Exists(t.FilePath)) filePath = t.FilePath;

			// ReadGrid runs before merging so that unsaved grid edits are kept when the user
			// chooses to merge.
			ReadGrid();
			Dictionary<char, List<Feature>> features = FeaturesIO.OpenFeaturesFromBELMETOFile(filePath);

			// Short-circuit: an empty grid appends without asking; otherwise the Yes/No answer
			// sets the append flag.
			if(featuresGrid.Sheets[0].RowCount == 0 || BELMETOMessageBox.Show("Merge template to existing features?", "Load Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				appendTemplate = true;
			}

			List<Feature> lineFeatures = LineFeaturesList;
			List<Feature> pointFeatures = PointFeaturesList;
			DTMHelpers.DeconstructFeatureDict(features, ref lineFeatures, ref pointFeatures, appendTemplate);

			PopulateGrid();
		}

		public void RemoveSelectedTemplate() {
			if(comboTemplates.SelectedIndex == -1) return;

			string filePath = "";

			FeatureTemplate t = (FeatureTemplate)comboTemplates.SelectedItem;

			// As in ImportSelectedTemplate, a missing file leaves the path empty before
			// RemoveTemplate is called.
			if(!string.IsNullOrWhiteSpace(t.FilePath) && File.Exists(t.FilePath)) filePath = t.FilePath;

			FeatureTemplateController.RemoveTemplate(filePath);

			LoadAllFeatureTemplates();
		}

		#region Grid
		public void GridCellsContextMenuSetup() {
			// Sets up the actions to take for each button on the grid's right-click context menu.
			ContextMenuStrip cms = new ContextMenuStrip();
			// Each call builds a new menu and replaces the previous one; featuresGrid_MouseClick
			// calls this again on every right-click.
			featuresGrid.ContextMenuStrip = cms;
			cms.Renderer = new BELMETOToolStripRenderer();

			ToolStripMenuItem insertRowItem = new ToolStripMenuItem("Insert Row");
			insertRowItem.Click += (s, args) => InsertRow();
			cms.Items.Add(insertRowItem);

			ToolStripMenuItem deleteRowsItem = new ToolStripMenuItem("Delete Row(s)");
			deleteRowsItem.Click += (s, args) => DeleteSelectedRowsFromGrid();
			cms.Items.Add(deleteRowsItem);
		}

		public void DeleteSelectedRowsFromGrid() {
			FarPoint.Win.Spread.Model.CellRange selection = featuresGrid.Sheets[0].GetSelection(0);

			// With no selection, only the active row is removed.
			if(selection == null) {
				featuresGrid.Sheets[0].RemoveRows(featuresGrid.Sheets[0].ActiveRowIndex, 1);
				return;
			}

			// Negative Row or RowCount values are clamped: Row -1 becomes 0, and RowCount -1 on a
			// 10-row sheet becomes 10, which removes rows 0 to 9.
			if(selection.Row < 0) selection.Row = 0;
			if(selection.RowCount < 0) selection.RowCount = featuresGrid.Sheets[0].RowCount;

			featuresGrid.Sheets[0].RemoveRows(selection.Row, selection.RowCount);
			featuresGrid.Sheets[0].ClearSelection();
		}

		private void button2_Click(object sender, EventArgs e) {
			ReadGrid();
		}

		private void button4_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// Same as btnSaveExit_Click: the lists are refreshed from the grid before the form closes
		/// with OK.
		/// </summary>
		private void button3_Click(object sender, EventArgs e) {
			ReadGrid();
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Runs after the constructor has filled the lists, so the grid opens with the model's
		/// features.
		/// </summary>
		private void FeaturesManager_Load(object sender, EventArgs e) {
			PopulateGrid();
		}

		private void btnExit_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// ReadGrid must run before closing so that LineFeaturesList holds the edited grid when the
		/// dialog returns OK.
		/// </summary>
		private void btnSaveExit_Click(object sender, EventArgs e) {
			ReadGrid();
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnImportIniFeatures_Click(object sender, EventArgs e) {
			ReadGrid();
			// Merging is skipped when no dictionary is returned, but PopulateGrid still redraws
			// from the lists that ReadGrid rebuilt.
			Dictionary<char, List<Feature>> features = FeaturesIO.OpenFeaturesFromIniFile(null);

			if(features != null) {
				bool appendTemplate = false;

				if(featuresGrid.Sheets[0].RowCount == 0 || BELMETOMessageBox.Show("Merge template to existing features?", "Load Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					appendTemplate = true;
				}

				List<Feature> lineFeatures = LineFeaturesList;
				List<Feature> pointFeatures = PointFeaturesList;
				DTMHelpers.DeconstructFeatureDict(features, ref lineFeatures, ref pointFeatures, appendTemplate);
			}

			PopulateGrid();
		}

		private void btnImportBelmetoFeatures_Click(object sender, EventArgs e) {
			ReadGrid();
			// Same flow as the .ini import, but the features are read from a .belmeto file.
			Dictionary<char, List<Feature>> features = FeaturesIO.OpenFeaturesFromBELMETOFile(null);

			if(features != null) {
				bool appendTemplate = false;

				if(featuresGrid.Sheets[0].RowCount == 0 || BELMETOMessageBox.Show("Merge template to existing features?", "Load Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					appendTemplate = true;
				}

				List<Feature> lineFeatures = LineFeaturesList;
				List<Feature> pointFeatures = PointFeaturesList;
				DTMHelpers.DeconstructFeatureDict(features, ref lineFeatures, ref pointFeatures, appendTemplate);
			}

			PopulateGrid();
		}

		private void featuresGrid_MouseClick(object sender, MouseEventArgs e) {
			if(e.Button == MouseButtons.Right) GridCellsContextMenuSetup();
		}

		private void featuresGrid_CellClick(object sender, CellClickEventArgs e) {
			// When the right button is clicked on an unselected cell, clear the selection and select this cell.
			if(e.Button == MouseButtons.Right) {
				// Moving the active cell and selection here makes the context menu's Delete Row(s)
				// act on the clicked row.
				if(!featuresGrid.Sheets[0].IsSelected(e.Row, e.Column)) {
					featuresGrid.Sheets[0].ClearSelection();
					featuresGrid.Sheets[0].ActiveRowIndex = e.Row;
					featuresGrid.Sheets[0].ActiveColumnIndex = e.Column;
					featuresGrid.Sheets[0].AddSelection(e.Row, e.Column, 1, 1);
				}
			}
		}

		private void btnAddFeature_Click(object sender, EventArgs e) {
			InsertRow();
		}

		private void btnDeleteFeature_Click(object sender, EventArgs e) {
			DeleteSelectedRowsFromGrid();
		}

		private void btnDeleteAll_Click(object sender, EventArgs e) {
			featuresGrid.Sheets[0].ClearSelection();
			// Selecting the whole sheet lets DeleteSelectedRowsFromGrid remove every row in one
			// call.
			featuresGrid.Sheets[0].AddSelection(0, 0, featuresGrid.Sheets[0].RowCount, featuresGrid.Sheets[0].ColumnCount);
			DeleteSelectedRowsFromGrid();
		}
		#endregion

		private void btnCreateTemplate_Click(object sender, EventArgs e) {
			CreateTemplate();
		}

		private void btnLoadTemplate_Click(object sender, EventArgs e) {
			ImportSelectedTemplate();
		}

		private void btnRemoveTemplate_Click(object sender, EventArgs e) {
			RemoveSelectedTemplate();
		}

		/// <summary>
		/// Both template buttons run the same CreateTemplate path.
		/// </summary>
		private void btnSaveTemplate_Click(object sender, EventArgs e) {
			CreateTemplate();
		}

		#region Designer
		protected override void Dispose(bool disposing) {
			// Disposes the designer container, which holds the tooltip.
			if(disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid is built from a serialized resource object; featuresGrid_Sheet1 is that grid's
		/// first sheet, the same Sheets[0] the other methods use.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeaturesManager));
			featuresGrid = new FpSpread(LegacyBehaviors.None, resources.GetObject("resource1"));
			featuresGrid_Sheet1 = featuresGrid.GetSheet(0);
			btnImportIniFeatures = new Button();
			btnImportBelmetoFeatures = new Button();
			btnSaveExit = new Button();
			btnExit = new Button();
			btnAddFeature = new Button();
			btnDeleteFeature = new Button();
			btnDeleteAll = new Button();
			comboTemplates = new ComboBox();
			btnCreateTemplate = new Button();
			btnRemoveTemplate = new Button();
			toolTip1 = new ToolTip(components);
			btnLoadTemplate = new Button();
			btnSaveTemplate = new Button();
			lbl = new Label();
			((System.ComponentModel.ISupportInitialize)featuresGrid).BeginInit();
			SuspendLayout();

			// featuresGrid
			featuresGrid.AccessibleDescription = "featuresGrid, Sheet1, Row 0, Column 0";
			featuresGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			featuresGrid.Font = new Font("Calibri", 11f);
			featuresGrid.Location = new Point(12, 103);
			featuresGrid.Name = "featuresGrid";
			featuresGrid.Size = new Size(883, 381);
			featuresGrid.TabIndex = 2;
			featuresGrid.CellClick += featuresGrid_CellClick;
			featuresGrid.MouseClick += featuresGrid_MouseClick;

			// btnImportIniFeatures
			btnImportIniFeatures.AutoEllipsis = true;
			btnImportIniFeatures.BackColor = Color.FromArgb(75, 75, 75);
			btnImportIniFeatures.FlatStyle = FlatStyle.Flat;
			btnImportIniFeatures.ForeColor = Color.WhiteSmoke;
			btnImportIniFeatures.Location = new Point(14, 12);
			btnImportIniFeatures.Name = "btnImportIniFeatures";
			btnImportIniFeatures.Size = new Size(112, 28);
			btnImportIniFeatures.TabIndex = 9;
			btnImportIniFeatures.Text = "Import Features (.ini)";
			btnImportIniFeatures.UseVisualStyleBackColor = false;
			btnImportIniFeatures.Click += btnImportIniFeatures_Click;

			// btnImportBelmetoFeatures
			btnImportBelmetoFeatures.AutoEllipsis = true;
			btnImportBelmetoFeatures.BackColor = Color.FromArgb(75, 75, 75);
			btnImportBelmetoFeatures.FlatStyle = FlatStyle.Flat;
			btnImportBelmetoFeatures.ForeColor = Color.WhiteSmoke;
			btnImportBelmetoFeatures.Location = new Point(132, 12);
			btnImportBelmetoFeatures.Name = "btnImportBelmetoFeatures";
			btnImportBelmetoFeatures.Size = new Size(119, 28);
			btnImportBelmetoFeatures.TabIndex = 10;
			btnImportBelmetoFeatures.Text = "Import Features (.belmeto)";
			btnImportBelmetoFeatures.UseVisualStyleBackColor = false;
			btnImportBelmetoFeatures.Click += btnImportBelmetoFeatures_Click;

			// btnSaveExit
			btnSaveExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnSaveExit.BackColor = Color.FromArgb(75, 75, 75);
			btnSaveExit.FlatStyle = FlatStyle.Flat;
			btnSaveExit.ForeColor = Color.WhiteSmoke;
			btnSaveExit.Location = new Point(665, 490);
			btnSaveExit.Name = "btnSaveExit";
			btnSaveExit.Size = new Size(112, 28);
			btnSaveExit.TabIndex = 11;
			btnSaveExit.Text = "Save and Exit";
			btnSaveExit.UseVisualStyleBackColor = false;
			btnSaveExit.Click += btnSaveExit_Click;

			// btnExit
			btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnExit.BackColor = Color.FromArgb(75, 75, 75);
			btnExit.FlatStyle = FlatStyle.Flat;
			btnExit.ForeColor = Color.WhiteSmoke;
			btnExit.Location = new Point(783, 490);
			btnExit.Name = "btnExit";
			btnExit.Size = new Size(112, 28);
			btnExit.TabIndex = 12;
			btnExit.Text = "Cancel";
			btnExit.UseVisualStyleBackColor = false;
			btnExit.Click += btnExit_Click;

			// btnAddFeature
			btnAddFeature.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnAddFeature.BackColor = Color.FromArgb(75, 75, 75);
			btnAddFeature.FlatStyle = FlatStyle.Flat;
			btnAddFeature.ForeColor = Color.WhiteSmoke;
			btnAddFeature.Location = new Point(12, 490);
			btnAddFeature.Name = "btnAddFeature";
			btnAddFeature.Size = new Size(112, 28);
			btnAddFeature.TabIndex = 13;
			btnAddFeature.Text = "Add New Row";
			btnAddFeature.UseVisualStyleBackColor = false;
			btnAddFeature.Click += btnAddFeature_Click;

			// btnDeleteFeature
			btnDeleteFeature.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnDeleteFeature.BackColor = Color.FromArgb(75, 75, 75);
			btnDeleteFeature.FlatStyle = FlatStyle.Flat;
			btnDeleteFeature.ForeColor = Color.WhiteSmoke;
			btnDeleteFeature.Location = new Point(130, 490);
			btnDeleteFeature.Name = "btnDeleteFeature";
			btnDeleteFeature.Size = new Size(129, 28);
			btnDeleteFeature.TabIndex = 14;
			btnDeleteFeature.Text = "Delete Selected Row(s)";
			btnDeleteFeature.UseVisualStyleBackColor = false;
			btnDeleteFeature.Click += btnDeleteFeature_Click;

			// btnDeleteAll
			btnDeleteAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnDeleteAll.BackColor = Color.FromArgb(75, 75, 75);
			btnDeleteAll.FlatStyle = FlatStyle.Flat;
			btnDeleteAll.ForeColor = Color.WhiteSmoke;
			btnDeleteAll.Location = new Point(265, 490);
			btnDeleteAll.Name = "btnDeleteAll";
			btnDeleteAll.Size = new Size(129, 28);
			btnDeleteAll.TabIndex = 15;
			btnDeleteAll.Text = "Delete All Features";
			btnDeleteAll.UseVisualStyleBackColor = false;
			btnDeleteAll.Click += btnDeleteAll_Click;

			// comboTemplates
			comboTemplates.FormattingEnabled = true;
			comboTemplates.Location = new Point(579, 31);
			comboTemplates.Name = "comboTemplates";
			comboTemplates.Size = new Size(316, 21);
			comboTemplates.TabIndex = 16;

			// btnCreateTemplate
			btnCreateTemplate.AutoEllipsis = true;
			btnCreateTemplate.BackColor = Color.FromArgb(75, 75, 75);
			btnCreateTemplate.FlatStyle = FlatStyle.Flat;
			btnCreateTemplate.ForeColor = Color.WhiteSmoke;
			btnCreateTemplate.Location = new Point(256, 12);
			btnCreateTemplate.Name = "btnCreateTemplate";
			btnCreateTemplate.Size = new Size(119, 28);
			btnCreateTemplate.TabIndex = 17;
			btnCreateTemplate.Text = "Export Features (.belmeto)";
			toolTip1.SetToolTip(btnCreateTemplate, "Export the features in the grid for future use.");
			btnCreateTemplate.UseVisualStyleBackColor = false;
			btnCreateTemplate.Click += btnCreateTemplate_Click;

			// btnRemoveTemplate
			btnRemoveTemplate.BackColor = Color.FromArgb(75, 75, 75);
			btnRemoveTemplate.FlatStyle = FlatStyle.Flat;
			btnRemoveTemplate.ForeColor = Color.WhiteSmoke;
			btnRemoveTemplate.Location = new Point(793, 58);
			btnRemoveTemplate.Name = "btnRemoveTemplate";
			btnRemoveTemplate.Size = new Size(102, 39);
			btnRemoveTemplate.TabIndex = 18;
			btnRemoveTemplate.Text = "Remove Selected Template";
			toolTip1.SetToolTip(btnRemoveTemplate, "Remove a template from the list.");
			btnRemoveTemplate.UseVisualStyleBackColor = false;
			btnRemoveTemplate.Click += btnRemoveTemplate_Click;

			// btnLoadTemplate
			btnLoadTemplate.BackColor = Color.FromArgb(75, 75, 75);
			btnLoadTemplate.FlatStyle = FlatStyle.Flat;
			btnLoadTemplate.ForeColor = Color.WhiteSmoke;
			btnLoadTemplate.Location = new Point(579, 58);
			btnLoadTemplate.Name = "btnLoadTemplate";
			btnLoadTemplate.Size = new Size(102, 39);
			btnLoadTemplate.TabIndex = 19;
			btnLoadTemplate.Text = "Load Selected Template";
			toolTip1.SetToolTip(btnLoadTemplate, "Load the selected template into the grid.");
			btnLoadTemplate.UseVisualStyleBackColor = false;
			btnLoadTemplate.Click += btnLoadTemplate_Click;

			// btnSaveTemplate
			btnSaveTemplate.BackColor = Color.FromArgb(75, 75, 75);
			btnSaveTemplate.FlatStyle = FlatStyle.Flat;
			btnSaveTemplate.ForeColor = Color.WhiteSmoke;
			btnSaveTemplate.Location = new Point(687, 58);
			btnSaveTemplate.Name = "btnSaveTemplate";
			btnSaveTemplate.Size = new Size(100, 39);
			btnSaveTemplate.TabIndex = 20;
			btnSaveTemplate.Text = "Save Current Grid as Template";
			toolTip1.SetToolTip(btnSaveTemplate, "Save the features in the grid for future use.");
			btnSaveTemplate.UseVisualStyleBackColor = false;
			btnSaveTemplate.Click += btnSaveTemplate_Click;

			// lbl
			lbl.AutoSize = true;
			lbl.BackColor = Color.Transparent;
			lbl.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbl.ForeColor = Color.WhiteSmoke;
			lbl.Location = new Point(675, 9);
			lbl.Name = "lbl";
			lbl.Size = new Size(124, 16);
			lbl.TabIndex = 21;
			lbl.Text = "Feature Templates:";

			// FeaturesManager
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.FromArgb(45, 45, 45);
			ClientSize = new Size(907, 530);
			Controls.Add(lbl);
			Controls.Add(btnSaveTemplate);
			Controls.Add(btnLoadTemplate);
			Controls.Add(btnRemoveTemplate);
			Controls.Add(btnCreateTemplate);
			Controls.Add(comboTemplates);
			Controls.Add(btnDeleteAll);
			Controls.Add(btnDeleteFeature);
			Controls.Add(btnAddFeature);
			Controls.Add(btnExit);
			Controls.Add(btnSaveExit);
			Controls.Add(btnImportBelmetoFeatures);
			Controls.Add(btnImportIniFeatures);
			Controls.Add(featuresGrid);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "FeaturesManager";
			Text = "Features Manager";
			Load += FeaturesManager_Load;
			((System.ComponentModel.ISupportInitialize)featuresGrid).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
