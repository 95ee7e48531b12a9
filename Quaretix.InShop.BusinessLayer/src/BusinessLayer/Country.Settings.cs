using System;

namespace Quaretix.InShop.BusinessLayer
{
	public partial class Country
	{
		/// <summary>
		/// Jazykove udaje zeme ve zvolenem jazyce: zeme ma jmeno jedno (Name), null, neni-li zadano (pak se zeme
		/// ukazuje svym TextID).
		/// </summary>
		public string SelectedLangAttrs
		{
			get { return string.IsNullOrEmpty(Name) ? null : Name; }
		}
	}
}
