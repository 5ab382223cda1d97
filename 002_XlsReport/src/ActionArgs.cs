using System;

namespace XlsReport{

	#region XlsReportEventArgs
	/// <summary>
	/// ErrSet message event receiver
	/// </summary>
	public class XlsReportEventArgs : EventArgs{
		private int m_action;

		/// <summary>
		/// Received message
		/// </summary>
		public int Action{
			get{ return m_action; }
		}

		/// <summary>
		/// Constractor
		/// </summary>
		/// <param name="action">Received message</param>
		public XlsReportEventArgs(int action){
			m_action = action;
		}
	}
	#endregion

	#region XlsReportProgressArgs
	/// <summary>
	/// SaveProgress/ZoomProgress/PageProgress message event receiver
	/// </summary>
	public class XlsReportProgressArgs : EventArgs{
		private int m_maxValue;
		private int m_value;

		/// <summary>
		/// Max value of page(SaveProgress/ZoomProgress)/sheet(PageProgress)
		/// </summary>
		public int MaxValue{
			get{ return m_maxValue; }
		}

		/// <summary>
		/// Current value of page(SaveProgress/ZoomProgress)/sheet(PageProgress)
		/// </summary>
		public int Value{
			get{ return m_value; }
		}

		/// <summary>
		/// Constractor
		/// </summary>
		/// <param name="maxValue">max value</param>
		/// <param name="value">current value</param>
		public XlsReportProgressArgs(int maxValue, int value){
			m_maxValue = maxValue;
			m_value = value;
		}
	}
	#endregion

}
