using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Chybi vychozi konfigurace (napr. druh duvodu zpracovani osobnich udaju nebo jeho vychozi nastaveni).
	/// </summary>
	public class EDefaultConfigurationMissing : Exception
	{
		public EDefaultConfigurationMissing() : base() { }
		public EDefaultConfigurationMissing(string Message) : base(Message) { }
	}
}
