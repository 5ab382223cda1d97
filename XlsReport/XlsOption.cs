/*
 * Exposes the report's preview-window, save and printer options as a thin facade over one
 * XlsReport. Every getter and setter forwards straight to the member of the same name on that
 * report. This class therefore holds no state of its own, and any other object sharing the same
 * XlsReport sees the same values.
 */
using System.Windows.Forms;

namespace XlsReport
{
	/// <summary>
	/// XlsOption の概要の説明です。
	/// </summary>
	public class XlsOption
	{
		private XlsReport	m_XlsReport;
		/// <summary>
		/// The report is kept as given and used by every member; if it is null, the first property
		/// access throws a NullReferenceException.
		/// </summary>
		public XlsOption(XlsReport report)
		{
			m_XlsReport = report;
		}


		#region Function And Property

		//変数
		// Preview表示時の実寸表示モード設定メソッド
		public bool ExcelMode
		{
			get {return m_XlsReport.ExcelMode;}
			set {m_XlsReport.ExcelMode = value;}
		}
		//Preview表示時の２倍表示モードの可否を設定するメソッド
		public bool DoubleMode
		{
			get {return m_XlsReport.DoubleMode;}
			set {m_XlsReport.DoubleMode = value;}
		}
		//プレビュー画面のキャプションを変更するメソッド
		public string ViewCaption
		{
			get {return m_XlsReport.ViewCaption;}
			set {m_XlsReport.ViewCaption = value;}
		}
		//プレビュー画面の初期表示倍率を設定するメソッド
		public xlViewZoom ViewZoom
		{
			get {return m_XlsReport.ViewZoom;}
			set {m_XlsReport.ViewZoom = value;}
		}
		// Preview画面の初期ページを設定するメソッド
		public int ViewPage
		{
			get {return m_XlsReport.ViewPage;}
			set {m_XlsReport.ViewPage = value;}
		}
		/// <summary>
		/// The xlScaleMode value is passed through unchanged, with no range check here.
		/// </summary>
		public xlScaleMode CanvasScale
		{
			get {return m_XlsReport.CanvasScale;}
			set {m_XlsReport.CanvasScale = value;}
		}
		//Ｘｌｓフォーマットタイトルのプリント部分をプレビューに
		//印刷するか否かを表す論理値を設定するメソッド
		public bool DspInvalidArea
		{
			get {return m_XlsReport.DspInvalidArea;}
			set {m_XlsReport.DspInvalidArea = value;}
		}
		/// <summary>
		/// Like the other flags, this is read and written directly on the report, not copied into
		/// this object.
		/// </summary>
		public bool DspMarginArea
		{
			get {return m_XlsReport.DspMarginArea;}
			set {m_XlsReport.DspMarginArea = value;}
		}
		public bool ProgressDialog
		{
			get {return m_XlsReport.ProgressDialog;}
			set {m_XlsReport.ProgressDialog = value;}
		}
		// プリンターの設定を行うメソッド
		public bool SetPrinter(bool bDialogMode, string strPrinterName)
		{
			// bDialogMode and strPrinterName are passed through as given, and the report's own
			// result is returned unchanged.
			return m_XlsReport.SetPrinter(bDialogMode, strPrinterName);
		}
		// Preview画面での縮小表示の有無を設定するメソッド
		public bool OverFit
		{
			get {return m_XlsReport.OverFit;}
			set {m_XlsReport.OverFit = value;}
		}
		// ＰＲＥＶＩＥＷ画面の保存ボタンの動作を変更するメソッド
		public bool ViewSaveEnable
		{
			get {return m_XlsReport.ViewSaveEnable;}
			set {m_XlsReport.ViewSaveEnable = value;}
		}
		// ＰＲＥＶＩＥＷ画面の印刷ボタンの動作を変更するメソッド
		public bool ViewPrintEnable
		{
			get {return m_XlsReport.ViewPrintEnable;}
			set {m_XlsReport.ViewPrintEnable = value;}
		}
		// ＰＲＥＶＩＥＷ画面の出力時のファイル名をよういするメソッド
		public string SaveName
		{
			get {return m_XlsReport.SaveName;}
			set {m_XlsReport.SaveName = value;}
		}
		// ＰＲＥＶＩＥＷ画面の出力時のＥｘｃｅｌのバージョンを
		// 指定するメソッド
		public xlVersion SaveVersion
		{
			get {return m_XlsReport.SaveVersion;}
			set {m_XlsReport.SaveVersion = value;}
		}
		public xlPrintType PrintType
		{
			get {return m_XlsReport.PrintType;}
			set {m_XlsReport.PrintType = value;}
		}
		public bool ViewMinimizeBox
		{
			get {return m_XlsReport.ViewMinimizeBox;}
			set {m_XlsReport.ViewMinimizeBox = value;}
		}
		/// <summary>
		/// Write-only: there is no getter, so a value set here cannot be read back through this
		/// class.
		/// </summary>
		public string KeyWord
		{
			set{	m_XlsReport.KeyWord = value;}
		}
		/// <summary>
		/// Each of the six ...ButtonHide flags below forwards one boolean to the report, with no
		/// cross-checking between them.
		/// </summary>
		public bool ViewSaveButtonHide
		{
			get { return m_XlsReport.ViewSaveButtonHide;}
			set {m_XlsReport.ViewSaveButtonHide = value;}
		}
		public bool ViewPrintButtonHide
		{
			get { return m_XlsReport.ViewPrintButtonHide;}
			set {m_XlsReport.ViewPrintButtonHide = value;}
		}
		public bool ViewPrevButtonHide
		{
			get { return m_XlsReport.ViewPrevButtonHide;}
			set {m_XlsReport.ViewPrevButtonHide = value;}
		}
		public bool ViewNextButtonHide
		{
			get { return m_XlsReport.ViewNextButtonHide;}
			set {m_XlsReport.ViewNextButtonHide = value;}
		}
		public bool ViewZoomButtonHide
		{
			get { return m_XlsReport.ViewZoomButtonHide;}
			set {m_XlsReport.ViewZoomButtonHide = value;}
		}
		public bool ViewCloseButtonHide
		{
			get { return m_XlsReport.ViewCloseButtonHide;}
			set {m_XlsReport.ViewCloseButtonHide = value;}
		}
		/// <summary>
		/// DefaultSheet, DefaultCell and SaveMessage are write-only, like KeyWord, so a caller that
		/// needs these values later must keep its own copy.
		/// </summary>
		public int DefaultSheet
		{
			set{m_XlsReport.DefaultSheet = value;}
		}
		public string DefaultCell
		{
			set{m_XlsReport.DefaultCell = value;}
		}
		public string SaveMessage
		{
			set{m_XlsReport.SaveMessage = value;}
		}
		#endregion
	}
}
