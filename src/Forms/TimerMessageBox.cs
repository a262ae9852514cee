/*
 * Shows message boxes built on MessageBoxForm in one of two ways: modally on the caller's thread,
 * or on a separate background thread that reports the result through a callback. Every public
 * overload fills in defaults for caption, buttons, icon and default button, then hands off to one
 * of two full overloads: the static Show with an owner, or the static AsyncShow with a callback.
 * The synchronous path returns the DialogResult, or Abort if building or showing the form throws.
 * The asynchronous path builds a private instance holding the form, the callback and an unstarted
 * thread. Starting that thread runs ShowProc, which shows the dialog, disposes it and then passes
 * the result to the callback wrapped in DialogResultEventArgs. Every overload passes the showing
 * time in seconds through to MessageBoxForm unchanged.
 */
using System;
using System.Media;
using Garveren.Fenvazo;
using System.Threading;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Forms
{
    /// <summary>   
    /// 定时消失对话框类   
    /// </summary>   
    public class TimerMessageBox
    {
        /// <summary>
        /// Worker thread created in the constructor and started once by the private AsyncShow. Its
        /// entry point is ShowProc, so it lives as long as the dialog plus the callback.
        /// </summary>
        private readonly Thread showThread;
        /// <summary>
        /// Optional. Every overload without a callback parameter passes null, and ShowProc then
        /// skips the notification.
        /// </summary>
        private readonly AsyncDialogResult callback;
        /// <summary>
        /// Built on the thread that calls a public AsyncShow overload, but shown and disposed on
        /// showThread. Each instance uses it for exactly one dialog.
        /// </summary>
        private readonly MessageBoxForm form;

        // 默认需要显示的秒数-1为手动关闭
        internal const int DEF_SECS = -1;
        /// <summary>
        /// These captions are used when an overload takes no caption: DEF_CAPTION_OK for plain Show
        /// and AsyncShow, and the others for the YesNo, Error and Info families. DEF_CAPTION_OK and
        /// DEF_CAPTION_INFO hold the same text, so both families show the same caption unless one
        /// constant is changed.
        /// </summary>
        private const string DEF_CAPTION_OK = "提示";
        private const string DEF_CAPTION_YESNO = "请确认";
        private const string DEF_CAPTION_ERROR = "错误";
        private const string DEF_CAPTION_INFO = "提示";

        #region construct methods
        /// <summary>   
        /// 私有构造器   
        /// </summary>
        private TimerMessageBox(int showingSecs, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defBtn, AsyncDialogResult callback)
        {
            //构造定时消失的对话框   
            this.form = new MessageBoxForm(showingSecs, text, caption, buttons, icon, defBtn);
            this.callback = callback;
            // The thread only wraps ShowProc here. Nothing runs until AsyncShow starts it, so the
            // constructor returns with no window shown.
            this.showThread = new Thread(new ThreadStart(this.ShowProc));
            this.showThread.Name = "异步显示对话框";
            // Lowest priority lets other threads of the process be scheduled first while this
            // worker waits on the dialog.
            this.showThread.Priority = ThreadPriority.Lowest;
            // As a background thread it does not keep the process alive. If every foreground
            // thread ends while the dialog is open, the process exits, the dialog disappears and
            // the callback is never called.
            this.showThread.IsBackground = true;
        }

        /// <summary>
        /// 异步显示
        /// </summary>
        private void AsyncShow()
        {
            // Thread.Start may be called only once per thread, so each TimerMessageBox instance
            // shows one dialog, and the public overloads create a new instance every time. The
            // call returns at once, without waiting for the dialog.
            this.showThread.Start();
        }

        /// <summary>
        /// Runs entirely on showThread: first the dialog, then the callback, in that order. The
        /// callback therefore runs on this worker thread, not on the thread that asked for the
        /// dialog, so a callback that touches controls created on another thread has to marshal to
        /// that thread.
        /// </summary>
        private void ShowProc()
        {
            //ShowDialog内会自动启动消息循环来显示对应的对话框，不需要额外的MessageLoop   
            DialogResult d = DialogResult.None;
            // If ShowDialog throws, d keeps DialogResult.None, so the callback below still runs
            // and receives None instead of a button result.
            try
            {
                // ShowDialog runs its own message loop on this worker thread, so the dialog needs
                // no Application.Run and the thread ends only after the dialog closes. The closed
                // form is disposed.
                using (this.form) d = this.form.ShowDialog();
            }
            catch (System.Exception err)
            {
                // Only the exception message is logged here, while the callback failure below
                // passes the whole exception to LogException.
                LogWriter.LogError("通过TimerMessageBox显示信息错误：" + err.Message);
            }
            // A separate try keeps a callback failure from being logged as a display failure, and
            // lets the callback run even when showing the dialog failed.
            try
            {
                if (this.callback != null)
                {
                    // The sender is this TimerMessageBox instance, whose members are all private,
                    // so a callback can only use the Result from the event args.
                    this.callback(this, new DialogResultEventArgs(d));
                }
            }
            catch (Exception err)
            {
                //为防止回调方法出现异常，导致应用程序中断。务必捕捉所有异常
                LogWriter.LogException("TimerMessageBox回调处理对话框结果时出现异常", err);
            }
        }
        #endregion

        #region AsyncShow相关Overloads   
        /// <summary>
        /// Full asynchronous overload that every other AsyncShow, AsyncYesNo, AsyncError and
        /// AsyncInfo overload ends in. It returns before the dialog is shown, and the result
        /// reaches only the callback, if one is given. For example, AsyncShow("Saved", cb) arrives
        /// here with DEF_CAPTION_OK, OK, MessageBoxIcon.None, Button1, cb and -1 seconds.
        /// </summary>
        public static void AsyncShow(string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton,
            AsyncDialogResult callback,
            int showingSecs = DEF_SECS)
        {
            // The private constructor is reached only through here, so each call builds its own
            // form, callback reference and thread.
            TimerMessageBox d = new TimerMessageBox(showingSecs, text, caption, buttons, icon, defaultButton, callback);
            // With no arguments this call binds to the private instance AsyncShow, not to the
            // static overloads, which all need text.
            d.AsyncShow();
        }

        /// <summary>
        /// The shorter overloads each drop parameters and fill in MessageBoxIcon.None and
        /// MessageBoxDefaultButton.Button1 where these are missing. In all of them showingSecs
        /// stays last and optional, defaulting to DEF_SECS.
        /// </summary>
        public static void AsyncShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, buttons, icon, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }

        public static void AsyncShow(string text, string caption, MessageBoxButtons buttons, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }

        public static void AsyncShow(string text, string caption, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }

        /// <summary>
        /// With only text and a callback, the caption falls back to DEF_CAPTION_OK and the buttons
        /// to OK.
        /// </summary>
        public static void AsyncShow(string text, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_OK, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }


        /// <summary>
        /// Overloads from here down pass a null callback. The dialog still runs on its own thread,
        /// but its result is dropped once ShowProc has read it.
        /// </summary>
        public static void AsyncShow(string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton,
            int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, buttons, icon, defaultButton, null, showingSecs);
        }

        public static void AsyncShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, buttons, icon, MessageBoxDefaultButton.Button1, null, showingSecs);
        }

        public static void AsyncShow(string text, string caption, MessageBoxButtons buttons, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null, showingSecs);
        }

        public static void AsyncShow(string text, string caption, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null, showingSecs);
        }

        public static void AsyncShow(string text, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_OK, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null, showingSecs);
        }
        #endregion

        #region AsyncYesNo相关Overloads   

        #region 与AsyncShow类似

        /// <summary>
        /// YesNo overloads fix the buttons to YesNo and the icon to Question, and defaultButton
        /// picks which of the two is the default. Without a caption they use DEF_CAPTION_YESNO, so
        /// AsyncYesNo(text, cb) shows that caption with Button1, the Yes button, as default.
        /// </summary>
        public static void AsyncYesNo(string text,
            string caption,
            MessageBoxDefaultButton defaultButton,
            AsyncDialogResult callback,
            int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton, callback, showingSecs);
        }

        public static void AsyncYesNo(string text, string caption, MessageBoxDefaultButton defaultButton, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton, null, showingSecs);
        }

        public static void AsyncYesNo(string text, string caption, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }

        public static void AsyncYesNo(string text, string caption, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, null, showingSecs);
        }

        public static void AsyncYesNo(string text, MessageBoxDefaultButton defaultButton, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_YESNO, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton, callback, showingSecs);
        }

        public static void AsyncYesNo(string text, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_YESNO, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }

        public static void AsyncYesNo(string text, MessageBoxDefaultButton defaultButton, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_YESNO, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton, null, showingSecs);
        }

        public static void AsyncYesNo(string text, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_YESNO, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, null, showingSecs);
        }

        #endregion

        #endregion

        #region AsyncError相关Overloads   

        #region 与AsyncShow类似

        /// <summary>
        /// Error overloads always use the OK button and MessageBoxIcon.Error. Only the caption,
        /// callback and seconds vary, with DEF_CAPTION_ERROR filling a missing caption.
        /// </summary>
        public static void AsyncError(string text, string caption, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }

        public static void AsyncError(string text, string caption, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, null, showingSecs);
        }

        public static void AsyncError(string text, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }

        public static void AsyncError(string text, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, null, showingSecs);
        }

        #endregion

        #endregion

        #region AsyncInfo相关Overloads   

        #region 与AsyncShow类似

        /// <summary>
        /// Info overloads follow the Error ones, using MessageBoxIcon.Information and
        /// DEF_CAPTION_INFO as the fallback caption.
        /// </summary>
        public static void AsyncInfo(string text, string caption, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }

        public static void AsyncInfo(string text, string caption, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, null, showingSecs);
        }

        public static void AsyncInfo(string text, AsyncDialogResult callback, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_INFO, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, callback, showingSecs);
        }

        public static void AsyncInfo(string text, int showingSecs = DEF_SECS)
        {
            AsyncShow(text, DEF_CAPTION_INFO, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, null, showingSecs);
        }


        #endregion

        #endregion


        #region Show相关Overloads   

        /// <summary>
        /// Full synchronous overload that every Show, ShowYesNo, ShowError and ShowInfo overload
        /// ends in. It blocks the calling thread until the form closes and returns whatever the
        /// form reports. On any exception it logs the message and returns Abort, so Abort also
        /// stands for a failed display.
        /// </summary>
        public static DialogResult Show(IWin32Window owner,
            string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton,
            int showingSecs = DEF_SECS)
        {
            try
            {
                // The form is created inside the try, so a failure while building it is logged and
                // turned into Abort, just like a failure while showing it.
                // When owner is null, ShowDialog picks the active window as owner, as it does for
                // the ownerless overloads below. The closed form is disposed.
                using (MessageBoxForm form = new MessageBoxForm(showingSecs, text, caption, buttons, icon, defaultButton))
                    return form.ShowDialog(owner);
            }
            catch (System.Exception err)
            {
                LogWriter.LogError("通过TimerMessageBox显示信息错误：" + err.Message);
                return DialogResult.Abort;
            }
        }

        /// <summary>
        /// The owner overloads pass owner through unchanged and fill in the missing parameters with
        /// the same defaults as the asynchronous overloads.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult Show(IWin32Window owner, string text, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, DEF_CAPTION_OK, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showingSecs);
        }

        /// <summary>
        /// Same parameters as the full overload apart from owner, which it forwards as null.
        /// </summary>
        public static DialogResult Show(string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton,
            int showingSecs = DEF_SECS)
        {
            return Show(null, text, caption, buttons, icon, defaultButton, showingSecs);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, int showingSecs = DEF_SECS)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, int showingSecs = DEF_SECS)
        {
            return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult Show(string text, string caption, int showingSecs = DEF_SECS)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showingSecs);
        }

        /// <summary>
        /// Show("Done") becomes Show(null, "Done", DEF_CAPTION_OK, OK, MessageBoxIcon.None,
        /// Button1, -1) and returns what the form returns.
        /// </summary>
        public static DialogResult Show(string text, int showingSecs = DEF_SECS)
        {
            return Show(null, text, DEF_CAPTION_OK, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, showingSecs);
        }

        #endregion

        #region ShowYesNo相关Overloads   

        #region 与Show类似

        /// <summary>
        /// Synchronous YesNo family: YesNo buttons and the Question icon, returning what the form
        /// reports, or Abort when showing fails.
        /// </summary>
        public static DialogResult ShowYesNo(IWin32Window owner,
            string text,
            string caption,
            MessageBoxDefaultButton defaultButton,
            int showingSecs = DEF_SECS)
        {
            return Show(owner, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton, showingSecs);
        }

        public static DialogResult ShowYesNo(IWin32Window owner, string text, string caption, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult ShowYesNo(IWin32Window owner, string text, MessageBoxDefaultButton defaultButton, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, DEF_CAPTION_YESNO, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton, showingSecs);
        }

        public static DialogResult ShowYesNo(IWin32Window owner, string text, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, DEF_CAPTION_YESNO, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult ShowYesNo(string text,
            string caption,
            MessageBoxDefaultButton defaultButton,
            int showingSecs = DEF_SECS)
        {
            return Show(null, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton, showingSecs);
        }

        public static DialogResult ShowYesNo(string text, string caption, int showingSecs = DEF_SECS)
        {
            return Show(null, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult ShowYesNo(string text, MessageBoxDefaultButton defaultButton, int showingSecs = DEF_SECS)
        {
            return Show(null, text, DEF_CAPTION_YESNO, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton, showingSecs);
        }

        /// <summary>
        /// ShowYesNo("Delete?") becomes Show(null, "Delete?", DEF_CAPTION_YESNO, YesNo, Question,
        /// Button1, -1).
        /// </summary>
        public static DialogResult ShowYesNo(string text, int showingSecs = DEF_SECS)
        {
            return Show(null, text, DEF_CAPTION_YESNO, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, showingSecs);
        }

        #endregion

        #endregion

        #region ShowErr相关Overloads   

        #region 与Show类似

        /// <summary>
        /// Error family: the OK button with MessageBoxIcon.Error, with or without owner and
        /// caption. DEF_CAPTION_ERROR fills a missing caption.
        /// </summary>
        public static DialogResult ShowError(IWin32Window owner, string text, string caption, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult ShowError(string text, string caption, int showingSecs = DEF_SECS)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult ShowError(IWin32Window owner, string text, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, DEF_CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult ShowError(string text, int showingSecs = DEF_SECS)
        {
            return Show(null, text, DEF_CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, showingSecs);
        }


        #endregion

        #endregion

        #region ShowInfo相关Overloads   

        #region 与Show类似

        /// <summary>
        /// Info family: same shape as ShowError, but with MessageBoxIcon.Information and
        /// DEF_CAPTION_INFO.
        /// </summary>
        public static DialogResult ShowInfo(IWin32Window owner, string text, string caption, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult ShowInfo(string text, string caption, int showingSecs = DEF_SECS)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult ShowInfo(IWin32Window owner, string text, int showingSecs = DEF_SECS)
        {
            return Show(owner, text, DEF_CAPTION_INFO, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, showingSecs);
        }

        public static DialogResult ShowInfo(string text, int showingSecs = DEF_SECS)
        {
            return Show(null, text, DEF_CAPTION_INFO, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, showingSecs);
        }


        #endregion

        #endregion
    }

    /// <summary>
    /// Carries a dialog result to an AsyncDialogResult callback. ShowProc creates one per dialog
    /// after the form has closed.
    /// </summary>
    public class DialogResultEventArgs : EventArgs
    {
        public DialogResultEventArgs(DialogResult result)
        {
            this.Result = result;
        }

        /// <summary>
        /// The private setter means only the constructor sets this value, so a callback cannot
        /// change it.
        /// </summary>
        public DialogResult Result { get; private set; }
    }
}
