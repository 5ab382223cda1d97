/*
 * Allocates the native control that the other members work through, resets the per-book state, and
 * provides one named mutex that serializes the opening and closing of books.
 */
using System;
using System.Threading;
/*
XlsCrt .NET用 ラッパークラス (生成・初期化・排他)
*/
namespace XlsCrtR
{
	public partial class XlsCrt
	{
		/// <summary>
		/// Static and named, so all instances, and any other process using the same name, wait on
		/// one system mutex.
		/// </summary>
		private static Mutex	m_Mutex = new Mutex(false, "XlsCrtR.XlsCrt");	// オープン・クローズの排他

		// 生成
		unsafe public XlsCrt(int nKey, Type type)
		{
			m_pExcelCtrl = (CExcelCtrl*)Module.@new((uint)sizeof(CExcelCtrl));
			m_strDefFont = "ＭＳ Ｐゴシック";	// デフォルトフォント
			m_dblDefFont = 11;
			Initialize(0);
		}

		// ワーク初期化 1:新規作成準備  0:完全初期化
		protected void Initialize(int mode)
		{
			m_hBook = -1;
			m_nOpenMode = -1;
			m_nSheetNo = 0;
			if (mode == 1)
				m_nErrorNo = xlErrorNo.errNoError;
		}

		// 排他開始
		protected bool MutexSet(int timeout)
		{
			try
			{
				return m_Mutex.WaitOne(timeout);
			}
			catch (AbandonedMutexException)
			{
				// An abandoned mutex still passes ownership to the waiting thread, so it counts as
				// acquired.
				return true;
			}
		}

		// 排他終了
		protected void MutexReset()
		{
			m_Mutex.ReleaseMutex();
		}
	}
}
