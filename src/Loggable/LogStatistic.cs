/*
 * Collects the entries of one level in parse order, together with the times of the first and last
 * added; LogReader keeps one per level and adds each finished entry.
 */
using System;
using System.Collections.Generic;

namespace Garveren.Fenvazo.Loggable
{
    partial class LogByFile
    {
        /// <summary>记录某个级别的日志统计信息</summary>
        /// <remarks>此类线程不安全</remarks>
        private class LogStatistic : ILogStatistic
        {
            private readonly List<ILogInfo> infos;
            /// <summary>构造，需指定级别</summary>
            /// <param name="level">日志级别</param>
            public LogStatistic(EnumLogMessageLevel level)
            {
                LogLevel = level;
                infos = new List<ILogInfo>();
            }
            /// <summary>获取日志级别</summary>
            public EnumLogMessageLevel LogLevel { get; private set; }
            /// <summary>总数</summary>
            public int Count { get { return infos.Count; } }
            /// <summary>第一条记录的时间</summary>
            public DateTime FirstLogTime { get; private set; }
            /// <summary>最后一条记录的时间</summary>
            public DateTime LastLogTime { get; private set; }
            /// <summary>记录情</summary>
            public IList<ILogInfo> LogInfo { get { return infos; } }
            /// <summary>获取记录情报</summary>
            /// <param name="index">从零为开始序号</param>
            /// <returns>记录</returns>
            public ILogInfo GetLogInfo(int index)
            {
                // An index past the end gives null; a negative index reaches the list indexer,
                // which throws.
                if (index < infos.Count) return infos[index];
                return null;
            }
            /// <summary>添加一条日志记录</summary>
            /// <param name="info"></param>
            public void AddLogInfo(ILogInfo info)
            {
                // The times follow insertion order: FirstLogTime comes from the first entry added
                // and LastLogTime from the latest, not from the smallest and largest.
                if (infos.Count == 0)
                    FirstLogTime = info.Time;
                LastLogTime = info.Time;
                infos.Add(info);
            }
        }
    }
}
