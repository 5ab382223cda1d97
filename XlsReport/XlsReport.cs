/*
 * Drives report output through the XlsCrt object and shows, prints or saves the result. StartFile
 * or StartCreate drops earlier work; each PageBegin opens a template or creates a book in a new
 * temporary file and records it in m_FileData, PageStart and PageNext repeat row blocks through
 * helper sheets, and PageEnd saves and closes the book. OutPreView, OutDoPrint and OutFile load
 * those files into m_XlsView once through SetViewData, with ExcelFunc running the Excel print and
 * save paths. Failures go through SetError, which stores the code and raises Error; m_bNowPrint
 * refuses new work while printing.
 */
using System;
using System.Runtime.CompilerServices;
using XlsCrtR;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;
using System.Resources;

namespace XlsReport 
{
	//--- XlsReport ---
	public class XlsReport :
		System.Windows.Forms.UserControl
	{
		//--- Event ---
		public event XlsReportEventHandler Error;
		protected virtual void OnError(XlsReportEventArgs e)
		{
			if (Error != null)
				Error(this, e);
		}

		public event XlsReportProgressHandler Progress;
		protected virtual void OnProgress(XlsReportProgressArgs e)
		{
			if (Progress != null)
				Progress(this, e);
		}

		private System.ComponentModel.Container components = null;

		//--- Member ---
		private XlsCrt m_XlsCrtR;                      // XlsCrtR
		private XlsStart m_XlsStart;                   // ブックオープンコレクション
		private XlsPage m_XlsPage;                     // ページ設定コレクション
		private XlsCell m_XlsCell;                     // 相対セル操作コレクション
		private XlsOption m_XlsOption;                 // オプションコレクション
		private XlsOut m_XlsOut;                       // 出力コレクション
		private XlsView m_XlsView;                     // プレビュー
		private XlsPrinter m_XlsPrinter;               // 印刷コレクション
		internal frmProgress m_Progress;               // 進行状況フォーム
		private string m_strFileName;                  // テンプレートファイル
		private string m_strDummyOut;                  // 出力テンプレートファイル
		private xlCtrlMode m_nCtrlMode;                // 動作モード 0:コントロール設定 1:プロパティ設定
		private	bool m_bExcelMode;                     // Excelで印刷 TRUE:Excel FALSE:内蔵ビュワー
		private bool m_bDoubleMode;                    // Excelで印刷時にDOUBLEモード FALSE:SINGLE TRUE:DOUBLE
		private string m_strViewCaption;               // プレビュー画面のデザイン時の表題
		private int m_nViewPage;                       // プレビュー画面の印刷ページ数
		private xlScaleMode m_nScaleMode;              // 印刷時の図形の拡大/縮小モード FALSE:変更ダイアログ TRUE:枠で切る
		private bool m_bDspInvalidArea;                // プレビュー表示時印刷不可領域を表示するか TRUE:表示 FALSE:非表示
		private bool m_bDspMarginArea;                 // 余白線を表示する TRUE:表示 FALSE:非表示
		private bool m_bProgressDialog;                // 上限値更新ダイアログを表示する TRUE:表示 FALSE:非表示
		private bool m_bOverFit;                       // データをオーバーフィットさせるか
		private bool m_bViewSaveEnable;                // ファイル保存ボタン有効ならTRUE
		private bool m_bViewPrintEnable;               // 印刷ボタン有効ならTRUE
		private string m_strSaveName;                  // 保存モードファイル名
		private xlVersion m_nSaveVersion;              // 保存モードのバージョン 0:Excel97-2002 1:Excel2007
		private xlPrintType m_nPrintType;              // プレビュー画面の印刷モード 0:全部印刷 1:ページ印刷 2:任意印刷 3:選択
		private bool m_bViewMinimizeBox;               // プレビュー画面の最小化ボタンを表示するか FALSE:最小化ボタンなし  TRUE:最小化あり
		private string m_strKeyWord;                   // ブレイク文字
		private bool m_bViewSaveButtonHide;            // プレビュー画面の保存ボタンを表示しない:TRUE 表示する:FALSE
		private bool m_bViewPrintButtonHide;           // プレビュー画面の印刷ボタンを表示しない:TRUE 表示する:FALSE
		private bool m_bViewPrevButtonHide;            // プレビュー画面の前ページボタンを表示しない:TRUE 表示する:FALSE
		private bool m_bViewNextButtonHide;            // プレビュー画面の次ページボタンを表示しない:TRUE 表示する:FALSE
		private bool m_bViewZoomButtonHide;            // プレビュー画面の拡大縮小ボタンを表示しない:TRUE 表示する:FALSE
		private bool m_bViewCloseButtonHide;           // プレビュー画面の閉じるボタンを表示しない:TRUE 表示する:FALSE
		private int m_nDefaultSheet;                   // プレビュー画面のデフォルトシート(-1=なし)
		private string m_strDefaultCell;               // プレビュー画面のデフォルトセル
		private string m_strSaveMessage;               // プレビュー画面の保存ボタンのメッセージ
		private xlErrorNo m_nErrorNo;                  // エラー番号を返す
		private string m_strErrorMessage;              // エラーメッセージを返す
		private bool m_bNowPrint;                      // 印刷中ならTRUE
		private bool m_bUseDesignFile;                 // テンプレート使用ならTRUE、XLS新規作成ならFALSE
		private xlVersion m_nVersion;                  // 作成するXLSのバージョン
		/// <summary>
		/// One FileData per opened book; entries are read, changed and stored back at the same
		/// index, and outside PageBegin its Count equals m_nFileCount.
		/// </summary>
		private ArrayList m_FileData;                  // 生成中のワーキングファイル情報
		private int m_nFileCount;                      // 生成中のワーキングファイル数
		private bool m_bPreView;                       // プレビュー表示しているならTRUE
		private bool m_bOpen;                          // LineOut出力中TRUE
		private int m_nAllPage;                        // プレビュー画面の全部印刷のページ数
		private int m_nCurPage;                        // 印刷中の場合の現在表示中のページ数
		private int m_nMaxPage;                        // 作成した全てのページ数
		private int m_nPage;                           // 今表示しているページ数
		private int m_nCopies;                         // プレビュー画面の印刷部数
		private string m_strDocumentName;              // 印刷ドキュメント名
		private string m_strPageNo;                    // プレビュー画面の選択印刷のページNo
		private int m_nSheetNo;                        // シート番号
		private int m_nStartRow;                       // スタート行
		/// <summary>
		/// -1 means PageStart got no row count; PageNext then copies the used area's height plus
		/// one.
		/// </summary>
		private int m_nRowCount;                       // PageStartに渡された行数
		private int m_nRowIndex;                       // LineOUTで出力した行数
		private int m_nStartPage;                      // ブレイクした回数＋１
		private bool m_bUseStartNext;                  // StartNext使用中はTRUE
		/// <summary>
		/// Counts the breaks made by PageNext and becomes the open book's nPageCount.
		/// </summary>
		private int m_nSNPage;                         // StartNext使用時の行できり数
		/// <summary>
		/// Cache flag for SetViewData: once true, later previews and prints reuse the loaded view
		/// data until StartFile, StartCreate or OutCancel clear it.
		/// </summary>
		private bool m_bSetViewData;                   // プレビューの表示データを作成していたらTRUE

		/// <summary>
		/// Whether SetScrollInfo left each bar shown; the mouse wheel handler scrolls only a shown
		/// bar.
		/// </summary>
		private bool m_bVScroll;
		private bool m_bHScroll;

#region 成分

		//--- コンストラクタ ---
		public XlsReport()
		{
			// Creates vScrollBar and hScrollBar, which the rest of the control reads, so it must
			// run first.
			InitializeComponent();

			//
			//コントロールの再描画のスタイル
			//
			SetStyle(ControlStyles.UserPaint, true);
			// Painting wholly in OnPaint with a double buffer keeps the preview from flickering
			// while it scrolls.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);



			//XlsCrtRの初期化
			m_XlsCrtR = new XlsCrt(800912677, typeof(XlsReport));
			// Each collection gets this control so it can call back into it.
			m_XlsStart = new XlsStart(this);
			m_XlsPage = new XlsPage(this);
			m_XlsCell = new XlsCell(this);
			m_XlsOption = new XlsOption(this);
			m_XlsOut = new XlsOut(this);
			m_XlsPrinter = new XlsPrinter(this);

			m_XlsView = new XlsView(this);

			//
			m_strFileName = "";
			m_strDummyOut = "";

			m_nCtrlMode = xlCtrlMode.cmView;		// プロパティモード
			m_bExcelMode = false;					// 内蔵ビュワー
			m_bDoubleMode = false;					// SINGLEモード
			m_strViewCaption = "VB-Report .NET";	// MYCAPTION;
			m_nViewPage = 1;						// フルページ表示
			m_bDspInvalidArea = true;				// 印刷不可領域を表示
			m_bDspMarginArea = true;				// 余白線を表示する
			m_bProgressDialog = true;				// 上限値更新ダイアログを表示する
			m_bOverFit = false;						// データをオーバーフィットさせる。TRUEならオーバーフィット
			m_bViewSaveEnable = true;				// ファイル保存有効
			m_bViewPrintEnable = true;				// 印刷有効
			m_strSaveName = "";						// 保存ファイル名
			m_nSaveVersion = xlVersion.ver97;		// 保存バージョン
			m_nPrintType = xlPrintType.prnAll;		// 全部印刷
			m_bViewMinimizeBox = true;				// プレビュー画面の最小化ボタンあり
			// Copied into m_XlsCrtR.KeyWord by every PageBegin, so a change applies from the next
			// PageBegin.
			m_strKeyWord = "**";					// ブレイクワード
			m_bViewSaveButtonHide = false;			// プレビュー画面の保存ボタンを表示する
			m_bViewPrintButtonHide = false;			// プレビュー画面の印刷ボタンを表示する
			m_bViewPrevButtonHide = false;			// プレビュー画面の前ページボタンを表示する
			m_bViewNextButtonHide = false;			// プレビュー画面の次ページボタンを表示する
			m_bViewZoomButtonHide = false;			// プレビュー画面の拡大縮小ボタンを表示する
			m_bViewCloseButtonHide = false;			// プレビュー画面の閉じるボタンを表示する
			m_nDefaultSheet = 0;					// プレビュー画面のデフォルトシート 0:１番目のシート
			m_strDefaultCell = "A1";				// プレビュー画面のデフォルトセル
			m_strSaveMessage = "保存しました。";	// プレビュー画面の保存ボタンのメッセージ
			m_nErrorNo = xlErrorNo.errNoError;		// エラー番号
			m_strErrorMessage = "";					// エラーメッセージを返す

			m_bNowPrint = false;					// 印刷中ではない
			m_bUseDesignFile = true;				// ファイルからロードする
			m_bPreView = false;						// プレビューしていない
			m_bOpen = false;						// LineOut出力中でない

			// ファイルデータ情報配列生成
			m_FileData = new ArrayList();
			m_nFileCount = 0;

			m_nRowIndex = m_nStartRow = m_nStartPage = m_nSNPage = 0;
			m_nPage = 0;
			// -1 marks that no row count was given, as PageBegin also sets.
			m_nRowCount = -1;
			m_bUseStartNext = false;
			m_bSetViewData = false;
			m_bVScroll = m_bHScroll = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Deletes every book's work file and the output work file, without making a new one,
			// before the views are closed.
			ClearReport();
			GetWorkFile(false);
			m_XlsView.AllClose();
			Visible = true;
			
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}

		//--- 行削除 ---
		public void RowDelete(int	sy)
		{
			// Every row and column wrapper forwards to XlsCrt and then passes its ErrorNo to
			// SetError, so success resets ErrorNo and a failure raises Error; single-row overloads
			// pass a count of 1.
			m_XlsCrtR.RowDelete(sy, 1);			// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}
		
		//--- 行削除 ---
		public void RowDelete(int sy, int nCount)
		{
			m_XlsCrtR.RowDelete(sy, nCount);			// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}
		
		//--- 行クリア ---
		public void RowClear(int sy)
		{
			m_XlsCrtR.RowClear(sy, 1);			// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}
		
		//--- 行クリア ---
		public void RowClear(int sy, int nCount)
		{
			m_XlsCrtR.RowClear(sy, nCount);			// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- 行挿入 ---
		public void RowInsert(int sy)
		{
			m_XlsCrtR.RowInsert(sy, 1);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}
		
		//--- 行挿入 ---
		public void RowInsert(int sy, int nCount)
		{
			m_XlsCrtR.RowInsert(sy, nCount);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- 行コピー ---
		public void RowCopy(int sy)
		{
			// Passes -1 in place of a destination row.
			m_XlsCrtR.RowCopy(sy, -1);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- 行コピー ---
		public void RowCopy(int sy, int dy)
		{
			m_XlsCrtR.RowCopy(sy, dy);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}
		
		//--- 行ペースト ---
		public void RowPaste(int dy)
		{
			m_XlsCrtR.RowPaste(dy);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}
		
		//--- 列削除 ---
		public void ColumnDelete(int sx)
		{
			m_XlsCrtR.ColumnDelete(sx, 1);			// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- 列削除 ---
		public void ColumnDelete(int sx, int nCount)
		{
			m_XlsCrtR.ColumnDelete(sx, nCount);			// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}
		
		//--- 列クリア ---
		public void ColumnClear(int sx)
		{
			m_XlsCrtR.ColumnClear(sx, 1);			// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- 列クリア ---
		public void ColumnClear(int sx, int nCount)
		{
			m_XlsCrtR.ColumnClear(sx, nCount);			// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- 列挿入 ---
		public void ColumnInsert(int sx)
		{
			m_XlsCrtR.ColumnInsert(sx, 1);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- 列挿入 ---
		public void ColumnInsert(int sx, int nCount)
		{
			m_XlsCrtR.ColumnInsert(sx, nCount);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- 列コピー ---
		public void ColumnCopy(int sx)
		{
			// Passes -1 in place of a destination column.
			m_XlsCrtR.ColumnCopy(sx, -1);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- 列コピー ---
		public void ColumnCopy(int sx, int dx)
		{
			m_XlsCrtR.ColumnCopy(sx, dx);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}
		
		//--- 列ペースト ---
		public void ColumnPaste(int dx)
		{
			m_XlsCrtR.ColumnPaste(dx);					// 呪文実行

			SetError(m_XlsCrtR.ErrorNo);
		}

		//--- データ使用範囲取得 ---
		public Size GetMaxData()
		{
			// The two getters default to different points: GetMaxData uses ptMaxPoint, GetMaxArea
			// uses ptEndPoint.
			Size s = m_XlsCrtR.get_MaxData(global::XlsCrtR.xlPoint.ptMaxPoint);

			SetError(m_XlsCrtR.ErrorNo);

			return s;
		}

		//--- データ使用範囲取得 ---
		public Size GetMaxData(xlPoint pt)
		{
			// The cast between the two xlPoint enums maps by numeric value, so their members must
			// keep matching values.
			Size s = m_XlsCrtR.get_MaxData((global::XlsCrtR.xlPoint)pt);

			SetError(m_XlsCrtR.ErrorNo);

			return s;
		}

		//--- 書式使用範囲取得 ---
		public Size GetMaxArea()
		{
			Size s = m_XlsCrtR.get_MaxArea(global::XlsCrtR.xlPoint.ptEndPoint);

			SetError(m_XlsCrtR.ErrorNo);

			return s;
		}

		//--- 書式使用範囲取得 ---
		public Size GetMaxArea(xlPoint pt)
		{
			Size s = m_XlsCrtR.get_MaxArea((global::XlsCrtR.xlPoint)pt);

			SetError(m_XlsCrtR.ErrorNo);

			return s;
		}
#endregion


#region プロパティ

		//--- テンプレートファイル名プロパティ ---
		public string FileName
		{
			get
			{
				return m_strFileName;
			}
			set
			{
				// null is stored as "", so FileName is never null.
				m_strFileName = (value != null) ? value : "";
			}
		}

		//--- 動作モード ---
		public xlCtrlMode CtrlMode
		{
			get
			{
				return m_nCtrlMode;
			}
			set
			{
				m_nCtrlMode = value;

				//cmHideの時のコントロールは不可視
				if (m_nCtrlMode == xlCtrlMode.cmHide)
				{
					// In the designer the control stays visible even in cmHide; XlsReport_Load
					// applies the same check when the form loads.
					if (DesignMode == false)
						Visible = false;
				}
				else
				{
					Visible = true;
				}
			}
		}

		//--- ブックオープンコレクション参照 プロパティ ---
		[Browsable(false)]
		public XlsStart Start
		{
			get
			{
				return m_XlsStart;
			}
		}

		//--- ページ設定コレクション参照 プロパティ ---
		[Browsable(false)]
		public XlsPage Page
		{
			get
			{
				return m_XlsPage;
			}
		}


		//--- セル操作コレクション参照(Loc) プロパティ ---
		[Browsable(false)]
		public XlsCell Cell(string strCell)
		{
			// Sets the target on m_XlsCrtR and returns the same m_XlsCell instance on every Cell
			// or Pos call.
			m_XlsCrtR.get_Cell(strCell);
			return m_XlsCell;
		}

		//--- セル操作コレクション参照(Loc) プロパティ ---
		[Browsable(false)]
		public XlsCell Cell(string strCell, int cx, int cy)
		{
			m_XlsCrtR.get_Cell(strCell, cx, cy);
			return m_XlsCell;
		}

		//--- セル操作コレクション参照(座標) プロパティ ---
		[Browsable(false)]
		public XlsCell Pos(int sx, int sy)
		{
			m_XlsCrtR.get_Pos(sx, sy);
			return m_XlsCell;
		}

		//--- セル操作コレクション参照(座標) プロパティ ---
		[Browsable(false)]
		public XlsCell Pos(int sx, int sy, int ex, int ey)
		{
			m_XlsCrtR.get_Pos(sx, sy, ex, ey);
			return m_XlsCell;
		}

		//--- オプションコレクション参照 プロパティ ---
		[Browsable(false)]
		public XlsOption Option
		{
			get
			{
				return m_XlsOption;
			}
		}

		//--- 出力コレクション参照 プロパティ ---
		[Browsable(false)]
		public XlsOut Out
		{
			get
			{
				// Reading Out while a page is open runs PageEnd first, which saves and closes that
				// book; _Out does the same.
				if (m_bOpen)
					PageEnd();
				return m_XlsOut;
			}
		}

		//--- 出力コレクション参照 プロパティ ---
		[Browsable(false)]
		public XlsOut _Out
		{
			get
			{
				if (m_bOpen)
					PageEnd();
				return m_XlsOut;
			}
		}

		//--- 印刷コレクション参照 プロパティ ---
		[Browsable(false)]
		public XlsPrinter Printer
		{
			get
			{
				return m_XlsPrinter;
			}
		}

		//--- エラー番号 プロパティ ---
		[Browsable(false)]
		public xlErrorNo ErrorNo
		{
			get
			{
				return m_nErrorNo;
			}
		}

		//--- エラーメッセージ プロパティ ---
		[Browsable(false)]
		public string ErrorMessage
		{
			get
			{
				// リソースマネージャ取得 // 20090625 英語対応
				ResourceManager rm = new ResourceManager(typeof(XlsReport));

				// Resource names equal the enum member names; GetString gives null for a missing
				// name, which the return turns into a fixed fallback text. Codes not listed leave
				// m_strErrorMessage as it was, and the caller gets a copy.
				switch (m_nErrorNo)
				{
					case xlErrorNo.errNoError:        // エラーなし
						m_strErrorMessage = "";
						break;
					case xlErrorNo.errDontOpen:       // ファイルオープンに失敗しました。
						m_strErrorMessage = rm.GetString("errDontOpen");
						break;
					case xlErrorNo.errFileHandle:     // ファイルハンドルの参照に失敗しました。
						m_strErrorMessage = rm.GetString("errFileHandle");
						break;
					case xlErrorNo.errNotOpen:        // ブックオープン前に処理を実行しました。
						m_strErrorMessage = rm.GetString("errNotOpen");
						break;
					case xlErrorNo.errSheetNo:        // シートの指定に誤りがあります。
						m_strErrorMessage = rm.GetString("errSheetNo");
						break;
					case xlErrorNo.errWrite:	// ブックの保存・保存・シートの挿入に失敗しました。
						m_strErrorMessage = rm.GetString("errWrite");
						break;
					case xlErrorNo.errAction:	// 処理に失敗しました。
						m_strErrorMessage = rm.GetString("errAction");
						break;
					case xlErrorNo.errDataCat:	// 既にデータ操作を実行しています。
						m_strErrorMessage = rm.GetString("errDataCat");
						break;
					case xlErrorNo.errErrorValue:	// マイナス値を取得しました。
						m_strErrorMessage = rm.GetString("errErrorValue");
						break;
					case xlErrorNo.errComboFile:	// コンボファイルが無いまたは存在が不正。
						m_strErrorMessage = rm.GetString("errComboFile");
						break;
					case xlErrorNo.errClear:	// 範囲が不正なため削除できません。
						m_strErrorMessage = rm.GetString("errClear");
						break;
					case xlErrorNo.errCopy:		// 範囲が不正なためコピーできません。
						m_strErrorMessage = rm.GetString("errCopy");
						break;
					case xlErrorNo.errPaste:	// 範囲が不正なためペーストできません。
						m_strErrorMessage = rm.GetString("errPaste");
						break;
					case xlErrorNo.errInsert:	// 範囲が不正なため挿入できません。
						m_strErrorMessage = rm.GetString("errInsert");
						break;
					case xlErrorNo.errDelete:	// 範囲が不正なため削除できません。
						m_strErrorMessage = rm.GetString("errDelete");
						break;
					case xlErrorNo.errLength:	// データが長すぎます。
						m_strErrorMessage = rm.GetString("errLength");
						break;
					case xlErrorNo.errLocate:	// 座標が不正です。
						m_strErrorMessage = rm.GetString("errLocate");
						break;
					case xlErrorNo.errAttr:		// 属性の指定が間違っています。
						m_strErrorMessage = rm.GetString("errAttr");
						break;
					case xlErrorNo.errParam:	// パラメータが不正です。
						m_strErrorMessage = rm.GetString("errParam");
						break;
					case xlErrorNo.errNoData:	// データはありません。
						m_strErrorMessage = rm.GetString("errNoData");
						break;
					case xlErrorNo.errEndOfData:	// これ以上データはありません。
						m_strErrorMessage = rm.GetString("errEndOfData");
						break;
					case xlErrorNo.errVarPoint:	// 可変列使用範囲の座標が不正です。
						m_strErrorMessage = rm.GetString("errVarPoint");
						break;
					case xlErrorNo.errBreakCount:	// _End、_NextEnd回数が異常です。
						m_strErrorMessage = rm.GetString("errBreakCount");
						break;
					case xlErrorNo.errMemory1:	// オブジェクトの生成に失敗しました。
						m_strErrorMessage = rm.GetString("errMemory1");
						break;
					case xlErrorNo.errMemory2:	// メモリの確保に失敗しました。
						m_strErrorMessage = rm.GetString("errMemory2");
						break;
					case xlErrorNo.errOther:	// 取得に失敗しました。	
						m_strErrorMessage = rm.GetString("errOther");
						break;
					case xlErrorNo.errFunction:	// アドインファンクションディレクトリが無効です。
						m_strErrorMessage = rm.GetString("errFunction");
						break;
					case xlErrorNo.errDupOpen:	// Printer.Open呼出し中です。
						m_strErrorMessage = rm.GetString("errDupOpen");
						break;
					case xlErrorNo.errNotExcel:	// Excelが生成できません。
						m_strErrorMessage = rm.GetString("errNotExcel");
						break;
					case xlErrorNo.errExcelOpen:	// 他アプリケーションで使用中です。
						m_strErrorMessage = rm.GetString("errExcelOpen");
						break;
					case xlErrorNo.errBeginEnd:	// 範囲指定が不正です。BeginとEndを確認してください。
						m_strErrorMessage = rm.GetString("errBeginEnd");
						break;
					case xlErrorNo.errNotSheet:	// 指定したシートがありません。
						m_strErrorMessage = rm.GetString("errNotSheet");
						break;
					case xlErrorNo.errAppError:	// 予期しないエラーです。AddInを確認してください。
						m_strErrorMessage = rm.GetString("errAppError");
						break;
					case xlErrorNo.errStartOut:	// StartOutが呼ばれていません。
						m_strErrorMessage = rm.GetString("errStartOut");
						break;
					case xlErrorNo.errNotPrinter:	// 現在既定プリンタが定義されていません。
						m_strErrorMessage = rm.GetString("errNotPrinter");
						break;
					case xlErrorNo.errSaveStop:	// 停止しました。
						m_strErrorMessage = rm.GetString("errSaveStop");
						break;
					case xlErrorNo.errCanvasObject:	// Microsoft.Office.InterOp.Excel.Canvasオブジェクトが生成できません。
						m_strErrorMessage = rm.GetString("errCanvasObject");
						break;
					case xlErrorNo.errSaveAbort:    // 保存処理を中断しました。
						m_strErrorMessage = rm.GetString("errSaveAbort");
						break;
					case xlErrorNo.errNotVariable:    // センテンスに可変表現がありません
						m_strErrorMessage = rm.GetString("errNotVariable");
						break;
					case xlErrorNo.errPrintStop:    // 印刷を中断しました。
						m_strErrorMessage = rm.GetString("errPrintStop");
						break;
					case xlErrorNo.errPrintAbort:    // 印刷処理を中断しました。
						m_strErrorMessage = rm.GetString("errPrintAbort");
						break;
					case xlErrorNo.errFileType:    // 開いたファイルは標準テンプレートファイルではありません。
						m_strErrorMessage = rm.GetString("errFileType");
						break;
					case xlErrorNo.errNowPrint:    // 印刷処理中です。
						m_strErrorMessage = rm.GetString("errNowPrint");
						break;
					case xlErrorNo.errPrintStart:   // 印刷開始に失敗しました。
						m_strErrorMessage = rm.GetString("errPrintStart");
						break;
					case xlErrorNo.errPrintEnd:   // 印刷終了に失敗しました。
						m_strErrorMessage = rm.GetString("errPrintEnd");
						break;
					case xlErrorNo.errStartNext:   // ブレイク指定に先ページ設定がありません。
						m_strErrorMessage = rm.GetString("errStartNext");
						break;
					case xlErrorNo.errInStartNext:   // コメント行1行の行開始はできません。
						m_strErrorMessage = rm.GetString("errInStartNext");
						break;
					case xlErrorNo.errVersion:   // このテンプレートファイルは旧バージョンのため作成できません。
						m_strErrorMessage = rm.GetString("errVersion");
						break;
					case xlErrorNo.errSaveStream:   // バッファ内のXLSファイルの書込みに失敗しました。
						m_strErrorMessage = rm.GetString("errSaveStream");
						break;
					case xlErrorNo.errSaveDelete:   // 同名ファイルが開かれているため削除できません。
						m_strErrorMessage = rm.GetString("errSaveDelete");
						break;
					case xlErrorNo.errCancel:   // 履歴の取消処理に失敗しました。
						m_strErrorMessage = rm.GetString("errCancel");
						break;
					case xlErrorNo.errCreate:   // Excel 97-2003ブックが作成できません。
						m_strErrorMessage = rm.GetString("errCreate");
						break;
					case xlErrorNo.errTempCreate:   // 作業ファイルの生成に失敗しました。起動ドライブの容量不足かオープン数が超過しています。
						m_strErrorMessage = rm.GetString("errTempCreate");
						break;
					case xlErrorNo.errTempOpen:   // 作業ファイルのオープンに失敗しました。
						m_strErrorMessage = rm.GetString("errTempOpen");
						break;
					case xlErrorNo.errStream:   // XLSファイルのアクセスに失敗しました。
						m_strErrorMessage = rm.GetString("errStream");
						break;
					case xlErrorNo.errProtect:   // ワークシートもしくはブックが保護されているため操作を実行できません。
						m_strErrorMessage = rm.GetString("errProtect");
						break;
					case xlErrorNo.errMutex:   // 同時に複数の帳票出力処理を実行できません。
						m_strErrorMessage = rm.GetString("errMutex");
						break;
					case xlErrorNo.errMaxFileName:   // 保存ファイル名が長すぎます。
						m_strErrorMessage = rm.GetString("errMaxFileName");
						break;
					case xlErrorNo.errInvalidFileName:   // 保存ファイル名に\ :;*?"<>|は指定できません。
						m_strErrorMessage = rm.GetString("errInvalidFileName");
						break;
				}

				// メッセージの返却
				return (m_strErrorMessage != null) ? (string)m_strErrorMessage.Clone() 
					: "エラーメッセージが取得できません。";
			}
		}
#endregion


#region 内部プロシージャ

		//--- ブック操作開始 ---
		internal void StartFile()
		{
			// Deletes the previous run's work files and clears the preview flags so the next
			// SetViewData reloads; the page total starts again at 0.
			ClearReport();
			m_bUseDesignFile = true;				// ファイルからロードする
			m_bPreView = m_bSetViewData = false;

			// コントロールのプレビュー表示を初期化
			m_XlsView.InitViewData(true);			//true＝プレビューシートとキャンパスをクリアする。false=しない

			m_nMaxPage = 0;

			// エラーも初期化
			m_nErrorNo = xlErrorNo.errNoError;		// エラー番号
			m_strErrorMessage = "";					// エラーメッセージを返す
		}

		//--- ブック操作（新規作成）開始 ---
		internal void StartCreate(xlVersion nVersion)
		{
			ClearReport();
			// Same reset as StartFile, but PageBegin will create a book of this version instead of
			// opening FileName.
			m_nVersion = nVersion;					// 作成するバージョン
			m_bUseDesignFile = false;				// ファイルから新規で生成する
			m_bPreView = m_bSetViewData = false;

			// コントロールのプレビュー表示を初期化
			m_XlsView.InitViewData(true);			//true＝プレビューシートとキャンパスをクリアする。false=しない

			m_nMaxPage = 0;

			// エラーも初期化
			m_nErrorNo = xlErrorNo.errNoError;		// エラー番号
			m_strErrorMessage = "";					// エラーメッセージを返す
		}

		//--- ページ設定・行開始 ---
		internal void PageBegin(string strSheetName, string strPage)
		{
			// No new book while printing, since GetPrintPage reads m_FileData during the print.
			if (m_bNowPrint)
			{
				SetError(xlErrorNo.errNowPrint);
				return;
			}

			if (strSheetName == null ||	strSheetName.Length == 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			if(strPage == null || strPage.Length == 0)
			{
				SetError(xlErrorNo.errParam);
				return;
			}
			m_XlsCrtR.KeyWord = m_strKeyWord;	// ブレイクワード
			// Each PageBegin restarts the row-block counters for its own book.
			m_nRowIndex = m_nStartRow = m_nStartPage = 0;
			m_nRowCount = -1;
			m_nSheetNo = 0;						// シート番号
			m_nSNPage = 0;
			m_nPage = 0;

			// ファイルデータの生成
			FileData fd = new FileData();
			
			// GetTempFileName creates an empty file; deleting it keeps just a unique path for
			// OpenBook or CreateBook to write, and a failed delete is ignored.
			fd.strFileName = Path.GetTempFileName();
			try {File.Delete(fd.strFileName);}catch{}
			// シート名保存
			fd.strSheetName = strSheetName;
			// ページの保存
			fd.strPage = strPage;
			// ページ数
			FromTo ft = new FromTo(strPage);
			// The page count of strPage is added to m_nMaxPage, the total that OutDoPrint checks
			// page numbers against.
			m_nPage = ft.Total;
			m_nMaxPage += m_nPage;
			fd.nPageCount = m_nPage;

			// ファイルデータ情報配列に保存
			m_FileData.Add(fd);

			// LineOut出力中ページ情報
			// ---   ブック操作開始   ---
			if (m_bUseDesignFile)
			{
				// テンプレートを使う
				m_XlsCrtR.OpenBook(fd.strFileName, m_strFileName);

				if ((xlErrorNo)m_XlsCrtR.ErrorNo != xlErrorNo.errNoError)
				{
					// エラー
					SetError(m_XlsCrtR.ErrorNo);
					// The entry just added sits at index m_nFileCount, because that count only
					// grows after success, so this removal keeps m_FileData.Count equal to
					// m_nFileCount.
					m_FileData.RemoveAt(m_nFileCount);
					return;
				}

				int nVer = 0;
				m_XlsCrtR.GetVersion(ref nVer);
				// A version of 0 means the template can't be used; the book is closed without
				// saving.
				if (nVer == 0)
				{
					// エラー
					SetError(xlErrorNo.errVersion);
					m_FileData.RemoveAt(m_nFileCount);
					m_XlsCrtR.CloseBook(false);					// false:保存しないで閉じる
					return;
				}
				m_nVersion = (xlVersion)nVer;

				// アクティブシートを取得シートにする
				m_nSheetNo = m_XlsCrtR.get_SheetNo2(fd.strSheetName);
				// get_SheetNo2 returns -1 or less when no sheet has that name.
				if (m_nSheetNo <= -1)
				{
					// エラー
					SetError(xlErrorNo.errNotSheet);
					m_FileData.RemoveAt(m_nFileCount);
					m_XlsCrtR.CloseBook(false);					// false:保存しないで閉じる
					return;
				}

				m_XlsCrtR.SheetNo = m_nSheetNo;
			}
			else
			{
				// テンプレートを使わない
				m_XlsCrtR.CreateBook(fd.strFileName, 1, (global::XlsCrtR.xlVersion)m_nVersion);

				if ((xlErrorNo)m_XlsCrtR.ErrorNo != xlErrorNo.errNoError)
				{
					// エラー
					SetError(m_XlsCrtR.ErrorNo);
					m_FileData.RemoveAt(m_nFileCount);
					return;
				}
				m_XlsCrtR.SheetName = fd.strSheetName;
			}

			// 作成処理の初期化
			m_XlsView.InitViewData(false);		// この処理では、シートだけ初期化

			// Counted only after the book is open; m_bOpen stays true until PageEnd, which reading
			// Out also triggers.
			m_nFileCount++;
			m_bOpen = true;
		}

		//--- PageStart ---
		internal void PageStart(int nRowNo, int nRowCount)
		{
			// Ignored while a block is open, until PageNext ends it.
			if(m_bUseStartNext) return;	// StartNext使用時はOutファンクションは使えない

			// 行の計算
			m_nStartRow = nRowNo - 1;
			// nRowNo is 1-based and m_nStartRow 0-based: PageStart(5, 3) gives start row 4 and
			// three rows.
			m_nRowCount = nRowCount;

			// Sheet m_nSheetNo is the template, +1 a working copy for the current block and +2 the
			// output sheet, made on the first block. From the second block on, the old working
			// copy is deleted so a fresh one comes from the template.
			if(m_nRowIndex != 0) m_XlsCrtR.DelSheet(m_nSheetNo + 1, 1);

			// シートのコピー
			m_XlsCrtR.CopySheet(m_nSheetNo, m_nSheetNo + 1, "");

			// 1度目のブレイク時は仮シートをコピー
			if(m_nRowIndex == 0) m_XlsCrtR.CopySheet(m_nSheetNo, m_nSheetNo + 2, "");
			
			// Cell writes for this block go to the working copy.
			m_XlsCrtR.SheetNo = m_nSheetNo + 1;
			m_nStartPage++;
			m_bUseStartNext = true;
		}

		//--- PageNext ---
		internal void PageNext(bool bBreak)
		{
			if(!m_bUseStartNext) return;

			// ブレイク時
			bool bSkip;
			// The first block's pages were already counted by PageBegin, so its break does not add
			// to m_nMaxPage again.
			if(m_nRowIndex == 0) bSkip = true; else bSkip = false;

			// メインシートを選択
			m_XlsCrtR.SheetNo = m_nSheetNo + 1;
			int nCount = m_nRowCount;
			
			// PageStartで行数指定なし時
			if(nCount == -1) 
			{
				Size s = m_XlsCrtR.get_MaxArea(global::XlsCrtR.xlPoint.ptEndPoint);
				// With no row count, the used area's height plus one is copied.
				nCount = s.Height += 1;
			}


			// 行のnCountコピー
			m_XlsCrtR.RowCopyEx(m_nSheetNo + 2,		// シート番号
				m_nStartRow,									// 行番号
				m_nRowIndex,									// 行挿入位置
				nCount);										// コピー行数

			// Advances the insert position so the next block lands right below this one: two
			// blocks of 10 rows go to rows 0 and 10, leaving m_nRowIndex at 20.
			m_nRowIndex += nCount;

			// ブレイク時に処理
			if(bBreak)
			{
				m_XlsCrtR.SheetNo = m_nSheetNo + 2;
				// Puts a page break at the first row after the block on the output sheet.
				m_XlsCrtR.get_Pos(0, m_nRowIndex).Break = true; 
				if(!bSkip) m_nMaxPage += m_nPage;
				m_nSNPage++;					// 行方法で分けたページ数

				// ファイルデータを修正
				FileData fd = (FileData)m_FileData[m_nFileCount - 1];

				// ページ数書き換え
				fd.nPageCount = m_nSNPage;
				// Written back so the book's page count follows the breaks made so far.
				m_FileData[m_nFileCount - 1] = fd;
			}
			// The output sheet stays selected after the block.
			m_XlsCrtR.SheetNo = m_nSheetNo + 2;

			// Clearing the flag lets the next PageStart open a new block.
			m_bUseStartNext = false;
		}

		//--- ページ設定終了 ---
		internal void PageEnd()
		{
			// ファイルを一つも開いていなかったら終了
			if (m_nFileCount == 0)
				return;

			// A block left open is closed with a break before the book is finished.
			if(m_bUseStartNext) PageNext(true);

			if(m_nRowIndex != 0)
			{
				// ファイルデータを修正
				FileData fd = (FileData) m_FileData[m_nFileCount - 1];

				m_XlsCrtR.SheetNo = m_nSheetNo;
				// Removing the template and working copy shifts the output sheet to index
				// m_nSheetNo, where it gets the original sheet name.
				m_XlsCrtR.DelSheet(m_nSheetNo, 2);			// ２枚シートを削除
				m_XlsCrtR.SheetName = fd.strSheetName;

				int nSBreak = 0;
				int nSkip = 0;
				// The page string is rebuilt from the blocks and the breaks XlsCrt counts: one
				// block with no breaks gives "1"; otherwise the block count times (breaks + 1), so
				// 3 blocks and 1 break give "1-6".
				m_XlsCrtR.GetBreakCnt(ref nSBreak, ref nSkip);
				// 20111024 印刷ページ数が1を越えたときにページ情報がおかしくなる処理を修正
				if (m_nStartPage == 1 && nSBreak == 0)
				{
					fd.strPage = string.Format("{0:#}", m_nStartPage);
				}
				else
				{
					m_nStartPage *= (nSBreak += 1);
					fd.strPage = string.Format("1-{0:#}", m_nStartPage);
				}

				// ファイルデータを修正
				m_FileData[m_nFileCount - 1] = fd;
			}	

			// ---   ブック操作クローズ ---
			m_XlsCrtR.CloseBook(true);			// true:保存する
			// Set after the save, so Out no longer calls PageEnd for this book; m_nFileCount still
			// counts it for output.
			m_bOpen = false;
		}

		//--- ブック総ページ数 ---
		internal int GetTotalPage()
		{
			return m_nMaxPage;
		}

		//--- シート名称を変更 ---
		internal void SetPageName(string strPageName)
		{
			// Sheet names must be at most 31 characters and free of \ / : [ ] ? *, as Excel
			// requires.
			if (strPageName.Length >= 32)
			{
				SetError(xlErrorNo.errParam);
				return;
			}

			for (int i = 0; i < strPageName.Length; i++)
			{
				if (strPageName[i] == '\\' ||
					strPageName[i] == '/' ||
					strPageName[i] == ':' ||
					strPageName[i] == '[' ||
					strPageName[i] == ']' ||
					strPageName[i] == '?' ||
					strPageName[i] == '*')
				{
					SetError(xlErrorNo.errParam);
					return;
				}
			}

			// Applies only to the most recent book; with none opened the name is dropped without
			// an error.
			if (m_nFileCount > 0)
			{
				FileData fd = (FileData)m_FileData[m_nFileCount - 1];
				fd.strSheetName = strPageName;
				m_FileData[m_nFileCount - 1] = fd;

				m_XlsCrtR.SheetName = strPageName;
			}
		}

		//--- プレビュー表示 ---
		internal void OutPreView(int sx, int sy, int nWidth, int nHeight)	
		{
			// プリンタが定義されているか 20090525
			if (m_XlsView.IsPrinterInstalled == false)
			{
				// Preview needs an installed printer and at least one book from PageBegin.
				SetError(xlErrorNo.errNotPrinter);
				return;
			}

			if(m_nFileCount == 0)
			{
				SetError(xlErrorNo.errStartOut);
				return;
			}

			// カーソルを砂時計に設定
			Cursor.Current = Cursors.WaitCursor;

			// Loads the books into the view only once; later calls reuse that data.
			SetViewData();

			// In cmView the preview is drawn inside this control, so the view needs its bounds.
			if (m_nCtrlMode == xlCtrlMode.cmView)
				m_XlsView.SetViewBounds(Bounds);

			// プレビュー画面を表示
			if (0 == m_XlsView.PreView(sx, sy, nWidth, nHeight, (m_nCtrlMode == xlCtrlMode.cmView)))
			{
				// カーソルを矢印に設定
				Cursor.Current = Cursors.Default;
				// PreView returned 0, so m_bPreView stays false and OnPaint draws nothing.
				return;
			}

			// Lets OnPaint draw the preview from now on.
			m_bPreView = true;
			SetScrollInfo();

			// コントロールに再描画命令
			if (m_nCtrlMode == xlCtrlMode.cmView)
				Invalidate();
		}

		//--- 印刷起動 ---
		internal void OutDoPrint(string strDocumentName, string strPage,int nCopies)	// 印刷起動 doSelectPrint
		{
			xlErrorNo nRetc;

			// プリンタが定義されているか 20090525
			if (m_XlsView.IsPrinterInstalled == false)
			{
				SetError(xlErrorNo.errNotPrinter);
				return;
			}

			if(m_bNowPrint == true)
			{
				SetError(xlErrorNo.errNowPrint);
				return;
			}

			if(m_nFileCount == 0)
			{
				SetError(xlErrorNo.errStartOut);
				return;
			}

			// ページ指定の場合
			if(strPage.Length == 0) strPage = "1-999999";

			// An empty page string was widened to "1-999999" above, meaning every page. m_nAllPage
			// counts the pages from 1 to m_nMaxPage that the string accepts: with 5 pages and
			// "2-3" it is 2.
			m_nCurPage = m_nAllPage = 0;
			FromTo ft = new FromTo(strPage);
			if (ft.IsValid == false)
			{
				SetError(xlErrorNo.errParam);
				return;
			}
			for (int i = 0; i < m_nMaxPage; i++)
			{
				if (ft.Check(i + 1))
					m_nAllPage++;
			}

			// No matching page gives errNoData before printing starts.
			if (m_nAllPage == 0)
			{
				SetError(xlErrorNo.errNoData);
				return;
			}

			// While set, PageBegin, OutFile, OutCancel and another print are refused.
			m_bNowPrint = true;						// 印刷中

			//プレビュー上オプション「PageSetDlgDefaults」で印刷部数指定がされた場合はそちらをセットする
			if (nCopies <= 0)
				nCopies = m_XlsView.Copies;

			// データ分割
			SetViewData();

			// 呪文から印刷
			if(m_bExcelMode == true)
			{
				// These fields feed GetPrintPage and GetAllPage while ExcelFunc prints;
				// m_nViewPage is set to 0 afterwards so those fall back to m_nMaxPage and
				// m_nAllPage.
				m_nViewPage = m_XlsView.GetAllPage();
				m_strPageNo = strPage;
				m_strDocumentName = (strDocumentName.Length != 0)? strDocumentName :"";
				m_nCopies = (nCopies > 0)? nCopies : 1;

				nRetc = ExcelFunc(true, m_nVersion, "印刷中...");
				m_nViewPage = 0;
			}
			else
			{
				nRetc = m_XlsView.ViewPrint(strDocumentName, strPage,nCopies);
			}
			
			m_bNowPrint = false;					// 印刷完了

			// コントロールに再描画命令
			if (m_nCtrlMode == xlCtrlMode.cmView)
				Invalidate();

			// Called on success too, so a finished print clears ErrorNo.
			SetError(nRetc);
		}

		//--- 印刷中フラグ ---
		internal bool IsPrint
		{
			get
			{
				return m_bNowPrint;
			}
		}

		//--- 出力 ---
		internal void OutFile(string strFileName, xlVersion nVersion)
		{
			if(m_bNowPrint == true)
			{
				SetError(xlErrorNo.errNowPrint);
				return;
			}

			if(m_nFileCount == 0)
			{
				SetError(xlErrorNo.errStartOut);
				return;
			}

			// When canvas data exists, the view is reloaded from each book's work file and the
			// displayed page is put back afterwards.
			int cnt = m_XlsView.GetCanvasCount();
			int	sno;
			if(cnt != 0)
			{
				sno = m_XlsView.GetPage();
				m_XlsView.InitData();
				for(int i = 0; i < m_nFileCount; i++)
				{
					FileData fd = (FileData)m_FileData[i];
					m_XlsView.SetData(fd.strFileName, fd.strSheetName, -1, fd.strPage);
				}
				m_XlsView.TermData();
				m_XlsView.SetPage(sno);
			}

			// ワーキングファイル取得
			GetWorkFile(true);

			// GetWorkFile(true) above put a new temp path in m_strDummyOut; ExcelFunc saves there
			// and the result is then copied to strFileName.
			xlErrorNo nRetc = ExcelFunc(false, nVersion, "保存中...");

			if (nRetc != xlErrorNo.errNoError)
			{
				SetError(nRetc);
				GetWorkFile(false);
				return;
			}

			if (m_strDummyOut.Length != 0)
			{
				try
				{
					// Overwrites an existing target; any copy failure becomes errSaveAbort.
					File.Copy(m_strDummyOut, strFileName, true);
				}
				catch
				{
					SetError(xlErrorNo.errSaveAbort);
					GetWorkFile(false);
					return;
				}
			}

			// ワーキングファイル削除
			GetWorkFile(false);

			// コントロールに再描画命令
			if (m_nCtrlMode == xlCtrlMode.cmView)
				Invalidate();

			return;
		}

		//--- キャンセル ---
		internal void OutCancel()
		{
			if (m_bNowPrint)
			{
				SetError(xlErrorNo.errNowPrint);
				return;
			}
			// Discards books and work files and forgets the preview, so the next output starts
			// from nothing.
			ClearReport();
			GetWorkFile(false);

			m_bPreView = m_bSetViewData = false;
		}

		//--- プリンタ設定 ---
		internal bool SetPrinter(bool bDialogMode, string strPrinterName)
		{
			bool bRet;

			bRet = m_XlsView.SetPrinter2(bDialogMode, strPrinterName);

			if (bDialogMode && m_nCtrlMode == xlCtrlMode.cmView)
				Invalidate();

			return bRet;
		}

		//--- XlsCrtプロパティ参照 ---
		internal XlsCrt XlsCrtR
		{
			get
			{
				return m_XlsCrtR;
			}
		}

		//--- Excelモード ---
		internal bool ExcelMode							// Excelで印刷 TRUE:Excel FALSE:内蔵ビュワー
		{
			get
			{
				return m_bExcelMode;
			}
			set
			{
				m_bExcelMode = value;
			}
		}



		//--- Doubleモード ---
		internal bool DoubleMode						// Excelで印刷時にDOUBLEモード FALSE:SINGLE TRUE:DOUBLE
		{
			get
			{
				return m_bDoubleMode;
			}
			set
			{
				m_bDoubleMode = value;
			}
		}


		//--- ヘッド文字列 ---
		internal string ViewCaption				// プレビュー画面のデザイン時の表題
		{
			get
			{
				return m_strViewCaption;
			}
			set
			{
				m_strViewCaption = value;
			}
		}


		//--- ズーム ---
		internal xlViewZoom ViewZoom
		{
			get
			{
				return (xlViewZoom)m_XlsView.GetZoom();
			}
			set
			{
				int nNum = (int)value;
				// Values below -3 and from 0 to 19 become 20; -3 to -1 and 20 or more pass
				// through. Example: 10 becomes 20, -2 stays.
				if (nNum < -3 || (nNum >= 0 && nNum < 20))
				{
					nNum = 20;
				}

				m_XlsView.SetZoom(nNum);
				if (m_nCtrlMode == xlCtrlMode.cmView)
				{
					SetScrollInfo();
					Invalidate();
				}
			}
		}


		//--- プレビュー画面の表示ページ ---
		internal int ViewPage
		{
			get
			{
				return m_XlsView.GetPage();
			}
			set
			{
				// In cmView the scroll range is then refreshed from the view's paper size.
				m_XlsView.SetPage(value);
				if (m_nCtrlMode == xlCtrlMode.cmView)
				{
					SetScrollInfo();
					Invalidate();
				}
			}
		}


		//--- キャンパス余白サイズ時の拡大／縮小モード ---
		internal xlScaleMode CanvasScale					// 印刷時の図形の拡大/縮小モード
		{
			get
			{
				return m_nScaleMode;
			}
			set
			{
				m_nScaleMode = value;
			}
		}


		//--- 印刷不可領域表示 ---
		internal bool DspInvalidArea						// プレビュー表示時印刷不可領域を表示するか TRUE:表示 FALSE:非表示
		{
			get
			{
				return m_bDspInvalidArea;
			}
			set
			{
				m_bDspInvalidArea = value;
				if (m_nCtrlMode == xlCtrlMode.cmView)
					Invalidate();
			}
		}

		//--- 余白線を表示する ---
		internal bool DspMarginArea					
		{
			get
			{
				return m_bDspMarginArea;
			}
			set
			{
				m_bDspMarginArea = value;
				if (m_nCtrlMode == xlCtrlMode.cmView)
					Invalidate();
			}
		}

		//--- 上限値更新ダイアログを表示する ---
		internal bool ProgressDialog					
		{
			get
			{
				return m_bProgressDialog;
			}
			set
			{
				m_bProgressDialog = value;
			}
		}

		//--- データ領域をオーバーフィットさせる ---
		internal bool OverFit					
		{
			get
			{
				return m_bOverFit;
			}
			set
			{
				m_bOverFit = value;
			}
		}


		//--- 「ファイル保存」ボタンを有効にする。（frmPreviewでファイルの保存設定を行う）
		internal bool ViewSaveEnable
		{
			get
			{
				return m_bViewSaveEnable;
			}
			set
			{
				m_bViewSaveEnable = value;
			}
		}
		
		//--- 「印刷」ボタンを有効にする。（frmPreviewで印刷設定を行う）
		internal bool ViewPrintEnable
		{
			get
			{
				return m_bViewPrintEnable;
			}
			set
			{
				m_bViewPrintEnable = value;
			}
		}
		
		//--- 保存モードファイル名 ---
		internal string SaveName
		{
			get
			{
				return m_strSaveName;
			}
			set
			{
				m_strSaveName = value;
			}
		}
		
		//--- 保存モードバージョン ---
		internal xlVersion SaveVersion
		{
			get
			{
				return m_nSaveVersion;
			}
			set
			{
				m_nSaveVersion = value;
			}
		}
		
		//--- 全体印刷、ページ印刷、任意印刷 ---
		internal xlPrintType PrintType
		{
			get
			{
				return m_nPrintType;
			}
			set
			{
				m_nPrintType = value;
			}
		}
		
		//--- 「最小化ボタン」を「プレビュー画面」上で使うメソッド ---
		internal bool ViewMinimizeBox
		{
			get
			{
				return m_bViewMinimizeBox;
			}
			set
			{
				m_bViewMinimizeBox = value;
			}
		}

		//--- KeyWord ---
		internal string KeyWord
		{
			get
			{
				return m_strKeyWord;
			}
			set
			{
				m_strKeyWord = value;
			}
		}
		
		//--- プレビュー画面の保存ボタンを表示しない ---
		internal bool ViewSaveButtonHide
		{
			get
			{
				return m_bViewSaveButtonHide;
			}
			set
			{
				m_bViewSaveButtonHide = value;
			}
		}
		
		//--- プレビュー画面の印刷ボタンを表示しない ---
		internal bool ViewPrintButtonHide
		{
			get
			{
				return m_bViewPrintButtonHide;
			}
			set
			{
				m_bViewPrintButtonHide = value;
			}
		}
		
		//--- プレビュー画面の前ページボタンを表示しない ---
		internal bool ViewPrevButtonHide
		{
			get
			{
				return m_bViewPrevButtonHide;
			}
			set
			{
				m_bViewPrevButtonHide = value;
			}
		}
		
		//--- プレビュー画面の次ページボタンを表示しない ---
		internal bool ViewNextButtonHide
		{
			get
			{
				return m_bViewNextButtonHide;
			}
			set
			{
				m_bViewNextButtonHide = value;
			}
		}
		
		//--- プレビュー画面の拡大縮小ボタンを表示しない ---
		internal bool ViewZoomButtonHide
		{
			get
			{
				return m_bViewZoomButtonHide;
			}
			set
			{
				m_bViewZoomButtonHide = value;
			}
		}
		
		//--- プレビュー画面の閉じるボタンを表示しない ---
		internal bool ViewCloseButtonHide
		{
			get
			{
				return m_bViewCloseButtonHide;
			}
			set
			{
				m_bViewCloseButtonHide = value;
			}
		}
		
		//--- プレビュー画面のデフォルトシート ---
		internal int DefaultSheet
		{
			get
			{
				return m_nDefaultSheet;
			}
			set
			{
				m_nDefaultSheet = value;
			}
		}

		//--- プレビュー画面のデフォルトセル ---
		internal string DefaultCell
		{
			get
			{
				return m_strDefaultCell;
			}
			set
			{
				m_strDefaultCell = value;
			}
		}

		//--- 保存ボタンメッセージ ---
		internal string SaveMessage
		{
			get
			{
				return m_strSaveMessage;
			}
			set
			{
				m_strSaveMessage = value;
			}
		}

		//--- 製本＆ダブルサイド ---
		internal Duplex Duplex
		{
			get
			{
				return m_XlsView.Duplex;
			}
			set
			{
				m_XlsView.Duplex = value;
			}
		}
		
		//--- 印刷部数 ---
		internal short Copies
		{
			get
			{
				return m_XlsView.Copies;
			}
			set
			{
				m_XlsView.Copies = value;
			}
		}
		
		//--- プリントカラー ---
		internal bool ColorMode
		{
			get
			{
				return m_XlsView.ColorMode;
			}
			set
			{
				m_XlsView.ColorMode = value;
			}
		}
		
		//--- 印刷解像度 ---
		internal PrinterResolution PrinterResolution
		{
			get
			{
				return m_XlsView.PrinterResolution;
			}
			set
			{
				m_XlsView.PrinterResolution = value;
			}
		}

		//--- 給紙源 ---
		internal PaperSource PaperSource
		{
			get
			{
				return m_XlsView.PaperSource;
			}
			set
			{
				m_XlsView.PaperSource = value;
			}
		}

		//--- StartNextメソッド使用中フラグ ---
		internal bool IsInStartNext()
		{
			return m_bUseStartNext;
		}

		//--- ファイルデータ取得 ---
		internal ArrayList GetFileData()
		{
			return m_FileData;
		}

		//--- キャンパスデータを設定 ---
		internal void SetCanvasData(CanvasData cd)
		{
			m_XlsView.SetCanvasData(cd);
		}

		//--- 印刷ページ情報取得 ---
		internal bool GetPrintPage(int nFileNo, ref int nPageCounter,
			ref int nStartNo, ref int nFrom, ref int nTo, 
			ref int nCopies, int nTotal)
		{
			// 印刷するページ番号を生成

			// 中判定のために保存しておく
			int nMaxPage;
			// m_nViewPage starts at 1 and is set during OutDoPrint's Excel path, then reset to 0;
			// while non-zero it bounds the scan instead of m_nMaxPage.
			if(m_nViewPage != 0) nMaxPage = m_nViewPage; 
			else nMaxPage = m_nMaxPage;

			// プレビュー画面指示部数取得
			nCopies = m_nCopies;

			// ファイルのレンジに入っているか？
			FileData fdTemp = (FileData)m_FileData[nFileNo];
			// Scans upward from nPageCounter for the first page m_strPageNo accepts, stopping past
			// nMaxPage or past this file's pages; nTotal is the page count of earlier files.
			bool bLookIn = false;
			FromTo ft;
			int nCnt;
			// ページ判定
			while(nPageCounter <= nMaxPage)
			{
				// ファイルのページ数を超えたら終了
				if (fdTemp.nRealPageCount + nTotal < nPageCounter)
					break;

				ft = new FromTo(m_strPageNo);
				if (ft.Check(nPageCounter))
				{
					bLookIn = true;
					break;
				}
				
				nPageCounter++;
			}

			// 処理範囲のページが見つかった場合の処理
			if(bLookIn)
			{
				// ファイルのページ数（ブレイクの回数）
				nCnt = nPageCounter;
				// nCnt is the page's position within this file; the walk below finds the nCnt-th
				// page the file's own page string accepts, so it needs nCnt of at least 1 and that
				// many accepted pages to stop.
				nCnt -= nTotal;			// 一つ前のページまでの総ページ数を引く

				// これではシートの中でのページ数

				// このクラスのページ
				FromTo ft2 = new FromTo(fdTemp.strPage);
				int nStart = 0;

				// Example: nTotal 3, file pages "1-4", m_strPageNo "5": the scan stops at 5, nCnt
				// is 2, the walk gives nFrom 2, and nStartNo is 5 - 2 + 1 = 4 with nTo 2.
				nFrom = 1;
				// ファイル内のページを探す
				while(true)
				{
					if (ft2.Check(nFrom))
						nStart++;		// m_strPageNoの項目数をカウント

					if(nStart == nCnt) break;	// その番ならループ終了

					nFrom++;
				}
				
				// 視野内での順次開始ページ
				nStartNo = nPageCounter - nFrom + 1;

				// ファイル内の印刷開始ページ
				nTo = nFrom;
			}
			return bLookIn;
		}

		//--- クリップボード ---
		internal bool SetClipboard(int nFile, int nItem, ref int nCol, ref int nRow, 
			ref double dblXOffset, ref double dblYOffset,
			ref double dblWidth, ref double dblHeight, ref bool bDraw)
		{
			int nXOffset = 0;
			int nYOffset = 0;
			int nWidth = 0;
			int nHeight = 0;


			// ページ取得（nFileはファイル、nItemは図の番号）
			Metafile mf = m_XlsView.GetCanvasMeta(nFile, nItem, ref nCol, ref nRow,
				ref nXOffset, ref nYOffset, ref nWidth, ref nHeight, ref bDraw);
			// No metafile for that item, so nothing goes to the clipboard.
			if(mf == null) return false;

			// クリップボードに画像を格納
			m_XlsCrtR.SetClipboard(Handle, mf);

			// 位置を戻す
			nCol += 1;
			nRow += 1;
			// Column and row were made 1-based above; offsets and sizes are taken as 1/2540 inch
			// and turned into points at 72 per inch, so 2540 becomes 72.
			dblXOffset = (double)nXOffset * 72.0 / 2540.0;
			dblYOffset = (double)nYOffset * 72.0 / 2540.0;
			dblWidth = (double)nWidth * 72.0 / 2540.0;
			dblHeight = (double)nHeight * 72.0 / 2540.0;

			return true;
		}

		//--- プリンタ名 ---
		internal string GetPrinterName()
		{
			return m_XlsView.GetSelectedPrinter();
		}		

		//--- 全部印刷のページ数取得 ---
		internal int GetAllPage()
		{
			// While m_nViewPage is non-zero it wins over m_nAllPage, as in GetPrintPage.
			if (m_nViewPage != 0)
				return m_nViewPage;
			return m_nAllPage;
		}

		internal Rectangle ViewBounds
		{
			get
			{
				// Subtracts both bar sizes whether or not the bars are shown.
				Rectangle r = Bounds;

				r.Width -= vScrollBar.Width;
				r.Height -= hScrollBar.Height;
				return r;
			}
		}

		internal int GetRowOffset()
		{
			// Example: 20 rows copied with a block starting at row 4 give 16.
			return (m_nRowIndex - m_nStartRow);
		}

#endregion

#region プライベート プロシージャ

		//--- ワーキングファイル取得 ---
		private void GetWorkFile(bool bDelete)
		{
			// ワーキングファイル削除
			if (m_strDummyOut.Length != 0)
			{
				// Deletes the current output work file, ignoring failure; then bDelete true stores
				// a fresh temp path (GetTempFileName creates that empty file) and false leaves
				// m_strDummyOut empty.
				try
				{
					File.Delete(m_strDummyOut);
				}
				catch
				{
				}
			}
			m_strDummyOut = "";

			if (bDelete)
				m_strDummyOut = Path.GetTempFileName();
		}

		//--- レポートクリア ---
		private void ClearReport()
		{
			// Deletes each opened book's work file, ignoring failures, then empties the list.
			for (int i = 0; i < m_nFileCount; i++)
			{
				try
				{
					File.Delete(((FileData)m_FileData[i]).strFileName);
				}
				catch
				{
				}
			}
			m_FileData.Clear();
			m_nFileCount = 0;
		}

		//--- プレビュー対象データ作成 ---
		private void SetViewData()
		{
			// Cached until StartFile, StartCreate or OutCancel clear the flag.
			if (m_bSetViewData)
				return;

			if (m_bExcelMode)
			{
				// Excel mode saves all books through Excel into one temporary file and loads each
				// sheet from it by file index; the empty file GetTempFileName made is deleted
				// first, leaving only its path.
				GetWorkFile(true);
				try
				{
					File.Delete(m_strDummyOut);
				}
				catch
				{
				}

				xlErrorNo nRtc = ExcelFunc(false, m_nVersion, "処理中...");

				if (nRtc != xlErrorNo.errNoError)
				{
					SetError(nRtc);
					// On failure the flag stays false, so the next call tries again.
					return;
				}

				m_XlsView.InitData();
				for (int i = 0; i < m_nFileCount; i++)
				{
					FileData fd = (FileData)m_FileData[i];
					m_XlsView.SetData(m_strDummyOut, fd.strSheetName, i, fd.strPage);
				}
				m_XlsView.TermData();

				// 各ファイルの実ページ数
				for (int i = 0; i < m_nFileCount; i++)
				{
					FileData fd = (FileData)m_FileData[i];
					// nRealPageCount records the pages the view made for each file, which
					// GetPrintPage uses to bound its scan.
					fd.nRealPageCount = m_XlsView.GetPageCount(i);
					m_FileData[i] = fd;
				}
			}
			else
			{
				m_XlsView.InitData();

				for (int i = 0; i < m_nFileCount; i++)
				{
					FileData fd = (FileData)m_FileData[i];
					// Outside Excel mode each book's own work file is loaded, with -1 in place of
					// a file index.
					m_XlsView.SetData(fd.strFileName, fd.strSheetName, -1, fd.strPage);
				}
				m_XlsView.TermData();

				// 各ファイルの実ページ数
				for (int i = 0; i < m_nFileCount; i++)
				{
					FileData fd = (FileData)m_FileData[i];
					fd.nRealPageCount = m_XlsView.GetPageCount(i);
					m_FileData[i] = fd;
				}
			}
			m_bSetViewData = true;
		}

		//--- Excel共通 ---
		private xlErrorNo ExcelFunc(
			bool bMode,			// true:印刷 false:保存
			xlVersion nVersion,// Ver.8
			string strTitle)
		{
			// Returned unchanged when Excel can't be started for printing or saving.
			xlErrorNo nRetc = xlErrorNo.errNotExcel;

			// Created on every call; SetProgress uses it when the progress dialog is on.
			m_Progress = new frmProgress();	// 進行状況フォーム生成
			
			Form frm = null;
			// 進行状況ダイアログを表示
			if (m_bProgressDialog)
			{
				// In cmView the active form is disabled while the work runs, then enabled and
				// activated again afterwards.
				frm = Form.ActiveForm;
				m_Progress.SetState(false);			// ダイアログを閉じられないように設定
				m_Progress.Text = strTitle;			// ダイアログ見出し
				m_Progress.Show();					// 処理中ダイアログ表示

				// ビュー画面が開いていたら、
				if (CtrlMode == xlCtrlMode.cmView && frm != null)
					frm.Enabled = false;			// 親画面の操作は禁止
			}

			// Excelで印刷
			if (bMode)
			{
				XlsPrint xlsPrint = new XlsPrint(this);		// 印刷クラス生成
				if (xlsPrint.StartExcel())
				{
					nRetc = xlsPrint.DoPrint();
					xlsPrint.ReleaseExcel();
					xlsPrint = null;					// 印刷クラス削除
					System.GC.Collect();
				}
			}
			else
			{
				XlsSave xlsSave = new XlsSave(this);
				if (xlsSave.StartExcel())
				{
					nRetc = xlsSave.SaveFile(m_strDummyOut, nVersion);
					xlsSave.ReleaseExcel();
					xlsSave = null;					// 保存クラス削除
					System.GC.Collect();
				}
			}

			// 進行状況ダイアログを非表示
			if (m_bProgressDialog)
			{
				m_Progress.SetState(true);			// ダイアログを閉じられるように設定

				// ビュー画面が開いていたら、
				if (CtrlMode == xlCtrlMode.cmView && frm != null)
					frm.Enabled = true;				// 親画面の操作を有効に戻す

				if (frm != null)
					frm.Activate();
			}

			return nRetc;
		}

		//--- エラーセット ---
		internal void SetError(xlErrorNo nErrorNo)
		{
			m_nErrorNo = nErrorNo;


			// errNoError only stores the code; any other code also raises Error.
			if (m_nErrorNo != xlErrorNo.errNoError)
			{
				XlsReportEventArgs e = new XlsReportEventArgs(m_nErrorNo);
				OnError(e);
			}
		}

		//--- エラーセット(XlsCrtのエラー) ---
		internal void SetError(global::XlsCrtR.xlErrorNo nErrorNo)
		{
			// Cast by numeric value, so both xlErrorNo enums must keep matching values.
			SetError((xlErrorNo)nErrorNo);
		}

		//--- 上限値更新ダイアログ表示 ---
		internal bool SetProgress(xlProgressType nType, int nCount, int nTotal)
		{
			bool bStop = false;
			// Without the dialog the Progress event decides whether to stop through e.Stop; with
			// it, the dialog's state decides.
			if (m_bProgressDialog == false)
			{
				XlsReportProgressArgs e = new XlsReportProgressArgs(nType, nCount, nTotal, bStop);
				// イベントを発生させます。
				OnProgress(e);
				bStop = e.Stop;
			}
			else
			{
				m_Progress.SetPage(nTotal, nCount);	// ページの経過を表示
				// DoEvents below lets the dialog repaint and take a stop click while the work
				// continues on this thread.
				bStop = m_Progress.GetState();
				
				// フォームは作ったけど、ライブラリの処理が終わってないとき
				Application.DoEvents();
			}
			return bStop;
		}
#endregion 

		//--- スクロールバーののON/OFFと最大値・最小値を設定 ---
		private void SetScrollInfo()
		{
			Size sz;
			sz = m_XlsView.GetPaperSize();
			int nVPos = vScrollBar.Value;
			int nHPos = hScrollBar.Value;

			// A bar is hidden and reset to 0 when the control is at least as large as the paper in
			// that direction; m_bHScroll and m_bVScroll record the result.
			if (Width >= sz.Width)
			{
				hScrollBar.Value = 0;
				hScrollBar.Hide();
				m_bHScroll = false;
			}
			else
			{
				hScrollBar.Show();
				m_bHScroll = true;
			}

			if (Height >= sz.Height)
			{
				vScrollBar.Value = 0;
				vScrollBar.Hide();
				m_bVScroll = false;
			}
			else
			{
				vScrollBar.Show();
				m_bVScroll = true;
			}
			
			// With no paper size the ranges are left as they were.
			if (sz.Width == 0 && sz.Height == 0)
				return;	// 縦横ページ数が無ければ処理しない

			vScrollBar.Maximum = sz.Height;
			hScrollBar.Maximum = sz.Width;
			// LargeChange is the visible extent minus the other bar, never below 0, and
			// SmallChange a quarter of it: Height 400 with a 17-pixel bar gives 383 and 95.
			vScrollBar.LargeChange = (Height - hScrollBar.Height < 0) ? 0 : Height - hScrollBar.Height;
			hScrollBar.LargeChange = (Width - vScrollBar.Width < 0) ? 0 : Width - vScrollBar.Width;
			if (vScrollBar.LargeChange != 0)
				vScrollBar.SmallChange = vScrollBar.LargeChange / 4;
			if (hScrollBar.LargeChange != 0)
				hScrollBar.SmallChange = hScrollBar.LargeChange / 4;

			// If the old position lay past the new paper height, the bar steps back by one control
			// height.
			if (vScrollBar.Value != 0 && nVPos > sz.Height && vScrollBar.Value > Height)
				vScrollBar.Value -= Height;
			if (hScrollBar.Value != 0 && nHPos > sz.Width && hScrollBar.Value > Width)
				hScrollBar.Value -= Width;
		}

		//--------------------------------------
		//
		//
		// フォーム用

		//--- 描画 ---
		protected override void OnPaint(PaintEventArgs e)
		{
			if (DesignMode)
			{
				using (SolidBrush brush = new SolidBrush(ForeColor))
					e.Graphics.DrawString(m_strViewCaption, 
						Font, 
						brush, 
						0, 0
						);

			}
			else
			{
				// Negative scroll values shift the drawing up and left by the scrolled amount.
				if (m_bPreView)
					m_XlsView.Draw(e.Graphics, -hScrollBar.Value, -vScrollBar.Value);
			}
		}

		//--- リサイズ ---
		private void XlsReport_SizeChanged(object sender, System.EventArgs e)
		{
			// ユーザ・コントロールのサイズ制止
			if (Size.Width < 32)
				Size = new Size(32, Height);
			// Setting Size raises SizeChanged again, so a nested pass runs with the corrected
			// size; the control never gets below 32 by 32.
			if (Size.Height < 32)
				Size = new Size(Width, 32);

			// 表示領域とズームの再設定
			if (m_nCtrlMode == xlCtrlMode.cmView)
			{
				m_XlsView.SetViewBounds(Bounds);
				// Re-applies the zoom from GetZoom2 once the bounds have changed.
				m_XlsView.SetZoom(m_XlsView.GetZoom2());
			}

			SetScrollInfo();

			Invalidate();
		}

        //--- フォームコントロール（スクロールイベント） ---
		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			switch (e.Type)
			{
				// End and position events repaint nothing; large steps always repaint, and small
				// steps or dragging only when NewValue differs from Value, which still holds the
				// old position while Scroll runs. Invalidate(false) leaves the scroll bars
				// themselves alone.
				case ScrollEventType.First:
				case ScrollEventType.Last:
				case ScrollEventType.EndScroll:
				case ScrollEventType.ThumbPosition:
					return;

				case ScrollEventType.LargeIncrement:
				case ScrollEventType.LargeDecrement:
					Invalidate(false);
					break;

				case ScrollEventType.SmallDecrement:
				case ScrollEventType.SmallIncrement:
				case ScrollEventType.ThumbTrack:
					if (e.NewValue != vScrollBar.Value)
						Invalidate(false);
					break;
			}
		}

        //--- フォームコントロール（スクロールイベント） ---
		private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			switch (e.Type)
			{
				// Same rules as vScrollBar_Scroll.
				case ScrollEventType.First:
				case ScrollEventType.Last:
				case ScrollEventType.EndScroll:
				case ScrollEventType.ThumbPosition:
					return;

				case ScrollEventType.LargeIncrement:
				case ScrollEventType.LargeDecrement:
					Invalidate(false);
					break;

				case ScrollEventType.SmallDecrement:
				case ScrollEventType.SmallIncrement:
				case ScrollEventType.ThumbTrack:
					if (e.NewValue != hScrollBar.Value)
						Invalidate(false);
					break;
			}
		}


		//--- フォームロード時の処理 ---
		private void XlsReport_Load(object sender, System.EventArgs e)
		{
			if ((!DesignMode) && (m_nCtrlMode == xlCtrlMode.cmHide))
				Visible = false;
		}

		//--- マウスホイールでスクロールできるようにする ---
		private void XlsReport_MouseWheel(object sender, MouseEventArgs e)
		{
			if (m_bVScroll == false && m_bHScroll == false)
				return;

			Rectangle vbarrect = new Rectangle(vScrollBar.Location.X, vScrollBar.Location.Y, vScrollBar.Size.Width, vScrollBar.Size.Height);
			Rectangle hbarrect = new Rectangle(hScrollBar.Location.X, hScrollBar.Location.Y, hScrollBar.Size.Width, hScrollBar.Size.Height);

			ScrollBar sb;
			int nViewSize;

			// The bar under the pointer wins if shown; otherwise the vertical bar, or the
			// horizontal one when only it is shown.
			if (vbarrect.Contains(e.X, e.Y) && m_bVScroll)
			{
				sb = vScrollBar;
				nViewSize = Height - hScrollBar.Height;
			}
			else if (hbarrect.Contains(e.X, e.Y) && m_bHScroll)
			{
				sb = hScrollBar;
				nViewSize = Width - vScrollBar.Width;
			}
			else
			{
				if (m_bVScroll)
				{
					sb = vScrollBar;
					nViewSize = Height - hScrollBar.Height;
				}
				else
				{
					sb = hScrollBar;
					nViewSize = Width - vScrollBar.Width;
				}
			}

			// スクロールする
			if (e.Delta < 0)
			{
				// Wheel down moves by SmallChange up to Maximum minus the visible size plus one:
				// Maximum 1000, view 383, Value 600 and SmallChange 95 give 618 rather than 695.
				if (sb.Value + sb.SmallChange > (sb.Maximum - nViewSize) + 1)
					sb.Value = (sb.Maximum - nViewSize) + 1;
				else
					sb.Value += sb.SmallChange * 1;
			}
			else
			{
				// Wheel up moves back by SmallChange, stopping at 0.
				if (sb.Value < sb.SmallChange)
					sb.Value = 0;
				else
					sb.Value -= sb.SmallChange * 1;
			}
			this.Invalidate();
		}

#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.hScrollBar = new System.Windows.Forms.HScrollBar();
			this.SuspendLayout();
			// 
			// vScrollBar
			// 
			this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar.Location = new System.Drawing.Point(83, 0);
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Size = new System.Drawing.Size(17, 100);
			this.vScrollBar.TabIndex = 1;
			this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
			// 
			// hScrollBar
			// 
			this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.hScrollBar.Location = new System.Drawing.Point(0, 83);
			this.hScrollBar.Name = "hScrollBar";
			this.hScrollBar.Size = new System.Drawing.Size(83, 17);
			this.hScrollBar.TabIndex = 2;
			this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
			// 
			// XlsReport
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.hScrollBar,
																		  this.vScrollBar});
			this.Name = "XlsReport";
			this.Size = new System.Drawing.Size(100, 100);
			this.Load += new System.EventHandler(this.XlsReport_Load);
			this.SizeChanged += new System.EventHandler(this.XlsReport_SizeChanged);
			this.MouseWheel += new MouseEventHandler(this.XlsReport_MouseWheel);

			this.ResumeLayout(false);
		}

		/// <summary>
		/// Docked right and bottom by InitializeComponent; their Value is the scroll offset OnPaint
		/// applies.
		/// </summary>
		private System.Windows.Forms.VScrollBar vScrollBar;
		private System.Windows.Forms.HScrollBar hScrollBar;
		#endregion
	}
}
