/*
 * Shared, settable static colours for themed drawing. Several are derived from formColourMain or
 * formColourSecondary, but only once, when the type initialises. Assigning a new formColourMain
 * later does not update them.
 */
using System.Drawing;

namespace BELRORO.Controls.Rendering
{
    /// <summary>
    /// Provides standard colour settings for the dark theme.  All colours are centralised here to ensure the look is uniform.
    /// </summary>
    public class ObjectColors
    {
        public static Color formColourMain { get; set; } = Color.FromArgb(50, 50, 50);
        /// <summary>
        /// Static initialisers run in written order, so this reads the value set just above: 50 -
        /// 10 gives (40, 40, 40). Moving it above its source would read an empty colour and make
        /// FromArgb reject -10.
        /// </summary>
        public static Color formLineColour { get; set; } = Color.FromArgb(formColourMain.R - 10, formColourMain.G - 10, formColourMain.B - 10);
        public static Color textColour { get; set; } = Color.FromArgb(255, 255, 255);                   // White.
        /// <summary>
        /// 50 + 65 gives (115, 115, 115). formColour3 then adds 15 to reach (130, 130, 130).
        /// </summary>
        public static Color formColourSecondary { get; set; } = Color.FromArgb(formColourMain.R + 65, formColourMain.G + 65, formColourMain.B + 65);
        public static Color formColour3 { get; set; } = Color.FromArgb(formColourSecondary.R + 15, formColourSecondary.G + 15, formColourSecondary.B + 15);
        /// <summary>
        /// Copies formColourSecondary's value once; later changes to either one do not carry over
        /// to the other.
        /// </summary>
        public static Color noState { get; set; } = formColourSecondary;
        public static Color mDown { get; set; } = Color.FromArgb(50, 150, 0);
        public static Color objDisabled { get; set; } = Color.FromArgb(formColourMain.R + 20, formColourMain.G + 20, formColourMain.B + 20);
        /// <summary>
        /// From noState's 115, adding 25 gives (140, 140, 140).
        /// </summary>
        public static Color mOver { get; set; } = Color.FromArgb(noState.R + 25, noState.G + 25, noState.B + 25);

        public static Color borderFocus { get; set; } = Color.FromArgb(24, 24, 24);
        public static Color borderUnfocused { get; set; } = Color.FromArgb(56, 56, 56);
        public static Color borderDisabled { get; set; } = Color.FromArgb(48, 48, 48);

        public static Color topMenuButtonPressed { get; set; } = Color.FromArgb(115, 115, 115);
        public static Color topMenuButtonNoState { get; set; } = Color.FromArgb(76, 76, 76);
        public static Color topMenuButtonHover { get; set; } = Color.FromArgb(90, 90, 90);
    }
}
