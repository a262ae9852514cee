/*
 * Splits the reader's parsed entries into pages of fixed size, keeping only those at or above a
 * level and inside an optional time window. Each page is stored as a list of indexes into the
 * reader's AllLogs. AnalyseIfRequire resumes after the last examined entry, so the reader can call
 * it after every parsed entry and GetLog can call it again without redoing work. The filters and
 * the page size are fixed when the object is built for one query.
 */
using System;
using System.Collections.Generic;

namespace Garveren.Fenvazo.Loggable
{
    partial class LogByFile
    {
        /// <summary>定义日志翻页</summary>
        /// <remarks>此类线程不安全</remarks>
        private class PageInfo
        {
            private readonly List<PageIndex> pages;//页集合
            private readonly LogReader logReader;
            /// <summary>创建翻页情报保存对象</summary>
            /// <param name="param">翻页的条件</param>
            /// <remarks>翻阅日志的日志级别、日志起止时间在此固定</remarks>
            public PageInfo(LogReader logReader, LogQueryParam param)
            {
                this.logReader = logReader;
                // Copied once; changing the reader's OnePageCount later does not resize these
                // pages.
                OnePageCount = logReader.OnePageCount;
                PageLevel = param.LogLevel;
                TimeFrom = param.TimeFrom;
                TimeTo = param.TimeTo;
                pages = new List<PageIndex>();
            }
            /// <summary>翻阅条件的日志级别</summary>
            /// <remarks>此属性是只读的</remarks>
            public EnumLogMessageLevel PageLevel { get; private set; }
            /// <summary>翻阅条件的每页显示数量</summary>
            public int OnePageCount { get; private set; }
            /// <summary>日志起始时间</summary>
            public DateTime TimeFrom { get; private set; }
            /// <summary>日志结束时间</summary>
            public DateTime TimeTo { get; private set; }

            /// <summary>页数</summary>
            public int Pages { get { return pages.Count; } }
            /// <summary>解析大纲的日志索引</summary>
            public int AnalyseIndex { get; private set; }
            /// <summary>获取最后一页的记录数</summary>
            internal int LastPageCount { get { if (pages.Count > 0) return pages[pages.Count - 1].Count; return 0; } }

            public ILogInfo[] GetLog(int pageIndex)
            {
                // Pages any entries parsed since the last call before answering.
                AnalyseIfRequire();
                if (pageIndex > -1 && pages.Count > pageIndex) 
                    return pages[pageIndex].ToArray(logReader.AllLogs);
                // Out-of-range indexes, negative ones included, give an empty array instead of an
                // exception.
                return new ILogInfo[0];
            }
            public void AnalyseIfRequire()
            {
                IList<ILogInfo> allLogs = logReader.AllLogs;
                // AnalyseIndex is the last examined entry; with nothing new the call returns at
                // once, and with no entries at all 0 >= 0 returns too.
                if (AnalyseIndex >= allLogs.Count) return;
                int begin = AnalyseIndex;
                PageIndex curPage = null;
                if (pages.Count > 0)
                {
                    curPage = pages[pages.Count - 1];
                    // Scanning resumes after the last paged entry but never before the last
                    // examined one, so no index lands on a page twice; the last examined entry is
                    // checked again only when it was filtered out.
                    begin = curPage.LastIndex + 1;
                    if (begin < AnalyseIndex) begin = AnalyseIndex;
                }
                // The lower bound is tested only until the first matching entry at or after
                // TimeFrom; later entries are not compared with it.
                bool lookFrom = TimeFrom != DateTime.MinValue;
                for (int idx = begin; idx < allLogs.Count; idx++)
                {
                    ILogInfo info = allLogs[idx];
                    // Levels are compared by enum value, so PageLevel acts as a minimum.
                    if (info.LogLevel >= PageLevel)
                    {
                        if (lookFrom)
                        {
                            if (info.Time < TimeFrom) continue;
                            else lookFrom = false;
                        }
                        if (TimeTo != DateTime.MinValue && info.Time > TimeTo)
                        {
                            // Past the upper bound, AnalyseIndex jumps to the end, so further
                            // calls return at once until more entries are parsed.
                            AnalyseIndex = allLogs.Count - 1;
                            break;
                        }
                        if (curPage == null)
                        {
                            curPage = new PageIndex(idx);
                            pages.Add(curPage);
                        }
                        else if (curPage.Count == OnePageCount)
                        {
                            // With 30 per page, matches fill page 0 until it holds 30; the next
                            // match starts page 1, and its constructor records it as the first
                            // index.
                            curPage = new PageIndex(idx);
                            pages.Add(curPage);
                        }
                        else curPage.AddIndex(idx);
                    }
                    AnalyseIndex = idx;
                }
            }
            #region 内部类
            /// <summary>记录某页的起点与日志数</summary>
            /// <remarks>此类线程不安全</remarks>
            public class PageIndex
            {
                /// <summary>构造，需指定起始索引和日志数</summary>
                /// <param name="index">起始索引</param>
                public PageIndex(int index)
                {
                    indexs = new List<int>();
                    StartIndex = index;
                    // The constructor records the start index, so a page is never empty and
                    // LastIndex always has an element.
                    AddIndex(index);
                }
                /// <summary>指定起始索引</summary>
                public int StartIndex { get; private set; }
                /// <summary>最后一条日志索引</summary>
                public int LastIndex { get { return indexs[indexs.Count - 1]; } }
                /// <summary>添加指定的日志索引</summary>
                /// <param name="index"></param>
                public void AddIndex(int index)
                {
                    indexs.Add(index);
                }
                /// <summary>该页下的日志数</summary>
                public int Count { get { return indexs.Count; } }
                private readonly List<int> indexs;

                public ILogInfo[] ToArray(IList<ILogInfo> allLogs)
                {
                    List<ILogInfo> ls = new List<ILogInfo>();
                    foreach (int index in indexs)
                    {
                        // Maps the stored indexes back to entries of AllLogs, in page order.
                        ls.Add(allLogs[index]);
                    }
                    return ls.ToArray();
                }
            }
            #endregion
        }
    }
}
