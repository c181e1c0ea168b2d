using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace BELRORO.Settings
{
    public class Language
    {
        #region Variables

        /// <summary>
        /// Gets or sets the text for a key; returns the key itself if no text is stored for it
        /// </summary>
        public string this[string key]
        {
            get
            {
                string value = key;
                if (strings.TryGetValue(key, out value))
                {
                    return value;
                }
                else
                {
                    return key;
                }
            }
            set
            {
                if (strings.ContainsKey(key))
                {
                    strings[key] = value;
                }
                else
                {
                    strings.Add(key, value);
                }
            }
        }

        /// <summary>
        /// The list of words loaded from the language file as a list of paired strings.
        /// </summary>
        private Dictionary<string, string> strings = new Dictionary<string, string>();

        #endregion

        #region Settings Load

        /// <summary>
        /// Reads a language file and stores its key=value pairs
        /// </summary>
        public bool ReadLanguageFile(string filename)
        {
            try
            {
                if (!File.Exists(filename))
                {
                    return false;
                }

                using (StreamReader sr = new StreamReader(File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    if (sr.ReadLine() != ";BELMETO Language File Version 1")
                    {
                        return false;
                    }

                    bool flag = true;
                    while (flag)
                    {
                        try
                        {
                            string bufferString = sr.ReadLine();
                            if (!bufferString.Contains("="))
                            {
                                continue;
                            }
                            string[] bufferSt2 = bufferString.Split('=');
                            if (bufferSt2.Length != 2)
                            {
                                continue;
                            }
                            this[bufferSt2[0]] = bufferSt2[1];
                        }
                        catch
                        {
                            flag = false;
                        }
                    }
                }

                    return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Setting Save

        /// <summary>
        /// Writes the current key=value pairs to a language file
        /// </summary>
        public bool SaveLanguageFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                using (StreamWriter sw = new StreamWriter(File.Open(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.None)))
                {
                    sw.WriteLine(";BELMETO Language File Version 1");
                    foreach (string key in strings.Keys)
                    {
                        sw.WriteLine(key + "=" + strings[key]);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Setup
        /// <summary>
        /// Sets the initial language settings
        /// </summary>
        public void Setup()
        {
            #region Clear

            strings.Clear();

            #endregion

            #region MessageBox

            strings.Add("MB_CANCEL", "Cancel");
            strings.Add("MB_OK", "OK");
            strings.Add("MB_YES", "Yes");
            strings.Add("MB_NO", "No");
            strings.Add("MB_RETRY", "Retry");
            strings.Add("MB_ABORT", "Abort");
            strings.Add("MB_IGNORE", "Ignore");
            strings.Add("MB_APPLY", "Apply");
            strings.Add("MB_ACCEPT", "Accept");
            strings.Add("MB_ADD", "Add");
            strings.Add("MB_ADDALL", "Add All");
            strings.Add("MB_REMOVE", "Remove");
            strings.Add("MB_REMOVEALL", "Remove All");
            strings.Add("MB_CLEAR", "Clear");
            strings.Add("MB_EXIT", "Exit");
            strings.Add("MB_START", "Start");
            strings.Add("MB_END", "End");
            strings.Add("MB_PRINT", "Print");
            strings.Add("MB_CHANGE", "Change");
            strings.Add("MB_COPY", "Copy");
            strings.Add("MB_PASTE", "Paste");
            strings.Add("MB_DELETE", "Delete");
            strings.Add("MB_SAVE", "Save");
            strings.Add("MB_SAVEAS", "Save As");
            strings.Add("MB_BACK", "Back");
            strings.Add("MB_NEXT", "Next");
            strings.Add("MB_FINISH", "Finish");
            strings.Add("MB_UP", "Up");
            strings.Add("MB_DOWN", "Down");
            strings.Add("MB_EXPAND", "Expand");
            strings.Add("MB_COLLAPSE", "Collapse");
            strings.Add("MB_MERGE", "Merge");
            strings.Add("MB_LOAD", "Load");
            strings.Add("MB_0001", "Failed to verify the license information, software launched in evaluation mode.");
            strings.Add("MB_0002", "Error Code:");
            strings.Add("MB_0003", "License Verification Failed");
            strings.Add("MB_0004", "Error");
            strings.Add("MB_0005", "The file {0} could not be found.");
            strings.Add("MB_0006", "Cannot load more than one project file at a time.");
            strings.Add("MB_0007", "A converted point cloud with the name {0} already exists. Would you like to open it?");
            strings.Add("MB_0008", "File Exists");
            strings.Add("MB_0009", "Do you want to overwrite the existing conversion?");
            strings.Add("MB_0010", "Overwrite File");
            strings.Add("MB_0011", "Unable to convert E57 files at this time.");
            strings.Add("MB_0012", "Failed To Convert");
            strings.Add("MB_0013", "Not enough space on disk. The conversion process will required approximately {0}.");
            strings.Add("MB_0014", "BELRORO will now convert the selected pointcloud(s) to our data structure. This process may take some time. Once complete the converted file can be loaded from: {0}.");
            strings.Add("MB_0015", "Point Cloud Conversion");
            strings.Add("MB_0016", "A converted point cloud with the name {0} already exists. Would you like to open it?");
            strings.Add("MB_0017", "File Exists");
            strings.Add("MB_0018", "Cannot find the project folder.");
            strings.Add("MB_0019", "There are no point clouds loaded.");
            strings.Add("MB_0020", "Cannot find the installation folder.");
            strings.Add("MB_0021", "Cannot find the support folder.");
            strings.Add("MB_0022", "This Action is not supported with your current licence, please contact BELMETO for more information.");
            strings.Add("MB_0023", "Invalid Licence");
            strings.Add("MB_0024", "The selected string was not found.");
            strings.Add("MB_0025", "Could not find the selected project file. Would you like to remove it from the recents list?");
            strings.Add("MB_0026", "File Not Found");
            strings.Add("MB_0027", "You must enter a value");
            strings.Add("MB_0028", "There is no data to capture.");
            strings.Add("MB_0029", "Enter a name for the image");
            strings.Add("MB_0030", "A file with this name already exists. Do you want to overwrite it?");
            strings.Add("MB_0031", "Overwrite Warning");
            strings.Add("MB_0032", "Finished exporting image");
            strings.Add("MB_0033", "Export Successful");
            strings.Add("MB_0034", "A file is currently being loaded. Please wait for the file to finish loading.");
            strings.Add("MB_0035", "Unable to load the selected file.");
            strings.Add("MB_0036", "Failed to load");
            strings.Add("MB_0037", "You must open a point cloud first.");
            strings.Add("MB_0038", "Load Data");
            strings.Add("MB_0039", "Could not find the selected file.");
            strings.Add("MB_0040", "File Not Found");
            strings.Add("MB_0041", "The selected file is in the wrong format.");
            strings.Add("MB_0042", "There is no data to save.");
            strings.Add("MB_0043", "Save Complete.");
            strings.Add("MB_0044", "Saved");
            strings.Add("MB_0045", "Failed to save the file.");
            strings.Add("MB_0046", "Save Failed");
            strings.Add("MB_0047", "Select an Image");
            strings.Add("MB_0048", "There is nothing to export.");
            strings.Add("MB_0049", "Save As");
            strings.Add("MB_0050", "Output format unsupported at this time.");
            strings.Add("MB_0051", "There is already an export in process. Please try again when the export has completed.");
            strings.Add("MB_0052", "Export complete. Would you like to open the file in DTM Map?");
            strings.Add("MB_0053", "Success");
            strings.Add("MB_0054", "Export complete!");
            strings.Add("MB_0055", "The selected mode {0} is unsupported with the current control mode {1}.");
            strings.Add("MB_0056", "Unsupported Mode");
            strings.Add("MB_0057", "There are no selected points to filter.");
            strings.Add("MB_0058", "Filtering completed!");
            strings.Add("MB_0059", "This will remove the current filter, are you sure you wish to do this?");
            strings.Add("MB_0060", "Warning");
            strings.Add("MB_0061", "This will remove all created points from the model, are you sure you wish to do this?");
            strings.Add("MB_0062", "This will remove all created lines from the model, are you sure you wish to do this?");
            strings.Add("MB_0063", "Please load an alignment string first.");
            strings.Add("MB_0064", "BELRORO did not close correctly last session. Would you like to attempt to recover your previous data?");
            strings.Add("MB_0065", "Data Recovery");
            strings.Add("MB_0066", "You must set the format for: {0}.");
            strings.Add("MB_0067", "Format Not Set");
            strings.Add("MB_0068", "Please set a distance to filter by");
            strings.Add("MB_0069", "{0} is not a valid number.");
            strings.Add("MB_0070", "Invalid Input");
            strings.Add("MB_0071", "Please select a filter type");
            strings.Add("MB_0072", "{0} is not on the alignment.");
            strings.Add("MB_0073", "Clear all {0}?");
            strings.Add("MB_0074", "Clear All");
            strings.Add("MB_0075", "The minimum offset must be a valid number.");
            strings.Add("MB_0076", "The maximum offset must be a valid number.");
            strings.Add("MB_0077", "The sweep distance must be a valid number.");
            strings.Add("MB_0078", "The sweep distance must be above 0.");
            strings.Add("MB_0079", "There must be atleast one {0}.");
            strings.Add("MB_0080", "The entered value cannot be negative.");
            strings.Add("MB_0081", "The entered value cannot be 0.");
            strings.Add("MB_0082", "Start cannot be greater than the end.");
            strings.Add("MB_0083", "Failed to update settings with selected values");
            strings.Add("MB_0084", "Select An Image File");
            strings.Add("MB_0085", "Unabled to load the header image.");
            strings.Add("MB_0086", "Report saved. Would you like to open it?");
            strings.Add("MB_0087", "Failed to save the report.");
            strings.Add("MB_0088", "Center Offset is not a valid number.");
            strings.Add("MB_0089", "Horizontal Scale is not a valid number.");
            strings.Add("MB_0090", "Vertical Scale is not a valid number.");
            strings.Add("MB_0091", "X Scale Multiplier is not a valid number.");
            strings.Add("MB_0092", "The selected scale is not a valid number.");
            strings.Add("MB_0093", "The scale must be greater than 0.");
            strings.Add("MB_0094", "Failed to generate scale. The {0} cannot be less than or equal to 0.");
            strings.Add("MB_0095", "Failed to generate scales. Not all values are valid numbers.");
            strings.Add("MB_0096", "Failed to generate scales. The last scale must be atleast the first scale plus one interval.");
            strings.Add("MB_0097", "Drive Through Horizontal Offset must be a valid number.");
            strings.Add("MB_0098", "Drive Through Vertical Offset must be a valid number.");
            strings.Add("MB_0099", "{0} Step Size must be a valid number.");
            strings.Add("MB_0100", "{0} Step Size must be a valid number higher than 0.");
            strings.Add("MB_0101", "The data you pasted is in the wrong format for the cell");
            strings.Add("MB_0102", "Invalid Format");
            strings.Add("MB_0103", "Error deleting element.");
            strings.Add("MB_0104", "Exclude Clearances is not a valid number.");
            strings.Add("MB_0105", "Tolerance is not a valid number.");
            strings.Add("MB_0106", "Step Size is not a valid number.");
            strings.Add("MB_0107", "Shape Opacity is not a valid number.");
            strings.Add("MB_0108", "{0} Interval is not a valid number.");
            strings.Add("MB_0109", "{0} Interval must be greater than 0.");
            strings.Add("MB_0110", "Curve Segments is not a valid number.");
            strings.Add("MB_0111", "Curve Segements must be greater than or equal to 1.");
            strings.Add("MB_0112", "Select a Shape File");
            strings.Add("MB_0113", "Failed to save changes to the settings.");
            strings.Add("MB_0114", "Converting File(s)");
            strings.Add("MB_0115", "Select a LAS File");
            strings.Add("MB_0116", "Select a LAZ File");
            strings.Add("MB_0117", "Select File(s) to Import");
            strings.Add("MB_0118", "Select a E57 File");
            strings.Add("MB_0119", "Import BELMETO Shape File");
            strings.Add("MB_0120", "The selected plot size is too small to contain all the report information.");
            strings.Add("MB_0121", "{0} was not found on the list of available {1}.");
            strings.Add("MB_0122", "N/A");
            strings.Add("MB_0123", "There are no section to print");
            strings.Add("MB_0124", "Save Complete. Would you like to open the file?");
            strings.Add("MB_0125", "A Calculation Shape must be applied in order to export Tunnel Results");
            strings.Add("MB_0126", "Start {0} is not a valid number.");
            strings.Add("MB_0127", "End {0} is not a valid number.");
            strings.Add("MB_0128", "Interval is not a valid number.");
            strings.Add("MB_0129", "The selected Alignment file could not be found.");
            strings.Add("MB_0130", "Clear All {0}?");
            strings.Add("MB_0131", "This will remove all existing Cross Sections. Are you sure you wish to do this?");
            strings.Add("MB_0132", "This will remove all Lines, Points and Selection / Deselection Zones. Are you sure you wish to do this?");
            strings.Add("MB_0133", "Select a file to open");
            strings.Add("MB_0134", "Centre X is not a valid number.");
            strings.Add("MB_0135", "Centre Y is not a valid number.");
            strings.Add("MB_0136", "Sweep Angle is not a valid number.");
            strings.Add("MB_0137", "Shapes are interpolated at the vertices of each shape and at points on their perimeters selected radially according to the following parameters");
            strings.Add("MB_0138", "Are you sure you wish to clear the current shape control?");
            strings.Add("MB_0139", "Clear Shape Control");
            strings.Add("MB_0140", "Save Shape Control");
            strings.Add("MB_0141", "Enter a layer name for the shape control.");
            strings.Add("MB_0142", "Shape Control Layer");
            strings.Add("MB_0143", "The selected alignment was not found.");
            strings.Add("MB_0144", "There is no alignment loaded.");
            strings.Add("MB_0145", "There is no data to navigate to.");
            strings.Add("MB_0146", "There are no sections to print.");
            strings.Add("MB_0147", "Print Section");
            strings.Add("MB_0148", "Input a layer to assign the section data to.");
            strings.Add("MB_0149", "Export Section.");
            strings.Add("MB_0150", "Filtering was cancelled by user request.");
            strings.Add("MB_0151", "Filtering Points...");
            strings.Add("MB_0152", "Selecting Points...");
            strings.Add("MB_0153", "Loading File...");
            strings.Add("MB_0154", "{0} must be greater than 0.");
            strings.Add("MB_0155", "This will reset all display settings to their default values. Are you sure you wish to do this?");
            strings.Add("MB_0156", "Licence Required");
            strings.Add("MB_0157", "3D Indicator Size is not a valid number.");
            strings.Add("MB_0158", "The long section report requires atleast two cross section with a chainage value.");
            strings.Add("MB_0159", "Insufficient Data");
            strings.Add("MB_0160", "The long section report requires and alignment string be loaded.");
            strings.Add("MB_0161", "The section file must have a layer name.");
            strings.Add("MB_0162", "The current alignment contains no horizontal elements.");
            strings.Add("MB_0163", "Changing the alignment will remove all current chainage sections. Are you sure you want to change the alignment?");
            strings.Add("MB_0164", "The interval type has been chanaged. Would you like regenerate to the {0} using the new interval type?");
            strings.Add("MB_0165", "Regenerate {0}");
            strings.Add("MB_0166", "Select a File");
            strings.Add("MB_0167", "{0} Files");
            strings.Add("MB_0168", "This will clear the current {0}. Are you sure you wish to do this?");
            strings.Add("MB_0169", "Clear {0}");
            strings.Add("MB_0170", "There are no {0} to save.");
            strings.Add("MB_0171", "Do you want to overwrite the existing conversion?");
            strings.Add("MB_0172", "Overwrite File");
            strings.Add("MB_0173", "There is no current point cloud to merge with.");
            strings.Add("MB_0174", "Merging these files with the current point cloud will reset the current cross sections. Do you wish to proceed?");
            strings.Add("MB_0175", "BELRORO will now merge the selected pointcloud(s) with the current data structure. This process may take some time. Once complete the merged file can be loaded from: {0}.");
            strings.Add("MB_0176", "Point Cloud Merge");
            strings.Add("MB_0177", "This will replace your current {0}. Are you sure you wish to proceed?");
            strings.Add("MB_0178", "Autopopulate {0}");
            strings.Add("MB_0179", "There is unsaved user data. Do you wish to save it?");
            strings.Add("MB_0180", "Unsaved User Data");
            strings.Add("MB_0181", "Load Workspace");
            strings.Add("MB_0182", "Save Workspace");
            strings.Add("MB_0183", "BELRORO Beta has now expired. For more information please contact BELMETO at info@company.example");
            strings.Add("MB_0184", "BELRORO Beta Expired");
            strings.Add("MB_0185", "Loading this file will clear all the current user data. Do you wish to proceed?");
            strings.Add("MB_0186", "Open User Data");
            strings.Add("MB_0187", "There are unsaved cross section {0}. Do you wish to save them?");
            strings.Add("MB_0188", "Unsaved {0}");
            strings.Add("MB_0189", "Start {0} must be a valid number.");
            strings.Add("MB_0190", "Minimum number of points is not a valid whole number.");
            strings.Add("MB_0191", "There must be atleast one {0} section.");
            strings.Add("MB_0192", "No {0}");
            strings.Add("MB_0193", "Save Departures");
            strings.Add("MB_0194", "Octree Conversion");
            strings.Add("MB_0195", "Preparing Files...");
            strings.Add("MB_0196", "Generating Octree Bounds");
            strings.Add("MB_0197", "Building Octree...");
            strings.Add("MB_0198", "Flushing Data...");
            strings.Add("MB_0199", "Importing {0} ({1} of {2})");
            strings.Add("MB_0200", "Finalizing Octree...");
            strings.Add("MB_0201", "Cancelling...");
            strings.Add("MB_0202", "Gathering Sections ({0} of {1})");
            strings.Add("MB_0203", "Generating Sections");
            strings.Add("MB_0204", "Sorry, but this feature is not currently available while in 3D orbit mode.");
            strings.Add("MB_0205", "Line to String");
            strings.Add("MB_0206", "Enter a name for the new string.");
            strings.Add("MB_0207", "Invalid Project");
            strings.Add("MB_0208", "A project must currently be selected in order to save an alignment string.");
            strings.Add("MB_0209", "This action will remove all your current selection and deselection zones. Do you wish to proceed?");
            strings.Add("MB_0210", "Select the area inside the line {0}?");
            strings.Add("MB_0211", "The selected line is not closed.");
            strings.Add("MB_0212", "Settings have been successfully saved.");
            strings.Add("MB_0213", "The maximum intensity must be higher than the minimum intensity.");
            strings.Add("MB_0214", "Could not find the help file, please check the installation directory.");
            strings.Add("MB_0215", "Delete the line {0}?");
            strings.Add("MB_0216", "Failed to Compile Shader");
            strings.Add("MB_0217", "Failed to Link Shader Program");
            strings.Add("MB_0218", "There have been modifications to the point cloud. Do you wish to save them?");
            strings.Add("MB_0219", "Save Point Cloud");
            strings.Add("MB_0220", "Are you sure you wish to save the changes to the point cloud? This process is irreversible.");
            strings.Add("MB_0221", "The selected file did not appear to contain any valid data.");
            strings.Add("MB_0222", "Could not load the file {0}.");
            strings.Add("MB_0223", "The triangle model already exists.");
            strings.Add("MB_0224", "Do you want to recreate the model?");
            strings.Add("MB_0225", "Reload File");
            strings.Add("MB_0226", "The file {0} is already in use. Do you want to reload it?");
            strings.Add("MB_0227", "Unsaved Changes");
            strings.Add("MB_0228", "The file {0} has unsaved changes. Would you like to discard them?");
            strings.Add("MB_0229", "The file {0} has unsaved changes. Would you like to save them?");
            strings.Add("MB_0230", "The triangle model has been successfully created.");
            strings.Add("MB_0231", "Triangulation Complete");
            strings.Add("MB_0232", "Error in triangulation: {0}");
            strings.Add("MB_0233", "Triangulation Failed");
            strings.Add("MB_0234", "Evaluation Mode");
            strings.Add("MB_0235", "Would you like to load the file into the current scene?");
            strings.Add("MB_0236", "Load File");
            strings.Add("MB_0237", "This will ensure that each string with the name {0} has a unique string name. Are you sure you wish to do this?");

            #endregion

            #region Common

            strings.Add("CO_X", "X");
            strings.Add("CO_Y", "Y");
            strings.Add("CO_Z", "Z");
            strings.Add("CO_CODE", "Code");
            strings.Add("CO_CH", "CH");
            strings.Add("CO_OFF", "OFF");
            strings.Add("CO_CHAINAGES", "Chainages");
            strings.Add("CO_CHAINAGE", "Chainage");
            strings.Add("CO_OFFSETS", "Offsets");
            strings.Add("CO_OFFSET", "Offset");

            #endregion

            #region GenericUserControl

            strings.Add("GU_0001", "Interval");
            strings.Add("GU_0002", "Minimum");
            strings.Add("GU_0003", "Maximum");
            strings.Add("GU_0004", "Sweep Distance");
            strings.Add("GU_0005", "Section Bounds");
            strings.Add("GU_0006", "Section Length");
            strings.Add("GU_0007", "Section Bearing");
            strings.Add("GU_0008", "Show Bounds");
            strings.Add("GU_0009", "Perpendicular To Line");
            strings.Add("GU_0010", "Show Direction Arrow");
            strings.Add("GU_0011", "Lock To Alignment");
            strings.Add("GU_0012", "Background Color");
            strings.Add("GU_0013", "Section Controls");
            strings.Add("GU_0014", "Length Increment");
            strings.Add("GU_0015", "Sweep Increment");
            strings.Add("GU_0016", "Bearing Increment");
            strings.Add("GU_0017", "Point Size");
            strings.Add("GU_0018", "Use Original Color");
            strings.Add("GU_0019", "Point Color");
            strings.Add("GU_0020", "Closest Point");
            strings.Add("GU_0021", "Show Closest Point");
            strings.Add("GU_0022", "Closest Point Size");
            strings.Add("GU_0023", "Show Plot Area");
            strings.Add("GU_0024", "Unknown");
            strings.Add("GU_0025", "Add Range");
            strings.Add("GU_0026", "Add to Cross Section");
            strings.Add("GU_0027", "Live Section Options");
            strings.Add("GU_0028", "Point Info");
            strings.Add("GU_0029", "Degrees");
            strings.Add("GU_0030", "Radians");
            strings.Add("GU_0031", "Grads");
            strings.Add("GU_0032", "Interval Type");
            strings.Add("GU_0033", "Add Range Special");
            strings.Add("GU_0034", "Auto {0}");
            strings.Add("GU_0035", "Method");
            strings.Add("GU_0036", "Start Chainage From");
            strings.Add("GU_0037", "First Point");
            strings.Add("GU_0038", "User Defined");
            strings.Add("GU_0039", "Interval From");
            strings.Add("GU_0040", "Next Point");
            strings.Add("GU_0041", "2 x Sweep Distance");
            strings.Add("GU_0042", "Parameters");
            strings.Add("GU_0043", "Start {0}");
            strings.Add("GU_0044", "Discard Sections with less than");
            strings.Add("GU_0045", "VtSweepDistance");
            strings.Add("GU_0046", "Section Sweep");
            strings.Add("GU_0047", "Save Settings");

            #endregion

            #region UserControl

            //Save As
            strings.Add("UP_0001", "Enter a file name for the converted pointcloud");
            strings.Add("UP_0002", "Save As");


            #endregion

            #region Menu

            strings.Add("MN_FILE", "File");
            strings.Add("MN_EDIT", "Edit");
            strings.Add("MN_DISPLAY", "Display");
            strings.Add("MN_VIEW", "View");
            strings.Add("MN_MODEL", "Model");
            strings.Add("MN_SETTINGS", "Settings");
            strings.Add("MN_HELP", "Help");
            strings.Add("MN_OPTIONS", "Options");
            strings.Add("MN_GENERAL", "General");
            strings.Add("MN_WORKSPACE", "Workspace");
            strings.Add("MN_CONTENTS", "Contents");

            #endregion

            #region MessageDetails

            strings.Add("MD_0001", "Press 'Up' or 'W' to move up chainage, press 'Down' or 'S' to move down chainage. Esc: Exit drivethrough.");
            strings.Add("MD_0002", "Street View Mode; Commmands: Left Click: Enter Street View at Selected Location");
            strings.Add("MD_0003", "Street View Mode; Commands: Ctrl + Left Click: Move to Selected Location");
            strings.Add("MD_0004", "Add Line Mode; Commands: Left Click: Start a Line, Right Click: Continue a Line, ESC: Exit Mode");
            strings.Add("MD_0005", "Add Line Mode; Commands: Left Click: Add a point, C: Close Line, Enter: End Line, Z: Undo Last Point, ESC: Exit Mode");
            strings.Add("MD_0006", "Add Point Mode; Commands: Left Click: Add a point, Z: Undo Last Point, ESC: Exit Mode.");
            strings.Add("MD_0007", "Break Line Mode; Commands: Left Click: Start Intersection Line, ESC: Exit Mode");
            strings.Add("MD_0008", "Delete Point Mode; Commands: Left Click: Delete a Point, Z: Restore the Last Deleted Point, Right Click/ESC: Exit Mode");
            strings.Add("MD_0009", "Deselect By Polygon Mode; Commands: Left Click: Add a Point to the Deselection Zone, Right Click: Close the Deselection Zone, Z: Undo Last Point, ESC: Exit Mode");
            strings.Add("MD_0010", "Drag Point Mode; Commands: Left Click: Click and Hold to drag a point, Z: Returns Point to its Original Position, Right Click/ESC: Exit Mode");
            strings.Add("MD_0011", "Insert Point On Line Mode; Commands: Left Click: Insert a point into the closest Line, Z: Undo the Last Insertion, Right Click/ESC: Exit Mode");
            strings.Add("MD_0012", "Live Section Mode; Commands: Left Click: Select the First Point of the Section, Right Click/ESC: Exit Mode.");
            strings.Add("MD_0013", "Live Section Mode; Commands: Left Click: Take a Section Through the Selected Area, Right Click/ESC: Exit Mode");
            strings.Add("MD_0014", "Live Section Mode; Commands: Left Click: Select the Second Point of the Section, Right Click/ESC: Exit Mode");
            strings.Add("MD_0015", "Live Section Mode; Commands: Left Click: Click and Drag Hooks to Move the Section Or Click Again to Redraw, Right Click/ESC: Exit Mode");
            strings.Add("MD_0016", "Pick Point Mode; Commands: Right Click: View the Properties of a Point.");
            strings.Add("MD_0017", "Point To Point Mode; Commands: Left Click: Start Point To Point Line, Right Click/ESC: Exit Mode");
            strings.Add("MD_0018", "Point To Point Mode; Commands: Left Click to End a Point To Point Line and Calculate Distance / Bearing, Right Click/ESC: Exit Mode");
            strings.Add("MD_0019", "Select Point Mode; Commands: Left Click: Add a Point to the Selection Window, Z: Remove Last Point, Right Click/ESC: Exit Mode");
            strings.Add("MD_0020", "Select By Polygon Mode; Commands: Left Click: Add a Point to the Selection Zone, Right Click: Close Selection Zone, ESC: Exit Mode");
            strings.Add("MD_0021", "Pan Mode; Commands: Left Click: Hold Left Click and Move the Mouse To Pan, Right Click/ESC: Exit Mode.");
            strings.Add("MD_0022", "Orbit Mode; Commands: Left Click: Hold Left Click and Move the Mouse to Rotate the View, Right Click/ESC: Exit Mode");
            strings.Add("MD_0023", "Left click and move the mouse up to zoom in, or move the mouse down to zoom out");
            strings.Add("MD_0024", "Zoom Window Mode; Commands: Left Click: Begin Zoom Area on Selected Point, ESC: Exit Mode");
            strings.Add("MD_0025", "Zoom Window Mode; Commands: Left Click: Close Zoom Area on Selected Point, ESC: Exit Mode");
            strings.Add("MD_0026", "Line To String Mode; Commands: Left Click: Select the nearest line to convert to a string, Right Click/ESC: Exit Mode");
            strings.Add("MD_0027", "Select Within a Closed Line Mode; Commands: Left Click: Select the nearest line, Right Click/Escape: Exit Mode");
            strings.Add("MD_0028", "Drag Point Mode; Commands: Left Click: Select the point to drag, Right Click/ESC: Exit Mode");
            strings.Add("MD_0029", "Drag Points Mode; Commands: Left Click: Select the point to move to, Right Click/ESC: Exit Mode");
            strings.Add("MD_0030", "Delete Line Mode; Commands: Left Click: Select the nearest line to delete, Right Click/ESC: Exit Mode");
            strings.Add("MD_EXIT", "Exit Mode");

            strings.Add("MD_0031", "Delete Area Mode; Commands: Left Click: Begin drawing a deletion zone. Right Click/ESC: Exit Mode");
            strings.Add("MD_0032", "Delete Area Mode; Commands: Left Click: Delete points from the point cloud within the deletion zone. Right Click/ESC: Exit Mode");
            strings.Add("MD_0033", "Select Area Mode; Commands: Left Click: Begin drawing a selection zone. Right Click/ESC: Exit Mode");
            strings.Add("MD_0034", "Select Area Mode; Commands: Left Click: Select points from the point cloud within the selection zone. Right Click/ESC: Exit Mode");
            strings.Add("MD_0035", "Crossing Line Mode; Commands: Left Click: Select the first line point, Right Click/ESC: Exit Mode");
            strings.Add("MD_0036", "Crossing Line Mode; Commands: Left Click: Select the final line point and select all lines that intersect, Right Click/ESC: Exit Mode");

            #endregion

            #region ToolTips

            strings.Add("TT_0001", "Pick Point");
            strings.Add("TT_0002", "Zoom Window");
            strings.Add("TT_0003", "Zoom Real Time");
            strings.Add("TT_0004", "Zoom Extents");
            strings.Add("TT_0005", "Pan");
            strings.Add("TT_0006", "Orbit");
            strings.Add("TT_0007", "Add Point");
            strings.Add("TT_0008", "Delete Point");
            strings.Add("TT_0009", "Remove Points");
            strings.Add("TT_0010", "Drag Point");
            strings.Add("TT_0011", "Add Line");
            strings.Add("TT_0012", "Insert Point On Line");
            strings.Add("TT_0013", "Remove Lines");
            strings.Add("TT_0014", "Select Point");
            strings.Add("TT_0015", "Select By Polygon");
            strings.Add("TT_0016", "Deselect By Polygon");
            strings.Add("TT_0017", "Select All");
            strings.Add("TT_0018", "Deselect All");
            strings.Add("TT_0019", "Drive Through");
            strings.Add("TT_0020", "Street View");
            strings.Add("TT_0021", "Take Sections");
            strings.Add("TT_0022", "Cross Section");
            strings.Add("TT_0023", "Point To Point");
            strings.Add("TT_0024", "Filter Selection");
            strings.Add("TT_0025", "Remove Filter From Selection");
            strings.Add("TT_0026", "Pop out Cross Section");
            strings.Add("TT_0027", "Previous Section");
            strings.Add("TT_0028", "Next Section");
            strings.Add("TT_0029", "Print Report");
            strings.Add("TT_0030", "Print Results");
            strings.Add("TT_0031", "Print Columns");
            strings.Add("TT_0032", "Print Long Section");
            strings.Add("TT_0033", "The length of a section in Add Line / Add Point mode.");
            strings.Add("TT_0034", "The sweep distance to which a section is drawn.");
            strings.Add("TT_0035", "The bearing of a section in Add Line / Add Point mode.");
            strings.Add("TT_0036", "If checked the bounds of the section will be drawn in the main scene.");
            strings.Add("TT_0037", "If checked sections drawn in Add Line mode will be perpendicular to the current line.");
            strings.Add("TT_0038", "If checked an arrow will be drawn on the section bounds to indicate the direction.");
            strings.Add("TT_0039", "If checked sections drawn in Live Section mode will be drawn on the current alignment, if one exists.");
            strings.Add("TT_0040", "The background color of the cross-section scene.");
            strings.Add("TT_0041", "The amount the length of a section is increased or decreased by pressing \"A\", \"D\", \"Left\" or \"Right\" in Add Line / Add Point mode.");
            strings.Add("TT_0042", "The amount the sweep distance of a section is increased or decreased by pressing \"Ctrl\" + \"W\", \"S\", \"Up\" or \"Down\" in Add Line / Add Point mode.");
            strings.Add("TT_0043", "The amount the bearing of a section is increased or decreased by pressing \"W\", \"S\", \"Up\" or \"Down\" in Add Line / Add Point mode.");
            strings.Add("TT_0044", "The size, in pixels, to draw the section points to.");
            strings.Add("TT_0045", "If checked section points will be drawn using their original color.");
            strings.Add("TT_0046", "The color to draw the section points in the event their original color is not used.");
            strings.Add("TT_0047", "If checked the point closest to the mouse cursor will be shown for sections drawn in Add Line / Add Point mode.");
            strings.Add("TT_0048", "The size, in pixels, to draw the closest section point to.");
            strings.Add("TT_0049", "If checked the closest section point will be drawn using its original color.");
            strings.Add("TT_0050", "The color to draw the closest section point in the event its original color is not used.");
            strings.Add("TT_0051", "If checked the current section report plot area will be drawn on the cross-section scene");
            strings.Add("TT_0052", "If checked the fitted shape will be held to the vertical alignment.");
            strings.Add("TT_0053", "All clearances greater than the given value will be excluded from the best fit calculation. If left blank or with a value of 0 all clearances will be included in the calculation.");
            strings.Add("TT_0054", "Sets the method used to determine the centre of the fitted shape.");
            strings.Add("TT_0055", "TO DO: Add tooltip for tolerance threshold.");
            strings.Add("TT_0056", "TO DO: Add tooltip for within tolerance.");
            strings.Add("TT_0057", "TO DO: Add tooltip for out of tolerance.");
            strings.Add("TT_0058", "If checked the section points will be joined with curve fitting.");
            strings.Add("TT_0059", "The distance between each calculated shape point.");
            strings.Add("TT_0060", "If checked overbreak areas will be displayed on the cross section scene and report.");
            strings.Add("TT_0061", "How the overbreak areas will be shaded.");
            strings.Add("TT_0062", "If checked underbreak areas will be displayed on the cross section scene and report.");
            strings.Add("TT_0063", "How the underbreak areas will be shaded.");
            strings.Add("TT_0064", "The color to display the shape on the main scene.");
            strings.Add("TT_0065", "The opacity of the shape on the main scene.");
            strings.Add("TT_0066", "The color to display the rails on the main scene.");
            strings.Add("TT_0067", "The color to display the shape interval on the main scene.");
            strings.Add("TT_0068", "If checked rails will be shown along the shape on the main scene.");
            strings.Add("TT_0069", "If checked shape intervals will be shown along the shape on the main scene.");
            strings.Add("TT_0070", "Determines the distance in between each shape segment.");
            strings.Add("TT_0071", "The number of decimal places to display after each number.");
            strings.Add("TT_0072", "The color theme to use for the application.");
            strings.Add("TT_0073", "The language to display text in.");
            strings.Add("TT_0074", "The color of the circle used to indicate the last clicked point in a 2D view.");
            strings.Add("TT_0075", "The line width of the circle used to indicate the last clicked point in a 2D view.");
            strings.Add("TT_0076", "If checked the centre axis of the 3D view point indicator will be shown.");
            strings.Add("TT_0077", "The color of the sphere used to indicate the last clicked point in a 3D view.");
            strings.Add("TT_0078", "The opacity of the sphere used to indicate the last clicked point in a 3D view.");
            strings.Add("TT_0079", "The size of the sphere used to indicate the last clicked point in a 3D view.");
            strings.Add("TT_0080", "The color to draw the alignment string on the main scene.");
            strings.Add("TT_0081", "The line width to draw the alignment string on the main scene.");
            strings.Add("TT_0082", "The size to draw the original point cloud points.");
            strings.Add("TT_0083", "The background color of the original point cloud scene.");
            strings.Add("TT_0084", "The color of the original point cloud points.");
            strings.Add("TT_0085", "The size to draw the selected point cloud points.");
            strings.Add("TT_0086", "The background color of the selected point cloud scene.");
            strings.Add("TT_0087", "the color of the selected point cloud points.");
            strings.Add("TT_0088", "The data source to pick the closest point from in Pick Point mode.");
            strings.Add("TT_0089", "If checked each point within a line will be drawn on each point cloud scene.");
            strings.Add("TT_0090", "If checked each point within a line will be drawn with the color of the line.");
            strings.Add("TT_0091", "The color to draw each line point if the line color is not used.");
            strings.Add("TT_0092", "The size of the line points drawn to the point cloud scene.");
            strings.Add("TT_0093", "If checked each added point will be drawn with the color of the point feature used.");
            strings.Add("TT_0094", "The color to draw each added point if the point feature color is not used.");
            strings.Add("TT_0095", "The size of each added point drawn to the point cloud scene.");
            strings.Add("TT_0096", "The horizontal offset from the alignment of the camera position in Drive Through mode.");
            strings.Add("TT_0097", "The vertical offset from the alignment of the camera position in Drive Through mode.");
            strings.Add("TT_0098", "The distance to move forwards or backwards along the alignment when \"W\", \"S\", \"Left\" or \"Right\" is pressed in Drive Through mode.");
            strings.Add("TT_0099", "Tunnel design and dynamic profile will be represented by a single shape.");
            strings.Add("TT_0100", "Tunnel design and dynamic profile will be represented by multiple shapes.");
            strings.Add("TT_0101", "The design profile for the tunnel.");
            strings.Add("TT_0102", "The dynamic profile for the tunnel.");
            strings.Add("TT_0103", "The vertical sweep distance for the cross section. Leave as 0 for no vertical restrictions.");
            strings.Add("TT_0104", "Convert line to alignment string");
            strings.Add("TT_0105", "Select within closed line");
            strings.Add("TT_0106", "The minimum intensity the color range is applied from.");
            strings.Add("TT_0107", "The maximum intensity the color range is applied to.");
            strings.Add("TT_0108", "Represents how points outside the intensity range will be colored.");
            strings.Add("TT_0109", "The number of colors in the intensity color range.");

            strings.Add("TT_0110", "Break Lines");
            strings.Add("TT_0111", "Delete Line");
            strings.Add("TT_0112", "Delete Area");
            strings.Add("TT_0113", "Select Area");
            strings.Add("TT_0114", "Deselect Area");

            strings.Add("TT_0115", "Open File");
            strings.Add("TT_0116", "Triangulate Model");
            strings.Add("TT_0117", "Export Selected Points");
            strings.Add("TT_0118", "Delete Selected Points");
            strings.Add("TT_0119", "Select by Crossing Line");
            #endregion

            #region MainWindow

            strings.Add("MW_0002", "New");
            strings.Add("MW_0003", "Open");
            strings.Add("MW_0004", "Recent");
            strings.Add("MW_0005", "Close");
            strings.Add("MW_0006", "Import");
            strings.Add("MW_0007", "Geo-Referenced Image");
            strings.Add("MW_0008", "Export");
            strings.Add("MW_0009", "Load User Data");
            strings.Add("MW_0010", "Save User Data");
            strings.Add("MW_0011", "Save User Data As...");
            strings.Add("MW_0012", "Exit");
            strings.Add("MW_0013", "Select");
            strings.Add("MW_0014", "Select All");
            strings.Add("MW_0015", "Deselect All");
            strings.Add("MW_0016", "Select Point");
            strings.Add("MW_0017", "Select by Polygon");
            strings.Add("MW_0018", "Deselect by Polygon");
            strings.Add("MW_0019", "Filter");
            strings.Add("MW_0020", "Filter Points");
            strings.Add("MW_0021", "Remove Filter");
            strings.Add("MW_0022", "Points");
            strings.Add("MW_0023", "Add Point");
            strings.Add("MW_0024", "Drag Points");
            strings.Add("MW_0025", "Remove All Points");
            strings.Add("MW_0026", "Delete Point");
            strings.Add("MW_0027", "Lines");
            strings.Add("MW_0028", "Add Line");
            strings.Add("MW_0029", "Insert Point On Line");
            strings.Add("MW_0030", "Remove All Lines");
            strings.Add("MW_0031", "Tunnel Shape");
            strings.Add("MW_0032", "Redraw");
            strings.Add("MW_0033", "Zoom Window");
            strings.Add("MW_0034", "Zoom Real Time");
            strings.Add("MW_0035", "Zoom Extents");
            strings.Add("MW_0036", "Pan");
            strings.Add("MW_0037", "Rotate");
            strings.Add("MW_0038", "Feature File...");
            strings.Add("MW_0039", "Default Display Settings");
            strings.Add("MW_0040", "Original Scene");
            strings.Add("MW_0041", "Selection Scene");
            strings.Add("MW_0042", "Point Cloud");
            strings.Add("MW_0043", "String");
            strings.Add("MW_0044", "Selection Zones");
            strings.Add("MW_0045", "Deselection Zones");
            strings.Add("MW_0046", "Shape");
            strings.Add("MW_0047", "Take Sections");
            strings.Add("MW_0048", "Section Settings");
            strings.Add("MW_0049", "Tunnel Settings");
            strings.Add("MW_0050", "Show Folder");
            strings.Add("MW_0051", "Installation Folder");
            strings.Add("MW_0052", "Project Folder");
            strings.Add("MW_0053", "Support Folder");
            strings.Add("MW_0054", "Point Cloud Folder");
            strings.Add("MW_0055", "About");
            strings.Add("MW_0056", "None");
            strings.Add("MW_0057", "Point Cloud View");
            strings.Add("MW_0058", "Evaluation Mode");
            strings.Add("MW_0059", "Untitled Project");
            strings.Add("MW_0060", "Clear User Data");
            strings.Add("MW_0061", "Centre on Chainage and Offset");
            strings.Add("MW_0062", "Edit Shapes");
            strings.Add("MW_0063", "Print Sections");
            strings.Add("MW_0064", "Print Wriggle Results");
            strings.Add("MW_0065", "Print Overbreak Results");
            strings.Add("MW_0066", "Beta");
            strings.Add("MW_0067", "Section Markers");
            strings.Add("MW_0068", "Print Tunnel Departures");
            strings.Add("MW_0069", "DTM View");
            strings.Add("MW_0070", "Pop out View");
            strings.Add("MW_0071", "New Point Cloud View");
            strings.Add("MW_0072", "New DTM View");
            strings.Add("MW_0073", "Add Filter");
            strings.Add("MW_0074", "DTM");
            #endregion

            #region PointCloud

            strings.Add("PC_0001", "Original");
            strings.Add("PC_0002", "Selected");
            strings.Add("PC_0003", "Data");
            strings.Add("PC_0004", "CoGo");
            strings.Add("PC_0005", "Tunnel");

            strings.Add("PC_0006", "Bearing");
            strings.Add("PC_0007", "Distance");
            strings.Add("PC_0008", "H Distance");
            strings.Add("PC_0009", "S Distance");
            strings.Add("PC_0010", "Ht Distance");
            strings.Add("PC_0011", "Gradient");

            strings.Add("PC_0012", "Calculation Shape");
            strings.Add("PC_0013", "Change Available Shapes");
            strings.Add("PC_0014", "Show Rails");
            strings.Add("PC_0015", "Show Fitting");
            strings.Add("PC_0016", "Best Fit");
            strings.Add("PC_0017", "Circle");
            strings.Add("PC_0018", "Clearances");
            strings.Add("PC_0019", "Take Sections From Point Cloud");
            strings.Add("PC_0020", "Manage {0}");
            strings.Add("PC_0021", "Add Section to {0}");

            #endregion
            
            #region AboutBox

            strings.Add("AB_0001", "Version");
            strings.Add("AB_0002", "Compilation Date");
            strings.Add("AB_0003", "Tel");
            strings.Add("AB_0004", "Fax");
            strings.Add("AB_0005", "EMail");
            strings.Add("AB_0006", "WWW");
            #endregion

            #region ASCII Import

            strings.Add("AI_0001", "Easting");
            strings.Add("AI_0002", "Northing");
            strings.Add("AI_0003", "Level");
            strings.Add("AI_0004", "Intensity");
            strings.Add("AI_0005", "Ignore");
            strings.Add("AI_0006", "Red");
            strings.Add("AI_0007", "Green");
            strings.Add("AI_0008", "Blue");
            strings.Add("AI_0009", "Copy format for all {0} files");
            strings.Add("AI_0010", "ASCII Import");
            strings.Add("AI_0011", "Format");
            strings.Add("AI_0012", "Copy Format For All Files");
            strings.Add("AI_0013", "Delimiter");
            strings.Add("AI_0014", "Other Delimiter");
            strings.Add("AI_0015", "Skip Lines");
            strings.Add("AI_0016", "Offset Points");
            strings.Add("AI_0017", "No Offset");
            strings.Add("AI_0018", "Offset Radially from Alignment");
            strings.Add("AI_0019", "Offset Length");
            strings.Add("AI_0020", "String Offset X");
            strings.Add("AI_0021", "String Offset Y");
            #endregion

            #region Export

            strings.Add("EM_0001", "Export Line Features");
            strings.Add("EM_0002", "Export Point Features");
            strings.Add("EM_0003", "Export SelectedPoints");
            #endregion
            
            #region FilterControl

            strings.Add("FC_0001", "Filter Options");
            strings.Add("FC_0002", "Filter by Distance");
            strings.Add("FC_0003", "3D Distance");
            strings.Add("FC_0004", "2D Distance");
            strings.Add("FC_0005", "Custom");
            #endregion
            
            #region LineDetails

            strings.Add("LD_0001", "Line Creation");
            strings.Add("LD_0002", "Line Style");
            strings.Add("LD_0003", "Recents");
            strings.Add("LD_0004", "Line Ending");
            strings.Add("LD_0005", "Finish (Key: Enter)");
            strings.Add("LD_0006", "Finish and Close Polygon (Key: C)");
            strings.Add("LD_0007", "Start new line");
            strings.Add("LD_0008", "Add Line Options");
            strings.Add("LD_0009", "Continue Line");
            strings.Add("LD_0010", "Show Section");
            strings.Add("LD_0011", "Section Perpendicular To Line");
            strings.Add("LD_0012", "Add Point Options");
            #endregion
            
            #region GetChainageWindow

            strings.Add("GC_0001", "Enter Point Along String");
            #endregion

            #region CrossSectionDisplay

            strings.Add("CS_0001", "Cross Section");
            strings.Add("CS_0002", "Long Section File(.lsc)");
            strings.Add("CS_0003", "Print Setup...");
            strings.Add("CS_0004", "Sections on Alignment");
            strings.Add("CS_0005", "Section File (.sec)");
            strings.Add("CS_0006", "Datum");
            strings.Add("CS_0007", "Fitted");
            strings.Add("CS_0008", "Best Fit Circle");
            strings.Add("CS_0009", "Draw");
            strings.Add("CS_0010", "All");
            strings.Add("CS_0011", "Scale to Fit");
            strings.Add("CS_0012", "Tunnel Mode");
            strings.Add("CS_0013", "Best Fit Points");
            strings.Add("CS_0014", "Show Clearances");
            strings.Add("CS_0015", "Range");
            strings.Add("CS_0016", "Invert");
            strings.Add("CS_0017", "Export Tunnel Results");
            strings.Add("CS_0018", "Export Section Columns");
            strings.Add("CS_0019", "Live Section");
            strings.Add("CS_0020", "Add to {0}");
            strings.Add("CS_0021", "Save {0}");
            strings.Add("CS_0022", "Open {0}");

            #endregion

            #region ExportLongSection

            strings.Add("EL_0001", "Export Long Section");
            strings.Add("EL_0002", "Layer Name");
            strings.Add("EL_0003", "Sort By");
            strings.Add("EL_0004", "Radially");
            strings.Add("EL_0005", "Height");
            #endregion

            #region ReportFooterSettings

            strings.Add("RF_0001", "Report Footer Settings");
            strings.Add("RF_0002", "Footer");
            strings.Add("RF_0003", "Drawing Number");
            strings.Add("RF_0004", "Plot Title");
            strings.Add("RF_0005", "Notes");
            strings.Add("RF_0006", "Logo");
            strings.Add("RF_0007", "Origin Easting");
            strings.Add("RF_0008", "Origin Northing");
            strings.Add("RF_0009", "View Direction");
            #endregion

            #region ReportProperties

            strings.Add("RP_0001", "Edit Variables");
            strings.Add("RP_0002", "Bottom Left");
            strings.Add("RP_0003", "Middle Right");
            strings.Add("RP_0004", "Top Right");
            strings.Add("RP_0005", "Title");
            strings.Add("RP_0006", "Comment");
            strings.Add("RP_0007", "Project Name");
            strings.Add("RP_0008", "SPL");
            strings.Add("RP_0009", "Shape Name");
            #endregion

            #region SectionReport
            strings.Add("SR_0001", "Cross Section Report Settings");
            strings.Add("SR_0002", "Report Type");
            strings.Add("SR_0003", "No Tables");
            strings.Add("SR_0004", "Show Tables");
            strings.Add("SR_0005", "Show Bars");
            strings.Add("SR_0006", "Layers");
            strings.Add("SR_0007", "Alignment Axis on Section");
            strings.Add("SR_0008", "Show Plan");
            strings.Add("SR_0009", "Show Results");
            strings.Add("SR_0010", "Columns");
            strings.Add("SR_0011", "H Scale");
            strings.Add("SR_0012", "V Scale");
            strings.Add("SR_0013", "Printer");
            strings.Add("SR_0014", "Paper");
            strings.Add("SR_0015", "A0");
            strings.Add("SR_0016", "A1");
            strings.Add("SR_0017", "A2");
            strings.Add("SR_0018", "A3");
            strings.Add("SR_0019", "A4");
            strings.Add("SR_0020", "A5");
            strings.Add("SR_0021", "Ledger");
            strings.Add("SR_0022", "Legal");
            strings.Add("SR_0023", "Letter");
            strings.Add("SR_0024", "Font");
            strings.Add("SR_0025", "Scale");
            strings.Add("SR_0026", "Title Block");
            strings.Add("SR_0027", "Orientation");
            strings.Add("SR_0028", "Portrait");
            strings.Add("SR_0029", "Landscape");
            strings.Add("SR_0030", "Page Setup");
            strings.Add("SR_0031", "Number of Plots");
            strings.Add("SR_0032", "Across");
            strings.Add("SR_0033", "Down");
            strings.Add("SR_0034", "Gap Between Plots");
            strings.Add("SR_0035", "Margin");
            strings.Add("SR_0036", "Left");
            strings.Add("SR_0037", "Right");
            strings.Add("SR_0038", "Top");
            strings.Add("SR_0039", "Bottom");
            strings.Add("SR_0040", "Header");
            strings.Add("SR_0041", "Show Header");
            strings.Add("SR_0042", "Footer");
            strings.Add("SR_0043", "Show Footer");
            strings.Add("SR_0044", "Picture Box Variables");
            strings.Add("SR_0045", "Set Header Image");
            strings.Add("SR_0046", "Set Footer Image");
            strings.Add("SR_0047", "Clear Header Image");
            strings.Add("SR_0048", "Clear Footer Image");
            strings.Add("SR_0049", "Page Division");
            strings.Add("SR_0050", "System Default");
            strings.Add("SR_0051", "Set Section Proportion");
            strings.Add("SR_0052", "Set Maximum Size");
            strings.Add("SR_0053", "Fonts");
            strings.Add("SR_0054", "Save As PDF");
            strings.Add("SR_0055", "Section");
            strings.Add("SR_0056", "Point Cloud Section");
            strings.Add("SR_0057", "Point Cloud Tunnel Section");
            strings.Add("SR_0058", "Tunnel Section");
            strings.Add("SR_0059", "Point Cloud Data");
            strings.Add("SR_0060", "Size");
            strings.Add("SR_0061", "Results");
            strings.Add("SR_0062", "Name");
            strings.Add("SR_0063", "Actual");
            strings.Add("SR_0064", "Slope");
            strings.Add("SR_0065", "Cross Fall");
            strings.Add("SR_0066", "dX");
            strings.Add("SR_0067", "dY");
            strings.Add("SR_0068", "Difference");
            strings.Add("SR_0069", "Thickness");
            strings.Add("SR_0070", "Min Clearance");
            strings.Add("SR_0071", "Max Clearance");
            strings.Add("SR_0072", "Circle Fit Centre X");
            strings.Add("SR_0073", "Circle Fit Centre Y");
            strings.Add("SR_0074", "Circle Fit E");
            strings.Add("SR_0075", "Circle Fit N");
            strings.Add("SR_0076", "Circle Fit L");
            strings.Add("SR_0077", "Min Clearance After Shift");
            strings.Add("SR_0078", "Max Clearance After Shift");
            strings.Add("SR_0079", "Overbreak");
            strings.Add("SR_0080", "Underbreak");
            strings.Add("SR_0081", "Alignment E");
            strings.Add("SR_0082", "Alignment N");
            strings.Add("SR_0083", "Alignment L");
            strings.Add("SR_0084", "Circle Fit Axis Offset X");
            strings.Add("SR_0085", "Circle Fit Axis Offset Y");
            strings.Add("SR_0086", "Tunnel Centre E");
            strings.Add("SR_0087", "Tunnel Centre N");
            strings.Add("SR_0088", "Tunnel Centre L");
            strings.Add("SR_0089", "Cant");
            strings.Add("SR_0090", "Best Fit dX");
            strings.Add("SR_0091", "Best Fit dY");
            strings.Add("SR_0092", "Best Fit E");
            strings.Add("SR_0093", "Best Fit N");
            strings.Add("SR_0094", "Best Fit L");
            strings.Add("SR_0095", "Curve Fitting");
            strings.Add("SR_0096", "Applied");
            strings.Add("SR_0097", "Not Applied");
            strings.Add("SR_0098", "Vertical Alignment");
            strings.Add("SR_0099", "Held");
            strings.Add("SR_0100", "Free");
            strings.Add("SR_0101", "Last Modified");
            strings.Add("SR_0102", "Observed Points File");
            strings.Add("SR_0103", "Observed Points Name");
            strings.Add("SR_0104", "Shape File");
            strings.Add("SR_0105", "Section Results");
            strings.Add("SR_0106", "Measure");
            strings.Add("SR_0107", "Total Overbreak");
            strings.Add("SR_0108", "Total Underbreak");
            #endregion
            
            #region SectionScaleControl
            strings.Add("SS_0001", "Cross Section Report Scale Settings");
            strings.Add("SS_0002", "Section Drawings");
            strings.Add("SS_0003", "Zero Offset Central");
            strings.Add("SS_0004", "Section Centered");
            strings.Add("SS_0005", "Center Offset At");
            strings.Add("SS_0006", "Scales");
            strings.Add("SS_0007", "Auto Scales For Each");
            strings.Add("SS_0008", "Auto Scales For All");
            strings.Add("SS_0009", "Manual Scales");
            strings.Add("SS_0010", "Horizontal Scale");
            strings.Add("SS_0011", "Vertical Scale");
            strings.Add("SS_0012", "Auto Scales");
            strings.Add("SS_0013", "X And Y Scales Independant");
            strings.Add("SS_0014", "X Scale Must be Y Scale Times");
            strings.Add("SS_0015", "Set Auto Scales");
            strings.Add("SS_0016", "Fit to Plot Area");
            #endregion

            #region AutoScaleControl

            strings.Add("AS_0001", "Auto Scale Settings");
            strings.Add("AS_0002", "First Scale");
            strings.Add("AS_0003", "Last Scale");
            strings.Add("AS_0004", "Generate"); 
            strings.Add("AS_0005", "Add Scale");
            strings.Add("AS_0006", "Remove Scale");
            strings.Add("AS_0007", "Default Scales");
            #endregion

            #region TextStyleControl

            strings.Add("TS_0001", "Text Styles");
            strings.Add("TS_0002", "Style");
            strings.Add("TS_0003", "Used for titles or reports, etc.");
            strings.Add("TS_0004", "Used for table headings, subheadings, etc.");
            strings.Add("TS_0005", "Used for the body of reports and printouts.");
            strings.Add("TS_0006", "Used for annotations and picture captions.");
            strings.Add("TS_0007", "Sample");
            #endregion
            
            #region DefaultSettingsWindow

            strings.Add("DS_0001", "Default Settings");
            strings.Add("DS_0002", "Decimal Places");
            strings.Add("DS_0003", "Snap Pick Point To");
            strings.Add("DS_0004", "Point Cloud Data");
            strings.Add("DS_0005", "Lines and Points");
            strings.Add("DS_0006", "Theme");
            strings.Add("DS_0007", "Original Points");
            strings.Add("DS_0008", "Render Mode");
            strings.Add("DS_0009", "Selected Points");
            strings.Add("DS_0010", "String Color");
            strings.Add("DS_0011", "String Thickness");
            strings.Add("DS_0012", "Line Points");
            strings.Add("DS_0013", "Show Points On Line");
            strings.Add("DS_0014", "Use Line Color For Points");
            strings.Add("DS_0015", "Point Defaults");
            strings.Add("DS_0016", "Use Feature Color");
            strings.Add("DS_0017", "Drive Through Settings");
            strings.Add("DS_0018", "Horizontal Offset");
            strings.Add("DS_0019", "Vertical Offset");
            strings.Add("DS_0020", "{0} Step Size");
            strings.Add("DS_0021", "RGB");
            strings.Add("DS_0022", "Height Map");
            strings.Add("DS_0023", "Grayscale");
            strings.Add("DS_0024", "Clearance");
            strings.Add("DS_0025", "Incremental");
            strings.Add("DS_0026", "Immediate");
            strings.Add("DS_0027", "Light");
            strings.Add("DS_0028", "Dark");
            strings.Add("DS_0029", "Language");
            strings.Add("DS_0030", "Visual Indicator");
            strings.Add("DS_0031", "2D View");
            strings.Add("DS_0032", "3D View");
            strings.Add("DS_0033", "Indicator Color");
            strings.Add("DS_0034", "Indicator Line Width");
            strings.Add("DS_0035", "Show Indicator Axis");
            strings.Add("DS_0036", "Indicator Opacity");
            strings.Add("DS_0037", "Indicator Size");
            strings.Add("DS_0038", "Reset to Defaults");
            strings.Add("DS_0039", "String Graphics");
            strings.Add("DS_0040", "Alignment");
            strings.Add("DS_0041", "Section Display");
            strings.Add("DS_0042", "Tunneling");
            strings.Add("DS_0043", "Section Points");
            strings.Add("DS_0044", "Add Line / Point Increments");
            strings.Add("DS_0045", "Shape Control Type");
            strings.Add("DS_0046", "Single Shape");
            strings.Add("DS_0047", "Multiple Shapes");
            strings.Add("DS_0048", "Insert Row");
            strings.Add("DS_0049", "Delete Row");
            strings.Add("DS_0050", "Intensity Settings");
            strings.Add("DS_0051", "Minimum Intensity");
            strings.Add("DS_0052", "Maximum Intensity");
            strings.Add("DS_0053", "Show Out of Range Points as");
            strings.Add("DS_0054", "Color Range");
            strings.Add("DS_0055", "Number of Colors");
            strings.Add("DS_0056", "Min / Max Intensity");
            strings.Add("DS_0057", "Hidden");
            strings.Add("DS_0058", "Fill Down");
            strings.Add("DS_0059", "Center on Point");
            strings.Add("DS_0060", "String List");
            #endregion

            #region FeatureFileSettings

            strings.Add("FF_0001", "Current Features File");
            strings.Add("FF_0002", "No Features File Found");
            strings.Add("FF_0003", "The Features File currently used is");
            strings.Add("FF_0004", "Select a Features File");
            #endregion
            
            #region ShadingSettings

            strings.Add("SD_0001", "Shading Settings");
            strings.Add("SD_0002", "Shading Type");
            strings.Add("SD_0003", "Set Color");
            strings.Add("SD_0004", "Layer");
            #endregion

            #region ShapeControl
            strings.Add("SC_0001", "BELMETO Tunnel Shape Editor");
            strings.Add("SC_0002", "Version 1 Shape File");
            strings.Add("SC_0003", "Shape Settings Wizard");
            strings.Add("SC_0004", "Sample Rail Cant");
            strings.Add("SC_0005", "RH Curve Offset");
            strings.Add("SC_0006", "LH Curve Offset");
            strings.Add("SC_0007", "Y Measured From");
            strings.Add("SC_0008", "X Measured As");
            strings.Add("SC_0009", "Y Measured In Profile As");
            strings.Add("SC_0010", "Y Measured Linearly As");
            strings.Add("SC_0011", "Percentage Of Cant");
            strings.Add("SC_0012", "Low Rail");
            strings.Add("SC_0013", "Left Rail");
            strings.Add("SC_0014", "Right Rail");
            strings.Add("SC_0015", "Horizontal");
            strings.Add("SC_0016", "Perpendicular To Cant");
            strings.Add("SC_0017", "Vertical");
            strings.Add("SC_0018", "Start X");
            strings.Add("SC_0019", "Start Y");
            strings.Add("SC_0020", "End X");
            strings.Add("SC_0021", "End Y");
            strings.Add("SC_0022", "Radius");
            strings.Add("SC_0023", "Left Hand Curve");
            strings.Add("SC_0024", "Tunnel axis offset from alignment.");
            strings.Add("SC_0025", "Right Hand Curve");
            strings.Add("SC_0026", "Y measured from and axis centre rotated about");
            strings.Add("SC_0027", "Is X measured");
            strings.Add("SC_0028", "Is Y measured");
            strings.Add("SC_0029", "Percentage of cant to apply");
            strings.Add("SC_0030", "Critical points");
            strings.Add("SC_0031", "Horizontally");
            strings.Add("SC_0032", "Vertically");
            strings.Add("SC_0033", "Perpendicular to vertical alignment");
            strings.Add("SC_0034", "Tunnel Picture");
            strings.Add("SC_0035", "Parallel to cant");
            strings.Add("SC_0036", "Sample Vertical Grade 1");

            strings.Add("SC_0037", "Create Circle");
            strings.Add("SC_0038", "Shift Shape");
            strings.Add("SC_0039", "X Offset");
            strings.Add("SC_0040", "Y Offset");
            #endregion

            #region ShapeSettings

            strings.Add("TS_0101", "Shape Display");
            strings.Add("TS_0102", "Shapes");
            strings.Add("TS_0103", "Available Shapes");
            strings.Add("TS_0104", "Shapes to Display on Section");
            strings.Add("TS_0105", "Shape to use in calculations");
            strings.Add("TS_0106", "Import Shape");
            strings.Add("TS_0107", "Hold Vertical Alignment");
            strings.Add("TS_0108", "Exclude Clearances Greater Than");
            strings.Add("TS_0109", "Tolerance");
            strings.Add("TS_0110", "Within Tolerance");
            strings.Add("TS_0111", "Out of Tolerance");
            strings.Add("TS_0112", "Overbreak / Underbreak");
            strings.Add("TS_0113", "Apply Curve Fitting");
            strings.Add("TS_0114", "Step Size Calculation");
            strings.Add("TS_0115", "Overbreak Shading");
            strings.Add("TS_0116", "Underbreak Shading");
            strings.Add("TS_0117", "Display Overbreak");
            strings.Add("TS_0118", "Display Underbreak");
            strings.Add("TS_0119", "Color");
            strings.Add("TS_0120", "Shape Color");
            strings.Add("TS_0121", "Shape Opacity");
            strings.Add("TS_0122", "Triangle Color");
            strings.Add("TS_0123", "Interval Color");
            strings.Add("TS_0124", "Show Triangles");
            strings.Add("TS_0125", "Show Intervals");
            strings.Add("TS_0126", "{0} Interval");
            strings.Add("TS_0127", "Curve Segments");
            strings.Add("TS_0128", "Rail Color");
            strings.Add("TS_0129", "Centre X");
            strings.Add("TS_0130", "Centre Y");
            strings.Add("TS_0131", "relative to the shape origin");
            strings.Add("TS_0132", "Sweep Angle");
            strings.Add("TS_0133", "Shape Interpolation");
            strings.Add("TS_0134", "Design");
            strings.Add("TS_0135", "Dynamic Profile");
            strings.Add("TS_0136", "Morph Shape");
            strings.Add("TS_0137", "Interpolation Parameters");
            strings.Add("TS_0138", "Design Fitted");
            strings.Add("TS_0139", "Dynamic Profile Fitted");
            strings.Add("TS_0140", "Shape Control");
            strings.Add("TS_0141", "Rails");
            strings.Add("TS_0142", "Rails Fitted");
            strings.Add("TS_0143", "Best Fit Method");
            strings.Add("TS_0144", "Tolerance Threshold");

            strings.Add("TS_0145", "Long Section Report");
            strings.Add("TS_0146", "Design Shape");
            strings.Add("TS_0147", "Dynamic Profile Shape");

            #endregion

            #region DataModelControl

            strings.Add("DM_0001", "Coordinate");
            strings.Add("DM_0002", "Observation");
            strings.Add("DM_0003", "Occupied Station");
            strings.Add("DM_0004", "Reference Station");
            strings.Add("DM_0005", "Reference Observation");
            strings.Add("DM_0006", "Azimuth Correction");
            strings.Add("DM_0007", "Line Features");
            strings.Add("DM_0008", "Break Lines");
            strings.Add("DM_0009", "Surfaces");
            strings.Add("DM_0010", "Contourable Triangles");
            strings.Add("DM_0011", "Non Contourable Triangles");
            strings.Add("DM_0012", "Command");
            strings.Add("DM_0013", "Pt Num");
            strings.Add("DM_0014", "HCR");
            strings.Add("DM_0015", "VCR");
            strings.Add("DM_0016", "SD");
            strings.Add("DM_0017", "TgtHt");
            strings.Add("DM_0018", "Label");
            strings.Add("DM_0019", "Foreground Model");
            strings.Add("DM_0020", "Background Model");
            strings.Add("DM_0021", "Editing Table");
            strings.Add("DM_0022", "Model Info Window");
            strings.Add("DM_0023", "Unused");
            strings.Add("DM_0024", "Remove from Foreground");
            strings.Add("DM_0025", "Unload Model");
            strings.Add("DM_0026", "Remove from Background");
            strings.Add("DM_0027", "Move to Foreground");
            strings.Add("DM_0028", "Move to Background");
            strings.Add("DM_0029", "Open File Location");
            strings.Add("DM_0030", "Untitled Model");
            strings.Add("DM_0031", "Show String List");
            strings.Add("DM_0032", "Select Feature Points");

            strings.Add("DM_0033", "Make Strings Unique");
            strings.Add("DM_0034", "Select all {0} points");
            strings.Add("DM_0035", "Select all {0} feature points");
            strings.Add("DM_0036", "Select all search results");

            #endregion
        }

        #endregion
        #region Common Words
        /// <summary>
        /// MB_0004 = "Error"
        /// </summary>
        public string Error
        {
            get
            {
                return this["MB_0004"];
            }
        }
        /// <summary>
        /// MB_0023 = "Invalid Licence"
        /// </summary>
        public string InvalidLicence
        {
            get
            {
                return this["MB_0023"];
            }
        }
        /// <summary>
        /// MB_0022 = "This Action is not supported with your current licence, please contact BELMETO for more information."
        /// </summary>
        public string LicenceError
        {
            get
            {
                return this["MB_0022"];
            }
        }
        /// <summary>
        /// MB_0026 = "File Not Found"
        /// </summary>
        public string FileNotFound
        {
            get
            {
                return this["MB_0026"];
            }
        }
        /// <summary>
        /// MB_0053 = "Success"
        /// </summary>
        public string Success
        {
            get
            {
                return this["MB_0053"];
            }
        }
        /// <summary>
        /// MB_0060 = "Warning"
        /// </summary>
        public string Warning
        {
            get
            {
                return this["MB_0060"];
            }
        }

        /// <summary>
        /// MB_0069 = "{0} is not a valid number."
        /// </summary>
        public string NotANumber
        {
            get
            {
                return this["MB_0069"];
            }
        }
        /// <summary>
        /// MB_0070 = "Invalid Input"
        /// </summary>
        public string InvalidInput
        {
            get
            {
                return this["MB_0070"];
            }
        }
        /// <summary>
        /// MB_0122 = "N/A"
        /// </summary>
        public string NA
        {
            get
            {
                return this["MB_0122"];
            }
        }
        /// <summary>
        /// SC_0017 = "Vertical"
        /// </summary>
        public string Vertical
        {
            get
            {
                return this["SC_0017"];
            }
        }
        /// <summary>
        /// MB_0022 + "\r\n\r\n" + MB_0156 + ": BELRORO" = "This Action is not supported with your current licence, please contact BELMETO for more information.\r\n\r\nLicence Required: BELRORO"
        /// </summary>
        public string CloudExLicence
        {
            get
            {
                return LicenceError + "\r\n\r\n" + Program.Language["MB_0156"] + ": BELRORO";
            }
        }
        /// <summary>
        /// MB_0022 + "\r\n\r\n" + MB_0156 + ": Sections" = "This Action is not supported with your current licence, please contact BELMETO for more information.\r\n\r\nLicence Required: Sections"
        /// </summary>
        public string SectionsLicence
        {
            get
            {
                return LicenceError + "\r\n\r\n" + Program.Language["MB_0156"] + ": Sections";
            }
        }
        /// <summary>
        /// MB_0022 + "\r\n\r\n" + MB_0156 + ": DTM/Map" = "This Action is not supported with your current licence, please contact BELMETO for more information.\r\n\r\nLicence Required: DTM/Map"
        /// </summary>
        public string DTMLicence
        {
            get
            {
                return LicenceError + "\r\n\r\n" + Program.Language["MB_0156"] + ": DTM/Map";
            }
        }
        /// <summary>
        /// MB_0022 + "\r\n\r\n" + MB_0156 + ": Tunneling" = "This Action is not supported with your current licence, please contact BELMETO for more information.\r\n\r\nLicence Required: Tunneling"
        /// </summary>
        public string TunnelingLicence
        {
            get
            {
                return LicenceError + "\r\n\r\n" + Program.Language["MB_0156"] + ": Tunneling";
            }
        }
        /// <summary>
        /// "<" + MW_0056.ToUpper() + ">" = "<NONE>"
        /// </summary>
        public string NONE
        {
            get
            {
                return "<" + Program.Language["MW_0056"].ToUpper() + ">";
            }
        }
        #endregion
    }
}
