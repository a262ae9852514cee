/*
 * Tests the background queues and the delay helper. Items are pushed from the test thread, and the
 * test waits on ManualResetEvents set inside the callbacks, each wait with a five-second timeout.
 * The tests pin processing order and the named worker thread. They also pin the retry count for a
 * callback returning false, and that Queue throws before Start. Finally, Stop followed by Start
 * must neither repeat nor skip items still queued.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Garveren.Fenvazo.Async;
using Garveren.Fenvazo.Loggable;
using Xunit;

namespace Garveren.Fenvazo.Tests
{
    public class AsyncTests
    {
        /// <summary>
        /// Payload derived from EventArgs so it can be passed as the e of a (sender, e) handler.
        /// </summary>
        class Item : EventArgs
        {
            public int Value;
        }

        [Fact]
        public void QueuedItemsReachTheCallbackInOrderOnTheQueueThread()
        {
            var got = new List<int>();
            var threads = new List<string>();
            var done = new ManualResetEvent(false);
            var queue = new AsyncQueue<int>("numbers", n =>
            {
                got.Add(n);
                // The worker thread is expected to carry the name given to the constructor.
                threads.Add(Thread.CurrentThread.Name);
                if (n == 3) done.Set();
                return true;
            });
            queue.Start(ThreadPriority.Normal);
            for (int n = 1; n <= 3; n++) queue.Queue(n);
            // Stop comes only after the last item has been handled, so no item is still waiting
            // when the queue stops.
            Assert.True(done.WaitOne(5000));
            queue.Stop();
            Assert.Equal(new[] { 1, 2, 3 }, got);
            Assert.Equal(new[] { "numbers", "numbers", "numbers" }, threads);
        }

        [Fact]
        public void EventQueuePassesItselfAsSenderInOrder()
        {
            var got = new List<int>();
            var done = new ManualResetEvent(false);
            AsyncQueueE<Item> queue = null;
            queue = new AsyncQueueE<Item>((sender, e) =>
            {
                // The lambda reads the variable when it runs, after the assignment, which is why
                // queue is declared as null first.
                Assert.Same(queue, sender);
                got.Add(e.Value);
                if (e.Value == 2) done.Set();
            });
            queue.Start(ThreadPriority.Normal);
            queue.Queue(new Item { Value = 1 });
            queue.Queue(new Item { Value = 2 });
            Assert.True(done.WaitOne(5000));
            queue.Dispose();
            Assert.Equal(new[] { 1, 2 }, got);
        }

        [Fact]
        public void FailingItemIsTriedThreeTimesThenDropped()
        {
            var got = new List<int>();
            var done = new ManualResetEvent(false);
            var queue = new AsyncQueue<int>(n =>
            {
                got.Add(n);
                if (n == 2) done.Set();
                // Returning false marks a failure. The expected 1,1,1,2 means item 1 is handed
                // over three times in all before the queue moves on to 2.
                return n != 1;
            });
            queue.Start(ThreadPriority.Normal);
            queue.Queue(1);
            queue.Queue(2);
            Assert.True(done.WaitOne(5000));
            queue.Stop();
            Assert.Equal(new[] { 1, 1, 1, 2 }, got);
        }

        [Fact]
        public void QueueBeforeStartThrowsAndStopThenStartHandlesEachItemLeftOnceInOrder()
        {
            var got = new List<int>();
            var release = new ManualResetEvent(false);
            var firstStarted = new ManualResetEvent(false);
            var lastDone = new ManualResetEvent(false);
            AsyncQueue<int> queue = null;
            queue = new AsyncQueue<int>(n =>
            {
                if (n == 1)
                {
                    firstStarted.Set();
                    // Holds the worker inside item 1, so Stop and Start below happen while items 2
                    // and 3 are still queued.
                    release.WaitOne();
                }
                lock (got) got.Add(n);
                if (n == 3)
                {
                    // A handler may stop its own queue.
                    queue.Stop();
                    lastDone.Set();
                }
                return true;
            });
            // Before Start, Queue throws a plain Exception. Assert.Throws requires that exact
            // type, not a subclass.
            Assert.Throws<Exception>(() => queue.Queue(0));

            queue.Start(ThreadPriority.Normal);
            queue.Queue(1);
            queue.Queue(2);
            queue.Queue(3);
            Assert.True(firstStarted.WaitOne(5000));
            // Releases item 1 about 200 ms later. By then the main thread has called Stop and
            // Start, so the restart happens while the old worker is still busy.
            new Thread(() => { Thread.Sleep(200); release.Set(); }).Start();
            // The stopped thread ends after its current item; the new one goes on with the rest.
            queue.Stop();
            queue.Start(ThreadPriority.Normal);
            Assert.True(lastDone.WaitOne(5000));
            // Gives the Stop called from inside the handler time to take effect before Running is
            // checked.
            Thread.Sleep(100);
            Assert.False(queue.Running);
            // Exactly 1,2,3 means neither worker handled an item twice and none was lost.
            Assert.Equal(new[] { 1, 2, 3 }, got);
        }

        [Fact]
        public void LoglessQueueStopThenStartHandlesEachItemLeftOnceInOrder()
        {
            var got = new List<string>();
            var release = new ManualResetEvent(false);
            var firstStarted = new ManualResetEvent(false);
            var lastDone = new ManualResetEvent(false);
            // The same stop-and-restart scenario for the log-message queue, keyed on each
            // message's text.
            var queue = new AsyncQueueLogless((sender, e) =>
            {
                if (e.Message == "1")
                {
                    firstStarted.Set();
                    release.WaitOne();
                }
                lock (got) got.Add(e.Message);
                if (e.Message == "3") lastDone.Set();
            });
            queue.Start(ThreadPriority.Normal);
            foreach (string m in new[] { "1", "2", "3" })
                queue.Queue(new LogMessageEventArgs(EnumLogMessageLevel.Information, m));
            Assert.True(firstStarted.WaitOne(5000));
            new Thread(() => { Thread.Sleep(200); release.Set(); }).Start();
            queue.Stop();
            queue.Start(ThreadPriority.Normal);
            Assert.True(lastDone.WaitOne(5000));
            Thread.Sleep(100);
            queue.Dispose();
            Assert.Equal(new[] { "1", "2", "3" }, got);
        }

        [Fact]
        public void DelayCallsBackOnceWithSenderAndArgs()
        {
            object sender = new object();
            var args = new EventArgs();
            int calls = 0;
            object gotSender = null;
            EventArgs gotArgs = null;
            DateTime start = DateTime.Now, called = DateTime.MinValue;
            Delayer.Delay(100, (s, e) =>
            {
                called = DateTime.Now;
                gotSender = s;
                gotArgs = e;
                Interlocked.Increment(ref calls);
            }, sender, args);
            // The 600 ms sleep leaves room past the 100 ms delay, so a second call, if any, would
            // be counted.
            Thread.Sleep(600);
            Assert.Equal(1, calls);
            Assert.Same(sender, gotSender);
            Assert.Same(args, gotArgs);
            // Allows 10 ms below the requested delay for the coarse resolution of DateTime.Now.
            Assert.True(called - start >= TimeSpan.FromMilliseconds(90));

            // A null handler is rejected at once. The two-argument call also shows that sender and
            // args can be left out.
            Assert.Throws<ArgumentNullException>(() => Delayer.Delay(100, null));
        }
    }
}
