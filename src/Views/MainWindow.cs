/*
 * Hosts the application's views in tabs and owns the OpenGL buffers that those views draw from.
 * The constructor reads the rail and train support files, builds the ribbon labels and creates a
 * GLControl named VertexBufferStore. The Load handler then opens a first DTM view. The Create
 * methods build views, register them with Program.FileController and, for DTM and point-cloud
 * views, add them as tab pages. RemoveView and the tab context menu undo or move them. Every GL
 * method re-enters itself on the UI thread and does its GL work under DrawLock. Per-scene SharpGL
 * buffers are kept in caller-owned dictionaries, and shared buffers live in VertexBufferStore's
 * context.
 */
using BELMETO;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Controls;
using BELRORO.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;


namespace BELRORO.Views
{
    /// <summary>
    /// Both the main window and, through ViewContainer, the window that receives a tab moved out by
    /// the context menu.
    /// </summary>
    public class MainWindow : ViewContainer
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each model named exactly "Untitled Model" takes the current value as a suffix and
        /// advances it, so the first becomes "Untitled Model 1" and the next "Untitled Model 2".
        /// </summary>
        int unnamedIdx = 1;    // tracker for untitled file
       
        public MainWindow()
        {
            // Runs first because it wires the FormClosing and Load handlers and sets the form's
            // base size.
            InitializeComponent();

            // The locks and the closed flag are set before any handler or buffer call can use
            // them.
            this.CloseLock = new object();
            this.DrawLock = new object();
            this.IsClosed = false;

            // Without AllowDrop the drag handlers below would never be raised.
            this.AllowDrop = true;
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainWindow_DragEnter);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainWindow_DragDrop);
            // Views are shown through the tab control, so the base class's ViewPanel stays hidden.
            this.TabControlMain.Visible = true;
            this.TabControlMain.MouseDown += new MouseEventHandler(this.TabControlMain_MouseDown);
            this.ViewPanel.Visible = false;

            // read rail information
            BELMETO.Models.Rail.ReadRailFile(ApplicationSettings.Window.SupportPath + "Rail.txt");
            // Both files are read from the settings' support path, joined by plain concatenation,
            // so SupportPath must end with a separator.
            BELMETO.Models.Train.ReadTrainFile(ApplicationSettings.Window.SupportPath + "Train.txt");

            // add comboboxes for ribbon controls
            ToolStripLabel stringLabel = new ToolStripLabel(Program.Language["MW_0043"] + ":") { Padding = new Padding(12, 12, 0, 0) };
            // This label text is fixed; the other labels take their text from Program.Language.
            ToolStripLabel backgroundLabel = new ToolStripLabel("Primary Background:") { Padding = new Padding(12, 12, 0, 0) };
            stringLabel.Alignment = ToolStripItemAlignment.Right;
            backgroundLabel.Alignment = ToolStripItemAlignment.Right;
            // stringLabel goes at the end of MenuDTM. backgroundLabel is inserted afterwards, at
            // two before the new end: with 5 original items, stringLabel becomes index 5 and
            // backgroundLabel lands at index 4, ahead of the last original item.
            this.MenuDTM.Items.Insert(this.MenuDTM.Items.Count, stringLabel);
            this.MenuDTM.Items.Insert(this.MenuDTM.Items.Count - 2, backgroundLabel);
            // In MenuPC the label is placed just before the last existing item.
            this.MenuPC.Items.Insert(this.MenuPC.Items.Count - 1, new ToolStripLabel(Program.Language["MW_0043"] + ":") { Padding = new Padding(12, 12, 0, 0) });
            // Both ribbon combo boxes are widened to 200 by 23 pixels.
            this.MenuDTMComboString.BELMETOComboBoxControl.Size = new System.Drawing.Size(200, 23);
            this.backgroundModelList.BELMETOComboBoxControl.Size = new System.Drawing.Size(200, 23);

            // create control with context that will save
            this.VertexBufferStore = new OpenTK.GLControl();
            // Shared contexts let buffers created in VertexBufferStore's context be used by the
            // scenes' contexts, which the shared render item methods rely on.
            GraphicsContext.ShareContexts = true;
        }

        #region Properties
        /// <summary>
        /// Held by FormClosing so the close decision and the IsClosed update happen together.
        /// </summary>
        public object CloseLock { get; private set; }
        /// <summary>
        /// Becomes true only once a close has not been cancelled by the current view.
        /// </summary>
        public bool IsClosed { get; private set; }
        /// <summary>
        /// Serialises every GL call made by the buffer methods in this window, across all scenes
        /// and the store context.
        /// </summary>
        public object DrawLock { get; private set; }
        /// <summary>
        /// Owns no view; it only supplies a GL context for the shared buffers made in
        /// CreateSharedRenderItem.
        /// </summary>
        public OpenTK.GLControl VertexBufferStore { get; private set; }

        /// <summary>
        /// Takes the first child control of the selected tab page. The result is null when no tab
        /// is selected, when there are no tabs, when that child is not a View, or when the lookup
        /// throws, for example on a page with no controls.
        /// </summary>
        public override View CurrentView
        {
            get
            {
                try
                {
                    if (this.TabControlMain.SelectedIndex != -1 && this.TabControlMain.TabPages.Count > 0)
                    {
                        return ((Control)(this.TabControlMain.TabPages[this.TabControlMain.SelectedIndex])).Controls[0] as View;
                    }
                    return null;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Counts tab pages only, so views moved to their own window or built by
        /// CreateNewLiveSectionView or CreateNewBasicView are not included. It gives 0 when the tab
        /// control does not exist.
        /// </summary>
        public int NumberOfViews
        {
            get
            {
                return this.TabControlMain?.TabCount ?? 0;
            }
        }
        #endregion


        #region View Control
        /// <summary>
        /// Adds a tab hosting a new DTMView and gives it either the given model or a new one from
        /// the file controller. The view is registered with the file controller before its model is
        /// added, and the new tab ends up selected.
        /// </summary>
        public DTMView CreateNewDTMView(DTM dtmToLoad = null)
        {
            // create new UserControl == New Window, and add to MDIParent list
            DTMView newTab = new DTMView();
            newTab.Dock = DockStyle.Fill;
            newTab.ViewContainer = this;
            Controls.BELMETOTabPage page = new Controls.BELMETOTabPage();
            page.Controls.Add(newTab);
            page.Text = Program.Language["MW_0069"];
            this.TabControlMain.TabPages.Add(page);
            Program.FileController.AddView(newTab);

            // add new file to handler
            if(dtmToLoad == null)
            {
                dtmToLoad = Program.FileController.CreateNewModel();
            }
            if(dtmToLoad.Name == "Untitled Model")
            {
                dtmToLoad.Name = dtmToLoad.Name + " " + unnamedIdx;
                unnamedIdx++;
            }
            // The model is registered with the controller before the scene and view are given it.
            Program.FileController.AddFile(dtmToLoad, -1);
            // The scene holds the model before Initialize, which the existing ordering comment
            // below depends on.
            newTab.GetCurrentScene().ForegroundModel = dtmToLoad;

            // initialize and load: must be this order
            newTab.Initialize();
            Program.MainForm.MakeViewActive(newTab);
            Program.FileController.SetBackgroundModels(dtmToLoad);
            newTab.LoadForegroundModel(dtmToLoad);

            // The new page is always the last one, so selecting Count - 1 brings it to the front.
            this.TabControlMain.SelectedIndex = this.TabControlMain.TabPages.Count - 1;
            return newTab;
        }

        /// <summary>
        /// Builds a section view tied to parentView but neither adds it to a tab nor registers it
        /// with the file controller; placing it is left to the caller.
        /// </summary>
        public LiveSectionView CreateNewLiveSectionView(DTMView parentView, ModelSet modelSet = null)
        {
            LiveSectionView view = new LiveSectionView(parentView);
            view.Dock = DockStyle.Fill;
            view.ViewContainer = this;
            // Ensures modelSet[0] exists for LoadForegroundModel. A caller's empty set gets the
            // new model inserted into it, so the caller sees the change.
            if(modelSet == null || modelSet == null || modelSet.Count == 0)
            {
                if (modelSet == null) { modelSet = new ModelSet(); }
                modelSet.Insert(0, Program.FileController.CreateNewModel());
            }
            view.GetCurrentSectionScene().ModelList = modelSet;
            view.Initialize();

            view.LoadForegroundModel(modelSet[0]);
            return view;
        }

        /// <summary>
        /// Unlike the section view, an empty set from the caller is replaced by a fresh set here
        /// rather than filled, so the caller's set stays empty.
        /// </summary>
        public BasicView CreateNewBasicView(ModelSet modelSet = null)
        {
            BasicView view = new BasicView();
            view.Dock = DockStyle.Fill;
            view.ViewContainer = this;
            if (modelSet == null || modelSet == null || modelSet.Count == 0)
            {
                modelSet = new ModelSet();
                modelSet.Add(Program.FileController.CreateNewModel());
            }
            view.GetCurrentBasicScene().ModelList = modelSet;
            view.Initialize();

            view.LoadForegroundModel(modelSet[0]);
            return view;
        }

        /// <summary>
        /// Adds a tab with a PointCloudView and registers the view, but adds no model file to the
        /// controller.
        /// </summary>
        public PointCloudView CreateNewPointCloudView()
        {
            PointCloudView newTab = new PointCloudView();
            newTab.Dock = DockStyle.Fill;
            newTab.ViewContainer = this;
            Controls.BELMETOTabPage page = new Controls.BELMETOTabPage();
            page.Controls.Add(newTab);
            page.Text = Program.Language["MW_0057"];
            this.TabControlMain.TabPages.Add(page);
            Program.FileController.AddView(newTab);

            // initialize and empty point cloud is added
            newTab.Initialize();

            this.TabControlMain.SelectedIndex = this.TabControlMain.TabPages.Count - 1;
            return newTab;
        }

        /// <summary>
        /// Brings the window holding the view to the front without changing the selected tab. Views
        /// with no container are ignored, and a view in this window counts only when its parent is
        /// a TabPage.
        /// </summary>
        public void MakeViewActive(View view)
        {
            if (view.ViewContainer == null) { return; }

            if (view.ViewContainer == this)   // active view is in this window
            {
                TabPage tab = ((Control)view).Parent as TabPage;
                if (tab != null) { Activate(); }
            }
            else                            // active view is in another window
            {
                view.ViewContainer?.Activate();
            }
        }

        /// <summary>
        /// Acts only on views owned by this window. For a DTMView the foreground model is removed
        /// from the file controller first, with removeFromAll passed through. The view's tab is
        /// then removed, and the view is dropped from the controller before the model list is
        /// refreshed.
        /// </summary>
        public void RemoveView(View view, bool removeFromAll = false)
        {
            if (view.ViewContainer == null) { return; }

            if (view.ViewContainer == this)
            {
                if (view is DTMView)
                {
                    DTM model = (view as DTMView).GetForeGroundModel();
                    Program.FileController.RemoveFile(model, removeFromAll);
                }
                TabPage tab = ((Control)view).Parent as TabPage;
                if (tab != null)
                {
                    if (this.TabControlMain.TabPages.Contains(tab))
                    {
                        // Mono's TabControl fails to remove a tab that holds the focus (after an
                        // edit in the editing table, say), so the focus leaves it first.
                        if (tab.ContainsFocus) this.TabControlMain.Focus();
                        // Mono shows no page when the selected tab goes, so the tab that takes its
                        // place is selected first.
                        if (tab == this.TabControlMain.SelectedTab && this.TabControlMain.SelectedIndex < this.TabControlMain.TabCount - 1) this.TabControlMain.SelectedIndex++;
                        this.TabControlMain.TabPages.Remove(tab);
                    }
                    // Activate runs whenever the view's parent is a TabPage, even if that page was
                    // no longer in this tab control.
                    Activate();
                }
                // Runs even when the view had no tab page, so the controller's view list always
                // loses it.
                Program.FileController.RemoveView(view);
                Program.MainForm.PopulateModelList(null);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Only file drops get the Copy effect; any other data leaves the effect at None, so no
        /// drop follows.
        /// </summary>
        private void MainWindow_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void MainWindow_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped path is opened; dropping three files opens just the first.
            string[] dropped_paths = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (dropped_paths.Length == 0) { return; }
            Program.FileController.FileOpen(dropped_paths[0], null, null, null);
        }

        /// <summary>
        /// Only the selected tab's view is asked to close its file. If it refuses, the close is
        /// cancelled and nothing else changes. Otherwise the window is marked closed, background
        /// workers are cancelled and settings are saved, all under CloseLock.
        /// </summary>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            lock (this.CloseLock)
            {
                IFileControl control = this.CurrentView as IFileControl;
                if (control != null && !control.CloseFile())
                {
                    e.Cancel = true;
                    return;
                }
                this.IsClosed = true;
                WorkerPool.CancelWorkers();

                // save the settings
                ApplicationSettings.SaveSettings();
            }
        }

        /// <summary>
        /// A stored size that reaches the screen in either direction maximises the window. For
        /// example, a stored 1920 by 1000 on a 1920 by 1080 screen maximises because the widths are
        /// equal. Smaller stored sizes are applied as the client size.
        /// </summary>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            if (ApplicationSettings.Window.Width >= Screen.FromControl(this).Bounds.Width ||
                ApplicationSettings.Window.Height >= Screen.FromControl(this).Bounds.Height)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                this.ClientSize = new System.Drawing.Size(ApplicationSettings.Window.Width, ApplicationSettings.Window.Height);
            }
            this.CenterScreen();
            this.SetupTitle("");
            // The first tab is created here, after the window is sized, rather than in the
            // constructor.
            this.CreateNewDTMView();
        }

        #endregion

        #region Tabe control events
        /// <summary>
        /// On a right click, finds the tab whose label is under the pointer, selects it and shows a
        /// context menu for it. Any mouse button ends by giving focus to the tab control.
        /// </summary>
        private void TabControlMain_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {
                for (int i = 0; i < this.TabControlMain.TabPages.Count; i++)
                {
                    if (this.TabControlMain.GetTabRect(i).Contains(e.X, e.Y))
                    {
                        this.TabControlMain.SelectedIndex = i;

                        BELMETOTabPage selectedTab = (BELMETOTabPage)TabControlMain.TabPages[i];
                        ContextMenuStrip menu = new ContextMenuStrip();
                        menu.Renderer = new BELMETOToolStripRenderer();
                        ToolStripMenuItem moveToWindow = new ToolStripMenuItem((Program.Language["MW_0070"] + " (unstable)"));
                        // Moves the page's view into a separate ViewContainer window sized and
                        // placed like this one.
                        moveToWindow.Click += new EventHandler((object s, EventArgs args) =>
                        {
                            // we have to create a window here manually to ensure we don't accidentally pick up some weird pointer on exit
                            TabControlMain.TabPages.Remove(selectedTab);
                            View selectedView = ((BELMETOTabPage)selectedTab).Controls[0] as View;
                            // The view is taken from the page after the page leaves the tab
                            // control, and the page itself is not reused.
                            ViewContainer newForm = new ViewContainer(selectedView);
                            newForm.Size = this.Size;
                            newForm.Location = this.Location;
                            newForm.Text = selectedTab.Text;
                            newForm.ShowIcon = false;
                            newForm.Show();
                            // When the separate window closes, its current view comes back as a
                            // new selected tab titled with that window's text, and ownership
                            // returns to this window. A window with no current view brings nothing
                            // back.
                            newForm.FormClosed += new FormClosedEventHandler((object s2, FormClosedEventArgs args2) =>
                            {
                                if (newForm.CurrentView == null) { return; }

                                BELMETOTabPage newTab = new BELMETOTabPage();
                                newTab.Text = newForm.Text;
                                View moveView = newForm.CurrentView;
                                if (moveView == null) { return; }
                                newTab.Controls.Add(moveView);
                                moveView.ViewContainer = this;
                                TabControlMain.TabPages.Add(newTab);
                                TabControlMain.SelectTab(newTab);
                            });
                        });
                        menu.Items.Add(moveToWindow);

                        // Only offered when more than one tab exists, so the menu never closes the
                        // last tab. The tab was selected above, so MainForm's current view is that
                        // tab's view.
                        if (this.TabControlMain.TabPages.Count > 1)
                        {
                            ToolStripMenuItem closeTab = new ToolStripMenuItem("Close Tab");
                            closeTab.Click += new EventHandler((object s, EventArgs args) =>
                            {
                                Program.MainForm.RemoveView(Program.MainForm.CurrentView, true);
                            });
                            menu.Items.Add(closeTab);
                        }

                        ToolStripMenuItem reloadModels = new ToolStripMenuItem("Reload File");
                        // Reloading applies only when the selected view is a DTMView; other view
                        // types ignore the click.
                        reloadModels.Click += new EventHandler((object s, EventArgs args) =>
                        {
                            if(this.CurrentView is DTMView)
                            {
                                DTMView dtmView = this.CurrentView as DTMView;
                                Program.FileController.ReloadFile(dtmView);
                            }
                        });
                        menu.Items.Add(reloadModels);

                        menu.Show(Cursor.Position);

                        // Adds the item for opening the model's folder.
                        if (this.TabControlMain.TabPages.Count >= 1)
                        {
                            ToolStripMenuItem loadFileLocation = new ToolStripMenuItem("Open File Location");
                            loadFileLocation.Click += new EventHandler((object s, EventArgs args) =>
                            {
                                DTMView view = this.CurrentView as DTMView;
                                // The folder is opened only for a model whose file exists on disk:
                                // by Explorer on Windows, elsewhere by the desktop's folder opener
                                // (there is no explorer program there). The folder path is quoted
                                // so that spaces survive as one argument.
                                if (view != null &&
                                    view.ForegroundModel != null &&
                                    view.ForegroundModel.FilePath != null &&
                                    view.ForegroundModel.FilePath != "" &&
                                    System.IO.File.Exists(view.ForegroundModel.FilePath))
                                {
                                    System.Diagnostics.Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT ? "explorer" : "xdg-open", "\"" + System.IO.Path.GetDirectoryName(view.ForegroundModel.FilePath) + "\"");
                                }
                            });
                            menu.Items.Add(loadFileLocation);
                        }
                    }
                }
            }
            TabControlMain.Select();    // focus on tab label instead of control
        }

        private void TabControlMain_MouseClick(object sender, MouseEventArgs e)
        {
        }
        #endregion

        #region Buffer and Dictionary Control
        /// <summary>
        /// Uploads vertices (x, y, z) and colours (r, g, b, or r, g, b, a with hasAlpha) into
        /// vertex buffers of the scene's context and keeps them in buffers under name, as
        /// { vertex array, vertex buffer, colour buffer, vertex count }. An entry already under
        /// that name is released first. A scene without a window has no context and gets nothing.
        /// </summary>
        public void LoadBufferToDictionary(Scene s, Dictionary<string, List<object>> buffers, string name, float[] vertices, float[] colors, bool hasAlpha = false)
        {
            // With a null scene, dictionary or name nothing happens, not even removal of an old
            // entry.
            if (s == null || buffers == null || name == null) { return; }
            // GL work runs on the UI thread, which owns the scenes' contexts.
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI-thread call finishes, so the entry exists when this
                // returns.
                this.Invoke(new MethodInvoker(() => { LoadBufferToDictionary(s, buffers, name, vertices, colors, hasAlpha); }));
                return;
            }

            // The old entry is released before the null check, so passing null vertices simply
            // removes any entry under name.
            UnloadBufferFromDictionary(s, buffers, name);
            if (vertices == null || !s.IsHandleCreated) { return; }

            lock (this.DrawLock)
            {
                try
                {
                    // The scene's context must be current, or the buffers would be created in
                    // whichever context happens to be current.
                    s.OpenGL.MakeCurrent();
                    SharpGL.VertexBuffers.VertexBufferArray vertexArray = new SharpGL.VertexBuffers.VertexBufferArray();
                    vertexArray.Create(s.OpenGL);
                    vertexArray.Bind(s.OpenGL);

                    SharpGL.VertexBuffers.VertexBuffer vertexBuffer = new SharpGL.VertexBuffers.VertexBuffer();
                    vertexBuffer.Create(s.OpenGL);
                    vertexBuffer.Bind(s.OpenGL);
                    // Positions go to attribute 0 as three floats per vertex.
                    vertexBuffer.SetData(s.OpenGL, 0, vertices, false, 3);

                    SharpGL.VertexBuffers.VertexBuffer colorBuffer = null;
                    if (colors != null && colors.Length > 0)
                    {
                        colorBuffer = new SharpGL.VertexBuffers.VertexBuffer();
                        colorBuffer.Create(s.OpenGL);
                        colorBuffer.Bind(s.OpenGL);
                        // Colours go to attribute 1 with four components when hasAlpha is set,
                        // otherwise three.
                        colorBuffer.SetData(s.OpenGL, 1, colors, false, hasAlpha ? 4 : 3);
                    }
                    vertexArray.Unbind(s.OpenGL);

                    // The count is in vertices, not floats: 30 floats store 10. When a GL call
                    // throws, nothing is stored under name.
                    buffers[name] = new List<object> { vertexArray, vertexBuffer, colorBuffer, vertices.Length / 3 };
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Releases the GL objects kept under name and removes the entry. The entry is removed
        /// even when the context is gone, so loops that unload until the dictionary is empty end.
        /// </summary>
        public void UnloadBufferFromDictionary(Scene s, Dictionary<string, List<object>> buffers, string name)
        {
            if (buffers == null || name == null) { return; }
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { UnloadBufferFromDictionary(s, buffers, name); }));
                return;
            }

            List<object> buffer;
            // The entry is removed before any GL work, so it goes even if the scene has no handle
            // or deletion fails.
            if (!buffers.TryGetValue(name, out buffer)) { return; }
            buffers.Remove(name);

            if (s == null || buffer == null || !s.IsHandleCreated) { return; }
            lock (this.DrawLock)
            {
                try
                {
                    // Buffers are deleted before the vertex array, in the scene's own context,
                    // while DrawLock is held.
                    s.OpenGL.MakeCurrent();
                    (buffer.ElementAtOrDefault(1) as SharpGL.VertexBuffers.VertexBuffer)?.Delete(s.OpenGL);
                    (buffer.ElementAtOrDefault(2) as SharpGL.VertexBuffers.VertexBuffer)?.Delete(s.OpenGL);
                    (buffer.ElementAtOrDefault(0) as SharpGL.VertexBuffers.VertexBufferArray)?.Delete(s.OpenGL);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Replaces the vertices and/or the colours of the entry under name (a flag chooses which
        /// array is taken). Without an entry, one is loaded from the arrays given.
        /// </summary>
        public void UpdateBufferInDictionary(Scene s, Dictionary<string, List<object>> buffers, string name, float[] vertices = null, bool updateVertices = false, float[] colors = null, bool updateColors = false, bool hasAlpha = false)
        {
            if (s == null || buffers == null || name == null) { return; }
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { UpdateBufferInDictionary(s, buffers, name, vertices, updateVertices, colors, updateColors, hasAlpha); }));
                return;
            }

            List<object> buffer;
            // Missing, null or short entries are treated as absent. A fresh load happens only when
            // vertices are being updated, so a colour-only update without an entry does nothing.
            if (!buffers.TryGetValue(name, out buffer) || buffer == null || buffer.Count < 4)
            {
                if (updateVertices && vertices != null)
                {
                    LoadBufferToDictionary(s, buffers, name, vertices, updateColors ? colors : null, hasAlpha);
                }
                return;
            }
            // An existing entry is left untouched while the scene has no handle.
            if (!s.IsHandleCreated) { return; }

            lock (this.DrawLock)
            {
                try
                {
                    s.OpenGL.MakeCurrent();
                    SharpGL.VertexBuffers.VertexBufferArray vertexArray = buffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                    if (vertexArray == null) { return; }
                    vertexArray.Bind(s.OpenGL);
                    // Rebinding the vertex array first keeps the attribute setup inside it.
                    if (updateVertices && vertices != null && buffer[1] is SharpGL.VertexBuffers.VertexBuffer vertexBuffer)
                    {
                        vertexBuffer.Bind(s.OpenGL);
                        vertexBuffer.SetData(s.OpenGL, 0, vertices, false, 3);
                        // The stored count follows the new data, for example 12 floats become 4
                        // vertices.
                        buffer[3] = vertices.Length / 3;
                    }
                    if (updateColors && colors != null)
                    {
                        SharpGL.VertexBuffers.VertexBuffer colorBuffer = buffer[2] as SharpGL.VertexBuffers.VertexBuffer;
                        // An entry loaded without colours gets its colour buffer created here and
                        // stored at index 2.
                        if (colorBuffer == null)
                        {
                            colorBuffer = new SharpGL.VertexBuffers.VertexBuffer();
                            colorBuffer.Create(s.OpenGL);
                            buffer[2] = colorBuffer;
                        }
                        colorBuffer.Bind(s.OpenGL);
                        // hasAlpha must match the layout of colors, since it sets four or three
                        // components per vertex.
                        colorBuffer.SetData(s.OpenGL, 1, colors, false, hasAlpha ? 4 : 3);
                    }
                    vertexArray.Unbind(s.OpenGL);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region Using New VertexBufferStore

        /// <summary>
        /// Creates the position and optional colour buffers in VertexBufferStore's context rather
        /// than in any scene's. The buffer names are stored in renderItem along with counts, and
        /// the item's Type records how colours were given.
        /// </summary>
        public void CreateSharedRenderItem(SharedRenderItem renderItem, List<int> counts, float[] vertices, float[] colors = null)
        {
            // Null colours are allowed; a null item, counts list or vertex array does nothing.
            if (renderItem == null || counts == null || vertices == null) { return; }
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { CreateSharedRenderItem(renderItem, counts, vertices, colors); }));
                return;
            }


            try
            {
                lock (this.DrawLock)
                {
                    this.VertexBufferStore.MakeCurrent();

                    // create and load vbo to vertex buffer store
                    uint[] vbo = new uint[1];
                    // Unbinding the vertex array first ensures buffer binding changes no vertex
                    // array's state.
                    GL.BindVertexArray(0);
                    GL.GenBuffers(1, vbo);
                    renderItem.VboXyz = vbo[0];
                    GL.BindBuffer(BufferTarget.ArrayBuffer, renderItem.VboXyz);
                    // Sizes are in bytes: 9 floats take 36.
                    GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(vertices.Length * sizeof(float)), vertices, BufferUsageHint.StaticDraw);

                    // determine what type of buffer data is being provided
                    if (colors == null)
                    {
                        renderItem.Type = VertexBufferType.XYZ;
                    }
                    else if (vertices.Length == colors.Length)
                    {
                        renderItem.Type = VertexBufferType.XYZRGB;
                    }
                    else if ((vertices.Length / 3) == (colors.Length / 4))
                    {
                        renderItem.Type = VertexBufferType.XYZRGBA;
                    }
                    else
                    {
                        renderItem.Type = VertexBufferType.XYZ;
                    }

                    // Only typed items get a colour buffer; VboRgba is not assigned for XYZ items.
                    if (renderItem.Type == VertexBufferType.XYZRGB || renderItem.Type == VertexBufferType.XYZRGBA)
                    {
                        // create and load rgba buffer
                        vbo = new uint[1];
                        GL.GenBuffers(1, vbo);
                        renderItem.VboRgba = vbo[0];
                        GL.BindBuffer(BufferTarget.ArrayBuffer, renderItem.VboRgba);
                        GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(colors.Length * sizeof(float)), colors, BufferUsageHint.StaticDraw);
                    }
                    GL.BindVertexArray(0);
                    // The counts list is stored as given, not copied.
                    renderItem.Count = counts;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// First has the scenes listed in VaoList delete their vertex arrays for this item, then
        /// deletes both buffers in VertexBufferStore's context, where they were created.
        /// </summary>
        public void DeleteSharedRenderItem(SharedRenderItem renderItem)
        {
            if(renderItem == null) { return; }

            // remove buffer from all vertex array objects
            if(renderItem.VaoList != null)
            {
                for (int i = 0; i < renderItem.VaoList.Keys.Count;)
                {
                    BELMETOScene key = renderItem.VaoList.Keys.ElementAt(i) as BELMETOScene;
                    if (key != null)
                    {
                        key.DeleteSharedVertexArray(renderItem);
                    }
                }
            }

            // Only the buffer deletion is marshalled to the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { DeleteSharedRenderItem(renderItem); }));
                return;
            }


            try
            {
                lock (this.DrawLock)
                {
                    // Deleting a zero buffer name is ignored by OpenGL, so items without a colour
                    // buffer pass through.
                    this.VertexBufferStore.MakeCurrent();

                    // remove buffers
                    GL.DeleteBuffers(2, new uint[] { renderItem.VboXyz, renderItem.VboRgba });
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer container when it exists, then the base window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the form's base size and DPI scaling and wires the FormClosing and Load handlers.
        /// The base size here is replaced on Load by the stored settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1065, 450);
            this.Name = "MainWindow";
            this.ShowIcon = false;
            this.Text = "MainWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
