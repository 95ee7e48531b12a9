using System;
using System.Collections;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// Spravce pratelskych URL obchodu (modul 010): preklad adres objektu (urovne, vyrobky) na pratelske
	/// URL a zpet, generovani pratelskych jmen. Obchod (029), tagy (056) a moduly ho ziskavaji pres
	/// FriendlyURLManagerAccessor.Current; Infrastructure je InShopModuleInfrastructure obchodu.
	/// </summary>
	public interface IFriendlyURLManager
	{
		/// <summary>
		/// Pratelske URL jsou v nastaveni obchodu zapnuty.
		/// </summary>
		bool Enabled { get; }

		/// <summary>
		/// Prekladove tabulky jsou nactene.
		/// </summary>
		bool IsInitialized { get; }

		DateTime LastLoadedTime { get; }

		void InitTranslationByID(object Infrastructure);

		void DeinitTranslationByID();

		/// <summary>
		/// Domena obchodu vyzaduje HTTPS.
		/// </summary>
		bool IsRequiredHTTPS(string domain);

		/// <summary>
		/// Pratelske URL objektu (s parametry dotazu, v jazyce LanguageID nebo aktivnim); kdyz objekt
		/// pratelske URL nema, jeho nativni URL.
		/// </summary>
		bool CreateFriendlyURLForObject(ISObjectBase TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, out string FriendlyURL);

		/// <summary>
		/// Pratelske URL objektu; s RequireFriendlyUrl false, kdyz objekt pratelske URL nema.
		/// </summary>
		bool CreateFriendlyURLForObject(ISObjectBase TranslatedObject, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, bool RequireFriendlyUrl, out string FriendlyURL);

		/// <summary>
		/// Pratelske URL pravidla akce (SEO nastaveni) s parametry dotazu; false, kdyz pravidlo neni.
		/// </summary>
		bool CreateFriendlyURLForAction(int ActionRuleID, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, bool RequireFriendlyUrl, out string FriendlyURL);

		/// <summary>
		/// Pratelske URL pravidla skriptu s parametry dotazu; false, kdyz pravidlo neni.
		/// </summary>
		bool CreateFriendlyURLForScript(int ScriptRuleID, bool AbsoluteURL, Hashtable QueryStringParams, int? LanguageID, object Infrastructure, bool URLEncodeResult, bool RequireFriendlyUrl, out string FriendlyURL);

		void GenerateAutoFriendlyNames(Product Product);

		void GenerateAutoFriendlyNames(ProductCollection Products);

		Task GenerateAutoFriendlyNamesAsync(ProductCollection Products);

		void GenerateAutoFriendlyNames(Level Level);

		void GenerateAutoFriendlyNames(BusinessCore Core, bool Force);

		void WriteToLog(string Message);
	}
}
