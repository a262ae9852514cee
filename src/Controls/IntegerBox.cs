/*
 * Restricts a TextBox to a signed whole number and checks its range when focus leaves. KeyPress
 * swallows every printable key except digits and '-'; when negatives are allowed, '-' becomes a
 * single leading sign. TextChanged checks the whole text, including pasted text, and puts back the
 * last accepted text held in oldText. Leave parses the text as Int64 and, on a range or parse
 * error, shows a message box, selects all text and takes focus back. The value properties parse
 * the text again on every read and give 0 when it is empty or does not fit.
 */
using System;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Controls
{
    /// <summary>
    /// 带限制的整数类型框（小于或大于该指定的类型值），必写（无法设置内容时，默认为0）
    /// </summary>
    public partial class IntegerBox : TextBox
    {
        /// <summary>
        /// Guards TextChanged against re-checking the text it writes back itself during a rollback.
        /// </summary>
        private bool rollback;
        private bool _negatived = true;
        /// <summary>
        /// The default limits span all of Int64, and _Min is enforced only when _MinLimited is
        /// true.
        /// </summary>
        long m_lMin = Int64.MinValue;
        long m_lMax = Int64.MaxValue;

        public IntegerBox()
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
        [System.ComponentModel.Description("该控件对应的Int64值")]
        public Int64 _LongValue
        {
            get
            {
                try
                {
                    // Empty text, a lone "-" and numbers outside the Int64 range all read as 0.
                    if (this.Text.Length != 0)
                        return Int64.Parse(this.Text);
                    else
                        return 0;
                }
                catch { return 0; }
            }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("该控件对应的Int32值")]
        public int _IntValue
        {
            get
            {
                try
                {
                    // Parsed separately as Int32, so "3000000000" reads as 0 here while _LongValue
                    // gives 3000000000.
                    if (this.Text.Length != 0)
                        return Int32.Parse(this.Text);
                    else
                        return 0;
                }
                catch { return 0; }
            }
        }
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("该控件对应的UInt32值")]
        public UInt32 _UIntValue
        {
            // Read through Int64, so values above Int32.MaxValue keep their number. A negative
            // value wraps in the unchecked cast: "-1" reads as 4294967295.
            get { return (UInt32)_LongValue; }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("最小值")]
        public Int64 _Min
        {
            get { return m_lMin; }
            set { m_lMin = value; }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("最大值（如果最大值小于最小值，则将不对最大值进行限制）")]
        public Int64 _Max
        {
            get { return m_lMax; }
            set { m_lMax = value; }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("是否有最小值限制")]
        public bool _MinLimited { get; set; }

        #endregion

        private void IntegerBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar == '-')
                {//输入符号-处理
                    if (this._AllowNegatived)
                    {
                        // This is the text without the current selection, and '-' is put in front
                        // only if none is left. The keystroke is always consumed, so with
                        // negatives off, typing '-' never reaches the box.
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
                else
                {
                    // Any other printable key is swallowed. Control keys such as Backspace or the
                    // paste shortcut pass, and TextChanged checks what they produce.
                    if (!Char.IsControl(e.KeyChar))
                        e.Handled = true;
                }
            }
        }

        private void IntegerBox_Leave(object sender, EventArgs e)
        {
            if (this.DesignMode) return;

            string strError = null;
            // Empty text and a lone "-" count as not entered and are not checked.
            if (this.Text.Length != 0 && this.Text != "-")
            {
                try
                {
                    // A number too large for Int64, such as one with twenty digits, makes Parse
                    // throw and reports "无效的输入".
                    Int64 l = Int64.Parse(this.Text);
                    if (this._MinLimited && this._Min > l)
                        strError = "最小值为" + this._Min;

                    // The maximum applies only while _Min <= _Max; with _Min 10 and _Max 5, any
                    // large value passes.
                    if (this._Min <= this._Max && this._Max < l)
                        strError = "最大值为" + this._Max;
                }
                catch { strError = "无效的输入"; }
            }
            if (strError != null)
            {
                System.Windows.Forms.MessageBox.Show(strError, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Selects the whole text and takes focus back so the value can be retyped.
                this.SelectionStart = 0;
                this.SelectionLength = this.Text.Length;
                this.Focus();
            }
        }

        private void IntegerBox_TextChanged(object sender, EventArgs e)
        {
            if (!rollback)
            {
                String str = this.Text;
                for (int i = 0; i < str.Length; i++)
                {
                    if (char.IsDigit(str[i]))
                        continue;
                    // A non-digit is allowed only when it is a '-' at index 0 and negatives are
                    // allowed.
                    if (i != 0 || str[0] != '-' || !this._AllowNegatived)
                    {//回退 
                        rollback = true;
                        this.Text = oldText;
                        this.SelectionStart = this.Text.Length;
                        rollback = false;
                        return;
                    }
                }

                // Stored only after every character has passed, so it is always a valid rollback
                // target.
                oldText = str;
            }
        }

        /// <summary>
        /// Starts empty, so a bad first change clears the box.
        /// </summary>
        private string oldText = "";
    }
}
