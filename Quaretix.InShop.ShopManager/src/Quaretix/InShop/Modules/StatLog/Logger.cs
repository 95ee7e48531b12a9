using System;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Web.SessionState;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.StatLog
{
  /// <summary>
  /// Statistika navstev obchodu: jedna navsteva (VLOG_VisitsLive) na session navstevnika, jeji akce
  /// (VLOG_VisitActionsLive) s cislem akce podle nazvu (VLOG_Actions; neznamy nazev se zapise jako nova
  /// akce) a zeme podle IP adresy (rozsahy IPv4 ve VLOG_IPCountry).
  /// </summary>
  public class Logger : IStatLogger
  {
    private const string C_SessionVisitKey = "StatLog.IDVisit";

    private readonly InShopModuleInfrastructure infrastructure;

    public Logger(InShopModuleInfrastructure infrastructure)
    {
      this.infrastructure = infrastructure;
    }

    private DBEngine dbEngine
    {
      get { return infrastructure.DBEngine; }
    }

    private HttpSessionState session
    {
      get { return infrastructure.FrontEndSession; }
    }

    /// <summary>
    /// Navsteva teto session; prvni dotaz ji zalozi. Bez session (pozadavek bez stavu) 0.
    /// </summary>
    public long IDVisit
    {
      get
      {
        if (session == null)
          return 0;
        object stored = session[C_SessionVisitKey];
        if (stored is long)
          return (long)stored;
        long idVisit = Convert.ToInt64(dbEngine.ExecuteScalar(CommandType.Text,
          "INSERT INTO VLOG_VisitsLive (strSessionID, intIDAccount, datStartDate) VALUES (@session, @account, GETDATE()); SELECT SCOPE_IDENTITY()",
          new SqlParameter("@session", session.SessionID),
          new SqlParameter("@account", infrastructure.BusinessCore == null || infrastructure.BusinessCore.UserSession == null ? 0 : infrastructure.BusinessCore.UserSession.IDAccount)));
        session[C_SessionVisitKey] = idVisit;
        return idVisit;
      }
    }

    public void LogAction(string action, LogActionInfo info)
    {
      if (info == null)
        info = new LogActionInfo();
      long idVisit = IDVisit;
      int idAction = getActionID(action);
      dbEngine.ExecuteNonQuery(CommandType.Text,
        "INSERT INTO VLOG_VisitActionsLive (intIDVisit, datActionDate, Action, intIDProduct, intIDLevel, fltAddedCount, bitActionResult, intPar1, intPar2, intPar3, intSource, strRemark) " +
        "VALUES (@visit, GETDATE(), @action, @item, @level, @count, @result, @par1, @par2, @par3, @source, @remark)",
        new SqlParameter("@visit", idVisit), new SqlParameter("@action", idAction), new SqlParameter("@item", info.IDItem),
        new SqlParameter("@level", info.IDLevel), new SqlParameter("@count", info.AddedCount), new SqlParameter("@result", info.ActionResult),
        new SqlParameter("@par1", info.Par1), new SqlParameter("@par2", info.Par2), new SqlParameter("@par3", info.Par3),
        new SqlParameter("@source", (int)info.Source), new SqlParameter("@remark", info.Remark ?? string.Empty));
      if (idVisit > 0)
        dbEngine.ExecuteNonQuery(CommandType.Text, "UPDATE VLOG_VisitsLive SET datEndDate = GETDATE() WHERE intIDVisit = @visit",
          new SqlParameter("@visit", idVisit));
    }

    private int getActionID(string action)
    {
      object id = dbEngine.ExecuteScalar(CommandType.Text, "SELECT intAction FROM VLOG_Actions WHERE strAction = @action",
        new SqlParameter("@action", action));
      if (id != null && id != DBNull.Value)
        return Convert.ToInt32(id);
      return Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.Text,
        "INSERT INTO VLOG_Actions (intAction, strAction) SELECT IsNull(MAX(intAction), 0) + 1, @action FROM VLOG_Actions; SELECT intAction FROM VLOG_Actions WHERE strAction = @action",
        new SqlParameter("@action", action)));
    }

    /// <summary>
    /// Cislo robota (od 1) podle agenta klienta aktualniho pozadavku: poradi prvniho jmena robota
    /// z nastaveni StatLog.Robots (jmena oddelena |, porovnani bez ohledu na velikost pismen), ktere agent
    /// obsahuje; klient, ktery neni robot, nebo pozadavek bez agenta 0.
    /// </summary>
    public static int getRobotIndex()
    {
      System.Web.HttpContext context = System.Web.HttpContext.Current;
      string agent = context != null && context.Request != null ? context.Request.UserAgent : null;
      string robots = System.Configuration.ConfigurationManager.AppSettings["StatLog.Robots"];
      if (string.IsNullOrEmpty(agent) || string.IsNullOrEmpty(robots))
        return 0;
      string[] names = robots.Split('|');
      for (int i = 0; i < names.Length; i++)
        if (names[i].Length > 0 && agent.IndexOf(names[i], StringComparison.OrdinalIgnoreCase) >= 0)
          return i + 1;
      return 0;
    }

    /// <summary>
    /// Kod zeme rozsahu IPv4, do ktereho adresa patri; null pro neznamou nebo jinou nez IPv4 adresu.
    /// </summary>
    public string GetCountryCodeByIP(string ipAddress)
    {
      IPAddress address;
      if (string.IsNullOrEmpty(ipAddress) || !IPAddress.TryParse(ipAddress, out address) || address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
        return null;
      byte[] bytes = address.GetAddressBytes();
      long number = ((long)bytes[0] << 24) | ((long)bytes[1] << 16) | ((long)bytes[2] << 8) | bytes[3];
      object code = dbEngine.ExecuteScalar(CommandType.Text,
        "SELECT strCountryCode FROM VLOG_IPCountry WHERE @ip BETWEEN intIPFrom AND intIPTo", new SqlParameter("@ip", number));
      return code == null || code == DBNull.Value ? null : (string)code;
    }
  }
}
