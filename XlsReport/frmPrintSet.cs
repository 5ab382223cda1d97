/*
 * Collects print choices in a modal dialog and writes them into the report and viewer objects
 * passed to the constructor. On load, the controls take their values from the report's print type
 * and Excel mode and from the viewer's copy count. The print button parses the copy count, sends
 * the copies and Excel mode back to those objects, turns the page choice into a string and closes
 * the dialog with OK. The caller then reads PrintPage and Copies. The printer button sends the
 * copies first, and it refreshes the copies and printer label only when the viewer's printer
 * selection returns true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XlsReport
{
	/// <summary>
	/// Print Set 画面。
	/// </summary>
	public class frmPrintSet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupPage;
		private System.Windows.Forms.RadioButton radioAllPage;
		private System.Windows.Forms.TextBox textPage;
		private System.Windows.Forms.Label labelPage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textCopies;
		private System.Windows.Forms.Label labelCopies;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buttonSetPrinter;
		private System.Windows.Forms.Label labelPrinter;
		private System.Windows.Forms.CheckBox checkExcel;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.Button buttonCancel;

		private System.Windows.Forms.RadioButton radioNowPage;
		private System.Windows.Forms.RadioButton radioSetPage;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private XlsReport m_XlsReport;
		private XlsView m_XlsView;
		private string m_strPrinterName;
		private short m_shCopies;
		/// <summary>
		/// Page selection as a string: "1-999999" means all pages, an empty string means the
		/// displayed page, and any other value is the user's text as typed, such as "1, 3-6".
		/// </summary>
		private string m_strPage;
		private bool m_bInstalled;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="xlsreport">XlsReport。</param>
		/// <param name="xlsview">Viewer クラス。</param>
		/// <param name="strPrinterName">プリンター名。</param>
		/// <param name="bInstalled">Excelインストールチェック。</param>
		public frmPrintSet(XlsReport xlsreport, XlsView xlsview,string strPrinterName,bool bInstalled)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_XlsReport=xlsreport;
			m_XlsView=xlsview;
			m_strPrinterName=strPrinterName;
			m_shCopies=1;
			m_strPage="1-999999";
			m_bInstalled=bInstalled;
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupPage = new System.Windows.Forms.GroupBox();
			this.labelPage = new System.Windows.Forms.Label();
			this.textPage = new System.Windows.Forms.TextBox();
			this.radioSetPage = new System.Windows.Forms.RadioButton();
			this.radioNowPage = new System.Windows.Forms.RadioButton();
			this.radioAllPage = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textCopies = new System.Windows.Forms.TextBox();
			this.labelCopies = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonSetPrinter = new System.Windows.Forms.Button();
			this.labelPrinter = new System.Windows.Forms.Label();
			this.checkExcel = new System.Windows.Forms.CheckBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupPage.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupPage
			// 
			this.groupPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.labelPage,
																					this.textPage,
																					this.radioSetPage,
																					this.radioNowPage,
																					this.radioAllPage});
			this.groupPage.Location = new System.Drawing.Point(8, 8);
			this.groupPage.Name = "groupPage";
			this.groupPage.Size = new System.Drawing.Size(438, 98);
			this.groupPage.TabIndex = 0;
			this.groupPage.TabStop = false;
			this.groupPage.Text = "ページの指定";
			// 
			// labelPage
			// 
			this.labelPage.Location = new System.Drawing.Point(236, 70);
			this.labelPage.Name = "labelPage";
			this.labelPage.Size = new System.Drawing.Size(190, 14);
			this.labelPage.TabIndex = 4;
			this.labelPage.Text = "(例 1, 3-6 のように指定して下さい)";
			// 
			// textPage
			// 
			this.textPage.Location = new System.Drawing.Point(162, 68);
			this.textPage.Name = "textPage";
			this.textPage.Size = new System.Drawing.Size(68, 19);
			this.textPage.TabIndex = 3;
			this.textPage.Text = "1";
			// 
			// radioSetPage
			// 
			this.radioSetPage.Location = new System.Drawing.Point(14, 70);
			this.radioSetPage.Name = "radioSetPage";
			this.radioSetPage.Size = new System.Drawing.Size(146, 16);
			this.radioSetPage.TabIndex = 2;
			this.radioSetPage.Text = "ページを選択する";
			this.radioSetPage.CheckedChanged += new System.EventHandler(this.radioSetPage_CheckedChanged);
			// 
			// radioNowPage
			// 
			this.radioNowPage.Location = new System.Drawing.Point(14, 46);
			this.radioNowPage.Name = "radioNowPage";
			this.radioNowPage.Size = new System.Drawing.Size(146, 16);
			this.radioNowPage.TabIndex = 1;
			this.radioNowPage.Text = "表示しているページ";
			// 
			// radioAllPage
			// 
			this.radioAllPage.Location = new System.Drawing.Point(14, 22);
			this.radioAllPage.Name = "radioAllPage";
			this.radioAllPage.Size = new System.Drawing.Size(146, 16);
			this.radioAllPage.TabIndex = 0;
			this.radioAllPage.Text = "全てのページ";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.textCopies,
																					this.labelCopies});
			this.groupBox1.Location = new System.Drawing.Point(8, 114);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(160, 70);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "部数の指定";
			// 
			// textCopies
			// 
			this.textCopies.Location = new System.Drawing.Point(12, 30);
			this.textCopies.Name = "textCopies";
			this.textCopies.Size = new System.Drawing.Size(58, 19);
			this.textCopies.TabIndex = 0;
			this.textCopies.Text = "1";
			// 
			// labelCopies
			// 
			this.labelCopies.Location = new System.Drawing.Point(72, 34);
			this.labelCopies.Name = "labelCopies";
			this.labelCopies.Size = new System.Drawing.Size(70, 14);
			this.labelCopies.TabIndex = 2;
			this.labelCopies.Text = "部 印刷する";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.buttonSetPrinter,
																					this.labelPrinter});
			this.groupBox2.Location = new System.Drawing.Point(176, 114);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(268, 70);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "プリンタの設定";
			// 
			// buttonSetPrinter
			// 
			this.buttonSetPrinter.Location = new System.Drawing.Point(178, 40);
			this.buttonSetPrinter.Name = "buttonSetPrinter";
			this.buttonSetPrinter.Size = new System.Drawing.Size(80, 23);
			this.buttonSetPrinter.TabIndex = 3;
			this.buttonSetPrinter.Text = "設定(&S)";
			this.buttonSetPrinter.Click += new System.EventHandler(this.buttonSetPrinter_Click);
			// 
			// labelPrinter
			// 
			this.labelPrinter.Location = new System.Drawing.Point(10, 22);
			this.labelPrinter.Name = "labelPrinter";
			this.labelPrinter.Size = new System.Drawing.Size(250, 14);
			this.labelPrinter.TabIndex = 3;
			// 
			// checkExcel
			// 
			this.checkExcel.Location = new System.Drawing.Point(10, 192);
			this.checkExcel.Name = "checkExcel";
			this.checkExcel.Size = new System.Drawing.Size(168, 16);
			this.checkExcel.TabIndex = 3;
			this.checkExcel.Text = "Excel を使用して印刷する。";
			// 
			// buttonPrint
			// 
			this.buttonPrint.Location = new System.Drawing.Point(280, 192);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(80, 23);
			this.buttonPrint.TabIndex = 4;
			this.buttonPrint.Text = "印刷(&P)";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(364, 192);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "キャンセル(&C)";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// frmPrintSet
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(456, 222);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonPrint,
																		  this.checkExcel,
																		  this.groupBox2,
																		  this.groupBox1,
																		  this.groupPage});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmPrintSet";
			this.Text = "印刷の指定";
			this.Load += new System.EventHandler(this.frmPrintSet_Load);
			this.groupPage.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// ページの指定を返します。
		/// </summary>
		public string PrintPage
		{
			get{ return (string)m_strPage.Clone();}
		}

		/// <summary>
		/// 部数を返します。
		/// </summary>
		public int Copies
		{
			get{ return m_shCopies;}
		}

		/// <summary>
		/// [印刷]ボタン。
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			m_shCopies=1;
			try
			{
				// Convert.ToInt16 throws on empty, non-numeric or out-of-range text such as
				// "40000". The catch then leaves the dialog open with the copies text selected,
				// and m_shCopies stays at 1.
				m_shCopies=Convert.ToInt16(textCopies.Text);
			}
			catch
			{
				textCopies.Focus();
				textCopies.SelectAll();
				return;
			}
			m_XlsView.Copies=m_shCopies;
			m_XlsReport.ExcelMode=checkExcel.Checked; 
			if(radioAllPage.Checked)
			{
				m_strPage="1-999999";
			}
			else if(radioNowPage.Checked)
			{
				// The empty string is how the current-page choice is passed to the caller through
				// PrintPage.
				m_strPage="";
			}
			else
			{
				// The range text is passed on without being checked here.
				m_strPage=textPage.Text;
			}
			// Setting DialogResult on a dialog shown with ShowDialog closes it and returns OK to
			// the caller.
			DialogResult=DialogResult.OK;
		}

		/// <summary>
		/// [キャンセル]ボタン。
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
		}

		/// <summary>
		/// [設定]ボタン。
		/// </summary>
		private void buttonSetPrinter_Click(object sender, System.EventArgs e)
		{
			m_shCopies=1;
			try
			{
				m_shCopies=Convert.ToInt16(textCopies.Text);
			}
			catch
			{
				return;
			}
			m_XlsView.Copies=m_shCopies;
			// The viewer receives the copy count from the line above before its printer selection
			// runs. On true, the copy box is reloaded with the viewer's count, which may have
			// changed in that selection.
			if(m_XlsView.SetPrinter2(true,m_strPrinterName))
			{
				textCopies.Text=m_XlsView.Copies.ToString();
				m_strPrinterName=m_XlsView.GetSelectedPrinter();
				labelPrinter.Text=m_strPrinterName;	
			}

		}

		/// <summary>
		/// 最初のロード時。
		/// </summary>
		private void frmPrintSet_Load(object sender, System.EventArgs e)
		{
			labelPrinter.Text=m_strPrinterName;
			checkExcel.Checked=m_XlsReport.ExcelMode;
			// The page box starts disabled and is enabled only for the prnSet case below. After
			// that, radioSetPage_CheckedChanged keeps it in step with the radio button.
			textPage.Enabled=false;
			textCopies.Text=m_XlsView.Copies.ToString();
			switch(m_XlsReport.PrintType)
			{
				case xlPrintType.prnAll:
					radioAllPage.Checked=true;
					break;
				case xlPrintType.prnNow:
					radioNowPage.Checked=true;
					break;
				case xlPrintType.prnSet:
					radioSetPage.Checked=true;
					textPage.Enabled=true;
					break;
			}
			if(!m_bInstalled)
			{
				// Only the checkbox is hidden. Its Checked value was already loaded from
				// ExcelMode, and the print button still writes it back.
				checkExcel.Hide();
			}
		}

		/// <summary>
		/// ページを選択するが選択された時
		/// </summary>
		private void radioSetPage_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioSetPage.Checked)
			{
				textPage.Enabled=true;
			}
			else
			{
				textPage.Enabled=false;
			}
		}
	}
}
