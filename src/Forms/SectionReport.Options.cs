/*
 * Event handlers for the section report form. Each control change writes into the shared settings
 * object, the cross-section list or the current page, and most of them then call RedrawDocument to
 * rebuild the preview. Page setup is split between margin entries, plot grid counters and gap
 * boxes, and picturePageSetup_Paint draws a small preview from these. Paging goes through
 * comboChainage, and each move sets currentPage before SetupPages and RedrawDocument run. Manual
 * scale edits are saved only on focus loss, and only after a TextChanged event has set the
 * scaleChanged flag.
 */
using PdfSharp.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Services;
using MigraDoc.DocumentObjectModel;
using BELMETO.Converters;

namespace BELRORO.Forms
{
	public partial class SectionReport : Form, ISetup
	{
		// ----------------------------------------------------------------------------
		// Header
		// ----------------------------------------------------------------------------
		#region Header

		private void buttonHeaderChange_Click(object sender, EventArgs e)
		{
			// Lets the user choose a header logo image. A chosen path is stored only if the file
			// exists; otherwise the logo path is cleared.
			OpenFileDialog openImageDialog = new OpenFileDialog();
			openImageDialog.Title = Program.Language["RF_0006"];
			if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
				openImageDialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
			// Each filter entry is a display label and a pattern separated by a bar. The last
			// entry lets any file be chosen, which is why the existence check below is the only
			// guard on the path.
			openImageDialog.Filter = "JPEG Files (*.jpg;) | *.jpg; | " +
									 "Bitmap Files (*.bmp;) | *.bmp; | " +
									 "PNG Files (*.png;) | *.png | " +
									 "TIF Files (*.tif;) | *.tif; | " +
									 "All Files (*.*;) | *.*;";
			if (openImageDialog.ShowDialog() == DialogResult.OK)
			{
				if (System.IO.File.Exists(openImageDialog.FileName))
				{
					settings.HeaderLogoPath = openImageDialog.FileName;
				}
				else
				{
					// A missing file gives a warning and clears the logo path, so the report never
					// keeps a path that pointed nowhere.
					BELMETOMessageBox.Show(Program.Language["MB_0039"], Program.Language["MB_0040"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
					settings.HeaderLogoPath = "";
				}
				// Runs after both outcomes so the preview shows the new logo or shows it removed.
				RedrawDocument();
			}
		}

		#endregion
		// ----------------------------------------------------------------------------
		// Changing Footers
		// ----------------------------------------------------------------------------
		#region Footer


		private void buttonChangeFooter_Click(object sender, EventArgs e)
		{
			// The dialog receives the view direction, origin, drawing number and settings. Only
			// DrawingNumber is read back here, and only when the user confirms.
			using (ReportFooterDialog reportFooterDialog = new ReportFooterDialog(viewDirection, originE, originN, drawingNumber, settings))
			{
				if (reportFooterDialog.ShowDialog() == DialogResult.OK)
				{
					this.drawingNumber = reportFooterDialog.DrawingNumber;
					RedrawDocument();
				}
			}
		}

		#endregion
		// ----------------------------------------------------------------------------
		// Color Picker
		// ----------------------------------------------------------------------------
		#region ColorPicker

		private void colorPicker_Click(object sender, EventArgs e)
		{
			// Shared click handler for the colour swatch picture boxes; sender is the swatch that
			// was clicked.
			PictureBox pictureToChange = sender as PictureBox;

			colorDialog.Color = pictureToChange.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				pictureToChange.BackColor = colorDialog.Color;
				// All four font colours are read again from their swatches, not only from the one
				// that was clicked. The other swatches keep their BackColor, so their fonts get
				// the same colour again, and the order of these lines does not matter.
				settings.StringFont.Color = MigraDoc.DocumentObjectModel.Color.FromRgb(colorString.BackColor.R, colorString.BackColor.G, colorString.BackColor.B);
				settings.ScaleFont.Color = MigraDoc.DocumentObjectModel.Color.FromRgb(colorScale.BackColor.R, colorScale.BackColor.G, colorScale.BackColor.B);
				settings.DataFont.Color = MigraDoc.DocumentObjectModel.Color.FromRgb(colorData.BackColor.R, colorData.BackColor.G, colorData.BackColor.B);
				settings.TitleBlockFont.Color = MigraDoc.DocumentObjectModel.Color.FromRgb(colorTitleBlock.BackColor.R, colorTitleBlock.BackColor.G, colorTitleBlock.BackColor.B);

				RedrawDocument();
			}
		}

		#endregion
		// ----------------------------------------------------------------------------
		// Radio Button Methods
		// ----------------------------------------------------------------------------
		#region RadioButtons

		#region Tunnel Columns

		private void radioShowBars_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires on the radio that loses its check as well as on the one that
			// gains it. The Checked guard means only the newly selected option writes
			// ShowReportType.
			if (radioShowBars.Checked)
			{
				// The column options group is hidden for bars and shown for both table modes
				// below.
				groupColumns.Visible = false;
				settings.ShowReportType = ShowReportType.ShowBars;
			}
		}
		private void radioShowTables_CheckedChanged(object sender, EventArgs e)
		{
			if (radioShowTables.Checked)
			{
				groupColumns.Visible = true;
				settings.ShowReportType = ShowReportType.ShowTables;
			}
		}

		private void radioNoTables_CheckedChanged(object sender, EventArgs e)
		{
			if (radioNoTables.Checked)
			{
				groupColumns.Visible = true;
				settings.ShowReportType = ShowReportType.NoTables;
			}
		}

		#endregion

		#endregion
		// ----------------------------------------------------------------------------
		// Setup
		// ----------------------------------------------------------------------------

		private void buttonPictureBox_Click(object sender, EventArgs e)
		{
			ReportPictureBoxVariables reportPictureBoxVariables;
			if (Program.ProjectController.CurrentProject != null)
			{
				// The project path and name are joined, and Path.GetFileName keeps only the part
				// after the last separator, which is the project name. The three remaining
				// arguments are fixed "N/A" values.
				reportPictureBoxVariables = new ReportPictureBoxVariables(PictureBoxNotes, PictureBoxNoteTypes, 
					Path.GetFileName(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name), "N/A", "N/A", "N/A");
			}
			else
			{
				// With no open project the name argument is an empty string, and the rest of the
				// call is the same.
				reportPictureBoxVariables = new ReportPictureBoxVariables(PictureBoxNotes, PictureBoxNoteTypes, "", "N/A", "N/A", "N/A");
			}
			// The dialog's Cancelled property decides whether its notes are taken, not the
			// DialogResult.
			reportPictureBoxVariables.ShowDialog();
			if (!reportPictureBoxVariables.Cancelled)
			{
				// Notes and note types are replaced together so that the two lists stay in step
				// with each other.
				this.PictureBoxNotes = reportPictureBoxVariables.Notes;
				this.PictureBoxNoteTypes = reportPictureBoxVariables.NoteTypes;
				RedrawDocument();
			}
		}
		private void checkShowFooter_CheckedChanged(object sender, EventArgs e)
		{
			// The header and footer toggles also change the page preview, because
			// picturePageSetup_Paint reads these checkboxes directly.
			settings.ShowFooter = checkShowFooter.Checked;
			RedrawDocument();
		}

		private void checkShowHeader_CheckedChanged(object sender, EventArgs e)
		{
			settings.ShowHeader = checkShowHeader.Checked;
			RedrawDocument();
		}

		private void comboReportType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The selected text is compared against the stored label strings. Any text that
			// matches none of them falls through to the plain section report.
			string cbItem = comboReportType.SelectedItem.ToString();
			if (cbItem == pointCloudSection)
			{
				// The setup method runs before ReportType is set, in every branch.
				SetupPointCloudSectionReport();
				settings.ReportType = ReportType.PointCloudSection;
			}
			else if (cbItem == pointCloudTunnelSection)
			{
				SetupPointCloudTunnelSectionReport();
				settings.ReportType = ReportType.PointCloudTunnelSection;
			}
			else if (cbItem == tunnelSection)
			{
				SetupTunnelSectionReport();
				settings.ReportType = ReportType.TunnelSection;
			}
			else
			{
				SetupSectionReport();
				settings.ReportType = ReportType.Section;
			}

		}

		private void numericPlotsAcross_ValueChanged(object sender, EventArgs e)
		{
			// Changing the grid size changes how many sections share a page. ResetScales and then
			// GetFirstScaleForPage run before the redraw, in that order.
			settings.PlotsAcross = (int)numericPlotsAcross.Value;
			ResetScales();
			GetFirstScaleForPage();
			RedrawDocument();
		}

		private void numericPlotsDown_ValueChanged(object sender, EventArgs e)
		{
			settings.PlotsDown = (int)numericPlotsDown.Value;
			ResetScales();
			GetFirstScaleForPage();
			RedrawDocument();
		}

		private void entryGapAcross_TextChanged(object sender, EventArgs e)
		{
			double value;
			// When parsing fails, TryParse sets value to 0 and the box is rewritten to "0". That
			// raises TextChanged again, which then parses cleanly and stores 0.
			if (!double.TryParse(entryGapAcross.Text, out value))
			{
				entryGapAcross.Text = value.ToString();
			}

			settings.GapAcross = value;
			// Invalidate repaints the page preview through picturePageSetup_Paint, and
			// RedrawDocument rebuilds the report.
			picturePageSetup.Invalidate();
			RedrawDocument();
		}

		private void entryGapDown_TextChanged(object sender, EventArgs e)
		{
			// TryParse always assigns its out parameter, so the starting 10.0 is overwritten. A
			// failed parse therefore leaves 0 and resets the box to "0".
			var value = 10.0;
			if (!double.TryParse(entryGapDown.Text, out value))
			{
				entryGapDown.Text = value.ToString();
			}

			settings.GapDown = value;
			picturePageSetup.Invalidate();
			RedrawDocument();
		}

		private void checkAlignmentAxis_CheckedChanged(object sender, EventArgs e)
		{
			// This toggle only stores the flag and does not redraw. The change appears at the next
			// RedrawDocument.
			settings.AlignmentAxisOnSection = checkAlignmentAxis.Checked;
		}

		private void checkShowPlan_CheckedChanged(object sender, EventArgs e)
		{
			// Like the alignment axis toggle, this only stores the flag and waits for the next
			// redraw.
			settings.ShowPlan = checkShowPlan.Checked;
		}

		private void checkShowResults_CheckedChanged(object sender, EventArgs e)
		{
			settings.ShowResults = checkShowResults.Checked;
			RedrawDocument();
		}

		#region Editing Margins

		private void comboMarginLeft_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Shows the stored left margin in the newly chosen unit. The XUnit value itself stays
			// unchanged, so switching units never changes the margin. Unit strings other than the
			// four listed leave the text as it was.
			string selected = comboMarginLeft.SelectedItem.ToString();
			switch (selected)
			{
				case "mm":
					entryMarginLeft.Text = settings.LeftMargin.Millimeter.ToString();
					break;
				case "cm":
					entryMarginLeft.Text = settings.LeftMargin.Centimeter.ToString();
					break;
				case "inch":
					entryMarginLeft.Text = settings.LeftMargin.Inch.ToString();
					break;
				case "points":
					entryMarginLeft.Text = settings.LeftMargin.Point.ToString();
					break;
			}
		}

		private void comboMarginTop_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same unit display as the left margin, applied to the top margin.
			string selected = comboMarginTop.SelectedItem.ToString();
			switch (selected)
			{
				case "mm":
					entryMarginTop.Text = settings.TopMargin.Millimeter.ToString();
					break;
				case "cm":
					entryMarginTop.Text = settings.TopMargin.Centimeter.ToString();
					break;
				case "inch":
					entryMarginTop.Text = settings.TopMargin.Inch.ToString();
					break;
				case "points":
					entryMarginTop.Text = settings.TopMargin.Point.ToString();
					break;
			}
		}

		private void comboMarginRight_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same unit display as the left margin, applied to the right margin.
			string selected = comboMarginRight.SelectedItem.ToString();
			switch (selected)
			{
				case "mm":
					entryMarginRight.Text = settings.RightMargin.Millimeter.ToString();
					break;
				case "cm":
					entryMarginRight.Text = settings.RightMargin.Centimeter.ToString();
					break;
				case "inch":
					entryMarginRight.Text = settings.RightMargin.Inch.ToString();
					break;
				case "points":
					entryMarginRight.Text = settings.RightMargin.Point.ToString();
					break;
			}
		}

		private void comboMarginBot_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same unit display as the left margin, applied to the bottom margin; the combo is
			// comboMarginBot.
			string selected = comboMarginBot.SelectedItem.ToString();
			switch (selected)
			{
				case "mm":
					entryMarginBottom.Text = settings.BottomMargin.Millimeter.ToString();
					break;
				case "cm":
					entryMarginBottom.Text = settings.BottomMargin.Centimeter.ToString();
					break;
				case "inch":
					entryMarginBottom.Text = settings.BottomMargin.Inch.ToString();
					break;
				case "points":
					entryMarginBottom.Text = settings.BottomMargin.Point.ToString();
					break;
			}
		}

		private void entryMarginLeft_Leave(object sender, EventArgs e)
		{
			// Commits the left margin when the box loses focus. The text is read in the unit
			// chosen in comboMarginLeft. For example, 2.5 with "cm" is stored as
			// XUnit.FromCentimeter(2.5).
			double result = 0.0;
			if (double.TryParse(entryMarginLeft.Text, out result))
			{
				// A negative value gives a warning and sends focus back to the box. Nothing is
				// stored and no redraw happens.
				if (result < 0)
				{
					BELMETOMessageBox.Show(Program.Language["MB_0080"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					entryMarginLeft.Focus();
					return;
				}

				// If the combo holds none of the four units, nothing is stored but the redraw
				// below still runs.
				switch (comboMarginLeft.SelectedItem.ToString())
				{
					case "mm":
						settings.LeftMargin = XUnit.FromMillimeter(result);
						break;
					case "cm":
						settings.LeftMargin = XUnit.FromCentimeter(result);
						break;
					case "inch":
						settings.LeftMargin = XUnit.FromInch(result);
						break;
					case "points":
						settings.LeftMargin = XUnit.FromPoint(result);
						break;
				}
				RedrawDocument();
			}
			else
			{
				// Text that is not a number gives a warning with the text filled into the
				// NotANumber message, and focus goes back to the box.
				BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryMarginLeft.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				entryMarginLeft.Focus();
			}
		}

		private void entryMarginRight_Leave(object sender, EventArgs e)
		{
			// Same parse, negative check and unit conversion as the left margin, using
			// comboMarginRight.
			double result = 0.0;
			if (double.TryParse(entryMarginRight.Text, out result))
			{
				if (result < 0)
				{
					BELMETOMessageBox.Show(Program.Language["MB_0080"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					entryMarginRight.Focus();
					return;
				}

				switch (comboMarginRight.SelectedItem.ToString())
				{
					case "mm":
						settings.RightMargin = XUnit.FromMillimeter(result);
						break;
					case "cm":
						settings.RightMargin = XUnit.FromCentimeter(result);
						break;
					case "inch":
						settings.RightMargin = XUnit.FromInch(result);
						break;
					case "points":
						settings.RightMargin = XUnit.FromPoint(result);
						break;
				}
				RedrawDocument();
			}
			else
			{
				BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryMarginRight.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				entryMarginRight.Focus();
			}
		}

		private void entryMarginTop_Leave(object sender, EventArgs e)
		{
			// Same parse, negative check and unit conversion as the left margin, using
			// comboMarginTop.
			double result = 0.0;
			if (double.TryParse(entryMarginTop.Text, out result))
			{
				if (result < 0)
				{
					BELMETOMessageBox.Show(Program.Language["MB_0080"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					entryMarginTop.Focus();
					return;
				}

				switch (comboMarginTop.SelectedItem.ToString())
				{
					case "mm":
						settings.TopMargin = XUnit.FromMillimeter(result);
						break;
					case "cm":
						settings.TopMargin = XUnit.FromCentimeter(result);
						break;
					case "inch":
						settings.TopMargin = XUnit.FromInch(result);
						break;
					case "points":
						settings.TopMargin = XUnit.FromPoint(result);
						break;
				}
				RedrawDocument();
			}
			else
			{
				BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryMarginTop.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				entryMarginTop.Focus();
			}
		}

		private void entryMarginBottom_Leave(object sender, EventArgs e)
		{
			// Same parse, negative check and unit conversion as the left margin. The unit comes
			// from comboMarginBot.
			double result = 0.0;
			if (double.TryParse(entryMarginBottom.Text, out result))
			{
				if (result < 0)
				{
					BELMETOMessageBox.Show(Program.Language["MB_0080"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					entryMarginBottom.Focus();
					return;
				}

				switch (comboMarginBot.SelectedItem.ToString())
				{
					case "mm":
						settings.BottomMargin = XUnit.FromMillimeter(result);
						break;
					case "cm":
						settings.BottomMargin = XUnit.FromCentimeter(result);
						break;
					case "inch":
						settings.BottomMargin = XUnit.FromInch(result);
						break;
					case "points":
						settings.BottomMargin = XUnit.FromPoint(result);
						break;
				}
				RedrawDocument();
			}
			else
			{
				BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryMarginBottom.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				entryMarginBottom.Focus();
			}
		}



		#endregion

		private void picturePageSetup_Paint(object sender, PaintEventArgs e)
		{
			// This local shadows the settings field. It holds the paper size from the paper combo,
			// which is why the margins below are read through this.settings.
			var settings = PdfSharp.PageSizeConverter.ToSize(
				GetSizeFromString(comboPaperSize.SelectedItem.ToString()));

			double imageXLength = 0f;
			double imageYLength = 0f;
			// Landscape swaps width and height so that the preview has the page's real
			// orientation.
			if (radioLandscape.Checked)
			{
				imageXLength = settings.Height;
				imageYLength = settings.Width;
			}
			else
			{
				imageXLength = settings.Width;
				imageYLength = settings.Height;

			}
			double width = 0;
			double height = 0;
			double ratio = 1;
			// The longer side is scaled to 143 pixels, and ratio is page units per pixel. For
			// example, a 600 by 800 page gives height 143, ratio 800/143 ≈ 5.59 and width 600/5.59
			// ≈ 107.
			if (imageXLength > imageYLength)
			{
				width = 143;
				ratio = imageXLength / width;
				height = imageYLength / ratio;
			}
			else
			{
				height = 143;
				ratio = imageYLength / height;
				width = imageXLength / ratio;
			}

			// The picture box is resized to the scaled page inside its own Paint handler, so its
			// shape follows the paper size and orientation.
			picturePageSetup.ClientSize = new System.Drawing.Size((int)width, (int)height);

			Graphics g = Graphics.FromHwnd(picturePageSetup.Handle);

			Pen p = new Pen(System.Drawing.Color.Black, .5f);
			g.Clear(System.Drawing.Color.White);

			// The margins in points are divided by ratio to get pixels. The rectangle is the page
			// less its left and right margins, and less its top and bottom margins.
			double rectWidth = width - (this.settings.LeftMargin.Point / ratio + (this.settings.RightMargin.Point / ratio));
			double rectHeight = height - (this.settings.TopMargin.Point / ratio + (this.settings.BottomMargin.Point / ratio));

			g.DrawRectangle(p,
				new Rectangle((int)((double)this.settings.LeftMargin / ratio),
				(int)((double)this.settings.TopMargin / ratio),
					(int)rectWidth, (int)rectHeight));

			// The header line sits headerHeight below the top margin. The footer line sits
			// footerHeight above the bottom margin, both scaled by ratio.
			PointF topLeft = new PointF((float)(this.settings.LeftMargin.Point / ratio), (float)((double)this.settings.TopMargin / ratio + this.headerHeight.Point / ratio));
			PointF botRight = new PointF((float)(this.settings.LeftMargin.Point / ratio + rectWidth), (float)(this.settings.TopMargin.Point / ratio + rectHeight - (double)footerHeight / ratio));

			// The header and footer lines come from the checkboxes, not from settings. The two are
			// kept in step by the checkbox handlers above.
			if (checkShowHeader.Checked)
			{
				g.DrawLine(p, topLeft, new PointF(botRight.X, topLeft.Y));
			}
			if (checkShowFooter.Checked)
				g.DrawLine(p, new PointF(topLeft.X, botRight.Y), botRight);

			// The plot grid is drawn only when there is more than one plot in either direction.
			if (numericPlotsAcross.Value != 1 ||
				numericPlotsDown.Value != 1)
			{
				// The plot grid fills only the area between the header and footer lines.
				rectWidth = botRight.X - topLeft.X;
				rectHeight = botRight.Y - topLeft.Y;

				//Draw plots across and plots down.
				XUnit gapAcross = XUnit.FromMillimeter(
					Convert.ToDouble(entryGapAcross.Text) / ratio);
				XUnit gapDown = XUnit.FromMillimeter(
					Convert.ToDouble(entryGapDown.Text) / ratio);

				// With n plots there are n + 1 gaps, one before each plot and one after the last.
				// For example, a width of 100, 2 plots and a gap of 5 give (100 - 3 × 5) / 2 =
				// 42.5.
				double plotWidth = (rectWidth - ((double)numericPlotsAcross.Value + 1) * (double)gapAcross) / (double)numericPlotsAcross.Value;
				double plotHeight = (rectHeight - ((double)numericPlotsDown.Value + 1) * (double)gapDown) / (double)numericPlotsDown.Value;

				for (int i = 0; i < (int)numericPlotsAcross.Value; ++i)
				{
					for (int j = 0; j < (int)numericPlotsDown.Value; ++j)
					{
						// Plot i starts after i + 1 gaps and i plot widths. In the example above,
						// plot 1 starts at 2 × 5 + 42.5 = 52.5 from the left edge.
						PointF subTopLeft = new PointF(
							(float)(topLeft.X + ((i + 1) * gapAcross.Point) + (i * plotWidth)),
							(float)(topLeft.Y + ((j + 1) * gapDown.Point) + (j * plotHeight)));

						PointF subBotRight = new PointF((float)(subTopLeft.X + plotWidth), (float)(subTopLeft.Y + plotHeight));
						PointF subTopRight = new PointF(subBotRight.X, subTopLeft.Y);
						PointF subBotLeft = new PointF(subTopLeft.X, subBotRight.Y);


						// Each plot cell is drawn as four lines around its corners.
						g.DrawLine(p, subTopLeft, subTopRight);
						g.DrawLine(p, subTopRight, subBotRight);
						g.DrawLine(p, subBotRight, subBotLeft);
						g.DrawLine(p, subBotLeft, subTopLeft);
					}
				}
			}
		}

		private void setHeaderImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeHeader();
		}

		private void setFooterImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeFooter();
		}

		private void clearHeaderImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// An empty path removes the header logo; the footer handler below does the same for
			// the footer logo.
			this.settings.HeaderLogoPath = "";
			RedrawDocument();
		}

		private void clearFooterImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.settings.FooterLogoPath = "";
			RedrawDocument();
		}

		private void buttonPrevPage_Click(object sender, EventArgs e)
		{
			// Steps the chainage combo back one entry. Setting SelectedIndex raises
			// comboChainage_SelectedIndexChanged, which moves the page and redraws. At the first
			// entry the index would be -1, so nothing happens.
			int index = comboChainage.SelectedIndex - 1;
			if (index >= comboChainage.Items.Count || index < 0)
				return;
			comboChainage.SelectedIndex = index;
		}

		private void buttonNextPage_Click(object sender, EventArgs e)
		{
			// Steps forward one entry; past the last entry nothing happens.
			int index = comboChainage.SelectedIndex + 1;
			if (index >= comboChainage.Items.Count || index < 0)
				return;
			comboChainage.SelectedIndex = index;
		}

		// Manual Scale Entries

		private void entryVScale_Leave(object sender, EventArgs e)
		{
			// scaleChanged is set only by the TextChanged handlers. This means leaving the box
			// without typing does not overwrite the section scales.
			if (!scaleChanged)
				return;

			// The flag is cleared before parsing, so after invalid text the next leave does
			// nothing until the text is edited again.
			scaleChanged = false;

			double scale = 0;
			if (!double.TryParse(entryVScale.Text, out scale))
			{
				BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryVScale.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				entryVScale.Focus();
				return;
			}
			// Only the sections on the current page are changed. With a 2 × 2 grid and page 3, the
			// start is 4 × 2 = 8 and the end is min(count, 12).
			int startIndex = (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value * (this.currentPage - 1);
			int end = Math.Min(this.crossSections.Count, (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value + startIndex);
			for (int i = startIndex; i < end; ++i)
			{
				// Only the current vertical scale is set here. ScaleY stays as it was.
				this.crossSections[i].CurScaleY = scale;
			}

			RedrawDocument();
		}

		private void entryHScale_Leave(object sender, EventArgs e)
		{
			if (!scaleChanged)
				return;

			scaleChanged = false;

			double scale = 0;
			// Same flow as the vertical scale, but it writes CurScaleX.
			if (!double.TryParse(entryHScale.Text, out scale))
			{
				BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryHScale.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				entryHScale.Focus();
				return;
			}

			int startIndex = (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value * (this.currentPage - 1);
			int end = Math.Min(this.crossSections.Count, (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value + startIndex);
			for (int i = startIndex; i < end; ++i)
			{
				this.crossSections[i].CurScaleX = scale;
			}

			RedrawDocument();
		}

		private void scaleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// After the setup dialog is confirmed, every section's base and current scales are
			// recomputed from its bounds by settings.GetScaleForSection. This discards any manual
			// per-page scale edits.
			var sectSettings = new SectionReportSetup(this.settings);
			if (sectSettings.ShowDialog() == DialogResult.OK)
			{
				foreach (var section in crossSections)
				{
					double scaleX = 0, scaleY = 0;
					this.settings.GetScaleForSection(section.SectionBounds, ref scaleX, ref scaleY);
					section.ScaleX = scaleX;
					section.ScaleY = scaleY;
					section.CurScaleX = scaleX;
					section.CurScaleY = scaleY;
				}
				// In scale mode 1 every section gets the largest X scale and the largest Y scale
				// found across all sections. Each axis takes its own maximum.
				if (this.settings.ScaleMode == 1)
				{
					double maxX = double.MinValue, maxY = double.MinValue;
					foreach (var section in this.crossSections)
					{
						if (section.ScaleX > maxX)
							maxX = section.ScaleX;
						if (section.ScaleY > maxY)
							maxY = section.ScaleY;
					}
					for (int i = 0; i < crossSections.Count; ++i)
					{
						var section = crossSections[i];
						section.ScaleX = maxX;
						section.ScaleY = maxY;
						section.CurScaleX = maxX;
						section.CurScaleY = maxY;
					}
				}
				RedrawDocument();
			}
		}

		private void entryHScale_TextChanged(object sender, EventArgs e)
		{
			scaleChanged = true;
		}

		private void entryVScale_TextChanged(object sender, EventArgs e)
		{
			scaleChanged = true;
		}

		private void comboChainage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboChainage.SelectedIndex == -1)
				return;

			if (listBoxChainages.Items.Contains(comboChainage.SelectedItem))
			{
				int index = listBoxChainages.Items.IndexOf(comboChainage.SelectedItem);
				// Converts the item's list position into a 1-based page. For example, index 5 with
				// a 2 × 2 grid gives floor(5 / 4) + 1 = 2.
				this.currentPage = (int)System.Math.Floor((double)index / ((double)numericPlotsAcross.Value * (double)numericPlotsDown.Value)) + 1;
				SetupPages();
				RedrawDocument();
			}
			else
			{
				// A chainage that is not in listBoxChainages sets currentPage to -1 before
				// SetupPages runs.
				this.currentPage = -1;
				SetupPages();
				RedrawDocument();
			}
		}

		private void listBoxLayers_SelectedIndexChanged(object sender, EventArgs e)
		{
			RedrawDocument();
		}

		private void checkBoxShowClearances_Click(object sender, EventArgs e)
		{
			// This is a Click handler, not CheckedChanged, so the value is read after the click
			// has toggled the box.
			settings.ShowClearances = checkBoxShowClearances.Checked;
			RedrawDocument();
		}

		private void radioBestFitPoints_CheckedChanged(object sender, EventArgs e)
		{
			if (radioBestFitPoints.Checked)
			{
				// Stores the matrix best-fit choice in the application-wide tunnel settings. It
				// then recomputes the best fit, fitted shapes, section data and results for every
				// section, in that order.
				ApplicationSettings.Tunnel.BestFitMethod = (int)BestFitEquationType.Matrix;
				if (crossSections.Count > 0)
				{
					foreach (var crossSection in crossSections)
					{
						crossSection.CalculateBestFit(ApplicationSettings.Tunnel, true, (int)BestFitEquationType.Matrix);
						crossSection.CalculateFittedShapes(Program.FileController.CurrentAlignment, sourceGeometry.ShapeControl, ApplicationSettings.Tunnel);
						SectionView.CalculateSectionData(crossSection, -1);
						SectionView.CalculateSectionResults(crossSection, (int)BestFitEquationType.Matrix);
					}

					this.resultsList.Clear();
					// Each entry pairs display text (Item1) with a reference name (Item2). The
					// reference name is matched against settings.SelectedReportResults to restore
					// which results are selected.
					this.resultsList = new List<(string language, string refName)>()
					{
						SectionView.MinClearance,
						SectionView.MaxClearance,
						SectionView.BestFitDX,
						SectionView.BestFitDY,
						SectionView.BestFitE,
						SectionView.BestFitN,
						SectionView.BestFitL,

						SectionView.MinClearanceAfterShift,
						SectionView.MaxClearanceAfterShift,
						SectionView.Overbreak,
						SectionView.Underbreak,
						SectionView.AlignmentE,
						SectionView.AlignmentN,
						SectionView.AlignmentL,
					};

					// The handler is detached while the list is cleared and filled, so Clear and
					// each SetSelected call do not trigger it. It is attached again afterwards.
					listBoxResults.SelectedIndexChanged -= listBoxResults_SelectedIndexChanged;
					listBoxResults.Items.Clear();
					for (int i = 0; i < resultsList.Count; i++)
					{
						listBoxResults.Items.Add(resultsList[i].Item1);
						listBoxResults.SetSelected(i, settings.SelectedReportResults.Contains(resultsList[i].Item2));
					}
					listBoxResults.SelectedIndexChanged += listBoxResults_SelectedIndexChanged;
					// The layers are set up from the first section, or from null if there is none,
					// before the redraw.
					SetupTunnelLayers(crossSections.FirstOrDefault());
					RedrawDocument();
				}
			}
		}

		private void radioBestFitCircle_CheckedChanged(object sender, EventArgs e)
		{
			if (radioBestFitCircle.Checked)
			{
				// Same flow as the matrix fit, but it uses the circle fit and the circle results
				// list.
				ApplicationSettings.Tunnel.BestFitMethod = (int)BestFitEquationType.Circle;
				if (crossSections.Count > 0)
				{
					foreach (var crossSection in crossSections)
					{
						crossSection.CalculateBestFit(ApplicationSettings.Tunnel, true, (int)BestFitEquationType.Circle);
						crossSection.CalculateFittedShapes(Program.FileController.CurrentAlignment, sourceGeometry.ShapeControl, ApplicationSettings.Tunnel);
						SectionView.CalculateSectionData(crossSection, -1);
						SectionView.CalculateSectionResults(crossSection, (int)BestFitEquationType.Circle);
					}

					this.resultsList.Clear();
					this.resultsList = new List<(string language, string refName)>()
					{
						// The circle list adds circle centre, radius, axis offsets, tunnel centre
						// and cant entries that the matrix list does not have.
						SectionView.MinClearance,
						SectionView.MaxClearance,
						SectionView.CircleFitCentreX,
						SectionView.CircleFitCentreY,
						SectionView.Radius,
						SectionView.CircleFitE,
						SectionView.CircleFitN,
						SectionView.CircleFitL,

						SectionView.MinClearanceAfterShift,
						SectionView.MaxClearanceAfterShift,
						SectionView.Overbreak,
						SectionView.Underbreak,
						SectionView.AlignmentE,
						SectionView.AlignmentN,
						SectionView.AlignmentL,

						SectionView.CircleFitAxisOffsetX,
						SectionView.CircleFitAxisOffsetY,
						SectionView.TunnelCentreE,
						SectionView.TunnelCentreN,
						SectionView.TunnelCentreL,
						SectionView.Cant,
					};

					// The handler is detached and reattached the same way as in the matrix branch,
					// so the fill does not raise selection events.
					listBoxResults.SelectedIndexChanged -= listBoxResults_SelectedIndexChanged;
					listBoxResults.Items.Clear();
					for (int i = 0; i < resultsList.Count; i++)
					{
						listBoxResults.Items.Add(resultsList[i].Item1);
						listBoxResults.SetSelected(i, settings.SelectedReportResults.Contains(resultsList[i].Item2));
					}
					listBoxResults.SelectedIndexChanged += listBoxResults_SelectedIndexChanged;
					SetupTunnelLayers(crossSections.FirstOrDefault());
					RedrawDocument();
				}
			}
		}
	}
}
