/*
 * Checks layout and behaviour of Designer controls: AVLabeledEdit's separate label, AVDataGrid's
 * sorting and kept column settings, and AVDockPanel's pin click and sliding. It also covers
 * AVHTMLLabel's wrapping and measuring, NullableDateTimePicker's empty state and the exclusive
 * groups of PKToolStripButton. Each test builds the control in a Form or ToolStrip and checks it
 * through public properties. One place calls the protected OnClick by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Xunit;

namespace Quaretix.InShop.Designer.GUI.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// Row objects bound to the grid, whose property names VisibleColumns picks as columns.
        /// </summary>
        public class Row
        {
            public string Name { get; set; }
            public decimal Price { get; set; }
        }

        [Fact]
        public void LabeledEditKeepsItsLabelAtTheSetPositionAndRaisesTextChanged()
        {
            using (Form form = new Form())
            {
                // The label is a separate control that joins the edit's parent when the edit is
                // added. Its right edge sits LabelSpacing pixels left of the edit, so with Left
                // 120 and spacing 8 it ends at 112.
                AVLabeledEdit edit = new AVLabeledEdit { LabelText = "Login", LabelSpacing = 8, Location = new Point(120, 60), Width = 100 };
                form.Controls.Add(edit);
                Assert.Same(form, edit.Label.Parent);
                Assert.Equal(edit.Left - 8, edit.Label.Right);

                // Moving the edit moves the label along with it.
                edit.Location = new Point(150, 90);
                Assert.Equal(edit.Left - 8, edit.Label.Right);

                // Top placement aligns the left edges and puts the label's bottom 8 pixels above
                // the edit.
                edit.LabelPosition = LabelPosition.Top;
                Assert.Equal(edit.Left, edit.Label.Left);
                Assert.Equal(edit.Top - 8, edit.Label.Bottom);

                int changes = 0;
                edit.TextChanged += (sender, e) => changes++;
                edit.Text = "admin";
                // One assignment of Text raises TextChanged exactly once.
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void DataGridSortsAndKeepsItsColumnLayout()
        {
            using (Form form = new Form())
            {
                AVDataGrid grid = new AVDataGrid { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                // VisibleColumns and ColumnHeaders pair by position, giving Name "Název" and Price
                // "Cena".
                grid.VisibleColumns = new[] { "Name", "Price" };
                grid.ColumnHeaders = new[] { "Název", "Cena" };
                List<Row> rows = new List<Row> { new Row { Name = "b", Price = 20 }, new Row { Name = "a", Price = 30 }, new Row { Name = "c", Price = 10 } };
                grid.Collection = rows;
                // Width and Frozen are set after binding and must survive the new collection
                // below.
                grid.Columns["Price"].Width = 77;
                grid.Columns["Name"].Frozen = true;

                // Descending by Price orders a (30), b (20), c (10).
                grid.SortBy(grid.Columns["Price"].Index, SortDirection.Descending);
                // the collection is sorted in place, so row indexes stay indexes into it
                Assert.Equal(new[] { "a", "b", "c" }, rows.Select(r => r.Name).ToArray());
                Assert.Equal("a", grid.Rows[0].Cells["Name"].Value);

                // Rebinding keeps the descending Price sort, so y (2) comes before x (1), along
                // with the width, the frozen column and the headers.
                grid.Collection = new List<Row> { new Row { Name = "x", Price = 1 }, new Row { Name = "y", Price = 2 } };
                Assert.Equal("y", grid.Rows[0].Cells["Name"].Value);
                Assert.Equal(77, grid.Columns["Price"].Width);
                Assert.True(grid.Columns["Name"].Frozen);
                Assert.Equal("Cena", grid.Columns["Price"].HeaderText);
            }
        }

        [Fact]
        public void DockPanelSlidesOutAndBackToItsOpenSize()
        {
            using (Form form = new Form())
            {
                AVDockPanel panel = new AVDockPanel { Dock = DockStyle.Left, Width = 180 };
                form.Controls.Add(panel);
                int pinClicks = 0;
                panel.OnPinButtonClick += sender => pinClicks++;
                // the panel only reports the click; its manager decides about pinning
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(panel.PinButton, new object[] { EventArgs.Empty });
                Assert.Equal(1, pinClicks);
                // The pin button's Checked state is left unchanged by the click.
                Assert.False(panel.PinButton.Checked);

                // SlideOut hides the panel and keeps its open width of 180 in RestoreSize, which
                // SlideIn uses to give the width back.
                AVDockPanelSlider.Slide(AVDockPanelSliderEffect.SlideOut, 2.5f, panel);
                Assert.False(panel.Visible);
                Assert.Equal(180, panel.RestoreSize);

                AVDockPanelSlider.Slide(AVDockPanelSliderEffect.SlideIn, 2.5f, panel);
                Assert.Equal(180, panel.Width);
            }
        }

        [Fact]
        public void HtmlLabelWrapsWordsAndMeasuresItsContent()
        {
            using (AVHTMLLabel label = new AVHTMLLabel { Width = 400, LeftIndent = 40 })
            {
                label.Text = "<b>Jedna</b> dvě";
                // One line's ContentHeight is the unit for the later checks; for this short text
                // MaxLineWidth must lie between the indent and the width.
                int oneLine = label.ContentHeight();
                Assert.True(label.MaxLineWidth > 40 && label.MaxLineWidth < 400);

                label.Text = "Jedna<br>dvě";
                // <br> forces a second line; the 2 pixels of slack allow for rounding in the
                // measured height.
                Assert.True(label.ContentHeight() >= 2 * oneLine - 2);

                // At 60 pixels the four words must wrap onto at least three lines.
                label.Width = 60;
                label.Text = "slovo slovo slovo slovo";
                Assert.True(label.ContentHeight() >= 3 * oneLine - 2);
            }
        }

        [Fact]
        public void NullableDateTimePickerIsEmptyForMinValue()
        {
            // NullValue is the text shown while the picker is empty.
            using (NullableDateTimePicker picker = new NullableDateTimePicker { NullValue = "" })
            {
                int changes = 0;
                picker.ValueChanged += (sender, e) => changes++;
                picker.Value = new DateTime(2024, 5, 20);
                Assert.False(picker.IsNull);
                // DateTime.MinValue marks the empty state: IsNull turns true while Value still
                // returns MinValue, and both assignments raised ValueChanged.
                picker.Value = DateTime.MinValue;
                Assert.True(picker.IsNull);
                Assert.Equal(DateTime.MinValue, picker.Value);
                Assert.Equal(2, changes);
            }
        }

        [Fact]
        public void ToolStripButtonsOfOneGroupAreExclusive()
        {
            using (ToolStrip strip = new ToolStrip())
            {
                // small and big share group 1, while other is alone in group 2.
                PKToolStripButton small = new PKToolStripButton { Group = 1 }, big = new PKToolStripButton { Group = 1 }, other = new PKToolStripButton { Group = 2, Checked = true };
                strip.Items.AddRange(new ToolStripItem[] { small, big, other });
                // Clicking big unchecks small in the same group; other, in group 2, stays checked.
                small.PerformClick();
                big.PerformClick();
                Assert.False(small.Checked);
                Assert.True(big.Checked);
                Assert.True(other.Checked);
            }
        }
    }
}
