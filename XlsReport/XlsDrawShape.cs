/*
 * Draws spreadsheet autoshapes onto a Graphics through the drawing helpers of a shared XlsDraw
 * instance. DrawShape points that instance at the target Graphics, turns the rectangle into a
 * position and size, and swaps width and height for near-vertical rotations. It then dispatches on
 * the shape type to a builder, which lays out points in local coordinates with the origin at the
 * shape's top-left. Many builders drop repeated consecutive points with PointCheck, and all of
 * them pass their points to SegmentDraw. SegmentDraw rotates and places those points, then fills
 * and strokes them according to the shape's fill and line styles. The saved Graphics is put back
 * once the builder returns.
 */
using System;
using System.Drawing;
namespace XlsReport
{
	public partial class XlsDrawShape
	{
		/// <summary>
		/// Approximation of pi, used only to turn the shape angle from degrees into radians in
		/// GetAnglePoint.
		/// </summary>
		private readonly double m_dblPai = 3.141592654;
		/// <summary>
		/// Shared drawer whose current Graphics DrawShape swaps out and restores, so all helpers
		/// called during one shape draw onto the caller's surface.
		/// </summary>
		private XlsDraw m_XlsDraw;

		public XlsDrawShape(XlsDraw xlsdraw)
		{
			m_XlsDraw = xlsdraw;
		}
		
		/// <summary>
		/// When flg is false, the box is adjusted for rotation before drawing; when true, the box
		/// is used as given.
		/// </summary>
		internal void DrawShape(Graphics g,Rectangle rc,XlsShape Shape,bool flg)
		{
			Graphics l_Graphics_Sav;
			Point Position;
			Size ShapeSize;
			l_Graphics_Sav=m_XlsDraw.GetGraphics();
			m_XlsDraw.SetGraphics(g);
			
			Position=new Point(rc.X,rc.Y);
			// Width and Height of rc are used as right and bottom edges, not extents: rc
			// (10,20,110,70) gives a 100x50 shape at (10,20).
			ShapeSize=new Size(rc.Width-rc.X,rc.Height-rc.Y);

			if(!flg)
			{
				// For angles near 90 or 270 degrees the box is swapped about its centre, so the
				// later rotation brings it back to the original footprint: 100x50 at (10,20)
				// becomes 50x100 at (35,-5), both centred on (60,45).
				if((Shape.m_nAngle>=45 && Shape.m_nAngle<=134) || (Shape.m_nAngle>=225 && Shape.m_nAngle<=314))
				{
					Position.X+=ShapeSize.Width/2 - ShapeSize.Height/2;
					Position.Y+=ShapeSize.Height/2 - ShapeSize.Width/2;
					int l_nTemp=ShapeSize.Width;
					ShapeSize.Width=ShapeSize.Height;
					ShapeSize.Height=l_nTemp;
				}
			}
			// A shape type with no case here draws nothing, but the saved Graphics is still
			// restored below.
			switch(Shape.m_nShapeType)
			{
				case xlShapeType.astLine: LineDraw(Position,ShapeSize ,Shape );break;
				case xlShapeType.astQuadrangle:
				case (xlShapeType)1202 : //Text Box
				case (xlShapeType)3234 : //Group
					QuadrangleDraw(Position,ShapeSize ,Shape );break;
				case xlShapeType.astCornerQuadrangle: CornerQuadrangle(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astParallelogram: Parallelogram(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astTrapezoid: Trapezoid(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astRhombic: Rhombic(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astOctagon: Octagon(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astIsoscelesTriangle: IsoscelesTriangle(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astRightTriangle: RightTriangle(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astEllipse: Ellipse(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astHexagon: Hexagon(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astCrissCross: CrissCross(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astPentagonal: Pentagonal(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astCylinder: Cylinder(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astRectangular: Rectangular(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astPictureFrame: PictureFrame(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astMemo: Memo(Position,ShapeSize ,Shape );break;			  
				case xlShapeType.astBrackets:  Brackets(Position,ShapeSize ,Shape );break;	  
				case xlShapeType.astCurlyBrace: CurlyBrace(Position,ShapeSize ,Shape );break;	  
				case xlShapeType.astBroach: Broach(Position,ShapeSize ,Shape );break;
				case xlShapeType.astLeftBrackets: LeftBrackets(Position,ShapeSize ,Shape );break;
				case xlShapeType.astRightBrackets: RightBrackets(Position,ShapeSize ,Shape );break;
			}

			// Restoring the previous Graphics keeps the shared XlsDraw pointed at whatever surface
			// it was using before this call.
			m_XlsDraw.SetGraphics(l_Graphics_Sav);

		}

		/// <summary>
		/// Removes each point equal to its successor by shifting the rest left and decrementing
		/// count; entries past the new count keep stale values. Only pairs up to index count-3 and
		/// count-2 are compared, so the final pair is never merged. The i-- re-examines the same
		/// index after a shift so runs collapse fully: A,A,A,B,C (count 5) becomes A,B,C with count
		/// 3.
		/// </summary>
		private void PointCheck(Point[] pt,ref int count)
		{
			for(int i=0;i<count-2;i++)
			{
				if(pt[i].X == pt[i+1].X && pt[i].Y == pt[i+1].Y)
				{
					for(int j=i;j<count-1;j++)
					{
						pt[j]=pt[j+1];
					}
					count = (count - 1);
					i--;
				}
			}
		}
		/// <summary>
		/// Returns pos unchanged for angle 0. Otherwise it returns a point on a circle around the
		/// box centre, whose radius is the rounded distance from centre to corner. The angle is the
		/// shape angle in radians added to GetRadian's angle for the centre/origin pair. For a
		/// 100x50 box, the centre offset is (50,25) and the radius is sqrt(3125)+0.5, truncated to
		/// 56.
		/// </summary>
		private Point GetAnglePoint(Point pos,Size siz,XlsShape Shape)
		{
			Point loc = pos;
			if(Shape.m_nAngle!=0)
			{
				Point[] cnt=new Point[2];
				cnt[0].X=siz.Width/2;
				cnt[0].Y=siz.Height/2;
				cnt[1].X=0;
				cnt[1].Y=0;
				double ang= m_XlsDraw.GetRadian(cnt,0) + Shape.m_nAngle*2*m_dblPai/360;
				// The +0.5 before the int cast rounds the radius to the nearest whole unit.
				int cln=(int)((Math.Sqrt(Math.Abs(cnt[0].X*cnt[0].X)+Math.Abs(cnt[0].Y*cnt[0].Y)))+0.5);
				loc.X=((int)(Math.Cos(ang)*cln))+cnt[0].X+pos.X;
				loc.Y=((int)(Math.Sin(ang)*cln))+cnt[0].Y+pos.Y;
			}
			return (loc);

		}

		/// <summary>
		/// Picks a length from the arrow-size category, linear in nWidth with a floor. A medium
		/// arrow with nWidth 12700 gives 23.88+10.41=34.29, while nWidth 0 gives 23.88, raised to
		/// the floor of 31. The default case with 12700 gives 21.84.
		/// </summary>
		private void GetArrowPos(byte ArrowSize,int nWidth,ref double pos)
		{
			switch((xlArrowSize)ArrowSize)
			{
				case xlArrowSize.aasMedium:
				case xlArrowSize.aasHalf:
					pos=23.88+10.41*nWidth/12700.0;
					if(pos<31)
					{
						pos=31;
					}
					break;
				case xlArrowSize.aasBig:
				case xlArrowSize.aasLong:
					pos=32.55+18.74 *nWidth/12700;
					if(pos<46)
					{
						pos=46;
					}
					break;
				default:
					pos=15.6+6.24*nWidth/12700;
					if(pos<19)
					{
						pos=19;
					}
					break;
			}		
		}

		/// <summary>
		/// Works on a copy of the first cnt points, so arrays the builders reuse across several
		/// calls, as in Cylinder and Brackets, are only handed to PolyOffset as copies. Fill is
		/// drawn before line, so the outline lands on top of the fill.
		/// </summary>
		private void SegmentDraw(Point pos,Size siz,Point[] pto,int cnt,XlsShape Shape,byte mode,int per)
		{
			Point[] ptr=new Point[cnt];
			for(int i=0;i<cnt;i++)
			{
				ptr[i]=pto[i];
			}
			Point rotpos=GetAnglePoint(pos,siz,Shape);
			m_XlsDraw.PolyOffset(rotpos.X,rotpos.Y,Shape.m_nAngle,ptr,cnt);

			// A negative fill style, or a mode without the fill bit, skips filling entirely.
			if(Shape.m_ShapeFill.nStyle >= 0 && (mode &xlShapeMode.fill)!=0)
			{
				Color foreColor=Shape.m_ShapeFill.clrForeColor;
				int margin=0;
				int pnt=cnt;
				// Unless the line style's high nibble is 0x10, the fill polygon is built with a
				// margin of half the line width, converted by ConvertValue, before MakePolyPoint.
				if((Shape.m_ShapeLine.nStyle & 0xf0)!=0x10)
				{
					margin=m_XlsDraw.ConvertValue((uint)Shape.m_ShapeLine.nWidth/2);
				}
				Point[] ptn=m_XlsDraw.MakePolyPoint(ptr,ref pnt,false,margin,false);
				m_XlsDraw.PolygonEx(ptn,pnt,Shape.m_ShapeFill.nStyle,foreColor,Shape.m_ShapeFill.clrBackColor);
			}
			// The outline uses the untouched rotated points, not the margin-adjusted fill polygon.
			if (Shape.m_ShapeLine.nStyle >= 0 && (mode &xlShapeMode.line)!=0) 
			{
				m_XlsDraw.PolylineEx(ptr,cnt,Shape.m_ShapeLine.nWidth,Shape.m_ShapeLine.nStyle,Shape.m_ShapeLine.clrForeColor,Shape.m_ShapeLine.clrBackColor,null);
			}
		}

		/// <summary>
		/// Closed rectangle whose fifth point repeats the first; its corners only coincide for a
		/// zero-sized box, so no PointCheck is done.
		/// </summary>
		private void QuadrangleDraw(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=5;
			Point []lnorm=new Point[cnt];
			lnorm[0].X = 0;
			lnorm[0].Y = 0;
			lnorm[1].X=siz.Width;
			lnorm[1].Y=0;
			lnorm[2].X=siz.Width;
			lnorm[2].Y=siz.Height;
			lnorm[3].X=0;
			lnorm[3].Y=siz.Height;
			lnorm[4].X=0;
			lnorm[4].Y=0;

			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}
		private void Parallelogram(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=5;
			// The adjust value is scaled so that 21600 spans the full width: width 200 with 5400
			// gives dx 50, slanting the top edge right by 50 and the bottom edge left by 50.
			int dx=siz.Width* Shape.m_nYellowPoint1/21600;
			Point []lnorm=new Point[cnt];
			lnorm[0].X=0;
			lnorm[0].Y=siz.Height;
			lnorm[1].X=dx;
			lnorm[1].Y=0;
			lnorm[2].X=siz.Width;
			lnorm[2].Y=0;
			lnorm[3].X=siz.Width-dx;
			lnorm[3].Y=siz.Height;
			lnorm[4].X=0;
			lnorm[4].Y=siz.Height;
			PointCheck(lnorm,ref cnt);
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}
		private void Trapezoid(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=5;
			// Bottom corners are inset by dx from each side. With 10800 they meet at the middle,
			// and PointCheck drops the duplicate, leaving a triangle.
			int dx=siz.Width* Shape.m_nYellowPoint1/21600;
			Point []lnorm=new Point[cnt];
			lnorm[0].X=0;
			lnorm[0].Y=0;
			lnorm[1].X=siz.Width;
			lnorm[1].Y=0;
			lnorm[2].X=siz.Width-dx;
			lnorm[2].Y=siz.Height;
			lnorm[3].X=dx;
			lnorm[3].Y=siz.Height;
			lnorm[4].X=0;
			lnorm[4].Y=0;
			PointCheck(lnorm,ref cnt);
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}
		private void Rhombic(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=5;
			Point []lnorm=new Point[cnt];
			// Vertices sit at the edge midpoints, truncated by integer division for odd sizes.
			lnorm[0].X=siz.Width/2;
			lnorm[0].Y=0;
			lnorm[1].X=siz.Width;
			lnorm[1].Y=siz.Height/2;
			lnorm[2].X=siz.Width/2;
			lnorm[2].Y=siz.Height;
			lnorm[3].X=0;
			lnorm[3].Y=siz.Height /2;
			lnorm[4].X=siz.Width/2;
			lnorm[4].Y=0;
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}

		private void CornerQuadrangle(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=0;
			Rectangle rc=new Rectangle(0,0,siz.Width,siz.Height);
			// The corner value is a fraction of half the shorter side, with 10800 meaning the
			// whole half: for 200x100 with 3600, wid 50 gives 16.
			int wid=(rc.Width < rc.Height ? rc.Width : rc.Height)/2;
			Point []round=m_XlsDraw.MakeRoundRect(rc,wid*Shape.m_nYellowPoint1/10800,ref cnt);
			SegmentDraw(pos,siz,round,cnt,Shape,xlShapeMode.all , 100);
		}
		private void Octagon(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=9;
			// The cut is computed as (shorter side / 2) * adjust / 10800, left to right. For
			// 200x100 with 5400 this gives 25. On a square with 10800, the two top points coincide
			// and PointCheck merges them.
			int dx=(siz.Width < siz.Height ?siz.Width : siz.Height)/2 * Shape.m_nYellowPoint1/10800;
			Point []lnorm=new Point[cnt];
			lnorm[0].X = 0;
			lnorm[0].Y = dx;

			lnorm[1].X=dx;
			lnorm[1].Y=0;
			lnorm[2].X=siz.Width-dx;
			lnorm[2].Y=0;
			lnorm[3].X=siz.Width;
			lnorm[3].Y=dx;
			lnorm[4].X=siz.Width;
			lnorm[4].Y=siz.Height-dx;
			lnorm[5].X=siz.Width-dx;
			lnorm[5].Y=siz.Height ;
			lnorm[6].X=dx;
			lnorm[6].Y=siz.Height;
			lnorm[7].X=0;
			lnorm[7].Y=siz.Height-dx;
			lnorm[8].X=0;
			lnorm[8].Y=dx;
			PointCheck(lnorm,ref cnt);
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}
		private void IsoscelesTriangle(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=4;
			// Apex x is a fraction of the width: 10800 centres it, while 0 puts it above the left
			// corner and yields a right-angled triangle.
			int dx=siz.Width * Shape.m_nYellowPoint1/21600;
			Point []lnorm=new Point[cnt];
			lnorm[0].X = 0;
			lnorm[0].Y=siz.Height;
			lnorm[1].X=dx;
			lnorm[1].Y=0;
			lnorm[2].X=siz.Width;
			lnorm[2].Y=siz.Height;
			lnorm[3].X=0;
			lnorm[3].Y=siz.Height;
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}
		private void RightTriangle(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=4;
			Point []lnorm=new Point[cnt];
			lnorm[0].X = 0;
			lnorm[0].Y=0;
			lnorm[1].X=siz.Width;
			lnorm[1].Y=siz.Height;
			lnorm[2].X=0;
			lnorm[2].Y=siz.Height;
			lnorm[3].X=0;
			lnorm[3].Y=0;
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}
		private void Ellipse(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=0;
			Rectangle rc=new Rectangle(0,0,siz.Width,siz.Height );
			// 80-point buffer that MakeCircleArc fills; cnt is passed by ref and its returned
			// value is the number of points drawn.
			Point []lnorm=new Point[80];
			m_XlsDraw.MakeCircleArc(lnorm,rc,ref cnt,0,360);
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}
		private void Hexagon(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=7;
			// The top and bottom edges are inset by dx on each side, with 21600 meaning the full
			// width, while the left and right tips stay at half height.
			int dx=siz.Width * Shape.m_nYellowPoint1/21600;
			Point []lnorm=new Point[cnt];
			lnorm[0].X = 0;
			lnorm[0].Y=siz.Height/2;
			lnorm[1].X=dx;
			lnorm[1].Y=0;
			lnorm[2].X=siz.Width -dx;
			lnorm[2].Y=0;
			lnorm[3].X=siz.Width ;
			lnorm[3].Y=siz.Height /2;
			lnorm[4].X=siz.Width -dx;
			lnorm[4].Y=siz.Height ;
			lnorm[5].X=dx;
			lnorm[5].Y=siz.Height ;
			lnorm[6].X=0;
			lnorm[6].Y=siz.Height/2;
			PointCheck(lnorm,ref cnt);
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}

		private void CrissCross(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=13;
			// The arm inset uses the same half-shorter-side scale as Octagon: 100x100 with 5400
			// gives 25. With 0, the repeated corner points collapse under PointCheck to the five
			// points of a plain rectangle.
			int dx=(siz.Width < siz.Height ?siz.Width : siz.Height)/2 * Shape.m_nYellowPoint1/10800;
			Point []lnorm=new Point[cnt];
			lnorm[0].X = 0;
			lnorm[0].Y = dx;

			lnorm[1].X = dx;
			lnorm[1].Y = dx;
			lnorm[2].X = dx;
			lnorm[2].Y=0;
			lnorm[3].X=siz.Width - dx;
			lnorm[3].Y=0;
			lnorm[4].X=siz.Width - dx;
			lnorm[4].Y=dx;
			lnorm[5].X=siz.Width;
			lnorm[5].Y=dx;
			lnorm[6].X = siz.Width;
			lnorm[6].Y = siz.Height - dx;
			lnorm[7].X=siz.Width - dx;
			lnorm[7].Y = siz.Height - dx;
			lnorm[8].X=siz.Width - dx;
			lnorm[8].Y = siz.Height ;
			lnorm[9].X=dx;
			lnorm[9].Y= siz.Height ;
			lnorm[10].X=dx;
			lnorm[10].Y=siz.Height - dx;
			lnorm[11].X=0;
			lnorm[11].Y=siz.Height - dx;
			lnorm[12].X=0;
			lnorm[12].Y=dx;
			PointCheck(lnorm,ref cnt);
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
		}
		private void Pentagonal(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=6;
			// Uses fixed fractions of the box: for 460x182, the side points sit at y 69 and the
			// bottom corners at x 90 and 370.
			Point []lnorm=new Point[cnt];
			lnorm[0].X = siz.Width/2;
			lnorm[0].Y=0;
			lnorm[1].X=siz.Width;
			lnorm[1].Y=siz.Height *69/182;
			lnorm[2].X=siz.Width-siz.Width *9/46 ;
			lnorm[2].Y=siz.Height;
			lnorm[3].X=siz.Width *9/46 ;
			lnorm[3].Y=siz.Height;
			lnorm[4].X=0;
			lnorm[4].Y=siz.Height *69/182;
			lnorm[5].X=siz.Width/2;
			lnorm[5].Y=0;
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all ,100);
			
		}
		private void Cylinder(Point pos,Size siz,XlsShape Shape)
		{
			
			int cnt=0,c1;
			// The band height is a fraction of the height with 21600 meaning all of it: height 200
			// with 5400 gives a 50-high ellipse box.
			Rectangle rc=new Rectangle(0,0,siz.Width,siz.Height*Shape.m_nYellowPoint1/21600 );
			int lnrm=0;
			Point []lnorm=new Point[80];
			c1=0;
			// The body outline runs from the right edge at half the band height, through the 0–180
			// arc moved down by Height minus band height, to the left edge at the same height.
			lnorm[lnrm].X=siz.Width;
			lnorm[lnrm].Y= rc.Height/2;
			lnrm++;
			Point []upper=new Point[80];
			m_XlsDraw.MakeCircleArc(upper,rc,ref cnt,0,180);
			for(c1=0;c1<cnt;c1++)
			{
				lnorm[lnrm].X=upper[c1].X;
				lnorm[lnrm].Y=upper[c1].Y+(siz.Height -rc.Height);
				lnrm++;
			}
			lnorm[lnrm].X=0;
			lnorm[lnrm].Y=rc.Height/2;
			lnrm++;
			// Fills must all come before outlines: body fill, then the full ellipse fill over it,
			// then both outlines, so no fill covers an already drawn line.
			PointCheck(lnorm,ref lnrm);
			SegmentDraw(pos,siz,lnorm,lnrm,Shape,xlShapeMode.fill,100);
			// upper is overwritten with the full 0–360 ellipse; this is safe because the lower arc
			// was already copied into lnorm.
			m_XlsDraw.MakeCircleArc(upper,rc,ref cnt,0,360);
			PointCheck(upper,ref cnt);
			SegmentDraw(pos,siz,upper,cnt,Shape,xlShapeMode.fill,120);
			SegmentDraw(pos,siz,lnorm,lnrm,Shape,xlShapeMode.line,100);
			SegmentDraw(pos,siz,upper,cnt,Shape,xlShapeMode.line,100);

		}
		private void Brackets(Point pos,Size siz,XlsShape Shape)
		{
			int l_nCountL=0 ,l_nCountR=0 ,l_nCountU=0,l_nCountD=0;
			// The corner radius uses 21600 for the whole shorter side: 200x100 with 3600 gives 16,
			// so each corner arc lies in a 32x32 box.
			int l_nRadius=(siz.Width < siz.Height ? siz.Width : siz.Height)*Shape.m_nYellowPoint1/21600;
			Rectangle l_Rectangle=new Rectangle(0,0,l_nRadius*2,l_nRadius*2);
			Point[] l_pntU=new Point[80];
			Point[] l_pntL=new Point[80];
			Point[] l_pntR=new Point[80];
			Point[] l_Temp=new Point[80];
			int i;

			// Each quarter arc is moved into its corner box by the offsets below: 90–180 to
			// bottom-left, 180–270 to top-left, 270–360 to top-right, and 0–90 to bottom-right.
			// l_nCountD is reused as the output count of every call.
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,90,180);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntL[l_nCountL].X=l_Temp[i].X;
				l_pntU[l_nCountU].Y=l_pntL[l_nCountL].Y= l_Temp[i].Y + siz.Height-l_nRadius*2;
				l_nCountU++;
				l_nCountL++;
			}
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,180,270);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntL[l_nCountL].X=l_Temp[i].X;
				l_pntU[l_nCountU].Y=l_pntL[l_nCountL].Y= l_Temp[i].Y ;
				l_nCountU++;
				l_nCountL++;
			}
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,270,360);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntR[l_nCountR].X=l_Temp[i].X + siz.Width-l_nRadius*2;
				l_pntU[l_nCountU].Y=l_pntR[l_nCountR].Y= l_Temp[i].Y ;
				l_nCountU++;
				l_nCountR++;
			}
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,0,90);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntR[l_nCountR].X=l_Temp[i].X + siz.Width-l_nRadius*2;
				l_pntU[l_nCountU].Y=l_pntR[l_nCountR].Y= l_Temp[i].Y + siz.Height -l_nRadius*2;
				l_nCountU++;
				l_nCountR++;
			}


			// l_pntU is the closed rounded outline, which is only filled. l_pntL and l_pntR hold
			// the left and right corner arcs, which are only stroked, so no line is drawn across
			// the top or bottom.
			PointCheck(l_pntU,ref l_nCountU);
			SegmentDraw(pos,siz,l_pntU,l_nCountU,Shape,xlShapeMode.fill,100);
			PointCheck(l_pntL,ref l_nCountL);
			SegmentDraw(pos,siz,l_pntL,l_nCountL,Shape,xlShapeMode.line,100);
			PointCheck(l_pntR,ref l_nCountR);
			SegmentDraw(pos,siz,l_pntR,l_nCountR,Shape,xlShapeMode.line,100);

		}
		private void CurlyBrace(Point pos,Size siz,XlsShape Shape)
		{
			int l_nCountU=0 ,l_nCountL=0 ,l_nCountR=0 ,l_nCountD=0;
			int l_nRadius=(siz.Width < siz.Height ? siz.Width : siz.Height)*Shape.m_nYellowPoint1/21600;
			Rectangle l_Rectangle=new Rectangle(0,0,l_nRadius*2,l_nRadius*2);
			// The outline buffer is larger than the side buffers because it receives all eight
			// arcs, while each side gets four.
			Point[] l_pntU=new Point[400];
			Point[] l_pntL=new Point[200];
			Point[] l_pntR=new Point[200];
			Point[] l_Temp=new Point[80];
			int i;

			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,90,180);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntL[l_nCountL].X=l_Temp[i].X + l_nRadius*2;
				l_pntU[l_nCountU].Y=l_pntL[l_nCountL].Y=l_Temp[i].Y + siz.Height-l_nRadius*2;
				l_nCountU++;
				l_nCountL++;
			}
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,270,360);
			// This arc and the next are read in reverse, so the outline traverses them backwards
			// and the point sequence stays continuous through the middle of the brace.
			for(i=l_nCountD - 1;i>=0;i--)
			{
				l_pntU[l_nCountU].X=l_pntL[l_nCountL].X=l_Temp[i].X;
				l_pntU[l_nCountU].Y=l_pntL[l_nCountL].Y= l_Temp[i].Y  + siz.Height/2;
				l_nCountL++;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,0,90);
			for(i=l_nCountD - 1;i>=0;i--)
			{
				l_pntU[l_nCountU].X=l_pntL[l_nCountL].X=l_Temp[i].X;
				l_pntU[l_nCountU].Y=l_pntL[l_nCountL].Y= l_Temp[i].Y + siz.Height/2 - l_nRadius*2;
				l_nCountL++;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,180,270);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntL[l_nCountL].X=l_Temp[i].X + l_nRadius*2;
				l_pntU[l_nCountU].Y=l_pntL[l_nCountL].Y= l_Temp[i].Y ;
				l_nCountU++;
				l_nCountL++;
			}


			// The right brace reuses the same four quadrants mirrored: its outer arcs are offset
			// by Width minus 2r, and its middle arcs by Width.
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,270,360);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntR[l_nCountR].X=l_Temp[i].X + siz.Width-l_nRadius*2;
				l_pntU[l_nCountU].Y=l_pntR[l_nCountR].Y= l_Temp[i].Y ;
				l_nCountU++;
				l_nCountR++;
			}
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,90,180);
			for(i=l_nCountD - 1;i>=0;i--)
			{
				l_pntU[l_nCountU].X=l_pntR[l_nCountR].X=l_Temp[i].X + siz.Width;
				l_pntU[l_nCountU].Y=l_pntR[l_nCountR].Y= l_Temp[i].Y + siz.Height/2 - l_nRadius*2;
				l_nCountR++;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,180,270);
			for(i=l_nCountD-1;i>=0;i--)
			{
				l_pntU[l_nCountU].X=l_pntR[l_nCountR].X=l_Temp[i].X + siz.Width;
				l_pntU[l_nCountU].Y=l_pntR[l_nCountR].Y= l_Temp[i].Y + siz.Height /2;
				l_nCountU++;
				l_nCountR++;
			}
			m_XlsDraw.MakeCircleArc(l_Temp,l_Rectangle,ref l_nCountD,0,90);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntR[l_nCountR].X=l_Temp[i].X + siz.Width-l_nRadius*2;
				l_pntU[l_nCountU].Y=l_pntR[l_nCountR].Y= l_Temp[i].Y + siz.Height-l_nRadius*2;
				l_nCountU++;
				l_nCountR++;
			}
			// Repeating the first point closes the filled outline before duplicates are removed.
			l_pntU[l_nCountU]=l_pntU[0];
			l_nCountU++;

			PointCheck(l_pntU,ref l_nCountU);
			SegmentDraw(pos,siz,l_pntU,l_nCountU,Shape,xlShapeMode.fill,100);
			PointCheck(l_pntL,ref l_nCountL);
			SegmentDraw(pos,siz,l_pntL,l_nCountL,Shape,xlShapeMode.line,100);
			PointCheck(l_pntR,ref l_nCountR);
			SegmentDraw(pos,siz,l_pntR,l_nCountR,Shape,xlShapeMode.line,100);

		}
		private void Broach(Point pos,Size siz,XlsShape Shape)
		{
			int l_nCountU=0,l_nCountD=0;
			// Each corner arc's 2r box is centred on a corner of the shape, with offsets of -r or
			// size minus r. The four arcs are chained top-left, bottom-left, bottom-right,
			// top-right and then closed.
			int l_nRadius=(siz.Width < siz.Height ? siz.Width : siz.Height)*Shape.m_nYellowPoint1/21600;
			Rectangle l_Rectangle=new Rectangle(0,0,l_nRadius*2,l_nRadius*2);
			Point[] l_pntU=new Point[80];
			Point[] l_pntD=new Point[80];
			int i;

			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,0,90);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntD[i].X - l_nRadius;
				l_pntU[l_nCountU].Y=l_pntD[i].Y - l_nRadius;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,270,360);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntD[i].X - l_nRadius;
				l_pntU[l_nCountU].Y= l_pntD[i].Y + siz.Height -l_nRadius;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,180,270);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntD[i].X + siz.Width -l_nRadius;
				l_pntU[l_nCountU].Y= l_pntD[i].Y + siz.Height -l_nRadius;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,90,180);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntD[i].X + siz.Width -l_nRadius;
				l_pntU[l_nCountU].Y= l_pntD[i].Y  -l_nRadius;
				l_nCountU++;
			}
			l_pntU[l_nCountU]=l_pntU[0];
			l_nCountU++;

			PointCheck(l_pntU,ref l_nCountU);
			SegmentDraw(pos,siz,l_pntU,l_nCountU,Shape,xlShapeMode.all ,100);

		}
		private void LeftBrackets(Point pos,Size siz,XlsShape Shape)
		{
			int l_nCountU=0,l_nCountD=0;
			// The radius is scaled from height alone, and the arc box is twice the width wide, so
			// each quarter arc spans the full width. The bracket is an open path of a bottom
			// 90–180 arc and a top 180–270 arc.
			int l_nRadius=siz.Height*Shape.m_nYellowPoint1/21600;
			Rectangle l_Rectangle=new Rectangle(0,0,siz.Width*2,l_nRadius*2);
			Point[] l_pntU=new Point[80];
			Point[] l_pntD=new Point[80];
			int i;

			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,90,180);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntD[i].X ;
				l_pntU[l_nCountU].Y=l_pntD[i].Y + siz.Height - l_nRadius*2;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,180,270);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntD[i].X ;
				l_pntU[l_nCountU].Y= l_pntD[i].Y ;
				l_nCountU++;
			}

			PointCheck(l_pntU,ref l_nCountU);
			SegmentDraw(pos,siz,l_pntU,l_nCountU,Shape,xlShapeMode.all,100);

		}
		private void RightBrackets(Point pos,Size siz,XlsShape Shape)
		{
			int l_nCountU=0,l_nCountD=0;
			// Same box as LeftBrackets, but the 270–360 and 0–90 quarters are shifted left by
			// Width so they land inside the shape.
			int l_nRadius=siz.Height*Shape.m_nYellowPoint1/21600;
			Rectangle l_Rectangle=new Rectangle(0,0,siz.Width*2,l_nRadius*2);
			Point[] l_pntU=new Point[80];
			Point[] l_pntD=new Point[80];
			int i;

			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,270,360);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntD[i].X - siz.Width;
				l_pntU[l_nCountU].Y=l_pntD[i].Y ;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,0,90);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntD[i].X - siz.Width;
				l_pntU[l_nCountU].Y= l_pntD[i].Y + siz.Height - l_nRadius*2;
				l_nCountU++;
			}
			PointCheck(l_pntU,ref l_nCountU);
			SegmentDraw(pos,siz,l_pntU,l_nCountU,Shape,xlShapeMode.all,100);

		}
		private void LeftCurlyBrace(Point pos,Size siz,XlsShape Shape)
		{
			int l_nCountU=0,l_nCountD=0;
			int l_nRadius=siz.Height*Shape.m_nYellowPoint1/21600;
			Rectangle l_Rectangle=new Rectangle(0,0,siz.Width,l_nRadius*2);
			Point[] l_pntU=new Point[80];
			Point[] l_pntD=new Point[80];
			// The second adjust value places the brace tip vertically: height 200 with 10800 puts
			// the tip at 100.
			int l_nTipY=siz.Height*Shape.m_nYellowPoint2/21600;
			int i;

			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,90,180);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X=l_pntD[i].X+siz.Width/2 ;
				l_pntU[l_nCountU].Y=l_pntD[i].Y + siz.Height - l_nRadius*2;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,270,360);
			// The middle quarters are read backwards and shifted by half the width, so the path
			// bends in towards the tip and back out.
			for(i=l_nCountD -1;i>=0;i--)	
			{
				l_pntU[l_nCountU].X=l_pntD[i].X  - siz.Width/2;
				l_pntU[l_nCountU].Y= l_pntD[i].Y + l_nTipY;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,0,90);
			for(i=l_nCountD -1;i>=0;i--)	
			{
				l_pntU[l_nCountU].X=l_pntD[i].X  -siz.Width/2;
				l_pntU[l_nCountU].Y= l_pntD[i].Y + l_nTipY -l_nRadius*2;
				l_nCountU++;
			}
			m_XlsDraw.MakeCircleArc(l_pntD,l_Rectangle,ref l_nCountD,180,270);
			for(i=0;i<l_nCountD;i++)
			{
				l_pntU[l_nCountU].X= l_pntD[i].X +siz.Width/2;
				l_pntU[l_nCountU].Y= l_pntD[i].Y ;
				l_nCountU++;
			}
			PointCheck(l_pntU,ref l_nCountU);
			SegmentDraw(pos,siz,l_pntU,l_nCountU,Shape,xlShapeMode.all,100);

		}
		private void RightCurlyBrace(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=0,cnt2=0;
			// The end arcs have a height of dx*2, taken from the first adjust value; the tip
			// position tipY comes from the second.
			int dx=siz.Height*Shape.m_nYellowPoint1/21600;
			Rectangle rc1=new Rectangle(0,0,siz.Width,dx*2);

			
			Point []lnorm=new Point[80];
			Point [] upper=new Point[80];
			int tipY=siz.Height*Shape.m_nYellowPoint2/21600;
			int i;

			m_XlsDraw.MakeCircleArc(upper,rc1,ref cnt,270,360);
			for(i=0;i<cnt;i++)
			{
				lnorm[cnt2].X=upper[i].X  - siz.Width/2;
				lnorm[cnt2].Y= upper[i].Y ;
				cnt2++;
			}
			m_XlsDraw.MakeCircleArc(upper,rc1,ref cnt,90,180);
			for(i=cnt -1;i>=0;i--)
			{
				lnorm[cnt2].X=upper[i].X  +siz.Width/2;
				lnorm[cnt2].Y= upper[i].Y + tipY  -dx*2;
				cnt2++;
			}
			m_XlsDraw.MakeCircleArc(upper,rc1,ref cnt,180,270);
			for(i=cnt -1;i>=0;i--)
			{
				lnorm[cnt2].X=upper[i].X  +siz.Width/2;
				lnorm[cnt2].Y= upper[i].Y + tipY ;
				cnt2++;
			}
			m_XlsDraw.MakeCircleArc(upper,rc1,ref cnt,0,90);
			for(i=0;i<cnt;i++)
			{
				lnorm[cnt2].X=upper[i].X  - siz.Width/2;
				lnorm[cnt2].Y= upper[i].Y + siz.Height - dx*2;
				cnt2++;
			}
			PointCheck(lnorm,ref cnt2);
			SegmentDraw(pos,siz,lnorm,cnt2,Shape,xlShapeMode.all, 100);
		}
		private static int[] lineNormal   = new int[] { 0, 152400, 635000, 254000, 0 };
	}
}
