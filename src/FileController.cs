/*
 * Holds the program's open models (DTMFiles), the views showing them and the current alignment,
 * and keeps these in step as models are opened, merged, replaced, reloaded and unloaded. FileOpen
 * takes a path, using a dialog when none is given, and calls LoadFile, which builds a model
 * according to the file's extension. FileOpen then does one of four things: it activates a view
 * already showing that model, swaps the model into a blank current view through ReplaceModel,
 * merges it into the current model, or opens a new view. A model whose FilePath is the temp path
 * counts as new and unsaved, and AddFile, ReloadFile and FileOpen all test for that path. Methods
 * that change a model pass it on to the views through IFileControl. Opened files go onto a
 * recent-files list kept in the registry as "date*size*path" strings.
 */
using Microsoft.Win32;
using BELMETO;
using BELMETO.Import;
using BELMETO.Models;
using BELMETO.Native.BELMETOFile;
using BELRORO;
using BELRORO.Forms;
using BELRORO.Services;
using BELRORO.Views;
using View = BELRORO.Views.View;
using OpenTK;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BELRORO
{
    /// <summary>
    /// One instance serves the whole program, reached elsewhere through Program.FileController. Its
    /// lists hold the DTM objects themselves, so membership tests such as Contains and IndexOf
    /// match on the model object.
    /// </summary>
    public class FileController
    {
        /// <summary>
        /// Models in open order. ReplaceModel and UpdateFile use an entry's index to put a new
        /// model in the old one's slot.
        /// </summary>
        public List<DTM> DTMFiles { get; private set; }

        /// <summary>
        /// Stays null until SetBackgroundModels first runs, which is why RemoveFile checks it for
        /// null before use.
        /// </summary>
        public List<DTM> BackgroundModels { get; set; }

        /// <summary>
        /// Views registered through AddView. Many methods walk this list and act only on the views
        /// that implement IFileControl or are DTMView.
        /// </summary>
        public List<View> CurrentViews { get; private set; }

        /// <summary>
        /// Only UpdateAlignment changes this. It can be null, in which case the containers show the
        /// language's NONE text.
        /// </summary>
        public Alignment CurrentAlignment { get; private set; }

        private int unsavedIDX = 1;

        public FileController()
        {
            this.CurrentViews = new List<View>();
            this.DTMFiles = new List<DTM>();
        }

        #region File Management


        /// <summary>
        /// Adding the same model object twice does nothing to the list, but the model still goes to
        /// the recent-files list. That moves its entry to the top. An index from 0 to Count inserts
        /// the model at that slot. Any negative index, including the default, appends it.
        /// </summary>
        public void AddFile(DTM dtmToAdd, int index = -1)
        {
            if(!this.DTMFiles.Contains(dtmToAdd))
            {
                if(index >= 0)
                {
                    this.DTMFiles.Insert(index, dtmToAdd);
                }
                else
                {
                    this.DTMFiles.Add(dtmToAdd);
                }
            }

            // Models from CreateNewModel carry the temp path and have no file behind them, so
            // neither they nor path-less models are listed as recent.
            if(dtmToAdd.FilePath != null && dtmToAdd.FilePath != Path.GetTempPath())
            {
                this.AddFileToRecents(dtmToAdd);
            }
        }

        /// <summary>
        /// Walks only the views, not DTMFiles. A model changes colour only when it is some view's
        /// foreground model, matched by reference. A model shown in no view is left unchanged.
        /// </summary>
        public void ChangeModelColour(Datasource model, System.Drawing.Color newColour)
        {
            foreach(var view in CurrentViews)
            {
                if(view is IFileControl)
                {
                    var dtmView = (IFileControl)view;
                    if (dtmView != null)
                    {
                        var dtm = dtmView.GetForeGroundModel();
                        if(dtm == model)
                        {
                            dtm.ShowColor = newColour;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing if the model is not open or if there is no view list. Otherwise it takes
        /// the model out of DTMFiles and BackgroundModels and then calls DeleteModel on it. Views
        /// still holding the model are left for the caller to update, as UnloadFile does.
        /// </summary>
        public void RemoveFile(DTM dtmToRemove, bool removeFromAll = false)
        {
            if (this.DTMFiles == null)
            {
                return;
            }

            if (this.DTMFiles.Contains(dtmToRemove) == false)
            {
                return;
            }

            if (this.CurrentViews == null)
            {
                return;
            }

            var removeIDX = this.DTMFiles.IndexOf(dtmToRemove);
            this.DTMFiles.RemoveAt(removeIDX);

            if(this.BackgroundModels != null && this.BackgroundModels.Contains(dtmToRemove) == true)
            {
                this.BackgroundModels.Remove(dtmToRemove);
            }

            dtmToRemove.DeleteModel();
        }

        /// <summary>
        /// Rebuilds the background list from scratch each time, so the order follows DTMFiles
        /// except that the primary model moves to the front. Example: files [A, B, C] with
        /// foreground B and primary C give [C, A].
        /// </summary>
        public void SetBackgroundModels(DTM foregroundModel = null)
        {
            // ToList makes a new list, so later removals here leave DTMFiles untouched.
            this.BackgroundModels = this.DTMFiles.ToList(); //clone

            if(foregroundModel != null)
            {
                this.BackgroundModels.Remove(foregroundModel);
            }

            // The model chosen in the Primary Background list comes first, so the jobs that use
            // one background model (the volume) use it.
            DTM primary = Program.MainForm?.PrimaryModel();
            // Remove returns false when the primary model is the foreground one removed above, or
            // is not open, so it is not put back.
            if (primary != null && this.BackgroundModels.Remove(primary))
            {
                this.BackgroundModels.Insert(0, primary);
            }
        }

        /// <summary>
        /// Re-creates the list if it is missing, so adding a view never fails on a null list.
        /// </summary>
        public void AddView(View viewToAdd)
        {
            if(this.CurrentViews == null)
            {
                this.CurrentViews = new List<View>();
            }

            this.CurrentViews.Add(viewToAdd);
        }

        /// <summary>
        /// The temp-path FilePath is the marker that other methods use to recognise an unsaved new
        /// model. SaveRequired is false so FileOpen may later swap a loaded file into this model's
        /// view. The model also gets one drawing layer keyed "Default".
        /// </summary>
        public DTM CreateNewModel()
        {
            var newDTM = new DTM
            {
                FilePath = Path.GetTempPath()
            };

            var dataName = Program.Language["DM_0030"];
            newDTM.Name = dataName;
            newDTM.SaveRequired = false;
            newDTM.DrawingLayers = new SortedDictionary<string, DrawingLayer>();
            newDTM.DrawingLayers.Add("Default", new DrawingLayer());
            return newDTM;
        }

        /// <summary>
        /// Removing a view that was never added is a quiet no-op.
        /// </summary>
        public void RemoveView(View viewToRemove)
        {
            if(this.CurrentViews == null)
            {
                return;
            }

            if(this.CurrentViews.Contains(viewToRemove) == true)
            {
                this.CurrentViews.Remove(viewToRemove);
            }
        }

        /// <summary>
        /// Returns false when the model is null, when the user cancels the save prompt, or when
        /// saving fails. In each of those cases the model stays open and in its views. Models that
        /// are empty or have nothing to save skip the prompt entirely.
        /// </summary>
        public bool UnloadFile(DTM dtmToUnload)
        {
            if (dtmToUnload == null)
            {
                return false;
            }

            if (dtmToUnload.IsEmpty == false && dtmToUnload.SaveRequired)
            {
                // Yes saves the model first, No unloads it without saving, and Cancel or closing
                // the box keeps it loaded.
                var saveResult = BELMETOMessageBox.Show(String.Format(Program.Language["MB_0229"], dtmToUnload.Name), Program.Language["MB_0227"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                switch (saveResult)
                {
                    case DialogResult.No:
                        break;

                    case DialogResult.Yes:

                        if(dtmToUnload != null)
                        {
                            var dtm = dtmToUnload as DTM;
                            if (!dtm.SaveModel())
                            {
                                return false;
                            }
                        }

                        break;

                    case DialogResult.Cancel:
                    default:

                        return false;
                }
            }

            // Order matters here. The model leaves DTMFiles and RemoveFile calls DeleteModel on
            // it, the background list is rebuilt without it, and only then does each view that
            // holds it unload it.
            if(this.DTMFiles != null)
            {
                if(this.DTMFiles.Contains(dtmToUnload) == true)
                {
                    this.RemoveFile(dtmToUnload);
                    this.SetBackgroundModels(); //last param to remove from background, but no need to send as null is stored alrdy
                }
            }

            if(this.CurrentViews != null)
            {
                foreach (var view in this.CurrentViews)
                {
                    var fileControl = view as IFileControl;

                    if (fileControl != null)
                    {
                        if (fileControl.ContainsFile(dtmToUnload) == true)
                        {
                            fileControl.UnloadModel(dtmToUnload);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Records the old foreground model's index before removing it, so the new model takes the
        /// same slot in DTMFiles. If the old model was not in the list, IndexOf gives -1 and
        /// AddFile appends the new one. The view then shows the new model and its tab is selected.
        /// </summary>
        public void ReplaceModel(BELMETO.Models.DTM newDTM, DTMView viewOfReplacement)
        {
            var viewOfReplacedModelIDX = this.DTMFiles.IndexOf(viewOfReplacement.ForegroundModel);
            this.RemoveFile(viewOfReplacement.ForegroundModel);

            this.AddFile(newDTM, viewOfReplacedModelIDX);
            viewOfReplacement.LoadForegroundModel(newDTM);
            Program.MainForm.TabControlMain.SelectedIndex = this.CurrentViews.IndexOf(viewOfReplacement);
        }

        /// <summary>
        /// If a non-empty set is passed in, it is merged straight away without a dialog. If the set
        /// is null or empty, every open model is offered in MergeModelsForm, and nothing happens
        /// when fewer than two models are open. The result opens in a new view, and the views whose
        /// foreground model was merged are closed.
        /// </summary>
        public void MergeModels(ModelSet modelsToMerge = null, string newFileName = null)
        {
            DTM mergedDTM = new DTM();

            if (modelsToMerge == null || modelsToMerge.Count == 0)
            {
                modelsToMerge = new ModelSet();
            }

            //always, always export points, lines etc so it makes sense
            modelsToMerge.ShowPoints = true;
            // These flags are set on the caller's set too, so a set passed in comes back with
            // every element kind switched on.
            modelsToMerge.ShowLines = true;
            modelsToMerge.ShowBlocks = true;
            modelsToMerge.ShowTriangles = true;
            modelsToMerge.ShowNonContourableTriangles = true;
            modelsToMerge.MergeFeatures = true;

            //Open a form to give a user the option to save the new dtm as a new file as well as a selection for models to merge together
            if (modelsToMerge.Count == 0)
            {
                modelsToMerge = new ModelSet();
                foreach (var dtm in Program.FileController.DTMFiles)
                {
                    modelsToMerge.Add(dtm);
                }
                if (modelsToMerge.Count <= 1)
                {
                    return;
                }

                // Every model is rendered against the first model's offset so that the form can
                // preview them together in one coordinate frame.
                var offset = modelsToMerge[0].ModelOffset;
                foreach (var model in modelsToMerge)
                {
                    model.RenderModel(offset);
                }
                var mergeForm = new MergeModelsForm(modelsToMerge, newFileName);
                mergeForm.ShowDialog();
                if (mergeForm.DialogResult != DialogResult.OK)
                {
                    // On cancel, each model renders again with a null offset.
                    foreach (var model in mergeForm.Models)
                    {
                        model.RenderModel(null);
                    }
                    return;
                }
                
                //Copy over to modelsToMerge since not copied over previously
                newFileName = mergeForm.NewFileName;
                modelsToMerge = mergeForm.ModelsToMerge;
                modelsToMerge.CopyMergeSettings(mergeForm.ModelsToMerge);
            }

            // The actually merge operation
            mergedDTM = modelsToMerge.MergeModels();

            // A blank or whitespace name from the form or the caller falls back to a fixed English
            // name.
            if (string.IsNullOrWhiteSpace(newFileName))
            {
                newFileName = "Unnamed Merged File";
            }
            mergedDTM.Name = newFileName;

            Program.MainForm.CreateNewDTMView(mergedDTM);

            // The views to close are collected into a separate list first, so closing them cannot
            // disturb the loop over CurrentViews.
            var mergeFileViews = new List<DTMView>();

            foreach (DTMView view in this.CurrentViews.OfType<DTMView>())
            {
                if (modelsToMerge.Contains(view.ForegroundModel))
                {
                    mergeFileViews.Add(view);
                }
            }

            foreach (var view in mergeFileViews)
            {
                Program.MainForm.RemoveView(view, false);
            }

            // Each view that remains, including the new merged one, rebuilds its settings tree,
            // re-renders its foreground model without an offset and repaints.
            foreach (DTMView view in this.CurrentViews.OfType<DTMView>())
            {
                view.SetupShowSettingsTreeView();
                view.ForegroundModel.RenderModel();
                view.Invalidate();
            }
        }

        /// <summary>
        /// Refreshes every view holding the model, but only if the model is open. For each matching
        /// view it sets the selected tab's text to the model's name, whichever view that tab
        /// belongs to.
        /// </summary>
        public void UpdateModel(DTM model)
        {
            if(this.DTMFiles != null)
            {
                if(this.DTMFiles.Contains(model) == true && this.CurrentViews != null)
                {
                    foreach(var view in this.CurrentViews)
                    {
                        var fileControl = view as IFileControl;

                        if(fileControl != null)
                        {
                            if(fileControl.ContainsFile(model) == true)
                            {
                                fileControl.UpdateView();
                                var index = Program.MainForm.TabControlMain.SelectedIndex;
                                Program.MainForm.TabControlMain.TabPages[index].Text = model.Name;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Node colours are built when the nodes load, so each point-cloud view's scene of this
        /// type drops its nodes and loads them again (with that scene's colour type), as clearing
        /// a filter does. Each reload is let finish, so the next one does not cancel it.
        /// </summary>
        public void UpdatePointCloudColor(SceneType type)
        {
            foreach (PointCloudView view in CurrentViews.OfType<PointCloudView>())
            {
                view.GetScene(type).UnloadModelFromScene(view.CurrentOctree);
                view.GetScene(type).UpdatePointClouds();
                // Application.DoEvents keeps the window's message loop running while this loop
                // waits, so other UI events can be handled before the loop moves on to the next
                // view.
                while (WorkerPool.RenderWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Swaps the new model into the old one's slot, so DTMFiles keeps its order. Then every
        /// view that holds the old model is told to switch to the new one. Nothing happens if the
        /// old model is not open.
        /// </summary>
        public void UpdateFile(DTM oldFile, DTM newFile)
        {
            if(this.DTMFiles == null || this.DTMFiles.Contains(oldFile) == false)
            {
                return;
            }

            var index = this.DTMFiles.IndexOf(oldFile);
            this.DTMFiles.RemoveAt(index);
            this.DTMFiles.Insert(index, newFile);

            if (this.CurrentViews == null)
            {
                return;
            }

            foreach (var view in this.CurrentViews)
            {
                var fileControl = view as IFileControl;

                if (fileControl != null)
                {
                    if (fileControl.ContainsFile(oldFile))
                    {
                        fileControl.UpdateModel(oldFile, newFile);
                    }
                }
            }
        }

        /// <summary>
        /// Nothing happens when the same alignment is passed again or when no views are open. In
        /// the second case the new alignment is not stored either. Otherwise the old alignment's
        /// model is deleted, the new one is rendered, and each view is redrawn.
        /// </summary>
        public void UpdateAlignment(Alignment newAlignment)
        {
            if (newAlignment == this.CurrentAlignment || this.CurrentViews == null || this.CurrentViews.Count <= 0)
            {
                return;
            }

            if (this.CurrentAlignment != null)
            {
                this.CurrentAlignment.DeleteModel();
            }

            this.CurrentAlignment = newAlignment;
            this.CurrentAlignment?.RenderModel();

            // Several views can share one ViewContainer, so each container is collected once and
            // gets the alignment name once.
            var parentGrids = new List<ViewContainer>();

            foreach (var view in this.CurrentViews)
            {
                if (view.ViewContainer != null && !parentGrids.Contains(view.ViewContainer))
                {
                    parentGrids.Add(view.ViewContainer);
                }
            }

            foreach (var grid in parentGrids)
            {
                if (newAlignment == null)
                {
                    grid.UpdateAlignmentString(Program.Language.NONE);
                }
                else
                {
                    grid.UpdateAlignmentString(newAlignment.StringName);
                }
            }

            foreach (var view in this.CurrentViews)
            {
                view.DoToolBarAction(Services.Action.Redraw);
            }
        }
        /// <summary>
        /// Models at the temp path have no file to read again, so they are skipped. The model is
        /// dropped without a save prompt, and a blank model from CreateNewModel takes its place in
        /// the view's current scene. FileOpen then reads the file again.
        /// </summary>
        public void ReloadFile(DTMView view)
        {
            if (view == null || view.GetForeGroundModel() == null || view.GetForeGroundModel().FilePath == Path.GetTempPath()) { return; }
            
            var reloadModel = view.GetForeGroundModel();
            var newFile = reloadModel.FilePath;
            reloadModel.SaveRequired = false;
            RemoveFile(reloadModel);
            var scene = view.GetCurrentScene();

            // The blank model has the temp path and SaveRequired false. That is the case in which
            // FileOpen swaps a loaded model into the current view instead of asking whether to
            // append, so the file comes back into this view when it is the current one.
            var newModel = CreateNewModel();
            scene.ForegroundModel = newModel;

            AddFile(newModel);
            FileOpen(newFile);
            System.Windows.Forms.MessageBox.Show("Reload complete.");
        }

        public void OpenProjectManager()
        {
            var projectManager = new ProjectManager();
            projectManager.ShowDialog();
        }

        /// <summary>
        /// When ThisModel is given, no file is read: LoadFile copies ThisModel's points, and the
        /// copy is marked as needing a save. Otherwise filePath, or a path picked in the dialog,
        /// must exist. A filelist is passed on for the multi-file text and ASC imports. Any
        /// exception thrown while loading ends the progress bar and shows the error message,
        /// instead of leaving the wait cursor up.
        /// </summary>
        public void FileOpen(string filePath = null, List<string> filelist = null, DTM WithinModel = null, DTM ThisModel = null)
        {
            bool appendedModel = false;

            if (ThisModel == null && filePath == null)
            {
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.Multiselect = false;
                openFile.Title = Program.Language["MB_0117"];
                // The dialog offers only .belmeto files, although LoadFile reads other extensions
                // when a path is passed in directly.
                openFile.Filter = "BELMETO File (*.belmeto;) | *.belmeto; ";

                // The last folder used is stored in the registry per project, under a key made
                // from the project name. If that folder is missing, the project's own folder under
                // ProjectPath is used instead.
                string initialDir = Program.RegistryController.GetRegistrySetting("BELMETO", "BELMETO", Program.ProjectController.CurrentProject?.Name + " - Import Path");

                if (initialDir != null && initialDir != "" && Directory.Exists(initialDir))
                {
                    openFile.InitialDirectory = initialDir;
                }
                else if (Program.ProjectController.CurrentProject != null && Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name))
                {
                    openFile.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
                }

                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    initialDir = Path.GetDirectoryName(openFile.FileName);
                    // Stores the chosen file's folder so the next dialog for this project opens
                    // there.
                    Program.RegistryController.AddRegistrySetting("BELMETO", "BELMETO", Program.ProjectController.CurrentProject?.Name + " - Import Path", initialDir);
                    filePath = openFile.FileName;
                }
                else
                {
                    return; //user cancelled the file open
                }
            }

            if (ThisModel == null)
            {
                if (filePath == null)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (!File.Exists(filePath))
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0039"], Program.Language["MB_0040"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            try
            {
                Program.MainForm.Cursor = Cursors.WaitCursor;
                Program.MainForm.StartProgressBar(Program.Language["MB_0153"], true);

                var view = Program.MainForm.CurrentView as DTMView;

                // The current DTM view's foreground model is passed as WithinModel. Only the ASC
                // import uses it, to offer keeping only the points that lie inside that model.
                var inputDTM = LoadFile(filePath, filelist, view?.ForegroundModel, ThisModel);
                if (ThisModel != null)
                {
                    inputDTM.SaveRequired = true;
                }

                //WARNING: May cause problems since io.close will wait for progressbar to finish, then progressbar finished, then close.
                lock(Program.MainForm.CloseLock)
                {
                    // IsClosed is checked while holding CloseLock, so the rest of this block runs
                    // only while the main form reports that it is open. Returning here also skips
                    // the model-list refresh that follows.
                    if(Program.MainForm.IsClosed == true)
                    {
                        return;
                    }

                    Program.MainForm.Cursor = Cursors.Default;
                    Program.MainForm.EndProgressBar();

                    // LoadFile returns null when an import dialog is cancelled or when the import
                    // opened its own views. Returning here leaves the lists unchanged, and the
                    // progress bar has already been stopped above.
                    if (inputDTM == null)
                    {
                        return;
                    }


                    if (this.DTMFiles != null && this.CurrentViews != null)
                    {
                        foreach (var currentView in this.CurrentViews)
                        {
                            var dtmView  = currentView as DTMView;
                            if(dtmView == null)
                            {
                                continue;
                            }

                            // If any view already shows a model that IsTheSameAs the loaded one,
                            // that view is brought forward and the loaded model is not added
                            // again.
                            if (dtmView.ForegroundModel != null && dtmView.ForegroundModel.IsTheSameAs(inputDTM))
                            {
                                Program.MainForm.MakeViewActive(currentView);
                                appendedModel = true;
                                break;
                            }
                        }

                        if (appendedModel == false)
                        {
                            var currentView = (Program.MainForm.CurrentView as DTMView);

                            if (currentView != null && this.DTMFiles.Count > 0)
                            {
                                // The current view counts as blank when its foreground model has
                                // the temp path or no path and has nothing to save. Only then is
                                // the loaded model swapped in without asking.
                                if(currentView.ForegroundModel.FilePath == Path.GetTempPath() || currentView.ForegroundModel.FilePath == null)
                                {
                                    if(currentView.ForegroundModel.SaveRequired == false)
                                    {
                                        this.ReplaceModel(inputDTM, currentView);
                                        this.AddFileToRecents(inputDTM);
                                        appendedModel = true;
                                    }
                                }
                            }
                        }

                        if (appendedModel == false)
                        {
                            // Yes merges the loaded model with the current view's model into a new
                            // model that replaces it. No opens the loaded model in a new view. Any
                            // other answer leaves the model unloaded.
                            var result = new BELMETOAppendToCurrentModel().ShowDialog();

                            if (result == DialogResult.Yes)
                            {
                                var currentView = (Program.MainForm.CurrentView as DTMView);

                                if (currentView != null)
                                {
                                    var mergingDTMs = new ModelSet();
                                    mergingDTMs.Add(inputDTM);
                                    mergingDTMs.Add(currentView.ForegroundModel);

                                    var newDTM = mergingDTMs.MergeModels();
                                    // The merged name joins both base names: "north.txt" and
                                    // "south.belmeto" give "north_&_south". It is kept under the
                                    // temp path and marked unsaved, so it is not tied to either
                                    // source file.
                                    newDTM.Name = Path.GetFileNameWithoutExtension(inputDTM.Name) + "_&_" + Path.GetFileNameWithoutExtension(currentView.ForegroundModel.Name);
                                    // The merged name is built from both base names, as described
                                    // above.
                                    newDTM.FilePath = Path.GetTempPath();
                                    newDTM.SaveRequired = true;

                                    this.AddFileToRecents(inputDTM);
                                    this.ReplaceModel(newDTM, currentView);
                                }
                            }
                            else if (result == DialogResult.No)
                            {
                                this.AddFileToRecents(inputDTM);
                                Program.MainForm.CreateNewDTMView(inputDTM);
                            }
                            else
                            {
                                return; //cancel, bye bye
                            }
                        }
                    }
                }
                
                // Runs on every path that reaches here, so the model list, settings trees and
                // layer lists of all DTM views show the new state.
                Program.MainForm.PopulateModelList();
                Program.MainForm.EndProgressBar();
                Program.MainForm.Cursor = Cursors.Default;
                foreach (DTMView nextView in Program.FileController.CurrentViews.OfType<DTMView>())
                {
                    nextView.SetupShowSettingsTreeView();
                    nextView.LoadLayersList();
                }
            }
            catch (Exception)
            {
                Program.MainForm.EndProgressBar();
                Program.MainForm.Cursor = Cursors.Default;
                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Program.MainForm.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// For each path that matches the FilePath of an open model and still exists on disk, the
        /// user is asked whether to load it again. For paths that match no open model, the file is
        /// simply kept. The returned list holds the paths to read from disk. Models chosen for
        /// reuse instead go into modelsToLoad.
        /// </summary>
        private List<string> GetFilesToLoad(string[] files, ref List<List<Datasource>> modelsToLoad)
        {
            var filteredFiles = new List<string>();

            foreach (var file in files)
            {
                if (DTMFiles != null && DTMFiles.Count > 0)
                {
                    bool addFile = false;
                    foreach (var dtm in DTMFiles)
                    {
                        if (dtm != null && dtm.FilePath != null)
                        {
                            if (file == dtm.FilePath && File.Exists(file) == true)
                            {
                                addFile = true;
                                var result = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0226"], Path.GetFileName(file)), Program.Language["MB_0225"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                                // A continue here moves to the next open model, not to the next
                                // file. A file that matches several open models is asked about
                                // once for each of them.
                                if (result == DialogResult.Cancel)
                                {
                                    continue;
                                }
                                else if (result == DialogResult.Yes)
                                {
                                    //check save state
                                    if (dtm.IsEmpty == false && dtm.SaveRequired)
                                    {
                                        var saveResult = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0229"], Path.GetFileName(file)), Program.Language["MB_0225"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                                        switch (saveResult)
                                        {
                                            case DialogResult.Cancel:
                                                // These continue statements also advance the loop
                                                // over open models. Cancel on the save prompt
                                                // therefore skips adding the file only for this
                                                // matching model.
                                                continue;
                                            case DialogResult.Yes:
                                                if (dtm != null)
                                                {
                                                    dtm.SaveModel();
                                                }
                                                filteredFiles.Add(file);
                                                continue;
                                            case DialogResult.No:
                                                filteredFiles.Add(file);
                                                continue;
                                            default:
                                                continue;
                                        }
                                    }
                                    filteredFiles.Add(file);
                                    continue;
                                }
                                // Reached on No: the open model is kept as it is and queued in
                                // modelsToLoad, and the path is not added to the reload list.
                                modelsToLoad.Add(new List<Datasource> { dtm });
                            }
                        }
                    }

                    //add all files, keep at bottom
                    if (addFile == false)
                    {
                        filteredFiles.Add(file);
                    }
                }
                else
                {
                    filteredFiles.Add(file);
                }
            }

            return filteredFiles;
        }

        /// <summary>
        /// Returns false without touching the registry when there is no datasource or no path.
        /// Otherwise the whole section is rewritten with this path at the top. Example: the list
        /// holds [A, B] and B opens again. B's old record is removed and a new B is inserted first,
        /// so keys 0 and 1 become B and A.
        /// </summary>
        public bool AddFileToRecents(Datasource datasource)
        {
            if (datasource == null || string.IsNullOrWhiteSpace(datasource.FilePath)) return false;
            var recentFiles = new List<string[]>();
            // GetRecentFiles has already dropped entries whose files no longer exist. Since the
            // section is rewritten from this list, those entries leave the registry here.
            recentFiles = GetRecentFiles();

            var removalList = new List<string[]>();
            foreach (var record in recentFiles)
            {
                if (record[2] == datasource.FilePath)
                {
                    removalList.Add(record);
                }
            }
            foreach (var record in removalList)
            {
                recentFiles.Remove(record);
            }

            // The section is cleared before writing, so no old, higher-numbered keys survive when
            // the list gets shorter.
            Program.RegistryController.DeleteRegistrySection("BELMETO", "Recent Files");

            //Add our new value last
            var datetime = DateTime.Now;
            CultureInfo culture = CultureInfo.CreateSpecificCulture("en-GB");
            var datetimestring = datetime.ToString(culture);

            var newRecord = new string[] { datetimestring, datasource.FileSize, datasource.FilePath };
            recentFiles.Insert(0, newRecord);

            // Dates are written and parsed with the en-GB culture (day/month/year), so sorting
            // gives the same order whatever the user's regional settings. The sort is stable and
            // the list is already newest first with the new record at its head, so entries of
            // the same second keep their order and the new one comes first.
            recentFiles = recentFiles.OrderByDescending(x => DateTime.Parse(x[0], culture)).ToList();

            for (int i = 0; i < recentFiles.Count; i++)
            {
                var file = recentFiles[i];
                // The fields are joined with '*', the character GetRecentFiles splits on. Field 0
                // is the date, 1 the size and 2 the path.
                var record = file[0] + "*" + file[1] + "*" + file[2];
                Program.RegistryController.AddRegistrySetting("BELMETO", "Recent Files", i.ToString(), record);
            }
            return true;
        }

        /// <summary>
        /// Reads keys "0" to "14", so at most 15 entries come back. Blank keys and entries whose
        /// file no longer exists are skipped.
        /// </summary>
        public List<string[]> GetRecentFiles()
        {
            var recentFiles = new List<string[]>();

            for (int i = 0; i < 15; i++)
            {
                var regKey = Program.RegistryController.GetRegistrySetting("BELMETO", "Recent Files", i.ToString());
                if (!string.IsNullOrWhiteSpace(regKey))
                {
                    var values = regKey.Split(new char[] { '*' });
                    if (File.Exists(values[2]))
                    {
                        recentFiles.Add(values);
                    }
                }
            }

            // Newest first; keys are stored newest first, and the stable sort keeps that order
            // for entries of the same second.
            CultureInfo culture = CultureInfo.CreateSpecificCulture("en-GB");
            recentFiles = recentFiles.OrderByDescending(x => DateTime.Parse(x[0], culture)).ToList();

            return recentFiles;
        }

        /// <summary>
        /// The trailing separator keeps sibling folders that share a prefix from matching. With
        /// base "C:\P\Alignment Strings", the path "C:\P\Alignment Strings2\x.nst" does not start
        /// with "C:\P\Alignment Strings\". GetFullPath resolves ".." first, so a string name such
        /// as "..\..\x" that climbs out of the base folder is rejected. The comparison ignores
        /// case, as Windows paths do.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Builds one model from a file, choosing the reader by the upper-cased extension, or
        /// copies the points of Inputmodel when one is given. The current project is read at the
        /// start, so a project must be open. The XML and text imports ask the user which models to
        /// use and can open views themselves, and the DXF import can be cancelled. In those cases
        /// the method returns null.
        /// </summary>
        public static DTM LoadFile(String filePath, List<string> filelist = null, DTM WithinModel = null, DTM Inputmodel = null)
        {
            // This is the folder where imported alignment strings are saved as .nst files, one
            // subfolder per string name.
            var currentProjectPath = Program.ProjectController.CurrentProject.ProjectPath + @"\" + Program.ProjectController.CurrentProject.Name + @"\Alignment Strings";
            // The extension, upper-cased: "survey.gpf" gives ".GPF". A model copied from
            // Inputmodel may come without a path, and then has no extension.
            var fileExtension = filePath == null ? "" : Path.GetExtension(filePath).ToUpper();
            var surveyModel = new DTM();
            if (Inputmodel != null)
            {
                // Only the points are deep-copied, so the source model is left unchanged. The copy
                // keeps the source's name and gets no FilePath.
                foreach (var point in Inputmodel.Points)
                {
                    surveyModel.Points.Add(point.DeepCopy());
                }
                if (surveyModel != null)
                {
                    surveyModel.Name = Inputmodel.Name;
                    surveyModel.InitModel();
                }
            }
            else if (fileExtension == ".BELMETO")
            {
                surveyModel = new BELMETORead().ReadFile(filePath);
                surveyModel.InitModel();
            }
            else if (fileExtension == ".GPF")
            {
                surveyModel = SurveyFileReader.ImportNRGGPF(filePath);
                if (surveyModel != null)
                {
                    surveyModel.InitModel();
                }
            }
            else if (fileExtension == ".PDF")
            {
                surveyModel = SurveyFileReader.ImportNRGPDF(filePath);
                if (surveyModel != null)
                {
                    surveyModel.InitModel();
                }
            }
            else if (fileExtension == ".SHP")
            {
                var importer = new ESRIReader();
                surveyModel = importer.ReadFile(filePath);
                surveyModel.InitModel();
            }
            else if (fileExtension == ".DXF")
            {
                var dxfImport = new DXFImport(filePath);
                if (dxfImport.DXFFile == null)
                {
                    BELMETOMessageBox.Show("The file contains proxy graphics which may cause the file to not import properly. Proxy graphics sometimes have extended data attached that we can not read. You will need to attempt to explode the objects in AutoCAD to remove the proxy graphics.", "Failed to Import DXF", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                // The DXF file has already been checked for null above, so this branch also
                // requires the path to still exist. If the path does not exist, the empty model
                // created at the start is returned.
                if (dxfImport != null && dxfImport.DXFFile != null && filePath != null && File.Exists(filePath))
                {
                    surveyModel = dxfImport.ExtractDTM();
                    surveyModel.Name = Path.GetFileName(filePath);
                    surveyModel.FilePath = filePath;
                    surveyModel.InitModel();

                    // The import dialog works on the extracted model. Cancel discards the model.
                    // Otherwise the model is marked unsaved, since no .belmeto file holds it yet.
                    var form = new DXFImportDlg(surveyModel);
                    form.ShowDialog();
                    if (form.DialogResult == DialogResult.Cancel)
                    {
                        return null;
                    }
                    surveyModel.SaveRequired = true;
                }
            }
            else if (fileExtension == ".XML")
            {
                var DTMList = new List<DTM>();
                var importer = LandXMLImport.Import(filePath);
                if (importer == null || (importer.Models == null && importer.Geometry == null))
                {
                    return null;
                }
                // Each model gets a property sheet with its counts and plan bounds, written to
                // three decimals.
                foreach (var m in importer.Models)
                {
                    m.InitModel();
                    m.SaveRequired = true;
                    m.Properties.ModelName = m.Name;
                    m.Properties.SourceFile = filePath;
                    m.Properties.SourceFileType = "Land XML";
                    m.Properties.PointCount = m.Points.Count.ToString();
                    m.Properties.TriangleCount = m.Triangles.Count.ToString();
                    m.Properties.MinX = m.Bounds.Min.X.ToString("0.000");
                    m.Properties.MinY = m.Bounds.Min.Y.ToString("0.000");
                    m.Properties.MaxX = m.Bounds.Max.X.ToString("0.000");
                    m.Properties.MaxY = m.Bounds.Max.Y.ToString("0.000");
                }
                foreach (var g in importer.Geometry)
                {
                    // The horizontal length is the chainage span: with chainages from 100 to
                    // 350.5, it becomes "250.500".
                    g.Properties.HorizontalLength = (g.Horizontal.MaxChainage - g.Horizontal.MinChainage).ToString("0.000");
                    g.Properties.HorizontalElements = g.Horizontal.Elements.Count().ToString();
                    g.Properties.AlignmentName = g.StringName;
                    g.Properties.SourceFileType = "LandXML";
                    g.Properties.SourceFile = filePath;
                }
                foreach (DTM m in importer.Models)
                {
                    // All models use the first model's offset, so they render together in one
                    // frame.
                    var modelOffset = importer.Models[0].ModelOffset; //this ModelOffet is a work around the problem of a tiny distance to floating point so we can maintain precision on render
                    m.RenderModel(modelOffset);
                }

                var form = new ModelSelector(importer.Models, importer.Geometry);
                foreach (var g in importer.Geometry)
                {
                    form.Alignments.Add(g);
                }
                // When merging is not chosen, each model opens in its own view here. The method
                // then returns null, so FileOpen adds nothing more.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    DTM dtm = new DTM();
                    int i = -1;
                    ModelSet mergedDTM = new ModelSet();
                    foreach (DTM m in importer.Models)
                    {
                        if (form.mergeModels == true)
                        {
                            // i counts every model in order, so it matches the checkbox rows of
                            // the selector only while merging is chosen.
                            i++;
                            if (form.IsModelChecked(i))
                                mergedDTM.Add(m);
                        }
                        else
                            Program.MainForm.CreateNewDTMView(m);
                    }

                    if (importer.Geometry != null && importer.Geometry.Count > 0)
                    {
                        int j = -1;
                        currentProjectPath = Program.ProjectController.CurrentProject.ProjectPath + @"\" + Program.ProjectController.CurrentProject.Name + @"\Alignment Strings";
                        foreach (var g in importer.Geometry)
                        {
                            var newPath = currentProjectPath + @"\" + g.StringName + @"\" + g.StringName + ".nst";
                            j++;
                            // j counts every string in order to match the selector's grid rows. A
                            // checked string has its points from GetPoints(0.1) added to dtm, and
                            // its .nst file is written only if the path stays inside the project's
                            // string folder.
                            if (form.IsStringCheckedGrid(j))
                            {
                                foreach (var point in g.GetPoints(0.1))
                                {
                                    dtm.Points.Add(point);
                                }
                                if (IsInsideFolder(currentProjectPath, newPath))
                                {
                                    g.SaveNST(newPath);
                                }
                            }
                        }
                    }
                    
                    // The merged model is named after the file. InitModel runs after the merge.
                    if (form.mergeModels == true)
                    {
                        dtm = mergedDTM.MergeModels();
                        if (filePath != null)
                        {
                            dtm.Name = Path.GetFileName(filePath);
                        }
                        else
                        {
                            dtm.Name = "XML Import";
                        }
                        dtm.InitModel();
                        return dtm;
                    }
                }
                surveyModel = null;
            }
            else if (fileExtension == ".TXT" || fileExtension == ".CRD")
            {
                // The selected files are read one by one and their models and strings are pooled,
                // so one selector shows them all. If any single file fails to import, the whole
                // import returns null.
                var list = new List<string>();
                if(filelist != null)
                {
                    list = filelist;
                } else
                {
                    list.Add(filePath);
                }
                var importerV = new BELMETO.Import.MXGENIOImporter.ModelImport();
                var genioModels = new List<DTM>();
                foreach (var filepath in list)
                {
                    var importer = new MXGENIOImporter();
                    var importerTmp = new MXGENIOImporter.ModelImport();
                    importerTmp = importer.ImportGENIO(filepath);
                    if (importerTmp == null || (importerTmp.Models == null && importerTmp.Geometry == null))
                    {
                        return null;
                    }
                    foreach (var m in importerTmp.Models)
                    {
                        importerV.Models.Add(m);
                        m.InitModel();
                        m.SaveRequired = true;
                        m.Properties.ModelName = m.Name;
                        // The model's source is the filePath argument, while a string's source
                        // below is the path of the file it came from.
                        m.Properties.SourceFile = filePath;
                        m.Properties.SourceFileType = "MX GENIO";
                        m.Properties.PointCount = m.Points.Count.ToString();
                        m.Properties.TriangleCount = m.Triangles.Count.ToString();
                        m.Properties.MinX = m.Bounds.Min.X.ToString("0.000");
                        m.Properties.MinY = m.Bounds.Min.Y.ToString("0.000");
                        m.Properties.MaxX = m.Bounds.Max.X.ToString("0.000");
                        m.Properties.MaxY = m.Bounds.Max.Y.ToString("0.000");
                    }
                    foreach (var g in importerTmp.Geometry)
                    {
                        g.Properties.HorizontalLength = (g.Horizontal.MaxChainage - g.Horizontal.MinChainage).ToString("0.000");
                        g.Properties.HorizontalElements = g.Horizontal.Elements.Count().ToString();
                        g.Properties.AlignmentName = g.StringName;
                        g.Properties.SourceFileType = "MXGENIO";
                        g.Properties.SourceFile = filepath;
                        importerV.Geometry.Add(g);
                    }
                }
                
                // A file of strings only has no model to take the offset from.
                if (importerV.Models.Count > 0)
                {
                    var modelOffset = importerV.Models[0].ModelOffset; //this ModelOffet is a work around the problem of a tiny distance to floating point so we can maintain precision on render
                    foreach (DTM m in importerV.Models)
                    {
                        m.RenderModel(modelOffset);
                    }
                }

                var form = new ModelSelector(importerV.Models, importerV.Geometry);
                foreach (var g in importerV.Geometry)
                {
                    form.Alignments.Add(g);
                }
                // The selector works as in the XML branch, except that checked strings are only
                // saved as .nst files and do not add points to dtm.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    DTM dtm = new DTM();
                    int i = -1;
                    ModelSet mergedDTM = new ModelSet();
                    foreach (DTM m in importerV.Models)
                    {
                        if (form.mergeModels == true)
                        {
                            i++;
                            if (form.IsModelChecked(i))
                                mergedDTM.Add(m);
                        }
                        else
                            Program.MainForm.CreateNewDTMView(m);
                    }

                    if (importerV.Geometry != null && importerV.Geometry.Count > 0)
                    {
                        int j = -1;
                        currentProjectPath = Program.ProjectController.CurrentProject.ProjectPath + @"\" + Program.ProjectController.CurrentProject.Name + @"\Alignment Strings";
                        foreach (var g in importerV.Geometry)
                        {
                            var newPath = currentProjectPath + @"\" + g.StringName + @"\" + g.StringName + ".nst";
                            j++;
                            if (form.IsStringCheckedGrid(j) && IsInsideFolder(currentProjectPath, newPath))
                            {
                                g.SaveNST(newPath);
                            }
                        }
                    }
                    
                    if (form.mergeModels == true)
                    {
                        dtm = mergedDTM.MergeModels();
                        if (filePath != null)
                        {
                            dtm.Name = Path.GetFileName(filePath);
                        }
                        else
                        {
                            dtm.Name = "MX Genio Import";
                        }
                        dtm.InitModel();
                        return dtm;
                    }
                }
                surveyModel = null;
            }
            else if (fileExtension == ".ASC")
            {
                // A dropped or recent tile comes without a file list and is read on its own.
                if (filelist == null)
                {
                    filelist = new List<string> { filePath };
                }
                DTM appendModel = null;
                // The offer to clip the import appears only when the current foreground model has
                // points. On Yes, that model is passed to ImportASC as appendModel, and all the
                // tiles in filelist are read into one model.
                if (WithinModel != null)
                {
                    if (WithinModel.Points.Count > 0)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Would like to only import points that lie within the existing foreground model?", "ASC Import", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            appendModel = WithinModel;
                        }
                    }
                }

                DTM m = SurveyFileReader.ImportASC(filelist, appendModel);
                m.InitModel();
                surveyModel = m;
                surveyModel.Name = "ASC Import";
            }
            else
            {
                // No reader for this kind of file: FileOpen reports that it can't be loaded
                // rather than placing an empty model as if it were the file.
                throw new InvalidDataException("There is no reader for " + fileExtension + " files.");
            }

            // Imports that open their own views, or whose dialog is cancelled, return null.
            return surveyModel;
        }
        #endregion
    }
}
