namespace BELRORO.Services
{
    /// <summary>
    /// A Notetype is used to set a label colored blue by default, can also set different color for each notetype.
    /// Can be used to identify what ProjectDirectoryNames was set when using those tags in OriginTags.ini
    /// </summary>
    public enum NoteType
    {
        /// <summary>
        /// Note is 0, so an unassigned NoteType reads as Note, not None; None is 4 and
        /// TunnelChainage is 9, following declaration order.
        /// </summary>
        Note = 0,
        OriginEast,
        OriginNorth,
        ViewDirection,
        None,
        Comment,
        ProjectName,
        Spl,
        ShapeName,
        TunnelChainage,
    }
}
namespace wyDay.TurboActivate
{
    // Summary:
    //     Result of a call to IsGenuine
    public enum IsGenuineResult
    {
        // Summary:
        //     The product key matches this PC and has all the correct features.
        Genuine = 0,
        //
        // Summary:
        //     The product key matches this PC, however it has different feature flags
        //     (things like Basic or Pro) than what was already in IsGenuine's local cache.
        GenuineFeaturesChanged = 1,
        //
        // Summary:
        //     The current product key doesn't match this PC or there is no valid product
        //     key.
        NotGenuine = 2,
        //
        // Summary:
        //     The product key is valid, however it's not allowed to be activated in VMs.
        //     This should not happen often.
        NotGenuineInVM = 3,
        //
        // Summary:
        //     TurboActivate was unable to connect to the activation servers to check if the key
        //     is genuine.
        InternetError = 4,
    }
    // Summary:
    //     Flags to be used with TurboActivate.CheckAndSavePKey.
    [System.Flags]
    public enum TA_Flags : uint
    {
        // Summary:
        //     Generate the Installation ID based on the properties of the computer's
        //     hard drive.
        TA_SYSTEM = 1,
        //
        // Summary:
        //     Generate the Installation ID based on the username.
        //
        // Remarks:
        //     The resulting PKEY may no longer be valid if Windows implements known folder
        //     changes like it's planned to do in a future version.
        TA_USER = 2,
        //
        // Summary:
        //     This flag is only used if you specify TA_USER. It is added to disallow activation
        //     from within VMs.
        TA_DISALLOW_VM = 4,
        //
        // Summary:
        //     Gets set when TA_SetTrialData has been called.
        TA_UNVERIFIED_TRIAL = 16,
        //
        // Summary:
        //     Gets set if wyDay's servers were successfully contacted.
        TA_VERIFIED_TRIAL = 32,
    }
    // Summary:
    //     Flags to be used with TurboActivate.TrialDaysRemaining.
    [System.Flags]
    public enum TA_DateCheckFlags : uint
    {
        // Summary:
        //     Trial has not expired.
        TA_HAS_NOT_EXPIRED = 1,
    }
    /// <summary>
    /// Unlike the two flag sets above, this has no Flags attribute: the callback reports one
    /// status, either a normal end or a clock change, never a combination.
    /// </summary>
    public enum TA_TrialStatus : uint
    {
        // Summary:
        //     Returned in TrialExpired callback when the trial has ended normally,
        TA_CB_EXPIRED = 0,
        //
        // Summary:
        //     Returned in TrialExpired callback when the user changed their clock time.
        TA_CB_EXPIRED_FRAUD = 1,
    }
    // Summary:
    //     Callback used with TurboActivate when notifications are enabled
    public delegate void TrialCallbackHandler(object sender, StatusArgs e);
}
namespace BELRORO.Services
{
    /// <summary>
    /// The Camera mode to be used when viewing certain Graphics objects
    /// </summary>
    public enum CameraMode
    {
        /// <summary>
        /// TopDown is 0 and so the default camera mode; these numbers differ from the same names in
        /// Action.
        /// </summary>
        TopDown = 0,
        Orbit,
        StreetView,
        DriveThrough,
    }
    /// <summary>
    /// IntervalMode is used by ComputeHelper, SpatialHelper.
    /// </summary>
    public enum IntervalMode
    {
        /// <summary>
        /// No explicit values are set, so Horizontal is 0 and the default, and Slope is 1.
        /// </summary>
        Horizontal,
        Slope,
    }
    /// <summary>
    /// Used with ReportDocument to set certain project configuration that should always be used when making a report for a given project
    /// </summary>
    public enum PaperSize
    {
        /// <summary>
        /// A0 through Letter run from 0 to 9 in declaration order, so moving a member renumbers it
        /// and all that follow.
        /// </summary>
        A0 = 0,
        A1,
        A2,
        A3,
        A4,
        A5,
        B5,
        Ledger,
        Legal,
        Letter,
    }
    /// <summary>
    /// Use to set certain project configuration that should always be used when making a report for a given project
    /// </summary>
    public enum ReportOrientation
    {
        Portrait = 0,
        Landscape,
    }
    /// <summary>
    /// ReportDocument Type is used for:
    /// Saving project configuration in configuration ini files.
    /// it was moved to services as it's also used by enums in classes there.
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Section is 0 and TunnelSection is 3. These are saved in configuration files, so if
        /// stored by number, inserting or reordering members would read old files as another report
        /// type.
        /// </summary>
        Section,
        PointCloudSection,
        PointCloudTunnelSection,
        TunnelSection,
    }
    /// <summary>
    /// The SettingsMode to be used when choosing a config from a given list in a window, this should also return different set of configurations depending on the value set
    /// </summary>
    public enum SettingsMode
    {
        /// <summary>
        /// All is 0, so an unset mode reads as All.
        /// </summary>
        All = 0,
        Tunnel,
        Section,
    }
    public enum ShowReportType
    {
        /// <summary>
        /// ShowBars is 2, a third choice beside the table options rather than a combination of
        /// them, since this enum has no Flags attribute.
        /// </summary>
        NoTables = 0,
        ShowTables,
        ShowBars,
    }
}
