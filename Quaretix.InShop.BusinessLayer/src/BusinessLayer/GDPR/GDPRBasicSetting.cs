using System;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Zakladni nastaveni evidence osobnich udaju (sekce globalniho nastaveni GDPRSETTINGS, podsekce BASIC):
	/// zapnuti modulu, automaticke odstranovani udaju a rozesilani zadosti o souhlas (s odlozenim od data),
	/// cekani na potvrzeni a jeho opakovani, rozhodnuti o starych registracich a objednavkach (a kdy padlo)
	/// a cas posledniho rozeslani zadosti. BusinessCore.GDPRBasicSetting drzi nactene nastaveni.
	/// </summary>
	public class GDPRBasicSetting
	{
		public const string SECTION_CODE = "GDPRSETTINGS";
		public const string SUBSECTION = "BASIC";

		/// <summary>
		/// Rozhodnuti o udajich porizenych pred zavedenim evidence duvodu: nerozhodnuto, plati stara pravidla
		/// (udaje se nemeni; jinak Reject), nebo se na ne uplatni pravidla starych registraci (jinak Implicit).
		/// </summary>
		public enum EnumLegacyDecision
		{
			DecisionNotMade = 0,
			NotMade = 0,
			ApplyOldRules = 1,
			Reject = 1,
			SetLegacyRules = 2,
			Implicit = 2
		}

		public GDPRBasicSetting()
		{
			RemovingAfter = DateTime.MinValue;
			RequestSendingAfter = DateTime.MinValue;
			LegacyRequestSendingAfter = DateTime.MinValue;
			LegacyOrdersDecisionMade = DateTime.MinValue;
			LegacyAccountsDecisionMade = DateTime.MinValue;
			LastSent = DateTime.MinValue;
			ConfirmationWaitingDays = 14;
			RepeatConfirmationAfterDays = 7;
		}

		public bool ModuleEnabled { get; set; }

		/// <summary>
		/// Udaje s proslymi duvody se odstranuji (s RemovingDefer az od data RemovingAfter).
		/// </summary>
		public bool RemovingEnabled { get; set; }

		public bool RemovingDefer { get; set; }

		public DateTime RemovingAfter { get; set; }

		/// <summary>
		/// Rozesilaji se zadosti o souhlas (s RequestSendingDefer az od data RequestSendingAfter).
		/// </summary>
		public bool RequestSendingEnabled { get; set; }

		public bool RequestSendingDefer { get; set; }

		public DateTime RequestSendingAfter { get; set; }

		/// <summary>
		/// Starym registracim se zadosti neposilaji (s LegacyRequestSendingDefer az od data
		/// LegacyRequestSendingAfter).
		/// </summary>
		public bool NoRequestToLegacyAccounts { get; set; }

		public bool LegacyRequestSendingDefer { get; set; }

		public DateTime LegacyRequestSendingAfter { get; set; }

		/// <summary>
		/// Kolik dni se ceka na potvrzeni souhlasu.
		/// </summary>
		public int ConfirmationWaitingDays { get; set; }

		/// <summary>
		/// Nepotvrzena zadost se po RepeatConfirmationAfterDays dnech posle znovu.
		/// </summary>
		public bool RepeatConfirmationEnabled { get; set; }

		public int RepeatConfirmationAfterDays { get; set; }

		public EnumLegacyDecision LegacyOrdersDecision { get; set; }

		public DateTime LegacyOrdersDecisionMade { get; set; }

		public EnumLegacyDecision LegacyAccountsDecision { get; set; }

		public DateTime LegacyAccountsDecisionMade { get; set; }

		/// <summary>
		/// Kdy byly naposledy rozeslany zadosti o souhlas.
		/// </summary>
		public DateTime LastSent { get; set; }

		/// <summary>
		/// Nacte nastaveni ze sekce GDPRSETTINGS; chybi-li sekce nebo hodnota, zustane vychozi.
		/// </summary>
		public void Load(BusinessCore core)
		{
			GlobalSettSection section = core.GetGlobalSettSection(SECTION_CODE);
			if (section == null)
				return;
			ModuleEnabled = section.FindValue(SUBSECTION, "MODULEENABLED", ModuleEnabled);
			RemovingEnabled = section.FindValue(SUBSECTION, "REMOVINGENABLED", RemovingEnabled);
			RemovingDefer = section.FindValue(SUBSECTION, "REMOVINGDEFER", RemovingDefer);
			RemovingAfter = section.FindValue(SUBSECTION, "REMOVINGAFTER", RemovingAfter);
			RequestSendingEnabled = section.FindValue(SUBSECTION, "REQUESTSENDINGENABLED", RequestSendingEnabled);
			RequestSendingDefer = section.FindValue(SUBSECTION, "REQUESTSENDINGDEFER", RequestSendingDefer);
			RequestSendingAfter = section.FindValue(SUBSECTION, "REQUESTSENDINGAFTER", RequestSendingAfter);
			NoRequestToLegacyAccounts = section.FindValue(SUBSECTION, "NOREQUESTTOLEGACYACCOUNTS", NoRequestToLegacyAccounts);
			LegacyRequestSendingDefer = section.FindValue(SUBSECTION, "LEGACYREQUESTSENDINGDEFER", LegacyRequestSendingDefer);
			LegacyRequestSendingAfter = section.FindValue(SUBSECTION, "LEGACYREQUESTSENDINGAFTER", LegacyRequestSendingAfter);
			ConfirmationWaitingDays = section.FindValue(SUBSECTION, "CONFIRMATIONWAITINGDAYS", ConfirmationWaitingDays);
			RepeatConfirmationEnabled = section.FindValue(SUBSECTION, "REPEATCONFIRMATIONENABLED", RepeatConfirmationEnabled);
			RepeatConfirmationAfterDays = section.FindValue(SUBSECTION, "REPEATCONFIRMATIONAFTERDAYS", RepeatConfirmationAfterDays);
			LegacyOrdersDecision = section.FindValue(SUBSECTION, "LEGACYORDERSDECISION", LegacyOrdersDecision);
			LegacyOrdersDecisionMade = section.FindValue(SUBSECTION, "LEGACYORDERSDECISIONMADE", LegacyOrdersDecisionMade);
			LegacyAccountsDecision = section.FindValue(SUBSECTION, "LEGACYACCOUNTSDECISION", LegacyAccountsDecision);
			LegacyAccountsDecisionMade = section.FindValue(SUBSECTION, "LEGACYACCOUNTSDECISIONMADE", LegacyAccountsDecisionMade);
			LastSent = section.FindValue(SUBSECTION, "LASTSENT", LastSent);
		}

		/// <summary>
		/// Zapise nastaveni do sekce GDPRSETTINGS (zalozi ji, chybi-li).
		/// </summary>
		public void Save(BusinessCore core)
		{
			GlobalSettSection section = core.GetGlobalSettSection(SECTION_CODE);
			if (section == null)
			{
				section = core.CreateGlobalSettSection();
				section.SectionCode = SECTION_CODE;
			}
			section.PrepareForUpdate();
			section.SetValue(SUBSECTION, "MODULEENABLED", ModuleEnabled);
			section.SetValue(SUBSECTION, "REMOVINGENABLED", RemovingEnabled);
			section.SetValue(SUBSECTION, "REMOVINGDEFER", RemovingDefer);
			section.SetValue(SUBSECTION, "REMOVINGAFTER", RemovingAfter);
			section.SetValue(SUBSECTION, "REQUESTSENDINGENABLED", RequestSendingEnabled);
			section.SetValue(SUBSECTION, "REQUESTSENDINGDEFER", RequestSendingDefer);
			section.SetValue(SUBSECTION, "REQUESTSENDINGAFTER", RequestSendingAfter);
			section.SetValue(SUBSECTION, "NOREQUESTTOLEGACYACCOUNTS", NoRequestToLegacyAccounts);
			section.SetValue(SUBSECTION, "LEGACYREQUESTSENDINGDEFER", LegacyRequestSendingDefer);
			section.SetValue(SUBSECTION, "LEGACYREQUESTSENDINGAFTER", LegacyRequestSendingAfter);
			section.SetValue(SUBSECTION, "CONFIRMATIONWAITINGDAYS", ConfirmationWaitingDays);
			section.SetValue(SUBSECTION, "REPEATCONFIRMATIONENABLED", RepeatConfirmationEnabled);
			section.SetValue(SUBSECTION, "REPEATCONFIRMATIONAFTERDAYS", RepeatConfirmationAfterDays);
			section.SetValue(SUBSECTION, "LEGACYORDERSDECISION", (int)LegacyOrdersDecision);
			section.SetValue(SUBSECTION, "LEGACYORDERSDECISIONMADE", LegacyOrdersDecisionMade);
			section.SetValue(SUBSECTION, "LEGACYACCOUNTSDECISION", (int)LegacyAccountsDecision);
			section.SetValue(SUBSECTION, "LEGACYACCOUNTSDECISIONMADE", LegacyAccountsDecisionMade);
			section.SetValue(SUBSECTION, "LASTSENT", LastSent);
			section.Save();
		}
	}
}
