using System;

namespace Garveren.Fenvazo.Loggable
{
    partial class LogByFile
    {
        /// <summary>记录程序启动信息</summary>
        private class LogStartingInfo : ILogStartingInfo
        {
            public LogStartingInfo(int lnIdx, DateTime time)
            {
                // This is the 1-based line number of the start line in the file.
                LineIndex = lnIdx;
                Time = time;
            }
            /// <summary>获取程序启动时间日志的记录在日志文本内的行号</summary>
            public int LineIndex { get; private set; }
            /// <summary>获取程序启动的时间</summary>
            public DateTime Time { get; private set; }
            public override string ToString()
            {
                // The line number is zero-padded to five digits, for example 42 becomes "00042".
                return string.Format("第{0:D5}行：{1:yyyy-MM-dd HH:mm:ss}", LineIndex, Time);
            }
        }
    }
}
