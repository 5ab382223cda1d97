using System;
using System.Drawing;

namespace XlsReport
{
	// 図形の描画部分
	internal class xlShapeMode
	{
		public const byte fill = 1;		// 塗りつぶし
		public const byte line = 2;		// 線
		public const byte all = fill | line;
	}

	public partial class XlsDrawShape
	{
		const string NotYetView = "XlsView: load, paginate and draw the report — preview inside the control and in the frmPreView window";

		private void LineDraw(Point pos, Size siz, XlsShape shape) { throw new NotImplementedException(NotYetView); }
		private void Rectangular(Point pos, Size siz, XlsShape shape) { throw new NotImplementedException(NotYetView); }
		private void PictureFrame(Point pos, Size siz, XlsShape shape) { throw new NotImplementedException(NotYetView); }
		private void Memo(Point pos, Size siz, XlsShape shape) { throw new NotImplementedException(NotYetView); }
	}
}
