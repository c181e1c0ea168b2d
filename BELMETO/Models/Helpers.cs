using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BELMETO.Models
{
    /// <summary>
    /// File, folder and control helpers used by the settings classes and views.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// The text of an ini file in a form the IniParser parser accepts without error: each
        /// section appears once (repeats are merged), each key once per section (the last value
        /// wins), '#' comments and lines that are neither a section, a key=value pair nor a comment
        /// are left out. Keys before the first section are kept there.
        /// </summary>
        public static string GetSaneIniFile(string path)
        {
            string text = File.ReadAllText(NativePath(path));
            List<string> sectionOrder = new List<string>();
            Dictionary<string, List<KeyValuePair<string, string>>> sections = new Dictionary<string, List<KeyValuePair<string, string>>>();
            string current = "";
            sectionOrder.Add(current);
            sections[current] = new List<KeyValuePair<string, string>>();

            foreach (string rawLine in text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None))
            {
                string line = rawLine.Trim().TrimStart('\uFEFF');
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("["))
                {
                    int close = line.IndexOf(']');
                    string name = (close > 0 ? line.Substring(1, close - 1) : line.Substring(1)).Trim();
                    if (name.Length == 0)
                    {
                        continue;
                    }
                    current = name;
                    if (!sections.ContainsKey(current))
                    {
                        sectionOrder.Add(current);
                        sections[current] = new List<KeyValuePair<string, string>>();
                    }
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string key = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 1).Trim();
                if (key.Length == 0)
                {
                    continue;
                }
                List<KeyValuePair<string, string>> keys = sections[current];
                int existing = keys.FindIndex(k => k.Key == key);
                if (existing >= 0)
                {
                    keys[existing] = new KeyValuePair<string, string>(key, value);
                }
                else
                {
                    keys.Add(new KeyValuePair<string, string>(key, value));
                }
            }

            StringBuilder sb = new StringBuilder();
            foreach (string name in sectionOrder)
            {
                if (name.Length > 0)
                {
                    sb.Append('[').Append(name).Append(']').Append('\n');
                }
                foreach (KeyValuePair<string, string> kv in sections[name])
                {
                    sb.Append(kv.Key).Append(" = ").Append(kv.Value).Append('\n');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Names of the alignment folders under the project's "Alignment Strings" folder (each holds
        /// &lt;name&gt;\&lt;name&gt;.nst), sorted; empty when the folder does not exist.
        /// </summary>
        public static List<string> GetAlignmentList(string alignmentFolder)
        {
            string folder = NativePath(alignmentFolder);
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            return Directory.GetDirectories(folder)
                .Select(d => Path.GetFileName(d.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)))
                .Where(n => !string.IsNullOrEmpty(n))
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>Bytes free to the user on the drive (mounted volume) that holds the path.</summary>
        public static long GetFreeSpaceOnDrive(string path)
        {
            string full = Path.GetFullPath(NativePath(path));
            DriveInfo best = null;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                try
                {
                    if (!drive.IsReady)
                    {
                        continue;
                    }
                }
                catch (IOException)
                {
                    continue;
                }
                string root = drive.RootDirectory.FullName;
                if (full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && (best == null || root.Length > best.RootDirectory.FullName.Length))
                {
                    best = drive;
                }
            }
            return best != null ? best.AvailableFreeSpace : 0;
        }

        /// <summary>The panel's top-left corner in the client coordinates of the form that holds it.</summary>
        public static Point RelativeToForm(Panel panel)
        {
            int x = 0, y = 0;
            Control c = panel;
            while (c != null && !(c is Form))
            {
                x += c.Left;
                y += c.Top;
                c = c.Parent;
            }
            return new Point(x, y);
        }

        /// <summary>Backslash paths as written in the program, turned to this system's separator.</summary>
        private static string NativePath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
