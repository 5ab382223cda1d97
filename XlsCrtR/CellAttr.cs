//*************************************************************
// セルの属性情報
//*************************************************************

namespace XlsCrtR
{
	[Microsoft.VisualC.MiscellaneousBits(1)]
	public struct CellAttr
	{
		// フォント番号
		public short FntNo;

		// 表示形式
		public short FmtNo;

		// 水平位置
		public short alcH;

		// スペル
		public short alcK;

		// 垂直位置
		public short alcV;

		// オリエンテーション
		public short alcO;

		// 罫線（上）スタイル
		public short sTop;

		// 罫線（下）スタイル
		public short sBtm;

		// 罫線（左）スタイル
		public short sLft;

		// 罫線（右）スタイル
		public short sRit;

		// 罫線（上）パターン
		public short pTop;

		// 罫線（下）パターン
		public short pBtm;

		// 罫線（左）パターン
		public short pLft;

		// 罫線（右）パターン
		public short pRit;

		// パターン種別
		public short fPat;

		// パターン色（前景）
		public short fPatFG;

		// パターン色（背景）
		public short fPatBG;

		// 文字列折り返し
		public short fSFit;

		// セル結合
		public short fMCell;

		// 斜め線
		public short sgDiag;

		// 斜め線（上）スタイル
		public short sDiag;

		// 斜め線（上）パターン
		public short pDiag;

		// インデント
		public short sIdnt;

		// オリエンテーション（縦書き）
		public short alcO97;

		// ロック
		public short Locked;

		// 非表示
		public short Hidden;
	}
}
