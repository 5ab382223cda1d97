//*************************************************************
// 図形付属のテキスト情報
//*************************************************************

namespace XlsCrtR
{
	/// <summary>
	/// Layout values for a shape's text: alignment, rotation, a space flag, text length and run
	/// count, held as plain fields with no validation.
	/// </summary>
	[Microsoft.VisualC.MiscellaneousBits(1)]
	public struct TextBox
	{
		// 水平位置
		public short alcH;

		// 垂直位置
		public short alcV;

		// 回転
		public short rot;

		// 半角スペース有無
		public bool SpaceFlg;

		// 文字列長
		public short cchTxt;

		// サンプルラン数
		public short cbRuns;
	}
}
