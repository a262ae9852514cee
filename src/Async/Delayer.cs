/*
 * Runs an event handler once after a delay. Delay checks the callback and builds a private delayer
 * that keeps the sender and arguments and starts a System.Timers.Timer. When the timer elapses, it
 * is turned off and the callback runs with the stored values on the timer's thread, not the
 * calling one.
 */
using System;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Async
{
    /// <summary>
    /// 一个用于延迟执行委托代码的延迟器
    /// </summary>
    /// <remarks>
    /// 该类用于延迟事件的执行。
    /// 当需要阻塞代码一段时间再执行的时候通常会使用到该类
    /// </remarks>
    public class Delayer
    {
        #region 类成员
        public static void Delay(int interval, EventHandler callback)
        {
            // Uses a null sender and EventArgs.Empty.
            Delay(interval, callback, null, EventArgs.Empty);
        }

        public static void Delay(int interval, EventHandler callback, object sender, EventArgs e)
        {
            if (callback == null)
                throw new ArgumentNullException("callback", @"必须存在回调函数");
            // Delay returns at once without waiting for the callback.
            new EventHandlerDelayer(interval, callback, sender, e);
        }
        #endregion


        #region 延迟器包含的类
        /// <summary>
        /// 一个延迟调用定时器的类型，可以根据记录的定时器参数进行调用
        /// </summary>
        private class EventHandlerDelayer
        {
            private System.Timers.Timer timer;
            private object sender;
            private EventArgs args;
            private EventHandler callback;

            /// <summary>
            /// 构造一个事件延迟器的新实例，使用的是<c>System.Timers.Timer</c>类型的定时器。
            /// </summary>
            public EventHandlerDelayer(int interval, EventHandler callback, object sender, EventArgs e)
            {
                this.sender = sender;
                this.args = e;
                this.callback = callback;
                // The interval is in milliseconds, as the System.Timers.Timer constructor takes
                // it.
                timer = new System.Timers.Timer(interval);
                timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
                timer.Enabled = true;
            }

            private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                // The timer repeats by default, so it is switched off before the callback to stop
                // further Elapsed events.
                timer.Enabled = false;
                // Passes the stored sender, not the timer that raised the event.
                callback(this.sender, args);
            }
        }
        #endregion
    }
}
