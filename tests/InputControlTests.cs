/*
 * Tests the input controls by calling their protected key handlers directly from small subclasses.
 * It covers character filtering and the rejection of bad Text assignments in the integer, float
 * and digit boxes, along with value conversion. It also covers quick selection and confirmed
 * deletion in QuickSelListView. For Enter2TabHelper, it checks which keydown messages are
 * swallowed and that its application filter is registered only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garveren.Fenvazo.Controls;
using Xunit;

namespace Garveren.Fenvazo.Tests
{
    public class InputControlTests
    {
        /// <summary>Types a key the way the text box does: KeyPress first, then the text at the caret.</summary>
        static void Type(TextBox box, string keys, Action<KeyPressEventArgs> onKeyPress)
        {
            foreach (char c in keys)
            {
                var e = new KeyPressEventArgs(c);
                onKeyPress(e);
                // Writing through SelectedText overwrites any selection. The float test relies on
                // this when a typed dot replaces two selected characters.
                if (!e.Handled) box.SelectedText = c.ToString();
            }
        }

        class Integer : IntegerBox
        {
            /// <summary>
            /// OnKeyPress is protected, so each subclass exposes it through Type.
            /// </summary>
            public void Type(string keys) { InputControlTests.Type(this, keys, OnKeyPress); }
        }

        class Float : FloatBox
        {
            public void Type(string keys) { InputControlTests.Type(this, keys, OnKeyPress); }
        }

        class Number : NumberBox
        {
            public void Type(string keys) { InputControlTests.Type(this, keys, OnKeyPress); }
        }

        [Fact]
        public void IntegerBoxFiltersKeysRevertsBadPasteAndReadsValues()
        {
            var box = new Integer();
            // The letter is refused and the digits are inserted, giving "123".
            box.Type("12a3");
            Assert.Equal("123", box.Text);
            box.SelectionStart = 1;
            // With the caret at 1, a typed minus still lands in front, and the caret moves to the
            // end, index 4.
            box.Type("-");
            Assert.Equal("-123", box.Text);
            Assert.Equal(4, box.SelectionStart);
            // A second minus is refused because the sign is already there.
            box.Type("-");
            Assert.Equal("-123", box.Text);

            // Assigning text that is not a whole integer leaves the previous text in place.
            box.Text = "12x";
            Assert.Equal("-123", box.Text);
            Assert.Equal(-123, box._IntValue);
            Assert.Equal(-123L, box._LongValue);
            box.Text = "1-2";
            Assert.Equal("-123", box.Text);

            // -1 read as unsigned is 4294967295, the same bits reinterpreted. 3000000000 is above
            // int.MaxValue (2147483647), so _IntValue gives 0 while _LongValue reads it.
            box.Text = "-1";
            Assert.Equal(4294967295u, box._UIntValue);
            box.Text = "3000000000";
            Assert.Equal(3000000000L, box._LongValue);
            Assert.Equal(0, box._IntValue);
            // A lone sign reads as 0.
            box.Text = "-";
            Assert.Equal(0L, box._LongValue);

            // With negatives disallowed, the minus key is dropped and only the digit is kept.
            var positive = new Integer { _AllowNegatived = false };
            positive.Type("-5");
            Assert.Equal("5", positive.Text);
        }

        [Fact]
        public void FloatBoxTakesOneDotAndSignInFront()
        {
            var box = new Float();
            // The second dot is refused, leaving a single dot.
            box.Type("1.5.");
            Assert.Equal("1.5", box.Text);
            box.Type("-");
            Assert.Equal("-1.5", box.Text);
            // The selection covers ".5". The dot is accepted because it replaces the only existing
            // dot, giving "-1.".
            box.SelectionStart = 2;
            box.SelectionLength = 2;
            box.Type(".");
            Assert.Equal("-1.", box.Text);

            box.Text = "2.5";
            // Two dots, or a sign in the middle, are rejected, so the text stays "2.5".
            box.Text = "1.2.3";
            Assert.Equal("2.5", box.Text);
            box.Text = "2-5";
            Assert.Equal("2.5", box.Text);
            Assert.Equal(2.5f, box._FloatValue);
            Assert.Equal(2.5, box._DoubleValue);
            // Setting _DoubleValue writes its text, and empty text reads back as 0.
            box._DoubleValue = -0.25;
            Assert.Equal("-0.25", box.Text);
            box.Text = "";
            Assert.Equal(0.0, box._DoubleValue);
        }

        [Fact]
        public void NumberBoxTakesDigitsOnly()
        {
            var box = new Number();
            // Only digits pass. The sign and the dot are dropped, and the leading zero is kept.
            box.Type("0-1.2");
            Assert.Equal("012", box.Text);
            box.Text = "12-";
            Assert.Equal("012", box.Text);
            box.Text = "";
            Assert.Equal("", box.Text);
        }

        class QuickList : QuickSelListView
        {
            public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
        }

        [Fact]
        public void QuickSelectPicksRowsByKeyAndDeletesOnlyWhenConfirmed()
        {
            using (var form = new Form())
            {
                var list = new QuickList();
                list.Columns.Add("key");
                list.Columns.Add("name");
                // Fourteen rows: the first twelve carry F1 to F12 in column 0, and the last two
                // carry no key.
                for (int i = 0; i < 14; i++) list.Items.Add(new ListViewItem(new[] { i < 12 ? "F" + (i + 1) : "", "item" + i }));
                form.Controls.Add(list);
                list.Visible = true;
                form.Show();
                var selected = new List<string>();
                list.OnSelectSpecialItem += (s, e) => selected.Add(e.SelectItem.SubItems[1].Text);

                list.Press(Keys.F1);
                list.Press(Keys.F12);
                list.Items[3].Selected = true;
                // Return picks the selected row, after F1 and F12 picked the first and twelfth
                // rows.
                list.Press(Keys.Return);
                Assert.Equal(new[] { "item0", "item11", "item3" }, selected);

                // Delete needs a handler that confirms it.
                list.Press(Keys.Delete);
                // With no handler nothing is removed. With a handler, the row goes only when it
                // sets e.Deleted to true.
                Assert.Equal(14, list.Items.Count);
                bool confirm = false;
                list.OnDeleteSpecialItem += (s, e) => e.Deleted = confirm;
                list.Press(Keys.Delete);
                Assert.Equal(14, list.Items.Count);
                confirm = true;
                list.Press(Keys.Delete);
                Assert.Equal(13, list.Items.Count);
                // Deleting row 3 moves the later rows up, and the keys are renumbered so F1 to F12
                // again label the first twelve rows. F12 therefore now picks item12.
                Assert.Equal("item4", list.Items[3].SubItems[1].Text);
                Assert.Equal(Enumerable.Range(1, 12).Select(i => "F" + i), list.Items.Cast<ListViewItem>().Take(12).Select(i => i.SubItems[0].Text));
                list.Press(Keys.F12);
                Assert.Equal("item12", selected.Last());
            }
        }

        static Message KeyDown(Control target, Keys key)
        {
            // 0x100 is WM_KEYDOWN with the key code in wParam; the 0x101 below is WM_KEYUP.
            return Message.Create(target.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero);
        }

        [Fact]
        public void EnterToTabSwallowsEnterAndSpecialKeysButNotOnButtonsOrExceptions()
        {
            using (var form = new Form())
            {
                var text = new TextBox();
                var memo = new TextBox { Multiline = true };
                var button = new Button();
                form.Controls.AddRange(new Control[] { text, memo, button });
                form.Show();
                // F5 is the special key, and the multiline memo is listed as an exception where
                // Enter keeps its own meaning.
                var helper = new Enter2TabHelper(form, new[] { Keys.F5 }, new Control[] { memo });
                var pressed = new List<Keys>();
                helper.OnUserPressSpecialKey += (s, e) => pressed.Add(e.Keys);

                Message m = KeyDown(text, Keys.F5);
                // PreFilterMessage returns true when it consumes a message. F5 is consumed and
                // reported once, while F6 passes through.
                Assert.True(helper.PreFilterMessage(ref m));
                Assert.Equal(Keys.F5, Assert.Single(pressed));
                m = KeyDown(text, Keys.F6);
                Assert.False(helper.PreFilterMessage(ref m));

                m = KeyDown(text, Keys.Return);
                Assert.True(helper.PreFilterMessage(ref m));
                // Enter on a button or on the excepted memo passes through, and an Enter key-up is
                // never swallowed.
                m = KeyDown(button, Keys.Return);
                Assert.False(helper.PreFilterMessage(ref m));
                m = KeyDown(memo, Keys.Return);
                Assert.False(helper.PreFilterMessage(ref m));
                m = Message.Create(text.Handle, 0x101, (IntPtr)(int)Keys.Return, IntPtr.Zero);
                Assert.False(helper.PreFilterMessage(ref m));
                using (var other = new Form())
                {
                    // Enter on another form is left to it.
                    var box = new TextBox();
                    other.Controls.Add(box);
                    m = KeyDown(box, Keys.Return);
                    Assert.False(helper.PreFilterMessage(ref m));
                }

                // The application's filters, as Mono keeps them.
                var filters = (IList)typeof(Application).GetField("message_filters", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // Enabling twice must leave one registration, and disabling removes it.
                helper.EnableFilter = true;
                helper.EnableFilter = true;
                Assert.Equal(1, filters.Cast<object>().Count(f => f == helper));
                helper.EnableFilter = false;
                Assert.DoesNotContain(helper, filters.Cast<object>());
            }
        }
    }
}
