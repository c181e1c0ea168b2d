/*
 * Wizard dialog that edits a TunnelConfig's axis offsets and measurement choices one page at a
 * time. The constructor stores the passed config, and the Load handler copies its values into the
 * text boxes and radio buttons and shows the picture of each checked option. Next and Back step
 * through the tab pages. Next on the last reachable page validates the four offset boxes, writes
 * the controls back through CommitSettings, sets OKED and closes. Cancel closes with OKED false
 * without committing, and the radio-button handlers swap the explanatory picture on the current
 * page.
 */
#region

using System;
using System.Windows.Forms;
using BELMETO.Models;

#endregion

namespace BELRORO.Forms.Tunnel
{
  public partial class ShapeSettingsWizard : Form
  {
    /// <summary>
    /// Set true only when Finish commits; callers read it after the form closes to tell Finish from
    /// Cancel.
    /// </summary>
    public bool OKED;

    private TunnelConfig TunnelConfig = new TunnelConfig();

    public ShapeSettingsWizard(TunnelConfig settings)
    {
      InitializeComponent();
      SetupText();
      // Replaces the field's initial instance; Load and CommitSettings both work on this value
      // from here on.
      TunnelConfig = settings;
    }

    private void SetupText()
    {
      Text = Program.Language["SC_0003"];
      LabelLHCurve.Text = Program.Language["SC_0023"] + ":";
      LabelLHCurveInfo.Text = Program.Language["SC_0024"];
      LabelRHCurve.Text = Program.Language["SC_0025"] + ":";
      LabelRHCurveInfo.Text = Program.Language["SC_0024"];
      LabelYMeasuredFrom.Text = Program.Language["SC_0026"] + ":";
      lowRailOption.Text = Program.Language["SC_0012"];
      stringOption.Text = Program.Language["MW_0043"];
      leftRailOption.Text = Program.Language["SC_0013"];
      rightRailOption.Text = Program.Language["SC_0014"];
      LabelXMeasured.Text = Program.Language["SC_0027"] + ":";
      horizontalOption.Text = Program.Language["SC_0031"];
      perpOption.Text = Program.Language["SC_0016"];
      LabelYMeasured.Text = Program.Language["SC_0028"] + ":";
      VertCantOption.Text = Program.Language["SC_0032"];
      perpCantOption.Text = Program.Language["SC_0016"];
      LabelYMeasured2.Text = Program.Language["SC_0028"] + ":";
      vertVertOption.Text = Program.Language["SC_0032"];
      perpVertOption.Text = Program.Language["SC_0033"];
      LabelPercentOfCant.Text = Program.Language["SC_0029"] + ":";
      LabelCriticalPoints.Text = Program.Language["SC_0030"] + ":";
    }

    private void CommitSettings()
    {
      TunnelConfig.LeftHandX = Convert.ToDouble(leftHandOffXBox.Text);
      TunnelConfig.LeftHandY = Convert.ToDouble(leftHandOffYBox.Text);
      TunnelConfig.RightHandX = Convert.ToDouble(rightHandOffXBox.Text);
      TunnelConfig.RightHandY = Convert.ToDouble(rightHandOffYBox.Text);
      // Codes: 0 low rail, 1 string, 2 left rail; any other state falls through to 3, right rail.
      if (lowRailOption.Checked)
        TunnelConfig.YFrom = 0;
      else if (stringOption.Checked)
        TunnelConfig.YFrom = 1;
      else if (leftRailOption.Checked)
        TunnelConfig.YFrom = 2;
      else
        TunnelConfig.YFrom = 3;

      if (horizontalOption.Checked)
        TunnelConfig.MeasureX = 0;
      else
        TunnelConfig.MeasureX = 1;

      if (VertCantOption.Checked)
        TunnelConfig.MeasureY = 0;
      else
        TunnelConfig.MeasureY = 1;

      if (vertVertOption.Checked)
        TunnelConfig.YVert = 0;
      else
        TunnelConfig.YVert = 1;
    }

    /// <summary>
    /// Runs after the constructor, so the config values overwrite the designer defaults shown in
    /// the boxes and options.
    /// </summary>
    private void ShapeSettingsWizard_Load(object sender, EventArgs e)
    {
      wizardTab.SelectedIndex = 0;
      leftHandOffXBox.Text = TunnelConfig.LeftHandX.ToString();
      leftHandOffYBox.Text = TunnelConfig.LeftHandY.ToString();
      rightHandOffXBox.Text = TunnelConfig.RightHandX.ToString();
      rightHandOffYBox.Text = TunnelConfig.RightHandY.ToString();

      // A YFrom outside 0..3 matches no case and leaves the designer default, low rail, checked.
      // Setting Checked fires each option's CheckedChanged handler, but with page 0 selected
      // HidePictures clears nothing, so the visibility assignments at the end of this method are
      // what leave one picture per page.
      switch (TunnelConfig.YFrom)
      {
        case 0:
          lowRailOption.Checked = true;
          break;
        case 1:
          stringOption.Checked = true;
          break;
        case 2:
          leftRailOption.Checked = true;
          break;
        case 3:
          rightRailOption.Checked = true;
          break;
      }

      if (TunnelConfig.MeasureX == 0)
        horizontalOption.Checked = true;
      else
        perpOption.Checked = true;

      if (TunnelConfig.MeasureY == 0)
        VertCantOption.Checked = true;
      else
        perpCantOption.Checked = true;

      // Page6's options have no CheckedChanged handlers; vaPic stays visible whichever is chosen.
      if (TunnelConfig.YVert == 0)
        vertVertOption.Checked = true;
      else
        perpVertOption.Checked = true;

      // Each page shows only the picture of its checked option.
      lowRailPic.Visible = lowRailOption.Checked;
      stringPic.Visible = stringOption.Checked;
      leftRailPic.Visible = leftRailOption.Checked;
      rightRailPic.Visible = rightRailOption.Checked;
      horizPic.Visible = horizontalOption.Checked;
      perpPic.Visible = perpOption.Checked;
      vertCantPic.Visible = VertCantOption.Checked;
      perpCantPic.Visible = perpCantOption.Checked;
    }

    /// <summary>
    /// Clears pictures only on the selected page: index 2 the rail and string pictures, 3 the
    /// X-measure pictures, 4 the cant pictures; any other index does nothing.
    /// </summary>
    private void HidePictures()
    {
      if (wizardTab.SelectedIndex == 2)
      {
        lowRailPic.Visible = false;
        stringPic.Visible = false;
        leftRailPic.Visible = false;
        rightRailPic.Visible = false;
      }
      else if (wizardTab.SelectedIndex == 3)
      {
        horizPic.Visible = false;
        perpPic.Visible = false;
      }
      else if (wizardTab.SelectedIndex == 4)
      {
        vertCantPic.Visible = false;
        perpCantPic.Visible = false;
      }
    }

    /// <summary>
    /// Each option handler hides its page's pictures and then shows its own; WinForms raises
    /// CheckedChanged on unchecking as well as checking.
    /// </summary>
    private void stringOption_CheckedChanged(object sender, EventArgs e)
    {
      HidePictures();
      stringPic.Visible = true;
    }

    private void lowRailOption_CheckedChanged(object sender, EventArgs e)
    {
      HidePictures();
      lowRailPic.Visible = true;
    }

    private void leftRailOption_CheckedChanged(object sender, EventArgs e)
    {
      HidePictures();
      leftRailPic.Visible = true;
    }

    private void rightRailOption_CheckedChanged(object sender, EventArgs e)
    {
      HidePictures();
      rightRailPic.Visible = true;
    }

    private void horizontalOption_CheckedChanged(object sender, EventArgs e)
    {
      HidePictures();
      horizPic.Visible = true;
    }

    private void perpOption_CheckedChanged(object sender, EventArgs e)
    {
      HidePictures();
      perpPic.Visible = true;
    }

    private void perpCantOption_CheckedChanged(object sender, EventArgs e)
    {
      HidePictures();
      perpCantPic.Visible = true;
    }

    private void VertCantOption_CheckedChanged(object sender, EventArgs e)
    {
      HidePictures();
      vertCantPic.Visible = true;
    }

    /// <summary>
    /// Indexes 0..5 advance one page, and the text is set before the increment. For example, at 4
    /// it shows Next and moves to 5; at 5 it shows Finish and moves to 6; at 6 it validates and
    /// closes. Next never reaches index 7 (Page8).
    /// </summary>
    private void nextButton_Click(object sender, EventArgs e)
    {
      if (wizardTab.SelectedIndex < 6)
      {
        if (wizardTab.SelectedIndex < 5)
          nextButton.Text = Program.Language["MB_NEXT"];
        else
          nextButton.Text = Program.Language["MB_FINISH"];
        wizardTab.SelectedIndex++;
      }
      else
      {
        foreach (TextBox box in new[] { leftHandOffXBox, leftHandOffYBox, rightHandOffXBox, rightHandOffYBox })
        {
          if (!double.TryParse(box.Text, out double value))
          {
            BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, box.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Stops at the first bad box and leaves the wizard open on the same page.
            return;
          }
        }
        CommitSettings();
        OKED = true;
        Close();
      }
    }

    private void backButton_Click(object sender, EventArgs e)
    {
      if (wizardTab.SelectedIndex > 0)
        wizardTab.SelectedIndex--;
      // Any index up to 6 passes, so stepping back from the Finish page restores the Next text.
      if (wizardTab.SelectedIndex < 7)
        nextButton.Text = Program.Language["MB_NEXT"];
    }

    /// <summary>
    /// Closes without calling CommitSettings, so the config keeps the values it had.
    /// </summary>
    private void cancelButton_Click(object sender, EventArgs e)
    {
      OKED = false;
      Close();
    }
  }
}
