namespace Garveren.Fenvazo.Properties
{
    /// <summary>
    /// 强类型资源类，读取 Resources.resx 中的字符串
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>本类使用的缓存的 ResourceManager 实例</summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Garveren.Fenvazo.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>查找类似 Application start. 的本地化字符串</summary>
        internal static string LogSymbol_Start { get { return ResourceManager.GetString("LogSymbol_Start"); } }
        /// <summary>查找类似 详细 的本地化字符串</summary>
        internal static string LogHeader_Verbose { get { return ResourceManager.GetString("LogHeader_Verbose"); } }
        /// <summary>查找类似 信息 的本地化字符串</summary>
        internal static string LogHeader_Information { get { return ResourceManager.GetString("LogHeader_Information"); } }
        /// <summary>查找类似 警告 的本地化字符串</summary>
        internal static string LogHeader_Warning { get { return ResourceManager.GetString("LogHeader_Warning"); } }
        /// <summary>查找类似 错误 的本地化字符串</summary>
        internal static string LogHeader_Error { get { return ResourceManager.GetString("LogHeader_Error"); } }
        /// <summary>查找类似 异常 的本地化字符串</summary>
        internal static string LogHeader_Exception { get { return ResourceManager.GetString("LogHeader_Exception"); } }
    }
}
