/*
 * Shows a log file's entries page by page in a four-column list view. The constructor picks the
 * reader: the active LogWriter.InnerLog if it implements IReadable, otherwise one from LogByFile.
 * Load fills the level and page-size choices and wires the reader's error event and the page-link
 * control. A query click starts AsyncQuery with QueryCallback, which runs on the UI thread, stores
 * the page count and shows page 0. Page links then call ShowPage, which reads totalPages as set by
 * the callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garveren.Fenvazo.Controls;
using Garveren.Fenvazo.Controls.Decorators;
using Garveren.Fenvazo.Loggable;
using Garveren.Fenvazo.Templates;

namespace Garveren.Fenvazo.Forms
{
    /// <summary>
    /// 日志浏览器
    /// </summary>
    public partial class LogViewer : Form
    {
        /// <summary>
        /// Chosen once in the constructor; every query and page fetch goes through this reader.
        /// </summary>
        private readonly IReadable logReader;

        /// <summary>
        /// Widths pair with titles by index, and ShowLogs writes four subitems per row, so titles,
        /// titleWidth and emptyItem must keep the same length.
        /// </summary>
        static readonly int[] titleWidth = new int[] { 60, 180, 60, 800 };
        static readonly string[] titles = new string[] { "行号", "时间", "级别", "内容" };
        /// <summary>
        /// Seeds each new row with four empty subitems so ShowLogs can set SubItems[0] to
        /// SubItems[3] by index.
        /// </summary>
        static readonly string[] emptyItem = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };

        public LogViewer()
        {
            InitializeComponent();

            logReader = LogWriter.InnerLog as IReadable;
            if (logReader == null)
            {
                logReader = LogByFile.CreateLogReader();
            }

            // Attaches the context menu and double-click handling to listView; the helper is held
            // in MenuHelper's static field.
            MenuHelper.InitialMenuHelper(listView);
        }

        #region 菜单

        private class MenuHelper : AListViewMenuDecorator<MenuHelper.EnumMenuID>
        {
            /// <summary>
            /// Keeps the helper referenced; each new LogViewer overwrites it with a helper for its
            /// own list view.
            /// </summary>
            static MenuHelper menuHelper;

            public static void InitialMenuHelper(ListView lv)
            {
                menuHelper = new MenuHelper(lv);
            }

            private MenuHelper(ListView lv) : base(lv)
            {
                DisplaySetting = AListViewDecorator.EnumDisplaySetting.All;
                lv.MouseDoubleClick += Lv_MouseDoubleClick;
            }

            private void Lv_MouseDoubleClick(object sender, MouseEventArgs e)
            {
                // With several rows selected, only the first one is shown.
                if (HelpedControl.SelectedItems.Count > 0)
                {
                    ListViewItem lvi = HelpedControl.SelectedItems[0];

                    ShowContent(lvi);
                }
            }
            private void ShowContent(ListViewItem lvi)
            {
                // Tag is set to the row's ILogInfo in ShowLogs; rows without a Tag are ignored.
                if (lvi != null && lvi.Tag != null)
                {
                    TimerMessageBox.ShowInfo((lvi.Tag as ILogInfo).Content);
                }
            }

            #region MenuItem Enum

            public enum EnumMenuID
            {
                [Description("详细内容")]
                Detail,
            }
            #endregion

            protected override void ClickMenuItem(EnumMenuID menuID)
            {
                ShowContent(RightClickItem);
            }

            protected override bool EnableMenuItem(EnumMenuID menuID)
            {
                switch (menuID)
                {
                    case EnumMenuID.Detail:
                        // The Detail item is enabled only when the right-click landed on a row.
                        return RightClickItem != null;
                    default:
                        break;
                }

                return false;
            }

        }

        #endregion




        private void LogViewer_Load(object sender, EventArgs e)
        {
            // Only a file-based log has a file name to prefill; otherwise the box stays empty and
            // a query first needs a file chosen with the browse button.
            LogByFile lbf = LogWriter.InnerLog as LogByFile;

            if (lbf != null)
            {
                txtLogFile.Text = lbf.LogFileName;
            }

            // Defaults to the last seven days; these bounds are used only when chkTimeRange is
            // checked.
            timeFrom.Value = DateTime.Now.AddDays(-7);
            timeTo.Value = DateTime.Now;

            cmbLevel.Items.Add(new TEnumWrapper<EnumLogMessageLevel>(EnumLogMessageLevel.Verbose));
            cmbLevel.Items.Add(new TEnumWrapper<EnumLogMessageLevel>(EnumLogMessageLevel.Information));
            cmbLevel.Items.Add(new TEnumWrapper<EnumLogMessageLevel>(EnumLogMessageLevel.Warning));
            cmbLevel.Items.Add(new TEnumWrapper<EnumLogMessageLevel>(EnumLogMessageLevel.Error));
            cmbLevel.Items.Add(new TEnumWrapper<EnumLogMessageLevel>(EnumLogMessageLevel.Exception));
            cmbLevel.SelectedIndex = 1;

            // Adds 10, 15, ... 100, which is 19 sizes; the next value, 105, ends the loop.
            for (int i = 10; i < 105; i += 5)
            {
                cmbPageLines.Items.Add(i);
            }

            // The boxed 30 equals the item 30 added above, so it becomes the selected page size.
            cmbPageLines.SelectedItem = 30;

            logReader.HasQueryError += LogReader_HasQueryError;
            InitialHeader();
            Show();

            autoPageLinkCtrl.OnPageLinkClicked += AutoPageLinkCtrl_OnPageLinkClicked;
        }

        /// <summary>
        /// Set by QueryCallback and passed to the page-link control on every ShowPage; starts at 1
        /// before any query.
        /// </summary>
        int totalPages = 1;



        #region Listener

        /// <summary>
        /// 发送异步错误
        /// </summary>
        private void LogReader_HasQueryError(string obj)
        {
            TimerMessageBox.AsyncError(obj);
        }

        /// <summary>
        /// 页面更新
        /// </summary>
        private void AutoPageLinkCtrl_OnPageLinkClicked(object sender, ClickedPageIndexEventArgs e)
        {
            ShowPage(e.PageIndex);
        }

        /// <summary>
        /// Fetches page idx from the reader, then updates the page links and rewrites the rows; if
        /// GetLog throws, the message is shown and the list keeps its old contents.
        /// </summary>
        private void ShowPage(int idx)
        {
            try
            {
                IList<ILogInfo> list = logReader.GetLog(idx);
                autoPageLinkCtrl.SetPageInfo(totalPages, idx);

                ShowLogs(list);
            }
            catch (Exception ex)
            {
                TimerMessageBox.ShowError(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// querying true disables every panel control and false enables them; btnFile is then
        /// re-enabled in both cases, and btnQuery is forced on only when enQuery is true. For
        /// example, (true, false) leaves only btnFile usable while a query runs.
        /// </summary>
        private void EnableQuery(bool querying, bool enQuery)
        {
            foreach (Control c in panelQuery.Controls)
            {
                c.Enabled = !querying;
            }

            btnFile.Enabled = true;

            if (enQuery)
            {
                btnQuery.Enabled = enQuery;
            }
        }

        #region Click

        private void btnFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();

                ofd.Filter = "日志文件(*.log,*.log.bak*)|*.log;*.log.bak*|文本文件|*.txt;*.txt.bak*|所有文件|*.*";

                // The dialog opens in the process current directory, so this sets it to the log
                // directory, the startup path if that directory is missing, or the chosen file's
                // folder.
                if (txtLogFile.Text.Length == 0)
                {
                    string dir = LogByFile.GetLogDir();
                    if (!Directory.Exists(dir))
                    {
                        dir = Application.StartupPath;
                    }
                    Directory.SetCurrentDirectory(dir);
                }
                else
                {
                    ofd.FileName = txtLogFile.Text;
                    Directory.SetCurrentDirectory(Path.GetDirectoryName(ofd.FileName));
                }

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    txtLogFile.Text = ofd.FileName;
                }
            }
            catch (Exception ex)
            {
                TimerMessageBox.ShowError(ex.Message);
            }
        }


        private void btnQuery_Click(object sender, EventArgs e)
        {
            if (txtLogFile.Text.Length == 0)
            {
                TimerMessageBox.ShowError("请选择日志文件！");
                btnFile.Focus();
                return;
            }

            try
            {
                listView.Items.Clear();
                // SelectedItem holds a TEnumWrapper, which is converted back to the level; Load
                // sets SelectedIndex, so it is not null here.
                LogQueryParam param = new LogQueryParam(txtLogFile.Text, (EnumLogMessageLevel)(TEnumWrapper<EnumLogMessageLevel>)cmbLevel.SelectedItem);

                if (chkTimeRange.Checked)
                {
                    param.TimeFrom = timeFrom.Value;
                    param.TimeTo = timeTo.Value;
                }

                // Set before the query starts so the reader pages with the chosen size.
                logReader.OnePageCount = (int)cmbPageLines.SelectedItem;
                // AsyncQuery returning false keeps the panel and btnQuery enabled; true disables
                // the panel until the callback re-enables it.
                bool disQuery = logReader.AsyncQuery(param, QueryCallback);
                EnableQuery(disQuery, !disQuery);
            }
            catch (Exception ex)
            {
                TimerMessageBox.ShowError(ex.Message);
            }
        }

        #endregion

        #region Logs

        private void QueryCallback(IReadable sender, int totalPage, int totalLogs, int pageIdx)
        {
            // The reader may call back from another thread; this re-invokes with the same
            // arguments on the UI thread and returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new QueryResultCallback(QueryCallback), new object[] { sender, totalPage, totalLogs, pageIdx });
                return;
            }

            try
            {
                // A non-negative totalPage re-enables the panel, stores the count and shows page
                // 0. A negative value leaves the panel as it was, and page 0 is shown below only
                // while the list is still empty.
                if (totalPage > -1)
                {
                    EnableQuery(false, true);
                    totalPages = totalPage;

                    ShowPage(0);
                }

                if (listView.Items.Count == 0)
                {
                    ShowPage(0);
                }
            }
            catch (Exception err)
            {
                TimerMessageBox.ShowError(err.Message);
            }
        }


        /// <summary>
        /// Reuses existing rows rather than clearing them. For example, with 30 rows shown and a
        /// 12-entry page, rows 0 to 11 are rewritten and the other 18 are removed from the end.
        /// </summary>
        private void ShowLogs(IList<ILogInfo> logs)
        {
            int r = 0;
            foreach (ILogInfo info in logs)
            {
                ListViewItem lvi = null;

                if (listView.Items.Count <= r)
                {
                    lvi = new ListViewItem(emptyItem);
                    listView.Items.Add(lvi);
                }
                else
                {
                    lvi = listView.Items[r];
                }

                int i = 0;
                lvi.Tag = info;
                // D5 pads the line number to five digits, so 42 becomes 00042.
                lvi.SubItems[i++].Text = info.LineIndex.ToString("D5");
                lvi.SubItems[i++].Text = info.Time.ToString("yyyy-MM-dd HH:mm:ss");
                lvi.SubItems[i++].Text = new TEnumWrapper<EnumLogMessageLevel>(info.LogLevel).ToString();
                lvi.SubItems[i++].Text = info.Content;

                r++;
            }
            while (r < listView.Items.Count)
            {
                listView.Items.RemoveAt(listView.Items.Count - 1);
            }
        }

        /// <summary>
        /// Adds the four columns at fixed widths (1100 in total) and widens the last one by the
        /// list width minus 1100 minus 50. For example, a list 1500 wide gives the content column
        /// 800 + 350 = 1150.
        /// </summary>
        private void InitialHeader()
        {
            int total = 0;
            for (int i = 0; i < titles.Length; i++)
            {
                ColumnHeader ch = listView.Columns.Add(titles[i]);
                ch.Width = titleWidth[i];
                total += ch.Width;

                if (i == titles.Length - 1)
                {
                    ch.Width += listView.Width - total - 50;
                }
            }
        }

        #endregion
    }
}
