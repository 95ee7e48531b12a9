using System;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Pravidla ukonceni druhu duvodu zpracovani (kolekce ProcessingReasonRules, vlastnik druh); ukladaji se
	/// s druhem.
	/// </summary>
	public class ProcessingReasonRuleCollection : BasicCollection
	{
		public ProcessingReasonRuleCollection(BusinessCore core, string Name) : base(core, Name) { }

		public ProcessingReasonRuleCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public ProcessingReasonRuleCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new ProcessingReasonRule this[int index]
		{
			get { return (ProcessingReasonRule)base[index]; }
		}
	}
}
