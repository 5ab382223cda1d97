/*
 * Output front end for a report: preview, print and file-save calls are forwarded to XlsReport
 * after defaults are filled in. Print overloads without a page range use "1-999999", those without
 * a copy count pass 0, and those without a document name pass a fixed name. File output without a
 * version uses ver2002. Cancel and IsPrint forward to the report to stop, or to poll, a running
 * preview or print.
 */
using System.Windows.Forms;

namespace XlsReport
{
	/// <summary>
	/// XlsOut の概要の説明です。
	/// </summary>
	public class XlsOut
	{
		private XlsReport m_XlsReport;
		public XlsOut(XlsReport report)
		{
			m_XlsReport = report;
		}


		#region Function And Property

		/// <summary>
		/// PREVIEWする
		/// </summary>
		public void PreView()
		{
			// Passes -1 for both screen positions with an 800 x 600 window; how -1 positions are
			// handled is up to the report.
			m_XlsReport.OutPreView(-1, -1, 800, 600);
		}

		/// <summary>
		/// PREVIEWする
		/// </summary>
		/// <param name="sx">XPOS</param>
		/// <param name="sy">YPOS</param>
		/// <param name="nWidth">幅</param>
		/// <param name="nHeight">高さ</param>
		public void PreView(int sx, int sy, int nWidth, int nHeight)
		{
			// Only negative sizes fall back to 800 or 600; zero passes through, and sx and sy are
			// never adjusted, so (-5, 10, -1, 0) becomes (-5, 10, 800, 0).
			if(nWidth < 0)		nWidth = 800;
			if(nHeight < 0)		nHeight = 600;

			m_XlsReport.OutPreView(sx, sy, nWidth, nHeight);
		}

		/// <summary>
		/// 印刷を行う
		/// </summary>
		public void DoPrint()
		{
			// "1-999999" uses the same from-to form as strPage and covers every page number from 1
			// to 999999.
			m_XlsReport.OutDoPrint("VB-Report.NET", "1-999999", 0);
		}

		/// <summary>
		/// 印刷を行う
		/// </summary>
		/// <param name="strDocumentName">OS（Windows）に表示される印刷業の名前</param>
		public void DoPrint(string strDocumentName)
		{
			m_XlsReport.OutDoPrint(strDocumentName, "1-999999", 0);
		}

		/// <summary>
		/// 印刷を行う
		/// </summary>
		/// <param name="strDocumentName">OS（Windows）に表示される印刷業の名前</param>
		/// <param name="strPage">印刷するページ（入力の形式は1-3)</param>
		public void DoPrint(string strDocumentName, string strPage)
		{
			m_XlsReport.OutDoPrint(strDocumentName, strPage, 0);
		}

		/// <summary>
		/// 印刷を行う
		/// </summary>
		/// <param name="strDocumentName">OS（Windows）に表示される印刷業の名前</param>
		/// <param name="Copies">印刷部数（ドライバにより値の制御には差異があります）</param>
		public void DoPrint(string strDocumentName, int Copies)
		{
			m_XlsReport.OutDoPrint(strDocumentName, "1-999999", Copies);
		}

		/// <summary>
		/// 印刷を行う
		/// </summary>
		/// <param name="strDocumentName">OS（Windows）に表示される印刷業の名前</param>
		/// <param name="strPage">印刷するページ（入力の形式は1-3)</param>
		/// <param name="Copies">印刷部数（ドライバにより値の制御には差異があります）</param>
		public void DoPrint(string strDocumentName, string strPage, int Copies)
		{
			m_XlsReport.OutDoPrint(strDocumentName, strPage, Copies);
		}

		/// <summary>
		/// ファイルへの定義を行う
		/// </summary>
		/// <param name="strFileName">ファイル名</param>
		public void File(string strFileName)
		{
			m_XlsReport.OutFile(strFileName, xlVersion.ver2002);
		}

		/// <summary>
		/// ファイルへの定義を行う
		/// </summary>
		/// <param name="strFileName">ファイル名</param>
		/// <param name="nVersion">Excelのバージョン</param>
		public void File(string strFileName, xlVersion nVersion)
		{
			m_XlsReport.OutFile(strFileName, nVersion);
		}

		/// <summary>
		/// _File is none use
		/// ファイルへの定義を行う
		/// </summary>
		/// <param name="strFileName">ファイル名</param>
		public void _File(string strFileName)
		{
			// Makes the same call as File, with the same ver2002 default.
			m_XlsReport.OutFile(strFileName, xlVersion.ver2002);
		}

		/// <summary>
		/// _File is none use
		/// ファイルへの定義を行う
		/// </summary>
		/// <param name="strFileName">ファイル名</param>
		/// <param name="nVersion">Excelのバージョン</param>
		public void _File(string strFileName, xlVersion nVersion)
		{
			m_XlsReport.OutFile(strFileName, nVersion);
		}

		/// <summary>
		/// Preview,印刷の処理を中止する
		/// </summary>
		public void Cancel()
		{
			m_XlsReport.OutCancel();
		}

		/// <summary>
		/// PreviewまたはDoPrintの実行終了を判断する
		/// </summary>
		public bool	IsPrint
		{
			// Read from the report on every access; nothing is cached here.
			get{return m_XlsReport.IsPrint;}
		}

		#endregion
	}
}
