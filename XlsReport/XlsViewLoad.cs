/*
 * Reads a workbook sheet through XlsCrt into an XlsViewSheet, then divides it into pages, with all
 * lengths kept in 0.01 mm. SetData adds the sheet and a PageData entry for each selected page.
 * LoadSheet reads fonts, cell formats, page setup, shapes, the print area, column widths, row
 * heights, cells and merges, and finally calls Layout. Layout scales the widths and heights by the
 * sheet's print scale, cuts rows and columns with Split, and records each page's cell range in
 * RECT form for the drawing code. Helper methods parse A1 ranges, sum and locate sizes, and
 * convert shape data and colors.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using XlsCrtR;

namespace XlsReport
{
	/// <summary>
	/// 表示するセル (値のあるセルと書式だけのセル)
	/// </summary>
	internal class XlsViewCell
	{
		public int m_nCol;
		public int m_nRow;
		public int m_nXf;				// XF番号
		public int m_nType;				// 0:空白 1:文字列 2:数値 3:論理値 4:エラー
		public string m_strText;		// 表示文字列
		public Rectangle m_rcArea;		// 結合範囲 (X:左列 Y:上行 Width:右列 Height:下行)
		public bool m_bMerged;			// 結合範囲の左上以外
	}

	/// <summary>
	/// ビュワー (ワーキングファイルの読み込みとページ分割)
	/// 長さはすべて 0.01mm
	/// </summary>
	public partial class XlsView
	{
		/// <summary>
		/// ページグループを１つ読み込む (呼び出し順＝FileDataの順)
		/// nIndex＝-1:シート名で探す  0〜:シート番号 (Excelモードの結合ブック)
		/// strPage：表示するシートのページ (FromTo)
		/// </summary>
		public void SetData(string strFileName, string strSheetName, int nIndex, string strPage)
		{
			XlsViewSheet vs = new XlsViewSheet();
			vs.m_strSheetName = strSheetName;
			// The sheet is added before the book is read, so its index stays fixed even when
			// reading fails. Such a sheet is left without any loaded pages.
			int nSheet = m_alSheet.Add(vs);

			XlsCrt crt = m_XlsReport.XlsCrtR;
			if(crt.ReadBook(strFileName) < 0)
				return;
			if(nIndex < 0)
				nIndex = crt.get_SheetNo2(strSheetName);
			if(nIndex >= 0 && nIndex < crt.SheetCount)
			{
				crt.SheetNo = nIndex;
				vs.m_strSheetName = crt.GetSheetName();		// Excelでまとめたブックでは名前が変わることがある
				LoadSheet(crt, vs);
			}
			crt.CloseBook(false);

			// ページ指定で選ばれたシートのページ
			FromTo ft = new FromTo(strPage);
			// FromTo numbers a sheet's pages from 1, while PageData.nPageNo stays 0-based as an
			// index into m_alPageRect.
			for(int i = 0; i < vs.m_nPageRectCount; i++)
			{
				if(!ft.Check(i + 1))
					continue;
				PageData pd = new PageData();
				pd.nSheetNo = nSheet;
				pd.nPageNo = i;
				m_alPage.Add(pd);
			}
		}

		// シートの読み込み
		private void LoadSheet(XlsCrt crt, XlsViewSheet vs)
		{
			// フォントとパレット
			Color[] pal = new Color[64];
			crt.GetPalette(pal, pal.Length);
			vs.m_nFontCount = crt.GetFontCount();
			for(int i = 0; i < vs.m_nFontCount; i++)
			{
				TextInfo ti = new TextInfo();
				ti.strFontName = vs.m_strDefFontName;
				ti.dblFontPoint = 11;
				crt.GetFontData(i, ref ti);
				// Font colors come from the workbook palette when the index is below 64 and that
				// entry is set. Otherwise they come from m_XlsDraw's palette.
				ti.clrText = (ti.nFontColor < 64 && !pal[ti.nFontColor].IsEmpty) ? pal[ti.nFontColor] : m_XlsDraw.GetPalette((short)ti.nFontColor);
				vs.m_alFontInfo.Add(ti);
			}
			// Font 0 becomes the sheet default, which GetDigitWidth later uses to size columns.
			if(vs.m_nFontCount > 0)
			{
				TextInfo def = (TextInfo)vs.m_alFontInfo[0];
				vs.m_strDefFontName = def.strFontName;
				vs.m_dblDefFontPoint = def.dblFontPoint;
				vs.m_nDefFontColor = def.nFontColor;
				vs.m_nDefFontStyle = def.nFontStyle;
				vs.m_nDefFontULine = def.nFontULine;
			}
			// セル属性
			vs.m_nAttrCount = crt.GetXfCount();
			for(int i = 0; i < vs.m_nAttrCount; i++)
			{
				CellAttr ca = new CellAttr();
				crt.GetXfData(i, ref ca);
				vs.m_alAttrInfo.Add(ca);
			}

			int nFitW = 0, nFitH = 0;
			LoadPageSetup(crt, vs, ref nFitW, ref nFitH);

			// 図形
			vs.m_nShapeCount = crt.GetShapeCnt();
			ShapeData[] sd = new ShapeData[vs.m_nShapeCount];
			ShapePos[] sp = new ShapePos[vs.m_nShapeCount];
			if(vs.m_nShapeCount > 0)
				crt.GetShapeData(0, vs.m_nShapeCount, sd, sp);

			// 印刷範囲 (無ければA1から書式の使用範囲と図形・キャンバスまで)
			Rectangle rcArea = new Rectangle(0, 0, 0, 0);
			vs.m_strArea = crt.GetPrintArea();
			bool bArea = ParseArea(vs.m_strArea, ref rcArea);
			if(!bArea)
			{
				Size sz = crt.get_MaxArea(XlsCrtR.xlPoint.ptEndPoint);
				rcArea = new Rectangle(0, 0, Math.Max(0, sz.Width), Math.Max(0, sz.Height));
				for(int i = 0; i < vs.m_nShapeCount; i++)
				{
					// A shape ending exactly at the left edge of its end column (offset 0) does
					// not need that column, so Ex-1 is used.
					rcArea.Width = Math.Max(rcArea.Width, (sp[i].Exh > 0) ? sp[i].Ex : sp[i].Ex - 1);
					rcArea.Height = Math.Max(rcArea.Height, (sp[i].Eyv > 0) ? sp[i].Ey : sp[i].Ey - 1);
				}
			}
			// 図形の右下とキャンバスを付けたセルまで幅・高さを持つ
			int nCols = rcArea.Width + 1, nRows = rcArea.Height + 1;
			for(int i = 0; i < vs.m_nShapeCount; i++)
			{
				nCols = Math.Max(nCols, sp[i].Ex + 1);
				nRows = Math.Max(nRows, sp[i].Ey + 1);
			}
			int nSheet = m_alSheet.IndexOf(vs);
			// Canvas lists are indexed by the sheet's position in m_alSheet. A sheet past the end
			// of m_alCanvasSheet gets an empty list.
			ArrayList alCanvas = (nSheet < m_alCanvasSheet.Count) ? (ArrayList)m_alCanvasSheet[nSheet] : new ArrayList();
			foreach(CanvasData cd in alCanvas)
			{
				nCols = Math.Max(nCols, cd.nPos + 1);
				nRows = Math.Max(nRows, cd.nPoint + 1);
			}

			// 列幅(1/256文字)・行高さ(ポイント)
			int nDigit = GetDigitWidth(vs);
			// Width is in 1/256 of a digit. Multiplying by the digit width and dividing by 256
			// gives pixels, and the 128/nDigit term rounds that to the nearest pixel. Then
			// *2540/DspDpi gives 0.01 mm. For example, 2340 with nDigit 7 gives (2340+18)*7/256 =
			// 64 pixels.
			Func<int, int> fnWidth = c => (crt.GetColWidth(c) + 128 / nDigit) * nDigit / 256 * 2540 / DspDpi;
			// Row heights are in points, at 72 per inch. For example, 15 pt gives 15*2540/72 =
			// 529.
			Func<int, int> fnHeight = r => (int)(crt.GetRowHeight(r) * 2540 / 72);
			vs.m_alWidthOrg = new int[nCols];
			vs.m_alHeightOrg = new int[nRows];
			for(int c = 0; c < nCols; c++)
				vs.m_alWidthOrg[c] = fnWidth(c);
			for(int r = 0; r < nRows; r++)
				vs.m_alHeightOrg[r] = fnHeight(r);
			// 印刷範囲が無ければキャンバスの描画の右下まで (足りない列幅・行高さは読み足す)
			for(int s = 0, e; !bArea && s < alCanvas.Count; s = e)
			{
				e = NextCanvasObject(alCanvas, s);
				Rectangle rc = CanvasBounds(vs, alCanvas, s, e);
				rcArea.Width = Math.Max(rcArea.Width, IndexAt(ref vs.m_alWidthOrg, rc.Right, fnWidth));
				rcArea.Height = Math.Max(rcArea.Height, IndexAt(ref vs.m_alHeightOrg, rc.Bottom, fnHeight));
			}

			// セル
			for(int r = rcArea.Y; r <= rcArea.Height; r++)
			{
				for(int c = rcArea.X; c <= rcArea.Width; c++)
				{
					XlsViewCell cell = new XlsViewCell();
					cell.m_strText = "";
					// GetCellText returns the format index. Cells with an index outside the loaded
					// formats are not stored, so the cell list can have gaps.
					cell.m_nXf = crt.GetCellText(c, r, ref cell.m_strText, ref cell.m_nType);
					if(cell.m_nXf < 0 || cell.m_nXf >= vs.m_nAttrCount)
						continue;
					cell.m_nCol = c;
					cell.m_nRow = r;
					cell.m_rcArea = new Rectangle(c, r, c, r);
					vs.m_alCellData.Add(cell);
				}
			}
			vs.m_nDataCount = vs.m_alCellData.Count;

			// 結合セル
			int nMerge = crt.GetfMCellCnt();
			Rectangle[] rcMerge = new Rectangle[nMerge];
			if(nMerge > 0)
				crt.GetfMCellScope(rcMerge, nMerge);
			// Every stored cell that falls inside a merged range takes the whole range as its
			// area. All but the top-left cell are marked m_bMerged, which the drawing code uses to
			// skip fills, diagonals and text.
			foreach(XlsViewCell cell in vs.m_alCellData)
			{
				foreach(Rectangle rc in rcMerge)
				{
					if(cell.m_nCol < rc.X || cell.m_nCol > rc.Width || cell.m_nRow < rc.Y || cell.m_nRow > rc.Height)
						continue;
					cell.m_rcArea = rc;
					cell.m_bMerged = (cell.m_nCol != rc.X || cell.m_nRow != rc.Y);
				}
			}

			// Shapes are built only after the width and height arrays exist, since MakeShape
			// converts cell positions with them.
			for(int i = 0; i < vs.m_nShapeCount; i++)
				vs.m_alXlsShape.Add(MakeShape(vs, sd[i], sp[i], pal));

			Layout(vs, rcArea, nFitW, nFitH);
		}

		// ページ設定
		private void LoadPageSetup(XlsCrt crt, XlsViewSheet vs, ref int nFitW, ref int nFitH)
		{
			crt.GetPageMode(ref vs.m_nOrientation, ref vs.m_nScale, ref vs.m_nPaperSize, ref nFitW, ref nFitH);
			// A scale of zero or less is treated as 100 %.
			if(vs.m_nScale <= 0)
				vs.m_nScale = 100;
			double l = 0, r = 0, t = 0, b = 0, h = 0, f = 0;
			crt.GetMargin2(ref l, ref r, ref t, ref b, ref h, ref f);
			// Margins come in millimetres and are multiplied by 100 into 0.01 mm. Left and top go
			// in X and Y, right and bottom in Width and Height.
			vs.m_rcMarginOrg = new Rectangle((int)(l * 100), (int)(t * 100), (int)(r * 100), (int)(b * 100));
			vs.m_rcMargin = vs.m_rcMarginOrg;
			vs.m_nHeader = vs.m_nHeaderOrg = (int)(h * 100);
			vs.m_nFooter = vs.m_nFooterOrg = (int)(f * 100);
			vs.m_nCenter = crt.GetPrintCenter();
			vs.m_nOrder = crt.GetPageOrder();
			crt.GetHeaderFooter2(ref vs.m_strHeader, ref vs.m_strFooter);

			int nH = 0, nV = 0;
			crt.GetPageBreakCnt(ref nH, ref nV);
			int[] hb = new int[nH];
			int[] vb = new int[nV];
			if(nH > 0)
				crt.GetHBreak(hb, nH);
			if(nV > 0)
				crt.GetVBreak(vb, nV);
			// Break positions are stored as column or row numbers before which a new page starts,
			// and Split reads them that way.
			vs.m_alBreakH.AddRange(hb);
			vs.m_alBreakV.AddRange(vb);

			SetPaper(vs);
		}

		// 用紙コード(DMPAPER)のサイズ 0.01mm (幅, 高さ)
		private static readonly int[,] PaperTable = {
			{1, 21590, 27940}, {3, 27940, 43180}, {5, 21590, 35560}, {7, 18415, 26670},
			{8, 29700, 42000}, {9, 21000, 29700}, {11, 14800, 21000}, {12, 25700, 36400},
			{13, 18200, 25700}, {43, 10000, 14800}, {70, 10500, 14800}};

		// 用紙の大きさと名前 (選択しているプリンタの用紙を優先)
		private void SetPaper(XlsViewSheet vs)
		{
			// Codes not in PaperTable fall back to row 5.
			int nRow = 5;		// 不明な用紙はA4
			for(int i = 0; i < PaperTable.GetLength(0); i++)
			{
				if(PaperTable[i, 0] == vs.m_nPaperSize)
					nRow = i;
			}
			vs.m_nPaperWidthOrg = PaperTable[nRow, 1];
			vs.m_nPaperHeightOrg = PaperTable[nRow, 2];
			vs.m_strPaperName = ((PaperKind)PaperTable[nRow, 0]).ToString();
			vs.m_PaperSize = null;
			if(m_PrinterSettings.IsValid)
			{
				foreach(PaperSize ps in m_PrinterSettings.PaperSizes)
				{
					// ps.Width*254 and width*10 are both in micrometres, so the tolerance is 0.5
					// mm. For example, 827 hundredths of an inch give 210058 against 210000.
					bool bSize = Math.Abs(ps.Width * 254 - vs.m_nPaperWidthOrg * 10) < 500
						&& Math.Abs(ps.Height * 254 - vs.m_nPaperHeightOrg * 10) < 500;
					// The first printer paper of the same kind, or a custom one close enough in
					// size, is kept and supplies the name.
					if((int)ps.Kind == PaperTable[nRow, 0] || ps.Kind == 0 && bSize)
					{
						vs.m_PaperSize = ps;
						vs.m_strPaperName = ps.PaperName;
						break;
					}
				}
			}
			bool bLand = (vs.m_nOrientation == (int)xlOrientation.orLandscape);
			// In landscape, width and height swap here, while the Org values stay portrait for the
			// printer's PaperSize.
			vs.m_nPaperWidth = bLand ? vs.m_nPaperHeightOrg : vs.m_nPaperWidthOrg;
			vs.m_nPaperHeight = bLand ? vs.m_nPaperWidthOrg : vs.m_nPaperHeightOrg;
		}

		/// <summary>
		/// ページ分割：印刷範囲を改ページと用紙の印刷範囲(倍率を考慮)で切り、ページの方向に並べる
		/// nFitW/nFitH：次のページ数に合わせる (0:しない)
		/// </summary>
		private void Layout(XlsViewSheet vs, Rectangle rcArea, int nFitW, int nFitH)
		{
			// nPrintW and nPrintH are the paper size minus both margins.
			int nPrintW = vs.m_nPaperWidth - vs.m_rcMargin.X - vs.m_rcMargin.Width;
			int nPrintH = vs.m_nPaperHeight - vs.m_rcMargin.Y - vs.m_rcMargin.Height;
			if(nFitW > 0 || nFitH > 0)
			{
				// 次のページ数に合わせる
				long nAreaW = Sum(vs.m_alWidthOrg, rcArea.X, rcArea.Width), nAreaH = Sum(vs.m_alHeightOrg, rcArea.Y, rcArea.Height);
				long nScale = 100;
				if(nFitW > 0 && nAreaW > 0)
					nScale = Math.Min(nScale, nPrintW * nFitW * 100L / nAreaW);
				if(nFitH > 0 && nAreaH > 0)
					nScale = Math.Min(nScale, nPrintH * nFitH * 100L / nAreaH);
				vs.m_nScale = (int)Math.Max(10, nScale);
			}
			vs.m_alWidth = Scale(vs.m_alWidthOrg, vs.m_nScale);
			vs.m_alHeight = Scale(vs.m_alHeightOrg, vs.m_nScale);

			ArrayList alCol = Split(vs.m_alWidth, rcArea.X, rcArea.Width, nPrintW, vs.m_alBreakV);
			ArrayList alRow = Split(vs.m_alHeight, rcArea.Y, rcArea.Height, nPrintH, vs.m_alBreakH);
			vs.m_alPageRect.Clear();
			// With poRightFromLeft the outer loop runs over row bands, so pages go across then
			// down. Otherwise they go down then across.
			bool bOver = (vs.m_nOrder == (int)xlPageOrder.poRightFromLeft);	// 左から右、上から下
			for(int i = 0; i < (bOver ? alRow.Count : alCol.Count); i++)
			{
				for(int j = 0; j < (bOver ? alCol.Count : alRow.Count); j++)
				{
					Point c = (Point)alCol[bOver ? j : i];
					Point r = (Point)alRow[bOver ? i : j];
					// Page rectangles use RECT form: first column, first row, last column, last
					// row.
					vs.m_alPageRect.Add(new Rectangle(c.X, r.X, c.Y, r.Y));
				}
			}
			vs.m_nPageRectCount = vs.m_alPageRect.Count;
		}

		// 列(行)の範囲を用紙の幅(高さ)と改ページ(その列・行の前で改ページ)で分ける  (X:開始 Y:終了)
		private static ArrayList Split(int[] alSize, int nStart, int nEnd, int nPrint, ArrayList alBreak)
		{
			ArrayList al = new ArrayList();
			int nFrom = nStart, nSize = 0;
			for(int i = nStart; i <= nEnd; i++)
			{
				// A new range starts before column i when adding it would pass nPrint, or when a
				// break is at i. It never starts at the range's own first column, so an oversized
				// column still gets a page. For example, widths 5000, 6000 and 8000 with nPrint
				// 12000 give 0..1 and 2..2.
				if(i > nFrom && (nSize + alSize[i] > nPrint || alBreak.Contains(i)))
				{
					al.Add(new Point(nFrom, i - 1));
					nFrom = i;
					nSize = 0;
				}
				nSize += alSize[i];
			}
			// The last range is added after the loop, so the list is never empty.
			al.Add(new Point(nFrom, nEnd));
			return al;
		}

		private static int[] Scale(int[] alOrg, int nScale)
		{
			int[] al = new int[alOrg.Length];
			for(int i = 0; i < al.Length; i++)
				al[i] = alOrg[i] * nScale / 100;
			return al;
		}

		private static int Sum(int[] al, int nFrom, int nTo)
		{
			int nSum = 0;
			// The range is inclusive and stops at the array end. nFrom > nTo sums to 0, so Sum(al,
			// 0, -1) handles a first column of 0.
			for(int i = nFrom; i <= nTo && i < al.Length; i++)
				nSum += al[i];
			return nSum;
		}

		// 位置 nPos (0.01mm) にかかる列(行)の番号 (足りない列幅(行高さ)は fnSize で読み足す)
		private static int IndexAt(ref int[] al, int nPos, Func<int, int> fnSize)
		{
			int i = 0;
			// Returns the first index whose running total reaches nPos, so nPos of zero or less
			// returns 0. Each missing entry is read through fnSize, and the grown array is handed
			// back through ref.
			for(int nSum = 0; ; i++)
			{
				if(i >= al.Length)
				{
					Array.Resize(ref al, i + 1);
					al[i] = fnSize(i);
				}
				nSum += al[i];
				if(nSum >= nPos)
					return i;
			}
		}

		// "A1:H20" → 列・行 (X:左列 Y:上行 Width:右列 Height:下行)
		private static bool ParseArea(string strArea, ref Rectangle rc)
		{
			// For example, "A1:H20" gives (0, 0, 7, 19) in RECT form. Text without exactly one
			// colon, or with a part that ParseCell rejects, returns false and leaves rc unchanged.
			string[] cell = strArea.Split(':');
			Point s = new Point(), e = new Point();
			if(cell.Length != 2 || !ParseCell(cell[0], ref s) || !ParseCell(cell[1], ref e))
				return false;
			rc = new Rectangle(s.X, s.Y, e.X, e.Y);
			return true;
		}

		private static bool ParseCell(string strCell, ref Point pt)
		{
			int i = 0, nCol = 0;
			strCell = strCell.ToUpper();
			for(; i < strCell.Length && strCell[i] >= 'A' && strCell[i] <= 'Z'; i++)
				nCol = nCol * 26 + (strCell[i] - 'A' + 1);
			int nRow;
			if(nCol == 0 || !int.TryParse(strCell.Substring(i), out nRow) || nRow < 1)
				return false;
			pt = new Point(nCol - 1, nRow - 1);
			return true;
		}

		// 標準フォントの数字の幅(ピクセル)：列幅の単位
		private static int GetDigitWidth(XlsViewSheet vs)
		{
			using(Font font = new Font(vs.m_strDefFontName, (float)vs.m_dblDefFontPoint))
			{
				Size siz = TextRenderer.MeasureText("0", font, new Size(100, 100), TextFormatFlags.NoPadding);
				// The width is at least 1, because it divides in the column width formula.
				return Math.Max(1, siz.Width);
			}
		}

		// 図形データ → XlsShape (m_rcRect はシート左上からの位置、0.01mm)
		private XlsShape MakeShape(XlsViewSheet vs, ShapeData sd, ShapePos sp, Color[] pal)
		{
			XlsShape s = new XlsShape();
			s.m_nShapeType = (xlShapeType)sd.FigureNo;
			s.m_nAngle = sd.Angle;
			s.m_nYellowPoint1 = sd.YelowPoint;
			s.m_nYellowPoint2 = sd.YelowPoint2;
			// The line style stores the style (clamped 0..4, plus 1) shifted left 4 bits, ORed
			// with the LineDash entry for the clamped dash index.
			s.m_ShapeLine.nWidth = sd.LineWidth;
			// 線の種類(一重・二重…)と破線の種類
			s.m_ShapeLine.nStyle = (uint)((Math.Min(Math.Max(sd.LineStyle, 0), 4) + 1) << 4)
				| (uint)LineDash[Math.Min(Math.Max(sd.LineDash, 0), LineDash.Length - 1)];
			s.m_ShapeLine.clrForeColor = ShapeColor(sd.LineColor, pal);
			s.m_ShapeLine.clrBackColor = ShapeColor(sd.LineBcolor, pal);
			s.m_ShapeLine.bArrowStyleS = (byte)sd.SArrowStyl;
			s.m_ShapeLine.bArrowSizeS = (byte)sd.SArrowSize;
			s.m_ShapeLine.bArrowStyleE = (byte)sd.EArrowStyl;
			s.m_ShapeLine.bArrowSizeE = (byte)sd.EArrowSize;
			s.m_ShapeFill.nStyle = 0;		// 塗りつぶし
			s.m_ShapeFill.clrForeColor = sd.NoFillFlg ? Color.Transparent : ShapeColor(sd.FillColor, pal);
			s.m_ShapeFill.clrBackColor = ShapeColor(sd.PatBcolor, pal);
			// セル位置 + セル内の位置 (幅の1/1024、高さの1/256)
			s.m_rcRect = new Rectangle(
				Sum(vs.m_alWidthOrg, 0, sp.Sx - 1) + vs.m_alWidthOrg[sp.Sx] * Math.Min((int)sp.Sxh, 1024) / 1024,
				Sum(vs.m_alHeightOrg, 0, sp.Sy - 1) + vs.m_alHeightOrg[sp.Sy] * Math.Min((int)sp.Syv, 256) / 256,
				Sum(vs.m_alWidthOrg, 0, sp.Ex - 1) + vs.m_alWidthOrg[sp.Ex] * Math.Min((int)sp.Exh, 1024) / 1024,
				Sum(vs.m_alHeightOrg, 0, sp.Ey - 1) + vs.m_alHeightOrg[sp.Ey] * Math.Min((int)sp.Eyv, 256) / 256);
			// The rectangle above is the sum of the widths or heights before the anchor cell, plus
			// a capped fraction of that cell, in RECT form. For example, Sx 2 with Sxh 512 and
			// widths of 2000 give 4000+1000 = 5000.
			return s;
		}

		// 図形の破線(0:実線 1:破線 2:点線 3:一点鎖線 4:二点鎖線 5:点線 6:破線 7:長破線 8:一点鎖線 9:長一点鎖線 10:長二点鎖線) → xlASLineStyle
		private static readonly int[] LineDash = { 1, 4, 2, 5, 8, 2, 4, 6, 5, 7, 8 };

		// 図形の色 (0x08000000|INDEX:パレット  それ以外:0x00BBGGRR)
		private Color ShapeColor(int nColor, Color[] pal)
		{
			// With bit 0x08000000 set, the low byte is a palette index, looked up the same way as
			// font colors.
			if((nColor & 0x08000000) != 0)
			{
				int i = nColor & 0xFF;
				return (i < 64 && !pal[i].IsEmpty) ? pal[i] : m_XlsDraw.GetPalette((short)i);
			}
			// Otherwise the value is read as 0x00BBGGRR with full alpha, so 0x000000FF gives red.
			return Color.FromArgb(nColor & 0xFF, (nColor >> 8) & 0xFF, (nColor >> 16) & 0xFF);
		}
	}
}
