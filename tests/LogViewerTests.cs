/*
 * Drives the LogViewer form end to end. It writes eleven warnings and an error through LogWriter
 * into a new file, then queries ten lines per page. It checks the listed columns, then checks that
 * clicking the page-2 link loads the last two entries. LogWriter.InnerLog is static and shared by
 * all tests, so the test points it at its own file with ReCreate first.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garveren.Fenvazo.Controls;
using Garveren.Fenvazo.Forms;
using Garveren.Fenvazo.Loggable;
using Xunit;

namespace Garveren.Fenvazo.Tests
{
    public class LogViewerTests
    {
        [Fact]
        public void ListsQueriedEntriesAndPageLinkShowsNextPage()
        {
            var log = (LogByFile)LogWriter.InnerLog;
            string path = TestUtil.TempFile();
            Assert.True(log.ReCreate(path, false));
            log.LogLevel = TraceLevel.Verbose;
            // Verbose lets every level through, so all twelve entries reach the file.
            for (int i = 0; i < 11; i++) LogWriter.LogWarning("entry " + i);
            LogWriter.LogError("last");
            // Entries reach the file from a writer thread, so the test waits until the last one is
            // on disk before querying.
            TestUtil.WaitFor(path, "last");

            using (var viewer = new LogViewer())
            {
                viewer.Show();
                // The viewer opens with the current log file's path already filled in.
                Assert.Equal(path, TestUtil.Find<TextBox>(viewer, "txtLogFile").Text);
                TestUtil.Find<ComboBox>(viewer, "cmbPageLines").SelectedItem = 10;
                var query = TestUtil.Find<Button>(viewer, "btnQuery");
                var list = TestUtil.Find<ListView>(viewer, "listView");
                query.PerformClick();
                // The query panel stays disabled until the results arrive.
                Assert.False(query.Enabled);
                // Pumps messages until the finished query enables the button again.
                TestUtil.Until(() => query.Enabled);

                Assert.Equal(10, list.Items.Count);
                var first = list.Items[0];
                // Columns are the line index padded to five digits, the time, the level label and
                // the content.
                Assert.Equal(new[] { "00003", "警告", "entry 0" }, new[] { first.SubItems[0].Text, first.SubItems[2].Text, first.SubItems[3].Text });
                Assert.Equal(((ILogInfo)first.Tag).Time.ToString("yyyy-MM-dd HH:mm:ss"), first.SubItems[1].Text);

                var pager = TestUtil.Find<AutoPageLinkCtrl>(viewer, "autoPageLinkCtrl");
                var page2 = pager.Controls.OfType<LinkLabel>().Single(l => l.Visible && l.Text == "2");
                // LinkLabel has no PerformClick, so the protected Control.OnClick is invoked by
                // reflection.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page2, new object[] { EventArgs.Empty });
                Assert.Equal(new[] { "entry 10", "last" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text));
                Assert.Equal("错误", list.Items[1].SubItems[2].Text);
                // CurPageIndex is zero-based, so the "2" link sets it to 1.
                Assert.Equal(1, pager.CurPageIndex);
            }
        }
    }
}
