/*
 * Page-definition front end: callers mark a sheet area with Begin, build pages with Start and
 * Next, and close the definition with End, each call forwarding to the matching XlsReport method.
 * The underscore-prefixed variants make exactly the same calls as their plain counterparts. One
 * XlsPageAttr is created with the page and shared through Attr for page size, margins and
 * header/footer settings.
 */
using System.Windows.Forms;

namespace XlsReport
{
	/// <summary>
	/// Page の概要の説明です。
	/// </summary>
	public class XlsPage
	{
		private XlsReport m_XlsReport;
		private XlsPageAttr m_XlsPageAttr;

		public XlsPage(XlsReport report)
		{
			m_XlsReport = report;
			// Created once here, so every read of Attr returns this same instance, bound to the
			// same report.
			m_XlsPageAttr = new XlsPageAttr(m_XlsReport);
		}

		#region Function And Property

		/// <summary>
		/// ページエリアの定義開始を行う
		/// </summary>
		/// <param name="strSheetName">定義するシート名</param>
		/// <param name="strPage">ページ</param>
		public void Begin(string strSheetName, string strPage)
		{
			// ページ定義開始
			m_XlsReport.PageBegin(strSheetName, strPage);
		}

		/// <summary>
		/// _Begin is none use
		/// ページエリアの定義開始を行う
		/// </summary>
		/// <param name="strSheetName">定義するシート名</param>
		/// <param name="strPage">ページ</param>
		public void _Begin(string strSheetName, string strPage)
		{
			// ページ定義開始
			m_XlsReport.PageBegin(strSheetName, strPage);
		}

		/// <summary>
		/// ページの作成開始を行う
		/// </summary>
		/// <param name="nRowNo">行番号</param>
		public void Start(int nRowNo)
		{
			// ページ作成開始
			m_XlsReport.PageStart(nRowNo, -1);
		}

		/// <summary>
		/// ページの作成開始を行う
		/// </summary>
		/// <param name="nRowNo">行番号</param>
		/// <param name="nRowCount">行数</param>
		public void Start(int nRowNo, int nRowCount)
		{
			// ページ作成開始
			m_XlsReport.PageStart(nRowNo, nRowCount);
		}

		/// <summary>
		/// 次のページの作成開始行番号を指示する
		/// </summary>
		public void Next()
		{
			// 次ページ
			m_XlsReport.PageNext(true);
		}

		/// <summary>
		/// 次のページの作成開始行番号を指示する
		/// </summary>
		/// <param name="bBreak">改ページの制御</param>
		public void Next(bool bBreak)
		{
			// 次ページ
			m_XlsReport.PageNext(bBreak);
		}

		/// <summary>
		/// ページエリアの定義の終了を行う
		/// </summary>
		public void End()
		{
			// ページ定義終了
			m_XlsReport.PageEnd();
		}

		/// <summary>
		/// _End is none use
		/// ページエリアの定義の終了を行う
		/// </summary>
		public void _End()
		{
			// ページ定義終了
			m_XlsReport.PageEnd();
		}

		/// <summary>
		///印刷ページ数を取得
		/// </summary>
		public int TotalCount
		{
			// GetTotalPage is called on every read; the count is not cached in this class.
			get{return m_XlsReport.GetTotalPage();}
		}

		/// <summary>
		///ページ名の登録を行う
		/// </summary>
		public string Name
		{
			// Write-only: the name is handed to SetPageName and cannot be read back here.
			set { m_XlsReport.SetPageName(value); }
		}

		public XlsPageAttr Attr
		{
			get {return m_XlsPageAttr;}
		}
		#endregion
	}
}
