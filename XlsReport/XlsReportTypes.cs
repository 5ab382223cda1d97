using System;

namespace XlsReport {

	/// <summary>
	/// The direction for the Center of the page
	/// </summary>
	public enum xlPageCenter{
		/// <summary>No Center</summary>
		pcNone,
		/// <summary>Horizontal Center</summary>
		pcHorz,
		/// <summary>Vertical Center</summary>
		pcVert}

	/// <summary>
	/// Direction to follow when shifting pages
	/// </summary>
	public enum xlPageOrder{
		/// <summary>Right to Left, Up to Down</summary>
		poRightFromLeft,
		/// <summary>Up to Down, Left to Right</summary>
		poBottomFromTop}

	/// <summary>
	/// Type of direction to print
	/// </summary>
	public enum xlPrintType{
		/// <summary>All of the target sheet</summary>
		prnAll,
		/// <summary>Only current target page</summary>
		prnNow,
		/// <summary>Pages from PrintStart() to PrintEnd()</summary>
		prnSet}

	/// <summary>
	/// Type of progress
	/// </summary>
	public enum xlProgressType{
		/// <summary>Printing</summary>
		pgPrint = 1,
		/// <summary>File output</summary>
		pgFile = 2}

	/// <summary>
	/// Error code returned from XlsReport class property ErrorNo
	/// </summary>
	public enum xlErrorNo{
		/// <summary>No error</summary>
		errNoError,
		/// <summary>XLS file can't open</summary>
		errDontOpen,
		/// <summary>dll file handle error</summary>
		errFileHandle,
		/// <summary>XLS file not opened</summary>
		errNotOpen,
		/// <summary>Sheet number is unsuitable</summary>
		errSheetNo,
		/// <summary>Write error to temporary file when InternalPaint running</summary>
		errWrite,
		/// <summary>Internal error</summary>
		errAction,
		/// <summary>Internal error</summary>
		errDataCat,
		/// <summary>Internal error</summary>
		errErrorValue,
		/// <summary>Internal error</summary>
		errComboFile,
		/// <summary>Internal error</summary>
		errClear = 20,
		/// <summary>Internal error</summary>
		errCopy,
		/// <summary>Internal error</summary>
		errPaste,
		/// <summary>Internal error</summary>
		errInsert,
		/// <summary>Internal error</summary>
		errDelete,
		/// <summary>Internal error</summary>
		errLength = 31,
		/// <summary>Internal error</summary>
		errLocate,
		/// <summary>Internal error</summary>
		errAttr,
		/// <summary>Internal error</summary>
		errParam,
		/// <summary>Internal error</summary>
		errNoData,
		/// <summary>Internal error</summary>
		errEndOfData,
		/// <summary>Internal error</summary>
		errVarPoint,
		/// <summary>Internal error</summary>
		errBreakCount,
		/// <summary>Internal error</summary>
		errMemory1 = 40,
		/// <summary>Internal error</summary>
		errMemory2,
		/// <summary>Internal error</summary>
		errOther = 50,
		/// <summary>Excel function is not supported</summary>
		errFunction = 100,
		/// <summary>Function is not worked since other XLS file is opened</summary>
		errDupOpen = 200,
		/// <summary>File is not XLS format</summary>
		errNotExcel = 202,
		/// <summary>External XLS file can't open</summary>
		errExcelOpen,
		/// <summary>Internal error</summary>
		errBeginEnd,
		/// <summary>Sheet is not opened</summary>
		errNotSheet,
		/// <summary>Internal error</summary>
		errAppError,
		/// <summary>Internal error</summary>
		errStartOut,
		/// <summary>Printer error or Portable dll</summary>
		errNotPrinter = 213,
		/// <summary>Zoom, Action or Canvas* error</summary>
		errSaveStop,
		/// <summary>Internal error</summary>
		errCanvasObject,
		/// <summary>Internal error</summary>
		errSaveAbort,
		/// <summary>Internal error</summary>
		errNotVariable,
		/// <summary>Internal error</summary>
		errPrintStop,
		/// <summary>Internal error</summary>
		errPrintAbort,
		/// <summary>Internal error</summary>
		errFileType,
		/// <summary>Error of using PrintZoom() property</summary>
		errNowPrint,
		/// <summary>Print is already opened</summary>
		errPrintStart,
		/// <summary>Print is not opened</summary>
		errPrintEnd,
		/// <summary>Next sheet or zoom is received while printing is already opened</summary>
		errStartNext,
		/// <summary>Received a message while processing a message is going</summary>
		errInStartNext,
		/// <summary>Invalid version or No permitted in license mode</summary>
		errVersion,
		/// <summary>Save stream is opened or you try Paste()</summary>
		errSaveStream,
		/// <summary>Could not delete file at SaveAbort()</summary>
		errSaveDelete,
		/// <summary>InternalPaint()/SaveGraphic() is cancelled</summary>
		errCancel,
		/// <summary>Internal error</summary>
		errCreate = 300,
		/// <summary>Temporary file can't make</summary>
		errTempCreate,
		/// <summary>Temporary file can't open</summary>
		errTempOpen,
		/// <summary>Stream is cut</summary>
		errStream,
		/// <summary>XLS is page protected</summary>
		errProtect,
		/// <summary>Internal error</summary>
		errMutex = 400,
		/// <summary>Saved file length is over the path length</summary>
		errMaxFileName,
		/// <summary>Sheet name include rpt name</summary>
		errInvalidFileName,
		/// <summary>Can't open embedded file</summary>
		errEmbedFile}

	/// <summary>
	/// Unit of scale
	/// </summary>
	public enum xlScaleMode{
		/// <summary>1/1440 inches</summary>
		smTwips = 1,
		/// <summary>1/72 inch</summary>
		smPoint = 2,
		/// <summary>RAM dots</summary>
		smPixel = 3,
		/// <summary>Inch</summary>
		smInch = 5,
		/// <summary>mm</summary>
		smMillimeter = 6,
		/// <summary>cm</summary>
		smCentimeter = 7}

	/// <summary>
	/// Status of enlarge and reduce
	/// </summary>
	public enum xlViewZoom{
		/// <summary>Whole sheet</summary>
		xzPageFit = -1,
		/// <summary>Width adjust</summary>
		xzWidthFit = -2,
		/// <summary>Height adjust</summary>
		xzHeightFit = -3}

	/// <summary>
	/// Increase or decrease display of the browser
	/// </summary>
	public enum xlCtrlMode{
		/// <summary>Not to draw</summary>
		cmHide,
		/// <summary>To draw</summary>
		cmView}

	/// <summary>
	/// Message from SaveProgress/ZoomProgress/PageProgress
	/// </summary>
	public delegate void XlsReportProgressHandler(object sender, XlsReportProgressArgs e);

	/// <summary>
	/// Message from ErrSet
	/// </summary>
	public delegate void XlsReportEventHandler(object sender, XlsReportEventArgs e);
}
