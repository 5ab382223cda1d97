using System;
using System.Drawing;

namespace XlsReport
{
	public partial class XlsDraw
	{
		const string NotYetView = "XlsView: load, paginate and draw the report — preview inside the control and in the frmPreView window";

		public XlsDraw(XlsReport report) { throw new NotImplementedException(NotYetView); }
		internal void PolylineEx(Point[] pt, int cnt, int width, uint style, Color colFore, Color colBack, Point[] ptArrow) { throw new NotImplementedException(NotYetView); }
		internal void MakeCircleArc(Point[] pt, Rectangle rc, ref int cnt, int startDeg, int endDeg) { throw new NotImplementedException(NotYetView); }
	}
}
