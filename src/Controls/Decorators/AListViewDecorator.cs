using System;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Controls.Decorators
{
    /// <summary>
    /// ListView扩展规范
    /// </summary>
    public abstract class AListViewDecorator
    {
        #region //枚举类型
        /// <summary>
        /// ListView显示设置（设置叠加）
        /// </summary>
        [Flags]
        public enum EnumDisplaySetting
        {
            /// <summary>
            /// 无
            /// </summary>
            Default = 0,
            /// <summary>
            /// 设置详情视图
            /// </summary>
            SetDetailView = 1,
            /// <summary>
            /// 设置整行选择
            /// </summary>
            SetFullSelect = 2,
            /// <summary>
            /// 设置失去焦点后不隐藏选择项
            /// </summary>
            SetNoeHideSelect = 4,
            /// <summary>
            /// 全设置
            /// </summary>
            All = 7
        }
        #endregion

        #region //构造
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="lv">帮助方操作的ListView</param>
        protected AListViewDecorator(ListView lv)
        {
            // lv is stored without a check. A null one surfaces as NullReferenceException when
            // DisplaySetting is set.
            HelpedControl = lv;
        }
        #endregion

        #region //属性
        /// <summary>
        /// 帮助方操作的ListView
        /// </summary>
        public ListView HelpedControl { get; private set; }

        /// <summary>
        /// Until DisplaySetting is assigned, the ListView keeps its own View, FullRowSelect and
        /// HideSelection.
        /// </summary>
        EnumDisplaySetting setting;
        /// <summary>
        /// 显示设置
        /// </summary>
        public EnumDisplaySetting DisplaySetting
        {
            get { return setting; }
            set
            {
                setting = value;
                // SetDetailView only switches to Details, and clearing it leaves the current
                // view. SetFullSelect and SetNoeHideSelect are written on every set, so omitting
                // them restores the ListView defaults (no full-row select, selection hidden
                // without focus).
                if (setting.HasFlag(EnumDisplaySetting.SetDetailView))
                    HelpedControl.View = View.Details;
                HelpedControl.FullRowSelect = setting.HasFlag(EnumDisplaySetting.SetFullSelect);
                HelpedControl.HideSelection = !setting.HasFlag(EnumDisplaySetting.SetNoeHideSelect);
            }
        }
        #endregion
    }
}
