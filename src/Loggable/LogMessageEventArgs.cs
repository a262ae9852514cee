/*
 * Carries a level and a message for an event, and prebuilds display text made of the current time
 * and a level label.
 */
using System;
using System.Globalization;
namespace Garveren.Fenvazo.Loggable
{
    /// <summary>
    /// 日志消息事件参数。
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        public LogMessageEventArgs(EnumLogMessageLevel level, string message)
        {
            // The time is taken when the args are created, not when ToString is called, in 24-hour
            // invariant format.
            string prefix = DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            switch (level)
            {
                case EnumLogMessageLevel.Verbose: prefix += " 详细："; break;
                case EnumLogMessageLevel.Information: prefix += " 信息："; break;
                case EnumLogMessageLevel.Warning: prefix += " 警告："; break;
                case EnumLogMessageLevel.Error: prefix += " 错误："; break;
                case EnumLogMessageLevel.Exception: prefix += " 异常："; break;
                // Levels outside the five known ones get an unknown label instead of failing.
                default: prefix += " （未知）："; break;
            }
            ToStr = prefix + message;
            Level = level;
            Message = message;
        }
        private string ToStr { get; set; }
        public EnumLogMessageLevel Level { get; private set; }
        public string Message { get; private set; }
        public override string ToString()
        {
            return ToStr;
        }
    }
}
