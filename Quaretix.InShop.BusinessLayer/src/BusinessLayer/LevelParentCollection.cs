namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Nadrazene urovne urovne (kolekce ParentLevels): na pozici 0 jeji rodic, za nim jeho rodic a tak dal az po koren.
	/// </summary>
	public class LevelParentCollection : LevelCollection
	{
		public LevelParentCollection(BusinessCore core, string Name) : base(core, Name) { }

		public LevelParentCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public LevelParentCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
	}
}
