/*
 * Holds drawing and page data for a sheet. XlsShape keeps one shape's line, fill, text and object
 * settings, with its type, angle, two adjustment values and rectangle, and DefaultYellowPoint
 * gives the adjustment value a type starts with. XlsViewSheet gathers a sheet's paper, margins,
 * header and footer, column widths and row heights, page rectangles, cell, attribute and font
 * lists, page breaks and its XlsShape list. It also has a second margin and size set under Org
 * names.
 */
using System.Drawing;

namespace XlsReport {
	internal class XlsShape
	{
		public ShapeLine	m_ShapeLine;
		public ShapeFill	m_ShapeFill;
		public ShapeText	m_ShapeText;
		public ShapeObject	m_ShapeObject;
		public xlShapeType	m_nShapeType;
		public int			m_nAngle;
		public int			m_nYellowPoint1;
		public int			m_nYellowPoint2;
		public Rectangle	m_rcRect;
		public XlsShape()
		{
			m_ShapeLine			= new ShapeLine();
			m_ShapeFill			= new ShapeFill();
			m_ShapeText			= new ShapeText();
			m_ShapeText.nPos	= -1 ;
			m_ShapeObject		= new ShapeObject();
			m_ShapeObject.nPos	= -1 ;
			// Casts 0 to the enum, so the type starts as whichever member has value 0.
			m_nShapeType		= (xlShapeType)0;
			m_nAngle			= 0;
			m_nYellowPoint1		= 0;
			m_nYellowPoint2		= 0;
		}
		// 図形の種類の調整値(黄色のハンドル)の既定値: Excelで挿入したままの図形の形。21600単位、XlsDrawShape が調整値で形を決める種類のみ
		internal static int DefaultYellowPoint(xlShapeType type)
		{
			// Values are fractions of 21600: 10800 is half, 5400 a quarter, 3600 a sixth, 2700 an
			// eighth and 1800 a twelfth. Grouped cases share one value.
			switch(type)
			{
				case xlShapeType.astIsoscelesTriangle:	return 10800;
				case xlShapeType.astOctagon:			return 6326;
				case xlShapeType.astMemo:				return 18900;
				case xlShapeType.astPictureFrame:		return 2700;
				case xlShapeType.astCornerQuadrangle:
				case xlShapeType.astBrackets:
				case xlShapeType.astBroach:				return 3600;
				case xlShapeType.astCurlyBrace:
				case xlShapeType.astLeftBrackets:
				case xlShapeType.astRightBrackets:		return 1800;
				case xlShapeType.astParallelogram:
				case xlShapeType.astTrapezoid:
				case xlShapeType.astHexagon:
				case xlShapeType.astCrissCross:
				case xlShapeType.astCylinder:
				case xlShapeType.astRectangular:		return 5400;
			}
			// Any other type gets 0, the same value the constructor stores in both yellow points.
			return 0;
		}
	}
	internal class XlsViewSheet
	{
		public int m_nScale;
		public int m_nPaperSize;
		public System.Drawing.Printing.PaperSize m_PaperSize;
		public int m_nOrientation;
		public int m_nResolution;
		public int m_nAttrCount;
		public int m_nFontCount;
		public int m_nHeader;
		public int m_nFooter;
		public int m_nPaperWidth;
		public int m_nPaperHeight;
		public int m_nPageRectCount;
		public int m_nDataCount;
		public Rectangle m_rcMargin;
		public string m_strSheetName;
		public int[] m_alWidth;
		public int[] m_alHeight;
		public System.Collections.ArrayList m_alPageRect;
		public System.Collections.ArrayList m_alCellData;
		public System.Collections.ArrayList m_alAttrInfo;
		public System.Collections.ArrayList m_alFontInfo;
		public string m_strHeader;
		public string m_strFooter;
		public System.Collections.ArrayList m_alViewCanvas;
		public string m_strArea;

		public string	m_strDefFontName;
		public double	m_dblDefFontPoint;
		public int 		m_nDefFontColor;
		public int		m_nDefFontStyle;
		public int		m_nDefFontULine;

		public Rectangle	m_rcMarginOrg;
		public int		m_nHeaderOrg;
		public int		m_nFooterOrg;
		public int		m_nPaperWidthOrg;
		public int		m_nPaperHeightOrg;
		public int[]	m_alWidthOrg;
		public int[]	m_alHeightOrg;

		public string	m_strPaperName;
		public bool		m_bUserPaper;

		public System.Collections.ArrayList m_alBreakV;
		public System.Collections.ArrayList m_alBreakH;

		public System.Collections.ArrayList m_alXlsShape;
		public int		m_nShapeCount;
		
		public int		m_nOrder;
		public int		m_nCenter;
		public System.Drawing.Point m_ptOffset;
		/// <summary>
		/// Every list starts empty so items can be added at once. The width and height arrays and
		/// m_PaperSize stay null until they are assigned.
		/// </summary>
		public XlsViewSheet()
		{
			m_alPageRect		= new System.Collections.ArrayList();
			m_alCellData		= new System.Collections.ArrayList();
			m_alAttrInfo		= new System.Collections.ArrayList();
			m_alFontInfo		= new System.Collections.ArrayList();
			m_alViewCanvas		= new System.Collections.ArrayList();
			m_alBreakV			= new System.Collections.ArrayList();
			m_alBreakH			= new System.Collections.ArrayList();
			m_alXlsShape		= new System.Collections.ArrayList();
			// A fixed default font name is preset, while the default color, style, underline and
			// point size stay at 0.
			m_strDefFontName	= "ＭＳ Ｐゴシック";
			m_strPaperName		= "";
			m_bUserPaper		= false;
			m_nShapeCount		= 0;
			m_PaperSize			= null;
		}
	}
}
