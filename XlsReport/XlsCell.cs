/*
 * Gives one object per report for working on a cell: values, copy and paste, column width, row
 * height, page break, plus the attribute and canvas helpers. Every setter and method passes the
 * call to the report's XlsCrtR and then copies XlsCrtR.ErrorNo into SetError, so the report's
 * error holds the result of the last write. Getters read from XlsCrtR and do not touch the error.
 */
namespace XlsReport
{
	public class XlsCell
	{
		private XlsReport m_XlsReport;
		private XlsCellAttr m_XlsCellAttr;
		private XlsCanvas m_XlsCanvas;

		public XlsCell(XlsReport report)
		{
			// The attribute and canvas objects are created here once and share this cell's report.
			// Creating the canvas also sets the report's CanvasScale to millimetres.
			m_XlsReport = report;
			m_XlsCellAttr = new XlsCellAttr(m_XlsReport);
			m_XlsCanvas = new XlsCanvas(m_XlsReport);
		}

		public void Func(string strFunc, object objAns)
		{
			// Passes the function string and the answer object through unchanged. The outcome is
			// reported only through the error update on the next line.
			m_XlsReport.XlsCrtR.Func2(strFunc, objAns);
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}

		public void Clear()
		{
			m_XlsReport.XlsCrtR.Clear();
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}
		public void Copy()
		{
			// The no-argument Copy passes an empty cell string.
			m_XlsReport.XlsCrtR.Copy("");
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}
		public void Copy(string strCell)
		{
			m_XlsReport.XlsCrtR.Copy(strCell);
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}

		public void Paste()
		{
			m_XlsReport.XlsCrtR.Paste();
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}

		public void Value2(object objValue, int nAttrNo)
		{
			m_XlsReport.XlsCrtR.Value2(objValue, nAttrNo);
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}

		public XlsCanvas Canvas
		{
			get { return m_XlsCanvas; }
		}

		public XlsCellAttr Attr
		{
			get { return m_XlsCellAttr; }
		}

		/// <summary>
		/// ColWidth and RowHeight can only be set. ColWidth2 and RowHeight2 can also be read back
		/// from XlsCrtR.
		/// </summary>
		public double ColWidth
		{
			set
			{
				m_XlsReport.XlsCrtR.ColWidthEx = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}

		public int ColWidth2
		{
			set {
				m_XlsReport.XlsCrtR.ColWidth2 = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
			get {
				return m_XlsReport.XlsCrtR.ColWidth2;
			}
		}

		public double RowHeight
		{
			set
			{
				m_XlsReport.XlsCrtR.RowHeight = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}

		public double RowHeight2
		{
			set
			{
				m_XlsReport.XlsCrtR.RowHeight2 = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
			get
			{
				return m_XlsReport.XlsCrtR.RowHeight2;
			}
		}

		public object Value
		{
			// Reading Value leaves the report's error unchanged; only assigning it updates the
			// error.
			get
			{
				return m_XlsReport.XlsCrtR.Value;
			}
			set
			{
				m_XlsReport.XlsCrtR.Value = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}

		public bool Break
		{
			set
			{
				m_XlsReport.XlsCrtR.Break = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}

		public int AttrNo
		{
			get
			{
				return m_XlsReport.XlsCrtR.AttrNo;
			}
		}
	}
}
