/*
 * Shows the surfaces of the current DTM scene's foreground model as rows of a details list view
 * and writes edits back to those surfaces. GenerateSurfaceList builds one row per surface with the
 * columns ID, colour, volume, dip, locked and name. Clicking a cell either opens a colour dialog,
 * toggles a Yes/No cell, or places a floating text box over a dip or name cell. After each click,
 * and after each key released in that box, RefreshSurfaceList copies every row back into the
 * surface at the same index. Rows and surfaces must therefore stay in the same order and count.
 */
namespace BELRORO.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using BELRORO.Views;
    using BELRORO.Controls;
    using BELMETO;

    public class SurfaceSettings : Form
    {

        #region Public Properties

        /// <summary>
        /// Row index of the last clicked item, set in MouseDown and used by RefreshSurfaceList as
        /// the row that receives the text box's text.
        /// </summary>
        public int modelIDX { get; set; }

        /// <summary>
        /// Column of the last clicked cell: 1 colour, 2 volume, 3 dip, 4 locked, 5 name; only 3 and
        /// 5 let the text box text be copied into the list.
        /// </summary>
        public int SubItemIDX { get; set; }

        public DTMView dtmView { get; set; }

        public DTMScene dtmScene { get; set; }

        #endregion

        #region Constructors

        public SurfaceSettings()
        {
            this.InitializeComponent();
            // The cast throws if the main form's current view is not a DTMView, so the form can
            // only be built while such a view is current.
            this.dtmView = (DTMView)Program.MainForm.CurrentView;
            this.dtmScene = this.dtmView.GetCurrentScene();
            // Load builds the list again; the Items.Clear in GenerateSurfaceList keeps this from
            // doubling the rows.
            this.GenerateSurfaceList();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Maps row Row to surface Row, reading the colour from the back colour of sub-item 1.
        /// Volume becomes true only for the text "Yes", while locked becomes false only for "No",
        /// so any other text counts as locked.
        /// </summary>
        private void RefreshSurfaceList()
        {
            for (int Row = 0; Row < dtmScene.ForegroundModel.Surfaces.Count; Row++)
            {
                dtmScene.ForegroundModel.Surfaces[Row].R = SurfaceSettingsListView.Items[Row].SubItems[1].BackColor.R;
                dtmScene.ForegroundModel.Surfaces[Row].G = SurfaceSettingsListView.Items[Row].SubItems[1].BackColor.G;
                dtmScene.ForegroundModel.Surfaces[Row].B = SurfaceSettingsListView.Items[Row].SubItems[1].BackColor.B;
                if (SurfaceSettingsListView.Items[Row].SubItems[2].Text == "Yes")
                {
                    dtmScene.ForegroundModel.Surfaces[Row].Volume = true;
                }
                else
                {
                    dtmScene.ForegroundModel.Surfaces[Row].Volume = false;
                }
                // This is checked on the first pass (Row 0), so the clicked cell already holds the
                // typed text before any row's dip or name is read below.
                if (this.SurfacesTextBox != null && (SubItemIDX == 3 | SubItemIDX == 5))
                {
                    SurfaceSettingsListView.Items[modelIDX].SubItems[SubItemIDX].Text = SurfacesTextBox.Text;
                }
                // Dip text that is not (yet) a number leaves the surface's dip as it is.
                if (double.TryParse(SurfaceSettingsListView.Items[Row].SubItems[3].Text, out double dip))
                {
                    dtmScene.ForegroundModel.Surfaces[Row].Dip = dip;
                }
                if (SurfaceSettingsListView.Items[Row].SubItems[4].Text == "No")
                {
                    dtmScene.ForegroundModel.Surfaces[Row].Locked = false;
                }
                else
                {
                    dtmScene.ForegroundModel.Surfaces[Row].Locked = true;
                }
                // The name is taken exactly as typed, including an empty string.
                dtmScene.ForegroundModel.Surfaces[Row].Name = SurfaceSettingsListView.Items[Row].SubItems[5].Text;
                
            }
        }

        private void SurfaceSettingsListView_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest works in list view client coordinates, which match the mouse event's X and
            // Y.
            ListViewHitTestInfo info = SurfaceSettingsListView.HitTest(e.X, e.Y);
            if (info.Item != null)
            {
                modelIDX = info.Item.Index;
                SurfacesTextBox.Text = null;
                SurfacesTextBox.Visible = false;
                // Only rows backed by a surface are edited, so the indexing in RefreshSurfaceList
                // stays within Surfaces.
                if (modelIDX < dtmScene.ForegroundModel.Surfaces.Count)
                {
                    SubItemIDX = info.Item.SubItems.IndexOf(info.SubItem); ;
                    if (SubItemIDX == 1)
                    {
                        ColorDialog d = new ColorDialog();
                        d.AllowFullOpen = true;

                        if (d.ShowDialog() == DialogResult.OK)
                        {
                            // Sub-item colours show only when the item style is off; the text
                            // colour equals the back colour, so the cell looks like a plain
                            // swatch.
                            SurfaceSettingsListView.Items[modelIDX].UseItemStyleForSubItems = false;
                            SurfaceSettingsListView.Items[modelIDX].SubItems[1].BackColor = d.Color;
                            SurfaceSettingsListView.Items[modelIDX].SubItems[1].ForeColor = d.Color;
                            SurfaceSettingsListView.Refresh();
                        }
                    }
                    else if (SubItemIDX == 2 | SubItemIDX == 4)
                    {
                        // Only the exact texts "Yes" and "No" flip; any other text is left as it
                        // is.
                        if (info.SubItem.Text == "No")
                        {
                            info.SubItem.Text = "Yes";
                        }
                        else if (info.SubItem.Text == "Yes")
                        {
                            info.SubItem.Text = "No";
                        }
                    }
                    else if (SubItemIDX == 3 | SubItemIDX == 5) // Dip or Name - TextBoxes 
                    {
                        SurfacesTextBox.Text = SurfaceSettingsListView.Items[modelIDX].SubItems[SubItemIDX].Text;
                        AutoSizeTextBox(SurfacesTextBox);
                        SurfacesTextBox.Location = new System.Drawing.Point(e.Location.X - SurfacesTextBox.Width / 2, e.Location.Y + SurfaceSettingsListView.Location.Y - SurfacesTextBox.Height);

                        Point p = new Point();
                        // Cell bounds are relative to the list view, so the list view's top is
                        // added to place the box in form coordinates over the clicked cell.
                        p = SurfaceSettingsListView.Items[modelIDX].SubItems[SubItemIDX].Bounds.Location;
                        p.Y = p.Y + SurfaceSettingsListView.Location.Y;
                        p.X += 5;  //Required for some reason. Perhaphs the Size includes some space around the string? 
                        SurfacesTextBox.Location = p;

                        SurfacesTextBox.Visible = true;
                    }
                    // Every click rewrites all surfaces and redraws the scene, so a new colour or
                    // toggle shows at once.
                    RefreshSurfaceList();
                    dtmScene.Invalidate();
                }
            }
            else
            {
                SurfacesTextBox.Visible = false;
            }
        }

        private void SurfaceSettingsListView_MouseUp(object sender, MouseEventArgs e)
        {
            // Focusing the text box after the click lets typing go straight into it.
            SurfacesTextBox.Focus();
        }

        private void AddSurfaceButton_Click(object sender, EventArgs e)
        {
            // The new surface is created with an empty colour, which gives R, G and B of 0, and
            // then appears as the last row, which is selected and scrolled into view.
            this.dtmScene.ForegroundModel.CreateNewSurface(System.Drawing.Color.Empty, null, true, true, false);
            GenerateSurfaceList();
            SurfacesTextBox.Visible = false;
            int idx = SurfaceSettingsListView.Items.Count - 1;
            SurfaceSettingsListView.Items[idx].Selected = true;
            SurfaceSettingsListView.Items[idx].EnsureVisible();
        }

        private void SurfacesTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Each key release pushes the current text into the model, so dip and name update
            // while typing; Enter only hides the box.
            RefreshSurfaceList();
            if (e.KeyCode == Keys.Enter)
            {
                SurfacesTextBox.Visible = false;
                e.Handled = true;
            }
        }

        private void AutoSizeTextBox(TextBox txt)
        {
            // The box's client area is sized to the measured text plus 2 pixels in height, so it
            // grows and shrinks with its content.
            var size = TextRenderer.MeasureText(txt.Text, txt.Font);
            txt.ClientSize = new System.Drawing.Size(size.Width, size.Height + 2);
        }

        private void SurfacesTextBox_TextChanged(object sender, EventArgs e)
        {
            AutoSizeTextBox(SurfacesTextBox);
        }

        private void GenerateSurfaceList()
        {
            // The view is asked to refill its own surface list before the rows here are rebuilt
            // from the model.
            dtmView.fillSurfaceList();
            int cnt = 0;
            SurfaceSettingsListView.Items.Clear();
            if (dtmScene.ForegroundModel != null && dtmScene.ForegroundModel.Surfaces != null)
            {
                foreach (BELMETO.Models.TriangleSurface s in dtmScene.ForegroundModel.Surfaces)
                {
                    // Each surface gives one row; for example, a surface with Volume false, Dip 30
                    // and Locked true becomes ID, blank swatch, "No", "30", "Yes", name.
                    Color col = Color.FromArgb(s.R, s.G, s.B);
                    SurfaceSettingsListView.Items.Add(s.ID.ToString());
                    // cnt is the index of the row just added, so the sub-items of each new row are
                    // reached through Items[cnt].
                    SurfaceSettingsListView.Items[cnt].SubItems.Add("");
                    SurfaceSettingsListView.Items[cnt].UseItemStyleForSubItems = false;
                    SurfaceSettingsListView.Items[cnt].SubItems[1].BackColor = col;
                    SurfaceSettingsListView.Items[cnt].SubItems[1].ForeColor = col;
                    SurfaceSettingsListView.Items[cnt].SubItems.Add("Yes");
                    if (s.Volume == false) { SurfaceSettingsListView.Items[cnt].SubItems[2].Text = "No"; }
                    SurfaceSettingsListView.Items[cnt].SubItems.Add("--");
                    // The dip is shown with the current culture's format, and RefreshSurfaceList
                    // parses it back with double.TryParse, which uses the same culture.
                    SurfaceSettingsListView.Items[cnt].SubItems[3].Text = s.Dip.ToString();
                    SurfaceSettingsListView.Items[cnt].SubItems.Add("No");
                    if (s.Locked == true)
                    {
                        SurfaceSettingsListView.Items[cnt].SubItems[4].Text = "Yes";
                    }
                    SurfaceSettingsListView.Items[cnt].SubItems.Add("--");
                    SurfaceSettingsListView.Items[cnt].SubItems[5].Text = s.Name;
                    cnt++;
                }
            }
        }
        #endregion

        private void SurfaceSettings_Load(object sender, EventArgs e)
        {
            // The list is rebuilt on Load so that it reflects the model as it stands when the form
            // is shown.
            GenerateSurfaceList();
        }

        #region Windows Form Designer generated code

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
            // Only the designer container is disposed here; the list view, text box and button are
            // disposed by the base class as child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SurfaceSettingsListView = new System.Windows.Forms.ListView();
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.SurfacesTextBox = new System.Windows.Forms.TextBox();
            this.AddSurfaceButton = new BELRORO.Controls.BELMETOButtonDark();
            this.SuspendLayout();
            // 
            // SurfaceSettingsListView
            // 
            this.SurfaceSettingsListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.SurfaceSettingsListView.AutoArrange = false;
            this.SurfaceSettingsListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.SurfaceSettingsListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SurfaceSettingsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.SurfaceSettingsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SurfaceSettingsListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SurfaceSettingsListView.ForeColor = System.Drawing.Color.White;
            this.SurfaceSettingsListView.HideSelection = false;
            this.SurfaceSettingsListView.LabelEdit = true;
            this.SurfaceSettingsListView.Location = new System.Drawing.Point(0, 0);
            this.SurfaceSettingsListView.Name = "SurfaceSettingsListView";
            this.SurfaceSettingsListView.Size = new System.Drawing.Size(507, 344);
            this.SurfaceSettingsListView.TabIndex = 79;
            this.SurfaceSettingsListView.UseCompatibleStateImageBehavior = false;
            this.SurfaceSettingsListView.View = System.Windows.Forms.View.Details;
            this.SurfaceSettingsListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SurfaceSettingsListView_MouseDown);
            this.SurfaceSettingsListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SurfaceSettingsListView_MouseUp);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "ID";
            this.columnHeader8.Width = 31;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Colour";
            this.columnHeader9.Width = 58;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Vol";
            this.columnHeader10.Width = 40;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Dip";
            this.columnHeader5.Width = 48;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Frozen";
            this.columnHeader6.Width = 67;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Name";
            this.columnHeader7.Width = 138;
            // 
            // SurfacesTextBox
            // 
            this.SurfacesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SurfacesTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SurfacesTextBox.Location = new System.Drawing.Point(449, 314);
            this.SurfacesTextBox.MinimumSize = new System.Drawing.Size(10, 4);
            this.SurfacesTextBox.Name = "SurfacesTextBox";
            this.SurfacesTextBox.Size = new System.Drawing.Size(55, 20);
            this.SurfacesTextBox.TabIndex = 84;
            this.SurfacesTextBox.Visible = false;
            this.SurfacesTextBox.TextChanged += new System.EventHandler(this.SurfacesTextBox_TextChanged);
            this.SurfacesTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SurfacesTextBox_KeyUp);
            // 
            // AddSurfaceButton
            // 
            this.AddSurfaceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddSurfaceButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddSurfaceButton.Location = new System.Drawing.Point(479, 3);
            this.AddSurfaceButton.Name = "AddSurfaceButton";
            this.AddSurfaceButton.Size = new System.Drawing.Size(25, 21);
            this.AddSurfaceButton.TabIndex = 81;
            this.AddSurfaceButton.Text = "+";
            this.AddSurfaceButton.UseVisualStyleBackColor = true;
            this.AddSurfaceButton.Click += new System.EventHandler(this.AddSurfaceButton_Click);
            // 
            // SurfaceSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(507, 344);
            this.Controls.Add(this.AddSurfaceButton);
            this.Controls.Add(this.SurfacesTextBox);
            this.Controls.Add(this.SurfaceSettingsListView);
            this.Name = "SurfaceSettings";
            this.Text = "SurfaceSettings";
            this.Load += new System.EventHandler(this.SurfaceSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ListView SurfaceSettingsListView;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private BELMETOButtonDark AddSurfaceButton;
        private System.Windows.Forms.TextBox SurfacesTextBox;
    }
} // Namespace
