/*
 * Describes a log query: which file, the lowest level to keep and an optional time window, where
 * DateTime.MinValue means no bound on that side.
 */
using System;

namespace Garveren.Fenvazo.Loggable
{
    public class LogQueryParam
    {
        public LogQueryParam(string fileName, EnumLogMessageLevel level)
            : this(fileName, level, DateTime.MinValue, DateTime.MinValue) { }
        public LogQueryParam(string fileName)
            : this(fileName, EnumLogMessageLevel.Verbose, DateTime.MinValue, DateTime.MinValue) { }
        public LogQueryParam(string fileName, EnumLogMessageLevel level, DateTime from, DateTime to)
        {
            FileName = fileName;
            LogLevel = level;
            TimeFrom = from;
            TimeTo = to;
        }
        public string FileName { get; private set; }
        public EnumLogMessageLevel LogLevel { get; private set; }
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }

        /// <summary>是否指向相同的文件</summary>
        /// <param name="param">另一个查询参数</param>
        /// <returns>true:相同，否则不同</returns>
        public bool IsSameFile(LogQueryParam param)
        {
            // Only the file name is compared; LogReader uses this to keep already parsed entries
            // and just repaginate them with new filters.
            return param != null && FileName == param.FileName;
        }
        public override bool Equals(object obj)
        {
            LogQueryParam lqp = obj as LogQueryParam;
            // Equal only when file, level and both bounds all match exactly.
            return lqp != null && (FileName == lqp.FileName && LogLevel == lqp.LogLevel && TimeFrom == lqp.TimeFrom && TimeTo == lqp.TimeTo);
        }
        public override int GetHashCode()
        {
            // XOR of the four hashes, so parameters that are equal under Equals hash alike.
            return FileName.GetHashCode() ^ LogLevel.GetHashCode() ^ TimeFrom.GetHashCode() ^ TimeTo.GetHashCode();
        }
    }
}
