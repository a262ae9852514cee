/*
 * A single-select, details-view list, hidden at first and not a tab stop, offers candidates for an
 * input control. Return, a left click on an item, or F1 to F12 raise OnSelectSpecialItem. Delete
 * raises OnDeleteSpecialItem and removes the item when a handler sets Deleted. Up from the first
 * row, or Escape, sends focus back to RelatedInputContorl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Garveren.Fenvazo.Controls
{
    /// <summary>
    /// 专用列表框类
    /// 
    /// 供快速输入时候选
    /// </summary>
    public partial class QuickSelListView : ListView
    {
        public event EventHandler<QuickSelListViewSelectEventArgs> OnSelectSpecialItem;

        public event EventHandler<QuickSelListViewDeleteEventArgs> OnDeleteSpecialItem;

        /// <summary>
        /// This control gets focus back on Escape, or on Up when the first item is selected or the
        /// list is empty; when it is null, both keys do nothing.
        /// </summary>
        public Control RelatedInputContorl{get;set;}

        public const int MAX_HELP_ROW = 40;
        public QuickSelListView()
        {
            InitializeComponent();
            this.TabStop = false;
            this.MultiSelect = false;
            this.FullRowSelect = true;
            this.View = View.Details;
            this.Visible = false;
        }

        private void QuickSelListView_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    {
                        // Nothing happens without a subscriber or a selection. With MultiSelect
                        // off, SelectedItems[0] is the only selected item.
                        if (OnDeleteSpecialItem != null && this.SelectedItems.Count > 0)
                        {
                            ListViewItem item = this.SelectedItems[0];
                            NotifyDeleteEvent(item);
                        }
                    }return;
                case Keys.Return:
                    {
                        if (this.SelectedItems.Count > 0)
                        {
                            ListViewItem item = this.SelectedItems[0];
                            NotifySelectEvent(item);
                        }
                    }
                    return;
                case Keys.F1:
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                case Keys.F11:
                case Keys.F12:
                    {
                        // F1 to F12 are consecutive in Keys, so the offset gives the item index:
                        // F3 gives 2, the third item. A key past the item count does nothing.
                        int i = e.KeyValue - (int)Keys.F1;
                        if (this.Items.Count > i)
                        {
                            ListViewItem item = this.Items[i];
                            NotifySelectEvent(item);
                        }
                    }return;
                case Keys.Up:
                    {
                        // Up leaves the list only from its top row, and e.Handled stays unset, so
                        // Up on lower rows still moves the selection as usual.
                        if (RelatedInputContorl != null && (this.Items.Count ==0 || this.Items[0].Selected))
                            RelatedInputContorl.Focus();
                    }return;
                case Keys.Escape:
                    {
                        if (RelatedInputContorl != null)
                            RelatedInputContorl.Focus();
                    }
                    return;
            }
        }

        private void QuickSelListView_Enter(object sender, EventArgs e)
        {
            // Preselects the first item on entry so Return and Delete have a target at once.
            if (this.SelectedItems.Count == 0 && this.Items.Count != 0)
            {
                this.Items[0].Selected = true;
            }
        }

        private void QuickSelListView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Clicks on empty space hit no item and are ignored.
                ListViewItem item = this.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    NotifySelectEvent(item);
                }
            }
        }

        /// <summary>
        /// Exceptions thrown by subscribers are logged through LogWriter and go no further, so a
        /// failing handler leaves the list open.
        /// </summary>
        private void NotifySelectEvent(ListViewItem item)
        {
            try
            {
                if (OnSelectSpecialItem != null)
                {
                    OnSelectSpecialItem(this, new QuickSelListViewSelectEventArgs(item));
                }
            }
            catch (Exception e) { LogWriter.LogException("处理选择事件时出现异常", e); }
        }

        private void NotifyDeleteEvent(ListViewItem item)
        {
            try
            {
                if (OnDeleteSpecialItem != null)
                {
                    QuickSelListViewDeleteEventArgs e = new QuickSelListViewDeleteEventArgs(item);
                    OnDeleteSpecialItem(this, e);
                    // The item is removed only when a handler sets Deleted. If a handler throws,
                    // the exception is logged and the item stays.
                    if (e.Deleted)
                    {
                        item.Remove();
                        // Items after the removed one shift up, so the first twelve rows get their
                        // first column relabelled "F1" to "F12" to match the F-key indexes used in
                        // KeyDown.
                        for (int i = 0; i < this.Items.Count && i < 12; i++)
                        {
                            this.Items[i].SubItems[0].Text = "F" + (i + 1);
                        }
                    }
                }
            }
            catch (Exception e) { LogWriter.LogException("处理删除事件时出现异常", e); }
        }
    }

    public class QuickSelListViewSelectEventArgs : EventArgs
    {
        public QuickSelListViewSelectEventArgs(ListViewItem obj)
        {
            SelectItem = obj;
        }

        /// <summary>
        /// The item the event refers to, set once in the constructor.
        /// </summary>
        public ListViewItem SelectItem { get; private set; }
    }

    public class QuickSelListViewDeleteEventArgs : EventArgs
    {
        public QuickSelListViewDeleteEventArgs(ListViewItem obj)
        {
            SelectItem = obj;
        }

        public ListViewItem SelectItem { get; private set; }
        /// <summary>
        /// 是否已经删除指定的项
        /// </summary>
        public bool Deleted { get; set; }
    }
}
