/*
 * Drives four Designer GUI components as a user would and checks the values, text and events they
 * produce. Small subclasses reach protected handlers, so a keystroke or node click is fed without
 * window messages. The currency editor runs under the cs-CZ culture, and the culture is put back
 * afterwards. The warning panel, language toolbar and drop-down tree sit on shown forms, so
 * visibility and clicks take effect.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Xunit;

namespace Quaretix.InShop.Designer.GUI.Tests
{
    public class ComponentTests
    {
        /// <summary>
        /// Type returns true when the control left the key unhandled, which here means the key was
        /// accepted.
        /// </summary>
        private class TypedCurrencyEdit : CurrencyEdit
        {
            public bool Type(char c)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                OnKeyPress(e);
                return !e.Handled;
            }
        }

        /// <summary>
        /// Raises the single left click that opens the node's value editor.
        /// </summary>
        private class ClickableTree : DropDownTreeView
        {
            public void Click(TreeNode node)
            {
                OnNodeMouseClick(new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
            }
        }

        /// <summary>
        /// The finally block restores the previous culture even when an assertion inside throws, so
        /// later tests on this thread keep their culture.
        /// </summary>
        private static void InCulture(string name, Action action)
        {
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            try { action(); }
            finally { Thread.CurrentThread.CurrentCulture = previous; }
        }

        [Fact]
        public void CurrencyEditParsesAndFormatsAnAmountInItsCurrencyAndRejectsLetters()
        {
            InCulture("cs-CZ", () =>
            {
                using (Form form = new Form())
                {
                    // As the assertions show, 1234.5 is shown with two decimals ("1 234,50 Kč"),
                    // while a whole amount such as 1500 is shown without them ("1 500 Kč").
                    TypedCurrencyEdit edit = new TypedCurrencyEdit { CurrencyFormat = "{0} Kč", NumberFormat = "#,##0.00", TruncateNumberFormat = "#,##0.", NullString = "(nezadáno)" };
                    form.Controls.Add(edit);
                    int changes = 0;
                    edit.OnValueChanged += (sender, e) => changes++;
                    Assert.True(edit.IsNull);
                    Assert.Equal("(nezadáno)", edit.Text);

                    // The group separator is read from the culture rather than written out, so the
                    // expected text matches whichever character cs-CZ uses there.
                    string group = CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
                    // The typed text uses a dot and a plain space, yet it parses to 1234.5; this
                    // is the first ValueChanged.
                    edit.Text = "1 234.5 Kč";
                    Assert.Equal(1234.5, edit.Value);
                    Assert.Equal("1" + group + "234,50 Kč", edit.Text);
                    Assert.Equal(1, changes);

                    edit.Value = 1500;
                    Assert.Equal("1" + group + "500 Kč", edit.Text);

                    // letters are refused while typing, and text that is no amount keeps the value
                    Assert.False(edit.Type('x'));
                    // A minus sign is refused like a letter, while digits and the comma decimal
                    // separator pass through.
                    Assert.False(edit.Type('-'));
                    Assert.True(edit.Type('7'));
                    Assert.True(edit.Type(','));
                    // Text that is no amount is dropped: the value stays 1500 and the display is
                    // rewritten from it.
                    edit.Text = "12 abc";
                    Assert.Equal(1500, edit.Value);
                    Assert.Equal("1" + group + "500 Kč", edit.Text);
                    edit.Text = "-5";
                    Assert.Equal(1500, edit.Value);

                    edit.Text = string.Empty;
                    Assert.True(edit.IsNull);
                    Assert.Equal("(nezadáno)", edit.Text);
                    // Three changes in all: the parsed text, setting Value to 1500, and clearing;
                    // the rejected "12 abc" and "-5" raised none.
                    Assert.Equal(3, changes);
                }
            });
        }

        [Fact]
        public void WarningPanelRaisesTheButtonEventOfTheShownMessageAndHidesWhenCleared()
        {
            using (Form form = new Form())
            {
                WarningPanel panel = new WarningPanel { AutoHide = true };
                form.Controls.Add(panel);
                form.Show();
                Assert.False(panel.Visible);

                panel.AddInfo("Saved");
                // The fourth argument is the group that ClearAll("connection") later removes;
                // adding this warning selects it at index 1.
                panel.AddWarning("Connection is not set", "Set up", "setup", "connection");
                Assert.True(panel.Visible);
                Assert.Equal(1, panel.SelectedIndex);

                string key = null;
                panel.OnActionButtonClick += (sender, e) => key = e.Key;
                // Exactly one button with this text is expected among the panel's own controls.
                Button action = panel.Controls.OfType<Button>().Single(b => b.Text == "Set up");
                Assert.True(action.Visible);
                action.PerformClick();
                Assert.Equal("setup", key);

                // The first message is the plain info, which has no button, so the action button
                // hides.
                panel.ShowFirst();
                Assert.False(action.Visible);

                panel.ClearAll("connection");
                Assert.Equal(new[] { "Saved" }, panel.Items.Select(i => i.Text).ToArray());
                panel.ClearAll();
                Assert.False(panel.Visible);
            }
        }

        [Fact]
        public void DisableLanguageButtonRaisesTheToolbarsDisableEvent()
        {
            using (Form form = new Form())
            {
                LangAttributesToolbar toolbar = new LangAttributesToolbar();
                form.Controls.Add(toolbar);
                form.Show();
                object raisedBy = null;
                toolbar.OnDisableLangAttrs += (sender, e) => raisedBy = sender;
                // The test expects the disable button to be enabled after this call.
                toolbar.UpdateButtons();

                ToolStripItem disable = toolbar.Controls.OfType<ToolStrip>().Single().Items["tsDisableLang"];
                Assert.True(disable.Enabled);
                disable.PerformClick();
                // The sender is the toolbar itself, not its inner ToolStrip.
                Assert.Same(toolbar, raisedBy);
            }
        }

        [Fact]
        public void DropDownTreeViewReportsTheChosenNodeThroughValueChanged()
        {
            // The tree is Catalogue (hidden) → Products → Prices, and each shown node reads
            // "DisplayText: SetValue".
            DropDownTreeViewPatternNode root = new DropDownTreeViewPatternNode { DisplayText = "Catalogue", Visible = false };
            DropDownTreeViewPatternNode products = new DropDownTreeViewPatternNode { DisplayText = "Products", SetValue = "Always" };
            DropDownTreeViewPatternNode prices = new DropDownTreeViewPatternNode { DisplayText = "Prices", SetValue = "Always" };
            foreach (DropDownTreeViewPatternNode node in new[] { products, prices })
                node.AvailableValues.AddRange(new object[] { "Always", "Only new", "Never" });
            products.Items.Add(prices);
            root.Items.Add(products);

            using (Form form = new Form())
            {
                ClickableTree tree = new ClickableTree { Dock = DockStyle.Fill };
                form.Controls.Add(tree);
                form.Show();
                // The nodes are built only after Show, so the control already has its handle.
                tree.CreateTreeNodes(root);
                // the hidden root is left out, its children are shown
                Assert.Equal("Products: Always", tree.Nodes[0].Text);
                TreeNode pricesNode = tree.Nodes[0].Nodes[0];

                ValueChangedEventArgs changed = null;
                tree.ValueChanged += (sender, e) => changed = e;
                tree.Click(pricesNode);
                ComboBox editor = tree.Controls.OfType<ComboBox>().Single();
                Assert.True(editor.Visible);
                editor.DroppedDown = false;
                editor.SelectedIndex = 2;
                // OnKeyDown is protected on Control, so reflection delivers the Enter a user would
                // press; this commits index 2 ("Never").
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { new KeyEventArgs(Keys.Enter) });

                Assert.NotNull(changed);
                Assert.Same(pricesNode, changed.DropDownTreeNode);
                Assert.Equal("Always", changed.OldValue);
                Assert.Equal("Never", changed.NewValue);
                // The committed choice is written back to the pattern node and to the tree node's
                // text.
                Assert.Equal("Never", prices.SetValue);
                Assert.Equal("Prices: Never", pricesNode.Text);
                Assert.False(editor.Visible);

                // Once ReadOnly is set, the same click no longer opens the editor.
                tree.ReadOnly = true;
                changed = null;
                tree.Click(pricesNode);
                Assert.False(editor.Visible);
            }
        }
    }
}
