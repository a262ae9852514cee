/*
 * Tests LogByFile against temp files. It checks the start line, one timestamped caller line before
 * each level's bracketed header, and the end line written by Dispose. It also covers append versus
 * overwrite on ReCreate and rolling to a .bak1 backup past MaxFileSize. Entries from many threads,
 * or written just before Dispose, must each appear once and whole. Writes happen in the
 * background, so most checks wait for text to appear before reading.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Garveren.Fenvazo.Loggable;
using Xunit;

namespace Garveren.Fenvazo.Tests
{
    public class LogByFileTests
    {
        /// <summary>
        /// Matches a yyyy-MM-dd HH:mm:ss.fff timestamp followed by two spaces at the start of a
        /// line.
        /// </summary>
        static readonly Regex TimeLine = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}  ");

        [Fact]
        public void WritesStartLineEachLevelWithItsTimeLineAndEndLine()
        {
            string path = TestUtil.TempFile();
            var log = new LogByFile(TraceLevel.Verbose, path, false);
            log.LogVerbose("v1");
            log.LogInfo("i1");
            log.LogWarning("w1");
            log.LogError("e1");
            log.LogException("x1", new InvalidOperationException("boom"));
            // Waits until the last entry's exception text is in the file before disposing and
            // reading.
            TestUtil.WaitFor(path, "boom");
            log.Dispose();

            string[] lines = File.ReadAllLines(path);
            Assert.StartsWith("*************Application start. ", lines[0]);
            string[] headers = { "[详细]v1", "[信息]i1", "[警告]w1", "[错误]e1", "[异常]x1" };
            for (int i = 0; i < headers.Length; i++)
            {
                int at = Array.FindIndex(lines, l => l.StartsWith(headers[i]));
                // Requiring at > 0 also keeps the start line ahead of every entry.
                Assert.True(at > 0, headers[i]);
                // The time line before each header names the caller's frame, this test method.
                Assert.Matches(TimeLine, lines[at - 1]);
                Assert.Contains(nameof(WritesStartLineEachLevelWithItsTimeLineAndEndLine), lines[at - 1]);
            }
            Assert.Contains("System.InvalidOperationException: boom", File.ReadAllText(path));
            Assert.Equal("本次日志结束", lines.Last());
        }

        [Fact]
        public void ReCreateAppendsOrOverwrites()
        {
            string path = TestUtil.TempFile();
            var log = new LogByFile(TraceLevel.Verbose, path, false);
            log.LogError("first");
            TestUtil.WaitFor(path, "first");

            // Appending keeps the earlier entry and adds a second start line. Overwriting leaves
            // one start line and drops the entry.
            Assert.True(log.ReCreate(path, true));
            string text = TestUtil.Read(path);
            Assert.Contains("first", text);
            Assert.Equal(2, Regex.Matches(text, "Application start").Count);

            Assert.True(log.ReCreate(path, false));
            text = TestUtil.Read(path);
            Assert.DoesNotContain("first", text);
            Assert.Single(Regex.Matches(text, "Application start"));
            log.Dispose();
        }

        [Fact]
        public void PastMaxFileSizeKeepsBackupAndStartsLiveFileAgain()
        {
            string path = TestUtil.TempFile();
            // An existing file opened for appending, as LogWriter's logger opens it.
            File.WriteAllText(path, "old\r\n");
            var log = new LogByFile(TraceLevel.Verbose, path, true);
            // A limit of 1 against an entry of 1100 * 1024 characters forces a roll. The big entry
            // must end up in .bak1, and the live file must restart empty.
            log.MaxFileSize = 1;
            string big = new string('x', 1100 * 1024);
            log.LogInfo(big);
            TestUtil.Until(() => File.Exists(path + ".bak1") && new FileInfo(path).Length == 0);
            Assert.Contains(big, TestUtil.Read(path + ".bak1"));

            log.LogInfo("after");
            TestUtil.WaitFor(path, "after");
            // After the roll, the live file holds only the small entry, under 1000 bytes.
            Assert.True(new FileInfo(path).Length < 1000);
            log.Dispose();
        }

        [Fact]
        public void StartingOnALogPastMaxFileSizeBacksItUpAndStartsAfresh()
        {
            string path = TestUtil.TempFile();
            // A pre-existing 11 MiB file is expected to be moved whole to .bak1 when the logger
            // opens it.
            File.WriteAllText(path, new string('x', 11 * 1024 * 1024));
            LogByFile log = null;
            // The logger is built on another thread, so a hanging constructor fails the Join
            // timeout instead of blocking the test run.
            var start = new Thread(() => log = new LogByFile(TraceLevel.Verbose, path, true));
            start.Start();
            Assert.True(start.Join(10000), "the constructor hangs");
            log.LogInfo("new");
            TestUtil.WaitFor(path, "new");
            log.Dispose();

            Assert.Equal(11 * 1024 * 1024, new FileInfo(path + ".bak1").Length);
            string[] lines = File.ReadAllLines(path);
            Assert.StartsWith("*************Application start. ", lines[0]);
            // Index 0 is the start line and index 1 the time line, so the new entry's header sits
            // at index 2.
            Assert.Equal("[信息]new", lines[2]);
        }

        [Fact]
        public void DisposeRightAfterLoggingWritesEveryEntryWholeThenTheEndLine()
        {
            // Logged from a new thread, whose short stack makes each call quick, as in a small program.
            string[] paths = Enumerable.Range(0, 100).Select(r => TestUtil.TempFile()).ToArray();
            var writer = new Thread(() =>
            {
                foreach (string path in paths)
                    using (var log = new LogByFile(TraceLevel.Verbose, path, false))
                        for (int i = 0; i < 50; i++) log.LogInfo("m" + i);
            });
            writer.Start();
            writer.Join();
            foreach (string path in paths)
            {
                string[] lines = File.ReadAllLines(path);
                // The 50 headers must appear in the order they were logged.
                Assert.Equal(Enumerable.Range(0, 50).Select(i => "[信息]m" + i), lines.Where(l => l.StartsWith("[")));
                Assert.All(lines.Skip(1).Where(l => !l.StartsWith("[")).Take(50), l => Assert.Matches(TimeLine, l));
                // The start line plus 50 pairs of time line and header take indexes 0 to 100. The
                // end line must come right after at 101, so nothing was lost or cut off by
                // Dispose.
                Assert.Equal("本次日志结束", lines[101]);
            }
        }

        [Fact]
        public void EntriesLoggedFromManyThreadsAllReachTheFileOnce()
        {
            string path = TestUtil.TempFile();
            var log = new LogByFile(TraceLevel.Verbose, path, false);
            var threads = Enumerable.Range(0, 8).Select(t => new Thread(() =>
            {
                for (int i = 0; i < 2000; i++) log.LogInfo(t + "-" + i);
            })).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());
            log.Dispose();

            string[] entries = File.ReadAllLines(path).Where(l => l.StartsWith("[信息]")).ToArray();
            // Eight threads times 2000 entries is 16000. Equal distinct and total counts mean no
            // entry was lost or duplicated.
            Assert.Equal(16000, entries.Distinct().Count());
            Assert.Equal(16000, entries.Length);
        }
    }
}
