// Replacement for the native .xls engine (XlsCrt.dll): cell selection and cell-level work, over NPOI.
using System;

namespace XlsCrtR
{
	public static unsafe partial class Module
	{
		const string NotYetCell = "Build reports through the XlsReport control: the cell members of XlsCrt that 002 calls, and the report flow";

		public static sbyte* ExcelCtrlCell(CExcelCtrl* ctrl, sbyte* cell, int cx, int cy) { throw new NotImplementedException(NotYetCell); }
		public static sbyte* ExcelCtrlPos(CExcelCtrl* ctrl, int sx, int sy, int ex, int ey) { throw new NotImplementedException(NotYetCell); }
	}
}
