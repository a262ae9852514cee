/*
 * Restricts a TextBox to a signed decimal number and checks its range when focus leaves. KeyPress
 * filters typed characters: it turns '-' into a leading sign and lets control keys through.
 * TextChanged checks the whole text, including pasted text, and puts back the last accepted text
 * held in oldText when it finds a bad character. Leave parses the text and, on a range or parse
 * error, shows a message box, selects all text and takes focus back. The value properties read the
 * text back and give 0 when it is empty or does not parse.
 */
using System;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Controls
{
    /// <summary>
    /// 带限制的浮动值类型框（小于或大于该指定的类型值），必写（无法设置内容时，默认为0）
    /// </summary>
    public partial class FloatBox : TextBox
    {
        /// <summary>
        /// Set while TextChanged writes oldText back, so the TextChanged raised by that write skips
        /// the check instead of running it again.
        /// </summary>
        private bool rollback;
        private bool _negatived = true;
        /// <summary>
        /// The defaults span the whole double range, and _Min is enforced only when _MinLimited is
        /// true.
        /// </summary>
        private double m_min = Double.MinValue;
        private double m_max = Double.MaxValue;

        public FloatBox()
        {
            InitializeComponent();
        }

        #region 属性
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("是否允许为负数")]
        public bool _AllowNegatived
        {
            get { return _negatived; }
            set { _negatived = value; }
        }
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("该控件对应的float值")]
        public float _FloatValue
        {
            get
            {
                try
                {
                    // Empty text and text that does not parse, such as a lone "-" or ".", both
                    // read as 0.
                    if (this.Text.Length != 0)
                        return float.Parse(this.Text);
                    else
                        return 0;
                }
                catch { return 0; }
            }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("该控件对应的Double值")]
        public Double _DoubleValue
        {
            get
            {
                try
                {
                    if (this.Text.Length != 0)
                        return double.Parse(this.Text);
                    else
                        return 0;
                }
                catch { return 0; }
            }
            set
            {
                Text = value.ToString();
            }
        }
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("最小值")]
        public double _Min
        {
            get { return m_min; }
            set { m_min = value; }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("最大值（如果最大值小于最小值，则将不对最大值进行限制）")]
        public double _Max
        {
            get { return m_max; }
            set { m_max = value; }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("是否有最小值限制")]
        public bool _MinLimited { get; set; }

        #endregion

        private void FloatBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits always reach the box, and '-' and '.' get their own rules below. Other
            // printable characters are swallowed, while control characters such as Backspace pass.
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar == '-')
                {//输入符号-处理
                    if (this._AllowNegatived)
                    {
                        // This is the text as it would be with the current selection removed. A
                        // '-' is put in front only if none is left: pressing '-' on "12" gives
                        // "-12" with the caret at the end, and pressing it again on "-12" changes
                        // nothing. The key itself is always consumed.
                        string s = this.Text.Substring(0, this.SelectionStart) + this.Text.Substring(this.SelectionStart + this.SelectionLength);
                        if (s.IndexOf('-') == -1)
                        {
                            this.Text = '-' + s;
                            this.SelectionStart = this.Text.Length;
                        }
                    }
                    e.Handled = true;
                    return;
                }
                else if (e.KeyChar == '.')
                {//输入符号.处理
                    // A second '.' is blocked only when a '.' stays outside the selection; typing
                    // '.' over a selected "3.5" is let through because the old point is replaced.
                    if ((this.Text.IndexOf('.') != -1) && ((this.Text.Substring(0, this.SelectionStart) + this.Text.Substring(this.SelectionStart + this.SelectionLength)).IndexOf('.') != -1))
                        e.Handled = true;
                    return;
                }
                else
                {
                    if (!Char.IsControl(e.KeyChar))
                        e.Handled = true;
                }
            }
        }

        private void FloatBox_Leave(object sender, EventArgs e)
        {
            if (this.DesignMode) return;

            string strError = null;

            // Empty text and a lone "-" count as not yet entered and raise no error.
            if (this.Text.Length != 0 && this.Text != "-")
            {
                try
                {
                    double f = double.Parse(this.Text);
                    if (this._MinLimited && this._Min > f)
                        strError = "最小值为" + this._Min;

                    // The maximum is checked only while _Min <= _Max. With _Min 0 and _Max 100,
                    // "150" gives "最大值为100".
                    if (this._Min <= this._Max && this._Max < f)
                        strError = "最大值为" + this._Max;
                }
                catch { strError = "无效的输入"; }
            }
            if (strError != null)
            {
                System.Windows.Forms.MessageBox.Show(strError, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Selects the whole text and returns focus so the value can be retyped.
                this.SelectionStart = 0;
                this.SelectionLength = this.Text.Length;
                this.Focus();
            }
        }

        private void FloatBox_TextChanged(object sender, EventArgs e)
        {
            if (!rollback)
            {
                String str = this.Text;
                bool bProcessPoint = true;
                // Accepts digits, a '-' only at index 0 and only the first '.'. For example,
                // "1.2." is rolled back to the last accepted text before it, and the caret moves
                // to the end.
                for (int i = 0; i < str.Length; i++)
                {
                    if (char.IsDigit(str[i]))
                        continue;
                    if (i == 0 && str[0] == '-')
                        continue;
                    else if (str[i] == '.' & bProcessPoint)
                    {
                        bProcessPoint = false;
                        continue;
                    }
                    else
                    {//回退 
                        rollback = true;
                        this.Text = oldText;
                        this.SelectionStart = this.Text.Length;
                        rollback = false;
                        return;
                    }
                }

                oldText = str;
            }
        }

        /// <summary>
        /// Holds the last text that passed the TextChanged check. It starts empty, so a bad first
        /// change restores an empty box.
        /// </summary>
        private string oldText = "";
    }
}
