/*
 * Stores one shape text entry with its type, font name, point size, colour index, style, underline
 * and the text itself.
 */
using System.Drawing;
//************************************************************
//	図形用テキスト情報格納用
//************************************************************

namespace XlsCrtR
{
	/// <summary>
	/// The colour index and the Color value are stored independently, and nothing here keeps them
	/// consistent.
	/// </summary>
	[Microsoft.VisualC.MiscellaneousBits(1)]
	public struct TextInfo
	{
		// テキスト種類
		public int nType;

		// フォント名
		public string strFontName;

		// フォントポイント
		public double dblFontPoint;

		// 文字色ＩＮＤＥＸ
		public int nFontColor;

		// 文字種類
		public int nFontStyle;

		// 文字色
		public System.Drawing.Color clrText;

		// 下線
		public int nFontULine;

		// テキスト
		public string strText;
	}
}
