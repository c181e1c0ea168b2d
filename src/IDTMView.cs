using BELMETO.Models;
using BELRORO.Controls;
using System.Windows.Forms;

namespace BELRORO
{
    /// <summary>
    /// Plan, orbit and section work on the loaded terrain model, plus its import, export and
    /// editing tools.
    /// </summary>
    public interface IDTMView
    {
        /// <summary>
        /// Draws a plan view of the current model into the 2D scene
        /// </summary>
        void PlanView();

        void ExportGPF();
        void ExportCSV();
        void ExportLandXML();
        void ExportTSV();

        /// <summary>
        /// LandXML, DXF and GPF can be both imported and exported. SHP, GENIO, ASC and ASCII are
        /// import only. CSV, TSV and MX are export only.
        /// </summary>
        void ImportLandXML();
        void ImportDXF();
        void ImportSHP();
        void ImportGENIO();
        void ImportASC();
        void ImportASCII();
        void ImportGPF();


        /// <summary>
        /// Each Toggle call shows its panel when show is true and hides it otherwise.
        /// </summary>
        void ToggleEditingTable(bool show);
        void ToggleModelInfoWindow(bool show);
        void ToggleStringList(bool show);
        void ExportDXF();
        void ExportMX();

        void OrbitMovement();

        /// <summary>
        /// Sets the default interface mode - usually for when an interface button gets un-toggled
        /// </summary>
        void SetDefaultInterfaceMode();

        /// <summary>
        /// HighlightPoint can also mark rows in the editing table. The DTMPoint overload does so by
        /// default, but the index overload only when asked.
        /// </summary>
        void RefreshGridRowColours();

        /// <summary>
        /// Sets the default navigation mode - allows the use of selection mode by default
        /// </summary>
        void SetDefaultControlMode();

        /// <summary>
        /// Adds a highlight around the point mentioned - can also highlight the row in the grid
        /// </summary>
        /// <param name="point">The point to highlight in the model</param>
        /// <param name="highlightRowInGrid">To highlight the corresponding row in the editing table</param>
        void HighlightPoint(BELMETO.Models.DTMPoint point, bool highlightRowInGrid = true);

        /// <summary>
        /// Adds a highlight around the point at the index in the model
        /// </summary>
        /// <param name="index">The index of the point to highlight</param>
        /// <param name="highlightRowInGrid">To highlight the corresponding row in the editing table</param>
        void HighlightPoint(int index, bool highlightRowInGrid = false);

        /// <summary>
        /// Zooms to extents of the current model, of the 2d or 3d scene
        /// </summary>
        void ZoomExtents();

        void OpenFeaturesManager();

        /// <summary>
        /// Highlights the closest selection line drawn over a trace - such as a feature string, highlighted point drape path, or a breakline
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/></param>
        /// <param name="showDirectionArrow">Whether or not to display the direction of the string in the viewer</param>
        /// <returns>Whether a poly line was found</returns>
        bool HighlightClosestPolyLines(MouseEventArgs e, bool showDirectionArrow = false);

        /// <summary>
        /// Highlights the closest selection line drawn over a standard line or feature line
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/></param>
        /// <param name="showDirectionArrow">Whether or not to display the direction of the string in the viewer</param>
        /// <returns>Whether a poly line was found</returns>
        bool HighlightClosestStandardLines(MouseEventArgs e, bool showDirectionArrow = false);

        /// <summary>
        /// Highlights the closest line-feature item, such as a polygon or a feature string
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/></param>
        /// <param name="showDirectionArrow">Whether or not to display the direction of the string in the viewer</param>
        /// <returns>Whether an item was found</returns>
        bool HighlightClosestLineFeatureItems(MouseEventArgs e, bool showDirectionArrow = false);

        /// <summary>
        /// Selects the closest line or feature line in the scene - used for line editing
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/></param>
        /// <param name="showDirectionArrow">Whether or not to display the direction of the string in the viewer</param>
        void SelectClosestLine(MouseEventArgs e, bool showDirectionArrow = false);

        /// <summary>
        /// Both act on what is already selected. SelectClosestLine is how this interface picks a
        /// line.
        /// </summary>
        void OffsetSelectedLine();

        void ShiftSelectedPoints();

        /// <summary>
        /// Highlights the closest line to the mouse pointer
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/></param>
        /// <param name="showDirectionArrow">Whether or not to display the direction of the string in the viewer</param>
        void HighlightClosestLines(MouseEventArgs e, bool showDirectionArrow = false);

        /// <summary>
        /// Returns the current active scene of the plan view, orbit view, or cross section
        /// </summary>
        /// <returns><see cref="DTMScene"/></returns>
        DTMScene GetCurrentScene();
        /// <summary>
        /// ICrossSection declares the same method with the same signature, so one method can serve
        /// a class that implements both.
        /// </summary>
        SectionScene GetCurrentSectionScene();

        /// <summary>
        /// Converts the mouse coordinates to a 3D point in the model
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/></param>
        /// <returns>A 3D point in the DTM/PointCloud</returns>
        Point3D GetModelPointIn3D(MouseEventArgs e);

        /// <summary>
        /// Finds closest point in the model to the specified coordinates
        /// </summary>
        /// <param name="X">X coord of the user interaction on screen</param>
        /// <param name="Y">Y coord of the user interaction on screen</param>
        DTMPoint FindNearestPointInModel(double X, double Y);
    }
}
