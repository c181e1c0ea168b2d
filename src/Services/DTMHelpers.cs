using System.Collections.Generic;
using System.Linq;
using BELMETO.Models;

namespace BELRORO.Services
{
    /// <summary>
    /// Converts feature catalogues between the letter-grouped dictionary (first letter of the
    /// field code, upper case) and flat lists of line and point features.
    /// </summary>
    public static class DTMHelpers
    {
        /// <summary>
        /// Groups features under the upper-cased first letter of their field code (their code when
        /// the field code is blank), line features before point features within a letter.
        /// Features without any code are left out.
        /// </summary>
        public static Dictionary<char, List<Feature>> FormatFeatures(List<Feature> features)
        {
            var dictionary = new Dictionary<char, List<Feature>>();
            if (features == null)
            {
                return dictionary;
            }
            var ordered = features.Where(f => f is LineFeature).Concat(features.Where(f => f != null && !(f is LineFeature)));
            foreach (var feature in ordered)
            {
                var code = string.IsNullOrWhiteSpace(feature.FieldCode) ? feature.Code : feature.FieldCode;
                if (string.IsNullOrWhiteSpace(code))
                {
                    continue;
                }
                char letter = code.Trim().ToUpper()[0];
                if (!dictionary.TryGetValue(letter, out var list))
                {
                    list = new List<Feature>();
                    dictionary.Add(letter, list);
                }
                list.Add(feature);
            }
            return dictionary;
        }

        /// <summary>
        /// Splits a grouped catalogue into the given line and point lists, filling the lists the
        /// caller holds. Without append the lists are emptied first; with append a feature whose
        /// code is already listed replaces the listed one.
        /// </summary>
        public static void DeconstructFeatureDict(Dictionary<char, List<Feature>> features, ref List<Feature> lineFeatures, ref List<Feature> pointFeatures, bool append)
        {
            if (lineFeatures == null)
            {
                lineFeatures = new List<Feature>();
            }
            if (pointFeatures == null)
            {
                pointFeatures = new List<Feature>();
            }
            if (features == null)
            {
                return;
            }
            if (!append)
            {
                lineFeatures.Clear();
                pointFeatures.Clear();
            }
            foreach (var list in features.Values)
            {
                if (list == null)
                {
                    continue;
                }
                foreach (var feature in list)
                {
                    if (feature == null)
                    {
                        continue;
                    }
                    var target = feature is LineFeature ? lineFeatures : pointFeatures;
                    int existing = target.FindIndex(f => f.Code == feature.Code);
                    if (existing >= 0)
                    {
                        target[existing] = feature;
                    }
                    else
                    {
                        target.Add(feature);
                    }
                }
            }
        }
    }
}
