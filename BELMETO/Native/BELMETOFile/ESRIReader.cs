using System.IO;
using BELMETO.Maths;
using BELMETO.Models;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Opens an ESRI shape file (.shp) as a model: points become model points, each polyline part
    /// a polyline and each polygon ring a closed polyline, their nodes model points too. Everything
    /// goes on a layer named after the file. The 2D forms have level 0.
    /// </summary>
    public class ESRIReader
    {
        public DTM ReadFile(string path)
        {
            var records = ShapeFileParser.Read(path);
            var layer = Path.GetFileNameWithoutExtension(path);
            var dtm = new DTM
            {
                Name = Path.GetFileName(path),
                FilePath = path
            };
            dtm.GetLayer(layer);

            foreach (var record in records)
            {
                bool polygon = record.ShapeType == ShapeFileParser.Polygon || record.ShapeType == ShapeFileParser.PolygonZ;
                bool point = record.ShapeType == ShapeFileParser.Point || record.ShapeType == ShapeFileParser.PointZ;
                foreach (var part in record.Parts)
                {
                    if (point)
                    {
                        foreach (var p in part)
                        {
                            dtm.MatchPointFromPointsDictionary(p.X, p.Y, p.Z, true, layer);
                        }
                        continue;
                    }

                    var line = new PolyLine { Layer = layer, IsClosed = polygon };
                    for (int i = 0; i < part.Count; i++)
                    {
                        var p = part[i];
                        // A ring repeats its first vertex at the end; the closed polyline joins back itself.
                        if (polygon && i == part.Count - 1 && part.Count > 1 && p.X == part[0].X && p.Y == part[0].Y && p.Z == part[0].Z)
                        {
                            continue;
                        }
                        line.Nodes.Add(dtm.MatchPointFromPointsDictionary(p.X, p.Y, p.Z, true, layer));
                    }
                    if (line.Nodes.Count > 0)
                    {
                        dtm.AddPolyline(line);
                    }
                }
            }

            dtm.SaveRequired = true;
            return dtm;
        }
    }
}
