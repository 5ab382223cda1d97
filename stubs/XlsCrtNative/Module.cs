// Replacement for the native .xls engine (XlsCrt.dll) that XlsCrtR.XlsCrt calls as XlsCrtR.Module.
// The engine itself cannot be had; this stand-in does its work on .xls (BIFF8) files through NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using NPOI;
using NPOI.HSSF.UserModel;

namespace XlsCrtR
{
	// CExcelCtrl : ラッパーが確保する制御ブロック(256バイト目からキーワード)
	[StructLayout(LayoutKind.Sequential, Size = 512)]
	public struct CExcelCtrl { }
	public struct HENHMETAFILE__ { }
	// 1セル属性(short×26)
	[StructLayout(LayoutKind.Sequential, Size = 52)]
	public struct CELLATTR_t { }
	[StructLayout(LayoutKind.Sequential)]
	public struct tagRECT { public int left, top, right, bottom; }
	[StructLayout(LayoutKind.Sequential, Size = 398)]
	public struct SHAPEDATA_t { }
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	public struct SHAPEPOS_t { }

	public static unsafe partial class Module
	{
		const string NotYet = "Replace the native .xls engine behind XlsCrtR.Module (stubs/, over NPOI) so that XlsCrt's own calls work on real files";

		#region メモリ・文字列
		public static void* @new(uint size)
		{
			IntPtr p = Marshal.AllocHGlobal((int)size);
			for (uint i = 0; i < size; i++)
				((byte*)p)[i] = 0;
			return (void*)p;
		}
		public static void delete(void* p)
		{
			if (p != null)
				Marshal.FreeHGlobal((IntPtr)p);
		}
		public static int lstrlenA(sbyte* s)
		{
			int n = 0;
			while (s[n] != 0) n++;
			return n;
		}
		public static sbyte* lstrcpyA(sbyte* dst, sbyte* src)
		{
			int n = 0;
			do { dst[n] = src[n]; } while (src[n++] != 0);
			return dst;
		}
		public static int WideCharToMultiByte(uint codePage, uint flags, ushort* wide, int wideLen, sbyte* mb, int mbLen, int defChar, int usedDef)
		{
			string s = new string((char*)wide);
			byte[] b = Ansi.GetBytes(s);
			int n = Math.Min(b.Length, mbLen - 1);
			Marshal.Copy(b, 0, (IntPtr)mb, n);
			mb[n] = 0;
			return n + 1;
		}
		// ANSIコードページ(CP932)
		internal static readonly Encoding Ansi = Encoding.GetEncoding(932);
		internal static string FromAnsi(sbyte* s)
		{
			return s == null ? null : new string(s, 0, lstrlenA(s), Ansi);
		}
		public static int DeleteObject(void* hObject) { return 1; }
		public static int GlobalUnlock(void* hMem) { return 0; }
		#endregion

		#region ブック
		// ブック管理情報
		internal class Book
		{
			public HSSFWorkbook	Wb;			// ブック
			public string		Dst;		// 保存ファイル名
			public int			Mode;		// 1:新規作成  2:読み込み  3:上書き
			public int			Version;	// Excelのバージョン
			public int			Sheet;		// 選択シートNo
		}
		static readonly Dictionary<int, Book> m_Books = new Dictionary<int, Book>();
		static int m_nNextBook = 0;

		// ハンドルからブックを得る(無ければnull)
		internal static Book GetBook(int hBook)
		{
			Book b;
			lock (m_Books)
				return m_Books.TryGetValue(hBook, out b) ? b : null;
		}

		// ブックを登録してハンドルを返す
		static int AddBook(Book b)
		{
			lock (m_Books)
			{
				int h = m_nNextBook++;
				m_Books[h] = b;
				return h;
			}
		}

		// ブックを読み込む(失敗時は負のエラー番号)
		static int OpenFile(string file, int mode, string dst)
		{
			if (string.IsNullOrEmpty(file))
				return -3;				// errNotOpen
			try
			{
				using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					Book b = new Book();
					b.Wb = new HSSFWorkbook(fs);
					b.Mode = mode;
					b.Dst = dst ?? file;
					b.Version = 97;
					return AddBook(b);
				}
			}
			catch (EncryptedDocumentException)
			{
				return -304;			// errProtect
			}
			catch (Exception)
			{
				return -1;				// errDontOpen
			}
		}

		// ブックを書き込んで閉じる
		static int CloseFile(int hBook, bool save)
		{
			Book b = GetBook(hBook);
			if (b == null)
				return 2;				// errFileHandle
			lock (m_Books)
				m_Books.Remove(hBook);
			if (!save)
				return 0;
			try
			{
				using (FileStream fs = new FileStream(b.Dst, FileMode.Create, FileAccess.Write))
					b.Wb.Write(fs);
			}
			catch (Exception)
			{
				return 5;				// errWrite
			}
			return 0;
		}

		public static int XM_CreateVW(ushort* fileName, int sheetMax, int version)
		{
			string file = new string((char*)fileName);
			if (file.Length == 0)
				return -3;				// errNotOpen
			Book b = new Book();
			b.Wb = new HSSFWorkbook();
			for (int i = 1; i <= sheetMax; i++)
				b.Wb.CreateSheet("Sheet" + i);
			b.Mode = 1;
			b.Dst = file;
			b.Version = version;
			return AddBook(b);
		}
		public static int XM_ReadOpenW(ushort* fileName) { return OpenFile(new string((char*)fileName), 2, null); }
		public static int XM_OpenW(ushort* src, ushort* dst) { return OpenFile(new string((char*)src), 3, dst == null ? null : new string((char*)dst)); }
		public static int XM_Close(int hBook) { return CloseFile(hBook, true); }
		public static int XM_Cancel(int hBook) { return CloseFile(hBook, false); }
		public static int XM_ReadClose(int hBook) { return CloseFile(hBook, false); }
		public static int XM_OpenClose(int hBook, int save) { return CloseFile(hBook, save != 0); }
		public static int XM_GetVersion(int hBook) { throw new NotImplementedException(NotYet); }
		public static int XM_GetVersionEx(int hBook) { throw new NotImplementedException(NotYet); }
		#endregion

		#region シート
		public static int XM_GetSheetCount(int hBook)
		{
			Book b = GetBook(hBook);
			return b == null ? 0 : b.Wb.NumberOfSheets;
		}
		public static int XM_SelSheetNo(int hBook, int sheetNo)
		{
			Book b = GetBook(hBook);
			if (b == null)
				return 2;				// errFileHandle
			if (sheetNo < 0 || sheetNo >= b.Wb.NumberOfSheets)
				return 4;				// errSheetNo
			b.Sheet = sheetNo;
			return 0;
		}
		public static int XM_SetActiveSheet(int hBook, int sheetNo) { throw new NotImplementedException(NotYet); }
		public static int XM_GetActiveSheet(int hBook) { throw new NotImplementedException(NotYet); }
		public static int XM_SetAddSheet(int hBook, int count) { throw new NotImplementedException(NotYet); }
		public static int XM_SetDelSheet(int hBook, int sheetNo, int count) { throw new NotImplementedException(NotYet); }
		public static int XM_CopySheetW(int hBook, int sheetNo, int insertPos, ushort* sheetName) { throw new NotImplementedException(NotYet); }
		public static int XM_SheetName(int hBook, int sheetNo, sbyte* name) { throw new NotImplementedException(NotYet); }
		public static int XM_SetRefSheetW(int hBook, int sheetNo, ushort* refSheet) { throw new NotImplementedException(NotYet); }
		public static int XM_SetKeyWord(sbyte* keyWord) { throw new NotImplementedException(NotYet); }
		public static int XM_SetDefFont(int hBook, sbyte* fontName, double point) { throw new NotImplementedException(NotYet); }
		public static int XM_SetGridMode(int hBook, int sheetNo, int mode) { throw new NotImplementedException(NotYet); }
		public static int XM_SetZoom(int hBook, int sheetNo, int zoom) { throw new NotImplementedException(NotYet); }
		public static int XM_FmtNo(int hBook, sbyte* format) { throw new NotImplementedException(NotYet); }
		#endregion

		#region ページ設定
		public static int XM_SetPageMode(int hBook, int sheetNo, int pageMode, int scale, int orientation, int headerMargin, int footerMargin) { throw new NotImplementedException(NotYet); }
		public static int XM_SetPageMode2(int hBook, int sheetNo, int orientation, int scale, int fitWidth, int fitHeight, int paperSize, int quality, int pageStart) { throw new NotImplementedException(NotYet); }
		public static int XM_SetMargin(int hBook, int sheetNo, short left, short right, short top, short bottom) { throw new NotImplementedException(NotYet); }
		public static int XM_SetMargin2(int hBook, int sheetNo, short left, short right, short top, short bottom, short header, short footer) { throw new NotImplementedException(NotYet); }
		public static int XM_SetPaperSize(int hBook, int sheetNo, ushort height, ushort width, sbyte* paperName, sbyte* printerName) { throw new NotImplementedException(NotYet); }
		public static int XM_PrintCenter(int hBook, int sheetNo, short center) { throw new NotImplementedException(NotYet); }
		public static int XM_SetSheetMode(int hBook, int sheetNo, int grid, int blackWhite, int draft, int headNo, int comment, int order) { throw new NotImplementedException(NotYet); }
		public static int XM_PutHeadFooterW(int hBook, int sheetNo, ushort* left, ushort* center, ushort* right, int kind) { throw new NotImplementedException(NotYet); }
		public static int XM_GetHeadFootW(int hBook, int sheetNo, ushort* head, ushort* foot) { throw new NotImplementedException(NotYet); }
		#endregion

		#region 行・列
		public static int XM_RowDelete(int hBook, int sheetNo, int sy, int count) { throw new NotImplementedException(NotYet); }
		public static int XM_RowClear(int hBook, int sheetNo, int sy, int count) { throw new NotImplementedException(NotYet); }
		public static int XM_RowInsert(int hBook, int sheetNo, int sy, int count) { throw new NotImplementedException(NotYet); }
		public static int XM_RowCopy(int hBook, int sheetNo, int sy, int dy) { throw new NotImplementedException(NotYet); }
		public static int XM_RowPaste(int hBook, int sheetNo, int dy) { throw new NotImplementedException(NotYet); }
		public static int XM_RowCopyEx(int hBook, int sheetNo, int sy, int count, int dstSheetNo, int dy) { throw new NotImplementedException(NotYet); }
		public static int XM_ColumnDelete(int hBook, int sheetNo, int sx, int count) { throw new NotImplementedException(NotYet); }
		public static int XM_ColumnClear(int hBook, int sheetNo, int sx, int count) { throw new NotImplementedException(NotYet); }
		public static int XM_ColumnInsert(int hBook, int sheetNo, int sx, int count) { throw new NotImplementedException(NotYet); }
		public static int XM_ColumnCopy(int hBook, int sheetNo, int sx, int dx) { throw new NotImplementedException(NotYet); }
		public static int XM_ColumnPaste(int hBook, int sheetNo, int dx) { throw new NotImplementedException(NotYet); }
		#endregion

		#region CExcelCtrl
		public static int ExcelCtrlHeaderFooter(CExcelCtrl* ctrl, int hBook, int sheetNo, ushort* headL, ushort* headC, ushort* headR, ushort* footL, ushort* footC, ushort* footR, int allPage) { throw new NotImplementedException(NotYet); }
		public static int ExcelCtrlFontHeight(CExcelCtrl* ctrl, sbyte* fontName, int point) { throw new NotImplementedException(NotYet); }
		#endregion

		#region 読み込み
		public static int XM_GetfMCellCnt(int hBook, int sheetNo) { throw new NotImplementedException(NotYet); }
		public static int XM_GetfMCellScope(int hBook, int sheetNo, tagRECT* rect, int count) { throw new NotImplementedException(NotYet); }
		public static int XM_GetColXfNo(int hBook, int sheetNo, int column) { throw new NotImplementedException(NotYet); }
		public static int XM_GetColWidth(int hBook, int sheetNo, int column) { throw new NotImplementedException(NotYet); }
		public static double XM_GetRowHeight(int hBook, int sheetNo, int row) { throw new NotImplementedException(NotYet); }
		public static int XM_GetVBreak(int hBook, int sheetNo, int* vbreak, int vcount) { throw new NotImplementedException(NotYet); }
		public static int XM_GetHBreak(int hBook, int sheetNo, int* hbreak, int hcount) { throw new NotImplementedException(NotYet); }
		public static int XM_GetShapeData(int hBook, int sheetNo, int pos, SHAPEDATA_t* data, SHAPEPOS_t* shapePos) { throw new NotImplementedException(NotYet); }
		#endregion
	}
}
