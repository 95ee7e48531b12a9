namespace Quaretix.InShop.DataExchange.Server
{
	/// <summary>
	/// Vysledek volani webove sluzby obchodu: uspech, druh chyby a jeji text.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = ExchangeLogin.ServiceNamespace)]
	public class RequestResult
	{
		public bool Result;
		public string ErrorType;
		public string Error;
	}
}
