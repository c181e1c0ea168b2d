namespace BELRORO.Forms
{
    partial class ProjectManager
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectManager));
            this.NewProjectButton = new System.Windows.Forms.Button();
            this.projectsGrid = new FarPoint.Win.Spread.FpSpread(FarPoint.Win.Spread.LegacyBehaviors.None, resources.GetObject("resource1"));
            this.projectsGrid_Sheet1 = this.projectsGrid.GetSheet(0);
            this.EditProjectButton = new System.Windows.Forms.Button();
            this.DeleteProjectButton = new System.Windows.Forms.Button();
            this.currentProjectLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.ImportiniButton = new System.Windows.Forms.Button();
            this.btnRegister = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.projectsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // NewProjectButton
            // 
            this.NewProjectButton.BackColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.NewProjectButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.NewProjectButton.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.NewProjectButton.Location = new System.Drawing.Point(12, 9);
            this.NewProjectButton.Name = "NewProjectButton";
            this.NewProjectButton.Size = new System.Drawing.Size(112, 28);
            this.NewProjectButton.TabIndex = 0;
            this.NewProjectButton.Text = "Create New Project";
            this.NewProjectButton.UseVisualStyleBackColor = false;
            this.NewProjectButton.Click += new System.EventHandler(this.AddProjectButton_Click);
            // 
            // projectsGrid
            // 
            this.projectsGrid.AccessibleDescription = "projectsGrid, Sheet1, Row 0, Column 0";
            this.projectsGrid.Font = new System.Drawing.Font("Calibri", 11F);
            this.projectsGrid.Location = new System.Drawing.Point(12, 79);
            this.projectsGrid.Name = "projectsGrid";
            this.projectsGrid.Size = new System.Drawing.Size(861, 386);
            this.projectsGrid.TabIndex = 1;
            this.projectsGrid.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.projectsGrid_SelectionChanged);
            // 
            // EditProjectButton
            // 
            this.EditProjectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EditProjectButton.BackColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.EditProjectButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.EditProjectButton.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.EditProjectButton.Location = new System.Drawing.Point(526, 9);
            this.EditProjectButton.Name = "EditProjectButton";
            this.EditProjectButton.Size = new System.Drawing.Size(112, 28);
            this.EditProjectButton.TabIndex = 2;
            this.EditProjectButton.Text = "Edit Project";
            this.EditProjectButton.UseVisualStyleBackColor = false;
            this.EditProjectButton.Click += new System.EventHandler(this.EditProjectButton_Click);
            // 
            // DeleteProjectButton
            // 
            this.DeleteProjectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DeleteProjectButton.BackColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.DeleteProjectButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DeleteProjectButton.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.DeleteProjectButton.Location = new System.Drawing.Point(644, 9);
            this.DeleteProjectButton.Name = "DeleteProjectButton";
            this.DeleteProjectButton.Size = new System.Drawing.Size(112, 28);
            this.DeleteProjectButton.TabIndex = 3;
            this.DeleteProjectButton.Text = "Delete Project";
            this.DeleteProjectButton.UseVisualStyleBackColor = false;
            this.DeleteProjectButton.Click += new System.EventHandler(this.DeleteProjectButton_Click);
            // 
            // currentProjectLabel
            // 
            this.currentProjectLabel.AutoSize = true;
            this.currentProjectLabel.BackColor = System.Drawing.Color.Transparent;
            this.currentProjectLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currentProjectLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.currentProjectLabel.Location = new System.Drawing.Point(12, 60);
            this.currentProjectLabel.Name = "currentProjectLabel";
            this.currentProjectLabel.Size = new System.Drawing.Size(100, 16);
            this.currentProjectLabel.TabIndex = 6;
            this.currentProjectLabel.Text = "Current Project: ";
            // 
            // OKButton
            // 
            this.OKButton.BackColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKButton.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.OKButton.Location = new System.Drawing.Point(761, 471);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(112, 28);
            this.OKButton.TabIndex = 7;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // ImportiniButton
            // 
            this.ImportiniButton.BackColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.ImportiniButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ImportiniButton.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ImportiniButton.Location = new System.Drawing.Point(269, 9);
            this.ImportiniButton.Name = "ImportiniButton";
            this.ImportiniButton.Size = new System.Drawing.Size(112, 28);
            this.ImportiniButton.TabIndex = 8;
            this.ImportiniButton.Text = "Import Project (.ini)";
            this.ImportiniButton.UseVisualStyleBackColor = false;
            this.ImportiniButton.Click += new System.EventHandler(this.ImportiniButton_Click);
            // 
            // btnRegister
            // 
            this.btnRegister.BackColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRegister.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btnRegister.Location = new System.Drawing.Point(130, 9);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(131, 28);
            this.btnRegister.TabIndex = 12;
            this.btnRegister.Text = "Register Existing Project";
            this.btnRegister.UseVisualStyleBackColor = false;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.button1.Location = new System.Drawing.Point(12, 471);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(125, 28);
            this.button1.TabIndex = 13;
            this.button1.Text = "Reset Registry (Beta)";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ProjectManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.ClientSize = new System.Drawing.Size(885, 508);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.ImportiniButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.currentProjectLabel);
            this.Controls.Add(this.DeleteProjectButton);
            this.Controls.Add(this.EditProjectButton);
            this.Controls.Add(this.projectsGrid);
            this.Controls.Add(this.NewProjectButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectManager";
            this.Text = "Project Manager";
            this.Load += new System.EventHandler(this.ProjectManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.projectsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Button NewProjectButton;
        private FarPoint.Win.Spread.FpSpread projectsGrid;
        private System.Windows.Forms.Button EditProjectButton;
        private System.Windows.Forms.Button DeleteProjectButton;
        private System.Windows.Forms.Label currentProjectLabel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button ImportiniButton;
        private System.Windows.Forms.Button btnRegister;
        private FarPoint.Win.Spread.SheetView projectsGrid_Sheet1;
        private System.Windows.Forms.Button button1;
    }
}
