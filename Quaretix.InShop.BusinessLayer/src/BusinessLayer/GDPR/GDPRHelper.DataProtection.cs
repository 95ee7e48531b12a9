using System;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Prirazeni duvodu zpracovani drziteli udaju uctu s druhy duvodu pro ucty, jak ho pouziva pruvodce ochranou dat
	/// (prevod starych otisku hesel): druh zakaznika a pouzivani uctu se posuzuji podle uctu.
	/// </summary>
	public static partial class GDPRHelper
	{
		public static bool AutoAssignProcessingReasons(BusinessCore core, EnumMainAuxData data, Account account, PersonalDataHolder holder, EnumAutoAssignment mode)
		{
			return autoAssign(core, GetAccountProcessingReasonKinds(core), account, holder, mode);
		}
	}
}
