/*
 * Holds one parsed entry: the line of its header, its level, the time from the line before it and
 * the caller position. LogReader fills Content once the entry's following lines have been
 * gathered.
 */
using System;

namespace Garveren.Fenvazo.Loggable
{
    partial class LogByFile
    {
        /// <summary>记录日志级别等信息的类</summary>
        private class LogInf : ILogInfo
        {
            public LogInf(int lnIdx, EnumLogMessageLevel level, DateTime time, string pos)
            {
                // lnIdx is 1-based and counts every line of the file, blank ones included.
                LineIndex = lnIdx;
                LogLevel = level;
                Time = time;
                Position = pos;
            }
            /// <summary>获取日志级别</summary>
            public EnumLogMessageLevel LogLevel { get; private set; }
            /// <summary>日志记录在日志文本内的行号</summary>
            public int LineIndex { get; private set; }
            /// <summary>日志的记录时间</summary>
            public DateTime Time { get; private set; }
            /// <summary>获取日志的代码位置</summary>
            public string Position { get; private set; }
            /// <summary>获取日志的内容</summary>
            public string Content { get; set; }
            public override string ToString()
            {
                return string.Format("第{0:D5}行[{1}]：{2:yyyy-MM-dd HH:mm:ss}，{3}\r\n{4}", LineIndex, LogLevel, Time, Position, Content);
            }
        }
    }
}
