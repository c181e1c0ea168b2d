namespace BELRORO.Services
{
    /// <summary>
    /// Members after PickPoint take consecutive values in declaration order, so new actions belong
    /// at the end; inserting one earlier renumbers every later member.
    /// </summary>
    public enum Action
    {
        /// <summary>
        /// Zero makes PickPoint the value of an unassigned Action field or of default(Action).
        /// </summary>
        PickPoint = 0,
        ZoomWindow,
        ZoomRealTime,
        ZoomExtents,
        Pan,
        Rotate,
        OrbitMovement,
        /// <summary>
        /// DriveThrough is 7 and StreetView is 8 here but 3 and 2 in CameraMode, so convert between
        /// the two enums by name, not by number.
        /// </summary>
        DriveThrough,
        StreetView,
        /// <summary>
        /// Connect all points within polygon with a line
        /// </summary>
        LineToString,
        /// <summary>
        /// TakeSections by Polygon is no longer used due to too high CPU & RAM usage, and Z is currently not functional.
        /// </summary>
        TakeSections,
        /// <summary>
        /// This new mode, will always see the current program parameters, and you can draw your PointCloudSection as you see on screen using a polygon
        /// this function will also get a Z when it is done.
        /// </summary>
        LiveSection,
        /// <summary>
        /// Used to:
        /// Measure distances between points.
        /// normal & visible
        /// </summary>
        PointToPoint,
        /// <summary>
        /// Add a Point to PointCloud
        /// </summary>
        AddPoint, 
        /// <summary>
        /// Clear Points that were added to PointCloud
        /// </summary>
        ClearPoints,
        /// <summary>
        /// add lines to PointCloud
        /// </summary>
        AddLine, 
        ClearLines,
        /// <summary>
        /// Marks points for export
        /// </summary>
        SelectPoint,
        /// <summary>
        /// Marks Points for selection by polygon
        /// </summary>
        SelectByPolygon,
        /// <summary>
        /// marks for deselection by polygon
        /// </summary>
        DeselectByPolygon,
        /// <summary>
        /// Marks points for selection by closed line
        /// </summary>
        SelectWithinClosedLine,
        /// <summary>
        /// Marks all visible points for export
        /// </summary>
        SelectAll,
        /// <summary>
        /// Unmarks all (visible) points for Export
        /// </summary>
        DeselectAll,
        /// <summary>
        /// Filter color points of pointcloud on terrain, for easier visibilty
        /// </summary>
        Filter, 
        ClearFilter,
        /// <summary>
        /// No action but to Pan the current view.
        /// </summary>
        Redraw,
        /// <summary>
        /// Changes position of selected point.
        /// </summary>
        DragPoint,
        /// <summary>
        /// Adds point in middle of line
        /// </summary>
        InsertPointOnLine,
        /// <summary>
        /// Deletes poins on selected lines
        /// </summary>
        DeletePoint,
        /// <summary>
        /// Brekas lines at selected points marking both points as End of linestring.
        /// </summary>
        BreakLines,
        /// <summary>
        /// deletes selected lines
        /// </summary>
        DeleteLine,
        /// <summary>
        /// SetDefaultInterfaceMode is 31; anything comparing or storing actions by number depends
        /// on this position.
        /// </summary>
        SetDefaultInterfaceMode,
    }
}
