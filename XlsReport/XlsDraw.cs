using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Resources;

namespace XlsReport
{
	/// <summary>
	/// draws contents of object
	/// </summary>
	public partial class XlsDraw
	{
		//Control parameter
		/// <summary>
		/// report controller
		/// </summary>
		private XlsReport m_XlsReport;

		/// <summary>
		/// drawing controller for preparation
		/// </summary>
		private XlsDrawShape m_XlsDrawShape;

		/// <summary>
		/// .xls version
		/// </summary>
		private xlVersion m_nVersion;

		/// <summary>
		/// horizontal resolution
		/// </summary>
		private int m_cxDpi;

		/// <summary>
		/// vertical resolution
		/// </summary>
		private int m_cyDpi;

		/// <summary>
		/// display factor
		/// </summary>
		private int m_nZoom;

		/// <summary>
		/// display factor
		/// </summary>
		private int m_nPageZoom;

		/// <summary>
		/// Graphics object
		/// </summary>
		private Graphics m_Graphics;

		/// <summary>
		/// is rendering character on screen or not
		/// </summary>
		private bool m_bDisplay;

		/// <summary>
		/// render or not draw
		/// </summary>
		private bool m_bNoDraw;

		/// <summary>
		/// is outputting emf or not
		/// </summary>
		private bool m_bMetaOut;

		/// <summary>
		/// offset parameter
		/// </summary>
		private Point m_ptOffset;

		/// <summary>
		/// default font name
		/// </summary>
		private string m_strFontName;

		/// <summary>
		/// default font size
		/// </summary>
		private double m_dblFontPoint;

		/// <summary>
		/// default font adaptor
		/// </summary>
		private int m_nFontStyle;

		/// <summary>
		/// default font  adaptor
		/// </summary>
		private int m_nFontULine;

		/// <summary>
		/// circular constant
		/// </summary>
		private readonly double m_dblPai = (Math.PI);

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineSlender   = new int[]{0, -1, -1};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineThick     = new int[]{0, 16, -1};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineBroken    = new int[]{0, 7, 24, 8, 0};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineDot       = new int[]{0, 7, 8, 8, 0};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineThick2    = new int[]{0, 24, -1};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineDouble    = new int[]{1, 6, -1};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineNormal    = new int[]{0, 7, -1};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineMidBroken = new int[]{0, 16, 72, 24, 0};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineSlnChain1 = new int[]{0, 8, 24, 24, 72, 24, 0};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineMidChain1 = new int[]{0, 16, 24, 24, 72, 24, 0};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineSlnChain2 = new int[]{0, 8, 24, 24, 24, 24, 72, 24, 0};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineMidChain2 = new int[]{0, 16, 24, 24, 24, 24, 72, 24, 0};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] lineMidChains  = new int[]{2, 20, 24, 24, 72, 24, 0};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] line1			= new int[]{0, 6, -1};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] line2			= new int[]{0, 3, -1};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] line3			= new int[]{0, 2, -1};

		/// <summary>
		/// pattern(line width/fore color/back color)
		/// </summary>
		private static int[] line4   	    = new int[]{0, 1, -1};

		/// <summary>
		///  for 16bit color
		/// </summary>
		private static Color[] Pal95 = {
		// white
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		// black
		Color.FromArgb(0,0,0),
		// system color start
		Color.FromArgb(255,255,255),
		// standard color start
		Color.FromArgb(255,0,0),
		Color.FromArgb(0,255,0),
		Color.FromArgb(0,0,255),
		Color.FromArgb(255,255,0),
		Color.FromArgb(255,0,255),
		Color.FromArgb(0,255,255),
		// standard color half tone
		Color.FromArgb(127,0,0),
		Color.FromArgb(0,127,0),
		Color.FromArgb(0,0,127),
		Color.FromArgb(127,127,0),
		Color.FromArgb(127,0,127),
		Color.FromArgb(0,127,127),
		// half tone
		Color.FromArgb(191,191,191),
		Color.FromArgb(127,127,127),

		Color.FromArgb(144,151,255),
		Color.FromArgb(144, 48, 96),
		Color.FromArgb(255,255,207),
		Color.FromArgb(160,224,224),
		Color.FromArgb( 96,  0,128),
		Color.FromArgb(255,127,127),
		Color.FromArgb(  0,128,192),
		Color.FromArgb(207,200,255),
		Color.FromArgb(  0,  0,127),
		Color.FromArgb(255,  0,255),
		Color.FromArgb(255,255,  0),
		Color.FromArgb(  0,255,255),
		Color.FromArgb(127,  0,127),
		Color.FromArgb(127,  0,  0),
		Color.FromArgb(  0,127,127),
		Color.FromArgb(  0,  0,255),
		Color.FromArgb(  0,200,255),
		Color.FromArgb(105,255,255),
		Color.FromArgb(207,255,207),
		Color.FromArgb(255,255,144),
		Color.FromArgb(144,200,255),
		Color.FromArgb(204,193,204),
		Color.FromArgb(207,151,255),
		Color.FromArgb(227,227,227),
		Color.FromArgb( 47,103,255),
		Color.FromArgb( 47,200,207),
		Color.FromArgb( 51,153, 51),
		Color.FromArgb(153,153, 51),
		Color.FromArgb(153,102, 51),
		Color.FromArgb(153,102,102),
		Color.FromArgb( 96,103,144),
		Color.FromArgb(144,151,144),
		Color.FromArgb( 51, 51,204),
		Color.FromArgb( 51,102,102),
		Color.FromArgb(  0, 48,  0),
		Color.FromArgb( 47, 48,  0),
		Color.FromArgb(102, 51,  0),
		Color.FromArgb(144, 48, 96),
		Color.FromArgb( 47, 48,144),
		Color.FromArgb( 47, 48, 47),
		};

		/// <summary>
		///  32bit color
		/// </summary>
		private static Color[] Pal97 = {
		// white
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		Color.FromArgb(255,255,255),
		// black
		Color.FromArgb(0,0,0),
		// system color start
		Color.FromArgb(255,255,255),
		// standard color start
		Color.FromArgb(255,0,0),
		Color.FromArgb(0,255,0),
		Color.FromArgb(0,0,255),
		Color.FromArgb(255,255,0),
		Color.FromArgb(255,0,255),
		Color.FromArgb(0,255,255),
		// standard color half tone
		Color.FromArgb(128,0,0),
		Color.FromArgb(0,128,0),
		Color.FromArgb(0,0,128),
		Color.FromArgb(128,128,0),
		Color.FromArgb(128,0,128),
		Color.FromArgb(0,128,128),
		// half tone
		Color.FromArgb(192,192,192),
		Color.FromArgb(128,128,128),

		Color.FromArgb(153,153,255),
		Color.FromArgb(153, 51,102),
		Color.FromArgb(255,255,204),
		Color.FromArgb(204,255,255),
		Color.FromArgb(102,  0,102),
		Color.FromArgb(255,128,128),
		Color.FromArgb(  0,102,204),
		Color.FromArgb(204,204,255),
		Color.FromArgb(  0,  0,128),
		Color.FromArgb(255,  0,255),
		Color.FromArgb(255,255,  0),
		Color.FromArgb(  0,255,255),
		Color.FromArgb(128,  0,128),
		Color.FromArgb(128,  0,  0),
		Color.FromArgb(  0,128,128),
		Color.FromArgb(  0,  0,255),
		Color.FromArgb(  0,204,255),
		Color.FromArgb(204,255,255),
		Color.FromArgb(204,255,204),
		Color.FromArgb(255,255,153),
		Color.FromArgb(153,204,255),
		Color.FromArgb(255,153,204),
		Color.FromArgb(204,153,255),
		Color.FromArgb(255,204,153),
		Color.FromArgb( 51,102,255),
		Color.FromArgb( 51,204,204),
		Color.FromArgb(153,204,  0),
		Color.FromArgb(255,204,  0),
		Color.FromArgb(255,153,  0),
		Color.FromArgb(255,102,  0),
		Color.FromArgb(102,102,153),
		Color.FromArgb(150,150,150),
		Color.FromArgb(  0, 51,102),
		Color.FromArgb( 51,153,102),
		Color.FromArgb(  0, 51,  0),
		Color.FromArgb( 51, 51,  0),
		Color.FromArgb(153, 51,  0),
		Color.FromArgb(153, 51,102),
		Color.FromArgb( 51, 51,153),
		Color.FromArgb( 51, 51, 51),
		};
		#region API

		/// <summary>
		/// Set resolution
		/// </summary>
		/// <param name="cxDpi">horizontal resolution</param>
		/// <param name="cyDpi">vertical resolution</param>
		public void SetDpi(int cxDpi, int cyDpi)
		{
			m_cxDpi=cxDpi;
			m_cyDpi=cyDpi;
		}

		/// <summary>
		/// Set .xls version
		/// </summary>
		/// <param name="version"> version data</param>
		public void SetVersion(xlVersion version)
		{
			m_nVersion=version;
		}

		/// <summary>
		/// set drawing controller
		/// </summary>
		/// <param name="g">Graphic controller</param>
		public void SetGraphics(Graphics g)
		{
			m_Graphics=g;
		}

		/// <summary>
		/// get Graphic controller
		/// </summary>
		/// <returns></returns>
		public Graphics GetGraphics()
		{
			return m_Graphics;
		}

		/// <summary>
		/// Set offset for drawing/printing
		/// </summary>
		/// <param name="pt">Offset of location possible to draw/printing</param>
		public void SetOffset(Point pt)
		{
			m_ptOffset=pt;
		}

		/// <summary>
		/// Get offset for drawing/printing
		/// </summary>
		/// <returns> Offset of location possible to draw/printing</returns>
		public Point GetOffset()
		{
			return m_ptOffset;
		}

		/// <summary>
		/// Set default font
		/// </summary>
		/// <param name="fontname">font name</param>
		/// <param name="fontpoint">font size</param>
		/// <param name="fontstyle">font adaptor</param>
		/// <param name="underline">underline</param>
		/// <param name="orientation">orientation</param>
		public void SetDefaultFont(string fontname, double fontpoint, int fontstyle, int underline, bool orientation)
		{
			m_strFontName=fontname;
			m_dblFontPoint=fontpoint;
			m_nFontStyle=fontstyle;
			m_nFontULine=underline;
		}

		/// <summary>
		/// set zoom power
		/// </summary>
		/// <param name="zoom">zoom</param>
		public void SetZoom(int zoom)
		{
			m_nZoom = zoom;
		}

		/// <summary>
		/// set power
		/// </summary>
		/// <param name="zoom">zoom</param>
		public void SetPageZoom(int zoom)
		{
			m_nPageZoom = zoom;
		}

		/// <summary>
		/// set display
		/// </summary>
		/// <param name="display">display power</param>
		public void SetDisplay(bool display)
		{
			m_bDisplay = display;
		}

		/// <summary>
		/// hit detection functions possible for changing setting of no-drawing
		/// </summary>
		/// <param name="nodraw">if nodraw, render nothing</param>
		public void NoDraw(bool nodraw)
		{
			m_bNoDraw = nodraw;
		}

		/// <summary>
		/// available to change whether conceal string or not when drawing of emf
		/// </summary>
		/// <param name="metaout">if metaout, concealing</param>
		public void MetaOut(bool metaout)
		{
			m_bMetaOut = metaout;
		}

		/// <summary>
		/// meta drawing shape, pattern
		/// drawing pattern from a bitmap to support much more pattern
		/// </summary>
		/// <param name="rc"> draw area</param>
		/// <param name="pattern">  pattern</param>
		/// <param name="forecolor"> color for foreground</param>
		/// <param name="backcolor"> color for background</param>
		/// <param name="flg"> in case of two, fill area</param>
		public void PatternOut(Rectangle rc, short pattern, short forecolor, short backcolor, bool flg)
		{
			// if brush is null?, there is no available pattern
			Brush br=GetPattern(pattern, forecolor, backcolor);
			if(br==null)
				return;

			// fill area
			if(flg)
			{
				m_Graphics.FillRectangle(br, rc.X, rc.Y, rc.Width-rc.X, rc.Height-rc.Y);
				return;
			}

			// exclude pattern(pattern with color use another task
			// prepare pattern which needs rendering
			// patterns for monochrome and others are available.
			// draw vertical horizontal, cruciform, diagonal line, crosses

			int nZoom = m_nZoom*96/m_nPageZoom;

			switch(pattern)
			{
				// narrow horizontal line
				// wide horizontal line
				case(5):
				case(11):
				{
					int[] line = line1;
					if(pattern==11) line = line3;
					int dy = 16*m_cyDpi*nZoom/100/600;
					if(dy<2) dy = 2;
					for(int y=(rc.Top+dy-1)/dy*dy; y<rc.Height; y+=dy)
					{
						LineOut2(rc.Left, y, rc.Width, y, forecolor, line, false);
					}
				}
					break;
				// narrow vertical line
				// wide vertical line
				case(6):
				case(12):
				{
					int[] line = line1;
					if(pattern==12) line = line3;
					int dx = 16*m_cxDpi*nZoom/100/600;
					if(dx<2) dx = 2;
					for(int x=(rc.Left+dx-1)/dx*dx; x<rc.Width; x+=dx)
					{
						LineOut2(x, rc.Top, x, rc.Height, forecolor, line, false);
					}
				}
					break;
					// narrow right line
					// wide right line
				case(7):
				case(13):
				{
					int[] line = line2;
					if(pattern==13) line = line4;
					int dx = Round5(15*m_cxDpi*nZoom/100, 600);
					if(dx<3) dx = 3;
					int x;
					int y=(rc.Top/dx*dx)+rc.Left%dx;
					if(y<rc.Top) y+=dx;
					for(; y<rc.Height; y+=dx)
					{
						int yy = rc.Height;
						x = rc.Left+rc.Height-y;
						if(x>rc.Width)
						{
							yy = rc.Height-(x-rc.Width);
							x = rc.Width;
						}
						LineOut2(rc.Left, y, x, yy, forecolor, line, false);
					}
					x=(rc.Left/dx*dx)+rc.Top%dx;
					if(x<rc.Left) x+=dx;
					for(; x<rc.Width; x+=dx)
					{
						int xx = rc.Width;
						y = rc.Top+rc.Width-x;
						if(y>rc.Height)
						{
							xx = rc.Width-(y-rc.Height);
							y = rc.Height;
						}
						LineOut2(x, rc.Top, xx, y, forecolor, line, false);
					}
				}
					break;
					// narrow left line
					// wide left line
				case(8):
				case(14):
				{
					int[] line = line2;
					if(pattern==14) line = line4;
					int dx = Round5(15*m_cxDpi*nZoom/100, 600);
					if(dx<3) dx = 3;
					int x;
					int y=(rc.Height/dx*dx)+(dx-1-rc.Left%dx);
					if(y>rc.Height) y-=dx;
					for(; y>rc.Top; y-=dx)
					{
						int yy = rc.Top;
						x = rc.Left+(y-rc.Top);
						if(x>rc.Width)
						{
							yy = rc.Top+(x-rc.Width);
							x = rc.Width;
						}
						LineOut2(rc.Left, y, x, yy, forecolor, line, false);
					}
					x=(rc.Left/dx*dx)+(dx-1-rc.Height%dx);
					if(x<rc.Left) x+=dx;
					for(; x<rc.Width; x+=dx)
					{
						int xx = rc.Width;
						y = rc.Height-(rc.Width-x);
						if(y<rc.Top)
						{
							xx = rc.Width-(rc.Top-y);
							y = rc.Top;
						}
						LineOut2(x, rc.Height, xx, y, forecolor, line, false);
					}
				}
					break;
					// crosses
				case(10):
					PatternOut(rc, 7, forecolor, backcolor, flg);
					PatternOut(rc, 8, forecolor, backcolor, flg);
					break;
					// narrow cruciform
				case(15):
					PatternOut(rc, 11, forecolor, backcolor, flg);
					PatternOut(rc, 12, forecolor, backcolor, flg);
					break;
					// wide cruciform
				case(16):
					PatternOut(rc, 13, forecolor, backcolor, flg);
					PatternOut(rc, 14, forecolor, backcolor, flg);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// circle drawing
		/// </summary>
		/// <param name="x">horizontal width for display</param>
		/// <param name="y">vertical width for display</param>
		/// <param name="width">width of circle</param>
		/// <param name="clrColor">color</param>
		private void Circle(int x ,int y, int width, Color clrColor)
		{
			int j = 0;
			int sw = 0;
			if(width<2)
			{
				// if circle is small, fill
				m_Graphics.DrawRectangle(new Pen(clrColor), x, y, 0.5F, 0.5F);
				return;
			}
			else if(width<=4)
			{
				sw = 90;
			}
			else if(width<=10)
			{
				sw = 60;
			}
			else if(width<=20)
			{
				sw = 40;
			}
			else if(width<=40)
			{
				sw = 30;
			}
			else if(width<=60)
			{
				sw = 20;
			}
			else if(width<=80)
			{
				sw = 15;
			}
			else
			{
				sw = 10;
			}

			int maxpoint = (360/sw);
			Point[] pt= new Point[maxpoint];
			for(int i=0; i<360; i+=sw)
			{
				// circle by polygon
				pt[j].X = (int)(Math.Cos(i*2*m_dblPai/360)*width)+x;
				pt[j].Y = (int)(Math.Sin(i*2*m_dblPai/360)*width)+y;
				j++;
			}
			m_Graphics.DrawPolygon(new Pen(clrColor), pt);
			m_Graphics.FillPolygon(new SolidBrush(clrColor), pt);
		}

		/// <summary>
		/// line drawing
		/// </summary>
		/// <param name="sx">horizontal width for display</param>
		/// <param name="sy">vertical width for display</param>
		/// <param name="ex">end point</param>
		/// <param name="ey">end point</param>
		/// <param name="style">line type</param>
		/// <param name="color">color index</param>
		public void LineOut(int sx, int sy, int ex, int ey, int style, short color)
		{
			switch((xlLineStyle)style)
			{
				case xlLineStyle.lsNormal:
					LineOut2(sx, sy, ex, ey, color, lineNormal, true);
					break;
				case xlLineStyle.lsThick:
					LineOut2(sx, sy, ex, ey, color, lineThick, true);
					break;
				case xlLineStyle.lsBroken:
					LineOut2(sx, sy, ex, ey, color, lineBroken, true);
					break;
				case xlLineStyle.lsDot:
					LineOut2(sx, sy, ex, ey, color, lineDot, true);
					break;
				case xlLineStyle.lsThick2:
					LineOut2(sx, sy, ex, ey, color, lineThick2, true);
					break;
				case xlLineStyle.lsDouble:
					LineOut2(sx, sy, ex, ey, color, lineDouble, true);
					break;
				case xlLineStyle.lsSlender:
					LineOut2(sx, sy, ex, ey, color, lineSlender, true);
					break;
				case xlLineStyle.lsMidBroken:
					LineOut2(sx, sy, ex, ey, color, lineMidBroken, true);
					break;
				case xlLineStyle.lsSlnChain1:
					LineOut2(sx, sy, ex, ey, color, lineSlnChain1, true);
					break;
				case xlLineStyle.lsMidChain1:
					LineOut2(sx, sy, ex, ey, color, lineMidChain1, true);
					break;
				case xlLineStyle.lsSlnChain2:
					LineOut2(sx, sy, ex, ey, color, lineSlnChain2, true);
					break;
				case xlLineStyle.lsMidChain2:
					LineOut2(sx, sy, ex, ey, color, lineMidChain2, true);
					break;
				case xlLineStyle.lsMidChains:
					LineOut2(sx, sy, ex, ey, color, lineMidChains, true);
					break;
			}
		}

		/// <summary>
		/// offset for superscripts/subscripts
		/// </summary>
		/// <param name="str">superscripts/subscripts</param>
		/// <param name="siz">size</param>
		/// <returns> origin position exploding superscripts/subscripts</returns>
		private Size GetOffset(string str, Size siz)
		{
			if(str[0]==0x3002 || str[0]==0x3001)
			{
				// offset for 。
				return new Size((siz.Width*2)/3, -siz.Height/2);
			}
			else if(str[0]==0x3041 ||str[0]==0x3043 ||str[0]==0x3045 ||str[0]==0x3047 ||str[0]==0x3049 ||
				str[0]==0x3083 ||str[0]==0x3085 ||str[0]==0x3087 ||str[0]==0x3063 ||str[0]==0x30A1 ||
				str[0]==0x30A3 ||str[0]==0x30A5 ||str[0]==0x30A7 ||str[0]==0x30A9 ||str[0]==0x30E3 ||
				str[0]==0x30E5 ||str[0]==0x30E7 ||str[0]==0x30C3)
			{
				// offset for small a to o
				return new Size(siz.Width/7, -siz.Height/7);
			}
			else
			{
				return new Size(0, 0);
			}
		}

		/// <summary>
		/// angle of superscripts/subscripts
		/// </summary>
		/// <param name="str">superscripts/subscripts</param>
		/// <returns> angle</returns>
		private int GetAngle(string str)
		{
			switch((int)str[0])
			{
				// bracket
				case 0xFF08:
				case 0xFF09:
				case 0xFF5C:
				case 0x300C:
				case 0x300D:
				case 0x300E:
				case 0x300F:
				case 0xFF5B:
				case 0xFF5D:
				case 0xFF3B:
				case 0xFF3D:
				case 0x3014:
				case 0x3015:
				case 0x3008:
				case 0x3009:
				case 0x300A:
				case 0x300B:
				case 0x3010:
				case 0x3011:
				// row
				case 0xFF5E:
				case 0xFF1D:
				case 0x30FC:
					return 90;
				default:
					return 0;
			}
		}

		/// <summary>
		/// meta output polygon
		/// </summary>
		/// <param name="pt">point for drawing</param>
		/// <param name="cnt"> count of points</param>
		/// <param name="style">  color/pattern/style</param>
		/// <param name="colFore"> color for foreground</param>
		/// <param name="colBack"> color for background</param>
		public void PolygonEx(Point[] pt, int cnt, uint style, Color colFore, Color colBack)
		{
			// for ordinary solid fill
			Point[] p = new Point[cnt];
			int i;
			for(i=0; i<cnt; i++)
			{
				p[i]=pt[i];
			}

			if((style&0x07)==0x00 && ((style&0x3F00)>>8)==0)
			{
				// draw area filled with color
				SolidBrush br=new SolidBrush(colFore);
				m_Graphics.DrawPolygon(new Pen(br), p);
				m_Graphics.FillPolygon(br, p, FillMode.Winding);
				return;
			}

			// drawing fill area from here

			SolidBrush br2 = new SolidBrush(Color.Black);
			m_Graphics.DrawPolygon(new Pen(colFore), p);

			// seek min pot and max pot
			Rectangle rcBound=new Rectangle(int.MaxValue, int.MaxValue, 0, 0);
			for(i=0; i<cnt; i++)
			{
				if(rcBound.X>p[i].X) rcBound.X=p[i].X;
				if(rcBound.Y>p[i].Y) rcBound.Y=p[i].Y;
				if(rcBound.Width<p[i].X) rcBound.Width=p[i].X;
				if(rcBound.Height<p[i].Y) rcBound.Height=p[i].Y;
			}

			// drawing gradation
			if((style&0x3F00)>>8!=0 || (style&0x7C000)>>14!=0)
			{
				// gradation, tile drawing
				// make zoom factor
				int div = m_cxDpi*m_nZoom*96/m_nPageZoom/100/75;
				if(div==0) div=1;

				// make pattern and prepare brush
				int nIndex;
				string strResName="";
				bool bSrc = false;
				// gradation
				if(((style&0x3f00)>>8)!=0)
				{
					bSrc = false;
					nIndex = (int)((style&0x3F00)>>8)-1;
					switch(nIndex)
					{
						case(0): strResName="line01"; break;
						case(1): strResName="line07"; break;
						case(2): strResName="line13"; break;
						case(3): strResName="line19"; break;
						case(4): strResName="line25"; break;
						case(5): strResName="line31"; break;
						case(6): strResName="line37"; break;
						case(7): strResName="line43"; break;
						case(8): strResName="line02"; break;
						case(9): strResName="line08"; break;
						case(10): strResName="line14"; break;
						case(11): strResName="line20"; break;
						case(12): strResName="line26"; break;
						case(13): strResName="line32"; break;
						case(14): strResName="line38"; break;
						case(15): strResName="line44"; break;
						case(16): strResName="line03"; break;
						case(17): strResName="line09"; break;
						case(18): strResName="line15"; break;
						case(19): strResName="line21"; break;
						case(20): strResName="line27"; break;
						case(21): strResName="line33"; break;
						case(22): strResName="line39"; break;
						case(23): strResName="line45"; break;
						case(24): strResName="line04"; break;
						case(25): strResName="line10"; break;
						case(26): strResName="line16"; break;
						case(27): strResName="line22"; break;
						case(28): strResName="line28"; break;
						case(29): strResName="line34"; break;
						case(30): strResName="line40"; break;
						case(31): strResName="line46"; break;
						case(32): strResName="line05"; break;
						case(33): strResName="line11"; break;
						case(34): strResName="line17"; break;
						case(35): strResName="line23"; break;
						case(36): strResName="line29"; break;
						case(37): strResName="line35"; break;
						case(38): strResName="line41"; break;
						case(39): strResName="line47"; break;
						case(40): strResName="line06"; break;
						case(41): strResName="line12"; break;
						case(42): strResName="line18"; break;
						case(43): strResName="line24"; break;
						case(44): strResName="line30"; break;
						case(45): strResName="line36"; break;
						case(46): strResName="line42"; break;
						case(47): strResName="line48"; break;
						default:
							break;
					}
				}
					// texture
				else
				{
					bSrc = true;
					nIndex=(int)((style&0x7C000)>>14)-1;
					switch(nIndex)
					{
						case(0): strResName="texture01"; break;
						case(1): strResName="texture02"; break;
						case(2): strResName="texture03"; break;
						case(3): strResName="texture04"; break;
						case(4): strResName="texture05"; break;
						case(5): strResName="texture06"; break;
						case(6): strResName="texture07"; break;
						case(7): strResName="texture08"; break;
						case(8): strResName="texture09"; break;
						case(9): strResName="texture10"; break;
						case(10): strResName="texture11"; break;
						case(11): strResName="texture12"; break;
						case(12): strResName="texture13"; break;
						case(13): strResName="texture14"; break;
						case(14): strResName="texture15"; break;
						case(15): strResName="texture16"; break;
						case(16): strResName="texture17"; break;
						case(17): strResName="texture18"; break;
						case(18): strResName="texture19"; break;
						case(19): strResName="texture20"; break;
						case(20): strResName="texture21"; break;
						case(21): strResName="texture22"; break;
						case(22): strResName="texture23"; break;
						case(23): strResName="texture24"; break;
						default:
							break;
					}
				}

				// fill polygon
				if(m_bNoDraw == false && strResName.Length!=0)
				{
					m_Graphics.FillPolygon(CreatePattern(strResName, div, colFore, colBack, bSrc), p, FillMode.Winding);
				}
			}
				// full area filled with color
			else if((style&0x07)==0x04)
			{
				if(m_bNoDraw==false)
				{
					DrawGradation(rcBound, p, style, colFore, colBack);
				}
			}
				// draw line every 2dot
			else if((style&0x07)==5)
			{
				if(m_bNoDraw)
				{
					m_Graphics.DrawRectangle(new Pen(Color.White), rcBound.X, rcBound.Y, rcBound.Width-rcBound.X, rcBound.Height-rcBound.Y);
				}
				else
				{
					GraphicsPath path = new GraphicsPath();
					path.AddPolygon(pt);
					Region cliprestore = m_Graphics.Clip;
					Region newclip = new Region(path);
					newclip.Intersect(cliprestore);
					m_Graphics.SetClip(newclip, CombineMode.Replace);
					Rectangle rc = rcBound;
					Pen pen = new Pen(colFore);
					rc.Width-=rc.X;
					rc.Height-=rc.Y;
					for(i=0; i<Math.Max(rc.Width, rc.Height)*2; i+=2)
					{
						m_Graphics.DrawLine(pen, rc.X+i, rc.Y, rc.X, rc.Y+i);
					}
					m_Graphics.Clip = cliprestore;
				}
			}
		}

		/// <summary>
		/// create texture brush
		/// </summary>
		/// <param name="strBitmap"> bitmap to use</param>
		/// <param name="nZoom">zoom percentage</param>
		/// <param name="colfore"> color for foreground</param>
		/// <param name="colback"> color for background</param>
		/// <param name="bTexture"> create texture?</param>
		/// <returns> brush object created</returns>
		private TextureBrush CreatePattern(string strBitmap, int nZoom, Color colfore, Color colback, bool bTexture)
		{
			// get resource
			ResourceManager resManager = new ResourceManager(typeof(XlsReport));
			Bitmap bm = (Bitmap)resManager.GetObject(strBitmap);
			if(bTexture)
			{
				// texture
				return new TextureBrush(bm);
			}
			else
			{
				// pattern
				return CreateBrush(bm, nZoom, colfore, colback);
			}
		}

		/// <summary>
		/// create brush by zoom filtering of bitmap
		/// </summary>
		/// <param name="bm">bitmap</param>
		/// <param name="nZoom">zoom percentage</param>
		/// <param name="colfore"> color for foreground</param>
		/// <param name="colback"> color for background</param>
		/// <returns>brush created</returns>
		private TextureBrush CreateBrush(Bitmap bm, int nZoom, Color colfore, Color colback)
		{
			int cnCps = 0;

			// get color bit per number
			switch(bm.PixelFormat)
			{
					// 1bit/dot
				case(PixelFormat.Format1bppIndexed):
					cnCps = 2;
					break;
					// 8bit/dot
				case(PixelFormat.Format8bppIndexed):
					cnCps = 256;
					break;
					// 24bit/dot
				case(PixelFormat.Format24bppRgb):
					cnCps = 16*1024*1024;
					break;
			}

			// palette set when monochrome
			if(cnCps==2)
			{
				// get palette
				ColorPalette cp=bm.Palette;

				// set palette
				cp.Entries[0] = colfore;
				cp.Entries[1] = colback;

				// set palette
				bm.Palette = cp;
			}

			// make bitmap forcibly enlarged (4 times) and from there reduced to size of designated 
			// magnification, create new bitmap make shading processing unexecutable
			// make GDI+ automatically performed processing of multiple-value

			// bitmap size original size
			float fvsizeh = bm.Size.Height;
			float fvsizew = bm.Size.Width;

			// create constantly bitmap enlarged 4 times
			Bitmap bm2 = new Bitmap(bm);	// for copy
			Image img = new Bitmap((int)(fvsizew*4), (int)(fvsizeh*4));

			// display in bitmap enlarged
			Graphics g = Graphics.FromImage(img);
			TextureBrush tb = new TextureBrush(bm2);
			g.FillRectangle(tb, 0, 0, (int)(fvsizew*4), (int)(fvsizeh*4));
			g.Dispose();
			tb.Dispose();
			bm2.Dispose();

			// copy the tiled bitmap
			bm2 = new Bitmap(img, (int)(fvsizew*4), (int)(fvsizeh*4));
			img.Dispose();

			// next, do zoom in consideration of zooming factor
			float fvzoomh = fvsizeh * nZoom;
			float fvzoomw = fvsizew * nZoom;
			Image imgz = new Bitmap((int)fvzoomw, (int)fvzoomh);
			Graphics gz = Graphics.FromImage(imgz);

			// first, clear all in background
			gz.Clear(colfore);

			// set interpolate mode
			gz.InterpolationMode = InterpolationMode.NearestNeighbor;

			// drawing
			gz.DrawImage(bm2, new RectangleF(0, 0, fvzoomw, fvzoomh),
				new RectangleF(4, 4, fvsizew, fvsizeh), GraphicsUnit.Pixel);
			gz.Dispose();
			bm2.Dispose();

			// create new bitmap from here
			Bitmap bm3 = new Bitmap(imgz, (int)fvzoomw, (int)fvzoomh);
			imgz.Dispose();
			return new TextureBrush(bm3);
		}

		/// <summary>
		/// control one pattern of object of \drawing
		/// </summary>
		/// <param name="br">brush used</param>
		/// <param name="rc">area to use</param>
		private void DrawPattern(Brush br, RectangleF rc)
		{
			m_Graphics.FillRectangle(br, rc.X, rc.Y, rc.Width-rc.X, rc.Height-rc.Y);
		}

		/// <summary>
		/// drawing gradation
		/// </summary>
		/// <param name="rc"> enclosing rectangle</param>
		/// <param name="pt">polygon forms gradation</param>
		/// <param name="style">  style</param>
		/// <param name="col1"> color for foreground</param>
		/// <param name="col2"> color for background</param>
		private void DrawGradation(Rectangle rc, Point[] pt, uint style, Color col1, Color col2)
		{
			XlsGradation gradat=new XlsGradation();
			gradat.SetType((int)style);
			int i;
			int swColor1;
			int swColor2;

			switch(style&0x18)
			{
				// for half gradation
				case(0x08):
				case(0x10):
					// make color scheme half tone of col1 and col2
					int nRed1 = col1.R;
					int nGreen1 = col1.G;
					int nBlue1 = col1.B;

					// for half tone
					if((style&0x18)==0x08)
					{
						// make lower part of color scheme 
						if(col2.ToArgb()<500)
						{
							col2=Color.FromArgb(nRed1*col2.ToArgb()/500, nGreen1*col2.ToArgb()/500, nBlue1*col2.ToArgb()/500);
						}
						else
						{
							col2=Color.FromArgb(nRed1+(255-nRed1)*(col2.ToArgb()-500)/500, 
								nGreen1+(255-nGreen1)*(col2.ToArgb()-500)/500, 
								nBlue1+(255-nBlue1)*(col2.ToArgb()-500)/500) ;

						}
					}

					// make 6 color scheme
					int nRed2 = col2.R;
					int nGreen2 = col2.G;
					int nBlue2 = col2.B;

					// color1
					gradat.Add(0, col1);

					// color2
					swColor2 = 10;
					swColor1 = 90;
					i = (nRed2*swColor2/100)+(nRed1*swColor1/100);
					if(i>Math.Max(nRed1, nRed2))
						i = Math.Max(nRed1, nRed2);
					int j = (nGreen2*swColor2/100)+(nGreen1*swColor1/100);
					if(j>Math.Max(nGreen1, nGreen2))
						j = Math.Max(nGreen1, nGreen2);
					int k = (nBlue2*swColor2/100)+(nBlue1*swColor1/100);
					if(k>Math.Max(nBlue1, nBlue2))
						k = Math.Max(nBlue1, nBlue2);
					gradat.Add(20, Color.FromArgb(i,j,k));

					// color3
					swColor2 = 40;
					swColor1 = 70;
					i = (nRed2*swColor2/100)+(nRed1*swColor1/100);
					if(i>Math.Max(nRed1, nRed2))
						i = Math.Max(nRed1, nRed2);
					j = (nGreen2*swColor2/100)+(nGreen1*swColor1/100);
					if(j>Math.Max(nGreen1, nGreen2))
						j = Math.Max(nGreen1, nGreen2);
					k = (nBlue2*swColor2/100)+(nBlue1*swColor1/100);
					if(k>Math.Max(nBlue1, nBlue2))
						k = Math.Max(nBlue1, nBlue2);
					gradat.Add(40, Color.FromArgb(i,j,k));

					// color4
					swColor2 = 70;
					swColor1 = 40;
					i = (nRed2*swColor2/100)+(nRed1*swColor1/100);
					if(i>Math.Max(nRed1, nRed2))
						i = Math.Max(nRed1, nRed2);
					j = (nGreen2*swColor2/100)+(nGreen1*swColor1/100);
					if(j>Math.Max(nGreen1, nGreen2))
						j = Math.Max(nGreen1, nGreen2);
					k = (nBlue2*swColor2/100)+(nBlue1*swColor1/100);
					if(k>Math.Max(nBlue1, nBlue2))
						k = Math.Max(nBlue1, nBlue2);
					gradat.Add(60, Color.FromArgb(i,j,k));

					// color5
					swColor2 = 90;
					swColor1 = 10;
					i = (nRed2*swColor2/100)+(nRed1*swColor1/100);
					if(i>Math.Max(nRed1, nRed2))
						i = Math.Max(nRed1, nRed2);
					j = (nGreen2*swColor2/100)+(nGreen1*swColor1/100);
					if(j>Math.Max(nGreen1, nGreen2))
						j = Math.Max(nGreen1, nGreen2);
					k = (nBlue2*swColor2/100)+(nBlue1*swColor1/100);
					if(k>Math.Max(nBlue1, nBlue2))
						k = Math.Max(nBlue1, nBlue2);
					gradat.Add(80, Color.FromArgb(i,j,k));

					// color6
					gradat.Add(100, col2);

					break;
				// for full gradation
				case(0x18):
					switch(col2.ToArgb())
					{
						// set color scheme for various gradation

						// after glow
						case((int)xlGradationType.agdAfterGlow):
							gradat.Add(0, Color.FromArgb(0x03, 0x00, 0x82));
							gradat.Add(20, Color.FromArgb(0x45, 0x00, 0x8A));
							gradat.Add(40, Color.FromArgb(0x7F, 0x00, 0x82));
							gradat.Add(60, Color.FromArgb(0xAE, 0x00, 0x6B));
							gradat.Add(80, Color.FromArgb(0xE4, 0x00, 0x26));
							gradat.Add(100, Color.FromArgb(0xFF, 0x7F, 0x00));
							break;
							// sunset
						case((int)xlGradationType.agdSunset):
							gradat.Add(0, Color.FromArgb(0x00, 0x00, 0x03));
							gradat.Add(20, Color.FromArgb(0x01, 0x00, 0x40));
							gradat.Add(40, Color.FromArgb(0x2A, 0x00, 0x40));
							gradat.Add(60, Color.FromArgb(0x61, 0x00, 0x40));
							gradat.Add(80, Color.FromArgb(0xB4, 0x2B, 0x27));
							gradat.Add(100, Color.FromArgb(0xFE, 0xBC, 0x00));
							break;
							// darkness
						case((int)xlGradationType.agdDarkness):
							gradat.Add(0, Color.FromArgb(0x00, 0x00, 0x02));
							gradat.Add(20, Color.FromArgb(0x05, 0x09, 0x46));
							gradat.Add(40, Color.FromArgb(0x0A, 0x12, 0x8C));
							gradat.Add(60, Color.FromArgb(0x13, 0x18, 0xB4));
							gradat.Add(80, Color.FromArgb(0x4A, 0x0E, 0xCE));
							gradat.Add(100, Color.FromArgb(0x8B, 0x3C, 0x91));
							break;
							// cockcrow
						case((int)xlGradationType.agdCockcrow):
							gradat.Add(0, Color.FromArgb(0x5E, 0x9E, 0xFF));
							gradat.Add(20, Color.FromArgb(0x72, 0xB0, 0xFF));
							gradat.Add(40, Color.FromArgb(0x86, 0xC2, 0xFE));
							gradat.Add(60, Color.FromArgb(0xB0, 0xCF, 0xF1));
							gradat.Add(80, Color.FromArgb(0xD8, 0xDD, 0xF0));
							gradat.Add(100, Color.FromArgb(0xFE, 0xFE, 0xF9));
							break;
							// horizon
						case((int)xlGradationType.agdHorizon):
							gradat.Add(0, Color.FromArgb(210, 227, 239));
							gradat.Add(7, Color.FromArgb(138, 172, 199));
							gradat.Add(14, Color.FromArgb(118, 143, 185));
							gradat.Add(20, Color.FromArgb(129, 164, 193));
							gradat.Add(40, Color.FromArgb(208, 222, 232));
							gradat.Add(54, Color.FromArgb(240, 233, 232));
							gradat.Add(56, Color.FromArgb(162, 110, 108));
							gradat.Add(58, Color.FromArgb(129, 48, 45));
							gradat.Add(70, Color.FromArgb(193, 86, 81));
							gradat.Add(80, Color.FromArgb(210, 140, 135));
							gradat.Add(94, Color.FromArgb(234, 215, 209));
							gradat.Add(100, Color.FromArgb(87, 40, 30));
							break;
							// desert
						case((int)xlGradationType.agdDesert):
							gradat.Add(0, Color.FromArgb(251, 159, 198));
							gradat.Add(10, Color.FromArgb(250, 167, 141));
							gradat.Add(20, Color.FromArgb(248, 175, 74));
							gradat.Add(40, Color.FromArgb(250, 201, 151));
							gradat.Add(62, Color.FromArgb(253, 230, 241));
							gradat.Add(63, Color.FromArgb(252, 194, 221));
							gradat.Add(66, Color.FromArgb(242, 72, 148));
							gradat.Add(67, Color.FromArgb(196, 8, 73));
							gradat.Add(75, Color.FromArgb(188, 35, 103));
							gradat.Add(80, Color.FromArgb(181, 57, 128));
							gradat.Add(90, Color.FromArgb(217, 124, 100));
							gradat.Add(100, Color.FromArgb(247, 175, 73));
							break;
							// sea
						case((int)xlGradationType.agdSea):
							gradat.Add(0, Color.FromArgb(3, 212, 168));
							gradat.Add(20, Color.FromArgb(27, 213, 214));
							gradat.Add(40, Color.FromArgb(22, 190, 225));
							gradat.Add(60, Color.FromArgb(9, 158, 228));
							gradat.Add(80, Color.FromArgb(0, 124, 220));
							gradat.Add(100, Color.FromArgb(0, 92, 191));
							break;
							// lull
						case((int)xlGradationType.agdLull):
							gradat.Add(0, Color.FromArgb(201, 204, 255));
							gradat.Add(17, Color.FromArgb(153, 204, 255));
							gradat.Add(27, Color.FromArgb(153, 102, 255));
							gradat.Add(50, Color.FromArgb(184, 133, 255));
							gradat.Add(60, Color.FromArgb(203, 152, 255));
							gradat.Add(80, Color.FromArgb(155, 201, 255));
							gradat.Add(100, Color.FromArgb(203, 204, 255));
							break;
							// blaze
						case((int)xlGradationType.agdBlaze):
							gradat.Add(0, Color.FromArgb(255, 241, 0));
							gradat.Add(20, Color.FromArgb(255, 186, 0));
							gradat.Add(40, Color.FromArgb(255, 132, 0));
							gradat.Add(60, Color.FromArgb(255, 48, 0));
							gradat.Add(70, Color.FromArgb(247, 3, 0));
							gradat.Add(80, Color.FromArgb(190, 4, 2));
							gradat.Add(100, Color.FromArgb(78, 7, 7));
							break;
							// fog
						case((int)xlGradationType.agdFog):
							gradat.Add(0, Color.FromArgb(132, 136, 196));
							gradat.Add(20, Color.FromArgb(151, 156, 210));
							gradat.Add(40, Color.FromArgb(171, 178, 225));
							gradat.Add(60, Color.FromArgb(190, 198, 238));
							gradat.Add(80, Color.FromArgb(208, 218, 252));
							gradat.Add(90, Color.FromArgb(183, 198, 205));
							gradat.Add(100, Color.FromArgb(151, 172, 150));
							break;
							// moss
						case((int)xlGradationType.agdMoss):
							gradat.Add(0, Color.FromArgb(219, 233, 204));
							gradat.Add(20, Color.FromArgb(194, 213, 166));
							gradat.Add(40, Color.FromArgb(168, 193, 128));
							gradat.Add(60, Color.FromArgb(128, 168, 91));
							gradat.Add(80, Color.FromArgb(72, 136, 53));
							gradat.Add(100, Color.FromArgb(21, 107, 19));
							break;
							// peacock
						case((int)xlGradationType.agdPeacock):
							gradat.Add(0, Color.FromArgb(48, 155, 252));
							gradat.Add(10, Color.FromArgb(15, 188, 219));
							gradat.Add(16, Color.FromArgb(2, 203, 204));
							gradat.Add(30, Color.FromArgb(77, 178, 229));
							gradat.Add(40, Color.FromArgb(120, 163, 244));
							gradat.Add(47, Color.FromArgb(151, 152, 253));
							gradat.Add(56, Color.FromArgb(79, 118, 180));
							gradat.Add(60, Color.FromArgb(46, 103, 146));
							gradat.Add(70, Color.FromArgb(50, 51, 204));
							gradat.Add(80, Color.FromArgb(16, 111, 253));
							gradat.Add(90, Color.FromArgb(6, 105, 192));
							gradat.Add(100, Color.FromArgb(0, 102, 153));
							break;
							// wheat
						case((int)xlGradationType.agdWheat):
							gradat.Add(0, Color.FromArgb(251, 233, 200));
							gradat.Add(18, Color.FromArgb(253, 230, 239));
							gradat.Add(33, Color.FromArgb(250, 203, 142));
							gradat.Add(50, Color.FromArgb(250, 181, 125));
							gradat.Add(60, Color.FromArgb(250, 169, 125));
							gradat.Add(80, Color.FromArgb(251, 208, 153));
							gradat.Add(100, Color.FromArgb(253, 230, 241));
							break;
							// chamois
						case((int)xlGradationType.agdChamois):
							gradat.Add(0, Color.FromArgb(253, 238, 209));
							gradat.Add(40, Color.FromArgb(246, 236, 211));
							gradat.Add(60, Color.FromArgb(240, 235, 212));
							gradat.Add(100, Color.FromArgb(213, 201, 167));
							break;
							// mahogany
						case((int)xlGradationType.agdMahogany):
							gradat.Add(0, Color.FromArgb(213, 176, 155));
							gradat.Add(20, Color.FromArgb(212, 164, 123));
							gradat.Add(40, Color.FromArgb(199, 138, 90));
							gradat.Add(60, Color.FromArgb(176, 102, 56));
							gradat.Add(80, Color.FromArgb(143, 72, 32));
							gradat.Add(100, Color.FromArgb(102, 48, 18));
							break;
							// rainbow
						case((int)xlGradationType.agdRainbow):
							gradat.Add(0, Color.FromArgb(162, 3, 173));
							gradat.Add(10, Color.FromArgb(84, 14, 212));
							gradat.Add(22, Color.FromArgb(9, 35, 234));
							gradat.Add(25, Color.FromArgb(13, 62, 193));
							gradat.Add(40, Color.FromArgb(102, 179, 47));
							gradat.Add(52, Color.FromArgb(254, 251, 0));
							gradat.Add(60, Color.FromArgb(247, 173, 9));
							gradat.Add(70, Color.FromArgb(238, 71, 21));
							gradat.Add(80, Color.FromArgb(234, 41, 64));
							gradat.Add(90, Color.FromArgb(228, 21, 105));
							gradat.Add(100, Color.FromArgb(166, 3, 170));
							break;
							// rainbow2
						case((int)xlGradationType.agdRainbow2):
							gradat.Add(0, Color.FromArgb(255, 52, 149));
							gradat.Add(20, Color.FromArgb(255, 92, 69));
							gradat.Add(40, Color.FromArgb(255, 195, 19));
							gradat.Add(50, Color.FromArgb(249, 253, 3));
							gradat.Add(60, Color.FromArgb(147, 217, 60));
							gradat.Add(80, Color.FromArgb(12, 151, 169));
							gradat.Add(100, Color.FromArgb(50, 102, 254));
							break;
							// gold
						case((int)xlGradationType.agdGold):
							gradat.Add(0, Color.FromArgb(230, 219, 169));
							gradat.Add(10, Color.FromArgb(230, 215, 141));
							gradat.Add(20, Color.FromArgb(214, 194, 107));
							gradat.Add(30, Color.FromArgb(199, 172, 77));
							gradat.Add(40, Color.FromArgb(221, 202, 120));
							gradat.Add(45, Color.FromArgb(229, 214, 137));
							gradat.Add(50, Color.FromArgb(225, 208, 128));
							gradat.Add(60, Color.FromArgb(216, 196, 110));
							gradat.Add(70, Color.FromArgb(206, 192, 91));
							gradat.Add(80, Color.FromArgb(202, 177, 86));
							gradat.Add(90, Color.FromArgb(215, 197, 126));
							gradat.Add(100, Color.FromArgb(229, 218, 168));
							break;
							// gold2
						case((int)xlGradationType.agdGold2):
							gradat.Add(0, Color.FromArgb(248, 224, 168));
							gradat.Add(20, Color.FromArgb(189, 147, 43));
							gradat.Add(40, Color.FromArgb(217, 184, 103));
							gradat.Add(64, Color.FromArgb(244, 218, 159));
							gradat.Add(68, Color.FromArgb(161, 120, 32));
							gradat.Add(70, Color.FromArgb(133, 97, 26));
							gradat.Add(80, Color.FromArgb(158, 132, 67));
							gradat.Add(100, Color.FromArgb(248, 225, 181));
							break;
							// bronze
						case((int)xlGradationType.agdBronze):
							gradat.Add(0, Color.FromArgb(132, 87, 0));
							gradat.Add(14, Color.FromArgb(254, 167, 0));
							gradat.Add(28, Color.FromArgb(132, 87, 0));
							gradat.Add(42, Color.FromArgb(254, 167, 0));
							gradat.Add(56, Color.FromArgb(132, 87, 0));
							gradat.Add(70, Color.FromArgb(254, 167, 0));
							gradat.Add(84, Color.FromArgb(132, 87, 0));
							gradat.Add(100, Color.FromArgb(254, 167, 0));
							break;
							// chrome
						case((int)xlGradationType.agdChrome):
							gradat.Add(0, Color.FromArgb(255, 255, 255));
							gradat.Add(16, Color.FromArgb(32, 32, 32));
							gradat.Add(18, Color.FromArgb(254, 254, 254));
							gradat.Add(42, Color.FromArgb(100, 100, 100));
							gradat.Add(65, Color.FromArgb(201, 201, 201));
							gradat.Add(76, Color.FromArgb(32, 32, 32));
							gradat.Add(80, Color.FromArgb(255, 255, 255));
							gradat.Add(100, Color.FromArgb(131, 131, 131));
							break;
							// chrome2
						case((int)xlGradationType.agdChrome2):
							gradat.Add(0, Color.FromArgb(200, 200, 200));
							gradat.Add(20, Color.FromArgb(95, 95, 95));
							gradat.Add(40, Color.FromArgb(171, 171, 171));
							gradat.Add(64, Color.FromArgb(241, 241, 241));
							gradat.Add(69, Color.FromArgb(111, 111, 111));
							gradat.Add(71, Color.FromArgb(42, 42, 42));
							gradat.Add(80, Color.FromArgb(112, 112, 112));
							gradat.Add(100, Color.FromArgb(233, 233, 233));
							break;
							// silver
						case((int)xlGradationType.agdSilver):
							gradat.Add(0, Color.FromArgb(252, 252, 252));
							gradat.Add(32, Color.FromArgb(125, 132, 150));
							gradat.Add(47, Color.FromArgb(229, 229, 229));
							gradat.Add(85, Color.FromArgb(126, 133, 150));
							gradat.Add(100, Color.FromArgb(224, 224, 224));
							break;
							// sapphire
						case((int)xlGradationType.agdSapphire):
							gradat.Add(0, Color.FromArgb(0, 1, 132));
							gradat.Add(14, Color.FromArgb(0, 70, 253));
							gradat.Add(28, Color.FromArgb(0, 1, 132));
							gradat.Add(42, Color.FromArgb(0, 70, 253));
							gradat.Add(56, Color.FromArgb(0, 1, 132));
							gradat.Add(70, Color.FromArgb(0, 70, 253));
							gradat.Add(84, Color.FromArgb(0, 1, 132));
							gradat.Add(100, Color.FromArgb(0, 70, 253));
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}
			// drawing gradation
			gradat.Draw(this, rc, pt);
		}

		#endregion
		#region favorite functions of link
		/// <summary>
		/// draw 2 color colored 2 color gradation
		/// </summary>
		/// <param name="rc"></param>
		/// <param name="pto"></param>
		/// <param name="type"></param>
		/// <param name="per1"></param>
		/// <param name="per2"></param>
		/// <param name="col1"></param>
		/// <param name="col2"></param>
		public void DrawGradation2(Rectangle rc, Point[] pto, uint type,
			int per1, int per2, Color col1, Color col2)
		{
			int d;
			// update buffer
			// change high accuracy, drawing horizontal vertical
			int g;
			d= Math.Min(rc.Width-rc.X, rc.Height-rc.Y)*(per2-per1)/100;
			if(d==0) d=1;

			int c1r = col1.R;
			int c1g = col1.G;
			int c1b = col1.B;
			int c2r = col2.R;
			int c2g = col2.G;
			int c2b = col2.B;

			// clipping area
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(pto);
			Region cliprestore = m_Graphics.Clip;
			Region newclip = new Region(path);
			newclip.Intersect(cliprestore);
			m_Graphics.SetClip(newclip, CombineMode.Replace);

			if(type==3 || type==4)
			{
				per1*=2;
				per2*=2;
			}
			if(type==9)
			{
				per1/=2;
				per2/=2;
			}

			int width = rc.Width-rc.X;
			int height = rc.Height-rc.Y;
			int left = width*per1/100;
			int hrest = width*per2/100-left;
			int top = height*per1/100;
			int vrest = height*per2/100-top;
			int qu = vrest/d;
			if(qu<1) qu=1;

			Rectangle rc1;
			Rectangle rc2;
			SolidBrush sb;
			Point[] pt;
			Color col;

			switch(type)
			{
				case(1):
				{
					for(g=0; g<vrest; g+=qu)
					{
						sb=new SolidBrush(Color.FromArgb(c1r+(c2r-c1r)*g/vrest, c1g+(c2g-c1g)*g/vrest, c1b+(c2b-c1b)*g/vrest));
						rc1 = new Rectangle(rc.X, rc.Y+top+g, rc.Width, rc.Y+top+g+qu);
						m_Graphics.FillRectangle(sb, rc1.X, rc1.Y, rc1.Width-rc1.X, rc1.Height-rc1.Y);
					}
					break;
				}
				case(2):
				{
					for(g=0; g<hrest; g+=qu)
					{
						sb=new SolidBrush(Color.FromArgb(c1r+(c2r-c1r)*g/hrest, c1g+(c2g-c1g)*g/hrest, c1b+(c2b-c1b)*g/hrest));
						rc1 = new Rectangle(rc.X+left+g, rc.Y, rc.X+left+g+qu, rc.Height);
						m_Graphics.FillRectangle(sb, rc1.X, rc1.Y, rc1.Width-rc1.X, rc1.Height-rc1.Y);
					}
					break;
				}
				case(3):
				{
					for(g=0; g<vrest; g+=qu)
					{
						pt = new Point[4];
						pt[0].X=rc.X; pt[0].Y=rc.Y+top+g;
						pt[1].X=rc.X+left+hrest*g/vrest; pt[1].Y=rc.Y;
						pt[2].X=rc.X+left+hrest*(g+qu)/vrest; pt[2].Y=rc.Y;
						pt[3].X=rc.X; pt[3].Y=rc.Y+top+g+qu;
						col=Color.FromArgb(c1r+(c2r-c1r)*g/vrest, c1g+(c2g-c1g)*g/vrest, c1b+(c2b-c1b)*g/vrest);
						m_Graphics.DrawPolygon(new Pen(col), pt);
						m_Graphics.FillPolygon(new SolidBrush(col), pt);
					}
					break;
				}
				case(4):
				{
					for(g=0; g<vrest; g+=qu)
					{
						pt = new Point[4];
						pt[0].X=rc.Width; pt[0].Y=rc.Y+top+g;
						pt[1].X=rc.Width-(left+hrest*g/vrest); pt[1].Y=rc.Y;
						pt[2].X=rc.Width-(left+hrest*(g+qu)/vrest); pt[2].Y=rc.Y;
						pt[3].X=rc.Width; pt[3].Y=rc.Y+top+g+qu;
						col=Color.FromArgb(c1r+(c2r-c1r)*g/vrest, c1g+(c2g-c1g)*g/vrest, c1b+(c2b-c1b)*g/vrest);
						m_Graphics.DrawPolygon(new Pen(col), pt);
						m_Graphics.FillPolygon(new SolidBrush(col), pt);
					}
					break;
				}
				case(5):
				{
					for(g=0; g<vrest; g+=qu)
					{
						sb=new SolidBrush(Color.FromArgb(c1r+(c2r-c1r)*g/vrest, c1g+(c2g-c1g)*g/vrest, c1b+(c2b-c1b)*g/vrest));
						rc1 = new Rectangle(rc.X, rc.Y+top+g, rc.X+left+hrest*g/vrest, rc.Y+top+g+qu);
						m_Graphics.FillRectangle(sb, rc1.X, rc1.Y, rc1.Width-rc1.X, rc1.Height-rc1.Y);
						rc2 = new Rectangle(rc.X+left+hrest*g/vrest, rc.Y, rc.X+left+hrest*(g+qu)/vrest, rc.Y+top+g+qu);
						m_Graphics.FillRectangle(sb, rc2.X, rc2.Y, rc2.Width-rc2.X, rc2.Height-rc2.Y);
					}
					break;
				}
				case(6):
				{
					for(g=0; g<vrest; g+=qu)
					{
						sb=new SolidBrush(Color.FromArgb(c1r+(c2r-c1r)*g/vrest, c1g+(c2g-c1g)*g/vrest, c1b+(c2b-c1b)*g/vrest));
						rc1 = new Rectangle(rc.Width-(left+hrest*(g+qu)/vrest), rc.Y, rc.Width-(left+hrest*g/vrest), rc.Y+top+g);
						m_Graphics.FillRectangle(sb, rc1.X, rc1.Y, rc1.Width-rc1.X, rc1.Height-rc1.Y);
						rc2 = new Rectangle(rc.Width-(left+hrest*(g+qu)/vrest), rc.Y+top+g, rc.Width, rc.Y+top+g+qu);
						m_Graphics.FillRectangle(sb, rc2.X, rc2.Y, rc2.Width-rc2.X, rc2.Height-rc2.Y);
					}
					break;
				}
				case(7):
				{
					for(g=0; g<vrest; g+=qu)
					{
						sb=new SolidBrush(Color.FromArgb(c1r+(c2r-c1r)*g/vrest, c1g+(c2g-c1g)*g/vrest, c1b+(c2b-c1b)*g/vrest));
						rc1 = new Rectangle(rc.Width-(left+hrest*(g+qu)/vrest), rc.Height-(top+g), rc.Width-(left+hrest*g/vrest), rc.Height);
						m_Graphics.FillRectangle(sb, rc1.X, rc1.Y, rc1.Width-rc1.X, rc1.Height-rc1.Y);
						rc2 = new Rectangle(rc.Width-(left+hrest*(g+qu)/vrest), rc.Height-(top+g+qu), rc.Width, rc.Height-(top+g));
						m_Graphics.FillRectangle(sb, rc2.X, rc2.Y, rc2.Width-rc2.X, rc2.Height-rc2.Y);
					}
					break;
				}
				case(8):
				{
					for(g=0; g<vrest; g+=qu)
					{
						sb=new SolidBrush(Color.FromArgb(c1r+(c2r-c1r)*g/vrest, c1g+(c2g-c1g)*g/vrest, c1b+(c2b-c1b)*g/vrest));
						rc1 = new Rectangle(rc.X, rc.Height-(top+g+qu), rc.X+(left+hrest*(g+qu)/vrest), rc.Height-(top+g));
						m_Graphics.FillRectangle(sb, rc1.X, rc1.Y, rc1.Width-rc1.X, rc1.Height-rc1.Y);
						rc2 = new Rectangle(rc.X+(left+hrest*g/vrest), rc.Height-(top+g), rc.X+(left+hrest*(g+qu)/vrest), rc.Height);
						m_Graphics.FillRectangle(sb, rc2.X, rc2.Y, rc2.Width-rc2.X, rc2.Height-rc2.Y);
					}
					break;
				}
				case(9):
				{
					if(vrest>hrest)
					{
						for(g=0; g<vrest; g+=qu)
						{
							sb=new SolidBrush(Color.FromArgb(c1r+(c2r-c1r)*g/vrest, c1g+(c2g-c1g)*g/vrest, c1b+(c2b-c1b)*g/vrest));
							rc1 = new Rectangle(rc.X+(left+hrest*g/vrest), rc.Y+(top+g), rc.Width-(left+hrest*g/vrest), rc.Height-(top+g));
							m_Graphics.FillRectangle(sb, rc1.X, rc1.Y, rc1.Width-rc1.X, rc1.Height-rc1.Y);
						}
					}
					else
					{
						qu = hrest/d;
						if(qu<1) qu=1;

						for(g=0; g<hrest; g+=qu)
						{
							sb=new SolidBrush(Color.FromArgb(c1r+(c2r-c1r)*g/hrest, c1g+(c2g-c1g)*g/hrest, c1b+(c2b-c1b)*g/hrest));
							rc1 = new Rectangle(rc.X+(left+g), rc.Y+(top+vrest*g/hrest), rc.Width-(left+g), rc.Height-(top+vrest*g/hrest));
							m_Graphics.FillRectangle(sb, rc1.X, rc1.Y, rc1.Width-rc1.X, rc1.Height-rc1.Y);
						}
					}
					break;
				}
			}
			m_Graphics.SetClip(cliprestore, CombineMode.Replace);
		}

		/// <summary>
		/// Get RGB from palette
		/// </summary>
		/// <param name="shIndex">index to palette</param>
		/// <returns>color in palette</returns>
		internal Color GetPalette(short shIndex)
		{
			// if index is white, return white
			if(shIndex == 65)
			{
				return Color.White;
			}

			// out of range
			else if(shIndex < 0 || shIndex>=64)
				return Color.Black;

			// for version
			if(m_nVersion == xlVersion.ver95)
			{
				// for ver 95
				return Pal95[shIndex];
			}
			else
			{
				// for ver 97
				return Pal97[shIndex];
			}
		}

		/// <summary>
		/// translate color polygon
		/// </summary>
		/// <param name="xoff">horizontal offset</param>
		/// <param name="yoff">vertical offset</param>
		/// <param name="angle">rotation angle (0..360')</param>
		/// <param name="pt">polygon to be translated</param>
		/// <param name="cnt"> count of points</param>
		internal void PolyOffset(int xoff, int yoff, int angle, Point[] pt, int cnt)
		{
			int i;
			double dblAngle;
			double dblAll = angle*2*m_dblPai/360;

			for(i=0; i<cnt; i++)
			{
				// if rotation angle is zero, only parallel move is considered
				if(angle!=0)
				{
					dblAngle=(pt[i].Y<0)? -1e10 : 1e10;
					if(pt[i].X!=0)
					{
						dblAngle = (double)pt[i].Y/(double)(pt[i].X);
					}
					dblAngle = Math.Atan(dblAngle)+dblAll+((pt[i].X<0)? m_dblPai : 0);
					double dblDist = Math.Sqrt((double)(pt[i].X*pt[i].X+pt[i].Y*pt[i].Y));
					pt[i].X = (int)(Math.Cos(dblAngle)*dblDist);
					pt[i].Y = (int)(Math.Sin(dblAngle)*dblDist);
				}

				// parallel move
				pt[i].X += xoff;
				pt[i].Y += yoff;
			}
		}

		/// <summary>
		/// get polygon for drawing line
		/// </summary>
		/// <param name="pt">basic polygon</param>
		/// <param name="cnt">  count of point in basic polygon</param>
		/// <param name="flg"> </param>
		/// <param name="off">offset</param>
		/// <param name="edge"> </param>
		/// <returns> polygon</returns>
		internal Point[] MakePolyPoint(Point[] pt, ref int cnt, bool flg, int off, bool edge)
		{
			Point[] p;
			if(off==0)
			{
				p = new Point[cnt];
				for(int i=0; i<cnt; i++)
				{
					p[i] = pt[i];
				}
				return p;
			}

			p = new Point[cnt*2];

			// calculate angle
			double q = 180*m_dblPai/360;
			double qq = 0;
			double re = 0;
			bool br = false;    // if true, <q, otherwise >q
			bool bOneLine = false; // if true,l -> 1 line
			int j=0;

			// corner
			Point[] pPoint = new Point[3];
			for(int i=-1; i<cnt-1; i++,j++)
			{
				bOneLine = false;
				// ready 3 point
				if(i<0)
				{
					// for the first
					if(pt[0].X==pt[cnt-1].X && pt[0].Y==pt[cnt-1].Y)
					{
						// for closed line
						pPoint[0].X = pt[(cnt-2)].X; pPoint[0].Y = pt[(cnt-2)].Y;
						pPoint[1].X = pt[0].X; pPoint[1].Y = pt[0].Y;
						pPoint[2].X = pt[1].X; pPoint[2].Y = pt[1].Y;
					}
					else
					{
						// for just start
						re = GetRadian(pt, 0);
						qq = q;
						bOneLine = true;
					}
				}
				else if(i<cnt-2)
				{
					// for middle
					pPoint[0].X = pt[i].X; pPoint[0].Y = pt[i].Y;
					pPoint[1].X = pt[i+1].X; pPoint[1].Y = pt[i+1].Y;
					pPoint[2].X = pt[i+2].X; pPoint[2].Y = pt[i+2].Y;
				}
				else
				{
					// for the last
					if(pt[0].X==pt[cnt-1].X && pt[0].Y==pt[cnt-1].Y)
					{
						// for closed line
						pPoint[0].X = pt[(cnt-2)].X; pPoint[0].Y = pt[(cnt-2)].Y;
						pPoint[1].X = pt[cnt-1].X; pPoint[1].Y = pt[cnt-1].Y;
						pPoint[2].X = pt[1].X; pPoint[2].Y = pt[1].Y;
					}
					else
					{
						// for just end
						re = GetRadian(pt, i);
						qq = q;
						bOneLine = true;
					}
				}

				// ready 2line angle corner
				if(!bOneLine)
				{
					qq = GetRadian(pPoint, 0);
					re = GetRadian(pPoint, 1);

					if(qq>q*2)
					{
						// for concave
						if(re<=qq && re>=qq-q*2)
						{
							qq = q*2+re-qq;
							br = true;
						}
						else
						{
							qq = ((re>qq)? qq+q*2 : qq-q*2)-re;
							br = false;
						}
					}
					else
					{
						// for convex
						if(re>=qq && re<=qq+q*2)
						{
							qq = q*2-re+qq;
							br = false;
						}
						else
						{
							qq = ((re<qq)? (re+q*4) : re)-q*2-qq;
							br = true;
						}
					}

					// 1/2 angle of corner
					qq/=2;
				}

				double s = qq==0? 0 : Math.Abs(off/Math.Sin(qq))+0.5;
				double w = re+((flg)? (br)? q*2-qq : qq : (br)? -qq : q*2+qq);

				if(!edge && s>(off*6))
				{
					// insert joint
					if(flg && br!=false || (!flg && !br))
					{
						if(flg) w = q;
						else w = -q;
						int ss = off;

						// original point
						qq = GetRadian(pt, i);
						p[j].X = (int)(Math.Cos(qq)*ss+Math.Cos(qq+w)*off)+pt[i+1].X;
						p[j].Y = (int)(Math.Sin(qq)*ss+Math.Sin(qq+w)*off)+pt[i+1].Y;
						j++;

						// original point + line
						qq = GetRadian(pt, i+1);
						p[j].X = (int)(Math.Cos(qq+q*2)*ss+Math.Cos(qq+w)*off)+pt[i+1].X;
						p[j].Y = (int)(Math.Sin(qq+q*2)*ss+Math.Sin(qq+w)*off)+pt[i+1].Y;
					}
					else
					{
						p[j].X = (int)(Math.Cos(w)*s)+pt[i+1].X;
						p[j].Y = (int)(Math.Sin(w)*s)+pt[i+1].Y;
					}
				}
				else
				{
					p[j].X = (int)(Math.Cos(w)*s)+pt[i+1].X;
					p[j].Y = (int)(Math.Sin(w)*s)+pt[i+1].Y;
				}
			}

			// cnt
			cnt = j;
			return p;
		}

		/// <summary>
		/// rounds shape polygon
		/// </summary>
		/// <param name="rc">rectangle to round corner</param>
		/// <param name="r">radius</param>
		/// <param name="pcnt">count of polygon</param>
		/// <returns> polygon</returns>
		internal Point[] MakeRoundRect(Rectangle rc, int r, ref int pcnt)
		{
			int j;
			ArrayList array = new ArrayList();
			pcnt=0;

			Point pt;

			// std
			int nDelta = 5;
			if(r<=90)
			{
				nDelta=10;
			}

			// count of the latter nDelta <270
			// 0
			pt= new Point(rc.X,rc.Y+r);
			array.Add(pt);
			pcnt = pcnt+1;
			// 90
			for(j=180+nDelta; j<270; j+=nDelta)
			{
				pt= new Point((int)(Math.Cos(j*2*m_dblPai/360)*r)+rc.X+r,(int)(Math.Sin(j*2*m_dblPai/360)*r)+rc.Y+r);
				array.Add(pt);
				pcnt = pcnt+1;
			}
			// 90
			pt= new Point(rc.X+r,rc.Y);
			array.Add(pt);
			pcnt = pcnt+1;
			pt= new Point(rc.Width-r,rc.Y);
			array.Add(pt);
			pcnt = pcnt+1;
			// 270
			for(j=270+nDelta; j<360; j+=nDelta)
			{

				pt= new Point((int)(Math.Cos(j*2*m_dblPai/360)*r)+rc.Width-r,(int)(Math.Sin(j*2*m_dblPai/360)*r)+rc.Y+r);
				array.Add(pt);
				pcnt = pcnt+1;
			}
			// 360
			pt= new Point(rc.Width,rc.Y+r);
			array.Add(pt);
			pcnt = pcnt+1;
			pt= new Point(rc.Width,rc.Height-r);
			array.Add(pt);
			pcnt = pcnt+1;
			// 90
			for(j=nDelta; j<90; j+=nDelta)
			{
				pt= new Point((int)(Math.Cos(j*2*m_dblPai/360)*r)+rc.Width-r,(int)(Math.Sin(j*2*m_dblPai/360)*r)+rc.Height-r);
				array.Add(pt);
				pcnt = pcnt+1;
			}
			// 90
			pt= new Point(rc.Width-r,rc.Height);
			array.Add(pt);
			pcnt = pcnt+1;
			// 180
			pt= new Point(rc.X+r,rc.Height);
			array.Add(pt);
			pcnt = pcnt+1;
			// 180
			for(j=90+nDelta; j<180; j+=nDelta)
			{
				pt= new Point((int)(Math.Cos(j*2*m_dblPai/360)*r)+rc.X+r,(int)(Math.Sin(j*2*m_dblPai/360)*r)+rc.Height-r);
				array.Add(pt);
				pcnt = pcnt+1;
			}
			pt= new Point(rc.X,rc.Height-r);
			array.Add(pt);
			pcnt = pcnt+1;
			Point pt2 = (Point)array[(0)];
			Point pt3 = (Point)array[(pcnt-1)];
			if(pt2.X!=pt3.X || pt2.Y!=pt3.Y)
			{
				array.Add(pt2);
				pcnt = pcnt+1;
			}

			Point[] p = new Point[array.Count];
			for(j=0; j<array.Count; j++)
			{
				p[j] = (Point)array[j];
			}
			return p;
		}
		#endregion
		#region internal functions
		/// <summary>
		/// angle of width point
		/// </summary>
		/// <param name="pt">point</param>
		/// <param name="nIndex">point for angle calc</param>
		/// <returns>value of angle (rad)</returns>
		internal double GetRadian(Point[] pt, int nIndex)
		{
			double dblAnswer;

			// get 1 and pi constant
			double cnt_dblPai = (Math.PI);
			double cnt_dblPaiHalf = (cnt_dblPai/2);

			// for the first
			int nX = (nIndex<0)? -1 : pt[nIndex].X;
			int nY = (nIndex<0)? -1 : pt[nIndex].Y;
			int nXX = (nIndex==pt.Length-1)? -1 : pt[nIndex+1].X;
			int nYY = (nIndex==pt.Length-1)? -1 : pt[nIndex+1].Y;

			if(nX==nXX)
			{
				// for vertical line
				dblAnswer = (nYY<nY)? cnt_dblPaiHalf*3 : cnt_dblPaiHalf;
			}
			else if(nY==nYY)
			{
				// for horizontal line
				dblAnswer = (nXX<nX)? cnt_dblPaiHalf*2 : 0;
			}
			else if(nY<=nYY)
			{
				// IV, I quadrature
				dblAnswer = (nX<=nXX)? Math.Atan((double)(nYY-nY)/(double)(nXX-nX)) : Math.Atan((double)(nX-nXX)/(double)(nYY-nY))+cnt_dblPaiHalf;
			}
			else
			{
				// II, III quadrature
				dblAnswer = (nX<=nXX)? Math.Atan((double)(nXX-nX)/(double)(nY-nYY))+cnt_dblPaiHalf*3 : Math.Atan((double)(nY-nYY)/(double)(nX-nXX))+cnt_dblPaiHalf*2;
			}

			return dblAnswer;
		}

		/// <summary>
		/// transmit parameters of virtual polygon
		/// </summary>
		/// <param name="g">Graphic object of drawing destination</param>
		/// <param name="rc"> destination</param>
		/// <param name="Shape">shape object which is already prepared</param>
		/// <param name="flg"> </param>
		internal void DrawShape(Graphics g, Rectangle rc, XlsShape Shape, bool flg)
		{
			m_XlsDrawShape.DrawShape(g, rc, Shape, flg);
		}

		/// <summary>
		/// ConvertValue
		/// </summary>
		/// <param name="nValue">value to convert</param>
		/// <returns>converted value</returns>
		internal int ConvertValue(uint nValue)
		{
			// converted value by  twip angle
			return (int)((((nValue/72)*m_cxDpi)/100*m_nZoom)/12700);
		}

		/// <summary>
		/// GetPattern
		/// </summary>
		/// <param name="shPattern">index to pattern</param>
		/// <param name="shforecolor">index to  for color for foreground</param>
		/// <param name="shbackcolor">index  to for color for background</param>
		/// <returns>pattern brush</returns>
		private Brush GetPattern(short shPattern, short shforecolor, short shbackcolor)
		{
			int nZoom = m_nZoom*96/m_nPageZoom;

			if(shPattern==0)
				// in case of no pattern
				return null;
			// pattern, when color available at back color
			int nbDef = 8;		// nbDef default 8

			// if it does not have foreground, setting it solid is all
			if(shPattern != 2
				&& shPattern != 3
				&& shPattern != 4
				&& shPattern != 17
				&& shPattern != 18
				&& shPattern != 9)
				return new SolidBrush(GetPalette(shbackcolor));

			// primarily changing value to handle traditionally
			string strResName;
			switch(shPattern)
			{
				// create rectangular pattern and ellipse pattern
				// first, the case of 8 dot, second, 16 dot
				// the case of 16 dot set one smaller value
				// convert from 75% to 87.5% (original 87.5%)
				// convert from 87.5% to 100% (original 87.5%)
				// convert from 62.5% to 75% (original 62.5%)
				// convert from 50% to 62.5% (original 50%)
				// convert from 25% to 37.5% (original 37.5%)
				// convert from 12.5% to 25% (original 12.5%)
				case(2):
					shPattern=2;
					break;
				case(3):
					shPattern=1;
					break;
				case(4):
					shPattern=3;
					break;
				case(17):
					shPattern=4;
					break;
				case(18):
					shPattern=5;
					break;
				default:
					break;
			}
			// handle all reads by CreatePattern's 16 dots
			if(shPattern!=9 && m_cxDpi*nZoom/100>=300) shPattern++;

			// create dot pattern in suitable size
			if(shPattern==9)
			{
				// for shading
				nbDef = 8*(m_cxDpi*nZoom/100/96);
				// if over 6dot, resolution raise 8 dot
				nbDef = Round5(nbDef*1, 16)*8;
				// minimize 8
				if(nbDef<8) nbDef = 8;
			}

			// make resource pattern
			strResName="";
			// switch pattern
			switch(shPattern-1)
			{
				// when designate BITMAP, choose 8 or 16
				// vertical line
				case(0):
					strResName="pat01";
					break;
				// narrow horizontal
				case(1):
					strResName="pat02";
					break;
				// narrow right line
				case(2):
					strResName="pat03";
					break;
				// narrow left line
				case(3):
					strResName="pat04";
					break;
				// wide vertical line
				case(4):
					strResName="pat05";
					break;
				// wide horizontal line
				case(5):
					strResName="pat06";
					break;
				// wide right line
				case(6):
					strResName="pat07";
					break;
				// wide left line
				case(7):
					strResName="pat08";
					break;
				// 12.5%
				case(8):
					strResName="pat09";
					break;
				// 25%
				case(9):
					strResName="pat10";
					break;
				// 37.5%
				case(10):
					strResName="pat11";
					break;
				// 50%
				case(11):
					strResName="pat12";
					break;
				// 75%
				case(12):
					strResName="pat13";
					break;
				// 87.5%
				case(13):
					strResName="pat14";
					break;
				// 62.5%
				case(14):
					strResName="pat15";
					break;
				// vertical stripe
				case(15):
					strResName="pat16";
					break;
				// lattice
				case(16):
					strResName="pat17";
					break;
				// diagonal line diag
				case(17):
					strResName="pat18";
					break;
				// diagonal lattice
				case(18):
					strResName="pat19";
					break;
				// thin diagonal line
				case(19):
					strResName="pat20";
					break;
				default:
					return null;
			}

			// create pattern
			return CreatePattern(strResName, nbDef/*zoom value*/ /8, GetPalette(shforecolor), GetPalette(shbackcolor), false);
		}

		/// <summary>
		/// line output secondary
		/// </summary>
		/// <param name="sx">start x</param>
		/// <param name="sy">start y</param>
		/// <param name="ex">end x</param>
		/// <param name="ey">end y</param>
		/// <param name="color">color</param>
		/// <param name="line">pattern for drawing</param>
		/// <param name="flg"> </param>
		private void LineOut2(int sx, int sy, int ex, int ey, short color, int[] line, bool flg)
		{
			// get 1 and pi constant
			double dblAngle;
			double cnt_dblPai = (Math.PI);
			double cnt_dblPaiHalf = (cnt_dblPai/2);

			// make pattern length / interval
			double qu = 270*m_dblPai/360;

			// drawing memorize
			if(m_bNoDraw) line = lineSlender;

			// copy patterns temporary. rewrite it when drawing literals and reset it
			int[] p = new int[line.Length];
			int i;
			for(i=0; i<line.Length; i++)
			{
				p[i] = line[i];
			}

			// angle of a line
			Point[] pt = new Point[2];
			pt[0].X = sx;
			pt[0].Y = sy;
			pt[1].X = ex;
			pt[1].Y = ey;
			dblAngle=GetRadian(pt, 0);
			if(dblAngle==(cnt_dblPaiHalf*3))
				dblAngle=cnt_dblPaiHalf;
			if(dblAngle==(cnt_dblPaiHalf*2))
				dblAngle=0;

			// use zoom factor
			int nZoom = m_nZoom;

			// ready to  draw one line
			int qw = (int)(Math.Sqrt(Math.Abs((sx-ex)*(sx-ex))+Math.Abs((sy-ey)*(sy-ey)))+0.5);
			// in case of dashed line, count it by one
			if((line[0]&0x00000001)!=0)
			{
				// temporary pattern when drawing dashed line
				p[0]=0;

				// first, drawing the center
				int nret = 14*m_cxDpi*nZoom/96/600;	// width of dashed line, about thin line of 1pt
				if(nret<3) nret=3;					// with of dashed  line >= 3dot
				int nhalf = nret/2;
				int rest = nret-nhalf;
				LineOut2((int)(sx+nhalf*Math.Cos(dblAngle+cnt_dblPaiHalf)+0.5), (int)(sy+nhalf*Math.Sin(dblAngle+cnt_dblPaiHalf)+0.5),
					(int)(ex+nhalf*Math.Cos(dblAngle+cnt_dblPaiHalf)+0.5), (int)(ey+nhalf*Math.Sin(dblAngle+cnt_dblPaiHalf)+0.5),
					color, p, true);
				// it is same for those on both side
				LineOut2((int)(sx+(-rest)*Math.Cos(dblAngle+cnt_dblPaiHalf)+0.5), (int)(sy+(-rest)*Math.Sin(dblAngle+cnt_dblPaiHalf)+0.5),
					(int)(ex+(-rest)*Math.Cos(dblAngle+cnt_dblPaiHalf)+0.5), (int)(ey+(-rest)*Math.Sin(dblAngle+cnt_dblPaiHalf)+0.5),
					color, p, true);
				return;
			}

			// first, set offset vertical width/short width for line
			double dblq = cnt_dblPaiHalf;
			if((line[0]&0x00000002)!=0)
			{
				// vertical double width, currently frame width thin is out of  scope
				dblq = qu;
			}

			// offset
			int off = line[1];
			if(off == -1) off = 0;

			// if part of two-double width is designated, correct value
			off = off*m_cxDpi*nZoom/96/600;
			if(off<0) off=0;
			int j = off/2;
			int half = off-j;

			// sum up 1 pattern width
			int cx=0;
			i=2;
			int cyy;

			// first, judge it only about vertical/horizontal
			if(sy==ey || sx==ex)
			{
				int qq2 = sy;

				// correct almost no 0 by this pattern
				if(flg && sy==ey)
				{
					// when only the case of both ends of cap are different
					sx-=j;
					ex+=half;
					qw+=off;

					qq2 = sx;
				}

				// no drawing from top
				if(p[i]==-1)
				{
					cx = qq2;
				}

				// searching cx just before qq2
				while(cx<qq2)
				{
					// processing to fill in space then
					cyy = p[i]*m_cxDpi*nZoom/96/600;
					if(cyy<2) cyy = 2;
					cx+=cyy;
					if(cx>qq2)
					{
						// when a critical point comes in the middle
						// pass unit to space
						p[i]=(cx-qq2)*600*96/m_cxDpi/nZoom;
						cx=qq2;
						break;
					}

					// there is still margin
					i++;
					cyy = p[i]*m_cxDpi*nZoom/96/600;
					if(cyy<2) cyy = 2;
					cx+=cyy;
					i++;
					// get dash count
					if(p[i]==0) i=2;
				}

				// return count to top of pattern at valid area
				cx-=qq2;
			}

			// now prepare polygon
			while(cx<qw)
			{
				// brush for pattern
				Brush br2 = GetPattern(1, color, color);

				pt = new Point[4];
				int qcx = (int)(sx+cx*Math.Cos(dblAngle)+0.5);
				int qcy = (int)(sy+cx*Math.Sin(dblAngle)+0.5);

				// shift to next head
				if(p[i]==-1)
				{
					cx+=qw;
				}
				else
				{
					// from zoom convert to negative, other convert even
					cyy = p[i]*m_cxDpi*nZoom/96/600;

					// minimum >=2dot at least
					if(cyy<2) cyy = 2;
					cx+=cyy;
					i++;
				}

				if(cx>qw)
				{
					// if overhanged, correct data
					cx=qw;
				}

				// to proceed to next itself
				int cs = (int)(sx+cx*Math.Cos(dblAngle)+0.5);
				int ct = (int)(sy+cx*Math.Sin(dblAngle)+0.5);

				// logic point of first point
				pt[0].X = (int)(qcx+j*Math.Cos(dblAngle+dblq)+0.5);
				pt[0].Y = (int)(qcy+j*Math.Sin(dblAngle+dblq)+0.5);
				pt[1].X = (int)(cs+j*Math.Cos(dblAngle+dblq)+0.5);
				pt[1].Y = (int)(ct+j*Math.Sin(dblAngle+dblq)+0.5);
				pt[2].X = (int)(cs+(-half)*Math.Cos(dblAngle+dblq)+0.5);
				pt[2].Y = (int)(ct+(-half)*Math.Sin(dblAngle+dblq)+0.5);
				pt[3].X = (int)(qcx+(-half)*Math.Cos(dblAngle+dblq)+0.5);
				pt[3].Y = (int)(qcy+(-half)*Math.Sin(dblAngle+dblq)+0.5);

				// make blank
				if(p[i]!=-1)
				{
					// if value is negative, result is  even
					int cu = p[i]*m_cxDpi*nZoom/96/600;

					// minimum>=2dot at least
					if(cu<2) cu = 2;

					cx+=cu;
					// increment of pattern
					i++;
				}

				// go back to start when pattern ends
				if(p[i]==0)
				{
					// turn back to start
					for(int k=0; k<line.Length-2; k++)
					{
						p[k]=line[k+2];
					}
					i=0;
				}

				// when line segment is straight width, ones to check width, continuous float
				// problems sne do not take rectangle, drawing heavy, much
				if((pt[0].X==pt[1].X &&
					pt[2].X==pt[3].X &&
					pt[0].Y==pt[3].Y &&
					pt[1].Y==pt[2].Y) ||
					(pt[0].Y==pt[1].Y &&
					pt[2].Y==pt[3].Y &&
					pt[0].X==pt[3].X &&
					pt[1].X==pt[2].X))
				{
					// rectangle area
					Rectangle rc=new Rectangle(int.MaxValue, int.MaxValue, -1, -1);
					for(int k=0; k<4; k++)
					{
						if(rc.Left>pt[k].X) rc.X=pt[k].X;
						if(rc.Width<pt[k].X) rc.Width=pt[k].X;
						if(rc.Top>pt[k].Y) rc.Y=pt[k].Y;
						if(rc.Height<pt[k].Y) rc.Height=pt[k].Y;
					}

					// to rectangle area
					rc.Width+=1;
					rc.Height+=1;

					// drawing
					m_Graphics.FillRectangle(br2, rc.X, rc.Y, rc.Width-rc.X, rc.Height-rc.Y);
				}
				else
				{
					// when drawing line in reverse angle, correct data
					m_Graphics.DrawPolygon(new Pen(GetPalette(color)), pt);
					m_Graphics.FillPolygon(br2, pt, FillMode.Winding);
				}
				br2.Dispose();
			}
		}

		/// <summary>
		/// round
		/// </summary>
		/// <param name="a">numerator</param>
		/// <param name="b">denominator</param>
		/// <returns>value rounded</returns>
		private int Round9(double a ,double b)
		{
			return (int)(a/b+((a < 0)? -0.9 : 0.9));
		}

		/// <summary>
		/// round
		/// </summary>
		/// <param name="a">numerator</param>
		/// <param name="b">denominator</param>
		/// <returns>value rounded</returns>
		private int Round5(double a, double b)
		{
			return (int)(a/b+((a < 0)? -0.5 : 0.5));
		}
		#endregion internal functions
	}
}
