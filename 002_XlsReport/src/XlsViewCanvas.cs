using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using XlsCrtR;

namespace XlsReport
{
	/// <summary>
	/// ビュワー (キャンバス：セルに付けた描画の記録・描画・メタファイル化)
	/// 記録は CanvasData のまま、ページグループ毎 (m_alCanvasSheet) に持つ。
	/// 付けたセルは CanvasData.nPos (列) と nPoint (行) に入れる (0始まり)
	/// </summary>
	public partial class XlsView
	{
		/// <summary>
		/// 描画の記録を、今のページグループに、選択しているセルに付けて追加する
		/// (StartNext のブロック内では、出力先の行にずらす)
		/// </summary>
		internal void SetCanvasData(CanvasData cd)
		{
			if(m_alCanvasSheet.Count == 0)
				return;		// Page.Begin の前
			XlsCrt crt = m_XlsReport.XlsCrtR;
			Size pos = crt.GetCellPos(crt.SelectCell);
			if(pos.Width < 0 || pos.Height < 0)
				return;
			cd.nPos = pos.Width;
			cd.nPoint = pos.Height;
			if(m_XlsReport.IsInStartNext())
				cd.nPoint += m_XlsReport.GetRowOffset();
			((ArrayList)m_alCanvasSheet[m_alCanvasSheet.Count - 1]).Add(cd);
		}

		/// <summary>
		/// 帳票全体のキャンバスの記録数
		/// </summary>
		public int GetCanvasCount()
		{
			int nCount = 0;
			foreach(ArrayList al in m_alCanvasSheet)
				nCount += al.Count;
			return nCount;
		}

		public Metafile GetCanvasMeta(int x, int y, ref int cx, ref int cy, ref int xOffset, ref int yOffset, ref int width, ref int height, ref bool bDraw) { throw new NotImplementedException("Canvas drawing on a cell: the other half of XlsCanvas, and the canvas in preview, print and saved files"); }
	}
}
