using System;

namespace Garveren.Fenvazo.Async
{
    /// <summary>
    /// 异步事件队列
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class AsyncQueueE<T> : BaseAsyncQueue<T> where T : EventArgs
    {
        /// <summary>
        /// 触发回调事件
        /// </summary>
        private event EventHandler<T> dequeueCallback;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="dequeueCallback">触发回调</param>
        public AsyncQueueE(String name, EventHandler<T> dequeueCallback)
            : base(name)
        {
            this.dequeueCallback = dequeueCallback;
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="dequeueCallback">触发回调</param>
        public AsyncQueueE(EventHandler<T> dequeueCallback)
        {
            this.dequeueCallback = dequeueCallback;
        }
        /// <summary>
        /// 发射数据
        /// </summary>
        /// <param name="curData">当前数据</param>
        /// <returns>成功返回真，否则返回假</returns>
        protected override bool NotifyHasData(T curData)
        {
            // The queue itself is passed as sender. A null callback drops the item, and true is
            // returned either way, so the callback cannot report failure.
            if (dequeueCallback != null) dequeueCallback(this, curData);
            return true;
        }
    }
}
