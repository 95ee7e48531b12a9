/*
 * Typed view over BasicCollection. The indexer casts each item to Language, so an item of another
 * type throws InvalidCastException.
 */
namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam jazyku (kolekce Languages).
	/// </summary>
	public class LanguageCollection : BasicCollection
	{
		public LanguageCollection(BusinessCore core, string Name) : base(core, Name) { }

		public LanguageCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Language this[int index]
		{
			get { return (Language)base[index]; }
		}
	}
}
