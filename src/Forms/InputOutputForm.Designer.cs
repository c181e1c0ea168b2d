namespace BELRORO.Forms {
    partial class InputOutputForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panelBasicViewHolder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelBasicViewHolder
            // 
            this.panelBasicViewHolder.Location = new System.Drawing.Point(24, 20);
            this.panelBasicViewHolder.Name = "panelBasicViewHolder";
            this.panelBasicViewHolder.Size = new System.Drawing.Size(921, 524);
            this.panelBasicViewHolder.TabIndex = 0;
            // 
            // InputOutputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1084, 610);
            this.Controls.Add(this.panelBasicViewHolder);
            this.Name = "InputOutputForm";
            this.Text = "InputOutputForm";
            this.Load += new System.EventHandler(this.InputOutputForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelBasicViewHolder;
    }
}
