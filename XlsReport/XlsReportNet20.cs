/*
 * Drives Excel through late binding: each class holds one Excel object and its runtime Type, and
 * calls Excel members by name with Type.InvokeMember. StartExcel must run first; it creates the
 * application and the Workbooks wrapper. From there, Workbook, Sheets, Worksheet and Shapes
 * objects create child wrappers, and most record the children they hand out in ArrayLists. Each
 * Release therefore frees the wrappers below it before dropping its own reference, and finalizers
 * also call Release. Most members first check their type and object fields and return false, null,
 * 0 or "" when either is null.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

namespace XlsReport
{
	#region ExcelObject
	/// <summary>
	/// Holds the Excel application and the Workbooks wrapper made from it. StartExcel sets
	/// m_typeExcelApp and m_objExcelApp together and ReleaseExcel clears them together; every
	/// member below treats either being null as "not started".
	/// </summary>
	internal class XlsObject
	{
		Type m_typeExcelApp;
		object m_objExcelApp;
		/// <summary>
		/// Set only inside StartExcel's creation block and handed out unchanged by Workbooks(); it
		/// stays assigned after ReleaseExcel calls its Release.
		/// </summary>
		Workbooks m_Workbooks;
		public XlsObject()
		{
			m_typeExcelApp = null;
			m_objExcelApp = null;
		}

		/// <summary>
		/// Quits and releases Excel when the object is finalized, even if the caller never called
		/// ReleaseExcel.
		/// </summary>
		~XlsObject()
		{
			ReleaseExcel();
		}

		/// <summary>
		/// Returns true when an application object is held. With both fields already set it skips
		/// creation and returns true, so repeated calls do not start a second instance.
		/// </summary>
		public bool StartExcel()
		{
			if(m_typeExcelApp == null && m_objExcelApp == null)
			{
				// CreateObject finds Excel (COM) on Windows and a [ProgId] class on Mono
				try { m_objExcelApp = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application", ""); }
				catch(Exception) { return false; }
				// A null result is treated like the exception case: nothing is stored and the
				// caller gets false.
				if(m_objExcelApp == null)
				{
					return false;
				}
				// Kept because every later call goes through InvokeMember on this type rather than
				// through a typed interface.
				m_typeExcelApp = m_objExcelApp.GetType();
				m_Workbooks = new Workbooks(m_typeExcelApp, m_objExcelApp);
			}
			// These checks can only fail if exactly one of the two fields is set, which the
			// creation block above never leaves behind.
			if(m_typeExcelApp == null)
			{
				return false;
			}
			if(m_objExcelApp == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Order matters: Quit is sent while the application reference is still valid, then the
		/// workbook wrappers are released, then the application reference.
		/// </summary>
		public void ReleaseExcel()
		{
			Quit();
			if(m_Workbooks != null)
				m_Workbooks.Release();
			if(null != m_objExcelApp)
			{
				// A non-COM object counts as 0, so its fields are cleared at once. For a COM
				// object the fields are cleared only when the remaining count is exactly 0;
				// otherwise they stay set and a later StartExcel returns true without creating
				// anything.
				int nRefCount = Marshal.IsComObject(m_objExcelApp) ? Marshal.ReleaseComObject(m_objExcelApp) : 0;
				if(0 == nRefCount)
				{
					m_objExcelApp = null;
					m_typeExcelApp = null;
				}
			}
		}

		#region Excel Application
		/// <summary>
		/// Write-only property put on the application; silently ignored before StartExcel succeeds.
		/// </summary>
		public bool DisplayAlerts
		{
			set
			{
				if(m_typeExcelApp == null || m_objExcelApp == null)
				{
					return;
				}
				object[] objc = new object[]{value};
				m_typeExcelApp.InvokeMember("DisplayAlerts",
											BindingFlags.PutDispProperty,
											null,
											m_objExcelApp,
											objc);
			}
		}
		#endregion

		#region Workbooks
		/// <summary>
		/// Returns the shared wrapper, not a new one.
		/// </summary>
		public Workbooks Workbooks()
		{
			if(m_typeExcelApp == null || m_objExcelApp == null)
			{
				return null;
			}
			return m_Workbooks;
		}
		/// <summary>
		/// Goes through Workbooks.Item, which builds and records a fresh Workbook wrapper on every
		/// call, so a loop over this adds one tracked wrapper per iteration.
		/// </summary>
		public Workbook Workbooks(int nIndex)
		{
			if(m_typeExcelApp == null || m_objExcelApp == null)
			{
				return null;
			}
			return m_Workbooks.Item(nIndex);
		}
		#endregion

		/// <summary>
		/// Sends Quit with no arguments and releases no reference; ReleaseExcel does that
		/// afterwards.
		/// </summary>
		public void Quit()
		{
			if(m_typeExcelApp == null || m_objExcelApp == null)
			{
				return;
			}

			m_typeExcelApp.InvokeMember("Quit",
				BindingFlags.InvokeMethod,
				null,
				m_objExcelApp,
				null);
		}
	}
	#endregion

	#region Workbooks
	/// <summary>
	/// Wraps the application's Workbooks collection and keeps each Workbook wrapper that Open, Add
	/// or Item returns in m_alWorkbook, so that Release can free them together.
	/// </summary>
	internal class Workbooks
	{
		Type m_typeWorkbooks;
		object m_objWorkbooks;
		ArrayList m_alWorkbook;
		public Workbooks(Type typeExcelApp, object objExcelApp)
		{
			m_objWorkbooks = typeExcelApp.InvokeMember("Workbooks",
													BindingFlags.GetProperty,
													null,
													objExcelApp,
													null);
			// If Excel returns null, m_typeWorkbooks stays unset and every method falls back to
			// its failure result.
			if(m_objWorkbooks == null)
			{
				return;
			}
			m_typeWorkbooks = m_objWorkbooks.GetType();
			m_alWorkbook = new ArrayList();
		}

		~Workbooks()
		{
			Release();
		}

		/// <summary>
		/// Children are released first, then the list is set to null so a second Release, such as
		/// the finalizer after an explicit call, skips them. The collection reference is cleared
		/// when the remaining count is 0 or below.
		/// </summary>
		public void Release()
		{
			if(null != m_alWorkbook)
			{
				int nSize = m_alWorkbook.Count;
				for(int i=0; i<nSize; i++)
				{
					Workbook wb = (Workbook)(m_alWorkbook[i]);
					wb.Release();
				}
				m_alWorkbook = null;
			}

			if(null != m_objWorkbooks)
			{
				int nRefCount = Marshal.IsComObject(m_objWorkbooks) ? Marshal.ReleaseComObject(m_objWorkbooks) : 0;
				if(0 >= nRefCount)
					m_objWorkbooks = null;
			}
		}

		/// <summary>
		/// The file name is the only positional argument to Open; a null result gives null and
		/// nothing is recorded.
		/// </summary>
		public Workbook Open(string strFileName)
		{
			if(m_typeWorkbooks == null || m_objWorkbooks == null)
			{
				return null;
			}
			object[] objc = new object[]{strFileName};
			object objReturn = m_typeWorkbooks.InvokeMember("Open",
															BindingFlags.InvokeMethod,
															null,
															m_objWorkbooks,
															objc);
			if(objReturn == null)
			{
				return null;
			}
			Workbook wb2 = new Workbook(objReturn);
			m_alWorkbook.Add(wb2);	
			return wb2;
		}

		/// <summary>
		/// Closes through the collection with no arguments; the recorded wrappers stay in the list
		/// until Release.
		/// </summary>
		public bool Close()
		{
			if(m_typeWorkbooks == null || m_objWorkbooks == null)
			{
				return false;
			}

			m_typeWorkbooks.InvokeMember("Close",
															BindingFlags.InvokeMethod,
															null,
															m_objWorkbooks,
															null);
			return true;
		}

		/// <summary>
		/// Unlike Open, the result of Add is wrapped without a null check.
		/// </summary>
		public Workbook Add()
		{
			if(m_typeWorkbooks == null || m_objWorkbooks == null)
			{
				return null;
			}
			object objResult = m_typeWorkbooks.InvokeMember("Add",
															BindingFlags.InvokeMethod,
															null,
															m_objWorkbooks,
															null);
			Workbook wb = new Workbook(objResult);
			m_alWorkbook.Add(wb);	
			return wb;
		}

		/// <summary>
		/// Removes the first recorded entry that Equals wb (reference equality here), forces a
		/// collection and sleeps 1 ms. Workbooks.Release then no longer frees that wrapper; its
		/// reference is left to its own Release or finalizer. Returns true whether or not wb was
		/// found.
		/// </summary>
		public bool Remove(Workbook wb)
		{
			if(m_typeWorkbooks == null || m_objWorkbooks == null)
			{
				return false;
			}

			int nIndex = 0;
			for(nIndex=0; nIndex< m_alWorkbook.Count; nIndex++)
			{
				if(wb.Equals(m_alWorkbook[nIndex]))
				{
					m_alWorkbook.RemoveAt(nIndex);

					System.GC.Collect();
					System.Threading.Thread.Sleep(1);
					break;
				}
			}
			return true;
		}

		#region property
		/// <summary>
		/// Read from Excel on each call, not from m_alWorkbook, which can hold several wrappers for
		/// the same workbook.
		/// </summary>
		public int Count
		{
			get
			{
				if(m_typeWorkbooks == null || m_objWorkbooks == null)
				{
					return 0;
				}
				object objResult = m_typeWorkbooks.InvokeMember("Count",
															BindingFlags.GetProperty,
															null,
															m_objWorkbooks,
															null);
				return (int)(objResult);
			}
		}
		#endregion

		/// <summary>
		/// nIndex is passed unchanged to Excel's Item property, and the new wrapper is recorded
		/// even if that index was fetched before.
		/// </summary>
		public Workbook Item(int nIndex)
		{
			if(m_typeWorkbooks == null || m_objWorkbooks == null)
			{
				return null;
			}
			Workbook wb = new Workbook(m_typeWorkbooks, m_objWorkbooks, nIndex);
			m_alWorkbook.Add(wb);	
			return wb;
		}
	}
	#endregion

	#region Workbook
	/// <summary>
	/// Wraps one workbook. The constructors create its Sheets and Styles wrappers eagerly, and it
	/// also keeps the wrapper from the latest ActiveSheet call.
	/// </summary>
	internal class Workbook
	{
		Type m_typeWorkbook;
		object m_objWorkbook;
		Sheets m_Sheets;
		Styles m_Styles;
		Worksheet m_ActiveSheet;
		/// <summary>
		/// Looks the workbook up by position through the collection's Item property, then builds
		/// the child wrappers from it.
		/// </summary>
		public Workbook(Type typeWorkbooks, object objWorkbooks, int nIndex)
		{
			object[] objc = new object[]{nIndex};
			m_objWorkbook = typeWorkbooks.InvokeMember("Item",
													BindingFlags.GetProperty,
													null,
													objWorkbooks,
													objc);
			m_typeWorkbook = m_objWorkbook.GetType();
			if(m_typeWorkbook == null || m_objWorkbook == null)
			{
				return;
			}
			m_Sheets = new Sheets(m_typeWorkbook, m_objWorkbook);
			m_Styles = new Styles(m_typeWorkbook, m_objWorkbook);
			m_ActiveSheet = null;
		}
		/// <summary>
		/// Wraps an object Excel has already returned, as from Open or Add.
		/// </summary>
		public Workbook(object objWorkbook)
		{
			m_objWorkbook = objWorkbook;
			m_typeWorkbook = m_objWorkbook.GetType();
			if(m_typeWorkbook == null || m_objWorkbook == null)
			{
				return;
			}
			m_Sheets = new Sheets(m_typeWorkbook, m_objWorkbook);
			m_Styles = new Styles(m_typeWorkbook, m_objWorkbook);
			m_ActiveSheet = null;
		}

		~Workbook()
		{
			Release();
		}

		/// <summary>
		/// Children are freed before the workbook reference. m_Sheets and m_Styles are not nulled,
		/// so a repeat call reaches their Release again, which then finds its own fields already
		/// cleared.
		/// </summary>
		public void Release()
		{
			if(m_Sheets != null) m_Sheets.Release();
			if(m_Styles != null) m_Styles.Release();

			if(m_ActiveSheet != null)
			{
				m_ActiveSheet.Release();
				m_ActiveSheet = null;
			}

			if(null != m_objWorkbook)
			{
				int nRefCount = Marshal.IsComObject(m_objWorkbook) ? Marshal.ReleaseComObject(m_objWorkbook) : 0;
				if(0 >= nRefCount)
					m_objWorkbook = null;
			}
		}
		public bool SaveAs(string strFileName, int nVersion)
		{
			if(m_typeWorkbook == null || m_objWorkbook == null)
			{
				return false;
			}

			// The caller's version becomes one of two codes: xlVersion.ver95 gives 39, and any
			// other value, for example 0, gives -4143. The code goes to SaveAs as the second
			// argument, after the file name.
			nVersion = (nVersion == (int)xlVersion.ver95) ? 39 : -4143;

			object[] objc = new object[]{strFileName, nVersion};
			m_typeWorkbook.InvokeMember("SaveAs",
															BindingFlags.InvokeMethod,
															null,
															m_objWorkbook,
															objc);
			return true;
		}

		/// <summary>
		/// The five values go to PrintOut positionally as from, to, copies, preview, printer name;
		/// no range checks are made here.
		/// </summary>
		public bool PrintOut(int nFrom, int nTo, int nCopies, bool bPreview, string strPrinterName)
		{
			if(m_typeWorkbook == null || m_objWorkbook == null)
			{
				return false;
			}

			object[] objc = new object[]{	nFrom ,
											nTo			,
											nCopies		,
											bPreview	,
											strPrinterName	};
			m_typeWorkbook.InvokeMember("PrintOut",
															BindingFlags.InvokeMethod,
															null,
															m_objWorkbook,
															objc);
			return true;
		}
		/// <summary>
		/// bSaveChanges is the only argument to Close. No wrapper is released here.
		/// </summary>
		public bool Close(bool bSaveChanges)
		{
			if(m_typeWorkbook == null || m_objWorkbook == null)
			{
				return false;
			}

			object[] objc = new object[]{bSaveChanges};
			m_typeWorkbook.InvokeMember("Close",
															BindingFlags.InvokeMethod,
															null,
															m_objWorkbook,
															objc);
			return true;
		}

		/// <summary>
		/// Each call releases the previously returned sheet wrapper before fetching a new one, so a
		/// Worksheet from an earlier call must not be used after calling this again.
		/// </summary>
		public Worksheet ActiveSheet()
		{
			if(m_typeWorkbook == null || m_objWorkbook == null)
			{
				return null;
			}

			if(m_ActiveSheet != null)
			{
				m_ActiveSheet.Release();
				m_ActiveSheet = null;
			}
			object objResult = m_typeWorkbook.InvokeMember("ActiveSheet",
															BindingFlags.GetProperty,
															null,
															m_objWorkbook,
															null);
			m_ActiveSheet = new Worksheet(objResult);
			return  m_ActiveSheet;
		}

		public Sheets Sheets()
		{
			if(m_typeWorkbook == null || m_objWorkbook == null)
			{
				return null;
			}
			return m_Sheets;
		}
		
		/// <summary>
		/// Both Sheets overloads forward to Worksheets, so their results are tracked and released
		/// by m_Sheets.
		/// </summary>
		public Worksheet Sheets(int nIndex)
		{
			return Worksheets(nIndex);
		}

		public Worksheet Sheets(string strSheetName)
		{
			return Worksheets(strSheetName);
		}
		
		public Worksheet Worksheets(int nIndex)
		{
			if(m_typeWorkbook == null || m_objWorkbook == null)
			{
				return null;
			}
			return m_Sheets.Item(nIndex);
		}

		public Worksheet Worksheets(string strSheetName)
		{
			if(m_typeWorkbook == null || m_objWorkbook == null)
			{
				return null;
			}
			return m_Sheets.Item(strSheetName);
		}
		public Styles Styles
		{
			get
			{
				if(m_typeWorkbook == null || m_objWorkbook == null)
				{
					return null;
				}
				return m_Styles;
			}
		}

		/// <summary>
		/// Exposes the raw workbook so other wrappers, such as Styles.Merge, can pass it back into
		/// Excel calls.
		/// </summary>
		public object GetDispatch()
		{
			return m_objWorkbook;
		}
	}
	#endregion

	#region Sheets
	/// <summary>
	/// Wraps a workbook's Sheets collection; sheets returned by Item are recorded in m_alWorksheet
	/// and freed by Release.
	/// </summary>
	internal class Sheets
	{
		Type m_typeSheets;
		object m_objSheets;
		ArrayList m_alWorksheet;
		public Sheets(Type typeWorkbook, object objWorkbook)
		{
			m_objSheets = typeWorkbook.InvokeMember("Sheets",
													BindingFlags.GetProperty,
													null,
													objWorkbook,
													null);

			m_typeSheets = m_objSheets.GetType();
			m_alWorksheet = new ArrayList();
		}
		~Sheets()
		{
			Release();
		}

		public void Release()
		{
			if(null != m_alWorksheet)
			{
				int nSize = m_alWorksheet.Count;
				for(int i=0; i<nSize; i++)
				{
					Worksheet ws = (Worksheet)(m_alWorksheet[i]);
					ws.Release();
				}
				m_alWorksheet = null;
			}

			if(null != m_objSheets)
			{
				int nRefCount = Marshal.IsComObject(m_objSheets) ? Marshal.ReleaseComObject(m_objSheets) : 0;
				if(0 >= nRefCount)
					m_objSheets = null;
			}
		}

		/// <summary>
		/// The new sheet is neither wrapped nor tracked; only a non-null result is checked.
		/// </summary>
		public bool Add()
		{
			if(m_typeSheets == null || m_objSheets == null)
			{
				return false;
			}

			object objResult = m_typeSheets.InvokeMember("Add",
															BindingFlags.InvokeMethod,
															null,
															m_objSheets,
															null);
			return (objResult != null);
		}

		/// <summary>
		/// The single argument is sent by name, so Excel receives the given sheet as its Before
		/// parameter when bBefore is true and as After otherwise. Copy is called on the whole
		/// collection.
		/// </summary>
		public bool Copy(Worksheet Worksheet, bool bBefore)
		{
			if(m_typeSheets == null || m_objSheets == null)
			{
				return false;
			}
			string strPosition = (bBefore == true) ? "Before" : "After";
			object obj = Worksheet.GetDispatch();

			object[] objc = new object[]{obj};
			m_typeSheets.InvokeMember("Copy",
															BindingFlags.InvokeMethod,
															null,
															m_objSheets,
															objc,
															null,
															null,
															new string[]{strPosition});
			return true;
		}

		public bool Delete()
		{
			if(m_typeSheets == null || m_objSheets == null)
			{
				return false;
			}
			m_typeSheets.InvokeMember("Delete",
															BindingFlags.InvokeMethod,
															null,
															m_objSheets,
															null);

			return true;
		}


		public bool PrintOut(int nFrom, int nTo, int nCopies, bool bPreview, string strPrinterName)
		{
			if(m_typeSheets == null || m_objSheets == null)
			{
				return false;
			}

			object[] objc = new object[]{nFrom, nTo, nCopies, bPreview, strPrinterName};
			m_typeSheets.InvokeMember("PrintOut",
															BindingFlags.InvokeMethod,
															null,
															m_objSheets,
															objc);
			return true;
		}

		#region property
		public int Count
		{
			get
			{
				if(m_typeSheets == null || m_objSheets == null)
				{
					return 0;
				}
				object objResult = m_typeSheets.InvokeMember("Count",
				                                                BindingFlags.GetProperty,
				                                                null,
				                                                m_objSheets,
				                                                null);
				return (int)(objResult);
			}
		}
		#endregion

		/// <summary>
		/// Both Item overloads build and record a new Worksheet, by position or by name, so
		/// repeated lookups of one sheet give separate wrappers, each released once.
		/// </summary>
		public Worksheet Item(int nIndex)
		{
			if(m_typeSheets == null || m_objSheets == null)
			{
				return null;
			}
			Worksheet ws = new Worksheet(m_typeSheets, m_objSheets, nIndex);
			m_alWorksheet.Add(ws);
			return ws;
		}


		public Worksheet Item(string strSheetName)
		{
			if(m_typeSheets == null || m_objSheets == null)
			{
				return null;
			}
			Worksheet ws = new Worksheet(m_typeSheets, m_objSheets, strSheetName);
			m_alWorksheet.Add(ws);
			return ws;
		}
	}
	#endregion

	#region Worksheet
	/// <summary>
	/// Wraps one sheet. Each constructor creates its Shapes and PageSetup wrappers eagerly, and
	/// Range wrappers from Cells are collected in m_alRange.
	/// </summary>
	internal class Worksheet
	{
		Type m_typeWorksheet;
		object m_objWorksheet;
		Shapes m_Shapes;
		PageSetup m_PageSetup;
		ArrayList m_alRange;

		public Worksheet(Type typeSheets, object objSheets, int nIndex)
		{
			object[] objc = new object[]{nIndex};
			m_objWorksheet = typeSheets.InvokeMember("Item",
													BindingFlags.GetProperty,
													null,
													objSheets,
													objc);
			m_typeWorksheet = m_objWorksheet.GetType();
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return;
			}
			m_Shapes = new Shapes(m_typeWorksheet, m_objWorksheet);
			m_PageSetup = new PageSetup(m_typeWorksheet, m_objWorksheet);
			m_alRange = new ArrayList();
		}

		/// <summary>
		/// Same lookup as the constructor above, but by sheet name.
		/// </summary>
		public Worksheet(Type typeSheets, object objSheets, string strSheetName)
		{
			object[] objc = new object[]{strSheetName};
			m_objWorksheet = typeSheets.InvokeMember("Item",
													BindingFlags.GetProperty,
													null,
													objSheets,
													objc);
			m_typeWorksheet = m_objWorksheet.GetType();
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return;
			}
			m_Shapes = new Shapes(m_typeWorksheet, m_objWorksheet);
			m_PageSetup = new PageSetup(m_typeWorksheet, m_objWorksheet);
			m_alRange = new ArrayList();
		}

		/// <summary>
		/// Wraps an object that was already obtained, as from Workbook.ActiveSheet.
		/// </summary>
		public Worksheet(object objActiveSheet)
		{
			m_objWorksheet = objActiveSheet;
			m_typeWorksheet = m_objWorksheet.GetType();
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return;
			}
			m_Shapes = new Shapes(m_typeWorksheet, m_objWorksheet);
			m_PageSetup = new PageSetup(m_typeWorksheet, m_objWorksheet);
			m_alRange = new ArrayList();
		}

		~Worksheet()
		{
			Release();
		}

		/// <summary>
		/// Shapes and PageSetup are released first, then every Range handed out by Cells, then the
		/// sheet reference itself.
		/// </summary>
		public void Release()
		{
			if(m_Shapes != null) m_Shapes.Release();
			if(m_PageSetup != null) m_PageSetup.Release();
			if(null != m_alRange)
			{
				int nSize = m_alRange.Count;
				for(int i=0; i<nSize; i++)
				{
					Range range = (Range)(m_alRange[i]);
					range.Release();
				}
				m_alRange = null;
			}

			if(null != m_objWorksheet)
			{
				int nRefCount = Marshal.IsComObject(m_objWorksheet) ? Marshal.ReleaseComObject(m_objWorksheet) : 0;
				if(0 >= nRefCount)
					m_objWorksheet = null;
			}
		}
	
		#region property
		/// <summary>
		/// The getter casts Excel's result straight to string and gives "" while the sheet is
		/// unbound; the setter uses a property put.
		/// </summary>
		public string Name
		{
			get
			{
				if(m_typeWorksheet == null || m_objWorksheet == null)
				{
					return "";
				}
				object objResult = m_typeWorksheet.InvokeMember("Name",
				                                                BindingFlags.GetProperty,
				                                                null,
				                                                m_objWorksheet,
				                                                null);
				return (string)(objResult);
			}
			set
			{
				if(m_typeWorksheet == null || m_objWorksheet == null)
				{
					return;
				}

				object[] objc = new object[]{value};
				m_typeWorksheet.InvokeMember("Name",
				                                BindingFlags.PutDispProperty,
				                                null,
				                                m_objWorksheet,
				                                objc);
			}
		}
		#endregion

		public bool Delete()
		{
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return false;
			}

			m_typeWorksheet.InvokeMember("Delete",
															BindingFlags.InvokeMethod,
															null,
															m_objWorksheet,
															null);

			return true;
		}

		/// <summary>
		/// Uses the same named-argument scheme as Sheets.Copy: the other sheet's raw object becomes
		/// Before or After, but the sheet copied is this one.
		/// </summary>
		public bool Copy(Worksheet Worksheet, bool bBefore)
		{
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return false;
			}

			string strPosition = (bBefore == true) ? "Before" : "After";
			string[] strParamNames = new string[]{strPosition};

			object obj = Worksheet.GetDispatch();
			object[] objc = new object[]{obj};
			m_typeWorksheet.InvokeMember("Copy",
												BindingFlags.InvokeMethod,
												null,
												m_objWorksheet,
												objc,
												null,
												null,
												strParamNames);
			return true;
		}

		/// <summary>
		/// With a Range, its raw object is the single argument; with null, Paste is called with no
		/// arguments. Unlike most calls here, an exception from Excel becomes false instead of
		/// propagating.
		/// </summary>
		public bool Paste(Range Range)
		{
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return false;
			}

			if(Range != null)
			{
				object[] param = new object[]{Range.GetDispatch()};
				try
				{
					m_typeWorksheet.InvokeMember(
													"Paste",
													BindingFlags.InvokeMethod,
													null,
													m_objWorksheet,
													param);
				}
				catch
				{
					return false;
				}
			}
			else
			{
				try
				{
					m_typeWorksheet.InvokeMember(
																	"Paste",
																	BindingFlags.InvokeMethod,
																	null,
																	m_objWorksheet,
																	null);
				}
				catch
				{
					return false;
				}
			}
	
			return true;
		}
		
		public bool Select(bool bReplace)
		{
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return false;
			}

			object[] objc = new object[]{bReplace};
			m_typeWorksheet.InvokeMember("Select",
															BindingFlags.InvokeMethod,
															null,
															m_objWorksheet,
															objc);
			return true;
		}
		public bool PrintOut(int nFrom, int nTo, int nCopies, bool bPreview, string strPrinterName)
		{
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return false;
			}
			object[] objc = new object[]{	nFrom ,
											nTo			,
											nCopies		,
											bPreview	,
											strPrinterName	};
			m_typeWorksheet.InvokeMember("PrintOut",
															BindingFlags.InvokeMethod,
															null,
															m_objWorksheet,
															objc);

			return true;
		}

		/// <summary>
		/// Calls Cells with y then x, so Cells(2, 3) addresses row 2, column 3. Each call creates
		/// and records a new Range that lives until this sheet is released.
		/// </summary>
		public Range Cells(int y, int x)
		{
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return null;
			}

			Range range = new Range(m_typeWorksheet, m_objWorksheet, y, x);
			m_alRange.Add(range);
			return range;
		}

		public Shapes Shapes()
		{
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return null;
			}

			return m_Shapes;
		}
		
		/// <summary>
		/// Goes through Shapes.Item, so this shape wrapper is recorded and released along with the
		/// Shapes wrapper.
		/// </summary>
		public Shape Shapes(int nIndex)
		{
			if(m_typeWorksheet == null || m_objWorksheet == null)
			{
				return null;
			}
			
			return m_Shapes.Item(nIndex);
		}

		#region property
		/// <summary>
		/// Returns the wrapper created in the constructor; it is freed by this sheet's Release.
		/// </summary>
		public PageSetup PageSetup
		{
			get
			{
				if(m_typeWorksheet == null || m_objWorksheet == null)
				{
					return null;
				}			
				return m_PageSetup;
			}
		}
		#endregion

		/// <summary>
		/// The raw sheet object, used when this sheet is passed to another sheet's Copy.
		/// </summary>
		public object GetDispatch()
		{
			return m_objWorksheet;
		}
	}
	#endregion

	#region Styles
	/// <summary>
	/// Holds the workbook's Styles collection; it hands out no child wrappers, so Release only
	/// frees the collection reference.
	/// </summary>
	internal class Styles
	{
		Type m_typeStyles;
		object m_objStyles;
		public Styles(Type typeWorkbook, object objWorkbook)
		{
			m_objStyles = typeWorkbook.InvokeMember("Styles",
											BindingFlags.GetProperty,
											null,
											objWorkbook,
											null);
			m_typeStyles = m_objStyles.GetType();
		}

		~Styles()
		{
			Release();
		}

		public void Release()
		{
			if(null != m_objStyles)
			{
				int nRefCount = Marshal.IsComObject(m_objStyles) ? Marshal.ReleaseComObject(m_objStyles) : 0;
				if(0 >= nRefCount)
					m_objStyles = null;
			}
		}

		public bool Add(string strNewName)
		{
			if(m_typeStyles == null || m_objStyles == null)
			{
				return false;
			}

			object[] objc = new object[]{strNewName};
			object objResult = m_typeStyles.InvokeMember("Add",
															BindingFlags.InvokeMethod,
															null,
															m_objStyles,
															objc);
			return (objResult != null);
		}

		/// <summary>
		/// Passes the other workbook's raw object to Merge and casts Excel's result straight to
		/// bool.
		/// </summary>
		public bool Merge(Workbook Workbook)
		{
			if(m_typeStyles == null || m_objStyles == null)
			{
				return false;
			}

			object obj = Workbook.GetDispatch();
			object[] objc = new object[]{obj};
			object objResult = m_typeStyles.InvokeMember("Merge",
															BindingFlags.InvokeMethod,
															null,
															m_objStyles,
															objc);
			return (bool)(objResult);
		}
	}
	#endregion

	#region Shapes
	/// <summary>
	/// Wraps a sheet's Shapes collection; shapes returned by Item are recorded in m_alShape for
	/// Release.
	/// </summary>
	internal class Shapes
	{
		Type m_typeShapes;
		object m_objShapes;
		ArrayList m_alShape;
		public Shapes(Type typeWorksheet, object objWorksheet)
		{
			m_objShapes = typeWorksheet.InvokeMember("Shapes",
													BindingFlags.GetProperty,
													null,
													objWorksheet,
													null);
			m_typeShapes = m_objShapes.GetType();
			m_alShape = new ArrayList();
		}
		~Shapes()
		{
			Release();
		}
		
		public void Release()
		{
			if(null != m_alShape)
			{
				int nSize = m_alShape.Count;
				for(int i=0; i<nSize; i++)
				{
					Shape shape = (Shape)(m_alShape[i]);
					shape.Release();
				}
				m_alShape = null;
			}

			if(null != m_objShapes)
			{
				int nRefCount = Marshal.IsComObject(m_objShapes) ? Marshal.ReleaseComObject(m_objShapes) : 0;
				if(0 >= nRefCount)
					m_objShapes = null;
			}
		}

#region property
		/// <summary>
		/// Read from Excel on each call, not from m_alShape.
		/// </summary>
		public int Count
		{
			get
			{
				if(m_typeShapes == null || m_objShapes == null)
				{
					return 0;
				}
				object objResult = m_typeShapes.InvokeMember("Count",
				                                                BindingFlags.GetProperty,
				                                                null,
				                                                m_objShapes,
				                                                null);
				return (int)(objResult);
			}
		}
#endregion
		public Shape Item(int nIndex)
		{
			if(m_typeShapes == null || m_objShapes == null)
			{
				return null;
			}

			Shape shape = new Shape(m_typeShapes, m_objShapes, nIndex);
			m_alShape.Add(shape);
			return shape;
		}

		/// <summary>
		/// Unlike Item, the wrapper built here is not recorded, so only its own Release or
		/// finalizer frees it.
		/// </summary>
		Shape GetShape(int nIndex)
		{
			if(m_typeShapes == null || m_objShapes == null)
			{
				return null;
			}
			return new Shape(m_typeShapes, m_objShapes, nIndex);
		}
	}
	#endregion
	#region Shape
	internal class Shape
	{
		Type m_typeShape;
		object m_objShape;
		/// <summary>
		/// Looks the shape up with BindingFlags.InvokeMethod on Item, where the other collection
		/// wrappers use GetProperty.
		/// </summary>
		public Shape(Type typeShapes, object objShapes, int nIndex)
		{
			object[] objc = new object[]{nIndex};
			m_objShape = typeShapes.InvokeMember("Item",
													BindingFlags.InvokeMethod,
													null,
													objShapes,
													objc);
			m_typeShape = m_objShape.GetType();
		}
		
		public Shape(Type typeShapes, object objShapes, string strShapeName)
		{
			object[] objc = new object[]{strShapeName};
			m_objShape = typeShapes.InvokeMember("Item",
													BindingFlags.InvokeMethod,
													null,
													objShapes,
													objc);
			m_typeShape = m_objShape.GetType();
		}

		~Shape()
		{
			Release();
		}

		public void Release()
		{
			if(null != m_objShape)
			{
				int nRefCount = Marshal.IsComObject(m_objShape) ? Marshal.ReleaseComObject(m_objShape) : 0;
				if(0 >= nRefCount)
					m_objShape = null;
			}
		}
#region property
		/// <summary>
		/// LockAspectRatio, Height and Width are write-only property puts that pass the boxed value
		/// as the only argument.
		/// </summary>
		public bool LockAspectRatio
		{
			set
			{
				if(m_typeShape == null || m_objShape == null)
				{
					return;
				}

				object[] objc = new object[]{value};
				m_typeShape.InvokeMember("LockAspectRatio",
				                                BindingFlags.PutDispProperty,
				                                null,
				                                m_objShape,
				                                objc);
			}
		}

		public float Height
		{
			set
			{
				if(m_typeShape == null || m_objShape == null)
				{
					return;
				}

				object[] objc = new object[]{value};
				m_typeShape.InvokeMember("Height",
				                            BindingFlags.PutDispProperty,
				                            null,
				                            m_objShape,
				                            objc);
			}
		}

		public float Width
		{
			set
			{
				if(m_typeShape == null || m_objShape == null)
				{
					return;
				}

				object[] objc = new object[]{value};
				m_typeShape.InvokeMember("Width",
				                            BindingFlags.PutDispProperty,
				                            null,
				                            m_objShape,
				                            objc);
			}
		}
#endregion
		/// <summary>
		/// IncrementLeft and IncrementTop pass the float as the only argument, and nothing is
		/// returned or checked.
		/// </summary>
		public void IncrementLeft(float fIncrement)
		{
			if(m_typeShape == null || m_objShape == null)
			{
				return;
			}

			object[] objc = new object[]{fIncrement};
			m_typeShape.InvokeMember("IncrementLeft",
											BindingFlags.InvokeMethod,
											null,
											m_objShape,
											objc);
		}

		public void IncrementTop(float fIncrement)
		{
			if(m_typeShape == null || m_objShape == null)
			{
				return;
			}

			object[] objc = new object[]{fIncrement};
			m_typeShape.InvokeMember("IncrementTop",
											BindingFlags.InvokeMethod,
											null,
											m_objShape,
											objc);
		}

		/// <summary>
		/// Copy and Delete call the Excel members of the same name with no arguments and ignore any
		/// result.
		/// </summary>
		public void Copy()
		{
			if(m_typeShape == null || m_objShape == null)
			{
				return;
			}

			m_typeShape.InvokeMember("Copy",
											BindingFlags.InvokeMethod,
											null,
											m_objShape,
											null);
		}

		public void Delete()
		{
			if(m_typeShape == null || m_objShape == null)
			{
				return;
			}

			m_typeShape.InvokeMember("Delete",
											BindingFlags.InvokeMethod,
											null,
											m_objShape,
											null);
		}
	}

	#endregion

	#region Range
	/// <summary>
	/// Wraps the cell that Worksheet.Cells fetches; that method records the wrapper so the sheet's
	/// Release frees it.
	/// </summary>
	internal class Range
	{
		Type m_typeRange;
		object m_objRange;
		public Range(Type typeWorksheet, object objWorksheet, int y, int x)
		{
			object[] objc = new object[]{y, x};
			m_objRange = typeWorksheet.InvokeMember("Cells",
													BindingFlags.GetProperty,
													null,
													objWorksheet,
													objc);
			m_typeRange = m_objRange.GetType();
		}

		~Range()
		{
			Release();
		}

		public void Release()
		{
			if(null != m_objRange)
			{
				int nRefCount = Marshal.IsComObject(m_objRange) ? Marshal.ReleaseComObject(m_objRange) : 0;
				if(0 >= nRefCount)
					m_objRange = null;
			}
		}

		/// <summary>
		/// Select and Activate both cast Excel's return value straight to bool.
		/// </summary>
		public bool Select()
		{
			if(m_typeRange == null || m_objRange == null)
			{
				return false;
			}

			object objResult = m_typeRange.InvokeMember("Select",
															BindingFlags.InvokeMethod,
															null,
															m_objRange,
															null);
			return (bool)(objResult);
		}

		public bool Activate()
		{
			if(m_typeRange == null || m_objRange == null)
			{
				return false;
			}

			object objResult = m_typeRange.InvokeMember("Activate",
															BindingFlags.InvokeMethod,
															null,
															m_objRange,
															null);
			return (bool)(objResult);
		}

		/// <summary>
		/// The raw range object, which Worksheet.Paste uses as its destination argument.
		/// </summary>
		public object GetDispatch()
		{
			return m_objRange;
		}
	}
	#endregion
}
