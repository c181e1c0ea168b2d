/*
 * Lays out and outputs the section report: a bordered title-block footer table, page counting over
 * the plot grid, a plot-area box around a section, and output to PDF or a printer. Both output
 * paths walk pages by setting the shared currentPage field from 1 to maxPage. Each page is drawn
 * by the draw method that matches the selected report type. The footer and both output paths read
 * the form's controls and the settings object, and the output paths put currentPage back when they
 * finish.
 */
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.Drawing.Drawing2D;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using MigraDoc.DocumentObjectModel.Shapes;
using BELMETO;
using BELRORO.Settings;
using System.IO;
using BELMETO.Models;
using System;
using BELRORO.Services;
using System.Diagnostics;

namespace BELRORO.Forms
{
	public partial class SectionReport: Form, ISetup
	{
        /// <summary>
        /// Builds a footer with four columns of 50%, 7.5%, 17.5% and 25% of width (for 200 wide:
        /// 100, 15, 35, 50) and five rows: one of height/16, then four of height/80.
        /// </summary>
        private Table CreateFooterForReport(Unit width, Unit height) {
			Table footerTable = new Table();
			footerTable.Borders.Visible = true;
			footerTable.Borders.Width = 0.5;

			footerTable.AddColumn().Width = 0.50*width;
			footerTable.AddColumn().Width = 0.3*(0.25*width);
			footerTable.AddColumn().Width = 0.7*(0.25*width);
			footerTable.AddColumn().Width = 0.25*width;
			footerTable.AddRow().Height = height / 16;
			footerTable.AddRow().Height = height / 80;
			footerTable.AddRow().Height = height / 80;
			footerTable.AddRow().Height = height / 80;
			footerTable.AddRow().Height = height / 80;
			// Cell [0][0] spans all five rows for notes, and [0][1] spans columns 1–2 for the
			// project logo. Cells [1][1] and [1][2] each span rows 1–4; column 3 keeps one cell
			// per row.
			footerTable.Rows[0][0].MergeDown = 4;
			footerTable.Rows[0][1].MergeRight = 1;
			footerTable.Rows[1][1].MergeDown = 3;
			footerTable.Rows[1][2].MergeDown = 3;
			
			string companyLogo = "";
			// Falls back to the embedded placeholder bitmap, converted to a string, when the
			// configured logo file does not exist.
			if(!File.Exists(settings.FooterLogoPath))
				companyLogo = GetByteStringFromBitmap(Properties.Resources.LogoPlaceholder);
			else
				companyLogo = settings.FooterLogoPath;
			//Project Logo
			footerTable.Rows[0][1].Format.Alignment = ParagraphAlignment.Center;
			footerTable.Rows[0][1].VerticalAlignment = VerticalAlignment.Center;
			MigraDoc.DocumentObjectModel.Shapes.Image cLogo = footerTable.Rows[0][1].AddParagraph().AddImage(companyLogo);
			// The logo is sized to 80% of the first row's height, with aspect ratio locked so the
			// width follows.
			cLogo.Height = footerTable.Rows[0].Height * (0.8);
			cLogo.LockAspectRatio = true;
			cLogo.WrapFormat = new MigraDoc.DocumentObjectModel.Shapes.WrapFormat() {
				DistanceTop = 0,
				DistanceBottom = 0,
				DistanceLeft = 0,
				DistanceRight = 0
			};
			//Software logo
			footerTable.Rows[1][1].Format.Alignment = ParagraphAlignment.Center;
			footerTable.Rows[1][1].VerticalAlignment = VerticalAlignment.Center;
			cLogo = footerTable.Rows[1][1].AddParagraph().AddImage(GetByteStringFromBitmap(Properties.Resources.NRGLogo));
			// The available height is four times row 1, because the cell spans the four small
			// rows, and the width is the cell's column width.
			SetImageSize(footerTable.Rows[1].Height * 4, footerTable.Rows[1][1].Column.Width, Properties.Resources.NRGLogo.Height, Properties.Resources.NRGLogo.Width, ref cLogo);
			cLogo.WrapFormat = new MigraDoc.DocumentObjectModel.Shapes.WrapFormat() {
				DistanceTop = 0,
				DistanceBottom = 0,
				DistanceLeft = 0,
				DistanceRight = 0
			};
			//Website
			footerTable.Rows[1][2].Format.Alignment = ParagraphAlignment.Center;
			footerTable.Rows[1][2].VerticalAlignment = VerticalAlignment.Center;
			Paragraph contactParagraph = footerTable.Rows[1][2].AddParagraph();
			contactParagraph.Format = new ParagraphFormat() {
				Font = new MigraDoc.DocumentObjectModel.Font("Arial", 4) {
					Color = settings.TitleBlockFont.Color
				}
			};
			contactParagraph.AddText("Surveying and Engineering Software");
			contactParagraph.AddLineBreak();
			contactParagraph.AddText("www.fieldsoftware.example");
			//Notes
			contactParagraph = footerTable.Rows[0][0].AddParagraph();
			// Strips the "[FontFamily: Name=" wrapper and closing bracket from the stored name so
			// only the family name reaches MigraDoc.
			contactParagraph.Format.Font = new MigraDoc.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) {
				Color = settings.TitleBlockFont.Color,
				Bold = settings.TitleBlockFont.Bold,
				Italic = settings.TitleBlockFont.Italic
			};
		// Every cell and its format are built whether or not the title block is checked, so the
		// grid keeps its shape and only the text is left out. Empty notes are skipped, and each
		// kept note goes on its own tab-indented line.
		if(checkTitleBlock.Checked) {
			contactParagraph.AddText("Notes: ");
				foreach(string note in settings.Notes) {
					if(note != "") {
						contactParagraph.AddTab();
						contactParagraph.AddText(note);
						contactParagraph.AddLineBreak();
					}
				}
			}
			//Drawing details
			footerTable.Rows[0][3].Format.Alignment = ParagraphAlignment.Left;
			footerTable.Rows[0][3].VerticalAlignment = VerticalAlignment.Top;
			contactParagraph = footerTable.Rows[0][3].AddParagraph();
			contactParagraph.Format.Font = new MigraDoc.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) {
				Color = settings.TitleBlockFont.Color,
				Bold = settings.TitleBlockFont.Bold,
				Italic = settings.TitleBlockFont.Italic
			};
			if(Program.ProjectController.CurrentProject != null && checkTitleBlock.Checked) {
				// GetFileName returns the segment after the last separator, so this normally
				// prints just the project name.
				contactParagraph.AddText("Project: " + (Path.GetFileName(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name)));
				contactParagraph.AddLineBreak();
			}
		if(checkTitleBlock.Checked) {
			contactParagraph.AddText("Title:");
			contactParagraph.AddTab();
			contactParagraph.AddText(settings.Title1);
			contactParagraph.AddLineBreak();
			contactParagraph.AddTab();
			contactParagraph.AddText(settings.Title2);
			contactParagraph.AddLineBreak();
			contactParagraph.AddTab();
			contactParagraph.AddText(settings.Title3);
		}
			footerTable.Rows[1][3].Format.Alignment = ParagraphAlignment.Left;
			footerTable.Rows[1][3].VerticalAlignment = VerticalAlignment.Center;
			contactParagraph = footerTable.Rows[1][3].AddParagraph();
			contactParagraph.Format = new ParagraphFormat() {
				Font = new MigraDoc.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) {
					Color = settings.TitleBlockFont.Color,
					Bold = settings.TitleBlockFont.Bold,
					Italic = settings.TitleBlockFont.Italic
				}
			};
		if(checkTitleBlock.Checked)
			contactParagraph.AddText("Date:   " + DateTime.Now.ToShortDateString());

		footerTable.Rows[2][3].Format.Alignment = ParagraphAlignment.Left;
		footerTable.Rows[2][3].VerticalAlignment = VerticalAlignment.Center;
		contactParagraph = footerTable.Rows[2][3].AddParagraph();
		contactParagraph.Format = new ParagraphFormat() {
			Font = new MigraDoc.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) {
				Color = settings.TitleBlockFont.Color,
				Bold = settings.TitleBlockFont.Bold,
				Italic = settings.TitleBlockFont.Italic
			}
		};
		if(checkTitleBlock.Checked)
			contactParagraph.AddText("Hz: 1:" + entryHScale.Text + ".  V: 1:" + entryVScale.Text + ".");
		
		footerTable.Rows[3][3].Format.Alignment = ParagraphAlignment.Left;
		footerTable.Rows[3][3].VerticalAlignment = VerticalAlignment.Center;
		contactParagraph = footerTable.Rows[3][3].AddParagraph();
		contactParagraph.Format = new ParagraphFormat() {
			Font = new MigraDoc.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) {
				Color = settings.TitleBlockFont.Color,
				Bold = settings.TitleBlockFont.Bold,
				Italic = settings.TitleBlockFont.Italic
			}
		};
		if(checkTitleBlock.Checked)
			contactParagraph.AddText("Operator:   belmeto");
		
		footerTable.Rows[4][3].Format.Alignment = ParagraphAlignment.Left;
		footerTable.Rows[4][3].VerticalAlignment = VerticalAlignment.Center;
		contactParagraph = footerTable.Rows[4][3].AddParagraph();
		contactParagraph.Format = new ParagraphFormat() {
			Font = new MigraDoc.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) {
				Color = settings.TitleBlockFont.Color,
				Bold = settings.TitleBlockFont.Bold,
				Italic = settings.TitleBlockFont.Italic
			}
		};
		if(checkTitleBlock.Checked)
			contactParagraph.AddText("Drawing No. " + drawingNumber);
			return footerTable;
		}

		/// <summary>
		/// Pages are the ceiling of items over grid cells: 3 across by 2 down gives 6 cells, so 13
		/// sections give ceil(13/6) = 3 pages. The chainage combo count is used when the chainage
		/// list has entries, otherwise the cross-section count.
		/// </summary>
		private void CalcNumberOfPointCloudSectionPages() {
			double cells = ((double)numericPlotsAcross.Value * (double)numericPlotsDown.Value);

			if(this.listBoxChainages.Items.Count <= 0)
				maxPage = (int)Math.Ceiling((double)crossSections.Count / cells);
			else
				maxPage = (int)Math.Ceiling((double)this.comboChainage.Items.Count / cells);

			// Clamps the current page to the new count, then enables Next and Previous only when
			// there is a page in that direction.
			if(currentPage > maxPage)
				currentPage = maxPage;

			if(currentPage == maxPage)
				buttonNextPage.Enabled = false;
			else
				buttonNextPage.Enabled = true;

			if(currentPage == 1)
				buttonPrevPage.Enabled = false;
			else
				buttonPrevPage.Enabled = true;
		}

		/// <summary>
		/// Returns a box of PlotWidth*scaleX by PlotHeight*scaleY centred on the section's centre.
		/// For example, width 200, scale 0.5 and centre X 50 give X from 0 to 100. Both corners use
		/// the section's maximum Z.
		/// </summary>
		private Bounds GetScaledBounds(double scaleX, double scaleY, Bounds sectionBounds) {
			double halfPlotWidth = settings.PlotWidth * scaleX;
			double halfPlotHeight = settings.PlotHeight * scaleY;
			Point3D center = sectionBounds.Center;
			double centerX = center.X;
			double centerY = center.Y;

			//calculate Cloud bounds with scale
			CloudPoint lowerLeft = new CloudPoint(centerX - halfPlotWidth/2.0, centerY - halfPlotHeight/2.0, sectionBounds.Max.Z);
			CloudPoint upperRight = new CloudPoint(centerX + halfPlotWidth/2.0, centerY + halfPlotHeight/2.0, sectionBounds.Max.Z);

			//offset from center for rightside/leftside
			if(settings.SectionDrawingMode == SectionDrawingModeEnum.LeftAndRight) {
				lowerLeft.X += settings.CenterOffset;
				upperRight.X += settings.CenterOffset;
			}

			// Feeding both corners to a fresh Bounds makes it take min and max from exactly these
			// two points.
			Bounds scaledSectionBounds = new Bounds();
			scaledSectionBounds.Update(lowerLeft.X, lowerLeft.Y, lowerLeft.Z);
			scaledSectionBounds.Update(upperRight.X, upperRight.Y, upperRight.Z);

			return scaledSectionBounds;
		}

		private void SaveAsPDF() {
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			if(Program.ProjectController.CurrentProject != null) saveFileDialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
			saveFileDialog.Filter = "PDF (*.pdf;) | *.pdf;";
			//save file name
			if(saveFileDialog.ShowDialog() == DialogResult.OK) {
				//get original page to reset in case of error
				int originalPage = currentPage;
				try {
					this.Cursor = Cursors.WaitCursor;
					//create PDF
					PdfDocument pdfDocument = new PdfDocument(saveFileDialog.FileName);
					// Setting currentPage before each draw is what makes the draw method render
					// page i. Every page gets the paper size and orientation chosen in the form.
					for(int i = 1; i <= maxPage; i++) {
						//add page and settings
						PdfPage page = pdfDocument.AddPage();
						page.Size = GetSizeFromString(comboPaperSize.SelectedItem.ToString());
						page.Orientation = GetPageOrientation();

						XGraphics graph = XGraphics.FromPdfPage(page);
						currentPage = i;
						//Generate cross section document for all pages
						if(comboReportType.SelectedItem.ToString() == pointCloudSection)
							DrawPointCloudSectionDocument(graph);
						else if(comboReportType.SelectedItem.ToString() == pointCloudTunnelSection)
							DrawPointCloudTunnelSectionDocument(graph);
						else if(comboReportType.SelectedItem.ToString() == tunnelSection)
							DrawTunnelSectionDocument(graph);
						else
							DrawSectionDocument(graph);
					}

					// Close finishes the document that was created on the chosen file name.
					pdfDocument.Close();
					this.Cursor = Cursors.Default;

					if(BELMETOMessageBox.Show(Program.Language["MB_0086"], Program.Language.Success, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
						try { Views.ViewContainer.OpenFolder(saveFileDialog.FileName); } catch(System.ComponentModel.Win32Exception) { }
				} catch(Exception ex) {
					this.Cursor = Cursors.Default;
					BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
					BELMETOMessageBox.Show(Program.Language["MB_0087"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				//reset page
				currentPage = originalPage;
			}
		}

		private void PrintToPrinter() {
			int originalPage = currentPage;
			// Printing always starts at page 1; PrintPageEvent moves currentPage forward during
			// Print, and the saved page is restored afterwards.
			currentPage = 1;
			try {
				PrintDocument printDocument = new PrintDocument();
				printDocument.PrinterSettings.PrinterName = comboPrinters.SelectedItem.ToString();
				printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
				printDocument.PrinterSettings.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
				// The names are crossed on purpose: width holds the paper height and height the
				// paper width. So portrait rebuilds the original width-by-height size and
				// landscape swaps the two.
				int width = printDocument.DefaultPageSettings.PaperSize.Height;
				int height = printDocument.DefaultPageSettings.PaperSize.Width;
				//potrait
				if(radioPortrait.Checked) {
					printDocument.PrinterSettings.DefaultPageSettings.Landscape = false;
					printDocument.DefaultPageSettings.Landscape = false;
					printDocument.PrinterSettings.DefaultPageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Custom", height, width);
				}
				//landscape
				else {
					printDocument.PrinterSettings.DefaultPageSettings.Landscape = true;
					printDocument.DefaultPageSettings.Landscape = true;
					printDocument.PrinterSettings.DefaultPageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Custom", width, height);
				}

				//assign event and print
				printDocument.PrintPage += new PrintPageEventHandler(PrintPageEvent);
				// Print raises PrintPage once per page until HasMorePages is false.
				printDocument.Print();
			} catch(Exception e) {
				BELMETOMessageBox.Show(e.Message, Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			currentPage = originalPage;
		}

		private void PrintPageEvent(object sender, PrintPageEventArgs e) {
			//create PDF graphic
			XGraphics graph = XGraphics.FromGraphics(e.Graphics, new XSize(e.PageBounds.Width / 100.0 * 72.0, e.PageBounds.Height / 100.0 * 72.0));
			// 1.3888888 is about 100/72, the reverse of the ratio used for the XSize above.
			float printerConstant = 1.3888888f;
			e.Graphics.ScaleTransform(printerConstant, printerConstant);
			//Generate cross section document for all pages
			if(comboReportType.SelectedItem.ToString() == pointCloudSection)
				DrawPointCloudSectionDocument(graph);
			else if(comboReportType.SelectedItem.ToString() == pointCloudTunnelSection)
				DrawPointCloudTunnelSectionDocument(graph);
			else if(comboReportType.SelectedItem.ToString() == tunnelSection)
				DrawTunnelSectionDocument(graph);
			else
				DrawSectionDocument(graph);
			
			
			//check if mor pages processed
			if(currentPage >= maxPage) e.HasMorePages = false;
			else {
				//increment and continue
				currentPage++;
				e.HasMorePages = true;
			}
		}

		/// <summary>
		/// Releases the designer's component container, then lets the base Form dispose itself.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
