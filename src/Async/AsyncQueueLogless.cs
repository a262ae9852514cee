/*
 * Passes log-message entries to one EventHandler<LogMessageEventArgs> given at construction, with
 * this queue as sender, by overriding NotifyHasData of its queue base class; the name-taking
 * constructor also passes the name to that base.
 */
using System;

using Garveren.Fenvazo.Loggable;

namespace Garveren.Fenvazo.Async
{
    /// <summary>
    /// 异步队列（日志类事件独立线程）
    /// </summary>
    class AsyncQueueLogless : BaseAsyncQueueLogless<LogMessageEventArgs>
    {
        private event EventHandler<LogMessageEventArgs> dequeueCallback;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="dequeueCallback">触发回调</param>
        public AsyncQueueLogless(String name, EventHandler<LogMessageEventArgs> dequeueCallback)
            : base(name)
        {
            this.dequeueCallback = dequeueCallback;
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="dequeueCallback">触发回调</param>
        public AsyncQueueLogless(EventHandler<LogMessageEventArgs> dequeueCallback)
        {
            this.dequeueCallback = dequeueCallback;
        }

        protected override bool NotifyHasData(LogMessageEventArgs curData)
        {
            if (dequeueCallback != null) dequeueCallback(this, curData);
            // Returns true even when no handler was supplied, so every entry reports success.
            return true;
        }
    }
}
