using System;
using System.Drawing;

namespace XlsReport
{
	public partial class XlsDraw
	{
		const string NotYetView = "XlsView: load, paginate and draw the report — preview inside the control and in the frmPreView window";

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

		internal void PolylineEx(Point[] pt, int cnt, int width, uint style, Color colFore, Color colBack, Point[] ptArrow) { throw new NotImplementedException(NotYetView); }
		internal void MakeCircleArc(Point[] pt, Rectangle rc, ref int cnt, int startDeg, int endDeg) { throw new NotImplementedException(NotYetView); }
	}
}
