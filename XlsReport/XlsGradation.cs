/*
 * Draws a multi-stop gradient. Add records up to 100 pairs of percentage and colour, and SetType
 * records a type word. Draw splits the type word into a direction group and a variation group and
 * calls DrawGradation2 once for each pair of neighbouring stops. It passes a direction code, the
 * two percentages (remapped for the chosen variation) and the two colours. Some variations make
 * two passes to mirror the gradient around the middle.
 */
using System.Windows.Forms;
using System.Drawing;

namespace XlsReport
{
	public class XlsGradation
	{
		/// <summary>
		/// m_nCount is the number of stops added so far. m_nType is the type word from SetType.
		/// </summary>
		private int m_nCount;
		private int m_nType;
		/// <summary>
		/// Fixed storage for 100 stops; m_alPer[i] and m_alColor[i] describe the same stop.
		/// </summary>
		private byte[] m_alPer;
		private Color[] m_alColor;

		public XlsGradation()
		{
			m_nCount = m_nType = 0;
			m_alPer = new byte[100];
			m_alColor = new Color[100];
		}

		/// <summary>
		/// Stops are stored in the order they are added and are not sorted. A 101st Add throws
		/// IndexOutOfRangeException before m_nCount is increased.
		/// </summary>
		public void Add(byte bPer, Color clrColor)
		{
			m_alPer[m_nCount] = bPer;
			m_alColor[m_nCount] = clrColor;
			m_nCount++;
		}

		public void SetType(int nType)
		{
			m_nType = nType;
		}
	
		/// <summary>
		/// Draws only when there are at least two stops, because every loop pairs stop a-1 with
		/// stop a. A direction or variation that matches no case draws nothing.
		/// </summary>
		public void Draw(XlsDraw xlsdraw, Rectangle rc, Point[] pt)
		{
			int a;
	
			// Bits 0xe0 of the type select the direction, and bits 0x300000 select the variation.
			// Percentages should stay within 0 to 100, because expressions like 100 - p are cast
			// to byte.
			switch((xlGradationType)(m_nType & 0xe0))
			{
				case xlGradationType.agtHorz:
					switch((xlGradationType)(m_nType & 0x300000))
					{
						// Variation1 draws each band as stored. With stops (0,A) and (100,B), one
						// band runs from A at 0 to B at 100.
						case xlGradationType.agbVariation1:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 1, m_alPer[a - 1], m_alPer[a], m_alColor[a - 1], m_alColor[a]); }
							break;
						// Variation2 mirrors the stops with 100 - p and swaps the colours. With
						// (0,A) and (100,B), it draws from B at 0 to A at 100.
						case xlGradationType.agbVariation2:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 1, (byte)(100 - m_alPer[a]), (byte)(100 - m_alPer[a - 1]), m_alColor[a], m_alColor[a - 1]); }
							break;
						// Variation4 halves the percentages and draws two mirrored passes. With
						// (0,A) and (100,B), the first pass runs A at 50 to B at 100 and the
						// second runs B at 0 to A at 50, so A sits in the middle and B at both
						// edges. Odd percentages lose half a step through integer division.
						case xlGradationType.agbVariation4:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 1, (byte)(50 + m_alPer[a - 1] / 2), (byte)(50 + m_alPer[a] / 2), m_alColor[a - 1], m_alColor[a]); }
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 1, (byte)(50 - m_alPer[a] / 2), (byte)(50 - m_alPer[a - 1] / 2), m_alColor[a], m_alColor[a - 1]); }
							break;
						// Variation3 is the reverse of Variation4. With (0,A) and (100,B), it
						// draws B at 50 to A at 100, then A at 0 to B at 50, so A is at both edges
						// and B is in the middle.
						case xlGradationType.agbVariation3:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 1, (byte)(100 - m_alPer[a] / 2), (byte)(100 - m_alPer[a - 1] / 2), m_alColor[a], m_alColor[a - 1]); }
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 1, (byte)(m_alPer[a - 1] / 2), (byte)(m_alPer[a] / 2), m_alColor[a - 1], m_alColor[a]); }
							break;
					}
					break;
				case xlGradationType.agtVert:
					switch((xlGradationType)(m_nType & 0x300000))
					{
						case xlGradationType.agbVariation1:
							// Vertical fills use the same percentage rules as horizontal ones,
							// with direction code 2. The two diagonals use codes 3 and 4.
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 2, m_alPer[a - 1], m_alPer[a], m_alColor[a - 1], m_alColor[a]); }
							break;
						case xlGradationType.agbVariation2: 
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 2, (byte)(100 - m_alPer[a]), (byte)(100 - m_alPer[a - 1]), m_alColor[a], m_alColor[a - 1]); }
							break;
						case xlGradationType.agbVariation3:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 2, (byte)(100 - m_alPer[a] / 2), (byte)(100 - m_alPer[a - 1] / 2), m_alColor[a], m_alColor[a - 1]); }
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 2, (byte)(m_alPer[a - 1] / 2), (byte)(m_alPer[a] / 2), m_alColor[a - 1], m_alColor[a]); }
							break;
						case xlGradationType.agbVariation4:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 2, (byte)(50 + m_alPer[a - 1] / 2), (byte)(50 + m_alPer[a] / 2), m_alColor[a - 1], m_alColor[a]); }
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 2, (byte)(50 - m_alPer[a] / 2), (byte)(50 - m_alPer[a - 1] / 2), m_alColor[a], m_alColor[a - 1]); }
							break;
					}
					break;
				case xlGradationType.agtRightUp:
					switch((xlGradationType)(m_nType & 0x300000))
					{
						case xlGradationType.agbVariation1:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 3, m_alPer[a - 1], m_alPer[a], m_alColor[a - 1], m_alColor[a]); }
							break;
						case xlGradationType.agbVariation2:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 3, (byte)(100 - m_alPer[a]), (byte)(100 - m_alPer[a - 1]), m_alColor[a], m_alColor[a - 1]); }
							break;
						case xlGradationType.agbVariation3:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 3, (byte)(100 - m_alPer[a] / 2), (byte)(100 - m_alPer[a - 1] / 2), m_alColor[a], m_alColor[a - 1]); }
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 3, (byte)(m_alPer[a - 1] / 2), (byte)(m_alPer[a] / 2), m_alColor[a - 1], m_alColor[a]); }
							break;
						case xlGradationType.agbVariation4:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 3, (byte)(50 + m_alPer[a - 1] / 2), (byte)(50 + m_alPer[a] / 2), m_alColor[a - 1], m_alColor[a]); }
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 3, (byte)(50 - m_alPer[a] / 2), (byte)(50 - m_alPer[a - 1] / 2), m_alColor[a], m_alColor[a - 1]); }
							break;
					}
					break;
				case xlGradationType.agtRightDown:
					switch((xlGradationType)(m_nType & 0x300000))
					{
						case xlGradationType.agbVariation1:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 4, m_alPer[a - 1], m_alPer[a], m_alColor[a - 1], m_alColor[a]); }
							break;
						case xlGradationType.agbVariation2:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 4, (byte)(100 - m_alPer[a]), (byte)(100 - m_alPer[a - 1]), m_alColor[a], m_alColor[a - 1]); }
							break;
						case xlGradationType.agbVariation3:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 4, (byte)(100 - m_alPer[a] / 2), (byte)(100 - m_alPer[a - 1] / 2), m_alColor[a], m_alColor[a - 1]); }
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 4, (byte)(m_alPer[a - 1] / 2), (byte)(m_alPer[a] / 2), m_alColor[a - 1], m_alColor[a]); }
							break;
						case xlGradationType.agbVariation4:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 4, (byte)(50 + m_alPer[a - 1] / 2), (byte)(50 + m_alPer[a] / 2), m_alColor[a - 1], m_alColor[a]); }
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 4, (byte)(50 - m_alPer[a] / 2), (byte)(50 - m_alPer[a - 1] / 2), m_alColor[a], m_alColor[a - 1]); }
							break;
					}
					break;
				// For corner gradients the variation does not remap the percentages. It only picks
				// direction code 5, 6, 7 or 8, and every stop is drawn as stored.
				case xlGradationType.agtCorner:
					switch((xlGradationType)(m_nType & 0x300000))
					{
						case xlGradationType.agbVariation1:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 5, m_alPer[a - 1], m_alPer[a], m_alColor[a - 1], m_alColor[a]); }
							break;
						case xlGradationType.agbVariation2: 
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 6, m_alPer[a - 1], m_alPer[a], m_alColor[a - 1], m_alColor[a]); }
							break;
						case xlGradationType.agbVariation3:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 7, m_alPer[a - 1], m_alPer[a], m_alColor[a - 1], m_alColor[a]); }
							break;
						case xlGradationType.agbVariation4:
							 for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 8, m_alPer[a - 1], m_alPer[a], m_alColor[a - 1], m_alColor[a]); }
							break;
					}
					break;
				// Centre gradients use code 9 and have only two variations; any other variation
				// draws nothing.
				case xlGradationType.agtCenter:
					switch((xlGradationType)(m_nType & 0x300000))
					{
						case xlGradationType.agbVariation1:
							// Variation1 walks the stops backwards with mirrored percentages. With
							// (0,A) and (100,B), it draws one band from B at 0 to A at 100.
							for (a = m_nCount - 1;a >= 1;a--) { xlsdraw.DrawGradation2(rc, pt, 9, (byte)(100 - m_alPer[a]), (byte)(100 - m_alPer[a - 1]), m_alColor[a], m_alColor[a - 1]); }
							break;
						case xlGradationType.agbVariation2:
							for (a = 1; a < m_nCount; a++) { xlsdraw.DrawGradation2(rc, pt, 9, m_alPer[a - 1], m_alPer[a], m_alColor[a - 1], m_alColor[a]); }
							break;
					}
					break;
			}
		}
	}
}
