using System;

namespace Garveren.Fenvazo.Async
{
    /// <summary>
    /// 通用异步队列
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class AsyncQueue<T> : BaseAsyncQueue<T>
    {
        /// <summary>
        /// 出队回调
        /// </summary>
        /// <param name="state">当前队</param>
        /// <returns>成功返回真，否则返回假</returns>
        public delegate bool DequeueCallback(T state);

        /// <summary>
        /// 触发回调事件
        /// </summary>
        private event DequeueCallback dequeueCallback;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="dequeueCallback">触发回调</param>
        public AsyncQueue(String name, DequeueCallback dequeueCallback)
            : base(name)
        {
            this.dequeueCallback = dequeueCallback;
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="callback">触发回调</param>
        public AsyncQueue(DequeueCallback callback)
        {
            this.dequeueCallback = callback;
        }

        /// <summary>
        /// 发射数据
        /// </summary>
        /// <param name="curData">当前数据</param>
        /// <returns>成功返回真，否则返回假</returns>
        protected override bool NotifyHasData(T curData)
        {
            // The callback's result is returned as is. There is no null check here, so a null
            // callback throws NullReferenceException on the first item.
            return dequeueCallback(curData);
        }
    }
}
