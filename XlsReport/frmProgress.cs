/*
 * Shows a progress bar and a "current/max" page label, and keeps a cancel flag that printing code
 * can poll through GetState. The flag is set either by the cancel button or by SetState(true), and
 * both of these close the form. SetState(false) clears the flag without closing the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XlsReport
{
	/// <summary>
	/// プログレス画面。
	/// </summary>
	public class frmProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ProgressBar progressStatus;
		private System.Windows.Forms.Label lblPage;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool m_bCancel;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public frmProgress()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_bCancel=false;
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
		{  this.btnCancel = new System.Windows.Forms.Button();
			this.progressStatus = new System.Windows.Forms.ProgressBar();
			this.lblPage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(102, 70);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// progressStatus
			// 
			this.progressStatus.Location = new System.Drawing.Point(18, 18);
			this.progressStatus.Name = "progressStatus";
			this.progressStatus.Size = new System.Drawing.Size(254, 23);
			this.progressStatus.TabIndex = 1;
			// 
			// lblPage
			// 
			this.lblPage.Location = new System.Drawing.Point(18, 50);
			this.lblPage.Name = "lblPage";
			this.lblPage.Size = new System.Drawing.Size(254, 14);
			this.lblPage.TabIndex = 2;
			this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(292, 100);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblPage,
																		  this.progressStatus,
																		  this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmProgress";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 状態の設定。
		/// </summary>
		/// <param name="bState">状態を指定</param>
		public void SetState(bool bState)
		{
			m_bCancel=bState;
			if(m_bCancel)
			{
				this.Close();
			}
		}

		/// <summary>
		/// 状態の取得。
		/// </summary>
		public bool GetState()
		{
			return m_bCancel;
		}

		/// <summary>
		/// プログレスの表示。
		/// </summary>
		/// <param name="nMaxPage">最大ページ数。</param>
		/// <param name="nNowPage">現在のページ数。</param>
		public void SetPage(int nMaxPage,int nNowPage)
		{
			progressStatus.Maximum=nMaxPage;
			// ProgressBar throws if Value lies outside Minimum..Maximum. Setting Maximum first
			// lets any page up to the new maximum be accepted; for example, SetPage(10,3) shows
			// the bar at 3 of 10 and the text "3/10".
			progressStatus.Value=nNowPage;
			lblPage.Text=string.Format("{0}/{1}",nNowPage,nMaxPage);
		}

		/// <summary>
		/// キャンセルボタンのクリック。
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			m_bCancel=true;
			this.Close();
		}
	}
}
