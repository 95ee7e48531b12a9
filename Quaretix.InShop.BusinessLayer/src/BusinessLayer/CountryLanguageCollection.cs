/*
 * Typed view over a country's languages, with the country as owner; it adds only a casting
 * indexer.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazyky zeme v poradi (vlastnik zeme).
	/// </summary>
	public class CountryLanguageCollection : BasicCollection
	{
		public CountryLanguageCollection(BusinessCore core, string Name) : base(core, Name) { }

		public CountryLanguageCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public CountryLanguageCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		/// <summary>
		/// Hides the base indexer and casts each item to CountryLanguage.
		/// </summary>
		public new CountryLanguage this[int index]
		{
			get { return (CountryLanguage)base[index]; }
		}
	}
}
