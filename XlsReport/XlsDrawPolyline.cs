using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace XlsReport
{
	public partial class XlsDraw
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="report">report controller</param>
		public XlsDraw(XlsReport report)
		{
			m_XlsReport = report;
			m_XlsDrawShape = new XlsDrawShape(this);
			m_nVersion = xlVersion.ver97;
			// screen resolution and 100% until SetDpi/SetZoom/SetPageZoom; the Graphics comes from SetGraphics
			m_cxDpi = 96;
			m_cyDpi = 96;
			m_nZoom = 100;
			m_nPageZoom = 100;
			m_bDisplay = true;
			m_bNoDraw = false;
			m_bMetaOut = false;
			m_ptOffset = new Point(0, 0);
			m_strFontName = "ＭＳ Ｐゴシック";
			m_dblFontPoint = 11;
			m_nFontStyle = 0;
			m_nFontULine = 0;
		}

		/// <summary>
		/// meta output polyline
		/// </summary>
		/// <param name="pt">point for drawing</param>
		/// <param name="cnt"> count of points</param>
		/// <param name="width">line width (EMU)</param>
		/// <param name="style">&amp;0x0F xlASLineStyle (0: no line), &amp;0xF0 xlASLineType, &amp;0x3F00 pattern as PolygonEx</param>
		/// <param name="colFore"> color for foreground</param>
		/// <param name="colBack"> color for background of a pattern line</param>
		/// <param name="ptArrow">arrowheads filled with the foreground color: closed polygons one after another, or null</param>
		internal void PolylineEx(Point[] pt, int cnt, int width, uint style, Color colFore, Color colBack, Point[] ptArrow)
		{
			// no line
			if((style&0x0F)==0 || cnt<2)
				return;

			Point[] p = new Point[cnt];
			Array.Copy(pt, p, cnt);

			// line width in dots, 1 dot at least (and when not drawing)
			int nWidth = ConvertValue((uint)width);
			if(nWidth<1 || m_bNoDraw) nWidth = 1;

			// brush: fore color, or the pattern bitmap of PolygonEx (line01..line48)
			Brush br = new SolidBrush(colFore);
			int nIndex = (int)((style&0x3F00)>>8)-1;
			if(nIndex>=0 && nIndex<48)
			{
				int div = m_cxDpi*m_nZoom*96/m_nPageZoom/100/75;
				if(div==0) div=1;
				br = CreatePattern("line"+(nIndex%8*6+nIndex/8+1).ToString("00"), div, colFore, colBack, false);
			}

			// dash pattern in multiples of the line width
			float[] dash = null;
			switch(style&0x0F)
			{
				case 2:		// dot
				case 3:		// round dot
					dash = new float[]{1, 1};
					break;
				case 4:		// broken line
					dash = new float[]{4, 3};
					break;
				case 5:		// chain
					dash = new float[]{4, 3, 1, 3};
					break;
				case 6:		// long broken line
					dash = new float[]{8, 3};
					break;
				case 7:		// long chain
					dash = new float[]{8, 3, 1, 3};
					break;
				case 8:		// long 2 point chain
					dash = new float[]{8, 3, 1, 3, 1, 3};
					break;
			}
			bool bRound = (style&0x0F)==3 || (style&0x0F)==9;

			// lines of the type: offset from the center and width, in 1/12 of the line width
			int[] comp;
			switch(style&0xF0)
			{
				case 0x20:	// double
					comp = new int[]{4, 4, -4, 4};
					break;
				case 0x30:	// thick and thin
					comp = new int[]{3, 6, -5, 2};
					break;
				case 0x40:	// thin and thick
					comp = new int[]{5, 2, -3, 6};
					break;
				case 0x50:	// triple
					comp = new int[]{5, 2, 0, 4, -5, 2};
					break;
				default:
					comp = new int[]{0, 12};
					break;
			}
			for(int k=0; k<comp.Length; k+=2)
			{
				int n = cnt;
				int off = nWidth*comp[k]/12;
				Point[] q = MakePolyPoint(p, ref n, off>0, Math.Abs(off), false);
				Array.Resize(ref q, n);
				Pen pen = new Pen(br, Math.Max(1, nWidth*comp[k+1]/12));
				if(dash!=null) pen.DashPattern = dash;
				if(bRound)
				{
					pen.DashCap = DashCap.Round;
					pen.StartCap = pen.EndCap = LineCap.Round;
					pen.LineJoin = LineJoin.Round;
				}
				m_Graphics.DrawLines(pen, q);
			}

			// arrowheads
			for(int s=0, e=1; ptArrow!=null && e<ptArrow.Length; e++)
			{
				if(ptArrow[e]!=ptArrow[s])
					continue;
				Point[] head = new Point[e-s+1];
				Array.Copy(ptArrow, s, head, 0, head.Length);
				m_Graphics.DrawPolygon(new Pen(colFore), head);
				m_Graphics.FillPolygon(new SolidBrush(colFore), head, FillMode.Winding);
				s = e+1;
				e = s;
			}
		}

		/// <summary>
		/// elliptic arc as polygon
		/// </summary>
		/// <param name="pt">points made, from index 0</param>
		/// <param name="rc">rectangle of the ellipse (Width = right, Height = bottom)</param>
		/// <param name="cnt">count of points made</param>
		/// <param name="startDeg">start angle (0 = right, clockwise on screen)</param>
		/// <param name="endDeg">end angle, point included</param>
		internal void MakeCircleArc(Point[] pt, Rectangle rc, ref int cnt, int startDeg, int endDeg)
		{
			double rx = (rc.Width-rc.X)/2.0;
			double ry = (rc.Height-rc.Y)/2.0;

			// step as MakeRoundRect (at most 73 points for 360 degrees)
			int nDelta = 10;
			if(Math.Max(rx, ry)>90)
			{
				nDelta = 5;
			}

			cnt = 0;
			for(int j=startDeg; ; j+=nDelta)
			{
				if(j>endDeg) j = endDeg;
				// rounded so that 0 and 360 degrees give the same point
				pt[cnt].X = (int)Math.Round(Math.Round(Math.Cos(j*2*m_dblPai/360), 12)*rx+rc.X+rx);
				pt[cnt].Y = (int)Math.Round(Math.Round(Math.Sin(j*2*m_dblPai/360), 12)*ry+rc.Y+ry);
				cnt++;
				if(j==endDeg) break;
			}
		}
	}
}
