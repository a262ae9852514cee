using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Garveren.Fenvazo.Async
{
    /// <summary>
    /// 异步执行队列的基类，内部采用线程进行队列迭代
    /// </summary>
    /// <typeparam name="T">队列元素的类型</typeparam>
    /// <remarks>
    /// <para>
    /// 该类主要用于异步操作，需要完成两个基本操作：向队列中添加数据和迭代队列中的数据。
    /// </para>
    /// <para>
    /// 其中，添加数据只需要调用一个异步数据放入函数，该函数把数据放入对应的队列，然后由线程进行迭代处理。
    /// </para>
    /// <para>
    /// 迭代处理通过<see cref="NotifyHasData"/>回调虚函数，需要继续类实现该回调函数。
    /// 因为这个回调通常只涉及到队列数据的传递，并没有取得队列线程更方便的调用方式，
    /// 因此继承此类需要实现<see cref="NotifyHasData"/>虚函数，
    /// 在此函数中完成除了数据放入队列外的所有异步处理操作。
    /// 当然，若通过沿Windows消息队列进行方法调用可以完成此类功能，但考虑到Windows消息队列的数据传递缺乏类型安全性，
    /// 以及较难对单个队列线程进行管理，因此依然建议采用此类的方式进行异步队列操作处理。
    /// </para>
    /// </remarks>
    public abstract class BaseAsyncQueue<T> : IDisposable
    {
        // 指示线程是否运行的变量
        private volatile bool running = false;
        // 执行队列迭代的线程
        private Thread thread = null;
        // 执行线程等待信号
        private volatile AutoResetEvent waitHandle;
        // 异步队列内部维护的实际队列
        private volatile Queue<T> queue = new Queue<T>();
        // Clear 的次数，处理期间被清除的数据不再出队
        private volatile int clears = 0;

        /// <summary>
        /// 默认的队列名
        /// </summary>
        protected const string DEF_NAME = "(匿名队列)";

        /// <summary>
        /// A head item that fails this many times in a row is dropped. With 3, the handler is
        /// called three times for that item, and the fourth pass removes it instead of calling
        /// again.
        /// </summary>
        private const int TRY_TIMES = 3;

        /// <summary>
        /// 构造子，使用队列名初始化队列
        /// </summary>
        /// <param name="name">队列名</param>
        public BaseAsyncQueue(string name)
        {
            Name = name;
            // Auto-reset event: each Set releases one WaitOne and then resets. Several Queue calls
            // before the thread wakes collapse into one wake-up, so the loop drains by checking
            // Count rather than by counting signals.
            waitHandle = new AutoResetEvent(false);
        }
        /// <summary>
        /// 构造子，使用默认队列名初始化队列，等效于调用构造子<see cref="BaseAsyncQueue&lt;T&gt;BaseAsyncQueue(string)"/>传入<see cref="BaseAsyncQueue&lt;T&gt;DEF_NAME"/>
        /// </summary>
        protected BaseAsyncQueue()
            : this(DEF_NAME)
        {
        }
        /// <summary>
        /// 异步队列的析构函数，实际执行线程停止操作
        /// </summary>
        ~BaseAsyncQueue()
        {
            // Clears the running flag and signals the thread, and waits for it to end as Stop does.
            Stop();
        }
        /// <summary>
        /// 队列销毁函数
        /// </summary>
        public void Dispose()
        {
            Stop();
            waitHandle.Close();
        }

        /// <summary>
        /// 队列名
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 队列线程的执行状态
        /// </summary>
        public bool Running { get { return running; } }

        /// <summary>
        /// 启动队列线程
        /// </summary>
        /// <param name="priority">队列线程的优先级</param>
        public void Start(ThreadPriority priority)
        {
            // A second Start does nothing while a thread is held. After Stop, a new thread is
            // created over the same queue and processes the items left in it.
            if (thread == null)
            {
                // 创建线程
                thread = new Thread(new ThreadStart(AsyncProc));
                // 设置线程属性
                thread.Name = Name;
                thread.Priority = priority;
                // Background thread, so a started queue does not keep the process alive at exit.
                thread.IsBackground = true;
                // Set before the thread starts so the loop condition already holds on its first
                // check.
                running = true;
                // 启动执行线程
                thread.Start();
            }
        }
        /// <summary>
        /// 停止队列线程
        /// </summary>
        public void Stop()
        {
            if (thread != null)
            {
                // The flag is cleared before the signal, so the woken thread exits at its next
                // loop check. A handler call in progress still finishes.
                running = false;
                // 发布信号通知线程阻塞结束
                waitHandle.Set();
                // Called from another thread, Stop waits for the old thread to end, so a Start right
                // after it leaves one thread on the queue. A handler's own Stop does not wait.
                if (thread != Thread.CurrentThread) thread.Join();
                thread = null;
            }
        }

        /// <summary>
        /// 排队等待处理，调用者必须保证线程已经启动了
        /// </summary>
        public void Queue(T saver)
        {
            // Items are refused while no thread is held, including after Stop.
            if (thread == null)
                throw new Exception("队列线程尚未启动！");

            lock (queue)
            {
                queue.Enqueue(saver);
            }
            // 发布信号通知线程阻塞结束
            waitHandle.Set();
        }

        public void Clear()
        {
            lock (queue)
            {
                queue.Clear();
                ++clears;
            }
        }

        /// <summary>
        /// 实际线程的迭代处理函数
        /// </summary>
        /// <remarks>
        /// 迭代过程总是尝试处理队列首数据项，当处理失败时队列首的数据不会被删除，等待下次迭代处理时继续尝试。
        /// <para>当连续<see cref="TRY_TIMES"/>次尝试都失败时<see cref="TRY_TIMES"/>队列首的数据则会被删除。</para>
        /// </remarks>
        private void AsyncProc()
        {
            // Counts consecutive failures of the current head item only. It is reset on success or
            // when the item is dropped.
            int tryTimes = 0;
            T curData = default(T);
            int seenClears = 0;
            while (running)
            {
                // 等待队列线程的信号量
                if (queue.Count == 0)
                {
                    try
                    {
                        // No timeout: with an empty queue the thread waits here until Queue or
                        // Stop signals.
                        waitHandle.WaitOne();
                    }
                    catch (ThreadAbortException)
                    {
                        break;
                    }
                }
                else // 线程有信号量，则检查队列状态
                {
                    // 检查失败数据计数器，若超过上限则删除队列首数据
                    if (tryTimes >= TRY_TIMES)
                    {
                        // The drop happens before the next attempt, so a failing item gets exactly
                        // TRY_TIMES handler calls.
                        tryTimes = 0;
                        lock (queue)
                        {
                            if (queue.Count > 0)
                                queue.Dequeue();
                        }
                    }
                }

                // 获得队列数据
                lock (queue)
                {
                    // 检查队列中是否真的存在数据
                    if (queue.Count == 0)
                        continue;
                    // Peeks without removing, so the item stays at the head while it is handled
                    // and remains there to retry on failure.
                    curData = queue.First();
                    seenClears = clears;
                }

                // 将数据发送给数据处理者
                bool procResult = true;
                try
                {
                    // Called outside the lock, so Queue and Clear callers are not held up by a
                    // slow handler.
                    procResult = NotifyHasData(curData);
                }
                catch (Exception ex)
                {
                    // The exception is logged but procResult stays true, so a throwing handler's
                    // item is removed as if it had succeeded, with no retry.
                    LogWriter.LogException(string.Format("异步队列“{0}”发送队列数据异常", Name), ex);
                }
                finally
                {
                    // An item cleared while it was handled is gone already; it neither leaves the
                    // queue again nor counts a failure against the new head.
                    if (procResult || seenClears != clears)
                    {
                        tryTimes = 0;
                        lock (queue)
                        {
                            if (queue.Count > 0 && seenClears == clears)
                                queue.Dequeue();
                        }
                    }
                    else
                    {
                        // Only an explicit false return counts toward the drop limit, and each
                        // such failure logs one warning.
                        ++tryTimes;
                        LogWriter.LogWarning(string.Format("异步队列“{0}”数据处理失败，已经尝试{1}次，如果尝试{2}次失败数据将被删除，", Name, tryTimes, TRY_TIMES));
                    }
                }
            }
        }

        /// <summary>
        /// 队列唤醒回调函数，抽象函数积累类必须实现，以处理队列迭代到的数据
        /// </summary>
        /// <param name="curData">队列中带处理的数据项</param>
        /// <returns>是否处理成功，如果为 true 则该数据将从队列中移除，否则将延后处理</returns>
        protected abstract bool NotifyHasData(T curData);
    }
}
