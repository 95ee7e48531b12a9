using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kolekce, jejiz dotaz slouzi jako poddotaz jine kolekce (napr. vyrobky vyhovujici hledani v
	/// parametrech): podminky se ji davaji do DynamicSql.
	/// </summary>
	public class SubQueryCollection : BasicCollection
	{
		public SubQueryCollection(BusinessCore core, string Name) : base(core, Name) { }

		public SubQueryCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public SubQueryCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
	}
}
