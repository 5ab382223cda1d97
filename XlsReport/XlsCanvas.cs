/*
 * Sends drawing commands for a report to its XlsReport. Each command fills in one shared
 * CanvasData record and hands it to SetCanvasData, and the commands shown here are fill colour,
 * pattern, texture, gradation and TextOut2. The shorter overloads take whatever values are stored
 * in that record or in the arrow and weight fields and pass them to fuller overloads. Because
 * every call writes into the same record, a setting made by one call becomes the default for later
 * calls. ConvertScale and ConvertScale2 convert between the report's current CanvasScale unit and
 * hundredths of a millimetre or 96-per-inch pixels.
 */
namespace XlsReport
{
	public partial class XlsCanvas
	{
		/// <summary>
		/// Shared report: it receives each CanvasData record, and its CanvasScale decides the units
		/// used by both conversion helpers.
		/// </summary>
		private XlsReport m_XlsReport;
		/// <summary>
		/// One record reused by every command. A call overwrites only the fields it sets, so every
		/// other field keeps the value from earlier calls and becomes the default for the
		/// parameterless overloads.
		/// </summary>
		private CanvasData m_CanvasData;
		/// <summary>
		/// Default arrow types used by MoveTo (m_nArrowM) and LineTo (m_nArrowL).
		/// </summary>
		private int m_nArrowM;
		private int m_nArrowL;
		/// <summary>
		/// Default line weights: m_dblWeightL is used by LineTo and m_dblWeightS by Shape.
		/// </summary>
		private double m_dblWeightL;
		private double m_dblWeightS;

		public XlsCanvas(XlsReport report)
		{
			m_XlsReport = report;
			// This sets the scale on the shared report, not on this canvas, so all later unit
			// conversions through that report use millimetres until something changes it.
			m_XlsReport.CanvasScale = xlScaleMode.smMillimeter;
			m_CanvasData = new CanvasData();
			// The chained assignment sets all three arrow values to 0.
			m_CanvasData.nArrow = m_nArrowM = m_nArrowL = 0;
			m_CanvasData.nStyle = (int)xlASLineStyle.alsNormal;
			m_CanvasData.nWeight = 0;
			m_CanvasData.clrForeColor = System.Drawing.Color.Black;
			m_CanvasData.clrBackColor = System.Drawing.Color.White;
			m_CanvasData.clrColor = System.Drawing.Color.Black;
			m_dblWeightL = m_dblWeightS = 0;
			// Default font that TextOut and TextOut2 use when no font name is given.
			m_CanvasData.strFontName = "ＭＳ Ｐゴシック";
			m_CanvasData.dblFontPoint = 10;
		}
		
		/// <summary>
		/// The Draw overloads default the position to (0,0). The size defaults to the image's pixel
		/// width and height, converted as 96-per-inch pixels into the current unit. For example, a
		/// 96-pixel-wide image is 25.4 mm wide.
		/// </summary>
		public void Draw(System.Drawing.Image imgDraw)
		{
			Draw(imgDraw, 0, 0, ConvertScale2(imgDraw.Width), ConvertScale2(imgDraw.Height), false, 1, 1);
		}

		public void Draw(System.Drawing.Image imgDraw, double x, double y)
		{
			Draw(imgDraw, x, y, ConvertScale2(imgDraw.Width), ConvertScale2(imgDraw.Height), false, 1, 1);
		}

		public void Draw(System.Drawing.Image imgDraw, double x, double y, double dblWidth, double dblHeight)
		{
			Draw(imgDraw, x, y, dblWidth, dblHeight, false, 1, 1);
		}

		public void Draw(System.Drawing.Image imgDraw, double x, double y, double dblWidth, double dblHeight, bool bBottom)
		{
			Draw(imgDraw, x, y, dblWidth, dblHeight, bBottom, 1, 1);
		}

		public void Draw(System.Drawing.Imaging.Metafile mfDraw)
		{
			Draw(mfDraw, 0, 0, ConvertScale2(mfDraw.Width), ConvertScale2(mfDraw.Height), false, 1, 1);
		}

		public void Draw(System.Drawing.Imaging.Metafile mfDraw, double x, double y)
		{
			Draw(mfDraw, x, y, ConvertScale2(mfDraw.Width), ConvertScale2(mfDraw.Height), false, 1, 1);
		}

		public void Draw(System.Drawing.Imaging.Metafile mfDraw, double x, double y, double dblWidth, double dblHeight)
		{
			Draw(mfDraw, x, y, dblWidth, dblHeight, false, 1, 1);
		}

		public void Draw(System.Drawing.Imaging.Metafile mfDraw, double x, double y, double dblWidth, double dblHeight, bool bBottom)
		{
			Draw(mfDraw, x, y, dblWidth, dblHeight, bBottom, 1, 1);
		}

		public void MoveTo(double x, double y)
		{
			MoveTo(x, y, (xlArrowType)m_nArrowM);
		}

		/// <summary>
		/// The line colours come from clrForeColor and clrBackColor. Pattern and gradation fills
		/// overwrite those same fields, so a fill changes the default colours of later lines.
		/// </summary>
		public void LineTo(double x, double y)
		{
			 LineTo(x, y, (xlASLineStyle)m_CanvasData.nStyle, m_dblWeightL, m_CanvasData.clrForeColor, m_CanvasData.clrBackColor, (xlArrowType)m_nArrowL);
		 }

		public void LineTo(double x, double y, xlASLineStyle nStyle, double dblWeight)
		{
			 LineTo(x, y, nStyle, dblWeight, m_CanvasData.clrForeColor, m_CanvasData.clrBackColor, (xlArrowType)m_nArrowL);
		 }

		public void LineTo(double x, double y, xlASLineStyle nStyle, double dblWeight, System.Drawing.Color clrForeColor, System.Drawing.Color clrBackColor)
		{
			LineTo(x, y, nStyle, dblWeight, clrForeColor, clrBackColor, (xlArrowType)m_nArrowL);
		}

		/// <summary>
		/// This repeats the last colour and translucency stored in the record, which start as black
		/// and false.
		/// </summary>
		public void FillColor()
		{
			FillColor(m_CanvasData.clrColor, m_CanvasData.bTranslucence);
		}

		public void FillColor(System.Drawing.Color clrColor)
		{
			FillColor(clrColor, m_CanvasData.bTranslucence);
		}

		public void FillColor(System.Drawing.Color clrColor, bool bTranslucence)
		{
			// nNext is set back to 0 before every submission, so a value stored earlier never
			// carries over into a fill command.
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctFillColor;
			m_CanvasData.clrColor = clrColor;
			m_CanvasData.bTranslucence = bTranslucence;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		/// <summary>
		/// This reuses the stored pattern and colours, so calling it after FillPattern(p, c1, c2)
		/// submits the same fill again.
		/// </summary>
		public void FillPattern()
		{
			FillPattern((xlFillPattern)m_CanvasData.nPattern, m_CanvasData.clrForeColor, m_CanvasData.clrBackColor);
		}

		public void FillPattern(xlFillPattern nPattern)
		{
			FillPattern(nPattern, m_CanvasData.clrForeColor, m_CanvasData.clrBackColor);
		}

		public void FillPattern(xlFillPattern nPattern, System.Drawing.Color clrForeColor, System.Drawing.Color clrBackColor)
		{
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctFillPattern;
			m_CanvasData.nPattern = (int)nPattern;
			m_CanvasData.clrForeColor = clrForeColor;
			m_CanvasData.clrBackColor = clrBackColor;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		public void FillTexture()
		{
			// The stored texture is an int and is cast back to xlFillPattern here.
			FillTexture((xlFillPattern)m_CanvasData.nTexture);
		}

		public void FillTexture(xlFillPattern nTexture)
		{
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctFillTexture;
			m_CanvasData.nTexture = (int)nTexture;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		public void FillGradation()
		{
			// The two gradation colours are stored in the fore and back colour fields, the same
			// fields that pattern fills and lines use.
			FillGradation((xlGradationType)m_CanvasData.nType, m_CanvasData.clrForeColor, m_CanvasData.clrBackColor);
		}

		public void FillGradation(xlGradationType nType)
		{
			FillGradation(nType, m_CanvasData.clrForeColor, m_CanvasData.clrBackColor);
		}

		public void FillGradation(xlGradationType nType, System.Drawing.Color clrColor1, System.Drawing.Color clrColor2)
		{
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctFillGradation;
			m_CanvasData.nType = (int)nType;
			m_CanvasData.clrForeColor = clrColor1;
			m_CanvasData.clrBackColor = clrColor2;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		public void TextOut(double x, double y, string strText)
		{
			TextOut(x, y, strText, m_CanvasData.strFontName, m_CanvasData.dblFontPoint, (xlFontStyle)m_CanvasData.nFontStyle, (xlFontULine)m_CanvasData.nUnderLine, m_CanvasData.clrColor);
		}

		public void TextOut(double x, double y, string strText, string strFontName, double dblFontPoint)
		{
			TextOut(x, y, strText, strFontName, dblFontPoint, (xlFontStyle)m_CanvasData.nFontStyle, (xlFontULine)m_CanvasData.nUnderLine, m_CanvasData.clrColor);
		}

		public void TextRect(double x, double y, double dblWidth, double dblHeight)
		{
			// The fit flag is stored as an int. Only 1 counts as true; any other value counts as
			// false.
			TextRect(x, y, dblWidth, dblHeight, (xlPosHorz)m_CanvasData.nHorz, (xlPosVert)m_CanvasData.nVert, m_CanvasData.nOrientation, m_CanvasData.nFit == 1 ? true : false);
		}

		public void TextRect(double x, double y, double dblWidth, double dblHeight, xlPosHorz nHorz, xlPosVert nVert)
		{
			TextRect(x, y, dblWidth, dblHeight, nHorz, nVert, m_CanvasData.nOrientation, m_CanvasData.nFit == 1 ? true : false);
		}

		public void TextOut2(string strText)
		{
			TextOut2(strText, m_CanvasData.strFontName, m_CanvasData.dblFontPoint, (xlFontStyle)m_CanvasData.nFontStyle, (xlFontULine)m_CanvasData.nUnderLine, m_CanvasData.clrColor);
		}

		public void TextOut2(string strText, string strFontName, double dblFontPoint)
		{
			TextOut2(strText, strFontName, dblFontPoint, (xlFontStyle)m_CanvasData.nFontStyle, (xlFontULine)m_CanvasData.nUnderLine, m_CanvasData.clrColor);
		}

		/// <summary>
		/// The font values given here are written into the record, so later TextOut or TextOut2
		/// calls without font arguments use them.
		/// </summary>
		public void TextOut2(string strText, string strFontName, double dblFontPoint, xlFontStyle nFontStyle, xlFontULine nUnderLine, System.Drawing.Color clrColor)
		{
			m_CanvasData.nCanvasType = (int)xlCanvasType.ctTextOut2;
			m_CanvasData.strFontName = strFontName;
			m_CanvasData.dblFontPoint = dblFontPoint;
			m_CanvasData.nFontStyle = (int)nFontStyle;
			m_CanvasData.nUnderLine = (int)nUnderLine;
			m_CanvasData.clrColor = clrColor;
			m_CanvasData.strText = strText;
			m_CanvasData.nNext = 0;
			m_XlsReport.SetCanvasData(m_CanvasData);
		}

		public void Shape(double x, double y, double dblWidth, double dblHeight, xlShapeType nShapeType)
		{
			// Shape takes its line weight from m_dblWeightS, not from the LineTo weight, and
			// reuses the stored angle and nNext.
			Shape(x, y, dblWidth, dblHeight, nShapeType, (xlASLineStyle)m_CanvasData.nStyle, m_dblWeightS, m_CanvasData.clrForeColor, m_CanvasData.clrBackColor, m_CanvasData.nAngle, m_CanvasData.nNext);
		}

		public void Shape(double x, double y, double dblWidth, double dblHeight, xlShapeType nShapeType, xlASLineStyle nLineStyle, double dblLineWeight)
		{
			Shape(x, y, dblWidth, dblHeight, nShapeType, nLineStyle, dblLineWeight, m_CanvasData.clrForeColor, m_CanvasData.clrBackColor, m_CanvasData.nAngle, m_CanvasData.nNext);
		}

		public void Shape(double x, double y, double dblWidth, double dblHeight, xlShapeType nShapeType, xlASLineStyle nLineStyle, double dblLineWeight, System.Drawing.Color clrLineForeColor, System.Drawing.Color clrLineBackColor)
		{
			Shape(x, y, dblWidth, dblHeight, nShapeType, nLineStyle, dblLineWeight, clrLineForeColor, clrLineBackColor, m_CanvasData.nAngle, m_CanvasData.nNext);
		}

		/// <summary>
		/// Converts a value in the current unit to hundredths of a millimetre, at 2540 per inch.
		/// For example, 72 points gives 2540 and 1440 twips gives 2540. Pixels are taken as 96 per
		/// inch. An unknown mode falls back to millimetres.
		/// </summary>
		private int ConvertScale(double dblValue)
		{
			switch (m_XlsReport.CanvasScale)
			{
				case xlScaleMode.smTwips: return (int)(dblValue * 2540 / 1440);
				case xlScaleMode.smPoint: return (int)(dblValue * 2540 / 72);
				case xlScaleMode.smInch: return (int)(dblValue * 2540);
				// Only the millimetre case rounds, by adding 0.5, so 12.345 mm gives 1235. The
				// other cases truncate toward zero.
				case xlScaleMode.smMillimeter: return (int)(dblValue * 100 + 0.5);
				case xlScaleMode.smCentimeter: return (int)(dblValue * 1000);
				case xlScaleMode.smPixel: return (int)(dblValue * 2540 / 96);
			}
			return (int)(dblValue * 100);
		}

		/// <summary>
		/// Converts a pixel count at 96 per inch into the current unit. For example, 96 pixels is
		/// 25.4 mm, 2.54 cm, 72 points or 1440 twips. Pixel mode and any unknown mode return the
		/// count unchanged.
		/// </summary>
		private double ConvertScale2(int nValue)
		{
			switch (m_XlsReport.CanvasScale)
			{
				case xlScaleMode.smTwips: return (nValue * 1440.0 / 96);
				case xlScaleMode.smPoint: return (nValue * 72.0 / 96);
				case xlScaleMode.smInch: return (nValue * 1.0 / 96);
				case xlScaleMode.smMillimeter: return (nValue * 25.4 / 96);
				case xlScaleMode.smCentimeter: return (nValue * 2.54 / 96);
				case xlScaleMode.smPixel: return (nValue * 1.0);
			}
			return (nValue * 1.0);
		}
	}
}
