namespace BELRORO.Forms
{
    partial class TunnelPicture
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TunnelPicture));
            this.LeftAxisOffset = new System.Windows.Forms.PictureBox();
            this.RightAxisOffset = new System.Windows.Forms.PictureBox();
            this.rightRailPic = new System.Windows.Forms.PictureBox();
            this.leftRailPic = new System.Windows.Forms.PictureBox();
            this.stringPic = new System.Windows.Forms.PictureBox();
            this.lowRailPic = new System.Windows.Forms.PictureBox();
            this.perpPic = new System.Windows.Forms.PictureBox();
            this.horizPic = new System.Windows.Forms.PictureBox();
            this.vertCantPic = new System.Windows.Forms.PictureBox();
            this.perpCantPic = new System.Windows.Forms.PictureBox();
            this.vaPic = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.LeftAxisOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightAxisOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightRailPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftRailPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stringPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowRailPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.perpPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.horizPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vertCantPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.perpCantPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vaPic)).BeginInit();
            this.SuspendLayout();
            // 
            // LeftAxisOffset
            // 
            this.LeftAxisOffset.Image = ((System.Drawing.Image)(resources.GetObject("LeftAxisOffset.Image")));
            this.LeftAxisOffset.Location = new System.Drawing.Point(583, 12);
            this.LeftAxisOffset.Name = "LeftAxisOffset";
            this.LeftAxisOffset.Size = new System.Drawing.Size(464, 462);
            this.LeftAxisOffset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.LeftAxisOffset.TabIndex = 2;
            this.LeftAxisOffset.TabStop = false;
            // 
            // RightAxisOffset
            // 
            this.RightAxisOffset.Image = ((System.Drawing.Image)(resources.GetObject("RightAxisOffset.Image")));
            this.RightAxisOffset.Location = new System.Drawing.Point(583, 133);
            this.RightAxisOffset.Name = "RightAxisOffset";
            this.RightAxisOffset.Size = new System.Drawing.Size(468, 462);
            this.RightAxisOffset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.RightAxisOffset.TabIndex = 8;
            this.RightAxisOffset.TabStop = false;
            // 
            // rightRailPic
            // 
            this.rightRailPic.Image = ((System.Drawing.Image)(resources.GetObject("rightRailPic.Image")));
            this.rightRailPic.Location = new System.Drawing.Point(1057, 12);
            this.rightRailPic.Name = "rightRailPic";
            this.rightRailPic.Size = new System.Drawing.Size(468, 475);
            this.rightRailPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.rightRailPic.TabIndex = 12;
            this.rightRailPic.TabStop = false;
            // 
            // leftRailPic
            // 
            this.leftRailPic.Image = ((System.Drawing.Image)(resources.GetObject("leftRailPic.Image")));
            this.leftRailPic.Location = new System.Drawing.Point(860, 25);
            this.leftRailPic.Name = "leftRailPic";
            this.leftRailPic.Size = new System.Drawing.Size(461, 475);
            this.leftRailPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.leftRailPic.TabIndex = 13;
            this.leftRailPic.TabStop = false;
            // 
            // stringPic
            // 
            this.stringPic.Image = ((System.Drawing.Image)(resources.GetObject("stringPic.Image")));
            this.stringPic.Location = new System.Drawing.Point(791, 98);
            this.stringPic.Name = "stringPic";
            this.stringPic.Size = new System.Drawing.Size(468, 462);
            this.stringPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.stringPic.TabIndex = 14;
            this.stringPic.TabStop = false;
            // 
            // lowRailPic
            // 
            this.lowRailPic.Image = ((System.Drawing.Image)(resources.GetObject("lowRailPic.Image")));
            this.lowRailPic.Location = new System.Drawing.Point(798, 67);
            this.lowRailPic.Name = "lowRailPic";
            this.lowRailPic.Size = new System.Drawing.Size(461, 462);
            this.lowRailPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.lowRailPic.TabIndex = 15;
            this.lowRailPic.TabStop = false;
            // 
            // perpPic
            // 
            this.perpPic.Image = ((System.Drawing.Image)(resources.GetObject("perpPic.Image")));
            this.perpPic.Location = new System.Drawing.Point(545, 206);
            this.perpPic.Name = "perpPic";
            this.perpPic.Size = new System.Drawing.Size(479, 450);
            this.perpPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.perpPic.TabIndex = 16;
            this.perpPic.TabStop = false;
            // 
            // horizPic
            // 
            this.horizPic.Image = ((System.Drawing.Image)(resources.GetObject("horizPic.Image")));
            this.horizPic.Location = new System.Drawing.Point(239, 133);
            this.horizPic.Name = "horizPic";
            this.horizPic.Size = new System.Drawing.Size(461, 450);
            this.horizPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.horizPic.TabIndex = 17;
            this.horizPic.TabStop = false;
            // 
            // vertCantPic
            // 
            this.vertCantPic.Image = ((System.Drawing.Image)(resources.GetObject("vertCantPic.Image")));
            this.vertCantPic.Location = new System.Drawing.Point(100, 67);
            this.vertCantPic.Name = "vertCantPic";
            this.vertCantPic.Size = new System.Drawing.Size(461, 450);
            this.vertCantPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.vertCantPic.TabIndex = 18;
            this.vertCantPic.TabStop = false;
            this.vertCantPic.Click += new System.EventHandler(this.vertCantPic_Click);
            // 
            // perpCantPic
            // 
            this.perpCantPic.Image = ((System.Drawing.Image)(resources.GetObject("perpCantPic.Image")));
            this.perpCantPic.Location = new System.Drawing.Point(545, 110);
            this.perpCantPic.Name = "perpCantPic";
            this.perpCantPic.Size = new System.Drawing.Size(461, 450);
            this.perpCantPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.perpCantPic.TabIndex = 19;
            this.perpCantPic.TabStop = false;
            // 
            // vaPic
            // 
            this.vaPic.Image = ((System.Drawing.Image)(resources.GetObject("vaPic.Image")));
            this.vaPic.Location = new System.Drawing.Point(-1, -1);
            this.vaPic.Name = "vaPic";
            this.vaPic.Size = new System.Drawing.Size(482, 302);
            this.vaPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.vaPic.TabIndex = 21;
            this.vaPic.TabStop = false;
            // 
            // TunnelPicture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1594, 639);
            this.Controls.Add(this.vaPic);
            this.Controls.Add(this.perpCantPic);
            this.Controls.Add(this.vertCantPic);
            this.Controls.Add(this.horizPic);
            this.Controls.Add(this.perpPic);
            this.Controls.Add(this.lowRailPic);
            this.Controls.Add(this.stringPic);
            this.Controls.Add(this.leftRailPic);
            this.Controls.Add(this.rightRailPic);
            this.Controls.Add(this.RightAxisOffset);
            this.Controls.Add(this.LeftAxisOffset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TunnelPicture";
            this.Text = "TunnelPicture";
            this.Load += new System.EventHandler(this.TunnelPicture_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LeftAxisOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightAxisOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightRailPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftRailPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stringPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowRailPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.perpPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.horizPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vertCantPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.perpCantPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vaPic)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.PictureBox LeftAxisOffset;
        private System.Windows.Forms.PictureBox RightAxisOffset;
        private System.Windows.Forms.PictureBox rightRailPic;
        private System.Windows.Forms.PictureBox leftRailPic;
        private System.Windows.Forms.PictureBox stringPic;
        private System.Windows.Forms.PictureBox lowRailPic;
        private System.Windows.Forms.PictureBox perpPic;
        private System.Windows.Forms.PictureBox horizPic;
        private System.Windows.Forms.PictureBox vertCantPic;
        private System.Windows.Forms.PictureBox perpCantPic;
        private System.Windows.Forms.PictureBox vaPic;
    }
}
