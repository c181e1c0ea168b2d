// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog (Windows API Code
// Pack, Microsoft.WindowsAPICodePack.Shell.dll): the folder picker is handed on to Windows
// Forms' FolderBrowserDialog, a file pick to OpenFileDialog.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    /// <summary>
    /// An open dialog that picks a folder (IsFolderPicker) or a file; FileName is the choice.
    /// </summary>
    public class CommonOpenFileDialog : IDisposable
    {
        public bool IsFolderPicker { get; set; }

        public string InitialDirectory { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// The chosen folder or file after ShowDialog returned Ok.
        /// </summary>
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog())
                {
                    if (!string.IsNullOrEmpty(Title)) dialog.Description = Title;
                    if (!string.IsNullOrEmpty(InitialDirectory)) dialog.SelectedPath = InitialDirectory;
                    if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    FileName = dialog.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }
            }
            using (var dialog = new OpenFileDialog())
            {
                if (!string.IsNullOrEmpty(Title)) dialog.Title = Title;
                if (!string.IsNullOrEmpty(InitialDirectory)) dialog.InitialDirectory = InitialDirectory;
                if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                FileName = dialog.FileName;
                return CommonFileDialogResult.Ok;
            }
        }

        public void Dispose()
        {
        }
    }
}
