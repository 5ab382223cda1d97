/*
 * Hosts the print preview: a user-painted, double-buffered control with docked scroll bars that
 * hands its painting to XlsView.Draw, shifted by the scroll positions. SetScrollInfo sizes both
 * bars against XlsView.GetPaperSize; no member of this class calls it, so the owner must call it
 * again whenever the control or the paper changes size. The Scroll handlers and the wheel handler
 * only request repaints, and OnPaint reads each bar's Value back as the drawing offset. m_bVScroll
 * and m_bHScroll record which bars SetScrollInfo left visible, and they steer the wheel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace XlsReport 
{
    /// <summary>  
    ///  미리보기의 ctrl을 담당하는 클래스 입니다.
    /// </summary> 

    #region class PreviewCtrl

     internal class PreviewCtrl : System.Windows.Forms.UserControl
     {
        public PreviewCtrl(XlsView xlsview)
        {
            // 이 호출은 Windows Forms 디자이너에 필요합니다.
            InitializeComponent();

            // UserPaint with AllPaintingInWmPaint sends all drawing through OnPaint without a
            // separate background erase, and DoubleBuffer draws off-screen, which avoids flicker
            // while scrolling.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true); 

            m_XlsView = xlsview;
            m_bVScroll = m_bHScroll = false;
        }

        #region Member변수

        // 스크롤 바 ctrl
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.HScrollBar hScrollBar;

        // component초기화
        private System.ComponentModel.Container components = null;

        // DocView변수 
        private XlsView m_XlsView;

        // 스크롤 바가 있는 지를 판별하는 변수.
        private bool m_bVScroll;
        private bool m_bHScroll;

        #endregion

        #region method

        /// <summary> 자신의 스크롤 바 정보를 셋팅함 </summary>
        public void SetScrollInfo()
        {
            // The paper extent decides whether each bar is shown, and it becomes each bar's
            // Maximum.
            Size size = m_XlsView.GetPaperSize();

            int previousVValue = vScrollBar.Value;
            int previousHValue = hScrollBar.Value;           

            // previewCtrl의 폭보다 인쇄영역이 작을 경우
            if (this.Width >= size.Width)
            {
                // Resetting to 0 before hiding means a page that fits is drawn from its left edge.
                hScrollBar.Value = 0;
                hScrollBar.Hide();
                m_bHScroll = false;
            }
            else
            {
                hScrollBar.Show();
                m_bHScroll = true;
            }
            
            // previewCtrl의 높이보다 인쇄영역이 작을 경우
            if (this.Height >= size.Height)
            {
                vScrollBar.Value = 0;
                vScrollBar.Hide();
                m_bVScroll = false;
            }
            else
            {
                vScrollBar.Show();
                m_bVScroll = true;
            }

            // With Maximum set to the full paper extent, Value is the amount scrolled off the top
            // or left.
            vScrollBar.Maximum = size.Height;
            hScrollBar.Maximum = size.Width;

            // LargeChange is the control's length minus the other bar's thickness, subtracted even
            // when that bar is hidden, and clamped at 0; e.g. Height 500 with a 17-high horizontal
            // bar gives 483 and a SmallChange of 120.
            vScrollBar.LargeChange = this.Height-hScrollBar.Height<0?0:this.Height - hScrollBar.Height;
            hScrollBar.LargeChange = this.Width-vScrollBar.Width<0?0:this.Width - vScrollBar.Width;
            // When the control is smaller than the other bar, LargeChange is 0 and SmallChange
            // keeps its previous value.
            if (vScrollBar.LargeChange != 0)
            {
                vScrollBar.SmallChange = vScrollBar.LargeChange / 4;
            }

            if (hScrollBar.LargeChange != 0)
            {
                hScrollBar.SmallChange = hScrollBar.LargeChange / 4;
            }

            // Pulls the view back by one height after the paper shrinks. E.g. scrolled to 900 when
            // the paper becomes 800: setting Maximum lowers Value to 800, and with Height 500 it
            // then becomes 300.
            if ((vScrollBar.Value != 0) && (previousVValue > size.Height) && 
                (vScrollBar.Value > this.Height))
            {
                vScrollBar.Value -= this.Height;
            }

            if ((hScrollBar.Value != 0) && (previousHValue > size.Width) 
                && (hScrollBar.Value > this.Width))
            {
                hScrollBar.Value -= this.Width;
            }
        }
        #endregion 

        #region 속성

        /// <summary> 스크롤 바 부분을 빼고 보여지는 일력영역의 사각형. </summary>
        public Rectangle ViewBounds
        {
            get
            {
                // Bounds is in the parent's coordinates, so the location is the control's
                // position; both bar thicknesses are removed whether or not the bars are shown.
                Rectangle rect = this.Bounds;
                rect.Width -= this.vScrollBar.Size.Width;
                rect.Height -= this.hScrollBar.Size.Height;                
                return rect;
            }
        }

        #endregion

        #region 재정의 함수

        /// <summary> WM_PAINT발생 </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The offsets are negated so that scrolling down or right moves the drawing up or
            // left; e.g. a vertical Value of 120 starts the page 120 above the top edge.
            m_XlsView.Draw(e.Graphics,-hScrollBar.Value,-vScrollBar.Value);
        }

        #endregion

        #region 메세지 핸들러 함수

    
        private void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // 스크롤 방향으로 그려주자.
            switch (e.Type) 
            {
                case System.Windows.Forms.ScrollEventType.EndScroll:
                    break;
                case System.Windows.Forms.ScrollEventType.First:
                    break;
                case System.Windows.Forms.ScrollEventType.Last:
                    break;
                case System.Windows.Forms.ScrollEventType.ThumbPosition:
                    break;
                case System.Windows.Forms.ScrollEventType.LargeIncrement:
                case System.Windows.Forms.ScrollEventType.LargeDecrement:
                    this.Invalidate();
                    break;
                case System.Windows.Forms.ScrollEventType.SmallDecrement:
                case System.Windows.Forms.ScrollEventType.SmallIncrement:
                case System.Windows.Forms.ScrollEventType.ThumbTrack:
                    // Compares the pending position with the current Value, so a step that does
                    // not move, e.g. at an end, skips the repaint.
                    if (e.NewValue != vScrollBar.Value)
                    {
                        this.Invalidate();
                    }
                    break;
            }
        }

        private void hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // Same handling as vScrollBar_Scroll, for the horizontal bar.
            switch (e.Type) 
            {
                case System.Windows.Forms.ScrollEventType.EndScroll:
                    break;
                case System.Windows.Forms.ScrollEventType.First:
                    break;
                case System.Windows.Forms.ScrollEventType.Last:
                    break;
                case System.Windows.Forms.ScrollEventType.ThumbPosition:
                    break;
                case System.Windows.Forms.ScrollEventType.LargeIncrement:
                case System.Windows.Forms.ScrollEventType.LargeDecrement:
                    this.Invalidate();
                    break;
                case System.Windows.Forms.ScrollEventType.SmallDecrement:
                case System.Windows.Forms.ScrollEventType.SmallIncrement:
                case System.Windows.Forms.ScrollEventType.ThumbTrack:
                    if (e.NewValue != hScrollBar.Value)
                    {
                        this.Invalidate();
                    }
                    break;
            }
        }
        #endregion

        #region 재정의 함수

        protected override void Dispose( bool disposing )
        {
            // Designer components are disposed only on an explicit Dispose, not from the
            // finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion 

        #region Component 디자이너에서 생성한 코드

        /// <summary>  이 메서드의 내용을 코드 편집기로 수정하지 마십시오.  </summary>
        private void InitializeComponent()
        {
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar
            // 
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.Location = new System.Drawing.Point(83, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 100);
            this.vScrollBar.TabIndex = 0;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar.Location = new System.Drawing.Point(0, 83);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(83, 17);
            this.hScrollBar.TabIndex = 1;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            // 
            // PreviewCtrl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.hScrollBar, this.vScrollBar });
            this.Name = "PreviewCtrl";
            this.Size = new System.Drawing.Size(100, 100);
            this.MouseWheel +=new MouseEventHandler(PreviewCtrl_MouseWheel);
            this.ResumeLayout(false);
        }
        #endregion


        private void PreviewCtrl_MouseWheel(object sender, MouseEventArgs e)
        {
            
            // Ignored when neither bar is shown, since the whole page already fits.
            if (m_bVScroll == false && m_bHScroll == false)
            {
                return;
            }            

            // The bar rectangles are in client coordinates, the same space as e.X and e.Y.
            Rectangle vRect = new Rectangle(vScrollBar.Location.X, vScrollBar.Location.Y, vScrollBar.Size.Width, vScrollBar.Size.Height);
            Rectangle hRect = new Rectangle(hScrollBar.Location.X, hScrollBar.Location.Y, hScrollBar.Size.Width, hScrollBar.Size.Height);

            ScrollBar ctrl;
            int availableLength;
         
            // A visible bar under the pointer wins; otherwise the vertical bar is preferred, and
            // the horizontal one is used only when no vertical bar is shown.
            if ( vRect.Contains(e.X , e.Y) && m_bVScroll == true)
            {
                ctrl = vScrollBar;  
                availableLength = this.Height  - hScrollBar.Height;              
            }
            else if (hRect.Contains(e.X, e.Y) && m_bHScroll == true)
            {
                ctrl = hScrollBar;
                availableLength = this.Width - vScrollBar.Width;
            }
            else if (m_bVScroll == true)
            {
                ctrl = vScrollBar;
                availableLength = this.Height - hScrollBar.Height;
            }
            else
            {
                ctrl = hScrollBar;
                availableLength = this.Width - vScrollBar.Width;
            }                   

            // A negative Delta is a wheel turn toward the user, which scrolls forward by
            // SmallChange.
            if (e.Delta < 0 )
            {
                // 스크롤려는 위치가 수평위치와 크기를 넘어가 있으면 .
                if (ctrl.Value + ctrl.SmallChange > ctrl.Maximum - availableLength +1 )
                {
                    // Maximum - availableLength + 1 is the farthest position the bar allows, since
                    // LargeChange was set to the same visible length; e.g. Maximum 1000 with 483
                    // visible stops at 518.
                    ctrl.Value = ctrl.Maximum - availableLength +1 ;
                }
                else
                {
                    ctrl.Value += ctrl.SmallChange ;
                }
                
            }
            else
            {
                // Backward scrolling stops at 0, because a negative Value would throw.
                if (ctrl.Value < ctrl.SmallChange )
                {
                    ctrl.Value = 0;
                }
                else
                {
                    ctrl.Value -= ctrl.SmallChange ;
                }
            }
            // Repaints once, using the new Value as the drawing offset.
            this.Invalidate();
        }
     }
    
    #endregion
}
