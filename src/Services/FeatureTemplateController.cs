/*
 * Keeps a list of feature template files as entries in the "BELMETO"/"FeatureTemplates" registry
 * section through Program.RegistryController, storing each file's full path as both the entry name
 * and its value. Adding a template first checks that the file exists, and listing the templates
 * prunes entries whose files have gone. FeatureTemplate wraps one path together with its bare file
 * name.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace BELRORO.Services
{
    /// <summary>
    /// Stores template file paths in the registry under "BELMETO"/"FeatureTemplates".
    /// </summary>
    public static class FeatureTemplateController
    {

        /// <summary>
        /// Returns false without touching the registry when the file does not exist; otherwise
        /// returns whatever the registry write reports.
        /// </summary>
        public static bool AddTemplate(string templatePath)
        {
            if (!File.Exists(templatePath))
            {
                return false;
            }

            string templateName = templatePath;
            string templateValue = templatePath;

            if (Program.RegistryController.AddRegistrySetting("BELMETO", "FeatureTemplates", templateValue, templateName))
            {
                return true;
            }
            return false;
        }

        public static bool RemoveTemplate(string templatePath)
        {
            if (Program.RegistryController.DeleteRegistrySetting("BELMETO", "FeatureTemplates", templatePath ))
            {
                return true;
            }

            return false;
        }

        public static List<string> GetAllTemplates()
        {
            var list = new List<string>();

            // A null result from the registry is passed on as null, not as an empty list.
            var paths = Program.RegistryController.GetAllSettingsFromSection("BELMETO", "FeatureTemplates");

            //strings will return a multi dimensional array
            if (paths == null) return null;

            // The settings come back as a two-column array, so Length / 2 is the row count: three
            // entries give Length 6 and three passes. Only column 0 is read.
            for (var i = 0; i < paths.Length / 2; i++)
            {
                if (File.Exists(paths[i,0]))
                {
                    list.Add(paths[i, 0]);
                }
                else
                {
                    // Listing has a side effect: a registered path whose file no longer exists is
                    // deleted from the registry and left out of the returned list.
                    RemoveTemplate(paths[i, 0]);
                }
            }

            return list;
        }
    }

    public class FeatureTemplate
    {
        public string FileName { get; private set; }
        public string FilePath { get; private set; }

        /// <summary>
        /// FileName drops folder and extension, e.g. "C:\T\Roads.belmeto" gives "Roads".
        /// </summary>
        public FeatureTemplate(string filePath)
        {
            FileName = Path.GetFileNameWithoutExtension(filePath);
            FilePath = filePath;
        }
    }
}
