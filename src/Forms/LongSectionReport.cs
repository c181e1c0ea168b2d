/*
 * Builds and shows two plan-and-level plots for the cross sections that fall on an alignment: the
 * horizontal deviation (dx) and the vertical one (dy). The constructor stores the sections and
 * alignment, then SetupDxDy converts them into 2D point lists and fits Bounds around them, and
 * sets the setup flag. The two Paint handlers read those lists and bounds to scale and draw the
 * alignment in blue, the sections joined in black and a red cross on each section. Resizing a
 * panel only repaints it, since scaling is worked out again on every paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BELRORO.Forms
{
  public partial class LongSectionReport : Form
  {
    /// <summary>
    /// Stays false until SetupDxDy completes; both Paint handlers then draw only the background,
    /// which covers null inputs and fewer than two usable chainages.
    /// </summary>
    bool setup = false;
    List<BELMETO.Models.CrossSection> sections = new List<BELMETO.Models.CrossSection>();
    BELMETO.Models.Alignment alignment = new BELMETO.Models.Alignment();

    List<BELMETO.Models.Point2D> hzAlignmentPoints = new List<BELMETO.Models.Point2D>();
    List<BELMETO.Models.Point2D> vtAlignmentPoints = new List<BELMETO.Models.Point2D>();

    List<BELMETO.Models.Point2D> dxPoints = new List<BELMETO.Models.Point2D>();
    List<BELMETO.Models.Point2D> dyPoints = new List<BELMETO.Models.Point2D>();

    /// <summary>
    /// Each plot fits its own extents, grown with every point added so the alignment line and the
    /// section points share one scale.
    /// </summary>
    BELMETO.Models.Bounds dyBounds = new BELMETO.Models.Bounds();
    BELMETO.Models.Bounds dxBounds = new BELMETO.Models.Bounds();
    List<double> chainages = new List<double>();

    public LongSectionReport(List<BELMETO.Models.CrossSection> sections, BELMETO.Models.Alignment alignment)
    {
      InitializeComponent();
      // Hiding the control box leaves the OK and Cancel buttons as the ways to close the form.
      this.ControlBox = false;
      this.sections = sections;
      this.alignment = alignment;

      SetupDxDy();
      // Forces a repaint now that the point lists are built.
      this.panelDX.Invalidate();
      this.panelDY.Invalidate();
    }

    /// <summary>
    /// Replaces the designer captions with text looked up in Program.Language; the constructor does
    /// not call this, so the caller must.
    /// </summary>
    public void SetupText()
    {
      this.buttonOK.Text = Program.Language["MB_OK"];
      this.buttonCancel.Text = Program.Language["MB_CANCEL"];
      this.LabelDX.Text = Program.Language["SR_0066"];
      this.LabelDY.Text = Program.Language["SR_0067"];
      this.Text = Program.Language["TS_0145"];
    }

    void SetupDxDy()
    {
      if (this.sections == null || this.alignment == null)
        return;

      List<BELMETO.Models.Point3D> points = new List<BELMETO.Models.Point3D>();
      this.chainages = new List<double>();
      foreach (var section in this.sections)
      {
        // Sections with a chainage of exactly 1e+20, off the horizontal alignment or without a
        // design shape are skipped entirely and add neither a chainage nor a point.
        if ((section.Chainage != 1e+20) && this.alignment.IsOnHzAlignment(section.Chainage) && section.DesignShape != null)
        {
          chainages.Add(section.Chainage);
          if (section.BestFitCircle.Count <= 0)
          {
            // Points pack offset into X, level difference into Y and chainage into Z for the loops
            // below.
            points.Add(new BELMETO.Models.Point3D(section.BestFitCenter.X, section.BestFitCenter.Y, section.Chainage));
          }
          else
          {
            // Y reduces to BestFitCenter.Y minus ShapeCentre.Y; e.g. BestFitCenter (0.05, 2.10),
            // ShapeCentre (0.0, 2.0), StringCenter (0.0, 0.5) gives X 0.05 and Y 2.10 - 0.5 - 1.5
            // = 0.10.
            points.Add(new BELMETO.Models.Point3D(section.BestFitCenter.X - (section.DesignShape.ShapeCentre.X - section.StringCenter.X), section.BestFitCenter.Y - section.StringCenter.Y - (section.DesignShape.ShapeCentre.Y - section.StringCenter.Y), section.Chainage));
          }
        }
      }

      // Only the chainage list is sorted; points keeps the order of the input sections, which is
      // the order the black lines join them.
      chainages.Sort();
      if (chainages.Count < 2)
        return;

      double firstChainage = chainages.First();
      double lastChainage = chainages.Last();

      BELMETO.Models.Point2D aStart = alignment.Horizontal.CoordsAtChAndOffset(firstChainage, 0);
      BELMETO.Models.Point2D aEnd = alignment.Horizontal.CoordsAtChAndOffset(lastChainage, 0);
      // The first and last chainage on the centreline give a straight reference line; every
      // plotted point below is measured as distance along it and offset from it.
      double aBearing = BELMETO.Maths.Trig.RPC(aStart.X, aStart.Y, aEnd.X, aEnd.Y);

      this.dxBounds = new BELMETO.Models.Bounds();
      this.hzAlignmentPoints = new List<BELMETO.Models.Point2D>();

      hzAlignmentPoints.Add(new BELMETO.Models.Point2D(0,0));
      List<BELMETO.Models.Point3D> points2 = new List<BELMETO.Models.Point3D>();
      // Sampling step is the alignment span divided by 2000, floored at 0.1: a span of 500 gives
      // 0.25, a span of 100 gives 0.1.
      this.alignment.CalcDrawCoords(points2, System.Math.Max((this.alignment.Horizontal.MaxChainage - this.alignment.Horizontal.MinChainage) / 2000, 0.1));

      foreach (var item in points2)
      {
        BELMETO.Models.AlignmentVector5 av = new BELMETO.Models.AlignmentVector5();
        if (this.alignment.Horizontal.GetChainageAndOffset(item, out av))
        {
          // Only sampled points between the first and last section chainage are kept, so the blue
          // line spans the same range as the sections.
          if (av.chainage <= lastChainage && av.chainage >= firstChainage)
          {
            double dist = 0;
            double off = 0;
            BELMETO.Maths.Trig.DistanceAndOffsetFromLine(aStart.X, aStart.Y, aBearing, item.X, item.Y, out dist, out off);
            this.hzAlignmentPoints.Add(new BELMETO.Models.Point2D(dist, off));
            dxBounds.Update(dist, off);
          }
        }
      }
      // Together with the (0,0) added first, this brackets the blue line with points on the
      // reference line at both ends, using chainage difference as the end distance.
      hzAlignmentPoints.Add(new BELMETO.Models.Point2D(lastChainage - firstChainage, 0));

      this.dxPoints = new List<BELMETO.Models.Point2D>();
      foreach (var item in points)
      {
        double dist = 0;
        double off = 0;
        // The section offset is applied at its own chainage before projecting onto the reference
        // line.
        BELMETO.Models.Point2D p = alignment.Horizontal.CoordsAtChAndOffset(item.Z, item.X);
        BELMETO.Maths.Trig.DistanceAndOffsetFromLine(aStart.X, aStart.Y, aBearing, p.X, p.Y, out dist, out off);
        this.dxPoints.Add(new BELMETO.Models.Point2D(dist, off));
        dxBounds.Update(dist, off);
      }

      this.dyBounds = new BELMETO.Models.Bounds();

      this.vtAlignmentPoints = new List<BELMETO.Models.Point2D>();
      foreach (var chainage in chainages)
      {
        double dist = 0;
        double off = 0;
        BELMETO.Models.Point2D p = alignment.Horizontal.CoordsAtChAndOffset(chainage, 0);
        BELMETO.Maths.Trig.DistanceAndOffsetFromLine(aStart.X, aStart.Y, aBearing, p.X, p.Y, out dist, out off);

        // The blue dy line uses grade level at each section chainage, not a dense sample, so it
        // has one vertex per section.
        double gl = this.alignment.Vertical.GradeLevel(chainage);

        this.vtAlignmentPoints.Add(new BELMETO.Models.Point2D(dist, gl));

        dyBounds.Update(dist, gl);
      }

      this.dyPoints = new List<BELMETO.Models.Point2D>();
      foreach (var item in points)
      {
        double dist = 0;
        double off = 0;
        BELMETO.Models.Point2D p = alignment.Horizontal.CoordsAtChAndOffset(item.Z, item.X);
        BELMETO.Maths.Trig.DistanceAndOffsetFromLine(aStart.X, aStart.Y, aBearing, p.X, p.Y, out dist, out off);
        // A section's plotted level is the grade level at its chainage plus its stored Y
        // difference.
        double gl = this.alignment.Vertical.GradeLevel(item.Z) + item.Y;

        this.dyPoints.Add(new BELMETO.Models.Point2D(dist, gl));
        dyBounds.Update(dist, gl);
      }


      setup = true;

    }

    private void panelDY_Paint(object sender, PaintEventArgs e)
    {
      // The background is filled before the setup check so an empty plot still clears.
      using (SolidBrush b = new SolidBrush(panelDY.BackColor))
      {
        e.Graphics.FillRectangle(b, e.ClipRectangle);
      }

      if (!setup)
        return;

      double scale = 0;
      double offsetX = 0;
      double offsetY = 0;
      // Scale and offsets are recomputed from the current client size each time, which is why the
      // Resize handlers only need to invalidate.
      BELMETO.Maths.Vector.CalcScaleParams(panelDY.ClientSize.Width, panelDY.ClientSize.Height, this.dyBounds, out scale, out offsetX, out offsetY, 5);


      using (Pen p = new Pen(Color.Blue))
      {
        // Count minus one segments; an empty or one-point list draws nothing.
        for (int i = 0; i < vtAlignmentPoints.Count - 1; i++)
        {
          BELMETO.Models.Point2D p1 = vtAlignmentPoints[i];
          BELMETO.Models.Point2D p2 = vtAlignmentPoints[i + 1];

          double x1, y1, x2, y2;
          x1 = y1 = x2 = y2 = 0;
          BELMETO.Maths.Vector.CalcScaledCoords(panelDY.ClientSize.Height, p1.X, p1.Y, this.dyBounds, out x1, out y1, scale, offsetX, offsetY);
          BELMETO.Maths.Vector.CalcScaledCoords(panelDY.ClientSize.Height, p2.X, p2.Y, this.dyBounds, out x2, out y2, scale, offsetX, offsetY);

          e.Graphics.DrawLine(p, (float)x1, (float)y1, (float)x2, (float)y2);

        }
      }

      using (Pen p = new Pen(Color.Black))
      {
        for (int i = 0; i < dyPoints.Count- 1; i++)
        {
          BELMETO.Models.Point2D p1 = dyPoints[i];
          BELMETO.Models.Point2D p2 = dyPoints[i + 1];

          double x1, y1, x2, y2;
          x1 = y1 = x2 = y2 = 0;
          BELMETO.Maths.Vector.CalcScaledCoords(panelDY.ClientSize.Height, p1.X, p1.Y, this.dyBounds, out x1, out y1, scale, offsetX, offsetY);
          BELMETO.Maths.Vector.CalcScaledCoords(panelDY.ClientSize.Height, p2.X, p2.Y, this.dyBounds, out x2, out y2, scale, offsetX, offsetY);

          e.Graphics.DrawLine(p, (float)x1, (float)y1, (float)x2, (float)y2);

        }
      }
      using (Pen p = new Pen(Color.Red))
      {


        foreach (var point in dyPoints)
        {
          double x = 0;
          double y = 0;
          BELMETO.Maths.Vector.CalcScaledCoords(panelDY.ClientSize.Height, point.X, point.Y, this.dyBounds, out x, out y, scale, offsetX, offsetY);
          // Each cross has arms of 3 pixels either side of the point, independent of scale.
          e.Graphics.DrawLine(p, (float)(x - 3), (float)y, (float)(x + 3), (float)y);
          e.Graphics.DrawLine(p, (float)x, (float)(y - 3), (float)x, (float)(y + 3));
        }
      }

    }

    /// <summary>
    /// Same drawing order as the dy plot, using the dx lists and dxBounds.
    /// </summary>
    private void panelDX_Paint(object sender, PaintEventArgs e)
    {
      using (SolidBrush b = new SolidBrush(panelDX.BackColor))
      {
        e.Graphics.FillRectangle(b, e.ClipRectangle);
      }

      if (!setup)
        return;

      double scale = 0;
      double offsetX = 0;
      double offsetY = 0;
      BELMETO.Maths.Vector.CalcScaleParams(panelDX.ClientSize.Width, panelDX.ClientSize.Height, this.dxBounds, out scale, out offsetX, out offsetY, 5);

      using (Pen p = new Pen(Color.Blue))
      {
        for (int i = 0; i < hzAlignmentPoints.Count - 1; i++)
        {
          BELMETO.Models.Point2D p1 = hzAlignmentPoints[i];
          BELMETO.Models.Point2D p2 = hzAlignmentPoints[i + 1];

          double x1, y1, x2, y2;
          x1 = y1 = x2 = y2 = 0;
          BELMETO.Maths.Vector.CalcScaledCoords(panelDX.ClientSize.Height, p1.X, p1.Y, this.dxBounds, out x1, out y1, scale, offsetX, offsetY);
          BELMETO.Maths.Vector.CalcScaledCoords(panelDX.ClientSize.Height, p2.X, p2.Y, this.dxBounds, out x2, out y2, scale, offsetX, offsetY);

          e.Graphics.DrawLine(p, (float)x1, (float)y1, (float)x2, (float)y2);

        }
      }

      using (Pen p = new Pen(Color.Black))
      {
        for (int i = 0; i < dxPoints.Count- 1; i++)
        {
          BELMETO.Models.Point2D p1 = dxPoints[i];
          BELMETO.Models.Point2D p2 = dxPoints[i + 1];

          double x1, y1, x2, y2;
          x1 = y1 = x2 = y2 = 0;
          BELMETO.Maths.Vector.CalcScaledCoords(panelDX.ClientSize.Height, p1.X, p1.Y, this.dxBounds, out x1, out y1, scale, offsetX, offsetY);
          BELMETO.Maths.Vector.CalcScaledCoords(panelDX.ClientSize.Height, p2.X, p2.Y, this.dxBounds, out x2, out y2, scale, offsetX, offsetY);

          e.Graphics.DrawLine(p, (float)x1, (float)y1, (float)x2, (float)y2);

        }
      }

      using (Pen p = new Pen(Color.Red))
      {
        foreach (var point in dxPoints)
        {
          double x = 0;
          double y = 0;
          BELMETO.Maths.Vector.CalcScaledCoords(panelDX.ClientSize.Height, point.X, point.Y, this.dxBounds, out x, out y, scale, offsetX, offsetY);
          e.Graphics.DrawLine(p, (float)(x - 3), (float)y, (float)(x + 3), (float)y);
          e.Graphics.DrawLine(p, (float)x, (float)(y - 3), (float)x, (float)(y + 3));
        }
      }

    }
    
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      // Setting DialogResult closes the form when it is shown modally.
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    /// <summary>
    /// Repaint so the plot rescales to the new panel size.
    /// </summary>
    private void panelDX_Resize(object sender, EventArgs e)
    {
      this.panelDX.Invalidate();
    }

    private void panelDY_Resize(object sender, EventArgs e)
    {
      this.panelDY.Invalidate();
    }

  }
}
