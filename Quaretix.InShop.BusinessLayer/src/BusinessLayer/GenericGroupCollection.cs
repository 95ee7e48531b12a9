namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Seznam obecnych skupin (kolekce GenericGroups); druh skupin se vybira
	/// setFilterCondition("GenericGroupType", druh).
	/// </summary>
	public class GenericGroupCollection : BasicCollection
	{
		public GenericGroupCollection(BusinessCore core, string Name) : base(core, Name) { }

		public GenericGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new GenericGroup this[int index]
		{
			get { return (GenericGroup)base[index]; }
		}
	}
}
