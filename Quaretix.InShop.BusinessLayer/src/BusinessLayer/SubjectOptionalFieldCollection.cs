using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Volitelna pole subjektu (kolekce SubjectOptionalFields, vlastnik subjekt); ukladaji se se subjektem.
	/// </summary>
	public class SubjectOptionalFieldCollection : BasicCollection
	{
		public SubjectOptionalFieldCollection(BusinessCore core, string Name) : base(core, Name) { }

		public SubjectOptionalFieldCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public SubjectOptionalFieldCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new SubjectOptionalField this[int index]
		{
			get { return (SubjectOptionalField)base[index]; }
		}

		/// <summary>
		/// Odebere pole; ulozene se z databaze smaze pri SaveCollection.
		/// </summary>
		public void Remove(int index)
		{
			RemoveAndDelete(index);
		}
	}
}
