namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam urovni sortimentu: podurovne urovne (ChildLevels, vlastnik je nadrazena uroven) nebo jina konfigurovana kolekce urovni.
	/// </summary>
	public class LevelCollection : BasicCollection
	{
		public LevelCollection(BusinessCore core, string Name) : base(core, Name) { }

		public LevelCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public LevelCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Level this[int index]
		{
			get { return (Level)base[index]; }
		}
	}
}
