/*
 * Makes Enter move focus the way Tab does inside one base control, by registering as an
 * application message filter while EnableFilter is true. Each key-down message is inspected before
 * dispatch. Enter in a non-button control inside the base control, and not on the exception list,
 * is swallowed and replaced by a sent Tab. Any key on the special list raises
 * OnUserPressSpecialKey and is swallowed, whichever control has focus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Controls
{
    public class Enter2TabHelper : IMessageFilter
    {
        private Control baseCtrl;
        private bool enabled = false;
        public event EventHandler<SpecialKeyEventArgs> OnUserPressSpecialKey;
        private List<Keys> specialKeys = new List<Keys>();
        private List<Control> exceptCtrls = new List<Control>();
        public Enter2TabHelper(Control ctrl)
        {
            if (null == ctrl) throw new Exception("基础控件不能为null");
            this.baseCtrl = ctrl;
        }
        public Enter2TabHelper(Control ctrl, IList<Keys> spclKeys) : this(ctrl)
        {
            if (null != spclKeys) this.specialKeys.AddRange(spclKeys);
        }
        public Enter2TabHelper(Control ctrl, IList<Control> exceptCtrls)
            : this(ctrl)
        {
            if (null != exceptCtrls) this.exceptCtrls.AddRange(exceptCtrls);
        }
        public Enter2TabHelper(Control ctrl, IList<Keys> spclKeys, IList<Control> exceptCtrls) :
            this(ctrl, spclKeys)
        {
            if (null != exceptCtrls) this.exceptCtrls.AddRange(exceptCtrls);
        }
        public bool EnableFilter
        {
            get { return this.enabled; }
            set
            {
                // The filter is registered or removed only on a real state change, so it is never
                // added twice or removed when absent.
                lock (this)
                {
                    if (this.enabled != value)
                    {
                        this.enabled = value;
                        if (this.enabled) Application.AddMessageFilter(this);
                        else Application.RemoveMessageFilter(this);
                    }
                }
            }
        }
        /// <summary>
        /// 截获键盘敲击消息
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public bool PreFilterMessage(ref Message m)
        {
            // Only key-down messages are examined; WParam holds the virtual key code, which is
            // cast straight to Keys.
            if (m.Msg == 0x100) //针对按键事件，主要的包括：WM_KEYFIRST = 0x0100,WM_KEYDOWN = 0x0100,WM_KEYUP = 0x0101,WM_CHAR = 0x0102,WM_DEADCHAR = 0x0103,WM_KEYLAST = 0x0108
            {
                Keys keyCode = (Keys)((int)m.WParam);
                // Enter is tested first, so listing Keys.Return among the special keys never
                // raises the event.
                if (keyCode == Keys.Return)
                {
                    Control ctrl = Control.FromHandle(m.HWnd);
                    // Only Enter inside the base control is taken, so other forms and dialogs keep
                    // it.
                    Control owner = Control.FromChildHandle(m.HWnd);
                    // FromHandle returns the window itself and gives null for a window that is not
                    // a WinForms control. The owner check uses FromChildHandle to find the nearest
                    // enclosing WinForms control.
                    if (!(ctrl is Button) && !this.exceptCtrls.Contains(ctrl) && owner != null && (owner == baseCtrl || baseCtrl.Contains(owner)))
                    {//非button，非例外控件
                        SendKeys.Send("{TAB}");//敲击Tab键
                        return true;
                    }
                    else return false;
                }
                else if (this.specialKeys.Contains(keyCode))
                {
                    try
                    {
                        if (null != this.OnUserPressSpecialKey) this.OnUserPressSpecialKey(this, new SpecialKeyEventArgs(keyCode));
                    }
                    catch (Exception e)
                    {
                        LogWriter.LogException("处理特殊键时出现异常", e);
                    }
                    // The key is consumed even when there is no subscriber or the handler throws.
                    return true;
                }
            }
            return false;
        }
    }
    public class SpecialKeyEventArgs : EventArgs
    {
        public SpecialKeyEventArgs(Keys key)
        {
            this.Keys = key;
        }

        public Keys Keys { get; private set; }
    }
}
