using System;
using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Automaticke prirazovani duvodu zpracovani podle nastaveni druhu (zapnuti, zpusob prirazeni, pro
	/// koho druh plati, vychozi doba platnosti), jak ho pouziva hromadne prirazeni starym registracim a
	/// objednavkam v nastaveni GDPR.
	/// </summary>
	public static partial class GDPRHelper
	{
		/// <summary>
		/// Druhy duvodu pro objednavky.
		/// </summary>
		public static ProcessingReasonKindCollection GetOrderProcessingReasonKinds(BusinessCore core)
		{
			ProcessingReasonKindCollection kinds = new ProcessingReasonKindCollection(core, "ProcessingReasonKinds");
			kinds.HolderType = PersonalDataHolder.HOLDER_ORDER;
			return kinds;
		}

		/// <summary>
		/// Priradi drziteli udaju uctu duvody zapnutych druhu z kinds, ktere se prirazuji hned a bez
		/// potvrzeni (AUTONONE) a plati pro druh zakaznika a pouzivani uctu; s rezimem
		/// ToObjectsWithoutAssignReasons jen ty, jejichz platny duvod drzitel nema. Duvod dostane vychozi
		/// dobu platnosti druhu. Ulozi se s drzitelem. Vraci true, pokud nejaky duvod pridal.
		/// </summary>
		public static bool AutoAssignProcessingReasons(BusinessCore core, ProcessingReasonKindCollection kinds, EnumMainAuxData data, Account account, PersonalDataHolder holder, EnumAutoAssignment mode)
		{
			return autoAssign(core, kinds, account, holder, mode);
		}

		/// <summary>
		/// Totez pro drzitele udaju objednavky s druhy duvodu pro objednavky; druh zakaznika a pouzivani uctu
		/// se posuzuji podle uctu objednavky.
		/// </summary>
		public static bool AutoAssignProcessingReasons(BusinessCore core, EnumMainAuxData data, Order order, PersonalDataHolder holder, EnumAutoAssignment mode)
		{
			return autoAssign(core, GetOrderProcessingReasonKinds(core), order.Account, holder, mode);
		}

		private static bool autoAssign(BusinessCore core, ProcessingReasonKindCollection kinds, Account account, PersonalDataHolder holder, EnumAutoAssignment mode)
		{
			if (holder == null)
				return false;
			bool assigned = false;
			for (int i = 0; i < kinds.Count; i++)
			{
				ProcessingReasonKind kind = kinds[i];
				if (!kind.Enabled || kind.AutoAssignment != EnumAutoAssignment.AUTONONE)
					continue;
				if (!isForCustomer(core, kind, account))
					continue;
				string code = GetReasonCode(kind);
				AssignedProcessingReason existing = holder.FindReason(code);
				if (mode == EnumAutoAssignment.ToObjectsWithoutAssignReasons && existing != null && existing.IsValid)
					continue;
				AssignedProcessingReason reason = holder.AssignReason(kind, code, false, DataInputEventEnum.Designer);
				DateTime validTo = kind.GetDefaultValidTo(reason.AssignedOn);
				if (validTo != DatabaseLayer.DBEngine.DATETIME_NULL_VALUE)
					reason.ValidTo = validTo;
				assigned = true;
			}
			return assigned;
		}

		/// <summary>
		/// Druh plati pro ucet podle druhu zakaznika (bezny zakaznik / obchodnik a firma) a pouzivani uctu
		/// (ladem lezici ucet je ucet bez objednavek); bez uctu plati jen druh pro vsechny.
		/// </summary>
		private static bool isForCustomer(BusinessCore core, ProcessingReasonKind kind, Account account)
		{
			if (account == null)
				return kind.ForCustomerType == EnumCustomerTypeSelection.ALL_CUSTOMERS && kind.ForAccountUsage == EnumAccountUsageSelection.ALL_ACCOUNTS;
			EnumAccountType type = account.GetAccountType();
			if (kind.ForCustomerType == EnumCustomerTypeSelection.ALL_STANDARD_CUSTOMERS && type != EnumAccountType.Customer)
				return false;
			if (kind.ForCustomerType == EnumCustomerTypeSelection.ONLY_ACTIVE_DEALERS_AND_FIRMS && type == EnumAccountType.Customer)
				return false;
			if (kind.ForAccountUsage == EnumAccountUsageSelection.IN_DORMANT_STATE_ACCOUNTS)
			{
				object orders = core.DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [Order] WHERE intIDAccount = @intIDAccount",
					new SqlParameter("@intIDAccount", account.IDAccount));
				if (Convert.ToInt32(orders) > 0)
					return false;
			}
			return true;
		}
	}
}
