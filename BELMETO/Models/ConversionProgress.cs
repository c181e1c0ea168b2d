namespace BELMETO.Models
{
    /// <summary>
    /// Stages of a point cloud conversion, in the order they run.
    /// </summary>
    public enum ConversionStage
    {
        PreparingFiles,
        GetBounds,
        BuildingOctree,
        FlushingOctree,
        FinalizingOctree
    }

    /// <summary>
    /// The state a conversion reports through BackgroundWorker.ReportProgress (as UserState).
    /// </summary>
    public class ConversionProgress
    {
        public ConversionStage Stage { get; set; }

        /// <summary>Overall progress, 0-100.</summary>
        public int PrimaryPercentage { get; set; }

        /// <summary>Progress within the current file or flush, 0-100.</summary>
        public int SecondaryPercentrage { get; set; }

        /// <summary>Name of the file being read.</summary>
        public string SecondaryMessage { get; set; }

        /// <summary>Points read so far from the current file.</summary>
        public long currentFilePoints { get; set; }

        /// <summary>Points in the current file.</summary>
        public long TotalFilePoints { get; set; }
    }
}
