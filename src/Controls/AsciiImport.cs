namespace BELRORO.Controls
{
    /// <summary>
    /// How the ASCII import dialog was left: NONE until the user cancels.
    /// </summary>
    public enum AsciiImport
    {
        NONE,
        CANCEL
    }
}
