/*
 * Parses a log file written by LogByFile into entries, session start points and per-level
 * statistics on a background thread, and pages the entries through PageInfo. AsyncQuery builds
 * fresh page info for the new filters and starts AsyncQueryProc. That method rereads the file only
 * when the file name differs from the last query; otherwise it repaginates the entries it already
 * holds. ReadFromFile walks start lines, time lines, header lines and continuation lines, and
 * hands each finished entry to FinishOneLog, which may report progress through the callback.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.IO;
using Garveren.Fenvazo.Templates;

namespace Garveren.Fenvazo.Loggable
{
    partial class LogByFile
    {
        /// <summary>定义日志读取行为</summary>
        private class LogReader : IReadable
        {
            /// <summary>(线程)查询线程</summary>
            private Thread queryThread;
            /// <summary>日志总数</summary>
            private int total = 0;
            /// <summary>默认每页日志数量</summary>
            private int onePageCount = 30;
            /// <summary>启动日志的信息集合</summary>
            private List<LogStartingInfo> startInfos = new List<LogStartingInfo>();
            /// <summary>所有日志集合</summary>
            private List<ILogInfo> allLogs = new List<ILogInfo>();
            /// <summary>日志统计集合，键是日志级别，值是日志记录信息(排除Off级别)</summary>
            private Dictionary<EnumLogMessageLevel, LogStatistic> logStats = new Dictionary<EnumLogMessageLevel, LogStatistic>();

            /// <summary>
            /// Null before the first query, so the first IsSameFile check fails and the file is
            /// read.
            /// </summary>
            private LogQueryParam oldParam;
            /// <summary>
            /// Replaced by every AsyncQuery with that query's level, time window and page size;
            /// GetLog needs it to exist.
            /// </summary>
            private PageInfo pageInfo;//翻页

            /// <summary>日志源</summary>
            /// <remarks>对日志源所有权的注释：拥有者日志类，构造者该类</remarks>
            private readonly LogByFile log;
            /// <summary>事件发送者</summary>
            /// <remarks>对日志源事件发送者的注释：拥有者自身，构造者日志类</remarks>
            private readonly IReadable eventSender;
            /// <summary>日志头帮助对象</summary>
            /// <remarks>对日志头帮助对象的注释：拥有者日志类或自身，构造者该类</remarks>
            private readonly LogHeaderHelper headerHelper;

            /// <summary>构造</summary>
            /// <param name="log">日志源对像，如果文件名是当前日志指向的文件，则使用日志写锁进行读取</param>
            /// <param name="lhh">日志级别帮助对象，null表示使用默认的格式生成</param>
            public LogReader(LogByFile log, LogHeaderHelper lhh)
            {
                this.log = log;
                headerHelper = lhh;
                // Without an owning log, callbacks see the reader itself as sender and it builds
                // its own headers; with one, callbacks see the log and headers are shared with the
                // writer.
                if (log == null)
                {
                    this.eventSender = this;
                    if (lhh == null) headerHelper = new LogHeaderHelper();
                }
                else
                {
                    this.eventSender = log;
                    if (lhh == null) headerHelper = log.logHeader;
                }
            }
            /// <summary>构造</summary>
            /// <param name="log">日志源对像，如果文件名是当前日志指向的文件，则使用日志写锁进行读取</param>
            public LogReader(LogByFile log) : this(log, null) { }
            /// <summary>构造</summary>
            /// <param name="lhh">日志级别帮助对象，null表示使用默认的格式生成</param>
            public LogReader(LogHeaderHelper lhh) : this(null, lhh) { }
            /// <summary>构造</summary>
            public LogReader() : this(null, null) { }
            /// <summary>查询日志时发生错误事件</summary>
            public event Action<string> HasQueryError;
            /// <summary>查询日志时通知错误事件</summary>
            /// <param name="error">错误信息</param>
            private void NotifyQueryError(string error)
            {
                // A handler on the reader takes precedence; otherwise the error goes to the owning
                // log's event, and with neither it is dropped.
                if (HasQueryError != null) HasQueryError(error);
                else if (log != null) log.NotifyQueryError(error);
            }
            #region IReadableLog
            /// <summary>获取或设置每页的记录数</summary>
            public int OnePageCount { get { return onePageCount; } set { if (value > 0) onePageCount = value; } }
            /// <summary>日志数量</summary>
            public int TotalCount { get { return total; } }
            /// <summary>根据查询参数同步查询</summary>
            /// <param name="param">参数</param>
            /// <param name="totalLogs">系统日志总数</param>
            /// <returns>满足级别的日志页数</returns>
            public int Query(LogQueryParam param, out int totalLogs)
            {
                // Queries cannot overlap because they share total, the entry lists and pageInfo.
                if (queryThread != null)
                {
                    if (queryThread.IsAlive)
                        throw new Exception("上次分析尚未结束");
                }
                // No callback is passed, so nothing is reported until Join returns.
                AsyncQuery(param, null);
                queryThread.Join();
                totalLogs = total;
                // Pages counts only pages matching the level and time filters, while totalLogs
                // counts every parsed entry.
                return pageInfo.Pages;
            }
            /// <summary>根据查询参数异步查询</summary>
            /// <param name="param">参数</param>
            /// <param name="callback">回调方法</param>
            /// <returns>是否成功启动异步查询</returns>
            public bool AsyncQuery(LogQueryParam param, QueryResultCallback callback)
            {
                if (queryThread != null)
                {
                    if (queryThread.IsAlive)
                        throw new Exception("上次分析尚未结束");
                }
                // pageInfo is replaced before the thread starts, so GetLog calls during parsing
                // see the new pages as they grow.
                pageInfo = new PageInfo(this, param);
                queryThread = new Thread(AsyncQueryProc);
                queryThread.Name = "日志分析线程";
                queryThread.Priority = ThreadPriority.BelowNormal;
                queryThread.IsBackground = true;
                // Parameter and callback travel as one object array because the thread start takes
                // a single object.
                queryThread.Start(new object[] { param, callback });
                return true;
            }
            #endregion
            #region 成员
            /// <summary>重置统计信息</summary>
            private void Reset()
            {
                total = 0;
                startInfos.Clear();
                logStats.Clear();
                allLogs.Clear();
                // Every level value gets a statistic up front, since FinishOneLog indexes logStats
                // by the entry's level without checking.
                foreach (EnumLogMessageLevel lvl in TEnumWrapper<EnumLogMessageLevel>.AllValues)
                    logStats.Add(lvl, new LogStatistic(lvl));
            }
            /// <summary>异步解析是否符合条件的日志</summary>
            /// <param name="param">初始参数</param>
            private void AsyncQueryProc(object param)
            {
                QueryResultCallback callback = null;
                try
                {
                    object[] pms = param as object[];
                    LogQueryParam p = (LogQueryParam)pms[0];
                    callback = (QueryResultCallback)pms[1];
                    // For the same file, entries parsed earlier are only repaginated under the new
                    // filters, and the file is not read again.
                    if (p.IsSameFile(oldParam)) pageInfo.AnalyseIfRequire();
                    else
                    {
                        oldParam = p;
                        Reset();
                        ReadFromFile(callback);
                    }
                    // Returning from try still runs finally, so the callback gets one final call
                    // both on success and after an error.
                    return;
                }
                catch (Exception ex)
                {
                    // A failed query reports no entries through total; lists parsed before the
                    // failure are kept.
                    total = 0;
                    LogWriter.LogException("异步查询日志：", ex);
                    NotifyQueryError(ex.Message);
                }
                finally
                {
                    CallBack(callback, true);
                }
            }
            /// <summary>回调解析结果</summary>
            /// <param name="callback">回调的目标方法</param>
            /// <param name="finished">是否结束所有</param>
            private void CallBack(QueryResultCallback callback, bool finished)
            {
                if (callback != null)
                {
                    // The last page index is reported, or 0 when there are no pages; with 3 pages
                    // it is 2.
                    int pgidx = pageInfo.Pages - 1;
                    if (pgidx == -1) pgidx = 0;
                    // Final calls pass the page count; progress calls pass -1 in its place so the
                    // receiver can tell them apart.
                    if (finished) callback(eventSender, pageInfo.Pages, total, pgidx);
                    else callback(eventSender, -1, total, pgidx);
                }
            }
            /// <summary>从指定参数规定的文件中读取符合条件的日志文件</summary>
            /// <param name="callback">回调方法</param>
            private void ReadFromFile(QueryResultCallback callback)
            {
                bool locked = false;
                try
                {
                    // Only the file the owning log is writing is read under its file lock, so no
                    // batch, rotation or reopen happens mid-read; other files are read without
                    // locking.
                    if (log != null && oldParam.FileName == log.LogFileName)
                        locked = log.Lock();
                    // FileShare.ReadWrite is needed because the writer keeps the file open for
                    // writing; Encoding.Default matches the writer.
                    using (StreamReader sr = new StreamReader(new FileStream(oldParam.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                    {
                        DateTime logTime = DateTime.MinValue;
                        int lnIdx = 0;
                        StringBuilder content = new StringBuilder();
                        LogInf info = null;
                        EnumInnerLogMessageLevel level = EnumInnerLogMessageLevel.None;
                        // The position of an entry sits on the time line just before its header,
                        // so the previous line is kept.
                        string prevLine = null;
                        string line = sr.ReadLine();
                        while (line != null)
                        {
                            // Counted before any check, so line numbers are 1-based and include
                            // blank lines, which are otherwise skipped.
                            lnIdx++;
                            if (line != null && line.Length > 0)
                            {
                                // logTime is MinValue while the parser looks for a time line; once
                                // a time is found, the next line is expected to hold the level
                                // header.
                                if (logTime == DateTime.MinValue)
                                {
                                    //找开始时间行的情况：读到日志开始头标识符或者发现日志头
                                    if (line.StartsWith(headerHelper.LogSymbol_Start))
                                    {
                                        //日志刚开始：可能是日志开始头“************Application start. 2009-12-02 15:20:48”
                                        //也可能是程序中的可用的字符串：“********gghohgusdhonjsogdf”
                                        DateTime startTime;
                                        // A start line is accepted only if the text after the
                                        // marker is long enough for StartTimeFormat (19
                                        // characters), begins with a digit and parses as a date;
                                        // anything else is kept as message text.
                                        if (line.Length >= headerHelper.LogSymbol_Start.Length + StartTimeFormat.Length && Char.IsDigit(line[headerHelper.LogSymbol_Start.Length]) && DateTime.TryParse(line.Substring(headerHelper.LogSymbol_Start.Length, StartTimeFormat.Length), out startTime))
                                        {
                                            prevLine = line;
                                            line = sr.ReadLine();
                                            // continue skips the prevLine and ReadLine steps at
                                            // the bottom of the loop, which were just done here.
                                            FoundAppStarting(startTime, lnIdx);
                                            continue;
                                        }
                                        //否则作为附加的日志内容，此行继续添加
                                        content.AppendLine();
                                        content.Append(line);
                                    }
                                    else
                                    {
                                        //否则找日志时间
                                        if (line.Length > LogTimeFormat.Length && Char.IsDigit(line[0])
                                            && line[LogTimeFormat.Length - 1] == ' ' && line[LogTimeFormat.Length - 2] == ' ')
                                        {
                                            // A time line has at least 26 characters: 23 for the
                                            // time, spaces at positions 23 and 24, then the
                                            // position text. Only the first 23 are parsed, and a
                                            // failed parse leaves logTime at MinValue.
                                            DateTime.TryParse(line.Substring(0, LogTimeFormat.Length - 2), out logTime);
                                        }
                                        //验证日志规范性
                                        if (logTime == DateTime.MinValue)
                                        {
                                            // A line that is neither a start line nor a time line
                                            // before any entry means the file is not in this
                                            // format, and parsing stops with no entries.
                                            if (info == null)
                                            {
                                                //提示日志不符合规范
                                                NotifyFormatError(lnIdx, line);
                                                // Returning skips the closing FinishOneLog; finally
                                                // still releases the lock.
                                                return;
                                            }
                                            else
                                            {
                                                // Once an entry exists, such lines continue its
                                                // message, each on its own line.
                                                content.AppendLine();
                                                content.Append(line);
                                            }
                                        }
                                    }
                                }
                                //若已经确定了日志时间
                                else
                                {
                                    string remain;
                                    //解析本条日志的级别
                                    level = headerHelper.GetLogLevel(line, out remain);
                                    if (level != EnumInnerLogMessageLevel.None)
                                    {
                                        if (info != null)
                                        {
                                            // The previous entry is closed only now, when the next
                                            // header shows its content is complete.
                                            FinishOneLog(info, content, callback);
                                        }
                                        // The position comes from the previous line, after the
                                        // time part. logTime is reset so the parser looks for the
                                        // next time line again.
                                        info = new LogInf(lnIdx, (EnumLogMessageLevel)level, logTime, prevLine.Substring(LogTimeFormat.Length));
                                        // The rest of the header line starts the content; the cast
                                        // above maps the header level to the public enum by
                                        // underlying value.
                                        content.Append(remain);
                                        logTime = DateTime.MinValue;
                                    }
                                    else //附加未知级别的为当前行的下一行，或者程序使用了自定义格式，只有统一自定义格式分析程序才正确
                                    {
                                        content.AppendLine();
                                        content.Append(line);
                                    }
                                }
                            }
                            // Updated for every line, blank ones included.
                            prevLine = line;
                            line = sr.ReadLine();//如果不可读了就退出
                        }
                        // The last entry has no following header, so it is closed after the loop.
                        if (info != null)
                        {
                            FinishOneLog(info, content, callback);
                        }
                        return;
                    }
                }
                finally
                {
                    if (locked) log.Unlock();
                }
            }
            /// <summary>报告非法的日志格式</summary>
            private void NotifyFormatError(int lnIdx, string line)
            {
                NotifyQueryError(string.Format("不符合规范的第{0}行：{1}", lnIdx, line));
            }
            /// <summary>发现程序开始启动记录</summary>
            /// <param name="time">程序开始时间</param>
            /// <param name="lnIdx">所在行号</param>
            private void FoundAppStarting(DateTime time, int lnIdx)
            {
                LogStartingInfo info = new LogStartingInfo(lnIdx, time);
                startInfos.Add(info);
            }
            /// <summary>完成分析一条日志</summary>
            /// <param name="logInf">日志记录</param>
            /// <param name="builder">日志内容</param>
            /// <param name="callback"></param>
            private void FinishOneLog(LogInf logInf, StringBuilder builder, QueryResultCallback callback)
            {
                // total counts every parsed entry, whatever the query filters.
                total++;
                logInf.Content = builder.ToString();
                // Setting Length to 0 clears the shared builder for the next entry.
                builder.Length = 0;
                allLogs.Add(logInf);
                logStats[logInf.LogLevel].AddLogInfo(logInf);
                // Pagination runs after each entry, so pages grow while the file is still being
                // read.
                pageInfo.AnalyseIfRequire();
                // With 30 per page a progress callback fires when the last page reaches 30
                // entries, and again for each further entry that does not open a new page.
                if (pageInfo.LastPageCount != 0 && pageInfo.LastPageCount % OnePageCount == 0)
                    CallBack(callback, false);
            }
            /// <summary>获取所有程序开启时的信息</summary>
            public ILogStartingInfo[] GetLogStartingInfo()
            {
                // Returns a copy, so callers cannot change the reader's list.
                return startInfos.ToArray();
            }
            /// <summary>获取所有日志</summary>
            public IList<ILogInfo> AllLogs { get { return allLogs; } }
            /// <summary>获取某页的日志(起始页为0)</summary>
            /// <param name="pageIndex">页序号</param>
            /// <returns>日志</returns>
            public ILogInfo[] GetLog(int pageIndex)
            {
                return pageInfo.GetLog(pageIndex);
            }
            #endregion
        }
    }
}
