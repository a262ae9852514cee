/*
 * Runs the file log reader against a hand-written log that holds two sessions with five entries.
 * One entry spans two lines, the second start header has no trailing stars, and an end line closes
 * the file. The tests cover paging through Query and GetLog, filtering by level and by time, the
 * async callback path, and the error raised for a file that fits no entry form. Each test writes
 * its own file in a new temp folder, so no two tests share a file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Garveren.Fenvazo.Loggable;
using Xunit;

namespace Garveren.Fenvazo.Tests
{
    public class LogReaderTests
    {
        /// <summary>
        /// Each entry is a timestamp-and-position line followed by a bracketed level label with the
        /// content. The line after w's content has neither form and ends up in w's content.
        /// </summary>
        static string WriteLog()
        {
            string path = TestUtil.TempFile();
            File.WriteAllLines(path, new[] {
                "*************Application start. 2026-01-01 08:00:00*************",
                "2026-01-01 08:00:01.000  A.B ()",
                "[详细]v",
                "2026-01-01 08:00:02.000  A.B ()",
                "[信息]i",
                "2026-01-01 09:00:00.000  A.B ()",
                "[警告]w",
                "second line of w",
                "*************Application start. 2026-01-02 08:00:00",
                "2026-01-02 08:00:01.000  A.C ()",
                "[错误]e",
                "2026-01-02 08:00:02.000  A.C ()",
                "[异常]x",
                "本次日志结束" });
            return path;
        }

        /// <summary>
        /// Keeps only the first line of each content, so entries compare by their first line.
        /// </summary>
        static string[] Contents(ILogInfo[] logs)
        {
            return logs.Select(l => l.Content.Split('\n')[0]).ToArray();
        }

        [Fact]
        public void QueryPagesWhatWasWrittenAndReportsStarts()
        {
            string path = WriteLog();
            IReadable reader = LogByFile.CreateLogReader();
            reader.OnePageCount = 2;
            int total;
            // Five entries at two per page give 3 pages, which is the return value. The out total
            // carries the entry count.
            Assert.Equal(3, reader.Query(new LogQueryParam(path), out total));
            Assert.Equal(5, total);
            Assert.Equal(new[] { "v", "i" }, Contents(reader.GetLog(0)));
            Assert.Equal(new[] { "w", "e" }, Contents(reader.GetLog(1)));
            Assert.Equal(new[] { "x" }, Contents(reader.GetLog(2)));
            // A page past the last one gives an empty array.
            Assert.Empty(reader.GetLog(3));

            ILogInfo w = reader.GetLog(1)[0];
            Assert.Equal(7, w.LineIndex);
            Assert.Equal(new DateTime(2026, 1, 1, 9, 0, 0), w.Time);
            Assert.Equal("A.B ()", w.Position);
            Assert.Equal(EnumLogMessageLevel.Warning, w.LogLevel);
            // The continuation line is joined to the content with Environment.NewLine.
            Assert.Equal("w" + Environment.NewLine + "second line of w", w.Content);

            ILogStartingInfo[] starts = reader.GetLogStartingInfo();
            // The second start header is found even though it lacks trailing stars, and its time
            // is parsed.
            Assert.Equal(new[] { 1, 9 }, starts.Select(s => s.LineIndex));
            Assert.Equal(new[] { new DateTime(2026, 1, 1, 8, 0, 0), new DateTime(2026, 1, 2, 8, 0, 0) }, starts.Select(s => s.Time));
        }

        [Fact]
        public void QueryFiltersByLevelAndTimeRange()
        {
            string path = WriteLog();
            IReadable reader = LogByFile.CreateLogReader();
            int total;
            // The level works as a minimum: Warning keeps warnings, errors and exceptions. Total
            // stays 5, so it counts every entry in the file, not just those that pass the filter.
            reader.Query(new LogQueryParam(path, EnumLogMessageLevel.Warning), out total);
            Assert.Equal(5, total);
            Assert.Equal(new[] { "w", "e", "x" }, Contents(reader.GetLog(0)));

            // Both time bounds are inclusive: i and e sit exactly on the from and to times and are
            // kept, while v and x fall outside.
            reader.Query(new LogQueryParam(path, EnumLogMessageLevel.Verbose, new DateTime(2026, 1, 1, 8, 0, 2), new DateTime(2026, 1, 2, 8, 0, 1)), out total);
            Assert.Equal(new[] { "i", "w", "e" }, Contents(reader.GetLog(0)));
        }

        [Fact]
        public void AsyncQueryCallsBackWithPagesAndTotal()
        {
            string path = WriteLog();
            IReadable reader = LogByFile.CreateLogReader();
            reader.OnePageCount = 2;
            // Both start at -1, so a callback that never delivers totals fails the later asserts.
            int pages = -1, logs = -1;
            var done = new ManualResetEvent(false);
            // The callback can arrive on another thread, so completion is signalled through the
            // event.
            Assert.True(reader.AsyncQuery(new LogQueryParam(path), (sender, totalPage, totalLogs, pageIdx) =>
            {
                Assert.Same(reader, sender);
                // Calls with a negative page count are ignored here; only the call carrying totals
                // signals done.
                if (totalPage < 0) return;
                pages = totalPage;
                logs = totalLogs;
                done.Set();
            }));
            // The ten-second cap stops a lost callback from hanging the test.
            Assert.True(done.WaitOne(10000));
            Assert.Equal(3, pages);
            Assert.Equal(5, logs);
            // After the callback, pages can be read through GetLog just as after Query.
            Assert.Equal(new[] { "x" }, Contents(reader.GetLog(2)));
        }

        [Fact]
        public void FileThatIsNotALogRaisesQueryErrorAndFindsNothing()
        {
            string path = TestUtil.TempFile();
            File.WriteAllText(path, "hello\r\nworld\r\n");
            IReadable reader = LogByFile.CreateLogReader();
            string error = null;
            reader.HasQueryError += e => error = e;
            int total;
            // The first line that fits no expected form stops the query. Nothing is counted, and
            // HasQueryError gets a message with the one-based line number and that line's text.
            Assert.Equal(0, reader.Query(new LogQueryParam(path), out total));
            Assert.Equal(0, total);
            Assert.Equal("不符合规范的第1行：hello", error);
            Assert.Empty(reader.GetLog(0));
        }
    }
}
