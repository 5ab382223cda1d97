/*
 * Builds an .xls template with NPOI in the temp folder and fills a two-group report from it
 * through the XlsReport control hosted in a form. It then renders the control to a bitmap and
 * finds coloured pixels to check where the preview draws cells, borders, merged text, a shape and
 * headers. In most tests Template and Report run first, then Out.PreView; Image captures the
 * control and Box reduces a colour test to a bounding rectangle. Positions are measured from the
 * white paper rectangle, so where the page sits in the control does not matter. The tests also
 * cover page numbering and clamping, zoom scaling and fit modes, the separate preview window's
 * controls, and previewing before any page exists.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Xunit;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;

namespace XlsReport.Tests
{
	// Preview through the control: in-control and window preview, paging, zoom.
	public class ViewTests
	{
		// Template: 1 inch margins, rows 40 px high, B3 red with a thick box, A5:D5 merged, a green oval over E1:F3,
		// "&P/&N" header; "Breaks" has three printed pages (rows 0-1, 2-3, 4-5) with a blue fill on the second.
		static string Template()
		{
			HSSFWorkbook wb = new HSSFWorkbook();
			ISheet sh = wb.CreateSheet("Report");
			ISheet br = wb.CreateSheet("Breaks");
			foreach (ISheet s in new[] { sh, br })
			{
				// Sets all four page margins to 1 inch by stepping through the enum, which relies
				// on LeftMargin to BottomMargin having consecutive values.
				for (MarginType m = MarginType.LeftMargin; m <= MarginType.BottomMargin; m++)
					s.SetMargin(m, 1.0);
				// At 100% a 0.5 inch header margin is 48 px, which is why the first test looks for
				// header text at paper.Top + 48.
				s.SetMargin(MarginType.HeaderMargin, 0.5);
				s.Header.Center = "&P/&N";
				// Both sheets get rows 0-5 at 30 pt, and 30 × 96 / 72 = 40 px per row at 100%.
				for (int r = 0; r < 6; r++)
					s.CreateRow(r).HeightInPoints = 30;
			}
			IFont font = wb.CreateFont();
			font.IsBold = true;
			font.FontHeightInPoints = 16;
			ICellStyle title = wb.CreateCellStyle();
			title.SetFont(font);
			sh.GetRow(0).CreateCell(0).CellStyle = title;
			// Column A is 20 characters wide, in units of 1/256 character. The first test only
			// requires B3 to start more than 100 px right of the left margin.
			sh.SetColumnWidth(0, 20 * 256);
			sh.GetRow(2).CreateCell(1).CellStyle = Style(wb, HSSFColor.Red.Index, BorderStyle.Thick);
			// Fill 0 makes Style skip the fill. The thin borders give the merged box the dark
			// outer edges that the first test measures.
			ICellStyle merged = Style(wb, 0, BorderStyle.Thin);
			merged.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
			for (int c = 0; c < 4; c++)
				sh.GetRow(4).CreateCell(c).CellStyle = merged;
			sh.AddMergedRegion(new CellRangeAddress(4, 4, 0, 3));
			// Anchor columns 4 to 6 and rows 0 to 3, all with zero offsets, so the shape ends at
			// the top of row 3. It covers rows 0-2, which is 3 × 40 = 120 px, the height the oval
			// assertions expect.
			HSSFSimpleShape oval = ((HSSFPatriarch)sh.CreateDrawingPatriarch()).CreateSimpleShape(new HSSFClientAnchor(0, 0, 0, 0, 4, 0, 6, 3));
			oval.ShapeType = HSSFSimpleShape.OBJECT_TYPE_OVAL;
			// Pure green keeps the oval separate from the red and blue fills under the tests'
			// colour checks.
			oval.SetFillColor(0, 255, 0);
			// The blue fill on row 3 falls on the second printed page of "Breaks", so only that
			// page shows blue.
			br.GetRow(3).CreateCell(0).CellStyle = Style(wb, HSSFColor.Blue.Index, BorderStyle.None);
			br.SetRowBreak(1);
			br.SetRowBreak(3);
			br.CreateRow(5).CreateCell(0).SetCellValue("end");
			// A new GUID name on each call gives every test its own template file.
			string path = Path.Combine(Path.GetTempPath(), "view_" + Guid.NewGuid().ToString("N") + ".xls");
			using (FileStream fs = File.Create(path))
				wb.Write(fs);
			return path;
		}

		/// <summary>
		/// Creates a new style on each call. With fill 0 the fill pattern stays at its default, so
		/// the cell shows no fill.
		/// </summary>
		static ICellStyle Style(HSSFWorkbook wb, short fill, BorderStyle border)
		{
			ICellStyle st = wb.CreateCellStyle();
			st.BorderTop = st.BorderBottom = st.BorderLeft = st.BorderRight = border;
			if (fill != 0)
			{
				st.FillPattern = FillPattern.SolidForeground;
				st.FillForegroundColor = fill;
			}
			return st;
		}

		// A report of two groups of "Report" (texts "Total 1"/"Total 2"), in a form hosting the control.
		static XlsReport Report(Form form, string template, xlCtrlMode mode)
		{
			// Control mode and size are set before the control joins the form. FileName is set
			// before Start.File, and each group is bracketed by Page.Begin and Page.End with page
			// list "1".
			XlsReport report = new XlsReport();
			report.CtrlMode = mode;
			report.Size = new Size(600, 800);
			form.ClientSize = new Size(600, 800);
			form.Controls.Add(report);
			report.FileName = template;
			report.Start.File();
			for (int i = 1; i <= 2; i++)
			{
				report.Page.Begin("Report", "1");
				report.Cell("A1").Value = "Total " + i;
				// A5 is the first cell of the merged A5:D5, so this text is what the first test
				// expects to be centred over A:D.
				report.Cell("A5").Value = "merged";
				report.Page.End();
			}
			return report;
		}

		static Bitmap Image(Control ctrl)
		{
			// Draws the control at its current size; the caller owns the bitmap and disposes it.
			Bitmap bmp = new Bitmap(ctrl.Width, ctrl.Height);
			ctrl.DrawToBitmap(bmp, new Rectangle(0, 0, ctrl.Width, ctrl.Height));
			return bmp;
		}

		// Bounding box of the pixels matching f inside the area.
		static Rectangle Box(Bitmap bmp, Rectangle area, Func<Color, bool> f)
		{
			// The bounds start inverted. If no pixel matches, r stays -1 and the method returns
			// Rectangle.Empty.
			int l = int.MaxValue, t = int.MaxValue, r = -1, b = -1;
			// Clipping to the bitmap keeps GetPixel in range. An area that lies wholly outside the
			// bitmap gives an empty result.
			area.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
			for (int y = area.Top; y < area.Bottom; y++)
				for (int x = area.Left; x < area.Right; x++)
					if (f(bmp.GetPixel(x, y)))
					{
						l = Math.Min(l, x); t = Math.Min(t, y); r = Math.Max(r, x); b = Math.Max(b, y);
					}
			// Adds 1 because FromLTRB treats right and bottom as exclusive: a single match at
			// (5,7) gives a 1×1 box at (5,7).
			return r < 0 ? Rectangle.Empty : Rectangle.FromLTRB(l, t, r + 1, b + 1);
		}

		/// <summary>
		/// The colour thresholds are loose so that slightly blended pixels still count. White
		/// requires exact 255s, so only pure white pixels make up the paper box.
		/// </summary>
		static bool Red(Color c) { return c.R > 200 && c.G < 60 && c.B < 60; }
		static bool Blue(Color c) { return c.B > 200 && c.R < 60 && c.G < 60; }
		static bool Dark(Color c) { return c.R < 100 && c.G < 100 && c.B < 100; }
		static bool White(Color c) { return c.R == 255 && c.G == 255 && c.B == 255; }
		static Rectangle All(Bitmap bmp) { return new Rectangle(0, 0, bmp.Width, bmp.Height); }

		[Fact]
		public void PreviewInControlDrawsCellsWhereTheSheetPutsThem()
		{
			using (Form form = new Form())
			{
				XlsReport report = Report(form, Template(), xlCtrlMode.cmView);
				// The expected pixel offsets below assume 100% zoom, 96 px per inch and 40 px per
				// 30 pt row.
				report.Option.ViewZoom = (xlViewZoom)100;
				report.Out.PreView();
				Assert.Equal(xlErrorNo.errNoError, report.ErrorNo);
				using (Bitmap bmp = Image(report))
				{
					Rectangle paper = Box(bmp, All(bmp), White);
					Rectangle red = Box(bmp, All(bmp), Red);
					// B3: below the 1 inch top margin and two 40 px rows, right of column A
					Assert.InRange(red.Top - paper.Top, 176 - 3, 176 + 3);
					// Allows 35-40 px because the thick border may cover a few pixels of the 40 px
					// row.
					Assert.InRange(red.Height, 40 - 5, 40);
					Assert.True(red.Left > paper.Left + 96 + 100);
					// thick box around the fill
					Assert.True(Dark(bmp.GetPixel(red.Left - 1, red.Top + 20)) && Dark(bmp.GetPixel(red.Right, red.Top + 20)));
					Assert.True(Dark(bmp.GetPixel(red.Left + 10, red.Top - 1)) && Dark(bmp.GetPixel(red.Left + 10, red.Bottom)));
					// "Total 1" in A1 from the left margin, the merged cell's text centred over A:D, header above the margin
					Rectangle a1 = Box(bmp, new Rectangle(paper.Left, paper.Top + 96, red.Left - paper.Left, 40), Dark);
					Assert.InRange(a1.Left - paper.Left, 96, 96 + 6);
					// Rows 0-3 take 160 px below the 96 px margin, so the band starts 5 px inside
					// A5. Its 30 px height keeps the box's top and bottom borders out.
					Rectangle band = new Rectangle(paper.Left, paper.Top + 96 + 160 + 5, paper.Width, 30);
					Rectangle a5 = Box(bmp, band, Dark);	// the merged box's outer edges only
					// Shrinking 3 px on each side leaves out the box's vertical borders, so only
					// the text is measured.
					Rectangle text = Box(bmp, Rectangle.Inflate(Rectangle.FromLTRB(a5.Left, band.Top, a5.Right, band.Bottom), -3, 0), Dark);
					// (text.Left + text.Right) − (a5.Left + a5.Right) is twice the gap between the
					// two centres, so ±6 allows the text to be off-centre by 3 px.
					Assert.InRange(text.Left + text.Right - a5.Left - a5.Right, -6, 6);
					Assert.False(Box(bmp, new Rectangle(paper.Left + 96, paper.Top + 48, paper.Width - 192, 40), Dark).IsEmpty);
					Rectangle oval = Box(bmp, All(bmp), c => c.G > 200 && c.R < 60 && c.B < 60);
					// The oval's top should be at the 96 px top margin and its bottom three 40 px
					// rows lower.
					Assert.InRange(oval.Top - paper.Top, 96, 96 + 3);
					Assert.InRange(oval.Bottom - paper.Top, 96 + 120 - 3, 96 + 120);

					// &P: the second page's header differs from the first
					report.Option.ViewPage = 2;
					using (Bitmap bmp2 = Image(report))
					{
						// Uses page 1's paper coordinates, which assumes the page does not move
						// when the page number changes.
						Rectangle head = new Rectangle(paper.Left + 96, paper.Top + 48, paper.Width - 192, 40);
						Assert.NotEqual(Box(bmp, head, Dark), Box(bmp2, head, Dark));
					}
				}
				report.Dispose();
			}
		}

		[Fact]
		public void PagesFollowGroupsPageListsAndClamp()
		{
			using (Form form = new Form())
			{
				XlsReport report = Report(form, Template(), xlCtrlMode.cmView);
				// A third group from "Breaks" with page list "2-3" adds two preview pages, for
				// four in all.
				report.Page.Begin("Breaks", "2-3");
				report.Page.End();
				report.Option.ViewZoom = (xlViewZoom)50;
				report.Out.PreView();
				// groups: Report 1 page, Report 1 page, Breaks sheet pages 2 and 3
				report.Option.ViewPage = 99;
				Assert.Equal(4, report.Option.ViewPage);
				// Preview page 3 is sheet page 2 of "Breaks" (rows 2-3), which holds the blue row
				// 3.
				report.Option.ViewPage = 3;
				using (Bitmap bmp = Image(report))
					Assert.False(Box(bmp, All(bmp), Blue).IsEmpty);		// sheet page 2 holds the blue row
				report.Option.ViewPage = 4;
				using (Bitmap bmp = Image(report))
					Assert.True(Box(bmp, All(bmp), Blue).IsEmpty);
				// A page below 1 is clamped to 1.
				report.Option.ViewPage = 0;
				Assert.Equal(1, report.Option.ViewPage);
				report.Dispose();
			}
		}

		[Fact]
		public void ZoomScalesAndFitsThePage()
		{
			using (Form form = new Form())
			{
				XlsReport report = Report(form, Template(), xlCtrlMode.cmView);
				// The preview is opened first; each later zoom change is checked by capturing the
				// control again.
				report.Out.PreView();
				report.Option.ViewZoom = (xlViewZoom)50;
				Rectangle red50, paper50;
				using (Bitmap bmp = Image(report))
				{
					red50 = Box(bmp, All(bmp), Red);
					paper50 = Box(bmp, All(bmp), White);
				}
				report.Option.ViewZoom = (xlViewZoom)100;
				using (Bitmap bmp = Image(report))
				{
					Rectangle red = Box(bmp, All(bmp), Red), paper = Box(bmp, All(bmp), White);
					// The cell's offset from the paper's top at 100% must be twice the offset at
					// 50%, give or take 2 px for rounding.
					Assert.InRange(red.Top - paper.Top, 2 * (red50.Top - paper50.Top) - 2, 2 * (red50.Top - paper50.Top) + 2);
				}
				// whole page: the letter paper fits the 600 px width (10 px gaps); fit height fills the 800 px height, less the
				// horizontal scroll bar that the wider page now needs
				report.Option.ViewZoom = xlViewZoom.xzPageFit;
				// The fit mode is returned as set, not turned into the percentage it produced.
				Assert.Equal(xlViewZoom.xzPageFit, report.Option.ViewZoom);
				using (Bitmap bmp = Image(report))
					Assert.InRange(Box(bmp, All(bmp), White).Width, 600 - 20 - 4, 600 - 20);
				report.Option.ViewZoom = xlViewZoom.xzHeightFit;
				using (Bitmap bmp = Image(report))
					Assert.InRange(Box(bmp, All(bmp), White).Height, 800 - 20 - 20, 800 - 20);
				report.Dispose();
			}
		}

		[Fact]
		public void PreviewWindowPagesAndZooms()
		{
			using (Form form = new Form())
			{
				// In cmHide mode PreView opens a separate preview window instead of drawing in the
				// control.
				XlsReport report = Report(form, Template(), xlCtrlMode.cmHide);
				// A unique caption identifies this test's window among Application.OpenForms.
				report.Option.ViewCaption = Guid.NewGuid().ToString();
				report.Out.PreView();
				Form frm = null;
				foreach (Form f in Application.OpenForms)
					if (f is frmPreView && f.Text == report.Option.ViewCaption)
						frm = f;
				Assert.NotNull(frm);
				Assert.Equal(1, report.Option.ViewPage);
				((Button)frm.Controls.Find("btnNext", true)[0]).PerformClick();
				Assert.Equal(2, report.Option.ViewPage);
				((Button)frm.Controls.Find("btnZoom", true)[0]).PerformClick();
				Assert.Equal((xlViewZoom)110, report.Option.ViewZoom);
				// Typing "1/2" into the page box moves the report to page 1.
				frm.Controls.Find("textPage", true)[0].Text = "1/2";
				Assert.Equal(1, report.Option.ViewPage);
				report.Dispose();
				// Disposing the report also disposes the preview window it opened.
				Assert.True(frm.IsDisposed);
			}
		}

		[Fact]
		public void PreviewBeforeAnyPageGivesStartOut()
		{
			// No form, template or Start call: PreView reports errStartOut through ErrorNo.
			XlsReport report = new XlsReport();
			report.Out.PreView();
			Assert.Equal(xlErrorNo.errStartOut, report.ErrorNo);
		}
	}
}
