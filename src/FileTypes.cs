namespace BELRORO
{
    /// <summary>
    /// Selects which model kinds apply. All covers both DTM and PointCloud files.
    /// </summary>
    public enum FileTypes
    {
        /// <summary>
        /// A DTM (.gpf) file
        /// </summary>
        DTM,
        /// <summary>
        /// A Point Cloud (.ngd) file
        /// </summary>
        PointCloud,
        /// <summary>
        /// a DTM or a PointCloud file
        /// </summary>
        All
    }
}
