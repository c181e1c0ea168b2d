using System.Windows.Forms;

namespace BELRORO.Controls
{
    /// <summary>
    /// Tab page in the colours of the current theme (WindowSettings.SetupTheme keeps them in
    /// Properties.Settings).
    /// </summary>
    public class BELMETOTabPage : TabPage
    {
        public BELMETOTabPage()
        {
            BackColor = Properties.Settings.Default.BackgroundColor;
            ForeColor = Properties.Settings.Default.TextColor;
        }
    }
}
