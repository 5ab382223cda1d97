// Replacement for the native .xls engine (XlsCrt.dll): the viewer's read-back of a sheet
// (cells with their display text, XF and font tables, palette, page setup, counts of breaks and shapes), over NPOI.
using System;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace XlsCrtR
{
	public static unsafe partial class Module
	{
		// 文字列をワイド文字バッファへ(NUL終端)
		static void PutWide(string s, ushort* buf, int size)
		{
			int n = Math.Min(s == null ? 0 : s.Length, size - 1);
			for (int i = 0; i < n; i++)
				buf[i] = s[i];
			buf[n] = 0;
		}

		// 表示形式の適用(数式は計算結果)
		static readonly DataFormatter m_Formatter = new DataFormatter();
		static HSSFWorkbook m_EvalBook;
		static HSSFFormulaEvaluator m_Evaluator;

		public static int XM_GetCellW(int hBook, int sheetNo, int col, int row, ushort* text, int size, int* type)
		{
			*type = 0;
			text[0] = 0;
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			IRow r = (sh == null) ? null : sh.GetRow(row);
			ICell c = (r == null) ? null : r.GetCell(col);
			if (c == null)
				return -1;
			CellType ct = c.CellType == CellType.Formula ? c.CachedFormulaResultType : c.CellType;
			switch (ct)
			{
				case CellType.String:	*type = 1; break;
				case CellType.Numeric:	*type = 2; break;
				case CellType.Boolean:	*type = 3; break;
				case CellType.Error:	*type = 4; break;
			}
			string s;
			lock (m_Formatter)
			{
				try
				{
					if (m_EvalBook != sh.Workbook)
					{
						m_EvalBook = (HSSFWorkbook)sh.Workbook;
						m_Evaluator = new HSSFFormulaEvaluator(m_EvalBook);
					}
					s = m_Formatter.FormatCellValue(c, m_Evaluator);
				}
				catch (Exception)
				{
					s = c.ToString();		// 計算できない数式
				}
			}
			PutWide(s, text, size);
			return c.CellStyle.Index;
		}

		public static int XM_GetXfCount(int hBook)
		{
			Book b = GetBook(hBook);
			return b == null ? 0 : b.Wb.NumCellStyles;
		}

		// CELLATTR_t(short×26)へXFを展開
		public static int XM_GetXfData(int hBook, int xf, CELLATTR_t* attr)
		{
			Book b = GetBook(hBook);
			if (b == null || xf < 0 || xf >= b.Wb.NumCellStyles)
				return 24;				// errAttr
			HSSFCellStyle cs = (HSSFCellStyle)b.Wb.GetCellStyleAt((short)xf);
			short* p = (short*)attr;
			p[0] = cs.FontIndex;
			p[1] = cs.DataFormat;
			p[2] = (short)cs.Alignment;
			p[3] = (short)(cs.WrapText ? 1 : 0);		// 折り返し(OverReturn)
			p[4] = (short)Math.Max(0, (int)cs.VerticalAlignment);
			short rot = cs.Rotation;
			p[5] = (short)(rot == 255 ? 1 : rot == 90 ? 2 : rot == -90 ? 3 : 0);
			p[6] = (short)cs.BorderTop;
			p[7] = (short)cs.BorderBottom;
			p[8] = (short)cs.BorderLeft;
			p[9] = (short)cs.BorderRight;
			p[10] = cs.TopBorderColor;
			p[11] = cs.BottomBorderColor;
			p[12] = cs.LeftBorderColor;
			p[13] = cs.RightBorderColor;
			p[14] = (short)cs.FillPattern;
			p[15] = cs.FillForegroundColor;
			p[16] = cs.FillBackgroundColor;
			p[17] = (short)(cs.ShrinkToFit ? 1 : 0);	// 縮小して全体を表示(Fit)
			p[18] = 0;									// 結合はシートの結合範囲で持つ
			p[19] = (short)cs.BorderDiagonal;
			p[20] = (short)cs.BorderDiagonalLineStyle;
			p[21] = cs.BorderDiagonalColor;
			p[22] = cs.Indention;
			p[23] = rot;
			p[24] = (short)(cs.IsLocked ? 1 : 0);
			p[25] = (short)(cs.IsHidden ? 1 : 0);
			return 0;
		}

		// フォントINDEXの数(INDEX 4は欠番)
		public static int XM_GetFontCount(int hBook)
		{
			Book b = GetBook(hBook);
			if (b == null)
				return 0;
			int n = b.Wb.NumberOfFonts;
			return n > 4 ? n + 1 : n;
		}

		public static int XM_GetFontW(int hBook, int no, ushort* name, int size, double* point, int* color, int* style, int* uline)
		{
			Book b = GetBook(hBook);
			if (b == null || no < 0 || no == 4)
				return 2;				// errFileHandle
			IFont f;
			try
			{
				f = b.Wb.GetFontAt((short)no);
			}
			catch (Exception)
			{
				return 2;
			}
			PutWide(f.FontName, name, size);
			*point = f.FontHeightInPoints;
			*color = f.Color;
			*style = (f.IsBold ? 1 : 0) | (f.IsItalic ? 2 : 0) | (f.IsStrikeout ? 4 : 0)
				| (f.TypeOffset == FontSuperScript.Super ? 8 : 0) | (f.TypeOffset == FontSuperScript.Sub ? 0x10 : 0);
			*uline = (f.Underline == FontUnderlineType.Double || f.Underline == FontUnderlineType.DoubleAccounting) ? 2
				: (f.Underline == FontUnderlineType.None) ? 0 : 1;
			return 0;
		}

		// パレット(0x00RRGGBB、定義無しは-1)
		public static int XM_GetPalette(int hBook, int* rgb, int count)
		{
			Book b = GetBook(hBook);
			HSSFPalette pal = (b == null) ? null : b.Wb.GetCustomPalette();
			for (int i = 0; i < count; i++)
			{
				HSSFColor c = (pal == null || i < 8) ? null : pal.GetColor((short)i);
				byte[] t = (c == null) ? null : c.GetTriplet();
				rgb[i] = (t == null) ? -1 : (t[0] << 16) | (t[1] << 8) | t[2];
			}
			return 0;
		}

		public static int XM_GetPageMode(int hBook, int sheetNo, int* orientation, int* scale, int* paperSize, int* fitWidth, int* fitHeight)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return 4;				// errSheetNo
			IPrintSetup ps = sh.PrintSetup;
			*orientation = ps.Landscape ? 0 : 2;		// xlOrientation
			*scale = ps.Scale;
			*paperSize = ps.PaperSize;
			*fitWidth = sh.FitToPage ? ps.FitWidth : 0;
			*fitHeight = sh.FitToPage ? ps.FitHeight : 0;
			return 0;
		}

		// 余白(mm) 左・右・上・下・ヘッダー・フッター
		public static int XM_GetMargin(int hBook, int sheetNo, double* margin)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return 4;				// errSheetNo
			for (int i = 0; i < 6; i++)
				margin[i] = sh.GetMargin((MarginType)i) * 25.4;
			return 0;
		}

		public static int XM_GetPrintCenter(int hBook, int sheetNo)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return 0;
			return (sh.HorizontallyCenter ? 1 : 0) | (sh.VerticallyCenter ? 2 : 0);
		}

		public static int XM_GetPageOrder(int hBook, int sheetNo)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			return (sh == null || sh.PrintSetup.LeftToRight) ? 0 : 1;
		}

		// 印刷範囲 "A1:H20" (シート名と$を除く、最初の範囲)
		public static int XM_GetPrintAreaW(int hBook, int sheetNo, ushort* area, int size)
		{
			Book b = GetBook(hBook);
			string s = (b == null || sheetNo < 0 || sheetNo >= b.Wb.NumberOfSheets) ? null : b.Wb.GetPrintArea(sheetNo);
			if (s == null)
				s = "";
			s = s.Substring(s.IndexOf('!') + 1).Split(',')[0].Replace("$", "");
			PutWide(s, area, size);
			return 0;
		}

		public static int XM_GetSheetNameW(int hBook, int sheetNo, ushort* name, int size)
		{
			Book b = GetBook(hBook);
			PutWide((b == null || sheetNo < 0 || sheetNo >= b.Wb.NumberOfSheets) ? "" : b.Wb.GetSheetName(sheetNo), name, size);
			return 0;
		}

		// 図形数 (XM_GetShapeDataと同じ並び：グループを展開、コメントを除く)
		public static int XM_GetShapeCnt(int hBook, int sheetNo)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			HSSFPatriarch pat = (sh == null) ? null : sh.DrawingPatriarch as HSSFPatriarch;
			if (pat == null)
				return 0;
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<HSSFShape, double[]>> list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<HSSFShape, double[]>>();
			ListShapes(pat.Children, null, null, list);
			return list.Count;
		}

		public static int XM_GetPageBreakCnt(int hBook, int sheetNo, int* hcount, int* vcount)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			*hcount = (sh == null) ? 0 : sh.RowBreaks.Length;
			*vcount = (sh == null) ? 0 : sh.ColumnBreaks.Length;
			return 0;
		}
	}
}
