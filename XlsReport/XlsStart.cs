/*
 * Forwards start requests to the owning XlsReport: File and _File both call StartFile, and Create
 * and _Create both pass the version to StartCreate.
 */
using System.Windows.Forms;

namespace XlsReport
{
	// Property and Method of XlsReport

	public class XlsStart
	{
		private XlsReport m_XlsReport;
		public XlsStart(XlsReport report)
		{
			m_XlsReport		= report;
		}
		public void File()
		{
			m_XlsReport.StartFile();
		}
		public void _File()
		{
			m_XlsReport.StartFile();
		}
		public void Create(xlVersion nVersion)
		{
			m_XlsReport.StartCreate(nVersion);
		}
		public void _Create(xlVersion nVersion)
		{
			m_XlsReport.StartCreate(nVersion);
		}
	}
}
