using System.Windows.Forms;
using System.Timers;
using System.Management;
using Microsoft.Win32;

namespace Garveren.Fenvazo.Forms
{
    /// <summary>
    /// 异步对话框结果的回调
    /// </summary>
    /// <param name="sender">触发该回调的对话框</param>
    /// <param name="e">该回调传递的参数</param>
    public delegate void AsyncDialogResult(object sender, DialogResultEventArgs e);
}
