/*
 * Writes a warning, an error and a caught exception through the global LogWriter, then opens a
 * LogViewer window on the UI thread so those entries can be queried.
 */
using System;
using System.Windows.Forms;
using Garveren.Fenvazo.Forms;

namespace Garveren.Fenvazo.Example
{
    /// <summary>
    /// 示例：通过LogWriter写几条日志，然后用LogViewer查询这些日志
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            LogWriter.LogWarning("示例警告：磁盘空间不足");
            LogWriter.LogError("示例错误：设备连接失败");
            try
            {
                throw new InvalidOperationException("示例异常");
            }
            catch (Exception ex)
            {
                LogWriter.LogException("示例操作失败：", ex);
            }

            Application.EnableVisualStyles();
            Application.Run(new LogViewer());
        }
    }
}
