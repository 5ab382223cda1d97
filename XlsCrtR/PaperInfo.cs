//************************************************************
//	用紙サイズ情報
//************************************************************

namespace XlsCrtR
{
	/// <summary>
	/// Value record pairing a paper-size code with its name, width and height, with no units or
	/// validation applied.
	/// </summary>
	[Microsoft.VisualC.MiscellaneousBits(1)]
	public struct PaperInfo
	{
		// 用紙サイズコード
		public int Kind;

		// 用紙サイズ名
		public string PaperName;

		// 用紙サイズ幅
		public int Width;

		// 用紙サイズ高さ
		public int Height;
	}
}
