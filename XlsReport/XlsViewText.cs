/*
 * Draws the viewer's text: cell text with its font, colour, alignment, indent, wrapping,
 * shrink-to-fit, number overflow, fill and rotation, plus page headers and footers. DrawCellText
 * reads the cell's attribute and font records and draws inside rcClip under a saved Graphics
 * state. DrawHeaderFooter has ParseHeaderFooter expand the &-coded string into left, centre and
 * right lists of runs, each with its own Font, lays them out line by line and then disposes those
 * fonts. FontPixel converts points to pixels for both paths, so sizes follow the print scale,
 * device DPI and view zoom.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using XlsCrtR;

namespace XlsReport
{
	/// <summary>
	/// ビュワー (セルの文字とヘッダー/フッターの描画)
	/// </summary>
	public partial class XlsView
	{
		// フォントの大きさ(ピクセル)：印刷倍率と表示倍率を掛ける
		private float FontPixel(XlsViewSheet vs, double dblPoint)
		{
			// Example: 11 pt at scale 100, 96 dpi and zoom 100 gives 11 * 96 / 72 ≈ 14.67 px; zoom
			// 50 halves it to about 7.33 px.
			return (float)(dblPoint * vs.m_nScale / 100 * m_nDrawDpiY / 72 * m_nDrawZoom / 100);
		}

		private static Font MakeFont(string strName, float fSize, FontStyle style)
		{
			// Sizes under 1 pixel, which a small zoom or shrink-to-fit can give, are raised to 1,
			// because a Font of size zero or less throws.
			return new Font(strName, Math.Max(1f, fSize), style, GraphicsUnit.Pixel);
		}

		private static FontStyle GetFontStyle(TextInfo ti)
		{
			FontStyle fs = FontStyle.Regular;
			if((ti.nFontStyle & (int)xlFontStyle.xsBold) != 0)		fs |= FontStyle.Bold;
			if((ti.nFontStyle & (int)xlFontStyle.xsItalic) != 0)	fs |= FontStyle.Italic;
			if((ti.nFontStyle & (int)xlFontStyle.xsStrike) != 0)	fs |= FontStyle.Strikeout;
			if(ti.nFontULine != 0)									fs |= FontStyle.Underline;
			return fs;
		}

		/// <summary>
		/// セルの文字：フォント・色・配置(横/縦/インデント)・折り返し・縮小・回転
		/// rc：セル(結合範囲)  rcClip：はみ出してよい範囲
		/// </summary>
		private void DrawCellText(Graphics g, XlsViewSheet vs, XlsViewCell cell, Rectangle rc, Rectangle rcClip)
		{
			CellAttr ca = (CellAttr)vs.m_alAttrInfo[cell.m_nXf];
			TextInfo ti = (ca.FntNo >= 0 && ca.FntNo < vs.m_alFontInfo.Count) ? (TextInfo)vs.m_alFontInfo[ca.FntNo] : (TextInfo)vs.m_alFontInfo[0];
			float fSize = FontPixel(vs, ti.dblFontPoint);
			string str = cell.m_strText;
			int nAngle = ca.alcO97;
			// Rotated text, including the vertical value 255, is never wrapped.
			bool bWrap = (ca.alcK != 0 || ca.alcH == 5 || ca.alcV == 3 || ca.alcV == 4) && nAngle == 0;
			int nPad = DrawX(50) - DrawX(0);		// 左右の余白 0.5mm
			// The indent is counted in font sizes: sIdnt 2 with a 14.67 px font gives about 29 px.
			int nIndent = (int)(ca.sIdnt * fSize);

			// NoClip lets text run past rcText, so overflow into neighbouring cells is limited
			// only by the rcClip clip set below.
			StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
			if(!bWrap)
				sf.FormatFlags |= StringFormatFlags.NoWrap;
			switch(ca.alcH)
			{
				case 0:		// 標準：数値は右、論理値・エラーは中央
					sf.Alignment = (cell.m_nType == 2) ? StringAlignment.Far : (cell.m_nType >= 3) ? StringAlignment.Center : StringAlignment.Near;
					break;
				case 2: case 6: case 7:		// 中央・選択範囲内で中央・均等
					sf.Alignment = StringAlignment.Center;
					break;
				case 3:
					sf.Alignment = StringAlignment.Far;
					break;
				default:
					sf.Alignment = StringAlignment.Near;
					break;
			}
			sf.LineAlignment = (ca.alcV == 0 || ca.alcV == 3) ? StringAlignment.Near : (ca.alcV == 2) ? StringAlignment.Far : StringAlignment.Center;

			Rectangle rcText = Rectangle.FromLTRB(rc.X + nPad, rc.Y, rc.Right - nPad, rc.Bottom);
			// Near text moves the whole rectangle right by the indent, keeping its width; Far text
			// loses the indent from its right edge; centred text ignores the indent.
			if(sf.Alignment == StringAlignment.Near)
				rcText.X += nIndent;
			else if(sf.Alignment == StringAlignment.Far)
				rcText.Width -= nIndent;
			rcText.Width = Math.Max(1, rcText.Width);

			Font font = MakeFont(ti.strFontName, fSize, GetFontStyle(ti));
			// Only unwrapped, unrotated text is measured, with no width limit. Shrink-to-fit wins
			// over the # fill of numbers, which wins over the repeat fill of alcH 4: text 20 px
			// wide in a 70 px rectangle repeats 3 times.
			if(!bWrap && nAngle == 0)
			{
				float fWidth = g.MeasureString(str, font, PointF.Empty, sf).Width;
				if(ca.fSFit != 0 && fWidth > rcText.Width)
				{
					// 縮小して全体を表示
					font.Dispose();
					// The size keeps the ratio: 14.67 px text measuring 200 px in a 150 px
					// rectangle becomes 14.67 * 150 / 200 ≈ 11 px.
					font = MakeFont(ti.strFontName, fSize * rcText.Width / fWidth, GetFontStyle(ti));
				}
				else if(cell.m_nType == 2 && fWidth > rcClip.Width - nPad * 2)
				{
					// 入りきらない数値は #
					float fSharp = Math.Max(1f, g.MeasureString("#", font, PointF.Empty, sf).Width);
					// A number wider than rcClip less both paddings becomes #s filling rcText: a
					// 60 px rectangle and an 8 px # give 7 of them.
					str = new string('#', Math.Max(1, (int)(rcText.Width / fSharp)));
				}
				else if(ca.alcH == 4 && fWidth > 0)
				{
					// 繰り返し
					str = new StringBuilder().Insert(0, str, Math.Max(1, (int)(rcText.Width / fWidth))).ToString();
				}
			}
			// nAngle then becomes 0, so the stacked text takes the plain DrawString path, where
			// GDI+ still breaks at each newline despite NoWrap.
			if(nAngle == 255)
			{
				// 縦書き(１文字ずつ縦に並べる)
				StringBuilder sb = new StringBuilder();
				foreach(char ch in str)
					sb.Append(ch).Append('\n');
				str = sb.ToString().TrimEnd('\n');
				nAngle = 0;
			}

			System.Drawing.Drawing2D.GraphicsState gs = g.Save();
			g.SetClip(rcClip, System.Drawing.Drawing2D.CombineMode.Intersect);
			using(Brush br = new SolidBrush(ti.clrText))
			{
				if(nAngle == 0)
					g.DrawString(str, font, br, rcText, sf);
				else
				{
					// 回転 (反時計回りが正)
					g.TranslateTransform(rc.X + rc.Width / 2f, rc.Y + rc.Height / 2f);
					// GDI+ turns clockwise for positive angles on a y-down surface, so negating
					// makes positive values turn counterclockwise around the cell centre.
					g.RotateTransform(-nAngle);
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					g.DrawString(str, font, br, PointF.Empty, sf);
				}
			}
			g.Restore(gs);
			font.Dispose();
			sf.Dispose();
		}

		/// <summary>
		/// ヘッダー/フッター ("&amp;L…&amp;C…&amp;R…" の各部を左・中央・右に)
		/// </summary>
		private void DrawHeaderFooter(Graphics g, XlsViewSheet vs, int nPage, string str, bool bHeader)
		{
			if(str == null || str.Length == 0)
				return;
			List<KeyValuePair<string, Font>>[] sec = ParseHeaderFooter(vs, nPage, str);
			int nLeft = DrawX(vs.m_rcMargin.X), nRight = DrawX(vs.m_nPaperWidth - vs.m_rcMargin.Width);
			// Typographic measuring without the usual GDI+ padding, counting trailing spaces, lets
			// runs placed end to end meet without gaps or overlap.
			using(StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
			{
				sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
				for(int i = 0; i < 3; i++)
				{
					// 行に分ける (null は改行)
					List<List<KeyValuePair<string, Font>>> lines = new List<List<KeyValuePair<string, Font>>>();
					lines.Add(new List<KeyValuePair<string, Font>>());
					foreach(KeyValuePair<string, Font> run in sec[i])
					{
						if(run.Key == null)
							lines.Add(new List<KeyValuePair<string, Font>>());
						else
							lines[lines.Count - 1].Add(run);
					}
					float[] w = new float[lines.Count], h = new float[lines.Count];
					float fTotal = 0;
					for(int j = 0; j < lines.Count; j++)
					{
						// A line is at least 1.2 default font sizes tall, or the height of its
						// tallest run.
						h[j] = FontPixel(vs, vs.m_dblDefFontPoint) * 1.2f;
						foreach(KeyValuePair<string, Font> run in lines[j])
						{
							w[j] += g.MeasureString(run.Key, run.Value, PointF.Empty, sf).Width;
							h[j] = Math.Max(h[j], run.Value.GetHeight(g));
						}
						fTotal += h[j];
					}
					// Headers start at the header margin and grow down; footers move up by their
					// total height so the last line ends at the footer margin.
					float y = bHeader ? DrawY(vs.m_nHeader) : DrawY(vs.m_nPaperHeight - vs.m_nFooter) - fTotal;
					for(int j = 0; j < lines.Count; j++)
					{
						// Centred lines take the middle: nLeft 100, nRight 700 and a 200 px line
						// give x = 300.
						float x = (i == 0) ? nLeft : (i == 1) ? (nLeft + nRight - w[j]) / 2 : nRight - w[j];
						foreach(KeyValuePair<string, Font> run in lines[j])
						{
							// Each run is drawn with its bottom on the line's bottom, so runs of
							// different heights share a bottom edge.
							g.DrawString(run.Key, run.Value, Brushes.Black, x, y + h[j] - run.Value.GetHeight(g), sf);
							x += g.MeasureString(run.Key, run.Value, PointF.Empty, sf).Width;
						}
						y += h[j];
					}
				}
			}
			foreach(List<KeyValuePair<string, Font>> runs in sec)
			{
				foreach(KeyValuePair<string, Font> run in runs)
				{
					if(run.Value != null)
						run.Value.Dispose();
				}
			}
		}

		/// <summary>
		/// ヘッダー/フッターの書式を左・中央・右の文字列(フォント付き)に展開する
		/// &amp;P ページ番号(通し) &amp;N 総ページ数 &amp;D 日付 &amp;T 時刻 &amp;F ファイル名 &amp;A シート名
		/// &amp;"フォント名,スタイル" &amp;nn ポイント &amp;B 太字 &amp;I 斜体 &amp;U 下線 &amp;S 取り消し線 &amp;&amp; ＆
		/// </summary>
		private List<KeyValuePair<string, Font>>[] ParseHeaderFooter(XlsViewSheet vs, int nPage, string str)
		{
			List<KeyValuePair<string, Font>>[] sec = new List<KeyValuePair<string, Font>>[3];
			for(int i = 0; i < 3; i++)
				sec[i] = new List<KeyValuePair<string, Font>>();
			int nSec = 1;
			string strFont = vs.m_strDefFontName;
			double dblPoint = vs.m_dblDefFontPoint;
			FontStyle fs = FontStyle.Regular;
			StringBuilder sb = new StringBuilder();
			// The extra step past the end gives ch '\0', which flushes the text still in the
			// buffer as a last run.
			for(int i = 0; i <= str.Length; i++)
			{
				char ch = (i < str.Length) ? str[i] : '\0';
				char code = (ch == '&' && i + 1 < str.Length) ? char.ToUpper(str[i + 1]) : '\0';
				if(ch != '\0' && ch != '\n' && ch != '&')
				{
					sb.Append(ch);
					continue;
				}
				if(ch == '&')
				{
					// Substituted values stay in the buffer without a flush, so they share the
					// font of the surrounding text.
					i++;
					switch(code)
					{
						case 'P':	sb.Append(nPage); continue;
						case 'N':	sb.Append(GetAllPage()); continue;
						case 'D':	sb.Append(DateTime.Now.ToString("yyyy/MM/dd")); continue;
						case 'T':	sb.Append(DateTime.Now.ToString("H:mm")); continue;
						case 'A':	sb.Append(vs.m_strSheetName); continue;
						case 'F':	sb.Append(Path.GetFileName(m_XlsReport.FileName)); continue;
						case '&':	sb.Append('&'); continue;
					}
				}
				// ここまでの文字を現在のフォントで
				if(sb.Length != 0)
					sec[nSec].Add(new KeyValuePair<string, Font>(sb.ToString(), MakeFont(strFont, FontPixel(vs, dblPoint), fs)));
				// Each flush builds its run's Font at once, so a formatting code affects only the
				// text after it.
				sb.Length = 0;
				if(ch == '\n')
					sec[nSec].Add(new KeyValuePair<string, Font>(null, null));
				switch(code)
				{
					case 'L':	nSec = 0; break;
					case 'C':	nSec = 1; break;
					case 'R':	nSec = 2; break;
					case 'B':	fs ^= FontStyle.Bold; break;
					case 'I':	fs ^= FontStyle.Italic; break;
					case 'U':	fs ^= FontStyle.Underline; break;
					case 'S':	fs ^= FontStyle.Strikeout; break;
					case '"':
						// The name runs to the next quote, or to the end if there is none; an
						// empty name or - keeps the current font. A style part resets Bold and
						// Italic from its words, in English or Japanese and in any case, leaving
						// underline and strikeout as they were: &"Arial,Bold Italic" gives bold
						// italic Arial.
						int nEnd = str.IndexOf('"', i + 1);
						if(nEnd < 0)
							nEnd = str.Length;
						string[] font = str.Substring(i + 1, nEnd - i - 1).Split(',');
						if(font[0].Length != 0 && font[0] != "-")
							strFont = font[0];
						if(font.Length > 1)
						{
							string s = font[1].ToLower();
							fs = (fs & ~(FontStyle.Bold | FontStyle.Italic))
								| ((s.Contains("bold") || s.Contains("太字")) ? FontStyle.Bold : 0)
								| ((s.Contains("italic") || s.Contains("斜体")) ? FontStyle.Italic : 0);
						}
						i = nEnd;
						break;
					// Digits after & set the point size: in &12, dblPoint becomes 12 and i moves
					// to the last digit. Any other unknown code letter has already been stepped
					// over and is dropped without effect.
					default:
						// &nn ポイント
						int n = i;
						while(n < str.Length && char.IsDigit(str[n]))
							n++;
						if(n > i)
						{
							dblPoint = int.Parse(str.Substring(i, n - i));
							i = n - 1;
						}
						break;
				}
			}
			return sec;
		}
	}
}
