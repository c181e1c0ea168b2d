namespace BELRORO
{
    /// <summary>
    /// Both calls return a bool that tells whether the load or save happened, so check the result.
    /// </summary>
    public interface IWorkspace
    {
        /// <summary>
        /// Loads the specified workspace file
        /// </summary>
        /// <param name="fileName">File path of the workspace file to load</param>
        /// <returns>Whether we loaded or not</returns>
        bool LoadWorkspace(string fileName);

        /// <summary>
        /// Saves the current workspace to a file
        /// </summary>
        /// <param name="fileName">File path to save the workspace to</param>
        /// <returns>Whether the file saved or not</returns>
        bool SaveWorkspace(string fileName);
    }

}
