/*
 * Copies the values edited in this settings dialog back into the shared ApplicationSettings tunnel
 * and section groups and into the parent view's shape control. As it saves, it raises flags such
 * as UpdateSectionShape, RedrawShape, RedrawShading and UpdateSectionBestFit whenever a new value
 * differs from the stored one, so the caller can tell what needs rebuilding. Each comparison runs
 * before the matching setting is overwritten, so the compare-then-assign order must be kept. The
 * file also imports shape files into the shape control and its pickers, rebuilds the intensity
 * colour table with clickable gradient swatches, and disposes the designer components.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Controls;
using BELRORO.Views;

namespace BELRORO.Forms
{
  public partial class DefaultDisplaySettings : Form, ISetup
  {
    /// <summary>
    /// Save the tunnel settings.
    /// </summary>
    private void SaveTunnelSettings()
    {
      // When Program.GetTunnel() is false nothing is saved and no flag is raised.
      if (!Program.GetTunnel())
        return;

      // Save to the DTM Tunnel.
      ApplicationSettings.Tunnel.IsSingleShape = radioSingleShape.Checked;

      var excludeClearances = 0.0;
      var tolerance = 0.0;
      var stepSize = 0.0;

      // The shape control is only rewritten when the whole parentView.Geometry.ShapeControl chain
      // exists; the remaining tunnel settings below are saved either way.
      if (parentView != null && parentView.Geometry != null && parentView.Geometry.ShapeControl != null)
      {
        var sc = parentView.Geometry.ShapeControl;

        //save the current x, y
        sc.X = this.x;
        sc.Y = this.y;
        sc.Angle = sweepAngle;
        sc.LayerName = layerName;

        //create a new shape control item list
        var scItems = new List<ShapeControlItem>();

        //copy back the shape control settings
        if (radioSingleShape.Checked)
        {
          // Single-shape mode stores exactly one item at chainage 1E+20, the same value that
          // multiple-shape rows fall back to when their chainage cell doesn't parse, and morphing
          // is always off.
          var item = new ShapeControlItem
          {
            Chainage = 1E+20,
            MorphShape = false
          };

          var design = comboDesignShape.SelectedItem?.ToString();
          var dynamic = comboDynamicProfile.SelectedItem?.ToString();

          // The design is stored as "None" when the combo shows the localised MW_0056 entry, when
          // nothing is selected, or when the name is not a key of sc.Shapes, so only shapes known
          // to the control are saved.
          if (design == Program.Language["MW_0056"] || design == null)
          {
            item.Design = "None";
          }
          else if (sc.Shapes.ContainsKey(design))
          {
            item.Design = design;
          }
          else
          {
            item.Design = "None";
          }

          // The dynamic profile follows the same three-way rule as the design above.
          if (dynamic == Program.Language["MW_0056"] || dynamic == null)
          {
            item.DynamicProfile = "None";
          }
          else if (sc.Shapes.ContainsKey(dynamic))
          {
            item.DynamicProfile = dynamic;
          }
          else
          {
            item.DynamicProfile = "None";
          }

          scItems.Add(item);
        }
        else if (radioMultipleShapes.Checked)
        {
          //copy back the data repeater
          foreach (DataGridViewRow row in dataGridShapeControl.Rows)
          {
            // The grid's trailing placeholder row for new entries is skipped.
            if (!row.IsNewRow)
            {
              double chainage;

              // An empty or unparsable chainage cell becomes 1E+20, e.g. "abc" or a null cell both
              // give 1E+20.
              if (!double.TryParse(row.Cells[colChainage.Name].Value?.ToString(), out chainage))
                chainage = 1E+20;

              // The cast requires these cells to hold strings or null; any other value type makes
              // the cast throw.
              var design = (string)row.Cells[colDesign.Name].Value;
              var dynamic = (string)row.Cells[colDynamic.Name].Value;
              // Morphing is on only when the cell shows the localised "yes" label.
              var morph = row.Cells[colMorph.Name].Value?.ToString() == Program.Language["MB_YES"];

              // Unlike single-shape mode, morphing comes from each row's own cell.
              var item = new ShapeControlItem { Chainage = chainage };

              if (design == Program.Language["MW_0056"] || design == null)
              {
                item.Design = "None";
              }
              else if (sc.Shapes.ContainsKey(design))
              {
                item.Design = design;
              }
              else
              {
                item.Design = "None";
              }

              if (dynamic == Program.Language["MW_0056"] || dynamic == null)
              {
                item.DynamicProfile = "None";
              }
              else if (sc.Shapes.ContainsKey(dynamic))
              {
                item.DynamicProfile = dynamic;
              }
              else
              {
                item.DynamicProfile = "None";
              }

              item.MorphShape = morph;

              scItems.Add(item);
            }
          }
        }

        //apply updates
        var itemUpdates = false;

        // Items are compared by position, so with equal counts a reordered row counts as a change;
        // a different count sets the flags without comparing.
        if (scItems.Count == sc.ShapeItems.Count)
        {
          for (var i = 0; i < scItems.Count; i++)
          {
            //check for differences
            var w = scItems[i];
            var v = sc.ShapeItems[i];

            if (w.Chainage != v.Chainage ||
                w.Design != v.Design ||
                w.DynamicProfile != v.DynamicProfile ||
                w.MorphShape != v.MorphShape)
            {
              UpdateSectionShape = true;
              RedrawShape = true;

              // The first difference is enough. These flags are only ever set to true here and
              // never cleared, so values raised earlier still stand.
              break;
            }
          }
        }
        else
        {
          UpdateSectionShape = true;
          RedrawShape = true;
        }

        // The list is replaced and the segments are rebuilt on every save, even when no difference was
        // found above.
        sc.ShapeItems = scItems;
        // Segments are rebuilt after the list is swapped so they reflect the new items.
        sc.UpdateSegments();
      }

      // A failed parse leaves 0, which for exclude clearances is then treated like a blank entry.
      double.TryParse(entryExcludeClearances.Text, out excludeClearances);
      double.TryParse(entryTolerance.Text, out tolerance);

      double.TryParse(entryStepSizeCalculation.Text, out stepSize);

      // Compared before the assignment on the next line; swapping the two would hide the change.
      if (ApplicationSettings.Tunnel.HoldVerticalAlignment != checkHoldVertical.Checked)
        UpdateSectionBestFit = true;

      ApplicationSettings.Tunnel.HoldVerticalAlignment = checkHoldVertical.Checked;

      // A blank, all-space or zero entry becomes 1E+20 before the comparison, so "" and "0" both
      // match a stored 1E+20 and raise no flag.
      if (entryExcludeClearances.Text.Replace(" ", "") == "" || excludeClearances == 0)
        excludeClearances = 1E+20;

      if (ApplicationSettings.Tunnel.ExcludeClearences != excludeClearances)
        UpdateSectionShape = true;

      ApplicationSettings.Tunnel.ExcludeClearences = excludeClearances;
      ApplicationSettings.Tunnel.Tolerance = tolerance;
      // The tolerance value and both tolerance colours are saved without raising any flag.
      ApplicationSettings.Tunnel.WithinTolerance = pictureWithinTolerance.BackColor;
      ApplicationSettings.Tunnel.OutOfTolerance = pictureOutOfTolerance.BackColor;

      if (ApplicationSettings.Tunnel.BestFitMethod != comboBestFitMethod.SelectedIndex)
        UpdateSectionBestFit = true;

      ApplicationSettings.Tunnel.BestFitMethod = comboBestFitMethod.SelectedIndex;

      // overbreakType, underbreakType and their colours are form fields, compared here against the
      // stored values and only assigned further down.
      if (ApplicationSettings.Tunnel.OverbreakShadingType != overbreakType ||
          ApplicationSettings.Tunnel.UnderbreakShadingType != underbreakType ||
          ApplicationSettings.Tunnel.OverbreakShadingColor != overbreakColor ||
          ApplicationSettings.Tunnel.UnderbreakShadingColor != underbreakColor)
      {
        RedrawShading = true;
      }

      // Either a curve-fitting toggle or a new step size requires the section shape to be
      // recalculated.
      if (ApplicationSettings.Tunnel.ApplyCurveFitting != checkApplyCurveFitting.Checked || ApplicationSettings.Tunnel.StepSize != stepSize)
        UpdateSectionShape = true;

      ApplicationSettings.Tunnel.ApplyCurveFitting = checkApplyCurveFitting.Checked;
      ApplicationSettings.Tunnel.StepSize = stepSize;
      ApplicationSettings.Tunnel.OverbreakShadingType = overbreakType;
      ApplicationSettings.Tunnel.OverbreakShadingColor = overbreakColor;
      ApplicationSettings.Tunnel.UnderbreakShadingType = underbreakType;
      ApplicationSettings.Tunnel.UnderbreakShadingColor = underbreakColor;
      ApplicationSettings.Tunnel.DisplayOverbreak = checkDisplayOverbreak.Checked;
      ApplicationSettings.Tunnel.DisplayUnderbreak = checkDisplayUnderbreak.Checked;
      // The combo index is cast straight to OpacityPercent, so list positions must match the enum
      // values; with no selection the index is -1.
      var tunnelOpacity = (OpacityPercent)comboShapeOpacity.SelectedIndex;

      double chainageInterval;

      // An unparsable interval is stored as 0.
      double.TryParse(entryChainageInterval.Text, out chainageInterval);

      if(ApplicationSettings.Tunnel.ShapeColor != pictureShapeColor.BackColor ||
        tunnelOpacity != ApplicationSettings.Tunnel.ShapeOpacity)
      {
        UpdateShapeColor = true;
      }

      if (pictureRailColor.BackColor != ApplicationSettings.Tunnel.RailColor)
        UpdateRailColor = true;

      if (pictureIntervalColor.BackColor != ApplicationSettings.Tunnel.IntervalColor)
        UpdateIntervalColor = true;

      // Toggling rails or intervals only needs a plain redraw, not a shape update.
      if (checkShowRails.Checked != ApplicationSettings.Tunnel.ShowRails || checkShowInterval.Checked != ApplicationSettings.Tunnel.ShowIntervals)
        Redraw = true;

      if (chainageInterval != ApplicationSettings.Tunnel.ChainageInterval)
        RedrawShape = true;

      // A parent view implementing ITunnel whose UpdateShape is true forces shading and
      // section-shape updates, even when nothing in the dialog changed; a null or non-ITunnel view
      // skips this.
      if ((parentView as ITunnel)?.UpdateShape == true)
      {
        RedrawShading = true;
        UpdateSectionShape = true;
      }

      // All comparisons are done, so the new values can now overwrite the stored ones.
      ApplicationSettings.Tunnel.ShapeColor = pictureShapeColor.BackColor;
      ApplicationSettings.Tunnel.ShapeOpacity = tunnelOpacity;
      ApplicationSettings.Tunnel.RailColor = pictureRailColor.BackColor;
      ApplicationSettings.Tunnel.IntervalColor = pictureIntervalColor.BackColor;
      ApplicationSettings.Tunnel.ShowRails = checkShowRails.Checked;
      ApplicationSettings.Tunnel.ShowIntervals = checkShowInterval.Checked;
      ApplicationSettings.Tunnel.ChainageInterval = chainageInterval;
    }

    /// <summary>
    /// Save the section settings.
    /// </summary>
    private void SaveSectionSettings()
    {
      double sectionLength;
      double sectionSweepDistance;
      double sectionLengthIncrement;
      double sectionSweepIncrement;
      double sectionBearingIncrement;
      double sectionVtSweepDistance;

      // Each field whose text fails to parse is stored as 0.
      double.TryParse(entrySectionLength.Text, out sectionLength);
      double.TryParse(entrySectionSweepDistance.Text, out sectionSweepDistance);
      double.TryParse(entryLengthIncrement.Text, out sectionLengthIncrement);
      double.TryParse(entrySweepIncrement.Text, out sectionSweepIncrement);
      double.TryParse(entryBearingIncrement.Text, out sectionBearingIncrement);
      double.TryParse(entrySectionVtSweepDistance.Text, out sectionVtSweepDistance);

      // Points are refreshed when the colour mode toggles, or when using a fixed colour and that
      // colour changed; a colour change while original colours are in use raises no flag.
      if (ApplicationSettings.Section.UsePointColor != checkSectionPointsUseOriginalColor.Checked)
        UpdateSectionPoints = true;
      else if (!ApplicationSettings.Section.UsePointColor && ApplicationSettings.Section.PointColor != pictureSectionPointColor.BackColor)
        UpdateSectionPoints = true;

      // The closest-point marker uses the same two-part test as the section points above.
      if (ApplicationSettings.Section.UseClosestPointColor != checkSectionClosestPointUseColor.Checked)
        UpdateSectionClosestPoint = true;
      else if (!ApplicationSettings.Section.UseClosestPointColor && ApplicationSettings.Section.ClosestPointColor != pictureSectionClosestPointColor.BackColor)
        UpdateSectionClosestPoint = true;

      // The settings from here down are saved without raising any update flag.
      ApplicationSettings.Section.UsePerpendicularSection = checkPerpToLine.Checked;
      ApplicationSettings.Section.LockToAlignment = checkLockToAlignment.Checked;
      ApplicationSettings.Section.Length = sectionLength;
      ApplicationSettings.Section.SweepDistance = sectionSweepDistance;
      // The numeric control's decimal value is converted to double.
      ApplicationSettings.Section.Bearing = (double)numericSectionBearing.Value;
      ApplicationSettings.Section.VtSweepDistance = sectionVtSweepDistance;
      ApplicationSettings.Section.LengthIncrement = sectionLengthIncrement;
      ApplicationSettings.Section.SweepIncrement = sectionSweepIncrement;
      ApplicationSettings.Section.BearingIncrement = sectionBearingIncrement;
      ApplicationSettings.Section.ShowBounds = checkSectionShowBounds.Checked;
      ApplicationSettings.Section.ShowDirectionArrow = checkShowDirectionArrow.Checked;
      ApplicationSettings.Section.BackgroundColor = pictureSectionBackgroundColor.BackColor;
      ApplicationSettings.Section.ShowPlotArea = checkSectionShowPlotArea.Checked;
      ApplicationSettings.Section.PointSize = (int)numericSectionPointSize.Value;
      ApplicationSettings.Section.UsePointColor = checkSectionPointsUseOriginalColor.Checked;
      ApplicationSettings.Section.PointColor = pictureSectionPointColor.BackColor;
      ApplicationSettings.Section.ShowClosest = checkShowSectionClosestPoint.Checked;
      ApplicationSettings.Section.ClosestPointSize = (int)numericSectionClosestPointSize.Value;
      ApplicationSettings.Section.UseClosestPointColor = checkSectionClosestPointUseColor.Checked;
      ApplicationSettings.Section.ClosestPointColor = pictureSectionClosestPointColor.BackColor;
    }

    /// <summary>
    /// Import additional shapes into the project.
    /// </summary>
    private void ImportShapes()
    {
      // Several files can be picked at once; each is imported by the loop below.
      var ofd = new OpenFileDialog
      {
        Filter = "Shape Files (*.SHP; *.NRGSHP;) | *.SHP; *.NRGSHP",
        Title = Program.Language["MB_0133"],
        Multiselect = true
      };

      //set the initial directory
      if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
      {
        // The Pictures subfolder of the project is preferred, then the project folder itself; if
        // neither exists the dialog keeps its default directory.
        var initialDir = Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                         Program.ProjectController.CurrentProject.Name + "\\Pictures";

        if (System.IO.Directory.Exists(initialDir))
        {
          ofd.InitialDirectory = initialDir;
        }
        else if (System.IO.Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                                            Program.ProjectController.CurrentProject.Name))
        {
          ofd.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                                 Program.ProjectController.CurrentProject.Name;
        }
      }

      // Cancelling leaves the shape control and the pickers unchanged.
      if (ofd.ShowDialog() != DialogResult.OK)
        return;

      foreach(var filename in ofd.FileNames)
      {
        // Shapes are keyed by file name alone, so two files with the same name from different
        // folders replace each other.
        var shortFilename = System.IO.Path.GetFileName(filename);

        // A name that already exists is reloaded in place and the pickers are left alone, so they
        // never list the same name twice.
        if (parentView.Geometry.ShapeControl.Shapes.ContainsKey(shortFilename))
        {
          //overwrite an existing shape
          parentView.Geometry.ShapeControl.Shapes[shortFilename] = new Shape(filename, ApplicationSettings.Tunnel.Gauge);
        }
        else
        {
          //create a new shape
          parentView.Geometry.ShapeControl.Shapes.Add(shortFilename, new Shape(filename, ApplicationSettings.Tunnel.Gauge));

          // New names go into both grid columns and both combos, which are the lists checked
          // against sc.Shapes when the tunnel settings are saved.
          colDesign.Items.Add(shortFilename);
          colDynamic.Items.Add(shortFilename);
          comboDesignShape.Items.Add(shortFilename);
          comboDynamicProfile.Items.Add(shortFilename);
        }
      }
    }

    /// <summary>
    /// Generate a table that shows the intensity colors.
    /// </summary>
    private void UpdateIntensityColors()
    {
      // Only combo indices 0 to 4 are handled; any other index, including -1 for no selection,
      // leaves the table as it is.
      if (comboNumColors.SelectedIndex < 0 || comboNumColors.SelectedIndex > 4)
        return;

      // Index 0 gives 2 colours and index 4 gives 6; e.g. index 3 generates 5.
      var numColorsToGenerate = comboNumColors.SelectedIndex + 2;
      var colorIndices = ApplicationSettings.PointCloud.IntensityConverter.GenerateColorIndices(numColorsToGenerate);

      tableIntensityColors.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
      // Controls and styles are cleared first, because the click handler calls this method again
      // to rebuild the table.
      tableIntensityColors.Controls.Clear();
      tableIntensityColors.RowStyles.Clear();
      tableIntensityColors.ColumnStyles.Clear();
      tableIntensityColors.RowCount = 1;
      tableIntensityColors.ColumnCount = numColorsToGenerate;
      tableIntensityColors.RowStyles.Add(new RowStyle(SizeType.Absolute, 48));

      // Every column gets the same percentage width.
      for (int i = 0; i < colorIndices.Count; i++)
        tableIntensityColors.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.0f / colorIndices.Count));

      // Each tuple holds the start and end colour of one swatch's gradient, indexed the same way
      // as colorIndices.
      var tuples = ApplicationSettings.PointCloud.IntensityConverter.GenerateColorList(colorIndices, intensityColors);

      for (int i = 0; i < colorIndices.Count; i++)
      {
        // Tag stores the column index, which both handlers below read back to find their colour
        // entry and tuple.
        var panel = new Panel { Tag = i, Margin = new Padding(0), Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };

        panel.BackColor = intensityColors[colorIndices[i]];
        panel.Click += (sender, args) =>
        {
          var parent = sender as Panel;

          using (var cd = new ColorDialog())
          {
            cd.Color = parent.BackColor;

            if (cd.ShowDialog() == DialogResult.OK)
            {
              // The chosen colour is written into intensityColors and the whole table is rebuilt,
              // which also regenerates the gradient tuples.
              intensityColors[colorIndices[(int)parent.Tag]] = cd.Color;

              //update
              UpdateIntensityColors();
            }
          }
        };
        panel.Paint += (sender, args) =>
        {
          // Any exception while painting is caught and the panel is left without its gradient.
          try
          {
            var parent = sender as Panel;

            // An angle of 0 draws the gradient horizontally, from the tuple's first colour on the
            // left to its second on the right.
            using (var brush = new LinearGradientBrush(parent.ClientRectangle, tuples[(int)parent.Tag].Item1, tuples[(int)parent.Tag].Item2, 0.0f))
            {
              args.Graphics.FillRectangle(brush, parent.ClientRectangle);
            }
          }
          catch
          {
            //ignored
          }
        };

        tableIntensityColors.Controls.Add(panel, i, 0);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are released only on an explicit dispose, before the base form cleans
      // up.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
