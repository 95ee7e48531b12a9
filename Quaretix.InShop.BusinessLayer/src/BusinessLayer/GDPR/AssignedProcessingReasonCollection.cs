using System;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Duvody zpracovani drzitele osobnich udaju (kolekce AssignedProcessingReasons, vlastnik drzitel);
	/// ukladaji se s drzitelem.
	/// </summary>
	public class AssignedProcessingReasonCollection : BasicCollection
	{
		public AssignedProcessingReasonCollection(BusinessCore core, string Name) : base(core, Name) { }

		public AssignedProcessingReasonCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public AssignedProcessingReasonCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new AssignedProcessingReason this[int index]
		{
			get { return (AssignedProcessingReason)base[index]; }
		}

		/// <summary>
		/// Odebere polozku; ulozena se z databaze smaze pri SaveCollection.
		/// </summary>
		public void Remove(int index)
		{
			RemoveAndDelete(index);
		}
	}
}
