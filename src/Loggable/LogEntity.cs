using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Garveren.Fenvazo.Loggable
{
    /// <summary>
    /// 内部使用的日志消息级别的枚举
    /// </summary>
    /// <remarks>
    /// 该枚举在内部会被映射到相关的日志级别，因此在使用的时候需要谨慎使用该枚举。
    /// </remarks>
    internal enum EnumInnerLogMessageLevel
    {
        /// <summary>
        /// 不记录日志
        /// </summary>
        None = 0,
        /// <summary>
        /// 详细信息
        /// </summary>
        Verbose = 1,
        /// <summary>
        /// 重要信息
        /// </summary>
        Information = 2,
        /// <summary>
        /// 警告信息
        /// </summary>
        Warning = 3,
        /// <summary>
        /// 错误信息
        /// </summary>
        Error = 4,
        /// <summary>
        /// 异常信息
        /// </summary>
        Exception = 5
    }

    /// <summary>
    /// 表示日志消息级别的枚举
    /// </summary>
    /// <remarks>
    /// 该枚举和<see cref="System.Diagnostics.TraceLevel"/>枚举基本对等，只是该枚举没有Off也即没有对此的处理关闭级别存在。
    /// <para>该日志等级会随日志一起被存储，主要用于日志读取器读取后对日志进行区分显示等操作</para>
    /// </remarks>
    public enum EnumLogMessageLevel
    {
        /// <summary>
        /// 详细信息
        /// </summary>
        [Description("详细")]
        Verbose = (int)EnumInnerLogMessageLevel.Verbose,
        /// <summary>
        /// 重要信息
        /// </summary>
        [Description("信息")]
        Information = (int)EnumInnerLogMessageLevel.Information,
        /// <summary>
        /// 警告信息
        /// </summary>
        [Description("警告")]
        Warning = (int)EnumInnerLogMessageLevel.Warning,
        /// <summary>
        /// 错误信息
        /// </summary>
        [Description("错误")]
        Error = (int)EnumInnerLogMessageLevel.Error,
        /// <summary>
        /// 异常信息
        /// </summary>
        [Description("异常")]
        Exception = (int)EnumInnerLogMessageLevel.Exception,
    }

    /// <summary>
    /// 表示日志详细信息的一个记录的项的接口
    /// </summary>
    public interface ILogInfo
    {
        /// <summary>
        /// 存储日志的时间
        /// </summary>
        DateTime Time { get; }
        /// <summary>
        /// 存储的日志在整个日志中的序号，该序号每次从0开始递增计数
        /// </summary>
        int LineIndex { get; }
        /// <summary>
        /// 存储的日志消息的日志级别
        /// </summary>
        EnumLogMessageLevel LogLevel { get; }
        /// <summary>
        /// 存储的日志发生的位置
        /// </summary>
        string Position { get; }
        /// <summary>
        /// 存储的日志的详细信息
        /// </summary>
        string Content { get; }
    }

    /// <summary>
    /// 表示日志启动行的一个记录的项的接口
    /// </summary>
    public interface ILogStartingInfo
    {
        /// <summary>
        /// 存储日志的时间
        /// </summary>
        DateTime Time { get; }
        /// <summary>
        /// 存储的日志在整个日志中的序号，该序号每次从0开始递增计数
        /// </summary>
        int LineIndex { get; }
    }

    /// <summary>
    /// Summary of the logs of a single level.
    /// </summary>
    internal interface ILogStatistic
    {
        /// <summary>
        /// The level that every entry counted here belongs to.
        /// </summary>
        EnumLogMessageLevel LogLevel { get; }
        int Count { get; }
        /// <summary>
        /// The index is read from 0 to Count - 1.
        /// </summary>
        ILogInfo GetLogInfo(int index);
        /// <summary>
        /// FirstLogTime and LastLogTime bound the times of the entries counted here.
        /// </summary>
        DateTime FirstLogTime { get; }
        DateTime LastLogTime { get; }
    }

    /// <summary>
    /// 表示一个日志记录器的接口
    /// </summary>
    public interface ILoggable : IDisposable
    {
        /// <summary>
        /// 指示日志功能对象是否正在运作
        /// </summary>
        bool Loggable { get; }
        /// <summary>
        /// 指示或设置日志记录器的日志等级的属性，只有日志等级不为<see cref="TraceLevel.Off"/>时，日志才会被记录
        /// </summary>
        TraceLevel LogLevel { get; set; }
        /// <summary>
        /// 指示或设置日志记录器的可用性，只有日志可用时，其他标准的日志记录方法才会真正记录日志
        /// </summary>
        bool IsLogable { get; }
        /// <summary>
        /// 最近一次发生的日志操作中的错误信息
        /// </summary>
        string ErrorMessage { get; }
        /// <summary>
        /// 存储日志记录器的内容到持久化对象中
        /// </summary>
        void Flush();
        /// <summary>
        /// 记录一条异常消息
        /// </summary>
        /// <param name="sMessage">消息的详细说明</param>
        /// <param name="exp">当前错误的异常信息对象</param>
        void LogException(string sMessage, Exception exp);
        /// <summary>
        /// 记录一条错误消息
        /// </summary>
        /// <param name="sMessage">记录的错误信息</param>
        void LogError(string sMessage);
        /// <summary>
        /// 记录一条警告消息
        /// </summary>
        /// <param name="sMessage">记录的警告信息</param>
        void LogWarning(string sMessage);
        /// <summary>
        /// 记录一条信息
        /// </summary>
        /// <param name="sMessage">记录的信息内容</param>
        void LogInfo(string sMessage);
        /// <summary>
        /// 记录一条详细信息
        /// </summary>
        /// <param name="sMessage">记录的详细信息内容</param>
        void LogVerbose(string sMessage);
    }

    /// <summary>
    /// 表示一个可读取自身日志的日志记录器的接口
    /// </summary>
    public interface IReadableLog : ILoggable, IReadable
    {
    }

    /// <summary>
    /// 表述异步查询日志的回调类型
    /// </summary>
    /// <param name="sender">日志读取器</param>
    /// <param name="totalPage">总的日志的页数</param>
    /// <param name="totalLogs">总的日志的行数</param>
    /// <param name="pageIdx">查询条件中建议页数索引</param>
    public delegate void QueryResultCallback(IReadable sender, int totalPage, int totalLogs, int pageIdx);
    /// <summary>
    /// 表述日志读取器的接口
    /// </summary>
    public interface IReadable
    {
        /// <summary>
        /// 读取器每次读取的记录的数目
        /// </summary>
        int OnePageCount { get; set; }
        /// <summary>
        /// 读取器的日志总数量
        /// </summary>
        int TotalCount { get; }
        /// <summary>
        /// 获得一个针对启动日志应用程序的详细日志信息
        /// </summary>
        /// <param name="pageIndex">日志的记录的序号</param>
        /// <returns>若查询成功则返回查询结果，否则返回 null</returns>
        ILogInfo[] GetLog(int pageIndex);
        /// <summary>
        /// 获得一个针对启动日志应用程序的记录，该记录会记录启动日志程序的每一个时间
        /// </summary>
        ILogStartingInfo[] GetLogStartingInfo();
        /// <summary>
        /// 根据查询条件进行查询，并返回符合结果的记录总数
        /// </summary>
        /// <param name="param">查询条件</param>
        /// <param name="totalLogs">返回总符合条件的记录数</param>
        /// <returns>返回应该显示的日志的总页数</returns>
        int Query(LogQueryParam param, out int totalLogs);
        /// <summary>
        /// 根据查询条件装配一个异步查询，并返回开始查询的结果
        /// </summary>
        /// <param name="param">查询条件</param>
        /// <param name="callback">异步查询的回调</param>
        /// <returns>查询开始后返回 <c>true</c>；否则返回 <c>false</c></returns>
        /// <remarks>
        /// <para>异步查询的结果会以事件形式通知</para>
        /// </remarks>
        bool AsyncQuery(LogQueryParam param, QueryResultCallback callback);
        /// <summary>
        /// 通知日志查询过程中发生的错误的回调
        /// </summary>
        event Action<string> HasQueryError;
    }
}
