using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace XlsReport {

	/// <summary>
	/// Border type of cells
	/// </summary>
	public enum xlBoxType{
		/// <summary>Whole cells</summary>
		btBox,
		/// <summary>Left-top line/Right-bottom line</summary>
		btLtc,
		/// <summary>Left line/Top line/Right line</summary>
		btOver,
		/// <summary>Left line/Bottom line/Right line</summary>
		btUnder,
		/// <summary>Left line only</summary>
		btLeft,
		/// <summary>Right line only</summary>
		btRight}

	/// <summary>
	/// Position of decided horizontal direction
	/// </summary>
	public enum xlPosHorz{
		/// <summary>Left and First line</summary>
		phNormal = 20,
		/// <summary>Left</summary>
		phLeft,
		/// <summary>Center of width == cells width on TextOut2</summary>
		phCenter,
		/// <summary>Right</summary>
		phRight,
		/// <summary>Repeat</summary>
		phLoop,
		/// <summary>Width decide by letter number and space letter number</summary>
		phBothEven,
		/// <summary>Center of cells select</summary>
		phSelCenter,
		/// <summary>Width decide by letter number</summary>
		phEven}

	/// <summary>
	/// Control the rotation direction
	/// </summary>
	public enum xlPosTurn{
		/// <summary>Horizontal</summary>
		ptHorz = 100,
		/// <summary>Vertical</summary>
		ptVert,
		/// <summary>90 degree left</summary>
		ptRvTurn90,
		/// <summary>90 degree right</summary>
		ptTurn90}

	/// <summary>
	/// Control the vertical direction position
	/// </summary>
	public enum xlPosVert{
		/// <summary>Over</summary>
		pvUp,
		/// <summary>Center</summary>
		pvCenter,
		/// <summary>Under</summary>
		pvDown,
		/// <summary>Width decide by letter number and space letter number</summary>
		pvBothEven,
		/// <summary>Width decide by letter number</summary>
		pvEven}

	/// <summary>
	/// Direction select in InternalPaint()
	/// </summary>
	public enum xlOrientation{
		/// <summary>Width == A4 landscape sheet or select current sheet</summary>
		orLandscape = 0,
		/// <summary>Width == A4 portrait sheet or select current sheet</summary>
		orPortrait = 2}

	/// <summary>
	/// Select a point of page when OutOfRange error
	/// </summary>
	public enum xlPoint{
		/// <summary>Max value of page area</summary>
		ptMaxPoint,
		/// <summary>End of print area</summary>
		ptEndPoint}

	/// <summary>
	/// Item of font special decoration
	/// </summary>
	public enum xlFontStyle{
		/// <summary>Nothing</summary>
		xsDefault = 0,
		/// <summary>same xsDefault</summary>
		xsNormal = 0x0,
		/// <summary>Bold letter</summary>
		xsBold = 0x1,
		/// <summary>Italic letter</summary>
		xsItalic = 0x2,
		/// <summary>Strain inside letter</summary>
		xsStrike = 0x4,
		/// <summary>Image height of a letter gets bigger
		/// and display it superscript</summary>
		xsUp = 0x8,
		/// <summary>Image height of a letter gets bigger
		/// and display it suffix</summary>
		xsDown = 0x10}

	/// <summary>
	/// Type of under line
	/// </summary>
	public enum xlFontULine{
		/// <summary>Nothing</summary>
		fuDefault = 0,
		/// <summary>Nothing</summary>
		fuNone = 0,
		/// <summary>Single border</summary>
		fuNormal = 1,
		/// <summary>Double border</summary>
		fuDouble = 2}

	/// <summary>
	/// Type of border line width
	/// </summary>
	public enum xlLineStyle{
		/// <summary>Nothing</summary>
		lsDefault = 0,
		/// <summary>Nothing</summary>
		lsNone = 0,
		/// <summary>Normal solid line</summary>
		lsNormal = 0x1000000,
		/// <summary>Thick solid line</summary>
		lsThick = 0x2000000,
		/// <summary>Thin broken line</summary>
		lsBroken = 0x3000000,
		/// <summary>Thin dot line</summary>
		lsDot = 0x4000000,
		/// <summary>Thick solid line = lsThick</summary>
		lsThick2 = 0x5000000,
		/// <summary>Normal double line</summary>
		lsDouble = 0x6000000,
		/// <summary>Thin solid line</summary>
		lsSlender = 0x7000000,
		/// <summary>Thick broken line</summary>
		lsMidBroken = 0x8000000,
		/// <summary>Thin 1 point chain line</summary>
		lsSlnChain1 = 0x9000000,
		/// <summary>Thick 1 point chain line</summary>
		lsMidChain1 = 0xa000000,
		/// <summary>Thin 2 point chain line</summary>
		lsSlnChain2 = 0xb000000,
		/// <summary>Thick 2 point chain line</summary>
		lsMidChain2 = 0xc000000,
		/// <summary>Thick one point chain line</summary>
		lsMidChains = 0xd000000}

	/// <summary>
	/// Type of inside decoration of cells
	/// </summary>
	public enum xlFillType{
		/// <summary>Fill</summary>
		aftFill = 0,
		/// <summary>Pattern</summary>
		aftPattern = 1,
		/// <summary>Texture</summary>
		aftTexture = 2,
		/// <summary>Gradation</summary>
		aftGradation = 4,
		/// <summary>Translucence</summary>
		aftTranslucence = 5,
		/// <summary>Nothing</summary>
		aftNone = 6}

	/// <summary>
	/// Pattern type of AlphaPainting
	/// </summary>
	public enum xlPattern{
		/// <summary></summary>
		pn01 = 0x01000000,
		/// <summary></summary>
		pn02 = 0x02000000,
		/// <summary></summary>
		pn03 = 0x03000000,
		/// <summary></summary>
		pn04 = 0x04000000,
		/// <summary></summary>
		pn05 = 0x05000000,
		/// <summary></summary>
		pn06 = 0x06000000,
		/// <summary></summary>
		pn07 = 0x07000000,
		/// <summary></summary>
		pn08 = 0x08000000,
		/// <summary></summary>
		pn09 = 0x09000000,
		/// <summary></summary>
		pn10 = 0x0a000000,
		/// <summary></summary>
		pn11 = 0x0b000000,
		/// <summary></summary>
		pn12 = 0x0c000000,
		/// <summary></summary>
		pn13 = 0x0d000000,
		/// <summary></summary>
		pn14 = 0x0e000000,
		/// <summary></summary>
		pn15 = 0x0f000000,
		/// <summary></summary>
		pn16 = 0x10000000,
		/// <summary></summary>
		pn17 = 0x11000000,
		/// <summary></summary>
		pn18 = 0x12000000}

	/// <summary>
	/// Pattern type of normal painting
	/// </summary>
	public enum xlFillPattern{
		/// <summary></summary>
		alpPattern01 = 0x00000100,
		/// <summary></summary>
		alpPattern02 = 0x00000200,
		/// <summary></summary>
		alpPattern03 = 0x00000300,
		/// <summary></summary>
		alpPattern04 = 0x00000400,
		/// <summary></summary>
		alpPattern05 = 0x00000500,
		/// <summary></summary>
		alpPattern06 = 0x00000600,
		/// <summary></summary>
		alpPattern07 = 0x00000700,
		/// <summary></summary>
		alpPattern08 = 0x00000800,
		/// <summary></summary>
		alpPattern09 = 0x00000900,
		/// <summary></summary>
		alpPattern10 = 0x00000A00,
		/// <summary></summary>
		alpPattern11 = 0x00000B00,
		/// <summary></summary>
		alpPattern12 = 0x00000C00,
		/// <summary></summary>
		alpPattern13 = 0x00000D00,
		/// <summary></summary>
		alpPattern14 = 0x00000E00,
		/// <summary></summary>
		alpPattern15 = 0x00000F00,
		/// <summary></summary>
		alpPattern16 = 0x00001000,
		/// <summary></summary>
		alpPattern17 = 0x00001100,
		/// <summary></summary>
		alpPattern18 = 0x00001200,
		/// <summary></summary>
		alpPattern19 = 0x00001300,
		/// <summary></summary>
		alpPattern20 = 0x00001400,
		/// <summary></summary>
		alpPattern21 = 0x00001500,
		/// <summary></summary>
		alpPattern22 = 0x00001600,
		/// <summary></summary>
		alpPattern23 = 0x00001700,
		/// <summary></summary>
		alpPattern24 = 0x00001800,
		/// <summary></summary>
		alpPattern25 = 0x00001900,
		/// <summary></summary>
		alpPattern26 = 0x00001A00,
		/// <summary></summary>
		alpPattern27 = 0x00001B00,
		/// <summary></summary>
		alpPattern28 = 0x00001C00,
		/// <summary></summary>
		alpPattern29 = 0x00001D00,
		/// <summary></summary>
		alpPattern30 = 0x00001E00,
		/// <summary></summary>
		alpPattern31 = 0x00001F00,
		/// <summary></summary>
		alpPattern32 = 0x00002000,
		/// <summary></summary>
		alpPattern33 = 0x00002100,
		/// <summary></summary>
		alpPattern34 = 0x00002200,
		/// <summary></summary>
		alpPattern35 = 0x00002300,
		/// <summary></summary>
		alpPattern36 = 0x00002400,
		/// <summary></summary>
		alpPattern37 = 0x00002500,
		/// <summary></summary>
		alpPattern38 = 0x00002600,
		/// <summary></summary>
		alpPattern39 = 0x00002700,
		/// <summary></summary>
		alpPattern40 = 0x00002800,
		/// <summary></summary>
		alpPattern41 = 0x00002900,
		/// <summary></summary>
		alpPattern42 = 0x00002A00,
		/// <summary></summary>
		alpPattern43 = 0x00002B00,
		/// <summary></summary>
		alpPattern44 = 0x00002C00,
		/// <summary></summary>
		alpPattern45 = 0x00002D00,
		/// <summary></summary>
		alpPattern46 = 0x00002E00,
		/// <summary></summary>
		alpPattern47 = 0x00002F00,
		/// <summary></summary>
		alpPattern48 = 0x00003000,
		/// <summary></summary>
		aptPattern01 = 0x00004000,
		/// <summary></summary>
		aptPattern02 = 0x00008000,
		/// <summary></summary>
		aptPattern03 = 0x0000C000,
		/// <summary></summary>
		aptPattern04 = 0x00010000,
		/// <summary></summary>
		aptPattern05 = 0x00014000,
		/// <summary></summary>
		aptPattern06 = 0x00018000,
		/// <summary></summary>
		aptPattern07 = 0x0001C000,
		/// <summary></summary>
		aptPattern08 = 0x00020000,
		/// <summary></summary>
		aptPattern09 = 0x00024000,
		/// <summary></summary>
		aptPattern10 = 0x00028000,
		/// <summary></summary>
		aptPattern11 = 0x0002C000,
		/// <summary></summary>
		aptPattern12 = 0x00030000,
		/// <summary></summary>
		aptPattern13 = 0x00034000,
		/// <summary></summary>
		aptPattern14 = 0x00038000,
		/// <summary></summary>
		aptPattern15 = 0x0003C000,
		/// <summary></summary>
		aptPattern16 = 0x00040000,
		/// <summary></summary>
		aptPattern17 = 0x00044000,
		/// <summary></summary>
		aptPattern18 = 0x00048000,
		/// <summary></summary>
		aptPattern19 = 0x0004C000,
		/// <summary></summary>
		aptPattern20 = 0x00050000,
		/// <summary></summary>
		aptPattern21 = 0x00054000,
		/// <summary></summary>
		aptPattern22 = 0x00058000,
		/// <summary></summary>
		aptPattern23 = 0x0005C000,
		/// <summary></summary>
		aptPattern24 = 0x00060000}

	/// <summary>
	/// ShapeText param horz direction
	/// </summary>
	public enum xlAShapeHorz{
		/// <summary></summary>
		ashHorz = 0,
		/// <summary></summary>
		ashRvTurn90,
		/// <summary></summary>
		ashTurn90}

	/// <summary>
	/// ShapeText param vert position
	/// </summary>
	public enum xlAShapeVert{
		/// <summary></summary>
		asvTop = 0,
		/// <summary></summary>
		asvCenter,
		/// <summary></summary>
		asvBottom}

	/// <summary>
	/// ShapeText param 
	/// </summary>
	public enum xlAShapeWrap{
		/// <summary></summary>
		aswWrap = 0,
		/// <summary></summary>
		aswOver,
		/// <summary></summary>
		aswClip}

	/// <summary>
	/// ShapeText param 
	/// </summary>
	public enum xlAShapeBBC{
		/// <summary></summary>
		asbOver = 0,
		/// <summary></summary>
		asbUnder}

	/// <summary>
	/// Type of arrow
	/// </summary>
	public enum xlArrowType{
		/// <summary></summary>
		aatNone = 0,
		/// <summary></summary>
		aatTriangle = 1,
		/// <summary></summary>
		aatLine = 5,
		/// <summary></summary>
		aatEdge = 2,
		/// <summary></summary>
		aatRhombic = 3,
		/// <summary></summary>
		aatCircle = 4}

	/// <summary>
	/// ShapeLine param
	/// </summary>
	public enum xlArrowSize{
		/// <summary></summary>
		aasSmall = 0x00000000,
		/// <summary></summary>
		aasMedium = 0x00000010,
		/// <summary></summary>
		aasBig = 0x00000020,
		/// <summary></summary>
		aasShort = 0x00000000,
		/// <summary></summary>
		aasHalf = 0x00000040,
		/// <summary></summary>
		aasLong = 0x00000080}

	/// <summary>
	/// Type of shape
	/// </summary>
	public enum xlShapeType{
		/// <summary></summary>
		astLine = 0x142,
		/// <summary></summary>
		astQuadrangle = 0x12,
		/// <summary></summary>
		astParallelogram = 0x72,
		/// <summary></summary>
		astTrapezoid = 0x82,
		/// <summary></summary>
		astRhombic = 0x42,
		/// <summary></summary>
		astCornerQuadrangle = 0x22,
		/// <summary></summary>
		astOctagon = 0xa2,
		/// <summary></summary>
		astIsoscelesTriangle = 0x52,
		/// <summary></summary>
		astRightTriangle = 0x62,
		/// <summary></summary>
		astEllipse = 0x32,
		/// <summary></summary>
		astHexagon = 0x92,
		/// <summary></summary>
		astCrissCross = 0xb2,
		/// <summary></summary>
		astPentagonal = 0x382,
		/// <summary></summary>
		astCylinder = 0x162,
		/// <summary></summary>
		astRectangular = 0x102,
		/// <summary></summary>
		astPictureFrame = 0x542,
		/// <summary></summary>
		astMemo = 0x412,
		/// <summary></summary>
		astBrackets = 0xb92,
		/// <summary></summary>
		astCurlyBrace = 0xba2,
		/// <summary></summary>
		astBroach = 0x152,
		/// <summary></summary>
		astLeftBrackets = 0x552,
		/// <summary></summary>
		astRightBrackets = 0x562}

	/// <summary>
	/// Line style of shape
	/// </summary>
	public enum xlASLineStyle{
		/// <summary>None</summary>
		alsNone = 0,
		/// <summary>Normal solid line</summary>
		alsNormal = 1,
		/// <summary>Dot</summary>
		alsDot = 2,
		/// <summary>Round dot</summary>
		alsDotRound = 3,
		/// <summary>Normal broken line</summary>
		alsBroken = 4,
		/// <summary>Optical 1</summary>
		alsChain1,
		/// <summary>Long broken line</summary>
		alsBrokenLong,
		/// <summary>Long 1 point chain line</summary>
		alsChain1Long,
		/// <summary>Long 2 point chain line</summary>
		alsChain2Long,
		/// <summary>Round</summary>
		alsRound}

	/// <summary>
	/// Line type of shape
	/// </summary>
	public enum xlASLineType{
		/// <summary></summary>
		altNormal = 16,
		/// <summary></summary>
		altDouble = 32,
		/// <summary></summary>
		altDouble2 = 48,
		/// <summary></summary>
		altDouble3 = 64,
		/// <summary></summary>
		altTriple = 80}

	/// <summary>
	/// The type of color use for AlphaPainting
	/// </summary>
	public enum xlColor{
		/// <summary>RGB(255, 222, 200)</summary>
		xcDefault = 0x0,
		/// <summary>Black</summary>
		xcBlack = 0x8,
		/// <summary>White</summary>
		xcWhite = 0x9,
		/// <summary>Red</summary>
		xcRed = 0xa,
		/// <summary>Green</summary>
		xcGreen = 0xb,
		/// <summary>Blue</summary>
		xcBlue = 0xc,
		/// <summary>Yellow</summary>
		xcYellow = 0xd,
		/// <summary>Pink</summary>
		xcPink = 0xe,
		/// <summary>Cyan</summary>
		xcCyan = 0xf}

	/// <summary>
	/// Type of gradation
	/// </summary>
	public enum xlGradationType{
		///<summary>Horizontal</summary>
		agtHorz = 0x20,
		///<summary>Vertical</summary>
		agtVert = 0x40,
		///<summary>Turn right over</summary>
		agtRightUp = 0x60,
		///<summary>Turn right down</summary>
		agtRightDown = 0x80,
		///<summary>Cornered</summary>
		agtCorner = 0xa0,
		///<summary>Center</summary>
		agtCenter = 0xc0,
		///<summary></summary>
		agbVariation1 = 0x0,
		///<summary></summary>
		agbVariation2 = 0x100000,
		///<summary></summary>
		agbVariation3 = 0x200000,
		///<summary></summary>
		agbVariation4 = 0x300000,
		///<summary></summary>
		agdAfterGlow = 0x1000000,
		///<summary></summary>
		agdSunset = 0x2000000,
		///<summary></summary>
		agdDarkness = 0x3000000,
		///<summary></summary>
		agdCockcrow = 0x4000000,
		///<summary></summary>
		agdHorizon = 0x5000000,
		///<summary></summary>
		agdDesert = 0x6000000,
		///<summary></summary>
		agdSea = 0x7000000,
		///<summary></summary>
		agdLull = 0x8000000,
		///<summary></summary>
		agdBlaze = 0x9000000,
		///<summary></summary>
		agdFog = 0xa000000,
		///<summary></summary>
		agdMoss = 0xb000000,
		///<summary></summary>
		agdPeacock = 0xc000000,
		///<summary></summary>
		agdWheat = 0xd000000,
		///<summary></summary>
		agdChamois = 0xe000000,
		///<summary></summary>
		agdMahogany = 0xf000000,
		///<summary></summary>
		agdRainbow = 0x10000000,
		///<summary></summary>
		agdRainbow2 = 0x11000000,
		///<summary></summary>
		agdGold = 0x12000000,
		///<summary></summary>
		agdGold2 = 0x13000000,
		///<summary></summary>
		agdBronze = 0x14000000,
		///<summary></summary>
		agdChrome = 0x15000000,
		///<summary></summary>
		agdChrome2 = 0x16000000,
		///<summary></summary>
		agdSilver = 0x17000000,
		///<summary></summary>
		agdSapphire = 0x18000000}

	#region CanvasData
	[StructLayout(LayoutKind.Sequential)]
	internal struct CanvasData{
		public int nCanvasType;
		public int nNext;
		public Point pt;
		public int nArrow;
		public int nStyle;
		public int nWeight;
		public Color clrForeColor;
		public Color clrBackColor;
		public bool bTranslucence;
		public int nPattern;
		public int nTexture;
		public int nType;
		public string strFontName;
		public double dblFontPoint;
		public int nFontStyle;
		public int nUnderLine;
		public Color clrColor;
		public string strText;
		public Size siz;
		public int nHorz;
		public int nVert;
		public int nOrientation;
		public int nFit;
		public int nShapeType;
		public int nAngle;
		public int nPoint;
		public int nPos;
		public bool bBottom;
		public int nRepeatX;
		public int nRepeatY;
		public Image imgDraw;
		public Metafile mfDraw;
	}
	#endregion

	#region CellData
	[StructLayout(LayoutKind.Sequential)]
	internal struct CellData{
		public Rectangle rcStart;
		public Rectangle rcEnd;
		public int nPos;
	}
	#endregion

	#region FileData
	[StructLayout(LayoutKind.Sequential)]
	internal struct FileData{
		public string strFileName;
		public string strSheetName;
		public string strPage;
		public int nPageCount;
		public int nRealPageCount;
	}
	#endregion

	#region PageData
	[StructLayout(LayoutKind.Sequential)]
	internal struct PageData{
		public int nSheetNo;
		public int nPageNo;
	}
	#endregion

	#region ShapeFill
	[StructLayout(LayoutKind.Sequential)]
	internal struct ShapeFill{
		public uint nStyle;
		public Color clrForeColor;
		public Color clrBackColor;
	}
	#endregion

	#region ShapeLine
	[StructLayout(LayoutKind.Sequential)]
	internal struct ShapeLine{
		public int nWidth;
		public uint nStyle;
		public Color clrForeColor;
		public Color clrBackColor;
		public byte bArrowStyleS;
		public byte bArrowSizeS;
		public byte bArrowStyleE;
		public byte bArrowSizeE;
	}
	#endregion

	#region ShapeObject
	[StructLayout(LayoutKind.Sequential)]
	internal struct ShapeObject{
		public int nPos;
	}
	#endregion

	#region ShapeText
	[StructLayout(LayoutKind.Sequential)]
	internal struct ShapeText{
		public byte balcH;
		public byte balcV;
		public byte balcO97;
		public byte bSpace;
		public int nPos;
		public Rectangle rcMargin;
	}
	#endregion

	#region ViewCanvas
	internal enum xlCanvasType{
		ctBase = 0,
		ctImage = 1,
		ctMetafile = 2,
		ctMoveTo = 3,
		ctLineTo = 4,
		ctFillColor = 5,
		ctFillPattern = 6,
		ctFillTexture = 7,
		ctFillGradation = 8,
		ctTextOut = 9,
		ctTextRect = 10,
		ctTextOut2 = 11,
		ctShape = 12}

	[StructLayout(LayoutKind.Sequential)]
	internal struct ViewCanvas{
		public int nCanvasType;
		public Point pt;
		public Point ptOffset;
		public int nPos;
	}
	#endregion

	#region xlFileType
	internal enum xlLine{
		linetop,
		lineleft,
		linebottom,
		lineright}

	/// <summary>
	/// Excel version use to output
	/// </summary>
	public enum xlVersion{
		/// <summary>XLS95 Version</summary>
		ver95 = 95,
		/// <summary>XLS97 Version</summary>
		ver97 = 97,
		/// <summary>XLS2000 Version</summary>
		ver2000 = 2000,
		/// <summary>XLS2002 Version</summary>
		ver2002 = 2002,
		/// <summary>XLS2003 Version</summary>
		ver2003 = 2003}

	#endregion
}
