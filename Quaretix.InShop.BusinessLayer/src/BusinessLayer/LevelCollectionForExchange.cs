namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vsechny urovne sortimentu (napr. pro generovani peknych nazvu a vymenu dat).
	/// </summary>
	public class LevelCollectionForExchange : LevelCollection
	{
		public LevelCollectionForExchange(BusinessCore core, string Name) : base(core, Name) { }

		public LevelCollectionForExchange(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public LevelCollectionForExchange(BasicCollection ParentCollection) : base(ParentCollection) { }
	}
}
