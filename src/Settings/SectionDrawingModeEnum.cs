namespace BELRORO.Settings
{
    /// <summary>
    /// Values of SectionReportSettings.SectionDrawingMode, as SectionReportSetup sets them: 0 draws
    /// the section from zero offset, 1 centred, 2 shifted left or right by CenterOffset.
    /// </summary>
    public static class SectionDrawingModeEnum
    {
        public const int LeftAndRight = 2;
    }
}
