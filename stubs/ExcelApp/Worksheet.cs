// Stand-in for Excel automation ("Excel.Application"): Sheets, Worksheet, Range and PageSetup over NPOI,
// as invoked by late binding from XlsReportNet20.cs and PageSetup.cs.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace ExcelApp
{
	public class Sheets
	{
		Workbook m_Workbook;
		Dictionary<ISheet, Worksheet> m_Worksheet = new Dictionary<ISheet, Worksheet>();	// シート毎に同じオブジェクトを返す (貼り付けた図を持つため)

		internal Sheets(Workbook wb)
		{
			m_Workbook = wb;
		}

		public int Count { get { return m_Workbook.m_Book.NumberOfSheets; } }

		// Index: 1 から始まる番号かシート名
		public Worksheet this[object Index]
		{
			get
			{
				HSSFWorkbook book = m_Workbook.m_Book;
				ISheet sheet = (Index is string) ? book.GetSheet((string)Index) : book.GetSheetAt((int)Index - 1);
				Worksheet ws;
				if(!m_Worksheet.TryGetValue(sheet, out ws))
					m_Worksheet[sheet] = ws = new Worksheet(m_Workbook, sheet);
				return ws;
			}
		}

		internal void Remove(ISheet sheet)
		{
			m_Worksheet.Remove(sheet);
		}

		// 貼り付けた図をシートの描画に書き出す
		internal void SaveShapes()
		{
			foreach(Worksheet ws in m_Worksheet.Values)
				ws.Shapes.Save();
		}
	}

	public class Worksheet
	{
		Workbook m_Workbook;
		internal ISheet m_Sheet;
		Shapes m_Shapes;
		PageSetup m_PageSetup;

		internal Worksheet(Workbook wb, ISheet sheet)
		{
			m_Workbook = wb;
			m_Sheet = sheet;
			m_Shapes = new Shapes(this);
			m_PageSetup = new PageSetup(sheet);
		}

		int Index { get { return m_Workbook.m_Book.GetSheetIndex(m_Sheet); } }

		public string Name
		{
			get { return m_Sheet.SheetName; }
			set { m_Workbook.m_Book.SetSheetName(Index, value); }
		}
		public Shapes Shapes { get { return m_Shapes; } }
		public PageSetup PageSetup { get { return m_PageSetup; } }

		// Cells(行, 列)  1 から
		[IndexerName("Cells")]
		public Range this[int RowIndex, int ColumnIndex]
		{
			get { return new Range(this, RowIndex - 1, ColumnIndex - 1); }
		}

		public void Delete()
		{
			m_Workbook.Sheets.Remove(m_Sheet);
			m_Workbook.m_Book.RemoveSheetAt(Index);
		}

		// After のシートの後ろへ、値・書式・列幅・行高・結合・ページ設定(印刷範囲・タイトルを含む)ごと写す。
		// 同名のシートがあれば Excel と同じく "名前 (2)" とする
		public void Copy(Worksheet After)
		{
			// Only After is taken here; Excel's Copy also takes Before and, when neither is given,
			// copies the sheet into a new workbook.
			HSSFWorkbook dest = After.m_Workbook.m_Book;
			string strName = m_Sheet.SheetName;
			for(int n = 2; dest.GetSheet(strName) != null; n++)
				strName = m_Sheet.SheetName + " (" + n + ")";
			m_Sheet.CopyTo(dest, strName, true, true);
			dest.SetSheetOrder(strName, After.Index + 1);
			// 印刷範囲と印刷タイトルはブックの名前定義なので、別に写す
			ISheet sheet = dest.GetSheet(strName);
			string strArea = m_Workbook.m_Book.GetPrintArea(Index);
			if(strArea != null)
				dest.SetPrintArea(dest.GetSheetIndex(sheet), strArea.Substring(strArea.IndexOf('!') + 1));
			sheet.RepeatingRows = m_Sheet.RepeatingRows;
			sheet.RepeatingColumns = m_Sheet.RepeatingColumns;
		}

		// クリップボードの図を Destination のセルに貼り付ける
		public void Paste(object Destination)
		{
			m_Shapes.Paste((Range)Destination);
		}

		// Replace=true: このシートだけを選択し、アクティブにする
		public void Select(object Replace)
		{
			// Replace is ignored here; in Excel, Replace set to false adds the sheet to the
			// current selection instead of replacing it.
			m_Workbook.m_Book.SetActiveSheet(Index);
			m_Workbook.m_Book.SetSelectedTab(Index);
		}

		// 印刷は Excel 自身の仕事で、ここでは作り直さない: 呼び出しを受けるだけ
		public void PrintOut(object From, object To, object Copies, object Preview, object ActivePrinter)
		{
		}

		// 列の幅・行の高さ(ポイント)
		internal double ColWidth(int nCol)
		{
			return ((HSSFSheet)m_Sheet).GetColumnWidthInPixels(nCol) * 72.0 / 96.0;
		}
		internal double RowHeight(int nRow)
		{
			IRow row = m_Sheet.GetRow(nRow);
			return (row != null) ? row.HeightInPoints : m_Sheet.DefaultRowHeightInPoints;
		}
	}

	public class Range
	{
		internal Worksheet m_Worksheet;
		internal int m_nRow, m_nCol;	// 0 から

		internal Range(Worksheet ws, int nRow, int nCol)
		{
			m_Worksheet = ws;
			m_nRow = nRow;
			m_nCol = nCol;
		}

		public bool Select()
		{
			return Activate();
		}

		public bool Activate()
		{
			m_Worksheet.m_Sheet.ActiveCell = new CellAddress(m_nRow, m_nCol);
			return true;
		}

		// セル左上の位置(ポイント、シートの左上から)
		internal double Left
		{
			get { double x = 0; for(int c = 0; c < m_nCol; c++) x += m_Worksheet.ColWidth(c); return x; }
		}
		internal double Top
		{
			get { double y = 0; for(int r = 0; r < m_nRow; r++) y += m_Worksheet.RowHeight(r); return y; }
		}
	}

	public class PageSetup
	{
		ISheet m_Sheet;

		internal PageSetup(ISheet sheet)
		{
			m_Sheet = sheet;
		}

		/// <summary>
		/// These properties can only be set here, whereas Excel's PageSetup also returns them.
		/// </summary>
		public int FirstPageNumber
		{
			set { m_Sheet.PrintSetup.UsePage = true; m_Sheet.PrintSetup.PageStart = (short)value; }
		}
		public string LeftHeader { set { m_Sheet.Header.Left = value; } }
		public string CenterHeader { set { m_Sheet.Header.Center = value; } }
		public string RightHeader { set { m_Sheet.Header.Right = value; } }
		public string LeftFooter { set { m_Sheet.Footer.Left = value; } }
		public string CenterFooter { set { m_Sheet.Footer.Center = value; } }
		public string RightFooter { set { m_Sheet.Footer.Right = value; } }
	}
}
