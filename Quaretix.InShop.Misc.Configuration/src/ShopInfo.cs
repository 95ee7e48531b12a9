using System;

namespace Quaretix.InShop.Misc.Configuration
{
  /// <summary>
  /// Pripojeni k webovemu obchodu skladu ze sekce "Shop.Connection.&lt;index&gt;": WWW adresa, FTP, uzivatel
  /// a heslo pro vymenu dat (webove sluzby obchodu), HTTPS/FTPS a ID hnizda.
  /// </summary>
  public class ShopInfo
  {
    /// <summary>
    /// Cesta webovych sluzeb obchodu na jeho domene.
    /// </summary>
    private const string WebServicesPath = "/inshop/webservices/";

    private readonly int _warehouseIndex;
    private readonly string _wwwServer = string.Empty;
    private readonly string _ftpAddress = string.Empty;
    private readonly string _ftpUser = string.Empty;
    private readonly string _ftpPassword = string.Empty;
    private readonly string _exchangeUser = string.Empty;
    private readonly string _exchangePassword = string.Empty;
    private string _domain = string.Empty;

    /// <summary>
    /// Obchod bez nastaveneho pripojeni.
    /// </summary>
    public ShopInfo(int warehouseIndex)
    {
      _warehouseIndex = warehouseIndex;
    }

    public ShopInfo(int warehouseIndex, string wwwServer, string ftpAddress, string ftpUser, string ftpPassword,
      string exchangeUser, string exchangePassword)
    {
      _warehouseIndex = warehouseIndex;
      _wwwServer = wwwServer ?? string.Empty;
      _ftpAddress = ftpAddress ?? string.Empty;
      _ftpUser = ftpUser ?? string.Empty;
      _ftpPassword = ftpPassword ?? string.Empty;
      _exchangeUser = exchangeUser ?? string.Empty;
      _exchangePassword = exchangePassword ?? string.Empty;
    }

    #region properties
    public int WarehouseIndex
    {
      get { return _warehouseIndex; }
    }

    /// <summary>
    /// WWW adresa obchodu, jak je v konfiguraci (napr. "http://www.obchod.cz").
    /// </summary>
    public string WWWServer
    {
      get { return _wwwServer; }
    }

    /// <summary>
    /// Domena obchodu (host z WWW adresy), nastavuje ji ten, kdo ShopInfo sestavuje (viz getDomain).
    /// </summary>
    public string Domain
    {
      get { return _domain; }
      set { _domain = value ?? string.Empty; }
    }

    public string DomainName
    {
      get { return _domain; }
    }

    /// <summary>
    /// FTP server (a pripadne adresar) bez "ftp://".
    /// </summary>
    public string FtpServer
    {
      get
      {
        if (_ftpAddress.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
          return _ftpAddress.Substring(6);
        return _ftpAddress;
      }
    }

    public string FullFtpPath
    {
      get { return "ftp://" + FtpServer; }
    }

    public string FtpUser
    {
      get { return _ftpUser; }
    }

    public string FtpPassword
    {
      get { return _ftpPassword; }
    }

    /// <summary>
    /// Uzivatel pro webove sluzby obchodu (ServerUser).
    /// </summary>
    public string ExchangeUser
    {
      get { return _exchangeUser; }
    }

    public string ExchangePassword
    {
      get { return _exchangePassword; }
    }

    public bool HTTPSIsEnabled { get; set; }

    public bool FTPSIsEnabled { get; set; }

    public string NestID { get; set; }
    #endregion

    #region urls
    /// <summary>
    /// Adresa stranky obchodu: "http(s)://" + host (s portem) z WWW adresy + path.
    /// </summary>
    public string getUrl(string path)
    {
      return (HTTPSIsEnabled ? "https://" : "http://") + getHost(_wwwServer) + path;
    }

    /// <summary>
    /// Adresa webove sluzby obchodu, napr. getWebServiceUrl("exchange.asmx") = "http://domena/inshop/webservices/exchange.asmx".
    /// </summary>
    public string getWebServiceUrl(string serviceName)
    {
      return getUrl(WebServicesPath + serviceName.TrimStart('/'));
    }

    /// <summary>
    /// Domena (host) z WWW adresy: bez protokolu, portu, cesty a mezer;
    /// "http://www.obchod.cz:8080/cz/" da "www.obchod.cz". Prazdna adresa da prazdny retezec.
    /// </summary>
    public static string getDomain(string address)
    {
      string host = getHost(address);
      int port = host.IndexOf(':');
      return port >= 0 ? host.Substring(0, port) : host;
    }

    /// <summary>
    /// Host s pripadnym portem z WWW adresy ("http://127.0.0.1:8110/cz/" da "127.0.0.1:8110").
    /// </summary>
    public static string getHost(string address)
    {
      if (string.IsNullOrEmpty(address)) return string.Empty;
      string domain = address.Trim();
      int scheme = domain.IndexOf("://", StringComparison.Ordinal);
      if (scheme >= 0) domain = domain.Substring(scheme + 3);
      int slash = domain.IndexOfAny(new char[] { '/', '\\', '?', '#' });
      if (slash >= 0) domain = domain.Substring(0, slash);
      return domain.Trim().ToLowerInvariant();
    }
    #endregion
  }
}
