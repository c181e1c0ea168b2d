/*
 * The tests check that the program's settings survive a save: values set on the static
 * ApplicationSettings objects are written by SaveSettings and read back by fresh settings objects
 * built from the same file path. They also check that a section no settings class writes is kept,
 * and that filter arguments round-trip under a comma decimal culture. A second class checks how
 * RegistryController stores, lists, defaults and deletes values by app, section and key.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using BELMETO.Settings;
using BELRORO.Services;
using BELRORO.Settings;
using Xunit;

namespace BELRORO.Tests
{
    /// <summary>
    /// ApplicationSettings.SaveSettings writes cloudEx.ini so that the settings classes read the
    /// values back at the next start.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private readonly string settingsPath;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the program's own
        /// settings objects before they are replaced; Dispose casts them back by index, so the
        /// order here must match it.
        /// </summary>
        private readonly object[] saved = { ApplicationSettings.Window, ApplicationSettings.PointCloud, ApplicationSettings.Section, ApplicationSettings.Tunnel, ApplicationSettings.Line, ApplicationSettings.Point, ApplicationSettings.DTM, ApplicationSettings.Report };

        public SettingsTests()
        {
            // xUnit builds a new instance for each test, so every test gets its own temporary
            // folder and file.
            settingsPath = Path.Combine(Path.GetTempPath(), "belroro-settings-" + Guid.NewGuid().ToString("N"), "cloudEx.ini");
            // The tests read back from settingsPath after saving, so the save is expected to go to
            // the path held by the window settings; the fresh objects below start from defaults so
            // no earlier value leaks in.
            ApplicationSettings.Window = new WindowSettings { SettingsPath = settingsPath };
            ApplicationSettings.PointCloud = new PointCloudSettings();
            ApplicationSettings.Section = new SectionSettings();
            ApplicationSettings.Tunnel = new TunnelSettings();
            ApplicationSettings.Line = new LineSettings();
            ApplicationSettings.Point = new PointSettings();
            ApplicationSettings.DTM = new DTMSettings();
            ApplicationSettings.Report = new SectionReportSettings();
        }

        public void Dispose()
        {
            // Other tests share the program's settings, so they are put back.
            ApplicationSettings.Window = (WindowSettings)saved[0];
            ApplicationSettings.PointCloud = (PointCloudSettings)saved[1];
            ApplicationSettings.Section = (SectionSettings)saved[2];
            ApplicationSettings.Tunnel = (TunnelSettings)saved[3];
            ApplicationSettings.Line = (LineSettings)saved[4];
            ApplicationSettings.Point = (PointSettings)saved[5];
            ApplicationSettings.DTM = (DTMSettings)saved[6];
            ApplicationSettings.Report = (SectionReportSettings)saved[7];
            // The folder exists only if something was written, and the recursive delete also
            // removes the ini file inside it.
            if (Directory.Exists(Path.GetDirectoryName(settingsPath))) Directory.Delete(Path.GetDirectoryName(settingsPath), true);
        }

        [Fact]
        public void SavedCrossSectionSettingsAreReadBack()
        {
            ApplicationSettings.Section.Length = 12.5;
            // Negating the default makes the asserted value differ from what a fresh
            // SectionSettings holds, so the test fails if nothing is read from the file.
            ApplicationSettings.Section.ShowBounds = !new SectionSettings().ShowBounds;

            ApplicationSettings.SaveSettings();

            // A settings object built with a path takes its values from that file.
            var read = new SectionSettings(settingsPath);
            Assert.Equal(12.5, read.Length);
            Assert.Equal(ApplicationSettings.Section.ShowBounds, read.ShowBounds);
        }

        [Fact]
        public void SavedSettingsOfEveryClassAreReadBack()
        {
            ApplicationSettings.PointCloud.SplitDist1 = 321;
            ApplicationSettings.Tunnel.Tolerance = 0.125;
            ApplicationSettings.Line.PointSize = 7;
            ApplicationSettings.Point.PointSize = 9;
            ApplicationSettings.DTM.ShowPoints = false;
            ApplicationSettings.DTM.PointColour = Color.FromArgb(255, 10, 20, 30);
            ApplicationSettings.Report.NoteTypes[1] = NoteType.OriginEast;
            ApplicationSettings.Report.Notes[0] = "Ring 12, 50% grouted";

            ApplicationSettings.SaveSettings();

            Assert.Equal(321, new PointCloudSettings(settingsPath).SplitDist1);
            // TunnelSettings is read through LoadSettings rather than a path constructor.
            var tunnel = new TunnelSettings();
            tunnel.LoadSettings(settingsPath);
            Assert.Equal(0.125, tunnel.Tolerance);
            Assert.Equal(7, new LineSettings(settingsPath).PointSize);
            Assert.Equal(9, new PointSettings(settingsPath).PointSize);
            var dtm = new DTMSettings(settingsPath);
            Assert.False(dtm.ShowPoints);
            // ARGB integers are compared because Color equality also compares name and state,
            // which can differ between a colour built from numbers and one read back.
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), dtm.PointColour.ToArgb());
            var report = new SectionReportSettings(settingsPath);
            Assert.Equal(NoteType.OriginEast, report.NoteTypes[1]);
            // Notes are expected as ten entries, the saved one followed by nine empty strings; its
            // comma and percent sign must survive the file.
            Assert.Equal(new[] { "Ring 12, 50% grouted" }.Concat(Enumerable.Repeat("", 9)), report.Notes);
        }

        [Fact]
        public void SavedFilterArgumentsAreReadBack()
        {
            // A distance filter has one argument, which holds no comma.
            ApplicationSettings.PointCloud.FilterArguments = new System.Collections.Generic.List<double> { 0.25 };
            ApplicationSettings.SaveSettings();
            Assert.Equal(new[] { 0.25 }, new PointCloudSettings(settingsPath).FilterArguments);

            // Where the decimal mark is a comma, a fractional value is not split at it.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE, 1.5 formats as "1,5", so reading the saved list by splitting at commas
            // would give 1, 5, 2, 0 and 75, five values instead of three.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                ApplicationSettings.PointCloud.FilterArguments = new System.Collections.Generic.List<double> { 1.5, 2, 0.75 };
                ApplicationSettings.SaveSettings();
                Assert.Equal(new[] { 1.5, 2, 0.75 }, new PointCloudSettings(settingsPath).FilterArguments);
            }
            finally
            {
                // The culture is restored even when an assertion throws, so later tests don't
                // format numbers with a comma.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SavingKeepsSectionsNoSettingsClassWrites()
        {
            // WriteAllText needs the folder to exist first.
            Directory.CreateDirectory(Path.GetDirectoryName(settingsPath));
            // The file already holds a section that no settings class writes; the assertion
            // requires the save to keep it rather than replace the whole file.
            File.WriteAllText(settingsPath, "[ExtrudeLine]\nHeight = 4\n");

            ApplicationSettings.SaveSettings();

            Assert.Contains("[ExtrudeLine]", File.ReadAllText(settingsPath));
        }
    }

    /// <summary>
    /// RegistryController keeps settings by app, section and key, in the shape
    /// ProjectController.GetAllProjects and FeatureTemplateController expect.
    /// </summary>
    public class RegistryTests : IDisposable
    {
        /// <summary>
        /// A unique app name keeps each test's registry keys apart from every other test.
        /// </summary>
        private readonly string app = "BELRORO.Tests." + Guid.NewGuid().ToString("N");
        private readonly RegistryController registry = new RegistryController();

        public void Dispose()
        {
            // Visual Basic's SaveSetting keeps values under this key; passing false means no
            // exception is thrown when a test created nothing.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\VB and VBA Program Settings\" + app, false);
        }

        [Fact]
        public void GetAllSettingsFromSectionListsWhatWasAdded()
        {
            Assert.True(registry.AddRegistrySetting(app, "Project", "Alpha", "one"));
            Assert.True(registry.AddRegistrySetting(app, "Project", "Beta", "two"));

            string[,] all = registry.GetAllSettingsFromSection(app, "Project");

            // Each row is one key, with the name in column 0 and the value in column 1.
            Assert.Equal(2, all.GetLength(0));
            for (int i = 0; i < all.GetLength(0); i++)
            {
                // The order of the rows is not assumed, so each value is matched through its own
                // name.
                Assert.Equal(all[i, 0] == "Alpha" ? "one" : "two", all[i, 1]);
                Assert.Equal(all[i, 1], registry.GetRegistrySetting(app, "Project", all[i, 0]));
            }
        }

        [Fact]
        public void GetAllSettingsFromSectionIsNullForAnEmptySection()
        {
            // An empty section gives null rather than an empty array, both before any key exists
            // and after the last key is deleted.
            Assert.Null(registry.GetAllSettingsFromSection(app, "Project"));

            registry.AddRegistrySetting(app, "Project", "Alpha", "one");
            Assert.True(registry.DeleteRegistrySetting(app, "Project", "Alpha"));

            Assert.Null(registry.GetAllSettingsFromSection(app, "Project"));
        }

        [Fact]
        public void MissingKeyGivesTheDefaultOrNull()
        {
            Assert.Null(registry.GetRegistrySetting(app, "Project", "Missing"));
            Assert.Equal("8", registry.GetRegistrySetting(app, "Project", "Missing", "8"));
        }

        [Fact]
        public void AnEmptyValueStoresTheDefault()
        {
            // The stored value is empty, so the default given here is what gets written, and
            // reading without a default then returns it.
            registry.AddRegistrySetting(app, "Project", "CurrentProject", "", "Default Project");

            Assert.Equal("Default Project", registry.GetRegistrySetting(app, "Project", "CurrentProject"));
        }
    }
}
