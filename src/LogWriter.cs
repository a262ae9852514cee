/*
 * Routes application log calls to one shared file logger. Each call is checked against the
 * logger's LogLevel before it is forwarded. The static constructor hooks process exit so the
 * logger is disposed there, writing out pending entries and the end mark.
 */
using System;
using System.Diagnostics;
using Garveren.Fenvazo.Loggable;

namespace Garveren.Fenvazo
{
    /// <summary>
    /// 应用程序的全局日志入口(线程安全)，日志写入<see cref="InnerLog"/>
    /// </summary>
    public static class LogWriter
    {
        /// <summary>
        /// 实际记录日志的对象：entry目录下log子目录里以entry文件名为主名的日志文件，级别由"LogLevel"开关设置
        /// </summary>
        public static ILoggable InnerLog { get; } = new LogByFile();

        /// <summary>进程退出时释放<see cref="InnerLog"/>，把尚未写入的日志及结束标记写入文件</summary>
        static LogWriter()
        {
            // This runs once, before the first use of any member. Without it, entries still
            // waiting at exit would not get their final write.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => InnerLog.Dispose();
        }

        /// <summary>记录一条异常消息，日志级别低于<see cref="TraceLevel.Error"/>时不记录</summary>
        /// <param name="sMessage">消息的详细说明</param>
        /// <param name="exp">当前错误的异常信息对象</param>
        public static void LogException(string sMessage, Exception exp)
        {
            // TraceLevel orders Off < Error < Warning < Info < Verbose. A level of Warning
            // therefore passes errors, exceptions and warnings, and Off blocks every call.
            if (InnerLog.LogLevel >= TraceLevel.Error) InnerLog.LogException(sMessage, exp);
        }
        /// <summary>记录一条错误消息，日志级别低于<see cref="TraceLevel.Error"/>时不记录</summary>
        /// <param name="sMessage">记录的错误信息</param>
        public static void LogError(string sMessage)
        {
            if (InnerLog.LogLevel >= TraceLevel.Error) InnerLog.LogError(sMessage);
        }
        /// <summary>记录一条警告消息，日志级别低于<see cref="TraceLevel.Warning"/>时不记录</summary>
        /// <param name="sMessage">记录的警告信息</param>
        public static void LogWarning(string sMessage)
        {
            if (InnerLog.LogLevel >= TraceLevel.Warning) InnerLog.LogWarning(sMessage);
        }
    }
}
