using System.Globalization;
using System.IO;
using BELMETO.Import;

namespace BELMETO.Export
{
    /// <summary>
    /// Writes a GPF point file: a header line, then one comma-separated line per point:
    /// number, code, easting, northing, level, and for cloud and coded points red, green, blue.
    /// Cloud points have no code; line vertices carry the line's code ("/ST" starts a line,
    /// "/CLOSE" closes it).
    /// </summary>
    public class GpfPointWriter : PointWriter
    {
        private readonly StreamWriter writer;
        private int number;

        public GpfPointWriter(string path)
        {
            writer = new StreamWriter(path, false);
            writer.WriteLine(SurveyFiles.GpfHeader);
        }

        public override void WriteLinePoint(double x, double y, double z, string code)
        {
            writer.WriteLine(string.Join(",", Next(), Code(code), F(x), F(y), F(z)));
        }

        public override void CloseWriter()
        {
            writer.Close();
        }

        protected override void WriteCloudPoint(double x, double y, double z, byte r, byte g, byte b, ushort intensity)
        {
            writer.WriteLine(string.Join(",", Next(), "", F(x), F(y), F(z), r.ToString(), g.ToString(), b.ToString()));
        }

        protected override void WriteCodedPoint(double x, double y, double z, byte r, byte g, byte b, string code)
        {
            writer.WriteLine(string.Join(",", Next(), Code(code), F(x), F(y), F(z), r.ToString(), g.ToString(), b.ToString()));
        }

        private string Next()
        {
            number++;
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Codes must not break the comma-separated columns.</summary>
        private static string Code(string code)
        {
            return (code ?? "").Replace(",", " ");
        }

        private static string F(double v)
        {
            return v.ToString("0.000", CultureInfo.InvariantCulture);
        }
    }
}
