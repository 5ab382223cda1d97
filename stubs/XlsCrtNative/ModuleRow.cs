// Replacement for the native .xls engine (XlsCrt.dll): row and column delete, clear, insert, copy and paste, over NPOI.
using System;
using System.Collections.Generic;
using NPOI.HSSF.Model;
using NPOI.HSSF.UserModel;
using NPOI.SS;
using NPOI.SS.Formula;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace XlsCrtR
{
	// コピーしたセル1個(値・数式・書式)
	internal class CellBuf
	{
		public int				Pos;		// 行バッファでは列、列バッファでは行
		public ICellStyle		Style;
		public CellType			Type;		// 値(数式ならキャッシュ値)の種類
		public double			Num;
		public IRichTextString	Str;
		public bool				Bool;
		public byte				Err;
		public string			Formula;	// 数式(無ければnull)
	}
	// コピーした行の並び
	internal class RowBuf
	{
		public int				Sheet, Row;	// コピー元シートNo・先頭行
		public List<CellBuf>[]	Cells;		// 行毎のセル(行が無ければnull)
		public short[]			Height;		// 行高(1/20pt)
		public bool[]			Hidden;
		public ICellStyle[]		Style;		// 行の書式(無ければnull)
		public List<CellRangeAddress> Merged = new List<CellRangeAddress>();	// ブロック内の結合セル
	}
	// コピーした列1本
	internal class ColBuf
	{
		public int				Sheet, Col;	// コピー元シートNo・列
		public List<CellBuf>	Cells = new List<CellBuf>();
		public int				Width;		// 列幅(1/256文字)
		public bool				Hidden;
	}

	public static unsafe partial class Module
	{
		const int MaxRow = 65535, MaxCol = 255;		// BIFF8の上限

		#region 行
		// count<0 は最終行まで
		public static int XM_RowDelete(int hBook, int sheetNo, int sy, int count)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			int last = sh.LastRowNum;
			if (count < 0)
				count = last - sy + 1;
			if (count <= 0 || sy > MaxRow)
				return 0;
			RemoveMerged(sh, sy, sy + count - 1, 0, MaxCol);
			for (int y = sy; y < sy + count; y++)
			{
				IRow r = sh.GetRow(y);
				if (r != null)
					sh.RemoveRow(r);
			}
			if (sy + count <= last)
				ShiftRows(sh, sy + count, last, -count);
			return 0;
		}
		// 値のみ消す(書式は残す)
		public static int XM_RowClear(int hBook, int sheetNo, int sy, int count)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			if (count < 0)
				count = sh.LastRowNum - sy + 1;
			for (int y = sy; y < sy + count; y++)
			{
				IRow r = sh.GetRow(y);
				if (r != null)
					foreach (ICell c in r)
						c.SetBlank();
			}
			return 0;
		}
		public static int XM_RowInsert(int hBook, int sheetNo, int sy, int count)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			if (count < 0 || sy + count > MaxRow)
				return -1;				// errInsert
			int last = sh.LastRowNum;
			if (count == 0 || sh.PhysicalNumberOfRows == 0 || sy > last)
				return 0;
			if (last + count > MaxRow)
				return -1;				// 下端からはみ出す
			ShiftRows(sh, sy, last, count);				// 挿入した行は空になる(行高も標準)
			return 0;
		}
		// dy=-1 はバッファへのコピーのみ
		public static int XM_RowCopy(int hBook, int sheetNo, int sy, int dy)
		{
			return XM_RowCopyEx(hBook, sheetNo, sy, 1, sheetNo, dy);
		}
		public static int XM_RowPaste(int hBook, int sheetNo, int dy)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			Book b = GetBook(hBook);
			if (b.RowCopy == null || dy + b.RowCopy.Cells.Length - 1 > MaxRow)
				return -1;				// errPaste
			PasteRows(b.Wb, b.RowCopy, sheetNo, dy);
			return 0;
		}
		// sheetNoの sy から count 行を dstSheetNo の dy 行へ上書きコピー(値・書式・行高・ブロック内の結合セル)
		// dy=-1 はバッファへのコピーのみ、count<0 は最終行まで
		public static int XM_RowCopyEx(int hBook, int sheetNo, int sy, int count, int dstSheetNo, int dy)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null || GetSheet(hBook, dstSheetNo) == null)
				return SheetError(hBook);
			if (count < 0)
				count = sh.LastRowNum - sy + 1;
			if (count <= 0 || sy + count - 1 > MaxRow || dy + count - 1 > MaxRow)
				return -1;				// errCopy
			Book b = GetBook(hBook);
			RowBuf rb = CopyRows(sh, sheetNo, sy, count);
			if (dy < 0)
				b.RowCopy = rb;
			else
				PasteRows(b.Wb, rb, dstSheetNo, dy);
			return 0;
		}

		// 行をずらす(NPOIは上へずらすと結合セルを落とすので、結合セルは自分で移す。
		// また行の無い所から移した先と、移って空いた行に元の行高を残すので、それらの行は標準の行に戻す)
		static void ShiftRows(ISheet sh, int start, int last, int n)
		{
			bool[] blank = new bool[last - start + 1];
			for (int y = start; y <= last; y++)
				blank[y - start] = sh.GetRow(y) == null;
			List<CellRangeAddress> moved = new List<CellRangeAddress>();
			for (int i = sh.NumMergedRegions - 1; i >= 0; i--)
			{
				CellRangeAddress m = sh.GetMergedRegion(i);
				if (m.FirstRow >= start)
				{
					moved.Add(m);
					sh.RemoveMergedRegion(i);
				}
			}
			sh.ShiftRows(start, last, n, true, false);
			for (int y = Math.Min(start, start + n); y <= Math.Max(last, last + n); y++)
			{
				IRow r = sh.GetRow(y);
				if (r != null && (y - n < start || y - n > last || blank[y - n - start]))
					sh.RemoveRow(r);
			}
			foreach (CellRangeAddress m in moved)
				sh.AddMergedRegion(new CellRangeAddress(m.FirstRow + n, m.LastRow + n, m.FirstColumn, m.LastColumn));
		}
		// 行の写しを取る
		static RowBuf CopyRows(HSSFSheet sh, int sheetNo, int sy, int count)
		{
			RowBuf rb = new RowBuf();
			rb.Sheet = sheetNo;
			rb.Row = sy;
			rb.Cells = new List<CellBuf>[count];
			rb.Height = new short[count];
			rb.Hidden = new bool[count];
			rb.Style = new ICellStyle[count];
			for (int i = 0; i < count; i++)
			{
				IRow r = sh.GetRow(sy + i);
				if (r == null)
					continue;
				rb.Cells[i] = new List<CellBuf>();
				foreach (ICell c in r)
					rb.Cells[i].Add(CopyCell(c, c.ColumnIndex));
				rb.Height[i] = r.Height;
				rb.Hidden[i] = r.ZeroHeight;
				rb.Style[i] = r.IsFormatted ? r.RowStyle : null;
			}
			foreach (CellRangeAddress m in sh.MergedRegions)
				if (m.FirstRow >= sy && m.LastRow < sy + count)
					rb.Merged.Add(m.Copy());
			return rb;
		}
		// 行の写しを dy から貼り付ける(貼り付け先の行は置き換える)
		static void PasteRows(HSSFWorkbook wb, RowBuf rb, int sheetNo, int dy)
		{
			ISheet sh = wb.GetSheetAt(sheetNo);
			int count = rb.Cells.Length;
			RemoveMerged(sh, dy, dy + count - 1, 0, MaxCol);
			for (int i = 0; i < count; i++)
			{
				IRow r = sh.GetRow(dy + i);
				if (r != null)
					sh.RemoveRow(r);
				if (rb.Cells[i] == null)
					continue;
				r = sh.CreateRow(dy + i);
				r.Height = rb.Height[i];
				r.ZeroHeight = rb.Hidden[i];
				if (rb.Style[i] != null)
					r.RowStyle = rb.Style[i];
				foreach (CellBuf cb in rb.Cells[i])
					PasteCell(wb, cb, r.CreateCell(cb.Pos), rb.Sheet, dy - rb.Row, 0);
			}
			foreach (CellRangeAddress m in rb.Merged)
				sh.AddMergedRegion(new CellRangeAddress(m.FirstRow - rb.Row + dy, m.LastRow - rb.Row + dy, m.FirstColumn, m.LastColumn));
		}
		#endregion

		#region 列
		// count<0 は最終列まで
		public static int XM_ColumnDelete(int hBook, int sheetNo, int sx, int count)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			if (count < 0)
				count = MaxCol - sx + 1;
			if (count <= 0 || sx > MaxCol)
				return 0;
			RemoveMerged(sh, 0, MaxRow, sx, sx + count - 1);
			foreach (IRow r in sh)
				for (int x = sx, last = r.LastCellNum; x < last; x++)
				{
					ICell c = r.GetCell(x);
					if (c != null && x < sx + count)
						r.RemoveCell(c);
					else if (c != null)
						MoveCell(r, c, x - count);
				}
			for (int x = sx; x <= MaxCol; x++)
				CopyColumnWidth(sh, x + count, x);
			ShiftMerged(sh, sx + count, -count);
			if (sx + count <= MaxCol)
				ShiftColumnFormulas(sh, sx + count, MaxCol, -count);
			return 0;
		}
		// 値のみ消す(書式は残す)
		public static int XM_ColumnClear(int hBook, int sheetNo, int sx, int count)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			if (count < 0)
				count = MaxCol - sx + 1;
			foreach (IRow r in sh)
				for (int x = sx; x < sx + count; x++)
				{
					ICell c = r.GetCell(x);
					if (c != null)
						c.SetBlank();
				}
			return 0;
		}
		public static int XM_ColumnInsert(int hBook, int sheetNo, int sx, int count)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			if (count < 0 || sx + count > MaxCol)
				return -1;				// errInsert
			foreach (IRow r in sh)
				if (r.LastCellNum - 1 + count > MaxCol && r.LastCellNum - 1 >= sx)
					return -1;			// 右端からはみ出す
			foreach (IRow r in sh)
				for (int x = r.LastCellNum - 1; x >= sx; x--)
				{
					ICell c = r.GetCell(x);
					if (c != null)
						MoveCell(r, c, x + count);
				}
			for (int x = MaxCol; x >= sx; x--)
				CopyColumnWidth(sh, x - count >= sx ? x - count : -1, x);
			ShiftMerged(sh, sx, count);
			if (count > 0)
				ShiftColumnFormulas(sh, sx, MaxCol - count, count);
			return 0;
		}
		// dx=-1 はバッファへのコピーのみ
		public static int XM_ColumnCopy(int hBook, int sheetNo, int sx, int dx)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			if (sx > MaxCol || dx > MaxCol)
				return -1;				// errCopy
			Book b = GetBook(hBook);
			ColBuf cb = new ColBuf();
			cb.Sheet = sheetNo;
			cb.Col = sx;
			cb.Width = (int)sh.GetColumnWidth(sx);
			cb.Hidden = sh.IsColumnHidden(sx);
			foreach (IRow r in sh)
			{
				ICell c = r.GetCell(sx);
				if (c != null)
					cb.Cells.Add(CopyCell(c, r.RowNum));
			}
			if (dx < 0)
				b.ColCopy = cb;
			else
				PasteColumn(b.Wb, cb, sheetNo, dx);
			return 0;
		}
		public static int XM_ColumnPaste(int hBook, int sheetNo, int dx)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			Book b = GetBook(hBook);
			if (b.ColCopy == null || dx > MaxCol)
				return -1;				// errPaste
			PasteColumn(b.Wb, b.ColCopy, sheetNo, dx);
			return 0;
		}

		// 列の写しを dx に貼り付ける(貼り付け先の列は置き換える)
		static void PasteColumn(HSSFWorkbook wb, ColBuf cb, int sheetNo, int dx)
		{
			ISheet sh = wb.GetSheetAt(sheetNo);
			foreach (IRow r in sh)
			{
				ICell c = r.GetCell(dx);
				if (c != null)
					r.RemoveCell(c);
			}
			foreach (CellBuf b in cb.Cells)
			{
				IRow r = sh.GetRow(b.Pos) ?? sh.CreateRow(b.Pos);
				PasteCell(wb, b, r.CreateCell(dx), cb.Sheet, 0, dx - cb.Col);
			}
			sh.SetColumnWidth(dx, cb.Width);
			sh.SetColumnHidden(dx, cb.Hidden);
		}
		// セルを列 x へ移す(NPOIの MoveCell はセルのレコードを元の列の位置に残すので、後でその列のセルを書き換えると移したセルが消える)
		static void MoveCell(IRow r, ICell c, int x)
		{
			CellBuf cb = CopyCell(c, x);
			r.RemoveCell(c);
			PasteCell((HSSFWorkbook)r.Sheet.Workbook, cb, r.CreateCell(x), 0, 0, 0);
		}
		// 列幅・非表示を src から dst へ(src<0 または範囲外なら標準に戻す)
		static void CopyColumnWidth(ISheet sh, int src, int dst)
		{
			bool std = src < 0 || src > MaxCol;
			sh.SetColumnWidth(dst, std ? sh.DefaultColumnWidth * 256 : (int)sh.GetColumnWidth(src));
			sh.SetColumnHidden(dst, !std && sh.IsColumnHidden(src));
		}
		// 列 first～last を n 列ずらした後、ブックの数式と名前の参照をずらす(行は NPOI の ShiftRows がずらす)
		static void ShiftColumnFormulas(HSSFSheet sh, int first, int last, int n)
		{
			HSSFWorkbook wb = (HSSFWorkbook)sh.Workbook;
			int sheetNo = wb.GetSheetIndex(sh);
			int ext = wb.Workbook.CheckExternSheet(sheetNo);
			FormulaShifter fs = FormulaShifter.CreateForColumnShift(ext, sh.SheetName, first, last, n, SpreadsheetVersion.EXCEL97);
			for (int i = 0; i < wb.NumberOfSheets; i++)
				((HSSFSheet)wb.GetSheetAt(i)).Sheet.UpdateFormulasAfterCellShift(fs, i == sheetNo ? ext : -1);	// 他のシートはシート名付きの参照だけ
			wb.Workbook.UpdateNamesAfterCellShift(fs);
		}
		// 列 sx 以降にある結合セルを count 列ずらす
		static void ShiftMerged(ISheet sh, int sx, int count)
		{
			for (int i = sh.NumMergedRegions - 1; i >= 0; i--)
			{
				CellRangeAddress m = sh.GetMergedRegion(i);
				if (m.FirstColumn < sx)
					continue;
				sh.RemoveMergedRegion(i);
				if (m.LastColumn + count <= MaxCol)
					sh.AddMergedRegion(new CellRangeAddress(m.FirstRow, m.LastRow, m.FirstColumn + count, m.LastColumn + count));
			}
		}
		#endregion

		#region セルの写し
		static CellBuf CopyCell(ICell c, int pos)
		{
			CellBuf cb = new CellBuf();
			cb.Pos = pos;
			cb.Style = c.CellStyle;
			cb.Type = c.CellType;
			if (cb.Type == CellType.Formula)
			{
				cb.Formula = c.CellFormula;
				cb.Type = c.CachedFormulaResultType;
			}
			switch (cb.Type)
			{
				case CellType.Numeric:	cb.Num = c.NumericCellValue; break;
				case CellType.String:	cb.Str = c.RichStringCellValue; break;
				case CellType.Boolean:	cb.Bool = c.BooleanCellValue; break;
				case CellType.Error:	cb.Err = c.ErrorCellValue; break;
			}
			return cb;
		}
		// 数式の相対参照は (dRow, dCol) だけずらす
		static void PasteCell(HSSFWorkbook wb, CellBuf cb, ICell c, int sheetNo, int dRow, int dCol)
		{
			c.CellStyle = cb.Style;
			if (cb.Formula != null)
				c.SetCellFormula(ShiftFormula(wb, cb.Formula, sheetNo, dRow != 0 ? c.RowIndex - dRow : c.ColumnIndex - dCol, dRow, dCol));
			switch (cb.Type)
			{
				case CellType.Numeric:	c.SetCellValue(cb.Num); break;
				case CellType.String:	c.SetCellValue(cb.Str); break;
				case CellType.Boolean:	c.SetCellValue(cb.Bool); break;
				case CellType.Error:	c.SetCellErrorValue(cb.Err); break;
			}
		}
		// from はコピー元の行(dRow≠0)または列
		static string ShiftFormula(HSSFWorkbook wb, string formula, int sheetNo, int from, int dRow, int dCol)
		{
			if (dRow == 0 && dCol == 0)
				return formula;
			try
			{
				Ptg[] ptgs = HSSFFormulaParser.Parse(formula, wb, FormulaType.Cell, sheetNo);
				string name = wb.GetSheetName(sheetNo);
				FormulaShifter fs = dRow != 0
					? FormulaShifter.CreateForRowCopy(sheetNo, name, from, from, dRow, SpreadsheetVersion.EXCEL97)
					: FormulaShifter.CreateForColumnCopy(sheetNo, name, from, from, dCol, SpreadsheetVersion.EXCEL97);
				if (fs.AdjustFormula(ptgs, sheetNo))
					formula = HSSFFormulaParser.ToFormulaString(wb, ptgs);
			}
			catch (Exception)
			{
				// 解析できない数式はそのまま
			}
			return formula;
		}
		// 範囲に掛かる結合セルを解除する
		static void RemoveMerged(ISheet sh, int sy, int ey, int sx, int ex)
		{
			for (int i = sh.NumMergedRegions - 1; i >= 0; i--)
			{
				CellRangeAddress m = sh.GetMergedRegion(i);
				if (m.FirstRow <= ey && m.LastRow >= sy && m.FirstColumn <= ex && m.LastColumn >= sx)
					sh.RemoveMergedRegion(i);
			}
		}
		#endregion
	}
}
