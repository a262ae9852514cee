/*
 * Shows a custom-drawn message box that can close itself after a countdown and return the default
 * button's result. The constructor fills buttons from the right: button3 always, button2 for two-
 * and three-button sets, and button1 only for three. It stores each button's DialogResult in its
 * Tag and picks the default button. Load sizes the form to the text, centres it and starts the
 * timer. Each timer tick is marshalled to the UI thread and rewrites the default button's caption
 * with the seconds left; once the deadline passes, the default result is set. Closing without a
 * button click also yields the default result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Forms
{
    /// <summary>
    /// 定时消息对话框。
    /// </summary>
    internal class MessageBoxForm : Form
    {
        //对话框使用的数据
        private StringFormat tipsStrFormat = StringFormat.GenericDefault;
        private Rectangle iconRect;
        /// <summary>
        /// AdjustSize sets these two rectangles and the paint handler reads them; the text is
        /// wrapped to textRect's width and centred vertically by tipsStrFormat.
        /// </summary>
        private Rectangle textRect;
        private Icon icon;
        //自动关闭消息
        System.Timers.Timer timer;
        /// <summary>
        /// The countdown deadline, or DateTime.MaxValue when no countdown was asked for; in that
        /// case the timer stays null.
        /// </summary>
        DateTime endTime;
        //点击按钮时的数据
        private Button defButton;
        /// <summary>
        /// The default button's caption plus a slot for the seconds. It is captured once, before
        /// any tick, so the countdown never nests brackets.
        /// </summary>
        private string btnStrFormat;
        /// <summary>
        /// Set by a button click so that FormClosing does not overwrite the chosen result with the
        /// default one.
        /// </summary>
        private bool userClickButton; //是否是用户点击的
        //提示信息
        private string tips;
        //消息框的相应间距
        private const int MARGIN = 16;
        /// <summary>
        /// 消息框的构造函数
        /// </summary>
        /// <param name="showingSecs">消息显示的最大秒数</param>
        /// <param name="text">消息文字</param>
        /// <param name="title">消息标题</param>
        /// <param name="buttons">显示的按钮</param>
        /// <param name="icon">消息旁边的图标</param>
        /// <param name="defBtn">默认按钮</param>
        internal MessageBoxForm(int showingSecs, string text, string title,
            MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defBtn)
        {
            //
            // 必需的设计器支持。
            //
            InitializeComponent();
            //
            this.Text = title;
            tips = text;
            this.defButton = SetButtons(buttons, defBtn);
            this.icon = GetShowingIcon(icon);
            //
            if (showingSecs > 0)
            {
                // Example: with showingSecs 5, ticks come every 200 ms and the caption counts down
                // from 5 until a tick lands past the deadline. A value of 0 or below gives no
                // timer and no deadline.
                this.endTime = DateTime.Now.AddSeconds(showingSecs + 0.2); //200毫秒的误差
                this.timer = new System.Timers.Timer(200);
                this.timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            }
            else
            {
                this.endTime = DateTime.MaxValue;
            }
            //
            this.tipsStrFormat.LineAlignment = StringAlignment.Center;
        }
        //
        private void MessageBoxForm_Load(object sender, EventArgs e)
        {
            this.AdjustSize();
            // Sizing must come first because SetCenter uses the final Width and Height. The form
            // is centred over the owner's bounds, or over the bounds of the screen holding this
            // window. The timer starts only at load.
            if (this.Owner != null) this.SetCenter(this.Owner.Bounds);
            else this.SetCenter(Screen.FromHandle(this.Handle).Bounds);
            if (null != this.timer) this.timer.Enabled = true;
        }
        private void SetCenter(Rectangle rect)
        {
            // Example: bounds at (100,100) of size 800x600 and a 400x200 form give a location of
            // (300,300).
            Point p = new Point(rect.Left + (rect.Width - this.Width) / 2,
                rect.Top + (rect.Height - this.Height) / 2);
            this.Location = p;
        }
        private void MessageBoxForm_Paint(object sender, PaintEventArgs e)
        {
            if (null != this.icon) e.Graphics.DrawIcon(this.icon, this.iconRect);
            e.Graphics.DrawString(this.tips, this.Font, SystemBrushes.ControlText,
                this.textRect, this.tipsStrFormat);
        }
        //处理计时消息
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a pool thread, so the handler calls itself
            // again on the UI thread. If the form is already disposed, Invoke throws and the
            // exception is ignored.
            if (this.InvokeRequired)
            {
                EventHandler<System.Timers.ElapsedEventArgs> d = new EventHandler<System.Timers.ElapsedEventArgs>(this.timer_Elapsed);
                try
                {
                    this.Invoke(d, sender, e);
                }
                catch (ObjectDisposedException)
                { }
            }
            else
            {
                // Remaining time is measured from the tick's SignalTime. With 4.6 s left,
                // (int)(5.1) shows 5; with 0.3 s left, it shows 0. The first negative value sets
                // the default result.
                TimeSpan ts = this.endTime - e.SignalTime;
                double secs = ts.TotalSeconds;
                if (secs < 0)
                {
                    SetDefaultDialogResult();
                }
                else
                {
                    defButton.Text = string.Format(btnStrFormat, (int)(secs + 0.5));
                }
            }
        }
        //设置默认对话框返回值的方法
        private void MessageBoxForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This covers the title-bar close box, which only the OK layout has, and any other
            // close that did not come from a button, so the result is the default button's.
            if (!this.userClickButton) SetDefaultDialogResult();
        }
        //设置属性
        private void SetDefaultDialogResult()
        {
            if (null != this.timer) this.timer.Enabled = false;
            // Tag holds the DialogResult set by SetButtonText; assigning DialogResult on a form
            // shown with ShowDialog closes it.
            this.DialogResult = (DialogResult)this.defButton.Tag;
        }
        /// <summary>
        /// 在按钮按下时设置属性
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            this.userClickButton = true;
            Button btn = sender as Button;
            // Stopping the timer ends the countdown before the form closes with this button's
            // result.
            if (null != this.timer) this.timer.Enabled = false;
            this.DialogResult = (DialogResult)btn.Tag;
        }
        /// <summary>
        /// 根据默认按钮类型取得默认按钮
        /// </summary>
        /// <param name="defButton">默认按钮类型</param>
        /// <returns></returns>
        private Button SetDefButton(MessageBoxDefaultButton defButton)
        {
            // Only SetButtonText sets Tag, so a non-null Tag shows which buttons SetButtons used,
            // and this must run after it. Button1 falls back to button2, then button3, for shorter
            // sets. Button2 means the middle of three buttons, otherwise the last one. Example:
            // OKCancel with Button1 gives button2 (OK), and OK with any choice gives button3.
            switch (defButton)
            {
                case MessageBoxDefaultButton.Button1:
                    if (null != button1.Tag) return button1;
                    if (null != button2.Tag) return button2;
                    return button3;
                case MessageBoxDefaultButton.Button2:
                    if (null != button1.Tag) return button2;
                    else return button3;
                case MessageBoxDefaultButton.Button3:
                    return button3;
                default:
                    throw new Exception("无效的MessageBoxDefaultButton类型！");
            }
        }
        /// <summary>
        /// 程序构造按钮
        /// </summary>
        /// <param name="buttons"></param>
        /// <param name="defButton"></param>
        /// <returns></returns>
        private Button SetButtons(MessageBoxButtons buttons, MessageBoxDefaultButton defButton)
        {
            // Sets of fewer than three buttons hide button1 (and button2 for OK) and fill from
            // button3 leftwards; a value not listed here throws.
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    SetButtonText(button1, DialogResult.Abort);
                    SetButtonText(button2, DialogResult.Retry);
                    SetButtonText(button3, DialogResult.Ignore);
                    break;
                case MessageBoxButtons.OK:
                    button1.Visible = false;
                    button2.Visible = false;
                    SetButtonText(button3, DialogResult.OK);
                    break;
                case MessageBoxButtons.OKCancel:
                    button1.Visible = false;
                    SetButtonText(button2, DialogResult.OK);
                    SetButtonText(button3, DialogResult.Cancel);
                    break;
                case MessageBoxButtons.RetryCancel:
                    button1.Visible = false;
                    SetButtonText(button2, DialogResult.Retry);
                    SetButtonText(button3, DialogResult.Cancel);
                    break;
                case MessageBoxButtons.YesNo:
                    button1.Visible = false;
                    SetButtonText(button2, DialogResult.Yes);
                    SetButtonText(button3, DialogResult.No);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    SetButtonText(button1, DialogResult.Yes);
                    SetButtonText(button2, DialogResult.No);
                    SetButtonText(button3, DialogResult.Cancel);
                    break;
                default:
                    throw new Exception("无效的MessageBoxButtons类型！");
            }
            // Only the single-OK layout gets a title-bar close box.
            this.ControlBox = buttons == MessageBoxButtons.OK;
            //
            Button btn = SetDefButton(defButton);
            // TabIndex 0, against 10 for the others, puts the default button first in tab order.
            btn.TabIndex = 0;
            this.btnStrFormat = btn.Text + @"({0})";
            return btn;
        }
        private void SetButtonText(Button button, DialogResult dr)
        {
            // Tag stores the result the button returns, and a non-null Tag later marks the button
            // as in use.
            button.Tag = dr;
            switch (dr)
            {
                case DialogResult.Abort:
                    button.Text = "放弃(&A)";
                    break;
                case DialogResult.Cancel:
                    button.Text = "取消";
                    break;
                case DialogResult.Ignore:
                    button.Text = "忽略(&I)";
                    break;
                case DialogResult.No:
                    button.Text = "否(&N)";
                    break;
                case DialogResult.OK:
                    button.Text = "确定";
                    break;
                case DialogResult.Retry:
                    button.Text = "重试(&R)";
                    break;
                case DialogResult.Yes:
                    button.Text = "是(&Y)";
                    break;
                default:
                    throw new Exception("无效的DialogResult类型！");
            }
        }
        /// <summary>
        /// 根据消息内容的长度，是否需要图标等条件调整消息框的尺寸
        /// </summary>
        private void AdjustSize()
        {
            // The text area starts MARGIN from the top left and stops MARGIN short of the right
            // edge, and short of the bottom panel. With an icon, it starts right of an icon column
            // icon.Width + MARGIN wide. Example without an icon, with a 371x171 client area and a
            // 54-high bottom panel: 339x101 at (16,16).
            Rectangle rect;
            if (null == this.icon)
            {
                Point pnt = new Point(MARGIN, MARGIN);
                Size sz = this.ClientSize;
                sz.Width -= pnt.X + MARGIN;
                sz.Height -= MARGIN + this.panelBottom.Height;
                this.textRect = new Rectangle(pnt, sz);
                rect = new Rectangle(pnt, sz);
            }
            else
            {
                Point pnt = new Point(MARGIN, MARGIN);
                Size sz = new Size(this.icon.Width + MARGIN, this.panelBottom.Top - 2 * MARGIN);
                this.iconRect = new Rectangle(pnt, sz);
                pnt.X = this.iconRect.Right;
                sz = this.ClientSize;
                sz.Width -= pnt.X + MARGIN;
                sz.Height -= MARGIN + this.panelBottom.Height;
                this.textRect = new Rectangle(pnt, sz);
                rect = new Rectangle(pnt, sz);
                // The icon column keeps MARGIN of extra space, but the drawn icon rectangle is
                // clipped back to the icon's own size.
                if (this.icon.Width < this.iconRect.Width) this.iconRect.Width = this.icon.Width;
                if (this.icon.Height < this.iconRect.Height) this.iconRect.Height = this.icon.Height;
            }
            Graphics g = Graphics.FromHwnd(this.Handle);
            SizeF szf = g.MeasureString(this.tips, this.Font, rect.Width);
            // While the wrapped text is taller than the area, a 1.23x wider area is tried. If the
            // text really spreads wider, both sides grow by 1.23 (339x101 becomes 416x124). If
            // not, the height becomes the measured height plus 1, which ends the loop.
            while (szf.Height > rect.Height)
            {
                //出界了
                float f = 1.23f;
                int width2 = (int)(f * rect.Width);
                SizeF szf2 = g.MeasureString(this.tips, this.Font, width2);  //先假设是宽幅扁平产品
                if (szf2.Width > szf.Width)
                {//设置后宽度变宽了，那么就设置新的可以显示区域
                    int height2 = (int)(f * rect.Height);
                    rect = new Rectangle(rect.Location, new Size(width2, height2));
                }
                else
                {//设置后宽度没有变宽，那么不改变宽度就可以 
                    rect.Height = (int)(1 + szf.Height);
                }
                szf = g.MeasureString(this.tips, this.Font, rect.Width);
            }
            g.Dispose();
            // The form grows by exactly the extra width and height the text area gained. It never
            // shrinks, and it changes only when the height had to grow.
            if (this.textRect.Height < rect.Height)
            {
                //产生了纵向膨胀的问题，那么整个对话框需要做相应设置
                Size sz = new Size(this.Width + rect.Width - textRect.Width,
                    this.Height + rect.Height - this.textRect.Height);
                this.Size = sz;
            }
            this.textRect = rect;
            // The icon is centred vertically above the bottom panel, and the text area spans from
            // the top of the form down to the panel, where the centred line alignment places the
            // text.
            iconRect.Y = (panelBottom.Top - iconRect.Height) / 2;
            textRect.Y = 0;
            textRect.Height = panelBottom.Top;
        }
        /// <summary>
        /// 创建要显示的图标
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        private Icon GetShowingIcon(MessageBoxIcon icon)
        {
            // Hand, Exclamation and Asterisk share values with Error/Stop, Warning and
            // Information, so those map here too. None and any other value give no icon, which
            // AdjustSize treats as the no-icon layout.
            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    return SystemIcons.Error;
                case MessageBoxIcon.Exclamation:
                    return SystemIcons.Exclamation;
                case MessageBoxIcon.Asterisk:
                    return SystemIcons.Information;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                default:
                    return null;
            }
        }
        private IContainer components = null;
        private Button button1;
        private Button button2;
        private Panel panelBottom;
        private Panel panelButton;
        private Button button3;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The countdown timer is not in components, so it is released here.
            if (disposing && null != this.timer) this.timer.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelButton = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.panelBottom.SuspendLayout();
            this.panelButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(24, 4);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 29);
            this.button1.TabIndex = 10;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(134, 4);
            this.button2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(104, 29);
            this.button2.TabIndex = 10;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.panelButton);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 117);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(371, 54);
            this.panelBottom.TabIndex = 1;
            // 
            // panelButton
            // 
            this.panelButton.Controls.Add(this.button1);
            this.panelButton.Controls.Add(this.button3);
            this.panelButton.Controls.Add(this.button2);
            this.panelButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButton.Location = new System.Drawing.Point(2, 0);
            this.panelButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(369, 54);
            this.panelButton.TabIndex = 0;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(244, 4);
            this.button3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(104, 29);
            this.button3.TabIndex = 10;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button_Click);
            // 
            // MessageBoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 171);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "请问";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MessageBoxForm_FormClosing);
            this.Load += new System.EventHandler(this.MessageBoxForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MessageBoxForm_Paint);
            this.panelBottom.ResumeLayout(false);
            this.panelButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
