/*
 * Checks that LogWriter's static methods write through InnerLog and that LogByFile's TraceLevel
 * decides what is kept. Error drops warnings, Warning also keeps warnings and exceptions, and Off
 * drops errors and exceptions. The file is then read back through the same InnerLog cast to
 * IReadable to check content, levels and the recorded caller position.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Garveren.Fenvazo.Loggable;
using Xunit;

namespace Garveren.Fenvazo.Tests
{
    public class LogWriterTests
    {
        [Fact]
        public void WritesThroughInnerLogAndDropsWhatTheLevelDoesNotAdmit()
        {
            var log = (LogByFile)LogWriter.InnerLog;
            string path = TestUtil.TempFile();
            // InnerLog is shared by all tests, so it is pointed at a file of this test's own.
            Assert.True(log.ReCreate(path, false));

            log.LogLevel = TraceLevel.Error;
            LogWriter.LogWarning("dropped warning");
            LogWriter.LogError("kept error");
            log.LogLevel = TraceLevel.Warning;
            LogWriter.LogWarning("kept warning");
            LogWriter.LogException("kept exception", new Exception("boom"));
            log.LogLevel = TraceLevel.Off;
            LogWriter.LogError("dropped error");
            LogWriter.LogException("dropped exception", new Exception("boom"));
            log.LogLevel = TraceLevel.Warning;
            LogWriter.LogWarning("last");
            // Waits until the final entry appears in the file before reading it back.
            TestUtil.WaitFor(path, "last");

            var reader = (IReadable)LogWriter.InnerLog;
            int total;
            // All four kept entries fit on the single page returned.
            Assert.Equal(1, reader.Query(new LogQueryParam(path), out total));
            ILogInfo[] logs = reader.GetLog(0);
            // Text from the first '“' on is dropped, so each entry compares by the message passed
            // to LogWriter.
            Assert.Equal(new[] { "kept error", "kept warning", "kept exception", "last" }, logs.Select(l => l.Content.Split('“')[0]));
            Assert.Equal(new[] { EnumLogMessageLevel.Error, EnumLogMessageLevel.Warning, EnumLogMessageLevel.Exception, EnumLogMessageLevel.Warning }, logs.Select(l => l.LogLevel).ToArray());
            // The position is the caller of LogWriter, not LogWriter itself.
            Assert.All(logs, l => Assert.StartsWith(typeof(LogWriterTests).FullName + "." + nameof(WritesThroughInnerLogAndDropsWhatTheLevelDoesNotAdmit), l.Position));
        }
    }
}
