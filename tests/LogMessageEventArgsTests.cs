/*
 * Checks that LogMessageEventArgs.ToString gives an HH:mm:ss clock time, then the label for the
 * level, then the message, and that a level value outside the enum gets the fallback label.
 */
using System;
using Garveren.Fenvazo.Loggable;
using Xunit;

namespace Garveren.Fenvazo.Tests
{
    public class LogMessageEventArgsTests
    {
        [Theory]
        [InlineData(EnumLogMessageLevel.Verbose, " 详细：")]
        [InlineData(EnumLogMessageLevel.Information, " 信息：")]
        [InlineData(EnumLogMessageLevel.Warning, " 警告：")]
        [InlineData(EnumLogMessageLevel.Error, " 错误：")]
        [InlineData(EnumLogMessageLevel.Exception, " 异常：")]
        [InlineData((EnumLogMessageLevel)99, " （未知）：")]
        public void ToStringGivesTimeAndLevelPrefixBeforeMessage(EnumLogMessageLevel level, string prefix)
        {
            // The time is taken before the args are built, so the parsed clock time must fall
            // between it and now. The one-second slack covers whole-second truncation: if before
            // is 08:00:00.700, the text reads 08:00:00, which is earlier than before.
            DateTime before = DateTime.Now;
            string text = new LogMessageEventArgs(level, "msg").ToString();
            Assert.Matches(@"^\d\d:\d\d:\d\d" + prefix + "msg$", text);
            TimeSpan time = TimeSpan.Parse(text.Substring(0, 8));
            Assert.InRange(time, before.TimeOfDay.Add(TimeSpan.FromSeconds(-1)), DateTime.Now.TimeOfDay);
        }
    }
}
