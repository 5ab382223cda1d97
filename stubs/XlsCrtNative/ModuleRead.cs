// Replacement for the native .xls engine (XlsCrt.dll): read-back for the viewer (merged areas, widths, heights,
// page breaks, autoshapes), header/footer sections and font height, over NPOI.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using NPOI.DDF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace XlsCrtR
{
	public static unsafe partial class Module
	{
		#region CExcelCtrl
		// ヘッダー・フッターの左・中央・右(各513文字)、&N(総ページ数)は allPage に置き換える
		public static int ExcelCtrlHeaderFooter(CExcelCtrl* ctrl, int hBook, int sheetNo, ushort* headL, ushort* headC, ushort* headR, ushort* footL, ushort* footC, ushort* footR, int allPage)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			IHeader h = sh.Header;
			IFooter f = sh.Footer;
			PutWide(AllPage(h.Left, allPage), headL);
			PutWide(AllPage(h.Center, allPage), headC);
			PutWide(AllPage(h.Right, allPage), headR);
			PutWide(AllPage(f.Left, allPage), footL);
			PutWide(AllPage(f.Center, allPage), footC);
			PutWide(AllPage(f.Right, allPage), footR);
			return 0;
		}
		// &N を総ページ数に("&&" はそのまま)
		static string AllPage(string s, int allPage)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '&' && i + 1 < s.Length && s[i + 1] == 'N')
				{
					sb.Append(allPage);
					i++;
					continue;
				}
				sb.Append(s[i]);
				if (s[i] == '&' && i + 1 < s.Length)
					sb.Append(s[++i]);
			}
			return sb.ToString();
		}
		// フォントの高さ(ピクセル、96dpi)
		public static int ExcelCtrlFontHeight(CExcelCtrl* ctrl, sbyte* fontName, int point)
		{
			using (Font f = new Font(FromAnsi(fontName), point))
				return (int)Math.Round(f.GetHeight(96f));
		}
		#endregion

		#region 読み込み
		public static int XM_GetfMCellCnt(int hBook, int sheetNo)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			return sh == null ? 0 : sh.NumMergedRegions;
		}
		// 結合セル範囲 {先頭列, 先頭行, 最終列, 最終行}
		public static int XM_GetfMCellScope(int hBook, int sheetNo, tagRECT* rect, int count)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			for (int i = 0; i < count && i < sh.NumMergedRegions; i++)
			{
				CellRangeAddress m = sh.GetMergedRegion(i);
				rect[i].left = m.FirstColumn;
				rect[i].top = m.FirstRow;
				rect[i].right = m.LastColumn;
				rect[i].bottom = m.LastRow;
			}
			return 0;
		}
		// 列の書式(XF番号、未設定は標準の15)
		public static int XM_GetColXfNo(int hBook, int sheetNo, int column)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			ICellStyle st = sh == null ? null : sh.GetColumnStyle(column);
			return st == null ? 15 : st.Index;
		}
		// 列幅(1/256文字)
		public static int XM_GetColWidth(int hBook, int sheetNo, int column)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			return sh == null ? 0 : (int)sh.GetColumnWidth(column);
		}
		// 行高(pt)
		public static double XM_GetRowHeight(int hBook, int sheetNo, int row)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return 0;
			IRow r = sh.GetRow(row);
			return r == null ? sh.DefaultRowHeightInPoints : r.HeightInPoints;
		}
		// 垂直改ページ: 改ページの右側の列番号(改ページはその列の左)
		public static int XM_GetVBreak(int hBook, int sheetNo, int* vbreak, int vcount)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			int[] b = sh.ColumnBreaks;
			for (int i = 0; i < vcount && i < b.Length; i++)
				vbreak[i] = b[i] + 1;
			return 0;
		}
		// 水平改ページ: 改ページの下側の行番号(改ページはその行の上、Break の指定と同じ)
		// NPOIの RowBreaks は改ページ直前の行なので +1 する
		public static int XM_GetHBreak(int hBook, int sheetNo, int* hbreak, int hcount)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			int[] b = sh.RowBreaks;
			for (int i = 0; i < hcount && i < b.Length; i++)
				hbreak[i] = b[i] + 1;
			return 0;
		}

		// 図形データ(SHAPEDATA_t 398バイト・SHAPEPOS_t 16バイト)を pos 番目から呼び出し側が確保した件数分埋める
		// 図形はグループを展開した順(コメントは除く)、グループ内の図形の位置はセル座標へ換算する
		public static int XM_GetShapeData(int hBook, int sheetNo, int pos, SHAPEDATA_t* data, SHAPEPOS_t* shapePos)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			HSSFPatriarch pat = sh.DrawingPatriarch as HSSFPatriarch;
			if (pat == null)
				return 0;
			List<KeyValuePair<HSSFShape, double[]>> list = new List<KeyValuePair<HSSFShape, double[]>>();
			ListShapes(pat.Children, null, null, list);
			int count = (int)Math.Min(SizeOf(data) / 398, SizeOf(shapePos) / 16);
			for (int i = 0; i < count && pos + i < list.Count; i++)
			{
				PutShapeData(list[pos + i].Key, (byte*)data + i * 398);
				ushort* p = (ushort*)((byte*)shapePos + i * 16);
				double[] box = list[pos + i].Value;
				for (int k = 0; k < 4; k++)
				{
					double unit = k % 2 == 0 ? 1024 : 256;		// 列は1/1024、行は1/256
					p[k * 2] = (ushort)Math.Floor(box[k]);
					p[k * 2 + 1] = (ushort)Math.Round((box[k] - Math.Floor(box[k])) * unit);
				}
			}
			return 0;
		}
		// 図形を平らに並べる(位置は {左列, 上行, 右列, 下行} の小数セル座標)
		static void ListShapes(IList<HSSFShape> shapes, HSSFShapeGroup grp, double[] gbox, List<KeyValuePair<HSSFShape, double[]>> list)
		{
			foreach (HSSFShape s in shapes)
			{
				double[] box;
				HSSFClientAnchor ca = s.Anchor as HSSFClientAnchor;
				HSSFChildAnchor ch = s.Anchor as HSSFChildAnchor;
				if (ca != null)
					box = new double[] { ca.Col1 + ca.Dx1 / 1024.0, ca.Row1 + ca.Dy1 / 256.0, ca.Col2 + ca.Dx2 / 1024.0, ca.Row2 + ca.Dy2 / 256.0 };
				else if (ch != null && grp != null)
					box = new double[] {
						Lerp(gbox[0], gbox[2], ch.Dx1, grp.X1, grp.X2), Lerp(gbox[1], gbox[3], ch.Dy1, grp.Y1, grp.Y2),
						Lerp(gbox[0], gbox[2], ch.Dx2, grp.X1, grp.X2), Lerp(gbox[1], gbox[3], ch.Dy2, grp.Y1, grp.Y2) };
				else
					continue;
				if (s is HSSFShapeGroup)
					ListShapes(((HSSFShapeGroup)s).Children, (HSSFShapeGroup)s, box, list);
				else if (!(s is HSSFComment))
					list.Add(new KeyValuePair<HSSFShape, double[]>(s, box));
			}
		}
		static double Lerp(double a, double b, int v, int v1, int v2)
		{
			return v2 == v1 ? a : a + (b - a) * (v - v1) / (v2 - v1);
		}

		// 図形の種類(spt)の調整値の既定値(21600単位): 角丸四角形・二等辺三角形・平行四辺形・台形・六角形・八角形・十字形・直方体・
		// ブローチ・円柱・メモ・額縁・左右の大かっこ・大かっこ・中かっこ
		static readonly Dictionary<int, int> m_Adjust = new Dictionary<int, int> {
			{ 2, 3600 }, { 5, 10800 }, { 7, 5400 }, { 8, 5400 }, { 9, 5400 }, { 10, 6326 }, { 11, 5400 }, { 16, 5400 },
			{ 21, 3600 }, { 22, 5400 }, { 65, 18900 }, { 84, 2700 }, { 85, 1800 }, { 86, 1800 }, { 185, 3600 }, { 186, 1800 } };
		static readonly MethodInfo m_GetOptRecord = typeof(HSSFShape).GetMethod("GetOptRecord", BindingFlags.Instance | BindingFlags.NonPublic);
		// 1件分の SHAPEDATA_t(オフセットは XlsCrt.GetShapeData の読み出しと同じ)
		static void PutShapeData(HSSFShape s, byte* d)
		{
			EscherOptRecord opt = (EscherOptRecord)m_GetOptRecord.Invoke(s, null);
			HSSFSimpleShape ss = s as HSSFSimpleShape;
			int spt = ss == null ? 0 : ss.ShapeType;
			*(ushort*)d = (ushort)((spt << 4) | 2);		// 図形種別(spt<<4|2)
			int adjust;
			m_Adjust.TryGetValue(spt, out adjust);		// 調整値が既定値のままの図形はファイルに調整値を持たない
			*(int*)(d + 6) = Prop(opt, EscherProperties.GEOMETRY__ADJUSTVALUE, adjust);
			*(int*)(d + 10) = Prop(opt, EscherProperties.GEOMETRY__ADJUST2VALUE, 0);
			*(int*)(d + 14) = s.LineStyleColor;
			*(int*)(d + 18) = Prop(opt, EscherProperties.LINESTYLE__LINEDASHING, 0);
			*(int*)(d + 22) = Prop(opt, EscherProperties.LINESTYLE__LINESTYLE, 0);
			*(int*)(d + 26) = (int)s.LineWidth;
			*(int*)(d + 30) = Prop(opt, EscherProperties.LINESTYLE__LINETYPE, 0);
			*(int*)(d + 34) = s.LineStyleColor;
			*(int*)(d + 38) = Prop(opt, EscherProperties.LINESTYLE__BACKCOLOR, 0xFFFFFF);
			*(int*)(d + 42) = (int)s.RotationDegree;
			int sArrow = Prop(opt, EscherProperties.LINESTYLE__LINESTARTARROWHEAD, 0);
			int eArrow = Prop(opt, EscherProperties.LINESTYLE__LINEENDARROWHEAD, 0);
			*(int*)(d + 46) = (sArrow != 0 ? 1 : 0) | (eArrow != 0 ? 2 : 0);		// 0なし 1始点 2終点 3両方
			*(int*)(d + 50) = sArrow;
			*(int*)(d + 54) = Prop(opt, EscherProperties.LINESTYLE__LINESTARTARROWWIDTH, 1) << 4 | Prop(opt, EscherProperties.LINESTYLE__LINESTARTARROWLENGTH, 1) << 6;
			*(int*)(d + 58) = eArrow;
			*(int*)(d + 62) = Prop(opt, EscherProperties.LINESTYLE__LINEENDARROWWIDTH, 1) << 4 | Prop(opt, EscherProperties.LINESTYLE__LINEENDARROWLength, 1) << 6;
			*(int*)(d + 66) = s.IsNoFill ? 1 : 0;
			*(int*)(d + 74) = s.FillColor;
			*(int*)(d + 78) = Prop(opt, EscherProperties.FILL__FILLTYPE, 0);
			EscherComplexProperty blip = opt.Lookup(EscherProperties.FILL__BLIPFILENAME) as EscherComplexProperty;
			if (blip != null)
			{
				byte[] name = Ansi.GetBytes(Encoding.Unicode.GetString(blip.ComplexData).TrimEnd('\0'));
				Marshal.Copy(name, 0, (IntPtr)(d + 90), Math.Min(name.Length, 255));
			}
			*(int*)(d + 350) = s.FillColor;
			*(int*)(d + 354) = Prop(opt, EscherProperties.FILL__FILLBACKCOLOR, 0xFFFFFF);
			*(int*)(d + 358) = s.FillColor;
			*(int*)(d + 362) = Prop(opt, EscherProperties.FILL__FILLBACKCOLOR, 0xFFFFFF);
			// テキストボックスのマージン(EMU): 左,上,左+右,上+下 (XlsCrt側で幅=右マージン、高さ=下マージンになる)
			HSSFTextbox tb = s as HSSFTextbox;
			if (tb != null)
			{
				*(int*)(d + 378) = tb.MarginLeft;
				*(int*)(d + 382) = tb.MarginTop;
				*(int*)(d + 386) = tb.MarginLeft + tb.MarginRight;
				*(int*)(d + 390) = tb.MarginTop + tb.MarginBottom;
			}
			*(int*)(d + 394) = s is HSSFObjectData ? 1 : 0;
		}
		static int Prop(EscherOptRecord opt, int id, int def)
		{
			EscherSimpleProperty p = opt == null ? null : opt.Lookup(id) as EscherSimpleProperty;
			return p == null ? def : p.PropertyValue;
		}
		#endregion
	}
}
