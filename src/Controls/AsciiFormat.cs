namespace BELRORO.Controls
{
    /// <summary>
    /// How one ASCII point file is laid out: the column delimiter, the header lines to skip and the
    /// column codes, one letter per column (e.g. "ssxyz" skips two columns, then reads easting,
    /// northing and level).
    /// </summary>
    public class AsciiFormat
    {
        public string Format { get; set; } = "";

        public string Delimiter { get; set; } = ",";

        public int SkipLines { get; set; }

        public AsciiFormat Copy()
        {
            return new AsciiFormat
            {
                Format = Format,
                Delimiter = Delimiter,
                SkipLines = SkipLines
            };
        }
    }
}
