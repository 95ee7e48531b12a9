using System;
using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Prirazovani a odvolavani duvodu zpracovani osobnich udaju. Kod duvodu je kod jeho druhu bez
	/// predpony REASONKIND_ (druh REASONKIND_ACCOUNT_SENDNEWS dava duvod ACCOUNT_SENDNEWS).
	/// </summary>
	public static partial class GDPRHelper
	{
		public const string REASONKIND_PREFIX = "REASONKIND_";

		/// <summary>
		/// Druh duvodu podle kodu; null = neni.
		/// </summary>
		public static ProcessingReasonKind GetProcessingReasonKind(BusinessCore core, string kindCode)
		{
			object id = core.DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT intIDProcessingReasonKind FROM GDPR_ProcessingReasonKind WHERE strCode = @strCode",
				new SqlParameter("@strCode", kindCode));
			if (id == null || id is DBNull)
				return null;
			return new ProcessingReasonKind(core, Convert.ToInt32(id));
		}

		/// <summary>
		/// Druhy duvodu pro ucty.
		/// </summary>
		public static ProcessingReasonKindCollection GetAccountProcessingReasonKinds(BusinessCore core)
		{
			ProcessingReasonKindCollection kinds = new ProcessingReasonKindCollection(core, "ProcessingReasonKinds");
			kinds.HolderType = PersonalDataHolder.HOLDER_ACCOUNT;
			return kinds;
		}

		/// <summary>
		/// Kod duvodu k druhu duvodu.
		/// </summary>
		public static string GetReasonCode(ProcessingReasonKind kind)
		{
			return kind.Code.StartsWith(REASONKIND_PREFIX, StringComparison.OrdinalIgnoreCase) ? kind.Code.Substring(REASONKIND_PREFIX.Length) : kind.Code;
		}

		/// <summary>
		/// Priradi uctu duvody vsech automaticky prirazovanych druhu pro ucty, ktere nema platne (ucet bez
		/// drzitele osobnich udaju ho dostane); manual = prirazeni potvrdil obchodnik v Designeru. Ulozi se
		/// s uctem. Vraci true, pokud nejaky duvod pridal.
		/// </summary>
		public static bool NormalAutoAssignProcessingReasons(BusinessCore core, Account account, bool manual)
		{
			if (account.PersonalDataHolder == null)
				account.CreateMainPersonalDataHolder();
			PersonalDataHolder holder = account.PersonalDataHolder;
			ProcessingReasonKindCollection kinds = GetAccountProcessingReasonKinds(core);
			bool assigned = false;
			for (int i = 0; i < kinds.Count; i++)
			{
				ProcessingReasonKind kind = kinds[i];
				if (!kind.AutoAssign)
					continue;
				string code = GetReasonCode(kind);
				AssignedProcessingReason reason = holder.FindReason(code);
				if (reason != null && reason.IsValid)
					continue;
				holder.AssignReason(kind, code, manual, manual ? DataInputEventEnum.Designer : DataInputEventEnum.Undefined);
				assigned = true;
			}
			return assigned;
		}

		/// <summary>
		/// Odvola platny souhlas s kodem code (zustane v evidenci s datem odvolani); ulozi se s uctem.
		/// Vraci true, pokud byl co odvolat.
		/// </summary>
		public static bool RevokeConsent(Account account, DataInputEventEnum revokeEvent, string code)
		{
			if (account.PersonalDataHolder == null)
				return false;
			AssignedProcessingReason reason = account.PersonalDataHolder.FindReason(code);
			if (reason == null || !reason.IsValid)
				return false;
			reason.PrepareForUpdate();
			reason.RevokedOn = DateTime.Now;
			reason.RevokeEvent = revokeEvent;
			return true;
		}
	}
}
