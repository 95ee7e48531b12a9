using System;
using Quaretix.InShop.BusinessLayer.GDPR;

namespace Quaretix.InShop.BusinessLayer
{
	public partial class BasicCollection
	{
		/// <summary>
		/// Duvody zpracovani drzitele osobnich udaju polozky na pozici index (uctu, objednavky), nactene znovu z
		/// databaze; s CacheEnabled z cache kolekci.
		/// </summary>
		public AssignedProcessingReasonCollection GetAssignedProcessingReasons(int index, PersonalDataHolder holder, bool CacheEnabled)
		{
			if (holder == null || index < 0 || index >= Count)
				return null;
			AssignedProcessingReasonCollection reasons = new AssignedProcessingReasonCollection(_BusinessCore, "AssignedProcessingReasons", holder);
			reasons.CacheEnabled = CacheEnabled;
			return reasons;
		}
	}
}
