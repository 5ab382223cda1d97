using System;
using System.Drawing;
using System.Drawing.Imaging;
/*
XlsCrt .NET用 ラッパークラス (セル操作)
*/
namespace XlsCrtR
{
	public partial class XlsCrt
	{
		protected void SetAttr(xlAttr attr, string str, double dbl, int nVal) { throw new NotImplementedException(NotYetCell); }
		public void Func2(string func, object ans) { throw new NotImplementedException(NotYetCell); }
		public double ColWidthEx { get { throw new NotImplementedException(NotYetCell); } set { throw new NotImplementedException(NotYetCell); } }
		public double RowHeight2 { get { throw new NotImplementedException(NotYetCell); } set { throw new NotImplementedException(NotYetCell); } }
		public object Value { get { throw new NotImplementedException(NotYetCell); } set { throw new NotImplementedException(NotYetCell); } }
		public void Value2(object value, int attrNo) { throw new NotImplementedException(NotYetCell); }
		public bool Break { set { throw new NotImplementedException(NotYetCell); } }
		public int AttrNo { get { throw new NotImplementedException(NotYetCell); } }
		public void Clear() { throw new NotImplementedException(NotYetCell); }
		public void Copy(string cell) { throw new NotImplementedException(NotYetCell); }
		public void Paste() { throw new NotImplementedException(NotYetCell); }
		public string Format { set { throw new NotImplementedException(NotYetCell); } }
		public double FontPoint { set { throw new NotImplementedException(NotYetCell); } }
		public xlColor FontColor { set { throw new NotImplementedException(NotYetCell); } }
		public xlFontStyle FontStyle { set { throw new NotImplementedException(NotYetCell); } }
		public xlFontULine FontULine { set { throw new NotImplementedException(NotYetCell); } }
		public xlLineStyle LineTop { set { throw new NotImplementedException(NotYetCell); } }
		public xlLineStyle LineBottom { set { throw new NotImplementedException(NotYetCell); } }
		public xlLineStyle LineLeft { set { throw new NotImplementedException(NotYetCell); } }
		public xlLineStyle LineRight { set { throw new NotImplementedException(NotYetCell); } }
		public xlLineStyle LineLeftUp { set { throw new NotImplementedException(NotYetCell); } }
		public xlLineStyle LineRightUp { set { throw new NotImplementedException(NotYetCell); } }
		public void Box(xlLineStyle nStyle, xlBoxType nType) { throw new NotImplementedException(NotYetCell); }
		public xlPattern Pattern { set { throw new NotImplementedException(NotYetCell); } }
		public xlColor BackColor { set { throw new NotImplementedException(NotYetCell); } }
		public xlPosHorz PosHorz { set { throw new NotImplementedException(NotYetCell); } }
		public xlPosVert PosVert { set { throw new NotImplementedException(NotYetCell); } }
		public xlPosTurn PosTurn { set { throw new NotImplementedException(NotYetCell); } }
		public bool OverReturn { set { throw new NotImplementedException(NotYetCell); } }
		public bool Fit { set { throw new NotImplementedException(NotYetCell); } }
		public bool Joint { set { throw new NotImplementedException(NotYetCell); } }
		public Size get_MaxData(xlPoint pt) { throw new NotImplementedException(NotYetCell); }
		public Size get_MaxArea(xlPoint pt) { throw new NotImplementedException(NotYetCell); }
		public int get_SheetNo2(string sheetName) { throw new NotImplementedException(NotYetCell); }
		public Size GetCellPos(string cell) { throw new NotImplementedException(NotYetCell); }
		public void GetBreakCnt(ref int nBreak, ref int nSkip) { throw new NotImplementedException(NotYetCell); }
		public void SetClipboard(IntPtr hWnd, Metafile mf) { throw new NotImplementedException("Canvas drawing on a cell: the other half of XlsCanvas, and the canvas in preview, print and saved files"); }
	}
}
