namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
	/// <summary>
	/// Jedna volba pole s vyberem (AgendaField.Options): hodnota vlastnosti business objektu (pripojeny objekt, cislo
	/// druhu) a jeji text v nabidce.
	/// </summary>
	public class AgendaOption
	{
		public AgendaOption(object value, string text)
		{
			Value = value;
			Text = text;
		}

		public object Value { get; private set; }

		public string Text { get; private set; }

		public override string ToString()
		{
			return Text;
		}
	}
}
