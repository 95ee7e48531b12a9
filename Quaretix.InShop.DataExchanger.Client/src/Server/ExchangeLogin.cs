using System;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Quaretix.InShop.DataExchange.Server
{
	/// <summary>
	/// Klient webove sluzby vymeny dat obchodu (http(s)://domena/inshop/webservices/exchange.asmx).
	/// Prihlaseni (SimpleLogin) zalozi relaci, kterou nese cookie; dalsi volani v ni odesilaji balik dat
	/// (UploadData) a nechaji ho na serveru importovat (ImportUploadedData), stahuji data podle
	/// konfigurace (DownloadData, ConfirmDownload), spousteji prikazy serveru (RunCommand) a ohlasuji
	/// bezici vymenu (BeginExchange, EndExchange, GetRunningExchanges).
	/// </summary>
	[WebServiceBinding(Name = "ExchangeLoginSoap", Namespace = ServiceNamespace)]
	public class ExchangeLogin : SoapHttpClientProtocol
	{
		public const string ServiceNamespace = "http://www.inshop.cz/";

		public ExchangeLogin(string url)
		{
			Url = url;
			CookieContainer = new CookieContainer();
			Timeout = 600000;
		}

		[SoapDocumentMethod(ServiceNamespace + "SimpleLogin", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool SimpleLogin(string user, string password, string nestID)
		{
			return (bool)Invoke("SimpleLogin", new object[] { user, password, nestID })[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "TestConnection", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string TestConnection()
		{
			return (string)Invoke("TestConnection", new object[0])[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "GetRunningExchanges", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string[] GetRunningExchanges()
		{
			return (string[])Invoke("GetRunningExchanges", new object[0])[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "BeginExchange", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public RequestResult BeginExchange(string machineName, string method)
		{
			return (RequestResult)Invoke("BeginExchange", new object[] { machineName, method })[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "EndExchange", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public RequestResult EndExchange(string machineName)
		{
			return (RequestResult)Invoke("EndExchange", new object[] { machineName })[0];
		}

		/// <param name="fileName">jmeno baliku (zip)</param>
		/// <param name="data">balik, pripadne sifrovany klicem encryptionKey (base64, jinak prazdny)</param>
		/// <param name="config">konfigurace exportu (koren EXPORT), podle ktere server data importuje</param>
		/// <param name="mode">rozsah: changes, all nebo store</param>
		[SoapDocumentMethod(ServiceNamespace + "UploadData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public RequestResult UploadData(string fileName, byte[] data, string config, string mode, string encryptionKey)
		{
			return (RequestResult)Invoke("UploadData", new object[] { fileName, data, config, mode, encryptionKey })[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "ImportUploadedData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public RequestResult ImportUploadedData(string fileName)
		{
			return (RequestResult)Invoke("ImportUploadedData", new object[] { fileName })[0];
		}

		/// <param name="config">konfigurace importu (koren IMPORT): ktere objekty stahnout</param>
		/// <param name="mode">new (jen dosud nepotvrzene), all nebo datefrom</param>
		/// <returns>balik (zip) se soubory objektu, prazdny, nejsou-li data</returns>
		[SoapDocumentMethod(ServiceNamespace + "DownloadData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public byte[] DownloadData(string config, string mode, DateTime dateFrom)
		{
			return (byte[])Invoke("DownloadData", new object[] { config, mode, dateFrom })[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "ConfirmDownload", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public RequestResult ConfirmDownload(string config)
		{
			return (RequestResult)Invoke("ConfirmDownload", new object[] { config })[0];
		}

		/// <summary>
		/// Prikaz serveru (odeslani mailingu, zpracovani aukci, baliku, ...) s parametry (XML).
		/// </summary>
		[SoapDocumentMethod(ServiceNamespace + "RunCommand", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public RequestResult RunCommand(string command, string parameters)
		{
			return (RequestResult)Invoke("RunCommand", new object[] { command, parameters })[0];
		}
	}
}
