/*
 * Builds the bracketed level headers and the session start marker from localized resources, and
 * maps a log line back to its level using those same strings. LogByFile writes with one instance,
 * and its own reader shares that instance, so writer and parser match on the exact text.
 */
using System;
using Garveren.Fenvazo.Properties;

namespace Garveren.Fenvazo.Loggable
{
    /// <summary>帮助类，定义日志头及判断串是日志的类型，日志头的范本"[详细]"</summary>
    internal class LogHeaderHelper
    {
        /// <summary>格式化字符串</summary>
        private const string HeadFormat = "[{0}]";
        /// <summary>日志的头符号</summary>
        public const char LogHeaderSymbol = '[';
        public LogHeaderHelper()
        {
            // The marker is a run of asterisks, the resource text and a space; ReCreate appends
            // the start time right after it.
            LogSymbol_Start = string.Format("*************{0} ", Resources.LogSymbol_Start);
            // Each header is the resource text in square brackets, which is why GetLogLevel checks
            // for '[' first.
            Verbose = string.Format(HeadFormat, Resources.LogHeader_Verbose);
            Info = string.Format(HeadFormat, Resources.LogHeader_Information);
            Warning = string.Format(HeadFormat, Resources.LogHeader_Warning);
            Error = string.Format(HeadFormat, Resources.LogHeader_Error);
            Exception = string.Format(HeadFormat, Resources.LogHeader_Exception);
        }
        /// <summary>开始一次日志的标识符</summary>
        public string LogSymbol_Start { get; private set; }
        /// <summary>详细日志头</summary>
        public string Verbose { get; private set; }
        /// <summary>信息日志头</summary>
        public string Info { get; private set; }
        /// <summary>警告日志头</summary>
        public string Warning { get; private set; }
        /// <summary>错误日志头</summary>
        public string Error { get; private set; }
        /// <summary>异常日志头</summary>
        public string Exception { get; private set; }
        /// <summary>解析日志级别，返回不含日志头的文本</summary>
        /// <param name="line">待分析的文本</param>
        /// <param name="content">返回除日志外的文本</param>
        /// <returns>解析后的级别，如果返回无则当中不含日志</returns>
        public EnumInnerLogMessageLevel GetLogLevel(string line, out string content)
        {
            EnumInnerLogMessageLevel ret = EnumInnerLogMessageLevel.None;
            content = null;
            // line must not be empty, since line[0] is read; ReadFromFile only passes non-empty
            // lines. Testing the first character skips the five prefix tests for most continuation
            // lines.
            if (line[0] == LogHeaderSymbol)
            {
                // The first header that prefixes the line wins; content is the rest of that line,
                // which is the first line of the message.
                if (line.StartsWith(Verbose))
                {
                    ret = EnumInnerLogMessageLevel.Verbose;
                    content = line.Substring(Verbose.Length);
                }
                else if (line.StartsWith(Info))
                {
                    ret = EnumInnerLogMessageLevel.Information;
                    content = line.Substring(Info.Length);
                }
                else if (line.StartsWith(Error))
                {
                    ret = EnumInnerLogMessageLevel.Error;
                    content = line.Substring(Error.Length);
                }
                else if (line.StartsWith(Warning))
                {
                    ret = EnumInnerLogMessageLevel.Warning;
                    content = line.Substring(Warning.Length);
                }
                else if (line.StartsWith(Exception))
                {
                    ret = EnumInnerLogMessageLevel.Exception;
                    content = line.Substring(Exception.Length);
                }
            }
            // None with null content when no header matches.
            return ret;
        }
        
    }
}
