/*
 * Tests the report flow against a template built in the constructor: values and page setup, cell
 * formats, cell and row/column editing, new workbooks, repeated blocks, cancelling and errors.
 * Each test gets a fresh template in the temp folder and a report in cmHide mode pointed at it,
 * and Dispose removes both. Results are checked by opening a page group's working file, whose path
 * GetFileData gives in a FileData entry. Group reads that file with NPOI, and At returns one cell,
 * or null when its row or cell was never created.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace XlsReport.Tests
{
	// レポートの流れ(テンプレート・新規作成・行列編集・繰り返しブロック・取消し・エラー)
	public class ReportFlowTests : IDisposable
	{
		readonly string m_strTemplate = Path.Combine(Path.GetTempPath(), "flow_" + Guid.NewGuid().ToString("N") + ".xls");
		readonly XlsReport m_Report = new XlsReport();

		// テンプレート: Report(A1:Title, A2:Name, A3:Total、印刷範囲 A1:C3、印刷タイトル 1行目) と Other(A1:Other)
		public ReportFlowTests()
		{
			HSSFWorkbook wb = new HSSFWorkbook();
			ISheet sh = wb.CreateSheet("Report");
			string[] text = { "Title", "Name", "Total" };
			for (int i = 0; i < text.Length; i++)
				sh.CreateRow(i).CreateCell(0).SetCellValue(text[i]);
			// The Report sheet gets a print area and a print title row. The block tests check that
			// both survive in the working file.
			wb.SetPrintArea(0, "$A$1:$C$3");
			sh.RepeatingRows = NPOI.SS.Util.CellRangeAddress.ValueOf("1:1");
			wb.CreateSheet("Other").CreateRow(0).CreateCell(0).SetCellValue("Other");
			using (FileStream fs = File.Create(m_strTemplate))
				wb.Write(fs);
			m_Report.CtrlMode = xlCtrlMode.cmHide;
			m_Report.FileName = m_strTemplate;
		}

		public void Dispose()
		{
			m_Report.Dispose();
			File.Delete(m_strTemplate);
		}

		// ページグループ i のワーキングファイルを読む
		ISheet Group(int i, string sheetName)
		{
			// i is the group's index in build order, and each group has its own working file.
			FileData fd = (FileData)m_Report.GetFileData()[i];
			using (FileStream fs = File.OpenRead(fd.strFileName))
				return new HSSFWorkbook(fs).GetSheet(sheetName);
		}

		static ICell At(ISheet sh, string cell)
		{
			NPOI.SS.Util.CellReference r = new NPOI.SS.Util.CellReference(cell);
			// Returns null when the row or cell doesn't exist, for example in a row that row
			// editing left empty.
			return sh.GetRow(r.Row)?.GetCell(r.Col);
		}

		[Fact]
		public void TemplateReportWritesValuesAndPageSetupOfEachGroup()
		{
			m_Report.Start.File();
			m_Report.Page.Begin("Report", "1");
			m_Report.Cell("B2").Value = "山田";
			// Pos takes a zero-based column, then a row, so Pos(1, 2) is B3, as the read-back
			// below shows.
			m_Report.Pos(1, 2).Value = 12.5;
			// An offset of 2 columns and 1 row from A1 gives C2, which the assertions below
			// confirm.
			m_Report.Cell("A1", 2, 1).Value = new DateTime(2024, 5, 6);
			m_Report.Cell("D2").Value = true;
			// A null value leaves A1 blank instead of keeping the template's text.
			m_Report.Cell("A1").Value = null;
			// Func stores the formula together with 25 as its value, and the saved cell keeps
			// both.
			m_Report.Cell("B4").Func("B3*2", 25);
			Assert.Equal(12.5, m_Report.Cell("B3").Value);
			Assert.Equal(new DateTime(2024, 5, 6), m_Report.Cell("C2").Value);
			m_Report.Page.Attr.Size(xlOrientation.orLandscape, 80, PaperKind.A4);
			m_Report.Page.Attr.Margin(10, 10, 20, 20, 5, 5);
			m_Report.Page.Attr.Header("", "Head", "");
			m_Report.Page.Attr.Footer("", "", "&P");
			m_Report.Page.Attr.Center = xlPageCenter.pcHorz;
			m_Report.Page.Attr.PageOrder = xlPageOrder.poRightFromLeft;
			// Renaming the page renames its sheet, so the working file is read under "Renamed".
			m_Report.Page.Name = "Renamed";
			m_Report.Page.End();
			// The page list "1-2" counts two pages, so the total across both groups becomes 3.
			m_Report.Page.Begin("Other", "1-2");
			m_Report.Pos(0, 1).Value = 7;
			m_Report.Page.End();
			Assert.Equal(xlErrorNo.errNoError, m_Report.ErrorNo);
			Assert.Equal(3, m_Report.Page.TotalCount);

			ISheet sh = Group(0, "Renamed");
			Assert.Equal("山田", At(sh, "B2").StringCellValue);
			Assert.Equal(12.5, At(sh, "B3").NumericCellValue);
			Assert.Equal(new DateTime(2024, 5, 6), At(sh, "C2").DateCellValue);
			Assert.True(At(sh, "D2").BooleanCellValue);
			Assert.Equal(CellType.Blank, At(sh, "A1").CellType);
			Assert.Equal("B3*2", At(sh, "B4").CellFormula);
			Assert.Equal(25, At(sh, "B4").NumericCellValue);
			Assert.True(sh.PrintSetup.Landscape);
			Assert.Equal("Head", sh.Header.Center);
			Assert.True(sh.HorizontallyCenter && !sh.VerticallyCenter && sh.PrintSetup.LeftToRight);
			Assert.Equal("Other", Group(1, "Other").GetRow(0).GetCell(0).StringCellValue);
			Assert.Equal(7, At(Group(1, "Other"), "A2").NumericCellValue);
		}

		[Fact]
		public void CellFormatsApplyToEveryCellOfTheRangeAndShareStyles()
		{
			m_Report.Start.File();
			m_Report.Page.Begin("Report", "1");
			// One Attr covers every cell of A1:C3, so the font checks on C3 and A1 see the same
			// font.
			XlsCellAttr a = m_Report.Cell("A1:C3").Attr;
			a.FontStyle = xlFontStyle.xsBold | xlFontStyle.xsItalic;
			a.FontName = "Arial";
			a.FontPoint = 14;
			a.FontColor = xlColor.xcRed;
			a.FontULine = xlFontULine.fuDouble;
			// The colour is ORed into the line style value. A box draws only the range's outer
			// edges, so A1 gets top and left borders but no bottom, and C3 gets the bottom one.
			a.Box(xlBoxType.btBox, xlLineStyle.lsThick | (xlLineStyle)xlColor.xcBlue);
			a = m_Report.Cell("B2").Attr;
			a.Format = "#,##0.00";
			a.BackColor = xlColor.xcYellow;
			a.PosHorz = xlPosHorz.phCenter;
			a.PosVert = xlPosVert.pvCenter;
			// ptTurn90 is saved as a rotation of -90, and LineLeftUp below as the backward
			// diagonal border.
			a.PosTurn = xlPosTurn.ptTurn90;
			a.OverReturn = true;
			a.LineLeftUp = xlLineStyle.lsNormal;
			a = m_Report.Cell("E1").Attr;
			// pn03 with green ORed in is saved as AltBars with a green foreground.
			a.Pattern = xlPattern.pn03 | (xlPattern)xlColor.xcGreen;
			a.Fit = true;
			a.LineTop = xlLineStyle.lsDouble;
			// Joint merges the range, which is read back as the sheet's first merged region,
			// A5:C6.
			m_Report.Cell("A5:C6").Attr.Joint = true;
			// All four cells must end up with one shared style index rather than a style each.
			m_Report.Cell("G1:H2").Attr.FontColor = xlColor.xcPink;
			m_Report.Page.End();
			Assert.Equal(xlErrorNo.errNoError, m_Report.ErrorNo);

			ISheet sh = Group(0, "Report");
			IWorkbook wb = sh.Workbook;
			IFont f = At(sh, "C3").CellStyle.GetFont(wb);
			Assert.True(f.IsBold && f.IsItalic);
			Assert.Equal("Arial", f.FontName);
			Assert.Equal(14, f.FontHeightInPoints);
			Assert.Equal((short)xlColor.xcRed, f.Color);
			Assert.Equal(FontUnderlineType.Double, f.Underline);
			Assert.Equal(f.Index, At(sh, "A1").CellStyle.FontIndex);
			Assert.Single(new[] { "G1", "G2", "H1", "H2" }.Select(c => At(sh, c).CellStyle.Index).Distinct());
			ICellStyle s = At(sh, "A1").CellStyle;
			Assert.Equal(BorderStyle.Medium, s.BorderTop);
			Assert.Equal(BorderStyle.Medium, s.BorderLeft);
			Assert.Equal(BorderStyle.None, s.BorderBottom);
			Assert.Equal((short)xlColor.xcBlue, s.TopBorderColor);
			Assert.Equal(BorderStyle.Medium, At(sh, "C3").CellStyle.BorderBottom);
			Assert.Equal(BorderStyle.None, At(sh, "B2").CellStyle.BorderTop);
			s = At(sh, "B2").CellStyle;
			Assert.Equal("#,##0.00", s.GetDataFormatString());
			Assert.Equal(FillPattern.SolidForeground, s.FillPattern);
			Assert.Equal((short)xlColor.xcYellow, s.FillForegroundColor);
			Assert.Equal(HorizontalAlignment.Center, s.Alignment);
			Assert.Equal(VerticalAlignment.Center, s.VerticalAlignment);
			Assert.Equal(-90, s.Rotation);
			Assert.True(s.WrapText);
			Assert.Equal(BorderDiagonal.Backward, ((HSSFCellStyle)s).BorderDiagonal);
			s = At(sh, "E1").CellStyle;
			Assert.Equal(FillPattern.AltBars, s.FillPattern);
			Assert.Equal((short)xlColor.xcGreen, s.FillForegroundColor);
			Assert.True(s.ShrinkToFit);
			Assert.Equal(BorderStyle.Double, s.BorderTop);
			Assert.Equal("A5:C6", sh.GetMergedRegion(0).FormatAsString());
		}

		[Fact]
		public void CellEditingCopiesPastesClearsAndSizesTheSelection()
		{
			m_Report.Start.File();
			m_Report.Page.Begin("Report", "1");
			// B1 gets the formula A1 with no value. Copying A1:B2 to D5 shifts it, so E5 holds the
			// formula D5.
			m_Report.Cell("B1").Func("A1", null);
			m_Report.Cell("C1").Attr.BackColor = xlColor.xcCyan;
			// AttrNo is C1's style index after the fill. G1 below reuses it through Value2.
			int nAttr = m_Report.Cell("C1").AttrNo;
			m_Report.Cell("A1:B2").Copy("D5");
			// Copy with no target holds A3 until the next Paste, which puts it into F1.
			m_Report.Cell("A3").Copy();
			m_Report.Cell("F1").Paste();
			m_Report.Cell("A2").Clear();
			m_Report.Cell("G1").Value2(3, nAttr);
			// The saved width keeps 20.5, while ColWidth2 reads it back as the whole number 20.
			m_Report.Cell("B1").ColWidth = 20.5;
			m_Report.Cell("C1").ColWidth2 = 12;
			m_Report.Cell("B3").RowHeight2 = 30;
			Assert.Equal(20, m_Report.Cell("B1").ColWidth2);
			// Width and height belong to the whole column or row, so C9 reports C1's 12, and A3
			// reports B3's 30.
			Assert.Equal(12, m_Report.Cell("C9").ColWidth2);
			Assert.Equal(30, m_Report.Cell("A3").RowHeight2);
			// The used range now reaches column G and row 6, through the copy to D5:E6. That gives
			// 7 by 6 as counts, and 6 by 5 as the zero-based last column and row.
			Assert.Equal(new Size(7, 6), m_Report.GetMaxArea(xlPoint.ptMaxPoint));
			Assert.Equal(new Size(6, 5), m_Report.GetMaxData(xlPoint.ptEndPoint));
			m_Report.Page.End();
			Assert.Equal(xlErrorNo.errNoError, m_Report.ErrorNo);

			ISheet sh = Group(0, "Report");
			Assert.Equal("Title", At(sh, "D5").StringCellValue);
			Assert.Equal("Name", At(sh, "D6").StringCellValue);
			Assert.Equal("D5", At(sh, "E5").CellFormula);
			Assert.Equal("Total", At(sh, "F1").StringCellValue);
			Assert.Equal(CellType.Blank, At(sh, "A2").CellType);
			Assert.Equal(3, At(sh, "G1").NumericCellValue);
			Assert.Equal(nAttr, At(sh, "G1").CellStyle.Index);
			// The width is compared in 1/256 of a character, with precision 0.
			Assert.Equal(20.5 * 256, sh.GetColumnWidth(1), 0);
		}

		[Fact]
		public void NewWorkbookReportNamesTheSheetAndHoldsTheValues()
		{
			// With an empty FileName, Start.Create builds a fresh workbook, and Page.Begin creates
			// its sheet under the given name.
			m_Report.FileName = "";
			m_Report.Start.Create(xlVersion.ver2002);
			m_Report.Page.Begin("新規", "1");
			m_Report.Cell("A1").Value = "new";
			m_Report.Cell("A1").Attr.FontStyle = xlFontStyle.xsBold;
			m_Report.Page.End();
			Assert.Equal(xlErrorNo.errNoError, m_Report.ErrorNo);
			ISheet sh = Group(0, "新規");
			Assert.Equal("new", At(sh, "A1").StringCellValue);
			Assert.True(At(sh, "A1").CellStyle.GetFont(sh.Workbook).IsBold);
			Assert.False(sh.FitToPage);		// 新しいシートは等倍で印刷する
		}

		[Fact]
		public void RowAndColumnEditingChangesTheSheetAndItsUsedRange()
		{
			m_Report.Start.File();
			m_Report.Page.Begin("Report", "1");
			// On column A the sheet holds Title, Name and Total in rows 1-3. The copy puts Title
			// in row 6, the insert moves Name and Total to rows 3 and 4 and leaves row 2 empty,
			// and the delete removes Total.
			m_Report.RowCopy(0, 5);
			m_Report.RowInsert(1);
			m_Report.RowDelete(3);
			// Column A is copied to C. A new column A then shifts both to B and D, so the data
			// reaches column D and row 6.
			m_Report.ColumnCopy(0, 2);
			m_Report.ColumnInsert(0);
			Assert.Equal(new Size(4, 6), m_Report.GetMaxData());
			Assert.Equal(new Size(3, 5), m_Report.GetMaxArea());
			m_Report.RowClear(5);
			// Deleting the inserted column brings the data back to columns A and C, so the copied
			// Name ends up at C3.
			m_Report.ColumnDelete(0);
			m_Report.Page.End();
			Assert.Equal(xlErrorNo.errNoError, m_Report.ErrorNo);
			ISheet sh = Group(0, "Report");
			Assert.Equal("Title", At(sh, "A1").StringCellValue);
			Assert.Null(At(sh, "A2"));
			Assert.Equal("Name", At(sh, "C3").StringCellValue);
			Assert.Equal(CellType.Blank, At(sh, "A6")?.CellType ?? CellType.Blank);
		}

		[Fact]
		public void RepeatedBlocksBreakIntoPagesOrRunOnInOnePage()
		{
			m_Report.Start.File();
			m_Report.Page.Begin("Report", "1");
			for (int i = 0; i < 3; i++)
			{
				// With Next(true), each copy of the block goes on its own page. The values land in
				// B2, B5 and B8, and the group's page list becomes 1-3.
				m_Report.Page.Start(1);
				m_Report.Cell("B2").Value = "block" + i;
				m_Report.Page.Next(true);
			}
			m_Report.Page.End();
			m_Report.Page.Begin("Report", "1");
			for (int i = 0; i < 3; i++)
			{
				// Start(2, 2) repeats the Name and Total rows, and Next(false) runs the copies on
				// within one page. Column A then reads Name, Total three times in rows 1-6 with no
				// row breaks, and the formulas follow their copies as B2*2, B4*2 and B6*2.
				m_Report.Page.Start(2, 2);
				m_Report.Cell("B3").Value = i;
				m_Report.Cell("C3").Func("B3*2", null);		// 最初のブロックは上の行へコピーされる
				m_Report.Page.Next(false);
			}
			m_Report.Page.End();
			Assert.Equal(xlErrorNo.errNoError, m_Report.ErrorNo);
			Assert.Equal(4, m_Report.Page.TotalCount);

			FileData fd = (FileData)m_Report.GetFileData()[0];
			Assert.Equal("1-3", fd.strPage);
			ISheet sh = Group(0, "Report");
			// The working file keeps the template's other sheet at index 1.
			Assert.Equal(1, sh.Workbook.GetSheetIndex("Other"));
			Assert.Equal(new[] { "block0", "block1", "block2" }, new[] { At(sh, "B2"), At(sh, "B5"), At(sh, "B8") }.Select(c => c.StringCellValue));
			Assert.Equal("Total", At(sh, "A9").StringCellValue);
			Assert.Equal(new[] { 2, 5, 8 }, sh.RowBreaks);
			Assert.Equal("Report!$A$1:$C$3", sh.Workbook.GetPrintArea(0));		// コピーしたシートにも印刷範囲と印刷タイトル
			Assert.Equal("1:1", sh.RepeatingRows.FormatAsString());
			sh = Group(1, "Report");
			Assert.Empty(sh.RowBreaks);
			Assert.Equal(new[] { "Name", "Total", "Name", "Total", "Name", "Total" }, Enumerable.Range(0, 6).Select(r => sh.GetRow(r).GetCell(0).StringCellValue));
			Assert.Equal(new double[] { 0, 1, 2 }, new[] { "B2", "B4", "B6" }.Select(c => At(sh, c).NumericCellValue));
			Assert.Equal(new[] { "B2*2", "B4*2", "B6*2" }, new[] { "C2", "C4", "C6" }.Select(c => At(sh, c).CellFormula));
		}

		[Fact]
		public void ThousandsOfBlocksStillMakeAReadableBook()
		{
			m_Report.Start.File();
			m_Report.Page.Begin("Report", "1");
			// 1500 one-row blocks: block i lands in row i + 1, so block 1499 is in B1500.
			for (int i = 0; i < 1500; i++)
			{
				m_Report.Page.Start(2, 1);
				m_Report.Cell("B2").Value = i;
				m_Report.Page.Next(false);
			}
			m_Report.Page.End();
			Assert.Equal(xlErrorNo.errNoError, m_Report.ErrorNo);
			ISheet sh = Group(0, "Report");
			Assert.Equal(1499, At(sh, "B1500").NumericCellValue);
			Assert.Equal("Report!$A$1:$C$3", sh.Workbook.GetPrintArea(0));
		}

		[Fact]
		public void CancelDiscardsTheGroupsBuiltSoFar()
		{
			m_Report.Start.File();
			m_Report.Page.Begin("Report", "1");
			m_Report.Page.End();
			// The first group's working file exists after Page.End, and Cancel deletes it.
			string strFile = ((FileData)m_Report.GetFileData()[0]).strFileName;
			Assert.True(File.Exists(strFile));
			Assert.False(m_Report.Out.IsPrint);
			m_Report.Out.Cancel();
			Assert.False(File.Exists(strFile));
			// After Cancel the report needs a new start, so Out.File fails with errStartOut.
			m_Report.Out.File(Path.Combine(Path.GetTempPath(), "flow_cancel.xls"));
			Assert.Equal(xlErrorNo.errStartOut, m_Report.ErrorNo);
		}

		[Fact]
		public void ReportErrorsRaiseTheErrorEventWithTheirMessage()
		{
			xlErrorNo raised = xlErrorNo.errNoError;
			m_Report.Error += (s, e) => raised = e.ErrorNo;
			// check resets the captured event value, runs the action, then compares the event,
			// ErrorNo and ErrorMessage. The last check shows that a successful call resets ErrorNo
			// to no error and ErrorMessage to an empty string.
			Action<Action, xlErrorNo, string> check = (act, no, msg) =>
			{
				raised = xlErrorNo.errNoError;
				act();
				Assert.Equal(no, raised);
				Assert.Equal(no, m_Report.ErrorNo);
				Assert.Equal(msg, m_Report.ErrorMessage);
			};
			m_Report.Start.File();
			check(() => m_Report.Page.Begin("Missing", "1"), xlErrorNo.errNotSheet, "指定したシートがありません。");
			check(() => m_Report.Page.Begin("", "1"), xlErrorNo.errParam, "パラメータが不正です。");
			m_Report.Page.Begin("Report", "1");
			m_Report.Page.Start(1);
			// Between Page.Start and Page.Next, changing a page attribute such as the header gives
			// errInStartNext.
			check(() => m_Report.Page.Attr.Header("", "x", ""), xlErrorNo.errInStartNext, "コメント行1行の行開始はできません。");
			m_Report.Page.Next(true);
			// A slash in the page name is rejected as a parameter error.
			check(() => m_Report.Page.Name = "a/b", xlErrorNo.errParam, "パラメータが不正です。");
			check(() => m_Report.Cell("A1").Value = "x", xlErrorNo.errNoError, "");
			m_Report.Page.End();
			// The failed Begin calls added no group, so only the Report group remains.
			Assert.Equal(1, m_Report.GetFileData().Count);
		}

		[Fact]
		public void GetCellPosGivesZeroBasedColumnAndRowOrNegative()
		{
			XlsCrtR.XlsCrt crt = new XlsCrtR.XlsCrt(800912677, typeof(XlsReport));
			// GetCellPos parses an A1 name into a Size of zero-based column and row. A malformed
			// name, or column IW (past the 256 columns of an xls sheet), gives (-1, -1).
			Assert.Equal(new Size(1, 2), crt.GetCellPos("B3"));
			Assert.Equal(new Size(-1, -1), crt.GetCellPos("3B"));
			Assert.Equal(new Size(-1, -1), crt.GetCellPos("IW1"));
		}
	}
}
