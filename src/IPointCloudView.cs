using BELMETO.Models;
using BELRORO.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BELRORO
{
    /// <summary>
    /// The point cloud counterpart of IDTMView. It covers project save state, cogo output, console
    /// updates, selection and octree edits.
    /// </summary>
    public interface IPointCloudView
    {
        /// <summary>
        /// The octree that holds the loaded cloud. SaveOctree writes it to its .oct file, and
        /// DeletePointsFromOctree removes points from it.
        /// </summary>
        Octree CurrentOctree { get; set; }

        /// <summary>
        /// If the current project has been saved
        /// </summary>
        bool SavedUserData { get; set; }

        /// <summary>
        /// Closes the current project
        /// </summary>
        /// <returns>Whether we closed or not</returns>
        bool CloseCurrentProject();

        /// <summary>
        /// Saves the current project
        /// </summary>
        void SaveCurrentProject();

        /// <summary>
        /// Exports to another file format
        /// </summary>
        /// <param name="format">The format to export to</param>
        void Export(OutPutFormat format);

        /// <summary>
        /// Takes a png of the current scene
        /// </summary>
        void TakeGeoReferencedPng();

        /// <summary>
        /// Takes the base Scene type. The visible-bounds updates need a PointCloudScene, and the
        /// mouse coordinates need a PCScene.
        /// </summary>
        void UpdatePointToPointInfo(Scene scene);

        /// <summary>
        /// Open a new cogo form
        /// </summary>
        void OpenCogoOutput();

        /// <summary>
        /// Updates the cogo output form
        /// </summary>
        /// <param name="newOutput">The new cogo line to add to the form</param>
        void UpdateCogoOutput(String newOutput);

        /// <summary>
        /// Closes the cogo output form if its open
        /// </summary>
        void CloseCogoOutput();

        /// <summary>
        /// Updates the console with the new bearing information
        /// </summary>
        /// <param name="brg">Bearing to log</param>
        /// <param name="dist">Distance to log</param>
        void UpdateBearingDistance(String brg, double dist);

        /// <summary>
        /// Updates the temporary bounds of the 2D scene based on the pan and zoom currently active
        /// </summary>
        /// <param name="s">The scene to update the bounds of</param>
        /// <param name="spacing">The native padding to add to the bounds</param>
        /// <param name="visibleArea">The specified view area to add info to</param>
        void UpdateVisibleBounds(PointCloudScene s, double spacing, Bounds visibleArea);

        /// <summary>
        /// Updates the temporary bounds of the 3D scene based on the pan and zoom currently active
        /// </summary>
        /// <param name="s">the scene to update the bounds of</param>
        /// <param name="cameraPos">X,Y,Z coordinates of the camera</param>
        /// <param name="originalDist">The Z origin of the camera</param>
        /// <param name="originalWidth">The original width of the camera area</param>
        void UpdateVisibleBounds3D(PointCloudScene s, Point3D cameraPos, double originalDist, int originalWidth);

        /// <summary>
        /// Updates the console with a selected point's coordinates and code if it has one
        /// </summary>
        void UpdateCurrentPoint(double x, double y, double z, byte r, byte g, byte b, bool hascode = false, string code = "", bool showPopup = false);

        /// <summary>
        /// Toggles the console's CHOFF button
        /// </summary>
        void ChOffClick();

        /// <summary>
        /// Updates the console with what the current scene's mouse coordinates are
        /// </summary>
        void UpdateMouseCoords(PCScene scene, MouseEventArgs e);

        void RedrawTempLine();

        void RedrawLines();

        /// <summary>
        /// Tells the console to redraw the coded point list and the scene's points
        /// </summary>
        void RedrawPoints();

        /// <summary>
        /// Updates the console with the current counts of decimal places being used
        /// </summary>
        void UpdateDecimals();

        /// <summary>
        /// Selects the closest point to the specified point
        /// </summary>
        /// <param name="point">A point to find the closest to</param>
        /// <param name="showPopup">Whether or not to show the popup form</param>
        void GetClosestPoint(Point3D point, bool showPopup = false);

        /// <summary>
        /// Loads all points on the chosen breakline and splits the current clasification lines by other lines we break by
        /// </summary>
        /// <param name="breakLine">The breakline to use</param>
        void DoBreakLines(BELMETO.Models.Line breakLine);

        /// <summary>
        /// Loads a Point Cloud file from the backup file path ( the temporary file path to prevent loss of work )
        /// </summary>
        void LoadFromBackup();

        /// <summary>
        /// Loads the project's user data. SavedUserData reports whether that data has been saved.
        /// </summary>
        void LoadUserData();

        /// <summary>
        /// Pass true to save the user data under a new name, and false to save it in place.
        /// </summary>
        void SaveUserData(bool saveAs);
        /// <summary>
        /// The counterpart of TakeGeoReferencedPng, which writes the scene out as an image. This
        /// call brings one in.
        /// </summary>
        void LoadImageToScene();

        /// <summary>
        /// Saves the current octree to its .oct file
        /// </summary>
        void SaveOctree();

        /// <summary>
        /// Finds and selects a point in the scene from a specified mouse position
        /// </summary>
        /// <param name="e">Mouse Position to use as a reference to find the closest point</param>
        void SelectPoint(MouseEventArgs e);

        /// <summary>
        /// Redraws the shape c in the 3D Scene
        /// </summary>
        void RedrawDriveThrough();

        /// <summary>
        /// Adds the specified zones to the 2d scene
        /// </summary>
        /// <param name="zones">List of lines to add to the scene</param>
        /// <param name="scene">The scene to add the zones to</param>
        void RedrawZones(List<BELMETO.Models.ZonePolygon> zones, PointCloudScene scene);

        void UpdateHelpPanel();

        /// <summary>
        /// Adds a line to the current scene
        /// </summary>
        void AddLineToScene(BELMETO.Models.Line line);

        /// <summary>
        /// Adds a coded point to the scene and pointlist
        /// </summary>
        void AddPointToScene(CodedPoint point);

        /// <summary>
        /// Adds the selected bounds of a selection line by polygon to the current scene
        /// </summary>
        /// <param name="selectedBounds">The bounds of the polygon to add</param>
        /// <param name="isDeselection">If we are deselecting these points</param>
        /// <param name="isSelectAll">Whether we are selecting all points or not</param>
        void RedrawSelection(Bounds selectedBounds, bool isDeselection = false, bool isSelectAll = false);

        /// <summary>
        /// isRecent stays false unless the caller passes true.
        /// </summary>
        void OpenProjectFile(string filepath, bool isRecent = false);

        /// <summary>
        /// Adds a zone to the 2d and draw mode scene
        /// </summary>
        void AddZoneToScene(BELMETO.Models.ZonePolygon poly);

        /// <summary>
        /// Clears the same user data that LoadUserData and SaveUserData handle.
        /// </summary>
        void ClearUserData();
        /// <summary>
        /// Import and Merge take the same PointCloudFileFormat values, so both accept the same set
        /// of formats.
        /// </summary>
        void ImportPointCloud(PointCloudFileFormat fileFormat);
        void MergePointCloud(PointCloudFileFormat fileFormat);
        /// <summary>
        /// Takes no format or path, unlike the import calls and OpenProjectFile.
        /// </summary>
        void OpenPointCloud();

        /// <summary>
        /// Deletes all points in the specified clipping box and reloads the point list/scene
        /// </summary>
        /// <param name="deleteArea">The clipping box to delete all points in</param>
        void DeletePointsFromOctree(BELMETO.Models.ClippingBox deleteArea);

        /// <summary>
        /// Exits all current 2d modes and sets the interface mode to a standard mode
        /// </summary>
        void Exit2DModes();
        /// <summary>
        /// Same name as IDTMView.GetCurrentScene but a different return type. A class implementing
        /// both interfaces must implement at least one of them explicitly.
        /// </summary>
        PCScene GetCurrentScene();

        List<CloudPoint> GetAllPoints();
    }
}
