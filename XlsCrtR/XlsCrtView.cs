/*
 * Gives a viewer read access to the open book: cell text with its display format applied, format
 * (XF) records, fonts, palette, page layout, print area, sheet name, and the counts of page breaks
 * and shapes. Each method returns early when the instance is unusable. Otherwise it prepares a
 * native buffer or local outputs, makes one native read on m_hBook, and on m_nSheetNo for
 * sheet-level data, copies the results out and frees the buffer. None of these reads records
 * errors through SetError.
 */
using System;
using System.Drawing;
/*
XlsCrt .NET用 ラッパークラス (ビュワー用の読み込み)
*/
namespace XlsCrtR
{
	public partial class XlsCrt
	{
		#region ビュワー用シート情報取得
		// セルの表示文字列(表示形式を適用)  戻り値:XF番号(セル無し:-1)
		// type 0:空白 1:文字列 2:数値 3:論理値 4:エラー
		unsafe public int GetCellText(int col, int row, ref String text, ref int type)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return -1;		// オブジェクトがない

			// 1025 UTF-16 units, 2050 bytes; the size passed to the native call counts characters.
			int nSize = 1024 + 1;	// 最大文字数分 +1はＮＵＬターミネイター分
			char* chText = (char*)Module.@new((uint)nSize * 2);
			// With the buffer pre-terminated, a call that writes nothing still yields an empty
			// string.
			chText[0] = '\0';
			int nType = 0;
			int nXf = Module.XM_GetCellW(m_hBook, m_nSheetNo, col, row, (ushort*)chText, nSize, &nType);
			// new String(char*) reads up to the first NUL.
			text = new String(chText);
			type = nType;
			Module.delete(chText);
			return nXf;
		}

		// XFレコード数
		unsafe public int GetXfCount()
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return 0;		// オブジェクトがない

			return Module.XM_GetXfCount(m_hBook);
		}

		// XFレコード(セル属性)
		unsafe public void GetXfData(int xf, ref CellAttr attr)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			CellAttr ca = new CellAttr();		// CELLATTR_tと同じ並び(short×26)
			// The managed struct's address is passed as CELLATTR_t*, so its field layout must stay
			// identical for the native write to land on the right fields.
			Module.XM_GetXfData(m_hBook, xf, (CELLATTR_t*)&ca);
			// Assigned after the call in every case, so attr receives a default CellAttr if the
			// native side wrote nothing.
			attr = ca;
		}

		// フォント数
		unsafe public int GetFontCount()
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return 0;		// オブジェクトがない

			return Module.XM_GetFontCount(m_hBook);
		}

		// フォント情報 (名前, ポイント, 色INDEX, xlFontStyle, xlFontULine)
		unsafe public void GetFontData(int no, ref TextInfo info)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			int nSize = 64 + 1;	// 最大文字数分 +1はＮＵＬターミネイター分
			char* chName = (char*)Module.@new((uint)nSize * 2);
			chName[0] = '\0';
			double dblPoint = 0;
			int nColor = 0, nStyle = 0, nULine = 0;
			Module.XM_GetFontW(m_hBook, no, (ushort*)chName, nSize, &dblPoint, &nColor, &nStyle, &nULine);
			info.strFontName = new String(chName);
			info.dblFontPoint = dblPoint;
			info.nFontColor = nColor;
			info.nFontStyle = nStyle;
			info.nFontULine = nULine;
			Module.delete(chName);
		}

		// カラーパレット (INDEX 0〜count-1、定義の無いINDEXはColor.Empty)
		unsafe public void GetPalette(Color[] palette, int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// count * 4 bytes holds one 32-bit entry per index; palette needs at least count
			// elements, or the loop throws.
			int* rgb = (int*)Module.@new((uint)(count * 4));
			Module.XM_GetPalette(m_hBook, rgb, count);
			for (int i = 0; i < count; i++)
				palette[i] = (rgb[i] < 0) ? Color.Empty : Color.FromArgb(255, Color.FromArgb(rgb[i]));
			Module.delete(rgb);
		}

		// ページ設定の取得 (向き:xlOrientation, 倍率, 用紙コード, 次のページ数に合わせる 横/縦 0:しない)
		unsafe public void GetPageMode(ref int orientation, ref int scale, ref int papersize, ref int fitwidth, ref int fitheight)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			int o = 0, s = 0, p = 0, w = 0, h = 0;
			Module.XM_GetPageMode(m_hBook, m_nSheetNo, &o, &s, &p, &w, &h);
			orientation = o;
			scale = s;
			papersize = p;
			fitwidth = w;
			fitheight = h;
		}

		// 余白の取得(mm)
		unsafe public void GetMargin2(ref double left, ref double right, ref double top, ref double bottom, ref double header, ref double footer)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// Six doubles on the stack, read back in the order left, right, top, bottom, header,
			// footer.
			double* mg = stackalloc double[6];
			Module.XM_GetMargin(m_hBook, m_nSheetNo, mg);
			left = mg[0];
			right = mg[1];
			top = mg[2];
			bottom = mg[3];
			header = mg[4];
			footer = mg[5];
		}

		// ページ中央 (1:水平 2:垂直 の和)
		unsafe public int GetPrintCenter()
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return 0;		// オブジェクトがない

			return Module.XM_GetPrintCenter(m_hBook, m_nSheetNo);
		}

		// ページの方向 (0:左から右 1:上から下)
		unsafe public int GetPageOrder()
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return 0;		// オブジェクトがない

			return Module.XM_GetPageOrder(m_hBook, m_nSheetNo);
		}

		// 印刷範囲 (例 "A1:H20"  無ければ空文字)
		unsafe public String GetPrintArea()
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return "";		// オブジェクトがない

			int nSize = 256 + 1;	// 最大文字数分 +1はＮＵＬターミネイター分
			char* chArea = (char*)Module.@new((uint)nSize * 2);
			chArea[0] = '\0';
			// Pre-terminated above, so a sheet without a print area yields "".
			Module.XM_GetPrintAreaW(m_hBook, m_nSheetNo, (ushort*)chArea, nSize);
			String str = new String(chArea);
			Module.delete(chArea);
			return str;
		}

		// 選択シートの名前
		unsafe public String GetSheetName()
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return "";		// オブジェクトがない

			// 31 characters plus the NUL, and the same count is passed to the native call.
			int nSize = 31 + 1;	// 最大文字数分 +1はＮＵＬターミネイター分
			char* chName = (char*)Module.@new((uint)nSize * 2);
			chName[0] = '\0';
			Module.XM_GetSheetNameW(m_hBook, m_nSheetNo, (ushort*)chName, nSize);
			String str = new String(chName);
			Module.delete(chName);
			return str;
		}

		// 改ページ数 (水平, 垂直)  GetHBreak/GetVBreakの件数
		unsafe public void GetPageBreakCnt(ref int hcount, ref int vcount)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			int h = 0, v = 0;
			Module.XM_GetPageBreakCnt(m_hBook, m_nSheetNo, &h, &v);
			hcount = h;
			vcount = v;
		}

		// 図形数  GetShapeDataの件数
		unsafe public int GetShapeCnt()
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return 0;		// オブジェクトがない

			return Module.XM_GetShapeCnt(m_hBook, m_nSheetNo);
		}
		#endregion
	}
}
