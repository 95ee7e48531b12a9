using System;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	public partial class ProcessingReasonKindCollection
	{
		/// <summary>
		/// Druh s danym kodem (bez ohledu na velikost pismen), jinak null; kod je identifikator druhu, jak
		/// ho jmenuje nastaveni GDPR.
		/// </summary>
		public new ProcessingReasonKind FindByUniqueID(string UniqueID)
		{
			for (int i = 0; i < Count; i++)
				if (string.Compare(this[i].Code, UniqueID, true) == 0)
					return this[i];
			return null;
		}
	}
}
