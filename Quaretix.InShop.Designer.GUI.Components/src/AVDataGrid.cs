/*
 * Shows any object collection in a virtual-mode DataGridView. The Collection setter turns its
 * input into the items list, builds columns from the first item's public properties when none
 * exist yet, reapplies the current sort and resets RowCount so every cell is asked for again.
 * OnCellValueNeeded then reads each cell through valueOf, which uses a property or a
 * GetValue(string) method. The optional checkbox column keeps its state in checkedItems, keyed by
 * the item object rather than the row. Header clicks go through SortBy to sortItems, which
 * reorders items itself, so a row index is always a position in items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Mrizka nad kolekci objektu (Collection) ve virtualnim rezimu: sloupce jsou vlastnosti
	/// objektu (VisibleColumns nebo GridDefinition), hodnotu bunky da vlastnost stejneho jmena
	/// nebo metoda GetValue(jmeno). Kliknuti na hlavicku (EnableSorting) radi podle sloupce;
	/// kolekce typu IList se radi na miste, takze index radku zustava indexem v kolekci.
	/// Nova kolekce rozvrzeni sloupcu (poradi, sirky) ani razeni nemeni. Bez radku mrizka
	/// ukazuje EmptyText. Obsluha OnPaintCellBitmap muze pred nakreslenim bunky zmenit jeji styl
	/// a pridat do ni obrazek.
	/// </summary>
	public class AVDataGrid : DataGridView
	{
		public delegate void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e);

		/// <summary>
		/// Kresleni bunky s daty: styl, obrazek a oblast textu bunky.
		/// </summary>
		public event PaintCellBitmap OnPaintCellBitmap;

		/// <summary>
		/// Marks the checkbox column. Every handler compares column names against it to tell it
		/// apart from data columns, so a data column with this name would be treated as the
		/// checkbox column.
		/// </summary>
		private const string CheckColumnName = "colAVDataGridCheck";

		/// <summary>
		/// Holds exactly what was assigned to Collection. The getter returns it even after items
		/// has been copied or replaced.
		/// </summary>
		private IEnumerable collection;
		/// <summary>
		/// The row source: either the assigned IList itself or a copy of any other enumerable. It
		/// is never null and starts empty.
		/// </summary>
		private IList items = new ArrayList();
		private string[] visibleColumns;
		private string[] columnHeaders;
		private readonly GridDefinition gridDefinition = new GridDefinition();
		/// <summary>
		/// Check state is stored per item object, so marks follow their items through sorting. An
		/// item missing from the dictionary counts as unchecked.
		/// </summary>
		private readonly Dictionary<object, bool> checkedItems = new Dictionary<object, bool>();
		private bool checkBoxesEnabled;
		/// <summary>
		/// -1 means unsorted. sortItems also treats any index outside the column range as unsorted.
		/// </summary>
		private int sortedColumn = -1;
		private SortDirection sortDirection = SortDirection.Ascending;
		private string emptyText = string.Empty;

		public AVDataGrid()
		{
			// In virtual mode the grid asks OnCellValueNeeded for each visible cell instead of
			// storing the values.
			VirtualMode = true;
			AllowUserToAddRows = false;
			EnableSorting = true;
			PageSize = 5000;
			DoubleBuffered = true;
		}

		#region Vlastnosti

		/// <summary>
		/// Zobrazovane objekty.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable Collection
		{
			get { return collection; }
			set
			{
				collection = value;
				// A null collection gives an empty list, so RowCount becomes 0 and EmptyText is
				// shown. An IList is used directly, so sorting reorders the caller's list in place
				// when it allows that.
				if (value == null) items = new ArrayList();
				else if (value is IList) items = (IList)value;
				else
				{
					// Other enumerables are copied once, so later changes to the source are not
					// seen until Collection is assigned again.
					ArrayList list = new ArrayList();
					foreach (object item in value) list.Add(item);
					items = list;
				}
				// Marks are dropped because their keys are objects from the previous collection.
				checkedItems.Clear();
				// Columns are generated only on the first fill. Existing columns and any
				// VisibleColumns setting are kept when a new collection arrives.
				if (ColumnCount == 0 && items.Count > 0 && visibleColumns == null) createColumns(propertyNames(items[0]));
				// The current sort is applied to the new rows before they are counted.
				if (sortedColumn >= 0 && sortedColumn < ColumnCount) sortItems();
				// Setting 0 first makes the grid drop all rows, so every row is asked for again
				// even when the new count equals the old one.
				RowCount = 0;
				RowCount = items.Count;
				Invalidate();
			}
		}

		/// <summary>
		/// Jmena zobrazovanych vlastnosti v poradi sloupcu; nastaveni znovu vytvori sloupce.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string[] VisibleColumns
		{
			get { return visibleColumns; }
			set
			{
				visibleColumns = value;
				// null only stores the value and leaves the existing columns in place.
				if (value != null) createColumns(value);
			}
		}

		/// <summary>
		/// Texty hlavicek podle poradi zobrazeni (DisplayIndex) sloupcu.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string[] ColumnHeaders
		{
			get { return columnHeaders; }
			// Headers are applied now and again after every column rebuild in
			// LoadStructureFromGridDefinition.
			set { columnHeaders = value; applyHeaders(); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridDefinition GridDefinition
		{
			get { return gridDefinition; }
		}

		public bool EnableSorting { get; set; }

		/// <summary>
		/// Index sloupce, podle ktereho je mrizka serazena; -1 = neserazeno.
		/// </summary>
		public int SortedColumn
		{
			get { return sortedColumn; }
			// Only stores the index. Rows are reordered on the next Collection assignment or
			// SortBy call.
			set { sortedColumn = value; }
		}

		public SortDirection SortDirection
		{
			get { return sortDirection; }
			set { sortDirection = value; }
		}

		public int PageSize { get; set; }

		public string EmptyText
		{
			get { return emptyText; }
			// null becomes an empty string, which turns off the empty-grid message in OnPaint.
			set { emptyText = value ?? string.Empty; Invalidate(); }
		}

		/// <summary>
		/// Prvni sloupec se zaskrtavacimi polickami radku.
		/// </summary>
		public bool CheckBoxesEnabled
		{
			get { return checkBoxesEnabled; }
			set
			{
				// The guard stops a second checkbox column from being inserted.
				if (checkBoxesEnabled == value) return;
				checkBoxesEnabled = value;
				if (value)
				{
					DataGridViewCheckBoxColumn column = new DataGridViewCheckBoxColumn();
					column.Name = CheckColumnName;
					column.HeaderText = string.Empty;
					column.Width = 24;
					column.SortMode = DataGridViewColumnSortMode.NotSortable;
					// Inserting at index 0 shifts every data column by one.
					// LoadStructureFromGridDefinition and applyHeaders offset DisplayIndex to
					// allow for it.
					Columns.Insert(0, column);
				}
				else if (Columns.Contains(CheckColumnName))
					Columns.Remove(CheckColumnName);
			}
		}

		/// <summary>
		/// Objekty zaskrtnutych radku.
		/// </summary>
		[Browsable(false)]
		public List<object> CheckedItems
		{
			get
			{
				// Walks items rather than the dictionary, so the result follows the current row
				// order and holds only objects still shown.
				List<object> result = new List<object>();
				foreach (object item in items)
				{
					bool isChecked;
					if (checkedItems.TryGetValue(item, out isChecked) && isChecked) result.Add(item);
				}
				return result;
			}
		}

		#endregion

		#region Sloupce

		/// <summary>
		/// Collects the public, non-indexed instance properties of the item's runtime type.
		/// Indexers are skipped because they cannot be read without arguments.
		/// </summary>
		private static string[] propertyNames(object item)
		{
			List<string> names = new List<string>();
			foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (property.GetIndexParameters().Length == 0) names.Add(property.Name);
			return names.ToArray();
		}

		/// <summary>
		/// Replaces the whole grid definition with one entry per name, then rebuilds the columns
		/// from it.
		/// </summary>
		private void createColumns(string[] names)
		{
			gridDefinition.Columns.Clear();
			for (int i = 0; i < names.Length; i++)
				gridDefinition.Columns.Add(new GridColumn(names[i], i));
			LoadStructureFromGridDefinition();
		}

		/// <summary>
		/// Vytvori sloupce podle GridDefinition; bez definice podle vlastnosti prvni polozky kolekce.
		/// </summary>
		public void LoadStructureFromGridDefinition(IEnumerable collection)
		{
			// Columns are inferred only when the definition is empty. A null or empty collection,
			// or a null first item, falls through to the current definition.
			if (gridDefinition.Columns.Count == 0 && collection != null)
			{
				IEnumerator enumerator = collection.GetEnumerator();
				if (enumerator.MoveNext() && enumerator.Current != null)
				{
					createColumns(propertyNames(enumerator.Current));
					return;
				}
			}
			LoadStructureFromGridDefinition();
		}

		/// <summary>
		/// Vytvori sloupce podle GridDefinition (viditelnost, poradi, sirka).
		/// </summary>
		public void LoadStructureFromGridDefinition()
		{
			// Clearing also removes the checkbox column. It is re-created by resetting the field
			// and then setting the property, which gets past its equality guard.
			Columns.Clear();
			if (checkBoxesEnabled)
			{
				checkBoxesEnabled = false;
				CheckBoxesEnabled = true;
			}
			foreach (GridColumn definition in gridDefinition.Columns)
			{
				DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
				column.Name = definition.Name;
				// valueOf and sortItems read DataPropertyName, while DisplayIndex lookup and
				// applyHeaders go by Name.
				column.DataPropertyName = definition.Name;
				column.HeaderText = definition.Name;
				column.Visible = definition.Visible;
				column.Width = definition.Width;
				column.SortMode = DataGridViewColumnSortMode.Programmatic;
				Columns.Add(column);
			}
			// Display order comes from sorting the definitions by DisplayIndex and renumbering
			// from 0, or from 1 with checkboxes. For example, DisplayIndex values 5, 2 and 9
			// become 1, 0 and 2, so gaps disappear.
			List<GridColumn> ordered = new List<GridColumn>(gridDefinition.Columns);
			ordered.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
			int offset = checkBoxesEnabled ? 1 : 0;
			for (int i = 0; i < ordered.Count; i++)
				Columns[ordered[i].Name].DisplayIndex = i + offset;
			applyHeaders();
		}

		private void applyHeaders()
		{
			if (columnHeaders == null) return;
			// columnHeaders is indexed by display position, not by column index. With checkboxes
			// on, the column at DisplayIndex 3 takes columnHeaders[2]; empty or missing entries
			// keep the current header text.
			int offset = checkBoxesEnabled ? 1 : 0;
			foreach (DataGridViewColumn column in Columns)
			{
				int index = column.DisplayIndex - offset;
				if (column.Name != CheckColumnName && index >= 0 && index < columnHeaders.Length && !string.IsNullOrEmpty(columnHeaders[index]))
					column.HeaderText = columnHeaders[index];
			}
		}

		#endregion

		#region Hodnoty a razeni

		/// <summary>
		/// A public property with this name wins; otherwise a public GetValue(string) method is
		/// called with the name. If neither exists the result is null, as it is for a null item or
		/// an empty name.
		/// </summary>
		private static object valueOf(object item, string name)
		{
			if (item == null || string.IsNullOrEmpty(name)) return null;
			PropertyInfo property = item.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			if (property != null && property.GetIndexParameters().Length == 0) return property.GetValue(item, null);
			MethodInfo getValue = item.GetType().GetMethod("GetValue", new Type[] { typeof(string) });
			return getValue != null ? getValue.Invoke(item, new object[] { name }) : null;
		}

		protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
		{
			// Rows outside items leave e.Value untouched.
			if (e.RowIndex >= 0 && e.RowIndex < items.Count)
			{
				object item = items[e.RowIndex];
				DataGridViewColumn column = Columns[e.ColumnIndex];
				if (column.Name == CheckColumnName)
				{
					bool isChecked;
					e.Value = checkedItems.TryGetValue(item, out isChecked) && isChecked;
				}
				else
					e.Value = valueOf(item, column.DataPropertyName);
			}
			base.OnCellValueNeeded(e);
		}

		protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
		{
			// Only the checkbox column accepts pushed values, and anything that is not a bool is
			// stored as unchecked.
			if (e.RowIndex >= 0 && e.RowIndex < items.Count && Columns[e.ColumnIndex].Name == CheckColumnName)
				checkedItems[items[e.RowIndex]] = e.Value is bool && (bool)e.Value;
			base.OnCellValuePushed(e);
		}

		protected override void OnCellContentClick(DataGridViewCellEventArgs e)
		{
			// The mark is toggled on click and the cell repainted so the box changes at once.
			// Header clicks, with row -1, are ignored.
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex].Name == CheckColumnName)
			{
				object item = items[e.RowIndex];
				bool isChecked;
				checkedItems[item] = !(checkedItems.TryGetValue(item, out isChecked) && isChecked);
				InvalidateCell(e.ColumnIndex, e.RowIndex);
			}
			base.OnCellContentClick(e);
		}

		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnColumnHeaderMouseClick(e);
			// Sorting needs the left button and a data column. The checkbox column never sorts.
			if (!EnableSorting || e.Button != MouseButtons.Left || Columns[e.ColumnIndex].Name == CheckColumnName) return;
			// Clicking the sorted column while it is ascending switches to descending. Any other
			// click, including one on a column sorted descending, sorts ascending.
			SortDirection direction = e.ColumnIndex == sortedColumn && sortDirection == SortDirection.Ascending
				? SortDirection.Descending : SortDirection.Ascending;
			SortBy(e.ColumnIndex, direction);
		}

		/// <summary>
		/// Seradi radky podle sloupce.
		/// </summary>
		public void SortBy(int columnIndex, SortDirection direction)
		{
			// An index out of range is still stored, but sortItems then only clears the glyphs.
			sortedColumn = columnIndex;
			sortDirection = direction;
			sortItems();
			Invalidate();
		}

		private void sortItems()
		{
			// All glyphs are cleared first so that only the sorted column shows one.
			foreach (DataGridViewColumn column in Columns)
				column.HeaderCell.SortGlyphDirection = SortOrder.None;
			if (sortedColumn < 0 || sortedColumn >= ColumnCount) return;

			DataGridViewColumn sorted = Columns[sortedColumn];
			sorted.HeaderCell.SortGlyphDirection = sortDirection == SortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;

			// Sorting works on a snapshot so that items can afterwards be cleared and refilled.
			List<object> list = new List<object>();
			foreach (object item in items) list.Add(item);
			string name = sorted.DataPropertyName;
			// sign reverses only the value comparison, not the index tie-break, so equal rows keep
			// their original order in both directions.
			int sign = sortDirection == SortDirection.Ascending ? 1 : -1;
			// stabilni razeni: shodne hodnoty si ponechaji poradi
			List<KeyValuePair<int, object>> indexed = new List<KeyValuePair<int, object>>();
			for (int i = 0; i < list.Count; i++) indexed.Add(new KeyValuePair<int, object>(i, list[i]));
			indexed.Sort((a, b) =>
			{
				int result = compare(valueOf(a.Value, name), valueOf(b.Value, name)) * sign;
				return result != 0 ? result : a.Key.CompareTo(b.Key);
			});
			// Read-only or fixed-size lists, such as arrays, cannot be cleared. The sorted rows
			// then go to a new ArrayList while the Collection getter still returns the original.
			if (items.IsReadOnly || items.IsFixedSize)
				items = new ArrayList();
			else
				items.Clear();
			foreach (KeyValuePair<int, object> pair in indexed) items.Add(pair.Value);
		}

		/// <summary>
		/// nulls sort first. If either side is a string, both are compared as culture-aware,
		/// case-insensitive text, and same-type IComparable values use CompareTo. Mixed types also
		/// fall back to text: ints 10 and 9 give a positive result, but 10 and "9" compare as text
		/// and give a negative one.
		/// </summary>
		private static int compare(object a, object b)
		{
			if (a == null) return b == null ? 0 : -1;
			if (b == null) return 1;
			if (a is string || b is string) return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
			IComparable comparable = a as IComparable;
			if (comparable != null && a.GetType() == b.GetType()) return comparable.CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion

		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);
			// Only data cells the base handler left unhandled, with a subscriber present, go to
			// the event. Header cells at index -1 are never passed on.
			if (e.Handled || e.RowIndex < 0 || e.ColumnIndex < 0 || OnPaintCellBitmap == null) return;

			PaintCellBitmapEventArgs args = new PaintCellBitmapEventArgs(e);
			OnPaintCellBitmap(this, args);
			// The image is used only when its index lies inside the image list.
			bool hasImage = args.ImageList != null && args.ImageIndex >= 0 && args.ImageIndex < args.ImageList.Images.Count;
			// With neither an image nor a text area, the grid paints the cell in its default way.
			if (!hasImage && args.ContentBounds.IsEmpty) return;

			// Without a text area the cell is painted normally and the image is drawn over it.
			if (args.ContentBounds.IsEmpty)
				e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
			else
			{
				// Everything except the content is painted first. The formatted text is then drawn
				// only within ContentBounds, with an ellipsis, in the selection colour when the
				// cell is selected.
				e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
				bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
				Color color = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
				TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, args.ContentBounds, color,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
			}
			if (hasImage)
			{
				Image image = args.ImageList.Images[args.ImageIndex];
				// A negative ImageYPos centres the image vertically, never above the top edge; a
				// 22 px cell with a 16 px image gives y = 3. ImageXPos is always an offset from
				// the cell's left edge.
				int y = args.ImageYPos >= 0 ? args.ImageYPos : Math.Max(0, (e.CellBounds.Height - image.Height) / 2);
				e.Graphics.DrawImage(image, e.CellBounds.X + args.ImageXPos, e.CellBounds.Y + y, image.Width, image.Height);
			}
			// Marks the cell as painted so the grid does not draw over the custom output.
			e.Handled = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (RowCount == 0 && !string.IsNullOrEmpty(emptyText))
			{
				// The message goes below the header row, centred across the client area and
				// wrapped by words.
				int top = ColumnHeadersVisible ? ColumnHeadersHeight : 0;
				Rectangle area = new Rectangle(0, top, ClientSize.Width, Math.Max(0, ClientSize.Height - top));
				TextRenderer.DrawText(e.Graphics, emptyText, Font, area, SystemColors.GrayText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak);
			}
		}
	}
}
