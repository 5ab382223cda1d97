/*
 * Records drawing commands for a canvas. Each public method writes a command type from
 * xlCanvasType, a position passed through ConvertScale and its own settings into the single
 * m_CanvasData field, then hands that field to m_XlsReport.SetCanvasData; the two Draw overloads
 * share this step through SetImage. Only Shape lets the caller set nNext; every other command
 * resets it to 0. Because m_CanvasData is reused, a command leaves any field it does not write as
 * the earlier command set it.
 */
namespace XlsReport
{
	public partial class XlsCanvas
	{
		/// <summary>
		/// 画像を描く (x,y,幅,高さ：CanvasScale の単位  bBottom：セルの下に描く  nRepeatX/Y：並べる数)
		/// </summary>
		public void Draw(System.Drawing.Image imgDraw, double x, double y, double dblWidth, double dblHeight, bool bBottom, int nRepeatX, int nRepeatY)
		{
			// Passes null for the metafile so the record carries only the bitmap; the metafile
			// overload below does the reverse.
			SetImage((int)xlCanvasType.ctImage, imgDraw, null, x, y, dblWidth, dblHeight, bBottom, nRepeatX, nRepeatY);
		}

		/// <summary>
		/// メタファイルを描く
		/// </summary>
		public void Draw(System.Drawing.Imaging.Metafile mfDraw, double x, double y, double dblWidth, double dblHeight, bool bBottom, int nRepeatX, int nRepeatY)
		{
			SetImage((int)xlCanvasType.ctMetafile, null, mfDraw, x, y, dblWidth, dblHeight, bBottom, nRepeatX, nRepeatY);
		}

		/// <summary>
		/// 線の始点 (nArrow：始点の矢印。次の MoveTo(x,y) でも使う)
		/// </summary>
		public void MoveTo(double x, double y, xlArrowType nArrow)
		{
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctMoveTo;
			m_CanvasData.pt = new System.Drawing.Point(ConvertScale(x), ConvertScale(y));
			// The arrow is also kept in m_nArrowM, a field apart from m_CanvasData, so later
			// commands that rewrite the record do not change it.
			m_CanvasData.nArrow = m_nArrowM = (int)nArrow;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		/// <summary>
		/// 前の点からの線 (dblWeight：太さ CanvasScale の単位  nArrow：終点の矢印。次の LineTo でも使う)
		/// </summary>
		public void LineTo(double x, double y, xlASLineStyle nStyle, double dblWeight, System.Drawing.Color clrForeColor, System.Drawing.Color clrBackColor, xlArrowType nArrow)
		{
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctLineTo;
			m_CanvasData.pt = new System.Drawing.Point(ConvertScale(x), ConvertScale(y));
			m_CanvasData.nStyle = (int)nStyle;
			// The weight is kept unconverted in m_dblWeightL, while the record gets the
			// ConvertScale result.
			m_dblWeightL = dblWeight;
			m_CanvasData.nWeight = ConvertScale(dblWeight);
			m_CanvasData.clrForeColor = clrForeColor;
			m_CanvasData.clrBackColor = clrBackColor;
			m_CanvasData.nArrow = m_nArrowL = (int)nArrow;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		/// <summary>
		/// 位置(x,y)から文字を書く
		/// </summary>
		public void TextOut(double x, double y, string strText, string strFontName, double dblFontPoint, xlFontStyle nFontStyle, xlFontULine nUnderLine, System.Drawing.Color clrColor)
		{
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctTextOut;
			m_CanvasData.pt = new System.Drawing.Point(ConvertScale(x), ConvertScale(y));
			m_CanvasData.strFontName = strFontName;
			m_CanvasData.dblFontPoint = dblFontPoint;
			m_CanvasData.nFontStyle = (int)nFontStyle;
			m_CanvasData.nUnderLine = (int)nUnderLine;
			m_CanvasData.clrColor = clrColor;
			m_CanvasData.strText = strText;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		/// <summary>
		/// TextOut2 の文字の枠と配置 (nOrientation：xlPosTurn の値  bFit：枠に縮小)
		/// </summary>
		public void TextRect(double x, double y, double dblWidth, double dblHeight, xlPosHorz nHorz, xlPosVert nVert, int nOrientation, bool bFit)
		{
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctTextRect;
			m_CanvasData.pt = new System.Drawing.Point(ConvertScale(x), ConvertScale(y));
			m_CanvasData.siz = new System.Drawing.Size(ConvertScale(dblWidth), ConvertScale(dblHeight));
			m_CanvasData.nHorz = (int)nHorz;
			m_CanvasData.nVert = (int)nVert;
			m_CanvasData.nOrientation = nOrientation;
			// The record stores the flag as an int: 1 for bFit, 0 otherwise.
			m_CanvasData.nFit = bFit ? 1 : 0;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		/// <summary>
		/// 図形を描く (塗りつぶしは続けて Fill〜 で指定する  nAngle：回転(度))
		/// </summary>
		public void Shape(double x, double y, double dblWidth, double dblHeight, xlShapeType nShapeType, xlASLineStyle nLineStyle, double dblLineWeight, System.Drawing.Color clrLineForeColor, System.Drawing.Color clrLineBackColor, int nAngle, int nNext)
		{
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctShape;
			m_CanvasData.pt = new System.Drawing.Point(ConvertScale(x), ConvertScale(y));
			m_CanvasData.siz = new System.Drawing.Size(ConvertScale(dblWidth), ConvertScale(dblHeight));
			m_CanvasData.nShapeType = (int)nShapeType;
			m_CanvasData.nStyle = (int)nLineStyle;
			m_dblWeightS = dblLineWeight;
			m_CanvasData.nWeight = ConvertScale(dblLineWeight);
			m_CanvasData.clrForeColor = clrLineForeColor;
			m_CanvasData.clrBackColor = clrLineBackColor;
			m_CanvasData.nAngle = nAngle;
			// Unlike the other commands, which reset nNext to 0, this one takes it from the
			// caller.
			m_CanvasData.nNext = nNext;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		private void SetImage(int nType, System.Drawing.Image imgDraw, System.Drawing.Imaging.Metafile mfDraw, double x, double y, double dblWidth, double dblHeight, bool bBottom, int nRepeatX, int nRepeatY)
		{
			// nType is the int form of ctImage or ctMetafile, chosen by the calling Draw overload.
			m_CanvasData.nCanvasType = nType;
			// Both image fields are written on every call, so a bitmap or metafile from an earlier
			// Draw does not remain beside the new one.
			m_CanvasData.imgDraw = imgDraw;
			m_CanvasData.mfDraw = mfDraw;
			m_CanvasData.pt = new System.Drawing.Point(ConvertScale(x), ConvertScale(y));
			m_CanvasData.siz = new System.Drawing.Size(ConvertScale(dblWidth), ConvertScale(dblHeight));
			m_CanvasData.bBottom = bBottom;
			m_CanvasData.nRepeatX = nRepeatX;
			m_CanvasData.nRepeatY = nRepeatY;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}
	}
}
