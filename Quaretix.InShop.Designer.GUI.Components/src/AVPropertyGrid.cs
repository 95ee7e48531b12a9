/*
 * Builds a two-column property list on a TableLayoutPanel docked to the top of a scrolling user
 * control. Each Add method creates an editor, and addRow and newRow then append a table row with
 * its caption label. They also register a PropertyItem whose ValueGetter reads the editor's live
 * value, so Items and the table rows share the same indices. Headers are rows whose label spans
 * both columns and that have no editor. Cell painting uses those shared indices to pick stripe and
 * focus colors. A BeginUpdate/EndUpdate pair suspends layout while many rows are added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Seznam vlastnosti: radky s popisem vlevo a hodnotou vpravo (text jen pro cteni, zaskrtavatko,
	/// cislo, vyber ze seznamu nebo vlastni prvek), zahlavi skupin, stridave pozadi radku
	/// (EvenBackColor, OddBackColor) a zvyrazneni radku s fokusem (FocusedColor). Sirku sloupcu
	/// urcuji LabelColumnSizeType s LabelColumnWidth a ValueColumnSizeType. Hodnotu radku dava
	/// IPropertyItem.Value (u seznamu index vybrane polozky).
	/// </summary>
	public class AVPropertyGrid : UserControl
	{
		/// <summary>
		/// Radek seznamu: ID a aktualni hodnota.
		/// </summary>
		public interface IPropertyItem
		{
			string ID { get; }
			string Caption { get; }
			object Value { get; }
		}

		/// <summary>
		/// Raised from a combo row's Format event with that row's index in Items, so one handler
		/// can format the items of several combo rows differently.
		/// </summary>
		public delegate void OnComboBoxFormat(object sender, int rowIndex, ListControlConvertEventArgs e);

		private class PropertyItem : IPropertyItem
		{
			public Label Label;
			public Control Editor;
			/// <summary>
			/// Reads the value from the editor control on every access instead of storing a copy;
			/// header rows get no getter, so their value is null.
			/// </summary>
			public Func<object> ValueGetter;

			public string ID { get; set; }
			public string Caption { get; set; }

			public object Value
			{
				get { return ValueGetter != null ? ValueGetter() : null; }
			}
		}

		private readonly TableLayoutPanel table = new TableLayoutPanel();
		private readonly List<IPropertyItem> items = new List<IPropertyItem>();
		private SizeType labelColumnSizeType = SizeType.Percent;
		private float labelColumnWidth = 50f;
		private SizeType valueColumnSizeType = SizeType.Percent;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; layout stays suspended while it is above zero.
		/// </summary>
		private int updating;

		public AVPropertyGrid()
		{
			AutoScroll = true;
			EvenBackColor = SystemColors.Window;
			OddBackColor = Color.FromArgb(241, 241, 241);
			FocusedColor = SystemColors.Info;
			GridColor = SystemColors.ControlLight;
			// Read by newRow to set each new row's absolute height, so changing it later leaves
			// existing rows at their old height.
			ItemHeight = 24;
			table.Dock = DockStyle.Top;
			table.AutoSize = true;
			table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			table.ColumnCount = 2;
			table.CellPaint += table_CellPaint;
			Controls.Add(table);
			// Column styles must exist before rows are added, which is why they are applied here
			// and again after each column property change.
			applyColumns();
		}

		/// <summary>
		/// Formatovani polozek radku se seznamem hodnot.
		/// </summary>
		public event OnComboBoxFormat ComboBoxFormat;

		#region Vlastnosti

		public Color EvenBackColor { get; set; }
		public Color OddBackColor { get; set; }
		public Color FocusedColor { get; set; }
		public Color GridColor { get; set; }
		public int ItemHeight { get; set; }

		public SizeType LabelColumnSizeType
		{
			get { return labelColumnSizeType; }
			set { labelColumnSizeType = value; applyColumns(); }
		}

		public float LabelColumnWidth
		{
			get { return labelColumnWidth; }
			set { labelColumnWidth = value; applyColumns(); }
		}

		public SizeType ValueColumnSizeType
		{
			get { return valueColumnSizeType; }
			set { valueColumnSizeType = value; applyColumns(); }
		}

		/// <summary>
		/// Radky seznamu (IPropertyItem) v poradi zobrazeni.
		/// </summary>
		[Browsable(false)]
		public List<IPropertyItem> Items
		{
			get { return items; }
		}

		#endregion

		private void applyColumns()
		{
			table.ColumnStyles.Clear();
			table.ColumnStyles.Add(new ColumnStyle(labelColumnSizeType, labelColumnWidth));
			// The value column fills whatever percent the label column leaves, but never less than
			// 1: label Percent 30 gives 70, label Absolute 150 gives 100, and label Percent 120
			// gives 1. A value column that is not Percent gets width 0.
			float valueWidth = valueColumnSizeType == SizeType.Percent ? Math.Max(1f, 100f - (labelColumnSizeType == SizeType.Percent ? labelColumnWidth : 0f)) : 0f;
			table.ColumnStyles.Add(new ColumnStyle(valueColumnSizeType, valueWidth));
		}

		#region Radky

		public void BeginUpdate()
		{
			// Only the outermost call suspends layout; nested calls just raise the count.
			if (updating++ == 0) table.SuspendLayout();
		}

		public void EndUpdate()
		{
			// The updating > 0 test turns an unmatched EndUpdate into a no-op, and only the call
			// that brings the count back to zero resumes layout and repaints.
			if (updating > 0 && --updating == 0)
			{
				table.ResumeLayout(true);
				table.Invalidate();
			}
		}

		/// <summary>
		/// Odebere vsechny radky.
		/// </summary>
		public void DeleteItems()
		{
			items.Clear();
			foreach (Control control in table.Controls)
				control.Dispose();
			table.Controls.Clear();
			table.RowStyles.Clear();
			table.RowCount = 0;
		}

		/// <summary>
		/// Zahlavi skupiny pres oba sloupce.
		/// </summary>
		public void AddHeader(string id, string caption, bool bold, int leftMargin)
		{
			PropertyItem item = newRow(id, caption, bold, leftMargin);
			// Header rows have no editor, so their value stays null and table_CellPaint never
			// gives them the focus color.
			table.SetColumnSpan(item.Label, 2);
		}

		public void AddStringPropertyItemReadOnly(string id, string caption, string value, bool multiline, bool bold, int leftMargin)
		{
			// Multiline text makes the label grow to fit; single-line text is cut off with an
			// ellipsis instead.
			Label label = new Label { Text = value ?? string.Empty, AutoEllipsis = !multiline, AutoSize = multiline, TextAlign = ContentAlignment.MiddleLeft };
			if (bold) label.Font = new Font(Font, FontStyle.Bold);
			addRow(id, caption, label, () => label.Text, bold, leftMargin);
		}

		public void AddBooleanPropertyItem(string id, string caption, bool value, bool readOnly)
		{
			CheckBox check = new CheckBox { Checked = value, Enabled = !readOnly };
			addRow(id, caption, check, () => check.Checked, false, 0);
		}

		public void AddIntegerPropertyItem(string id, string caption, int value, bool readOnly, int leftMargin)
		{
			// The range covers every int, so any value is accepted; a read-only field also gets a
			// zero increment, so the spin buttons cannot change it.
			NumericUpDown number = new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue, Value = value, ReadOnly = readOnly, Increment = readOnly ? 0 : 1 };
			addRow(id, caption, number, () => (int)number.Value, false, leftMargin);
		}

		/// <summary>
		/// Radek s vyberem z values; hodnotou radku je index vybrane polozky.
		/// </summary>
		public void AddComboBoxPropertyItem(string id, string caption, int selectedIndex, object[] values, bool readOnly, bool bold)
		{
			ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true, Enabled = !readOnly };
			// Captured before addRow appends the item, so it equals this row's index in Items and
			// in the table.
			int row = items.Count;
			combo.Format += (sender, e) => { if (ComboBoxFormat != null) ComboBoxFormat(this, row, e); };
			combo.Items.AddRange(values ?? new object[0]);
			// An index outside the list leaves nothing selected, and the row's value is then -1.
			if (selectedIndex >= 0 && selectedIndex < combo.Items.Count) combo.SelectedIndex = selectedIndex;
			addRow(id, caption, combo, () => combo.SelectedIndex, bold, 0);
		}

		/// <summary>
		/// Radek s vlastnim prvkem; hodnotou radku je value (prvek ji upravuje), u prvku IValueInplaceEditor
		/// jeho Value, do ktere se value preda.
		/// </summary>
		public void AddCustomPropertyItem(string id, string caption, Control control, object value, bool readOnly, bool bold)
		{
			control.Enabled = !readOnly;
			// An IValueInplaceEditor receives value and is read back on each access; any other
			// control just returns the original value object.
			IValueInplaceEditor editor = control as IValueInplaceEditor;
			if (editor != null)
			{
				editor.Value = value;
				addRow(id, caption, control, () => editor.Value, bold, 0);
				return;
			}
			addRow(id, caption, control, () => value, bold, 0);
		}

		private PropertyItem newRow(string id, string caption, bool bold, int leftMargin)
		{
			PropertyItem item = new PropertyItem { ID = id, Caption = caption };
			// leftMargin indents the caption beyond the default 3-pixel margin; for example, 12
			// gives a 15-pixel left margin.
			item.Label = new Label { Text = caption ?? string.Empty, AutoEllipsis = true, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Margin = new Padding(3 + leftMargin, 0, 3, 0) };
			if (bold) item.Label.Font = new Font(Font, FontStyle.Bold);
			// Increments RowCount and uses the old count as the index of the new row.
			int row = table.RowCount++;
			table.RowStyles.Add(new RowStyle(SizeType.Absolute, ItemHeight));
			table.Controls.Add(item.Label, 0, row);
			// The item is appended together with the table row, which keeps Items and table
			// indices aligned; table_CellPaint relies on this.
			items.Add(item);
			return item;
		}

		private void addRow(string id, string caption, Control editor, Func<object> valueGetter, bool bold, int leftMargin)
		{
			PropertyItem item = newRow(id, caption, bold, leftMargin);
			item.Editor = editor;
			item.ValueGetter = valueGetter;
			editor.Dock = DockStyle.Fill;
			editor.Margin = new Padding(2, 1, 2, 1);
			// Repaints on focus changes so table_CellPaint can move the focus highlight to the row
			// that now holds focus.
			editor.Enter += (sender, e) => table.Invalidate();
			editor.Leave += (sender, e) => table.Invalidate();
			table.Controls.Add(editor, 1, table.RowCount - 1);
		}

		private void table_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			// Stripes follow the table row index: rows 0, 2 and 4 get EvenBackColor, rows 1, 3 and
			// 5 get OddBackColor.
			Color back = e.Row % 2 == 0 ? EvenBackColor : OddBackColor;
			if (e.Row < items.Count)
			{
				PropertyItem item = (PropertyItem)items[e.Row];
				// ContainsFocus is also true when a child of the editor has focus, so composite
				// editors highlight their row as well.
				if (item.Editor != null && item.Editor.ContainsFocus) back = FocusedColor;
			}
			using (SolidBrush brush = new SolidBrush(back))
				e.Graphics.FillRectangle(brush, e.CellBounds);
			// A one-pixel line along each cell's bottom edge forms the grid between rows.
			using (Pen pen = new Pen(GridColor))
				e.Graphics.DrawLine(pen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
		}

		#endregion
	}
}
