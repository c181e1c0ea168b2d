/*
 * Turns survey point files into DTM models. GPF and ".pdf" records are read line by line into a
 * CodedModelBuilder. The builder merges records at one position into one point and sorts each code
 * into a line string or a point feature. It keeps each record's point in file order, so a ".tri"
 * file read afterwards can refer to records by number, and Finish names the model and marks it for
 * saving. ASCII grid tiles are read whole by AsciiGrid, optionally clipped by PointInModel, keyed
 * by half-cell position per cell size so tiles join, then triangulated square by square.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Native.BELMETOFile;
using Triangle = BELMETO.Models.Triangle;

namespace BELMETO.Import
{
    /// <summary>
    /// Readers of the survey point files a model can be opened from:
    /// - GPF (ground plot file): a header line, then "Point,Code,Easting,Northing,Level[,Red,Green,Blue]"
    ///   records; a ".tri" file of the same name may hold the triangles (see DTMExports);
    /// - the ".pdf" survey point data file: "PointID,Easting,Northing,Level[,Code]" records, no
    ///   header, lines starting ';' or '#' are comments;
    /// - ESRI ASCII grids (.asc).
    /// Codes follow one convention: "KB1/ST" starts the string KB1 (feature KB), later "KB1"
    /// records continue it and "KB1/CLOSE" ends and closes it; any other code is a point feature.
    /// A record that can't be read throws InvalidDataException.
    /// </summary>
    public static class SurveyFiles
    {
        /// <summary>
        /// The header written at the top of a GPF file; ReadGPF never compares against it, it skips
        /// any first line whose Easting, Northing or Level doesn't parse.
        /// </summary>
        public const string GpfHeader = "Point,Code,Easting,Northing,Level,Red,Green,Blue";

        /// <summary>The model of a GPF file and of its ".tri" triangle file when there is one.</summary>
        public static DTM ReadGPF(string path)
        {
            var builder = new CodedModelBuilder();
            var lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                var f = line.Split(',');
                double x = 0, y = 0, z = 0;
                // x, y and z start at 0 because the short-circuit can skip the TryParse calls and
                // the compiler needs them assigned; a record needs at least five fields and all
                // three coordinates as numbers.
                bool ok = f.Length >= 5 && FileText.TryParseNum(f[2], out x) && FileText.TryParseNum(f[3], out y) && FileText.TryParseNum(f[4], out z);
                if (!ok)
                {
                    // Only the first line may fail, and it is taken as the header; a failing later
                    // line throws, and i + 1 gives the one-based line number.
                    if (i == 0)
                    {
                        continue; // header
                    }
                    throw new InvalidDataException("Bad GPF record at line " + (i + 1) + " of " + path);
                }
                int[] rgb = null;
                // Colour is kept only when all three of Red, Green and Blue parse as integers;
                // otherwise the record gets no colour at all.
                if (f.Length >= 8 && int.TryParse(f[5], out int r) && int.TryParse(f[6], out int g) && int.TryParse(f[7], out int b))
                {
                    rgb = new[] { r, g, b };
                }
                builder.Add(f[0].Trim(), f[1].Trim(), x, y, z, rgb);
            }

            // The triangle file is read only after every point record, because its records index
            // builder.Records, which must be complete by then.
            var triPath = Path.ChangeExtension(path, ".tri");
            if (File.Exists(triPath))
            {
                ReadTriangles(builder, triPath);
            }
            return builder.Finish(path);
        }

        /// <summary>The model of a ".pdf" survey point data file.</summary>
        public static DTM ReadPDF(string path)
        {
            var builder = new CodedModelBuilder();
            var lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i].Trim();
                // Unlike GPF there is no header to skip, so every line that is not blank or a
                // comment must be a valid record.
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                {
                    continue;
                }
                var f = line.Split(',');
                // The coordinates are fields 1 to 3; fewer than four fields or a coordinate that
                // doesn't parse throws.
                if (f.Length < 4 || !FileText.TryParseNum(f[1], out double x) || !FileText.TryParseNum(f[2], out double y) || !FileText.TryParseNum(f[3], out double z))
                {
                    throw new InvalidDataException("Bad survey record at line " + (i + 1) + " of " + path);
                }
                // The code is optional, and an empty code makes a plain point with no feature.
                builder.Add(f[0].Trim(), f.Length > 4 ? f[4].Trim() : "", x, y, z, null);
            }
            return builder.Finish(path);
        }

        /// <summary>
        /// One model of the cells of every grid file (cell centres, NODATA cells left out), its
        /// grid cells split into two triangles each, also across the joins of neighbouring tiles.
        /// With a clip model only the cells inside its triangles (inside its extents when it has
        /// none) are taken.
        /// </summary>
        public static DTM ReadASC(List<string> files, DTM clipModel)
        {
            var dtm = new DTM();
            // A clip model without points clips nothing, because no locator is made for it.
            var locator = clipModel != null && clipModel.Points.Count > 0 ? new PointInModel(clipModel) : null;
            // Cells by grid size and position in half cells (centres fall on whole or half cells
            // depending on the grid's origin), so tiles of one grid join up; neighbours are 2 apart.
            var grids = new Dictionary<double, Dictionary<(long, long), DTMPoint>>();

            foreach (var file in files)
            {
                var grid = AsciiGrid.Read(file);
                // Grids of different cell sizes keep separate cell tables, so their cells never
                // form triangles together.
                if (!grids.TryGetValue(grid.CellSize, out var cells))
                {
                    cells = new Dictionary<(long, long), DTMPoint>();
                    grids.Add(grid.CellSize, cells);
                }
                for (int row = 0; row < grid.Rows; row++)
                {
                    for (int col = 0; col < grid.Cols; col++)
                    {
                        // Values are stored row by row, with row 0 the top row of the file.
                        var z = grid.Values[row * grid.Cols + col];
                        if (grid.HasNoData && z == grid.NoData)
                        {
                            continue;
                        }
                        var x = grid.CentreX + col * grid.CellSize;
                        // Rows count down from the top. With Rows = 3, CellSize = 2 and CentreY =
                        // 100, row 0 lies at y = 104 and row 2 at y = 100.
                        var y = grid.CentreY + (grid.Rows - 1 - row) * grid.CellSize;
                        // Positions in half cells: with CellSize 2, x = 101 gives 101 and its
                        // right neighbour 103 gives 103. Rounding absorbs small floating error
                        // between tiles.
                        var key = ((long)Math.Round(2 * x / grid.CellSize), (long)Math.Round(2 * y / grid.CellSize));
                        // Where tiles overlap, the first file's value wins; cells outside the clip
                        // model are dropped.
                        if (cells.ContainsKey(key) || (locator != null && !locator.Contains(x, y)))
                        {
                            continue;
                        }
                        var p = new DTMPoint(x, y, z);
                        cells.Add(key, p);
                        dtm.Points.Add(p);
                    }
                }
            }

            // Each grid square with all four corners gives two triangles, with three corners one.
            var surface = dtm.GetSurface(1);
            foreach (var cells in grids.Values)
            {
                // A cell can be any of the four corners of a square. The squares to try, named by
                // their lower-left corner, are therefore the cell itself and the cells 2 to the
                // left, 2 below and 2 diagonally below-left; the set removes repeats.
                var squares = new HashSet<(long, long)>();
                foreach (var (i, j) in cells.Keys)
                {
                    squares.Add((i, j));
                    squares.Add((i - 2, j));
                    squares.Add((i, j - 2));
                    squares.Add((i - 2, j - 2));
                }
                foreach (var (i, j) in squares)
                {
                    // a is the lower-left corner, b the lower-right, c the upper-left and d the
                    // upper-right; absent corners come back null.
                    cells.TryGetValue((i, j), out var a);
                    cells.TryGetValue((i + 2, j), out var b);
                    cells.TryGetValue((i, j + 2), out var c);
                    cells.TryGetValue((i + 2, j + 2), out var d);
                    if (a != null && b != null && c != null && d != null)
                    {
                        // The square is split along the b–c diagonal, and both a, b, c and b, d, c
                        // run anticlockwise.
                        dtm.Triangles.Add(new Triangle(surface, a, b, c));
                        dtm.Triangles.Add(new Triangle(surface, b, d, c));
                        continue;
                    }
                    // Three corners in anticlockwise order a, b, d, c.
                    var corners = new[] { a, b, d, c }.Where(p => p != null).ToList();
                    // Squares with two or fewer corners give no triangle.
                    if (corners.Count == 3)
                    {
                        dtm.Triangles.Add(new Triangle(surface, corners[0], corners[1], corners[2]));
                    }
                }
            }
            dtm.SaveRequired = true;
            return dtm;
        }

        /// <summary>".tri" records "First,Second,Third,Surface": record numbers (from 1) of the GPF.</summary>
        private static void ReadTriangles(CodedModelBuilder builder, string triPath)
        {
            var lines = File.ReadAllLines(triPath);
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                var f = line.Split(',');
                // Indices are one-based record numbers, not distinct points: merged records still
                // count. Zero, negative or too-large numbers throw.
                if (f.Length < 3 || !int.TryParse(f[0], out int a) || !int.TryParse(f[1], out int b) || !int.TryParse(f[2], out int c)
                    || a < 1 || b < 1 || c < 1 || a > builder.Records.Count || b > builder.Records.Count || c > builder.Records.Count)
                {
                    throw new InvalidDataException("Bad triangle record at line " + (i + 1) + " of " + triPath);
                }
                // The surface field is optional; when it is missing or not a number, surface 1 is
                // used.
                int surface = f.Length > 3 && int.TryParse(f[3], out int s) ? s : 1;
                builder.AddTriangle(builder.Records[a - 1], builder.Records[b - 1], builder.Records[c - 1], surface);
            }
        }

        /// <summary>
        /// Builds a model from coded point records in file order. Records at the same position are
        /// one model point.
        /// </summary>
        private class CodedModelBuilder
        {
            private readonly DTM dtm = new DTM();
            /// <summary>
            /// One open string per name, matched without regard to case; a name leaves this table
            /// when its string is closed.
            /// </summary>
            private readonly Dictionary<string, LineFeatureItem> openStrings = new Dictionary<string, LineFeatureItem>(StringComparer.OrdinalIgnoreCase);

            /// <summary>The model point of each record, in file order.</summary>
            public List<DTMPoint> Records { get; } = new List<DTMPoint>();

            public void Add(string id, string code, double x, double y, double z, int[] rgb)
            {
                // A record at the position of an earlier point reuses that point, and the later
                // record's id and colour are then ignored.
                var p = dtm.MatchPointFromPointsDictionary(x, y, z);
                if (p == null)
                {
                    // An empty point id is stored as null.
                    p = new DTMPoint(x, y, z) { PointID = id.Length == 0 ? null : id };
                    if (rgb != null)
                    {
                        p.R = rgb[0];
                        p.G = rgb[1];
                        p.B = rgb[2];
                    }
                    dtm.Points.Add(p);
                }
                // Every record appends its point, reused or new, so record numbers from the ".tri"
                // file line up with file order.
                Records.Add(p);

                if (code.Length == 0)
                {
                    return;
                }
                // "/ST" always starts a new string, even when one of that name is open; the older
                // one is simply dropped from the open table, unclosed.
                if (code.EndsWith("/ST", StringComparison.OrdinalIgnoreCase))
                {
                    var name = code.Substring(0, code.Length - 3).Trim();
                    var item = NewString(name);
                    item.Points.Add(p);
                    openStrings[name] = item;
                }
                else if (code.EndsWith("/CLOSE", StringComparison.OrdinalIgnoreCase))
                {
                    // "KB1/CLOSE" gives the name "KB1". A close with no open string makes a string
                    // of this point alone, and the point is not added twice when the string
                    // already holds it.
                    var name = code.Substring(0, code.Length - 6).Trim();
                    if (!openStrings.TryGetValue(name, out var item))
                    {
                        item = NewString(name);
                    }
                    if (!item.Points.Contains(p))
                    {
                        item.Points.Add(p);
                    }
                    item.Closed = true;
                    openStrings.Remove(name);
                }
                else if (openStrings.TryGetValue(code, out var item))
                {
                    item.Points.Add(p);
                }
                else
                {
                    // Any other code becomes a point feature, including a name whose string has
                    // already been closed.
                    dtm.AddPointFeature(p, new PointFeature { Code = code, FieldCode = code });
                }
            }

            public void AddTriangle(DTMPoint a, DTMPoint b, DTMPoint c, int surfaceId)
            {
                dtm.Triangles.Add(new Triangle(dtm.GetSurface(surfaceId), a, b, c));
            }

            public DTM Finish(string path)
            {
                dtm.Name = Path.GetFileName(path);
                dtm.FilePath = path;
                dtm.SaveRequired = true;
                return dtm;
            }

            private LineFeatureItem NewString(string name)
            {
                // Strings sharing a feature code share one collection. Each string name gets a
                // list, so a name started twice holds two items.
                var code = FileText.FeatureCodeOf(name);
                if (!dtm.LineFeatures.TryGetValue(code, out var collection))
                {
                    collection = new LineFeatureCollection(new LineFeature { Code = code, FieldCode = code });
                    dtm.LineFeatures.Add(code, collection);
                }
                if (!collection.FeatureItems.TryGetValue(name, out var items))
                {
                    items = new List<LineFeatureItem>();
                    collection.FeatureItems.Add(name, items);
                }
                // The item takes its feature's layer, or "Default" when the feature has none.
                var item = new LineFeatureItem { Code = name, FeatureCollection = collection, Layer = collection.Feature?.Layer ?? "Default" };
                items.Add(item);
                return item;
            }
        }

        /// <summary>
        /// An ESRI ASCII grid: header "ncols, nrows, xllcorner|xllcenter, yllcorner|yllcenter,
        /// cellsize[, NODATA_value]", then nrows rows of ncols values, top row first.
        /// </summary>
        private class AsciiGrid
        {
            public int Cols, Rows;
            public double CellSize, CentreX, CentreY, NoData;
            public bool HasNoData;
            public double[] Values;

            public static AsciiGrid Read(string path)
            {
                var grid = new AsciiGrid();
                var header = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
                var tokens = new List<string>();
                foreach (var raw in File.ReadLines(path))
                {
                    var parts = raw.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 0)
                    {
                        continue;
                    }
                    // A header line comes before any values, has exactly two parts and starts with
                    // a letter; keys are matched without regard to case, so "NCOLS" works too.
                    // Negative values start with '-' and go to the values.
                    if (tokens.Count == 0 && parts.Length == 2 && char.IsLetter(parts[0][0]))
                    {
                        header[parts[0]] = FileText.ParseNum(parts[1]);
                        continue;
                    }
                    tokens.AddRange(parts);
                }

                if (!header.ContainsKey("ncols") || !header.ContainsKey("nrows") || !header.ContainsKey("cellsize"))
                {
                    throw new InvalidDataException("Not an ASCII grid: " + path);
                }
                // The casts truncate any fraction in ncols and nrows.
                grid.Cols = (int)header["ncols"];
                grid.Rows = (int)header["nrows"];
                grid.CellSize = header["cellsize"];
                // Corner origins are moved half a cell to the first centre: xllcorner 100 with
                // cellsize 2 gives CentreX 101.
                if (header.TryGetValue("xllcorner", out double xc) && header.TryGetValue("yllcorner", out double yc))
                {
                    grid.CentreX = xc + grid.CellSize / 2;
                    grid.CentreY = yc + grid.CellSize / 2;
                }
                else if (header.TryGetValue("xllcenter", out double xm) && header.TryGetValue("yllcenter", out double ym))
                {
                    grid.CentreX = xm;
                    grid.CentreY = ym;
                }
                else
                {
                    throw new InvalidDataException("ASCII grid without a lower-left corner: " + path);
                }
                // Without a NODATA_value, HasNoData is false and NoData stays 0, and no cell is
                // skipped.
                grid.HasNoData = header.TryGetValue("nodata_value", out grid.NoData);

                // Too few values throw; tokens beyond Cols × Rows are ignored.
                if (tokens.Count < grid.Cols * grid.Rows)
                {
                    throw new InvalidDataException("ASCII grid " + path + " holds " + tokens.Count + " of " + grid.Cols * grid.Rows + " values");
                }
                grid.Values = new double[grid.Cols * grid.Rows];
                for (int i = 0; i < grid.Values.Length; i++)
                {
                    // Values use the invariant culture, so the decimal sign is a full stop.
                    grid.Values[i] = double.Parse(tokens[i], NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                return grid;
            }
        }

        /// <summary>
        /// Whether a plan position lies in a model: inside one of its triangles (found through a
        /// bucket grid), or inside the extents of its points when it has no triangles.
        /// </summary>
        private class PointInModel
        {
            private readonly Bounds bounds = new Bounds();
            private readonly Dictionary<(int, int), List<Triangle>> buckets = new Dictionary<(int, int), List<Triangle>>();
            private readonly double size;
            private readonly bool hasTriangles;

            public PointInModel(DTM model)
            {
                foreach (var p in model.Points)
                {
                    bounds.Update(p.X, p.Y, p.Z);
                }
                // Only triangles with all three corners are used.
                var triangles = model.Triangles.Where(t => t != null && t.Point1 != null && t.Point2 != null && t.Point3 != null).ToList();
                hasTriangles = triangles.Count > 0;
                if (!hasTriangles)
                {
                    return;
                }
                // Bounds are widened by triangle corners, so triangles whose corners are not in
                // the model's point list are still covered.
                foreach (var t in triangles)
                {
                    foreach (var p in new[] { t.Point1, t.Point2, t.Point3 })
                    {
                        bounds.Update(p.X, p.Y, p.Z);
                    }
                }
                var extent = Math.Max(bounds.Max.X - bounds.Min.X, bounds.Max.Y - bounds.Min.Y);
                // Buckets are sized for roughly one triangle each: an extent of 100 with 400
                // triangles gives size 5. The 1e-6 floor keeps the size from being zero when every
                // point coincides.
                size = Math.Max(extent / Math.Max(1.0, Math.Sqrt(triangles.Count)), 1e-6);
                foreach (var t in triangles)
                {
                    // Each triangle goes into every bucket its bounding box touches, so looking in
                    // one bucket finds every triangle that could hold a point.
                    var (x0, y0) = Cell(Math.Min(t.Point1.X, Math.Min(t.Point2.X, t.Point3.X)), Math.Min(t.Point1.Y, Math.Min(t.Point2.Y, t.Point3.Y)));
                    var (x1, y1) = Cell(Math.Max(t.Point1.X, Math.Max(t.Point2.X, t.Point3.X)), Math.Max(t.Point1.Y, Math.Max(t.Point2.Y, t.Point3.Y)));
                    for (int i = x0; i <= x1; i++)
                    {
                        for (int j = y0; j <= y1; j++)
                        {
                            if (!buckets.TryGetValue((i, j), out var list))
                            {
                                list = new List<Triangle>();
                                buckets.Add((i, j), list);
                            }
                            list.Add(t);
                        }
                    }
                }
            }

            public bool Contains(double x, double y)
            {
                // Positions outside the bounds, or any position when the model had no points, are
                // rejected before any triangle test.
                if (!bounds.IsValid || x < bounds.Min.X || x > bounds.Max.X || y < bounds.Min.Y || y > bounds.Max.Y)
                {
                    return false;
                }
                if (!hasTriangles)
                {
                    return true;
                }
                return buckets.TryGetValue(Cell(x, y), out var list) && list.Any(t => t.Contains(x, y));
            }

            private (int, int) Cell(double x, double y)
            {
                // Bucket indices count from the lower-left of the bounds.
                return ((int)Math.Floor((x - bounds.Min.X) / size), (int)Math.Floor((y - bounds.Min.Y) / size));
            }
        }
    }
}
