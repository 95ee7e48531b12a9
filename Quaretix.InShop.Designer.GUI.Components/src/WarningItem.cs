using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Jedna zprava WarningPanel: text (jednoduche HTML, viz AVHTMLLabel), druh (Style), text a
	/// klic tlacitka akce, kategorie (pro ClearAll) a u docasne zpravy cas, kdy zmizi.
	/// </summary>
	public class WarningItem
	{
		public WarningItem(WarningPanelStyle style, string text)
			: this(style, text, null, null, null)
		{
		}

		public WarningItem(WarningPanelStyle style, string text, string buttonText, string key, string category)
		{
			Style = style;
			Text = text ?? string.Empty;
			ButtonText = buttonText;
			Key = key;
			Category = category;
		}

		public WarningPanelStyle Style { get; set; }

		public string Text { get; set; }

		/// <summary>
		/// Text tlacitka akce; prazdny = zprava bez tlacitka.
		/// </summary>
		public string ButtonText { get; set; }

		/// <summary>
		/// Klic predany v WarningButtonEventArgs po stisku tlacitka akce.
		/// </summary>
		public string Key { get; set; }

		public string Category { get; set; }

		/// <summary>
		/// Cas, kdy docasna zprava zmizi; DateTime.MaxValue = trvala zprava.
		/// </summary>
		public DateTime Expires { get; set; } = DateTime.MaxValue;

		public override string ToString()
		{
			return Text;
		}
	}
}
