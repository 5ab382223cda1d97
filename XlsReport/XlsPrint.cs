/*
 * Prints the report through the spreadsheet application. For each file the report lists, DoPrint
 * opens the template workbook and selects the target sheet. It then pastes every clipboard item
 * the report supplies at that item's cell, size and offset. Next it prints each page range the
 * report returns, setting the first page number and the template's header/footer text before every
 * PrintOut. A progress callback is polled at each stage and can stop the run. StartExcel must be
 * called before DoPrint or ReleaseExcel, since both use the XlsObject it creates.
 */
using System;
using System.Threading;
using System.Collections;

namespace XlsReport
{
	/// <summary>
	/// XlsPrint の概要の説明です。
	/// </summary>
	internal class XlsPrint
	{
		private XlsReport	m_XlsReport;
		/// <summary>
		/// Null until StartExcel runs, and null again after ReleaseExcel.
		/// </summary>
		private XlsObject	m_XlsObject;

		public XlsPrint(XlsReport xlsreport)
		{
			m_XlsReport = xlsreport;
			m_XlsObject = null;
		}
		~XlsPrint()
		{
			m_XlsObject = null;
		}

		public bool StartExcel()
		{
			// Creates a new XlsObject on every call, replacing any earlier one.
			m_XlsObject = new XlsObject();
			return m_XlsObject.StartExcel();
		}

		public void ReleaseExcel()
		{
			m_XlsObject.ReleaseExcel();
			m_XlsObject = null;
		}

		// Excelとの連携印刷
		public xlErrorNo DoPrint()
		{
			bool bResult = false;	// 処理継続のチェック用フラグ
			bool bClip = false;

			int nFileCount;
			int nSt;
			int nCol = 0;
			int	nRow = 0;
			double dLeft=0.0;
			double dTop=0.0;
			double	dWidth=0.0;
			double	dHeight=0.0;
			int	nCounter = 1;
			int	nPageNo = 1;
			int	nFrom= 1;
			int	nTo= 1;
			int	nCopies= 1;
			int	nPageOffset = 0;

			// Alerts are turned off so that confirmation prompts in the application do not halt
			// the run.
			m_XlsObject.DisplayAlerts = false;

			ArrayList arrayList = m_XlsReport.GetFileData();

			// 印刷するファイル分だけループする
			Workbooks books = m_XlsObject.Workbooks();
			for(nFileCount = 0; nFileCount < arrayList.Count; nFileCount++)
			{
				// Page counters continue across files: if the first file has an nRealPageCount of
				// 3, nPageOffset is then 3 and the second file starts with nCounter at 4.
				nCounter = nPageOffset + 1;

				FileData	fileData = (FileData)arrayList[nFileCount];

				// 処理中断のチェック
				bResult = m_XlsReport.SetProgress(xlProgressType.pgPrint, nFileCount + 1, arrayList.Count);

				// 印刷の中止(印刷終了)
				if (bResult == true) {
					books.Close();	// ファイルを閉じる
					return xlErrorNo.errPrintStop;
				}

				// Excelのテンプレートファイルを開く
				Workbook book = books.Open(fileData.strFileName);
				if (book == null)
				{
					books.Close();	// ファイルを閉じる
					return xlErrorNo.errPrintAbort;
				}

				// 印刷するシートの選択
				Worksheet sheet = book.Sheets(fileData.strSheetName);
				if(sheet.Select(true) == false)
				{
					books.Close();	// ファイルを閉じる
					return xlErrorNo.errPrintAbort;
				}

				// ClipBoardが取得出来なくなるまで繰り返す
				for (nSt = 0;; nSt++)
				{
					// 処理中断のチェック
					bResult = m_XlsReport.SetProgress(xlProgressType.pgPrint, nFileCount + 1, arrayList.Count);

					// 印刷の中止(印刷終了)
					if (bResult == true) {
						books.Close();	// ファイルを閉じる
						return xlErrorNo.errPrintStop;
					}

					bClip = false;
					if (m_XlsReport.SetClipboard(nFileCount, nSt, ref nCol, ref nRow, ref dLeft, ref dTop, ref dWidth, ref dHeight, ref bClip) == false) {
						// Clipboardの内容無し
						break;
					}

					if (bClip == true) {
						// Picture
						Range dest = sheet.Cells(1, 1);
						dest.Select();

						sheet.Paste(dest);
						int cnt = sheet.Shapes().Count;
						if (cnt == 0) {
							books.Close();	// ファイルを閉じる
							return xlErrorNo.errPrintAbort;
						}

						Shape shape = sheet.Shapes(cnt);
						shape.LockAspectRatio = false;
						shape.Height = (float)dHeight;
						shape.Width = (float)dWidth;
						// 再度コピーしなおした方がEXCEL上の質が良くなる
						shape.Copy();

						Range cell = sheet.Cells(nRow, nCol);
						sheet.Paste(cell);

						// The second paste is taken as shape number cnt+1, right after the A1
						// copy, and the offsets are applied to it.
						Shape pst = sheet.Shapes(cnt+1);
						pst.IncrementLeft((float)dLeft);
						pst.IncrementTop((float)dTop);

						// 保存変数を削除する
						shape.Delete();

					}
					else {
						// Text
						Range cell = sheet.Cells(nRow, nCol);
						// Text is pasted straight at its cell, and the newest shape is then
						// resized and moved by the offsets.
						cell.Select();
						sheet.Paste(cell);

						// 最後に挿入した描画オブジェクトを修正(サイズと位置)
						int cnt = sheet.Shapes().Count;
						if (cnt == 0) {
							books.Close();	// ファイルを閉じる
							return xlErrorNo.errPrintAbort;
						}

						Shape shape = sheet.Shapes(cnt);
						shape.LockAspectRatio = false;
						shape.Height = (float)dHeight;
						shape.Width = (float)dWidth;
						shape.IncrementLeft((float)dLeft);
						shape.IncrementTop((float)dTop);
					}

				}

				// 印刷部数、範囲の設定は連番と合わせて印刷
				// 印刷ページが取得出来なくなるまで繰り返す
				for (; ;)
				{
					// 処理中断のチェック
					bResult = m_XlsReport.SetProgress(xlProgressType.pgPrint, nFileCount + 1, arrayList.Count);
					// 印刷の中止(印刷終了)
					if (bResult == true) {
						books.Close();	// ファイルを閉じる
						return xlErrorNo.errPrintStop;
					}

					// GetPrintPage fills in the page range, copies and first page number for the
					// next print job, and returns false when no jobs remain; nCounter is advanced
					// after each job.
					if (m_XlsReport.GetPrintPage(nFileCount, ref nCounter, ref nPageNo, ref nFrom, ref nTo, ref nCopies, nPageOffset) == false)
						break;

					nCounter++;
					// PageSetupの設定
					PageSetup pageSetup = sheet.PageSetup;
					pageSetup.FirstPageNumber = nPageNo;
					// ヘッダ・フッタの取得
                    String sLeftHdr = "", sCenterHdr = "", sRightHdr = "";
                    String sLeftFtr = "", sCenterFtr = "", sRightFtr = "";
					// Header and footer text is reread from the template for every print job, with
					// the report's total page count passed in.
					GetHeaderFooter(((FileData)arrayList[nFileCount]).strFileName,
							((FileData)arrayList[nFileCount]).strSheetName,
			                ref sLeftHdr, ref sCenterHdr, ref sRightHdr,
			                ref sLeftFtr, ref sCenterFtr, ref sRightFtr,
							m_XlsReport.GetAllPage() );
					// ヘッダ・フッタを設定
					pageSetup.LeftHeader = sLeftHdr;
					pageSetup.CenterHeader = sCenterHdr;
					pageSetup.RightHeader = sRightHdr;
					pageSetup.LeftFooter = sLeftFtr;
					pageSetup.CenterFooter = sCenterFtr;
					pageSetup.RightFooter = sRightFtr;

					// 印刷を行う
					sheet.PrintOut(nFrom, nTo, nCopies, false, m_XlsReport.GetPrinterName());
				}

				// The workbook is closed without saving, so pasted clipboard items never reach the
				// template file.
				if (book.Close(false) == false) {
					// ファイルを閉じる
					return xlErrorNo.errPrintAbort;
				}
				books.Remove(book);

				// Adds this file's page count, so the next file's counter continues where this one
				// ended.
				nPageOffset += fileData.nRealPageCount;

				Thread.Sleep(1);
			}

			if (books.Close() == false) {
				// ファイルを閉じる
				return xlErrorNo.errPrintAbort;
			}

			return xlErrorNo.errNoError;
		}

		/// <summary>
		/// Opens the template with XlsCrtR, selects the sheet by name, reads the six header and
		/// footer strings into the ref parameters, and closes the book again; this runs once per
		/// print job.
		/// </summary>
		private void GetHeaderFooter(string strFileName, string strSheetName, 
			ref string strLeftHeader, ref string strCenterHeader, ref string strRightHeader,
			ref string strLeftFooter, ref string strCenterFooter, ref string strRightFooter,	int nAllPage)
		{

			// ヘッダ・フッタの取得
			m_XlsReport.XlsCrtR.ReadBook(strFileName);
			int nSheetNo = m_XlsReport.XlsCrtR.get_SheetNo2(strSheetName);
			m_XlsReport.XlsCrtR.SheetNo = nSheetNo;
			m_XlsReport.XlsCrtR.GetHeaderFooter(ref strLeftHeader, ref strCenterHeader, ref strRightHeader,
				ref strLeftFooter, ref strCenterFooter, ref strRightFooter, nAllPage);
			m_XlsReport.XlsCrtR.CloseBook(true);
		}
	}
}
