/*
 * Merges sheets from several source files into one new workbook and saves it. A placeholder first
 * sheet is kept while every other sheet is deleted. Each source's named sheet is then copied to
 * the end, and clipboard items from the report are pasted onto it as resized, shifted shapes.
 * StartExcel must run before SaveFile, and ReleaseExcel after it, because all three share
 * m_XlsObject. Failures close the workbooks and return errSaveAbort, and a stop request from
 * SetProgress returns errSaveStop.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using Microsoft.VisualBasic;


namespace XlsReport
{
	class XlsSave
	{
		private XlsReport m_XlsReport;
		private XlsObject m_XlsObject;

		public XlsSave(XlsReport xlsreport)
		{
			m_XlsReport = xlsreport;
			m_XlsObject	= null;
		}

		~XlsSave()
		{
			m_XlsObject = null;
		}

		public bool StartExcel()
		{
			m_XlsObject	= new XlsObject();
			return m_XlsObject.StartExcel();
		}

		public void ReleaseExcel()
		{
			m_XlsObject.ReleaseExcel();
			m_XlsObject = null;
		}
		public xlErrorNo SaveFile(string strFileName,xlVersion nVersion)
		{
			bool bRetVal		= false;
			int nLeft			= 0;
			int nTop			= 0;
			double dblMoveX		= 0;
			double dblMoveY		= 0;
			double dblWidth		= 0;
			double dblHeight	= 0;
			m_XlsObject.DisplayAlerts = false;
			Workbooks	Wbs			= m_XlsObject.Workbooks();
			Workbook	objWb		= Wbs.Add();
			Worksheet	objWsFirst	= objWb.Sheets("Sheet1");
			objWsFirst.Name = "__WorkSheet66234__";
			int	 i,nCntWs		= objWb.Sheets().Count;
			// This always deletes index 2 because the remaining sheets shift down after each
			// delete. With three sheets the loop runs for i=2 and i=3, leaving only the
			// placeholder.
			for (i=2;i<= nCntWs;i++ )
			{
				Worksheet	sheet	= objWb.Sheets(2);
				if (sheet.Delete() == false)
				{
					Wbs.Close();
					return(xlErrorNo.errSaveAbort);
				}
			}

			ArrayList fileDatas			= m_XlsReport.GetFileData();
			for (int nIdxFile=0;nIdxFile<fileDatas.Count;nIdxFile++)
			{
				FileData fileData		= (FileData)fileDatas[nIdxFile];
				bRetVal					=m_XlsReport.SetProgress(xlProgressType.pgFile,nIdxFile+1,fileDatas.Count);
				if (bRetVal)
				{
					Wbs.Close();
					return (xlErrorNo.errSaveStop);
				}
				Workbook objXls			= Wbs.Open(fileData.strFileName);
				if (objXls == null)
				{
					Wbs.Close();
					return(xlErrorNo.errSaveAbort);
				}
				if (nIdxFile == 0)
				{
					// Styles are merged from the first source file only.
					if (objWb.Styles.Merge(objXls) == false)
					{
						Wbs.Close();
						return(xlErrorNo.errSaveAbort);
					}
				}
				// Copying after the current last sheet keeps the copies in file order. The new
				// sheet becomes the last one, and nCount then points to it for the pastes below.
				nCntWs					= objWb.Sheets().Count;
				Worksheet objWsAfter	= objWb.Sheets(nCntWs);
				Worksheet objWsBefore	= objXls.Sheets(fileData.strSheetName);
				if (objWsBefore.Copy(objWsAfter,false) == false)
				{
					Wbs.Close();
					return(xlErrorNo.errSaveAbort);
				}
				if (objXls.Close(false) == false )
				{
					Wbs.Close();
					return(xlErrorNo.errSaveAbort);
				}
				Wbs.Remove(objXls);
				int		nCount			= objWb.Sheets().Count;

				// Runs until SetClipboard returns false. Each pass places one clipboard item,
				// using the cell, size and offset values that call returns.
				for (int nCntCopy=0;;nCntCopy++ )
				{
					Worksheet objWs		= null;
					bRetVal=m_XlsReport.SetProgress(xlProgressType.pgFile,nIdxFile+1,fileDatas.Count);
					if (bRetVal)
					{
						Wbs.Close();
						return (xlErrorNo.errSaveStop);
					}
					bool bShape			= false;
					if (m_XlsReport.SetClipboard(nIdxFile,nCntCopy,ref  nLeft,ref  nTop,
						ref dblMoveX,ref dblMoveY,ref dblWidth,ref dblHeight,ref bShape ) == false)
						break;
					objWs			= objWb.Worksheets(nCount);
					// A shape item is first pasted at A1 and resized there, then copied and pasted
					// at the target cell. That copy is taken as shape nCntShape+1 and shifted, and
					// the first paste is deleted.
					if (bShape == true)
					{
						Range	range		= objWs.Cells(1,1);
						range.Select();
						objWs.Paste(range);
						int	 nCntShape		= objWs.Shapes().Count;
						if (nCntShape == 0)
						{
							Wbs.Close();
							return(xlErrorNo.errSaveAbort);
						}
						Shape	shapeOrg	= objWs.Shapes(nCntShape);
						shapeOrg.LockAspectRatio	= false;
						shapeOrg.Height		= (float)dblHeight;
						shapeOrg.Width		= (float)dblWidth;
						shapeOrg.Copy();
						range				= objWs.Cells(nTop,nLeft);
						objWs.Paste(range);
						Shape	shape		= objWs.Shapes(nCntShape + 1);
						shape.IncrementLeft((float)dblMoveX);
						shape.IncrementTop((float)dblMoveY);
						shapeOrg.Delete();
					}
					else
					{
						// Other items are pasted straight at the target cell, and the last shape
						// on the sheet is taken as the pasted one.
						Range	range		= objWs.Cells(nTop,nLeft);
						range.Select();
						objWs.Paste(range);

						int	 nCntShape		= objWs.Shapes().Count;
						if (nCntShape == 0)
						{
							Wbs.Close();
							return(xlErrorNo.errSaveAbort);
						}
						Shape	shape		= objWs.Shapes(nCntShape);
						shape.LockAspectRatio	= false ;
						shape.Height		= (float)dblHeight;
						shape.Width			= (float)dblWidth;
						shape.IncrementLeft((float)dblMoveX);
						shape.IncrementTop((float)dblMoveY);

					}
				}
				// please add a wait 
				System.Threading.Thread.Sleep(1);
			}

			// Sheet 1 is still the placeholder, so the index is offset by one after clamping.
			// DefaultSheet 5 with 3 files becomes 3 and selects Worksheets(4), the last copied
			// sheet.
			int nDefaultSheet			= m_XlsReport.DefaultSheet;
			if (nDefaultSheet > fileDatas.Count)
				nDefaultSheet			= fileDatas.Count;
			Worksheet objWsSelect		= objWb.Worksheets(nDefaultSheet + 1);
			objWsSelect.Select(true);
			Size	sizeDefaultCell		= m_XlsReport.XlsCrtR.GetCellPos(m_XlsReport.DefaultCell);
			// Negative positions fall back to (0,0). Width is the column and Height the row, both
			// made 1-based, so (2,4) activates Cells(5,3).
			if (sizeDefaultCell.Width	< 0 || sizeDefaultCell.Height < 0	)
				sizeDefaultCell			= new Size(0,0);
			Range	rangeDefault		= objWsSelect.Cells(sizeDefaultCell.Height + 1,sizeDefaultCell.Width + 1);
			rangeDefault.Activate();

			Worksheet	objWsTemp		= objWb.Sheets("__WorkSheet66234__");
			if (objWsTemp.Delete() == false)
			{
				Wbs.Close();
				return(xlErrorNo.errSaveAbort);
			}

			if (objWb.SaveAs(strFileName,(int)nVersion) == false )
			{
				Wbs.Close();
				return(xlErrorNo.errSaveAbort);
			}
			if (objWb.Close(false) == false)
			{
				Wbs.Close();
				return(xlErrorNo.errSaveAbort);
			}
			if (Wbs.Close() == false )
			{
				return(xlErrorNo.errSaveAbort);
			}
			return(xlErrorNo.errNoError);
		}
	}
	}
