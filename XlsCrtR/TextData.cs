//*************************************************************
//	図形付属のテキスト文字列と開始位置
//*************************************************************

namespace XlsCrtR
{
	/// <summary>
	/// Holds a shape's text plus two short arrays of start positions and font numbers, with nothing
	/// here keeping their lengths matched.
	/// </summary>
	[Microsoft.VisualC.MiscellaneousBits(1)]
	public struct TextData
	{
		// テキスト文字列
		public string strText;

		// 開始位置配列
		public short[] StrFirst;

		// フォント番号配列
		public short[] FntNo;
	}
}
