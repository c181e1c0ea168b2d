/*
 * Loads and saves sets of survey readings in a comma-separated text layout with bracketed
 * headings, and imports TBM coordinates through a survey file reader. SurveySet.ReadData splits a
 * file into Readings, one per '[heading]' line, each holding a DTM of points. WriteData hands each
 * Readings to SaveData, which writes the same layout back, so a saved file can be read again. Both
 * methods open a file dialog when no usable name is set. TBMSurveyData loads one file into
 * Coordinates and shows a message box when the reader rejects it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using BELMETO.Models;
using BELRORO.Forms;

namespace BELRORO.Forms
{
    public class SurveySet 
    {
        public string FileName = "Untitled";

        public List<Readings> FileData = new List<Readings>();
       
        /// <summary>
        /// Returns true only when a file was opened and parsed; on false, FileData keeps its
        /// earlier contents and FileName is reset to "Untitled".
        /// </summary>
        public bool ReadData(string fname = "")
        {
            // A given name is taken only if that file exists; otherwise the current FileName is
            // tried, and then the dialog.
            if (fname != "" && File.Exists(fname))
            {
                FileName = fname;  //File name includes path '\'
            }
            if (FileName == "Untitled" || FileName == "" || !File.Exists(FileName))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Multiselect = false;
                dlg.Title = "Open observation data";
                dlg.InitialDirectory = ApplicationSettings.Window.ExportPath;
                dlg.Filter = "TBM Monitoring Data (*.TMD) | *.tmd";
                dlg.ShowDialog();
                // Cancelling the dialog leaves FileName empty, which the next check turns into a
                // false return.
                FileName = dlg.FileName;
            }
            if (FileName != "" && File.Exists(FileName))
            {

                StreamReader sr = new StreamReader(FileName);
                Readings RS = new Readings();
                // FileData is replaced rather than added to, so after a read it holds only this
                // file's readings.
                FileData = new List<Readings>();
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    if (line.Length > 0)
                    {
                        // The length test keeps "[]" from counting as a heading; "[Run 1]" starts
                        // a Readings whose ID is "Run 1".
                        if (line.First() == '[' && line.Last() == ']' && line.Length > 2)  //New data set start
                        {
                            RS = new Readings();
                            FileData.Add(RS);
                            RS.ReadingID = line.Substring(1,line.Length - 2) ;
                        }
                        else
                        {
                            string[] t = line.Split(',');
                            // Lines with fewer than four comma fields, or with coordinates that
                            // don't parse, are skipped, and extra fields are ignored; for example
                            // "P7,100.5,200.25,3.1" adds point P7 at (100.5, 200.25, 3.1).
                            if (t.Count() >= 4)
                            {
                                string pnt = t[0];
                                double x = 0.0;
                                double y = 0.0;
                                double z = 0.0;
                                // With the invariant culture a dot is the decimal sign, which
                                // matches the invariant formatting SaveData writes.
                                if (double.TryParse(t[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x) && (double.TryParse(t[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y)) && (double.TryParse(t[3], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z)))
                                {
                                    DTMPoint p = new DTMPoint(x, y, z);
                                    p.PointID = pnt;
                                    RS.Data.Points.Add(p);
                                    
                                }

                            }
                        }
                    }

                }
                sr.Close();
  
            }
            else
            {
                FileName = "Untitled";
                return false;
            }
            return true;
        }

        public bool WriteData(string fname = "")
        {
            // Unlike ReadData, a given name is used whether or not the file exists yet, because
            // the file is created here.
            if (fname != "")
            {
                FileName = fname;  //File name includes path '\'
            }
            if (FileName == "" || FileName == "Untitled")
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Title = "Save observation data";
                dlg.InitialDirectory = ApplicationSettings.Window.ExportPath;
                dlg.Filter = "TBM Monitoring Data (*.TMD) | *.tmd";
                dlg.ShowDialog();
                FileName = dlg.FileName;
            }
            if (FileName == "" || FileName == "Untitled")
            {
                return false;
            }

            // StreamWriter overwrites any existing file at this path.
            StreamWriter sw = new StreamWriter(FileName);

            foreach (Readings RS in FileData)
            {
                // A Readings with no points writes nothing, so empty sets are left out of the
                // saved file.
                RS.SaveData(sw);
            }

            sw.Close();
            
            return true;
        }


        public bool DataChanged = false;
    }


    public class Readings
    {       
        public string OriginalFile = "";
        public string ReadingID = "";
        public DTM Data = new DTM();

        /// <summary>
        /// Writes a "[ID]" heading and then one "ID,X,Y,Z" line per point, which is the layout
        /// SurveySet.ReadData parses.
        /// </summary>
        public void SaveData(StreamWriter fs)
        {
            if (fs != null && Data != null && Data.Points != null && Data.Points.Count > 0)
            {
                if (ReadingID == "")
                {
                    // An empty ID is filled from the current local date and time and kept on the
                    // object, so later saves reuse the same heading.
                    ReadingID = DateTime.Now.ToString("dddd, dd MMMM yyyy HH: mm:ss");
                }
                fs.WriteLine("[" + ReadingID + "]");
                foreach (DTMPoint p in Data.Points)
                {
                    string currentLine = "";
                    currentLine = p.PointID + "," + p.X.ToString(CultureInfo.InvariantCulture) + "," + p.Y.ToString(CultureInfo.InvariantCulture) + "," + p.Z.ToString(CultureInfo.InvariantCulture);
                     fs.WriteLine(currentLine);

                }

                
            }
        }
    }

    public class TBMSurveyData
    {
        public string FileName = "";

        public DTM Coordinates = new DTM();

        public bool ReadData()
        {
           
            // An empty or missing FileName returns true and leaves Coordinates as it was.
            if (FileName != "" && File.Exists(FileName))
            {
                // Coordinates is reset before the import, so if the import throws, Coordinates
                // holds an empty TBMDTM rather than the earlier data.
                Coordinates = new TBMDTM();
                // A file the reader can't make out is reported, and nothing is taken from it.
                try
                {
                    Coordinates = SurveyFileReader.ImportNRGGPF(FileName);
                }
                catch (InvalidDataException)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

            }
            return true;
        }
    }
}
