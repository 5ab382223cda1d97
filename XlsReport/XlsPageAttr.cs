/*
 * Page attributes (paper size and orientation, margins, header and footer text, centring and page
 * order) are forwarded to the report's XlsCrtR object. After each call, the XlsCrtR error number
 * is copied to the report with SetError. Callers therefore check the report's error state rather
 * than a return value.
 */
using System.Drawing.Printing;

namespace XlsReport
{
	/// <summary>
	/// PageAttr の概要の説明です。
	/// </summary>
	public class XlsPageAttr
	{
		private XlsReport m_XlsReport;

		public XlsPageAttr(XlsReport report)
		{
			m_XlsReport = report;
		}

		#region Function And Property

		public void Size(xlOrientation nOrientation, int nScale, PaperKind nPaperSize)
		{
			// Enum values are cast to int for XlsCrtR, and -2 is always passed as the fourth
			// argument.
			m_XlsReport.XlsCrtR.SetPageMode2((int)nOrientation, nScale, (int)nPaperSize, -2);
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);

		}

		public void Margin(int nLeft, int nRight, int nTop, int nBottom,
			int nHeader, int nFooter)
		{
			m_XlsReport.XlsCrtR.SetMargin2(nLeft, nRight, nTop, nBottom, nHeader, nFooter);
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);

		}

		public void Header(string strLeft, string strCenter, string strRight)
		{
			// While IsInStartNext is true, Header and Footer are refused with errInStartNext and
			// XlsCrtR is not touched.
			if (m_XlsReport.IsInStartNext()) {
				m_XlsReport.SetError(xlErrorNo.errInStartNext);
				return;
			}
			m_XlsReport.XlsCrtR.Header(strLeft, strCenter, strRight);
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}

		public void Footer(string strLeft, string strCenter, string strRight)
		{
			if (m_XlsReport.IsInStartNext()) {
				m_XlsReport.SetError(xlErrorNo.errInStartNext);
				return;
			}
			m_XlsReport.XlsCrtR.Footer(strLeft, strCenter, strRight);
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}

		public void SizeFree(double Width, double Height, string strPaperName)
		{
			// Height is passed before Width, and the printer name is taken from the report at call
			// time.
			m_XlsReport.XlsCrtR.SetPaperSize(Height, Width, strPaperName, m_XlsReport.GetPrinterName());
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}

		public xlPageCenter Center
		{
			set
			{
				// XlsCrtの中央寄せ(xlPrintCenter)は 1:垂直 2:水平
				m_XlsReport.XlsCrtR.SetPrintCenter((value == xlPageCenter.pcHorz) ? XlsCrtR.xlPrintCenter.csXl_Center_H
					: (value == xlPageCenter.pcVert) ? XlsCrtR.xlPrintCenter.csXl_Center_V : XlsCrtR.xlPrintCenter.csXl_No_Center);
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);

			}
		}

		public xlPageOrder PageOrder
		{
			set
			{
				// Four fixed true flags and -2 are passed along with the page order value (XlsCrt: 1 over then down, 2 down then over).
				m_XlsReport.XlsCrtR.SetSheetMode(true, true, true, true, -2, (int)value + 1);
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);

			}
		}
		#endregion
	}
}
