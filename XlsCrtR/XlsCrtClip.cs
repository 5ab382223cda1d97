using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
/*
XlsCrt .NET用 ラッパークラス (キャンバスの受け渡し)
*/
namespace XlsCrtR
{
	public partial class XlsCrt
	{
		// get_Cell/get_Pos で選択しているセル ("A1" / "A1:C3"、不正なら "")
		public string SelectCell
		{
			get { return m_strCell; }
		}

		// 図をクリップボードに置く (Excel の Paste が読む)
		// クリップボードには DataFormats.EnhancedMetafile として図のバイト列(PNG)を置く。Mono では Metafile
		// そのものをクリップボードに置けず、記録したメタファイルを再生もできないので、描画側が同じ図を
		// mf.Tag に Image として付けていればそれを使う。hWnd は使わない (WinForms のクリップボード)
		public void SetClipboard(IntPtr hWnd, Metafile mf)
		{
			Image img = (mf.Tag as Image) ?? mf;
			MemoryStream ms = new MemoryStream();
			using(Bitmap bmp = new Bitmap(Math.Max(1, img.Width), Math.Max(1, img.Height)))
			{
				using(Graphics g = Graphics.FromImage(bmp))
					g.DrawImage(img, 0, 0, bmp.Width, bmp.Height);
				bmp.Save(ms, ImageFormat.Png);
			}
			DataObject data = new DataObject();
			data.SetData(DataFormats.EnhancedMetafile, ms.ToArray());
			Clipboard.SetDataObject(data);
		}
	}
}
