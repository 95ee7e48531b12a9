namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Urovne bez platne nadrazene urovne (krome korene sortimentu): v Designeru se zobrazuji jako nezarazene.
	/// </summary>
	public class UnassignedLevelCollection : LevelCollection
	{
		public UnassignedLevelCollection(BusinessCore core, string Name) : base(core, Name) { }

		public UnassignedLevelCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public UnassignedLevelCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
	}
}
