//************************************************************
//	グループ情報
//************************************************************

namespace XlsCrtR
{
	[Microsoft.VisualC.MiscellaneousBits(1)]
	public struct ShapeGrp
	{
		// グループ固有情報保持フラグ
		public bool GrpFlg;

		// グループ(先頭)を表わす
		public bool GrpFirstFlg;

		// 始点Ｘ座標
		public int dwSx;

		// 始点Ｙ座標
		public int dwSy;

		// 終点Ｘ座標
		public int dwEx;

		// 終点Ｙ座標
		public int dwEy;

		// 作業領域始点座標(外接する四角形のＸ座標)
		public int dwWrkSx;

		// 作業領域始点座標(外接する四角形のＹ座標)
		public int dwWrkSy;

		// 作業領域終点座標(外接する四角形のＸ座標
		public int dwWrkEx;

		// 作業領域終点座標(外接する四角形のＹ座標)
		public int dwWrkEy;

		// 途中に入っている描画オブジェクト数
		public int dwGrpLen;

		// 種別
		public int nType;

		// 複写可否フラグ(true  = 可能,false = 不可能)
		public bool CopyFlg;

		// 作業のための外接する四角形座標幅
		public int dwWid;

		// 作業のための外接する四角形座標高さ
		public int dwHei;

		// 作業のための外接縦下座標最大値
		public short shYMax;

		// 作業のための外接横右座標最大値
		public short shXMax;
	}
}
