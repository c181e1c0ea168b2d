/*
 * Loads feature-code libraries from either a .belmeto file, using its "[FEATURES/]" section, or an
 * ini file, using its "Features" section. It can also save a library as a .belmeto file, which is
 * then registered as a template. Each public method opens a file dialog rooted at the current
 * project's folder when no path is given. It returns null or false when the dialog is cancelled or
 * the path names no file. Both readers return features grouped in a char-keyed dictionary, and the
 * list-based writer groups its input the same way before writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using IniParser;
using IniParser.Model;
using BELMETO.Models;
using BELMETO.Native.BELMETOFile;
using BELRORO.Settings;

namespace BELRORO.Services
{

    /// <summary>
    /// Imports feature-code libraries from .belmeto or .ini files and saves them as registered
    /// templates. Results are grouped into a char-keyed dictionary.
    /// </summary>
    public static class FeaturesIO
    {

        #region Input/Output

        /// <summary>
        /// Opens and reads an BELMETO file containing Features,
        /// No FilePath uses an OpenFileDialog
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static Dictionary<char, List<Feature>> OpenFeaturesFromBELMETOFile(string filePath = null)
        {
            // A null path means the user picks the file; cancelling the dialog returns null before
            // any reading is done.
            if (filePath == null)
            {
                OpenFileDialog ofd = new OpenFileDialog
                {
                    Multiselect = false,
                    Title = "Select File(s) to Import Features From",
                    InitialDirectory = Program.ProjectController.GetCurrentProject().ProjectPath,
                    Filter = "BELMETO File (*.belmeto;) | *.belmeto; "
                };
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    filePath = ofd.FileName;
                }
                else
                {
                    return null;
                }
            }
            // This also covers a path passed in by the caller that is blank or does not name an
            // existing file.
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath)) return null;

            BELMETORead belmetoData = new BELMETORead();
            StreamReader reader = new StreamReader(filePath);

            // Only the "[FEATURES/]" section is read. Its lines are parsed into features and then
            // grouped by DTMHelpers.FormatFeatures.
            var belmetoFeatureList = belmetoData.ReadSection(reader, "[FEATURES/]");

            var data = belmetoData.ParseFeatures(belmetoFeatureList);

            return DTMHelpers.FormatFeatures(data);
        }

        /// <summary>
        /// Opens and reads an INI file containing Features,
        /// No FilePath uses an OpenFileDialog
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static Dictionary<char, List<Feature>> OpenFeaturesFromIniFile(string filePath = null)
        {
            if (filePath == null)
            {
                OpenFileDialog ofd = new OpenFileDialog
                {
                    Multiselect = false,
                    Title = "Select File(s) to Import Features From",
                    InitialDirectory = Program.ProjectController.GetCurrentProject().ProjectPath,
                    Filter = "(*.ini;) | *.ini; "
                };
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    filePath = ofd.FileName;
                }
                else
                {
                    return null;
                }
            }
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath)) return null;
            IniData data = new IniData();
            try
            {
                // Any read or parse exception is logged to the console and reported as null, so
                // callers cannot tell it apart from a cancelled dialog.
                data = new IniParser.Parser.IniDataParser().Parse(File.ReadAllText(filePath));
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to load settings file: " + e.Message);
                return null;
            }
            var newSettings = new FeatureSettings(filePath);

            // A file without a "Features" section still returns the FeatureSettings dictionary,
            // which is not filled from this file.
            if (data != null && data.Sections.ContainsSection("Features"))
            {
                newSettings.GetFeatureSettingsFromSection(data.Sections["Features"]);
            }

            return newSettings.FeaturesDictionary;
        }

        #endregion

        #region Templates

        /// <summary>
        /// Writes the grouped features as a .belmeto library and then registers the file as a
        /// template. The method returns true only when the file exists after writing.
        /// </summary>
        public static bool WriteFeaturesAsTemplate(Dictionary<char, List<Feature>> featureDict, string filePath = null)
        {
            if (filePath == null)
            {
                SaveFileDialog sfd = new SaveFileDialog {Title = "Save Current Features"};
                sfd.InitialDirectory = Program.ProjectController.GetCurrentProject().ProjectPath;
                sfd.Filter = "(*.belmeto;) | *.belmeto; ";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    filePath = sfd.FileName;
                }
                else
                {
                    return false;
                }
            }

            // A dialog that returns OK always yields a name, so this guards a blank path passed in
            // by the caller.
            if (string.IsNullOrWhiteSpace(filePath)) return false;

            BELMETOWrite writer = new BELMETOWrite();
            // The using block closes the writer before the existence check and registration below,
            // so the file is complete when it is registered.
            using (StreamWriter sw = new StreamWriter(filePath))
            {
                writer.WriteFeaturesLibrary(featureDict, sw);
            }

            // Registration happens only when the file exists. The result of AddTemplate does not
            // affect the return value.
            if (File.Exists(filePath))
            {
                FeatureTemplateController.AddTemplate(filePath);
                return true;
            }

            return false;
        }

        public static bool WriteFeaturesAsTemplate(List<Feature> featureList, string filePath = null)
        {
            BELMETORead im = new BELMETORead();
            
            // Groups the flat list with DTMHelpers.FormatFeatures and delegates, so the dialog,
            // saving and registration all follow the dictionary overload.
            if (WriteFeaturesAsTemplate(DTMHelpers.FormatFeatures(featureList), filePath))
            {
                return true;
            }

            return false;
            
        }

        #endregion
    }
}
