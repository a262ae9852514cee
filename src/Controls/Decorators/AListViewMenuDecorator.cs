/*
 * Builds a right-click menu for a ListView from the wrappers TEnumWrapper<T>.AllWrappers yields,
 * and routes its opening and clicks to two abstract methods a subclass supplies. The constructor
 * asks the virtual GetContextMenu for the strip, installs it on the ListView and wires its events.
 * On opening, the first selected row goes into RightClickItem and EnableMenuItem decides each
 * item's Enabled state; a click passes the item's value to ClickMenuItem, then clears
 * RightClickItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Garveren.Fenvazo.Forms;
using Garveren.Fenvazo.Templates;

namespace Garveren.Fenvazo.Controls.Decorators
{
    /// <summary>
    /// ListView的右键菜单扩展规范
    /// </summary>
    /// <typeparam name="T">菜单项类型</typeparam>
    public abstract class AListViewMenuDecorator<T> : AListViewDecorator
    {
        #region //构造
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="lv">操作的ListView</param>
        protected AListViewMenuDecorator(ListView lv)
            : base(lv)
        {
            // GetContextMenu and MenuSplitors are virtual and run here, before the subclass
            // constructor body, so overrides must not depend on state that body sets.
            var contextMenu = GetContextMenu();
            HelpedControl.ContextMenuStrip = contextMenu;
            RelationMenuEvent(contextMenu);
        }
        #endregion

        #region //属性函数
        /// <summary>
        /// 右击的项
        /// </summary>
        protected ListViewItem RightClickItem { get; private set; }

        /// <summary>
        /// 菜单分割符集合
        /// </summary>
        protected virtual IList<T> MenuSplitors { get { return new T[0]; } }
        #endregion

        #region //菜单功能
        /// <summary>
        /// 构造菜单
        /// </summary>
        /// <returns>菜单</returns>
        protected virtual ContextMenuStrip GetContextMenu()
        {
            // 菜单分割集
            var splitors = MenuSplitors; 
            // A null splitter list is treated as empty, so every value becomes a menu item.
            if (splitors == null) splitors = new T[0];

            var ms = new ContextMenuStrip();
            foreach (TEnumWrapper<T> val in TEnumWrapper<T>.AllWrappers)
            {
                ToolStripItem tsi;
                if (splitors.Contains(val.Value))
                { // 分隔符
                    tsi = new ToolStripSeparator();
                }
                else
                { // 菜单项
                    tsi = new ToolStripMenuItem(val.Description);
                }
                ms.Items.Add(tsi);
                // Tag holds the wrapper on separators too; the handlers map Tag back to the value
                // and skip anything that is not a ToolStripMenuItem.
                tsi.Tag = val;
            }

            return ms;
        }

        /// <summary>
        /// 加入菜单事件
        /// </summary>
        /// <param name="contextMenu">菜单</param>
        void RelationMenuEvent(ContextMenuStrip contextMenu)
        {
            contextMenu.Opening += ContextMenu_Opening;
            foreach (var item in contextMenu.Items)
            {
                // Only menu items present now get the Click handler; items added to the strip
                // later are not wired.
                if (!(item is ToolStripMenuItem)) continue;
                ((ToolStripMenuItem)item).Click += ContextMenu_Click;
            }
        }

        /// <summary>
        /// 点击菜单
        /// </summary>
        /// <param name="sender">引发对象</param>
        /// <param name="e">事件内容</param>
        void ContextMenu_Click(object sender, EventArgs e)
        {
            var menu = sender as ToolStripMenuItem;
            if (menu != null)
            {
                var menuTag = menu.Tag as TEnumWrapper<T>;
                if (menuTag != null)
                {
                    try
                    {
                        ClickMenuItem(menuTag.Value);
                    }
                    catch (Exception exp)
                    {
                        // The exception is logged and shown, not rethrown, so a failing command
                        // never escapes the menu event.
                        LogWriter.LogException("点击菜单项" + menuTag.Value, exp);
                        TimerMessageBox.ShowError(exp.Message);
                    }
                }
            }
            // Cleared after every click, including one that threw, so a later click cannot reuse a
            // row from an earlier opening.
            RightClickItem = null;
        }

        /// <summary>
        /// 打开右键菜单
        /// </summary>
        /// <param name="sender">引发事件对象</param>
        /// <param name="e">事件内容</param>
        void ContextMenu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                if (HelpedControl.SelectedItems.Count > 0)
                {
                    RightClickItem = HelpedControl.SelectedItems[0];
                }
                else
                {
                    RightClickItem = null;
                }
                foreach (var item in HelpedControl.ContextMenuStrip.Items)
                {
                    var tsmi = item as ToolStripMenuItem;
                    if (tsmi == null) continue;
                    var menuTag = tsmi.Tag as TEnumWrapper<T>;
                    if (menuTag == null) continue;

                    tsmi.Enabled = EnableMenuItem(menuTag.Value);
                }
            }
            catch (Exception exp)
            {
                // An exception stops the loop, leaving later items with their previous Enabled
                // state, while the menu still opens because e.Cancel is left unset.
                TimerMessageBox.ShowError(exp.Message);
            }
        }
        #endregion

        #region //抽象函数
        /// <summary>
        /// 点击菜单项
        /// </summary>
        /// <param name="menuID">菜单</param>
        protected abstract void ClickMenuItem(T menuID);

        /// <summary>
        /// 菜单项是否可用
        /// </summary>
        /// <param name="menuID">菜单</param>
        /// <returns>是则返回真，否则返回假</returns>
        protected abstract bool EnableMenuItem(T menuID);
        #endregion
    }
}
