/*
 * Hosts one view in a panel under two menu strips and a status strip, and at startup gates the
 * program on a TurboActivate license check. The parameterless constructor builds the controls,
 * asks TurboActivate whether the installation is genuine, may show a re-verification dialog, and
 * exits the process on failure. It then shows trial info, fills text, menus and the model list,
 * and finally wires the combo box events. The second constructor runs no license check. It docks a
 * given view into the panel and adds a label before the last item of each menu strip. Both
 * constructors call InitializeComponent first, because every later step touches the controls it
 * creates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BELRORO.Views
{
    public partial class ViewContainer : Form, ISetup
    {
        /// <summary>
        /// TA_SYSTEM and TA_VERIFIED_TRIAL are combined with a bitwise OR, so both options travel
        /// in a single flag value.
        /// </summary>
        private readonly wyDay.TurboActivate.TA_Flags trialFlags = wyDay.TurboActivate.TA_Flags.TA_SYSTEM | wyDay.TurboActivate.TA_Flags.TA_VERIFIED_TRIAL;

        /// <summary>
        /// Assigned only in the parameterless constructor, so it stays null when the form is built
        /// through the constructor that takes a view.
        /// </summary>
        private readonly wyDay.TurboActivate.TurboActivate ta;
        /// <summary>
        /// Starts false. It becomes true when IsGenuine returns one of three accepted results or
        /// the re-verify dialog returns OK, and its negation is passed to ShowTrial.
        /// </summary>
        private bool isGenuine;

        // variables to determine if re-verify needed
        private const uint DaysBetweenChecks = 14;
        /// <summary>
        /// Passed together with DaysBetweenChecks, in that order, to both IsGenuine and
        /// ReVerifyNow, so the first check and the re-verification use the same day counts.
        /// </summary>
        private const uint GracePeriodLength = 14;

        #region variabili

        /// <summary>
        /// The view constructor sets this and points the view's ViewContainer back at this form, so
        /// the view and its host reference each other.
        /// </summary>
        public virtual View CurrentView { get; set; }
        private System.ComponentModel.IContainer components;
        private StatusStrip StatusMain;
        /// <summary>
        /// Internal so the hosted view is reachable from the assembly; the view constructor adds
        /// the current view here as a fill-docked child.
        /// </summary>
        internal System.Windows.Forms.Panel ViewPanel;
        private ToolStripMenuItem MenuPCFile;
        private ToolStripMenuItem MenuPCNew;
        private ToolStripMenuItem MenuPCOpen;
        private ToolStripMenuItem MenuPCSave;
        private ToolStripMenuItem MenuPCRecent;
        private ToolStripMenuItem MenuPCClose;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem MenuPCImport;
        private ToolStripMenuItem MenuPCImportPointCloud;
        private ToolStripMenuItem MenuPCMerge;
        private ToolStripMenuItem MenuPCMergePointCloud;
        private ToolStripMenuItem MenuPCExport;
        private ToolStripMenuItem MenuPCExportGPF;
        private ToolStripMenuItem MenuPCExportGeoRefImage;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MenuPCLoadUserData;
        private ToolStripMenuItem MenuPCClearUserData;
        private ToolStripMenuItem MenuPCSaveUserData;
        private ToolStripMenuItem MenuPCSaveUserDataAs;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem MenuPCExit;
        private ToolStripMenuItem MenuPCEdit;
        private ToolStripMenuItem MenuPCSelect;
        private ToolStripMenuItem MenuPCSelectAll;
        private ToolStripMenuItem MenuPCDeselectAll;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem MenuPCSelectPoint;
        private ToolStripMenuItem MenuPCSelectByPolygon;
        private ToolStripMenuItem MenuPCDeselectByPolygon;
        private ToolStripMenuItem MenuPCFilter;
        private ToolStripMenuItem MenuPCAddFilter;
        private ToolStripMenuItem MenuPCRemoveFilter;
        private ToolStripMenuItem MenuPCPoints;
        private ToolStripMenuItem MenuPCAddPoint;
        private ToolStripMenuItem MenuPCDragPoints;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem MenuPCRemoveAllPoints;
        private ToolStripMenuItem MenuPCDeletePoint;
        private ToolStripMenuItem MenuPCLines;
        private ToolStripMenuItem MenuPCAddLine;
        private ToolStripMenuItem MenuPCInsertPointOnLine;
        private ToolStripMenuItem MenuPCDragLinePoints;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem MenuPCRemoveAllLines;
        private ToolStripMenuItem MenuPCDeleteLinePoint;
        private ToolStripMenuItem MenuPCDeleteLine;
        private ToolStripMenuItem MenuPCDisplay;
        private ToolStripMenuItem MenuPCRedraw;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem MenuPCZoomWindow;
        private ToolStripMenuItem MenuPCZoomRealTime;
        private ToolStripMenuItem MenuPCZoomExtents;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem MenuPCPan;
        private ToolStripMenuItem MenuPCRotate;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem MenuPCCenterOnChainageAndOffset;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem MenuPCFeatureFile;
        private ToolStripMenuItem MenuPCView;
        private ToolStripMenuItem MenuPCOriginalScene;
        private ToolStripMenuItem MenuPCOriLines;
        private ToolStripMenuItem MenuPCOriPoints;
        private ToolStripMenuItem MenuPCOriPointCloud;
        private ToolStripMenuItem MenuPCOriString;
        private ToolStripMenuItem MenuPCOriSelection;
        private ToolStripMenuItem MenuPCOriDeselection;
        private ToolStripMenuItem MenuPCOriShape;
        private ToolStripMenuItem MenuPCOriSection;
        private ToolStripMenuItem MenuPCSelectionScene;
        private ToolStripMenuItem MenuPCSelLines;
        private ToolStripMenuItem MenuPCSelPoints;
        private ToolStripMenuItem MenuPCSelPointCloud;
        private ToolStripMenuItem MenuPCSelString;
        private ToolStripMenuItem MenuPCSelSelection;
        private ToolStripMenuItem MenuPCSelDeselection;
        private ToolStripMenuItem MenuPCSelShape;
        private ToolStripMenuItem MenuPCSelSection;
        private ToolStripMenuItem MenuPCModel;
        private ToolStripMenuItem MenuPCTakeSections;
        private ToolStripMenuItem MenuPCTunnel;
        private ToolStripMenuItem MenuPCTunnelSettings;
        private ToolStripMenuItem MenuPCEditShapes;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem MenuPCChainages;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem MenuPCPrintSection;
        private ToolStripMenuItem MenuPCExportTunnel;
        private ToolStripMenuItem MenuPCPrintOverbreak;
        private ToolStripMenuItem MenuPCPrintDepartures;
        private ToolStripMenuItem MenuPCSettings;
        private ToolStripMenuItem MenuPCOptions;
        private ToolStripMenuItem MenuPCHelp;
        private ToolStripMenuItem MenuPCContents;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem MenuPCShowFolder;
        private ToolStripMenuItem MenuPCInstallationFolder;
        private ToolStripMenuItem MenuPCProjectFolder;
        private ToolStripMenuItem MenuPCSupportFolder;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem MenuPCAbout;
        private ToolStripMenuItem MenuDTMFile;
        private ToolStripMenuItem MenuDTMNew;
        private ToolStripMenuItem MenuDTMOpen;
        private ToolStripMenuItem MenuDTMOpenDTM;
        private ToolStripMenuItem MenuDTMOpenPC;
        private ToolStripMenuItem MenuDTMSave;
        private ToolStripMenuItem MenuDTMSaveAs;
        private ToolStripMenuItem MenuDTMRecent;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem MenuDTMImport;
        private ToolStripMenuItem MenuDTMImportLandXML;
        private ToolStripMenuItem MenuDTMImportDXF;
        private ToolStripMenuItem MenuDTMExport;
        private ToolStripMenuItem MenuDTMExportLandXML;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem MenuDTMExit;
        private ToolStripMenuItem MenuDTMEdit;
        private ToolStripMenuItem MenuDTMSelect;
        private ToolStripMenuItem MenuDTMSelectAll;
        private ToolStripMenuItem MenuDTMDeselectAll;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem MenuDTMSelectByPolygon;
        private ToolStripMenuItem MenuDTMDisplay;
        private ToolStripMenuItem MenuDTMRedraw;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem MenuDTMZoomExtents;
        private ToolStripMenuItem MenuDTMView;
        private ToolStripMenuItem MenuDTMEditingTable;
        private ToolStripMenuItem MenuDTMModelInfoWindow;
        private ToolStripMenuItem MenuDTMHelp;
        private ToolStripMenuItem MenuDTMContents;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem MenuDTMShowFolder;
        private ToolStripMenuItem MenuDTMInstallationFolder;
        private ToolStripMenuItem MenuDTMProjectFolder;
        private ToolStripMenuItem MenuDTMSupportFolder;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem MenuDTMAbout;
        private ToolStripStatusLabel StatusWarningImage;
        private ToolStripStatusLabel StatusWarningLabel;
        private ToolStripStatusLabel StatusChOff;
        private ToolStripStatusLabel StatusEastNorth;
        private ToolStripStatusLabel StatusProgressLabel;
        private ToolStripProgressBar StatusProgressBar;
        private ToolStripMenuItem MenuPCOpenDTM;
        private ToolStripMenuItem MenuPCOpenPC;
        private ToolStripMenuItem MenuPCLoad;
        private ToolStripMenuItem MenuPCLoadBackgroundModel;
        private ToolStripMenuItem MenuDTMSettings;
        private ToolStripMenuItem MenuDTMOptions;
        internal BELRORO.Controls.BELMETOTabControl TabControlMain;
        /// <summary>
        /// Its DropDown and SelectedIndexChanged handlers are attached only in the parameterless
        /// constructor.
        /// </summary>
        internal BELRORO.Controls.BELMETOToolStripComboBox MenuDTMComboString;
        internal BELRORO.Controls.BELMETOToolStripComboBox MenuPCComboString;
        /// <summary>
        /// The view constructor inserts a label just before the last item of this strip, so this
        /// strip must already hold at least one item at that point.
        /// </summary>
        internal MenuStrip MenuPC;
        internal MenuStrip MenuDTM;
        private ToolStripMenuItem MenuDTMImportPointCloud;
        private ToolStripMenuItem MenuPCImportLandXML;
        private ToolStripMenuItem MenuPCImportGENIO;
        private ToolStripMenuItem MenuDTMImportGENIO;
        private ToolStripMenuItem MenuDTMStringList;
        private ToolStripMenuItem eSRIShapeToolStripMenuItem;
        private ToolStripMenuItem MenuTBMContol;
        private ToolStripMenuItem MENU_DTM_ImportASC;
        private ToolStripMenuItem MenuDTMExportLandDXF;
        private ToolStripMenuItem MENU_DTM_ImportDXF;
        /// <summary>
        /// Its SelectedIndexChanged handler is attached only in the parameterless constructor,
        /// after the model list has been populated.
        /// </summary>
        internal BELRORO.Controls.BELMETOToolStripComboBox backgroundModelList;
        private ToolStripMenuItem mnuActDeact;
        private ToolStripMenuItem MenuTrial;
        private ToolStripMenuItem extendTrialToolStripMenuItem1;
        private ToolStripMenuItem buyFullLicenseToolStripMenuItem;
        private ToolStripMenuItem MenuDTMExportMX;
        private ToolStripMenuItem MenuDTMImportASCII;
        private ToolStripMenuItem gPFToolStripMenuItem;
        private ToolStripMenuItem gPFToolStripMenuItem1;
        private ToolStripMenuItem projectManagerToolStripMenuItem1;
        private ToolStripMenuItem lineFeaturesManagerToolStripMenuItem;
        private ToolStripMenuItem cSVToolStripMenuItem;
        private ToolStripMenuItem tSVToolStripMenuItem;

        #endregion variabili

        #region Initialize

        /// <summary>
        /// Constructor for program startup.
        /// </summary>
        public ViewContainer()
        {
            // This must run first: the license dialog below uses this form as its owner, and the
            // setup calls after the license block touch the menu and combo controls.
            this.InitializeComponent();
            #region turboactivate
            // Only TurboActivateException is caught here; it produces a message and exit code 1,
            // while any other exception type propagates out of the constructor.
            try
            {
                // Creating the object inside the try means any TurboActivateException raised while
                // creating it lands in the catch below.
                ta = new wyDay.TurboActivate.TurboActivate("YOUR-TURBOACTIVATE-VERSION-GUID", null);
                // The handler is attached right after creation, before any license check runs on
                // the object.
                ta.TrialChange += trialChange;

                // check if the app genuine
                // 0 - IsGenuineResult.Genuine - we can use the application here
                var result = ta.IsGenuine(DaysBetweenChecks, GracePeriodLength, true, false);

                // Three results count as usable. For example, a result of InternetError sets
                // isGenuine to true, so an offline machine keeps running with no dialog, just as
                // it would with Genuine or GenuineFeaturesChanged.
                isGenuine = result == wyDay.TurboActivate.IsGenuineResult.Genuine ||
                result == wyDay.TurboActivate.IsGenuineResult.GenuineFeaturesChanged ||
                result == wyDay.TurboActivate.IsGenuineResult.InternetError;

                // Re-verification is attempted only when the check failed but the product still
                // reports as activated; a non-activated copy skips this and falls through to
                // ShowTrial(true).
                if (isGenuine == false && ta.IsActivated() == true)
                {
                    // means that we need to re-verify to see if we're trial/activated
                    ReVerifyNow reVerify = new ReVerifyNow(ta, DaysBetweenChecks, GracePeriodLength);

                    // The dialog is modal with this form as owner, so the constructor blocks until
                    // it closes.
                    DialogResult dlg = reVerify.ShowDialog(this);
                    // There are three outcomes. OK marks the copy genuine. Any other result with
                    // noLongerActivated false exits the process. Any other result with
                    // noLongerActivated true continues with isGenuine still false, so the form
                    // opens in trial mode.
                    if (dlg == DialogResult.OK)
                    {
                        // yes, we have a license
                        isGenuine = true;
                    }
                    else if (reVerify.noLongerActivated == false)
                    {
                        // the ReVerifyNow check said we're not genuine (probably no internet)
                        Environment.Exit(1);
                        // Environment.Exit terminates the process; the return keeps the
                        // constructor's flow from reaching the code below if execution ever got
                        // past it.
                        return;
                    }
                }
            }
            catch (wyDay.TurboActivate.TurboActivateException e)
            {
                // the VAK wasn't found or some other error occured
                MessageBox.Show("Failed to check if activated: " + e.Message);
                // The message box is modal, so the user sees the error text before the process
                // ends with exit code 1.
                Environment.Exit(1);
                return;
            }

            // show trial information in the about window (title, buy button, etc)
            ShowTrial(!isGenuine);
            #endregion turboactivate

            // The setup runs in a fixed order: text, then menus, then the model list. The combo
            // handlers are attached only afterwards, so any selection change made during the first
            // fill of the lists does not reach them.
            SetupText();
            SetupMenu();
            PopulateModelList(null);
            // The view constructor attaches none of these three handlers, so combo box changes in
            // a form built that way reach no handler from this class.
            MenuDTMComboString.BELMETOComboBoxControl.DropDown += ComboString_DropDown;
            MenuDTMComboString.BELMETOComboBoxControl.SelectedIndexChanged += ComboString_SelectedIndexChanged;
            backgroundModelList.BELMETOComboBoxControl.SelectedIndexChanged += backgroundModelList_SelectedIndexChanged;
        }

        /// <summary>
        /// Constructor for windows that need to be called directly, such as Select Window.
        /// </summary>
        /// <param name="view">The view that should be put in the container, for example Select Window.</param>
        public ViewContainer(View view)
        {
            // No license check runs on this path: ta stays null, isGenuine stays false, and
            // ShowTrial is never called.
            InitializeComponent();
            CurrentView = view;
            CurrentView.ViewContainer = this;
            // Docking fills the panel with the view; it is set before the view is added, so the
            // view takes the panel's full area as soon as it joins the panel's Controls.
            CurrentView.Dock = DockStyle.Fill;
            ViewPanel.Controls.Add(CurrentView);
            // Inserting at Count - 1 places the label before the strip's last existing item. With
            // 5 items, the label goes to index 4 and the former last item moves to index 5. The
            // label text is the language entry plus a colon, and the padding is 12 on the left and
            // top and 0 on the right and bottom.
            MenuDTM.Items.Insert(MenuDTM.Items.Count - 1, new ToolStripLabel(Program.Language["MW_0043"] + ":")
            {
                Padding = new Padding(12, 12, 0, 0)
            });
            // A separate label instance is created for this strip, since a ToolStripItem can
            // belong to only one strip at a time.
            MenuPC.Items.Insert(MenuPC.Items.Count - 1, new ToolStripLabel(Program.Language["MW_0043"] + ":")
            {
                Padding = new Padding(12, 12, 0, 0)
            });
            // These are the same three setup calls as in the startup constructor, run after the
            // view and labels are in place.
            SetupText();
            SetupMenu();
            PopulateModelList(null);
        }

        #endregion Initialize
    }
}
