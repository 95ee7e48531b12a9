namespace Quaretix.InShop.BusinessLayer.GDPR
{
	/// <summary>
	/// Jak se duvod daneho druhu prirazuje (ProcessingReasonKind.AutoAssignment): hned a bez potvrzeni,
	/// po overeni e-mailu, nebo s zadosti o potvrzeni (vyslovny souhlas); u duvodu starych registraci
	/// jen rozeslanim e-mailu. Nastaveni GDPR pouziva pro tytez hodnoty jmena dvou generaci.
	/// ToObjectsWithoutAssignReasons je rezim hromadneho prirazeni (GDPRHelper.AutoAssignProcessingReasons):
	/// jen drzitelum, kteri duvod daneho kodu nemaji.
	/// </summary>
	public enum EnumAutoAssignment
	{
		AUTONONE = 0,
		GRANTED = 0,
		ASSIGN_AND_NO_CONFIRMATION = 0,
		AFTEREMAIL = 1,
		ASSIGN_AUTOMATICALLY = 1,
		AFTERCONSENT = 2,
		EXPLICIT = 2,
		ASSIGN_BUT_REQUEST_CONFIRMATION = 2,
		ONLY_BY_EMAIL_SENT = 3,
		ToObjectsWithoutAssignReasons = 4,

		// jmena, ktera pouziva pruvodce ochranou dat (085): hromadne prirazeni novym drzitelum starych uctu a objednavek
		atInitialLegacy = ToObjectsWithoutAssignReasons,
		Password = ToObjectsWithoutAssignReasons
	}
}
