/*
 * Exercises XlsCrt on .xls files that NPOI writes into a temporary folder of its own for each
 * test, then reads the saved results back with NPOI to check what XlsCrt changed. Each test
 * instance creates its folder and its XlsCrt; Dispose disposes the XlsCrt and deletes the folder
 * with everything in it. Tests generally open or create a book, make edits, and then call
 * CloseBook(true) to write or CloseBook(false) to discard. Failures show up in ErrorNo, which the
 * tests check after each step. Template supplies a two-sheet source whose cells, styles, merges,
 * breaks and shape the tests expect to survive copies, shifts and reads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Xunit;
using Crt = XlsCrtR;

namespace XlsReport.Tests
{
	// XlsCrt's own jobs on real .xls files, through its public members (engine = stubs/XlsCrtNative over NPOI)
	public class XlsCrtTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so each test gets its own folder.
		/// </summary>
		readonly string m_dir = Path.Combine(Path.GetTempPath(), "xlscrt_" + Guid.NewGuid().ToString("N"));
		readonly Crt.XlsCrt m_crt = new Crt.XlsCrt(0, typeof(XlsCrtTests));

		public XlsCrtTests() { Directory.CreateDirectory(m_dir); }
		public void Dispose() { m_crt.Dispose(); Directory.Delete(m_dir, true); }

		string FilePath(string name) { return Path.Combine(m_dir, name); }

		/// <summary>
		/// The workbook is parsed completely before the stream closes, so the file is not left
		/// locked for later XlsCrt calls.
		/// </summary>
		static HSSFWorkbook Load(string file)
		{
			using (FileStream fs = File.OpenRead(file))
				return new HSSFWorkbook(fs);
		}

		// Template: "Tpl" with A1 "a"(bold style), B2 5, C2 =B2*2, row 1 30pt, column B 20 chars, C1:D2 merged,
		// landscape, a row break above row 3, a column break left of C, an oval; a second sheet "Two".
		string Template()
		{
			HSSFWorkbook wb = new HSSFWorkbook();
			ISheet sh = wb.CreateSheet("Tpl");
			ICellStyle st = wb.CreateCellStyle();
			// A solid fill pattern is what the tests look for to confirm that a cell's style was
			// copied.
			st.FillPattern = FillPattern.SolidForeground;
			IRow r0 = sh.CreateRow(0), r1 = sh.CreateRow(1);
			r0.CreateCell(0).SetCellValue("a");
			r0.GetCell(0).CellStyle = st;
			r0.HeightInPoints = 30;
			r1.CreateCell(1).SetCellValue(5);
			r1.CreateCell(2).SetCellFormula("B2*2");
			sh.SetColumnWidth(1, 20 * 256);
			// C1:D2 covers rows 0-1 and columns 2-3, the region that later tests follow through
			// shifts and copies.
			sh.AddMergedRegion(new CellRangeAddress(0, 1, 2, 3));
			sh.PrintSetup.Landscape = true;
			// NPOI breaks fall after the given index: after row 1 (above row 3) and after column 1
			// (left of C).
			sh.SetRowBreak(1);
			sh.SetColumnBreak(1);
			HSSFPatriarch pat = (HSSFPatriarch)sh.CreateDrawingPatriarch();
			// The eight anchor values (dx1 100, dy1 50, dx2 900, dy2 200, columns 1-3, rows 1-4)
			// and shape type 3 are what ReadBackForTheViewer expects to get back.
			pat.CreateSimpleShape(new HSSFClientAnchor(100, 50, 900, 200, 1, 1, 3, 4)).ShapeType = 3;
			wb.CreateSheet("Two");
			string file = FilePath("tpl.xls");
			using (FileStream fs = File.Create(file))
				wb.Write(fs);
			return file;
		}

		[Fact]
		public void BooksCreateOpenReadAndClose()
		{
			string created = FilePath("new.xls"), dropped = FilePath("drop.xls"), saved = FilePath("saved.xls"), tpl = Template();
			// Creates a two-sheet book; SheetName then renames the current sheet, sheet 0.
			m_crt.CreateBook(created, 2, Crt.xlVersion.ver2000);
			m_crt.SheetName = "名前";
			m_crt.CloseBook(true);
			Assert.Equal(Crt.xlErrorNo.errNoError, m_crt.ErrorNo);
			HSSFWorkbook wb = Load(created);
			Assert.Equal(2, wb.NumberOfSheets);
			Assert.Equal("名前", wb.GetSheetName(0));

			// CloseBook(false) on a new book writes nothing, so the file never appears.
			m_crt.CreateBook(dropped, 0, Crt.xlVersion.ver97);
			m_crt.CloseBook(false);
			Assert.False(File.Exists(dropped));

			// overwrite mode: template read, result written to the save file, template left alone
			long tplLength = new FileInfo(tpl).Length;
			// OpenBook returns a non-negative value on success. AddSheet(1) then takes the two
			// template sheets to three.
			Assert.True(m_crt.OpenBook(saved, tpl) >= 0);
			m_crt.AddSheet(1);
			m_crt.CloseBook(true);
			Assert.Equal(3, Load(saved).NumberOfSheets);
			Assert.False(Load(saved).GetSheetAt(2).FitToPage);		// a new sheet prints at 100%, as in Excel
			Assert.Equal(2, Load(tpl).NumberOfSheets);
			Assert.Equal(tplLength, new FileInfo(tpl).Length);

			int ver = 0;
			// ReadBook opens a book without a save target, so CloseBook(false) leaves the file
			// unchanged.
			m_crt.ReadBook(saved);
			m_crt.GetVersion(ref ver);
			Assert.Equal(97, ver);
			Assert.Equal(3, m_crt.SheetCount);
			m_crt.CloseBook(false);
			Assert.Equal(3, Load(saved).NumberOfSheets);
		}

		[Fact]
		public void BookErrorsGiveOpenCodesWithResourceMessages()
		{
			// With no book open, SheetCount reports -1.
			m_crt.ReadBook(FilePath("missing.xls"));
			Assert.Equal(Crt.xlErrorNo.errDontOpen, m_crt.ErrorNo);
			Assert.Equal("ファイルオープンに失敗しました。", m_crt.ErrorMessage);
			Assert.Equal(-1, m_crt.SheetCount);
			m_crt.OpenBook(FilePath("out.xls"), FilePath("missing.xls"));
			Assert.Equal(Crt.xlErrorNo.errDontOpen, m_crt.ErrorNo);
			// An empty file name gives errNotOpen rather than errDontOpen.
			m_crt.CreateBook("", 1, Crt.xlVersion.ver97);
			Assert.Equal(Crt.xlErrorNo.errNotOpen, m_crt.ErrorNo);
			// a successful open clears the previous error
			m_crt.ReadBook(Template());
			Assert.Equal(Crt.xlErrorNo.errNoError, m_crt.ErrorNo);
			m_crt.CloseBook(false);
			// a disposed object has no engine control: a cell is not selected, errOther
			m_crt.Dispose();
			m_crt.get_Pos(0, 0);
			Assert.Equal(Crt.xlErrorNo.errOther, m_crt.ErrorNo);
		}

		[Fact]
		public void SheetsCopyDeleteNameAndSelect()
		{
			string saved = FilePath("sheets.xls");
			m_crt.OpenBook(saved, Template());
			// Two copies take the sheet count from 2 to 4. DelSheet(2, 1) then removes the unnamed
			// copy, leaving Tpl, Copy, Two before the rename.
			m_crt.CopySheet(0, 1, "Copy");
			m_crt.CopySheet(0, 2, "");
			Assert.Equal(Crt.xlErrorNo.errNoError, m_crt.ErrorNo);
			Assert.Equal(4, m_crt.SheetCount);
			m_crt.DelSheet(2, 1);
			m_crt.SheetNo = 1;
			m_crt.SheetName = "Renamed";
			m_crt.ActiveSheet = 1;
			Assert.Equal(1, m_crt.ActiveSheet);
			m_crt.RefSheet = "Tpl";
			Assert.Equal(Crt.xlErrorNo.errNoError, m_crt.ErrorNo);
			// The two out-of-range cases give different codes: setting SheetNo gives errParam, and
			// DelSheet gives errSheetNo.
			m_crt.SheetNo = 3;
			Assert.Equal(Crt.xlErrorNo.errParam, m_crt.ErrorNo);
			m_crt.DelSheet(5, 1);
			Assert.Equal(Crt.xlErrorNo.errSheetNo, m_crt.ErrorNo);
			m_crt.CopySheet(0, 1, "Two");			// duplicate name: no copy is left behind
			Assert.Equal(Crt.xlErrorNo.errCopy, m_crt.ErrorNo);
			Assert.Equal(3, m_crt.SheetCount);
			m_crt.CloseBook(true);

			HSSFWorkbook wb = Load(saved);
			Assert.Equal(new[] { "Tpl", "Renamed", "Two" }, new[] { wb.GetSheetName(0), wb.GetSheetName(1), wb.GetSheetName(2) });
			ISheet copy = wb.GetSheetAt(1);
			// The copy keeps value, style, row height, column width, merge and landscape setting.
			Assert.Equal("a", copy.GetRow(0).GetCell(0).StringCellValue);
			Assert.Equal(FillPattern.SolidForeground, copy.GetRow(0).GetCell(0).CellStyle.FillPattern);
			Assert.Equal(30, copy.GetRow(0).HeightInPoints);
			Assert.Equal(20 * 256, copy.GetColumnWidth(1));
			Assert.Equal("C1:D2", copy.GetMergedRegion(0).FormatAsString());
			Assert.True(copy.PrintSetup.Landscape);
			Assert.Equal(1, wb.ActiveSheetIndex);
		}

		[Fact]
		public void RowCopyExCopiesBlockIntoAnotherSheet()
		{
			string saved = FilePath("rowcopyex.xls");
			m_crt.OpenBook(saved, Template());
			// The arguments read as destination sheet, source sheet, destination row index and row
			// count.
			m_crt.RowCopyEx(1, 0, 10, 2);			// Tpl rows 1-2 → Two rows 11-12
			m_crt.RowCopyEx(1, 0, 20, 2);
			Assert.Equal(Crt.xlErrorNo.errNoError, m_crt.ErrorNo);
			// Sheet 7 does not exist.
			m_crt.RowCopyEx(7, 0, 0, 1);
			Assert.Equal(Crt.xlErrorNo.errSheetNo, m_crt.ErrorNo);
			m_crt.CloseBook(true);

			ISheet two = Load(saved).GetSheet("Two");
			Assert.Equal("a", two.GetRow(20).GetCell(0).StringCellValue);
			Assert.Equal(FillPattern.SolidForeground, two.GetRow(20).GetCell(0).CellStyle.FillPattern);
			Assert.Equal(5, two.GetRow(21).GetCell(1).NumericCellValue);
			// Relative references move with the copy: B2*2 copied 20 rows down becomes B22*2.
			Assert.Equal("B22*2", two.GetRow(21).GetCell(2).CellFormula);
			Assert.Equal(30, two.GetRow(10).HeightInPoints);
			// Each copy adds its own merged region, in the order the copies were made.
			Assert.Equal(new[] { "C11:D12", "C21:D22" }, new[] { two.GetMergedRegion(0).FormatAsString(), two.GetMergedRegion(1).FormatAsString() });
		}

		[Fact]
		public void RowsInsertDeleteClearCopyAndPaste()
		{
			string saved = FilePath("rows.xls");
			m_crt.OpenBook(saved, Template());
			// Pasting before anything is copied gives errPaste.
			m_crt.RowPaste(5);
			Assert.Equal(Crt.xlErrorNo.errPaste, m_crt.ErrorNo);
			m_crt.RowInsert(0, 2);					// Tpl rows now start at 3
			m_crt.RowCopy(2, -1);					// buffer only
			m_crt.RowPaste(7);
			m_crt.RowCopy(3, 8);
			m_crt.RowClear(3, 1);
			m_crt.RowDelete(0, 1);					// everything one up
			Assert.Equal(Crt.xlErrorNo.errNoError, m_crt.ErrorNo);
			m_crt.RowDelete(-1, 1);
			Assert.Equal(Crt.xlErrorNo.errParam, m_crt.ErrorNo);
			m_crt.CloseBook(true);

			// Tracing the rows: after the two inserts, Tpl's rows sit at 2-3. Row 2 is pasted to
			// 7, row 3 is copied to 8 with its formula becoming B9*2, and row 3 is cleared. The
			// delete then moves everything up one: "a" at 1 and 6, blank at 2, B8*2 at 7, and the
			// merge becomes C2:D3.
			ISheet sh = Load(saved).GetSheetAt(0);
			IRow r0 = sh.GetRow(0);
			// Row 0 is the former inserted row 1, so it must be empty and at standard height.
			Assert.True(r0 == null || r0.PhysicalNumberOfCells == 0 && r0.Height == sh.DefaultRowHeight);
			Assert.Equal("a", sh.GetRow(1).GetCell(0).StringCellValue);
			Assert.Equal(30, sh.GetRow(1).HeightInPoints);
			Assert.Equal(CellType.Blank, sh.GetRow(2).GetCell(1).CellType);
			Assert.Equal("a", sh.GetRow(6).GetCell(0).StringCellValue);
			Assert.Equal(30, sh.GetRow(6).HeightInPoints);
			Assert.Equal("B8*2", sh.GetRow(7).GetCell(2).CellFormula);
			Assert.Equal("C2:D3", sh.GetMergedRegion(0).FormatAsString());
		}

		[Fact]
		public void RowShiftsCarryRowHeightsAndLeaveStandardRowsBehind()
		{
			HSSFWorkbook wb = new HSSFWorkbook();
			ISheet s = wb.CreateSheet("S");
			for (int r = 0; r < 6; r++)
				s.CreateRow(r).CreateCell(0).SetCellValue(r);
			s.GetRow(3).HeightInPoints = 19;
			s.GetRow(4).HeightInPoints = s.GetRow(5).HeightInPoints = 20;
			s.CreateRow(7).HeightInPoints = 18;			// an empty row, below a row that does not exist
			string file = FilePath("heights.xls");
			using (FileStream fs = File.Create(file))
				wb.Write(fs);
			// Passing the same path as template and save file edits this file in place.
			m_crt.OpenBook(file, file);
			m_crt.RowDelete(0, 3);						// rows 3-7 move up to 0-4, 5-7 are left behind
			// Tracing the delete: rows 3, 4 and 5 keep 19, 20 and 20; the missing row 6 becomes
			// standard 12.75 at row 3; empty row 7 keeps 18 at row 4; rows 5-7 left behind are
			// standard.
			Assert.Equal(new double[] { 19, 20, 20, 12.75, 18, 12.75, 12.75 }, Enumerable.Range(0, 7).Select(r => m_crt.GetRowHeight(r)));
			// The used area still counts row 4, which has a custom height but no cells, so the
			// height is 5.
			Assert.Equal(5, m_crt.get_MaxArea(Crt.xlPoint.ptMaxPoint).Height);
			m_crt.RowInsert(3, 1);						// no row at 3: the inserted row and the one it moves to are standard
			Assert.Equal(new double[] { 12.75, 12.75, 18 }, new[] { 3, 4, 5 }.Select(r => m_crt.GetRowHeight(r)));
			m_crt.CloseBook(false);
		}

		[Fact]
		public void ColumnsInsertDeleteClearCopyAndPaste()
		{
			string saved = FilePath("cols.xls");
			m_crt.OpenBook(saved, Template());
			m_crt.ColumnInsert(0, 1);				// B→C (20 chars), merged D1:E2
			m_crt.ColumnCopy(2, -1);
			m_crt.ColumnPaste(6);
			m_crt.ColumnClear(2, 1);
			m_crt.ColumnDelete(0, 1);				// back: B blank, F copy
			Assert.Equal(Crt.xlErrorNo.errNoError, m_crt.ErrorNo);
			// 250 + 10 goes past the 256-column limit of .xls, so the insert fails with errInsert.
			m_crt.ColumnInsert(250, 10);
			Assert.Equal(Crt.xlErrorNo.errInsert, m_crt.ErrorNo);
			m_crt.CloseBook(true);

			// After the shifts, column B is the cleared copy of the old B and keeps its
			// 20-character width. F holds the pasted copy and the merge is back at C1:D2.
			ISheet sh = Load(saved).GetSheetAt(0);
			Assert.Equal(CellType.Blank, sh.GetRow(1).GetCell(1).CellType);
			Assert.Equal(20 * 256, sh.GetColumnWidth(1));
			Assert.Equal(5, sh.GetRow(1).GetCell(5).NumericCellValue);
			Assert.Equal(20 * 256, sh.GetColumnWidth(5));
			Assert.Equal("C1:D2", sh.GetMergedRegion(0).FormatAsString());

			m_crt.OpenBook(saved, saved);			// formulas follow the columns they refer to: C2 =B2*2 → E2 =D2*2 → D2 =C2*2
			m_crt.ColumnInsert(0, 2);
			m_crt.ColumnDelete(0, 1);
			m_crt.CloseBook(true);
			Assert.Equal("C2*2", Load(saved).GetSheetAt(0).GetRow(1).GetCell(3).CellFormula);
		}

		[Fact]
		public void PageSetupIsWrittenToTheSheet()
		{
			string file = FilePath("page.xls");
			string hl = null, hc = null, hr = null, fl = null, fc = null, fr = null, head = null, foot = null;
			m_crt.KeyWord = "**";
			m_crt.CreateBook(file, 1, Crt.xlVersion.ver97);
			// Judging by the asserts below, this makes the sheet landscape at 80% scale on paper
			// size 12.
			m_crt.SetPageMode2(0, 80, 12, -2);
			// Margins are given in millimetres and stored in inches, so 10 mm becomes 10 / 25.4 ≈
			// 0.394 in.
			m_crt.SetMargin2(10, 20, 30, 40, 5, 6);
			m_crt.Header("L", "&P/&N", "R");
			m_crt.Footer("", "F&&N", "");
			m_crt.SetPrintCenter(2);
			m_crt.SetSheetMode(false, true, true, true, -2, 2);
			m_crt.ModeGrid = false;
			m_crt.Zoom = 75;
			m_crt.DefFontPoint = 9;
			m_crt.DefFontName = "Arial";
			// The last argument replaces &N in the returned strings, so "&P/&N" becomes "&P/7".
			// "F&&N" is unchanged because && is an escaped ampersand.
			m_crt.GetHeaderFooter(ref hl, ref hc, ref hr, ref fl, ref fc, ref fr, 7);
			// The combined footer string carries section codes, such as &C before the centre text.
			m_crt.GetHeaderFooter2(ref head, ref foot);
			Assert.Equal(new[] { "L", "&P/7", "R", "", "F&&N", "" }, new[] { hl, hc, hr, fl, fc, fr });
			Assert.Contains("&CF&&N", foot);
			Assert.Equal(Crt.xlErrorNo.errNoError, m_crt.ErrorNo);
			// 2 centres horizontally only; 4 is out of range and gives errParam.
			m_crt.SetPrintCenter(4);
			Assert.Equal(Crt.xlErrorNo.errParam, m_crt.ErrorNo);
			m_crt.CloseBook(true);

			HSSFWorkbook wb = Load(file);
			ISheet sh = wb.GetSheetAt(0);
			Assert.True(sh.PrintSetup.Landscape);
			Assert.Equal(80, sh.PrintSetup.Scale);
			Assert.Equal(12, sh.PrintSetup.PaperSize);
			Assert.Equal(10 / 25.4, sh.GetMargin(MarginType.LeftMargin), 3);
			Assert.Equal(40 / 25.4, sh.GetMargin(MarginType.BottomMargin), 3);
			Assert.Equal(6 / 25.4, sh.GetMargin(MarginType.FooterMargin), 3);
			Assert.Equal("&P/&N", sh.Header.Center);
			Assert.True(sh.HorizontallyCenter && !sh.VerticallyCenter);
			Assert.True(!sh.IsPrintGridlines && !sh.PrintSetup.LeftToRight && !sh.DisplayGridlines);
			Assert.Equal("Arial", wb.GetFontAt(0).FontName);
			Assert.Equal(9, wb.GetFontAt(0).FontHeightInPoints);
		}

		[Fact]
		public void FreePaperSizeChoosesTheNearestStandardPaper()
		{
			string file = FilePath("paper.xls");
			m_crt.CreateBook(file, 1, Crt.xlVersion.ver97);
			// A free size of 296 × 211 mm is saved as the nearest standard paper, A4 (code 9). The
			// exact size is kept in a defined name in tenths of a millimetre: {2960,2110}.
			m_crt.SetPaperSize(296, 211, "Custom", "PDF");
			m_crt.CloseBook(true);
			HSSFWorkbook wb = Load(file);
			Assert.Equal(9, wb.GetSheetAt(0).PrintSetup.PaperSize);		// A4
			Assert.Equal("{2960,2110}", wb.GetName("XlsCrtPaperSize").RefersToFormula);
		}

		[Fact]
		public void ReadBackForTheViewer()
		{
			m_crt.ReadBook(Template());
			Assert.Equal(20 * 256, m_crt.GetColWidth(1));
			Assert.Equal(15, m_crt.GetColXfNo(1));
			Assert.Equal(30, m_crt.GetRowHeight(0));
			int[] h = new int[1], v = new int[1];
			// Breaks are reported as the index of the first row or column of the next page: a
			// break after row 1 reads back as 2.
			m_crt.GetHBreak(h, 1);
			m_crt.GetVBreak(v, 1);
			Assert.Equal(2, h[0]);					// the break is above row 3 (index 2)
			Assert.Equal(2, v[0]);
			Assert.Equal(1, m_crt.GetfMCellCnt());
			Rectangle[] scope = new Rectangle[1];
			m_crt.GetfMCellScope(scope, 1);
			// The region's fields hold the first column, first row, last column and last row:
			// C1:D2 gives 2, 0, 3, 1, not a width and height.
			Assert.Equal(new Rectangle(2, 0, 3, 1), scope[0]);
			Crt.ShapeData[] sd = new Crt.ShapeData[1];
			Crt.ShapePos[] sp = new Crt.ShapePos[1];
			m_crt.GetShapeData(0, 1, sd, sp);
			// The template's shape type 3 comes back shifted left four bits, with 2 in the low
			// four bits.
			Assert.Equal((3 << 4) | 2, sd[0].FigureNo);
			// The position comes back as column/offset and row/offset pairs in the anchor's
			// start-then-end order.
			Assert.Equal(new[] { 1, 100, 1, 50, 3, 900, 4, 200 }, new int[] { sp[0].Sx, sp[0].Sxh, sp[0].Sy, sp[0].Syv, sp[0].Ex, sp[0].Exh, sp[0].Ey, sp[0].Eyv });
			int small = 0, big = 0;
			m_crt.FontHeight("Arial", 10, ref small);
			m_crt.FontHeight("Arial", 20, ref big);
			Assert.True(small > 0 && big > small);
			// Sheet "Two" has no merged regions.
			m_crt.SheetNo = 1;
			Assert.Equal(0, m_crt.GetfMCellCnt());
			// Once the book is closed, queries return 0 and set errDontOpen.
			m_crt.CloseBook(false);
			Assert.Equal(0, m_crt.GetfMCellCnt());
			Assert.Equal(Crt.xlErrorNo.errDontOpen, m_crt.ErrorNo);
		}
	}
}
