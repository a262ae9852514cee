/*
 * Writes a leveled text log to one file through a background thread and reads it back through a
 * nested reader. Each Log call builds an entry of a timestamp and the calling frame, then a header
 * and the message. It queues that entry under the queue's lock and sets an AutoResetEvent.
 * WriteProc wakes, drains the queue into the StreamWriter while holding a one-slot semaphore,
 * flushes, and rotates the file into numbered .bakN copies once it grows past MaxSize. ReCreate,
 * Dispose and the reader of the live file take the same semaphore, so their work does not run
 * during a batch of writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Text.RegularExpressions;
using Garveren.Fenvazo.Templates;
using Garveren.Fenvazo.Properties;
using System.Globalization;

namespace Garveren.Fenvazo.Loggable
{
    /// <summary>
    /// 文件方式的日志对象(线程安全)
    /// </summary>
    public sealed partial class LogByFile : IReadableLog
    {
        #region 字段
        /// <summary>日志扩展名(常量)</summary>
        private const string LogExtension = ".log";
        /// <summary>日志查询对象</summary>
        private LogReader logReader;
        #region 常量
        /// <summary>程序启动对应的时间格式</summary>
        private const string StartTimeFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>日志记录对应的时间格式</summary>
        private const string LogTimeFormat = "yyyy-MM-dd HH:mm:ss.fff  ";
        #endregion
        /// <summary>异常消息在跟踪日志时应排除的命名空间</summary>
        private readonly string exceptNS;
        /// <summary>(readonly)日志目录</summary>
        private readonly string logDir;
        /// <summary>日志文件最大体积为10M</summary>
        private uint maxFileSize = 10;
        /// <summary>日志允许的最大备份数为10个</summary>
        private uint maxBakCount = 10;
        /// <summary>日志的级别开关</summary>
        private TraceLevel logLevel;
        /// <summary>日志文件写入器</summary>
        private StreamWriter logWriter;
        /// <summary>日志文件的完整文件路径</summary>
        private string fullName;
        /// <summary>(缓存)正则表达式，用于分割堆栈文本</summary>
        private Regex regexTrace;
        /// <summary>(线程)日志记录</summary>
        private Thread logThread;
        /// <summary>(线程)是否正在运行</summary>
        private volatile bool running = true;
        /// <summary>(线程队列)写文件队列</summary>
        private volatile Queue<string> logQueue;
        /// <summary>(线程句柄)用于写入文件的通知句柄</summary>
        private volatile AutoResetEvent resetEvent;
        /// <summary>(线程安全)访问文件的信号量</summary>
        private Semaphore fileSemaphore;
        /// <summary>是否已释放</summary>
        private bool disposed = false;
        /// <summary>用于标识三种日志快的头文本的帮助类</summary>
        private LogHeaderHelper logHeader = new LogHeaderHelper();
        /// <summary>最后一次发生的错误</summary>
        private string lastError = "";
        #endregion

        #region 构造
        /// <summary>
        /// 以指定的日志级别、文件及添加方式创建日志对象
        /// </summary>
        /// <param name="logLevel">指定的日志级别.</param>
        /// <param name="fileName">指定的日志文件，如果为null或空字符串则使用程序初始目录下log子目录里的"out.log".</param>
        /// <param name="append">日志文件存在时，true：在文件尾部追加，false：覆盖文件.</param>
        public LogByFile(TraceLevel logLevel, string fileName, bool append)
        {
            // Frames whose text starts with this prefix belong to the LogWriter wrapper and are
            // skipped when Log looks for the calling method.
            exceptNS = typeof(LogWriter).FullName + ".";
            // Null when no entry assembly location is known; Prepare then cannot build a default
            // file name and fails.
            logDir = GetLogDir();
            //用于分割以换行和"at "隔开的堆栈日志(.NET为"\r\n   at "，Mono为"\n  at ")
            regexTrace = new Regex(@"\r?\n\s*at ");
            this.logLevel = logLevel;
            // A one-slot semaphore serves as the file lock; unlike a Monitor it is not tied to the
            // thread that took it, and the nested reader takes it through Lock and Unlock.
            fileSemaphore = new Semaphore(1, 1);

            logQueue = new Queue<string>();
            // Starts unsignalled, so the writer thread blocks until a Log call or Dispose sets it.
            resetEvent = new AutoResetEvent(false);
            // The thread starts before ReCreate opens the file; it only touches logWriter after an
            // entry has been queued and the event set, and the public Log methods queue nothing
            // while logWriter is null.
            logThread = new Thread(WriteProc);
            logThread.Priority = ThreadPriority.Lowest;
            // As a background thread it does not keep the process alive; entries still queued when
            // the process ends are written only if Dispose drains them.
            logThread.IsBackground = true;
            logThread.Start();

            // Opening takes the file lock; a failure before any writer exists leaves logWriter
            // null, so Loggable is false and the public Log methods do nothing, with the reason in
            // ErrorMessage.
            ReCreate(fileName, append);
            // The reader gets this instance so it can share the header helper, forward query
            // errors to HasQueryError and lock the live file while parsing it.
            logReader = new LogReader(this);
        }
        /// <summary>
        /// 以默认日志级别创建日志对象
        /// </summary>
        /// <param name="fileName">指定的日志文件，如果为null或空字符串则使用程序初始目录下log子目录里的"out.log".</param>
        public LogByFile(string fileName)
            : this(new TraceSwitch("LogLevel", "Entire Application").Level, fileName, true) { }
        /// <summary>
        /// 以默认日志级别创建日志对象
        /// </summary>
        public LogByFile() :this("") { }
        /// <summary>
        /// 析构
        /// </summary>
        ~LogByFile() { Dispose(false); }
        #endregion

        #region 属性
        #region 只读属性
        /// <summary>可以记录日志</summary>
        public bool Loggable
        {
            // True once a writer has been opened; unlike IsLogable, the level is not consulted.
            get { return logWriter != null; }
        }
        /// <summary>(静态)获取日志目录，在entry目录下的log子目录</summary>
        /// <returns>目录字符串，结尾含'\'符</returns>
        static internal string GetLogDir()
        {
            string dir = ExecutablePath;
            // For an entry assembly in /opt/app on Unix this yields "/opt/app/log/"; the trailing
            // separator lets Prepare append a file name directly, and a null directory stays null.
            if (dir != null) dir = string.Format("{0}{1}log{1}", dir, Path.DirectorySeparatorChar);
            return dir;
        }

        #endregion
        #region 读写属性
        /// <summary>获取或设置记录日志的级别，如果小于指定的级别则不记录</summary>
        public TraceLevel LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }
        /// <summary>获取或设置日志文件名</summary>
        public string LogFileName
        {
            get { return fullName; }
            // Setting the name does not reopen anything; ReCreate sets it and then opens it, and
            // backup names are built from it.
            set { fullName = value; }
        }
        #endregion
        #endregion

        #region 公共方法(接口实现)
        #region 日志方法
        /// <summary>写异常日志</summary>
        /// <param name="sMessage">异常信息</param>
        public void LogException(string sMessage, Exception exp)
        {
            if (logWriter != null)
            {
                // Multi-line exception text is written as continuation lines, which the reader
                // appends to this entry's content.
                string message = sMessage + "“" + exp.ToString() + "”：" + exp.StackTrace;
                Log(logHeader.Exception, message);
            }
        }
        /// <summary>写错误日志</summary>
        /// <param name="sMessage">错误信息</param>
        public void LogError(string sMessage)
        {
            // The write itself happens later on the writer thread; this call only queues the
            // entry.
            if (logWriter != null) Log(logHeader.Error, sMessage);
        }
        /// <summary>写警告日志</summary>
        /// <param name="sMessage">警告信息</param>
        public void LogWarning(string sMessage)
        {
            if (logWriter != null) Log(logHeader.Warning, sMessage);
        }
        /// <summary>写通知日志</summary>
        /// <param name="sMessage">一般信息</param>
        public void LogInfo(string sMessage)
        {
            if (logWriter != null) Log(logHeader.Info, sMessage);
        }
        /// <summary>写详细日志</summary>
        /// <param name="sMessage">详细信息</param>
        public void LogVerbose(string sMessage)
        {
            if (logWriter != null) Log(logHeader.Verbose, sMessage);
        }
        #endregion
        #region IReadableLog 成员
        /// <summary>获取页数</summary>
        public int OnePageCount { get { return logReader.OnePageCount; } set { logReader.OnePageCount = value; } }
        /// <summary>日志数量</summary>
        public int TotalCount { get { return logReader.TotalCount; } }
        /// <summary>获取某页的日志(起始页为0)</summary>
        /// <param name="pageIndex">页序号</param>
        /// <returns>日志</returns>
        public ILogInfo[] GetLog(int pageIndex)
        {
            // Paging is delegated to the reader, which needs a Query or AsyncQuery to have created
            // its page info first.
            return logReader.GetLog(pageIndex);
        }
        /// <summary>获取所有程序开启时的信息</summary>
        public ILogStartingInfo[] GetLogStartingInfo()
        {
            return logReader.GetLogStartingInfo();
        }
        /// <summary>根据查询参数同步查询</summary>
        /// <param name="param">参数</param>
        /// <param name="totalLogs">系统日志总数</param>
        /// <returns>满足级别的日志页数</returns>
        public int Query(LogQueryParam param, out int totalLogs)
        {
            // Blocks until the reader's parsing thread ends, and throws if an earlier query is
            // still running.
            return logReader.Query(param, out totalLogs);
        }
        /// <summary>根据查询参数异步查询</summary>
        /// <param name="param">参数</param>
        /// <param name="callback">回调方法</param>
        /// <returns>是否成功启动异步查询</returns>
        public bool AsyncQuery(LogQueryParam param, QueryResultCallback callback)
        {
            // Returns before parsing; results arrive through callback, including a final call once
            // parsing ends or fails.
            return logReader.AsyncQuery(param, callback);
        }
        /// <summary>查询日志时发生错误事件</summary>
        public event Action<string> HasQueryError;
        /// <summary>查询日志时通知错误事件</summary>
        /// <param name="error">错误信息</param>
        private void NotifyQueryError(string error)
        {
            // Called on the reader's parsing thread when the reader itself has no handler, so
            // handlers run on that thread.
            if (HasQueryError != null) HasQueryError(error);
        }
        #endregion
        #endregion

        #region 私有方法
        #region 读
        /// <summary>(静态)新建文件日志读取对象</summary>
        public static IReadable CreateLogReader()
        {
            // A reader with no owning log builds its own header helper and never takes a file
            // lock, so it can parse any file in this format.
            return new LogReader();
        }
        /// <summary>获取或设置日志文件的最大体积(MB)，小于1大于100则无效</summary>
        public uint MaxFileSize
        {
            get { return maxFileSize; }
            // Values outside 1 to 100 are ignored, and the previous size is kept.
            set { if (value > 0 && value < 101) maxFileSize = value; }
        }
        /// <summary>获取或设置最大的备份数量(允许最大值为65535)</summary>
        public uint MaxBackupCount
        {
            get { return maxBakCount; }
            // Zero and values above 65535 are ignored; the value sets how many .bakN files
            // rotation keeps.
            set { if (value > 0 && value <= ushort.MaxValue) maxBakCount = value; }
        }
        /// <summary>日志文件允许的最大体积(字节)</summary>
        private long MaxSize { get { return maxFileSize * 1024 * 1024; } }
        #endregion
        #region 线程
        /// <summary>锁定日志文件的访问</summary>
        /// <returns>是否锁定成功</returns>
        private bool Lock()
        {
            try
            {
                // Blocks until the slot is free; a closed semaphore throws, which is turned into
                // false.
                return fileSemaphore.WaitOne();
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>释放日志文件的访问锁</summary>
        /// <returns>是否释放成功</returns>
        private bool Unlock()
        {
            try
            {
                // Releasing a slot that is already free throws SemaphoreFullException, which is
                // reported here as false.
                fileSemaphore.Release();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>线程函数(在构造函数里建立并以后台方式运行)</summary>
        private void WriteProc()
        {
            // running is volatile, so the false written by Dispose is seen at the next check after
            // the event wakes the thread.
            while(running)
            {
                bool locked = false;
                bool read = false;
                try
                {
                    // An AutoResetEvent collapses several Set calls into one wake-up, which is why
                    // the inner loop drains the whole queue instead of one entry.
                    resetEvent.WaitOne();
                    while (logQueue.Count > 0)
                    {
                        // The file lock is taken once per batch, on the first entry, and released
                        // in finally, so ReCreate and Dispose wait for the whole batch.
                        if (!locked)
                        {
                            Lock();
                            locked = true;
                        }
                        // Dequeue shares the queue lock with Log's Enqueue because Queue<T> is not
                        // thread-safe.
                        lock (logQueue) logWriter.WriteLine(logQueue.Dequeue());
                        read = true;
                    }
                    // One flush per batch instead of one per line.
                    if (read) logWriter.Flush();
                    // The size check runs while the batch's lock is still held, because
                    // BackupIfRequired expects its caller to hold the file lock.
                    if (read) BackupIfRequired();
                }
                catch (Exception) { }
                finally {
                    // Any exception in the batch is swallowed above, so the loop keeps running and
                    // the lock is still returned.
                    if (locked) Unlock();
                }
            }
        }
        #endregion
        #region 写
        /// <summary>写日志</summary>
        /// <param name="sHeader">日志头</param>
        /// <param name="sMessage">日志信息</param>
        private void Log(string sHeader, string sMessage)
        {
            try
            {
                // Splits the current stack trace into frames, at most 8 pieces, each without its
                // "at ". The caller is the first frame that is not Environment's own (one on Mono,
                // two on .NET), LogByFile's or exceptNS's, and becomes the position line.
                string[] frames = regexTrace.Split(Environment.StackTrace, 8);
                // Stays empty if every frame is skipped; the entry then has no time-and-position
                // line.
                string time = "";
                for (int i = 1; i < frames.Length; i++)
                {
                    if (!frames[i].StartsWith("System.Environment.", StringComparison.Ordinal) && !frames[i].StartsWith(exceptNS, StringComparison.Ordinal)
                        && !frames[i].StartsWith(typeof(LogByFile).FullName + ".", StringComparison.Ordinal))
                    {
                        // The last of the eight split pieces keeps the rest of the trace with its
                        // line breaks; a piece already ending in a newline is used as is, others
                        // get \r\n, so the header always starts the next line.
                        if (frames[i].EndsWith("\n", StringComparison.Ordinal))
                        {
                            // The first line of an entry is the local time in LogTimeFormat, whose
                            // two trailing spaces the reader checks, followed by the frame text
                            // that the reader stores as the position.
                            time = DateTime.Now.ToString(LogTimeFormat) + frames[i];
                            break;
                        }
                        else
                        {
                            time = DateTime.Now.ToString(LogTimeFormat) + frames[i] + "\r\n";
                            break;
                        }
                    }
                }
                // Both lines go into the queue as one string; WriteLine adds the final line break.
                lock (logQueue) logQueue.Enqueue(string.Format("{0}{1}{2}", time, sHeader, sMessage));
                // Wakes the writer thread; Log itself never touches the file.
                resetEvent.Set();
            }
            catch (Exception) { }
        }
        #region 文件
        /// <summary>创建或重建日志</summary>
        /// <param name="fileName">日志文件路径，空路径和null指定entry目录下的log子目录下的以entry文件名为主名的日志文件名，</param>
        /// <param name="append">日志文件存在时，true：在文件尾部追加，false：覆盖文件</param>
        /// <returns>返回处理结果</returns>
        public bool ReCreate(string fileName, bool append)
        {
            // The name is stored before the lock is taken; a null or empty value is resolved to
            // the default by Prepare inside the private overload.
            LogFileName = fileName;
            // Holding the file lock keeps the writer thread from writing to a writer that is being
            // closed and replaced.
            Lock();
            try
            {
                // append maps to FileMode.Append; otherwise FileMode.Create truncates an existing
                // file.
                if (append) return ReCreate(FileMode.Append);
                else return ReCreate(FileMode.Create);
            }
            finally {
                Unlock();
            }
        }
        /// <summary>(静态字段)可执行文件路径</summary>
        private static string ExecutablePath
        {
            get
            {
                string fullPath = ExecutableFile;
                // A null or empty location, such as for an assembly loaded from bytes, gives null,
                // so GetLogDir returns null too.
                if (string.IsNullOrEmpty(fullPath)) return null;
                return Path.GetDirectoryName(fullPath);
            }
        }
        /// <summary>(静态字段)可执行文件</summary>
        private static string ExecutableFile
        {
            get
            {
                Assembly asb = Assembly.GetEntryAssembly();
                // With no entry assembly there is no location to report.
                if (asb == null) return null;
                return asb.Location;
            }
        }
        /// <summary>如果根据当前级别及日志是否可用</summary>
        public bool IsLogable { get { return logLevel != TraceLevel.Off && logWriter != null; } }
        /// <summary>获取或清除最后的错误消息</summary>
        public string ErrorMessage
        {
            get
            {
                // When nothing has failed but logging is Off, a fixed message saying LogLevel is
                // Off is returned instead of an empty string.
                if (string.IsNullOrEmpty(lastError) && logLevel == TraceLevel.Off)
                    return "日志LogLevel为Off！";
                return lastError;
            }
            private set { lastError = value; }
        }
        /// <summary>获取备份日志的文件名</summary>
        /// <param name="bkIdx">备份序号</param>
        /// <returns>备份日志的文件名</returns>
        private string GetBackLogFileName(int bkIdx)
        {
            // For app.log and index 2 this gives app.log.bak2; index 1 is the newest backup.
            return string.Format("{0}.bak{1}", LogFileName, bkIdx);
        }
        /// <summary>创建或重建日志</summary>
        /// <param name="fileMode">日志文件存在时的操作模式</param>
        /// <returns>返回处理结果</returns>
        private bool ReCreate(FileMode fileMode)
        {
            try
            {
                //关闭现有
                if (logWriter != null)
                {
                    // Errors while closing the old writer are ignored so that a broken stream does
                    // not stop the file from being reopened.
                    logWriter.Flush();
                    logWriter.Close();
                }
            }
            catch (Exception) { }
            //确认正确的文件名
            if (!Prepare()) return false;
            // Runs before the file is opened, so an oversized existing file is rotated first and
            // the live file then starts afresh.
            BackupIfRequired();
            //创建
            try
            {
                // A backup above reopens the live file, so that writer is closed before fileMode opens it.
                if (logWriter != null) logWriter.Close();
                // FileShare.Read lets the reader open the live file while this writer holds it;
                // both sides use Encoding.Default, so the reader decodes what is written here.
                logWriter = new StreamWriter(File.Open(LogFileName, fileMode, FileAccess.Write, FileShare.Read), Encoding.Default);
                // The start line is the header helper's start symbol plus the invariant-culture
                // start time; LogReader recognises it by that prefix and parses exactly
                // StartTimeFormat.Length characters after it.
                logWriter.WriteLine(logHeader.LogSymbol_Start + DateTime.Now.ToString(StartTimeFormat, CultureInfo.InvariantCulture) + "*************");
                // Flushed at once so the start line reaches disk even if nothing else is logged.
                logWriter.Flush();
            }
            catch (Exception e)
            {
                // The reason stays readable through ErrorMessage.
                ErrorMessage = e.Message;
                return false;
            }
            return true;
        }
        /// <summary>超过大小上限时进行备份</summary>
        private void BackupIfRequired()
        {
            // Any failure during rotation is swallowed, so logging carries on with whatever state
            // the files were left in.
            try
            {
                string backupname = "";
                // When the file does not exist yet, there is nothing to rotate.
                if (!File.Exists(LogFileName)) return;
                FileInfo fileInf = new FileInfo(LogFileName);
                // With the default of 10 MB, rotation starts once the file is larger than 10485760
                // bytes; a file of exactly that size is kept.
                if (fileInf.Length > MaxSize)
                {
                    backupname = GetBackLogFileName(1);
                    // With MaxBackupCount 3 the loop deletes bak3, moves bak2 to bak3 and bak1 to
                    // bak2, leaving bak1 free for the copy; with a count of 1 the loop does not
                    // run and bak1 is overwritten.
                    int count = (int)MaxBackupCount;
                    string moveto = GetBackLogFileName(count);
                    //删除最后一个，其他后移
                    for (int i = count - 1; i > 0; i--)
                    {
                        string moveFrom = GetBackLogFileName(i);
                        // Deleting the target first keeps File.Move from failing because the
                        // target exists.
                        if (File.Exists(moveto)) File.Delete(moveto);
                        if (File.Exists(moveFrom)) File.Move(moveFrom, moveto);
                        moveto = moveFrom;
                    }
                    // The copy and the truncation must not interleave with the writer thread's
                    // WriteLine, so the callers (WriteProc, ReCreate) hold the file lock.
                    BackFileByCopy(backupname);
                }
            }
            catch (Exception) { }
        }
        /// <summary>备份旧的日志文件</summary>
        /// <param name="backName">备份日志名</param>
        private void BackFileByReName(string backName)
        {
            // Closes the live writer and renames the live file onto the backup name, then reopens
            // an empty live file through ReCreate, which also writes a new start line.
            logWriter.Close();
            logWriter = null;
            try
            {//如果存在，删除最早的日志文件
                // A missing backup or a failed delete is ignored here; a failing Move below is not
                // caught in this method.
                File.Delete(backName);
            }
            catch(Exception){ }
            File.Move(LogFileName, backName);
            ReCreate(FileMode.Create);
        }
        private void BackFileByCopy(string backName)
        {
            // The live file is read with FileShare.ReadWrite because the current writer still has
            // it open for writing.
            using (Stream fs0 = new FileStream(LogFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (Stream fs1 = new FileStream(backName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
            {
                byte[] bytes = new byte[1024 * 100];//缓冲区为100K
                // OpenOrCreate followed by SetLength(0) clears an older backup of the same name
                // before the copy.
                fs1.SetLength(0);
                // Copies in 100 KB chunks until the read position reaches the file length.
                while (fs0.Position != fs0.Length)
                {
                    int read = fs0.Read(bytes, 0, bytes.Length);
                    if (read > 0) fs1.Write(bytes, 0, read);
                }
            }
            // The live file is reopened empty in place instead of renamed: a stream opened in
            // Append mode cannot be truncated back over the data it found.
            if (logWriter != null) logWriter.Close();
            // No start line is written into the emptied file, so the first line after a rotation
            // is an ordinary entry.
            logWriter = new StreamWriter(File.Open(LogFileName, FileMode.Create, FileAccess.Write, FileShare.Read), Encoding.Default);
        }
        /// <summary>确定路径可用，如果未指定文件名，则使用程序目录下的log子目录，文件名为entry的主名加".log"扩展名</summary>
        /// <returns>返回路径的可用性，只要所在目录可以创建则允许创建</returns>
        private bool Prepare()
        {
            //设置路径
            if (LogFileName == null || LogFileName.Length == 0)
            {
                // For an entry at /opt/app/Tool.exe this yields /opt/app/log/Tool.log; the name is
                // stored so that backups and readers use it too.
                if (logDir != null) LogFileName = logDir + Path.GetFileNameWithoutExtension(ExecutableFile) + LogExtension;
                else
                {
                    ErrorMessage = "没有指定日志目录";
                    return false;
                }
            }
            //创建目录
            string path = Path.GetDirectoryName(LogFileName);
            // Only the directory is checked here; ReCreate opens the file later and reports its
            // own errors.
            if (!Directory.Exists(path))
                try { Directory.CreateDirectory(path); }
                catch (Exception e)
                {
                    ErrorMessage = e.Message;
                    return false;
                }
            return true;
        }
        /// <summary>刷新到日志文件</summary>
        public void Flush()
        {
            // Flushes without the file lock; errors such as a closed writer are ignored.
            if (logWriter != null)
                try
                {
                    logWriter.Flush();
                }
                catch (Exception) { }
        }
        #endregion
        #endregion
        #region 资源释放
        /// <summary>
        /// 实现IDisposable接口，释放构造函数创建的对象
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is not needed once Dispose has released everything.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose(bool disposing)执行的实际工作。
        /// </summary>
        /// <param name="disposing">释放托管资源</param>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Waiting for the file lock lets a batch in progress on the writer thread finish
                // first.
                Lock();
                try
                {
                    if (logWriter != null)
                    {
                        // Entries still queued are written here on the disposing thread, under the
                        // file lock, so the writer thread's batch is finished first.
                        while (logQueue.Count > 0)
                        {
                            lock (logQueue) logWriter.WriteLine(logQueue.Dequeue());
                        }
                        // The reader appends this closing line to the content of the last entry;
                        // in a file with no entries yet, it reports the line as a format error.
                        logWriter.WriteLine("本次日志结束");
                        logWriter.Flush();
                        logWriter.Dispose();
                    }
                }
                catch{ }
                finally { Unlock(); }
                // The writer thread ends at its next loop check; once it has, its event and the
                // file lock are released.
                running = false;
                resetEvent.Set();
                // Only an explicit Dispose joins the thread and closes the handles; during
                // finalization those objects may already have been finalized.
                if (disposing)
                {
                    // Joining first ensures the thread no longer waits on the event or holds the
                    // semaphore when they are closed.
                    logThread.Join();
                    resetEvent.Close();
                    fileSemaphore.Close();
                }
                // Later calls do nothing.
                disposed = true;
            }
        }
        #endregion
        #endregion
    }
}
