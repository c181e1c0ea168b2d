/*
 * Shows one of eleven designer-placed diagram pictures at a time in a fixed tool window whose
 * title comes from the language table. Callers pick a picture with Page, which hides them all,
 * moves the chosen one to the top-left corner and sizes the window to it.
 */
using System;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    public partial class TunnelPicture : Form
    {
        public TunnelPicture()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the designer's title is replaced.
            SetupText();
        }

        void SetupText()
        {
            this.Text = Program.Language["SC_0034"];
        }

        public void Page(int idx)
        {
            // Hiding first leaves only the chosen picture visible.
            HidePictures();
            // For idx outside 1 to 11, pic stays this new box, which is never added to the form,
            // so nothing shows and the window takes this box's size.
            PictureBox pic = new PictureBox();

            switch (idx)
            {
                case 1:
                    pic = this.LeftAxisOffset;
                    break;
                case 2:
                    pic = this.RightAxisOffset;
                    break;
                case 3:
                    pic = this.lowRailPic;
                    break;
                case 4:
                    pic = this.stringPic;
                    break;
                case 5:
                    pic = this.leftRailPic;
                    break;
                case 6:
                    pic = this.rightRailPic;
                    break;
                case 7:
                    pic = this.horizPic;
                    break;
                case 8:
                    pic = this.perpPic;
                    break;
                case 9:
                    pic = this.vertCantPic;
                    break;
                case 10:
                    pic = this.perpCantPic;
                    break;
                case 11:
                    pic = this.vaPic;
                    break;
                default:
                    break;
            }
            // Designer locations differ per picture, so each is moved to the corner and the window
            // matches its size; idx 11 gives 482 by 302.
            pic.Top = 0;
            pic.Left = 0;
            pic.Visible = true;
            this.Width = pic.Width;
            this.Height = pic.Height;
        }

        private void TunnelPicture_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Lists every picture Page can choose; one left out here would stay visible beside the
        /// next page.
        /// </summary>
        void HidePictures()
        {
            this.LeftAxisOffset.Visible = false;
            this.RightAxisOffset.Visible = false;
            this.lowRailPic.Visible = false;
            this.stringPic.Visible = false;
            this.leftRailPic.Visible = false;
            this.rightRailPic.Visible = false;
            this.horizPic.Visible = false;
            this.perpPic.Visible = false;
            this.vertCantPic.Visible = false;
            this.perpCantPic.Visible = false;
            this.vaPic.Visible = false;

        }

        private void vertCantPic_Click(object sender, EventArgs e)
        {

        }
    }

}
