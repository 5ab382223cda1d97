/*
 * Tests saving, printing and previewing through the XlsReport control, checking results by reading
 * the saved xls files back with NPOI. Each test gets its own temp folder and report, which Dispose
 * removes. TwoGroups writes a formatted template and builds two page groups on its first sheet,
 * which is the starting point for the save, progress, print and preview tests. Preview finds this
 * report's preview window among the open forms through its private m_XlsReport field. Text reads a
 * control's text, or the second panel of a status bar.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Xunit;
using Crt = XlsCrtR;

namespace XlsReport.Tests
{
	// Saving and printing through Excel automation (stand-in: stubs/ExcelApp over NPOI), driven by the XlsReport control
	public class ExcelTests : IDisposable
	{
		readonly string m_dir = Path.Combine(Path.GetTempPath(), "excel_" + Guid.NewGuid().ToString("N"));
		readonly XlsReport m_rep = new XlsReport();

		public ExcelTests() { Directory.CreateDirectory(m_dir); }
		/// <summary>
		/// The report is disposed first, then the folder and every file in it are deleted.
		/// </summary>
		public void Dispose() { m_rep.Dispose(); Directory.Delete(m_dir, true); }

		static HSSFWorkbook Load(string file)
		{
			// The file stream closes once the workbook is read, so the file can be deleted
			// afterwards.
			using (FileStream fs = File.OpenRead(file))
				return new HSSFWorkbook(fs);
		}

		// Template "Tpl": B2 bold "0.00", C2 =B2*2, row 2 25pt, column B 15 chars, B4:C5 merged, landscape; a second sheet "Two".
		// Report: two groups on "Tpl", B2 = 1.5 and 2.25.
		void TwoGroups()
		{
			HSSFWorkbook wb = new HSSFWorkbook();
			ISheet sh = wb.CreateSheet("Tpl");
			ICellStyle st = wb.CreateCellStyle();
			IFont f = wb.CreateFont();
			f.IsBold = true;
			st.SetFont(f);
			st.DataFormat = wb.CreateDataFormat().GetFormat("0.00");
			IRow r = sh.CreateRow(1);
			r.HeightInPoints = 25;
			r.CreateCell(1).CellStyle = st;
			r.CreateCell(2).SetCellFormula("B2*2");
			sh.SetColumnWidth(1, 15 * 256);
			// Zero-based rows 3-4 and columns 1-2 make the merged range B4:C5.
			sh.AddMergedRegion(new CellRangeAddress(3, 4, 1, 2));
			sh.PrintSetup.Landscape = true;
			wb.CreateSheet("Two");
			m_rep.FileName = Path.Combine(m_dir, "tpl.xls");
			using (FileStream fs = File.Create(m_rep.FileName))
				wb.Write(fs);
			m_rep.Start.File();
			foreach (double v in new[] { 1.5, 2.25 })
			{
				m_rep.Page.Begin("Tpl", "1");
				m_rep.Cell("B2").Value = v;
				m_rep.Page.End();
			}
		}

		[Fact]
		public void OutFileWritesEachGroupAsASheetInGroupOrder()
		{
			TwoGroups();
			// DefaultSheet counts from 1. The value 2 selects the second sheet, which the saved
			// workbook reports as ActiveSheetIndex 1.
			m_rep.Option.DefaultSheet = 2;
			m_rep.Option.DefaultCell = "C4";
			string file = Path.Combine(m_dir, "out.xls");
			m_rep.Out.File(file);
			Assert.Equal(xlErrorNo.errNoError, m_rep.ErrorNo);

			HSSFWorkbook wb = Load(file);
			Assert.Equal(2, wb.NumberOfSheets);
			Assert.Equal("Tpl", wb.GetSheetName(0));
			// Both groups come from the sheet "Tpl", and the second copy gets " (2)" added to its
			// name.
			Assert.Equal("Tpl (2)", wb.GetSheetName(1));
			for (int i = 0; i < 2; i++)
			{
				ISheet sh = wb.GetSheetAt(i);
				ICell c = sh.GetRow(1).GetCell(1);
				Assert.Equal(i == 0 ? 1.5 : 2.25, c.NumericCellValue);
				Assert.Equal(i == 0 ? 3 : 4.5, sh.GetRow(1).GetCell(2).NumericCellValue);	// the formula's result as Excel saves it
				Assert.Equal("0.00", c.CellStyle.GetDataFormatString());
				Assert.True(c.CellStyle.GetFont(wb).IsBold);
				Assert.Equal(25, sh.GetRow(1).HeightInPoints);
				Assert.Equal(15 * 256, sh.GetColumnWidth(1));
				Assert.Equal("B4:C5", sh.GetMergedRegion(0).FormatAsString());
				Assert.True(sh.PrintSetup.Landscape);
			}
			// Option.DefaultSheet / DefaultCell: the second group's sheet and its C4 are active
			Assert.Equal(1, wb.ActiveSheetIndex);
			Assert.Equal("C4", wb.GetSheetAt(1).ActiveCell.FormatAsString());

			// The same file is read back through the report's XlsCrtR reader. SheetNo is
			// zero-based here, so 1 is the second group's sheet.
			Crt.XlsCrt crt = m_rep.XlsCrtR;
			crt.ReadBook(file);
			Assert.Equal(2, crt.SheetCount);
			crt.SheetNo = 1;
			Assert.Equal(2.25, Convert.ToDouble(crt.get_Cell("B2").Value));
			crt.CloseBook(false);
		}

		[Fact]
		public void OutFilePastesACanvasPictureAtItsCell()
		{
			TwoGroups();
			// A third group on Tpl is added after the two from TwoGroups. Only the third sheet
			// gets the canvas picture, so the first sheet has no drawing patriarch at all.
			m_rep.Page.Begin("Tpl", "1");
			m_rep.Cell("C4").Canvas.Draw(new System.Drawing.Bitmap(40, 20));
			m_rep.Page.End();
			string file = Path.Combine(m_dir, "out.xls");
			m_rep.Out.File(file);
			Assert.Equal(xlErrorNo.errNoError, m_rep.ErrorNo);
			HSSFWorkbook wb = Load(file);
			Assert.Null(wb.GetSheetAt(0).DrawingPatriarch);
			HSSFPicture pic = (HSSFPicture)((HSSFPatriarch)wb.GetSheetAt(2).DrawingPatriarch).Children[0];
			HSSFClientAnchor a = (HSSFClientAnchor)pic.Anchor;
			// The anchor's row and column are zero-based, and CellReference turns them back into
			// an A1 name.
			Assert.Equal("C4", new CellReference(a.Row1, a.Col1).FormatAsString());
		}

		[Fact]
		public void OutFileIntoAMissingFolderGivesSaveAbort()
		{
			TwoGroups();
			// The folder "no" doesn't exist, so the save fails with errSaveAbort.
			m_rep.Out.File(Path.Combine(m_dir, "no", "out.xls"));
			Assert.Equal(xlErrorNo.errSaveAbort, m_rep.ErrorNo);
		}

		[Fact]
		public void ProgressFiresDuringTheSaveAndStopEndsIt()
		{
			TwoGroups();
			// With the dialog off, the handler sees every progress step. It counts the calls,
			// checks that each one is pgFile, and copies the stop flag into e.Stop.
			m_rep.Option.ProgressDialog = false;
			int fired = 0;
			bool stop = false;
			m_rep.Progress += (s, e) => { fired++; Assert.Equal(xlProgressType.pgFile, e.Type); e.Stop = stop; };
			string file = Path.Combine(m_dir, "out.xls");
			m_rep.Out.File(file);
			Assert.Equal(xlErrorNo.errNoError, m_rep.ErrorNo);
			Assert.True(fired >= 2);

			fired = 0;
			stop = true;
			// Because Stop is set on the first event, the save ends there: exactly one event,
			// errSaveStop, and no file written.
			m_rep.Out.File(Path.Combine(m_dir, "stopped.xls"));
			Assert.Equal(xlErrorNo.errSaveStop, m_rep.ErrorNo);
			Assert.Equal(1, fired);
			Assert.False(File.Exists(Path.Combine(m_dir, "stopped.xls")));
		}

		[Fact]
		public void ExcelModePrintRunsXlsPrintToTheEnd()
		{
			TwoGroups();
			m_rep.Option.ExcelMode = true;
			m_rep.Option.ProgressDialog = false;
			int printing = 0;
			m_rep.Progress += (s, e) => { if (e.Type == xlProgressType.pgPrint) printing++; };
			m_rep.Out.DoPrint("excel", 1);	// copies given: Out.DoPrint() would first read the printer's Copies (print issue)
			Assert.Equal(xlErrorNo.errNoError, m_rep.ErrorNo);
			// A print of two groups must report at least two pgPrint steps.
			Assert.True(printing >= 2);
		}

		// this report's preview window (other test classes may have theirs open)
		frmPreView Preview()
		{
			// Application.OpenForms can hold preview windows of other reports. The private
			// m_XlsReport field is therefore read by reflection to pick this report's window, and
			// null is returned when none is open.
			foreach (Form f in Application.OpenForms)
				if (f is frmPreView && typeof(frmPreView).GetField("m_XlsReport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) == m_rep)
					return (frmPreView)f;
			return null;
		}

		static string Text(Form f, string name)
		{
			Control c = f.Controls.Find(name, true)[0];
			// For a StatusBar, panel 1 is read instead of the control's own Text. The preview test
			// expects the sheet name there.
			return (c is StatusBar) ? ((StatusBar)c).Panels[1].Text : c.Text;
		}

		[Fact]
		public void ExcelModePreviewShowsTheMergedWorkbook()
		{
			TwoGroups();
			m_rep.Option.ExcelMode = true;
			m_rep.CtrlMode = xlCtrlMode.cmHide;	// preview in the frmPreView window
			m_rep.Out.PreView();
			Assert.Equal(xlErrorNo.errNoError, m_rep.ErrorNo);
			frmPreView frm = Preview();
			// Before Next is clicked, the status bar shows the first sheet, "Tpl".
			Assert.Equal("Tpl", Text(frm, "statusBar"));
			((Button)frm.Controls.Find("btnNext", true)[0]).PerformClick();
			// only the workbook merged by Excel has a sheet named "Tpl (2)"
			Assert.Equal("Tpl (2)", Text(frm, "statusBar"));
			frm.Close();
		}

		[Fact]
		public void PreviewSaveButtonWritesTheSameFileAsOutFile()
		{
			TwoGroups();
			string saved = Path.Combine(m_dir, "saved.xls"), file = Path.Combine(m_dir, "out.xls");
			m_rep.Option.SaveName = saved;
			m_rep.Option.SaveMessage = "";
			m_rep.CtrlMode = xlCtrlMode.cmHide;
			m_rep.Out.PreView();
			frmPreView frm = Preview();
			// Clicking btnSave opens a modal save dialog that blocks this thread. This WinForms
			// timer runs inside the dialog's message loop, looks every 50 ms for a form owned by
			// the preview that has an AcceptButton, and clicks it.
			Timer t = new Timer { Interval = 50 };
			t.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
					if (f.Owner == frm && f.AcceptButton != null) { t.Stop(); f.AcceptButton.PerformClick(); return; }	// the save dialog's Save
			};
			t.Start();
			((Button)frm.Controls.Find("btnSave", true)[0]).PerformClick();
			frm.Close();
			Assert.Equal(xlErrorNo.errNoError, m_rep.ErrorNo);
			// The same report is saved again with Out.File. Both files must have the same sheets,
			// in the same order, with the same B2 values.
			m_rep.Out.File(file);
			HSSFWorkbook a = Load(saved), b = Load(file);
			Assert.Equal(b.NumberOfSheets, a.NumberOfSheets);
			for (int i = 0; i < a.NumberOfSheets; i++)
			{
				Assert.Equal(b.GetSheetName(i), a.GetSheetName(i));
				Assert.Equal(b.GetSheetAt(i).GetRow(1).GetCell(1).NumericCellValue, a.GetSheetAt(i).GetRow(1).GetCell(1).NumericCellValue);
			}
		}
	}
}
