/*
 * Records canvas drawing commands per page group, each tied to the selected cell, and later draws
 * them onto a page or exports one drawing as a metafile with a bitmap copy. Consecutive records
 * form one drawing object, whose extent NextCanvasObject decides: a line run or a shape may take a
 * trailing fill, and a text frame takes its fill and TextOut2 records. Positions are kept in
 * 0.01mm from the sheet's top-left using the cell sizes in m_alWidthOrg and m_alHeightOrg. CvDev
 * maps them to device pixels through m_ptCvDev, m_ptCvOrg, m_nCvScale and the draw DPI and zoom
 * fields, which DrawCanvas or DrawCanvasImage must set before any drawing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using XlsCrtR;

namespace XlsReport
{
	/// <summary>
	/// ビュワー (キャンバス：セルに付けた描画の記録・描画・メタファイル化)
	/// 記録は CanvasData のまま、ページグループ毎 (m_alCanvasSheet) に持つ。
	/// 付けたセルは CanvasData.nPos (列) と nPoint (行) に入れる (0始まり)
	/// </summary>
	public partial class XlsView
	{
		/// <summary>
		/// 描画の記録を、今のページグループに、選択しているセルに付けて追加する
		/// (StartNext のブロック内では、出力先の行にずらす)
		/// </summary>
		internal void SetCanvasData(CanvasData cd)
		{
			if(m_alCanvasSheet.Count == 0)
				return;		// Page.Begin の前
			XlsCrt crt = m_XlsReport.XlsCrtR;
			// GetCellPos returns the column in Width and the row in Height; a negative value means
			// there is no usable cell, and the record is dropped.
			Size pos = crt.GetCellPos(crt.SelectCell);
			if(pos.Width < 0 || pos.Height < 0)
				return;
			cd.nPos = pos.Width;
			cd.nPoint = pos.Height;
			if(m_XlsReport.IsInStartNext())
				cd.nPoint += m_XlsReport.GetRowOffset();
			((ArrayList)m_alCanvasSheet[m_alCanvasSheet.Count - 1]).Add(cd);
		}

		/// <summary>
		/// 帳票全体のキャンバスの記録数
		/// </summary>
		public int GetCanvasCount()
		{
			int nCount = 0;
			foreach(ArrayList al in m_alCanvasSheet)
				nCount += al.Count;
			return nCount;
		}

		/// <summary>
		/// ページグループ nFile の nItem 番目(0〜)の描画オブジェクトをメタファイルにする (無ければ null)
		/// nCol/nRow：付けたセル(0始まり)  nXOffset/nYOffset：そのセルの左上からの位置  nWidth/nHeight：大きさ (0.01mm)
		/// bDraw：true=図 false=文字
		/// </summary>
		public Metafile GetCanvasMeta(int nFile, int nItem, ref int nCol, ref int nRow, ref int nXOffset, ref int nYOffset, ref int nWidth, ref int nHeight, ref bool bDraw)
		{
			// nFile indexes both m_alCanvasSheet and m_alSheet, so it must be valid for both
			// lists.
			if(nFile < 0 || nFile >= m_alCanvasSheet.Count || nFile >= m_alSheet.Count)
				return null;
			ArrayList al = (ArrayList)m_alCanvasSheet[nFile];
			XlsViewSheet vs = (XlsViewSheet)m_alSheet[nFile];
			if(vs.m_alWidthOrg == null)
				return null;		// シートを読めなかった
			// Walks the records object by object: each pass sets e to the end of the object at s,
			// then s moves to e. For example, MoveTo, LineTo, LineTo, FillColor, Shape form object
			// 0 from records 0..3 and object 1 from record 4, so nItem 1 stops with s = 4 and e =
			// 5. Running past the last record returns null.
			int s = 0, e = 0;
			for(int i = 0; i <= nItem; i++, s = e)
			{
				if(s >= al.Count)
					return null;
				e = NextCanvasObject(al, s);
				if(i == nItem)
					break;
			}
			CanvasData cd = (CanvasData)al[s];
			// CanvasBounds runs before any drawing because for TextOut it overwrites the draw DPI,
			// zoom and scale fields; DrawCanvasImage sets them again afterwards.
			Rectangle rc = CanvasBounds(vs, al, s, e);
			nCol = cd.nPos;
			nRow = cd.nPoint;
			// Offsets are measured from the attached cell's top-left, found the same way CvSheet
			// finds it.
			nXOffset = rc.X - Sum(vs.m_alWidthOrg, 0, cd.nPos - 1);
			nYOffset = rc.Y - Sum(vs.m_alHeightOrg, 0, cd.nPoint - 1);
			nWidth = rc.Width;
			nHeight = rc.Height;
			bDraw = true;
			// An object containing any TextOut or TextOut2 record is reported as text.
			for(int i = s; i < e; i++)
			{
				int nType = ((CanvasData)al[i]).nCanvasType;
				if(nType == (int)xlCanvasType.ctTextOut || nType == (int)xlCanvasType.ctTextOut2)
					bDraw = false;
			}

			// 枠は 0.01mm (GdiCompatible)
			Metafile mf;
			using(Bitmap bmpRef = new Bitmap(1, 1))
			using(Graphics gRef = Graphics.FromImage(bmpRef))
			{
				// A 1x1 bitmap supplies the reference DC, and the frame rectangle is the object's
				// size, so the metafile is cut to the object's bounds.
				IntPtr hdc = gRef.GetHdc();
				mf = new Metafile(hdc, new RectangleF(0, 0, nWidth, nHeight), MetafileFrameUnit.GdiCompatible, EmfType.EmfPlusDual);
				gRef.ReleaseHdc(hdc);
			}
			using(Graphics g = Graphics.FromImage(mf))
				DrawCanvasImage(g, vs, al, s, e, rc.Location, (g.DpiX > 0) ? (int)g.DpiX : DspDpi, (g.DpiY > 0) ? (int)g.DpiY : DspDpi);
			// 同じ図を画像でも付ける (記録したメタファイルを再生できない環境(libgdiplus)で XlsCrt.SetClipboard が使う)
			Bitmap bmp = new Bitmap(Math.Max(1, ToPixel(nWidth, 100)), Math.Max(1, ToPixel(nHeight, 100)));
			using(Graphics g = Graphics.FromImage(bmp))
				DrawCanvasImage(g, vs, al, s, e, rc.Location, DspDpi, DspDpi);
			mf.Tag = bmp;
			return mf;
		}

		// 描画オブジェクトを、ptOrg(シート左上からの 0.01mm)を左上にして等倍で描く
		private void DrawCanvasImage(Graphics g, XlsViewSheet vs, ArrayList al, int s, int e, Point ptOrg, int nDpiX, int nDpiY)
		{
			m_nDrawDpiX = nDpiX;
			m_nDrawDpiY = nDpiY;
			m_nDrawZoom = 100;
			m_XlsDraw.SetGraphics(g);
			m_XlsDraw.SetDpi(nDpiX, nDpiY);
			m_XlsDraw.SetZoom(100);
			m_XlsDraw.SetPageZoom(96);
			// A device origin of zero and a sheet origin of ptOrg put the object's top-left at
			// (0,0) of the target, at 100% scale and zoom.
			m_ptCvDev = Point.Empty;
			m_ptCvOrg = ptOrg;
			m_nCvScale = 100;
			DrawCanvasObject(g, vs, al, s, e);
		}

		#region 描画

		private Point m_ptCvDev;		// キャンバスの原点のデバイス座標
		private Point m_ptCvOrg;		// キャンバスの原点 (シート左上から 0.01mm、印刷倍率の前)
		private int m_nCvScale;			// 印刷倍率(%)

		/// <summary>
		/// ページにかかるキャンバス (DrawPage から。bBottom=true：セルの下に描く画像  false：それ以外)
		/// </summary>
		private void DrawCanvas(Graphics g, XlsViewSheet vs, Rectangle pr, int[] xs, int[] ys, bool bBottom)
		{
			int nSheet = m_alSheet.IndexOf(vs);
			if(nSheet < 0 || nSheet >= m_alCanvasSheet.Count)
				return;
			// xs[0] and ys[0] are the device position of the page's first cell, and m_ptCvOrg is
			// the sheet position of that cell (column pr.X, row pr.Y), so CvDev measures
			// everything from there at the sheet's print scale.
			m_ptCvDev = new Point(xs[0], ys[0]);
			m_ptCvOrg = new Point(Sum(vs.m_alWidthOrg, 0, pr.X - 1), Sum(vs.m_alHeightOrg, 0, pr.Y - 1));
			m_nCvScale = vs.m_nScale;
			ArrayList al = (ArrayList)m_alCanvasSheet[nSheet];
			for(int s = 0, e; s < al.Count; s = e)
			{
				e = NextCanvasObject(al, s);
				CanvasData cd = (CanvasData)al[s];
				// The two calls split the objects between them: with bBottom true only records
				// whose type is at most ctMetafile and flagged bBottom are drawn, and with false
				// all others, so each object is drawn once.
				if(bBottom == (cd.nCanvasType <= (int)xlCanvasType.ctMetafile && cd.bBottom))
					DrawCanvasObject(g, vs, al, s, e);
			}
		}

		private static bool IsFill(ArrayList al, int i)
		{
			if(i >= al.Count)
				return false;
			int nType = ((CanvasData)al[i]).nCanvasType;
			// Covers every fill type from ctFillColor to ctFillGradation; an index past the end
			// counts as no fill.
			return nType >= (int)xlCanvasType.ctFillColor && nType <= (int)xlCanvasType.ctFillGradation;
		}

		private static bool IsType(ArrayList al, int i, xlCanvasType nType)
		{
			return i < al.Count && ((CanvasData)al[i]).nCanvasType == (int)nType;
		}

		// 描画オブジェクトの終わり (次のオブジェクトの先頭)
		// 線 (MoveTo と続く LineTo)・図形・文字の枠は、すぐ後の塗りつぶしで中を塗る。文字の枠には続く TextOut2 も含める
		private static int NextCanvasObject(ArrayList al, int s)
		{
			// Any other type (image, TextOut, a lone fill or TextOut2) makes a one-record object.
			int e = s + 1;
			switch((xlCanvasType)((CanvasData)al[s]).nCanvasType)
			{
				case xlCanvasType.ctMoveTo:
				case xlCanvasType.ctLineTo:
					// A run that starts with LineTo also takes the LineTo records that follow it.
					while(IsType(al, e, xlCanvasType.ctLineTo))
						e++;
					if(IsFill(al, e))
						e++;
					break;
				case xlCanvasType.ctShape:
					if(IsFill(al, e))
						e++;
					break;
				case xlCanvasType.ctTextRect:
					if(IsFill(al, e))
						e++;
					while(IsType(al, e, xlCanvasType.ctTextOut2))
						e++;
					break;
			}
			return e;
		}

		// 付けたセルの左上から (x,y) の位置 (シート左上から 0.01mm)
		private static Point CvSheet(XlsViewSheet vs, CanvasData cd, int x, int y)
		{
			return new Point(Sum(vs.m_alWidthOrg, 0, cd.nPos - 1) + x, Sum(vs.m_alHeightOrg, 0, cd.nPoint - 1) + y);
		}

		// シート上の位置 → デバイス座標
		private Point CvDev(Point pt)
		{
			// Sheet units are 0.01mm and scale and zoom are percents, so 2540 * 100 * 100 =
			// 25400000. Example: 2540 (one inch) at 100% scale, 96 DPI and 100% zoom gives 96
			// pixels.
			return new Point(m_ptCvDev.X + (int)((long)(pt.X - m_ptCvOrg.X) * m_nCvScale * m_nDrawDpiX * m_nDrawZoom / 25400000),
				m_ptCvDev.Y + (int)((long)(pt.Y - m_ptCvOrg.Y) * m_nCvScale * m_nDrawDpiY * m_nDrawZoom / 25400000));
		}

		// 大きさのある記録はその枠、無ければ付けたセル (シート上の位置)
		private static Rectangle CvBox(XlsViewSheet vs, CanvasData cd)
		{
			// A positive width and height mean the record has its own frame; otherwise the whole
			// attached cell is used, with size 0 when the column or row lies past the stored
			// sizes.
			if(cd.siz.Width > 0 && cd.siz.Height > 0)
				return new Rectangle(CvSheet(vs, cd, cd.pt.X, cd.pt.Y), cd.siz);
			Point pt = CvSheet(vs, cd, 0, 0);
			return new Rectangle(pt, new Size(vs.m_alWidthOrg.Length > cd.nPos ? vs.m_alWidthOrg[cd.nPos] : 0,
				vs.m_alHeightOrg.Length > cd.nPoint ? vs.m_alHeightOrg[cd.nPoint] : 0));
		}

		private Rectangle CvDevRect(Rectangle rc)
		{
			Point lt = CvDev(rc.Location), rb = CvDev(new Point(rc.Right, rc.Bottom));
			return Rectangle.FromLTRB(lt.X, lt.Y, rb.X, rb.Y);
		}

		// 線 (MoveTo/LineTo) の始点：MoveTo でなければ前の線の終点、それも無ければセルの左上
		private static Point CvStart(XlsViewSheet vs, ArrayList al, int s)
		{
			CanvasData cd = (CanvasData)al[s];
			if(cd.nCanvasType == (int)xlCanvasType.ctMoveTo)
				return CvSheet(vs, cd, cd.pt.X, cd.pt.Y);
			if(IsType(al, s - 1, xlCanvasType.ctMoveTo) || IsType(al, s - 1, xlCanvasType.ctLineTo))
			{
				CanvasData pre = (CanvasData)al[s - 1];
				return CvSheet(vs, pre, pre.pt.X, pre.pt.Y);
			}
			return CvSheet(vs, cd, 0, 0);
		}

		// 文字の大きさ(ピクセル)とフォント
		private Font CanvasFont(CanvasData cd, double dblRate)
		{
			FontStyle fs = (FontStyle)(cd.nFontStyle & (int)(xlFontStyle.xsBold | xlFontStyle.xsItalic));
			if((cd.nFontStyle & (int)xlFontStyle.xsStrike) != 0)
				fs |= FontStyle.Strikeout;
			if(cd.nUnderLine != 0)
				fs |= FontStyle.Underline;
			// Converts points to pixels: points * rate * scale% * DPI / 72 * zoom%. Example:
			// 10.5pt at rate 1, 100% scale, 96 DPI and 100% zoom gives 14 pixels.
			return MakeFont(cd.strFontName, (float)(cd.dblFontPoint * dblRate * m_nCvScale / 100 * m_nDrawDpiY / 72 * m_nDrawZoom / 100), fs);
		}

		// 塗りつぶしの記録 → PolygonEx の style と色
		private static uint FillStyle(CanvasData cd, out Color clrFore, out Color clrBack)
		{
			clrFore = cd.clrForeColor;
			clrBack = cd.clrBackColor;
			switch((xlCanvasType)cd.nCanvasType)
			{
				case xlCanvasType.ctFillColor:
					// A solid fill uses its one colour as both colours.
					clrFore = clrBack = cd.clrColor;
					return cd.bTranslucence ? (uint)xlFillType.aftTranslucence : (uint)xlFillType.aftFill;
				case xlCanvasType.ctFillPattern:
				case xlCanvasType.ctFillTexture:
					int n = (cd.nCanvasType == (int)xlCanvasType.ctFillPattern) ? cd.nPattern : cd.nTexture;
					return (uint)n | (uint)((n & 0x3F00) != 0 ? xlFillType.aftPattern : xlFillType.aftTexture);
				default:
					// グラデーション：種類(0xE0)とバリエーション(0x300000)、既定の色はその番号を背景色で渡す
					int nPreset = cd.nType & 0x1F000000;
					if(nPreset != 0)
						clrBack = Color.FromArgb(nPreset);
					return (uint)xlFillType.aftGradation | (nPreset != 0 ? 0x18u : 0x10u) | (uint)(cd.nType & 0x3000E0);
			}
		}

		// 線・図形の線
		private void SetCanvasLine(XlsShape sh, CanvasData cd)
		{
			// There are 360 EMU per 0.01mm; for example, nWeight 50 (0.5mm) at 100% gives 18000.
			sh.m_ShapeLine.nWidth = cd.nWeight * 360 * m_nCvScale / 100;		// 0.01mm → EMU
			sh.m_ShapeLine.nStyle = (uint)xlASLineType.altNormal | (uint)cd.nStyle;
			sh.m_ShapeLine.clrForeColor = cd.clrForeColor;
			sh.m_ShapeLine.clrBackColor = cd.clrBackColor;
		}

		// 描画オブジェクト(記録 s〜e-1)を描く
		private void DrawCanvasObject(Graphics g, XlsViewSheet vs, ArrayList al, int s, int e)
		{
			CanvasData cd = (CanvasData)al[s];
			// The last record counts as a fill only when the object has more than one record; a
			// lone fill goes to the default branch.
			bool bFill = e - s > 1 && IsFill(al, e - 1);
			Color clrFore, clrBack;
			switch((xlCanvasType)cd.nCanvasType)
			{
				case xlCanvasType.ctImage:
				case xlCanvasType.ctMetafile:
					Image img = (cd.nCanvasType == (int)xlCanvasType.ctImage) ? cd.imgDraw : cd.mfDraw;
					// Tiles the image nRepeatX by nRepeatY times (at least once each way), each
					// copy offset by its own size.
					for(int x = 0; x < Math.Max(1, cd.nRepeatX); x++)
					{
						for(int y = 0; y < Math.Max(1, cd.nRepeatY); y++)
							g.DrawImage(img, CvDevRect(new Rectangle(CvSheet(vs, cd, cd.pt.X + cd.siz.Width * x, cd.pt.Y + cd.siz.Height * y), cd.siz)));
					}
					break;
				case xlCanvasType.ctMoveTo:
				case xlCanvasType.ctLineTo:
					// Example: MoveTo, LineTo, LineTo, FillColor gives nLast = 3 and points from
					// the MoveTo and both LineTo records, so n = 3; a run that starts with LineTo
					// takes its start from CvStart and then adds its own point.
					int nLast = bFill ? e - 1 : e;
					Point[] pt = new Point[nLast - s + 1];
					pt[0] = CvDev(CvStart(vs, al, s));
					int n = 1;
					for(int i = (cd.nCanvasType == (int)xlCanvasType.ctMoveTo) ? s + 1 : s; i < nLast; i++, n++)
					{
						CanvasData ln = (CanvasData)al[i];
						pt[n] = CvDev(CvSheet(vs, ln, ln.pt.X, ln.pt.Y));
					}
					Array.Resize(ref pt, n);
					// The fill polygon is drawn before the segments, so the lines stay on top of
					// it.
					if(bFill)
						m_XlsDraw.PolygonEx(pt, n, FillStyle((CanvasData)al[e - 1], out clrFore, out clrBack), clrFore, clrBack);
					for(int i = 1; i < n; i++)
					{
						// 始点の矢印は MoveTo の、終点の矢印は LineTo の
						CanvasData ln = (CanvasData)al[nLast - n + i];
						XlsShape sh = new XlsShape();
						sh.m_nShapeType = xlShapeType.astLine;
						SetCanvasLine(sh, ln);
						int nArrowS = (i == 1 && cd.nCanvasType == (int)xlCanvasType.ctMoveTo) ? cd.nArrow : 0;
						// The low four bits give the arrow style and the high four bits its size.
						sh.m_ShapeLine.bArrowStyleS = (byte)(nArrowS & 0x0F);
						sh.m_ShapeLine.bArrowSizeS = (byte)(nArrowS & 0xF0);
						sh.m_ShapeLine.bArrowStyleE = (byte)(ln.nArrow & 0x0F);
						sh.m_ShapeLine.bArrowSizeE = (byte)(ln.nArrow & 0xF0);
						// The two endpoints go into the Rectangle's four fields as x1, y1, x2, y2,
						// not as a location and a size.
						m_XlsDraw.DrawShape(g, new Rectangle(pt[i - 1].X, pt[i - 1].Y, pt[i].X, pt[i].Y), sh, true);
					}
					break;
				case xlCanvasType.ctShape:
					XlsShape shape = new XlsShape();
					shape.m_nShapeType = (xlShapeType)cd.nShapeType;
					shape.m_nYellowPoint1 = XlsShape.DefaultYellowPoint(shape.m_nShapeType);	// キャンバスの図形は調整値を持たない
					shape.m_nAngle = cd.nAngle;
					SetCanvasLine(shape, cd);
					// Without a following fill record the inside of the shape stays transparent.
					shape.m_ShapeFill.clrForeColor = Color.Transparent;
					if(bFill)
						shape.m_ShapeFill.nStyle = FillStyle((CanvasData)al[e - 1], out shape.m_ShapeFill.clrForeColor, out shape.m_ShapeFill.clrBackColor);
					Rectangle rcShape = CvDevRect(new Rectangle(CvSheet(vs, cd, cd.pt.X, cd.pt.Y), cd.siz));
					// As with lines, the device rectangle is passed as left, top, right, bottom in
					// the Rectangle's four fields.
					m_XlsDraw.DrawShape(g, new Rectangle(rcShape.X, rcShape.Y, rcShape.Right, rcShape.Bottom), shape, true);
					break;
				case xlCanvasType.ctTextOut:
					using(Font font = CanvasFont(cd, 1))
					using(Brush br = new SolidBrush(cd.clrColor))
						g.DrawString(cd.strText, font, br, CvDev(CvSheet(vs, cd, cd.pt.X, cd.pt.Y)));
					break;
				case xlCanvasType.ctTextRect:
				case xlCanvasType.ctTextOut2:
				default:
					// 文字の枠に続く塗りつぶしは枠を、塗りつぶしだけの時は付けたセルを塗る
					int nFill = IsFill(al, s) ? s : (cd.nCanvasType == (int)xlCanvasType.ctTextRect && IsFill(al, s + 1)) ? s + 1 : -1;
					if(nFill >= 0)
					{
						// A new CanvasData carrying only the cell has no frame, so CvBox falls
						// back to the whole attached cell for a lone fill.
						Rectangle rc = CvDevRect((nFill == s) ? CvBox(vs, new CanvasData() { nPos = cd.nPos, nPoint = cd.nPoint }) : CvBox(vs, cd));
						Point[] pf = { rc.Location, new Point(rc.Right, rc.Y), new Point(rc.Right, rc.Bottom), new Point(rc.X, rc.Bottom) };
						m_XlsDraw.PolygonEx(pf, pf.Length, FillStyle((CanvasData)al[nFill], out clrFore, out clrBack), clrFore, clrBack);
					}
					// Every TextOut2 in the object is drawn after the fill, so it lies on top.
					for(int i = s; i < e; i++)
					{
						if(IsType(al, i, xlCanvasType.ctTextOut2))
							DrawCanvasText(g, vs, (CanvasData)al[i]);
					}
					break;
			}
		}

		// TextOut2：枠(無ければセル)の中に、横・縦の配置・向き・縮小で書く
		private void DrawCanvasText(Graphics g, XlsViewSheet vs, CanvasData cd)
		{
			Rectangle rc = CvDevRect(CvBox(vs, cd));
			StringFormat sf = new StringFormat();
			switch((xlPosHorz)cd.nHorz)
			{
				case xlPosHorz.phRight:
					sf.Alignment = StringAlignment.Far;
					break;
				case xlPosHorz.phCenter: case xlPosHorz.phSelCenter: case xlPosHorz.phBothEven: case xlPosHorz.phEven:
					sf.Alignment = StringAlignment.Center;
					break;
			}
			sf.LineAlignment = (cd.nVert == (int)xlPosVert.pvUp) ? StringAlignment.Near : (cd.nVert == (int)xlPosVert.pvDown) ? StringAlignment.Far : StringAlignment.Center;
			bool bTurn = (cd.nOrientation == (int)xlPosTurn.ptRvTurn90 || cd.nOrientation == (int)xlPosTurn.ptTurn90);
			if(cd.nOrientation == (int)xlPosTurn.ptVert)
				sf.FormatFlags |= StringFormatFlags.DirectionVertical;
			// For a 90-degree turn the box is swapped and centred on the origin, then the
			// transform moves it to the box centre and rotates it; for example, a 100 x 40 box
			// becomes (-20, -50, 40, 100).
			RectangleF rcText = bTurn ? new RectangleF(-rc.Height / 2f, -rc.Width / 2f, rc.Height, rc.Width) : rc;

			Font font = CanvasFont(cd, 1);
			// Measuring from PointF.Empty without a layout box gives the width of the text
			// unwrapped.
			SizeF siz = g.MeasureString(cd.strText, font, PointF.Empty, sf);
			// Shrink to fit scales the font by box width over text width; 150 pixels of text in a
			// 100-pixel box gives a rate of 0.667.
			if(cd.nFit == 1 && siz.Width > rcText.Width)
			{
				// 枠の幅に縮小
				font.Dispose();
				font = CanvasFont(cd, rcText.Width / siz.Width);
			}
			// Save and Restore keep the rotation from reaching later drawing on the same Graphics.
			System.Drawing.Drawing2D.GraphicsState gs = g.Save();
			if(bTurn)
			{
				g.TranslateTransform(rc.X + rc.Width / 2f, rc.Y + rc.Height / 2f);
				g.RotateTransform(cd.nOrientation == (int)xlPosTurn.ptTurn90 ? 90 : -90);
			}
			using(Brush br = new SolidBrush(cd.clrColor))
				g.DrawString(cd.strText, font, br, rcText, sf);
			g.Restore(gs);
			font.Dispose();
			sf.Dispose();
		}

		// 描画オブジェクトの範囲 (シート上の位置、0.01mm)
		private Rectangle CanvasBounds(XlsViewSheet vs, ArrayList al, int s, int e)
		{
			CanvasData cd = (CanvasData)al[s];
			Rectangle rc;
			switch((xlCanvasType)cd.nCanvasType)
			{
				case xlCanvasType.ctImage:
				case xlCanvasType.ctMetafile:
					// Repeated images count the whole tile grid in the bounds.
					return new Rectangle(CvSheet(vs, cd, cd.pt.X, cd.pt.Y), new Size(cd.siz.Width * Math.Max(1, cd.nRepeatX), cd.siz.Height * Math.Max(1, cd.nRepeatY)));
				case xlCanvasType.ctMoveTo:
				case xlCanvasType.ctLineTo:
					rc = new Rectangle(CvStart(vs, al, s), Size.Empty);
					int nPad = 0;
					// The loop stops at a trailing fill, which has no point of its own.
					for(int i = s; i < e && !IsFill(al, i); i++)
					{
						CanvasData ln = (CanvasData)al[i];
						rc = Rectangle.Union(rc, new Rectangle(CvSheet(vs, ln, ln.pt.X, ln.pt.Y), Size.Empty));
						nPad = Math.Max(nPad, ln.nWeight / 2 + ((ln.nArrow != 0) ? 300 : 30));		// 矢印の分 3mm、無ければ 0.3mm
					}
					// Example: a weight of 50 without arrows pads 25 + 30 = 55 on every side.
					rc.Inflate(nPad, nPad);
					return rc;
				case xlCanvasType.ctShape:
					rc = new Rectangle(CvSheet(vs, cd, cd.pt.X, cd.pt.Y), cd.siz);
					rc.Inflate(cd.nWeight / 2 + 30, cd.nWeight / 2 + 30);		// 線の太さの半分と 0.3mm
					return rc;
				case xlCanvasType.ctTextOut:
					using(Bitmap bmp = new Bitmap(1, 1))
					using(Graphics g = Graphics.FromImage(bmp))
					{
						// Measures at 96 DPI, 100% zoom and 100% scale so the pixel size converts
						// back to 0.01mm by * 2540 / 96, plus 1 after truncation; these shared
						// fields keep the values set here.
						m_nDrawDpiY = DspDpi;
						m_nDrawZoom = m_nCvScale = 100;
						using(Font font = CanvasFont(cd, 1))
						{
							SizeF siz = g.MeasureString(cd.strText, font);
							return new Rectangle(CvSheet(vs, cd, cd.pt.X, cd.pt.Y), new Size((int)(siz.Width * 2540 / DspDpi) + 1, (int)(siz.Height * 2540 / DspDpi) + 1));
						}
					}
				default:
					// 塗りつぶしだけの時は付けたセル、文字は枠(無ければセル)
					return IsFill(al, s) ? CvBox(vs, new CanvasData() { nPos = cd.nPos, nPoint = cd.nPoint }) : CvBox(vs, cd);
			}
		}

		#endregion
	}
}
