/*
 * Defines a set of named string values with no behavior. Each is a public static field, and all of
 * them share the same leading and trailing marker characters around a distinct upper-case body, so
 * no two fields are equal.
 */
namespace Quaretix.InShop.Misc.Cache
{
	public class CacheObjectTypes
	{
		/// <summary>
		/// These are static fields, not const or readonly, so they are read at run time. An
		/// assignment anywhere in the process would change the value seen by every user.
		/// </summary>
		public static string Product = "$$.PRODUCT$__";
		public static string Category = "$$.CATEGORY$__";
		public static string Price = "$$.PRICE$__";
		public static string Default = "$$.DEFAULT$__";
		public static string TagProcessor = "$$.SHOPMANAGER_TAGPROCESSOR$__";
		public static string ActionProcessor = "$$.SHOPMANAGER_ACTIONPROCESSOR$__";
		public static string TagStatus = "$$.SHOPMANAGER_TAGSTATUS$__";
		public static string ActionStatus = "$$.SHOPMANAGER_ACTIONSTATUS$__";
		public static string TagInfo = "$$.SHOPMANAGER_TAGINFO$__";
		public static string ActionInfo = "$$.SHOPMANAGER_ACTIONINFO$__";
		public static string MicroCoreISObjectRight = "$$.MICROCOREISOBJECTRIGHT$__";
		public static string MicroCoreFunctionRight = "$$.MICROCOREFUNCTIONRIGHT$__";
		public static string MicroCoreSession = "$$.MICROCORESESSION$__";
		public static string MicroCoreAccount = "$$.MICROCOREACCOUNT$__";
		public static string MicroCoreAddress = "$$.MICROCOREADDRESS$__";
		public static string MicroCoreSubAccounts = "$$.MICROCORESUBACCOUNTS$__";
		public static string MicroCoreSubject = "$$.MICROCORESUBJECT$__";
		public static string MicroCoreFirm = "$$.MICROCOREFIRM$__";
		public static string MicroCoreSubAccountsCount = "$$.MICROCORESUBACCOUNTSCOUNT$__";
		public static string BsCollection = "$$.BSCOLLECTION$__";
		public static string BsConfig = "$$.BSCONFIG$__";
		public static string BsProceduresConfig = "$$.BSPROCEDURESCONFIG$__";
		public static string LanguageSpecificTexts = "$$.LANGUAGESPECIFICTEXTS$__";
	}
}
