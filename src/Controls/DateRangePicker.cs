/*
 * Lets the user pick a reporting period from radio buttons, three combo boxes and two date
 * pickers, and turns the checked choice into a start and end time. SelectedTime checks a radio
 * button from code, VSplit re-stacks the five rows of controls, and UsingUnlimited shows or hides
 * the open-ended choice. GetDateRange reads whichever radio button is checked, plus its combo box
 * or pickers, and returns a range whose end is pushed to the last millisecond of its day. The
 * CheckedChanged handlers keep each combo box or picker enabled only while its radio button is
 * checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Controls
{
    /// <summary>
    /// 日期范围挑选器
    /// </summary>
    public class DateRangePicker : UserControl
    {
        #region //枚举类型
        /// <summary>
        /// 选择的时间类型
        /// </summary>
        public enum EnumSelectTime
        {
            /// <summary>
            /// 自定义时间
            /// </summary>
            SelfDefine = 0, //自定义
            /// <summary>
            /// 今日
            /// </summary>
            Today,
            /// <summary>
            /// 昨日
            /// </summary>
            Yesterday,
            /// <summary>
            /// 本周
            /// </summary>
            Week,
            /// <summary>
            /// 上周
            /// </summary>
            LastWeek,
            /// <summary>
            /// 本月
            /// </summary>
            ThisMonth,
            /// <summary>
            /// 上月
            /// </summary>
            LastMonth,
            /// <summary>
            /// 自定义月份
            /// </summary>
            SelfDefMonth, 
            /// <summary>
            /// 本季度
            /// </summary>
            Quarter,
            /// <summary>
            /// 本半年
            /// </summary>
            HalfYear ,
            /// <summary>
            /// 本年
            /// </summary>
            Year,
            /// <summary>
            /// 去年
            /// </summary>
            LastYear,
            /// <summary>
            /// 不限时间
            /// </summary>
            Unlimited
        }

        /// <summary>
        /// Holds the last value given to SelectedTime; it starts at SelfDefine while the designer
        /// checks rdBtnThisMonth, and the getter never reads the radio buttons, so it does not
        /// follow clicks by the user.
        /// </summary>
        private EnumSelectTime selTime = EnumSelectTime.SelfDefine;
        /// <summary>UsingUnlimited's value, kept apart from Visible, which reads false while a parent is hidden</summary>
        private bool usingUnlimited = false;
        #endregion

        /// <summary>
        /// Runs the designer setup first, since every later line touches the controls it creates;
        /// VSplit is then set through its setter so the rows are laid out with a spacing of 6.
        /// </summary>
        public DateRangePicker()
        {
            InitializeComponent();
            this.txtFrom.Value = DateTime.Now.AddMonths(-1);
            this.cmbHalfYear.SelectedIndex = 0;
            this.cmbQuarter.SelectedIndex = 0;
            this.cmbMonth.SelectedIndex = 0;
            // The unlimited option is hidden by default. GetDateRange honours it only while
            // UsingUnlimited is set.
            this.rdBtnUnlimit.Visible = false;
            this.VSplit = 6;
        }

        /// <summary>
        /// 挑选的时间
        /// </summary>
        public EnumSelectTime SelectedTime
        {
            get { return selTime; }
            set
            {
                selTime = value;
                // Checking one radio button unchecks the others in the same container; SelfDefine
                // and any value without a case fall to the default and check rdBtnSelfDef.
                switch (value)
                {
                    case EnumSelectTime.Today: rdBtnToday.Checked = true; break;
                    case EnumSelectTime.Yesterday: rdBtnYesterday.Checked = true; break;
                    case EnumSelectTime.Week: rdBtnWeek.Checked = true; break;
                    case EnumSelectTime.LastWeek: rdBtnLastWeek.Checked = true; break;
                    case EnumSelectTime.SelfDefMonth: rdBtnMonth.Checked = true; break;
                    case EnumSelectTime.ThisMonth: rdBtnThisMonth.Checked = true; break;
                    case EnumSelectTime.LastMonth: rdBtnLastMonth.Checked = true; break;
                    case EnumSelectTime.Quarter: rdBtnQuarter.Checked = true; break;
                    case EnumSelectTime.HalfYear: rdBtnHalfYear.Checked = true; break;
                    case EnumSelectTime.Year: rdBtnYear.Checked = true; break;
                    case EnumSelectTime.LastYear: rdBtnLastYear.Checked = true; break;
                    case EnumSelectTime.Unlimited: rdBtnUnlimit.Checked = true; break;
                    default: this.rdBtnSelfDef.Checked = true; break;
                }
            }
        }

        #region //控件属性
        private int vSplit = 5;
        /// <summary>
        /// 垂直方向的控件间隔
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("内部控件垂直方向间隔")]
        public int VSplit
        {
            get { return vSplit; }
            set
            {
                // Values below 2, or 20 and above, are dropped silently, leaving both the field
                // and the layout unchanged.
                if (value < 2 || value >= 20) return;
                vSplit = value;
                // Rows stack down from rdBtnLastYear: with its top of 0, the designer's height of
                // 16 and a spacing of 6, the year row lands at 22, the month/week row at 44, the
                // custom-range row at 66 and the unlimited row at 88.
                rdBtnYear.Top = rdBtnLastYear.Top + rdBtnLastYear.Height + vSplit;
                rdBtnHalfYear.Top = rdBtnYear.Top;
                rdBtnQuarter.Top = rdBtnYear.Top;
                rdBtnMonth.Top = rdBtnYear.Top;
                // Centres the combo boxes on the row: a 16-high button and a 20-high combo give
                // (16 - 20) / 2 = -2, so each combo starts 2 pixels above the button.
                cmbHalfYear.Top = rdBtnYear.Top + (rdBtnYear.Height - cmbHalfYear.Height) / 2;
                cmbQuarter.Top = cmbHalfYear.Top;
                cmbMonth.Top = cmbHalfYear.Top;

                rdBtnThisMonth.Top = rdBtnYear.Top + rdBtnYear.Height + vSplit;
                rdBtnLastMonth.Top = rdBtnThisMonth.Top;
                rdBtnLastWeek.Top = rdBtnThisMonth.Top;
                rdBtnWeek.Top = rdBtnThisMonth.Top;
                rdBtnYesterday.Top = rdBtnThisMonth.Top;
                rdBtnToday.Top = rdBtnThisMonth.Top;

                rdBtnSelfDef.Top = rdBtnLastWeek.Top + rdBtnLastWeek.Height + vSplit;
                txtFrom.Top = rdBtnSelfDef.Top + (rdBtnSelfDef.Height - txtFrom.Height) / 2;
                txtTo.Top = txtFrom.Top;
                labTo.Top = rdBtnSelfDef.Top + (rdBtnSelfDef.Height - labTo.Height) / 2;

                rdBtnUnlimit.Top = rdBtnSelfDef.Top + rdBtnSelfDef.Height + vSplit;
            }
        }
        /// <summary>
        /// 获取或设置是否显示不限时间选项
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("是否显示不限时间")]
        public bool UsingUnlimited
        {
            get { return usingUnlimited; }
            // GetDateRange tests the field, so once this is false a checked but hidden unlimited
            // button matches no branch and the no-match result is returned.
            set { rdBtnUnlimit.Visible = usingUnlimited = value; }
        }
        #endregion

        /// <summary>
        /// 获取挑选的时间
        /// </summary>
        /// <param name="from">起始时间</param>
        /// <param name="to">终止时间</param>
        /// <returns>成功获取则为真，否则为假</returns>
        public bool GetDateRange(out DateTime from, out DateTime to)
        {
            // Handled before the try so the finally block never sees DateTime.MaxValue, whose
            // AddDays(1) would throw.
            if (usingUnlimited && rdBtnUnlimit.Checked)
            {
                from = DateTime.MinValue;
                to = DateTime.MaxValue;
                return true;
            }

            // Assigned before the try because the finally block reads to; now comes from this
            // single reading so the year and month used below agree.
            to = DateTime.Now;
            try
            {
                var now = to;
                var year = now.Year;
                if (rdBtnLastYear.Checked)
                {
                    year -= 1;
                    from = new DateTime(year, 1, 1);
                    // Each branch sets to to midnight of the range's last day, here 31 December of
                    // the previous year, and relies on the finally block to extend it.
                    to = new DateTime(year, 12, 31);
                    return true;
                }

                if (rdBtnYear.Checked)
                {
                    from = new DateTime(year, 1, 1);
                    to = new DateTime(year, 12, 31);
                    return true;
                }
                if (rdBtnHalfYear.Checked)
                {
                    var firstHalfYear = this.cmbHalfYear.SelectedIndex;
                    // Index 0 is the first half; any other index, including -1 for no selection,
                    // gives the second half.
                    if (firstHalfYear == 0)
                    {
                        from = new DateTime(year, 1, 1);
                        to = new DateTime(year, 6, 30);
                    }
                    else
                    {
                        from = new DateTime(year, 7, 1);
                        to = new DateTime(year, 12, 31);
                    }
                    return true;
                }
                if (rdBtnQuarter.Checked)
                {
                    var quarter = this.cmbQuarter.SelectedIndex;
                    switch (quarter)
                    {
                        case 0: from = new DateTime(year, 1, 1); to = new DateTime(year, 3, 31); break;
                        case 1: from = new DateTime(year, 4, 1); to = new DateTime(year, 6, 30); break;
                        case 2: from = new DateTime(year, 7, 1); to = new DateTime(year, 9, 30); break;
                        // Index 3 and any index not listed, including -1, fall here as the fourth
                        // quarter.
                        default: from = new DateTime(year, 10, 1); to = new DateTime(year, 12, 31); break;
                    }
                    return true;
                }
                if (rdBtnMonth.Checked)
                {
                    // Indexes 0 to 11 map to months 1 to 12 of the current year; the end is the
                    // day before the first of the following month, so month 2 ends on the 28th or
                    // 29th.
                    var month = this.cmbMonth.SelectedIndex + 1;
                    from = new DateTime(year, month, 1);
                    var mend = from.AddMonths(1);
                    to = mend.AddDays(-1);
                    return true;
                }
                if (rdBtnThisMonth.Checked)
                {
                    from = new DateTime(now.Year, now.Month, 1);
                    var mend = from.AddMonths(1);
                    to = mend.AddDays(-1);
                    return true;
                }
                if (rdBtnLastMonth.Checked)
                {
                    // One day before the first of this month is the last day of the previous
                    // month, crossing into last year when the current month is January; from is
                    // then the first of that month.
                    var mend = new DateTime(now.Year, now.Month, 1);
                    to = mend.AddDays(-1);
                    from = new DateTime(to.Year, to.Month, 1);
                    return true;
                }
                if (rdBtnLastWeek.Checked)
                {
                    // Counts days since Monday, with Sunday (DayOfWeek 0) mapped to 6. On a
                    // Wednesday weekTmp is 2, to first becomes this Monday, from the Monday
                    // before, and to that Sunday, giving the previous Monday-to-Sunday week.
                    var weekTmp = (int)(DateTime.Now.Date.DayOfWeek) - 1;
                    if (weekTmp < 0) weekTmp = 6;
                    to = DateTime.Now.Date.AddDays(-1 * weekTmp);
                    from = to.AddDays(-7);
                    to = from.AddDays(6);
                    return true;
                }
                if (rdBtnWeek.Checked)
                {
                    // This week runs from Monday up to today, not to Sunday; on a Monday both ends
                    // are the same day.
                    to = DateTime.Now.Date;
                    var weekTmp = (int)(to.DayOfWeek) - 1;
                    if (weekTmp < 0) weekTmp = 6;
                    from = to.AddDays(-1 * weekTmp);
                    return true;
                }
                if (rdBtnYesterday.Checked)
                {
                    to = DateTime.Now;
                    to = to.Date;
                    from = to.AddDays(-1);
                    to = from;
                    return true;
                }
                if (rdBtnToday.Checked)
                {
                    to = from = DateTime.Now;
                    from = from.Date;
                    to = from;
                    return true;
                }

                if (rdBtnSelfDef.Checked)
                {
                    // Time parts are dropped so the range covers whole days; a start later than
                    // the end returns false with both values still set.
                    from = this.txtFrom.Value;
                    from = from.Date;
                    to = this.txtTo.Value;
                    to = to.Date;
                    if (from > to)
                    {
                        return false;
                    }
                    return true;
                }
                // 无匹配项
                to = from = DateTime.Now;
                // Reached when no listed button is checked; to then ends almost one day after the
                // current time once the finally block runs.
                return false;
            }
            finally
            {
                // Runs on every exit from the try, including false returns and exceptions, and the
                // caller sees the change because to is an out parameter: midnight of a day becomes
                // 23:59:59.999 of that day.
                to = to.AddDays(1).AddMilliseconds(-1);
            }
        }

        #region //控制事件
        private void rdBtnHalfYear_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts these controls disabled; the four handlers wired in
            // InitializeComponent enable them only while their radio button is checked.
            this.cmbHalfYear.Enabled = this.rdBtnHalfYear.Checked;
        }

        private void rdBtnQuarter_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbQuarter.Enabled = this.rdBtnQuarter.Checked;
        }

        private void rdBtnMonth_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbMonth.Enabled = this.rdBtnMonth.Checked;
        }

        private void rdBtnSelfDef_CheckedChanged(object sender, EventArgs e)
        {
            this.txtFrom.Enabled = this.txtTo.Enabled = this.rdBtnSelfDef.Checked;
        }
        #endregion

        #region 设计器
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.rdBtnYesterday = new System.Windows.Forms.RadioButton();
            this.rdBtnToday = new System.Windows.Forms.RadioButton();
            this.rdBtnLastWeek = new System.Windows.Forms.RadioButton();
            this.rdBtnWeek = new System.Windows.Forms.RadioButton();
            this.labTo = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.DateTimePicker();
            this.txtFrom = new System.Windows.Forms.DateTimePicker();
            this.cmbMonth = new System.Windows.Forms.ComboBox();
            this.cmbQuarter = new System.Windows.Forms.ComboBox();
            this.cmbHalfYear = new System.Windows.Forms.ComboBox();
            this.rdBtnSelfDef = new System.Windows.Forms.RadioButton();
            this.rdBtnYear = new System.Windows.Forms.RadioButton();
            this.rdBtnLastYear = new System.Windows.Forms.RadioButton();
            this.rdBtnMonth = new System.Windows.Forms.RadioButton();
            this.rdBtnHalfYear = new System.Windows.Forms.RadioButton();
            this.rdBtnQuarter = new System.Windows.Forms.RadioButton();
            this.rdBtnUnlimit = new System.Windows.Forms.RadioButton();
            this.rdBtnLastMonth = new System.Windows.Forms.RadioButton();
            this.rdBtnThisMonth = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdBtnYesterday
            // 
            this.rdBtnYesterday.AutoSize = true;
            this.rdBtnYesterday.Location = new System.Drawing.Point(309, 45);
            this.rdBtnYesterday.Name = "rdBtnYesterday";
            this.rdBtnYesterday.Size = new System.Drawing.Size(47, 16);
            this.rdBtnYesterday.TabIndex = 75;
            this.rdBtnYesterday.Text = "昨日";
            this.rdBtnYesterday.UseVisualStyleBackColor = true;
            // 
            // rdBtnToday
            // 
            this.rdBtnToday.AutoSize = true;
            this.rdBtnToday.Location = new System.Drawing.Point(248, 45);
            this.rdBtnToday.Name = "rdBtnToday";
            this.rdBtnToday.Size = new System.Drawing.Size(47, 16);
            this.rdBtnToday.TabIndex = 76;
            this.rdBtnToday.Text = "今日";
            this.rdBtnToday.UseVisualStyleBackColor = true;
            // 
            // rdBtnLastWeek
            // 
            this.rdBtnLastWeek.AutoSize = true;
            this.rdBtnLastWeek.Location = new System.Drawing.Point(182, 45);
            this.rdBtnLastWeek.Name = "rdBtnLastWeek";
            this.rdBtnLastWeek.Size = new System.Drawing.Size(47, 16);
            this.rdBtnLastWeek.TabIndex = 73;
            this.rdBtnLastWeek.Text = "上周";
            this.rdBtnLastWeek.UseVisualStyleBackColor = true;
            // 
            // rdBtnWeek
            // 
            this.rdBtnWeek.AutoSize = true;
            this.rdBtnWeek.Location = new System.Drawing.Point(123, 45);
            this.rdBtnWeek.Name = "rdBtnWeek";
            this.rdBtnWeek.Size = new System.Drawing.Size(47, 16);
            this.rdBtnWeek.TabIndex = 74;
            this.rdBtnWeek.Text = "本周";
            this.rdBtnWeek.UseVisualStyleBackColor = true;
            // 
            // labTo
            // 
            this.labTo.AutoSize = true;
            this.labTo.Location = new System.Drawing.Point(174, 69);
            this.labTo.Name = "labTo";
            this.labTo.Size = new System.Drawing.Size(17, 12);
            this.labTo.TabIndex = 80;
            this.labTo.Text = "到";
            // 
            // txtTo
            // 
            this.txtTo.CustomFormat = "yyyy-MM-dd";
            this.txtTo.Enabled = false;
            this.txtTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.txtTo.Location = new System.Drawing.Point(192, 63);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(114, 21);
            this.txtTo.TabIndex = 79;
            // 
            // txtFrom
            // 
            this.txtFrom.CustomFormat = "yyyy-MM-dd";
            this.txtFrom.Enabled = false;
            this.txtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.txtFrom.Location = new System.Drawing.Point(56, 63);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(114, 21);
            this.txtFrom.TabIndex = 78;
            // 
            // cmbMonth
            // 
            this.cmbMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMonth.Enabled = false;
            this.cmbMonth.FormattingEnabled = true;
            this.cmbMonth.Items.AddRange(new object[] {"一月",
            "二月",
            "三月",
            "四月",
            "五月",
            "六月",
            "七月",
            "八月",
            "九月",
            "十月",
            "十一月",
            "十二月"});
            this.cmbMonth.Location = new System.Drawing.Point(362, 22);
            this.cmbMonth.Name = "cmbMonth";
            this.cmbMonth.Size = new System.Drawing.Size(61, 20);
            this.cmbMonth.TabIndex = 72;
            // 
            // cmbQuarter
            // 
            this.cmbQuarter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQuarter.Enabled = false;
            this.cmbQuarter.FormattingEnabled = true;
            this.cmbQuarter.Items.AddRange(new object[] {
            "一季度",
            "二季度",
            "三季度",
            "四季度"});
            this.cmbQuarter.Location = new System.Drawing.Point(234, 22);
            this.cmbQuarter.Name = "cmbQuarter";
            this.cmbQuarter.Size = new System.Drawing.Size(61, 20);
            this.cmbQuarter.TabIndex = 70;
            // 
            // cmbHalfYear
            // 
            this.cmbHalfYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHalfYear.Enabled = false;
            this.cmbHalfYear.FormattingEnabled = true;
            this.cmbHalfYear.Items.AddRange(new object[] {
            "上半年",
            "下半年"});
            this.cmbHalfYear.Location = new System.Drawing.Point(109, 22);
            this.cmbHalfYear.Name = "cmbHalfYear";
            this.cmbHalfYear.Size = new System.Drawing.Size(61, 20);
            this.cmbHalfYear.TabIndex = 68;
            // 
            // rdBtnSelfDef
            // 
            this.rdBtnSelfDef.AutoSize = true;
            this.rdBtnSelfDef.Location = new System.Drawing.Point(3, 67);
            this.rdBtnSelfDef.Name = "rdBtnSelfDef";
            this.rdBtnSelfDef.Size = new System.Drawing.Size(35, 16);
            this.rdBtnSelfDef.TabIndex = 77;
            this.rdBtnSelfDef.Text = "从";
            this.rdBtnSelfDef.UseVisualStyleBackColor = true;
            this.rdBtnSelfDef.CheckedChanged += new System.EventHandler(this.rdBtnSelfDef_CheckedChanged);
            // 
            // rdBtnYear
            // 
            this.rdBtnYear.AutoSize = true;
            this.rdBtnYear.Location = new System.Drawing.Point(3, 23);
            this.rdBtnYear.Name = "rdBtnYear";
            this.rdBtnYear.Size = new System.Drawing.Size(47, 16);
            this.rdBtnYear.TabIndex = 66;
            this.rdBtnYear.Text = "今年";
            this.rdBtnYear.UseVisualStyleBackColor = true;
            // 
            // rdBtnLastYear
            // 
            this.rdBtnLastYear.AutoSize = true;
            this.rdBtnLastYear.Location = new System.Drawing.Point(3, 0);
            this.rdBtnLastYear.Name = "rdBtnLastYear";
            this.rdBtnLastYear.Size = new System.Drawing.Size(47, 16);
            this.rdBtnLastYear.TabIndex = 65;
            this.rdBtnLastYear.Text = "去年";
            this.rdBtnLastYear.UseVisualStyleBackColor = true;
            // 
            // rdBtnMonth
            // 
            this.rdBtnMonth.AutoSize = true;
            this.rdBtnMonth.Location = new System.Drawing.Point(309, 23);
            this.rdBtnMonth.Name = "rdBtnMonth";
            this.rdBtnMonth.Size = new System.Drawing.Size(47, 16);
            this.rdBtnMonth.TabIndex = 71;
            this.rdBtnMonth.Text = "月份";
            this.rdBtnMonth.UseVisualStyleBackColor = true;
            this.rdBtnMonth.CheckedChanged += new System.EventHandler(this.rdBtnMonth_CheckedChanged);
            // 
            // rdBtnHalfYear
            // 
            this.rdBtnHalfYear.AutoSize = true;
            this.rdBtnHalfYear.Location = new System.Drawing.Point(56, 23);
            this.rdBtnHalfYear.Name = "rdBtnHalfYear";
            this.rdBtnHalfYear.Size = new System.Drawing.Size(47, 16);
            this.rdBtnHalfYear.TabIndex = 67;
            this.rdBtnHalfYear.Text = "半年";
            this.rdBtnHalfYear.UseVisualStyleBackColor = true;
            this.rdBtnHalfYear.CheckedChanged += new System.EventHandler(this.rdBtnHalfYear_CheckedChanged);
            // 
            // rdBtnQuarter
            // 
            this.rdBtnQuarter.AutoSize = true;
            this.rdBtnQuarter.Location = new System.Drawing.Point(182, 23);
            this.rdBtnQuarter.Name = "rdBtnQuarter";
            this.rdBtnQuarter.Size = new System.Drawing.Size(47, 16);
            this.rdBtnQuarter.TabIndex = 69;
            this.rdBtnQuarter.Text = "季度";
            this.rdBtnQuarter.UseVisualStyleBackColor = true;
            this.rdBtnQuarter.CheckedChanged += new System.EventHandler(this.rdBtnQuarter_CheckedChanged);
            // 
            // rdBtnUnlimit
            // 
            this.rdBtnUnlimit.AutoSize = true;
            this.rdBtnUnlimit.Location = new System.Drawing.Point(3, 88);
            this.rdBtnUnlimit.Name = "rdBtnUnlimit";
            this.rdBtnUnlimit.Size = new System.Drawing.Size(71, 16);
            this.rdBtnUnlimit.TabIndex = 81;
            this.rdBtnUnlimit.Text = "不限时间";
            this.rdBtnUnlimit.UseVisualStyleBackColor = true;
            // 
            // rdBtnLastMonth
            // 
            this.rdBtnLastMonth.AutoSize = true;
            this.rdBtnLastMonth.Location = new System.Drawing.Point(56, 45);
            this.rdBtnLastMonth.Name = "rdBtnLastMonth";
            this.rdBtnLastMonth.Size = new System.Drawing.Size(47, 16);
            this.rdBtnLastMonth.TabIndex = 76;
            this.rdBtnLastMonth.Text = "上月";
            this.rdBtnLastMonth.UseVisualStyleBackColor = true;
            // 
            // rdBtnThisMonth
            // 
            this.rdBtnThisMonth.AutoSize = true;
            this.rdBtnThisMonth.Checked = true;
            this.rdBtnThisMonth.Location = new System.Drawing.Point(3, 45);
            this.rdBtnThisMonth.Name = "rdBtnThisMonth";
            this.rdBtnThisMonth.Size = new System.Drawing.Size(47, 16);
            this.rdBtnThisMonth.TabIndex = 75;
            this.rdBtnThisMonth.TabStop = true;
            this.rdBtnThisMonth.Text = "本月";
            this.rdBtnThisMonth.UseVisualStyleBackColor = true;
            // 
            // DateRangePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rdBtnUnlimit);
            this.Controls.Add(this.rdBtnThisMonth);
            this.Controls.Add(this.rdBtnLastMonth);
            this.Controls.Add(this.rdBtnYesterday);
            this.Controls.Add(this.rdBtnToday);
            this.Controls.Add(this.rdBtnLastWeek);
            this.Controls.Add(this.rdBtnWeek);
            this.Controls.Add(this.labTo);
            this.Controls.Add(this.txtTo);
            this.Controls.Add(this.txtFrom);
            this.Controls.Add(this.cmbMonth);
            this.Controls.Add(this.cmbQuarter);
            this.Controls.Add(this.cmbHalfYear);
            this.Controls.Add(this.rdBtnSelfDef);
            this.Controls.Add(this.rdBtnYear);
            this.Controls.Add(this.rdBtnLastYear);
            this.Controls.Add(this.rdBtnMonth);
            this.Controls.Add(this.rdBtnHalfYear);
            this.Controls.Add(this.rdBtnQuarter);
            this.Name = "DateRangePicker";
            this.Size = new System.Drawing.Size(427, 106);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region 组件设计
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.RadioButton rdBtnYesterday;
        private System.Windows.Forms.RadioButton rdBtnToday;
        private System.Windows.Forms.RadioButton rdBtnLastWeek;
        private System.Windows.Forms.RadioButton rdBtnWeek;
        private System.Windows.Forms.Label labTo;
        private DateTimePicker txtTo;
        private DateTimePicker txtFrom;
        private ComboBox cmbMonth;
        private ComboBox cmbQuarter;
        private ComboBox cmbHalfYear;
        private RadioButton rdBtnSelfDef;
        private RadioButton rdBtnYear;
        private RadioButton rdBtnLastYear;
        private RadioButton rdBtnMonth;
        private RadioButton rdBtnHalfYear;
        private RadioButton rdBtnQuarter;
        private RadioButton rdBtnUnlimit;
        private RadioButton rdBtnLastMonth;
        private RadioButton rdBtnThisMonth;
        #endregion
    }
}
