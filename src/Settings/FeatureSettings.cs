/*
 * Loads the catalogue of point and line features from a features INI file and tracks which
 * features were used last and most recently. The path constructor parses the "Points", "Break
 * Lines" and "Lines" sections into PointFeatures and LineFeatures. It sets the last-used features
 * to the first entry of each list and indexes every feature by the upper-cased first letter of its
 * FieldCode. GetFeatureSettingsFromSection then restores the last and recent features from a
 * separately saved section by matching the stored text against these lists, so it has to run after
 * the catalogue is loaded. AddRecentFeature keeps each recent list most-recent-first and capped at
 * five, and CreateSectionForFile writes this state to a "Features" section.
 */
using IniParser.Model;
using IniParser.Parser;
using BELMETO.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BELRORO.Settings
{
    public class FeatureSettings
    {
        public Feature LastPointFeature { get; set; }
        public Feature LastLineFeature { get; set; }

        public List<PointFeature> PointFeatures;
        public List<LineFeature> LineFeatures;
        public List<PointFeature> RecentPointFeatures { get; set; }
        public List<LineFeature> RecentLineFeatures { get; set; }
        /// <summary>
        /// Keyed by the upper-cased first character of FieldCode. Line features are added before
        /// point features, so within one letter's list all line features come first.
        /// </summary>
        public Dictionary<char, List<Feature>> FeaturesDictionary;

        public Feature CurrentLineFeature;
        public double CurrentLineWidth;
        public Feature CurrentPointFeature;
        public double CurrentPointWidth;
        public bool UseCustomWidth;

        /// <summary>
        /// Produces empty lists and no last-used features, which CreateSectionForFile then turns
        /// into a null section.
        /// </summary>
        public FeatureSettings()
        {
            PointFeatures = new List<PointFeature>();
            LineFeatures = new List<LineFeature>();
            RecentLineFeatures = new List<LineFeature>();
            RecentPointFeatures = new List<PointFeature>();
            FeaturesDictionary = new Dictionary<char, List<Feature>>();
        }

        /// <summary>
        /// This constructor has no try/catch, unlike the other settings loaders, so a missing file
        /// or a parse error propagates to the caller.
        /// </summary>
        public FeatureSettings(string featuresFilePath)
        {
            File.Exists(featuresFilePath);
            string contents = File.ReadAllText(featuresFilePath);
            IniDataParser parser = new IniDataParser();
            IniData data = parser.Parse(contents);
            PointFeatures = new List<PointFeature>();
            LineFeatures = new List<LineFeature>();
            RecentLineFeatures = new List<LineFeature>();
            RecentPointFeatures = new List<PointFeature>();
            if (data.Sections.ContainsSection("Points"))
            {
                GetPointsFromSection(data.Sections["Points"]);
            }
            // "Break Lines" is read before "Lines", so break lines sit at the front of
            // LineFeatures whenever that section has entries.
            if (data.Sections.ContainsSection("Break Lines"))
            {
                GetBreakLinesFromSection(data.Sections["Break Lines"]);
            }
            if (data.Sections.ContainsSection("Lines"))
            {
                GetLinesFromSection(data.Sections["Lines"]);
            }
            
            // With an empty list the last-used feature stays null. Otherwise it starts as the
            // first catalogue entry until GetFeatureSettingsFromSection overrides it.
            if (PointFeatures.Count >= 1) LastPointFeature = PointFeatures.First();
            if (LineFeatures.Count >= 1) LastLineFeature = LineFeatures.First();
            FeaturesDictionary = new Dictionary<char, List<Feature>>();
            foreach (LineFeature item in LineFeatures)
            {
                // FieldCode must be non-empty here, since [0] throws on an empty string. Example:
                // codes "tr" and "Tx" both land under key 'T'.
                char contFieldLetter = item.FieldCode.ToUpper()[0];
                if (FeaturesDictionary.ContainsKey(contFieldLetter))
                    FeaturesDictionary[contFieldLetter].Add(item);
                else
                    FeaturesDictionary.Add(contFieldLetter, new List<Feature> { item });
            }
            foreach (PointFeature item in PointFeatures)
            {
                char contFieldLetter = item.FieldCode.ToUpper()[0];
                if (FeaturesDictionary.ContainsKey(contFieldLetter))
                    FeaturesDictionary[contFieldLetter].Add(item);
                else
                    FeaturesDictionary.Add(contFieldLetter, new List<Feature> { item });
            }
        }

        

        /// <summary>
        /// Last-used features are matched by Code and recent features by ToString. Saved entries
        /// that are no longer in the catalogue are dropped silently.
        /// </summary>
        public void GetFeatureSettingsFromSection(KeyDataCollection section)
        {
            GetLastPointFeature(section);
            GetLastLineFeature(section);
            GetRecentLineFeatures(section);
            GetRecentPointFeatures(section);
        }

        private void GetPointsFromSection(KeyDataCollection section)
        {
            foreach (KeyData key in section)
            {
                // Each key's name and its comma-split value go to PointFeature. For example, a
                // value of "1,2,3" arrives as three strings.
                PointFeatures.Add(new PointFeature(key.KeyName, key.Value.Split(',')));
            }
        }

        private void GetLinesFromSection(KeyDataCollection section)
        {
            foreach (KeyData key in section)
            {
                // The third argument is false here and true in GetBreakLinesFromSection. This is
                // the only difference between plain lines and break lines as they are loaded.
                LineFeatures.Add(new LineFeature(key.KeyName, key.Value.Split(','), false));
            }
        }

        private void GetBreakLinesFromSection(KeyDataCollection section)
        {
            foreach (KeyData key in section)
            {
                LineFeatures.Add(new LineFeature(key.KeyName, key.Value.Split(','), true));
            }
        }

        /// <summary>
        /// Returns null when no key was added, so the caller must check for null before adding the
        /// result to an INI file.
        /// </summary>
        public SectionData CreateSectionForFile()
        {
            SectionData sData = new SectionData("Features");
            KeyDataCollection keys = new KeyDataCollection();
            if (LastPointFeature != null)
                keys.AddKey("LastPoint", LastPointFeature.Code);
            if (LastLineFeature != null)
                keys.AddKey("LastLine", LastLineFeature.Code);
            string rLineFeatures = "";
            foreach (LineFeature item in RecentLineFeatures)
            {
                // The first element gets no leading comma, so three features give "a,b,c".
                // Reloading splits on commas, which means a feature whose ToString contains a
                // comma would not match on load.
                if (item == RecentLineFeatures.First())
                    rLineFeatures = rLineFeatures + item.ToString();
                else
                    rLineFeatures = rLineFeatures + "," + item.ToString();
            }
            if (rLineFeatures != "")
                keys.AddKey("RecentLineFeatures", rLineFeatures);
            rLineFeatures = "";
            foreach (PointFeature item in RecentPointFeatures)
            {
                if (item == RecentPointFeatures.First())
                    rLineFeatures = rLineFeatures + item.ToString();
                else
                    rLineFeatures = rLineFeatures + "," + item.ToString();
            }
            if (rLineFeatures != "")
                keys.AddKey("RecentPointFeatures", rLineFeatures);
            if (keys.Count > 0)
            {
                sData.Keys = keys;
                return sData;
            }
            return null;
        }

        /// <summary>
        /// If the key is present but matches no catalogue Code, LastPointFeature becomes null and
        /// replaces the first-entry value set by the constructor. If the key is absent, that value
        /// is kept.
        /// </summary>
        private void GetLastPointFeature(KeyDataCollection section)
        {
            if (section.ContainsKey("LastPoint"))
            {
                string stringLastPointFeature = section["LastPoint"];
                foreach (PointFeature item in PointFeatures)
                {
                    if (item.Code == stringLastPointFeature)
                    {
                        LastPointFeature = item;
                        return;
                    }
                }
                LastPointFeature = null;
            }
        }

        private void GetLastLineFeature(KeyDataCollection section)
        {
            if (section.ContainsKey("LastLine"))
            {
                string stringLastLineFeature = section["LastLine"];
                foreach (LineFeature item in LineFeatures)
                {
                    if (item.Code == stringLastLineFeature)
                    {
                        LastLineFeature = item;
                        return;
                    }
                }
                // As with points, a stored code that is not in the catalogue clears the last line
                // feature.
                LastLineFeature = null;
            }
        }

        /// <summary>
        /// For each saved name, the first catalogue feature with an equal ToString is appended,
        /// keeping the saved order. Names with no match are skipped.
        /// </summary>
        private void GetRecentLineFeatures(KeyDataCollection section)
        {
            if (section.ContainsKey("RecentLineFeatures"))
            {
                string stringRecentFeatures = section["RecentLineFeatures"];
                if (!string.IsNullOrEmpty(stringRecentFeatures))
                {
                    foreach (string s in stringRecentFeatures.Split(','))
                    {
                        foreach (LineFeature item in LineFeatures)
                        {
                            if (item.ToString() == s)
                            {
                                RecentLineFeatures.Add(item);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors GetRecentLineFeatures but searches PointFeatures instead.
        /// </summary>
        private void GetRecentPointFeatures(KeyDataCollection section)
        {
            if (section.ContainsKey("RecentPointFeatures"))
            {
                string stringRecentFeatures = section["RecentPointFeatures"];
                if (!string.IsNullOrEmpty(stringRecentFeatures))
                {
                    foreach (string str in stringRecentFeatures.Split(','))
                    {
                        foreach (PointFeature item in PointFeatures)
                        {
                            if (item.ToString() == str)
                            {
                                RecentPointFeatures.Add(item);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the feature to the front. From [A,B,C,D,E], adding C gives [C,A,B,D,E]. Adding a
        /// new F gives six items, and the loop trims the last to leave [F,A,B,C,D]. Any exception
        /// is swallowed, and the list stays as it was at that moment.
        /// </summary>
        public void AddRecentFeature(LineFeature featureToAdd)
        {
            try
            {
                if (RecentLineFeatures.Contains(featureToAdd))
                {
                    RecentLineFeatures.Remove(featureToAdd);
                }
                RecentLineFeatures.Insert(0, featureToAdd);
                while (RecentLineFeatures.Count > 5)
                {
                    RecentLineFeatures.Remove(RecentLineFeatures.Last());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the same move-to-front and five-item cap to the separate point list.
        /// </summary>
        public void AddRecentFeature(PointFeature featureToAdd)
        {
            try
            {
                if (RecentPointFeatures.Contains(featureToAdd))
                {
                    RecentPointFeatures.Remove(featureToAdd);
                }
                RecentPointFeatures.Insert(0, featureToAdd);
                while (RecentPointFeatures.Count > 5)
                {
                    RecentPointFeatures.Remove(RecentPointFeatures.Last());
                }
            }
            catch { }
        }
    }
}
