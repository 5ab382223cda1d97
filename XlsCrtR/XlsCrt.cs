/*
 * Wraps a native spreadsheet report library for .NET. Each instance holds a pointer to a native
 * control object (m_pExcelCtrl) and the handle of one open book (m_hBook). A book must first be
 * opened with CreateBook, ReadBook or OpenBook. SheetNo then picks the sheet that most later calls
 * act on, and CloseBook or Dispose ends the session. Most members follow the same path: check
 * IsValid, copy .NET strings into unmanaged UTF-16 or ANSI buffers, call a Module.XM_ function
 * with m_hBook and m_nSheetNo, free the buffers and store the result through SetError. Failures
 * are not thrown; callers read ErrorNo or ErrorMessage afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
/*
XlsCrt(Excel帳票作成DLL(XlsCrt.dll)) .NET用 ラッパークラス
*/
namespace XlsCrtR
{
	public partial class XlsCrt : IDisposable
	{
		/// <summary>
		/// Every public operation needs this pointer to be non-null. Dispose deletes the object and
		/// sets the pointer to null, so after Dispose the methods return early.
		/// </summary>
		unsafe protected  CExcelCtrl*	m_pExcelCtrl;		// CExcelCtrlのインスタンスのアドレス
		/// <summary>
		/// A negative value means there is no usable book, and IsValid then fails with errDontOpen.
		/// The open methods store the native return value here, which can be a negative error code.
		/// </summary>
		protected	int			m_hBook;				// ブックハンドル
		/// <summary>
		/// CloseBook uses this mode to choose the native close call. The open methods set it after
		/// the native call whether that call succeeded or not.
		/// </summary>
		protected	int			m_nOpenMode;			// ブックのオープン状態
														// -1:未オープン  1:新規作成モード
														// 2:読み込みモード  3:上書きモード

		protected	int			m_nSheetNo;				// シートNo
		/// <summary>
		/// Filled by get_Cell and get_Pos with the string the native control returns for the
		/// requested cell or range. Both methods return this, so calls can be chained.
		/// </summary>
		protected	string		m_strCell;				// 例 get_Cell()で指定したプロパティの値
		/// <summary>
		/// The name and the point size are kept as a pair because DefFontName and DefFontPoint each
		/// send both values to XM_SetDefFont.
		/// </summary>
		protected	string		m_strDefFont;			// デフォルトフォント名
		protected	double		m_dblDefFont;			// デフォルトフォント サイズ(pt)
		/// <summary>
		/// Last error code. It is never negative, because SetError flips the sign of negative
		/// codes.
		/// </summary>
		protected	xlErrorNo	m_nErrorNo;				// エラー情報
		unsafe protected HENHMETAFILE__*	m_hEnhMetaFile;		// エンハンスドメタファイルハンドル
		protected	FileStream	m_ImageFile;			// 画像ファイルのストリーム
		protected	string		m_strImageFile;			// 画像ファイル名
		/// <summary>
		/// Freed and set back to null by ReleaseDevMode.
		/// </summary>
		unsafe protected	byte*		m_pDevMode;		// DevMode構造体のポインタ格納用	


		#region Excelファイル操作系
		// 帳票エクセル新規作成
		unsafe public int CreateBook(String strFileName, int sheetmax, xlVersion version)
		{
			// Any book that is already open is closed with false first. In new-book mode that
			// calls XM_Cancel, not XM_Close.
			if (m_pExcelCtrl == (void*)0)
				return -1;		// オブジェクトがない

			if (m_nOpenMode != -1) // オープン状態
				CloseBook(false);

			Initialize(1);		// ワーク初期化/新規作成準備

			// ファイル名のチェック
			if (strFileName == null || strFileName.Length == 0)
			{
				// An empty or null name sets errNotOpen and returns -1 before anything is
				// allocated or any native call is made.
				SetError(xlErrorNo.errNotOpen);
				return -1;
			}
			// A zero or negative sheet count becomes 3.
			if (sheetmax <= 0)
				sheetmax = 3;		// シート予備数のデフォルト：3

			// 文字列のビット幅変換(UniCode:char型)
			unsafe
			{
				char* pwch;					// Ｕｎｉｃｏｄｅ文字列 
				int nLen = strFileName.Length;
				// The buffer holds the file name plus one terminator char, two bytes each. For
				// example, "Book.xls" is 8 chars and gets 18 bytes.
				pwch = (char*)Module.@new(((uint)((nLen + 1) * 2)));
				StringToWCHAR(strFileName, pwch, nLen);

				// The native create call is made under the mutex, with 5000 as the wait argument.
				// If the mutex cannot be taken, the buffer is freed and errDontOpen is recorded.
				if (MutexSet(5000) == false)		// ミューテックスでロック
				{
					SetError(xlErrorNo.errDontOpen);
					Module.delete(pwch);
					return -1;
				}

				m_hBook = Module.XM_CreateVW((ushort*)pwch, sheetmax, (int)version);

				MutexReset();			// ミューテックスロック解除
				// A negative handle is turned into a positive error code, but the raw negative
				// handle is still returned to the caller.
				if (m_hBook < 0)
					SetError((xlErrorNo)m_hBook);

				// Mode 1 is stored even when m_hBook is negative. A later CloseBook then stops at
				// IsValid.
				m_nOpenMode = 1;
				Module.delete(pwch);
				return m_hBook;
			}
		}

		// 帳票エクセルファイルを読み込みオープン
		unsafe public int ReadBook(String strFileName)
		{
			// Follows the same steps as CreateBook, but opens an existing file through
			// XM_ReadOpenW and records read mode 2.
			if (m_pExcelCtrl == (void*)0)
				return -1;		// オブジェクトがない

			if (m_nOpenMode != -1) // オープン状態
				CloseBook(false);

			Initialize(1);		// ワーク初期化/新規作成準備

			// ファイル名のチェック
			if (strFileName == null || strFileName.Length == 0)
			{
				SetError(xlErrorNo.errNotOpen);
				return -1;
			}
			unsafe
			{
				// 文字列のビット幅変換(UniCode:char型)
				char* pwch;					// Ｕｎｉｃｏｄｅ文字列
				int nLen = strFileName.Length;
				pwch = (char*)Module.@new((uint)((nLen + 1) * 2));
				StringToWCHAR(strFileName, pwch, nLen);

				if (MutexSet(5000) == false)		// ミューテックスでロック
				{
					SetError(xlErrorNo.errDontOpen);
					Module.delete(pwch);
					return -1;
				}

				m_hBook = Module.XM_ReadOpenW((ushort*)pwch);

				MutexReset();			// ミューテックスロック解除
				if (m_hBook < 0)
					SetError((xlErrorNo)m_hBook);

				// Read mode makes CloseBook call XM_ReadClose, whose result is not checked.
				m_nOpenMode = 2;
				Module.delete(pwch);
				return m_hBook;
			}
		}

		// 帳票エクセルファイルを上書きモードでオープン
		unsafe public int OpenBook(String strFileName , String strOverlay)
		{
			// Opens in overwrite mode, mode 3. strFileName is required; strOverlay is optional.
			if (m_pExcelCtrl == (void*)0)
				return -1;		// オブジェクトがない

			if (m_nOpenMode != -1) // オープン状態
				CloseBook(false);

			Initialize(1);		// ワーク初期化/新規作成準備

			// ファイル名のチェック
			if (strFileName == null || strFileName.Length == 0)
			{
				SetError(xlErrorNo.errNotOpen);
				return -1;
			}
			// オリジナルファイル名のバッファ確保
			unsafe
			{
				// 保存ファイル名 文字列のビット幅変換(UniCode:char型)
				char *chWork;
				int nLen = strFileName.Length;
				chWork = (char*)Module.@new((uint)((nLen + 1) * 2));
				StringToWCHAR(strFileName, chWork, nLen);
				// With no overlay name, strFileName is the first argument to XM_OpenW and the
				// second is null.
				if (strOverlay == null || strOverlay.Length == 0)
				{
					if (MutexSet(5000) == false)		// ミューテックスでロック
					{
						SetError(xlErrorNo.errDontOpen);
						Module.delete(chWork);
						return -1;
					}
					
					m_hBook = Module.XM_OpenW((ushort*)chWork, null);
					MutexReset();
				}
				else
				{
					// 上書きファイル文字列のビット幅変換(UniCode:char型)
					// 上書きファイル名のバッファ確保
					char* chOverlay;			// オーバーレイファイル名
					int nOverSize = strOverlay.Length;
					chOverlay = (char*)Module.@new((uint)((nOverSize + 1) * 2));
					StringToWCHAR(strOverlay, chOverlay, nOverSize);

					if (MutexSet(5000) == false)		// ミューテックスでロック
					{
						SetError(xlErrorNo.errDontOpen);
						Module.delete(chWork);
						Module.delete(chOverlay);
						return -1;
					}

					// With an overlay, the overlay name goes first and strFileName second.
					m_hBook = Module.XM_OpenW((ushort*)chOverlay, (ushort*)chWork);

					MutexReset();			// ミューテックスロック解除
					// The overlay buffer is freed here. chWork is freed at the end on both
					// branches.
					Module.delete(chOverlay);
				}
				if (m_hBook < 0)
					SetError((xlErrorNo)m_hBook);

				m_nOpenMode = 3;
				Module.delete(chWork);
				return m_hBook;
			}
		}

		// エクセルファイルのクローズ閉じる
		unsafe public void CloseBook([param: MarshalAs(UnmanagedType.U1)] bool mode)
		{
			// nResult stays 0 in read mode, so closing a read-mode book clears any earlier error.
			int nResult = 0;

			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;

			// If the mutex cannot be taken, the method returns with the book still open and
			// m_nOpenMode unchanged.
			if (MutexSet(5000) == false)
				return;

			switch (m_nOpenMode)
			{
				case 1:		// 新規作成
					// In new-book mode, true calls XM_Close and false calls XM_Cancel.
					if (mode == true)
						nResult = Module.XM_Close(m_hBook);
					else
						nResult = Module.XM_Cancel(m_hBook);
					break;
				case 2:		// 読み込みモード
					Module.XM_ReadClose(m_hBook);
					break;
				case 3:		// 上書きモード
					// In overwrite mode the flag is sent as 1 or 0.
					nResult = Module.XM_OpenClose(m_hBook, (mode == true) ? 1 : 0);
					break;
				default:
					return;
			}
			MutexReset();
			// The close result is stored after the mutex is released. Initialize(0) then resets
			// the instance so another book can be opened.
			SetError((xlErrorNo)nResult);		// エラー情報の保存
			// ディフォルト値に戻す
			Initialize(0);						// 完全初期化
		}

		// ページモードスケール用紙サイズの変更
		unsafe public void PageMode(int pagemode, int scale, 		/* ページ制御 */
									int orientation, int headermargin, int footermargin)
		{
			// Negative arguments are replaced by defaults: pagemode 9, scale 100, and 13 mm for
			// both header and footer margins. orientation is passed unchanged.
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;

			if (pagemode < 0)		// デフォルト値
				pagemode = 9;

			if (scale < 0)			// デフォルト値
				scale = 100;		// スケール100%	

			if (headermargin < 0)		// デフォルト値
				headermargin = 13;		// ヘッダー余白 13mm

			if (footermargin < 0)		// デフォルト値
				footermargin = 13;	// フッター余白 13mm
			
			// The native result is not stored, so ErrorNo keeps its previous value after this
			// call.
			Module.XM_SetPageMode(m_hBook, m_nSheetNo, pagemode, scale, orientation, headermargin, footermargin);

		}
		#endregion

		#region シート操作系
		unsafe public void AddSheet(int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// Zero or negative counts are rejected with errParam before the native call.
			if(count <= 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			int nResult;
			nResult = Module.XM_SetAddSheet(m_hBook, count);

			SetError((xlErrorNo)nResult);
		}

		unsafe public void DelSheet(int sheetno, int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// The start sheet must be zero or more and count must be positive.
			if (sheetno < 0 || count <= 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			int nResult;
			nResult = Module.XM_SetDelSheet(m_hBook, sheetno, count);

			SetError((xlErrorNo)nResult);
		}

		unsafe public void CopySheet(int sheetno, int insertpos, String sheetname)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// Both the source sheet and the insert position must be zero or more.
			if (sheetno < 0 || insertpos < 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			int nResult;		// 戻り値格納用
			char* chSheet;		// コピー先のシート名(Uni)

			// A null or empty name passes null to the native copy.
			if (sheetname == null || sheetname.Length == 0)
			{
				nResult = Module.XM_CopySheetW(m_hBook, sheetno, insertpos, null);
				// A result of -1 becomes errCopy (21). Other negative results are flipped by
				// SetError; for example, -34 becomes errParam.
				if (nResult == -1)
					nResult = (int)xlErrorNo.errCopy;/* コピーエラー */
				SetError((xlErrorNo)nResult);
			}
			else
			{
				// 指定シート名の文字列のビット幅変換(UniCode:char型)
				// chSheetバッファ確保
				// +1はＮＵＬターミネイター分、以下 全て(+ 1)あるがこれはＮＵＬターミネイター分です
				int nLen = sheetname.Length;
				chSheet = (char*)Module.@new((uint)((nLen + 1) * 2));
				StringToWCHAR(sheetname, chSheet, nLen);

				nResult = Module.XM_CopySheetW(m_hBook, sheetno, insertpos, (ushort*)chSheet);
				// The name buffer is freed before the result is examined.
				Module.delete(chSheet);
				if (nResult == -1)
					nResult = (int)xlErrorNo.errCopy;/* コピーエラー */
				SetError((xlErrorNo)nResult);
			}
		}
		#endregion

		#region 表示形式系

		unsafe public void SetMargin(int left, int right, int top, int bottom)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// Negative margins become defaults of 20 mm left and right and 25 mm top and bottom.
			// All four are narrowed to short for the native call.
			if (left < 0)			// デフォルト値
				left = 20;			// 左余白 20mm
			if (right < 0)			// デフォルト値
				right = 20;			// 右余白 20mm
			if (top < 0)			// デフォルト値
				top = 25;			// 上余白 25mm
			if (bottom < 0)			// デフォルト値
				bottom = 25;		// 下余白 25mm

			int nResult;
			nResult = Module.XM_SetMargin(m_hBook, m_nSheetNo, (short)left, (short)right,
										(short)top, (short)bottom);
			SetError((xlErrorNo)nResult);
		}

		unsafe public void Header(String left, String center, String right)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// 文字列のビット幅変換(UniCode:char型)
			// 左部のバッファ確保
			// +1はＮＵＬターミネイター分、以下 全て(+ 1)あるがこれはＮＵＬターミネイター分です
			char* chHeadLeft;
			char* chHeadCenter;
			char* chHeadRight;
			int nSizeLeft, nSizeCenter, nSizeRight;

			// All three strings must be non-null. An empty string gets a one-char buffer that
			// holds only the terminator.
			nSizeLeft = left.Length;
			nSizeCenter = center.Length;
			nSizeRight = right.Length;

			chHeadLeft = (char*)Module.@new((uint)((nSizeLeft + 1) * 2));
			chHeadCenter = (char*)Module.@new((uint)((nSizeCenter + 1) * 2));
			chHeadRight = (char*)Module.@new((uint)((nSizeRight + 1) * 2));

			StringToWCHAR(left, chHeadLeft, nSizeLeft);
			StringToWCHAR(center, chHeadCenter, nSizeCenter);
			StringToWCHAR(right, chHeadRight, nSizeRight);

			// ヘッダーの表示
			int nResult;
			// The last argument, 0, selects the header. Footer makes the same call with 1.
			nResult = Module.XM_PutHeadFooterW(m_hBook, m_nSheetNo, (ushort*)chHeadLeft, (ushort*)chHeadCenter, (ushort*)chHeadRight, 0);
			Module.delete(chHeadLeft);
			Module.delete(chHeadCenter);
			Module.delete(chHeadRight);

			SetError((xlErrorNo)nResult);
		}

		unsafe public void Footer(String left, String center, String right)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// 文字列のビット幅変換(UniCode:char型)
			// 左部のバッファ確保
			// +1はＮＵＬターミネイター分、以下 全て(+ 1)あるがこれはＮＵＬターミネイター分です
			char* chHeadLeft;
			char* chHeadCenter;
			char* chHeadRight;
			int nSizeLeft, nSizeCenter, nSizeRight;

			// Footer builds its three buffers the same way Header does.
			nSizeLeft = left.Length;
			nSizeCenter = center.Length;
			nSizeRight = right.Length;

			chHeadLeft = (char*)Module.@new((uint)((nSizeLeft + 1) * 2));
			chHeadCenter = (char*)Module.@new((uint)((nSizeCenter + 1) * 2));
			chHeadRight = (char*)Module.@new((uint)((nSizeRight + 1) * 2));

			StringToWCHAR(left, chHeadLeft, nSizeLeft);
			StringToWCHAR(center, chHeadCenter, nSizeCenter);
			StringToWCHAR(right, chHeadRight, nSizeRight);

			// フッターの表示
			int nResult;
			// The final 1 selects the footer.
			nResult = Module.XM_PutHeadFooterW(m_hBook, m_nSheetNo, (ushort*)chHeadLeft, (ushort*)chHeadCenter, (ushort*)chHeadRight, 1);
			Module.delete(chHeadLeft);
			Module.delete(chHeadCenter);
			Module.delete(chHeadRight);

			SetError((xlErrorNo)nResult);
		}

		#endregion

		#region 行属性系
		unsafe public void RowDelete(int sy, int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// The start row must be zero or more. Any negative count is sent as -1, so the native
			// side only ever sees one negative value.
			if (sy < 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if (count < 0)
				count = -1;

			int nResult;

			nResult = Module.XM_RowDelete(m_hBook, m_nSheetNo, sy, count);

			// -1 becomes errDelete. Other negative results go through SetError's sign flip.
			if (nResult == -1)
				nResult = (int)xlErrorNo.errDelete;		/* 行属性設定範囲エラー */
			SetError((xlErrorNo)nResult);
		}

		unsafe public void RowClear(int sy, int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (sy < 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if (count < 0)
				count = -1;

			int nResult;

			// RowClear and RowInsert use the same checks, and map -1 to errClear and errInsert.
			nResult = Module.XM_RowClear(m_hBook, m_nSheetNo, sy, count);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errClear;	/* 行無しデータコピーエラー */
			SetError((xlErrorNo)nResult);
		}

		unsafe public void RowInsert(int sy, int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (sy < 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if (count < 0)
				count = -1;

			int nResult;

			nResult = Module.XM_RowInsert(m_hBook, m_nSheetNo, sy, count);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errInsert;	/* 行挿入設定範囲エラー */
			SetError((xlErrorNo)nResult);
		}

		unsafe public void RowCopy(int sy, int dy)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// The source row is required. Any negative destination is sent as -1.
			if (sy < 0)	// 元行はスキップ「-1」指定不可
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if (dy < 0)
				dy = -1;

			int nResult;

			nResult = Module.XM_RowCopy(m_hBook, m_nSheetNo, sy, dy);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errCopy;	/* 行属性コピーエラー */
			SetError((xlErrorNo)nResult);
		}

		unsafe public void RowPaste(int dy)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// Unlike RowCopy, a negative destination is rejected here rather than sent as -1.
			if (dy < 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			int nResult;

			nResult = Module.XM_RowPaste(m_hBook, m_nSheetNo, dy);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errPaste;	/* 行属性貼付エラー */
			SetError((xlErrorNo)nResult);
		}
		#endregion

		#region 列属性系
		unsafe public void ColumnDelete(int sx, int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// The column methods mirror the row methods, with sx and dx in place of sy and dy, and
			// use the same -1 mappings to error codes.
			if (sx < 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if (count < 0)
				count = -1;

			int nResult;

			nResult = Module.XM_ColumnDelete(m_hBook, m_nSheetNo, sx, count);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errDelete;		/* 属性設定範囲エラー */
			SetError((xlErrorNo)nResult);
		}

		unsafe public void ColumnClear(int sx, int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (sx < 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if (count < 0)
				count = -1;

			int nResult;

			nResult = Module.XM_ColumnClear(m_hBook, m_nSheetNo, sx, count);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errClear;	/* データコピーエラー */
			SetError((xlErrorNo)nResult);
		}

		unsafe public void ColumnInsert(int sx, int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (sx < 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if (count < 0)
				count = -1;

			int nResult;

			nResult = Module.XM_ColumnInsert(m_hBook, m_nSheetNo, sx, count);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errInsert;	/* 挿入設定範囲エラー */
			SetError((xlErrorNo)nResult);
		}

		unsafe public void ColumnCopy(int sx, int dx)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (sx < 0)	// 元列はスキップ「-1」指定不可
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if (dx < 0)
				dx = -1;

			int nResult;

			nResult = Module.XM_ColumnCopy(m_hBook, m_nSheetNo, sx, dx);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errCopy;	/* 属性コピーエラー */
			SetError((xlErrorNo)nResult);
		}

		unsafe public void ColumnPaste(int dx)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			if (dx < 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			int nResult;

			nResult = Module.XM_ColumnPaste(m_hBook, m_nSheetNo, dx);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errPaste;	/* 属性貼付エラー */
			SetError((xlErrorNo)nResult);
		}
		#endregion

		#region プロパティ系
		// キーワードの設定
		unsafe public String KeyWord
		{
			set
			{
				// Only the control pointer is checked, not the book handle, so the keyword can be
				// set before any book is opened.
				if (null == m_pExcelCtrl)
					return;		// オブジェクトがない

				if (IsValidString(value) == false)
					return;

				// 文字列のルーチンがアンマネージドなので変換
				int nSize;
				sbyte* plstr;
				nSize = value.Length;
				// The ANSI buffer has two bytes per char plus a terminator, enough for double-byte
				// characters.
				plstr = (sbyte*)Module.@new((uint)(nSize * 2 + 1));
				StringToLPSTR(value, plstr);

				sbyte* pExcelCtrl = (sbyte*)m_pExcelCtrl;
				// The check counts bytes, not chars. For example, 40 double-byte chars is 80 bytes
				// and is rejected even though it is only 40 chars. Rejection sets no error.
				if (null == plstr || 64 < Module.lstrlenA(plstr))
				{
					Module.delete(plstr);
					return;
				}
				else
				{
					// The keyword is copied into the native control object at byte offset 256.
					Module.lstrcpyA(pExcelCtrl + 256, plstr);
				}

				// The same string is also handed to XM_SetKeyWord before the buffer is freed.
				XlsCrtR.Module.XM_SetKeyWord(plstr);

				Module.delete(plstr);
			}
		}

		unsafe public int SheetNo
		{
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				int nResult;

				// Valid sheet numbers run from 0 to SheetCount-1. With 3 sheets, 0 to 2 are
				// accepted and 3 gets errParam.
				int nSheetCount = SheetCount;	// 現在のシート枚数

				if (value < 0 || nSheetCount <= value)		// シートの有効域チェック
				{
					SetError(xlErrorNo.errParam);
					return;
				}
				// m_nSheetNo is updated before the native select, so it changes even if
				// XM_SelSheetNo then fails.
				m_nSheetNo = value;				// シートNOを更新する
				nResult = Module.XM_SelSheetNo(m_hBook, m_nSheetNo);	// アクティブシートの設定

				SetError((xlErrorNo)nResult);
			}
		}
	
			// セルのデフォルト幅
		public int ColWidth
		{
			set	// 値の設定
			{
				// ColWidth and ColWidth2 both delegate to ColWidthEx. Only ColWidth2 can be read.
				ColWidthEx = value;
			}
		}

		// セルのデフォルト幅
		public int ColWidth2
		{
			get { return (int)ColWidthEx; }
			set	// 値の設定
			{
				ColWidthEx = value;
			}
		}

		// セルのデフォルト高さ
		public double RowHeight
		{
			set	// 値の設定
			{
				// Write-only; forwards the value to RowHeight2.
				RowHeight2 = value;
			}
		}

		unsafe public String RefSheet
		{
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				// A null or empty sheet name records errParam and nothing is sent.
				if (IsValidString(value) == false)
					return;

				// 文字列のビット幅変換(UniCode:char型)
				char *pwch;					// Ｕｎｉｃｏｄｅ文字列 
				int nLen = value.Length;
				pwch = (char*)Module.@new((uint)((nLen + 1) * 2));
				StringToWCHAR(value, pwch, nLen);
				// Sent to the native side as UTF-16, for the current sheet.
				int nResult = Module.XM_SetRefSheetW(m_hBook, m_nSheetNo, (ushort*)pwch);

				Module.delete(pwch);

				SetError((xlErrorNo)nResult);
			}
		}

		
		unsafe public String SheetName
		{
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				if (IsValidString(value) == false)
					return;

				// 文字列の変換(ANSI)
				int nSize;
				int nResult;
				sbyte *chSheetName;
				nSize = value.Length;
				chSheetName = (sbyte*)Module.@new((uint)(nSize * 2 + 1));
				// Unlike RefSheet, the sheet name is sent as an ANSI string.
				StringToLPSTR(value, chSheetName);

				nResult = Module.XM_SheetName(m_hBook, m_nSheetNo, chSheetName);
				SetError((xlErrorNo)nResult);

				Module.delete(chSheetName);
			}
		}
		
		// シート枚数
		unsafe public int SheetCount
		{
			get
			{
				// Returns -1 when there is no control object or open book.
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return -1;		// オブジェクトがない

				return Module.XM_GetSheetCount(m_hBook);
			}
		}
		// アクティブシートNO	
		unsafe public int ActiveSheet
		{
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				int nResult;
				// The value goes straight to the native call with no range check, and m_nSheetNo
				// does not change. Use SheetNo to change the sheet that other calls target.
				nResult = Module.XM_SetActiveSheet(m_hBook, value);
				SetError((xlErrorNo)nResult);
			}
			get
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return -1;		// オブジェクトがない

				return Module.XM_GetActiveSheet(m_hBook);
			}
		}

		unsafe public String DefFontName
		{
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				if (IsValidString(value) == false)
					return;

				// 文字列の変換(ANSI)
				m_strDefFont = value;
				int nSize;
				sbyte* chvalue;
				int nResult;
				nSize = m_strDefFont.Length;
				chvalue = (sbyte*)Module.@new((uint)(nSize * 2 + 1));
				StringToLPSTR(m_strDefFont, chvalue);
				nResult = Module.XM_SetDefFont(m_hBook, chvalue, m_dblDefFont);
				SetError((xlErrorNo)nResult);

				Module.delete(chvalue);
			}
		}

		unsafe public double DefFontPoint
		{
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				// Negative sizes are rejected; zero is accepted.
				if (value < 0)			// カレントポイント数の有効範囲 チェック
				{
					SetError(xlErrorNo.errParam);
					return;
				}
				m_dblDefFont = value;

				int nSize;	// +1はＮＵＬターミネイター分、以下 全て(+ 1)あるがこれはＮＵＬターミネイター分です
				sbyte *chvalue;
				int nResult;
				// m_strDefFont is read here, so it must hold a string before the point size is
				// set.
				nSize = m_strDefFont.Length;
				chvalue = (sbyte*)Module.@new((uint)(nSize * 2 + 1));
				StringToLPSTR(m_strDefFont, chvalue);
				nResult = Module.XM_SetDefFont(m_hBook, chvalue, m_dblDefFont);		// ポイント数も再設定
				SetError((xlErrorNo)nResult);

				Module.delete(chvalue);
			}
		}

		unsafe public bool ModeGrid
		{
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				int nResult;
				int nWork;
				// The bool is sent as 1 or 0.
				nWork = (value == true) ? 1 : 0; 
				nResult = Module.XM_SetGridMode(m_hBook, m_nSheetNo, nWork);
				SetError((xlErrorNo)nResult);
			}
		}
		
		unsafe public int Zoom
		{
			set
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				int nResult;
				// No range check is made here; the native result is recorded.
				nResult = Module.XM_SetZoom(m_hBook, m_nSheetNo, value);
				SetError((xlErrorNo)nResult);
			}
		}

		public String Func
		{
			set	// 値の設定
			{
				// Forwards the value to Func2 with null as the second argument.
				Func2(value, null);
			}
		}

		public String FontName
		{
			set	// 値の設定
			{
				if (!IsValid())	// オブジェクトのインスタンス存在チェック
					return;		// オブジェクトがない

				if (IsValidString(value) == false)
					return;

				// Sets only the font name through SetAttr; the numeric arguments are 0.
				SetAttr(xlAttr.FontName, value, 0, 0);
			}
		}
		#endregion

		#region 属性系
		unsafe public XlsCrt get_Cell(String cell, int cx, int cy)
		{
			// Every path returns this. When validation fails, m_strCell keeps its previous value,
			// so check ErrorNo.
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return this;		// オブジェクトがない

			if (IsValidString(cell) == false)
				return this;

			// 文字列の変換(ANSI)
			sbyte* chCell;
			int nSize;
			nSize = cell.Length;
			chCell = (sbyte*)Module.@new((uint)(nSize * 2 + 1));
			StringToLPSTR(cell, chCell);
			// cx and cy are offsets from the named cell, given to the native control. The native
			// string is copied into a managed string before the name buffer is freed.
			m_strCell = new String(Module.ExcelCtrlCell(m_pExcelCtrl, chCell, cx, cy));
			Module.delete(chCell);

			return this;
		}

		// セル名で指定
		public XlsCrt get_Cell(String cell)
		{
			return get_Cell(cell, 0, 0);
		}
		// 座標相対で指定
		public XlsCrt get_CellOff(String cell, int cx, int cy)
		{
			return get_Cell(cell, cx, cy);
		}
		// 座標で指定
		unsafe public XlsCrt get_Pos(int sx, int sy, int ex, int ey)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return this;		// オブジェクトがない

			m_strCell = new String(Module.ExcelCtrlPos(m_pExcelCtrl, sx, sy, ex, ey));
			return this;
		}

		// 座標で指定
		public XlsCrt get_Pos(int sx, int sy)
		{
			// The single-cell form passes -1 as both end coordinates.
			return get_Pos(sx, sy, -1, -1);
		}

		/// <summary>
		/// IndexerName gives this four-argument indexer the name PosOff for other .NET languages.
		/// In C# it is used as obj[sx, sy, ex, ey].
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("PosOff")]
		public XlsCrt this[int sx, int sy, int ex, int ey]
		{
			get
			{
				return get_Pos(sx, sy, ex, ey);
			}
		}

		#endregion

		#region ユーティリティー系
		public xlErrorNo ErrorNo
		{
			get
			{
				return m_nErrorNo;
			}
		}
		public String ErrorMessage
		{
			get
			{
				// リソースマネージャを作成する。
				ResourceManager rm = null;

				String strmsg = null;		// エラーメッセージの文字列

				// Returns null when there is no error.
				if (m_nErrorNo != xlErrorNo.errNoError)
				{
					// Messages come from the "XlsCrt" resource set in this assembly. A new
					// ResourceManager is created on each read while an error is set.
					rm = new System.Resources.ResourceManager("XlsCrt", Assembly.GetExecutingAssembly());
					switch (m_nErrorNo)
					{
						case xlErrorNo.errDontOpen:         strmsg = rm.GetString("errDontOpen"); break;
						case xlErrorNo.errFileHandle:		strmsg = rm.GetString("errFileHandle"); break;
						case xlErrorNo.errNotOpen:			strmsg = rm.GetString("errNotOpen"); break;
						case xlErrorNo.errSheetNo:			strmsg = rm.GetString("errSheetNo"); break;
						case xlErrorNo.errWrite:			strmsg = rm.GetString("errWrite"); break;
						case xlErrorNo.errAction:			strmsg = rm.GetString("errAction"); break;
						case xlErrorNo.errDataCat:			strmsg = rm.GetString("errDataCat"); break;
						case xlErrorNo.errErrorValue:		strmsg = rm.GetString("errErrorValue"); break;
						case xlErrorNo.errComboFile:		strmsg = rm.GetString("errComboFile"); break;
						case xlErrorNo.errClear:			strmsg = rm.GetString("errClear"); break;
						case xlErrorNo.errCopy:				strmsg = rm.GetString("errCopy"); break;
						case xlErrorNo.errPaste:			strmsg = rm.GetString("errPaste"); break;
						case xlErrorNo.errInsert:			strmsg = rm.GetString("errInsert"); break;
						case xlErrorNo.errDelete:			strmsg = rm.GetString("errDelete"); break;
						case xlErrorNo.errLength:			strmsg = rm.GetString("errLength"); break;
						case xlErrorNo.errLocate:			strmsg = rm.GetString("errLocate"); break;
						case xlErrorNo.errAttr:				strmsg = rm.GetString("errAttr"); break;
						case xlErrorNo.errParam:			strmsg = rm.GetString("errParam"); break;
						case xlErrorNo.errNoData:			strmsg = rm.GetString("errNoData"); break;
						case xlErrorNo.errEndOfData:		strmsg = rm.GetString("errEndOfData"); break;
						case xlErrorNo.errVarPoint:			strmsg = rm.GetString("errVarPoint"); break;
						case xlErrorNo.errBreakCount:		strmsg = rm.GetString("errBreakCount"); break;
						case xlErrorNo.errMemory1:			strmsg = rm.GetString("errMemory1"); break;
						case xlErrorNo.errMemory2:			strmsg = rm.GetString("errMemory2"); break;
						case xlErrorNo.errOther:			strmsg = rm.GetString("errOther"); break;
						case xlErrorNo.errFunction:			strmsg = rm.GetString("errFunction"); break;
						case xlErrorNo.errCreate:			strmsg = rm.GetString("errCreate"); break;
						case xlErrorNo.errTempCreate:		strmsg = rm.GetString("errTempCreate"); break;
						case xlErrorNo.errTempOpen:			strmsg = rm.GetString("errTempOpen"); break;
						case xlErrorNo.errStream:			strmsg = rm.GetString("errStream"); break;
						case xlErrorNo.errProtect:			strmsg = rm.GetString("errProtect"); break;
						case xlErrorNo.errDoubleOpen:		strmsg = rm.GetString("errDoubleOpen"); break;		// ブックが開かれている
						case xlErrorNo.errMutex:			strmsg = rm.GetString("errMutex"); break; // ミューテックスの取得失敗
						case xlErrorNo.errMaxFileName:		strmsg = rm.GetString("errMaxFileName"); break; // Excelファイル名が長過ぎる
						case xlErrorNo.errInvalidFileName:	strmsg = rm.GetString("errInvalidFileName"); break; // イメージファイル名が不正
						case xlErrorNo.errEmbedFile:		strmsg = rm.GetString("errEmbedFile"); break; // 同じイメージファイル名が使われている


						// Any code without a case of its own, such as a native value missing from
						// xlErrorNo, uses the errError message.
						default:							strmsg = rm.GetString("errError"); break;
					}
				}

				return strmsg;
			}
		}

		unsafe public void GetVersion(ref int version)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// When IsValid fails, the ref argument is left unchanged.
			version = Module.XM_GetVersion(m_hBook);
		}


		unsafe public void GetVersionExA(ref int version)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			version = Module.XM_GetVersionEx(m_hBook);
		}


		unsafe public void SetPageMode2(int orientation, int scale,	// ページ設定2
											   int papersize, int pagestart)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			int nResult;
			// The three fixed arguments are -2, the same value as Constants.XL_NOCHG.
			nResult = Module.XM_SetPageMode2(m_hBook, m_nSheetNo, orientation, scale,
													-2, -2, papersize, -2, pagestart);
			SetError((xlErrorNo)nResult);
		}

		unsafe public void SetMargin2(int left, int right,		// 余白の変更2
									   int top, int bottom, int header, int footer)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			int nResult;
			// Unlike SetMargin, negative values are not replaced by defaults. Each value is
			// narrowed to short and sent as given.
			nResult = Module.XM_SetMargin2(m_hBook, m_nSheetNo, (short)left, (short)right,
													(short)top, (short)bottom, (short)header, (short)footer);
			SetError((xlErrorNo)nResult);
		}
		/* シート用紙設定 */
		unsafe public void SetPaperSize(double height, double width,
									 String papername, String printername)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// 文字列の変換(ANSI)
			int nSize;
			sbyte* chPrinter, chPaper;
			// Both names must be non-null, since their Length is read.
			nSize = papername.Length;
			chPaper = (sbyte*)Module.@new((uint)(nSize * 2 + 1));
			StringToLPSTR(papername, chPaper);

		    nSize = printername.Length;
			chPrinter = (sbyte*)Module.@new((uint)(nSize * 2 + 1));
			StringToLPSTR(printername, chPrinter);

			int nResult;
			// Sizes are sent in tenths. For example, a height of 297.0 becomes 2970 and 210.0
			// becomes 2100. The mask keeps the low 16 bits.
			nResult = Module.XM_SetPaperSize(m_hBook, m_nSheetNo, (ushort)(((uint)(height * 10) & 0xFFFF)),
										(ushort)(((uint)(width * 10) & 0xFFFF)), chPaper, chPrinter);
			Module.delete(chPaper);
			Module.delete(chPrinter);

			SetError((xlErrorNo)nResult);
		}


		unsafe public void SetPrintCenter(int center)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			int nResult;
			// center is narrowed to short; the xlPrintCenter constants 0 to 3 fit.
			nResult = Module.XM_PrintCenter(m_hBook, m_nSheetNo, (short)center);
			SetError((xlErrorNo)nResult);
		}


		unsafe public void SetSheetMode([param: MarshalAs(UnmanagedType.U1)] bool gridline,		/* シート制御 */
									   [param: MarshalAs(UnmanagedType.U1)] bool blackwhite,
									   [param: MarshalAs(UnmanagedType.U1)] bool draft,
									   [param: MarshalAs(UnmanagedType.U1)] bool headno, int comment, int order)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			int nGrid, nBw, nDraft, nHead;
			// Because BOOL_NOCHG is true, each flag that is true is sent as XL_NOCHG (-2), and
			// each flag that is false is sent as 0.
			bool BOOL_NOCHG = true;

			nHead = (headno == BOOL_NOCHG)
				? XlsCrtR.Constants.XL_NOCHG : ((headno == true) ? 1 : 0);

			nDraft = (draft == BOOL_NOCHG)
				? XlsCrtR.Constants.XL_NOCHG : ((draft == true) ? 1 : 0); 

			nBw = (blackwhite == BOOL_NOCHG) 
				? XlsCrtR.Constants.XL_NOCHG : ((blackwhite == true) ? 1 : 0);  

			nGrid = (gridline == BOOL_NOCHG)
				? XlsCrtR.Constants.XL_NOCHG : ((gridline == true) ? 1 : 0); 

			int nResult;
			// comment and order are passed through unchanged.
			nResult = Module.XM_SetSheetMode(m_hBook, m_nSheetNo, nGrid, nBw, nDraft, nHead, comment, order);
			SetError((xlErrorNo)nResult);
		}

		unsafe public void RowCopyEx(int sheetno, int sy, int dy, int count)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			// The source row is required. Any negative destination is sent as -1, as in RowCopy.
			if (sy < 0)	// 元行はスキップ「-1」指定不可
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if (dy < 0)
				dy = -1;

			int nResult;

			// The native argument order is sy, count, sheetno, dy, which differs from this
			// method's parameter order.
			nResult = Module.XM_RowCopyEx(m_hBook, m_nSheetNo, sy, count, sheetno, dy);

			if (nResult == -1)
				nResult = (int)xlErrorNo.errCopy;	/* 行属性コピーエラー */
			SetError((xlErrorNo)nResult);
		}

		/* ヘッダー・フッター取得 */
		unsafe public void GetHeaderFooter(ref String leftheader, ref String centerheader, ref String rightheader, 
											 ref String leftfooter, ref String centerfooter, ref String rightfooter, int nAllPage)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			char* chHeadL;	// +1はＮＵＬターミネイター分、以下 全て(+ 1)あるがこれはＮＵＬターミネイター分です
			char* chHeadC;
			char* chHeadR;
			char* chFootL;
			char* chFootC;
			char* chFootR;

			// Each buffer holds 513 chars, which is 1026 bytes.
			int nSize = 512 + 1;	// 最大文字数分 +1はＮＵＬターミネイター分
			chHeadL = (char*)Module.@new((uint)nSize * 2);
			chHeadC = (char*)Module.@new((uint)nSize * 2);
			chHeadR = (char*)Module.@new((uint)nSize * 2);
			chFootL = (char*)Module.@new((uint)nSize * 2);
			chFootC = (char*)Module.@new((uint)nSize * 2);
			chFootR = (char*)Module.@new((uint)nSize * 2);
			// The first char of each buffer is cleared so that a buffer the native side leaves
			// untouched becomes an empty string.
			chHeadL[0] = '\0';		// ヘッダーの左寄
			chHeadC[0] = '\0';
			chHeadR[0] = '\0';
			chFootL[0] = '\0';
			chFootC[0] = '\0';
			chFootR[0] = '\0';

			// This call goes through the control object rather than an XM_ function. nAllPage is
			// passed on.
			Module.ExcelCtrlHeaderFooter(m_pExcelCtrl, m_hBook, m_nSheetNo, (ushort*)chHeadL, (ushort*)chHeadC, (ushort*)chHeadR,
									 (ushort*)chFootL, (ushort*)chFootC, (ushort*)chFootR, nAllPage);

			// カレントの値をストック
			leftheader	= new String(chHeadL);
			centerheader = new String(chHeadC);
			rightheader	= new String(chHeadR);
			leftfooter	= new String(chFootL);
			centerfooter = new String(chFootC);
			rightfooter	= new String(chFootR);

			Module.delete(chHeadL);
			Module.delete(chHeadC);
			Module.delete(chHeadR);
			Module.delete(chFootL);
			Module.delete(chFootC);
			Module.delete(chFootR);
		}

		unsafe public void GetHeaderFooter2(ref String header, ref String footer)
		{
			if (!IsValid())	// オブジェクトのインスタンス存在チェック
				return;		// オブジェクトがない

			char *chHead;	// +1はＮＵＬターミネイター分、以下 全て(+ 1)あるがこれはＮＵＬターミネイター分です
			char *chFoot;

			int nSize = 512 + 1;	// 最大文字数分 +1はＮＵＬターミネイター分
			chHead = (char*)Module.@new((uint)nSize * 2);
			chFoot = (char*)Module.@new((uint)nSize * 2);
			chHead[0] = '\0';
			chFoot[0] = '\0';

			// Returns the header and footer as one string each, using the same 513-char buffers.
			Module.XM_GetHeadFootW(m_hBook, m_nSheetNo, (ushort*)chHead, (ushort*)chFoot);

			// カレントの値をストック
			header = new String(chHead);
			footer = new String(chFoot);
			Module.delete(chHead);
			Module.delete(chFoot);
		}

		unsafe public void FontHeight(String fontname, int point, ref int height)
		{
			// 文字列の変換(ANSI)
			int nSize;
			sbyte* chFontName;
			// No IsValid check is made; only the control pointer is used, so no book needs to be
			// open.
			nSize = fontname.Length;
			chFontName = (sbyte*)Module.@new((uint)(nSize * 2 + 1));
			StringToLPSTR(fontname, chFontName);

			height = Module.ExcelCtrlFontHeight(m_pExcelCtrl, chFontName, point);

			Module.delete(chFontName);
		}
		unsafe public void DeleteFont(int hfont)
		{
			// The int is widened to a pointer-sized handle for DeleteObject.
			Module.DeleteObject((void*)(IntPtr)hfont); 
		}

#region ExcelシートデータMark操作
// Get系はExcelシートデータで指定された色で色付けされた情報を取得するAPIです。

// シートデータMarkの数
unsafe public int GetfMCellCnt()
{
	if (!IsValid())	// オブジェクトのインスタンス存在チェック
		return 0;		// オブジェクトがない

	// Returns 0 when IsValid fails, which looks the same as a sheet with no marks.
	return Module.XM_GetfMCellCnt(m_hBook, m_nSheetNo);
}

unsafe public void GetfMCellScope(Rectangle[] scope, int count)
{
	if (!IsValid())	// オブジェクトのインスタンス存在チェック
		return;		// オブジェクトがない

	tagRECT*   rect;
	// Each RECT takes 16 bytes, four 32-bit ints, so count rectangles need count*16 bytes. scope
	// must have at least count elements.
	rect = (tagRECT*)Module.@new((uint)(count * 16));

	Module.XM_GetfMCellScope(m_hBook, m_nSheetNo, rect, count);

	for (int i=0; i < count; i++)
	{
		// The four ints are copied as given into X, Y, Width and Height; no subtraction is done
		// here, unlike TxtBoxMrg in GetShapeData.
		scope[i].X	   = *((int*)rect + i*4);
		scope[i].Y	   = *((int*)rect + i*4 + 1);
		scope[i].Width = *((int*)rect + i*4 + 2);
		scope[i].Height= *((int*)rect + i*4 + 3);
	}
	Module.delete(rect);
}

#endregion

#region ExcelシートData出力用情報取得
// 列属性XFレコード番号
unsafe public int GetColXfNo(int column)
{
	if (!IsValid())	// オブジェクトのインスタンス存在チェック
		return 0;		// オブジェクトがない

	// The getters in this region return 0 when IsValid fails.
	return Module.XM_GetColXfNo(m_hBook, m_nSheetNo, column);
}

// 列幅
unsafe public int GetColWidth(int column)
{
	if (!IsValid())	// オブジェクトのインスタンス存在チェック
		return 0;		// オブジェクトがない

	return Module.XM_GetColWidth(m_hBook, m_nSheetNo, column);
}

// 行高さ
unsafe public double GetRowHeight(int row)
{
	if (!IsValid())	// オブジェクトのインスタンス存在チェック
		return 0;		// オブジェクトがない

	return Module.XM_GetRowHeight(m_hBook, m_nSheetNo, row);
}

// 垂直改ページ配列取得
unsafe public void GetVBreak(int[] vbreak, int vcount)
{
	if (!IsValid())	// オブジェクトのインスタンス存在チェック
		return;		// オブジェクトがない

	// unmanagedポインター
	int *vbreakRet;
	// Four bytes per break. vbreak must have at least vcount elements.
	vbreakRet = (int *)Module.@new((uint)(vcount * 4));

	Module.XM_GetVBreak(m_hBook, m_nSheetNo, vbreakRet, vcount);

	for (int i=0; i < vcount; i++)
		vbreak[i] = *(vbreakRet + i);
	Module.delete(vbreakRet);
}

// 水平改ページ配列取得
unsafe public void GetHBreak(int[] hbreak, int hcount)
{
	if (!IsValid())	// オブジェクトのインスタンス存在チェック
		return;		// オブジェクトがない

	// unmanagedポインター
	int *hbreakRet;
	// Same layout as GetVBreak. hbreak must have at least hcount elements.
	hbreakRet = (int *)Module.@new((uint)(hcount * 4));

	Module.XM_GetHBreak(m_hBook, m_nSheetNo, hbreakRet, hcount);

	for (int i=0; i < hcount; i++)
		hbreak[i] = *(hbreakRet + i);
	Module.delete(hbreakRet);
}

#endregion

#region 標準図形取得系
unsafe public void GetShapeData(int pos, int count, ShapeData[] shapedata, ShapePos[] shapepos)
{
	if (!IsValid())	// オブジェクトのインスタンス存在チェック
		return;		// オブジェクトがない

	// unmanagedポインター
	SHAPEDATA_t *psd;
	SHAPEPOS_t  *psp; 
	// Each shape record is read by byte offset: a 16-bit type at 0, then 32-bit ints from offset
	// 6.
	int nDataSize = 398;	// 図形データ1件のバイト数
	int nPosSize = 16;		// 図形位置1件のバイト数
	psd = (SHAPEDATA_t*)Module.@new((uint)(nDataSize * count));
	psp = (SHAPEPOS_t*)Module.@new((uint)(nPosSize * count));

	Module.XM_GetShapeData(m_hBook, m_nSheetNo, pos, psd, psp);

	// copy shapedata
	for (int i=0; i < count; i++)
	{
		// Both native buffers are walked with the fixed record sizes: 398 bytes per shape and 16
		// bytes per position.
		byte* pData = (byte*)psd + i * nDataSize;
		byte* pPos  = (byte*)psp + i * nPosSize;

		// 図形種別
		shapedata[i].FigureNo = (short)(*(ushort*)pData);
		// 起点座標/終点座標
		shapedata[i].YelowPoint	= *(int*)(pData + 6);
		shapedata[i].YelowPoint2= *(int*)(pData + 10);
		// 線
		shapedata[i].LineColor	= *(int*)(pData + 14);
		shapedata[i].LineDash	= *(int*)(pData + 18);
		shapedata[i].LineStyle	= *(int*)(pData + 22);
		shapedata[i].LineWidth	= *(int*)(pData + 26);
		shapedata[i].LinePattern= *(int*)(pData + 30);
		shapedata[i].LineFcolor	= *(int*)(pData + 34);
		shapedata[i].LineBcolor	= *(int*)(pData + 38);
		shapedata[i].Angle		= *(int*)(pData + 42);
		// 矢印
		shapedata[i].ArrowDirect= *(int*)(pData + 46);
		shapedata[i].SArrowStyl	= *(int*)(pData + 50);
		shapedata[i].SArrowSize	= *(int*)(pData + 54);
		shapedata[i].EArrowStyl	= *(int*)(pData + 58);
		shapedata[i].EArrowSize	= *(int*)(pData + 62);
		// 閉塞
		shapedata[i].NoFillFlg  = (*(int*)(pData + 66) == 1);
		shapedata[i].HalfClsFlg = (*(int*)(pData + 70) == 1);
		// 面(塗り潰し)
		shapedata[i].FillColor = *(int*)(pData + 74);
		shapedata[i].FillEffect= *(int*)(pData + 78);
		shapedata[i].TextureNo = *(int*)(pData + 82);
		shapedata[i].PatternNo = *(int*)(pData + 86);
		// An ANSI string starts at offset 90. The next field is at 346, leaving a 256-byte area.
		shapedata[i].BitMapFile = new String((sbyte*)(pData + 90));
		shapedata[i].ColorType = *(int*)(pData + 346);
		shapedata[i].PatFcolor = *(int*)(pData + 350);
		shapedata[i].PatBcolor = *(int*)(pData + 354);
		shapedata[i].GradFcolor= *(int*)(pData + 358);
		shapedata[i].GradBcolor= *(int*)(pData + 362);
		shapedata[i].FixedType = *(int*)(pData + 366);
		shapedata[i].Gradation = *(int*)(pData + 370);
		shapedata[i].Variation = *(int*)(pData + 374);
		// テキストボックス
		shapedata[i].TxtBoxMrg.X	  = *(int*)(pData + 378); // left
		shapedata[i].TxtBoxMrg.Y	  = *(int*)(pData + 382); // top
		// The native text box margin is left, top, right, bottom. Width and height are computed
		// here, for example right 50 minus left 10 gives 40.
		shapedata[i].TxtBoxMrg.Width  = *(int*)(pData + 386) - *(int*)(pData + 378); // right-left
		shapedata[i].TxtBoxMrg.Height = *(int*)(pData + 390) - *(int*)(pData + 382); // bottom-top

		// OLE
		shapedata[i].OleFlg		= (*(int*)(pData + 394) == 1);

		// セル位置
		shapepos[i].Sx	= *(ushort*)pPos;
		// Each position is eight 16-bit words: a low word and a high word for each of the four
		// coordinates.
		shapepos[i].Sxh	= *(ushort*)(pPos + 2);
		shapepos[i].Sy	= *(ushort*)(pPos + 4);
		shapepos[i].Syv	= *(ushort*)(pPos + 6);
		shapepos[i].Ex	= *(ushort*)(pPos + 8);
		shapepos[i].Exh	= *(ushort*)(pPos + 10);
		shapepos[i].Ey	= *(ushort*)(pPos + 12);
		shapepos[i].Eyv	= *(ushort*)(pPos + 14);

		// セル位置
		// short/longの複合
		shapepos[i].nSx	= shapepos[i].Sx | (shapepos[i].Sxh << 16);
		// Each n field joins a low word with its high word shifted up 16 bits. For example, Sy=5
		// and Syv=1 give 65541.
		shapepos[i].nSy	= shapepos[i].Sy | (shapepos[i].Syv << 16);
		shapepos[i].nEx	= shapepos[i].Ex | (shapepos[i].Exh << 16);
		shapepos[i].nEy	= shapepos[i].Ey | (shapepos[i].Eyv << 16);
	}

	Module.delete(psd);
	Module.delete(psp);
}

#endregion

unsafe public void ReleaseDevMode(IntPtr hDevMode)
{
	// Frees the DevMode buffer held by this instance, if any, and clears the pointer so a second
	// call does not free it again.
	if (m_pDevMode != (void*)0)
	{
		Module.delete(m_pDevMode);
		m_pDevMode = null;
	}

	// The caller's handle is unlocked with GlobalUnlock even when no buffer was held.
	Module.GlobalUnlock((void*)hDevMode);
}

		#endregion

		public virtual void Dispose()
		{
			unsafe
			{
				if (m_pExcelCtrl == (void*)0)
					return;
				// An open book is closed with false, in new-book mode XM_Cancel, before the
				// control object is deleted.
				if (m_nOpenMode != -1) // オープン状態
					CloseBook(false);
				Module.delete(m_pExcelCtrl);
				m_pExcelCtrl = null;
			}
		}

		#region "プライベート関数"
		// エラー情報保存(負の値は符号を反転)
		protected void SetError(xlErrorNo nErrorNo)
		{
			// Negative codes have their sign flipped. For example, -34 is stored as errParam (34),
			// and 0 clears the error.
			m_nErrorNo = (nErrorNo >= 0) ? nErrorNo : (xlErrorNo)(-(int)nErrorNo);
		}

		// 文字変換
		unsafe private void StringToLPSTR(String str, sbyte* lpstr)
		{
			int nIndex;

			// +1はＮＵＬターミネイター分、以下 全て(+ 1)あるがこれはＮＵＬターミネイター分です
			int nSize;
			char*   bufUni;			// Ｕｎｉｃｏｄｅ文字列 
			// The output capacity is two bytes per char plus a terminator, matching the buffers
			// callers allocate. "ABC" gets 7 bytes.
			nSize = str.Length * 2 + 1;
			bufUni = (char*)Module.@new((uint)((str.Length + 1) * 2));
			for(nIndex = 0; nIndex < str.Length; nIndex++)	// サロゲートペア対応　変更しない
			{
				bufUni[nIndex] = str[nIndex];		// UNICODE列を作る
			}
			bufUni[nIndex] = (char)0;	// ターミネータ
			// Code page 0 is the system ANSI code page. A length of -1 makes the conversion read
			// up to the terminator and write one.
			Module.WideCharToMultiByte(
							0, 
							0, 
							(ushort*)bufUni, 
							-1, 
							lpstr, 
							nSize, 
							0, 
							0);
			Module.delete(bufUni);
		}

		unsafe private void StringToWCHAR(String str, char* lpstr, int nLength)
		{
			// The caller must pass a buffer of at least nLength+1 chars; the terminator is written
			// at index nLength.
			if (lpstr == (void*)0)
				return;

			int nIndex;		// サロゲートペア対応　変更しない
			for(nIndex = 0; nIndex < nLength; nIndex++)
			{
				lpstr[nIndex] = str[nIndex];		// UNICODE列を作る
			}
			lpstr[nLength] = '\0';		// ターミネータ
		}
		private unsafe void SetAttrInfo(xlAttr attr, String str, double dbl, int nVal, CELLATTR_t *pattr)
		{
			// Writes into the CELLATTR_t record as an array of 16-bit slots. Cases that only break
			// leave the record untouched.
			switch(attr)
			{
				case xlAttr.Format:     // Type:文字列
					int nSize, nNo;
					sbyte *pstr;

					// Format Noの取得
					nSize = str.Length;
					pstr = (sbyte*)Module.@new((uint)(nSize*2 +1));
					StringToLPSTR(str, pstr);
					// The format string is turned into a format number by the native side and
					// stored in slot 1.
					nNo = Module.XM_FmtNo(m_hBook, pstr);
					*((short*)pattr +1) =(short)nNo;
					Module.delete(pstr);
					break;
				case xlAttr.FontName:   // Type:文字列
					break;
				case xlAttr.FontPoint:  // Type:double
					break;
				case xlAttr.FontColor:  // Type:Int
					break;
				case xlAttr.FontStyle:  // Type:Int
					break;
				case xlAttr.FontULine:  // Type:Int
					break;
				// For border cases, the top byte of nVal is the line style and the low bits are
				// the colour. Only the low 16 bits of the colour survive the cast to short. For
				// example, 0x02000003 gives style 2 and colour 3.
				case xlAttr.LineRight:  // Type:Int
					*((short*)pattr +9) = (short)(nVal >> 24);
					// A style of 0 is stored as 255.
					if (*((short*)pattr +9) == 0)
						*((short*)pattr +9) = 255;
					*((short*)pattr +13) = (short)(nVal & 0xFFFFFF);
					break;
				case xlAttr.LineLeft:  // Type:Int
					*((short*)pattr +8) = (short)(nVal >> 24);
					if (*((short*)pattr +8) == 0)
						*((short*)pattr +8) = 255;
					*((short*)pattr +12) = (short)(nVal & 0xFFFFFF);
					break;
				case xlAttr.LineTop:  // Type:Int
					*((short*)pattr +6) = (short)(nVal >> 24);
					if (*((short*)pattr +6) == 0)
						*((short*)pattr +6) = 255;
					*((short*)pattr +10) = (short)(nVal & 0xFFFFFF);
					break;
				case xlAttr.LineBottom:  // Type:Int
					*((short*)pattr +7) = (short)(nVal >> 24);
					if (*((short*)pattr +7) == 0)
						*((short*)pattr +7) = 255;
					*((short*)pattr +11) = (short)(nVal & 0xFFFFFF);
					break;
				// Slot 19 holds the diagonal direction: 2 here and 1 for LineLeftUp. A style of 0
				// resets the direction to 0 and stores 255 as the style.
				case xlAttr.LineRightUp:  // Type:Int
					*((short*)pattr +19) = 2;
					*((short*)pattr +20) = (short)(nVal >> 24);
					if (*((short*)pattr +20) == 0)						// 色なし
					{
						*((short*)pattr +19) = 0;
						*((short*)pattr +20) = 255;
					}
					*((short*)pattr +21) = (short)(nVal & 0xFFFFFF);
					break;
				case xlAttr.LineLeftUp:  // Type:Int
					*((short*)pattr +19) = 1;
					*((short*)pattr +20) = (short)(nVal >> 24);
					if (*((short*)pattr +20) == 0)						// 色なし
					{
						*((short*)pattr +19) = 0;
						*((short*)pattr +20) = 255;
					}
					*((short*)pattr +21) = (short)(nVal & 0xFFFFFF);
					break;
				case xlAttr.Box:  // Type:Int
					break;
				case xlAttr.Pattern:  // Type:Int
					*((short*)pattr +14) = (short)(nVal >> 24);
					// The pattern comes from the top byte and is forced to 0 outside the range 0
					// to 18, the xlPttn constants.
					if (*((short*)pattr +14) < 0  || 18 < *((short*)pattr +14))		// ネイティブがチェック無しで落ちる
						*((short*)pattr +14) = 0;		// チェック対応
					*((short*)pattr +15) = (short)(nVal & 0xFFFFFF);
					break;
				// BackColor takes the whole nVal narrowed to short, with no split into bytes.
				case xlAttr.BackColor:  // Type:Int
					*((short*)pattr +16) = (short)nVal;
					break;
				case xlAttr.PosHorz:  // Type:Int
					// Values of 20 or more store nVal-20 in slot 2; for example, 22 gives 2.
					// Smaller values store 1 in slot 2 and the raw value in slot 22.
					if (nVal >= 20)
					{
						*((short*)pattr +2) = (short)((short)nVal - 20);
					}
					else
					{
						*((short*)pattr +2) = 1;
						*((short*)pattr +22) = (short)nVal;
					}
					break;
				case xlAttr.PosVert:  // Type:Int
					*((short*)pattr +4) = (short)nVal;
					break;
				case xlAttr.PosTurn:  // Type:Int 100以上は回転種別、-90 〜 90は角度
					// Values of 100 or more select a rotation type: 101 sets angle 255, 102 sets
					// 90 and 103 sets -90. Other values are angles, and any value outside -90 to
					// 90 becomes 0; for example, 45 stays 45 and 95 becomes 0.
					if (nVal >= 100)
					{
						*((short*)pattr +5) = (short)((short)nVal - 100);
						switch (*((short*)pattr +5))
						{
							case 1:
								*((short*)pattr +23) = 255;
								break;
							case 2:
								*((short*)pattr +23) = 90;
								break;
							case 3:
								*((short*)pattr +23) = -90;
								break;
							default:
								*((short*)pattr +23) = 0;
								break;
						}
					}
					else if (nVal < -90  || (90 < nVal && nVal < 100))		// ネイティブがチェック無しで落ちる
						*((short*)pattr +23) = 0;		// チェック対応
					else
						*((short*)pattr +23) = (short)nVal;
					break;
				case xlAttr.OverReturn:  // Type:Int
					*((short*)pattr +3) = (short)nVal;
					break;
				case xlAttr.Fit:  // Type:Int
					*((short*)pattr +17) = (short)nVal;
					break;
				case xlAttr.Joint:  // Type:Int
					*((short*)pattr +18) = (short)nVal;
					break;
				default:
					break;
			}
		}

		// オブジェクトのインスタンス存在チェック
		private unsafe bool IsValid()
		{
			// Checks the control pointer first (errOther), then the book handle (errDontOpen). On
			// success the stored error is left unchanged.
			if (m_pExcelCtrl == (void*)0)
			{
				SetError(xlErrorNo.errOther);
				return false;
			}

			if (m_hBook < 0)
			{
				SetError(xlErrorNo.errDontOpen);
				return false;
			}
			return true;
		}
		// 文字列のチェック
		private bool IsValidString(String str)
		{
			// Null and empty strings both record errParam.
			if (str == null  || str.Length == 0)
			{
				SetError(xlErrorNo.errParam);
				return false;
			}

			return true;

		}

		#endregion
	}
}
