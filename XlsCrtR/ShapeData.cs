//************************************************************
//	自動図形情報
//************************************************************

namespace XlsCrtR
{
	[Microsoft.VisualC.MiscellaneousBits(1)]
	public struct ShapeData
	{
		// 自動図形番号
		public short FigureNo;

		// イエローポイント(その1)
		public int YelowPoint;

		// イエローポイント(その2)
		public int YelowPoint2;

		// 線色
		public int LineColor;

		// 破線
		public int LineDash;

		// 線種
		public int LineStyle;

		// 線幅
		public int LineWidth;

		// 線パターン
		public int LinePattern;

		// 線前景色
		public int LineFcolor;

		// 線背景色
		public int LineBcolor;

		// 回転角
		public int Angle;

		// 矢印の種類
		public int ArrowDirect;

		// 始点側矢印型
		public int SArrowStyl;

		// 始点側矢印サイズ
		public int SArrowSize;

		// 終点側矢印型
		public int EArrowStyl;

		// 終点側矢印サイズ
		public int EArrowSize;

		// 図形塗り無しフラグ(TRUE=塗りつぶし無し)
		public bool NoFillFlg;

		// 図形半閉鎖塗りつぶしフラグ
		public bool HalfClsFlg;

		// 図形塗りつぶし色(背景色)
		public int FillColor;

		// 図形塗りつぶし内容
		public int FillEffect;

		// 図形塗りつぶしテクスチャNo
		public int TextureNo;

		// 図形塗りつぶしパターンNo
		public int PatternNo;

		// 任意背景画像名
		public string BitMapFile;

		// 色種別
		public int ColorType;

		// パターンパターン色(前景色)
		public int PatFcolor;

		// パターンパターン色(背景色)
		public int PatBcolor;

		// グラデーション色１
		public int GradFcolor;

		// グラデーション色２
		public int GradBcolor;

		// 角度固定フラグ
		public int FixedType;

		// グラデーション種別
		public int Gradation;

		// グラデーション種変形パターン
		public int Variation;

		// 図形テキストボックスマージン
		public System.Drawing.Rectangle TxtBoxMrg;

		// OLE図形化フラグ(TRUE=OLE図形化)
		public bool OleFlg;
	}
}
