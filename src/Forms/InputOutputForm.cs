using System;
using System.Windows.Forms;
using BELRORO.Views;
using View = BELRORO.Views.View;
using BELMETO.Models;

namespace BELRORO.Forms {
    /// <summary>Creates a view object for input and output</summary>
    public partial class InputOutputForm : Form {
        /// <summary>The current View used by forms</summary>
        public virtual View CurrentView { get; set; }
        /// <summary>The basic view shown in this form</summary>
        public View BasicView { get; set; }

        public InputOutputForm(DTM dtmToLoad = null) {
            // Must run first, since it creates panelBasicViewHolder, used below.
            InitializeComponent();
            ModelSet mSet = new ModelSet();
            mSet.Add(dtmToLoad);
            // Program.MainForm must already exist when this form is built.
            BasicView = Program.MainForm.CreateNewBasicView(mSet);
            // Fills only the holder panel, which keeps its fixed designer size.
            BasicView.Dock = System.Windows.Forms.DockStyle.Fill;
            panelBasicViewHolder.Controls.Add(BasicView);
        }

        private void InputOutputForm_Load(object sender, EventArgs e) {

        }
    }
}
