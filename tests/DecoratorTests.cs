/*
 * Tests the ListView decorators through a small subclass that records clicks as "item:row" and
 * enables Delete only when there is a right-clicked row. It checks how DisplaySetting sets the
 * view, full-row selection and selection hiding. It also checks that the context menu has one
 * entry per enum value, with a separator for each listed splitter, and that enable states are
 * decided when the menu opens.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garveren.Fenvazo.Controls.Decorators;
using Xunit;

namespace Garveren.Fenvazo.Tests
{
    public class DecoratorTests
    {
        /// <summary>
        /// Open and Delete show their [Description] text. Rename has none and shows its name. Split
        /// is listed as a splitter, so it becomes a separator.
        /// </summary>
        public enum Menu
        {
            [Description("打开")]
            Open,
            Split,
            [Description("删除")]
            Delete,
            Rename,
        }

        class Decorator : AListViewMenuDecorator<Menu>
        {
            public readonly List<string> Log = new List<string>();

            public Decorator(ListView lv) : base(lv) { }

            protected override IList<Menu> MenuSplitors { get { return new[] { Menu.Split }; } }

            protected override void ClickMenuItem(Menu menuID)
            {
                Log.Add(menuID + ":" + RightClickItem.Text);
            }

            protected override bool EnableMenuItem(Menu menuID)
            {
                // Every item but Delete stays enabled; Delete needs a row under the pointer.
                return menuID != Menu.Delete || RightClickItem != null;
            }
        }

        [Fact]
        public void DisplaySettingSetsViewFullRowSelectAndHideSelection()
        {
            var lv = new ListView { View = View.List };
            var decorator = new Decorator(lv);
            decorator.DisplaySetting = AListViewDecorator.EnumDisplaySetting.All;
            Assert.Equal(View.Details, lv.View);
            Assert.True(lv.FullRowSelect);
            Assert.False(lv.HideSelection);

            decorator.DisplaySetting = AListViewDecorator.EnumDisplaySetting.Default;
            // Going back to Default keeps the Details view set by All, but restores row-only
            // selection and hidden selection.
            Assert.Equal(View.Details, lv.View);
            Assert.False(lv.FullRowSelect);
            Assert.True(lv.HideSelection);
        }

        [Fact]
        public void ContextMenuHasAnItemPerValueAndDecidesThemOnOpening()
        {
            using (var form = new Form())
            {
                var lv = new ListView();
                lv.Items.Add("row");
                form.Controls.Add(lv);
                form.Show();
                var decorator = new Decorator(lv);
                ContextMenuStrip menu = lv.ContextMenuStrip;
                Assert.Equal(new[] { "打开", "", "删除", "Rename" }, menu.Items.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "" : i.Text));
                var delete = (ToolStripMenuItem)menu.Items[2];

                // OnOpening is protected, so reflection runs the opening step without actually
                // showing the menu.
                var opening = typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance);
                opening.Invoke(menu, new object[] { new CancelEventArgs() });
                Assert.False(delete.Enabled);
                Assert.True(menu.Items[0].Enabled);

                // Once the row is selected, the decorator takes it as the right-clicked item.
                // Delete becomes enabled, and its click logs the row's text.
                lv.Items[0].Selected = true;
                opening.Invoke(menu, new object[] { new CancelEventArgs() });
                Assert.True(delete.Enabled);
                delete.PerformClick();
                Assert.Equal(new[] { "Delete:row" }, decorator.Log);
            }
        }
    }
}
