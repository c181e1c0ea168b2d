/*
 * Defines the default display settings dialog, a WinForms form declared partly here, with its page
 * controls, a set of public flags, cached localized option labels and a little per-dialog working
 * state. Construction builds the controls first, gives the grid's right-click menu a custom
 * renderer and hides the title-bar control box. It then records the settings mode and the owning
 * view before SetupText and SetupMenu run, and finally asks the page tree for focus. The
 * window-creation parameters are overridden so the form and its children paint composited. Nothing
 * in this part assigns the public Update and Redraw flags, so they start false and any code
 * holding the form can read or set them.
 */
using System.Drawing;
using System.Windows.Forms;
using BELRORO.Controls;
using BELMETO;
using BELMETO.Models;
using BELRORO.Services;
using BELRORO.Views;

namespace BELRORO.Forms
{
    public partial class DefaultDisplaySettings : Form, ISetup
    {
        #region BooleanVariables

        /// <summary>
        /// Public bool fields, not properties, so they start false and change with no notification
        /// or validation; a caller can read them after the dialog closes. The Update prefix covers
        /// settings values such as decimals, theme, language and indicator, and the Redraw prefix
        /// covers display elements.
        /// </summary>
        public bool UpdateDecimals;
        public bool UpdateTheme;
        public bool UpdateLanguage;
        public bool UpdateIndicator;
        public bool RedrawOri;
        public bool RedrawSel;
        public bool RedrawString;
        public bool RedrawLines;
        public bool RedrawPoints;
        public bool RedrawDriveThrough;
        public bool RedrawShape;
        /// <summary>
        /// Unqualified flag kept apart from the element-specific Redraw flags around it, so setting
        /// one of those does not set this one, and the reverse holds too.
        /// </summary>
        public bool Redraw;
        public bool RedrawShading;
        public bool UpdateShapeColor;
        public bool UpdateRailColor;
        public bool UpdateIntervalColor;
        /// <summary>
        /// Section flags for shape, best fit, points and closest point, followed by RedrawSection,
        /// which stays a separate field from each of them.
        /// </summary>
        public bool UpdateSectionShape;
        public bool UpdateSectionBestFit;
        public bool UpdateSectionPoints;
        public bool UpdateSectionClosestPoint;
        public bool RedrawSection;

        #endregion
        #region Strings

        /// <summary>
        /// Starts as an empty string rather than null, so string operations on it do not throw
        /// before a value is assigned.
        /// </summary>
        private string layerName = "";
        #endregion
        #region DoubleVariables

        /// <summary>
        /// Fill styles for the overbreak and underbreak shading, both typed by the BELMETO models
        /// enum; they take that enum's default until code assigns them.
        /// </summary>
        private BELMETO.Models.FillType overbreakType;
        private BELMETO.Models.FillType underbreakType;
        /// <summary>
        /// Colors paired with the fill types above; as Color is a struct, they hold Color.Empty
        /// until set.
        /// </summary>
        private Color overbreakColor;
        private Color underbreakColor;
        /// <summary>
        /// Working coordinates that start at 0.0 for each new dialog instance.
        /// </summary>
        private double x;
        private double y;
        /// <summary>
        /// Initialized to a fixed nonzero literal instead of the type default, so any code reading
        /// it before assignment gets that value and not zero.
        /// </summary>
        private double sweepAngle = 0.10471975511965977;
        /// <summary>
        /// Localized labels looked up by key from Program.Language while field initializers run,
        /// which is before the constructor body executes. Each label is captured once per dialog,
        /// so a language change made while the dialog is open does not alter these cached strings.
        /// </summary>
        private string light = Program.Language["DS_0027"];
        private string dark = Program.Language["DS_0028"];
        private string rgb = Program.Language["DS_0021"];
        private string heightMap = Program.Language["DS_0022"];
        private string grayscale = Program.Language["DS_0023"];
        /// <summary>
        /// Read with a key carrying a different prefix from the neighbouring keys, so it comes from
        /// another group of entries in the same language table.
        /// </summary>
        private string intensity = Program.Language["AI_0004"];
        private string clearance = Program.Language["DS_0024"];
        private string minMaxIntensity = Program.Language["DS_0056"];
        private string hidden = Program.Language["DS_0057"];
        private string incremental = Program.Language["DS_0025"];
        private string immediate = Program.Language["DS_0026"];
        /// <summary>
        /// Defaults to 0, the first row index, until a selection is recorded.
        /// </summary>
        private int lastSelectedRow;


        #endregion
        #region ObjectVariables

        /// <summary>
        /// Copied from the constructor's mode argument; the constructor's own comment says it tells
        /// whether a new project is being created.
        /// </summary>
        private SettingsMode settingsMode;
        /// <summary>
        /// Reference to the view passed in by the caller; the form stores it without copying, so it
        /// refers to the same View object.
        /// </summary>
        private BELRORO.Views.View parentView;
        #endregion
        #region ListVariables

        /// <summary>
        /// Created empty for each dialog instance, so colors added here are never shared between
        /// two open dialogs.
        /// </summary>
        private System.Collections.Generic.List<Color> intensityColors = new System.Collections.Generic.List<Color>();
        #endregion
        #region Controls

        /// <summary>
        /// Designer-style container field; like the control fields below it, it has no initializer
        /// and stays null until InitializeComponent runs.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;
        private BELMETOWizardTabControl tabControlSettings;
        private TabPage displayPage;
        private GroupBox groupDefaultSettings;
        private BELMETOComboBox comboLanguage;
        private Label LabelLanguage;
        private BELMETOComboBox comboTheme;
        private Label LabelTheme;
        private NumericUpDown numericDecimal;
        private Label LabelDecimalPlaces;
        private TabPage linePage;
        private GroupBox groupLinePoints;
        private NumericUpDown numericLinePointSize;
        private PictureBox pictureLinePointColor;
        private Label LabelLinePointsSize;
        private Label LabelLinePointsColor;
        private BELMETOCheckBox checkUseLineColor;
        private BELMETOCheckBox checkShowLinePoints;
        private TabPage pointPage;
        private GroupBox groupPointDefaults;
        private NumericUpDown numericPointSize;
        private Label LabelPointPointSize;
        private PictureBox picturePointColor;
        private Label LabelPointPointColor;
        private BELMETOCheckBox checkUseFeatureColor;
        private TabPage driveThroughPage;
        private GroupBox groupDriveThroughSettings;
        private TextBox entryChainageStepSize;
        private TextBox entryVerticalOffset;
        private TextBox entryHorizontalOffset;
        private Label LabelChainageStepSize;
        private Label LabelHorizontalOffset;
        private Label LabelVerticalOffset;
        private TabPage stringGraphicsPage;
        private GroupBox groupString;
        private PictureBox pictureStringColor;
        private Label LabelStringColor;
        private NumericUpDown numericStringThickness;
        private Label LabelStringThickness;
        private TableLayoutPanel tableDefaultSettings;
        private TableLayoutPanel tableString;
        private TableLayoutPanel tableLinePoints;
        private TableLayoutPanel tableLayoutPanel7;
        private TableLayoutPanel tablePointDefaults;
        private TableLayoutPanel tableLayoutPanel9;
        private TableLayoutPanel tableDriveThrough;
        private TabPage pointCloudPage;
        private GroupBox groupBoxPCSettings;
        private GroupBox groupSelectedPoints;
        private GroupBox groupOriginalPoints;
        private TabPage visualIndicatorPage;
        private TableLayoutPanel tableOri;
        private BELMETOComboBox comboOriPointColor;
        private PictureBox pictureOriBackgroundColor;
        private Label LabelOriBackgroundColor;
        private Label LabelOriPointColor;
        private Label LabelOriPointSize;
        private NumericUpDown numericOriPointSize;
        private TableLayoutPanel TableSel;
        private BELMETOComboBox comboSelPointColor;
        private PictureBox pictureSelBackgroundColor;
        private Label LabelSelBackgroundColor;
        private Label LabelSelPointColor;
        private Label LabelSelPointSize;
        private NumericUpDown numericSelPointSize;
        private TableLayoutPanel tablePCSettings;
        private Label LabelSnapPointTo;
        private BELMETOComboBox comboSnapPointTo;
        private GroupBox group2DView;
        private TableLayoutPanel table2DView;
        private Label Label2DIndicatorColor;
        private PictureBox picture2DIndicatorColor;
        private GroupBox group3DView;
        private TableLayoutPanel table3DView;
        private BELMETOCheckBox checkShowAxis;
        private TableLayoutPanel tableLayoutPanel1;
        private Label Label3DIndicatorColor;
        private PictureBox picture3DIndicatorColor;
        private Label Label3DIndicatorOpacity;
        private BELMETOComboBox combo3DIndicatorOpacity;
        private Label Label3DIndicatorSize;
        private TextBox entryIndicator3DSize;
        private BELMETOButton buttonReset;
        private GroupBox groupShapeColor;
        private TableLayoutPanel tableShapeColor;
        private Label LabelShapeColor;
        private Label LabelShapeOpacity;
        private Label LabelRailColor;
        private Label LabelIntervalColor;
        private PictureBox pictureShapeColor;
        private BELMETOComboBox comboShapeOpacity;
        private PictureBox pictureRailColor;
        private PictureBox pictureIntervalColor;
        private GroupBox groupShapeDisplay;
        private TableLayoutPanel tableShapeDisplay;
        private BELMETOCheckBox checkShowRails;
        private BELMETOCheckBox checkShowInterval;
        private TableLayoutPanel tableLayoutPanel2;
        private Label LabelChainageInterval;
        private TextBox entryChainageInterval;
        private Label Label2DIndicatorLineWidth;
        private NumericUpDown numeric2DIndicatorLineWidth;
        /// <summary>
        /// Tree used as the page navigator, and the control the constructor asks to take focus
        /// last.
        /// </summary>
        private BELMETOTreeView treeViewPages;
        private TabPage shapeControlPage;
        private TabPage bestFitPage;
        private TabPage overUnderbreakPage;
        private TabPage shapeDisplayPage;
        private TabPage sectionBoundsPage;
        private TabPage sectionDisplayPage;
        private GroupBox groupMultipleShapes;
        /// <summary>
        /// Grid of shape-control rows with a chainage text column and three combo-box columns
        /// declared further down; the right-click menu offers row insert and delete.
        /// </summary>
        private DataGridView dataGridShapeControl;
        private BELMETOButton buttonControlParams;
        private BELMETOButton buttonExportControl;
        private BELMETOButton buttonImportControl;
        private BELMETOButton buttonClearControl;
        private BELMETOButton buttonImportShape;
        private GroupBox groupBestFit;
        private TableLayoutPanel tableBestFit;
        private BELMETOCheckBox checkHoldVertical;
        private TableLayoutPanel tableLayoutPanel3;
        private Label LabelExcludeClearances;
        private TextBox entryExcludeClearances;
        private GroupBox groupTolerance;
        private TableLayoutPanel tableTolerance;
        private Label LabelToleranceThreshold;
        private Label LabelWithinTolerance;
        private Label LabelOutOfTolerance;
        private TextBox entryTolerance;
        private PictureBox pictureWithinTolerance;
        private PictureBox pictureOutOfTolerance;
        private GroupBox groupOverbreak;
        private TableLayoutPanel tableOverbreak;
        private BELMETOCheckBox checkDisplayOverbreak;
        private GroupBox groupUnderOverShape;
        private TableLayoutPanel tableUnderOverShape;
        private BELMETOCheckBox checkApplyCurveFitting;
        private TableLayoutPanel tableLayoutPanel4;
        private Label LabelStepSizeCalculation;
        private TextBox entryStepSizeCalculation;
        private TableLayoutPanel tableLayoutPanel6;
        private Label LabelOverbreakShading;
        private System.Windows.Forms.Panel panelOverbreakShading;
        private GroupBox groupUnderbreak;
        private TableLayoutPanel tableUnderbreak;
        private BELMETOCheckBox checkDisplayUnderbreak;
        private TableLayoutPanel tableLayoutPanel5;
        private Label LabelUnderbreakShading;
        private System.Windows.Forms.Panel panelUnderbreakShading;
        private GroupBox groupSectionBounds;
        private TableLayoutPanel tableSectionBounds;
        private BELMETOCheckBox checkPerpToLine;
        private BELMETOCheckBox checkLockToAlignment;
        private TableLayoutPanel tableLayoutPanel8;
        private Label LabelSectionLength;
        private Label LabelSectionSweepDistance;
        private Label LabelSectionBearing;
        private TextBox entrySectionLength;
        private TextBox entrySectionSweepDistance;
        private GroupBox groupSectionIncrements;
        private TableLayoutPanel tableLayoutPanel10;
        private Label LabelLengthIncrement;
        private Label LabelSweepIncrement;
        private Label LabelBearingIncrement;
        private TextBox entryLengthIncrement;
        private TextBox entrySweepIncrement;
        private TextBox entryBearingIncrement;
        private GroupBox groupSectionDisplay;
        private TableLayoutPanel tableSectionDisplay;
        private BELMETOCheckBox checkSectionShowBounds;
        private BELMETOCheckBox checkShowDirectionArrow;
        private TabPage sectionPointsPage;
        private GroupBox groupSectionPrint;
        private TableLayoutPanel tableSectionPrint;
        private BELMETOCheckBox checkSectionShowPlotArea;
        private GroupBox groupSectionPoints;
        private TableLayoutPanel tableSectionPoints;
        private TableLayoutPanel tableLayoutPanel11;
        private Label LabelSectionPointSize;
        private NumericUpDown numericSectionPointSize;
        private NumericUpDown numericSectionBearing;
        private BELMETOCheckBox checkSectionPointsUseOriginalColor;
        private TableLayoutPanel tableLayoutPanel12;
        private Label LabelSectionPointColor;
        private GroupBox groupSectionClosestPoint;
        private TableLayoutPanel tableSectionClosestPoint;
        private BELMETOCheckBox checkShowSectionClosestPoint;
        private TableLayoutPanel tableLayoutPanel13;
        private Label LabelSectionClosestPointSize;
        private NumericUpDown numericSectionClosestPointSize;
        private BELMETOCheckBox checkSectionClosestPointUseColor;
        private TableLayoutPanel tableLayoutPanel14;
        private Label LabelSectionClosestPointColor;
        private PictureBox pictureSectionPointColor;
        private TableLayoutPanel tableLayoutPanel15;
        private Label LabelSectionBackgroundColor;
        private PictureBox pictureSectionClosestPointColor;
        private PictureBox pictureSectionBackgroundColor;
        private Label LabelBestFitMethod;
        private BELMETOComboBox comboBestFitMethod;
        /// <summary>
        /// Typed column fields: chainage is free text, while design, dynamic and morph are chosen
        /// from combo lists.
        /// </summary>
        private DataGridViewTextBoxColumn colChainage;
        private DataGridViewComboBoxColumn colDesign;
        private DataGridViewComboBoxColumn colDynamic;
        private DataGridViewComboBoxColumn colMorph;
        private ToolTip displayTooltip;
        /// <summary>
        /// Two radio buttons switching between the single-shape and multiple-shape layouts, each
        /// with its own group box.
        /// </summary>
        private RadioButton radioMultipleShapes;
        private RadioButton radioSingleShape;
        private Label LabelShapeControlType;
        private GroupBox groupSingleShape;
        private TableLayoutPanel tableLayoutPanel16;
        private Label LabelDesign;
        private BELMETOComboBox comboDesignShape;
        private Label LabelDynamicProfile;
        private BELMETOComboBox comboDynamicProfile;
        private BELMETOButton buttonSingleImportShape;
        /// <summary>
        /// Context menu whose Renderer the constructor replaces after the controls are built; its
        /// two items insert and delete rows.
        /// </summary>
        private ContextMenuStrip dataGridRightClickMenuStrip;
        private ToolStripMenuItem ContextMenuInsertRow;
        private ToolStripMenuItem ContextMenuDeleteRow;
        private Label LabelSectionVtSweepDistance;
        private TextBox entrySectionVtSweepDistance;
        private BELMETOButton buttonSaveSettings;
        private TabPage intensityPage;
        private GroupBox groupIntensity;
        private TableLayoutPanel tableIntensitySettings;
        private Label LabelMinimumIntensity;
        private Label LabelMaximumIntensity;
        private TextBox entryMinimumIntensity;
        private TextBox entryMaximumIntensity;
        private Label LabelOutOfRange;
        private BELMETOComboBox comboOutOfRange;
        private GroupBox groupColorRange;
        private TableLayoutPanel tableLayoutPanel17;
        private TableLayoutPanel tableLayoutPanel18;
        private Label LabelNumColors;
        private BELMETOComboBox comboNumColors;
        /// <summary>
        /// Table meant to hold the intensity color controls; the number of colors is chosen through
        /// comboNumColors.
        /// </summary>
        private TableLayoutPanel tableIntensityColors;
        #endregion
        #region Properties

        /*
        * PROPERTY : CreateParams
        *
        * DESCRIPTION : 
        *  Enables composited painting of the form and its children to reduce flicker    
        *
        * RETURNS : CreateParams
        */
        protected override CreateParams CreateParams
        {
            // Read by WinForms when the window handle is created, so the extra style affects the
            // form from its first paint.
            get
            {
                // Starts from the base parameters so the style bits already chosen by Form are
                // kept.
                CreateParams createParams = base.CreateParams;
                // OR rather than assignment keeps every existing extended style and only adds the
                // composited-painting bit named in the comment above.
                createParams.ExStyle |= 0x02000000;
                return createParams;
            }
        }
        #endregion
        #region Constructors

        /*
        * FUNCTION : DefaultDisplaySettings(SettingsMode mode, View parentView)
        *
        * DESCRIPTION : 
        *  This function is the constructor for DefaultDisplaySetting that instantiates a copy of our class    
        *
        * PARAMETERS :
        *  SettingsMode mode       Indicates whether or not user is creating a new project  
        *  View parentView         A reference to the current view the user is using               
        *  
        * RETURNS : None 
        */
        public DefaultDisplaySettings(SettingsMode mode, BELRORO.Views.View parentView)
        {
            // Must come before any control access, since the control fields have no initializers
            // and stay null until this call sets them up; calling it later would throw
            // NullReferenceException on the next line.
            InitializeComponent();
            // A new renderer is assigned per dialog, so the menu is drawn with the BELMETO toolbar
            // renderer instead of the WinForms default.
            dataGridRightClickMenuStrip.Renderer = new BELMETOToolStripRenderer();
            // Setting ControlBox to false removes the title-bar system menu along with its close,
            // minimize and maximize buttons, so the dialog can only be left through its own
            // controls.
            ControlBox = false;
            // Mode and parent view are stored before SetupText and SetupMenu run, so both fields
            // already hold the caller's values if those methods use them.
            settingsMode = mode;
            this.parentView = parentView;
            // Text setup runs before menu setup; both follow InitializeComponent so the controls
            // they touch already exist.
            SetupText();
            SetupMenu();
            // Called last so focus is requested only after the controls are built and configured;
            // the form is not yet shown at this point.
            treeViewPages.Focus();

        }
        #endregion
    }
}
