/*
 * Loads and saves the tunnel machine templates of a project as a text file. The constructor fixes
 * the path and reads it at once. ReadFile replaces both the machine list and the current name, and
 * WriteFile rewrites the whole file from the list. Setting CurrentMachine writes only to a file
 * that already exists, so a project gets the file only through an explicit WriteFile call. Numbers
 * are written in round-trip form with the invariant culture, so values read back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// The machine templates of a project, kept in &lt;project folder&gt;\TunnelMachines.txt:
    ///   ;BELMETO Tunnel Machines Version 1
    ///   current=&lt;machine name&gt;
    ///   [machine]                 one block per machine
    ///   name=, shieldradius=, centreoffsetx=, centreoffsety=, startchainage=, tbmlength=
    ///   point=&lt;id&gt;,x,y,z        one line per control point
    /// Numbers use a full stop for the decimal sign.
    /// </summary>
    public class TunnelMachines
    {
        public const string MachineFileName = "TunnelMachines.txt";
        private const string FileHeader = ";BELMETO Tunnel Machines Version 1";

        /// <summary>
        /// Never null: the setter and the file reader both store strings, and the setter turns null
        /// into "".
        /// </summary>
        private string currentMachine = "";

        public TunnelMachines(string projectFolder)
        {
            // A null folder becomes "", which leaves the bare file name, a path relative to the
            // working directory.
            FilePath = Path.Combine(NativePath(projectFolder ?? ""), MachineFileName);
            ReadFile();
        }

        public string FilePath { get; }

        public List<TBMControlPoints> MachineCoordinateSets { get; set; } = new List<TBMControlPoints>();

        /// <summary>The machine last chosen; a change is kept in the file when it exists.</summary>
        public string CurrentMachine
        {
            get { return currentMachine; }
            set
            {
                string newValue = value ?? "";
                // Setting the same name again writes nothing.
                if (newValue != currentMachine)
                {
                    currentMachine = newValue;
                    if (File.Exists(FilePath))
                    {
                        WriteFile();
                    }
                }
            }
        }

        /// <summary>The machine of that name, or a new machine without control points when no template has it.</summary>
        public TBMControlPoints GetCurrentMachine(string machineId)
        {
            // Names match without regard to case. The fallback machine is new each call and is not
            // added to MachineCoordinateSets.
            return MachineCoordinateSets.FirstOrDefault(m => string.Equals(m.TBMID, machineId, StringComparison.OrdinalIgnoreCase)) ?? new TBMControlPoints();
        }

        /// <summary>Reads the templates again; a missing file gives no machines.</summary>
        public void ReadFile()
        {
            // State is cleared before the existence check, so a missing file leaves no machines
            // and an empty current name.
            MachineCoordinateSets = new List<TBMControlPoints>();
            currentMachine = "";
            if (!File.Exists(FilePath))
            {
                return;
            }
            // Until the first "[machine]" line, machine is null and lines belong to the file as a
            // whole, where only "current" is read.
            TBMControlPoints machine = null;
            foreach (string raw in File.ReadAllLines(FilePath))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.Equals("[machine]", StringComparison.OrdinalIgnoreCase))
                {
                    machine = new TBMControlPoints();
                    MachineCoordinateSets.Add(machine);
                    continue;
                }
                int eq = line.IndexOf('=');
                // Lines without '=' or starting with '=' are ignored.
                if (eq <= 0)
                {
                    continue;
                }
                // Keys are compared in lower case, so "ShieldRadius=" works too.
                string key = line.Substring(0, eq).Trim().ToLowerInvariant();
                string value = line.Substring(eq + 1).Trim();
                if (machine == null)
                {
                    if (key == "current")
                    {
                        currentMachine = value;
                    }
                    continue;
                }
                double number;
                switch (key)
                {
                    case "name": machine.TBMID = value; break;
                    // An unparseable number leaves the property at its previous value.
                    case "shieldradius": if (TryNumber(value, out number)) machine.ShieldRadius = number; break;
                    case "centreoffsetx": if (TryNumber(value, out number)) machine.CentreOffsetX = number; break;
                    case "centreoffsety": if (TryNumber(value, out number)) machine.CentreOffsetY = number; break;
                    case "startchainage": if (TryNumber(value, out number)) machine.StartChainage = number; break;
                    case "tbmlength": if (TryNumber(value, out number)) machine.TBMLength = number; break;
                    case "point":
                        string[] f = value.Split(',');
                        // A point line needs an id and three numbers; a bad one is dropped without
                        // error, and extra fields are ignored.
                        if (f.Length >= 4 && TryNumber(f[1], out double x) && TryNumber(f[2], out double y) && TryNumber(f[3], out double z))
                        {
                            machine.Points.Add(new DTMPoint(x, y, z) { PointID = f[0].Trim() });
                        }
                        break;
                }
            }
        }

        /// <summary>Writes the templates, making the project folder when needed.</summary>
        public void WriteFile()
        {
            string folder = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(FileHeader);
            sb.AppendLine("current=" + currentMachine);
            foreach (TBMControlPoints m in MachineCoordinateSets)
            {
                sb.AppendLine("[machine]");
                sb.AppendLine("name=" + m.TBMID);
                sb.AppendLine("shieldradius=" + Number(m.ShieldRadius));
                sb.AppendLine("centreoffsetx=" + Number(m.CentreOffsetX));
                sb.AppendLine("centreoffsety=" + Number(m.CentreOffsetY));
                sb.AppendLine("startchainage=" + Number(m.StartChainage));
                sb.AppendLine("tbmlength=" + Number(m.TBMLength));
                foreach (DTMPoint p in m.Points)
                {
                    // Commas in a point id become spaces, so the line splits back into exactly the
                    // id and three numbers when read.
                    sb.AppendLine("point=" + (p.PointID ?? "").Replace(",", " ") + "," + Number(p.X) + "," + Number(p.Y) + "," + Number(p.Z));
                }
            }
            // The file is replaced whole with the current list.
            File.WriteAllText(FilePath, sb.ToString());
        }

        private static string Number(double value)
        {
            // "R" keeps enough digits for the double to read back exactly, with a full stop as the
            // decimal sign.
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static bool TryNumber(string text, out double value)
        {
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static string NativePath(string path)
        {
            // On Windows the path is used as given; elsewhere backslashes become the platform
            // separator, so Windows-style project paths still resolve.
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
