/*
 * Printer settings (duplex, copies, colour mode, resolution and paper source) are forwarded to the
 * XlsReport. No values are held here, so every read returns the report's current setting.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

namespace XlsReport
{
	/// <summary>
	/// Printer の概要の説明です。
	/// </summary>
	public class XlsPrinter
	{
		private XlsReport m_XlsReport;

		public XlsPrinter(XlsReport xlsreport)
		{
			m_XlsReport = xlsreport;
		}

		#region Property

		public System.Drawing.Printing.Duplex Duplex
		{
			get { return m_XlsReport.Duplex;}
			set { m_XlsReport.Duplex = value;}
		}
		/// <summary>
		/// Typed short, matching the report's member.
		/// </summary>
		public short Copies
		{
			get { return m_XlsReport.Copies;}
			set { m_XlsReport.Copies = value;}
		}
		public bool ColorMode
		{
			get { return m_XlsReport.ColorMode;}
			set { m_XlsReport.ColorMode = value;}
		}
		public System.Drawing.Printing.PrinterResolution PrinterResolution
		{
			get { return m_XlsReport.PrinterResolution;}
			set { m_XlsReport.PrinterResolution = value;}
		}
		public System.Drawing.Printing.PaperSource PaperSource
		{
			get { return m_XlsReport.PaperSource;}
			set { m_XlsReport.PaperSource = value;}
		}

		#endregion
	}
}
