/*
 * Combo box grid cell whose value is an object picked from the column's suggestions, not the text
 * shown. When editing starts, the cell refills its items from the owning DataGridViewSuggestColumn
 * and sets up the shared editing combo for either typed or list-only input. It also hooks the
 * combo's events. A committed selection is stored in SelectedObject and reported back to the
 * column. Formatting and parsing both prefer SelectedObject, so the grid shows the column's
 * display text while keeping the object as the cell value.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Bunka sloupce DataGridViewSuggestColumn: hodnotou je vybrany objekt (SelectedObject),
	/// editor je rozbalovaci seznam nabizenych objektu.
	/// </summary>
	public class DataGridViewSuggestCell : DataGridViewComboBoxCell
	{
		/// <summary>
		/// Vybrany objekt bunky.
		/// </summary>
		public object SelectedObject { get; private set; }

		private DataGridViewSuggestColumn suggestColumn
		{
			get { return OwningColumn as DataGridViewSuggestColumn; }
		}

		public override Type EditType
		{
			get { return typeof(DataGridViewComboBoxEditingControl); }
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			DataGridViewSuggestColumn column = suggestColumn;
			// The items are rebuilt every time editing starts, so the list reflects the column's
			// current suggestions. This happens before the base call so that the base call sees
			// them.
			Items.Clear();
			if (column != null)
			{
				IList suggestions = column.GetSuggestions(null);
				foreach (object item in suggestions)
					Items.Add(item);
			}
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			ComboBox combo = DataGridView.EditingControl as ComboBox;
			if (combo == null) return;
			bool textInput = column != null && column.TextInputEnabled;
			combo.DropDownStyle = textInput ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			combo.AutoCompleteMode = textInput ? AutoCompleteMode.SuggestAppend : AutoCompleteMode.None;
			combo.AutoCompleteSource = textInput ? AutoCompleteSource.ListItems : AutoCompleteSource.None;
			// The grid reuses one editing control for every cell, so removing the handler before
			// adding it stops the same cell from attaching it twice.
			combo.Format -= combo_Format;
			combo.Format += combo_Format;
			combo.SelectionChangeCommitted -= combo_SelectionChangeCommitted;
			combo.SelectionChangeCommitted += combo_SelectionChangeCommitted;
			if (SelectedObject != null) combo.SelectedItem = SelectedObject;
		}

		private void combo_Format(object sender, ListControlConvertEventArgs e)
		{
			DataGridViewSuggestColumn column = suggestColumn;
			if (column != null && e.ListItem != null) e.Value = column.DisplayText(e.ListItem);
		}

		private void combo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ComboBox combo = sender as ComboBox;
			// Handlers from other cells may still be attached to the shared combo, so only the
			// grid's current cell accepts the selection.
			if (combo == null || DataGridView == null || DataGridView.CurrentCell != this) return;
			SelectedObject = combo.SelectedItem;
			DataGridViewSuggestColumn column = suggestColumn;
			if (column != null) column.RaiseSelectedObjectChanged(this);
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter,
			System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			DataGridViewSuggestColumn column = suggestColumn;
			object shown = SelectedObject ?? value;
			return column != null ? column.DisplayText(shown) : Convert.ToString(shown);
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter,
			System.ComponentModel.TypeConverter valueTypeConverter)
		{
			// Returns the stored object, so the chosen object, not its text, becomes the cell
			// value; the formatted text is used only when nothing has been selected.
			return SelectedObject ?? formattedValue;
		}
	}
}
