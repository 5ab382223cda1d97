/*
 * Keeps the chosen printer and its page settings, and prints selected pages with DrawPage. The
 * printer properties route to m_PrinterSettings or to a PageSettings copy cloned on first use.
 * SetPrinter2 swaps printers under m_PrinterLock and carries settings over. ViewPrint builds the
 * page list, refits sheets with ChangeDevice, and wraps PrintPages in an optional progress dialog.
 * PrintPages runs a PrintDocument whose QueryPageSettings and PrintPage handlers share
 * m_nPrintIndex: each query sets the paper for the page at that index, and each printed page
 * advances it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace XlsReport
{
	/// <summary>
	/// ビュワー (プリンタの選択と設定、印刷)
	/// </summary>
	public partial class XlsView
	{
		private PageSettings m_PageSettings;	// カラー・解像度・給紙方法 (設定されるまでは null：プリンタの既定値)
		private ArrayList m_alPrintPage;		// 印刷するページ (全体の通し番号)
		/// <summary>
		/// m_nPrintIndex is advanced only by PrintDocument_PrintPage, so during printing it also
		/// counts the pages already printed.
		/// </summary>
		private int m_nPrintIndex;				// 次に印刷する m_alPrintPage の位置
		private bool m_bPrintStop;				// 印刷の中止

		#region プリンタの設定

		public short Copies
		{
			get { return m_PrinterSettings.Copies; }
			set { m_PrinterSettings.Copies = value; }
		}

		public Duplex Duplex
		{
			get { return m_PrinterSettings.Duplex; }
			set { m_PrinterSettings.Duplex = value; }
		}

		public bool ColorMode
		{
			get { return GetPageSettings().Color; }
			set { GetPageSettings().Color = value; }
		}

		public PrinterResolution PrinterResolution
		{
			get { return GetPageSettings().PrinterResolution; }
			set { GetPageSettings().PrinterResolution = value; }
		}

		public PaperSource PaperSource
		{
			get { return GetPageSettings().PaperSource; }
			set { GetPageSettings().PaperSource = value; }
		}

		// 印刷のページ設定 (PrinterSettings.DefaultPageSettings は毎回作り直されることがあるので持っておく)
		private PageSettings GetPageSettings()
		{
			// Page settings are cloned once and kept, so changes to color, resolution and source
			// last until the printer changes.
			if(m_PageSettings == null)
				m_PageSettings = (PageSettings)m_PrinterSettings.DefaultPageSettings.Clone();
			return m_PageSettings;
		}

		/// <summary>
		/// プリンタの選択  bDialogMode=true:プリンタ名を選んだ印刷ダイアログで選ぶ(部数も変わる)  false:名前で選ぶ
		/// 戻り値 false:キャンセル、またはインストールされていないプリンタ
		/// </summary>
		public bool SetPrinter2(bool bDialogMode, string strPrinterName)
		{
			lock(m_PrinterLock)
			{
				string strName = null;
				foreach(string str in PrinterSettings.InstalledPrinters)
				{
					// The name match ignores case. The printer's installed spelling is the one
					// kept.
					if(string.Compare(str, strPrinterName, true) == 0)
						strName = str;
				}
				if(strName == null && !bDialogMode)
					return false;
				// The work is done on a clone, so a cancelled dialog leaves the current printer
				// and page settings as they were.
				PrinterSettings ps = (PrinterSettings)m_PrinterSettings.Clone();
				PageSettings pgOld = m_PageSettings;
				if(strName != null)
				{
					// 部数と両面印刷は引き継ぐ
					ps.PrinterName = strName;
					ps.Copies = m_PrinterSettings.Copies;
					ps.Duplex = m_PrinterSettings.Duplex;
				}
				if(bDialogMode)
				{
					using(PrintDialog dlg = new PrintDialog())
					{
						dlg.PrinterSettings = ps;
						dlg.UseEXDialog = true;
						// A cancel returns false before any field changes.
						if(dlg.ShowDialog() != DialogResult.OK)
							return false;
					}
					pgOld = null;		// ダイアログで選んだ設定を使う
				}

				m_PrinterSettings = ps;
				m_strPrinterName = ps.PrinterName;
				SetHardMargin();
				// The page settings are cleared first, so GetPageSettings below clones the new
				// printer's defaults before old values are copied onto them.
				m_PageSettings = null;
				if(pgOld != null)
				{
					// カラーは引き継ぎ、解像度・給紙方法は新しいプリンタに同じものが有れば引き継ぐ
					PageSettings pg = GetPageSettings();
					pg.Color = pgOld.Color;
					foreach(PrinterResolution pr in ps.PrinterResolutions)
					{
						// A resolution or paper source is carried over only when the new printer
						// lists an exact match. Otherwise the new printer's default stays.
						if(pr.Kind == pgOld.PrinterResolution.Kind && pr.X == pgOld.PrinterResolution.X && pr.Y == pgOld.PrinterResolution.Y)
							pg.PrinterResolution = pr;
					}
					foreach(PaperSource src in ps.PaperSources)
					{
						if(src.Kind == pgOld.PaperSource.Kind && src.SourceName == pgOld.PaperSource.SourceName)
							pg.PaperSource = src;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// 読み込んだシートを選択しているプリンタに合わせる (ファイルは読み直さない)
		/// ページ分割はシートの用紙コード・余白・倍率で決まるので、プリンタの用紙と印刷不可領域を合わせ直す
		/// </summary>
		public void ChangeDevice(bool bFlg)
		{
			lock(m_PrinterLock)
			{
				// Hard margins and each sheet's paper are updated under the printer lock. The
				// current page is then shown again outside the lock.
				SetHardMargin();
				foreach(XlsViewSheet vs in m_alSheet)
					SetPaper(vs);
			}
			SetPage(m_nPage);
		}

		#endregion

		#region 印刷

		/// <summary>
		/// 印刷  strPage：印刷するページ (プレビューと同じ全体の通し番号、FromTo)  nCopies：部数
		/// </summary>
		public xlErrorNo ViewPrint(string strDocName, string strPage, int nCopies)
		{
			FromTo ft = new FromTo(strPage);
			m_alPrintPage = new ArrayList();
			// Page numbers are the global 1-based ones used by the preview, and each is checked
			// against FromTo.
			for(int i = 1; i <= m_alPage.Count; i++)
			{
				if(ft.Check(i))
					m_alPrintPage.Add(i);
			}
			if(m_alPrintPage.Count == 0)
				return xlErrorNo.errNoData;
			ChangeDevice(true);		// 用紙を選択しているプリンタの用紙にする

			// 進行状況ダイアログを表示 (ExcelFuncと同じ)
			bool bDialog = m_XlsReport.ProgressDialog;
			Form frm = null;
			m_XlsReport.m_Progress = new frmProgress();
			if(bDialog)
			{
				// In cmView mode the active form is disabled while printing, then re-enabled and
				// activated afterwards.
				frm = Form.ActiveForm;
				m_XlsReport.m_Progress.SetState(false);		// ダイアログを閉じられないように設定
				m_XlsReport.m_Progress.Text = "印刷中...";
				m_XlsReport.m_Progress.Show();
				if(m_XlsReport.CtrlMode == xlCtrlMode.cmView && frm != null)
					frm.Enabled = false;
			}

			xlErrorNo nRetc = PrintPages(strDocName, nCopies);

			if(bDialog)
			{
				m_XlsReport.m_Progress.SetState(true);		// ダイアログを閉じる
				if(m_XlsReport.CtrlMode == xlCtrlMode.cmView && frm != null)
					frm.Enabled = true;
				if(frm != null)
					frm.Activate();
			}
			return nRetc;
		}

		// m_alPrintPage のページを印刷する
		private xlErrorNo PrintPages(string strDocName, int nCopies)
		{
			lock(m_PrinterLock)
			{
				if(!m_PrinterSettings.IsValid)
					return xlErrorNo.errNotPrinter;
				using(PrintDocument pd = new PrintDocument())
				{
					pd.DocumentName = strDocName;
					// StandardPrintController prints without the status dialog that Windows Forms
					// shows by default.
					pd.PrintController = new StandardPrintController();
					pd.PrinterSettings = (PrinterSettings)m_PrinterSettings.Clone();
					pd.PrinterSettings.Copies = (short)nCopies;
					// The page settings are bound to the cloned printer settings, and they start
					// with the first page's paper and orientation.
					pd.DefaultPageSettings = (PageSettings)GetPageSettings().Clone();
					pd.DefaultPageSettings.PrinterSettings = pd.PrinterSettings;
					SetPrintPaper(pd.DefaultPageSettings, (int)m_alPrintPage[0]);
					pd.QueryPageSettings += new QueryPageSettingsEventHandler(PrintDocument_QueryPageSettings);
					pd.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
					// 処理中断のチェック (各ページの前)
					m_nPrintIndex = 0;
					// SetProgress returning true means stop. Here it is checked once before Print,
					// and later before each following page.
					m_bPrintStop = m_XlsReport.SetProgress(xlProgressType.pgPrint, 1, m_alPrintPage.Count);
					if(m_bPrintStop)
						return xlErrorNo.errPrintStop;
					try
					{
						pd.Print();
					}
					catch(InvalidPrinterException)
					{
						return xlErrorNo.errNotPrinter;
					}
					catch(Exception)
					{
						// Any other failure counts as a start error if no page was printed yet,
						// and as an end error otherwise.
						return (m_nPrintIndex == 0) ? xlErrorNo.errPrintStart : xlErrorNo.errPrintEnd;
					}
				}
				return m_bPrintStop ? xlErrorNo.errPrintStop : xlErrorNo.errNoError;
			}
		}

		// ページのシートの用紙と向き
		private void SetPrintPaper(PageSettings ps, int nPage)
		{
			XlsViewSheet vs = GetViewSheet(nPage);
			ps.PaperSize = (vs.m_PaperSize != null) ? vs.m_PaperSize
				: new PaperSize(vs.m_strPaperName, vs.m_nPaperWidthOrg * 100 / 2540, vs.m_nPaperHeightOrg * 100 / 2540);
			ps.Landscape = (vs.m_nOrientation == (int)xlOrientation.orLandscape);
		}

		private void PrintDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
			// Because PrintPage has already advanced m_nPrintIndex, each query sets the paper for
			// the page about to print.
			SetPrintPaper(e.PageSettings, (int)m_alPrintPage[m_nPrintIndex]);
		}

		private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			// ポイント単位(どの環境でも1/72インチ)をデバイスの解像度に分けて描く。原点は印刷可能領域の左上
			// (Graphics がページ間で使い回されることがあるので変換は毎ページ設定し直す)
			Graphics g = e.Graphics;
			int nDpiX = (int)g.DpiX, nDpiY = (int)g.DpiY;
			g.PageUnit = GraphicsUnit.Point;
			g.ResetTransform();
			// With point units scaled by 72/DPI, one drawing unit is one device pixel, matching
			// the DPI passed to DrawPage.
			g.ScaleTransform(72f / nDpiX, 72f / nDpiY);
			// The origin is at the printable area, so the paper corner lies a hard margin up and
			// left. For example, 25 hundredths of an inch at 600 DPI gives -150.
			Point pt = new Point(-(int)(e.PageSettings.HardMarginX * nDpiX / 100), -(int)(e.PageSettings.HardMarginY * nDpiY / 100));
			DrawPage(g, (int)m_alPrintPage[m_nPrintIndex], pt, nDpiX, nDpiY, 100);
			m_nPrintIndex++;
			if(m_nPrintIndex < m_alPrintPage.Count)
				m_bPrintStop = m_XlsReport.SetProgress(xlProgressType.pgPrint, m_nPrintIndex + 1, m_alPrintPage.Count);
			// Printing ends after the last page, or early after a stop request, keeping the pages
			// already printed.
			e.HasMorePages = (m_nPrintIndex < m_alPrintPage.Count && !m_bPrintStop);	// 中止：印刷したページまでで終える
		}

		#endregion
	}
}
