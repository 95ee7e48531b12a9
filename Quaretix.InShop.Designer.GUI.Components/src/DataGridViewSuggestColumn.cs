using System;
using System.Collections;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Sloupec mrizky, jehoz bunka nabizi objekty podle napsaneho textu: seznam objektu dava
	/// obsluha ObjectListNeeded, zobrazuje se jejich vlastnost ShowProperty (jinak ToString) a
	/// nabizi se ty, jejichz text obsahuje napsany text (od SuggestMinLen znaku). Vyber objektu
	/// nastavi hodnotu bunky a vyvola SelectedObjectChanged (odesilatel je bunka). Bez
	/// TextInputEnabled lze jen vybirat.
	/// </summary>
	public class DataGridViewSuggestColumn : DataGridViewColumn
	{
		public DataGridViewSuggestColumn()
			: base(new DataGridViewSuggestCell())
		{
			TextInputEnabled = true;
		}

		/// <summary>
		/// Pozadavek na seznam nabizenych objektu.
		/// </summary>
		public event EventHandler<SuggestListNeededEventArgs> ObjectListNeeded;

		/// <summary>
		/// Vyber objektu v bunce (odesilatel je DataGridViewSuggestCell).
		/// </summary>
		public event EventHandler SelectedObjectChanged;

		/// <summary>
		/// Jmeno vlastnosti objektu, ktera se zobrazuje.
		/// </summary>
		public string ShowProperty { get; set; }

		/// <summary>
		/// Nejmensi delka napsaneho textu, od ktere se nabizi.
		/// </summary>
		public int SuggestMinLen { get; set; }

		public bool TextInputEnabled { get; set; }

		public override object Clone()
		{
			DataGridViewSuggestColumn column = (DataGridViewSuggestColumn)base.Clone();
			column.ShowProperty = ShowProperty;
			column.SuggestMinLen = SuggestMinLen;
			column.TextInputEnabled = TextInputEnabled;
			return column;
		}

		/// <summary>
		/// Nabizene objekty pro napsany text.
		/// </summary>
		internal IList GetSuggestions(string text)
		{
			SuggestListNeededEventArgs args = new SuggestListNeededEventArgs(text);
			if (ObjectListNeeded != null) ObjectListNeeded(this, args);
			ArrayList result = new ArrayList();
			if (args.SuggestList == null) return result;
			foreach (object item in args.SuggestList)
			{
				string shown = DisplayText(item);
				if (string.IsNullOrEmpty(text) || text.Length < SuggestMinLen || shown.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
					result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// Zobrazovany text objektu (ShowProperty, jinak ToString).
		/// </summary>
		public string DisplayText(object item)
		{
			if (item == null) return string.Empty;
			if (!string.IsNullOrEmpty(ShowProperty))
			{
				System.Reflection.PropertyInfo property = item.GetType().GetProperty(ShowProperty);
				if (property != null)
				{
					object value = property.GetValue(item, null);
					return value != null ? value.ToString() : string.Empty;
				}
			}
			return item.ToString();
		}

		internal void RaiseSelectedObjectChanged(DataGridViewSuggestCell cell)
		{
			if (SelectedObjectChanged != null) SelectedObjectChanged(cell, EventArgs.Empty);
		}
	}
}
