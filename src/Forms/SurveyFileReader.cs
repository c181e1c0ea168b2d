using System.Collections.Generic;
using System.IO;
using BELMETO.Import;
using BELMETO.Models;

namespace BELRORO.Forms
{
    /// <summary>
    /// Opens survey point files as models (layouts in BELMETO.Import.SurveyFiles). A file that
    /// can't be read throws, for the caller's own error message.
    /// </summary>
    public static class SurveyFileReader
    {
        /// <summary>
        /// A GPF file with its ".tri" triangles. TBM Control passes its ".pdf" coordinate files
        /// here too; those are read as survey point data files.
        /// </summary>
        public static DTM ImportNRGGPF(string filePath)
        {
            if (Path.GetExtension(filePath).ToUpperInvariant() == ".PDF")
            {
                return ImportNRGPDF(filePath);
            }
            return SurveyFiles.ReadGPF(filePath);
        }

        /// <summary>A ".pdf" survey point data file (not an Adobe PDF).</summary>
        public static DTM ImportNRGPDF(string filePath)
        {
            return SurveyFiles.ReadPDF(filePath);
        }

        /// <summary>
        /// One model of all the grid files; with appendModel, only the cells that lie within that
        /// model are taken.
        /// </summary>
        public static DTM ImportASC(List<string> filelist, DTM appendModel)
        {
            return SurveyFiles.ReadASC(filelist, appendModel);
        }
    }
}
