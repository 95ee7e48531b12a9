using System;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Sekce globalniho nastaveni jako sekce nastaveni, ze ktere cte a do ktere zapisuje sestavovac cisel
	/// dokladu (OrderNumberConstructor).
	/// </summary>
	public partial class GlobalSettSection : ISettingSection
	{
		/// <summary>
		/// Nastavi hodnotu klice podsekce; chybejici podsekci a klic zalozi jen s CreateIfNotExists (jinak
		/// vraci null). Ulozi se se sekci.
		/// </summary>
		public GlobalSettValue SetValue(string SubSectionCode, string KeyName, object Value, bool CreateIfNotExists)
		{
			if (CreateIfNotExists)
				return SetValue(SubSectionCode, KeyName, Value);
			GlobalSettValue value = FindSettValueObject(SubSectionCode, KeyName);
			if (value != null)
				value.TypedValue = Value;
			return value;
		}

		/// <summary>
		/// Sekce nedrzi zadnou tabulku hodnot vedle svych kolekci (podsekce a hodnoty se hledaji primo v nich, odebrane
		/// podsekce se smazou pri ulozeni), neni tedy co vyprazdnit.
		/// </summary>
		public void ClearTable()
		{
		}

		void ISettingSection.SetNewValue(string subsection, string key, object value)
		{
			SetValue(subsection, key, value);
		}
	}
}
