/*
 * Tests cell canvases by rendering a small generated template in view mode and finding coloured
 * pixels in the control's bitmap. Template writes a one-sheet xls to the temp folder, and Report
 * opens it, runs the drawing callback between Page.Begin and Page.End, then deletes the template.
 * Preview first renders an empty report to find where the grey B2 lies, then renders the drawn
 * one, so every position is measured from that cell's top-left in pixels at 96 dpi. Find gives the
 * bounding box of one exact colour, and AssertAt compares it with a box given in millimetres. The
 * last test reopens a saved file with NPOI to check the picture's anchor and size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using Xunit;

namespace XlsReport.Tests
{
	// Cell(...).Canvas through the report: the preview in the control, and the picture in the saved file
	public class CanvasTests
	{
		/// <summary>
		/// Find matches exact ARGB values, so this has to be exactly the colour the preview paints
		/// for the LightTurquoise fill on B2.
		/// </summary>
		static readonly Color Grey = Color.FromArgb(204, 255, 255);	// light turquoise
		/// <summary>
		/// 96 pixels per inch divided by 25.4 mm per inch is about 3.78. For example, 20 mm becomes
		/// (int)(20 * Px) = 75 pixels.
		/// </summary>
		const double Px = 96 / 25.4;		// pixels per mm at 100%

		// Template "S": A1, A2 and E6 with values (the page starts at A1 also after block copies), rows 1-6 of 20pt rows and 15-character columns, B2 filled grey (the cell the canvas is put on),
		// a lime isosceles triangle over D2:E4 left as inserted (no adjust value in the file)
		static string Template()
		{
			var wb = new HSSFWorkbook();
			ISheet sh = wb.CreateSheet("S");
			ICellStyle grey = wb.CreateCellStyle();
			grey.FillForegroundColor = HSSFColor.LightTurquoise.Index;
			grey.FillPattern = FillPattern.SolidForeground;
			// One loop sets both the six row heights and the widths of columns A-F, reusing r as a
			// column index. Widths are in 1/256 of a character.
			for (int r = 0; r < 6; r++)
			{
				sh.CreateRow(r).HeightInPoints = 20;
				sh.SetColumnWidth(r, 15 * 256);
			}
			sh.GetRow(0).CreateCell(0).SetCellValue("a");
			sh.GetRow(1).CreateCell(0).SetCellValue("b");
			sh.GetRow(5).CreateCell(4).SetCellValue("e");
			sh.GetRow(1).CreateCell(1).CellStyle = grey;
			// The anchor runs from the top-left of D2 (column 3, row 1) to the top-left of F5
			// (column 5, row 4), with zero offsets.
			HSSFSimpleShape triangle = ((HSSFPatriarch)sh.CreateDrawingPatriarch()).CreateSimpleShape(new HSSFClientAnchor(0, 0, 0, 0, 3, 1, 5, 4));
			triangle.ShapeType = 5;
			// The lime fill and outline let the triangle test find this template shape apart from
			// the blue canvas triangle.
			triangle.SetFillColor(0, 255, 0);
			triangle.SetLineStyleColor(0, 255, 0);
			// Each call gets a unique name, so templates from separate calls never collide. Report
			// deletes the file once the page is ended.
			string file = Path.Combine(Path.GetTempPath(), "canvas_" + Guid.NewGuid().ToString("N") + ".xls");
			using (FileStream fs = File.Create(file))
				wb.Write(fs);
			return file;
		}

		static XlsReport Report(Action<XlsReport> draw)
		{
			var report = new XlsReport();
			// cmView renders the report inside the control itself, which is what DrawToBitmap
			// captures.
			report.CtrlMode = xlCtrlMode.cmView;
			report.Size = new Size(900, 1200);
			report.FileName = Template();
			// Start.File opens the file named by FileName, so FileName must be set first.
			report.Start.File();
			report.Page.Begin("S", "1");
			draw(report);
			report.Page.End();
			// The template is removed right after Page.End. Callers preview or save only after
			// this.
			File.Delete(report.FileName);
			return report;
		}

		// The preview in the control at 100%; grey = where B2 is before the canvas covers it
		static Bitmap Preview(Action<XlsReport> draw, out Rectangle grey)
		{
			// The same bitmap is drawn twice: first by the blank report to measure B2, then
			// overwritten by the report that draws.
			var bmp = new Bitmap(900, 1200);
			using (XlsReport blank = Report(r => { }))
			{
				blank.Out.PreView();
				blank.DrawToBitmap(bmp, new Rectangle(0, 0, 900, 1200));
				grey = Find(bmp, Grey);
			}
			using (XlsReport report = Report(draw))
			{
				report.Out.PreView();
				Assert.Equal(xlErrorNo.errNoError, report.ErrorNo);
				report.DrawToBitmap(bmp, new Rectangle(0, 0, 900, 1200));
			}
			return bmp;
		}

		// Bounding box of the pixels of one colour
		static Rectangle Find(Bitmap bmp, Color c)
		{
			// The box starts inverted so that the first match sets all four edges. r stays -1 when
			// no pixel matches.
			int l = int.MaxValue, t = int.MaxValue, r = -1, b = -1;
			for (int y = 0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
					if (bmp.GetPixel(x, y).ToArgb() == c.ToArgb())
					{
						l = Math.Min(l, x); t = Math.Min(t, y); r = Math.Max(r, x); b = Math.Max(b, y);
					}
			// FromLTRB with r + 1 and b + 1 makes the box include the last matching pixel. No
			// match gives Rectangle.Empty, which tests use to assert that a colour is gone.
			return r < 0 ? Rectangle.Empty : Rectangle.FromLTRB(l, t, r + 1, b + 1);
		}

		// a box x/y/w/h mm from the cell's top-left, within 3 pixels (line width, image edges)
		static void AssertAt(Rectangle cell, double x, double y, double w, double h, Rectangle found)
		{
			// Each millimetre value is scaled and truncated separately. For example, x = 2 and w =
			// 20 give a left edge of cell.X + 7 and a width of 75.
			var expect = new Rectangle(cell.X + (int)(x * Px), cell.Y + (int)(y * Px), (int)(w * Px), (int)(h * Px));
			// All four edges must lie within 3 pixels of the expected box. On failure, the message
			// shows both boxes.
			Assert.True(Math.Abs(found.Left - expect.Left) <= 3 && Math.Abs(found.Top - expect.Top) <= 3
				&& Math.Abs(found.Right - expect.Right) <= 3 && Math.Abs(found.Bottom - expect.Bottom) <= 3, "expected " + expect + " found " + found);
		}

		[Fact]
		public void LineIsDrawnFromMoveToToLineToInTheCell()
		{
			Rectangle cell;
			using (Bitmap bmp = Preview(r =>
			{
				r.Cell("B2").Canvas.MoveTo(2, 3);
				// The line runs 20 mm along y = 3 mm. A 0.3 mm width is about 1.13 pixels, so the
				// expected box height truncates to 1.
				r.Cell("B2").Canvas.LineTo(22, 3, xlASLineStyle.alsNormal, 0.3, Color.Red, Color.White, xlArrowType.aatNone);
			}, out cell))
				AssertAt(cell, 2, 3, 20, 0.3, Find(bmp, Color.Red));
		}

		[Fact]
		public void ShapeIsDrawnWithTheFillThatFollowsIt()
		{
			Rectangle cell;
			using (Bitmap bmp = Preview(r =>
			{
				r.Cell("B2").Canvas.Shape(2, 1, 10, 5, xlShapeType.astRectangular, xlASLineStyle.alsNormal, 0.5, Color.Blue, Color.White);
				// FillColor comes after Shape, and the test expects it to fill that shape. The red
				// area must lie inside the blue outline and be less than 6 pixels narrower and
				// shorter.
				r.Cell("B2").Canvas.FillColor(Color.Red);
			}, out cell))
			{
				Rectangle red = Find(bmp, Color.Red), blue = Find(bmp, Color.Blue);
				AssertAt(cell, 2, 1, 10, 5, blue);
				Assert.True(blue.Contains(red) && red.Width > blue.Width - 6 && red.Height > blue.Height - 6, red + " in " + blue);
			}
		}

		[Fact]
		public void TrianglesWithTheDefaultAdjustHaveTheApexInTheMiddle()
		{
			Rectangle cell;
			using (Bitmap bmp = Preview(r =>
			{
				r.Cell("B2").Canvas.Shape(2, 1, 20, 10, xlShapeType.astIsoscelesTriangle, xlASLineStyle.alsNormal, 0.3, Color.Blue, Color.White);
				r.Cell("B2").Canvas.FillColor(Color.Blue);
			}, out cell))
				foreach (Color c in new[] { Color.Blue, Color.Lime })
				{
					// a quarter down from the apex, the triangle is centred on its box (a right triangle would lean to the left)
					Rectangle box = Find(bmp, c);
					// This clones the one-pixel row a quarter of the box height below its top and
					// finds the colour in it. row.X is therefore relative to box.X.
					Rectangle row = Find(bmp.Clone(new Rectangle(box.X, box.Y + box.Height / 4, box.Width, 1), bmp.PixelFormat), c);
					// The centre of the row's span minus the box centre must be within 3 pixels.
					// For example, a box 100 wide at X 50 has its centre at 100, so the row's
					// centre must lie between 97 and 103.
					Assert.InRange(box.X + row.X + row.Width / 2 - (box.X + box.Width / 2), -3, 3);
				}
		}

		[Fact]
		public void TextOutWritesAtThePointAndTextOut2InTheCell()
		{
			Rectangle cell;
			using (Bitmap bmp = Preview(r =>
			{
				r.Cell("B2").Canvas.TextOut(2, 1, "WW", "Arial", 12, xlFontStyle.xsBold, xlFontULine.fuNone, Color.Green);
				// TextRect is given an all-zero rectangle with right and bottom alignment. The
				// assertions then expect TextOut2's text at the cell's bottom-right corner.
				r.Cell("B2").Canvas.TextRect(0, 0, 0, 0, xlPosHorz.phRight, xlPosVert.pvDown);
				r.Cell("B2").Canvas.TextOut2("II", "Arial", 12, xlFontStyle.xsBold, xlFontULine.fuNone, Color.Blue);
			}, out cell))
			{
				Rectangle green = Find(bmp, Color.Green), blue = Find(bmp, Color.Blue);
				// The green glyphs may start up to a few pixels right of and below the 2 mm, 1 mm
				// point, and 12pt bold letters must be 8 to 16 pixels high.
				Assert.InRange(green.X - cell.X, (int)(2 * Px), (int)(2 * Px) + 6);
				Assert.InRange(green.Y - cell.Y, (int)(1 * Px), (int)(1 * Px) + 8);
				Assert.InRange(green.Height, 8, 16);
				Assert.InRange(cell.Right - blue.Right, 0, 6);		// right and bottom of the cell
				Assert.InRange(cell.Bottom - blue.Bottom, 0, 6);
			}
		}

		[Fact]
		public void ImageIsDrawnAtItsSizeAndRepeated()
		{
			Rectangle cell;
			using (var img = new Bitmap(8, 4))
			{
				using (Graphics g = Graphics.FromImage(img))
					g.Clear(Color.Magenta);
				// An 8x4 pixel image is drawn into a 10x4 mm box with the counts 2 and 1. The
				// expected magenta area spans 20 mm across and 4 mm down from (3, 2) mm.
				using (Bitmap bmp = Preview(r => r.Cell("B2").Canvas.Draw(img, 3, 2, 10, 4, false, 2, 1), out cell))
					AssertAt(cell, 3, 2, 20, 4, Find(bmp, Color.Magenta));
			}
		}

		[Fact]
		public void FillAloneFillsTheCell()
		{
			Rectangle cell;
			using (Bitmap bmp = Preview(r => r.Cell("B2").Canvas.FillColor(Color.Red), out cell))
			{
				// A fill with no shape paints the whole cell. No grey pixel may remain, and the
				// red box must match the cell measured on the blank preview.
				Assert.Equal(Rectangle.Empty, Find(bmp, Grey));
				AssertAt(cell, 0, 0, cell.Width / Px, cell.Height / Px, Find(bmp, Color.Red));
			}
		}

		[Fact]
		public void CanvasInARepeatedBlockIsOnEachCopy()
		{
			Rectangle cell;
			using (Bitmap bmp = Preview(r =>
			{
				for (int i = 0; i < 2; i++)
				{
					r.Page.Start(2, 1);		// B2's row, copied to rows 1 and 2 of the output
					r.Cell("B2").Canvas.FillColor(Color.Red);
					r.Page.Next(false);
				}
			}, out cell))
			{
				Assert.Equal(Rectangle.Empty, Find(bmp, Grey));
				// After two passes, red also covers the copy one row above the template's B2. The
				// expected box therefore starts one cell height higher and is two cells high.
				AssertAt(cell, 0, -cell.Height / Px, cell.Width / Px, 2 * cell.Height / Px, Find(bmp, Color.Red));
			}
		}

		[Fact]
		public void CanvasOutsideTheUsedCellsWidensAPageWithoutPrintArea()
		{
			// This test builds a new workbook with no template and no print area, and the 60x20 mm
			// shape at C6 reaches past the used cells.
			var bmp = new Bitmap(900, 1200);
			using (var report = new XlsReport())
			{
				report.CtrlMode = xlCtrlMode.cmView;
				report.Size = new Size(900, 1200);
				report.Start.Create(xlVersion.ver97);
				report.Page.Begin("Form", "1");
				report.Cell("A1").Value = "Form";
				report.Cell("C6").Canvas.Shape(5, 2, 60, 20, xlShapeType.astRectangular, xlASLineStyle.alsNormal, 0.5, Color.Blue, Color.White);
				report.Cell("C6").Canvas.FillColor(Color.Red);
				report.Page.End();
				report.Out.PreView();
				Assert.Equal(xlErrorNo.errNoError, report.ErrorNo);
				report.DrawToBitmap(bmp, new Rectangle(0, 0, 900, 1200));
			}
			// The bitmap outlives the report's using block, so it is disposed here instead.
			using (bmp)
			{
				Rectangle blue = Find(bmp, Color.Blue);
				// The shape keeps its full 60x20 mm size in the preview, about 226x75 pixels, so
				// the page must have grown to hold it.
				Assert.InRange(blue.Width, (int)(60 * Px) - 3, (int)(60 * Px) + 3);
				Assert.InRange(blue.Height, (int)(20 * Px) - 3, (int)(20 * Px) + 3);
				Assert.NotEqual(Rectangle.Empty, Find(bmp, Color.Red));
			}
		}

		[Fact]
		public void SavedFileHasTheCanvasAsAPictureAtItsCellAndSize()
		{
			string file = Path.Combine(Path.GetTempPath(), "canvas_" + Guid.NewGuid().ToString("N") + ".xls");
			using (var img = new Bitmap(8, 4))
			using (XlsReport report = Report(r => r.Cell("C3").Canvas.Draw(img, 3, 2, 20, 10)))
			{
				report.Out.File(file);
				Assert.Equal(xlErrorNo.errNoError, report.ErrorNo);
			}
			HSSFWorkbook wb;
			using (FileStream fs = File.OpenRead(file))
				wb = new HSSFWorkbook(fs);
			File.Delete(file);
			// Single() also asserts that the sheet holds exactly one picture.
			var pic = ((HSSFPatriarch)wb.GetSheetAt(0).DrawingPatriarch).Children.OfType<HSSFPicture>().Single();
			var anchor = (HSSFClientAnchor)pic.Anchor;
			// C3 is zero-based column 2, row 2 in the anchor. Positive Dx1 and Dy1 come from the 3
			// mm and 2 mm offsets inside the cell.
			Assert.Equal(2, anchor.Col1);
			Assert.Equal(2, anchor.Row1);
			Assert.True(anchor.Dx1 > 0 && anchor.Dy1 > 0);
			// The stored image is the 20x10 mm box at 96 dpi, 75x37 pixels, not the 8x4 source
			// bitmap.
			using (var ms = new MemoryStream(pic.PictureData.Data))
			using (var shot = Image.FromStream(ms))
				Assert.Equal(new Size((int)(20 * Px), (int)(10 * Px)), shot.Size);
		}
	}
}
