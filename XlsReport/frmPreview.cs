/*
 * Hosts a report preview in a resizable window and keeps the toolbar, the status bar and the
 * shared XlsView in step. The constructor only stores the starting page, zoom, page count and
 * window bounds. The Load handler builds the printer menu, creates the PreviewCtrl, adds the
 * status panels and pushes the initial page and zoom. All navigation and zoom input goes through
 * SetPage and SetZoom, which clamp the value, set the button states and forward changes to
 * XlsView. Most handlers then call Invalidate on the preview control, and call SetScrollInfo when
 * the view's size changes, so it repaints with the new state.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XlsReport
{
	/// <summary>
	/// frmPreView の概要の説明です。
	/// </summary>
	public class frmPreView : System.Windows.Forms.Form
	{
		/// <summary>
		/// 使用しないコンポーネントなどを明示します。
		/// </summary>
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnZoom;
		private System.Windows.Forms.Button btnZoom2;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Button btnPrev;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.TextBox textPage;
		private System.Windows.Forms.ComboBox cbxZoom;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.MenuItem menuSetPrinter;
		private System.Windows.Forms.MenuItem menuPrint;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Label labelDummy;

		// privateメンバー変数
		private XlsReport m_XlsReport;			// XlsReport クラス
		/// <summary>
		/// Shared with PreviewCtrl, which is built from this view in Load, so page, zoom, printer
		/// and bounds changes made here are what the control draws.
		/// </summary>
		private XlsView   m_XlsView;				// XlsView  クラス
		/// <summary>
		/// A negative m_sx or m_sy leaves the designer's CenterScreen position, because Load moves
		/// the window only when both are zero or more.
		/// </summary>
		private int			m_sx;						// ウィンドウの位置(コントロール用)
		private int			m_sy;						// ウィンドウの位置(コントロール用)
		private int			m_nWidth;				// ウィンドウの幅(コントロール用)
		private int			m_nHeight;			// ウィンドウの高さ(コントロール用)
		/// <summary>
		/// Zero is used as a "no page shown" marker so that SetPage always refreshes the view and
		/// labels.
		/// </summary>
		private int			m_nPage;				// 現在のページ
		/// <summary>
		/// Positive values are percentages from 20 to 600. The values -1, -2 and -3 are the fit
		/// modes listed first in cbxZoom.
		/// </summary>
		private int			m_nZoom;				// 現在の倍率
		private int			m_nAllPage;			// 全体のページ
		private string	m_strPrinterName;	// プリンタ名
		private bool		m_bInstalled;		// Excelがインストールされていればtrue
		/// <summary>
		/// The printer menu item that carries the check mark. It is set in Load only when an
		/// installed printer matches the view's selected printer.
		/// </summary>
		private MenuItem	m_SelectedItem;		// 選択しているプリンタ
		private StatusBarPanel m_panelPaperSize;
		private StatusBarPanel m_panelSheetName;
		
		PreviewCtrl m_previewCtrl;
		//----------------------------------------------------------------
		//	[function]	コンストラクタ
		//	[argument]	xlsreport ： XlsReport クラス
		//				xlsview   ： XlsView  クラス
		//				nPage     ： 現在ページ
		//				nZoom     ： 現在倍率
		//				nAllPage  ： 	全体ページ
		//				sx        ： ウィンドウの位置
		//				sy        ： (コントロール用)
		//				nWidth    ： ウィンドウの幅
		//				nHeight   ： ウィンドウの高さ(コントロール用)
		//--------------------------------------------------------------------
		public frmPreView( XlsReport xlsreport, XlsView xlsview, int nPage, int nZoom, int nAllPage,
										int sx, int sy, int nWidth, int nHeight )
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			
			m_XlsReport = xlsreport;
			m_XlsView   = xlsview;
			m_nPage = nPage;
			m_nZoom = nZoom;
			m_nAllPage = nAllPage;
			m_strPrinterName = "";
			m_sx = sx;
			m_sy = sy;
			m_nWidth = nWidth;
			m_nHeight = nHeight;
			// Stays true until Load finds that the Excel.Application ProgID is not registered.
			m_bInstalled = true;				// 一応更新では使えることにしておく
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmPreView));
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnZoom = new System.Windows.Forms.Button();
            this.btnZoom2 = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuSetPrinter = new System.Windows.Forms.MenuItem();
            this.menuPrint = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.textPage = new System.Windows.Forms.TextBox();
            this.cbxZoom = new System.Windows.Forms.ComboBox();
            this.labelDummy = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSave.Location = new System.Drawing.Point(2, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(74, 20);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrint.Location = new System.Drawing.Point(78, 4);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(74, 20);
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Text = "印刷(&T)";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnNext
            // 
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnNext.Location = new System.Drawing.Point(232, 4);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(74, 20);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "次ページ(&N)";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrev.Location = new System.Drawing.Point(156, 4);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(74, 20);
            this.btnPrev.TabIndex = 3;
            this.btnPrev.Text = "前ページ(&P)";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClose.Location = new System.Drawing.Point(638, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(74, 20);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "閉じる(&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnZoom
            // 
            this.btnZoom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnZoom.Location = new System.Drawing.Point(388, 4);
            this.btnZoom.Name = "btnZoom";
            this.btnZoom.Size = new System.Drawing.Size(74, 20);
            this.btnZoom.TabIndex = 5;
            this.btnZoom.Text = "拡大(&B)";
            this.btnZoom.Click += new System.EventHandler(this.btnZoom_Click);
            // 
            // btnZoom2
            // 
            this.btnZoom2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnZoom2.Location = new System.Drawing.Point(464, 4);
            this.btnZoom2.Name = "btnZoom2";
            this.btnZoom2.Size = new System.Drawing.Size(74, 20);
            this.btnZoom2.TabIndex = 6;
            this.btnZoom2.Text = "縮小(&M)";
            this.btnZoom2.Click += new System.EventHandler(this.btnZoom2_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 544);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(792, 22);
            this.statusBar.TabIndex = 10;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Excel ファイル (*.xls)|*.xls";
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuSetPrinter,
                                                                                        this.menuPrint,
                                                                                        this.menuItem3});
            // 
            // menuSetPrinter
            // 
            this.menuSetPrinter.Index = 0;
            this.menuSetPrinter.Text = "プリンタの設定(&S)";
            this.menuSetPrinter.Click += new System.EventHandler(this.menuSetPrinter_Click);
            // 
            // menuPrint
            // 
            this.menuPrint.Index = 1;
            this.menuPrint.Text = "印刷(&P)";
            this.menuPrint.Click += new System.EventHandler(this.menuPrint_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // textPage
            // 
            this.textPage.Location = new System.Drawing.Point(308, 4);
            this.textPage.Name = "textPage";
            this.textPage.Size = new System.Drawing.Size(76, 19);
            this.textPage.TabIndex = 4;
            this.textPage.Text = "";
            this.textPage.TextChanged += new System.EventHandler(this.textPage_TextChanged);
            // 
            // cbxZoom
            // 
            this.cbxZoom.Items.AddRange(new object[] {
                                                         "全体の表示",
                                                         "横にあわせる",
                                                         "縦にあわせる",
                                                         "50 %",
                                                         "100 %",
                                                         "200 %",
                                                         "300 %",
                                                         "600 %"});
            this.cbxZoom.Location = new System.Drawing.Point(540, 4);
            this.cbxZoom.Name = "cbxZoom";
            this.cbxZoom.Size = new System.Drawing.Size(94, 20);
            this.cbxZoom.TabIndex = 7;
            this.cbxZoom.TextChanged += new System.EventHandler(this.cbxZoom_TextChanged);
            this.cbxZoom.SelectedIndexChanged += new System.EventHandler(this.cbxZoom_SelectedIndexChanged);
            // 
            // labelDummy
            // 
            this.labelDummy.Location = new System.Drawing.Point(2, 28);
            this.labelDummy.Name = "labelDummy";
            this.labelDummy.Size = new System.Drawing.Size(30, 28);
            this.labelDummy.TabIndex = 9;
            // 
            // frmPreView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.labelDummy,
                                                                          this.cbxZoom,
                                                                          this.textPage,
                                                                          this.statusBar,
                                                                          this.btnZoom2,
                                                                          this.btnZoom,
                                                                          this.btnClose,
                                                                          this.btnPrev,
                                                                          this.btnNext,
                                                                          this.btnPrint,
                                                                          this.btnSave});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(800, 300);
            this.Name = "frmPreView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VB-Report .NET プレビュー";
            this.SizeChanged += new System.EventHandler(this.frmPreView_SizeChanged);
            this.Load += new System.EventHandler(this.frmPreView_Load);
            this.ResumeLayout(false);

        }
		#endregion

		//----------------------------------------------------------------
		//	[function]	btnSave_Click
		//	[purpose]	保存ボタンのクリックイベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The suggested file name comes from the report. The form is disabled during OutFile
			// so that no input is handled while the file is written.
			saveFileDialog.FileName = m_XlsReport.SaveName;
			if( saveFileDialog.ShowDialog(this) == DialogResult.OK )
			{
				Enabled = false;	
				m_XlsReport.OutFile(saveFileDialog.FileName, xlVersion.ver2002);
				Enabled = true;
				// The report's save message is shown only after a save that ended with NO_ERROR,
				// and only if the message is not empty.
				if( m_XlsReport.ErrorNo == xlErrorNo.errNoError && m_XlsReport.SaveMessage.Length != 0 )
				{
					MessageBox.Show(m_XlsReport.SaveMessage, m_XlsReport.ViewCaption);
				}
				m_previewCtrl.Invalidate();
			}
		}

		//----------------------------------------------------------------
		//	[function]	btnPrint_Click
		//	[purpose]	印刷ボタンのクリックイベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// Opens the menu just below the button. It holds the printer setup item, the print
			// item, a separator, and the installed printers that Load adds after them.
			contextMenu.Show(btnPrint, new Point(0, btnPrint.Height));
			m_previewCtrl.Invalidate();
		}

		//----------------------------------------------------------------
		//	[function]	menuSetPrinter_Click
		//	[purpose]	プリンタの設定ボタンのクリックイベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void menuSetPrinter_Click(object sender, System.EventArgs e)
		{
			m_XlsView.SetPrinter2(true, m_strPrinterName);
			m_XlsView.ChangeDevice(true);
			string strPrinterName = m_XlsView.GetSelectedPrinter();
			// The check mark moves only when the view reports a different printer. It goes to the
			// menu item whose text matches that printer name exactly.
			if( m_strPrinterName != strPrinterName )
			{
				if( m_SelectedItem != null )
					m_SelectedItem.Checked = false;
				for( int i = 0; i < contextMenu.MenuItems.Count; i++ )
				{
					if( contextMenu.MenuItems[i].Text == strPrinterName )
					{
						m_SelectedItem = contextMenu.MenuItems[i];
						m_SelectedItem.Checked = true;
						break;
					}
				}
				m_strPrinterName = strPrinterName;
			}
			string strPaperName = m_XlsView.GetPaperName();
			// A new paper name changes the page size, so the scroll ranges are rebuilt only in
			// that case.
			if( strPaperName != m_panelPaperSize.Text )
			{
				m_panelPaperSize.Text = strPaperName;
				m_previewCtrl.SetScrollInfo();
			}
			m_previewCtrl.Invalidate();
		}

		//----------------------------------------------------------------
		//	[function]	menuPrint_Click
		//	[purpose]	印刷ボタンのクリックイベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void menuPrint_Click(object sender, System.EventArgs e)
		{
			frmPrintSet frm = new frmPrintSet( m_XlsReport, m_XlsView, m_strPrinterName, m_bInstalled );
			frm.ShowDialog(this);
			if( frm.DialogResult == DialogResult.OK )
			{
				string strPage = frm.PrintPage;
				// An empty page range prints the page now shown. For example, on page 3 the job is
				// sent with "3".
				if( strPage.Length == 0 )
				{
					// 現在ページを印刷
					strPage = m_nPage.ToString();
				}
				Enabled = false;
				// 印刷実行
				m_XlsReport.OutDoPrint("VB-Report.NET", strPage, frm.Copies);
				Enabled = true;
				// Reads the selected printer back from the view so that m_strPrinterName matches
				// what the view now reports.
				m_strPrinterName = m_XlsView.GetSelectedPrinter();
			}
			frm.Dispose();
		}

		//----------------------------------------------------------------
		//	[function]	btnNext_Click
		//	[purpose]	次ページボタンのクリックイベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// Going past either end is safe because SetPage clamps the page and disables the
			// button at the limit.
			SetPage(m_nPage + 1);
			m_previewCtrl.Invalidate();
		}

		//----------------------------------------------------------------
		//	[function]	btnPrev_Click
		//	[purpose]	前ページボタンのクリックイベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			SetPage(m_nPage - 1);
			m_previewCtrl.Invalidate();
		}

		//----------------------------------------------------------------
		//	[function]	btnZoom_Click
		//	[purpose]	拡大ボタンのクリックイベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void btnZoom_Click(object sender, System.EventArgs e)
		{
			int nZoom = m_XlsView.GetZoom();
			// A negative zoom means a fit mode. It is treated as 100 % here, so one click from
			// "fit width" gives 110 %.
			if( nZoom < 0 )
			{
				nZoom = 100;
			}
			nZoom += 10;
			// SetZoom clamps the value. For example, 600 + 10 = 610 becomes 600, and the enlarge
			// button is disabled.
			SetZoom(nZoom);
			m_previewCtrl.Invalidate();
		}

		//----------------------------------------------------------------
		//	[function]	btnZoom2_Click
		//	[purpose]	縮小ボタンのクリックイベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void btnZoom2_Click(object sender, System.EventArgs e)
		{
			int nZoom = m_XlsView.GetZoom();
			if( nZoom < 0 )
			{
				nZoom = 100;
			}
			// Steps down by 10. For example, 30 − 10 = 20 reaches the 20 % floor, and SetZoom
			// disables this button.
			nZoom -= 10;
			SetZoom(nZoom);
			m_previewCtrl.Invalidate();
		}

		//----------------------------------------------------------------
		//	[function]	btnClose_Click
		//	[purpose]	閉じるボタンのクリックイベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		//----------------------------------------------------------------
		//	[function]	frmPreView_SizeChanged
		//	[purpose]	preViewCtrl のリサイズ
		//	[note]		None
		//--------------------------------------------------------------------
		private void frmPreView_SizeChanged(object sender, System.EventArgs e)
		{
			// SizeChanged also fires when Load sets Size, before the preview control exists. The
			// null check skips that early call.
			if( m_previewCtrl != null )
			{
				Size sizeClient = ClientSize;
				// Uses the same layout formula as Load. The width leaves equal margins on the left
				// and right. The height leaves room for the toolbar row and the status bar.
				Size size = new Size(sizeClient.Width - m_previewCtrl.Location.X * 2,
					sizeClient.Height - btnSave.Location.Y * 2 - btnSave.Size.Height - statusBar.Height);
				m_previewCtrl.Size = size;
				m_XlsView.SetViewBounds(m_previewCtrl.ViewBounds);
				// After the bounds change, the zoom is sent again using GetZoom2, and then the
				// scroll ranges are rebuilt.
				m_XlsView.SetZoom(m_XlsView.GetZoom2());
				m_previewCtrl.SetScrollInfo();
				m_previewCtrl.Invalidate();
			}
		}
		
		//----------------------------------------------------------------
		//	[function]	frmPreView_Load
		//	[purpose]	プレビュー初期表示処理
		//	[note]		None
		//--------------------------------------------------------------------
		private void frmPreView_Load(object sender, System.EventArgs e)
		{
			int nPrinterSize = PrinterSettings.InstalledPrinters.Count;
			for( int i = 0; i < nPrinterSize; i++ )
			{
				string strPrinter = PrinterSettings.InstalledPrinters[i].ToString();
				MenuItem mi = new MenuItem(strPrinter, new EventHandler(SelectPrinter));
				// The printer names are compared without regard to case. The matching item is
				// checked and also becomes m_SelectedItem.
				if( string.Compare(m_XlsView.GetSelectedPrinter(), strPrinter, true) == 0 )
				{
					mi.Checked = true;
					m_SelectedItem = mi;
					m_strPrinterName = strPrinter;
				}
				contextMenu.MenuItems.Add(mi);
			}
			if( m_sx >= 0 && m_sy >= 0 )
			{
				Location = new Point( m_sx, m_sy );
			}
			Size = new Size( m_nWidth, m_nHeight );
			Text = m_XlsReport.ViewCaption;
			MinimizeBox = !m_XlsReport.ViewMinimizeBox;

			// プレビューコントロールを作成
			m_previewCtrl = new PreviewCtrl(m_XlsView);

			// labelDummy only marks where the preview control's top-left corner goes, and it is
			// hidden once the control is added.
			m_previewCtrl.Location = labelDummy.Location;
			m_previewCtrl.TabStop = true;
			m_previewCtrl.TabIndex = btnClose.TabIndex + 1;
			Size sizeClient = ClientSize;
			// With the designer sizes (client 792×566, control at X 2, button at Y 4 with height
			// 20, status bar 22), this gives 792 − 4 = 788 wide and 566 − 8 − 20 − 22 = 516 high.
			Size size = new Size( sizeClient.Width - m_previewCtrl.Location.X * 2,
				sizeClient.Height - btnSave.Location.Y * 2 - btnSave.Size.Height - statusBar.Height);
			m_previewCtrl.Size = size;
			Controls.Add(m_previewCtrl);
			labelDummy.Hide();
			m_XlsView.SetViewBounds(m_previewCtrl.ViewBounds);

			// These panels must exist before SetPage runs below, because SetPage writes the sheet
			// name and paper name into them.
			m_panelPaperSize = new StatusBarPanel();
			m_panelSheetName = new StatusBarPanel();
			m_panelPaperSize.BorderStyle = StatusBarPanelBorderStyle.Raised;
			m_panelPaperSize.AutoSize = StatusBarPanelAutoSize.Contents;
			m_panelSheetName.BorderStyle = StatusBarPanelBorderStyle.Raised;
			m_panelSheetName.Text = m_XlsView.GetSheetName();
			m_panelSheetName.AutoSize = StatusBarPanelAutoSize.Contents;
			statusBar.ShowPanels = true;
			statusBar.Panels.Add(m_panelPaperSize);
			statusBar.Panels.Add(m_panelSheetName);
			// ページ設定
			int nPage = m_nPage;
			// The constructor already stored the starting page. Resetting m_nPage to zero makes
			// SetPage treat that page as new, so it sets the view and fills in the page text and
			// the panels.
			m_nPage = 0;
			SetPage(nPage);
			// ズーム設定
			SetZoom(m_nZoom);
			// SetZoom(m_nZoom) sees no change, because m_nZoom already holds this value. It only
			// sets the buttons and the combo box, so the zoom is sent to the view directly here.
			m_XlsView.SetZoom(m_nZoom);
			m_previewCtrl.SetScrollInfo();
			btnSave.Enabled  = m_XlsReport.ViewSaveEnable;
			btnPrint.Enabled = m_XlsReport.ViewPrintEnable;
			Point pt = btnSave.Location;
			// nGap is the horizontal gap between the save and print buttons:
			// 78 − (2 + 74) = 2 pixels. The visible controls are placed again from left to right
			// with this gap, so hidden buttons leave no holes.
			int nGap = (btnPrint.Location.X - (btnSave.Location.X + btnSave.Size.Width));
			if( m_XlsReport.ViewSaveButtonHide == true )
			{
				btnSave.Hide();
			}
			else
			{
				btnSave.Location = pt;
				pt.X += btnSave.Width + nGap;
			}
			if( m_XlsReport.ViewPrintButtonHide == true )
			{
				btnPrint.Hide();
			}
			else
			{
				btnPrint.Location = pt;
				pt.X += btnPrint.Width + nGap;
			}
			if( m_XlsReport.ViewPrevButtonHide == true )
			{
				btnPrev.Hide();
			}
			else
			{
				btnPrev.Location = pt;
				pt.X += btnPrev.Width + nGap;
			}
			if( m_XlsReport.ViewNextButtonHide == true )
			{
				btnNext.Hide();
			}
			else
			{
				btnNext.Location = pt;
				pt.X += btnNext.Width + nGap;
			}
			// The page box and the zoom combo box are always shown and take the next free
			// position.
			textPage.Location = pt;
			pt.X += textPage.Width + nGap;
			if( m_XlsReport.ViewZoomButtonHide == true )
			{
				btnZoom.Hide();
				btnZoom2.Hide();
			}
			else
			{
				btnZoom.Location = pt;
				pt.X += btnZoom.Width + nGap;
				btnZoom2.Location = pt;
				pt.X += btnZoom2.Width + nGap;
			}
			cbxZoom.Location = pt;
			pt.X += cbxZoom.Width + nGap;
			if( m_XlsReport.ViewCloseButtonHide == true )
			{
				btnClose.Hide();
			}
			else
			{
				btnClose.Location = pt;
			}
			// インストール確認
			XlsObject xlsExcel = new XlsObject();
			bool bExcel = xlsExcel.StartExcel();
			xlsExcel.ReleaseExcel();
			// StartExcel fails when Excel (or its stand-in) is not found. Saving is then
			// disabled, and m_bInstalled = false is later passed to frmPrintSet.
			if( bExcel == false )
			{
				// 未インストール。　アセンブリで
				m_bInstalled = false;
				btnSave.Enabled = false;
			}
			Cursor.Current = Cursors.Default;
			Invalidate();
			btnSave.Invalidate();
			btnPrint.Invalidate();
			btnNext.Invalidate();
			btnPrev.Invalidate();
			// Fit modes are the negative codes -1, -2 and -3. SetZoom maps them back to combo
			// indexes 0, 1 and 2.
			btnZoom.Invalidate();
			btnZoom2.Invalidate();
			btnClose.Invalidate();
			Activate();
		}

		//----------------------------------------------------------------
		//	[function]	cbxZoom_SelectedIndexChanged
		//	[purpose]	倍率選択時イベント関数
		//	[note]		None
		//--------------------------------------------------------------------
		private void cbxZoom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nIndex = cbxZoom.SelectedIndex;
			switch( nIndex )
			{
			case 0:
				SetZoom((int)xlViewZoom.xzPageFit);	// 全体表示
				break;
			case 1:
				SetZoom((int)xlViewZoom.xzWidthFit);	// 横にあわせる
				break;
			case 2:
				SetZoom((int)xlViewZoom.xzHeightFit);	// 縦にあわせる
				break;
			case 3:
				SetZoom(50);	// 50%
				break;
			case 4:
				SetZoom(100);	// 100%
				break;
			case 5:
				SetZoom(200);	// 200%
				break;
			case 6:
				SetZoom(300);	// 300%
				break;
			case 7:
				SetZoom(600);	// 600%
				break;
			default:
				SetZoom(100);	// 100%
				break;
			}
			// Setting SelectedIndex inside SetZoom selects the same index again, so this handler
			// runs once per user choice.
			m_previewCtrl.SetScrollInfo();
			m_previewCtrl.Invalidate();
		}

		//----------------------------------------------------------------
		//	[function]	cbxZoom_TextChanged
		//	[purpose]	倍率設定の入力イベント
		//	[note]		None
		//--------------------------------------------------------------------
		private void cbxZoom_TextChanged(object sender, System.EventArgs e)
		{
			if( cbxZoom.Text.Length == 0 )
			{
				return;
			}
			// Accepts input such as "150 %" or "150". The percent sign and trailing white space
			// are removed before the number is parsed. Text that is not a number is ignored.
			string strInput = cbxZoom.Text.TrimEnd('%');
			strInput = strInput.TrimEnd(null);
			int nZoom = 100;
			try
			{
				nZoom = Convert.ToInt32(strInput);
			}
			catch( Exception )
			{
				return;
			}
			// Values outside 20–600 are ignored rather than clamped, so partial input such as "1"
			// on the way to "150" does not change the zoom.
			if( nZoom >= 20 && nZoom <= 600 )
			{
				// SetZoom writes "N %" back into the combo box and may raise this handler again.
				// On that second call m_nZoom already equals the value, so nothing is sent to the
				// view.
				SetZoom(nZoom);
				// Puts the caret right after the digits. A zoom below 100 has two digits (for
				// example "50 %"), so the caret goes at position 2. Other zooms have three digits
				// ("150 %"), so it goes at position 3.
				cbxZoom.Select(nZoom < 100 ? 2 : 3, 0);
				m_previewCtrl.SetScrollInfo();
				m_previewCtrl.Invalidate();
			}
		}

		//----------------------------------------------------------------
		//	[function]	textPage_TextChanged
		//	[purpose]	ページ指定のエディットコントロール
		//	[note]		None
		//--------------------------------------------------------------------
		private void textPage_TextChanged(object sender, System.EventArgs e)
		{
			if( textPage.Text.Length == 0 )
			{
				return;
			}
			// Only text in SetPage's "page/total" form is used. For example, "3/10" selects page
			// 3. Text without a slash, or with a number before it outside 1..m_nAllPage, is
			// ignored.
			int nPos = textPage.Text.IndexOf('/');
			if( nPos < 0 )
			{
				return;
			}
			string strInput = textPage.Text.Substring(0, nPos);
			int nPage = 1;
			try
			{
				nPage = Convert.ToInt32(strInput);
			}
			catch( Exception )	
			{
				return;
			}

			if( nPage >= 1 && nPage <= m_nAllPage )
			{
				// SetPage rewrites textPage and raises this handler again. The second call finds
				// the same page, so SetPage does nothing.
				SetPage(nPage);
				m_previewCtrl.Invalidate();
			}
		}

		//----------------------------------------------------------------
		//	[function]	SetPage
		//	[purpose]	プレビューで表示しているページ設定
		//	[argument]	nPage : 設定ページ
		//	[return]	None
		//	[note]		None
		//--------------------------------------------------------------------
		private void	SetPage( int nPage )
		{
			// The lower clamp is checked first and the upper clamp second. For example, with 5
			// pages a request for 6 becomes 5, and the next button is disabled.
			if( nPage <= 1 )
			{
				btnPrev.Enabled = false;
				nPage = 1;
			}
			else
			{
				btnPrev.Enabled = true;
			}

			if( nPage >= m_nAllPage )
			{
				btnNext.Enabled = false;
				nPage = m_nAllPage;
			}
			else
			{
				btnNext.Enabled = true;
			}
			
			// The view, page text and panels change only when the page differs from the current
			// page. That is why callers reset m_nPage to zero to force a refresh.
			if( nPage != m_nPage )
			{	// ページが違ったら、設定処理

				m_XlsView.SetPage( nPage );

				m_nPage = nPage;
				m_panelSheetName.Text = m_XlsView.GetSheetName();

				textPage.Text = string.Format( "{0}/{1}", m_nPage, m_nAllPage );
				m_panelPaperSize.Text = m_XlsView.GetPaperName();
			}		
		}

		//----------------------------------------------------------------
		//	[function]	SetZoom
		//	[purpose]	寸法の拡大、縮小の制御を行なう
		//	[argument]	nZoom	: 設定倍率
		//	[return]	None
		//	[note]		None
		//--------------------------------------------------------------------
		private void	SetZoom( int nZoom )
		{
			// Only positive zooms are clamped to 20–600 and change the button states. Fit codes go
			// through unchanged.
			if( nZoom > 0 )
			{	// ズームサイズが正だったら、ボタンの制御を行なう
				
				if( nZoom <= 20 )	// 小さいとき、押せないようにする
				{
					btnZoom2.Enabled = false;
					nZoom = 20;		// 最小値20%
				}
				else
				{
					btnZoom2.Enabled = true;
				}

				if( nZoom >= 600 )	// 大きいとき、押せないようにする
				{
					btnZoom.Enabled = false;
					nZoom = 600;		// 最大値600%
				}
				else
				{
					btnZoom.Enabled = true;
				}
			}

			if( m_nZoom != nZoom )
			{
			
				m_XlsView.SetZoom( nZoom );					// ズームサイズの設定

				m_nZoom = nZoom;									// 値を保存

			}
			if( m_nZoom < 0 )
			{
				// Maps a fit code to its combo index: -1 gives index 0, -2 gives index 1, and -3
				// gives index 2.
				cbxZoom.SelectedIndex = -m_nZoom - 1;
			}
			else
			{
				cbxZoom.Text = string.Format("{0} %", nZoom);
			}
		}

		//----------------------------------------------------------------
		//	[function]	SelectPrinter
		//	[purpose]	プリンタ選択
		//	[note]		None
		//--------------------------------------------------------------------
		private void SelectPrinter(object sender, System.EventArgs e)
		{
			// The sender is one of the printer items that Load adds to the context menu. The check
			// mark moves from the old item (if one is checked) to this one.
			if( m_SelectedItem != null )
				m_SelectedItem.Checked = false;
			m_SelectedItem = (MenuItem)sender;
			m_SelectedItem.Checked = true;
			m_strPrinterName = m_SelectedItem.Text;
			Cursor.Current = Cursors.WaitCursor;
			m_XlsView.SetPrinter2(false, m_strPrinterName);
			// m_XlsView.ChangePrinterで実行すると切替に時間がかかる
			m_XlsView.ChangeDevice(true);						
			// Excel<-->アセンブリの印刷枚数、ページ設定の合わせの為、
			// ページを0の状態で、現在（１）ページの設定
			m_nPage = 0;
			// The page count is read again after the device change. Then SetPage, with m_nPage at
			// zero, sets the current page and rewrites the "page/total" text with the new total.
			int nPage = m_XlsView.GetPage();
			m_nAllPage = m_XlsView.GetAllPage();
			SetPage(nPage);
			m_previewCtrl.Invalidate();
			// The scroll ranges are rebuilt because the page and paper may have changed with the
			// printer.
			m_previewCtrl.SetScrollInfo();
			Cursor.Current = Cursors.Default;
		}
	}
}
