/*
 * Opens a small window over a hidden XlsReport control, builds a report from template.xls beside
 * the program when the window is created, and offers buttons to preview, print or save it as .xls.
 * The report is built in a fixed order: start the file, begin a page, fill a heading block, fill
 * one detail block per item, then end the page. After building, and after each button's action,
 * any error the control reports is shown in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using XlsReport;

namespace ReportSample
{
	// XlsReportコントロールを使う小さなサンプル
	public class MainForm : Form
	{
		private XlsReport.XlsReport m_Report = new XlsReport.XlsReport();

		public MainForm()
		{
			Text = "XlsReport sample";
			ClientSize = new System.Drawing.Size(360, 60);
			m_Report.CtrlMode = xlCtrlMode.cmHide;		// プレビューは別ウィンドウ
			Controls.Add(m_Report);
			AddButton("Preview", 10, delegate { m_Report.Out.PreView(); });
			AddButton("Print", 125, delegate { m_Report.Out.DoPrint(); });
			AddButton("Save", 240, delegate
			{
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Filter = "Excel (*.xls)|*.xls";
				if (dlg.ShowDialog(this) == DialogResult.OK)
					m_Report.Out.File(dlg.FileName);
			});
			MakeReport();
		}

		private void AddButton(string strText, int x, EventHandler onClick)
		{
			Button btn = new Button();
			btn.Text = strText;
			btn.SetBounds(x, 15, 105, 30);
			btn.Click += onClick;
			// Added after the action handler, so the error check runs once that action has
			// returned.
			btn.Click += delegate { ShowError(); };
			Controls.Add(btn);
		}

		// 帳票作成
		private void MakeReport()
		{
			string[] items = { "Apples", "Oranges", "Pears", "Plums" };
			m_Report.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "template.xls");
			m_Report.Start.File();
			m_Report.Page.Begin("Report", "1");
			m_Report.Page.Start(1, 3);					// 見出し
			m_Report.Cell("A1").Value = "Sales report " + DateTime.Today.ToString("yyyy-MM-dd");
			m_Report.Page.Next(false);
			for (int i = 0; i < items.Length; i++)		// 明細行
			{
				m_Report.Page.Start(4, 1);
				m_Report.Cell("A4").Value = items[i];
				m_Report.Cell("B4").Value = (i + 1) * 12;
				m_Report.Cell("C4").Value = (i + 1) * 1250;
				if (i % 2 == 1)
					m_Report.Cell("A4").Attr.FontColor = xlColor.xcBlue;
				m_Report.Page.Next(false);
			}
			m_Report.Page.End();
			ShowError();
		}

		private void ShowError()
		{
			if (m_Report.ErrorNo != xlErrorNo.errNoError)
				MessageBox.Show(this, m_Report.ErrorMessage, Text);
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
