using System;
using Microsoft.Win32;

namespace BELRORO
{
    /// <summary>
    /// Keeps settings by application, section and key in the current user's registry, at the same
    /// place as the Visual Basic GetSetting/SaveSetting functions
    /// (HKCU\Software\VB and VBA Program Settings\app\section). On Mono the registry is the one Mono
    /// keeps in the user's profile.
    /// </summary>
    public class RegistryController
    {
        private const string RootPath = @"Software\VB and VBA Program Settings";

        private static string SectionPath(string app, string section)
        {
            return RootPath + @"\" + app + @"\" + section;
        }

        /// <summary>
        /// The stored value, or defaultValue when the section or key is missing (null when no
        /// default is given, so a caller can tell "nothing stored" from an empty value).
        /// </summary>
        public string GetRegistrySetting(string app, string section, string key, string defaultValue = null)
        {
            try
            {
                using (RegistryKey sectionKey = Registry.CurrentUser.OpenSubKey(SectionPath(app, section)))
                {
                    object value = sectionKey?.GetValue(key);
                    return value == null ? defaultValue : value.ToString();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return defaultValue;
            }
        }

        /// <summary>
        /// Stores value under the key, or defaultValue when value is null or empty. Returns false
        /// when there is nothing to store or the registry refuses the write.
        /// </summary>
        public bool AddRegistrySetting(string app, string section, string key, string value, string defaultValue = null)
        {
            string toStore = string.IsNullOrEmpty(value) ? defaultValue : value;
            if (toStore == null)
            {
                return false;
            }
            try
            {
                using (RegistryKey sectionKey = Registry.CurrentUser.CreateSubKey(SectionPath(app, section)))
                {
                    sectionKey.SetValue(key, toStore, RegistryValueKind.String);
                    sectionKey.Flush();
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes one key. Returns false when it was not there or could not be removed.
        /// </summary>
        public bool DeleteRegistrySetting(string app, string section, string key)
        {
            try
            {
                using (RegistryKey sectionKey = Registry.CurrentUser.OpenSubKey(SectionPath(app, section), true))
                {
                    if (sectionKey == null || sectionKey.GetValue(key) == null)
                    {
                        return false;
                    }
                    sectionKey.DeleteValue(key);
                    sectionKey.Flush();
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes a whole section with every key in it. Returns false when it was not there.
        /// </summary>
        public bool DeleteRegistrySection(string app, string section)
        {
            try
            {
                using (RegistryKey appKey = Registry.CurrentUser.OpenSubKey(RootPath + @"\" + app, true))
                {
                    if (appKey == null)
                    {
                        return false;
                    }
                    using (RegistryKey sectionKey = appKey.OpenSubKey(section))
                    {
                        if (sectionKey == null)
                        {
                            return false;
                        }
                    }
                    appKey.DeleteSubKeyTree(section);
                    appKey.Flush();
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Every key of the section and its value as rows of [key, value], like the Visual Basic
        /// GetAllSettings; null when the section is missing or holds no keys.
        /// </summary>
        public string[,] GetAllSettingsFromSection(string app, string section)
        {
            try
            {
                using (RegistryKey sectionKey = Registry.CurrentUser.OpenSubKey(SectionPath(app, section)))
                {
                    if (sectionKey == null)
                    {
                        return null;
                    }
                    string[] names = sectionKey.GetValueNames();
                    if (names.Length == 0)
                    {
                        return null;
                    }
                    string[,] settings = new string[names.Length, 2];
                    for (int i = 0; i < names.Length; i++)
                    {
                        settings[i, 0] = names[i];
                        settings[i, 1] = sectionKey.GetValue(names[i])?.ToString();
                    }
                    return settings;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }
    }
}
