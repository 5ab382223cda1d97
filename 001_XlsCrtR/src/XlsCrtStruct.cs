using System;
using System.Drawing;

namespace XlsCrtR
{
	// Excelシート図形の位置構造体
	public struct ShapePos
	{
		public ushort Sx;   public int nSx;   // 起点X
		public ushort Sxh;
		public ushort Sy;   public int nSy;   // 起点Y
		public ushort Syv;
		public ushort Ex;   public int nEx;   // 終点X
		public ushort Exh;
		public ushort Ey;   public int nEy;   // 終点Y
		public ushort Eyv;
	}

	// Excelシート図形読み取り用構造体
	public struct ShapeData
	{
		public short	FigureNo;				// 図形種別
		// 起点座標/終点座標
		public	int		YelowPoint,YelowPoint2;
		// 線
		public int		LineColor;			// 線色
		public int		LineDash;			// 線種
		public int		LineStyle;
		public int		LineWidth;			// 線の太さ
		public int		LinePattern;		// 線の模様
		public int		LineFcolor;			// 線の模様前景色
		public int		LineBcolor;			// 線の模様背景色
		public int		Angle;				// 線の回転位置
		// 矢印
		public int		ArrowDirect;		// 矢印の向き
		public int		SArrowStyl;			// 始点スタイル
		public int		SArrowSize;			// 始点サイズ
		public int		EArrowStyl;			// 終点スタイル
		public int		EArrowSize;			// 終点サイズ
		// 閉塞
		public bool		NoFillFlg;
		public bool		HalfClsFlg;
		// 面(塗り潰し)
		public int		FillColor;			// 塗り潰し色
		public int		FillEffect;			// 塗り潰し効果
		public int		TextureNo;			// テクスチャー番号
		public int		PatternNo;			// パターン番号
		public String	BitMapFile;			// BitMap File
		public int		ColorType;			// 色種別
		public int		PatFcolor;			// パターン前景色
		public int		PatBcolor;			// パターン背景色
		public int		GradFcolor;			// グラデーションの前景色
		public int		GradBcolor;			// グラデーションの背景色
		public int		FixedType;
		public int		Gradation;			// グラデーション
		public int		Variation;			// バリエーション
		// テキストボックス
		public Rectangle	TxtBoxMrg;		// テキストボックスのマージン

		public bool     OleFlg;            // OLEフラグ
	}
}
