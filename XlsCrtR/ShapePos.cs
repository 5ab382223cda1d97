//************************************************************
//	図形座標格納用
//************************************************************

namespace XlsCrtR
{
	[Microsoft.VisualC.MiscellaneousBits(1)]
	public struct ShapePos
	{
		// 始点Ｘ座標(セル単位)
		public ushort Sx;

		// 始点Ｘ座標補正値
		public ushort Sxh;

		// 始点Ｙ座標(セル単位)
		public ushort Sy;

		// 始点Ｙ座標補正値
		public ushort Syv;

		// 終点Ｘ座標(セル単位)
		public ushort Ex;

		// 終点Ｘ座標補正値
		public ushort Exh;

		// 終点Ｙ座標(セル単位)
		public ushort Ey;

		// 終点Ｙ座標補正値
		public ushort Eyv;

		// 補正値込みの始点Ｘ座標
		public int nSx;

		// 補正値込みの始点Y座標
		public int nSy;

		// 補正値込みの終点X座標
		public int nEx;

		// 補正値込みの終点Y座標
		public int nEy;
	}
}
