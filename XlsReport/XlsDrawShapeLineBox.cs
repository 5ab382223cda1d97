/*
 * Draws a straight line with arrowheads and three box shapes in the shape's own coordinates, with
 * (0,0) at the top-left of a siz-sized box. The xlShapeMode flags tell SegmentDraw whether a point
 * list is filled, stroked or both. LineDraw builds the two line points, lets ArrowHead add closed
 * arrow polygons to one buffer and shorten the line, then offsets and rotates both lists the same
 * way before PolylineEx draws them. Rectangular, PictureFrame and Memo take an inset dx from
 * m_nYellowPoint1 divided by 21600.
 */
using System;
using System.Drawing;

namespace XlsReport
{
	// 図形の描画部分
	internal class xlShapeMode
	{
		public const byte fill = 1;		// 塗りつぶし
		public const byte line = 2;		// 線
		public const byte all = fill | line;
	}

	public partial class XlsDrawShape
	{
		// 直線(矢印付き)
		private void LineDraw(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=2;
			Point []lnorm=new Point[cnt];
			lnorm[1].X=siz.Width;
			lnorm[1].Y=siz.Height;
			// 160 points hold two heads: a circle head takes at most 73 points from MakeCircleArc,
			// and its last point already repeats the first, so closing adds none.
			Point []arrow=new Point[160];
			int acnt=0;
			ArrowHead(lnorm,0,Shape.m_ShapeLine.bArrowStyleS,Shape.m_ShapeLine.bArrowSizeS,Shape.m_ShapeLine.nWidth,arrow,ref acnt);
			ArrowHead(lnorm,1,Shape.m_ShapeLine.bArrowStyleE,Shape.m_ShapeLine.bArrowSizeE,Shape.m_ShapeLine.nWidth,arrow,ref acnt);
			Array.Resize(ref arrow,acnt);

			Point rotpos=GetAnglePoint(pos,siz,Shape);
			m_XlsDraw.PolyOffset(rotpos.X,rotpos.Y,Shape.m_nAngle,lnorm,cnt);
			m_XlsDraw.PolyOffset(rotpos.X,rotpos.Y,Shape.m_nAngle,arrow,acnt);
			m_XlsDraw.PolylineEx(lnorm,cnt,Shape.m_ShapeLine.nWidth,Shape.m_ShapeLine.nStyle,Shape.m_ShapeLine.clrForeColor,Shape.m_ShapeLine.clrBackColor,arrow);
		}

		// 矢印の多角形を閉じた形で追加し、線の端を矢印の中へ戻す
		private void ArrowHead(Point[] pt,int tip,byte style,byte size,int nWidth,Point[] arrow,ref int acnt)
		{
			Point end=pt[tip];
			Point from=pt[1-tip];
			double dist=Math.Sqrt((double)(end.X-from.X)*(end.X-from.X)+(double)(end.Y-from.Y)*(end.Y-from.Y));
			// A zero-length line has no direction, so no head is added and the line end is not
			// moved.
			if(style==(byte)xlArrowType.aatNone || dist==0)
			{
				return;
			}
			// 長さ・幅 (1/600インチ → ドット)
			double len=0,wid=0;
			GetArrowPos((byte)(size&0xC0),nWidth,ref len);
			GetArrowPos((byte)(size&0x30),nWidth,ref wid);
			// len and wid are in 1/600 inch; times 1524 gives EMU (914400 per inch / 600), which
			// ConvertValue turns into dots. w is half the head's width.
			double l=m_XlsDraw.ConvertValue((uint)(len*1524));
			double w=m_XlsDraw.ConvertValue((uint)(wid*1524))/2.0;
			double t=Math.Max(1,m_XlsDraw.ConvertValue((uint)nWidth));

			// 先端からの(線方向, 直角方向)の座標
			double[] head;
			double back=l/2;
			switch((xlArrowType)style)
			{
				case xlArrowType.aatEdge:
					// Pairs are (along the line, across it) with the tip at 0,0 and negative
					// values pointing back toward the other end; this head has a notch at three
					// quarters of its length.
					head=new double[]{0,0, -l,w, -l*3/4,0, -l,-w};
					break;
				case xlArrowType.aatRhombic:
					head=new double[]{l/2,0, 0,w, -l/2,0, 0,-w};
					back=0;
					break;
				case xlArrowType.aatCircle:
					Point[] circle=new Point[80];
					int n=0;
					m_XlsDraw.MakeCircleArc(circle,new Rectangle(0,0,(int)l,(int)(w*2)),ref n,0,360);
					head=new double[n*2];
					for(int i=0;i<n;i++)
					{
						head[i*2]=circle[i].X-l/2;
						head[i*2+1]=circle[i].Y-w;
					}
					back=0;
					break;
				case xlArrowType.aatLine:
					back=t*Math.Sqrt(l*l+w*w)/Math.Max(w,1);
					head=new double[]{0,0, -l,w, -l-back,w, -back,0, -l-back,-w, -l,-w};
					break;
				default:
					head=new double[]{0,0, -l,w, -l,-w};
					break;
			}
			double ux=(end.X-from.X)/dist;
			double uy=(end.Y-from.Y)/dist;
			int start=acnt;
			for(int i=0;i<head.Length;i+=2)
			{
				arrow[acnt].X=end.X+(int)Math.Round(head[i]*ux-head[i+1]*uy);
				arrow[acnt].Y=end.Y+(int)Math.Round(head[i]*uy+head[i+1]*ux);
				acnt++;
			}
			// Closing each polygon on its first point is what PolylineEx looks for to split the
			// buffer into separate heads.
			if(arrow[acnt-1]!=arrow[start])
			{
				arrow[acnt++]=arrow[start];
			}
			// Pulls the line end back inside the head. Example: l = 20 dots on a rightward line
			// with a plain head gives back = 10, so the end moves 10 dots left.
			pt[tip].X=end.X-(int)Math.Round(ux*back);
			pt[tip].Y=end.Y-(int)Math.Round(uy*back);
		}

		// 直方体
		private void Rectangular(Point pos,Size siz,XlsShape Shape)
		{
			// Example: siz 200 by 100 and m_nYellowPoint1 5400 give dx = 100*5400/21600 = 25, the
			// depth of the top and side faces.
			int dx=(siz.Width < siz.Height ? siz.Width : siz.Height) * Shape.m_nYellowPoint1/21600;
			Point []front=new Point[]{new Point(0,dx),new Point(siz.Width-dx,dx),new Point(siz.Width-dx,siz.Height),new Point(0,siz.Height),new Point(0,dx)};
			Point []top=new Point[]{new Point(0,dx),new Point(dx,0),new Point(siz.Width,0),new Point(siz.Width-dx,dx),new Point(0,dx)};
			Point []side=new Point[]{new Point(siz.Width-dx,dx),new Point(siz.Width,0),new Point(siz.Width,siz.Height-dx),new Point(siz.Width-dx,siz.Height),new Point(siz.Width-dx,dx)};
			Point []outer=new Point[]{new Point(0,dx),new Point(dx,0),new Point(siz.Width,0),new Point(siz.Width,siz.Height-dx),new Point(siz.Width-dx,siz.Height),new Point(0,siz.Height),new Point(0,dx)};
			Point []edge=new Point[]{new Point(0,dx),new Point(siz.Width-dx,dx),new Point(siz.Width-dx,siz.Height)};
			int cnt=7;
			PointCheck(outer,ref cnt);
			SegmentDraw(pos,siz,front,5,Shape,xlShapeMode.fill,100);
			SegmentDraw(pos,siz,top,5,Shape,xlShapeMode.fill,120);
			SegmentDraw(pos,siz,side,5,Shape,xlShapeMode.fill,80);
			SegmentDraw(pos,siz,outer,cnt,Shape,xlShapeMode.line,100);
			SegmentDraw(pos,siz,edge,3,Shape,xlShapeMode.line,100);
			SegmentDraw(pos,siz,new Point[]{new Point(siz.Width-dx,dx),new Point(siz.Width,0)},2,Shape,xlShapeMode.line,100);
		}

		// 額縁
		private void PictureFrame(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=5;
			int dx=(siz.Width < siz.Height ? siz.Width : siz.Height) * Shape.m_nYellowPoint1/21600;
			Point []lnorm=new Point[]{new Point(0,0),new Point(siz.Width,0),new Point(siz.Width,siz.Height),new Point(0,siz.Height),new Point(0,0)};
			Point []inner=new Point[]{new Point(dx,dx),new Point(siz.Width-dx,dx),new Point(siz.Width-dx,siz.Height-dx),new Point(dx,siz.Height-dx),new Point(dx,dx)};
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all,100);
			SegmentDraw(pos,siz,inner,cnt,Shape,xlShapeMode.all,100);
			// Index i is the same corner in lnorm and inner, so each segment joins matching
			// corners of the outer and inner frames.
			for(int i=0;i<4;i++)
			{
				SegmentDraw(pos,siz,new Point[]{lnorm[i],inner[i]},2,Shape,xlShapeMode.line,100);
			}
		}

		// メモ(右下の角を折る)
		private void Memo(Point pos,Size siz,XlsShape Shape)
		{
			int cnt=6;
			// Uses 21600 minus the yellow point, so a larger m_nYellowPoint1 gives a smaller fold.
			// Example: 100 by 100 with 18900 gives dx = 100*2700/21600 = 12.
			int dx=(siz.Width < siz.Height ? siz.Width : siz.Height) * (21600-Shape.m_nYellowPoint1)/21600;
			Point []lnorm=new Point[cnt];
			lnorm[1].X=siz.Width;
			lnorm[2].X=siz.Width;
			lnorm[2].Y=siz.Height-dx;
			lnorm[3].X=siz.Width-dx;
			lnorm[3].Y=siz.Height;
			lnorm[4].Y=siz.Height;
			PointCheck(lnorm,ref cnt);
			SegmentDraw(pos,siz,lnorm,cnt,Shape,xlShapeMode.all,100);
			Point []fold=new Point[]{new Point(siz.Width-dx,siz.Height),new Point(siz.Width-dx*4/5,siz.Height-dx*4/5),new Point(siz.Width,siz.Height-dx),new Point(siz.Width-dx,siz.Height)};
			SegmentDraw(pos,siz,fold,4,Shape,xlShapeMode.all,80);
		}
	}
}
