/*
 * Builds render geometry for a DTM model and hands it to the main form as shared render items.
 * Each rebuild deletes the object's previous item before creating a new one. Vertices are sent as
 * flat xyz float arrays with X and Y shifted by a model offset, and a list of counts splits those
 * vertices into strips or segments. Export methods ask for a path in a SaveFileDialog, remember
 * the chosen folder per project in the registry, and write MX, LandXML, DXF, GPF, CSV, TSV or
 * .belmeto files. The octree methods choose which point-cloud nodes to load, decode each node
 * file's 18-byte records into vertex and colour arrays on worker threads, and then create render
 * items on the UI thread through Invoke. InitModel must set dtm.ModelOffset before RenderModel
 * runs, because every vertex is taken relative to that offset.
 */
using netDxf;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Tables;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Native.BELMETOFile;
using BELMETO.Services;
using BELRORO.Forms;
using BELRORO.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BELRORO.Services
{
  /// <summary>
  /// Every member is a static extension method, and the class declares no fields. All state lives
  /// on the objects passed in (RenderItem properties, ModelOffset, SceneNodes) or in Program and
  /// WorkerPool.
  /// </summary>
  public static class GeometryExtensionMethods
  {

    /// <summary>
    /// Rebuilds one render item that holds every point of the collection in a single batch. X and Y
    /// are shifted by the offset and Z is not. For example, point (1005.5, 2010.0, 35.2) with
    /// offset (1000, 2000) becomes (5.5, 10.0, 35.2). The offset is subtracted in double before the
    /// cast to float, which keeps digits that a float could not hold for large survey coordinates.
    /// </summary>
    public static void UpdateModel(this DTM dtm, PointFeatureCollection pointFeature, Point3D offsetOverride = null)
    {
      if (pointFeature is null)
        return;

      // Make sure we delete the old render item
      if (pointFeature.RenderItem is not null)
        Program.MainForm.DeleteSharedRenderItem(pointFeature.RenderItem);
      // The reference is cleared before the empty check, so a collection that has become empty
      // ends with no render item at all instead of a stale one.
      pointFeature.RenderItem = null;

      // With no points the method returns here and RenderItem stays null, which DeleteModel and
      // later rebuilds expect as "nothing drawn".
      if (pointFeature.Points.Count <= 0)
        return;

      // A null override falls back to dtm.ModelOffset, which InitModel sets from the model's
      // bounds. Every overload uses this same rule, so all items of one model share one origin.
      if (offsetOverride is null)
        offsetOverride = dtm.ModelOffset;
      pointFeature.RenderItem = new SharedRenderItem();
      var numPoints = pointFeature.Points.Count;
      // Three floats per point. index walks the array in steps of three and ends exactly at
      // numPoints * 3.
      var points = new float[numPoints * 3];
      var index = 0;
      for (var i = 0; i < pointFeature.Points.Count; i++)
      {
        var p = pointFeature.Points[i];
        points[index++] = (float)(p.X - offsetOverride.X);
        points[index++] = (float)(p.Y - offsetOverride.Y);
        points[index++] = (float)p.Z;
      }

      // The counts list has a single entry, so the main form receives the whole collection as one
      // batch of numPoints vertices.
      Program.MainForm.CreateSharedRenderItem(pointFeature.RenderItem, new List<int> { numPoints }, points);
    }

    /// <summary>
    /// A null list is ignored. Each element goes through the single-collection overload, which
    /// itself returns early for a null element.
    /// </summary>
    public static void UpdateModel(this DTM dtm, List<PointFeatureCollection> pointFeatures, Point3D offsetOverride = null)
    {
      if (pointFeatures is not null)
      {
        foreach (var feature in pointFeatures)
        {
          dtm.UpdateModel(feature, offsetOverride);
        }
      }

    }

    /// <summary>
    /// Collects every feature item and every CAD item of the collection into one render item. Each
    /// feature item with points becomes one strip, and each CAD item becomes a two-vertex segment.
    /// segmentCounts gets one entry per strip or segment, in the same order its vertices are
    /// appended to verts.
    /// </summary>
    public static void UpdateModel(this DTM dtm, LineFeatureCollection lineFeature, Point3D offsetOverride = null)
    {
      if (lineFeature is null)
        return;

      if (lineFeature.RenderItem is not null)
        Program.MainForm.DeleteSharedRenderItem(lineFeature.RenderItem);

      lineFeature.RenderItem = null;


      var segmentCounts = new List<int>();
      var verts = new List<float>();
      if (offsetOverride is null)
        offsetOverride = dtm.ModelOffset;
      foreach (var code in lineFeature.FeatureItems.Keys)
      {
        foreach (var lfItem in lineFeature.FeatureItems[code])
        {
          // The render item is only allocated once some item actually has points, so a collection
          // whose items are all empty reaches the final call with RenderItem still null.
          if (lineFeature.RenderItem is null && lfItem.Points is not null && lfItem.Points.Count > 0)
          {
            lineFeature.RenderItem = new SharedRenderItem();
          }
          if (lfItem.Points is not null && lfItem.Points.Count > 0)
          {
            for (var i = 0; i < lfItem.Points.Count; i++)
            {
              var p = lfItem.Points[i];
              verts.Add((float)(p.X - offsetOverride.X));
              verts.Add((float)(p.Y - offsetOverride.Y));
              verts.Add((float)(p.Z));
            }
            // A closed item repeats its first point at the end so the strip draws the closing
            // edge. For a closed square of 4 points, 5 vertices are added and the count is 5.
            if (lfItem.Closed)
            {
              // Add Points[0] to close the loop
              var p = lfItem.Points[0];
              verts.Add((float)(p.X - offsetOverride.X));
              verts.Add((float)(p.Y - offsetOverride.Y));
              verts.Add((float)(p.Z));
              segmentCounts.Add(lfItem.Points.Count + 1);
            }
            else
            {
              segmentCounts.Add(lfItem.Points.Count);
            }
          }
        }
      }
      // Each CAD item with both endpoints adds exactly two vertices and a count of 2. An item
      // missing either endpoint adds neither, so counts and vertices stay aligned.
      foreach (var code in lineFeature.CADFeatureItems.Keys)
      {
        foreach (var cadlfItem in lineFeature.CADFeatureItems[code])
        {
          if (cadlfItem.StartLine is not null && cadlfItem.EndLine is not null)
          {
            if (lineFeature.RenderItem is null)
            {
              lineFeature.RenderItem = new SharedRenderItem();
            }
            verts.Add((float)(cadlfItem.StartLine.X - offsetOverride.X));
            verts.Add((float)(cadlfItem.StartLine.Y - offsetOverride.Y));
            verts.Add((float)(cadlfItem.StartLine.Z));
            verts.Add((float)(cadlfItem.EndLine.X - offsetOverride.X));
            verts.Add((float)(cadlfItem.EndLine.Y - offsetOverride.Y));
            verts.Add((float)(cadlfItem.EndLine.Z));
            segmentCounts.Add(2);
          }
        }
      }
      // The counts add up to verts.Count / 3. For example, one closed square (5) plus two CAD
      // segments (2 + 2) gives counts {5, 2, 2} and 27 floats.
      Program.MainForm.CreateSharedRenderItem(lineFeature.RenderItem, segmentCounts, verts.ToArray());
    }

    public static void UpdateModel(this DTM dtm, List<LineFeatureCollection> lineFeatures, Point3D offsetOverride = null)
    {
      if (lineFeatures is not null)
      {
        foreach (var feature in lineFeatures)
        {
          dtm.UpdateModel(feature, offsetOverride);
        }
      }
    }

    /// <summary>
    /// Sends a triangle surface as unindexed vertices, with each triangle's three corners written
    /// in order and no vertex shared. Two triangles give numPoints 6 and 18 floats.
    /// </summary>
    public static void UpdateModel(this DTM dtm, TriangleSurface surface, Point3D offsetOverride = null)
    {
      if (surface is null)
        return;
      
      // Make sure we delete the old render item
      if (surface.RenderItem is not null)
        Program.MainForm.DeleteSharedRenderItem(surface.RenderItem);
      surface.RenderItem = null;


      // A null or empty triangle list returns after the old item is deleted, so the surface is
      // left with no render item.
      if (surface.Triangles is null || surface.Triangles.Count <= 0)
        return;
      
      surface.RenderItem = new SharedRenderItem();
      var numPoints = surface.Triangles.Count * 3;
      var points = new float[numPoints * 3];
      var index = 0;
      if (offsetOverride is null)
        offsetOverride = dtm.ModelOffset;
      for (var i = 0; i < surface.Triangles.Count; i++)
      {
        var t = surface.Triangles[i];
        points[index++] = (float)(t.Point1.X - offsetOverride.X);
        points[index++] = (float)(t.Point1.Y - offsetOverride.Y);
        points[index++] = (float)t.Point1.Z;

        points[index++] = (float)(t.Point2.X - offsetOverride.X);
        points[index++] = (float)(t.Point2.Y - offsetOverride.Y);
        points[index++] = (float)t.Point2.Z;

        points[index++] = (float)(t.Point3.X - offsetOverride.X);
        points[index++] = (float)(t.Point3.Y - offsetOverride.Y);
        points[index++] = (float)t.Point3.Z;
      }

      // A single count covers all triangle corners. Every consecutive three vertices form one
      // triangle.
      Program.MainForm.CreateSharedRenderItem(surface.RenderItem, new List<int> { numPoints }, points);
    }

    public static void UpdateModel(this DTM dtm, List<TriangleSurface> surfaces, Point3D offsetOverride = null)
    {
      if (surfaces is not null)
      {
        foreach (var surface in surfaces)
        {
          dtm.UpdateModel(surface, offsetOverride);
        }
      }
    }

    /// <summary>
    /// Builds one render item for all polylines of the model, with one strip per polyline that has
    /// nodes.
    /// </summary>
    public static void UpdateModel(this DTM dtm, CollectionOfAllPolyLines AllPolyLines, Point3D offsetOverride = null)
    {
      if (AllPolyLines is null)
        return;

      // A null PolyLines list returns before the old render item is touched, so whatever was drawn
      // before stays in place.
      if (AllPolyLines.PolyLines is null)
        return;

      // Make sure we delete the old render item
      if (AllPolyLines.RenderItem is not null)
        Program.MainForm.DeleteSharedRenderItem(AllPolyLines.RenderItem);
      AllPolyLines.RenderItem = null;

      // A fresh item is assigned before the empty check. An empty list therefore leaves RenderItem
      // set to a new SharedRenderItem for which CreateSharedRenderItem is never called.
      AllPolyLines.RenderItem = new SharedRenderItem();

      if (AllPolyLines.PolyLines is null || AllPolyLines.PolyLines.Count == 0)
      {
        return;
      }

      var segmentCounts = new List<int>();
      var verts = new List<float>();
      if (offsetOverride is null)
        offsetOverride = dtm.ModelOffset;
      foreach (var polyLine in AllPolyLines.PolyLines)
      {
        // Polylines without nodes add neither vertices nor a count. This keeps segmentCounts
        // aligned with verts.
        if (polyLine.Nodes is null || polyLine.Nodes.Count == 0)
          continue;
        var segCount = polyLine.Nodes.Count;
        for (var i = 0; i < polyLine.Nodes.Count; i++)
        {
          var p = polyLine.Nodes[i];
          verts.Add((float)(p.X - offsetOverride.X));
          verts.Add((float)(p.Y - offsetOverride.Y));
          verts.Add((float)p.Z);
        }
        // Only closed lines with more than two nodes get their first node repeated. A closed
        // three-node line becomes 4 vertices with count 4, while a closed two-node line stays at
        // 2, since repeating would only retrace its single segment.
        if (polyLine.IsClosed && segCount > 2)
        {
          // Add Points[0] to close the loop
          var p = polyLine.Nodes[0];
          verts.Add((float)(p.X - offsetOverride.X));
          verts.Add((float)(p.Y - offsetOverride.Y));
          verts.Add((float)(p.Z));
          segCount += 1;
        }
        segmentCounts.Add(segCount);
      }
      Program.MainForm.CreateSharedRenderItem(AllPolyLines.RenderItem, segmentCounts, verts.ToArray());
    }

    /// <summary>
    /// Builds one render item holding every standard line as an independent two-vertex segment.
    /// </summary>
    public static void UpdateModel(this DTM dtm, CollectionOfAllStandardLines AllStandardLines, Point3D offsetOverride = null)
    {
      if (AllStandardLines is null)
        return;

      // Make sure we delete the old render item
      if (AllStandardLines.RenderItem is not null)
        Program.MainForm.DeleteSharedRenderItem(AllStandardLines.RenderItem);
      AllStandardLines.RenderItem = null;

      AllStandardLines.RenderItem = new SharedRenderItem();

      if (AllStandardLines.StandardLines is null || AllStandardLines.StandardLines.Count == 0)
      {
        return;
      }

      var segmentCounts = new List<int>();
      var verts = new List<float>();
      if (offsetOverride is null)
        offsetOverride = dtm.ModelOffset;
      foreach (var sLine in AllStandardLines.StandardLines)
      {
        // Lines missing either endpoint are skipped whole, so each count of 2 always matches six
        // appended floats.
        if (sLine.StartPoint is not null && sLine.EndPoint is not null)
        {
          verts.Add((float)(sLine.StartPoint.X - offsetOverride.X));
          verts.Add((float)(sLine.StartPoint.Y - offsetOverride.Y));
          verts.Add((float)(sLine.StartPoint.Z));
          verts.Add((float)(sLine.EndPoint.X - offsetOverride.X));
          verts.Add((float)(sLine.EndPoint.Y - offsetOverride.Y));
          verts.Add((float)(sLine.EndPoint.Z));
          segmentCounts.Add(2);
        }
      }
      Program.MainForm.CreateSharedRenderItem(AllStandardLines.RenderItem, segmentCounts, verts.ToArray());
    }

    /// <summary>
    /// Rebuilds line features and surfaces with a null offset, so both fall back to
    /// dtm.ModelOffset. It then passes the model to Program.FileController.UpdateModel.
    /// </summary>
    public static void UpdateModel(this DTM dtm, List<PointFeatureCollection> pointFeatures = null, List<LineFeatureCollection> lineFeatures = null, List<TriangleSurface> surfaces = null, Point3D offsetOverride = null)
    {
      dtm.UpdateModel(lineFeatures, null);
      dtm.UpdateModel(surfaces, null);
      Program.FileController.UpdateModel(dtm);
    }

    /// <summary>
    /// Rebuilds dtm.AllPointsRenderItem. When every drawing layer is drawn, all points of dtmPoints
    /// go into one batch. Otherwise it walks dtm.Points and keeps only the points for which
    /// IsOneOrMoreLayerVisible is true.
    /// </summary>
    public static void UpdateModel(this DTM dtm, BindingList<DTMPoint> dtmPoints, Point3D offsetOverride = null)
    {
      if (dtmPoints is null)
        return;

      // Make sure we delete the old render item
      if (dtm.AllPointsRenderItem is not null)
        Program.MainForm.DeleteSharedRenderItem(dtm.AllPointsRenderItem);
      dtm.AllPointsRenderItem = null;
      // The new item is allocated before the empty check. With zero points, AllPointsRenderItem is
      // a fresh item that CreateSharedRenderItem is never called for.
      dtm.AllPointsRenderItem = new SharedRenderItem();

      if (dtmPoints.Count == 0)
      {
        return;
      }

      // The scan stops at the first layer with Draw off. An empty DrawingLayers dictionary leaves
      // allOn true, so all points are drawn.
      var allOn = true;
      foreach (var layer in dtm.DrawingLayers.Values)
      {
        if (!layer.Draw)
        {
          allOn = false;
          break;
        }
      }
      if (allOn)
      {
        var numPoints = dtmPoints.Count;
        var points = new float[numPoints * 3];
        var index = 0;
        if (offsetOverride is null)
          offsetOverride = dtm.ModelOffset;
        for (var i = 0; i < dtmPoints.Count; i++)
        {
          var p = dtmPoints[i];
          points[index++] = (float)(p.X - offsetOverride.X);
          points[index++] = (float)(p.Y - offsetOverride.Y);
          points[index++] = (float)p.Z;
        }

        Program.MainForm.CreateSharedRenderItem(dtm.AllPointsRenderItem, new List<int> { numPoints }, points);
      }
      else
      {
        var points = new List<float>();

        if (offsetOverride is null)
          offsetOverride = dtm.ModelOffset;
        // The filtered branch reads dtm.Points, not the dtmPoints argument, and only the layer
        // test decides which points are kept.
        foreach (var p in dtm.Points)
        {
          if (dtm.IsOneOrMoreLayerVisible(p))
          {
            points.Add((float)(p.X - offsetOverride.X));
            points.Add((float)(p.Y - offsetOverride.Y));
            points.Add((float)p.Z);
          }
        }

        // The count is derived from the floats gathered. For example, 5 visible points give 15
        // floats and a count of 5.
        var numPoints = points.Count / 3;

        Program.MainForm.CreateSharedRenderItem(dtm.AllPointsRenderItem, new List<int> { numPoints }, points.ToArray());
      }
    }

    /// <summary>
    /// Expands every block insert on every DTM point into line segments in one render item. Each
    /// block line is scaled per axis, rotated in XY about the origin by the insert's rotation, and
    /// then moved by the insertion offset plus the point's own position. X and Y are also shifted
    /// by the model offset. Z is scaled and translated but never rotated.
    /// </summary>
    public static void UpdateModel(this DTM dtm, CollectionOfBlocks blockCollection, Point3D offsetOverride = null)
    {
      if (blockCollection is null)
        return;

      // Make sure we delete the old render item
      if (blockCollection.RenderItem is not null)
        Program.MainForm.DeleteSharedRenderItem(blockCollection.RenderItem);
      blockCollection.RenderItem = null;

      blockCollection.RenderItem = new SharedRenderItem();

      // The empty check looks at the block definitions, not the inserts. Definitions with no
      // inserts on any point produce a created item with no segments.
      if (blockCollection.BlockDefinitions is null || blockCollection.BlockDefinitions.Count == 0)
      {
        return;
      }

      var segmentCounts = new List<int>();
      var verts = new List<float>();
      if (offsetOverride is null)
        offsetOverride = dtm.ModelOffset;
      foreach (var p in dtm.Points)
      {
        if (p.BlockInserts is null || p.BlockInserts.Count == 0)
          continue;
        foreach (var blockInsert in p.BlockInserts)
        {
          // The dictionary is fetched once per insert. An insert whose handle is not a key in it
          // is skipped with no output.
          var blockDefinitionDict = dtm.GetBlockDefinitionsDictionary();
          if (blockDefinitionDict.ContainsKey(blockInsert.BlockDefinitionHandle))
          {
            var blockDefintion = blockDefinitionDict[blockInsert.BlockDefinitionHandle];
            foreach (var blockLine in blockDefintion.BlockLines)
            {
              var sp = new Point3D();
              // Scaling comes first and happens in block-local coordinates. Start (1, 0, 0) with
              // scale (2, 3, 1) becomes (2, 0, 0) before rotation.
              sp.X = blockLine.StartPoint.X * blockInsert.Scale.X;
              sp.Y = blockLine.StartPoint.Y * blockInsert.Scale.Y;
              sp.Z = blockLine.StartPoint.Z * blockInsert.Scale.Z;
              var ep = new Point3D();
              ep.X = blockLine.EndPoint.X * blockInsert.Scale.X;
              ep.Y = blockLine.EndPoint.Y * blockInsert.Scale.Y;
              ep.Z = blockLine.EndPoint.Z * blockInsert.Scale.Z;
              // Now rotate
              var sp2d = Trig.RotateXYAroundOrigin(sp.X, sp.Y, blockInsert.Rotation, 0.0, 0.0);
              var ep2d = Trig.RotateXYAroundOrigin(ep.X, ep.Y, blockInsert.Rotation, 0.0, 0.0);
              // Only X and Y take the rotated values, and sp.Z and ep.Z keep their scaled values.
              sp.X = sp2d.X;
              sp.Y = sp2d.Y;
              ep.X = ep2d.X;
              ep.Y = ep2d.Y;

              // Translation is applied last, so the rotation pivots on the block's own origin
              // rather than the insertion point. For example, a rotated x of 2, insertion offset x
              // 0.5, point x 100 and model offset x 90 give 2 - 90 + 0.5 + 100 = 12.5.
              verts.Add((float)(sp.X - offsetOverride.X + blockInsert.InsertionOffset.X + p.X));
              verts.Add((float)(sp.Y - offsetOverride.Y + blockInsert.InsertionOffset.Y + p.Y));
              verts.Add((float)(sp.Z + blockInsert.InsertionOffset.Z + p.Z));
              verts.Add((float)(ep.X - offsetOverride.X + blockInsert.InsertionOffset.X + p.X));
              verts.Add((float)(ep.Y - offsetOverride.Y + blockInsert.InsertionOffset.Y + p.Y));
              verts.Add((float)(ep.Z + blockInsert.InsertionOffset.Z + p.Z));
              segmentCounts.Add(2);
            }
          }
        }
      }
      Program.MainForm.CreateSharedRenderItem(blockCollection.RenderItem, segmentCounts, verts.ToArray());
    }

    /// <summary>
    /// Rebuilds every render item of the model from its current data: all points, each surface,
    /// each line feature, polylines and standard lines. Blocks are rebuilt only when a block
    /// definitions dictionary exists. Each call deletes its object's previous item first, so
    /// running this twice leaves one item per object.
    /// </summary>
    public static void RenderModel(this DTM dtm, Point3D offsetOverride = null)
    {
      if (dtm.Points is not null)
      {
        dtm.UpdateModel(dtm.Points, offsetOverride);
      }

      if (dtm.Surfaces is not null)
      {
        foreach (var surface in dtm.Surfaces)
        {
          dtm.UpdateModel(surface, offsetOverride);
        }
      }

      if (dtm.LineFeatures is not null)
      {
        foreach (var code in dtm.LineFeatures.Keys)
        {
          var lineFeature = dtm.LineFeatures[code];
          dtm.UpdateModel(lineFeature, offsetOverride);
        }
      }

      // The polyline and standard line overloads handle null collections themselves, which is why
      // these calls are not guarded.
      dtm.UpdateModel(dtm.GetPolyLineCollection(), offsetOverride);
      dtm.UpdateModel(dtm.GetStandardLineCollection(), offsetOverride);
      if (dtm.GetBlockDefinitionsDictionary() is not null)
        dtm.UpdateModel(dtm.GetBlockCollection(), offsetOverride);
    }

    /// <summary>
    /// Deletes every render item the model owns and clears each reference. The passes cover points,
    /// line features, point features, surfaces, polylines, standard lines and blocks, so a later
    /// RenderModel starts from nothing.
    /// </summary>
    public static void DeleteModel(this DTM dtm)
    {
      Program.MainForm.DeleteSharedRenderItem(dtm.AllPointsRenderItem);
      dtm.AllPointsRenderItem = null;
      foreach (var code in dtm.LineFeatures.Keys)
      {
        Program.MainForm.DeleteSharedRenderItem(dtm.LineFeatures[code].RenderItem);
        dtm.LineFeatures[code].RenderItem = null;
      }
      foreach (var code in dtm.PointFeatures.Keys)
      {
        Program.MainForm.DeleteSharedRenderItem(dtm.PointFeatures[code].RenderItem);
        dtm.PointFeatures[code].RenderItem = null;
      }
      foreach (var surface in dtm.Surfaces)
      {
        Program.MainForm.DeleteSharedRenderItem(surface.RenderItem);
        surface.RenderItem = null;
      }
      Program.MainForm.DeleteSharedRenderItem(dtm.GetPolyLineCollection().RenderItem);
      dtm.GetPolyLineCollection().RenderItem = null;

      Program.MainForm.DeleteSharedRenderItem(dtm.GetStandardLineCollection().RenderItem);
      dtm.GetStandardLineCollection().RenderItem = null;

      Program.MainForm.DeleteSharedRenderItem(dtm.GetBlockCollection().RenderItem);
      dtm.GetBlockCollection().RenderItem = null;
    }

    /// <summary>
    /// Asks for an MX GENIO text file and writes the model, plus any given alignments, through
    /// MXExport.WriteMXFile. Cancelling the dialog writes nothing.
    /// </summary>
    public static void ExportMX(this DTM dtm, List<Alignment> alignments = null)
    {
      var sf = new SaveFileDialog();
      sf.Title = "Export MX";
      sf.Filter = "MX GENIO File File (*.txt;) | *.txt";
      // The last export folder is stored per project under a key built from the project name plus
      // " - Export Path". With no stored value, the dialog opens in the project folder under
      // ProjectPath.
      if (!string.IsNullOrWhiteSpace(Program.RegistryController.GetRegistrySetting("BELMETO", "MX GENIO", Program.ProjectController.CurrentProject.Name + " - Export Path")))
        sf.InitialDirectory = Program.RegistryController.GetRegistrySetting("BELMETO", "MX GENIO", Program.ProjectController.CurrentProject.Name + " - Export Path");
      else
        sf.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
      if (sf.ShowDialog() == DialogResult.OK)
      {
        var fileName = sf.FileName;
        // The chosen folder is stored before the file is written, so the next MX export opens
        // there even if writing fails.
        Program.RegistryController.AddRegistrySetting("BELMETO", "MX GENIO", Program.ProjectController.CurrentProject.Name + " - Export Path", Path.GetDirectoryName(fileName), null);

        BELMETO.File_IO.Export.MXExport.WriteMXFile(dtm, fileName, alignments);
      }
    }

    /// <summary>
    /// Follows the same dialog and registry pattern as ExportMX, with its own "Land XML" key.
    /// projecName is passed unchanged to CreateLandXMLFile as the project name written into the
    /// file.
    /// </summary>
    public static void ExportLandXML(this DTM dtm, string projecName, List<Alignment> alignments = null)
    {
      var sf = new SaveFileDialog();
      sf.Title = "Export Land XML";
      sf.Filter = "Land XML File (*.XML;) | *.XML";
      if (!string.IsNullOrWhiteSpace(Program.RegistryController.GetRegistrySetting("BELMETO", "Land XML", Program.ProjectController.CurrentProject.Name + " - Export Path")))
        sf.InitialDirectory = Program.RegistryController.GetRegistrySetting("BELMETO", "Land XML", Program.ProjectController.CurrentProject.Name + " - Export Path");
      else
        sf.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
      if (sf.ShowDialog() == DialogResult.OK)
      {
        string fileName = sf.FileName;
        Program.RegistryController.AddRegistrySetting("BELMETO", "Land XML", Program.ProjectController.CurrentProject.Name + " - Export Path", Path.GetDirectoryName(fileName), null);

        BELMETO.File_IO.Export.XMLExport.CreateLandXMLFile(dtm, projecName, fileName, alignments);
      }
    }

    /// <summary>
    /// Writes points, triangle surfaces, feature lines, polylines and standard lines to a DXF
    /// document, and saves it only if the dialog is confirmed. With no points it returns before any
    /// dialog is shown, even if the model has surfaces or lines.
    /// </summary>
    public static void ExportToDXF(this DTM dtm)
    {
      if (dtm.Points is null || dtm.Points.Count == 0)
        return;
      DxfDocument dxf = new DxfDocument();
      // The library's LastSavedBy header variable is set to a fixed value.
      dxf.DrawingVariables.LastSavedBy = "BELMETO";
      var fileStr = "";
      var sd = new SaveFileDialog();
      sd.FileName = Path.GetFileNameWithoutExtension(dtm.Name);
      sd.Title = Program.Language["MB_SAVEAS"];
      sd.Filter = "Drawing Exchange File (*.dxf;) | *.dxf";
      if (!string.IsNullOrWhiteSpace(Program.RegistryController.GetRegistrySetting("BELMETO", "DXF", Program.ProjectController.CurrentProject.Name + " - Export Path")))
        sd.InitialDirectory = Program.RegistryController.GetRegistrySetting("BELMETO", "DXF", Program.ProjectController.CurrentProject.Name + " - Export Path");
      else
        sd.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
      if (sd.ShowDialog() == DialogResult.OK)
      {
        fileStr = sd.FileName;
        Program.RegistryController.AddRegistrySetting("BELMETO", "DXF", Program.ProjectController.CurrentProject.Name + " - Export Path", Path.GetDirectoryName(fileStr), null);

        foreach (var p in dtm.Points)
        {
          netDxf.Entities.Point point = new netDxf.Entities.Point();
          point.Position = new netDxf.Vector3(p.X, p.Y, p.Z);
          // Split() with no arguments splits on whitespace, so only the first layer token names
          // the DXF layer. "TOPO KERB" gives layer "TOPO", and its colour comes from dtm.GetLayer
          // for that same token.
          var layerName = p.Layers.Split()[0];
          netDxf.Tables.Layer point3DLayer = new netDxf.Tables.Layer(layerName);
          point3DLayer.Color = new netDxf.AciColor(dtm.GetLayer(p.Layers.Split()[0]).Colour);
          point.Layer = point3DLayer;
          if (!dxf.Layers.Contains(point3DLayer))
            dxf.Layers.Add(point3DLayer);
          dxf.AddEntity(point);
        }

        // Add surfaces
        foreach (var triangle in dtm.Triangles)
        {
          // Triangles of the surface with ID 0 are left out of the export.
          if (triangle.Surface.ID == 0)
          {
            continue;
          }
          var face = new netDxf.Entities.Face3d();
          var suffix = "";
          if (string.IsNullOrWhiteSpace(triangle.Surface.Name))
          {
            suffix = "Default";
          }
          else
          {
            suffix = triangle.Surface.Name;
          }
          // Surface layers are named "TriangleSurface_<ID>_<name>". An empty or blank name becomes
          // "Default", so surface 3 without a name goes to "TriangleSurface_3_Default".
          face.Layer = new netDxf.Tables.Layer("TriangleSurface_" + triangle.Surface.ID + "_" + suffix);
          face.Color = new netDxf.AciColor(System.Drawing.Color.FromArgb(triangle.Surface.R, triangle.Surface.G, triangle.Surface.B));
          face.FirstVertex = new netDxf.Vector3(triangle.Point1.X, triangle.Point1.Y, triangle.Point1.Z);
          face.SecondVertex = new netDxf.Vector3(triangle.Point2.X, triangle.Point2.Y, triangle.Point2.Z);
          face.ThirdVertex = new netDxf.Vector3(triangle.Point3.X, triangle.Point3.Y, triangle.Point3.Z);
          // A DXF 3D face has four corners. Repeating the first corner makes the face a triangle.
          face.FourthVertex = new netDxf.Vector3(triangle.Point1.X, triangle.Point1.Y, triangle.Point1.Z);
          dxf.AddEntity(face);
        }

        // Add feature lines
        var keys = dtm.LineFeatures.Keys.ToList();
        // The keys are copied to a list first. TryGetValue then always finds a value, because each
        // key comes from the same dictionary.
        foreach (var code in keys)
        {
          dtm.LineFeatures.TryGetValue(code, out var lfCollection);
          foreach (var lfItem in lfCollection.FeatureItems)
          {
            foreach (var lineItem in lfItem.Value)
            {
              netDxf.Entities.Polyline poly3D = new netDxf.Entities.Polyline();
              foreach (var v in lineItem.Points)
              {
                poly3D.Vertexes.Add(new PolylineVertex(v.X, v.Y, v.Z));
              }
              var layerName = "Default";
              if (!string.IsNullOrWhiteSpace(lineItem.Layer))
                layerName = lineItem.Layer;
              var og = new netDxf.Tables.Layer(layerName);
              poly3D.Layer = og;
              // The line type is named after the feature item's code.
              poly3D.Linetype = new netDxf.Tables.Linetype(lineItem.Code);
              if (!dxf.Layers.Contains(og))
                dxf.Layers.Add(og);
              // A colour with every component at most 1 is treated as black and replaced by ACI
              // index 7, which CAD viewers draw as white on dark backgrounds and black on light
              // ones. Any other colour is converted from RGB.
              if (lineItem.FeatureCollection.Feature.R <= 1 && lineItem.FeatureCollection.Feature.G <= 1 && lineItem.FeatureCollection.Feature.B <= 1)
              {
                poly3D.Color = netDxf.AciColor.FromCadIndex(7);
              }
              else
              {
                var clr = new netDxf.AciColor(System.Drawing.Color.FromArgb(lineItem.FeatureCollection.Feature.R, lineItem.FeatureCollection.Feature.G, lineItem.FeatureCollection.Feature.B));
                poly3D.Color = clr;
              }

              dxf.AddEntity(poly3D);
            }

          }
        }

        

        // Polylines go out as 3D polylines on their own layer. The near-black rule for the entity
        // colour is the same as for feature lines.
        if (dtm.NumberOfPolyLines() > 0)
        {
          foreach (var line in dtm.GetPolyLines())
          {
            var og = new netDxf.Tables.Layer(line.Layer);
            if (!dxf.Layers.Contains(og))
              dxf.Layers.Add(og);
            netDxf.Entities.Polyline poly3D = new netDxf.Entities.Polyline();
            poly3D.Layer = og;
            if (line.Colour.R <= 1 && line.Colour.G <= 1 && line.Colour.B <= 1)
            {
              poly3D.Color = netDxf.AciColor.FromCadIndex(7);
            }
            else
            {
              poly3D.Color = new netDxf.AciColor(System.Drawing.Color.FromArgb(line.Colour.R, line.Colour.G, line.Colour.B));
            }
            // The layer colour comes from the model's layer table. The entity colour set above is
            // explicit, so it stays in force for the entity itself.
            poly3D.Layer.Color = new netDxf.AciColor(dtm.GetLayer(line.Layer).Colour);
            foreach (var v in line.Nodes)
            {
              poly3D.Vertexes.Add(new PolylineVertex(v.X, v.Y, v.Z));
            }

            dxf.AddEntity(poly3D);
          }
        }

        // Each standard line becomes a DXF LINE between its two points, with the same layer and
        // colour rules as polylines.
        if (dtm.NumberOfStandardLines() > 0)
        {
          foreach (var line in dtm.GetStandardLines())
          {
            var og = new netDxf.Tables.Layer(line.Layer);
            if (!dxf.Layers.Contains(og))
              dxf.Layers.Add(og);
            netDxf.Vector3 p1 = new netDxf.Vector3(line.StartPoint.X, line.StartPoint.Y, line.StartPoint.Z);
            netDxf.Vector3 p2 = new netDxf.Vector3(line.EndPoint.X, line.EndPoint.Y, line.EndPoint.Z);
            netDxf.Entities.Line l = new netDxf.Entities.Line(p1, p2);
            l.Layer = og;
            if (line.Colour.R <= 1 && line.Colour.G <= 1 && line.Colour.B <= 1)
            {
              l.Color = netDxf.AciColor.FromCadIndex(7);
            }
            else
            {
              l.Color = new netDxf.AciColor(System.Drawing.Color.FromArgb(line.Colour.R, line.Colour.G, line.Colour.B));
            }

            dxf.AddEntity(l);
          }
        }

        // Saving happens only in the confirmed branch. A cancelled dialog returns without writing
        // a file.
        dxf.Save(fileStr);
      }
      else
      {
        return;
      }
    }

    /// <summary>
    /// Writes the model as a Ground Plot File. It returns true only when the dialog was confirmed
    /// and ExportDtmToGPF succeeded, and the result is reported in a message box either way. A
    /// cancelled dialog returns false with no message.
    /// </summary>
    public static bool ExportToGPF(this DTM dtm)
    {
      // Prompt for file location
      var fileStr = "";
      var sd = new SaveFileDialog();
      sd.Title = Program.Language["MB_SAVEAS"];
      sd.Filter = "Ground Plot File (*.gpf;) | *.gpf";
      if (!string.IsNullOrWhiteSpace(Program.RegistryController.GetRegistrySetting("BELMETO", "GPF", Program.ProjectController.CurrentProject.Name + " - Export Path")))
        sd.InitialDirectory = Program.RegistryController.GetRegistrySetting("BELMETO", "GPF", Program.ProjectController.CurrentProject.Name + " - Export Path");
      else
        sd.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
      if (dtm.Name is not null)
        sd.FileName = Path.GetFileNameWithoutExtension(dtm.Name);
      if (sd.ShowDialog() == DialogResult.OK)
      {
        fileStr = sd.FileName;
        Program.RegistryController.AddRegistrySetting("BELMETO", "GPF", Program.ProjectController.CurrentProject.Name + " - Export Path", Path.GetDirectoryName(fileStr), null);

        var folder = Path.GetDirectoryName(fileStr);
        var baseFile = Path.GetFileNameWithoutExtension(fileStr);
        // The writer gets the chosen path without its extension. "out\site.gpf" becomes
        // "out\site".
        var otherFile = folder + "\\" + baseFile;
        if (!BELMETO.Export.DTMExports.ExportDtmToGPF(dtm, otherFile))
        {
          BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0049"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        // After success the model is named after the GPF file and marked as saved, so dtm.FilePath
        // now ends in .gpf.
        dtm.Name = Path.GetFileName(fileStr);
        dtm.FilePath = fileStr;
        dtm.SaveRequired = false;
        BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
        return true;
      }
      else
      {
        return false;
      }
    }

    // Prompt for file location
    public static bool ExportToCSV(this DTM dtm, FarPoint.Win.Spread.FpSpread grid)
    {
      // Prompt for file location
      string fileStr;
      // Writes the grid's active sheet, not the model's data, as comma-separated text without
      // headers or formatting. On success the model takes the CSV's name and path, but
      // SaveRequired is left unchanged.
      var sd = new SaveFileDialog();
      sd.Title = Program.Language["MB_SAVEAS"];
      sd.Filter = "CSV (*.csv;) | *.csv";
      if (!string.IsNullOrWhiteSpace(Program.RegistryController.GetRegistrySetting("BELMETO", "CSV", Program.ProjectController.CurrentProject.Name + " - Export Path")))
        sd.InitialDirectory = Program.RegistryController.GetRegistrySetting("BELMETO", "CSV", Program.ProjectController.CurrentProject.Name + " - Export Path");
      else
        sd.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
      if (dtm.Name != null)
        sd.FileName = Path.GetFileNameWithoutExtension(dtm.Name);
      if (sd.ShowDialog() == DialogResult.OK)
      {
        fileStr = sd.FileName;
        Program.RegistryController.AddRegistrySetting("BELMETO", "CSV", Program.ProjectController.CurrentProject.Name + " - Export Path", Path.GetDirectoryName(fileStr), null);

        var folder = Path.GetDirectoryName(fileStr);
        var baseFile = Path.GetFileNameWithoutExtension(fileStr);
        var otherFile = folder + "\\" + baseFile;
        // The "," argument is the column separator. The TSV export passes "\t" in the same
        // position.
        if (!grid.ActiveSheet.SaveTextFile(fileStr, FarPoint.Win.Spread.TextFileFlags.Unformatted, FarPoint.Win.Spread.Model.IncludeHeaders.None, "", ",", ""))
        {
          BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0049"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        dtm.Name = Path.GetFileName(fileStr);
        dtm.FilePath = fileStr;
        BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
        return true;
      }
      else
      {
        return false;
      }
    }

    // Prompt for file location
    public static bool ExportToTSV(this DTM dtm, FarPoint.Win.Spread.FpSpread grid)
    {
      // Prompt for file location
      string fileStr;
      // Works the same way as ExportToCSV, with its own "TSV" registry key and a tab as the column
      // separator.
      var sd = new SaveFileDialog();
      sd.Title = Program.Language["MB_SAVEAS"];
      sd.Filter = "TSV (*.tsv;) | *.tsv";
      if (!string.IsNullOrWhiteSpace(Program.RegistryController.GetRegistrySetting("BELMETO", "TSV", Program.ProjectController.CurrentProject.Name + " - Export Path")))
        sd.InitialDirectory = Program.RegistryController.GetRegistrySetting("BELMETO", "TSV", Program.ProjectController.CurrentProject.Name + " - Export Path");
      else
        sd.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
      if (dtm.Name != null)
        sd.FileName = Path.GetFileNameWithoutExtension(dtm.Name);
      if (sd.ShowDialog() == DialogResult.OK)
      {
        fileStr = sd.FileName;
        Program.RegistryController.AddRegistrySetting("BELMETO", "TSV", Program.ProjectController.CurrentProject.Name + " - Export Path", Path.GetDirectoryName(fileStr), null);

        var folder = Path.GetDirectoryName(fileStr);
        var baseFile = Path.GetFileNameWithoutExtension(fileStr);
        var otherFile = folder + "\\" + baseFile;
        // Same as the CSV export, except that the columns are tab delimited.
        if (!grid.ActiveSheet.SaveTextFile(fileStr, FarPoint.Win.Spread.TextFileFlags.Unformatted, FarPoint.Win.Spread.Model.IncludeHeaders.None, "", "\t", ""))
        {
          BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0049"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        dtm.Name = Path.GetFileName(fileStr);
        dtm.FilePath = fileStr;
        BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Writes the model in the native .belmeto format through BELMETOWrite, tagged with the current
    /// project name. It returns false on cancel or on a failed write, and only the failure shows a
    /// warning.
    /// </summary>
    public static bool ExportToBELMETO(this DTM dtm)
    {
      var fileStr = "";
      var sd = new SaveFileDialog();
      sd.Title = Program.Language["MB_SAVEAS"];
      sd.Filter = "BELMETO File (*.belmeto;) | *.belmeto";
      var projectName = Program.ProjectController.CurrentProject.Name;
      if (!string.IsNullOrWhiteSpace(Program.RegistryController.GetRegistrySetting("BELMETO", "BELMETO", projectName + " - Export Path")))
        sd.InitialDirectory = Program.RegistryController.GetRegistrySetting("BELMETO", "BELMETO", Program.ProjectController.CurrentProject.Name + " - Export Path");
      else
        sd.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
      if (dtm.Name is not null)
        sd.FileName = Path.GetFileNameWithoutExtension(dtm.Name);
      if (sd.ShowDialog() == DialogResult.OK)
      {
        fileStr = sd.FileName;
        Program.RegistryController.AddRegistrySetting("BELMETO", "BELMETO", Program.ProjectController.CurrentProject.Name + " - Export Path", Path.GetDirectoryName(fileStr), null);

        var folder = Path.GetDirectoryName(fileStr);
        var baseFile = Path.GetFileNameWithoutExtension(fileStr);
        var otherFile = folder + "\\" + baseFile;
        var writer = new BELMETOWrite();
        if (!writer.WriteFile(dtm, fileStr, Program.ProjectController.CurrentProject.Name))
        {
          BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0049"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        // A successful write makes this file the model's path, so a later SaveModel writes here
        // directly without a dialog.
        dtm.Name = Path.GetFileName(fileStr);
        dtm.FilePath = fileStr;
        dtm.SaveRequired = false;
        BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
        return true;
      }
      else
      {
        return false;
      }
    }




    /// <summary>
    /// Saves to the model's existing .belmeto path or falls back to Save As, and returns false for
    /// a null model, a cancel or a failed write.
    /// </summary>
    public static bool SaveModel(this DTM dtm)
    {
      if (dtm is null)
      {
        return false;
      }

      // Falls back to the Save As dialog when there is no path, when the path is not a .belmeto
      // file (case-insensitive), or when its folder no longer exists. That includes models last
      // exported as GPF, CSV or TSV.
      if (dtm.FilePath is null || !dtm.FilePath.ToUpper().EndsWith(".BELMETO") ||
        !Directory.Exists(Path.GetDirectoryName(dtm.FilePath)))
      {
        // A cancelled or failed Save As leaves the model unsaved, which the caller must hear.
        if (!dtm.ExportToBELMETO())
        {
          return false;
        }
      }
      else
      {
        // The direct branch writes over the existing file without a dialog and shows the same
        // success and failure messages as ExportToBELMETO.
        var folder = Path.GetDirectoryName(dtm.FilePath);
        var baseFile = Path.GetFileNameWithoutExtension(dtm.FilePath);
        var otherFile = folder + "\\" + baseFile;
        var writer = new BELMETOWrite();
        if (!writer.WriteFile(dtm, dtm.FilePath, Program.ProjectController.CurrentProject.Name))
        {
          BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0049"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        dtm.SaveRequired = false;
        BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      // The model is added to the recent files after either branch has saved it.
      Program.FileController.AddFileToRecents(dtm);

      // True means the file was written and the model was added to the recent files list.
      return true;
    }

    /// <summary>
    /// Prepares a freshly loaded model for display. The order matters: bounds grow over every
    /// point, and their centre becomes ModelOffset before RenderModel subtracts it from every
    /// vertex. Rendering first would use a stale or null offset. Features are interpreted and layer
    /// strings generated before rendering, because the render overloads read line features and
    /// layer visibility.
    /// </summary>
    public static void InitModel(this DTM dtm)
    {
      dtm.Bounds = new Bounds();
      foreach (var p in dtm.Points)
      {
        dtm.Bounds.Update(p);
      }
      dtm.ModelOffset = dtm.Bounds.Center;
      dtm.InterpretFeatures();
      dtm.GeneratePointLayerStrings();
      dtm.RenderModel();
    }

    /// <summary>
    /// Samples the alignment into 3D points with CalcDrawCoords and draws them as one strip. The
    /// alignment gets its own ModelOffset at the centre of its sampled points, independent of any
    /// DTM offset. If no points are produced, RenderItem stays null.
    /// </summary>
    public static void RenderModel(this Alignment alignment)
    {
      if (alignment is null)
        return;

      // Delete the old render item
      if (alignment.RenderItem is not null)
        Program.MainForm.DeleteSharedRenderItem(alignment.RenderItem);
      alignment.RenderItem = null;

      // Get the bounds of the alignment
      var b = new Bounds();
      var verts = new List<Point3D>();

      alignment.CalcDrawCoords(verts, 0.1);
      if (verts.Count > 0)
      {
        foreach (var p in verts)
        {
          b.Update(p);
        }
        alignment.ModelOffset = b.Center;

        // Each sampled point becomes three floats, and the single count makes the whole alignment
        // one continuous strip.
        var numVerts = verts.Count;
        var vertArray = new float[numVerts * 3];
        var index = 0;
        for (var i = 0; i < verts.Count; i++)
        {
          var p = verts[i];
          vertArray[index++] = (float)(p.X - alignment.ModelOffset.X);
          vertArray[index++] = (float)(p.Y - alignment.ModelOffset.Y);
          vertArray[index++] = (float)p.Z;
        }
        alignment.RenderItem = new SharedRenderItem();
        Program.MainForm.CreateSharedRenderItem(alignment.RenderItem, new List<int> { numVerts }, vertArray);
      }
    }

    /// <summary>
    /// Removes the alignment's render item, if any, and clears the reference so RenderModel can
    /// rebuild it.
    /// </summary>
    public static void DeleteModel(this Alignment alignment)
    {
      if (alignment.RenderItem is not null)
        Program.MainForm.DeleteSharedRenderItem(alignment.RenderItem);
      alignment.RenderItem = null;
    }

    /// <summary>
    /// Depth-first walk that collects the nodes to load for a target point spacing. Nodes outside
    /// the visible area in plan are pruned with their whole subtree. A node is added when the
    /// requested spacing is finer than its own, and only then are its children visited. For
    /// example, with spacing 0.05 a root of Spacing 1.0 is added, while a child of Spacing 0.02
    /// fails 0.05 &lt; 0.02 and cuts off its subtree.
    /// </summary>
    public static void FindNodesToLoad(this OctreeNode node, double spacing, Bounds visibleArea, DoWorkEventArgs e, ref List<OctreeNode> nodesToLoad)
    {

      // On cancellation the node sets e.Cancel and returns. Any sibling still being visited sees
      // the same flag and returns at once, so the walk unwinds without adding more nodes.
      if (WorkerPool.RenderWorker.CancellationPending)
      {
        e.Cancel = true;
        return;
      }
      if (!visibleArea.Intersects2D(node.Bounds))
        return;
      if (spacing < node.Spacing)
      {
        nodesToLoad.Add(node);
        if (node.Children != null)
        {
          foreach (var child in node.Children)
          {
            if (child is not null)
              child.FindNodesToLoad(spacing, visibleArea, e, ref nodesToLoad);
          }
        }
      }
    }

    /// <summary>
    /// Variant that computes a separate target spacing for each node from the camera position, the
    /// reference distance and the reference width. This variant does no visible-area test, so only
    /// the spacing rule prunes the tree.
    /// </summary>
    public static void FindNodesToLoad(this OctreeNode node, double originalDist, int originalWidth, Point3D cameraPos,
      DoWorkEventArgs e, ref List<OctreeNode> nodesToLoad)
    {
      if (WorkerPool.RenderWorker.CancellationPending)
      {
        e.Cancel = true;
        return;
      }

      var spacing = node.Bounds.CalcSpacingFromDistance(originalDist, originalWidth, cameraPos);
      if (spacing < node.Spacing)
      {
        nodesToLoad.Add(node);
        if (node.Children != null)
        {
          foreach (var child in node.Children)
          {
            if (child is not null)
              child.FindNodesToLoad(originalDist, originalWidth, cameraPos, e, ref nodesToLoad);
          }
        }
      }
    }

    /// <summary>
    /// Decodes a node file into node.Vertices and node.Colors, three floats each per point. Each
    /// 18-byte record holds three Int32 coordinates at bytes 0 to 11, RGB bytes at 12 to 14, byte
    /// 15 unread, and a UInt16 intensity at 16 to 17. A missing file, or any exception while
    /// reading, leaves both arrays null.
    /// </summary>
    public static void LoadVertices(this OctreeNode node, ColorType colorType)
    {
      try
      {
        var path = node.GetFullPath();

        if (File.Exists(path))
        {
          var inStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
          var reader = new BinaryReader(inStream);
          if (reader is null)
            return;
          var points = reader.ReadBytes((int)reader.BaseStream.Length);

          reader.Close();
          reader.Dispose();
          if (points.Length == 0)
            return;
          // X and Y are re-centred on the centre of the octree's tight bounds, and Z stays
          // absolute.
          var dtmCenter = node.Octree.TightBounds.Center;
          var originX = dtmCenter.X;
          var originY = dtmCenter.Y;

          var minX = node.Octree.OffsetBounds.Min.X;
          var minY = node.Octree.OffsetBounds.Min.Y;
          var minZ = node.Octree.OffsetBounds.Min.Z;
          // Coordinates are stored as integers scaled by Scale from the minimum of OffsetBounds.
          // Int 1500 with Scale 0.001, minX 500000 and originX 500010 gives 1.5 + 500000 - 500010
          // = -8.5.
          var compressionRatio = node.Octree.Scale;

          // stride is the number of whole records. Integer division drops a partial tail, so 40
          // bytes give 2 records and 4 ignored bytes.
          var stride = points.Length / 18;
          uint count = 0;
          var skip = 0;
          var j = 0;
          var k = 0;
          // Multiplying by d maps colour bytes from 0..255 to 0..1, so 255 becomes 1.0 and 51
          // becomes 0.2.
          var d = 1.0f / 255.0f;
          var r = 0;
          var g = 0;
          var b = 0;
          switch (colorType)
          {
            case ColorType.RGB:
            default:
              node.Vertices = new float[(int)stride * 3];
              node.Colors = new float[(int)stride * 3];

              while (count < stride)
              {
                node.Vertices[j++] = (float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minX - originX);
                skip += 4;
                node.Vertices[j++] = (float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minY - originY);
                skip += 4;
                node.Vertices[j++] = (float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minZ);
                skip += 4;

                node.Colors[k++] = points[skip++] * d;
                node.Colors[k++] = points[skip++] * d;
                node.Colors[k++] = points[skip++] * d;
                // After the 12 coordinate bytes and 3 colour bytes, skipping 3 more lands exactly
                // on the next record (12 + 3 + 3 = 18).
                skip += 3;

                count++;
              }
              break;
            case ColorType.HeightMap:
              node.Vertices = new float[(int)stride * 3];
              node.Colors = new float[(int)stride * 3];

              // Height colours are scaled against the tight bounds' Z range, and z is taken
              // unshifted so it can be compared with that range.
              var minH = node.Octree.TightBounds.Min.Z;
              var maxH = node.Octree.TightBounds.Max.Z;
              double z;
              while (count < stride)
              {
                node.Vertices[j++] = (float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minX - originX);
                skip += 4;
                node.Vertices[j++] = (float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minY - originY);
                skip += 4;
                z = (BitConverter.ToInt32(points, skip) * compressionRatio) + minZ;
                node.Vertices[j++] = (float)z;
                skip += 4;

                Conversions.GetHeightMapFromPoint(minH, maxH, z, ref r, ref g, ref b);
                node.Colors[k++] = r * d;
                node.Colors[k++] = g * d;
                node.Colors[k++] = b * d;
                // The 6 skipped bytes are the colour, the unread byte and the intensity, which
                // this mode ignores.
                skip += 6;

                count++;
              }

              break;
            case ColorType.GrayScale:
              node.Vertices = new float[(int)stride * 3];
              node.Colors = new float[(int)stride * 3];

              while (count < stride)
              {
                node.Vertices[j++] = (float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minX - originX);
                skip += 4;
                node.Vertices[j++] = (float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minY - originY);
                skip += 4;
                node.Vertices[j++] = (float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minZ);
                skip += 4;

                // C# evaluates arguments left to right, so the three reads pass bytes 12, 13 and
                // 14 in that order and leave skip at byte 15.
                var l = Conversions.GetGrayScaleFromColor(points[skip++], points[skip++], points[skip++]) * d;

                node.Colors[k++] = l;
                node.Colors[k++] = l;
                node.Colors[k++] = l;
                skip += 3;

                count++;
              }
              break;
            case ColorType.Intensity:

              // Lists are used here because mode 2 can drop records, so the output length is not
              // known in advance. The capacity covers the case where every record is kept.
              var verts = new List<float>(((int)stride) * 3);
              var cols = new List<float>(((int)stride) * 3);
              var ic = ApplicationSettings.PointCloud.IntensityConverter;
              ushort intensity = 0;
              var minInt = ic.MinIntensity;
              var maxInt = ic.MaxIntensity;
              var outOfRangeMode = ic.OutOfRangeMode;
              // First() and Last() throw on an empty colour list. The catch below then leaves the
              // node with no vertices.
              var minColor = ic.IntensityColorList.First().Item1;
              var maxColor = ic.IntensityColorList.Last().Item2;
              while (count < stride)
              {
                // The intensity at bytes 16 to 17 is read before the coordinates, because it
                // decides whether the record is kept at all.
                intensity = BitConverter.ToUInt16(points, skip + 16);
                if (intensity < minInt || intensity > maxInt)
                {
                  // Mode 0 falls back to the record's stored RGB at bytes 12 to 14.
                  if (outOfRangeMode == 0)
                  {
                    r = points[skip + 12];
                    g = points[skip + 13];
                    b = points[skip + 14];
                  }
                  else if (outOfRangeMode == 1)
                  {
                    // Mode 1 clamps to the end colours of the list: the first entry's low colour
                    // below the range and the last entry's high colour above it.
                    if (intensity < minInt)
                    {
                      r = minColor.R;
                      g = minColor.G;
                      b = minColor.B;
                    }
                    else
                    {
                      r = maxColor.R;
                      g = maxColor.G;
                      b = maxColor.B;
                    }
                  }
                  // Skip
                  else if (outOfRangeMode == 2)
                  {
                    // A dropped record advances one full record and emits nothing, so verts and
                    // cols stay the same length.
                    skip += 18;
                    count++;
                    continue;
                  }
                }
                else
                {
                  ic.GetIntensityColor(intensity, ref r, ref g, ref b);
                }
                verts.Add((float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minX - originX));
                skip += 4;
                verts.Add((float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minY - originY));
                skip += 4;
                verts.Add((float)((BitConverter.ToInt32(points, skip) * compressionRatio) + minZ));
                // Reading Z and skipping 10 finishes the record (4 + 4 + 10 = 18), covering Z,
                // colour, the unread byte and the intensity.
                skip += 10;

                cols.Add(r * d);
                cols.Add(g * d);
                cols.Add(b * d);
                count++;
              }
              node.Vertices = verts.ToArray();
              verts.Clear();
              node.Colors = cols.ToArray();
              cols.Clear();
              break;
          }

        }
        else
        {
          node.Vertices = null;
          node.Colors = null;
        }
      }
      catch
      {
        node.Vertices = null;
        node.Colors = null;
      }
    }

    /// <summary>
    /// Decodes only the points of a node that lie inside a selection zone and outside every
    /// deselection zone. Zones are first narrowed to those whose bounds intersect the node's bounds
    /// in 3D, and selection zones marked Filtered are left out. With no such selection zone, the
    /// file is never opened and the node gets null arrays.
    /// </summary>
    public static void LoadSelectedVertices(this OctreeNode node, ColorType colorType, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones)
    {
      try
      {
        var sZones = new List<ZonePolygon>();
        var dsZones = new List<ZonePolygon>();

        foreach (var zp in selectionZones)
        {
          if (node.Bounds.Intersects3D(zp.Bounds) && !zp.Filtered)
            sZones.Add(zp);
        }
        if (sZones.Count <= 0)
        {
          node.Vertices = null;
          node.Colors = null;
          return;
        }
        // Deselection zones ignore the Filtered flag and only need their bounds to intersect the
        // node.
        foreach (var zp in deselectionZones)
        {
          if (node.Bounds.Intersects3D(zp.Bounds))
            dsZones.Add(zp);
        }

        var path = node.GetFullPath();

        if (File.Exists(path))
        {
          var inStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
          var reader = new BinaryReader(inStream);
          if (reader is null)
            return;
          var points = reader.ReadBytes((int)reader.BaseStream.Length);

          reader.Close();
          reader.Dispose();
          if (points.Length == 0)
            return;
          var dtmCenter = node.Octree.TightBounds.Center;
          var originX = dtmCenter.X;
          var originY = dtmCenter.Y;

          var minX = node.Octree.OffsetBounds.Min.X;
          var minY = node.Octree.OffsetBounds.Min.Y;
          var minZ = node.Octree.OffsetBounds.Min.Z;
          var compressionRatio = node.Octree.Scale;


          // The record layout is the same as in LoadVertices: 12 coordinate bytes, then 6 bytes of
          // colour, an unread byte and intensity.
          var stride = points.Length / 18;
          uint count = 0;
          var skip = 0;

          var d = 1.0f / 255.0f;
          var r = 0;
          var g = 0;
          var b = 0;

          var cleanX = false;
          var x = 0.0;
          var y = 0.0;
          var z = 0.0;
          var verts = new List<float>();
          var cols = new List<float>();
          switch (colorType)
          {
            case ColorType.RGB:
            default:
              while (count < stride)
              {
                cleanX = false;
                // Coordinates are kept in absolute form for the zone tests, and X and Y are
                // shifted by the origin only when a point is stored.
                x = (BitConverter.ToInt32(points, skip) * compressionRatio) + minX;
                skip += 4;
                y = (BitConverter.ToInt32(points, skip) * compressionRatio) + minY;
                skip += 4;
                z = (BitConverter.ToInt32(points, skip) * compressionRatio) + minZ;
                skip += 4;

                // The first selection zone that contains the point decides. Deselection zones are
                // checked only then, and any one of them containing the point rejects it.
                foreach (var zp in sZones)
                {
                  if (zp.IsInside(x, y, z))
                  {
                    cleanX = true;
                    foreach (var ds in dsZones)
                    {
                      if (ds.IsInside(x, y, z))
                      {
                        cleanX = false;
                        break;
                      }
                    }
                    break;
                  }
                }
                count++;
                if (!cleanX)
                {
                  // A rejected point skips its remaining 6 bytes. An accepted one reads 3 colour
                  // bytes and then skips 3, so both paths end at the next record.
                  skip += 6;
                  continue;
                }
                else
                {
                  verts.Add((float)(x - originX));
                  verts.Add((float)(y - originY));
                  verts.Add((float)(z));

                  cols.Add(points[skip++] * d);
                  cols.Add(points[skip++] * d);
                  cols.Add(points[skip++] * d);
                  skip += 3;
                }
              }
              break;
            case ColorType.HeightMap:
              var minH = node.Octree.TightBounds.Min.Z;
              var maxH = node.Octree.TightBounds.Max.Z;
              while (count < stride)
              {
                cleanX = false;
                x = (BitConverter.ToInt32(points, skip) * compressionRatio) + minX;
                skip += 4;
                y = (BitConverter.ToInt32(points, skip) * compressionRatio) + minY;
                skip += 4;
                z = (BitConverter.ToInt32(points, skip) * compressionRatio) + minZ;
                skip += 4;

                foreach (var zp in sZones)
                {
                  if (zp.IsInside(x, y, z))
                  {
                    cleanX = true;
                    foreach (var ds in dsZones)
                    {
                      if (ds.IsInside(x, y, z))
                      {
                        cleanX = false;
                        break;
                      }
                    }
                    break;
                  }
                }
                count++;
                if (cleanX)
                {
                  verts.Add((float)(x - originX));
                  verts.Add((float)(y - originY));
                  verts.Add((float)(z));

                  Conversions.GetHeightMapFromPoint(minH, maxH, z, ref r, ref g, ref b);
                  cols.Add(r * d);
                  cols.Add(g * d);
                  cols.Add(b * d);
                }
                // In this mode both paths skip the same 6 bytes, because colour comes from height
                // rather than from the record.
                skip += 6;
              }
              break;
            case ColorType.GrayScale:
              while (count < stride)
              {
                cleanX = false;
                x = (BitConverter.ToInt32(points, skip) * compressionRatio) + minX;
                skip += 4;
                y = (BitConverter.ToInt32(points, skip) * compressionRatio) + minY;
                skip += 4;
                z = (BitConverter.ToInt32(points, skip) * compressionRatio) + minZ;
                skip += 4;

                foreach (var zp in sZones)
                {
                  if (zp.IsInside(x, y, z))
                  {
                    cleanX = true;
                    foreach (var ds in dsZones)
                    {
                      if (ds.IsInside(x, y, z))
                      {
                        cleanX = false;
                        break;
                      }
                    }
                    break;
                  }
                }
                count++;
                if (cleanX)
                {
                  verts.Add((float)(x - originX));
                  verts.Add((float)(y - originY));
                  verts.Add((float)(z));

                  var l = Conversions.GetGrayScaleFromColor(points[skip++], points[skip++], points[skip++]) * d;
                  cols.Add(l);
                  cols.Add(l);
                  cols.Add(l);
                  skip += 3;
                }
                else
                {
                  skip += 6;
                }
              }
              break;
            case ColorType.Intensity:
              var ic = ApplicationSettings.PointCloud.IntensityConverter;
              ushort intensity = 0;
              var minInt = ic.MinIntensity;
              var maxInt = ic.MaxIntensity;
              var outOfRangeMode = ic.OutOfRangeMode;
              var minColor = ic.IntensityColorList.First().Item1;
              var maxColor = ic.IntensityColorList.Last().Item2;

              while (count < stride)
              {
                cleanX = false;
                x = (BitConverter.ToInt32(points, skip) * compressionRatio) + minX;
                skip += 4;
                y = (BitConverter.ToInt32(points, skip) * compressionRatio) + minY;
                skip += 4;
                z = (BitConverter.ToInt32(points, skip) * compressionRatio) + minZ;
                skip += 4;

                foreach (var zp in sZones)
                {
                  if (zp.IsInside(x, y, z))
                  {
                    cleanX = true;
                    foreach (var ds in dsZones)
                    {
                      if (ds.IsInside(x, y, z))
                      {
                        cleanX = false;
                        break;
                      }
                    }
                    break;
                  }
                }
                count++;
                if (cleanX)
                {
                  // skip already sits at record byte 12 here, so skip + 4 is the intensity at byte
                  // 16 and skip to skip + 2 are the RGB bytes, the same offsets LoadVertices uses.
                  intensity = BitConverter.ToUInt16(points, skip + 4);
                  if (intensity < minInt || intensity > maxInt)
                  {
                    if (outOfRangeMode == 0)
                    {
                      r = points[skip];
                      g = points[skip + 1];
                      b = points[skip + 2];
                    }
                    else if (outOfRangeMode == 1)
                    {
                      if (intensity < minInt)
                      {
                        r = minColor.R;
                        g = minColor.G;
                        b = minColor.B;
                      }
                      else
                      {
                        r = maxColor.R;
                        g = maxColor.G;
                        b = maxColor.B;
                      }
                    }
                    // Skip
                    else if (outOfRangeMode == 2)
                    {
                      // count was already incremented above, so a dropped point only needs skip
                      // moved to the next record.
                      skip += 6;
                      continue;
                    }
                  }
                  else
                  {
                    ic.GetIntensityColor(intensity, ref r, ref g, ref b);
                  }
                  verts.Add((float)(x - originX));
                  verts.Add((float)(y - originY));
                  verts.Add((float)(z));

                  cols.Add(r * d);
                  cols.Add(g * d);
                  cols.Add(b * d);
                  skip += 6;
                }
                else
                {
                  skip += 6;
                }
              }
              break;
          }
          // A node with no point inside any zone ends with null arrays, which callers read as
          // "nothing to draw".
          if (verts.Count > 0 && cols.Count > 0)
          {
            node.Vertices = verts.ToArray();
            verts.Clear();
            node.Colors = cols.ToArray();
            cols.Clear();
          }
          else
          {
            node.Vertices = null;
            node.Colors = null;
          }
        }
        else
        {
          node.Vertices = null;
          node.Colors = null;
        }
      }
      catch
      {
        node.Vertices = null;
        node.Colors = null;
      }
    }

    /// <summary>
    /// Replaces the node's render item with one built from its decoded arrays, sent as one batch of
    /// Length / 3 points with per-vertex colours. The CPU arrays are dropped after the upload. A
    /// node with no vertices ends with no render item, because UnloadNode runs first.
    /// </summary>
    public static void RenderNode(this OctreeNode node)
    {
      node.UnloadNode();
      if (node.Vertices is not null && node.Vertices.Length > 0)
      {
        node.RenderItem = new SharedRenderItem();
        Program.MainForm.CreateSharedRenderItem(node.RenderItem, new List<int> { (int)node.Vertices.Length / 3 }, node.Vertices, node.Colors);
        node.Vertices = null;
        node.Colors = null;
      }
    }

    /// <summary>
    /// Frees the node's shared render item if it has one. The null reset lets later passes treat
    /// the node as not yet rendered.
    /// </summary>
    public static void UnloadNode(this OctreeNode node)
    {
      if (node.RenderItem is not null)
      {
        Program.MainForm.DeleteSharedRenderItem(node.RenderItem);
        node.RenderItem = null;
      }
    }

    /// <summary>
    /// Brings one scene's shared point-cloud items in line with nodesToLoad. Nodes this scene no
    /// longer wants are unloaded only when no other scene still lists them. Nodes without a render
    /// item are then decoded level by level on up to four threads, and each level is rendered on
    /// the UI thread before the next starts, so coarse levels appear first.
    /// </summary>
    public static void UpdateOriginalRenderItems(this Octree octree, Controls.BELMETOScene scene, List<OctreeNode> nodesToLoad, DoWorkEventArgs e)
    {
      // Create a dictionary for render items
      var currentNodes = new List<OctreeNode>();
      if (octree.SceneNodes is not null && octree.SceneNodes.TryGetValue(scene, out currentNodes))
      {
        foreach (var current in currentNodes)
        {
          // Items are shared across scenes, so a node dropped here stays loaded while any other
          // scene's list still contains it.
          if (!nodesToLoad.Contains(current))
          {
            // Check if other scenes contain the nodesToRemove
            var needsToBeDeleted = true;
            foreach (var key in octree.SceneNodes.Keys)
            {
              if (key == scene)
                 continue;
              if(octree.SceneNodes[key].Contains(current))
              {
                needsToBeDeleted = false;
                break;
              }
            }
            if (needsToBeDeleted)
              current.UnloadNode();
          }
        }
      }
      if (octree.SceneNodes.ContainsKey(scene))
      {
        // The caller's nodesToLoad list itself is stored, not a copy, and becomes the record that
        // later calls compare against.
        octree.SceneNodes[scene] = nodesToLoad;
      }
      else
      {
        octree.SceneNodes.Add(scene, nodesToLoad);
      }

      // Sort nodes by level
      var nodesDict = new Dictionary<int, List<OctreeNode>>();
      var highestLevel = 0;
      foreach (var node in nodesToLoad)
      {
        // Nodes that already have a render item, for example one loaded for another scene, are not
        // decoded again.
        if (node.RenderItem is not null)
          continue;
        if (nodesDict.ContainsKey(node.Level))
        {
          nodesDict[node.Level].Add(node);
        }
        else
        {
          nodesDict.Add(node.Level, new List<OctreeNode> { node });
        }
      }
      foreach (var key in nodesDict.Keys)
      {
        if (key > highestLevel)
          highestLevel = key;
      }

      var colorType = ApplicationSettings.PointCloud.GetColorType(SceneType.ORIGINAL);

      // Levels run from 0 upward. Gaps are skipped by TryGetValue, so for levels {0, 2}, i = 1
      // does nothing.
      for (var i = 0; i <= highestLevel; i++)
      {
        if (!nodesDict.TryGetValue(i, out var nodes))
          continue;

        // Load all the vertices
        Parallel.ForEach(nodes, new ParallelOptions { MaxDegreeOfParallelism = 4 }, (node) =>
        {
          // Every worker checks for cancellation before and after decoding. A late cancel drops
          // the freshly decoded arrays so nothing is uploaded.
          if (WorkerPool.RenderWorker.CancellationPending)
          {
            e.Cancel = true;
            return;
          }
          node.LoadVertices(colorType);
          if (WorkerPool.RenderWorker.CancellationPending)
          {
            e.Cancel = true;
            node.Vertices = null;
            node.Colors = null;
            return;
          }
        });
        // A cancel seen after a level's parallel pass clears every node of that level and returns
        // before anything of that level reaches the GPU.
        if (WorkerPool.RenderWorker.CancellationPending)
        {
          e.Cancel = true;
          foreach (var node in nodes)
          {
            node.Vertices = null;
            node.Colors = null;
          }
          return;
        }

        // Render all the nodes
        scene.ParentView.Invoke((MethodInvoker)(() =>
        {
          // Invoke runs this on the UI thread and waits for it, so render items are only created
          // there. The next level's decoding does not start until this level has been rendered.
          foreach (var node in nodes)
          {
            node.RenderNode();
          }
          // Invalidate the app so we can see the nodes
          if(nodes.Count >= 30)
            scene.Invalidate();
        }));
      }
    }

    /// <summary>
    /// Like UpdateOriginalRenderItems, but each scene keeps its own render items, built from only
    /// the zone-selected points and stored as (node, item) pairs in SelectedSceneNodes. Nodes
    /// already shown and still wanted are removed from the caller's nodesToLoad list and kept.
    /// Pairs for nodes no longer wanted are deleted from the scene. Only the remaining nodes are
    /// decoded and rendered, level by level.
    /// </summary>
    public static void UpdateSelectedRenderItems(this Octree octree, Controls.BELMETOScene scene, List<OctreeNode> nodesToLoad, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones, DoWorkEventArgs e)
    {
      // Create a dictionary for render items
      var currentNodes = new List<(OctreeNode, RenderItem)>();
      if (octree.SelectedSceneNodes is null)
      {
        octree.SelectedSceneNodes = new Dictionary<object, List<(OctreeNode, RenderItem)>>();
      }
      if (octree.SelectedSceneNodes.ContainsKey(scene))
      {
        // currentNodes is the very list stored in the dictionary, so the removals below and the
        // Add inside Invoke update the scene's record directly.
        currentNodes = octree.SelectedSceneNodes[scene];
      }
      else
      {
        octree.SelectedSceneNodes.Add(scene, currentNodes);
      }
      var index = 0;
      // The index advances only when an entry is kept, because Remove shifts later entries down.
      // For [A, B, C] with B unwanted: A is kept and index becomes 1, B is removed giving [A, C],
      // and C is then checked at index 1.
      while (index < currentNodes.Count)
      {
        var current = currentNodes[index];
        if (!nodesToLoad.Contains(current.Item1))
        {
          // Delete the render item from this scene
          scene.DeleteRenderItem(current.Item2);
          currentNodes.Remove(current);
        }
        else
        {
          // No need to refresh
          nodesToLoad.Remove(current.Item1);
          index++;
        }
      }
      // Sort nodes by level
      var nodesDict = new Dictionary<int, List<OctreeNode>>();
      var highestLevel = 0;
      foreach (var node in nodesToLoad)
      {
        if (nodesDict.ContainsKey(node.Level))
        {
          nodesDict[node.Level].Add(node);
        }
        else
        {
          nodesDict.Add(node.Level, new List<OctreeNode> { node });
        }
      }
      foreach (var key in nodesDict.Keys)
      {
        if (key > highestLevel)
          highestLevel = key;
      }

      var colorType = ApplicationSettings.PointCloud.GetColorType(SceneType.SELECTION);

      for (var i = 0; i <= highestLevel; i++)
      {
        if (!nodesDict.TryGetValue(i, out var nodes))
          continue;
        // Load all the vertices
        Parallel.ForEach(nodes, new ParallelOptions { MaxDegreeOfParallelism = 4 }, (node) =>
        {
          // The cancel flag is checked per node. After the loop, rendering still goes ahead for
          // whatever nodes have arrays, and cancelled nodes have none.
          if (WorkerPool.RenderWorker.CancellationPending)
          {
            e.Cancel = true;
            return;
          }
          node.LoadSelectedVertices(colorType,selectionZones,deselectionZones);
          if (WorkerPool.RenderWorker.CancellationPending)
          {
            e.Cancel = true;
            node.Vertices = null;
            node.Colors = null;
            return;
          }
        });

        // Render all the nodes
        scene.ParentView.Invoke((MethodInvoker)(() =>
        {
          foreach (var node in nodes)
          {
            // Nodes without arrays (no point in a zone, a cancel or a read error) get no item and
            // are not recorded. The next call will therefore try to load them again.
            if (node.Vertices is not null && node.Colors is not null)
            {
              var item = new RenderItem();
              scene.CreateRenderItem(item, node.Vertices.Length / 3, node.Vertices, node.Colors);
              node.Vertices = null;
              node.Colors = null;
              // The pair is recorded so a later call can delete exactly this item when the node
              // leaves the selection.
              currentNodes.Add((node, item));
            }
          }
          // Invalidate the app so we can see the nodes
          if(nodes.Count >= 30)
            scene.Invalidate();
        }));
      }
    }
  }
}
