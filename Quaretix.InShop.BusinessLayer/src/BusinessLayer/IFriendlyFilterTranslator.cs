using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Preklad filtru vypisu na pratelskou cast URL (poskytuje ho modul pratelskych URL tagem
	/// GetFriendlyFilterTranslator); obchod ho jen predava exportu XML pro vyhledavace.
	/// </summary>
	public interface IFriendlyFilterTranslator
	{
	}
}
