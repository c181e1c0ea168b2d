using System;
using System.Globalization;
using System.IO;

namespace BELMETO.Settings
{
    /// <summary>
    /// A registered project: its name, the folder that holds its folder (the project's files are
    /// in ProjectPath\Name), when it was created and last changed, and the scale factor and
    /// extents imported from a project .ini file.
    /// </summary>
    public class Project
    {
        private const char Separator = '|';

        public string Name { get; set; }

        public string ProjectPath { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public double ScaleFactor { get; set; } = 1.0;

        public double ExtentsMinX { get; set; }
        public double ExtentsMinY { get; set; }
        public double ExtentsMaxX { get; set; }
        public double ExtentsMaxY { get; set; }

        /// <summary>A project of that name in the default folder (Documents\BELMETO Surveys), created now.</summary>
        public Project(string name)
        {
            Name = name ?? "";
            ProjectPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BELMETO Surveys");
            Created = DateTime.Now;
            Modified = Created;
        }

        /// <summary>
        /// The project as kept in the registry under its name: created, modified, scale factor,
        /// the four extents and the path, separated by '|' (the path last, so it may hold any
        /// character); dates in round-trip form, numbers with a full stop.
        /// </summary>
        public string FormatToSettingString()
        {
            return string.Join(Separator.ToString(),
                Created.ToString("o", CultureInfo.InvariantCulture),
                Modified.ToString("o", CultureInfo.InvariantCulture),
                Number(ScaleFactor),
                Number(ExtentsMinX),
                Number(ExtentsMinY),
                Number(ExtentsMaxX),
                Number(ExtentsMaxY),
                ProjectPath ?? "");
        }

        /// <summary>
        /// A project of this one's name with the values read from a setting string. Fields that
        /// are missing or do not parse keep this project's values.
        /// </summary>
        public Project FormatFromSettingString(string setting)
        {
            Project project = new Project(Name)
            {
                ProjectPath = ProjectPath,
                Created = Created,
                Modified = Modified,
                ScaleFactor = ScaleFactor,
                ExtentsMinX = ExtentsMinX,
                ExtentsMinY = ExtentsMinY,
                ExtentsMaxX = ExtentsMaxX,
                ExtentsMaxY = ExtentsMaxY
            };
            if (string.IsNullOrEmpty(setting))
            {
                return project;
            }
            string[] f = setting.Split(new[] { Separator }, 8);
            if (f.Length < 8)
            {
                // A bare path is all an older entry holds.
                if (f.Length == 1)
                {
                    project.ProjectPath = f[0];
                }
                return project;
            }
            if (DateTime.TryParse(f[0], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime created))
            {
                project.Created = created;
            }
            if (DateTime.TryParse(f[1], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime modified))
            {
                project.Modified = modified;
            }
            double value;
            if (TryNumber(f[2], out value)) project.ScaleFactor = value;
            if (TryNumber(f[3], out value)) project.ExtentsMinX = value;
            if (TryNumber(f[4], out value)) project.ExtentsMinY = value;
            if (TryNumber(f[5], out value)) project.ExtentsMaxX = value;
            if (TryNumber(f[6], out value)) project.ExtentsMaxY = value;
            project.ProjectPath = f[7];
            return project;
        }

        public override string ToString()
        {
            return Name;
        }

        private static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static bool TryNumber(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
