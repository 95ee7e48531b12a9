namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zarazeni vyrobku do urovni: urovne vyrobku (kolekce Inlevels, vlastnik je vyrobek) nebo vyrobky urovne (LevelInlevels, vlastnik je uroven).
	/// </summary>
	public class InlevelsCollection : BasicCollection
	{
		public InlevelsCollection(BusinessCore core, string Name) : base(core, Name) { }

		public InlevelsCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public InlevelsCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new Inlevels this[int index]
		{
			get { return (Inlevels)base[index]; }
		}
	}
}
