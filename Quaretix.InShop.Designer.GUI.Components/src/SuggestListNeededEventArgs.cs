using System;
using System.Collections;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Pozadavek na seznam nabizenych objektu sloupce DataGridViewSuggestColumn; Text je napsany
	/// text, obsluha nastavi SuggestList.
	/// </summary>
	public class SuggestListNeededEventArgs : EventArgs
	{
		public SuggestListNeededEventArgs(string text)
		{
			Text = text;
		}

		public string Text { get; private set; }

		public IList SuggestList { get; set; }
	}
}
