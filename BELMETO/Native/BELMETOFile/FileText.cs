using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Number and text conventions shared by the model file readers and writers: invariant
    /// culture, round-trip doubles, no field separators inside text.
    /// </summary>
    internal static class FileText
    {
        public static string Num(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static string Int(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static double ParseNum(string text)
        {
            return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static bool TryParseNum(string text, out double value)
        {
            return double.TryParse((text ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static int ParseInt(string text)
        {
            return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static string Bool(bool value)
        {
            return value ? "1" : "0";
        }

        public static bool ParseBool(string text)
        {
            text = (text ?? "").Trim();
            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Text for a tab-separated field: tabs and line breaks become spaces, null becomes empty.</summary>
        public static string Text(string value)
        {
            return (value ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }

        /// <summary>
        /// The feature code of a string name: the name without its trailing string number
        /// ("KB12" gives "KB"); a name that is all digits is its own code.
        /// </summary>
        public static string FeatureCodeOf(string stringName)
        {
            var name = (stringName ?? "").Trim();
            var code = Regex.Replace(name, "[0-9]+$", "");
            return code.Length == 0 ? name : code;
        }
    }
}
