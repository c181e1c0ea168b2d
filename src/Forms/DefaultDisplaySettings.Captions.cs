/*
 * Sets the settings dialog's visible text in the current language and passes it the stored
 * settings. SetupText looks up every caption and tooltip by key in Program.Language and assigns it
 * to the tab pages, groups, labels, check boxes, radio buttons, grid columns, buttons and context
 * menu items. It also empties and refills the option lists of the combo boxes. Depending on
 * settingsMode, it picks the window title and calls one of three node-setup methods. SetupMenu
 * hands the six ApplicationSettings sections to SetupAllSettings. Refilling a combo box wipes its
 * selection, so selections have to be applied after SetupText has run.
 */
using BELMETO;
using OpenTK;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    public partial class DefaultDisplaySettings : Form, ISetup
    {
        /// <summary>
        /// Each caption is read from Program.Language when this method runs, so the dialog shows
        /// whatever language that object holds at that moment. The method can run more than once
        /// without piling up text. Each combo box is cleared before it is refilled, and SetToolTip
        /// replaces any tooltip the control already had instead of adding a second one.
        /// </summary>
        public void SetupText()
        {
            // The same MN_DISPLAY key also captions pointCloudPage and groupShapeDisplay further
            // down, so those three always read the same.
            displayPage.Text = Program.Language["MN_DISPLAY"];

            #region Display Settings Page
            // Group and label captions get their trailing colon added here in code. Page titles,
            // radio buttons and most check boxes are left without one.
            groupDefaultSettings.Text = Program.Language["DS_0001"] + ":";

            LabelDecimalPlaces.Text = Program.Language["DS_0002"] + ":";
            // The single displayTooltip component serves every control on the form. SetToolTip
            // ties the text to just the control passed in.
            displayTooltip.SetToolTip(LabelDecimalPlaces, Program.Language["TT_0071"]);

            LabelTheme.Text = Program.Language["DS_0006"] + ":";
            displayTooltip.SetToolTip(LabelTheme, Program.Language["TT_0072"]);
            // ComboBox.Items.Clear also resets SelectedIndex to -1, so the theme box shows no
            // choice after this method until something selects an entry again.
            comboTheme.Items.Clear();
            // The order of Add calls fixes each entry's index: light becomes index 0 and dark
            // index 1. Anything that maps SelectedIndex to a theme depends on this order.
            comboTheme.Items.Add(light);
            comboTheme.Items.Add(dark);

            LabelLanguage.Text = Program.Language["DS_0029"] + ":";
            displayTooltip.SetToolTip(LabelLanguage, Program.Language["TT_0073"]);
            #endregion

            #region Visual Indicator Page
            visualIndicatorPage.Text = Program.Language["DS_0030"];

            group2DView.Text = Program.Language["DS_0031"] + ":";

            // DS_0033 is reused for both indicator colour labels, this 2D one and the 3D one
            // below; only their group boxes tell them apart.
            Label2DIndicatorColor.Text = Program.Language["DS_0033"] + ":";
            displayTooltip.SetToolTip(Label2DIndicatorColor, Program.Language["TT_0074"]);

            Label2DIndicatorLineWidth.Text = Program.Language["DS_0034"] + ":";
            displayTooltip.SetToolTip(Label2DIndicatorLineWidth, Program.Language["TT_0075"]);

            group3DView.Text = Program.Language["DS_0032"] + ":";

            checkShowAxis.Text = Program.Language["DS_0035"];
            displayTooltip.SetToolTip(checkShowAxis, Program.Language["TT_0076"]);

            Label3DIndicatorColor.Text = Program.Language["DS_0033"] + ":";
            displayTooltip.SetToolTip(Label3DIndicatorColor, Program.Language["TT_0077"]);

            Label3DIndicatorOpacity.Text = Program.Language["DS_0036"] + ":";
            displayTooltip.SetToolTip(Label3DIndicatorOpacity, Program.Language["TT_0078"]);

            Label3DIndicatorSize.Text = Program.Language["DS_0037"] + ":";
            displayTooltip.SetToolTip(Label3DIndicatorSize, Program.Language["TT_0079"]);
            #endregion

            #region Intensity Page
            intensityPage.Text = Program.Language["AI_0004"];

            groupIntensity.Text = Program.Language["DS_0050"] + ":";

            LabelMinimumIntensity.Text = Program.Language["DS_0051"] + ":";
            displayTooltip.SetToolTip(LabelMinimumIntensity, Program.Language["TT_0106"]);

            LabelMaximumIntensity.Text = Program.Language["DS_0052"] + ":";
            displayTooltip.SetToolTip(LabelMaximumIntensity, Program.Language["TT_0107"]);

            LabelOutOfRange.Text = Program.Language["DS_0053"] + ":";
            displayTooltip.SetToolTip(LabelOutOfRange, Program.Language["TT_0108"]);
            // This list gets three entries at indices 0, 1 and 2, in the order rgb,
            // minMaxIntensity, hidden. Inserting or reordering entries shifts the index of every
            // later one.
            comboOutOfRange.Items.Clear();
            comboOutOfRange.Items.Add(rgb);
            comboOutOfRange.Items.Add(minMaxIntensity);
            comboOutOfRange.Items.Add(hidden);

            groupColorRange.Text = Program.Language["DS_0054"] + ":";

            LabelNumColors.Text = Program.Language["DS_0055"] + ":";
            displayTooltip.SetToolTip(LabelNumColors, Program.Language["TT_0109"]);
            #endregion

            #region String Graphics Page
            stringGraphicsPage.Text = Program.Language["DS_0039"];

            // This group takes its caption from an MW_ key, not a DS_ key like most groups here.
            // It therefore shares its text with wherever else that key is used.
            groupString.Text = Program.Language["MW_0043"] + ":";

            LabelStringColor.Text = Program.Language["DS_0010"] + ":";
            displayTooltip.SetToolTip(LabelStringColor, Program.Language["TT_0080"]);

            LabelStringThickness.Text = Program.Language["DS_0011"] + ":";
            displayTooltip.SetToolTip(LabelStringThickness, Program.Language["TT_0081"]);
            #endregion

            #region Point Cloud Page
            // pointCloudPage reuses the MN_DISPLAY title given to displayPage at the top, so the
            // two pages carry the same tab text.
            pointCloudPage.Text = Program.Language["MN_DISPLAY"];

            groupOriginalPoints.Text = Program.Language["DS_0007"] + ":";

            LabelOriPointSize.Text = Program.Language["GU_0017"] + ":";
            displayTooltip.SetToolTip(LabelOriPointSize, Program.Language["TT_0082"]);

            LabelOriBackgroundColor.Text = Program.Language["GU_0012"] + ":";
            displayTooltip.SetToolTip(LabelOriBackgroundColor, Program.Language["TT_0083"]);

            LabelOriPointColor.Text = Program.Language["GU_0019"] + ":";
            displayTooltip.SetToolTip(LabelOriPointColor, Program.Language["TT_0084"]);
            // The original-point colour list holds five entries, indices 0 to 4: rgb, heightMap,
            // grayscale, intensity, clearance.
            comboOriPointColor.Items.Clear();
            comboOriPointColor.Items.Add(rgb);
            comboOriPointColor.Items.Add(heightMap);
            comboOriPointColor.Items.Add(grayscale);
            comboOriPointColor.Items.Add(intensity);
            comboOriPointColor.Items.Add(clearance);

            groupSelectedPoints.Text = Program.Language["DS_0009"] + ":";

            LabelSelPointSize.Text = Program.Language["GU_0017"] + ":";
            displayTooltip.SetToolTip(LabelSelPointSize, Program.Language["TT_0085"]);

            LabelSelBackgroundColor.Text = Program.Language["GU_0012"] + ":";
            displayTooltip.SetToolTip(LabelSelBackgroundColor, Program.Language["TT_0086"]);

            LabelSelPointColor.Text = Program.Language["GU_0019"] + ":";
            displayTooltip.SetToolTip(LabelSelPointColor, Program.Language["TT_0087"]);
            // The selected-point list receives only the first four of those entries, in the same
            // order, with no clearance. Indices 0 to 3 therefore name the same options in both
            // boxes, but index 4 exists only in comboOriPointColor.
            comboSelPointColor.Items.Clear();
            comboSelPointColor.Items.Add(rgb);
            comboSelPointColor.Items.Add(heightMap);
            comboSelPointColor.Items.Add(grayscale);
            comboSelPointColor.Items.Add(intensity);

            groupBoxPCSettings.Text = Program.Language["MN_SETTINGS"] + ":";

            LabelSnapPointTo.Text = Program.Language["DS_0003"] + ":";
            displayTooltip.SetToolTip(LabelSnapPointTo, Program.Language["TT_0088"]);
            comboSnapPointTo.Items.Clear();
            // Unlike the other lists, these entries are the looked-up language strings themselves.
            // DS_0004 lands at index 0 and DS_0005 at index 1.
            comboSnapPointTo.Items.Add(Program.Language["DS_0004"]);
            comboSnapPointTo.Items.Add(Program.Language["DS_0005"]);
            #endregion

            #region Line Page
            linePage.Text = Program.Language["MW_0027"];

            groupLinePoints.Text = Program.Language["DS_0012"] + ":";

            checkShowLinePoints.Text = Program.Language["DS_0013"] + ":";
            displayTooltip.SetToolTip(checkShowLinePoints, Program.Language["TT_0089"]);

            checkUseLineColor.Text = Program.Language["DS_0014"] + ":";
            displayTooltip.SetToolTip(checkUseLineColor, Program.Language["TT_0090"]);

            LabelLinePointsColor.Text = Program.Language["GU_0019"] + ":";
            displayTooltip.SetToolTip(LabelLinePointsColor, Program.Language["TT_0091"]);

            LabelLinePointsSize.Text = Program.Language["GU_0017"] + ":";
            displayTooltip.SetToolTip(LabelLinePointsSize, Program.Language["TT_0092"]);
            #endregion

            #region Point Page
            pointPage.Text = Program.Language["MW_0022"];

            groupPointDefaults.Text = Program.Language["DS_0015"] + ":";

            checkUseFeatureColor.Text = Program.Language["DS_0016"] + ":";
            displayTooltip.SetToolTip(checkUseFeatureColor, Program.Language["TT_0093"]);

            LabelPointPointColor.Text = Program.Language["GU_0019"] + ":";
            displayTooltip.SetToolTip(LabelPointPointColor, Program.Language["TT_0094"]);

            LabelPointPointSize.Text = Program.Language["GU_0017"] + ":";
            displayTooltip.SetToolTip(LabelPointPointSize, Program.Language["TT_0095"]);
            #endregion

            #region Drive Through Page
            driveThroughPage.Text = Program.Language["TT_0019"];

            groupDriveThroughSettings.Text = Program.Language["DS_0017"] + ":";

            LabelHorizontalOffset.Text = Program.Language["DS_0018"] + ":";
            displayTooltip.SetToolTip(LabelHorizontalOffset, Program.Language["TT_0096"]);

            LabelVerticalOffset.Text = Program.Language["DS_0019"] + ":";
            displayTooltip.SetToolTip(LabelVerticalOffset, Program.Language["TT_0097"]);

            // DS_0020 is used as a composite format string: its {0} placeholder receives the
            // CO_CHAINAGE term, and then the colon is appended. For example, an entry "{0} step"
            // with CO_CHAINAGE "Chainage" gives "Chainage step:". An entry with no placeholder
            // just drops the term. A placeholder numbered 1 or higher makes string.Format throw a
            // FormatException.
            LabelChainageStepSize.Text = string.Format(Program.Language["DS_0020"], Program.Language["CO_CHAINAGE"]) + ":";
            displayTooltip.SetToolTip(LabelChainageStepSize, Program.Language["TT_0098"]);
            #endregion

            #region Shape Control Page
            shapeControlPage.Text = Program.Language["TS_0140"];

            LabelShapeControlType.Text = Program.Language["DS_0045"] + ":";

            radioSingleShape.Text = Program.Language["DS_0046"];
            displayTooltip.SetToolTip(radioSingleShape, Program.Language["TT_0099"]);

            radioMultipleShapes.Text = Program.Language["DS_0047"];
            displayTooltip.SetToolTip(radioMultipleShapes, Program.Language["TT_0100"]);

            groupSingleShape.Text = Program.Language["DS_0046"] + ":";

            // LabelDesign and LabelDynamicProfile take their language text unchanged, with no
            // colon added.
            LabelDesign.Text = Program.Language["TS_0146"];
            displayTooltip.SetToolTip(LabelDesign, Program.Language["TT_0101"]);

            LabelDynamicProfile.Text = Program.Language["TS_0147"];
            displayTooltip.SetToolTip(LabelDynamicProfile, Program.Language["TT_0102"]);

            groupMultipleShapes.Text = Program.Language["DS_0047"] + ":";

            // colChainage uses the same CO_CHAINAGE term that is inserted into the chainage step
            // and chainage interval labels, so all three read alike.
            colChainage.HeaderText = Program.Language["CO_CHAINAGE"];
            colDesign.HeaderText = Program.Language["TS_0134"];
            colDynamic.HeaderText = Program.Language["TS_0135"];
            colMorph.HeaderText = Program.Language["TS_0136"];

            buttonImportControl.Text = Program.Language["MW_0003"];
            buttonExportControl.Text = Program.Language["MB_SAVE"];
            buttonClearControl.Text = Program.Language["MB_CLEAR"];

            // buttonImportShape and buttonSingleImportShape share the TS_0106 caption.
            buttonImportShape.Text = Program.Language["TS_0106"];
            buttonSingleImportShape.Text = Program.Language["TS_0106"];
            buttonControlParams.Text = Program.Language["TS_0137"];

            // The two grid context menu items are captioned here as well, so they follow the same
            // language as the rest of the page.
            ContextMenuInsertRow.Text = Program.Language["DS_0048"];
            ContextMenuDeleteRow.Text = Program.Language["DS_0049"];
            #endregion

            #region Best Fit Page
            // The page title and its group share PC_0016; only the group gets the appended colon.
            bestFitPage.Text = Program.Language["PC_0016"];

            groupBestFit.Text = Program.Language["PC_0016"] + ":";

            checkHoldVertical.Text = Program.Language["TS_0107"];
            displayTooltip.SetToolTip(checkHoldVertical, Program.Language["TT_0052"]);

            LabelExcludeClearances.Text = Program.Language["TS_0108"] + ":";
            displayTooltip.SetToolTip(LabelExcludeClearances, Program.Language["TT_0053"]);

            LabelBestFitMethod.Text = Program.Language["TS_0143"] + ":";
            displayTooltip.SetToolTip(LabelBestFitMethod, Program.Language["TT_0054"]);
            // Three entries at indices 0 to 2, in the order PC_0017, PC_0018, MW_0056, each added
            // as a plain language string.
            comboBestFitMethod.Items.Clear();
            comboBestFitMethod.Items.Add(Program.Language["PC_0017"]);
            comboBestFitMethod.Items.Add(Program.Language["PC_0018"]);
            comboBestFitMethod.Items.Add(Program.Language["MW_0056"]);

            groupTolerance.Text = Program.Language["TS_0109"] + ":";

            LabelToleranceThreshold.Text = Program.Language["TS_0144"] + ":";
            displayTooltip.SetToolTip(LabelToleranceThreshold, Program.Language["TT_0055"]);

            LabelWithinTolerance.Text = Program.Language["TS_0110"] + ":";
            displayTooltip.SetToolTip(LabelWithinTolerance, Program.Language["TT_0056"]);

            LabelOutOfTolerance.Text = Program.Language["TS_0111"] + ":";
            displayTooltip.SetToolTip(LabelOutOfTolerance, Program.Language["TT_0057"]);
            #endregion

            #region Under Over Break Page
            overUnderbreakPage.Text = Program.Language["TS_0112"];

            groupUnderOverShape.Text = Program.Language["MW_0046"] + ":";

            checkApplyCurveFitting.Text = Program.Language["TS_0113"];
            displayTooltip.SetToolTip(checkApplyCurveFitting, Program.Language["TT_0058"]);

            LabelStepSizeCalculation.Text = Program.Language["TS_0114"] + ":";
            displayTooltip.SetToolTip(LabelStepSizeCalculation, Program.Language["TT_0059"]);
            #endregion

            #region Overbreak Options
            // The overbreak and underbreak groups get their captions in regions of their own, but
            // they use the same lookup-and-tooltip pattern.
            groupOverbreak.Text = Program.Language["SR_0079"] + ":";

            checkDisplayOverbreak.Text = Program.Language["TS_0117"];
            displayTooltip.SetToolTip(checkDisplayOverbreak, Program.Language["TT_0060"]);

            LabelOverbreakShading.Text = Program.Language["TS_0115"] + ":";
            displayTooltip.SetToolTip(LabelOverbreakShading, Program.Language["TT_0061"]);
            #endregion

            #region Underbreak Options
            groupUnderbreak.Text = Program.Language["SR_0080"] + ":";

            checkDisplayUnderbreak.Text = Program.Language["TS_0118"];
            displayTooltip.SetToolTip(checkDisplayUnderbreak, Program.Language["TT_0062"]);

            LabelUnderbreakShading.Text = Program.Language["TS_0116"] + ":";
            displayTooltip.SetToolTip(LabelUnderbreakShading, Program.Language["TT_0063"]);
            #endregion

            #region Shape Display Page
            shapeDisplayPage.Text = Program.Language["TS_0101"];

            groupShapeColor.Text = Program.Language["TS_0119"] + ":";

            LabelShapeColor.Text = Program.Language["TS_0120"] + ":";
            displayTooltip.SetToolTip(LabelShapeColor, Program.Language["TT_0064"]);

            LabelShapeOpacity.Text = Program.Language["TS_0121"] + ":";
            displayTooltip.SetToolTip(LabelShapeOpacity, Program.Language["TT_0065"]);

            LabelRailColor.Text = Program.Language["TS_0128"] + ":";
            displayTooltip.SetToolTip(LabelRailColor, Program.Language["TT_0066"]);

            LabelIntervalColor.Text = Program.Language["TS_0123"] + ":";
            displayTooltip.SetToolTip(LabelIntervalColor, Program.Language["TT_0067"]);

            groupShapeDisplay.Text = Program.Language["MN_DISPLAY"];

            checkShowRails.Text = Program.Language["PC_0014"];
            displayTooltip.SetToolTip(checkShowRails, Program.Language["TT_0068"]);

            checkShowInterval.Text = Program.Language["TS_0125"];
            displayTooltip.SetToolTip(checkShowInterval, Program.Language["TT_0069"]);

            // This follows the same format pattern as the chainage step label. TS_0126 may hold
            // only a {0} placeholder, which is filled with CO_CHAINAGE.
            LabelChainageInterval.Text = string.Format(Program.Language["TS_0126"], Program.Language["CO_CHAINAGE"]) + ":";
            displayTooltip.SetToolTip(LabelChainageInterval, Program.Language["TT_0070"]);
            #endregion

            #region Section Bounds
            sectionBoundsPage.Text = Program.Language["GU_0005"];

            groupSectionBounds.Text = Program.Language["GU_0005"] + ":";

            checkPerpToLine.Text = Program.Language["GU_0009"];
            displayTooltip.SetToolTip(checkPerpToLine, Program.Language["TT_0037"]);

            checkLockToAlignment.Text = Program.Language["GU_0011"];
            displayTooltip.SetToolTip(checkLockToAlignment, Program.Language["TT_0039"]);

            LabelSectionLength.Text = Program.Language["GU_0006"] + ":";
            displayTooltip.SetToolTip(LabelSectionLength, Program.Language["TT_0033"]);

            LabelSectionSweepDistance.Text = Program.Language["GU_0004"] + ":";
            displayTooltip.SetToolTip(LabelSectionSweepDistance, Program.Language["TT_0034"]);

            // LabelSectionVtSweepDistance gets no colon, unlike the sweep distance label above it.
            LabelSectionVtSweepDistance.Text = Program.Language["GU_0045"];
            displayTooltip.SetToolTip(LabelSectionVtSweepDistance, Program.Language["TT_0103"]);

            LabelSectionBearing.Text = Program.Language["GU_0007"] + ":";
            displayTooltip.SetToolTip(LabelSectionBearing, Program.Language["TT_0035"]);

            groupSectionIncrements.Text = Program.Language["DS_0044"] + ":";

            LabelLengthIncrement.Text = Program.Language["GU_0014"] + ":";
            displayTooltip.SetToolTip(LabelLengthIncrement, Program.Language["TT_0041"]);

            LabelSweepIncrement.Text = Program.Language["GU_0015"] + ":";
            displayTooltip.SetToolTip(LabelSweepIncrement, Program.Language["TT_0042"]);

            LabelBearingIncrement.Text = Program.Language["GU_0016"] + ":";
            displayTooltip.SetToolTip(LabelBearingIncrement, Program.Language["TT_0043"]);
            #endregion

            #region Section Display
            sectionDisplayPage.Text = Program.Language["DS_0041"];

            groupSectionDisplay.Text = Program.Language["DS_0041"] + ":";

            checkSectionShowBounds.Text = Program.Language["GU_0008"];
            displayTooltip.SetToolTip(checkSectionShowBounds, Program.Language["TT_0036"]);

            checkShowDirectionArrow.Text = Program.Language["GU_0010"];
            displayTooltip.SetToolTip(checkShowDirectionArrow, Program.Language["TT_0038"]);

            LabelSectionBackgroundColor.Text = Program.Language["GU_0012"] + ":";
            displayTooltip.SetToolTip(LabelSectionBackgroundColor, Program.Language["TT_0040"]);

            groupSectionPrint.Text = Program.Language["MB_PRINT"] + ":";

            checkSectionShowPlotArea.Text = Program.Language["GU_0023"];
            displayTooltip.SetToolTip(checkSectionShowPlotArea, Program.Language["TT_0051"]);
            #endregion

            #region Section Points
            sectionPointsPage.Text = Program.Language["DS_0043"];

            groupSectionPoints.Text = Program.Language["MW_0022"] + ":";

            LabelSectionPointSize.Text = Program.Language["GU_0017"] + ":";
            displayTooltip.SetToolTip(LabelSectionPointSize, Program.Language["TT_0044"]);

            // GU_0018 is shared by this check box and checkSectionClosestPointUseColor below, and
            // GU_0019 by both colour labels, so the groups tell them apart.
            checkSectionPointsUseOriginalColor.Text = Program.Language["GU_0018"];
            displayTooltip.SetToolTip(checkSectionPointsUseOriginalColor, Program.Language["TT_0045"]);

            LabelSectionPointColor.Text = Program.Language["GU_0019"] + ":";
            displayTooltip.SetToolTip(LabelSectionPointColor, Program.Language["TT_0046"]);

            groupSectionClosestPoint.Text = Program.Language["GU_0020"] + ":";

            checkShowSectionClosestPoint.Text = Program.Language["GU_0021"];
            displayTooltip.SetToolTip(checkShowSectionClosestPoint, Program.Language["TT_0047"]);

            LabelSectionClosestPointSize.Text = Program.Language["GU_0017"] + ":";
            displayTooltip.SetToolTip(LabelSectionClosestPointSize, Program.Language["TT_0048"]);

            checkSectionClosestPointUseColor.Text = Program.Language["GU_0018"];
            displayTooltip.SetToolTip(checkSectionClosestPointUseColor, Program.Language["TT_0049"]);

            LabelSectionClosestPointColor.Text = Program.Language["GU_0019"];
            displayTooltip.SetToolTip(LabelSectionClosestPointColor, Program.Language["TT_0050"]);
            #endregion

            // settingsMode must be set before this runs, because it picks both the window title
            // and which of SetupAllNodes, SetupTunnelNodes or SetupSectionNodes is called. For
            // example, SettingsMode.Tunnel gives the title from MW_0049 and runs SetupTunnelNodes
            // only. A value outside these three cases matches no branch, so this.Text keeps its
            // previous value and no node setup runs.
            switch (settingsMode)
            {
                case Services.SettingsMode.All:
                    this.Text = Program.Language["MN_OPTIONS"];
                    SetupAllNodes();
                    break;
                case Services.SettingsMode.Tunnel:
                    this.Text = Program.Language["MW_0049"];
                    SetupTunnelNodes();
                    break;
                case Services.SettingsMode.Section:
                    this.Text = Program.Language["MW_0048"];
                    SetupSectionNodes();
                    break;
            }

            // The four dialog buttons are captioned after the mode branch and get the same text in
            // every mode.
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
            buttonReset.Text = Program.Language["DS_0038"];
            buttonSaveSettings.Text = Program.Language["GU_0047"];
        }
        
        /// <summary>
        /// Passes the current Window, PointCloud, Tunnel, Line, Point and Section sections of
        /// ApplicationSettings to SetupAllSettings in that order, which must match that method's
        /// parameter order. SetupText clears every combo box it fills, so any combo selection made
        /// through this call would be lost if SetupText ran afterwards.
        /// </summary>
        public void SetupMenu()
        {
            SetupAllSettings(ApplicationSettings.Window, ApplicationSettings.PointCloud, ApplicationSettings.Tunnel, ApplicationSettings.Line, ApplicationSettings.Point, ApplicationSettings.Section);
        }
    }
}
