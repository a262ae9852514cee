/*
 * Tests two controls hosted on a shown form. AutoPageLinkCtrl shows numbered links in a window
 * around the current page, with first, last and "more" links. DateRangePicker turns each preset
 * choice into a from/to range. Link clicks are raised by invoking the protected Control.OnClick
 * through reflection. The expected dates are computed from DateTime.Today, so the range checks
 * hold on any day.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garveren.Fenvazo.Controls;
using Xunit;
using Select = Garveren.Fenvazo.Controls.DateRangePicker.EnumSelectTime;

namespace Garveren.Fenvazo.Tests
{
    public class PageAndDateTests
    {
        /// <summary>
        /// Lists the visible numbered links from left to right, wrapping the disabled one (the
        /// current page) in parentheses. The ellipsis and arrow links are left out.
        /// </summary>
        static string[] PageLinks(AutoPageLinkCtrl pager)
        {
            return pager.Controls.OfType<LinkLabel>().Where(l => l.Visible && l.Text != "..." && !l.Text.Contains("<") && !l.Text.Contains(">"))
                .OrderBy(l => l.Left).Select(l => l.Enabled ? l.Text : "(" + l.Text + ")").ToArray();
        }

        [Fact]
        public void PageLinksShowAWindowAroundTheCurrentPageAndReportClicks()
        {
            using (var form = new Form())
            {
                var pager = new AutoPageLinkCtrl();
                form.Controls.Add(pager);
                form.Show();
                var first = TestUtil.Find<LinkLabel>(pager, "linkFirst");
                var last = TestUtil.Find<LinkLabel>(pager, "linkLast");
                var before = TestUtil.Find<LinkLabel>(pager, "linkMoreBefore");
                var after = TestUtil.Find<LinkLabel>(pager, "linkMoreAfter");

                // SetPageInfo takes the page count and a zero-based current index. With 5 pages at
                // index 2, all pages fit: page 3 is disabled, first and last are disabled, and no
                // "more" markers show.
                pager.SetPageInfo(5, 2);
                Assert.Equal(new[] { "1", "2", "(3)", "4", "5" }, PageLinks(pager));
                Assert.False(first.Enabled || last.Enabled || before.Visible || after.Visible);

                // With 20 pages at index 10, the window holds nine links centred on page 11, four
                // on either side, and both ends stay reachable.
                pager.SetPageInfo(20, 10);
                Assert.Equal(new[] { "7", "8", "9", "10", "(11)", "12", "13", "14", "15" }, PageLinks(pager));
                Assert.True(first.Enabled && last.Enabled && before.Visible && after.Visible);

                // Near the start the window shifts instead of shrinking. Index 1 still shows nine
                // links, pages 1 to 9, and only the far end is reachable.
                pager.SetPageInfo(20, 1);
                Assert.Equal(new[] { "1", "(2)", "3", "4", "5", "6", "7", "8", "9" }, PageLinks(pager));
                Assert.False(first.Enabled || before.Visible);
                Assert.True(last.Enabled && after.Visible);

                // The end mirrors the start: index 18 shows pages 12 to 20.
                pager.SetPageInfo(20, 18);
                Assert.Equal(new[] { "12", "13", "14", "15", "16", "17", "18", "(19)", "20" }, PageLinks(pager));
                Assert.False(last.Enabled || after.Visible);

                // MaxLinkPages 3 narrows the window to one link on either side of the current
                // page.
                pager.MaxLinkPages = 3;
                pager.SetPageInfo(20, 10);
                Assert.Equal(new[] { "10", "(11)", "12" }, PageLinks(pager));

                int clicked = -1;
                pager.OnPageLinkClicked += (s, e) => clicked = e.PageIndex;
                var click = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // Clicks report zero-based indexes: the "12" link gives 11, last gives 19 of 20
                // pages, and first gives 0.
                click.Invoke(pager.Controls.OfType<LinkLabel>().Single(l => l.Visible && l.Text == "12"), new object[] { EventArgs.Empty });
                Assert.Equal(11, clicked);
                click.Invoke(last, new object[] { EventArgs.Empty });
                Assert.Equal(19, clicked);
                click.Invoke(first, new object[] { EventArgs.Empty });
                Assert.Equal(0, clicked);
            }
        }

        /// <summary>
        /// The last millisecond of the given day, one millisecond before the next midnight.
        /// </summary>
        static DateTime EndOf(DateTime day)
        {
            return day.Date.AddDays(1).AddMilliseconds(-1);
        }

        /// <summary>
        /// Picks a preset and checks that GetDateRange succeeds and returns midnight of from and
        /// the last millisecond of lastDay. The preset name labels a failure.
        /// </summary>
        static void AssertRange(DateRangePicker picker, Select select, DateTime from, DateTime lastDay)
        {
            picker.SelectedTime = select;
            DateTime gotFrom, gotTo;
            Assert.True(picker.GetDateRange(out gotFrom, out gotTo), select.ToString());
            Assert.Equal(from, gotFrom);
            Assert.Equal(EndOf(lastDay), gotTo);
        }

        [Fact]
        public void DateRangeForEachPresetEndsAtTheLastMillisecondOfItsDay()
        {
            using (var form = new Form())
            {
                var picker = new DateRangePicker();
                form.Controls.Add(picker);
                form.Show();
                DateTime today = DateTime.Today;
                int year = today.Year;
                // Finds this week's Monday. DayOfWeek counts Sunday as 0, so (+6) % 7 gives the
                // days since Monday: Wednesday (3) gives 2, Sunday (0) gives 6.
                DateTime monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
                DateTime monthStart = new DateTime(year, today.Month, 1);

                AssertRange(picker, Select.LastYear, new DateTime(year - 1, 1, 1), new DateTime(year - 1, 12, 31));
                AssertRange(picker, Select.Year, new DateTime(year, 1, 1), new DateTime(year, 12, 31));
                // HalfYear starts on the first half; index 1 of cmbHalfYear selects the second
                // half.
                AssertRange(picker, Select.HalfYear, new DateTime(year, 1, 1), new DateTime(year, 6, 30));
                TestUtil.Find<ComboBox>(picker, "cmbHalfYear").SelectedIndex = 1;
                AssertRange(picker, Select.HalfYear, new DateTime(year, 7, 1), new DateTime(year, 12, 31));
                // cmbQuarter is zero-based: index 2 is July to September, index 3 is October to
                // December.
                TestUtil.Find<ComboBox>(picker, "cmbQuarter").SelectedIndex = 2;
                AssertRange(picker, Select.Quarter, new DateTime(year, 7, 1), new DateTime(year, 9, 30));
                TestUtil.Find<ComboBox>(picker, "cmbQuarter").SelectedIndex = 3;
                AssertRange(picker, Select.Quarter, new DateTime(year, 10, 1), new DateTime(year, 12, 31));
                TestUtil.Find<ComboBox>(picker, "cmbMonth").SelectedIndex = 1;
                // Month index 1 is February. Its end is the day before March 1, which covers leap
                // years.
                AssertRange(picker, Select.SelfDefMonth, new DateTime(year, 2, 1), new DateTime(year, 3, 1).AddDays(-1));
                AssertRange(picker, Select.ThisMonth, monthStart, monthStart.AddMonths(1).AddDays(-1));
                AssertRange(picker, Select.LastMonth, monthStart.AddMonths(-1), monthStart.AddDays(-1));
                // Week runs from Monday up to today, while LastWeek covers the full Monday to
                // Sunday before it.
                AssertRange(picker, Select.Week, monday, today);
                AssertRange(picker, Select.LastWeek, monday.AddDays(-7), monday.AddDays(-1));
                AssertRange(picker, Select.Yesterday, today.AddDays(-1), today.AddDays(-1));
                AssertRange(picker, Select.Today, today, today);

                TestUtil.Find<DateTimePicker>(picker, "txtFrom").Value = new DateTime(2020, 3, 4, 10, 0, 0);
                TestUtil.Find<DateTimePicker>(picker, "txtTo").Value = new DateTime(2020, 3, 9, 8, 0, 0);
                // SelfDefine ignores the pickers' time of day: from starts at midnight and to ends
                // at the last millisecond of its day.
                AssertRange(picker, Select.SelfDefine, new DateTime(2020, 3, 4), new DateTime(2020, 3, 9));
                TestUtil.Find<DateTimePicker>(picker, "txtFrom").Value = new DateTime(2020, 3, 10);
                DateTime from, to;
                // A from date later than the to date makes GetDateRange return false.
                Assert.False(picker.GetDateRange(out from, out to));
            }
        }

        [Fact]
        public void UnlimitedCountsOnlyWhileUsingUnlimited()
        {
            using (var form = new Form())
            {
                var picker = new DateRangePicker();
                form.Controls.Add(picker);
                form.Show();
                DateTime from, to;
                picker.SelectedTime = Select.Unlimited;
                // Unlimited on its own does not give a range while UsingUnlimited is off.
                Assert.False(picker.GetDateRange(out from, out to));

                picker.UsingUnlimited = true;
                // With UsingUnlimited on, the range spans DateTime.MinValue to DateTime.MaxValue
                // instead of ending at a day's last millisecond.
                Assert.True(picker.GetDateRange(out from, out to));
                Assert.Equal(DateTime.MinValue, from);
                Assert.Equal(DateTime.MaxValue, to);
            }
        }

        [Fact]
        public void UnlimitedReadsBackAndCountsWhileTheFormIsHidden()
        {
            using (var form = new Form())
            {
                var picker = new DateRangePicker();
                form.Controls.Add(picker);
                // Both settings are made before the form is first shown, and UsingUnlimited
                // already reads back then.
                picker.UsingUnlimited = true;
                Assert.True(picker.UsingUnlimited);
                picker.SelectedTime = Select.Unlimited;
                // As on a dialog that the user closed after picking the option.
                form.Show();
                form.Hide();
                DateTime from, to;
                // After the form is hidden, the Unlimited choice still yields the full range.
                Assert.True(picker.GetDateRange(out from, out to));
                Assert.Equal(DateTime.MinValue, from);
                Assert.Equal(DateTime.MaxValue, to);
            }
        }
    }
}
