namespace BELRORO.Controls
{
    /// <summary>
    /// A BELMETOButton that keeps the dark look whatever the theme.
    /// </summary>
    public class BELMETOButtonDark : BELMETOButton
    {
        protected override bool IsLightTheme
        {
            get { return false; }
        }
    }
}
