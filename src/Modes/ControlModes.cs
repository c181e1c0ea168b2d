/*
 * Three enums name the control modes, the interface modes and the movement modes that the mode
 * interfaces open, close and check buttons for.
 */
namespace BELRORO.Modes
{
    public enum ControlModes
    {
        DriveThrough,
        StreetView,
        Orbit,
        PlanView
    }
    /// <summary>
    /// Separate from ControlModes; IControlMode.CanActivateMode and IInterfaceMode both take values
    /// of this type.
    /// </summary>
    public enum InterfaceModes
    {
        SelectPoint,
        ManualSelection,
        SelectByPolygon,
        DeselectByPolygon,
        PickPoint,
        AddLine,
        AddPoint,
        LiveSection,
        PointToPoint,
        BreakLine,
        DragPoint,
        InsertPointOnLine,
        DeletePoint,
        LineToString,
        SelectWithinClosedLine,
        DeleteLine,
        DeleteArea,
        SelectArea,
        CrossingLine,
        VolumeByPolygon,
        ChangeSurfaceByLine,
        ChangeSurfaceInPoly,
        ChangeSurfaceAttachedToLine,
        AddBreakline,
        LineSelector,
        AddParallelLine,
        OffsetLine
    }
    /// <summary>
    /// Orbit is named here and in ControlModes, but the two are distinct enum types.
    /// </summary>
    public enum MovementModes
    {
        ZoomWindow,
        ZoomRealTime,
        Pan,
        Orbit
    }
}
