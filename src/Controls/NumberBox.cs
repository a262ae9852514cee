/*
 * Restricts a TextBox to digits only. KeyPress swallows printable non-digits, and TextChanged
 * restores the last all-digit text held in oldText for anything else, such as pasted letters. The
 * rollback flag stops that restore from being checked again.
 */
using System;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Controls
{
    /// <summary>
    /// 字符串数字的个数限制输入框（输入前面为零时，无法影响组合数字的内容）
    /// </summary>
    public partial class NumberBox : TextBox
    {
        private bool rollback;
        public NumberBox()
        {
            InitializeComponent();
        }

        private void NumberBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void NumberBox_TextChanged(object sender, EventArgs e)
        {
            if (!rollback)
            {
                String str = this.Text;
                // Text such as "12a" is replaced by the previous accepted text, and the caret
                // moves to the end.
                for (int i = 0; i < str.Length; i++)
                {
                    if (char.IsDigit(str[i]))
                        continue;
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

        private string oldText = "";
    }
}
