/*
 * Draws auto shapes and a cell pattern fill with an XlsDraw built without a report, then samples
 * single pixels for the expected colours. Shape builds an XlsShape with a 2pt blue line, a start
 * arrowhead and a yellow fill, varying only the type, the first adjust value and the rotation.
 */
using System.Drawing;
using Xunit;

namespace XlsReport.Tests
{
	public class DrawTests
	{
		static XlsShape Shape(xlShapeType type, int yellow, int angle)
		{
			var s = new XlsShape();
			s.m_nShapeType = type;
			s.m_nYellowPoint1 = yellow;
			s.m_nAngle = angle;
			s.m_ShapeLine.nWidth = 25400;			// 2pt
			s.m_ShapeLine.nStyle = 0x11;			// single, solid
			s.m_ShapeLine.clrForeColor = Color.Blue;
			s.m_ShapeLine.bArrowStyleS = (byte)xlArrowType.aatTriangle;
			s.m_ShapeLine.bArrowSizeS = 0xA0;		// big, long
			s.m_ShapeFill.clrForeColor = Color.Yellow;
			return s;
		}

		[Fact]
		public void AutoShapesAreDrawnWithOutlineFillAndArrow()
		{
			var draw = new XlsDraw(null);
			using (var bmp = new Bitmap(520, 120))
			using (var g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				// As the sampled centres show, the Rectangle's four fields act as left, top,
				// right, bottom. (10, 10, 110, 10) is a flat horizontal line, and (370, 30, 470,
				// 110) is a 100x80 box centred at (420, 70).
				draw.DrawShape(g, new Rectangle(10, 10, 110, 10), Shape(xlShapeType.astLine, 0, 0), false);
				draw.DrawShape(g, new Rectangle(500, 10, 500, 110), Shape(xlShapeType.astLine, 0, 180), false);
				draw.DrawShape(g, new Rectangle(10, 30, 110, 110), Shape(xlShapeType.astRectangular, 5400, 0), false);
				draw.DrawShape(g, new Rectangle(130, 30, 230, 110), Shape(xlShapeType.astPictureFrame, 2700, 0), false);
				draw.DrawShape(g, new Rectangle(250, 30, 350, 110), Shape(xlShapeType.astMemo, 18900, 0), false);
				draw.DrawShape(g, new Rectangle(370, 30, 470, 110), Shape(xlShapeType.astEllipse, 0, 0), false);

				Color blue = Color.Blue, yellow = Color.Yellow, white = Color.White;
				var expect = new[]{
					// line: start arrowhead around (10,10), plain line further on
					new { x = 16, y = 8, c = blue }, new { x = 60, y = 10, c = blue }, new { x = 60, y = 5, c = white },
					// line rotated 180 degrees: the arrow (points left of the origin) turns with it to the bottom
					new { x = 503, y = 100, c = blue }, new { x = 495, y = 108, c = white },
					// cube: front face, cut-off corner, inner edge
					new { x = 40, y = 80, c = yellow }, new { x = 12, y = 32, c = white }, new { x = 40, y = 50, c = blue },
					// picture frame: inner rectangle, corner diagonal, centre
					new { x = 140, y = 70, c = blue }, new { x = 135, y = 35, c = blue }, new { x = 180, y = 70, c = yellow },
					// memo: folded corner
					new { x = 300, y = 70, c = yellow }, new { x = 348, y = 108, c = white },
					// ellipse (arcs)
					new { x = 420, y = 70, c = yellow }, new { x = 373, y = 33, c = white }, new { x = 371, y = 70, c = blue },
				};
				// Each sample must match exactly in ARGB. The failure message gives the point and
				// the colour found.
				foreach (var e in expect)
					Assert.True(bmp.GetPixel(e.x, e.y).ToArgb() == e.c.ToArgb(), e.x + "," + e.y + " " + bmp.GetPixel(e.x, e.y));
			}
		}

		[Fact]
		public void CellPatternFillPaintsPatternBitmapInPaletteColors()
		{
			var draw = new XlsDraw(null);
			using (var bmp = new Bitmap(16, 16))
			using (var g = Graphics.FromImage(bmp))
			{
				// PatternOut paints on the Graphics handed to SetGraphics, so this call must come
				// first.
				draw.SetGraphics(g);
				draw.PatternOut(new Rectangle(0, 0, 16, 16), 2, 10, 12, true);	// 50%, red on blue
				// The expected result is a checkerboard. Pixels where x + y is even are red and
				// odd ones are blue, so (0,0) is red and (1,0) is blue.
				for (int y = 0; y < 16; y++)
					for (int x = 0; x < 16; x++)
						Assert.Equal((((x+y)%2==0)? Color.Red : Color.Blue).ToArgb(), bmp.GetPixel(x, y).ToArgb());
			}
		}
	}
}
