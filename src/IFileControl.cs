using BELMETO.Models;

namespace BELRORO
{
    /// <summary>
    /// Tracks the open DTM models and which one is in the foreground. CanSave takes the file name
    /// by ref, so it can hand a changed name back to the caller.
    /// </summary>
    public interface IFileControl
    {
        /// <summary>
        /// Sets the specified <see cref="DTM"/> as the foreground
        /// </summary>
        /// <param name="model">The model to set</param>
        void LoadForegroundModel(DTM model);

        /// <summary>
        /// Returns the foreground model
        /// </summary>
        DTM GetForeGroundModel();

        /// <summary>
        /// Unloads the specified model
        /// </summary>
        /// <param name="model">Model to unload</param>
        void UnloadModel(DTM model);
      
        /// <summary>
        /// Returns whether the specified file is in our files
        /// </summary>
        bool ContainsFile(DTM file);

        /// <summary>
        /// Updates the specified model to a new file
        /// </summary>
        /// <param name="oldModel">Original Model</param>
        /// <param name="newModel">New Model</param>
        void UpdateModel(DTM oldModel, DTM newModel);

        /// <summary>
        /// Separate from UpdateModel, which swaps the stored model. This call refreshes what is
        /// shown.
        /// </summary>
        void UpdateView();

        /// <summary>
        /// Returns true if the file can be saved
        /// </summary>
        bool CanSave(ref string fileName);

        /// <summary>
        /// Saves the current model, if we already have a file path reference
        /// </summary>
        /// <returns>True when complete</returns>
        bool SaveModel();

        /// <summary>
        /// Saves the current model to a different filename
        /// </summary>
        /// <returns>True when complete</returns>
        bool SaveModelAs();

        /// <summary>
        /// Closes the current file
        /// </summary>
        /// <returns>True if we changed anything</returns>
        bool CloseFile();
    }
}
