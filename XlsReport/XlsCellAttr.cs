/*
 * Sets formatting attributes of the current cell: borders, number format, font, fill, alignment,
 * wrap, fit and joint. Every member is write-only and passes the value to the matching member of
 * the report's XlsCrtR, then copies XlsCrtR.ErrorNo into SetError. Each enum value is cast to the
 * XlsCrtR enum of the same name by its number. A change to the numbering of either enum therefore
 * changes which attribute gets applied.
 */
namespace XlsReport
{
	public class XlsCellAttr
	{
		private XlsReport m_XlsReport;

		public XlsCellAttr(XlsReport report)
		{
			m_XlsReport = report;
		}
		/// <summary>
		/// The arguments reach XlsCrtR.Box in the opposite order, style first and then type.
		/// </summary>
		public void Box(xlBoxType nType, xlLineStyle nStyle) 
		{
			m_XlsReport.XlsCrtR.Box((XlsCrtR.xlLineStyle)nStyle, (XlsCrtR.xlBoxType)nType);
			m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
		}

		public string Format  
		{
			set 
			{
				m_XlsReport.XlsCrtR.Format = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public string FontName
		{
			set 
			{
				m_XlsReport.XlsCrtR.FontName = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public double FontPoint
		{
			set 
			{
				m_XlsReport.XlsCrtR.FontPoint = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlColor FontColor
		{
			set 
			{
				// This cast keeps the number, not the name, so a colour is passed on by its
				// numeric value alone.
				m_XlsReport.XlsCrtR.FontColor = (XlsCrtR.xlColor)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlFontStyle FontStyle
		{
			set 
			{
				m_XlsReport.XlsCrtR.FontStyle = (XlsCrtR.xlFontStyle)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlFontULine FontULine
		{
			set 
			{
				m_XlsReport.XlsCrtR.FontULine = (XlsCrtR.xlFontULine)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlLineStyle LineTop
		{
			// All the border setters follow this pattern. Each side or diagonal is set separately
			// and gets its own error update.
			set { 
				m_XlsReport.XlsCrtR.LineTop = (XlsCrtR.xlLineStyle)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlLineStyle LineBottom
		{
			set { 
				m_XlsReport.XlsCrtR.LineBottom = (XlsCrtR.xlLineStyle)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlLineStyle LineLeft
		{
			set { 
				m_XlsReport.XlsCrtR.LineLeft = (XlsCrtR.xlLineStyle)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlLineStyle LineRight
		{
			set { 
				m_XlsReport.XlsCrtR.LineRight = (XlsCrtR.xlLineStyle)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlLineStyle LineLeftUp
		{
			set { 
				m_XlsReport.XlsCrtR.LineLeftUp = (XlsCrtR.xlLineStyle)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlLineStyle LineRightUp
		{
			set { 
				m_XlsReport.XlsCrtR.LineRightUp = (XlsCrtR.xlLineStyle)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlPattern Pattern
		{
			set 
			{
				m_XlsReport.XlsCrtR.Pattern = (XlsCrtR.xlPattern)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlColor BackColor
		{
			set 
			{
				m_XlsReport.XlsCrtR.BackColor = (XlsCrtR.xlColor)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlPosHorz PosHorz
		{
			set { 
				m_XlsReport.XlsCrtR.PosHorz = (XlsCrtR.xlPosHorz)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlPosVert PosVert
		{
			set { 
				m_XlsReport.XlsCrtR.PosVert = (XlsCrtR.xlPosVert)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public xlPosTurn PosTurn
		{
			set { 
				m_XlsReport.XlsCrtR.PosTurn = (XlsCrtR.xlPosTurn)value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public bool OverReturn
		{
			set { 
				m_XlsReport.XlsCrtR.OverReturn = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public bool Fit
		{
			set { 
				m_XlsReport.XlsCrtR.Fit = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
		public bool Joint
		{
			set { 
				m_XlsReport.XlsCrtR.Joint = value;
				m_XlsReport.SetError(m_XlsReport.XlsCrtR.ErrorNo);
			}
		}
	}
}
