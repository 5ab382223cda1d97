// Stand-in for Excel automation ("Excel.Application"): Shapes and Shape, the pictures pasted from the
// clipboard. A picture is taken from the WinForms clipboard as DataFormats.EnhancedMetafile, either an
// Image or the picture's bytes (EMF/PNG/JPEG; under Mono a Metafile object cannot travel through the
// clipboard, bytes can). Its place and size are kept in points and written as an NPOI picture on SaveAs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ExcelApp
{
	public class Shapes
	{
		const string SizeFormat = "ExcelApp.ShapeSize";	// Shape.Copy が図と一緒に置く大きさ(ポイント)
		Worksheet m_Worksheet;
		List<Shape> m_alShape = new List<Shape>();		// 貼り付けた図 (シートに元からある図形は数えない)

		internal Shapes(Worksheet ws)
		{
			m_Worksheet = ws;
		}

		public int Count { get { return m_alShape.Count; } }

		// Index: 1 から
		public Shape Item(object Index)
		{
			// Only a number counted from 1 is taken here; Excel's Shapes.Item also accepts a shape
			// name.
			return m_alShape[(int)Index - 1];
		}

		internal bool Paste(Range range)
		{
			IDataObject data = Clipboard.GetDataObject();
			object obj = data.GetData(DataFormats.EnhancedMetafile);
			if(obj is Image)
			{
				MemoryStream ms = new MemoryStream();
				((Image)obj).Save(ms, ImageFormat.Png);
				obj = ms.ToArray();
			}
			byte[] bytes = obj as byte[];
			if(bytes == null)
				return false;
			float[] size = data.GetData(SizeFormat) as float[];
			if(size == null)
			{
				// 図そのものの大きさ
				using(Image img = Image.FromStream(new MemoryStream(bytes)))
					size = new float[]{img.Width * 72f / img.HorizontalResolution, img.Height * 72f / img.VerticalResolution};
			}
			m_alShape.Add(new Shape(this, bytes, range.Left, range.Top, size[0], size[1]));
			return true;
		}

		internal void Copy(Shape shape)
		{
			DataObject data = new DataObject();
			data.SetData(DataFormats.EnhancedMetafile, shape.m_Data);
			data.SetData(SizeFormat, new float[]{(float)shape.m_dblWidth, (float)shape.m_dblHeight});
			Clipboard.SetDataObject(data);
		}

		internal void Remove(Shape shape)
		{
			m_alShape.Remove(shape);
		}

		// 図をシートの描画に書き出す (位置はセル番号とセル内の位置に直す)
		internal void Save()
		{
			if(m_alShape.Count == 0)
				return;
			HSSFSheet sheet = (HSSFSheet)m_Worksheet.m_Sheet;
			HSSFPatriarch patriarch = (HSSFPatriarch)(sheet.DrawingPatriarch ?? sheet.CreateDrawingPatriarch());
			foreach(Shape shape in m_alShape)
			{
				int dx1, dy1, dx2, dy2;
				int c1 = Locate(shape.m_dblLeft, m_Worksheet.ColWidth, 1024, out dx1);
				int r1 = Locate(shape.m_dblTop, m_Worksheet.RowHeight, 256, out dy1);
				int c2 = Locate(shape.m_dblLeft + shape.m_dblWidth, m_Worksheet.ColWidth, 1024, out dx2);
				int r2 = Locate(shape.m_dblTop + shape.m_dblHeight, m_Worksheet.RowHeight, 256, out dy2);
				byte[] b = shape.m_Data;
				PictureType type = (b[0] == 0x89) ? PictureType.PNG : (b[0] == 0xFF) ? PictureType.JPEG : PictureType.EMF;
				patriarch.CreatePicture(new HSSFClientAnchor(dx1, dy1, dx2, dy2, c1, r1, c2, r2), sheet.Workbook.AddPicture(b, type));
			}
		}

		// 位置(ポイント)を、セル番号と、セルの幅(高さ)を nUnit としたセル内の位置に直す
		static int Locate(double dblPos, Func<int, double> size, int nUnit, out int nOffset)
		{
			int i = 0;
			for(; dblPos >= size(i); i++)
				dblPos -= size(i);
			nOffset = (int)(Math.Max(dblPos, 0) / size(i) * nUnit);
			return i;
		}
	}

	public class Shape
	{
		Shapes m_Shapes;
		internal byte[] m_Data;
		internal double m_dblLeft, m_dblTop, m_dblWidth, m_dblHeight;	// ポイント
		bool m_bLockAspectRatio = true;

		internal Shape(Shapes shapes, byte[] data, double dblLeft, double dblTop, double dblWidth, double dblHeight)
		{
			m_Shapes = shapes;
			m_Data = data;
			m_dblLeft = dblLeft;
			m_dblTop = dblTop;
			m_dblWidth = dblWidth;
			m_dblHeight = dblHeight;
		}

		/// <summary>
		/// LockAspectRatio, Height and Width can only be set here, whereas Excel's Shape also
		/// returns them, and its LockAspectRatio is a tri-state value rather than a bool.
		/// </summary>
		public bool LockAspectRatio { set { m_bLockAspectRatio = value; } }
		public float Height
		{
			set { if(m_bLockAspectRatio) m_dblWidth *= value / m_dblHeight; m_dblHeight = value; }
		}
		public float Width
		{
			set { if(m_bLockAspectRatio) m_dblHeight *= value / m_dblWidth; m_dblWidth = value; }
		}

		public void IncrementLeft(float Increment)
		{
			m_dblLeft += Increment;
		}
		public void IncrementTop(float Increment)
		{
			m_dblTop += Increment;
		}

		// 図と大きさをクリップボードに置く
		public void Copy()
		{
			m_Shapes.Copy(this);
		}

		public void Delete()
		{
			m_Shapes.Remove(this);
		}
	}
}
