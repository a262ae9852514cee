/*
 * Shows a small topmost status window whose text can be replaced from any thread, with later
 * messages superseding earlier ones. DisplayFirst opens a gate, and DisplayNext passes messages
 * only while it is open; Hide closes the gate and records when. Each message is stamped when
 * created and marshalled to the UI thread, where only the newest stamp is shown. After that, a
 * timer hides the window once AutoHidenSeconds pass with no new message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Forms
{
    public class MessageForm : Form
    {
        /// <summary>
        /// Written by callers on any thread and read in the UI callback.
        /// </summary>
        private volatile bool showFirsted = false; //是否允许后继消息显示
        private System.ComponentModel.IContainer components;
        private Label labTips;
        private DateTime hiddenTime = DateTime.Now;
        private DateTime displayTime = DateTime.Now;

        public MessageForm(Form owner)
        {
            // This is set before InitializeComponent. The designer's 60000 ms interval is replaced
            // on every message shown while this is above 0; at 0 the timer is never started.
            this.AutoHidenSeconds = 10;
            InitializeComponent();
            this.Owner = owner;
            // The window is made here, on the creating UI thread, so InvokeRequired is true on a
            // worker even before the first message.
            this.CreateHandle();
        }
        private Timer hideTimer;

        /// <summary>
        /// 无操作后自动隐藏时间，单位：秒。如果等于0，则表示永远不会自动隐藏
        /// </summary>
        public int AutoHidenSeconds { get; set; }
        public void DisplayFirst(string msg)
        {
            this.showFirsted = true;
            this.DisplayNext(msg);
        }
        public void DisplayNext(string msg)
        {
            // If DisplayFirst has not been called since the last Hide, the message is dropped and
            // a still-visible window is hidden.
            if (this.showFirsted)
            {
                //发送消息显示
                TipsEventArgs e = new TipsEventArgs(msg);
                //
                displayTime = e.Time; //记录最后一个显示的消息时间
                UpdateMessage(this, e);
            }
            else if (this.Visible) this.Hide();
        }
        /// <summary>
        /// Hide and Visible are declared new, so they run only through a MessageForm reference; a
        /// call through a Form reference reaches the base member and leaves showFirsted set.
        /// </summary>
        public new void Hide()
        {
            this.showFirsted = false;
            this.hiddenTime = DateTime.Now;
            base.Hide();
        }
        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                if (!value) Hide();
            }
        }
        private void UpdateMessage(object sender, TipsEventArgs e)
        {
            //只有自己的时间不早于hide时间的时候才能显示（同一时钟刻度内也算）
            if (this.displayTime >= this.hiddenTime)
            {
                // The method re-enters itself on the UI thread through BeginInvoke, so the time
                // test above is repeated there against the then-current values.
                if (InvokeRequired)
                {
                    EventHandler<TipsEventArgs> d = UpdateMessage;
                    this.BeginInvoke(d, sender, e);
                }
                else
                {
                    // Only the newest message is shown. Example: A is stamped t1, then B is
                    // stamped t2 before A's callback runs. A's callback sees displayTime t2 and
                    // does nothing, and B's callback shows B.
                    if (e.Time == this.displayTime)
                    {
                        //显示消息本身
                        if (showFirsted && !Visible) base.Show(); //需要手动显示
                        //重置提示时间
                        if (this.AutoHidenSeconds > 0)
                        {
                            // Turning the timer off and on restarts it, on the UI thread where it
                            // ticks, so each new message postpones the auto-hide.
                            this.hideTimer.Enabled = false;
                            this.hideTimer.Interval = this.AutoHidenSeconds * 1000;
                            this.hideTimer.Enabled = true;
                        }
                        //更新并刷新标签
                        labTips.Text = e.Message;
                        labTips.Refresh();
                    }
                }
            }
        }
        private void hideTimer_Tick(object sender, EventArgs e)
        {
            this.hideTimer.Enabled = false;
            // Auto-hide calls base.Hide, so showFirsted stays true and the next DisplayNext shows
            // the window again, unlike the public Hide.
            base.Hide();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labTips = new System.Windows.Forms.Label();
            this.hideTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labTips
            // 
            this.labTips.BackColor = System.Drawing.SystemColors.Info;
            this.labTips.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labTips.Location = new System.Drawing.Point(0, 0);
            this.labTips.Name = "labTips";
            this.labTips.Size = new System.Drawing.Size(264, 64);
            this.labTips.TabIndex = 2;
            this.labTips.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hideTimer
            // 
            this.hideTimer.Interval = 60000;
            this.hideTimer.Tick += new System.EventHandler(this.hideTimer_Tick);
            // 
            // MessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 64);
            this.ControlBox = false;
            this.Controls.Add(this.labTips);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "MessageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        private class TipsEventArgs : EventArgs
        {
            public TipsEventArgs(string msg)
            {
                this.Message = msg;
                this.Time = DateTime.Now;
            }
            /// <summary>
            /// Two messages created within the same clock tick share a stamp, so both pass the
            /// checks against displayTime and hiddenTime.
            /// </summary>
            public DateTime Time { get; private set;}
            public string Message { get; private set; }
        }
    }
}
