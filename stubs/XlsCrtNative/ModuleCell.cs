// Replacement for the native .xls engine (XlsCrt.dll): cell selection and cell-level work, over NPOI.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using NPOI.HSSF.Model;
using NPOI.HSSF.Record;
using NPOI.HSSF.UserModel;
using NPOI.SS;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace XlsCrtR
{
	public static unsafe partial class Module
	{
		#region セル位置
		// セル参照文字列を範囲にする(不正・範囲外は null)
		static CellRangeAddress CellArea(string cell, int cx, int cy)
		{
			CellRangeAddress r;
			try
			{
				r = CellRangeAddress.ValueOf(cell);
			}
			catch (Exception)
			{
				return null;
			}
			if (r.FirstRow < 0 || r.FirstColumn < 0)
				return null;
			return CellArea(Math.Min(r.FirstColumn, r.LastColumn) + cx, Math.Min(r.FirstRow, r.LastRow) + cy,
				Math.Max(r.FirstColumn, r.LastColumn) + cx, Math.Max(r.FirstRow, r.LastRow) + cy);
		}
		static CellRangeAddress CellArea(int sx, int sy, int ex, int ey)
		{
			SpreadsheetVersion v = SpreadsheetVersion.EXCEL97;
			if (sx < 0 || sy < 0 || ex < sx || ey < sy || ex > v.LastColumnIndex || ey > v.LastRowIndex)
				return null;
			return new CellRangeAddress(sy, ey, sx, ex);
		}
		// 範囲を "A1" / "A1:C3" にして制御ブロックの 0〜255 バイト目に置く(不正なら "")
		static sbyte* CellText(CExcelCtrl* ctrl, CellRangeAddress r)
		{
			byte[] b = Encoding.ASCII.GetBytes(r == null ? "" : r.FormatAsString());
			sbyte* p = (sbyte*)ctrl;
			for (int i = 0; i < b.Length; i++)
				p[i] = (sbyte)b[i];
			p[b.Length] = 0;
			return p;
		}

		public static sbyte* ExcelCtrlCell(CExcelCtrl* ctrl, sbyte* cell, int cx, int cy)
		{
			return CellText(ctrl, CellArea(FromAnsi(cell), cx, cy));
		}
		public static sbyte* ExcelCtrlPos(CExcelCtrl* ctrl, int sx, int sy, int ex, int ey)
		{
			if (ex < 0 && ey < 0)
			{
				ex = sx;
				ey = sy;
			}
			return CellText(ctrl, CellArea(sx, sy, ex, ey));
		}
		// セル参照の 0 始まりの列・行(不正なら errParam)
		public static int ExcelCtrlCellPos(CExcelCtrl* ctrl, sbyte* cell, int* col, int* row)
		{
			CellRangeAddress r = CellArea(FromAnsi(cell), 0, 0);
			if (r == null)
				return 34;				// errParam
			*col = r.FirstColumn;
			*row = r.FirstRow;
			return 0;
		}

		// ブック・シート・セル範囲を得る(0 以外はエラー番号)  cell=null はシートのみ
		static int CellTarget(int hBook, int sheetNo, sbyte* cell, out ISheet sheet, out CellRangeAddress area)
		{
			area = null;
			sheet = GetSheet(hBook, sheetNo);
			if (sheet == null)
				return SheetError(hBook);
			if (cell == null)
				return 0;
			area = CellArea(FromAnsi(cell), 0, 0);
			return area == null ? 34 : 0;	// errParam
		}
		// 範囲の各セル(無ければ作る)
		static IEnumerable<ICell> AreaCells(ISheet sheet, CellRangeAddress area)
		{
			for (int y = area.FirstRow; y <= area.LastRow; y++)
				for (int x = area.FirstColumn; x <= area.LastColumn; x++)
					yield return CellUtil.GetCell(CellUtil.GetRow(y, sheet), x);
		}
		#endregion

		#region 値
		// 値の種類 0:空白  1:数値  2:文字列  3:論理値  4:日付(dbl は OLE オートメーション日付)
		static void PutValue(ICell c, int type, double dbl, string str)
		{
			if (c.CellType == CellType.Formula)
				c.SetBlank();			// 数式は値で置き換える
			switch (type)
			{
				case 1: c.SetCellValue(dbl); break;
				case 2: c.SetCellValue(str); break;
				case 3: c.SetCellValue(dbl != 0); break;
				case 4:
					DateTime d = DateTime.FromOADate(dbl);
					c.SetCellValue(d);
					if (!DateUtil.IsCellDateFormatted(c))		// 日付の表示形式にする
						SetStyle(c, new Dictionary<short, ICellStyle>(), s => s.DataFormat = (short)(d.TimeOfDay.Ticks == 0 ? 14 : 22));
					break;
				default: c.SetBlank(); break;
			}
		}
		// 値の設定(attrNo>=0 ならその書式番号も)
		public static int XM_SetValueW(int hBook, int sheetNo, sbyte* cell, int type, double dbl, ushort* str, int attrNo)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			if (attrNo >= sh.Workbook.NumCellStyles)
				return 34;				// errParam
			foreach (ICell c in AreaCells(sh, area))
			{
				if (attrNo >= 0)
					c.CellStyle = sh.Workbook.GetCellStyleAt(attrNo);
				PutValue(c, type, dbl, str == null ? null : new string((char*)str));
			}
			return 0;
		}
		// 左上セルの値の取得(戻り値は値の種類、負はエラー番号)  文字列は len 文字まで
		public static int XM_GetValueW(int hBook, int sheetNo, sbyte* cell, double* dbl, ushort* str, int len)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return -n;
			ICell c = sh.GetRow(area.FirstRow)?.GetCell(area.FirstColumn);
			CellType t = c == null ? CellType.Blank : c.CellType;
			if (t == CellType.Formula)
				t = c.CachedFormulaResultType;
			switch (t)
			{
				case CellType.Numeric:
					if (DateUtil.IsCellDateFormatted(c))
					{
						*dbl = c.DateCellValue.Value.ToOADate();
						return 4;
					}
					*dbl = c.NumericCellValue;
					return 1;
				case CellType.String:
					string s = c.StringCellValue;
					int i;
					for (i = 0; i < s.Length && i < len - 1; i++)
						str[i] = s[i];
					str[i] = 0;
					return 2;
				case CellType.Boolean:
					*dbl = c.BooleanCellValue ? 1 : 0;
					return 3;
				default:
					return 0;
			}
		}
		// 計算式の設定(解の値を計算結果として持たせる)
		public static int XM_FuncW(int hBook, int sheetNo, sbyte* cell, ushort* func, int type, double dbl, ushort* str)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			string f = new string((char*)func).TrimStart('=');
			foreach (ICell c in AreaCells(sh, area))
			{
				try
				{
					c.SetCellFormula(f);
				}
				catch (Exception)
				{
					return 100;			// errFunction
				}
				if (type == 1 || type == 4)
					c.SetCellValue(dbl);
				else if (type == 2)
					c.SetCellValue(new string((char*)str));
				else if (type == 3)
					c.SetCellValue(dbl != 0);
			}
			((HSSFWorkbook)sh.Workbook).ForceFormulaRecalculation = true;
			return 0;
		}
		// 値のクリア(書式は残す)
		public static int XM_CellClear(int hBook, int sheetNo, sbyte* cell)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			for (int y = area.FirstRow; y <= area.LastRow; y++)
				for (int x = area.FirstColumn; x <= area.LastColumn; x++)
					sh.GetRow(y)?.GetCell(x)?.SetBlank();
			return 0;
		}
		// セル範囲の写し(コピー元のシートNo・左上、無いセルは null)
		internal class CellAreaBuf
		{
			public int			Sheet, Row, Col;
			public CellBuf[,]	Cells;
		}
		static readonly ConditionalWeakTable<IWorkbook, CellAreaBuf> m_CellCopy = new ConditionalWeakTable<IWorkbook, CellAreaBuf>();

		// 範囲をセルバッファへコピーし、dst があればそこへ貼り付ける
		public static int XM_CellCopy(int hBook, int sheetNo, sbyte* cell, sbyte* dst)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			CellAreaBuf cb = new CellAreaBuf();
			cb.Sheet = sheetNo;
			cb.Row = area.FirstRow;
			cb.Col = area.FirstColumn;
			cb.Cells = new CellBuf[area.LastRow - area.FirstRow + 1, area.LastColumn - area.FirstColumn + 1];
			for (int y = area.FirstRow; y <= area.LastRow; y++)
				for (int x = area.FirstColumn; x <= area.LastColumn; x++)
				{
					ICell c = sh.GetRow(y)?.GetCell(x);
					if (c != null)
						cb.Cells[y - cb.Row, x - cb.Col] = CopyCell(c, x);
				}
			lock (m_CellCopy)
			{
				m_CellCopy.Remove(sh.Workbook);
				m_CellCopy.Add(sh.Workbook, cb);
			}
			return dst == null ? 0 : XM_CellPaste(hBook, sheetNo, dst);
		}
		// セルバッファを範囲の左上から貼り付ける(貼り付け先のセルは置き換える)
		public static int XM_CellPaste(int hBook, int sheetNo, sbyte* cell)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			CellAreaBuf cb;
			if (!m_CellCopy.TryGetValue(sh.Workbook, out cb) || CellArea(area.FirstColumn, area.FirstRow,
				area.FirstColumn + cb.Cells.GetLength(1) - 1, area.FirstRow + cb.Cells.GetLength(0) - 1) == null)
				return -1;				// errPaste
			HSSFWorkbook wb = (HSSFWorkbook)sh.Workbook;
			int dRow = area.FirstRow - cb.Row, dCol = area.FirstColumn - cb.Col;
			for (int y = 0; y < cb.Cells.GetLength(0); y++)
				for (int x = 0; x < cb.Cells.GetLength(1); x++)
				{
					IRow r = CellUtil.GetRow(area.FirstRow + y, sh);
					ICell c = r.GetCell(area.FirstColumn + x);
					if (c != null)
						r.RemoveCell(c);
					if (cb.Cells[y, x] == null)
						continue;
					c = r.CreateCell(area.FirstColumn + x);
					PasteCell(wb, cb.Cells[y, x], c, cb.Sheet, dRow, 0);	// 数式の参照は行・列ともずらす
					if (cb.Cells[y, x].Formula != null && dCol != 0)
						c.SetCellFormula(ShiftFormula(wb, c.CellFormula, cb.Sheet, c.ColumnIndex - dCol, 0, dCol));
				}
			return 0;
		}
		// セルの書式番号(XF)  負はエラー番号
		public static int XM_GetAttrNo(int hBook, int sheetNo, sbyte* cell)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return -n;
			ICell c = sh.GetRow(area.FirstRow)?.GetCell(area.FirstColumn);
			return c == null ? 15 : c.CellStyle.Index;		// 15:標準のセル書式
		}
		#endregion

		#region 書式
		// セルの書式を変更する(同じ書式が既にあれば共有し、無ければ作る)  done は元の書式番号→変更後の書式
		static void SetStyle(ICell c, Dictionary<short, ICellStyle> done, Action<ICellStyle> change)
		{
			ICellStyle s;
			if (!done.TryGetValue(c.CellStyle.Index, out s))
			{
				HSSFWorkbook wb = (HSSFWorkbook)c.Sheet.Workbook;
				InternalWorkbook iw = wb.Workbook;
				ExtendedFormatRecord xf = new ExtendedFormatRecord();
				xf.CloneStyleFrom(iw.GetExFormatAt(c.CellStyle.Index));
				HSSFCellStyle want = new HSSFCellStyle(c.CellStyle.Index, xf, wb);
				change(want);
				for (int i = 0; i < iw.NumExFormats && s == null; i++)
					if (iw.GetExFormatAt(i).XFType == ExtendedFormatRecord.XF_CELL && iw.GetExFormatAt(i).Equals(xf))
						s = wb.GetCellStyleAt(i);
				if (s == null)
				{
					s = wb.CreateCellStyle();
					s.CloneStyleFrom(want);
				}
				done[c.CellStyle.Index] = s;
			}
			c.CellStyle = s;
		}
		// フォントを変更する(同じフォントがあれば共有)
		static IFont ChangeFont(IWorkbook wb, IFont f, int attr, string str, double dbl, int nVal)
		{
			string name = f.FontName;
			short height = (short)f.FontHeight, color = f.Color;
			bool bold = f.IsBold, italic = f.IsItalic, strike = f.IsStrikeout;
			FontSuperScript offset = f.TypeOffset;
			FontUnderlineType uline = f.Underline;
			switch (attr)
			{
				case 1: name = str; break;										// FontName
				case 2: height = (short)Math.Round(dbl * 20); break;			// FontPoint
				case 3: color = (short)(nVal == 0 ? 0x7FFF : nVal); break;	// FontColor(0:自動)
				case 4:															// FontStyle
					bold = (nVal & 1) != 0;
					italic = (nVal & 2) != 0;
					strike = (nVal & 4) != 0;
					offset = (nVal & 8) != 0 ? FontSuperScript.Super : (nVal & 16) != 0 ? FontSuperScript.Sub : FontSuperScript.None;
					break;
				case 5: uline = (FontUnderlineType)nVal; break;				// FontULine
			}
			IFont nf = wb.FindFont(bold, color, height, name, italic, strike, offset, uline);
			if (nf == null)
			{
				nf = wb.CreateFont();
				nf.FontName = name;
				nf.FontHeight = height;
				nf.Color = color;
				nf.IsBold = bold;
				nf.IsItalic = italic;
				nf.IsStrikeout = strike;
				nf.TypeOffset = offset;
				nf.Underline = uline;
			}
			return nf;
		}
		static BorderStyle LineStyle(short style) { return style == 255 ? BorderStyle.None : (BorderStyle)style; }	// 255:線なし
		static short LineColor(short color) { return (short)(color == 0 ? 64 : color); }	// 0:自動

		// 1属性を範囲の全セルに設定する  attr は xlAttr、pattr は SetAttrInfo で作ったセル属性
		public static int XM_SetAttr(int hBook, int sheetNo, sbyte* cell, int attr, CELLATTR_t* pattr, sbyte* str, double dbl, int nVal)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			short* a = (short*)pattr;
			if (attr == 20)				// Joint:結合(解除は範囲に掛かる結合を外す)
			{
				for (int i = sh.NumMergedRegions - 1; i >= 0; i--)
					if (sh.GetMergedRegion(i).Intersects(area))
						sh.RemoveMergedRegion(i);
				if (a[18] != 0 && area.NumberOfCells > 1)
					sh.AddMergedRegion(area);
				return 0;
			}
			string s = FromAnsi(str);
			Dictionary<short, ICellStyle> done = new Dictionary<short, ICellStyle>();
			foreach (ICell c in AreaCells(sh, area))
			{
				SetStyle(c, done, st =>
				{
					switch (attr)
					{
						case 0: st.DataFormat = a[1]; break;														// Format
						case 1: case 2: case 3: case 4: case 5:													// Font*
							st.SetFont(ChangeFont(sh.Workbook, st.GetFont(sh.Workbook), attr, s, dbl, nVal));
							break;
						case 6: st.BorderRight = LineStyle(a[9]); st.RightBorderColor = LineColor(a[13]); break;	// LineRight
						case 7: st.BorderLeft = LineStyle(a[8]); st.LeftBorderColor = LineColor(a[12]); break;	// LineLeft
						case 8: st.BorderTop = LineStyle(a[6]); st.TopBorderColor = LineColor(a[10]); break;		// LineTop
						case 9: st.BorderBottom = LineStyle(a[7]); st.BottomBorderColor = LineColor(a[11]); break;	// LineBottom
						case 10:																				// LineRightUp(2)
						case 11:																				// LineLeftUp(1)
							int bit = attr == 10 ? 2 : 1;
							int diag = a[19] == 0 ? (int)st.BorderDiagonal & ~bit : (int)st.BorderDiagonal | bit;
							st.BorderDiagonal = (BorderDiagonal)diag;
							if (a[19] != 0)
							{
								st.BorderDiagonalLineStyle = LineStyle(a[20]);
								st.BorderDiagonalColor = LineColor(a[21]);
							}
							break;
						case 13:																				// Pattern:模様と模様の色
							if (st.FillPattern == FillPattern.SolidForeground && a[14] != 1)
								st.FillBackgroundColor = st.FillForegroundColor;	// 背景色は背景側へ
							st.FillPattern = (FillPattern)a[14];
							st.FillForegroundColor = LineColor(a[15]);
							break;
						case 14:																				// BackColor
							if (st.FillPattern > FillPattern.SolidForeground)
								st.FillBackgroundColor = (short)(a[16] == 0 ? 65 : a[16]);
							else
							{
								st.FillPattern = a[16] == 0 ? FillPattern.NoFill : FillPattern.SolidForeground;
								st.FillForegroundColor = LineColor(a[16]);
							}
							break;
						case 15: st.Alignment = (HorizontalAlignment)a[2]; st.Indention = a[22]; break;		// PosHorz
						case 16: st.VerticalAlignment = (VerticalAlignment)a[4]; break;						// PosVert
						case 17: st.Rotation = a[23]; break;													// PosTurn
						case 18: st.WrapText = a[3] != 0; break;												// OverReturn
						case 19: st.ShrinkToFit = a[17] != 0; break;											// Fit
					}
				});
			}
			return 0;
		}
		// 罫線で囲む  type は xlBoxType(0:外枠 1:格子 2:左上右 3:左下右 4:左 5:右)、線は pattr の上罫線
		public static int XM_Box(int hBook, int sheetNo, sbyte* cell, CELLATTR_t* pattr, int type)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			if (type < 0 || type > 5)
				return 34;				// errParam
			short* a = (short*)pattr;
			BorderStyle line = LineStyle(a[6]);
			short color = LineColor(a[10]);
			Dictionary<short, ICellStyle>[] done = new Dictionary<short, ICellStyle>[16];
			foreach (ICell c in AreaCells(sh, area))
			{
				bool top = c.RowIndex == area.FirstRow, bottom = c.RowIndex == area.LastRow;
				bool left = c.ColumnIndex == area.FirstColumn, right = c.ColumnIndex == area.LastColumn;
				if (type == 1)
					top = bottom = left = right = true;
				else if (type == 2)
					bottom = false;
				else if (type == 3)
					top = false;
				else if (type >= 4)
				{
					top = bottom = false;
					left = left && type == 4;
					right = right && type == 5;
				}
				int k = (top ? 1 : 0) | (bottom ? 2 : 0) | (left ? 4 : 0) | (right ? 8 : 0);
				if (k == 0)
					continue;
				if (done[k] == null)
					done[k] = new Dictionary<short, ICellStyle>();
				SetStyle(c, done[k], st =>
				{
					if (top) { st.BorderTop = line; st.TopBorderColor = color; }
					if (bottom) { st.BorderBottom = line; st.BottomBorderColor = color; }
					if (left) { st.BorderLeft = line; st.LeftBorderColor = color; }
					if (right) { st.BorderRight = line; st.RightBorderColor = color; }
				});
			}
			return 0;
		}
		#endregion

		#region 改ページ・列幅・行高・使用範囲
		// Break で入れた改ページ(シートごとの NPOI 改ページ行)
		static readonly ConditionalWeakTable<ISheet, HashSet<int>> m_Breaks = new ConditionalWeakTable<ISheet, HashSet<int>>();

		// セルの行の上に改ページを入れる/外す(NPOI の改ページ行は改ページ直前の行)
		public static int XM_SetBreak(int hBook, int sheetNo, sbyte* cell, int on)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			int row = area.FirstRow - 1;
			if (row < 0)
				return 0;				// 先頭行の上には入らない
			HashSet<int> set = m_Breaks.GetOrCreateValue(sh);
			if (on != 0)
			{
				sh.SetRowBreak(row);
				set.Add(row);
			}
			else
			{
				sh.RemoveRowBreak(row);
				set.Remove(row);
			}
			return 0;
		}
		// 改ページ数  skip:Break で入れた改ページ  brk:それ以外(テンプレートが持つ改ページ)
		public static int XM_GetBreakCnt(int hBook, int sheetNo, int* brk, int* skip)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, null, out sh, out area);
			if (n != 0)
				return n;
			HashSet<int> set = m_Breaks.GetOrCreateValue(sh);
			int[] rows = sh.RowBreaks;
			*skip = 0;
			foreach (int r in rows)
				if (set.Contains(r))
					(*skip)++;
			*brk = rows.Length - *skip;
			return 0;
		}
		// 範囲の列の幅(文字数)
		public static int XM_SetColWidthEx(int hBook, int sheetNo, sbyte* cell, double width)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			if (width > 255)
				return 34;				// errParam
			for (int x = area.FirstColumn; x <= area.LastColumn; x++)
				sh.SetColumnWidth(x, (int)Math.Round(width * 256));
			return 0;
		}
		// 先頭列の幅(文字数)  負はエラー番号
		public static double XM_GetColWidthEx(int hBook, int sheetNo, sbyte* cell)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			return n != 0 ? -n : sh.GetColumnWidth(area.FirstColumn) / 256.0;
		}
		// 範囲の行の高さ(ポイント)
		public static int XM_SetRowHeightEx(int hBook, int sheetNo, sbyte* cell, double height)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return n;
			if (height > 409)
				return 34;				// errParam
			for (int y = area.FirstRow; y <= area.LastRow; y++)
				CellUtil.GetRow(y, sh).HeightInPoints = (float)height;
			return 0;
		}
		// 先頭行の高さ(ポイント)  負はエラー番号
		public static double XM_GetRowHeightEx(int hBook, int sheetNo, sbyte* cell)
		{
			ISheet sh;
			CellRangeAddress area;
			int n = CellTarget(hBook, sheetNo, cell, out sh, out area);
			if (n != 0)
				return -n;
			IRow r = sh.GetRow(area.FirstRow);
			return r == null ? sh.DefaultRowHeightInPoints : r.HeightInPoints;
		}
		// 使用範囲  area 0:データ(空白セルを除く) 1:書式(書式だけのセル、書式・高さのある行も含む)
		// point 0:列数・行数(ptMaxPoint)  1:最終列・最終行の 0 始まりの位置(ptEndPoint)
		public static int XM_GetMaxPoint(int hBook, int sheetNo, int area, int point, int* col, int* row)
		{
			ISheet sh;
			CellRangeAddress a;
			int n = CellTarget(hBook, sheetNo, null, out sh, out a);
			if (n != 0)
				return n;
			int ex = -1, ey = -1;
			foreach (IRow r in sh)
			{
				if (area != 0 && (r.IsFormatted || r.Height != sh.DefaultRowHeight))	// 書式・高さのある行
					ey = Math.Max(ey, r.RowNum);
				foreach (ICell c in r)
					if (area != 0 || c.CellType != CellType.Blank)
					{
						ex = Math.Max(ex, c.ColumnIndex);
						ey = Math.Max(ey, r.RowNum);
					}
			}
			*col = ex + 1 - point;
			*row = ey + 1 - point;
			return 0;
		}
		#endregion

		#region シート
		// シート名からシート番号(無ければ -1)
		public static int XM_GetSheetNoW(int hBook, ushort* name)
		{
			Book b = GetBook(hBook);
			return b == null ? -1 : b.Wb.GetSheetIndex(new string((char*)name));
		}
		#endregion
	}
}
