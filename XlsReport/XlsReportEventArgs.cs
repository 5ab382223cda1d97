/*
 * Event argument types for the report: one carries an error code; the other reports progress as a
 * type, a count and a total, and lets a handler ask to stop. Every value is fixed at construction
 * except Stop.
 */
using System;

namespace XlsReport
{
	/// <summary>
	/// XlsReport のイベント引数データクラス型
	/// </summary>
	public class XlsReportEventArgs : EventArgs
	{
		/// <summary>
		/// The constructor always overwrites this initializer, so ErrorNo always holds the value
		/// passed in.
		/// </summary>
		private readonly xlErrorNo	m_nErrorNo = xlErrorNo.errNoError;
		public XlsReportEventArgs(xlErrorNo nErrorNo)
		{
			m_nErrorNo = nErrorNo;
		}

		#region Function And Property

		//メソッド
		/// <summary>
		/// エラーコード
		/// </summary>
		public xlErrorNo ErrorNo
		{
			get {return m_nErrorNo;}
		}

		#endregion
	}


	/// <summary>
	/// ユーザ定義イベント
	/// </summary>
	public class XlsReportProgressArgs : EventArgs
	{
		private readonly xlProgressType m_nType	= xlProgressType.pgFile;
		private readonly int m_nCount = 0;
		private readonly int m_nTotal = 0;

		/// <summary>
		/// This is the only writable field, so a handler can set Stop while Type, Count and Total
		/// stay as constructed.
		/// </summary>
		private bool	m_bStop = false;
		public XlsReportProgressArgs(xlProgressType nType, int nCount, int nTotal, bool bStop)
		{
			m_nType = nType;
			// Count and Total are stored without checks; Count is not compared with Total.
			m_nCount = nCount;
			m_nTotal = nTotal;
			m_bStop = bStop;
		}

		#region Function And Property

		//変数
		/// <summary>
		/// 進捗中のイベントを示すタイプ番号
		/// </summary>
		public xlProgressType Type
		{
			get {return m_nType;}
		}
		/// <summary>
		/// 進捗状況のカウンター
		/// </summary>
		public int Count
		{
			get {return m_nCount;}
		}
		/// <summary>
		/// 進捗状況のカウンター合計
		/// </summary>
		public int Total
		{
			get {return m_nTotal;}
		}
		/// <summary>
		/// ユーザの進捗処理を中止するかどうか
		/// </summary>
		public bool Stop
		{
			get {return m_bStop;}
			set {m_bStop = value;}
		}

		#endregion
	}
}
