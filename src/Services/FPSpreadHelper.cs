using System.Text.RegularExpressions;
using FarPoint.Win.Spread;

namespace BELRORO.Services
{
    public static class FPSpreadHelper
    {
        /// <summary>
        /// Replaces every match on the active sheet, continuing from the cell after each match until
        /// Search returns null. Returns true if any cell changed.
        /// </summary>
        public static bool FindAndReplace(string find, string replace, FpSpread grid, bool caseSensitive = false, bool exactMatch = false, bool useWildcards = false)
        {
            bool forward = false;
            int searchStart = 0;
            int searchColStart = 0;
            int foundRow = 0;
            int foundCol = 0;
            bool keepSearching = true;
            bool needUpdate = false;

            do {
                if (grid.Search(grid.ActiveSheetIndex, find, caseSensitive, exactMatch, forward,
                    useWildcards, searchStart, searchColStart, ref foundRow, ref foundCol) == null)
                {
                    keepSearching = false;
                }
                else
                {
                    // An exact match replaces the whole cell; otherwise only the matched text is
                    // replaced and the rest of the cell's text is kept.
                    Cell cell = grid.ActiveSheet.Cells.Get(foundRow, foundCol);
                    string pattern = useWildcards ? Regex.Escape(find).Replace("\\*", ".*").Replace("\\?", ".") : Regex.Escape(find);
                    cell.Value = exactMatch ? replace : Regex.Replace(cell.Text, pattern, replace.Replace("$", "$$"), caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
                    needUpdate = true;
                    searchStart = foundRow;
                    searchColStart = foundCol + 1;
                }
            }
            while(keepSearching);

            // The grid is refreshed once after all replacements rather than after each one.
            grid.Update();
            return needUpdate;
        }
    }
}
