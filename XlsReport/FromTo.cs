/*
 * Parses page lists such as "1-3,5" into from-to ranges. The constructor appends a closing comma.
 * First rewinds a cursor over the text, and Get consumes one comma-terminated part per call.
 * Check, Max and Total each rewind and then walk every part. Parsing stops at the first part that
 * is empty or not a number.
 */
using System;

namespace XlsReport
{
	/// <summary>
	/// ページ番号の分析
	/// </summary>
	internal class FromTo
	{
		private string m_strPage;
		private string m_strTemp;

		public FromTo(string str)
		{
			m_strPage = str;
			m_strPage += ",";
			// Trim runs after the comma is added, so only leading whitespace is removed; spaces
			// before that comma are left for Convert.ToInt32, which accepts them.
			m_strPage = m_strPage.Trim();
		}

		public void First()
		{
			// Must run before Get, which reads m_strTemp; Check, Max and Total call it themselves.
			m_strTemp = m_strPage;
		}

		/// <summary>
		/// For "1-3,5," the first call reads "1-3" (from 1, to 3) and leaves "5,"; the second reads
		/// 5 for both ends and leaves ""; the third returns false.
		/// </summary>
		public bool Get(ref int nFrom, ref int nTo)
		{
			// 一度に1パート取得
			string	strPart = m_strTemp;
			int nP = strPart.IndexOf(",");
			// An empty part, as in ",5", ends parsing here, and so does the end of the text, where
			// IndexOf returns -1.
			if (nP <= 0)
				return false;

			// 切り出し第一段階
			// カットして取得するパート
			string	strNow = m_strTemp.Substring(0, nP);
			// 数字の間の"-"が有るかどうか
			int nH = strNow.IndexOf("-");
			// With no dash, or a dash in the first position, the whole part is read as one number
			// and used for both ends.
			if (nH <= 0) {
				// 無い

				try {
					nFrom = System.Convert.ToInt32(strNow);
				} catch (Exception) {
					return false;
				}

				nTo	= nFrom;
			}
			else {
				// 有る
				string	strFrom = strNow.Substring(0, nH);
				try {
					nFrom = System.Convert.ToInt32(strFrom);
				} catch (Exception) {
					return false;
				}

				string	strTo = strNow.Substring(nH + 1, strNow.Length - (nH + 1));
				try {
					nTo = System.Convert.ToInt32(strTo);
				} catch (Exception) {
					return false;
				}
			}

			// 残りの分を抽出
			m_strTemp = strPart.Substring(nP + 1, m_strTemp.Length - (nP + 1));

			return true;
		}

		public bool Check(int nPage)
		{
			First();

			int nFrom=0;
			int nTo=0;
			while (Get(ref nFrom, ref nTo)) {
				if (nPage >= nFrom && nPage <= nTo)
					return true;
			}

			return false;
		}

		public int Max
		{
			get
			{
				int nMax=0;
				First();

				int nFrom=0;
				int nTo=0;
				while (Get(ref nFrom, ref nTo)) {
					if (nMax < nTo)
						nMax = nTo;
				}
				return nMax;

			}
		}

		public int Total
		{
			get
			{
				int nTotal=0;
				First();

				int nFrom=0;
				int nTo=0;
				while (Get(ref nFrom, ref nTo)) {
					// Each range adds its own span, so "1-3,5" gives 4, and overlapping ranges are
					// counted once per range.
					nTotal += nTo - nFrom + 1;
				}
				return nTotal;
			}
		}

		public bool	IsValid
		{
			get
			{
				if (m_strPage[0] < '0' || m_strPage[0] > '9')
					return false;

				int nCount = m_strPage.Length;
				int i = 0;
				for(; i < nCount; i++) {
					if (m_strPage[i] != '-' && m_strPage[i] != ' ' && m_strPage[i] != ',') {
						if (m_strPage[i] < '0' || m_strPage[i] > '9') {
							return false;
						}
					}
				}

				// The character just before the appended comma must be a digit, so "1-" fails;
				// because the first character passed as a digit, the string has at least two
				// characters and i-2 is in range.
				if (m_strPage[i-2] < '0' || m_strPage[i-2] > '9')
					return false;

				return true;
			}
		}
	}
}
