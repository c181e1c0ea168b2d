/*
 * Builds an octree project from chosen point cloud files, or merges new files into the loaded
 * octree, and also fills scene vertex buffers and picks octree nodes to render. ConvertPointCloud
 * and MergePointCloud follow the same steps. Each checks free disk space and lets
 * GetFormatsFromFiles vet the file list. In DoWork, each E57 file becomes a sibling LAS file
 * through the e572las plugin before the list goes to Converter. ProgressChanged maps
 * ConversionProgress stages onto a BELMETOProgressBar, and RunWorkerCompleted deletes temporary
 * LAS files and folders while holding MainForm.CloseLock. The drawing helpers flatten lines,
 * points and the alignment into interleaved x,y,z float arrays shifted by a bounds center and pass
 * them to MainForm.UpdateBufferInDictionary, while two recursive walks collect octree nodes whose
 * Spacing is coarser than wanted and that are not yet rendered for the scene's type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using BELMETO.Models;
using BELMETO.Services;

using BELRORO.Controls;
using BELRORO.Forms;

namespace BELRORO.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        /// <summary>
        /// Creates the project at projectPath from files and writes octree data under
        /// outputDirectory. The list is edited in place, because each E57 entry is replaced by the
        /// LAS path made for it. The call returns before the work is done; results arrive in the
        /// completed handler, which opens the project on success.
        /// </summary>
        public void ConvertPointCloud(List<string> files, string projectName, string outputDirectory, string projectPath)
        {
            // A new worker is made for each call and handed to the progress dialog, which is where
            // cancellation comes from.
            BackgroundWorker convertWorker = new BackgroundWorker();
            convertWorker.WorkerReportsProgress = true;
            convertWorker.WorkerSupportsCancellation = true;

            // Set cursor as hourglass
            Cursor = Cursors.WaitCursor;

            // Holds temporary files to delete once the worker completes. GetFormatsFromFiles and
            // the E57 step both add to it, and the completed handler deletes every entry whatever
            // the outcome.
            List<string> cleanUp = new List<string>();

            // The space needed is the sum of the input sizes in bytes; for example, inputs of 2 GB
            // and 500 MB need more than 2.5 GB free.
            long fileSize = 0;
            foreach (string file in files)
            {
                if (file.ToUpper().EndsWith(".E57"))
                {
                    fileSize += (new FileInfo(file).Length);
                }
                else
                {
                    fileSize += (new FileInfo(file).Length);
                }

            }

            // Free space is measured on the drive of the first file. Free space equal to the
            // needed size also counts as too little.
            if (Helpers.GetFreeSpaceOnDrive(files.First()) <= fileSize)
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0013"], Conversions.GetFileSizeFromLong(fileSize)), Program.Language["MB_0012"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The user is told where the project will be written before any work starts. A false
            // result from GetFormatsFromFiles then ends the call without starting the worker.
            BELMETOMessageBox.Show(string.Format(Program.Language["MB_0014"], projectPath), Program.Language["MB_0015"], MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (!GetFormatsFromFiles(files, cleanUp)) return;

            BELMETOProgressBar progressDialog = new BELMETOProgressBar(Program.Language["MB_0194"], convertWorker);

            // Runs on the worker thread and reports its progress through ReportProgress.
            convertWorker.DoWork += new DoWorkEventHandler(
                (object s, DoWorkEventArgs e) =>
                {
                    // The first PreparingFiles report makes the dialog show its opening stage with
                    // the secondary bar hidden.
                    ConversionProgress p = new ConversionProgress();
                    p.PrimaryPercentage = 0;
                    p.SecondaryPercentrage = 0;
                    p.Stage = ConversionStage.PreparingFiles;
                    convertWorker.ReportProgress(0, p);
                    for (int i = 0; i < files.Count; i++)
                    {
                        string currentFile = files[i];
                        if (currentFile.ToUpper().EndsWith(".E57"))
                        {
                            int append = 0;
                            // The LAS file is written beside its E57 source; for example,
                            // C:\scans\site.e57 gives C:\scans\site.las.
                            string lasFile = Path.GetDirectoryName(currentFile) + "\\" + Path.GetFileNameWithoutExtension(currentFile) + ".las";

                            // Existing files are never overwritten. A counter is added to the name
                            // (site1.las, site2.las, and so on) until a free name is found, and
                            // cancellation is checked on each try.
                            while (File.Exists(lasFile))
                            {
                                if (convertWorker.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }

                                append++;
                                lasFile = Path.GetDirectoryName(currentFile) + "\\" + Path.GetFileNameWithoutExtension(currentFile) + append.ToString() + ".las";
                            }

                            ProcessStartInfo startInfo = new ProcessStartInfo();

                            // The tool is looked up in the Plugins folder under the installation
                            // path. If it is absent, the work ends as cancelled, so the completed
                            // handler removes the output folder and the project file.
                            string e572lasExe = ApplicationSettings.Window.InstallationPath + "\\Plugins\\e572las.exe";
                            if (!File.Exists(e572lasExe))
                            {
                                e.Cancel = true;
                                return;
                            }
                            startInfo.FileName = e572lasExe;
                            // The source follows -i and the target follows -o; both are quoted so
                            // paths with spaces stay whole.
                            startInfo.Arguments = "-i \"" + currentFile + "\" -o \"" + lasFile + "\"";
                            // CreateNoWindow only takes effect when UseShellExecute is false, so
                            // both settings keep the tool from opening a console window.
                            startInfo.UseShellExecute = false;
                            startInfo.CreateNoWindow = true;

                            Process exeProcess = new Process();
                            exeProcess.StartInfo = startInfo;
                            exeProcess.Start();
                            // The process is polled rather than waited on, so a cancel request can
                            // kill it. A partly written LAS file is then deleted here, because it
                            // has not been added to cleanUp yet.
                            while (!exeProcess.HasExited)
                            {
                                if (exeProcess.HasExited)
                                {
                                    break;
                                }

                                if (convertWorker.CancellationPending)
                                {
                                    exeProcess.Kill();
                                    exeProcess.Dispose();

                                    if (File.Exists(lasFile))
                                    {
                                        File.Delete(lasFile);
                                    }

                                    e.Cancel = true;
                                    return;
                                }

                                Application.DoEvents();
                            }

                            // A cancel request that arrives just as the tool exits is still
                            // honored before the file is recorded.
                            if (convertWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            // Replacing the list entry makes Converter read the LAS file, and
                            // recording it in cleanUp gets it deleted after completion.
                            files[i] = lasFile;

                            cleanUp.Add(lasFile);
                        }
                    }

                    // The project file name is the last part of projectName plus ".nrgpc".
                    // Converter reports progress through the worker and can set e.Cancel itself.
                    Converter converter = new Converter(outputDirectory, Path.GetFileName(projectName) + ".nrgpc", projectPath, files);
                    converter.Convert(convertWorker, ref e);
                });

            convertWorker.ProgressChanged += new ProgressChangedEventHandler(
                (object s, ProgressChangedEventArgs e) =>
                {
                    // Each ConversionProgress report is turned into dialog text; a report whose
                    // UserState is some other type changes nothing.
                    ConversionProgress p = e.UserState as ConversionProgress;
                    if (p != null)
                    {
                        switch (p.Stage)
                        {
                            case ConversionStage.PreparingFiles:
                                progressDialog.UpdatePrimaryProgress(Program.Language["MB_0195"]);
                                progressDialog.EnableSecondaryProgress(false);
                                break;
                            case ConversionStage.GetBounds:
                                progressDialog.UpdatePrimaryProgress(Program.Language["MB_0196"]);
                                progressDialog.EnableSecondaryProgress(false);
                                break;
                            // Both octree stages fill the primary bar with their percentage. Only
                            // BuildingOctree formats the secondary text with the current file's
                            // message and its current and total point counts.
                            case ConversionStage.BuildingOctree:
                            case ConversionStage.FlushingOctree:
                                progressDialog.UpdatePrimaryProgress(Program.Language["MB_0197"], p.PrimaryPercentage);
                                string message;
                                if (p.Stage == ConversionStage.BuildingOctree)
                                {
                                    message = p.SecondaryMessage;
                                    progressDialog.UpdateSecondaryProgress(string.Format(Program.Language["MB_0199"], message, p.currentFilePoints, p.TotalFilePoints), p.SecondaryPercentrage);

                                }
                                else
                                {
                                    progressDialog.UpdateSecondaryProgress(Program.Language["MB_0198"], p.SecondaryPercentrage);
                                }


                                progressDialog.EnableSecondaryProgress(true);
                                break;
                            case ConversionStage.FinalizingOctree:
                                // Finalizing fixes the primary bar at 100 and hides the secondary
                                // bar.
                                progressDialog.UpdatePrimaryProgress(Program.Language["MB_0200"], 100);
                                progressDialog.EnableSecondaryProgress(false);
                                break;
                        }
                    }
                });

            // Runs after success, cancellation or error alike, and closes the dialog in every
            // case.
            convertWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                (object s, RunWorkerCompletedEventArgs e) =>
                {
                    GC.Collect();
                    progressDialog.Close();
                    // Holding MainForm.CloseLock keeps this cleanup from running at the same time
                    // as other code that locks the same object.
                    lock (Program.MainForm.CloseLock)
                    {
                        // Temporary LAS files are deleted even when the main form has closed;
                        // every later step is skipped in that case.
                        foreach (string file in cleanUp)
                        {
                            if (File.Exists(file))
                            {
                                File.Delete(file);
                            }
                        }

                        if (Program.MainForm.IsClosed)
                        {
                            return;
                        }
                        // The folder name is outputDirectory with "temp" appended directly, with
                        // no separator added.
                        if (Directory.Exists(outputDirectory + "temp"))
                        {
                            Directory.Delete(outputDirectory + "temp", true);
                        }

                        // File was cancelled, cleanup data directory and leave progress bar
                        if (e.Cancelled)
                        {
                            // After a cancel, no partial project is left behind: the output folder
                            // and the project file are both removed.
                            if (Directory.Exists(outputDirectory))
                            {
                                Directory.Delete(outputDirectory, true);
                            }
                            if (File.Exists(projectPath))
                            {
                                File.Delete(projectPath);
                            }

                            Cursor = Cursors.Default;
                            return;
                        }

                        // Exceptions thrown in DoWork arrive in e.Error and are shown to the user.
                        // Unlike the cancel case, the output folder and project file stay on disk.
                        if (e.Error != null)
                        {
                            Cursor = Cursors.Default;

                            BELMETOMessageBox.Show(e.Error.Message, Program.Language["MB_0012"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Open data file

                        OpenProjectFile(projectPath, false);

                        // The cursor is reset only after the new project has been opened.
                        Cursor = Cursors.Default;
                    }
                });

            progressDialog.Show();

            convertWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Merges the chosen files into the loaded octree. The merged result is built as a
        /// temporary project beside the current one and then takes over the original name, path and
        /// work directory. A loaded octree is required, and fileFormat only chooses the dialog
        /// filter.
        /// </summary>
        public void MergePointCloud(PointCloudFileFormat fileFormat)
        {
            if (CurrentOctree == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0173"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            OpenFileDialog fileBrowserDialog = new OpenFileDialog();
            fileBrowserDialog.Multiselect = true;
            fileBrowserDialog.Title = Program.Language["MB_0117"];

            // LAZ gives a filter that covers every supported extension; any value outside these
            // four cases leaves the filter empty.
            switch (fileFormat)
            {
                case PointCloudFileFormat.ASCII:
                    fileBrowserDialog.Filter = "Point Cloud Files (*.xyz; *.txt; *.csv; *.gpf; *.pts) | *.xyz; *.txt; *.csv; *.gpf; *.pts;";
                    break;
                case PointCloudFileFormat.E57:
                    fileBrowserDialog.Filter = "Point Cloud Files (*.e57;) | *.e57";
                    break;
                case PointCloudFileFormat.LAS:
                    fileBrowserDialog.Filter = "Point Cloud Files (*las;) | *.las";
                    break;
                case PointCloudFileFormat.LAZ:
                    fileBrowserDialog.Filter = "Point Cloud Files (*.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf; *.pts) | *.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf; *.pts";
                    break;
            }

            if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null &&
                Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name))
            {
                // The dialog opens in the project's own folder only when that folder exists.
                fileBrowserDialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
            }
            if (fileBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                List<string> files = new List<string>();

                // Selected paths that no longer exist are dropped from the list.
                foreach (string file in fileBrowserDialog.FileNames)
                {
                    if (File.Exists(file))
                    {
                        files.Add(file);
                    }
                }

                // The temporary project is named after the current one with "temp" added; for
                // example, site.nrgpc gives sitetemp.nrgpc with a data folder sitetemp\ in the
                // same directory.
                string projectName = CurrentOctree.Name.Replace(".nrgpc", "") + "temp";
                string projectPath = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + projectName + ".nrgpc";
                string workDir = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + projectName + "\\";

                BackgroundWorker convertWorker = new BackgroundWorker();
                convertWorker.WorkerReportsProgress = true;
                convertWorker.WorkerSupportsCancellation = true;

                // If that name is taken, random suffixes from 1 to 9999 are tried until neither
                // the file nor the folder exists. For example, NextDouble 0.5 gives (int)(4999.5 +
                // 1) = 5000, so the name becomes sitetemp5000.
                if (File.Exists(projectPath) | Directory.Exists(workDir))
                {
                    Random r = new Random();
                    while (File.Exists(projectPath) | Directory.Exists(workDir))
                    {
                        projectName = CurrentOctree.Name.Replace(".nrgpc", "") + "temp" + ((int)((r.NextDouble() * 9999) + 1)).ToString();
                        projectPath = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + projectName + ".nrgpc";
                        workDir = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + projectName + "\\";
                    }
                }

                Program.MainForm.StartProgressBar(Program.Language["MB_0114"], true);
                // Set cursor as hourglass
                Cursor = Cursors.WaitCursor;

                List<string> cleanUpFiles = new List<string>();
                long fileSize = 0;
                foreach (string file in files)
                {
                    if (file.ToUpper().EndsWith(".E57"))
                    {
                        fileSize += (new FileInfo(file).Length);
                    }
                    else
                    {
                        fileSize += (new FileInfo(file).Length);
                    }
                }
                // add 18 bytes for each point for file conversion
                fileSize += CurrentOctree.NumPoints * 18L;
                // The extra 18 bytes per existing point are added first; for example, 10,000,000
                // points add 180,000,000 bytes to the input sizes before the comparison.
                if (Helpers.GetFreeSpaceOnDrive(files.First()) <= fileSize)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0013"], Conversions.GetFileSizeFromLong(fileSize)), Program.Language["MB_0012"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Shows the path of the octree that will receive the merged points before the work
                // starts.
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0175"], CurrentOctree.FilePath), Program.Language["MB_0176"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (!GetFormatsFromFiles(files, cleanUpFiles)) return;

                BELMETOProgressBar progressDialog = new BELMETOProgressBar(Program.Language["MB_0194"], convertWorker);
                convertWorker.DoWork += new DoWorkEventHandler(
                    (object s, DoWorkEventArgs e) =>
                    {
                        ConversionProgress p = new ConversionProgress();
                        p.Stage = ConversionStage.PreparingFiles;
                        p.PrimaryPercentage = 0;
                        p.SecondaryPercentrage = 0;
                        convertWorker.ReportProgress(0, p);
                        for (int i = 0; i < files.Count; i++)
                        {
                            string currentFile = files[i];
                            // Unlike in ConvertPointCloud, this E57 step does not check for
                            // cancellation: the name search and WaitForExit run until the tool
                            // finishes.
                            if (currentFile.ToUpper().EndsWith(".E57"))
                            {
                                int append = 0;
                                string lasFile = Path.GetDirectoryName(currentFile) + "\\" + Path.GetFileNameWithoutExtension(currentFile) + ".las";

                                while (File.Exists(lasFile))
                                {
                                    append++;
                                    lasFile = Path.GetDirectoryName(currentFile) + "\\" + Path.GetFileNameWithoutExtension(currentFile) + append.ToString() + ".las";
                                }

                                ProcessStartInfo startInfo = new ProcessStartInfo();

                                string e572lasExe = ApplicationSettings.Window.InstallationPath + "\\Plugins\\e572las.exe";
                                if (!File.Exists(e572lasExe))
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                startInfo.FileName = e572lasExe;
                                startInfo.Arguments = "-i \"" + currentFile + "\" -o \"" + lasFile + "\"";
                                startInfo.UseShellExecute = false;
                                startInfo.CreateNoWindow = true;
                                Process exeProcess = new Process { StartInfo = startInfo };
                                exeProcess.Start();
                                exeProcess.WaitForExit();

                                files[i] = lasFile;

                                cleanUpFiles.Add(lasFile);
                            }
                        }

                        // The merged octree is written to workDir and projectPath, with
                        // CurrentOctree passed in as the base.
                        Converter converter = new Converter(workDir, Path.GetFileName(projectName) + ".nrgpc", projectPath, files);
                        converter.MergePointCloud(convertWorker, CurrentOctree, ref e);
                    });

                convertWorker.ProgressChanged += new ProgressChangedEventHandler(
                    (object s, ProgressChangedEventArgs e) =>
                    {
                        // Same mapping from stage to dialog text as in ConvertPointCloud.
                        ConversionProgress p = e.UserState as ConversionProgress;
                        if (p != null)
                        {
                            switch (p.Stage)
                            {
                                case ConversionStage.PreparingFiles:
                                    progressDialog.UpdatePrimaryProgress(Program.Language["MB_0195"]);
                                    progressDialog.EnableSecondaryProgress(false);
                                    break;
                                case ConversionStage.GetBounds:
                                    progressDialog.UpdatePrimaryProgress(Program.Language["MB_0196"]);
                                    progressDialog.EnableSecondaryProgress(false);
                                    break;
                                case ConversionStage.BuildingOctree:
                                case ConversionStage.FlushingOctree:
                                    progressDialog.UpdatePrimaryProgress(Program.Language["MB_0197"], p.PrimaryPercentage);
                                    if (p.Stage == ConversionStage.BuildingOctree)
                                    {
                                        progressDialog.UpdateSecondaryProgress(string.Format(Program.Language["MB_0199"], p.SecondaryMessage, p.currentFilePoints, p.TotalFilePoints), p.SecondaryPercentrage);

                                    }
                                    else
                                    {
                                        progressDialog.UpdateSecondaryProgress(Program.Language["MB_0198"], p.SecondaryPercentrage);
                                    }

                                    progressDialog.EnableSecondaryProgress(true);
                                    break;
                                case ConversionStage.FinalizingOctree:
                                    progressDialog.UpdatePrimaryProgress(Program.Language["MB_0200"], 100);
                                    progressDialog.EnableSecondaryProgress(false);
                                    break;
                            }
                        }
                    });

                convertWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    (object s, RunWorkerCompletedEventArgs e) =>
                    {
                        GC.Collect();
                        progressDialog.Close();
                        // Temporary LAS files and the workDir+"temp" folder are removed before the
                        // closed-form check, so they go even when the main form has closed.
                        lock (Program.MainForm.CloseLock)
                        {
                            foreach (string file in cleanUpFiles)
                            {
                                if (File.Exists(file))
                                {
                                    File.Delete(file);
                                }
                            }
                            if (Directory.Exists(workDir + "temp"))
                            {
                                Directory.Delete(workDir + "temp", true);
                            }

                            if (Program.MainForm.IsClosed)
                            {
                                return;
                            }

                            // File was cancelled, cleanup data directory and leave progress bar as is
                            if (e.Cancelled)
                            {
                                // A cancel removes only the temporary merged project; the current
                                // octree's files are not touched.
                                if (Directory.Exists(workDir))
                                {
                                    Directory.Delete(workDir, true);
                                }
                                if (File.Exists(projectPath))
                                {
                                    File.Delete(projectPath);
                                }

                                Cursor = Cursors.Default;
                                return;
                            }

                            if (e.Error != null)
                            {
                                Cursor = Cursors.Default;

                                BELMETOMessageBox.Show(e.Error.Message, Program.Language["MB_0012"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            // Clean up
                            string tempName = CurrentOctree.Name.ToString();
                            // The current name, path and work folder are kept so the merged tree
                            // can take them over.
                            string tempPath = CurrentOctree.FilePath.ToString();
                            string tempWorkDir = CurrentOctree.WorkDir.ToString();

                            // The current octree is renamed to an "old" sibling (site.nrgpc
                            // becomes siteold.nrgpc, with data folder siteold\). On a clash, a
                            // random suffix from 1 to 9999 is added.
                            string newName = CurrentOctree.Name.Replace(".nrgpc", "") + "old";
                            string newPath = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + newName + ".nrgpc";
                            string dataDir = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + newName + "\\";

                            if (File.Exists(newPath) | Directory.Exists(dataDir))
                            {
                                Random r = new Random();
                                while (File.Exists(newPath) | Directory.Exists(dataDir))
                                {
                                    newName = CurrentOctree.Name + "old" + ((int)((r.NextDouble() * 9999) + 1)).ToString();
                                    newPath = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + newName + ".nrgpc";
                                    dataDir = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + newName + "\\";
                                }
                            }

                            // The order matters. The old tree is saved under its new path, then
                            // its data folder moves to dataDir, which frees the original work
                            // folder name for the merged data.
                            CurrentOctree.Name = newName;
                            CurrentOctree.FilePath = newPath;
                            CurrentOctree.WorkDir = dataDir;

                            CurrentOctree.SaveFile();

                            Directory.Move(tempWorkDir, dataDir);

                            // The merged project is loaded from the temporary file, with the
                            // intensity converter from settings set before its state is read. It
                            // is then given the original name, path and work folder and saved at
                            // the original path.
                            Octree tempTree = new Octree(projectPath);
                            tempTree.IntensityConverter = ApplicationSettings.PointCloud.IntensityConverter;
                            tempTree.LoadStateFromDisk();
                            tempTree.Name = tempName;
                            tempTree.FilePath = tempPath;
                            tempTree.WorkDir = tempWorkDir;

                            tempTree.SaveFile();

                            // Directory.Move throws if the destination exists, so the merged data
                            // can move into the original work folder only after the earlier move
                            // has emptied that name.
                            Directory.Move(workDir, tempWorkDir);

                            // Swapping CurrentOctree and resetting B and the original scene's
                            // bounds makes both views draw the merged cloud.
                            CurrentOctree = tempTree;

                            B = CurrentOctree.TightBounds;
                            originalDataControl.InitializeBounds(B);

                            originalDataControl.Invalidate();
                            selectedDataControl.Invalidate();

                            try
                            {
                                // Deletes the temporary project file and the renamed old tree's
                                // data and file. Failures here are swallowed, so the swap above
                                // stands either way.
                                if (File.Exists(projectPath))
                                {
                                    File.Delete(projectPath);
                                }
                                if (Directory.Exists(dataDir))
                                {
                                    Directory.Delete(dataDir, true);
                                }
                                if (File.Exists(newPath))
                                {
                                    File.Delete(newPath);
                                }
                            }
                            catch { }

                            Cursor = Cursors.Default;
                        }
                    });

                progressDialog.Show();

                convertWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Adds every line in Geometry.Lines to the scene through AddLineToScene.
        /// </summary>
        void RedrawLines(PointCloudScene scene)
        {
            foreach (Line line in Geometry.Lines)
            {
                AddLineToScene(line, scene);
            }
        }

        /// <summary>
        /// Adds every coded point in Geometry.Points to the scene through AddPointToScene.
        /// </summary>
        void RedrawPoints(PointCloudScene scene)
        {
            foreach (CodedPoint point in Geometry.Points)
            {
                AddPointToScene(point, scene);
            }
        }

        /// <summary>
        /// Recolors every vertex of the one-time buffer under key with one RGB color. The buffer is
        /// unloaded instead when there is no current alignment or shape control, or when the entry
        /// holds fewer than four values.
        /// </summary>
        void UpdateShapeDetailColors(PointCloudScene scene, float r, float g, float b, string key)
        {
            if (Program.FileController.CurrentAlignment != null && Geometry.ShapeControl != null && scene.OneTimeBuffers.ContainsKey(key) && scene.OneTimeBuffers[key].Count >= 4)
            {
                // Entry 3 of the buffer is read as the vertex count; for example, 5 vertices give
                // a 15-float array r,g,b,r,g,b,...
                int vertexSize = (int)scene.OneTimeBuffers[key][3];
                int count = 0;
                float[] vertexColors = new float[vertexSize * 3];
                for (int i = 0; i < vertexSize; i++)
                {
                    vertexColors[count++] = r;
                    vertexColors[count++] = g;
                    vertexColors[count++] = b;
                }

                // Only a new color array is passed; the position array is null.
                Program.MainForm.UpdateBufferInDictionary(scene, scene.OneTimeBuffers, key, null, false, vertexColors, true, false);

                scene.Invalidate();
            }
            else
            {
                Program.MainForm.UnloadBufferFromDictionary(scene, scene.OneTimeBuffers, key);
                scene.Invalidate();
            }
        }

        /// <summary>
        /// Returns the scene of the selected tab: tab 0 gives the selection scene and tab 1 the
        /// original scene. Any other index gives a new empty PCScene.
        /// </summary>
        PCScene GetLastScene()
        {
            PCScene lastScene = new PCScene();
            if (tabControlMain.SelectedIndex == 0) lastScene = selectedDataControl;
            else if (tabControlMain.SelectedIndex == 1) lastScene = originalDataControl;
            return lastScene;
        }

        /// <summary>
        /// The scene of the given type: the selection scene for SELECTION, else the original one.
        /// </summary>
        public PCScene GetScene(SceneType type) => type == SceneType.SELECTION ? selectedDataControl : originalDataControl;

        /// <summary>
        /// With addToSections, the section is added to the chainages and the live section is
        /// cleared. Otherwise the section becomes the live section and is drawn.
        /// </summary>
        void UpdateCrossSection(CrossSection section, bool addToSections = false)
        {
            if (SectionView != null)
            {
                if (addToSections)
                {
                    SectionView.LiveSection = null;
                    SectionView.AddToChainages(section);
                }
                else
                {
                    // Each handler is removed before it is added again, so it ends up attached
                    // exactly once instead of stacking on repeated calls.
                    originalDataControl.MouseMove -= OriginalData_MouseMove;
                    
                    selectedDataControl.MouseMove -= SelectedData_MouseMove;
                    
                    SectionView.LiveSection = section;
                    
                    SectionView.DrawSection(section);
                    originalDataControl.MouseMove += OriginalData_MouseMove;
                    selectedDataControl.MouseMove += SelectedData_MouseMove;
                }

                
            }
        }

        /// <summary>
        /// Depth-first walk that collects nodes to load for a 2D view. A subtree outside
        /// visibleArea in 2D is skipped entirely. A node is added when the wanted spacing is finer
        /// than its own and it is not yet rendered for the scene's type: VIEW checks IsRendered,
        /// SELECTION checks IsSelectedRendered. For example, spacing 0.05 against a node Spacing of
        /// 0.1 adds the node, and its children are still visited.
        /// </summary>
        void UpdateNodeVisibility(double spacing,
            Bounds visibleArea,
            OctreeNode node,
            PointCloudScene s,
            DoWorkEventArgs e,
            ref List<OctreeNode> nodesToAdd)
        {
            // A cancel request on the render worker ends each call as soon as it starts, so the
            // remaining sibling calls return at once.
            if (WorkerPool.RenderWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            if (!visibleArea.Intersects2D(node.Bounds)) return;

            if (spacing < node.Spacing)
            {
                if ((s.Type == SceneType.VIEW && !node.IsRendered) || (s.Type == SceneType.SELECTION && !node.IsSelectedRendered))
                {
                    nodesToAdd.Add(node);
                }
            }
            if (node.Children != null)
            {
                foreach (OctreeNode child in node.Children)
                {
                    if (child != null)
                    {
                        UpdateNodeVisibility(spacing, visibleArea, child, s, e, ref nodesToAdd);
                    }
                }
            }
        }

        /// <summary>
        /// 3D version of the walk. The wanted spacing is computed for each node from its bounds,
        /// the camera position and the reference distance and width. There is no bounds pruning, so
        /// every non-null node is visited unless the render worker is cancelled.
        /// </summary>
        void UpdateNodeVisiblilty3D(double originalDist,
            int originalWidth,
            Point3D cameraPos,
            OctreeNode node,
            PointCloudScene s,
            DoWorkEventArgs e,
            ref List<OctreeNode> nodesToAdd)
        {
            if (WorkerPool.RenderWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }


            var newDist = node.Bounds.CalcSpacingFromDistance(
                originalDist,
                originalWidth,
                cameraPos
                );

            if (node.Bounds.CalcSpacingFromDistance(originalDist, originalWidth, cameraPos) < node.Spacing)
            {


                if ((s.Type == SceneType.VIEW && !node.IsRendered) || (s.Type == SceneType.SELECTION && !node.IsSelectedRendered))
                {
                    nodesToAdd.Add(node);
                }
            }
            if (node.Children != null)
            {
                foreach (OctreeNode child in node.Children)
                {
                    if (child != null)
                    {
                        UpdateNodeVisiblilty3D(originalDist, originalWidth, cameraPos, child, s, e, ref nodesToAdd);
                    }
                }
            }
        }


        /// <summary>
        /// Writes one coded point as a single-vertex buffer in CodedPointBuffers, keyed by its ID.
        /// A point at exactly (0,0,0) is skipped.
        /// </summary>
        void AddPointToScene(CodedPoint p, PointCloudScene scene)
        {
            if (p.X == 0 && p.Y == 0 && p.Z == 0)
            {
                return;
            }

            var boundsCenter = scene.ModelBounds.Center;
            double xshift = boundsCenter.X;
            double yshift = boundsCenter.Y;
            double zshift = scene.MaxBounds.Max.Z;


            float[] vertexPoints = new float[3];
            float[] vertexColors = new float[3];


            // X and Y are stored relative to the model bounds center, which keeps the float values
            // small; for example, X 500123.4 with center 500100 is stored as about 23.4. Z stays
            // absolute.
            vertexPoints[0] = (float)(p.X - xshift);
            vertexPoints[1] = (float)(p.Y - yshift);
            vertexPoints[2] = (float)(p.Z);

            // Uses either the feature's own color or the global point color, with each channel
            // scaled from 0–255 to 0–1 (128 gives about 0.502).
            if (ApplicationSettings.Point.UseFeatureColor)
            {
                vertexColors[0] = p.Color.R / 255.0f;
                vertexColors[1] = p.Color.G / 255.0f;
                vertexColors[2] = p.Color.B / 255.0f;
            }
            else
            {
                vertexColors[0] = ApplicationSettings.Point.PointColor.R / 255.0f;
                vertexColors[1] = ApplicationSettings.Point.PointColor.G / 255.0f;
                vertexColors[2] = ApplicationSettings.Point.PointColor.B / 255.0f;
            }

            Program.MainForm.UpdateBufferInDictionary(scene, scene.CodedPointBuffers, p.ID.ToString(), vertexPoints, true, vertexColors, true, false);
        }

        /// <summary>
        /// Builds two buffers for a line that share the same positions. Key ID is drawn in the
        /// line's color. Key "p"+ID uses the line's color when UseLineColor is set and the
        /// settings' point color otherwise. Lines without points are skipped.
        /// </summary>
        void AddLineToScene(Line l, PointCloudScene scene)
        {
            if (l.Points == null || l.Points.Count <= 0) return;

            var boundsCenter = scene.ModelBounds.Center;
            double xshift = boundsCenter.X;
            double yshift = boundsCenter.Y;
            double zshift = scene.MaxBounds.Max.Z;

            int vertexSize = l.Points.Count;
            float[] vertexPoints = new float[vertexSize * 3];
            float[] vertexColors = new float[vertexSize * 3];
            float[] vertexPColors = new float[vertexSize * 3];

            float pColorR = l.Color.R / 255.0f;
            float pColorG = l.Color.G / 255.0f;
            float pColorB = l.Color.B / 255.0f;

            float r = pColorR;
            float g = pColorG;
            float b = pColorB;
            if (!ApplicationSettings.Line.UseLineColor)
            {
                r = ApplicationSettings.Line.PointColor.R / 255.0f;
                g = ApplicationSettings.Line.PointColor.G / 255.0f;
                b = ApplicationSettings.Line.PointColor.B / 255.0f;
            }


            int count = 0;
            // Each point fills three slots in all three arrays in x,y,z order, so n points give 3n
            // floats per array.
            for (int i = 0; i < l.Points.Count; i++)
            {
                Point3D p = l.Points[i];
                vertexPoints[count] = (float)(p.X - xshift);
                vertexColors[count] = pColorR;
                vertexPColors[count++] = r;


                vertexPoints[count] = (float)(p.Y - yshift);
                vertexColors[count] = pColorG;
                vertexPColors[count++] = g;


                vertexPoints[count] = (float)p.Z;
                vertexColors[count] = pColorB;
                vertexPColors[count++] = b;
            }

            Program.MainForm.UpdateBufferInDictionary(scene, scene.LineToolBuffers, l.ID.ToString(), vertexPoints, true, vertexColors, true, false);
            Program.MainForm.UpdateBufferInDictionary(scene, scene.LineToolBuffers, "p" + l.ID.ToString(), vertexPoints, true, vertexPColors, true, false);
        }

        /// <summary>
        /// Draws the current alignment into the "alignment" one-time buffer in StringColor, shifted
        /// by the center of B rather than the scene bounds. When there is no alignment, no
        /// coordinates or no B, the buffer is unloaded instead.
        /// </summary>
        void RedrawAlignment(PointCloudScene scene)
        {
            if (Program.FileController.CurrentAlignment == null || Program.FileController.CurrentAlignment.Coords == null || Program.FileController.CurrentAlignment.Coords.Count <= 0 || B == null)
            {
                Program.MainForm.UnloadBufferFromDictionary(scene, scene.OneTimeBuffers, "alignment");
                scene.Invalidate();

                return;
            }

            int vertextSize = Program.FileController.CurrentAlignment.Coords.Count;
            float[] vertexPoints = new float[vertextSize * 3];
            float[] vertexColors = new float[vertextSize * 3];

            float r = ApplicationSettings.PointCloud.StringColor.R / 255.0f;
            float g = ApplicationSettings.PointCloud.StringColor.G / 255.0f;
            float b = ApplicationSettings.PointCloud.StringColor.B / 255.0f;
            int count = 0;
            for (int i = 0; i < vertextSize; i++)
            {
                Point3D p = Program.FileController.CurrentAlignment.Coords[i];
                vertexPoints[count] = (float)(p.X - B.Center.X);
                vertexColors[count++] = r;
                vertexPoints[count] = (float)(p.Y - B.Center.Y);
                vertexColors[count++] = g;
                vertexPoints[count] = (float)(p.Z);
                vertexColors[count++] = b;
            }

            Program.MainForm.UpdateBufferInDictionary(scene, scene.OneTimeBuffers, "alignment", vertexPoints, true, vertexColors, true, false);

            scene.Invalidate();
        }
    }
}
