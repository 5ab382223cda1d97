/*
 * Draws one report page, either on screen inside a gray workspace or onto any Graphics handed in
 * by the print path. Draw centers the current page, paints a shadow and white paper, then calls
 * DrawPage, and overlays hatched non-printable strips and dotted margin lines. DrawPage stores the
 * page origin, DPI and zoom in fields that DrawX and DrawY read to turn 0.01 mm values into device
 * coordinates. It then builds column and row edge tables that DrawCells and DrawShapes share to
 * place fills, borders, text and shapes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using XlsCrtR;

namespace XlsReport
{
	/// <summary>
	/// ビュワー (ページの描画)
	/// </summary>
	public partial class XlsView
	{
		/// <summary>
		/// Shared drawing state written only by DrawPage and read by DrawX and DrawY, so those
		/// helpers give correct results only after DrawPage has run for the current page.
		/// </summary>
		private Point m_ptDrawOrg;		// 描画中の用紙の左上(デバイス座標)
		private int m_nDrawDpiX;		// 描画中の解像度
		private int m_nDrawDpiY;
		private int m_nDrawZoom;		// 描画中の倍率(%)

		/// <summary>
		/// 現在ページを現在の倍率で描く (x,y：スクロール位置によるずれ)
		/// </summary>
		public void Draw(Graphics g, int x, int y)
		{
			g.Clear(SystemColors.AppWorkspace);
			XlsViewSheet vs = GetViewSheet(m_nPage);
			if(vs == null)
				return;
			int nW = ToPixel(vs.m_nPaperWidth, m_nZoomReal);
			int nH = ToPixel(vs.m_nPaperHeight, m_nZoomReal);
			// The paper is centered in the view but kept at least DspGap from the top-left edge,
			// then shifted by the scroll offset. For example, a 500-pixel-wide view and a
			// 400-pixel-wide page give an X of 50 plus x when DspGap is smaller than 50.
			Point pt = new Point(Math.Max(DspGap, (m_rcView.Width - nW) / 2) + x, Math.Max(DspGap, (m_rcView.Height - nH) / 2) + y);
			g.FillRectangle(Brushes.DimGray, pt.X + 3, pt.Y + 3, nW, nH);		// 影
			g.FillRectangle(Brushes.White, pt.X, pt.Y, nW, nH);

			// DrawPage must run before the overlays below, because they call DrawX and DrawY,
			// which depend on the origin, DPI and zoom it stores.
			DrawPage(g, m_nPage, pt, DspDpi, DspDpi, m_nZoomReal);

			if(m_XlsReport.DspInvalidArea)
			{
				// プリンタの印刷不可領域
				using(Brush br = new HatchBrush(HatchStyle.BackwardDiagonal, Color.Silver, Color.White))
				{
					// m_rcHardMargin holds the left, top, right and bottom unprintable widths in
					// X, Y, Width and Height. DrawY(width) minus the origin turns one of them into
					// a device length.
					g.FillRectangle(br, pt.X, pt.Y, nW, DrawY(m_rcHardMargin.Y) - pt.Y);
					g.FillRectangle(br, pt.X, pt.Y, DrawX(m_rcHardMargin.X) - pt.X, nH);
					// The right strip starts at paper width minus the right margin, and its width
					// is the right margin converted to device units.
					g.FillRectangle(br, DrawX(vs.m_nPaperWidth - m_rcHardMargin.Width), pt.Y, DrawX(m_rcHardMargin.Width) - pt.X, nH);
					g.FillRectangle(br, pt.X, DrawY(vs.m_nPaperHeight - m_rcHardMargin.Height), nW, DrawY(m_rcHardMargin.Height) - pt.Y);
				}
			}
			if(m_XlsReport.DspMarginArea)
			{
				// 余白線
				using(Pen pen = new Pen(Color.Gray))
				{
					pen.DashStyle = DashStyle.Dot;
					// vs.m_rcMargin uses the same layout, so the right and bottom lines are
					// measured back from the paper's right and bottom edges.
					int l = DrawX(vs.m_rcMargin.X), r = DrawX(vs.m_nPaperWidth - vs.m_rcMargin.Width);
					int t = DrawY(vs.m_rcMargin.Y), b = DrawY(vs.m_nPaperHeight - vs.m_rcMargin.Height);
					g.DrawLine(pen, l, pt.Y, l, pt.Y + nH);
					g.DrawLine(pen, r, pt.Y, r, pt.Y + nH);
					g.DrawLine(pen, pt.X, t, pt.X + nW, t);
					g.DrawLine(pen, pt.X, b, pt.X + nW, b);
				}
			}
			g.DrawRectangle(Pens.Black, pt.X, pt.Y, nW, nH);
		}

		/// <summary>
		/// ページ(1〜)を描く：セル(塗りつぶし・罫線・文字)、図形、ヘッダー/フッター
		/// ptPaper：用紙の左上(デバイス座標)  nDpiX/nDpiY：デバイスの解像度  nZoom：倍率(%)
		/// </summary>
		internal void DrawPage(Graphics g, int nPage, Point ptPaper, int nDpiX, int nDpiY, int nZoom)
		{
			XlsViewSheet vs = GetViewSheet(nPage);
			if(vs == null)
				return;
			// The state is set before anything else, because every later step, including the edge
			// tables below, goes through DrawX and DrawY.
			m_ptDrawOrg = ptPaper;
			m_nDrawDpiX = nDpiX;
			m_nDrawDpiY = nDpiY;
			m_nDrawZoom = nZoom;
			m_XlsDraw.SetGraphics(g);
			m_XlsDraw.SetDpi(nDpiX, nDpiY);
			m_XlsDraw.SetZoom(nZoom);
			m_XlsDraw.SetPageZoom(96);

			// ページのセル範囲と列・行の位置 (用紙の左上から)
			Rectangle pr = (Rectangle)vs.m_alPageRect[((PageData)m_alPage[nPage - 1]).nPageNo];
			// pr is in RECT form (X first column, Y first row, Width last column, Height last
			// row), so a page of columns 3 to 5 gets a four-entry table of edges. Entry k is the
			// left edge of the k-th column, and the last entry is the right edge of the last
			// column.
			int[] xs = new int[pr.Width - pr.X + 2];
			int[] ys = new int[pr.Height - pr.Y + 2];
			xs[0] = vs.m_rcMargin.X;
			ys[0] = vs.m_rcMargin.Y;
			for(int c = pr.X; c <= pr.Width; c++)
				xs[c - pr.X + 1] = xs[c - pr.X] + vs.m_alWidth[c];
			for(int r = pr.Y; r <= pr.Height; r++)
				ys[r - pr.Y + 1] = ys[r - pr.Y] + vs.m_alHeight[r];
			// ページ中央
			int dx = ((vs.m_nCenter & (int)xlPageCenter.pcHorz) != 0) ? (vs.m_nPaperWidth - vs.m_rcMargin.Width - xs[xs.Length - 1]) / 2 : 0;
			int dy = ((vs.m_nCenter & (int)xlPageCenter.pcVert) != 0) ? (vs.m_nPaperHeight - vs.m_rcMargin.Height - ys[ys.Length - 1]) / 2 : 0;
			for(int i = 0; i < xs.Length; i++)
				xs[i] = DrawX(xs[i] + Math.Max(0, dx));
			for(int i = 0; i < ys.Length; i++)
				ys[i] = DrawY(ys[i] + Math.Max(0, dy));

			GraphicsState gs = g.Save();
			// The clip is one device unit larger on the right and bottom, so borders drawn on the
			// last edges stay visible.
			g.SetClip(Rectangle.FromLTRB(xs[0], ys[0], xs[xs.Length - 1] + 1, ys[ys.Length - 1] + 1));
			DrawCanvas(g, vs, pr, xs, ys, true);
			DrawCells(g, vs, pr, xs, ys);
			DrawShapes(g, vs, pr, xs, ys);
			DrawCanvas(g, vs, pr, xs, ys, false);
			// The clip is restored before the header and footer, because they lie in the margins
			// outside the cell area.
			g.Restore(gs);

			DrawHeaderFooter(g, vs, nPage, vs.m_strHeader, true);
			DrawHeaderFooter(g, vs, nPage, vs.m_strFooter, false);
		}

		// 0.01mm(用紙の左上から) → デバイス座標
		private int DrawX(int nValue)
		{
			// 254000 is 2540 hundredths of a millimetre per inch times 100 percent. For example,
			// 21000 at 96 DPI and 100 % gives 21000*96*100/254000 = 793. The long cast keeps the
			// product from overflowing at printer DPI.
			return m_ptDrawOrg.X + (int)((long)nValue * m_nDrawDpiX * m_nDrawZoom / 254000);
		}

		private int DrawY(int nValue)
		{
			return m_ptDrawOrg.Y + (int)((long)nValue * m_nDrawDpiY * m_nDrawZoom / 254000);
		}

		// セルの範囲(RECT形式のセル)をページ内に丸めたデバイス座標 (RECT形式)
		private static Rectangle CellRect(Rectangle rcCell, Rectangle pr, int[] xs, int[] ys)
		{
			int l = Math.Max(rcCell.X, pr.X), t = Math.Max(rcCell.Y, pr.Y);
			int r = Math.Min(rcCell.Width, pr.Width), b = Math.Min(rcCell.Height, pr.Height);
			// The cell range is clipped to the page and returned in RECT form, with right and
			// bottom in Width and Height. For example, cells in columns 3 to 5 on a page of
			// columns 4 to 10 map to xs[0]..xs[2].
			return new Rectangle(xs[l - pr.X], ys[t - pr.Y], xs[r - pr.X + 1], ys[b - pr.Y + 1]);
		}

		// ページ内のセル：塗りつぶし → 罫線 → 文字
		private void DrawCells(Graphics g, XlsViewSheet vs, Rectangle pr, int[] xs, int[] ys)
		{
			ArrayList alCell = new ArrayList();
			// The key is row*65536+col. It records cells that block text overflow: cells with
			// text, and every cell of a merged range, since their m_rcArea spans more than one
			// cell.
			Hashtable htText = new Hashtable();		// 文字のあるセル・結合セル (はみ出しの判定)
			foreach(XlsViewCell cell in vs.m_alCellData)
			{
				if(cell.m_nCol < pr.X || cell.m_nCol > pr.Width || cell.m_nRow < pr.Y || cell.m_nRow > pr.Height)
					continue;
				alCell.Add(cell);
				if(cell.m_strText.Length != 0 || cell.m_rcArea.Width != cell.m_rcArea.X || cell.m_rcArea.Height != cell.m_rcArea.Y)
					htText[cell.m_nRow * 65536 + cell.m_nCol] = cell;
			}

			foreach(XlsViewCell cell in alCell)
			{
				CellAttr ca = (CellAttr)vs.m_alAttrInfo[cell.m_nXf];
				// Only the top-left cell of a merged range is filled, and over the whole range.
				if(cell.m_bMerged || ca.fPat <= 0)
					continue;
				Rectangle rc = CellRect(cell.m_rcArea, pr, xs, ys);
				// For pattern 1, the foreground color is passed for both colors. Other patterns
				// are drawn in two calls, first with the flag true and then false.
				if(ca.fPat == 1)
					m_XlsDraw.PatternOut(rc, ca.fPat, ca.fPatFG, ca.fPatFG, true);		// 単色は前景色
				else
				{
					m_XlsDraw.PatternOut(rc, ca.fPat, ca.fPatFG, ca.fPatBG, true);
					m_XlsDraw.PatternOut(rc, ca.fPat, ca.fPatFG, ca.fPatBG, false);
				}
			}

			foreach(XlsViewCell cell in alCell)
			{
				CellAttr ca = (CellAttr)vs.m_alAttrInfo[cell.m_nXf];
				Rectangle rc = CellRect(new Rectangle(cell.m_nCol, cell.m_nRow, cell.m_nCol, cell.m_nRow), pr, xs, ys);
				Rectangle ma = cell.m_rcArea;		// 結合範囲の内側の罫線は描かない
				// Borders are taken per single cell, but each side is drawn only when the cell
				// lies on that side of its merged range, so lines inside a merge are skipped.
				if(ca.sTop > 0 && cell.m_nRow == ma.Y)
					m_XlsDraw.LineOut(rc.X, rc.Y, rc.Width, rc.Y, ca.sTop << 24, ca.pTop);
				if(ca.sBtm > 0 && cell.m_nRow == ma.Height)
					m_XlsDraw.LineOut(rc.X, rc.Height, rc.Width, rc.Height, ca.sBtm << 24, ca.pBtm);
				if(ca.sLft > 0 && cell.m_nCol == ma.X)
					m_XlsDraw.LineOut(rc.X, rc.Y, rc.X, rc.Height, ca.sLft << 24, ca.pLft);
				if(ca.sRit > 0 && cell.m_nCol == ma.Width)
					m_XlsDraw.LineOut(rc.Width, rc.Y, rc.Width, rc.Height, ca.sRit << 24, ca.pRit);
				if(ca.sDiag <= 0 || cell.m_bMerged)
					continue;
				rc = CellRect(cell.m_rcArea, pr, xs, ys);
				// Diagonals span the whole merged range from its top-left cell: bit 1 draws
				// top-left to bottom-right, bit 2 bottom-left to top-right.
				if((ca.sgDiag & 1) != 0)
					m_XlsDraw.LineOut(rc.X, rc.Y, rc.Width, rc.Height, ca.sDiag << 24, ca.pDiag);
				if((ca.sgDiag & 2) != 0)
					m_XlsDraw.LineOut(rc.X, rc.Height, rc.Width, rc.Y, ca.sDiag << 24, ca.pDiag);
			}

			foreach(XlsViewCell cell in alCell)
			{
				if(cell.m_bMerged || cell.m_strText.Length == 0)
					continue;
				// 空いている隣のセルへのはみ出し
				int l = cell.m_rcArea.X, r = cell.m_rcArea.Width;
				// The text range widens left and right over neighbours in the same row that are
				// absent from htText, stopping at the page edge. For example, text in column 2
				// with column 1 empty and column 0 filled gives l = 1.
				while(l > pr.X && !htText.ContainsKey(cell.m_nRow * 65536 + l - 1))
					l--;
				while(r < pr.Width && !htText.ContainsKey(cell.m_nRow * 65536 + r + 1))
					r++;
				Rectangle rc = CellRect(cell.m_rcArea, pr, xs, ys);
				Rectangle rcOver = CellRect(new Rectangle(l, cell.m_nRow, r, cell.m_nRow), pr, xs, ys);
				// Both rectangles are turned from RECT form into real Rectangles. The overflow one
				// takes its horizontal extent from l..r and its vertical extent from the cell's
				// own range.
				DrawCellText(g, vs, cell, Rectangle.FromLTRB(rc.X, rc.Y, rc.Width, rc.Height), Rectangle.FromLTRB(rcOver.X, rc.Y, rcOver.Width, rc.Height));
			}
		}

		// ページにかかる図形
		private void DrawShapes(Graphics g, XlsViewSheet vs, Rectangle pr, int[] xs, int[] ys)
		{
			// The page's left and right limits are taken from the unscaled column widths, because
			// shape rectangles are stored in unscaled sheet coordinates.
			int nLeft = Sum(vs.m_alWidthOrg, 0, pr.X - 1), nTop = Sum(vs.m_alHeightOrg, 0, pr.Y - 1);
			int nRight = Sum(vs.m_alWidthOrg, 0, pr.Width), nBottom = Sum(vs.m_alHeightOrg, 0, pr.Height);
			foreach(XlsShape s in vs.m_alXlsShape)
			{
				Rectangle rc = s.m_rcRect;
				// Shapes lying wholly outside the page's columns or rows are skipped. Shapes only
				// partly on the page are drawn and cut off by the clip set in DrawPage.
				if(rc.Width < nLeft || rc.X > nRight || rc.Height < nTop || rc.Y > nBottom)
					continue;
				// ページ左上からの位置を印刷倍率で縮めてデバイス座標へ
				int x0 = xs[0] - DrawX(0), y0 = ys[0] - DrawY(0);
				m_XlsDraw.DrawShape(g, new Rectangle(
					DrawX((rc.X - nLeft) * vs.m_nScale / 100) + x0, DrawY((rc.Y - nTop) * vs.m_nScale / 100) + y0,
					DrawX((rc.Width - nLeft) * vs.m_nScale / 100) + x0, DrawY((rc.Height - nTop) * vs.m_nScale / 100) + y0), s, false);
			}
		}
	}
}
