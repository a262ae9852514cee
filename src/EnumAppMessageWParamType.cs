namespace Garveren.Fenvazo
{
    /// <summary>
    /// 应用程序间消息的参数类型
    /// </summary>
    /// <remarks>
    /// <para id="MsgOverrideWM_COPYDATA">
    /// 应用程序间的消息有助于应用程序之间传递简单消息和协作。
    /// 要完成两个应用程序之间的数据通讯，可以重写<see cref="System.Windows.Forms.Form.DefWndProc"/>方法，
    /// 截取Windows消息<c>WM_COPYDATA</c>，并获取该消息传递的参数。
    /// </para>
    /// 详细使用范例请参考<see cref="Garveren.Fenvazo.Forms.FormManager.OnDefaultMessageHandler"/>成员
    /// </remarks>
    public enum EnumAppMessageWParamType
    {
        /// <summary>
        /// 报警升级器运行时期<see cref="EnumAppMessageWParamType"/>参数类型的枚举值起始点
        /// </summary>
        Min = 1879048192,
        /// <summary>
        /// 指示程序升级器已经开始升级的枚举值
        /// </summary>
        Upgrading = Min,
        /// <summary>
        /// 让程序将所有程序退出并将自己放到最前端，然后调用程序的启动参数设置入口
        /// </summary>
        ShowAppParam = 1879048193,
        /// <summary>
        /// 让程序将所有程序退出并重新启动DMS进行插件的卸载
        /// </summary>
        Uninstall = 1912602623,
        /// <summary>
        /// 用户数据参数类型的枚举值起始点
        /// </summary>
        UserDataStart = 1912602624
    }
}
