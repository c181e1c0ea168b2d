using BELRORO.Modes;

namespace BELMETO.Tools
{
    /// <summary>
    /// The camera control modes under the names the point cloud view compares them by. It lives
    /// with the program because its values are the program's <see cref="ControlModes"/>.
    /// </summary>
    public static class ControlModeType
    {
        public const ControlModes DRIVETHROUGH = ControlModes.DriveThrough;
    }
}
