/*
 * Shows a row of numbered page links between a "<<" and a ">>" link, and reports a click on any of
 * them as a zero-based page index through OnPageLinkClicked. MaxLinkPages keeps a pool of numbered
 * LinkLabels at exactly that size, creating or removing links as needed. SetPageInfo gives each
 * pooled link a page index in its Tag, a 1-based caption and a left position, and hides the links
 * it does not need. link_Click reads the index back from the Tag of whichever link was clicked.
 * Set MaxLinkPages before SetPageInfo, because resizing the pool does not redo the layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Controls
{
    public class AutoPageLinkCtrl : UserControl
    {
        private const int SPACE = 1; //每个链接控件之间的间距
        private System.ComponentModel.IContainer components;
        private LinkLabel linkFirst; //第一页的链接
        private LinkLabel linkLast; //直接最后一页的链接
        private LinkLabel link0;
        private LinkLabel linkMoreAfter; //后面更多
        private LinkLabel linkMoreBefore; //前面更多
        /// <summary>
        /// 报告页码链接被点击，pageIndex为被点击页的索引（第一页为0）
        /// </summary>
        public event EventHandler<ClickedPageIndexEventArgs> OnPageLinkClicked;
        private int maxLinks = 9; //最多显示的链接数
        private List<LinkLabel> autoLinkList = new List<LinkLabel>(); //自设的链接控件列表.前面及后面的分别用linkMoreBefore和linkMoreAfter表示
        private int maxLines = 100;
        /// <summary>
        /// 本构造函数
        /// </summary>
        public AutoPageLinkCtrl()
        {
            this.InitializeComponent();
            base.TabStop = false;
            this.MaxLinesInOnePage = 100; //默认每页100行
            //
            this.autoLinkList.Add(this.link0);
            // The two ellipsis links get no click handler and are disabled in the designer, so
            // they only mark skipped pages.
            this.linkFirst.Click += this.link_Click;
            this.link0.Click += this.link_Click;
            this.linkLast.Click += this.link_Click;
            //
            this.MaxLinkPages = this.maxLinks; //默认显示9个链接
            //初始状态
            this.SetPageInfo(1, 0);
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible )]
        [System.ComponentModel.Description("每一页的最大行数，默认为100，该属性仅为方便别的地方使用，对本类没有用处")]
        public int MaxLinesInOnePage
        {
            get { return this.maxLines; }
            set
            {
                if (value > 0) this.maxLines = value;
                else throw new Exception("没有意义的行数"); //只允许正整数
            }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("显示的最大链接数，默认为9，不能小于3")]
        public int MaxLinkPages
        {
            get { return this.maxLinks; }
            set
            {
                // Values of 2 or less are ignored without an error, and the pool stays as it was.
                if (value > 2)//必须大于2个
                {
                    this.maxLinks = value;
                    //另外的控件：
                    while (this.autoLinkList.Count > this.maxLinks)
                    {
                        // Trimming works from the end, so link0 at index 0 is kept; each removed
                        // link is also taken off this control.
                        int i = this.autoLinkList.Count - 1;
                        LinkLabel link = this.autoLinkList[i];
                        this.Controls.Remove(link);
                        this.autoLinkList.RemoveAt(i);
                    }
                    // New links start hidden with a placeholder caption, and they get their Tag,
                    // caption and position only on the next SetPageInfo call.
                    for (int i = this.autoLinkList.Count; i < this.maxLinks; i++)
                    {
                        LinkLabel link = new LinkLabel();
                        link.Click += new EventHandler(this.link_Click);
                        link.AutoSize = true;
                        link.Visible = false;
                        link.Text = i.ToString();
                        this.Controls.Add(link);
                        this.autoLinkList.Add(link);
                    }
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int CurPageIndex { get; private set; }
        private void link_Click(object sender, EventArgs e)
        {
            // Every link that can be clicked carries an int page index in Tag. Pooled links and
            // link0 get one on each SetPageInfo. linkFirst and linkLast get 0 and totalPages - 1
            // only in the overflow branch, and they are disabled otherwise.
            int idx = (int)((sender as LinkLabel).Tag);
            ClickedPageIndexEventArgs pe = new ClickedPageIndexEventArgs(idx);
            // An exception from a subscriber is shown in an error box owned by this control and
            // does not leave the click handler.
            try
            {
                if (null != this.OnPageLinkClicked) this.OnPageLinkClicked(sender, pe);
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 设置本控件的页数及当前页号
        /// <para>建议先设置好MaxLinkPages属性</para>
        /// </summary>
        /// <param name="totalPages">页数</param>
        /// <param name="curPageIdx">当前页索引：第一页的索引为0</param>
        public void SetPageInfo(int totalPages, int curPageIdx)
        {
            this.CurPageIndex = curPageIdx;
            // Layout starts just right of linkFirst, and each placed link moves the cursor to its
            // own right edge plus SPACE. The links AutoSize, so that edge follows the caption set
            // just before.
            int left = this.linkFirst.Right + AutoPageLinkCtrl.SPACE;
            //
            if (totalPages > this.maxLinks) //大于指定最大页数，需要显示省略号
            {
                this.linkFirst.Tag = 0;
                this.linkLast.Tag = totalPages - 1;
                // This picks a window of maxLinks pages roughly centred on the current page and
                // clamped to the ends. Example with maxLinks 9 and 20 pages: index 10 gives 6..14
                // (start 10 - 4, end 15 exclusive). Index 18 gives 14..22, which overflows, so the
                // window shifts to 11..19. Index 2 gives a start of -2, which is clamped to 0..8.
                int firstShowedIndex = curPageIdx - this.maxLinks / 2;
                int lastShowedIndex = firstShowedIndex + this.maxLinks;
                if (firstShowedIndex <= 0)
                {
                    firstShowedIndex = 0;
                }
                else if (lastShowedIndex > totalPages)
                {
                    lastShowedIndex = totalPages;
                    firstShowedIndex = lastShowedIndex - maxLinks;
                }
                // The end is exclusive and always maxLinks past the start, so the loop fills every
                // pool slot in order.
                lastShowedIndex = firstShowedIndex + this.maxLinks;
                //
                this.linkFirst.Enabled = firstShowedIndex != 0;
                this.linkMoreBefore.Visible = this.linkFirst.Enabled;
                if (this.linkMoreBefore.Visible)
                {
                    this.linkMoreBefore.Left = left;
                    left = this.linkMoreBefore.Right + AutoPageLinkCtrl.SPACE;
                }
                for (int i = firstShowedIndex; i < lastShowedIndex; i++)
                {
                    LinkLabel linkBtn = this.autoLinkList[i - firstShowedIndex];
                    linkBtn.Tag = i;
                    linkBtn.Text = (i + 1).ToString();
                    linkBtn.Left = left;
                    left = linkBtn.Right + AutoPageLinkCtrl.SPACE;
                    linkBtn.Visible = true;
                    linkBtn.Enabled = (i != curPageIdx); //当前页为不可用状态
                }
                //
                this.linkLast.Enabled = lastShowedIndex != totalPages;
                this.linkMoreAfter.Visible = this.linkLast.Enabled;
                if (this.linkMoreAfter.Visible)
                {
                    this.linkMoreAfter.Left = left;
                    left = this.linkMoreAfter.Right + AutoPageLinkCtrl.SPACE;
                }
                this.linkLast.Left = left;
            }
            else //不大于指定页数，全部显示
            {
                // All pages fit, so both jump links are disabled and no ellipsis shows, and pool
                // slots from totalPages onward are hidden. With totalPages 0, no numbered link is
                // shown between the jump links.
                this.linkFirst.Enabled = false;
                this.linkLast.Enabled = false;
                this.linkMoreBefore.Visible = false;
                this.linkMoreAfter.Visible = false;
                //
                for (int i = 0; i < totalPages; i++)
                {
                    LinkLabel linkBtn = this.autoLinkList[i];
                    linkBtn.Tag = i;
                    linkBtn.Text = (i + 1).ToString();
                    linkBtn.Left = left;
                    left = linkBtn.Right + AutoPageLinkCtrl.SPACE;
                    linkBtn.Visible = true;
                    linkBtn.Enabled = (i != curPageIdx);
                }
                this.linkLast.Left = left;
                //
                for (int i = totalPages; i < this.autoLinkList.Count; i++)
                {
                    this.autoLinkList[i].Visible = false;
                }
            }
            // The control's width follows the laid-out row and ends one SPACE after linkLast.
            this.Width = this.linkLast.Right + AutoPageLinkCtrl.SPACE;
        }
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.linkFirst = new System.Windows.Forms.LinkLabel();
            this.linkLast = new System.Windows.Forms.LinkLabel();
            this.link0 = new System.Windows.Forms.LinkLabel();
            this.linkMoreAfter = new System.Windows.Forms.LinkLabel();
            this.linkMoreBefore = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // linkFirst
            // 
            this.linkFirst.AutoSize = true;
            this.linkFirst.Location = new System.Drawing.Point(0, 0);
            this.linkFirst.Name = "linkFirst";
            this.linkFirst.Size = new System.Drawing.Size(17, 12);
            this.linkFirst.TabIndex = 0;
            this.linkFirst.TabStop = true;
            this.linkFirst.Text = "<<";
            // 
            // linkLast
            // 
            this.linkLast.AutoSize = true;
            this.linkLast.Location = new System.Drawing.Point(98, 0);
            this.linkLast.Name = "linkLast";
            this.linkLast.Size = new System.Drawing.Size(17, 12);
            this.linkLast.TabIndex = 0;
            this.linkLast.TabStop = true;
            this.linkLast.Text = ">>";
            // 
            // link0
            // 
            this.link0.AutoSize = true;
            this.link0.Enabled = false;
            this.link0.Location = new System.Drawing.Point(52, 0);
            this.link0.Name = "link0";
            this.link0.Size = new System.Drawing.Size(11, 12);
            this.link0.TabIndex = 1;
            this.link0.TabStop = true;
            this.link0.Text = "1";
            // 
            // linkMoreAfter
            // 
            this.linkMoreAfter.AutoSize = true;
            this.linkMoreAfter.Enabled = false;
            this.linkMoreAfter.Location = new System.Drawing.Point(69, 0);
            this.linkMoreAfter.Name = "linkMoreAfter";
            this.linkMoreAfter.Size = new System.Drawing.Size(23, 12);
            this.linkMoreAfter.TabIndex = 1;
            this.linkMoreAfter.TabStop = true;
            this.linkMoreAfter.Text = "...";
            // 
            // linkMoreBefore
            // 
            this.linkMoreBefore.AutoSize = true;
            this.linkMoreBefore.Enabled = false;
            this.linkMoreBefore.Location = new System.Drawing.Point(23, 0);
            this.linkMoreBefore.Name = "linkMoreBefore";
            this.linkMoreBefore.Size = new System.Drawing.Size(23, 12);
            this.linkMoreBefore.TabIndex = 1;
            this.linkMoreBefore.TabStop = true;
            this.linkMoreBefore.Text = "...";
            // 
            // AutoPageLinkCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkMoreBefore);
            this.Controls.Add(this.linkMoreAfter);
            this.Controls.Add(this.link0);
            this.Controls.Add(this.linkLast);
            this.Controls.Add(this.linkFirst);
            this.Name = "AutoPageLinkCtrl";
            this.Size = new System.Drawing.Size(119, 17);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion

    }
    #region 事件类

    /// <summary>
    /// 点击页数的相关事件参数
    /// </summary>
    public class ClickedPageIndexEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the zero-based page index taken from the clicked link's Tag.
        /// </summary>
        public ClickedPageIndexEventArgs(int pageIndex)
        {
            this.PageIndex = pageIndex;
        }

        public int PageIndex { get; private set; }
    }
    #endregion
}
