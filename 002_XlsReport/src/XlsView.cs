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
		const string NotYetView = "XlsView: load, paginate and draw the report — preview inside the control and in the frmPreView window";
		const string NotYetPrint = "Print the report with the built-in renderer; printer selection and settings; frmPrintSet";
		const string NotYetCanvas = "Canvas drawing on a cell: the other half of XlsCanvas, and the canvas in preview, print and saved files";

		private XlsReport m_XlsReport;
		private System.Collections.ArrayList m_alSheet;		// 読み込んだシート (XlsViewSheet、ページグループ順)
		private System.Collections.ArrayList m_alPage;		// 表示ページ (PageData、全体の通し番号順)
		private System.Collections.ArrayList m_alCanvasSheet;	// ページグループ毎のキャンバス (CanvasData の ArrayList)
		private frmPreView m_frmPreView;					// 開いているプレビュー画面

		public XlsView(XlsReport report)
		{
			m_XlsReport = report;
			m_alSheet = new System.Collections.ArrayList();
			m_alPage = new System.Collections.ArrayList();
			m_alCanvasSheet = new System.Collections.ArrayList();
		}

		/// <summary>
		/// プレビュー画面を閉じ、保持しているデータを解放する
		/// </summary>
		public void AllClose()
		{
			if(m_frmPreView != null && !m_frmPreView.IsDisposed)
				m_frmPreView.Close();
			m_frmPreView = null;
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
				m_alCanvasSheet.Clear();
			}
			else
				m_alCanvasSheet.Add(new System.Collections.ArrayList());
		}

		/// <summary>
		/// 読み込んだシートとページ一覧をクリアする (キャンバスは残す)
		/// </summary>
		public void InitData()
		{
			m_alSheet.Clear();
			m_alPage.Clear();
		}
		public bool IsPrinterInstalled { get { throw new NotImplementedException(NotYetView); } }
		public string GetSelectedPrinter() { throw new NotImplementedException(NotYetView); }
		public void SetViewBounds(Rectangle rc) { throw new NotImplementedException(NotYetView); }
		public int PreView(int sx, int sy, int nWidth, int nHeight, bool bControl) { throw new NotImplementedException(NotYetView); }
		public int GetAllPage() { throw new NotImplementedException(NotYetView); }
		public int GetPage() { throw new NotImplementedException(NotYetView); }
		public void SetPage(int nPage) { throw new NotImplementedException(NotYetView); }
		public void SetData(string strFileName, string strSheetName, int nIndex, string strPage) { throw new NotImplementedException(NotYetView); }
		public void TermData() { throw new NotImplementedException(NotYetView); }
		public int GetPageCount(int nIndex) { throw new NotImplementedException(NotYetView); }
		public int GetZoom() { throw new NotImplementedException(NotYetView); }
		public int GetZoom2() { throw new NotImplementedException(NotYetView); }
		public void SetZoom(int nZoom) { throw new NotImplementedException(NotYetView); }
		public Size GetPaperSize() { throw new NotImplementedException(NotYetView); }
		public void Draw(Graphics g, int x, int y) { throw new NotImplementedException(NotYetView); }
		public string GetPaperName() { throw new NotImplementedException(NotYetView); }
		public string GetSheetName() { throw new NotImplementedException(NotYetView); }

		public xlErrorNo ViewPrint(string strDocName, string strPage, int nCopies) { throw new NotImplementedException(NotYetPrint); }
		public bool SetPrinter2(bool bDialogMode, string strPrinterName) { throw new NotImplementedException(NotYetPrint); }
		public void ChangeDevice(bool bFlg) { throw new NotImplementedException(NotYetPrint); }
		public short Copies { get { throw new NotImplementedException(NotYetPrint); } set { throw new NotImplementedException(NotYetPrint); } }
		public Duplex Duplex { get { throw new NotImplementedException(NotYetPrint); } set { throw new NotImplementedException(NotYetPrint); } }
		public bool ColorMode { get { throw new NotImplementedException(NotYetPrint); } set { throw new NotImplementedException(NotYetPrint); } }
		public PrinterResolution PrinterResolution { get { throw new NotImplementedException(NotYetPrint); } set { throw new NotImplementedException(NotYetPrint); } }
		public PaperSource PaperSource { get { throw new NotImplementedException(NotYetPrint); } set { throw new NotImplementedException(NotYetPrint); } }

		internal void SetCanvasData(CanvasData cd) { throw new NotImplementedException(NotYetCanvas); }
		public int GetCanvasCount() { throw new NotImplementedException(NotYetCanvas); }
		public Metafile GetCanvasMeta(int x, int y, ref int cx, ref int cy, ref int xOffset, ref int yOffset, ref int width, ref int height, ref bool bDraw) { throw new NotImplementedException(NotYetCanvas); }
	}
}
