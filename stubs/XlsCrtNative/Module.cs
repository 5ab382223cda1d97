// Replacement for the native .xls engine (XlsCrt.dll) that XlsCrtR.XlsCrt calls as XlsCrtR.Module.
// The engine itself cannot be had; this stand-in does its work on .xls (BIFF8) files through NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using NPOI;
using NPOI.HSSF.Model;
using NPOI.HSSF.Record;
using NPOI.HSSF.Record.Aggregates;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;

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
		#region メモリ・文字列
		// 確保したブロックのサイズ(件数を渡されない XM_GetShapeData が使う)
		static readonly Dictionary<IntPtr, uint> m_Sizes = new Dictionary<IntPtr, uint>();
		/// <summary>
		/// Memory is zero-filled here, while C++ operator new leaves it uninitialized.
		/// </summary>
		public static void* @new(uint size)
		{
			IntPtr p = Marshal.AllocHGlobal((int)size);
			for (uint i = 0; i < size; i++)
				((byte*)p)[i] = 0;
			lock (m_Sizes)
				m_Sizes[p] = size;
			return (void*)p;
		}
		public static void delete(void* p)
		{
			if (p != null)
			{
				lock (m_Sizes)
					m_Sizes.Remove((IntPtr)p);
				Marshal.FreeHGlobal((IntPtr)p);
			}
		}
		// @newで確保したブロックのサイズ(不明なら0)
		internal static uint SizeOf(void* p)
		{
			uint n;
			lock (m_Sizes)
				return m_Sizes.TryGetValue((IntPtr)p, out n) ? n : 0;
		}
		/// <summary>
		/// A null pointer is read here, unlike Windows lstrlenA, which returns 0 for null.
		/// </summary>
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
		/// <summary>
		/// Unlike Windows WideCharToMultiByte, codePage, flags, wideLen, defChar and usedDef are
		/// ignored: the source is always read up to its NUL and encoded as CP932, and output longer
		/// than the buffer is cut to mbLen - 1 bytes plus a NUL instead of failing, and an mbLen of
		/// 0 does not return the needed size.
		/// </summary>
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
		/// <summary>
		/// Nothing is freed and 1 is always returned, whereas Windows DeleteObject frees the GDI
		/// object and returns 0 for an invalid handle.
		/// </summary>
		public static int DeleteObject(void* hObject) { return 1; }
		/// <summary>
		/// No lock count is kept and 0 is always returned, whereas Windows GlobalUnlock decrements
		/// the lock count and returns nonzero while the memory stays locked.
		/// </summary>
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
			public RowBuf		RowCopy;	// 行コピーバッファ(XM_RowCopy dy=-1)
			public ColBuf		ColCopy;	// 列コピーバッファ(XM_ColumnCopy dx=-1)
			public Dictionary<ISheet, string> RefSheet = new Dictionary<ISheet, string>();	// 参照シート名
			public List<NameRecord> PrintNames = new List<NameRecord>();	// コピーに付けた印刷範囲・タイトル(NPOIの名前の一覧には無い)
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
				b.Wb.CreateSheet("Sheet" + i).FitToPage = false;		// NPOIの新しいシートは1×1ページに合わせるので、Excelと同じく等倍にする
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
		// Excelのバージョン(97/2000/2002/2003、読み込んだBIFF8ブックは97、0は未対応)
		public static int XM_GetVersion(int hBook)
		{
			Book b = GetBook(hBook);
			return b == null ? 0 : b.Version;
		}
		// BOFレコードのバージョン(BIFF8は0x0600)
		public static int XM_GetVersionEx(int hBook)
		{
			Book b = GetBook(hBook);
			BOFRecord bof = b == null ? null : b.Wb.Workbook.Records[0] as BOFRecord;
			return bof == null ? 0 : bof.Version;
		}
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
		public static int XM_SetActiveSheet(int hBook, int sheetNo)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			Book b = GetBook(hBook);
			b.Wb.SetActiveSheet(sheetNo);
			b.Wb.SetSelectedTab(sheetNo);
			return 0;
		}
		public static int XM_GetActiveSheet(int hBook)
		{
			Book b = GetBook(hBook);
			return b == null ? -1 : b.Wb.ActiveSheetIndex;
		}
		public static int XM_SetAddSheet(int hBook, int count)
		{
			Book b = GetBook(hBook);
			if (b == null)
				return 2;				// errFileHandle
			for (int i = 0; i < count; i++)
				b.Wb.CreateSheet(NewSheetName(b.Wb)).FitToPage = false;
			return 0;
		}
		public static int XM_SetDelSheet(int hBook, int sheetNo, int count)
		{
			Book b = GetBook(hBook);
			if (b == null)
				return 2;				// errFileHandle
			// 全シートは削除できない
			if (sheetNo < 0 || count <= 0 || sheetNo + count > b.Wb.NumberOfSheets || count >= b.Wb.NumberOfSheets)
				return 4;				// errSheetNo
			for (int i = 0; i < count; i++)
			{
				for (int n = b.Wb.Workbook.NumNames - 1; n >= 0; n--)	// コピーに付けた印刷範囲・タイトルはシートと共に消す
				{
					NameRecord r = b.Wb.Workbook.GetNameRecord(n);
					if (r.SheetNumber == sheetNo + 1 && b.PrintNames.Remove(r))
						b.Wb.Workbook.RemoveName(n);
				}
				b.Wb.RemoveSheetAt(sheetNo);
			}
			if (b.Sheet >= b.Wb.NumberOfSheets)
				b.Sheet = b.Wb.NumberOfSheets - 1;
			return 0;
		}
		// シートをコピーして insertPos の位置に挿入する(名前がnullなら自動命名)
		public static int XM_CopySheetW(int hBook, int sheetNo, int insertPos, ushort* sheetName)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			Book b = GetBook(hBook);
			HSSFWorkbook wb = b.Wb;
			ISheet copy = null;
			Dictionary<NameRecord, ISheet> names = GetPrintNames(wb);
			try
			{
				int nRefs = ExternSheetRefs(wb).Count;
				copy = wb.CloneSheet(sheetNo);
				// NPOIは足したシートにも EXTERNSHEET の参照を足す(シートを削除しても残る)。まだどこからも使われていないので取り除く
				IList<RefSubRecord> refs = ExternSheetRefs(wb);
				if (refs.Count == nRefs + 1)
					refs.RemoveAt(nRefs);
				if (sheetName != null)
					wb.SetSheetName(wb.GetSheetIndex(copy), new string((char*)sheetName));
				wb.SetSheetOrder(copy.SheetName, Math.Min(insertPos, wb.NumberOfSheets - 1));
			}
			catch (Exception)
			{
				if (copy != null)		// 名前の重複など: コピーを取り消す
					wb.RemoveSheetAt(wb.GetSheetIndex(copy));
				return -1;				// errCopy
			}
			// 印刷範囲・印刷タイトルはブックの名前で、NPOIはシートを並べ替えても付け替えないので付け直す。
			// Excelのシートのコピーと同じく、コピーにも元のシートのものを付ける
			foreach (KeyValuePair<NameRecord, ISheet> n in names)
				SetPrintName(wb, n.Key, wb.GetSheetIndex(n.Value), names.Keys);
			foreach (KeyValuePair<NameRecord, ISheet> n in names)
				if (n.Value == sh)
				{
					NameRecord r = wb.Workbook.CreateBuiltInName(n.Key.BuiltInName, wb.GetSheetIndex(copy) + 1);
					r.NameDefinition = n.Key.NameDefinition;
					SetPrintName(wb, r, wb.GetSheetIndex(copy), names.Keys);
					b.PrintNames.Add(r);
				}
			return 0;
		}
		// シートの印刷範囲・印刷タイトル(組み込みの名前)とそのシート
		static Dictionary<NameRecord, ISheet> GetPrintNames(HSSFWorkbook wb)
		{
			Dictionary<NameRecord, ISheet> names = new Dictionary<NameRecord, ISheet>();
			for (int i = 0; i < wb.Workbook.NumNames; i++)
			{
				NameRecord r = wb.Workbook.GetNameRecord(i);
				if (r.IsBuiltInName && (r.BuiltInName == NameRecord.BUILTIN_PRINT_AREA || r.BuiltInName == NameRecord.BUILTIN_PRINT_TITLE)
					&& r.SheetNumber > 0 && r.SheetNumber <= wb.NumberOfSheets)
					names[r] = wb.GetSheetAt(r.SheetNumber - 1);
			}
			return names;
		}
		// 名前をシート sheetIdx のものにし、参照をそのシートを指す EXTERNSHEET の参照にする(skip の名前は付け直し中)
		static void SetPrintName(HSSFWorkbook wb, NameRecord r, int sheetIdx, ICollection<NameRecord> skip)
		{
			int ext = CheckExternSheet(wb, sheetIdx, skip);
			Ptg[] ptgs = r.NameDefinition;
			foreach (Ptg p in ptgs)
			{
				if (p is Area3DPtg)
					((Area3DPtg)p).ExternSheetIndex = ext;
				else if (p is Ref3DPtg)
					((Ref3DPtg)p).ExternSheetIndex = ext;
			}
			r.SheetNumber = sheetIdx + 1;
			r.NameDefinition = ptgs;
		}

		static readonly FieldInfo m_LinkTable = typeof(InternalWorkbook).GetField("linkTable", BindingFlags.Instance | BindingFlags.NonPublic);
		// ブックの EXTERNSHEET の参照の並び(無ければ空)
		static IList<RefSubRecord> ExternSheetRefs(HSSFWorkbook wb)
		{
			object lt = m_LinkTable.GetValue(wb.Workbook);
			if (lt == null)
				return new RefSubRecord[0];
			object es = lt.GetType().GetField("_externSheetRecord", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lt);
			return (IList<RefSubRecord>)typeof(ExternSheetRecord).GetField("_list", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(es);
		}
		// シートを指す EXTERNSHEET の参照の番号。新しく足す時は、削除したシートの参照でどこからも使われていないものを
		// 使い直す(NPOIは削除したシートの参照を残すので、シートのコピーと削除を繰り返すとレコードの上限を越える)
		static int CheckExternSheet(HSSFWorkbook wb, int sheetIdx, ICollection<NameRecord> skip)
		{
			int n = ExternSheetRefs(wb).Count;
			int ext = wb.Workbook.CheckExternSheet(sheetIdx);
			IList<RefSubRecord> refs = ExternSheetRefs(wb);
			if (refs.Count == n)
				return ext;				// 既にあった
			HashSet<int> used = null;		// 削除したシートの参照がある時だけ調べる
			for (int k = 0; k < n; k++)
				if (refs[k].FirstSheetIndex == -1 && refs[k].ExtBookIndex == refs[ext].ExtBookIndex && !(used = used ?? ExternsUsed(wb, skip)).Contains(k))
				{
					refs[k] = refs[ext];
					refs.RemoveAt(ext);
					return k;
				}
			return ext;
		}
		// 名前・数式が使う EXTERNSHEET の参照の番号
		static HashSet<int> ExternsUsed(HSSFWorkbook wb, ICollection<NameRecord> skip)
		{
			HashSet<int> used = new HashSet<int>();
			for (int i = 0; i < wb.Workbook.NumNames; i++)
				if (!skip.Contains(wb.Workbook.GetNameRecord(i)))
					AddExterns(wb.Workbook.GetNameRecord(i).NameDefinition, used);
			foreach (ISheet s in wb)
				foreach (IRow r in s)
					foreach (ICell c in r)
						if (c.CellType == CellType.Formula)
							AddExterns(((FormulaRecordAggregate)((HSSFCell)c).CellValueRecord).FormulaTokens, used);
			return used;
		}
		static void AddExterns(Ptg[] ptgs, HashSet<int> used)
		{
			foreach (Ptg p in ptgs)
				if (p is IExternSheetReferenceToken)
					used.Add(((IExternSheetReferenceToken)p).ExternSheetIndex);
		}
		public static int XM_SheetName(int hBook, int sheetNo, sbyte* name)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			try
			{
				GetBook(hBook).Wb.SetSheetName(sheetNo, FromAnsi(name));
			}
			catch (ArgumentException)
			{
				return 34;				// errParam(重複・長過ぎ)
			}
			return 0;
		}
		// 参照シート名(意味は未定義、保存のみ)
		public static int XM_SetRefSheetW(int hBook, int sheetNo, ushort* refSheet)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			GetBook(hBook).RefSheet[sh] = new string((char*)refSheet);
			return 0;
		}
		// キーワード(ブレイクワード)はブックに依らず保存のみ
		internal static string KeyWord;
		public static int XM_SetKeyWord(sbyte* keyWord)
		{
			KeyWord = FromAnsi(keyWord);
			return 0;
		}
		// 標準フォント(フォント0)
		public static int XM_SetDefFont(int hBook, sbyte* fontName, double point)
		{
			Book b = GetBook(hBook);
			if (b == null)
				return 2;				// errFileHandle
			if (point <= 0 || point > 409)
				return 37;				// errVarPoint
			IFont f = b.Wb.GetFontAt(0);
			f.FontName = FromAnsi(fontName);
			f.FontHeightInPoints = point;
			return 0;
		}
		public static int XM_SetGridMode(int hBook, int sheetNo, int mode)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			sh.DisplayGridlines = mode != 0;
			return 0;
		}
		public static int XM_SetZoom(int hBook, int sheetNo, int zoom)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			if (zoom < 10 || zoom > 400)
				return 34;				// errParam
			sh.SetZoom(zoom);
			return 0;
		}
		// 表示形式の番号(無ければ追加)
		public static int XM_FmtNo(int hBook, sbyte* format)
		{
			Book b = GetBook(hBook);
			return b == null ? 0 : b.Wb.CreateDataFormat().GetFormat(FromAnsi(format));
		}

		// ハンドル・シートNoからシートを得る(無ければnull)
		internal static HSSFSheet GetSheet(int hBook, int sheetNo)
		{
			Book b = GetBook(hBook);
			if (b == null || sheetNo < 0 || sheetNo >= b.Wb.NumberOfSheets)
				return null;
			return (HSSFSheet)b.Wb.GetSheetAt(sheetNo);
		}
		// GetSheetがnullのときのエラー番号
		internal static int SheetError(int hBook)
		{
			return GetBook(hBook) == null ? 2 : 4;		// errFileHandle / errSheetNo
		}
		// 未使用の "SheetN"
		static string NewSheetName(HSSFWorkbook wb)
		{
			int n = wb.NumberOfSheets + 1;
			while (wb.GetSheetIndex("Sheet" + n) >= 0)
				n++;
			return "Sheet" + n;
		}
		#endregion

		#region ページ設定
		const int NOCHG = -2;		// 変更なし(XL_NOCHG)

		// pageMode:用紙(DMPAPER) orientation:0横 2縦 余白はmm
		public static int XM_SetPageMode(int hBook, int sheetNo, int pageMode, int scale, int orientation, int headerMargin, int footerMargin)
		{
			int n = XM_SetPageMode2(hBook, sheetNo, orientation, scale, NOCHG, NOCHG, pageMode, NOCHG, NOCHG);
			if (n != 0)
				return n;
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			sh.SetMargin(MarginType.HeaderMargin, headerMargin / 25.4);
			sh.SetMargin(MarginType.FooterMargin, footerMargin / 25.4);
			return 0;
		}
		// 並びはExcelの「ページ」タブ: 向き,倍率,横/縦ページ数,用紙,印刷品質,先頭ページ番号 (-2は変更なし)
		public static int XM_SetPageMode2(int hBook, int sheetNo, int orientation, int scale, int fitWidth, int fitHeight, int paperSize, int quality, int pageStart)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			IPrintSetup ps = sh.PrintSetup;
			if (orientation == 0 || orientation == 2)
				ps.Landscape = orientation == 0;
			if (scale != NOCHG)
			{
				if (scale < 10 || scale > 400)
					return 34;			// errParam
				ps.Scale = (short)scale;
				sh.FitToPage = false;
			}
			if (fitWidth != NOCHG)
			{
				ps.FitWidth = (short)fitWidth;
				sh.FitToPage = true;
			}
			if (fitHeight != NOCHG)
			{
				ps.FitHeight = (short)fitHeight;
				sh.FitToPage = true;
			}
			if (paperSize != NOCHG)
				ps.PaperSize = (short)paperSize;
			if (quality != NOCHG)
				ps.HResolution = (short)quality;
			if (pageStart != NOCHG)
			{
				ps.UsePage = pageStart > 0;
				if (pageStart > 0)
					ps.PageStart = (short)pageStart;
			}
			return 0;
		}
		public static int XM_SetMargin(int hBook, int sheetNo, short left, short right, short top, short bottom)
		{
			return XM_SetMargin2(hBook, sheetNo, left, right, top, bottom, NOCHG, NOCHG);
		}
		// 余白(mm、負は変更なし)
		public static int XM_SetMargin2(int hBook, int sheetNo, short left, short right, short top, short bottom, short header, short footer)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			short[] mm = { left, right, top, bottom, header, footer };
			MarginType[] type = { MarginType.LeftMargin, MarginType.RightMargin, MarginType.TopMargin, MarginType.BottomMargin, MarginType.HeaderMargin, MarginType.FooterMargin };
			for (int i = 0; i < mm.Length; i++)
				if (mm[i] >= 0)
					sh.SetMargin(type[i], mm[i] / 25.4);
			return 0;
		}
		// 主な定形用紙(DMPAPER番号, 短辺mm, 長辺mm)
		static readonly double[,] m_Papers = {
			{ 1, 215.9, 279.4 }, { 3, 279.4, 431.8 }, { 5, 215.9, 355.6 }, { 7, 184.2, 266.7 },
			{ 8, 297, 420 }, { 9, 210, 297 }, { 11, 148, 210 }, { 12, 257, 364 }, { 13, 182, 257 },
			{ 43, 100, 148 }, { 70, 105, 148 }, { 88, 128, 182 } };
		// ユーザー定義用紙(0.1mm単位)
		// HSSFは自由サイズを保存できないので、最も近い定形用紙を設定し、
		// 指定サイズはシートの非表示名前 "XlsCrtPaperSize" に {高さ,幅}(0.1mm) で残す
		public static int XM_SetPaperSize(int hBook, int sheetNo, ushort height, ushort width, sbyte* paperName, sbyte* printerName)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			if (height == 0 || width == 0)
				return 34;				// errParam
			double s = Math.Min(height, width) / 10.0, l = Math.Max(height, width) / 10.0;
			int best = 0;
			for (int i = 1; i < m_Papers.GetLength(0); i++)
				if (Math.Abs(m_Papers[i, 1] - s) + Math.Abs(m_Papers[i, 2] - l) < Math.Abs(m_Papers[best, 1] - s) + Math.Abs(m_Papers[best, 2] - l))
					best = i;
			sh.PrintSetup.PaperSize = (short)m_Papers[best, 0];
			HSSFWorkbook wb = GetBook(hBook).Wb;
			IName name = null;
			foreach (IName n in wb.GetNames("XlsCrtPaperSize"))
				if (n.SheetIndex == sheetNo)
					name = n;
			if (name == null)
			{
				name = wb.CreateName();
				name.NameName = "XlsCrtPaperSize";
				name.SheetIndex = sheetNo;
				wb.Workbook.GetNameRecord(wb.Workbook.NumNames - 1).IsHiddenName = true;
			}
			name.RefersToFormula = "{" + height + "," + width + "}";
			return 0;
		}
		// center: 0なし 1垂直 2水平 3両方 (xlPrintCenter)
		public static int XM_PrintCenter(int hBook, int sheetNo, short center)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			if (center < 0 || center > 3)
				return 34;				// errParam
			sh.VerticallyCenter = (center & 1) != 0;
			sh.HorizontallyCenter = (center & 2) != 0;
			return 0;
		}
		// 並びはExcelの「シート」タブ: 枠線,白黒,簡易印刷,行列番号,コメント,ページの方向 (-2は変更なし)
		// comment: 0印刷しない 1シートの末尾 2画面表示イメージ  order: 1左から右 2上から下 (0は未設定)
		public static int XM_SetSheetMode(int hBook, int sheetNo, int grid, int blackWhite, int draft, int headNo, int comment, int order)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			IPrintSetup ps = sh.PrintSetup;
			if (grid != NOCHG)
				sh.IsPrintGridlines = grid != 0;
			if (blackWhite != NOCHG)
				ps.NoColor = blackWhite != 0;
			if (draft != NOCHG)
				ps.Draft = draft != 0;
			if (headNo != NOCHG)
				sh.IsPrintRowAndColumnHeadings = headNo != 0;
			if (comment != NOCHG)
			{
				ps.Notes = comment != 0;
				ps.EndNote = comment == 1;
			}
			if (order == 1 || order == 2)
				ps.LeftToRight = order == 1;
			return 0;
		}
		// kind: 0ヘッダー 1フッター
		public static int XM_PutHeadFooterW(int hBook, int sheetNo, ushort* left, ushort* center, ushort* right, int kind)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			IHeaderFooter hf = kind == 0 ? (IHeaderFooter)sh.Header : sh.Footer;
			hf.Left = new string((char*)left);
			hf.Center = new string((char*)center);
			hf.Right = new string((char*)right);
			return 0;
		}
		// ヘッダー・フッターの生文字列(&L…&C…&R…)、各513文字バッファ
		public static int XM_GetHeadFootW(int hBook, int sheetNo, ushort* head, ushort* foot)
		{
			HSSFSheet sh = GetSheet(hBook, sheetNo);
			if (sh == null)
				return SheetError(hBook);
			PutWide(((HSSFHeader)sh.Header).RawText, head);
			PutWide(((HSSFFooter)sh.Footer).RawText, foot);
			return 0;
		}
		// 513文字(NUL込み)のバッファへ書き込む
		internal static void PutWide(string s, ushort* buf)
		{
			int n = Math.Min(s == null ? 0 : s.Length, 512);
			for (int i = 0; i < n; i++)
				buf[i] = s[i];
			buf[n] = 0;
		}
		#endregion
	}
}
