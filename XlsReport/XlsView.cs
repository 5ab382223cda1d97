/*
 * Holds the report's loaded sheets, their page list and the per-group canvas records, and turns
 * them into a current page and a display zoom for the preview. Loading clears with InitViewData or
 * InitData, fills m_alSheet and m_alPage, then calls TermData, which clamps the current page and
 * recomputes the zoom. Each m_alPage entry points into m_alSheet through nSheetNo, and
 * m_alCanvasSheet is indexed the same way as m_alSheet, so GetViewSheet can resolve any page to
 * its sheet. Printer settings are read under the shared static lock.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace XlsReport
{
	/// <summary>
	/// ビュワー (帳票の読み込み・ページ分割・描画・印刷)
	/// </summary>
	public partial class XlsView
	{
		private XlsReport m_XlsReport;
		private XlsDraw m_XlsDraw;							// 罫線・パターン・図形の描画
		private System.Collections.ArrayList m_alSheet;		// 読み込んだシート (XlsViewSheet、ページグループ順)
		private System.Collections.ArrayList m_alPage;		// 表示ページ (PageData、全体の通し番号順)
		private System.Collections.ArrayList m_alCanvasSheet;	// ページグループ毎のキャンバス (CanvasData の ArrayList)
		private frmPreView m_frmPreView;					// 開いているプレビュー画面
		private int m_nPage;								// 現在ページ (1〜)
		private int m_nZoom;								// 倍率の設定 (20〜600%、-1:全体 -2:横 -3:縦)
		/// <summary>
		/// Stays within 1 to 600 once SetZoom has run; it equals m_nZoom when that is a percentage,
		/// otherwise it holds the fitted value.
		/// </summary>
		private int m_nZoomReal;							// 実際の表示倍率(%)
		private Rectangle m_rcView;							// 表示領域 (幅・高さのみ使う)

		private string m_strPrinterName;					// 選択しているプリンタ
		private PrinterSettings m_PrinterSettings;			// 選択しているプリンタの設定
		private Rectangle m_rcHardMargin;					// プリンタの印刷不可領域 (0.01mm、X:左 Y:上 Width:右 Height:下)

		private static readonly object m_PrinterLock = new object();	// Monoのプリンタ一覧は複数スレッドから同時に読めない

		private const int DspDpi = 96;						// 画面の解像度
		private const int DspGap = 10;						// 用紙の周りの余白(ピクセル)

		public XlsView(XlsReport report)
		{
			m_XlsReport = report;
			m_XlsDraw = new XlsDraw(report);
			m_alSheet = new System.Collections.ArrayList();
			m_alPage = new System.Collections.ArrayList();
			m_alCanvasSheet = new System.Collections.ArrayList();
			m_nPage = 1;
			m_nZoom = m_nZoomReal = 100;
			m_rcView = new Rectangle(0, 0, 0, 0);

			// 通常使うプリンタ
			lock(m_PrinterLock)
			{
				// The lock covers reading the default printer and SetHardMargin, which reads that
				// printer's default page settings.
				m_PrinterSettings = new PrinterSettings();
				// With no valid default printer the name is empty, and SetHardMargin leaves all
				// four margins at zero.
				m_strPrinterName = m_PrinterSettings.IsValid ? m_PrinterSettings.PrinterName : "";
				SetHardMargin();
			}
		}

		/// <summary>
		/// プレビュー画面を閉じ、保持しているデータを解放する
		/// </summary>
		public void AllClose()
		{
			if(m_frmPreView != null && !m_frmPreView.IsDisposed)
				m_frmPreView.Close();
			m_frmPreView = null;
			// Clearing with true also drops every canvas list and resets the view to page 1.
			InitViewData(true);
		}

		/// <summary>
		/// true＝プレビューシートとキャンパスをクリアする。false＝ページグループのキャンバス枠を１つ追加する
		/// </summary>
		public void InitViewData(bool bAll)
		{
			if(bAll)
			{
				InitData();
				// Canvas lists stay in step with m_alSheet index by index, so both are cleared
				// together; with bAll false one empty list is appended for the next page group,
				// and SetCanvasData always writes into the last list.
				m_alCanvasSheet.Clear();
				m_nPage = 1;
			}
			else
				m_alCanvasSheet.Add(new System.Collections.ArrayList());
		}

		/// <summary>
		/// 読み込んだシートとページ一覧をクリアする (キャンバスと現在ページは残す)
		/// </summary>
		public void InitData()
		{
			m_alSheet.Clear();
			m_alPage.Clear();
		}

		/// <summary>
		/// 読み込みの終了：現在ページを範囲内にし、倍率を計算し直す
		/// </summary>
		public void TermData()
		{
			SetPage(m_nPage);
		}

		/// <summary>
		/// ページグループ(SetDataの順)の表示ページ数
		/// </summary>
		public int GetPageCount(int nIndex)
		{
			// nIndex is a position in m_alSheet; pages are counted one by one rather than assumed
			// to be contiguous.
			int nCount = 0;
			foreach(PageData pd in m_alPage)
			{
				if(pd.nSheetNo == nIndex)
					nCount++;
			}
			return nCount;
		}

		public int GetAllPage()
		{
			return m_alPage.Count;
		}

		public int GetPage()
		{
			return m_nPage;
		}

		/// <summary>
		/// 現在ページの設定 (1〜全ページに丸める。読み込み前は TermData で丸める)
		/// </summary>
		public void SetPage(int nPage)
		{
			// A page count of zero skips the upper clamp because nothing is loaded yet; with 10
			// pages, SetPage(15) gives 10 and SetPage(0) gives 1.
			if(nPage > m_alPage.Count && m_alPage.Count > 0)
				nPage = m_alPage.Count;
			m_nPage = (nPage < 1) ? 1 : nPage;
			SetZoom(m_nZoom);		// 用紙が変わると合わせる倍率も変わる
		}

		public string GetSheetName()
		{
			XlsViewSheet vs = GetViewSheet(m_nPage);
			return (vs == null) ? "" : vs.m_strSheetName;
		}

		public string GetPaperName()
		{
			XlsViewSheet vs = GetViewSheet(m_nPage);
			return (vs == null) ? "" : vs.m_strPaperName;
		}

		/// <summary>
		/// プリンタがインストールされているか
		/// </summary>
		public bool IsPrinterInstalled
		{
			get
			{
				lock(m_PrinterLock)
					return PrinterSettings.InstalledPrinters.Count > 0;
			}
		}

		public string GetSelectedPrinter()
		{
			return m_strPrinterName;
		}

		/// <summary>
		/// プレビュー表示　bControl=true:コントロール内(OnPaintで描画)  false:プレビュー画面を開く
		/// 戻り値 0:表示するページが無い
		/// </summary>
		public int PreView(int sx, int sy, int nWidth, int nHeight, bool bControl)
		{
			if(m_alPage.Count == 0)
				return 0;
			// Inside a control only the zoom is refreshed for the current view bounds, and drawing
			// is left to the caller's paint.
			if(bControl)
			{
				SetZoom(m_nZoom);
				return 1;
			}
			// プレビュー画面はモードレスで開く (AllCloseで閉じる)
			if(m_frmPreView != null && !m_frmPreView.IsDisposed)
				m_frmPreView.Close();
			m_frmPreView = new frmPreView(m_XlsReport, this, m_nPage, m_nZoom, m_alPage.Count, sx, sy, nWidth, nHeight);
			lock(m_PrinterLock)
				m_frmPreView.Show();		// Load でプリンタ一覧を読む
			return 1;
		}

		public void SetViewBounds(Rectangle rc)
		{
			m_rcView = rc;
		}

		/// <summary>
		/// 倍率の設定値 (%、または xlViewZoom の -1/-2/-3)
		/// </summary>
		public int GetZoom()
		{
			return m_nZoom;
		}

		/// <summary>
		/// 表示領域が変わった後に SetZoom へ渡し直す値：設定値を返すので、合わせるモードは新しい大きさで計算し直される
		/// </summary>
		public int GetZoom2()
		{
			return m_nZoom;
		}

		/// <summary>
		/// 倍率の設定と実際の倍率の計算 (同じ値でも表示領域に合わせて計算し直す)
		/// </summary>
		public void SetZoom(int nZoom)
		{
			// Out-of-range values are clamped: 700 becomes 600, while 10 and -5 become 20; -1, -2
			// and -3 pass through as fit modes.
			if(nZoom > 600)
				nZoom = 600;
			else if(nZoom >= 0 && nZoom < 20 || nZoom < -3)
				nZoom = 20;
			m_nZoom = nZoom;
			m_nZoomReal = (nZoom > 0) ? nZoom : 100;

			XlsViewSheet vs = GetViewSheet(m_nPage);
			// A fixed percentage, or no page to fit, needs no measurement, so m_nZoomReal keeps
			// the value set above (100 for a fit mode with no page).
			if(nZoom > 0 || vs == null)
				return;
			// 用紙(100%)が表示領域に収まる倍率
			int nW = (m_rcView.Width - DspGap * 2) * 100 / Math.Max(1, ToPixel(vs.m_nPaperWidth, 100));
			int nH = (m_rcView.Height - DspGap * 2) * 100 / Math.Max(1, ToPixel(vs.m_nPaperHeight, 100));
			if(nZoom == (int)xlViewZoom.xzPageFit)
				m_nZoomReal = Math.Min(nW, nH);
			else if(nZoom == (int)xlViewZoom.xzWidthFit)
				m_nZoomReal = nW;
			else
				m_nZoomReal = nH;
			// A view smaller than the two gaps makes nW or nH negative, so the result is clamped
			// to 1..600.
			m_nZoomReal = Math.Max(1, Math.Min(600, m_nZoomReal));
		}

		/// <summary>
		/// Draw が描く大きさ(ピクセル)：用紙と周りの余白。ページが無ければ (0,0)
		/// </summary>
		public Size GetPaperSize()
		{
			XlsViewSheet vs = GetViewSheet(m_nPage);
			if(vs == null)
				return new Size(0, 0);
			// Example: a width of 21000 at 100% gives 793 pixels, plus 10 for the gap on each
			// side, 813.
			return new Size(ToPixel(vs.m_nPaperWidth, m_nZoomReal) + DspGap * 2,
				ToPixel(vs.m_nPaperHeight, m_nZoomReal) + DspGap * 2);
		}

		// ページ(1〜)のシート (無ければnull)
		private XlsViewSheet GetViewSheet(int nPage)
		{
			if(nPage < 1 || nPage > m_alPage.Count)
				return null;
			// m_alPage is 0-based while page numbers start at 1.
			return (XlsViewSheet)m_alSheet[((PageData)m_alPage[nPage - 1]).nSheetNo];
		}

		// 0.01mm → 画面のピクセル
		private static int ToPixel(int nValue, int nZoom)
		{
			// 0.01mm to inches divides by 2540 and zoom is a percent, hence 254000; the long
			// product avoids overflow, since for example 42000 * 96 * 600 exceeds the int range.
			return (int)((long)nValue * DspDpi * nZoom / 254000);
		}

		// プリンタの印刷不可領域 (用紙の端から、0.01mm)
		private void SetHardMargin()
		{
			m_rcHardMargin = new Rectangle(0, 0, 0, 0);
			if(!m_PrinterSettings.IsValid)
				return;
			// PrintableArea and PaperSize are in hundredths of an inch, so multiplying by 25.4
			// gives 0.01mm; width and height are swapped for landscape so the right and bottom
			// margins are measured against the turned paper.
			PageSettings ps = m_PrinterSettings.DefaultPageSettings;
			RectangleF rc = ps.PrintableArea;
			int nW = ps.Landscape ? ps.PaperSize.Height : ps.PaperSize.Width;
			int nH = ps.Landscape ? ps.PaperSize.Width : ps.PaperSize.Height;
			if(rc.Width <= 0 || rc.Height <= 0)
				return;		// 印刷可能領域が分からない
			// Example: a paper width of 827 and a printable Right of 802 give a right margin of
			// (827 - 802) * 25.4 = 635.
			m_rcHardMargin = new Rectangle((int)(rc.X * 25.4), (int)(rc.Y * 25.4),
				(int)Math.Max(0, (nW - rc.Right) * 25.4), (int)Math.Max(0, (nH - rc.Bottom) * 25.4));
		}
	}
}
