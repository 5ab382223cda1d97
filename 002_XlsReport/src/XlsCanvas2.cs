using System;

namespace XlsReport
{
	public partial class XlsCanvas
	{
		const string NotYetCanvas = "Canvas drawing on a cell: the other half of XlsCanvas, and the canvas in preview, print and saved files";

		public void Draw(System.Drawing.Image imgDraw, double x, double y, double dblWidth, double dblHeight, bool bBottom, int nRepeatX, int nRepeatY) { throw new NotImplementedException(NotYetCanvas); }
		public void Draw(System.Drawing.Imaging.Metafile mfDraw, double x, double y, double dblWidth, double dblHeight, bool bBottom, int nRepeatX, int nRepeatY) { throw new NotImplementedException(NotYetCanvas); }
		public void MoveTo(double x, double y, xlArrowType nArrow) { throw new NotImplementedException(NotYetCanvas); }
		public void LineTo(double x, double y, xlASLineStyle nStyle, double dblWeight, System.Drawing.Color clrForeColor, System.Drawing.Color clrBackColor, xlArrowType nArrow) { throw new NotImplementedException(NotYetCanvas); }
		public void TextOut(double x, double y, string strText, string strFontName, double dblFontPoint, xlFontStyle nFontStyle, xlFontULine nUnderLine, System.Drawing.Color clrColor) { throw new NotImplementedException(NotYetCanvas); }
		public void TextRect(double x, double y, double dblWidth, double dblHeight, xlPosHorz nHorz, xlPosVert nVert, int nOrientation, bool bFit) { throw new NotImplementedException(NotYetCanvas); }
		public void Shape(double x, double y, double dblWidth, double dblHeight, xlShapeType nShapeType, xlASLineStyle nLineStyle, double dblLineWeight, System.Drawing.Color clrLineForeColor, System.Drawing.Color clrLineBackColor, int nAngle, int nNext) { throw new NotImplementedException(NotYetCanvas); }
	}
}
