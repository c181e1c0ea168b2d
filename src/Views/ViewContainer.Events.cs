/*
 * Event handlers for the main window, mostly thin bridges from menu items to file import, export
 * and manager methods elsewhere in the class. Key presses go to the current view unless an entry
 * control has focus. Licensing shares the `ta` instance, `trialFlags` and `isGenuine` across its
 * handlers. Activating runs the external TurboActivate.exe, and its exit leads back to
 * CheckIfActivated on the UI thread; deactivating drops back to trial mode through ShowTrial.
 * Switching tabs closes every DTM view's forms, rebuilds the menu and retitles the window from the
 * selected view.
 */
namespace BELRORO.Views
{
    using BELMETO;
    using BELMETO.Models;
    using BELRORO.Forms;
    using BELRORO.Port;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using wyDay.TurboActivate;

    public partial class ViewContainer : Form, ISetup
    {
        private void ViewContainer_KeyDown(object sender, KeyEventArgs e)
        {
            // When CheckForFocusedEntry returns true the key is left to the focused control and
            // not forwarded; views that don't implement IKeyboard ignore keys.
            if (CheckForFocusedEntry())
            {
                return;
            }
            (this.CurrentView as IKeyboard)?.DoKeyDown(sender, e);
        }

        private void ViewContainer_KeyUp(object sender, KeyEventArgs e)
        {
            // Mirrors KeyDown so a view never gets a KeyUp for a key whose KeyDown it was denied.
            if (CheckForFocusedEntry())
            {
                return;
            }
            (this.CurrentView as IKeyboard)?.DoKeyUp(sender, e);
        }

        private void eSRIShapeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileImportShape();
        }

        private void MenuTBMContol_Click(object sender, EventArgs e)
        {
            TBMControl form = new TBMControl();
            // Modal: the handler does not return until the dialog closes.
            form.ShowDialog();
        }

        private void MenuDTMComboString_Click(object sender, EventArgs e)
        {
        }

        private void MENU_DTM_ImportASC_Click(object sender, EventArgs e)
        {
            FileImportASC();
        }

        private void MenuDTMExportDXF_Click(object sender, EventArgs e)
        {
            FileExportDXF();
        }

        private void MenuDTMExport_Click(object sender, EventArgs e)
        {
        }

        private void MENU_DTM_ImportDXF_Click(object sender, EventArgs e)
        {
            FileImportDXF();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void TabControlMain_Click(object sender, EventArgs e)
        {
        }

        private void TabControlMain_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void mnuActDeat_Click(object sender, EventArgs e)
        {
            // A genuine licence makes this item deactivate; otherwise it starts the external
            // activation tool.
            if (isGenuine)
            {
                try
                {
                    ta.Deactivate(false);
                    MessageBox.Show("Deactivation successful");
                }
                catch (TurboActivateException exception)
                {
                    MessageBox.Show("Failed to deactivate: " + exception.Message);
                    // On failure the handler exits before `isGenuine` changes, so the menu stays
                    // in its activated state.
                    return;
                }
                isGenuine = false;
                // Back in trial mode, ShowTrial calls UseTrial again and may disable features if
                // no trial days remain.
                ShowTrial(true);
            }
            else
            {
                // The tool is expected beside the application's executable. EnableRaisingEvents
                // must be true or Exited never fires.
                Process process = new Process
                {
                    StartInfo = {
                        FileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "TurboActivate.exe")
                    },
                    EnableRaisingEvents = true
                };
                process.Exited += new EventHandler(p_Exited);
                process.Start();
            }
        }

        private void p_Exited(object sender, EventArgs e)
        {
            ((Process)sender).Exited -= new EventHandler(p_Exited);
            // Process.Exited is raised off the UI thread when no SynchronizingObject is set, so
            // the check is marshalled with Invoke before it touches menus or shows message boxes.
            // Invoke blocks this thread until the check finishes.
            base.Invoke(new IsActivatedDelegate(CheckIfActivated));
        }

        private void CheckIfActivated()
        {
            bool flag = false;
            try
            {
                // The tool may exit without activating; then `flag` stays false and nothing
                // changes.
                flag = ta.IsActivated();
            }
            catch (TurboActivateException exception)
            {
                MessageBox.Show("Failed to check if activated: " + exception.Message);
                return;
            }
            if (flag)
            {
                isGenuine = true;
                ReEnableAppFeatures();
                ShowTrial(false);
            }
        }

        private void ShowTrial(bool show)
        {
            MenuTrial.Visible = show;
            mnuActDeact.Text = show ? "Activate..." : "Deactivate";
            if (show)
            {
                uint daysRemaining = 0;
                try
                {
                    // UseTrial starts or resumes the trial before the remaining days are read.
                    ta.UseTrial(trialFlags, null);
                    daysRemaining = ta.TrialDaysRemaining(trialFlags);
                }
                catch (TurboActivateException exception)
                {
                    MessageBox.Show("Failed to start the trial: " + exception.Message);
                }
                // If UseTrial or TrialDaysRemaining throws, `daysRemaining` stays 0, so a failed
                // trial start is handled like an expired trial. With 5 days left the menu reads
                // "Your trial expires in 5 day(s)."; with 0 the menu text is left unchanged.
                if (daysRemaining == 0)
                {
                    DisableAppFeatures(false);
                }
                else
                {
                    MenuTrial.Text = "Your trial expires in " + daysRemaining + " day(s).";
                }
            }
        }


        private void DisableAppFeatures(bool timeFraudFlag = false)
        {
        }

        private void ReEnableAppFeatures()
        {
        }

        private void trialChange(object sender, StatusArgs e)
        {
            // Only TA_CB_EXPIRED_FRAUD passes true; every other status passes false.
            this.DisableAppFeatures((e.Status == TA_TrialStatus.TA_CB_EXPIRED_FRAUD));
        }

        private void extendTrialToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The success message appears only when the dialog reports OK; cancelling shows
            // nothing.
            if (new TrialExtension(ta, trialFlags).ShowDialog(this) == DialogResult.OK)
            {
                MessageBox.Show("Trial extension successful");
            }
        }


        private void buyFullLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFolder("https://www.vendor.example/Prices.html");
        }

        private void backgroundModelList_Click(object sender, EventArgs e)
        {
        }

        private void backgroundModelList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen model becomes the primary background: SetBackgroundModels puts
            // PrimaryModel() first among the models behind the current foreground.
            Program.FileController.SetBackgroundModels((CurrentView as IFileControl)?.GetForeGroundModel());
            // Redraw so the newly chosen background is drawn at once; if the view isn't an
            // IFileControl, a null foreground model is passed.
            CurrentView?.DoToolBarAction(BELRORO.Services.Action.Redraw);
        }

        private void TabControlMain_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Forms of every open DTM view are closed, not just the one being left.
            foreach(var view in Program.FileController.CurrentViews)
            {
                (view as DTMView)?.CloseAllForms();
            }

            // The menu strip follows the kind of view in the selected tab.
            SetupMenu();

            // A DTMView with a foreground model gives the window title (its file path); a
            // point-cloud tab is titled by its cloud.
            if (CurrentView is IPointCloudView pointCloudView)
            {
                // A cloud with no octree gets an empty title rather than null.
                Program.MainForm.SetupTitle(pointCloudView.CurrentOctree?.Name ?? "");
                return;
            }
            // Any view that is not a point-cloud view is cast to DTMView here.
            DTMView v = (DTMView)CurrentView;

            DTM model = v.ForegroundModel;
            // Mono raises this event when the first page is added, before the view has its model.
            if (model == null) return;
          
            Program.MainForm.SetupTitle(model.FilePath);
            // The settings tree is refreshed only after the title, and only when a foreground
            // model exists.
            v.SetupShowSettingsTreeView();

          
        }

        private void ViewContainer_Load(object sender, EventArgs e)
        {
        }

        private void MenuDTMExportMX_Click(object sender, EventArgs e)
        {
            FileExportMX();
        }

        private void MenuDTMImportASCII_Click(object sender, EventArgs e)
        {
            FileImportASCII();
        }

        private void gPFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileImportGPF();

        }

        private void gPFToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            FileExportGPF();
        }

        private void MenuDTMOpen_Click(object sender, EventArgs e)
        {
            FileOpenDTM();
        }

        private void projectManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void projectManagerToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Program.FileController.OpenProjectManager();
            // The title names the current project, which the manager may have changed.
            SetupTitle((CurrentView as IFileControl)?.GetForeGroundModel()?.FilePath ?? (CurrentView as IPointCloudView)?.CurrentOctree?.Name);
        }

        private void lineFeaturesManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFeaturesManager();
        }

        private void cSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileExportCSV();
        }

        private void tSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileExportTSV();
        }

        private void MenuDTMFile_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // `components` holds designer-created components and is only disposed on an explicit
            // Dispose, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
