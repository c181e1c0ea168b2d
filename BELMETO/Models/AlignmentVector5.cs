namespace BELMETO.Models
{
    /// <summary>
    /// Where a point lies against an alignment: chainage along it and offset square to it
    /// (positive to the right, looking up chainage).
    /// </summary>
    public class AlignmentVector5
    {
        public double chainage { get; set; }

        public double offset { get; set; }
    }
}
