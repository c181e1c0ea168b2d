using BELMETO.Settings;
using BELRORO.Settings;
using BELRORO.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BELRORO
{
    /// <summary>
    /// The start of the program and the objects that every window shares.
    /// </summary>
    public static class Program
    {
        public static Language Language { get; set; }

        public static MainWindow MainForm { get; set; }

        public static ProjectController ProjectController { get; set; }

        public static FileController FileController { get; set; }

        public static RegistryController RegistryController { get; set; }

        /// <summary>
        /// The licensed modules: DTM, point cloud, cross sections, tunnel. Only the licence sets them.
        /// </summary>
        public static List<bool> Permissions { get; } = new List<bool> { false, false, false, false };

        public static bool GetDTM() { return Permissions[0]; }

        public static bool GetPointCloud() { return Permissions[1]; }

        public static bool GetCrossection() { return Permissions[2]; }

        public static bool GetTunnel() { return Permissions[3]; }

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Initialize(args);

            MainForm = new MainWindow();
            Application.Run(MainForm);
        }

        /// <summary>
        /// Everything the main window needs before it is built, in the order the settings depend on
        /// each other.
        /// </summary>
        public static void Initialize(string[] args)
        {
            RegistryController = new RegistryController();

            // The window settings set the rail gauge of the project, so the tunnel settings come first.
            ApplicationSettings.Tunnel = new TunnelSettings();
            ApplicationSettings.Window = new WindowSettings(args, Application.ExecutablePath);
            string settingsPath = ApplicationSettings.Window.SettingsPath;
            ApplicationSettings.Tunnel.LoadSettings(settingsPath);
            ApplicationSettings.PointCloud = new PointCloudSettings(settingsPath);
            ApplicationSettings.Section = new SectionSettings(settingsPath);
            ApplicationSettings.Report = new SectionReportSettings(settingsPath);
            ApplicationSettings.Line = new LineSettings(settingsPath);
            ApplicationSettings.Point = new PointSettings(settingsPath);
            ApplicationSettings.DTM = new DTMSettings(settingsPath);
            // A missing features file leaves the default catalogue.
            string featuresPath = ApplicationSettings.Window.FeaturesPath;
            ApplicationSettings.Feature = File.Exists(featuresPath) ? new FeatureSettings(featuresPath) : new FeatureSettings();

            Language = new Language();
            Language.Setup();
            if (ApplicationSettings.Window.LanguageFile != "Default")
            {
                Language.ReadLanguageFile(ApplicationSettings.Window.SupportPath + "BELRORO\\Languages\\" + ApplicationSettings.Window.LanguageFile + ".ini");
            }

            ProjectController = new ProjectController();
            FileController = new FileController();
            // The scenes read the display settings that Settings > Options saves; until it has
            // saved once they start as the dialog's defaults.
            BELRORO.Forms.Settings.Settings.SaveDefaultDisplaySettings();
        }
    }
}
