/*
 * Tests TimerMessageBox and MessageForm with one-second countdowns, so each dialog closes on its
 * own without user input. The countdown result is that of the default button, and the async
 * variants deliver it to a callback on another thread. MessageForm must keep its label and
 * visibility consistent when it is shown, updated, hidden and shown from a worker thread.
 */
using System.Threading;
using System.Windows.Forms;
using Garveren.Fenvazo.Forms;
using Xunit;

namespace Garveren.Fenvazo.Tests
{
    public class DialogTests
    {
        [Fact]
        public void CountdownClosesWithTheDefaultButtonsResult()
        {
            // For Yes/No, Button2 is No and Button1 is Yes. For RetryCancel, Button2 is Cancel.
            Assert.Equal(DialogResult.No, TimerMessageBox.ShowYesNo("continue?", MessageBoxDefaultButton.Button2, 1));
            Assert.Equal(DialogResult.Yes, TimerMessageBox.ShowYesNo("continue?", MessageBoxDefaultButton.Button1, 1));
            Assert.Equal(DialogResult.OK, TimerMessageBox.ShowError("failed", 1));
            Assert.Equal(DialogResult.OK, TimerMessageBox.ShowInfo("done", 1));
            Assert.Equal(DialogResult.Cancel, TimerMessageBox.Show("retry?", "caption", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, 1));
        }

        [Fact]
        public void AsyncDialogsHandTheResultToTheCallbackOnTheirOwnThread()
        {
            DialogResult result = DialogResult.None;
            Thread callbackThread = null;
            var done = new ManualResetEvent(false);
            // The callback records the result and its thread, then releases the waiting test
            // thread.
            AsyncDialogResult callback = (sender, e) =>
            {
                result = e.Result;
                callbackThread = Thread.CurrentThread;
                done.Set();
            };

            TimerMessageBox.AsyncYesNo("continue?", MessageBoxDefaultButton.Button2, callback, 1);
            Assert.True(done.WaitOne(10000));
            Assert.Equal(DialogResult.No, result);
            // The callback must not run on the test thread, which is blocked in WaitOne.
            Assert.NotSame(Thread.CurrentThread, callbackThread);

            // Reset re-arms the event, so the next wait only succeeds on the second callback.
            done.Reset();
            TimerMessageBox.AsyncShow("note", callback, 1);
            Assert.True(done.WaitOne(10000));
            Assert.Equal(DialogResult.OK, result);
        }

        [Fact]
        public void MessageFormShowsTextAndStaysHiddenAfterHideUntilDisplayFirst()
        {
            using (var form = new MessageForm(null))
            {
                var tips = TestUtil.Find<Label>(form, "labTips");
                form.DisplayFirst("first");
                Assert.True(form.Visible);
                Assert.Equal("first", tips.Text);

                form.DisplayNext("next");
                Assert.Equal("next", tips.Text);

                // After Hide, DisplayNext must neither show the form nor change the text; only
                // DisplayFirst brings it back. DoEvents lets any queued UI work run before the
                // check.
                form.Hide();
                form.DisplayNext("hidden");
                Application.DoEvents();
                Assert.False(form.Visible);
                Assert.Equal("next", tips.Text);

                form.DisplayFirst("again");
                Assert.True(form.Visible);
                Assert.Equal("again", tips.Text);
            }
        }

        [Fact]
        public void MessageFormShowsWorkerMessagesOnItsOwnThreadAndHidesThemselfAfterTheInterval()
        {
            using (var form = new MessageForm(null))
            {
                form.AutoHidenSeconds = 1;
                var tips = TestUtil.Find<Label>(form, "labTips");
                // The call comes from a worker thread and the update reaches the form later, so
                // the checks poll instead of reading right after Join.
                var worker = new Thread(() => form.DisplayFirst("from worker"));
                worker.Start();
                worker.Join();
                TestUtil.Until(() => form.Visible && tips.Text == "from worker");
                // With AutoHidenSeconds at 1, the form must hide itself within the five-second
                // wait.
                TestUtil.Until(() => !form.Visible, 5000);

                form.DisplayNext("from ui");
                TestUtil.Until(() => form.Visible && tips.Text == "from ui");
            }
        }
    }
}
