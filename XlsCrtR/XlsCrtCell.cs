/*
 * Reads and writes one cell or range of the open book through native Module calls, addressed by
 * the text in m_strCell and the sheet number in m_nSheetNo. Most members first check that the
 * instance is usable and the address string is valid. They then copy strings into native buffers
 * from Module.@new, make one native call, free the buffers and pass the native return code to
 * SetError. ValueType reduces a value to a kind code plus a double or a string, and each attribute
 * property setter funnels into SetAttr, which fills a CELLATTR_t before its call.
 */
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
		#region セル値系
		// 値
		unsafe public object Value
		{
			// Returns null when the instance or address is unusable, or when the native kind is
			// not one of 1 to 4.
			get
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return null;	// オブジェクトがない

				if (IsValidString(m_strCell) == false)
					return null;

				double dbl = 0;
				sbyte* chCell = NewLPSTR(m_strCell);
				// Room for 32767 UTF-16 characters plus the NUL terminator, so 65536 bytes; the
				// length passed to the native call counts characters, not bytes.
				char* pwch = (char*)Module.@new((uint)(32767 + 1) * 2);	// セルの最大文字数 +1はＮＵＬ
				// The return value is the value's kind: 1 number, 2 string, 3 logical, 4 date, and
				// a negative number is an error. The code reads dbl for kinds 1, 3 and 4 and the
				// text buffer for kind 2.
				int nType = Module.XM_GetValueW(m_hBook, m_nSheetNo, chCell, &dbl, (ushort*)pwch, 32767 + 1);
				object obj = null;
				switch (nType)
				{
					case 1:			// 数値
						obj = dbl;
						break;
					case 2:			// 文字列
						obj = new String(pwch);
						break;
					case 3:			// 論理値
						// Any nonzero number reads as true, e.g. both 1 and -1.
						obj = (dbl != 0);
						break;
					case 4:			// 日付
						obj = DateTime.FromOADate(dbl);
						break;
				}
				Module.delete(pwch);
				Module.delete(chCell);

				// Negative codes are recorded as the error number; any other code, including 0 or
				// an unmapped kind, records error code 0.
				SetError((xlErrorNo)((nType < 0) ? nType : 0));
				return obj;
			}
			set
			{
				// Routes through Value2 so assignment uses the same classification; e.g. assigning
				// 42 sends kind 1 with 42.0.
				Value2(value, -1);		// 書式はそのまま
			}
		}

		// 値と書式番号
		unsafe public void Value2(object value, int attrNo)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (IsValidString(m_strCell) == false)
				return;

			double dbl = 0;
			String str = null;
			// For kinds 0, 1, 3 and 4 str stays null and only dbl carries data; for kind 2 dbl
			// stays 0.
			int nType = ValueType(value, ref dbl, ref str);
			sbyte* chCell = NewLPSTR(m_strCell);
			// Non-string kinds pass a null text pointer.
			char* pwch = (str == null) ? null : NewWCHAR(str);
			int nResult = Module.XM_SetValueW(m_hBook, m_nSheetNo, chCell, nType, dbl, (ushort*)pwch, attrNo);

			Module.delete(pwch);
			Module.delete(chCell);

			SetError((xlErrorNo)nResult);
		}

		// 計算式(ansは再計算されるまでの表示値)
		unsafe public void Func2(string func, object ans)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (IsValidString(m_strCell) == false || IsValidString(func) == false)
				return;

			double dbl = 0;
			String str = null;
			// ans is classified like a cell value; e.g. ans = 3 sends kind 1 with 3.0, and a text
			// ans sends kind 2 with its string.
			int nType = ValueType(ans, ref dbl, ref str);
			sbyte* chCell = NewLPSTR(m_strCell);
			char* pwchFunc = NewWCHAR(func);
			char* pwch = (str == null) ? null : NewWCHAR(str);
			// The formula and answer text go over as UTF-16, while the cell address goes over as
			// ANSI.
			int nResult = Module.XM_FuncW(m_hBook, m_nSheetNo, chCell, (ushort*)pwchFunc, nType, dbl, (ushort*)pwch);

			Module.delete(pwch);
			Module.delete(pwchFunc);
			Module.delete(chCell);

			SetError((xlErrorNo)nResult);
		}

		// 改ページ(セルの行の上)
		unsafe public bool Break
		{
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				if (IsValidString(m_strCell) == false)
					return;

				sbyte* chCell = NewLPSTR(m_strCell);
				int nResult = Module.XM_SetBreak(m_hBook, m_nSheetNo, chCell, (value == true) ? 1 : 0);
				Module.delete(chCell);

				SetError((xlErrorNo)nResult);
			}
		}

		// 書式番号
		unsafe public int AttrNo
		{
			get
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return -1;		// オブジェクトがない

				if (IsValidString(m_strCell) == false)
					return -1;

				sbyte* chCell = NewLPSTR(m_strCell);
				int nResult = Module.XM_GetAttrNo(m_hBook, m_nSheetNo, chCell);
				Module.delete(chCell);

				// Negative native results are error numbers: they are recorded and collapsed to
				// -1, so callers see one failure value, while 0 and above come back as the format
				// number.
				if (nResult < 0)
				{
					SetError((xlErrorNo)nResult);
					return -1;
				}
				return nResult;
			}
		}

		// 値のクリア
		unsafe public void Clear()
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (IsValidString(m_strCell) == false)
				return;

			sbyte* chCell = NewLPSTR(m_strCell);
			int nResult = Module.XM_CellClear(m_hBook, m_nSheetNo, chCell);
			Module.delete(chCell);

			SetError((xlErrorNo)nResult);
		}

		// セルのコピー  cell:貼付け先(""はバッファへのコピーのみ)
		unsafe public void Copy(string cell)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (IsValidString(m_strCell) == false)
				return;

			sbyte* chCell = NewLPSTR(m_strCell);
			// Null is handled like the empty string: both send a null destination pointer.
			sbyte* chDst = (cell == null || cell.Length == 0) ? null : NewLPSTR(cell);
			int nResult = Module.XM_CellCopy(m_hBook, m_nSheetNo, chCell, chDst);

			Module.delete(chDst);
			Module.delete(chCell);

			// Only -1 is remapped to errCopy; other negative codes are recorded as returned, and 0
			// is recorded as 0.
			if (nResult == -1)
				nResult = (int)xlErrorNo.errCopy;	/* コピーエラー */
			SetError((xlErrorNo)nResult);
		}

		// バッファのセルを貼付け
		unsafe public void Paste()
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (IsValidString(m_strCell) == false)
				return;

			sbyte* chCell = NewLPSTR(m_strCell);
			int nResult = Module.XM_CellPaste(m_hBook, m_nSheetNo, chCell);
			Module.delete(chCell);

			// Same remapping as Copy: only -1 becomes errPaste.
			if (nResult == -1)
				nResult = (int)xlErrorNo.errPaste;	/* 貼付けエラー */
			SetError((xlErrorNo)nResult);
		}
		#endregion

		#region セル属性系
		public string Format
		{
			set	// 値の設定
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				// The format string is validated here, because SetAttr checks only the cell
				// address.
				if (IsValidString(value) == false)
					return;

				SetAttr(xlAttr.Format, value, 0, 0);
			}
		}

		public double FontPoint
		{
			set	// 値の設定
			{
				// Zero is accepted; only a negative size is refused, and that refusal records
				// errParam without any native call.
				if (value < 0)			// ポイント数の有効範囲 チェック
				{
					SetError(xlErrorNo.errParam);
					return;
				}
				SetAttr(xlAttr.FontPoint, null, value, 0);
			}
		}

		public xlColor FontColor
		{
			set { SetAttr(xlAttr.FontColor, null, 0, (int)value); }
		}

		public xlFontStyle FontStyle
		{
			set { SetAttr(xlAttr.FontStyle, null, 0, (int)value); }
		}

		public xlFontULine FontULine
		{
			set { SetAttr(xlAttr.FontULine, null, 0, (int)value); }
		}

		// 罫線(線種 | 色)
		public xlLineStyle LineTop
		{
			set { SetAttr(xlAttr.LineTop, null, 0, (int)value); }
		}

		public xlLineStyle LineBottom
		{
			set { SetAttr(xlAttr.LineBottom, null, 0, (int)value); }
		}

		public xlLineStyle LineLeft
		{
			set { SetAttr(xlAttr.LineLeft, null, 0, (int)value); }
		}

		public xlLineStyle LineRight
		{
			set { SetAttr(xlAttr.LineRight, null, 0, (int)value); }
		}

		public xlLineStyle LineLeftUp
		{
			set { SetAttr(xlAttr.LineLeftUp, null, 0, (int)value); }
		}

		public xlLineStyle LineRightUp
		{
			set { SetAttr(xlAttr.LineRightUp, null, 0, (int)value); }
		}

		// BOX 罫線
		unsafe public void Box(xlLineStyle nStyle, xlBoxType nType)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (IsValidString(m_strCell) == false)
				return;

			CELLATTR_t* pattr = (CELLATTR_t*)Module.@new((uint)sizeof(CELLATTR_t));
			SetAttrInfo(xlAttr.LineTop, null, 0, (int)nStyle, pattr);		// 線種と色は上罫線の形で渡す
			sbyte* chCell = NewLPSTR(m_strCell);
			int nResult = Module.XM_Box(m_hBook, m_nSheetNo, chCell, pattr, (int)nType);

			Module.delete(chCell);
			Module.delete(pattr);

			SetError((xlErrorNo)nResult);
		}

		// 塗りつぶしパターン(パターン | 色)
		public xlPattern Pattern
		{
			set { SetAttr(xlAttr.Pattern, null, 0, (int)value); }
		}

		public xlColor BackColor
		{
			set { SetAttr(xlAttr.BackColor, null, 0, (int)value); }
		}

		public xlPosHorz PosHorz
		{
			set { SetAttr(xlAttr.PosHorz, null, 0, (int)value); }
		}

		public xlPosVert PosVert
		{
			set { SetAttr(xlAttr.PosVert, null, 0, (int)value); }
		}

		public xlPosTurn PosTurn
		{
			set { SetAttr(xlAttr.PosTurn, null, 0, (int)value); }
		}

		public bool OverReturn
		{
			set { SetAttr(xlAttr.OverReturn, null, 0, (value == true) ? 1 : 0); }
		}

		public bool Fit
		{
			set { SetAttr(xlAttr.Fit, null, 0, (value == true) ? 1 : 0); }
		}

		public bool Joint
		{
			set { SetAttr(xlAttr.Joint, null, 0, (value == true) ? 1 : 0); }
		}

		// 1属性を選択範囲の全セルに設定(フォントの属性は str, dbl, nVal のまま渡す)
		unsafe protected void SetAttr(xlAttr attr, string str, double dbl, int nVal)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (IsValidString(m_strCell) == false)
				return;

			// The attribute is described twice: packed into CELLATTR_t by SetAttrInfo, and as the
			// raw str, dbl and nVal arguments of the native call.
			CELLATTR_t* pattr = (CELLATTR_t*)Module.@new((uint)sizeof(CELLATTR_t));
			SetAttrInfo(attr, str, dbl, nVal, pattr);
			sbyte* chCell = NewLPSTR(m_strCell);
			// Only a non-null string is converted, so numeric attributes such as FontPoint pass a
			// null text pointer.
			sbyte* chStr = (str == null) ? null : NewLPSTR(str);
			int nResult = Module.XM_SetAttr(m_hBook, m_nSheetNo, chCell, (int)attr, pattr, chStr, dbl, nVal);

			Module.delete(chStr);
			Module.delete(chCell);
			Module.delete(pattr);

			SetError((xlErrorNo)nResult);
		}
		#endregion

		#region 列幅・行高系
		// 列幅(文字数)
		unsafe public double ColWidthEx
		{
			get
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return 0;		// オブジェクトがない

				if (IsValidString(m_strCell) == false)
					return 0;

				sbyte* chCell = NewLPSTR(m_strCell);
				// The width comes back as a double whose negative values carry the error number.
				double dblWidth = Module.XM_GetColWidthEx(m_hBook, m_nSheetNo, chCell);
				Module.delete(chCell);

				if (dblWidth < 0)
				{
					// Truncation toward zero turns e.g. -3.0 into error -3, and the getter then
					// reports width 0.
					SetError((xlErrorNo)(int)dblWidth);
					return 0;
				}
				return dblWidth;
			}
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				if (IsValidString(m_strCell) == false)
					return;

				// A negative width is refused with errParam before any native call; 0 is allowed.
				if (value < 0)
				{
					SetError(xlErrorNo.errParam);
					return;
				}
				sbyte* chCell = NewLPSTR(m_strCell);
				int nResult = Module.XM_SetColWidthEx(m_hBook, m_nSheetNo, chCell, value);
				Module.delete(chCell);

				SetError((xlErrorNo)nResult);
			}
		}

		// 行高(ポイント)
		unsafe public double RowHeight2
		{
			get
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return 0;		// オブジェクトがない

				if (IsValidString(m_strCell) == false)
					return 0;

				sbyte* chCell = NewLPSTR(m_strCell);
				double dblHeight = Module.XM_GetRowHeightEx(m_hBook, m_nSheetNo, chCell);
				Module.delete(chCell);

				if (dblHeight < 0)
				{
					// Same negative-as-error convention as ColWidthEx; the getter reports 0 on
					// failure.
					SetError((xlErrorNo)(int)dblHeight);
					return 0;
				}
				return dblHeight;
			}
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				if (IsValidString(m_strCell) == false)
					return;

				if (value < 0)
				{
					SetError(xlErrorNo.errParam);
					return;
				}
				sbyte* chCell = NewLPSTR(m_strCell);
				int nResult = Module.XM_SetRowHeightEx(m_hBook, m_nSheetNo, chCell, value);
				Module.delete(chCell);

				SetError((xlErrorNo)nResult);
			}
		}
		#endregion

		#region シート情報系
		// データ使用範囲(Width:列 Height:行)
		public Size get_MaxData(xlPoint pt)
		{
			return GetMaxPoint(0, pt);
		}

		// 書式使用範囲(Width:列 Height:行)
		public Size get_MaxArea(xlPoint pt)
		{
			return GetMaxPoint(1, pt);
		}

		// シート名からシートNo(無ければ -1)
		unsafe public int get_SheetNo2(string sheetName)
		{
			// Returns -1 for an unusable instance or an invalid name; otherwise it returns
			// whatever the native lookup gives, without recording any error.
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return -1;		// オブジェクトがない

			if (IsValidString(sheetName) == false)
				return -1;

			char* pwch = NewWCHAR(sheetName);
			int nSheetNo = Module.XM_GetSheetNoW(m_hBook, (ushort*)pwch);
			Module.delete(pwch);

			return nSheetNo;
		}

		// セル位置("B3")の0始まりの列・行(不正なら負)
		unsafe public Size GetCellPos(string cell)
		{
			// Checks only the native control pointer, not IsValid, and converts the address
			// through the control itself rather than through the book handle.
			if (m_pExcelCtrl == (void*)0)
				return new Size(-1, -1);	// オブジェクトがない

			if (IsValidString(cell) == false)
				return new Size(-1, -1);

			int x = 0, y = 0;
			sbyte* chCell = NewLPSTR(cell);
			int nResult = Module.ExcelCtrlCellPos(m_pExcelCtrl, chCell, &x, &y);
			Module.delete(chCell);

			SetError((xlErrorNo)nResult);
			// The column goes into Width and the row into Height; any nonzero result yields (-1,
			// -1) whatever x and y hold.
			return (nResult == 0) ? new Size(x, y) : new Size(-1, -1);
		}

		// 改ページ数
		// XlsReport.PageEnd はブロック数(PageStart の回数)に (nBreak + 1) を掛けて総ページ数とする。
		// ブロックを閉じる Next(true) の改ページ(Break)はページ数に数え済みなので nSkip に分け、
		// nBreak にはそれ以外の改ページ(テンプレートが持つ、1ブロック内の改ページ)を返す。
		unsafe public void GetBreakCnt(ref int nBreak, ref int nSkip)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			int nB = 0, nS = 0;
			// Both counts start at 0 and are copied out even after a failure, so the caller
			// receives zeros unless the native call wrote them.
			int nResult = Module.XM_GetBreakCnt(m_hBook, m_nSheetNo, &nB, &nS);
			SetError((xlErrorNo)nResult);
			nBreak = nB;
			nSkip = nS;
		}

		#endregion

		#region "プライベート関数"
		// 値の種類 0:空白  1:数値  2:文字列  3:論理値  4:日付
		private int ValueType(object value, ref double dbl, ref String str)
		{
			// DBNull counts as blank, the same as null.
			if (value == null || value is DBNull)
				return 0;
			// A bool is stored in dbl as 1 or 0.
			if (value is bool)
			{
				dbl = ((bool)value) ? 1 : 0;
				return 3;
			}
			if (value is DateTime)
			{
				// Dates travel as OLE Automation serial numbers, the same form FromOADate reads
				// back in Value.
				dbl = ((DateTime)value).ToOADate();
				return 4;
			}
			TypeCode tc = Type.GetTypeCode(value.GetType());
			// The TypeCode range SByte through Decimal covers every built-in integer type plus
			// Single, Double and Decimal. Char lies outside it, so 'A' is sent as the string "A",
			// while 7u becomes 7.0.
			if (TypeCode.SByte <= tc && tc <= TypeCode.Decimal)
			{
				dbl = Convert.ToDouble(value);
				return 1;
			}
			// Anything else, strings included, is sent as its ToString text.
			str = value.ToString();
			return 2;
		}

		// 使用範囲 area 0:データ 1:書式
		unsafe private Size GetMaxPoint(int area, xlPoint pt)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return new Size(0, 0);		// オブジェクトがない

			int x = 0, y = 0;
			int nResult = Module.XM_GetMaxPoint(m_hBook, m_nSheetNo, area, (int)pt, &x, &y);
			// x and y are returned even when the call fails, so an error gives (0, 0) unless the
			// native call wrote them.
			SetError((xlErrorNo)nResult);
			return new Size(x, y);
		}

		// 文字列の変換(ANSI)  呼び出し側で delete する
		unsafe private sbyte* NewLPSTR(String str)
		{
			// Two bytes per character plus a NUL covers the case where every character becomes a
			// double-byte ANSI code; e.g. "B3" gets 5 bytes.
			sbyte* p = (sbyte*)Module.@new((uint)(str.Length * 2 + 1));
			StringToLPSTR(str, p);
			return p;
		}

		// 文字列の変換(UniCode)  呼び出し側で delete する
		unsafe private char* NewWCHAR(String str)
		{
			// One UTF-16 unit per character plus the terminator; e.g. "Sheet1" gets 14 bytes.
			char* p = (char*)Module.@new((uint)((str.Length + 1) * 2));
			StringToWCHAR(str, p, str.Length);
			return p;
		}
		#endregion
	}
}
