/*
 * Guards shop logins against repeated failures by counting recent failed attempts per IP address
 * and per account, and by blocking either one once a configured maximum is passed. Initialize
 * loads limits from the "Shop.LoginProtector" config section into a private ProtectorSetting. The
 * caller then sets IsEnabled to true, asks CanLogin before a login, and reports the result through
 * WriteFailedLogin or WriteSuccessLogin. Counts, blocks and resets live in database stored
 * procedures. A permanent account lock uses the account's Disabled flag instead. The first time an
 * account gets locked, the action is stat-logged and warning mails can be sent through the shop
 * manager's "SendMail" action.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.Logging;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Modules
{
  public class BaseLoginProtector : IInShopLoginProtector
  {
    public BaseLoginProtector()
    {
    }

    /// <summary>
    /// _isEnabled starts false and Initialize never sets it, so every public method lets logins
    /// through and records nothing until IsEnabled is set to true.
    /// </summary>
    private bool _isEnabled = false, _logging = false, _logToFile = false;
    private IBaseShopManager _shopManager;
    /// <summary>
    /// Created in Initialize, so Initialize must run before any check or write method is called, or
    /// those methods fail on a null setting.
    /// </summary>
    private ProtectorSetting _setting;
    #region Helpers
    private bool asBool(string value)
    {
      return asBool(value, false);
    }

    /// <summary>
    /// Only "1" or "true" in any letter case gives true. Any other non-empty text, such as "yes",
    /// gives false, and a null or empty value gives DefValue.
    /// </summary>
    private bool asBool(string value, bool DefValue)
    {
      if (String.IsNullOrEmpty(value))
        return DefValue;
      else if (value == "1" || value.ToLower() == "true")
        return true;
      else
        return false;
    }

    /// <summary>
    /// Returns DefValue when the value is missing or not a valid Int32, so "abc" or an out-of-range
    /// number keeps the default.
    /// </summary>
    private int asInt(string value, int DefValue)
    {
      if (String.IsNullOrEmpty(value))
        return DefValue;
      else
      {
        int result;
        if (Int32.TryParse(value, out result))
          return result;
        else
          return DefValue;
      }
    }

    /// <summary>
    /// Messages get a "LoginProtector: " prefix and go to the file log when _logToFile is set, and
    /// to the database log otherwise.
    /// </summary>
    private void WriteToLog(string message)
    {
      if (_logToFile)
        _shopManager.LogToFile("LoginProtector: " + message);
      else
        _shopManager.LogToDB("LoginProtector: " + message);
    }

    /// <summary>
    /// Both config readers look in the "Shop.LoginProtector" section and fall back to DefValue
    /// through the parse helpers.
    /// </summary>
    private bool getConfigBool(string name, bool DefValue)
    {
      string value = _shopManager.ConfigManager.ReadValue("Shop.LoginProtector", name);
      return asBool(value, DefValue);
    }

    private int getConfigInt(string name, int DefValue)
    {
      string value = _shopManager.ConfigManager.ReadValue("Shop.LoginProtector", name);
      return asInt(value, DefValue);
    }
    #endregion
    #region Basics
    /// <summary>
    /// Each setting passes its current ProtectorSetting default as the fallback, so a missing or
    /// unparsable key keeps that default. For example, MaxFailedLoginAttemptsForIP set to "abc"
    /// stays 50.
    /// </summary>
    private void loadSetting()
    {
      _setting.CheckFailedLoginAttemptsForAccount_Minutes = getConfigInt("CheckFailedLoginAttemptsForAccount_Minutes", _setting.CheckFailedLoginAttemptsForAccount_Minutes);
      _setting.CheckFailedLoginAttemptsForIP_Minutes = getConfigInt("CheckFailedLoginAttemptsForIP_Minutes", _setting.CheckFailedLoginAttemptsForIP_Minutes);
      _setting.LockAccountOnMaxAttemptsReached = getConfigBool("LockAccountOnMaxAttemptsReached", _setting.LockAccountOnMaxAttemptsReached);
      _setting.LockAccountTimeoutOnMaxAttemptsReached = getConfigInt("LockAccountTimeoutOnMaxAttemptsReached", _setting.LockAccountTimeoutOnMaxAttemptsReached);
      _setting.LockIPOnMaxAttemptsReached = getConfigBool("LockIPOnMaxAttemptsReached", _setting.LockIPOnMaxAttemptsReached);
      _setting.LockIPTimeoutOnMaxAttemptsReached = getConfigInt("LockIPTimeoutOnMaxAttemptsReached", _setting.LockIPTimeoutOnMaxAttemptsReached);
      _setting.MaxFailedLoginAttemptsForAccount = getConfigInt("MaxFailedLoginAttemptsForAccount", _setting.MaxFailedLoginAttemptsForAccount);
      _setting.MaxFailedLoginAttemptsForIP = getConfigInt("MaxFailedLoginAttemptsForIP", _setting.MaxFailedLoginAttemptsForIP);
      _setting.ResetAttemptsToAllUsersForIPOnSuccess = getConfigBool("ResetAttemptsToAllUsersForIPOnSuccess", _setting.ResetAttemptsToAllUsersForIPOnSuccess);
      _setting.SendMessageToAdminOnAccountLock = getConfigBool("SendMessageToAdminOnAccountLock", _setting.SendMessageToAdminOnAccountLock);
      _setting.SendMessageToUserOnAccountLock = getConfigBool("SendMessageToUserOnAccountLock", _setting.SendMessageToUserOnAccountLock);
    }

    /// <summary>
    /// When ConfigManager is null, all settings keep their class defaults and AdminEmail stays
    /// null. The path parameter is not read here.
    /// </summary>
    public void Initialize(IBaseShopManager shopManager, string path)
    {
      _shopManager = shopManager;
      _setting = new ProtectorSetting();
      if (shopManager.ConfigManager != null)
      {
        _logging = asBool(shopManager.ConfigManager.ReadValue("Shop.LoginProtector", "Logging"));
        _setting.AdminEmail = shopManager.ConfigManager.ReadValue("Shop.LoginProtector", "AdminEmail");
        loadSetting();
      }

    }

    public bool IsEnabled
    {
      get { return _isEnabled; }
      set { _isEnabled = value; }
    }
    #endregion
    #region CanLogin
    /// <summary>
    /// Checks only the IP address. Passing a null user name means the account-lock step inside the
    /// IP check is skipped.
    /// </summary>
    public bool CanLogin(string IPAddress)
    {
      return CanLogin(IPAddress, null);
    }

    /// <summary>
    /// Returns false when the IP is already blocked or has too many recent failures. It returns
    /// true when the protector is disabled, when the IP limit is 0 or less, or when any exception
    /// happens; the exception message goes to the shop notification log first.
    /// </summary>
    public bool CanLogin(string IPAddress, string UserName)
    {
      if (!_isEnabled)
        return true;
      try
      {
        // A MaxFailedLoginAttemptsForIP of 0 or less turns the IP check off entirely.
        if (_setting.MaxFailedLoginAttemptsForIP > 0)
        {
          // The stored block is consulted only when IP locking is on. With locking off, the
          // attempt count alone decides, with no blocking.
          if (!_setting.LockIPOnMaxAttemptsReached || !isIPLocked(IPAddress))
          {
            int count = getAttemptsCountForIP(IPAddress);
            // Uses a strict greater-than on failures within CheckFailedLoginAttemptsForIP_Minutes.
            // With the default limit of 50, the 51st failure in 10 minutes refuses the login.
            if (count > _setting.MaxFailedLoginAttemptsForIP)
            {
              WriteToLog(String.Format("Max count {1} attempts for IP address '{0}' achieved", IPAddress, count));
              if (_setting.LockIPOnMaxAttemptsReached)
              {
                blockIPAddress(IPAddress);
                WriteToLog(String.Format("Blocking IP address '{0}'", IPAddress));
              }
              // The account can also be blocked here, but only when a user name was given and that
              // account has itself gone over its own limit.
              if (_setting.LockAccountOnMaxAttemptsReached && !String.IsNullOrEmpty(UserName))
              {
                // Errors while looking up or blocking the account are swallowed, so the IP refusal
                // below is still returned.
                try
                {
                  Account acc = _shopManager.BusinessCore.GetAccount(UserName);
                  if (acc != null)
                  {
                    int accCount = getAttemptsCountForAccount(acc);
                    if (accCount > _setting.MaxFailedLoginAttemptsForAccount)
                    {
                      WriteToLog(String.Format("And max count {1} attempts for account '{0}' achieved", UserName, accCount));
                      blockAccount(acc);
                      WriteToLog(String.Format("Blocking account '{0}', too.", acc.Username));
                    }
                  }
                }
                catch { }
              }
              return false;
            }
            return true;
          }
          else
          {
            WriteToLog(String.Format("IP address '{0}' is locked", IPAddress));
            return false;
          }
        }
        return true;
      }
      catch (Exception ex)
      {
        _shopManager.BusinessCore.WriteMessage(ex.Message, 1, LogRequestType.ShopNotification);
        return true;
      }
    }

    /// <summary>
    /// Same flow as the IP check, but per account, using MaxFailedLoginAttemptsForAccount, the
    /// account window and isAccountLocked.
    /// </summary>
    public bool CanLogin(Account account)
    {
      if (!_isEnabled)
        return true;

      // The null check sits outside the try block, so a missing account throws to the caller
      // instead of being logged and allowed.
      if (account == null)
        throw new Exception("Account missing");
      
      try
      {
        if (_setting.MaxFailedLoginAttemptsForAccount > 0)
        {
          if (!_setting.LockAccountOnMaxAttemptsReached || !isAccountLocked(account))
          {
            int count = getAttemptsCountForAccount(account);
            // Strict greater-than again: with the default limit of 50, the 51st recent failure
            // refuses the login and, if locking is on, blocks the account.
            if (count > _setting.MaxFailedLoginAttemptsForAccount)
            {
              WriteToLog(String.Format("Max count {1} attempts for account '{0}' achieved", account.Username, count));
              if (_setting.LockAccountOnMaxAttemptsReached)
              {
                blockAccount(account);
                WriteToLog(String.Format("Blocking account '{0}'", account.Username));
              }
              return false;
            }
            return true;
          }
          else
          {
            WriteToLog(String.Format("Account '{0}' is locked", account.Username));
            return false;
          }
        }
        return true;
      }
      catch (Exception ex)
      {
        _shopManager.BusinessCore.WriteMessage(ex.Message, 1, LogRequestType.ShopNotification);
        return true;
      }

    }
    #endregion

    #region WriteLogs
    /// <summary>
    /// Takes the IP address from the current HTTP request. Outside a request, nothing is recorded.
    /// </summary>
    public void WriteFailedLogin(string Username, string Password)
    {
      if (!_isEnabled)
        return;
      if (System.Web.HttpContext.Current != null)
        if (System.Web.HttpContext.Current.Request != null)
        {
          string IPAddress = System.Web.HttpContext.Current.Request.UserHostAddress;
          WriteFailedLogin(Username, Password, IPAddress);
        }
    }

    /// <summary>
    /// Records one failed attempt and then applies locks straight away, so a lock does not have to
    /// wait for the next CanLogin call. Exceptions are logged and swallowed.
    /// </summary>
    public void WriteFailedLogin(string Username, string Password, string IPAddress)
    {
      if (!_isEnabled)
        return;
      try
      {
        List<SqlParameter> Params = new List<SqlParameter>();
        Params.Add(new SqlParameter("@strUserName", Username));
        // The password is always stored as an empty string. The Password argument is never passed
        // to the database.
        Params.Add(new SqlParameter("@strPassword", String.Empty));
        Params.Add(new SqlParameter("@strIPAddress", IPAddress));

        // Unknown user names are still recorded, only without @intIDAccount, so they count toward
        // the IP limit but not toward any account.
        Account account = _shopManager.BusinessCore.GetAccount(Username);
        if (account != null)
        {
          Params.Add(new SqlParameter("@intIDAccount", account.IDAccount));
        }

        _shopManager.BusinessCore.DBEngineMod.ExecuteNonQuery("BaseLoginProtector.WriteFailedLogin", CommandType.StoredProcedure, "VLOG_spAddFailedLoginAttempt", Params.ToArray());
        // The count is taken after the insert and compared with >=. The attempt that reaches the
        // limit, such as the 50th of 50, blocks the IP at once.
        if (_setting.LockIPOnMaxAttemptsReached && _setting.MaxFailedLoginAttemptsForIP > 0)
        {
          int count = getAttemptsCountForIP(IPAddress);
          if (count >= _setting.MaxFailedLoginAttemptsForIP)
          {
            blockIPAddress(IPAddress);
          }
        }
        // Account blocking runs independently of the IP branch, so one failure can block both the
        // IP and the account.
        if (_setting.LockAccountOnMaxAttemptsReached && account != null && _setting.MaxFailedLoginAttemptsForAccount > 0)
        {
          int count = getAttemptsCountForAccount(account);
          if (count >= _setting.MaxFailedLoginAttemptsForAccount)
          {
            blockAccount(account);
          }
        }
      }
      catch (Exception ex)
      {
        _shopManager.BusinessCore.WriteMessage(ex.Message, 1, LogRequestType.ShopNotification);
      }
    }

    /// <summary>
    /// Resolves the IP from the current HTTP request like WriteFailedLogin. Without a request,
    /// nothing is reset.
    /// </summary>
    public void WriteSuccessLogin(Account account)
    {
      if (!_isEnabled)
        return;
      if (System.Web.HttpContext.Current != null)
        if (System.Web.HttpContext.Current.Request != null)
        {
          string IPAddress = System.Web.HttpContext.Current.Request.UserHostAddress;
          WriteSuccessLogin(account, IPAddress);
        }
    }

    public void WriteSuccessLogin(Account account, string IPAddress)
    {
      if (!_isEnabled)
        return;
      try
      {
        List<SqlParameter> Params = new List<SqlParameter>();
        Params.Add(new SqlParameter("@strIPAddress", IPAddress));

        // By default the reset clears failures for every user from this IP. When
        // ResetAttemptsToAllUsersForIPOnSuccess is false, only this account's failures are
        // cleared, and account must then be non-null.
        if (!_setting.ResetAttemptsToAllUsersForIPOnSuccess)
          Params.Add(new SqlParameter("@intIDAccount", account.IDAccount));

        _shopManager.BusinessCore.DBEngineMod.ExecuteNonQuery("VLOG_ResetFailedLoginAttempts", CommandType.StoredProcedure, "VLOG_ResetFailedLoginAttempts", Params.ToArray());
      }
      catch (Exception ex)
      {
        _shopManager.BusinessCore.WriteMessage(ex.Message, 1, LogRequestType.ShopNotification);
      }
    }
    #endregion
    #region Account and IP locks
    /// <summary>
    /// Builds the parameters for the "SendMail" action. The sender is the MailBasic
    /// RecipientAddress unless AdminEmail is configured, and admin mails are addressed to that same
    /// sender.
    /// </summary>
    InShopModuleParametersTable getMailParameters(bool forAdmin, Account account)
    {
      InShopModuleParametersTable table = new InShopModuleParametersTable();
      table["MailConfig"] = "AccountLockedWarning";
      if (forAdmin)
        table.Add("Template", "AccountLockedWarningToBusinessman");
      else
        table.Add("Template", "AccountLockedWarningToCustomer");

      string Sender = _shopManager.GetConfigValue("MailBasic", "RecipientAddress") as string;
      if (!String.IsNullOrEmpty(_setting.AdminEmail))
        Sender = _setting.AdminEmail;

      table["Sender"] = Sender;
      table["DefSubject"] = "Warning, attack to shop account detected";
      string LockType = "permanent";
      // A positive account lock timeout marks the mail as "temporal" and adds LockTimeout. A
      // timeout of 0 means the account was disabled, so the mail says "permanent".
      if (_setting.LockAccountTimeoutOnMaxAttemptsReached > 0)
      {
        LockType = "temporal";
        table["LockTimeout"] = _setting.LockAccountTimeoutOnMaxAttemptsReached.ToString();
      }

      table["LockType"] = LockType;
      table["Username"] = account.Username;

      if (forAdmin)
        table.Add("Recipients", Sender);
      else
        table.Add("Recipients", account.ContactPersonEmail);

      return table;
    }

    /// <summary>
    /// With a timeout of 0, the account is locked permanently by setting Disabled and saving it.
    /// Otherwise a timed block is written that isAccountLocked later checks against the same
    /// timeout.
    /// </summary>
    void blockAccount(Account account)
    {
      // The lock state is read before blocking so that stat logging and mails happen only when an
      // unlocked account becomes locked, not when repeated calls meet an account that is already
      // locked.
      bool lockBefore = isAccountLocked(account);
      if (_setting.LockAccountTimeoutOnMaxAttemptsReached == 0)
      {
        account.Disabled = true;
        account.Save();
      }
      else
      {
        _shopManager.BusinessCore.DBEngineMod.ExecuteProcedureNonQuery
          ("VLOG_BlockAccount", new SqlParameter("@intIDAccount", account.IDAccount));
      }
      if (!lockBefore)
      {
        // The stat log entry is written only when the manager is the concrete ShopManager type.
        // Other IBaseShopManager implementations skip it.
        if (_shopManager is ShopManager.ShopManager)
        {
          ShopManager.ShopManager sm = _shopManager as ShopManager.ShopManager;
          Modules.StatLog.LogActionInfo param = new StatLog.LogActionInfo();
          param.Par1 = account.IDAccount;
          sm.StatLogger.LogAction("BlockingAccount", param);
        }
        if (_setting.SendMessageToAdminOnAccountLock)
        {
          InShopModuleParametersTable table = getMailParameters(true, account);
          _shopManager.ProcessAction("SendMail", table);
        }
        if (_setting.SendMessageToUserOnAccountLock)
        {
          InShopModuleParametersTable table = getMailParameters(false, account);
          _shopManager.ProcessAction("SendMail", table);
        }
      }
    }

    /// <summary>
    /// Writes a block row for the IP. isIPLocked reads it back against
    /// LockIPTimeoutOnMaxAttemptsReached.
    /// </summary>
    void blockIPAddress(string IPAddress)
    {
      _shopManager.BusinessCore.DBEngineMod.ExecuteProcedureNonQuery
        ("VLOG_BlockIPAddress", new SqlParameter("@strIPAddress", IPAddress));
    }
    #endregion
    #region Check queries
    /// <summary>
    /// The Disabled flag counts as locked in every case. The timed-block query runs only when the
    /// account lock timeout is positive, and a missing result row means not locked.
    /// </summary>
    bool isAccountLocked(Account account)
    {
      if (account.Disabled)
        return true;

      if (_setting.LockAccountTimeoutOnMaxAttemptsReached > 0)
      {
        using (SqlDataReader dataReader = _shopManager.BusinessCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure,
          "VLOG_GetIsBlockedAccount", new SqlParameter("@intIDAccount", account.IDAccount),
            new SqlParameter("@numTimeout", _setting.LockAccountTimeoutOnMaxAttemptsReached)))
        {
          if (dataReader.Read())
          {
            if (dataReader.GetInt32(0) == 1)
              return true;
            return false;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Counts failures for the IP within CheckFailedLoginAttemptsForIP_Minutes. The first column
    /// holds the count, and no row returns 0.
    /// </summary>
    int getAttemptsCountForIP(string IPAddress)
    {
      using (SqlDataReader dataReader = _shopManager.BusinessCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure,
        "VLOG_spGetFailedLoginAttemptsForTime", new SqlParameter("@strIPAddress", IPAddress),
          new SqlParameter("@numMinutes", _setting.CheckFailedLoginAttemptsForIP_Minutes)))
      {
        if (dataReader.Read())
        {
          int attempt_count = dataReader.GetInt32(0);
          if (!dataReader.IsDBNull(1))
          {
            DateTime last_attempt = dataReader.GetDateTime(1);
          }
          return attempt_count;
        }
      }
      return 0;
    }

    /// <summary>
    /// The block row counts only within LockIPTimeoutOnMaxAttemptsReached, default 30. A first
    /// column of 1 means blocked, and no row means not blocked.
    /// </summary>
    bool isIPLocked(string IPAddress)
    {
      using (SqlDataReader dataReader = _shopManager.BusinessCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure,
        "VLOG_GetIsBlockedIPAddress", new SqlParameter("@strIPAddress", IPAddress),
          new SqlParameter("@numTimeout", _setting.LockIPTimeoutOnMaxAttemptsReached)))
      {
        if (dataReader.Read())
        {
          if (dataReader.GetInt32(0) == 1)
            return true;
          return false;
        }
      }
      return false;
    }

    /// <summary>
    /// Uses the same procedure as the IP count, filtered by account ID and counted over
    /// CheckFailedLoginAttemptsForAccount_Minutes.
    /// </summary>
    int getAttemptsCountForAccount(Account account)
    {
      using (SqlDataReader dataReader = _shopManager.BusinessCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, 
        "VLOG_spGetFailedLoginAttemptsForTime", new SqlParameter("@intIDAccount", account.IDAccount), 
        new SqlParameter("@numMinutes", _setting.CheckFailedLoginAttemptsForAccount_Minutes)))
      {
        if (dataReader.Read())
        {
          int attempt_count = dataReader.GetInt32(0);
          if (!dataReader.IsDBNull(1))
          {
            DateTime last_attempt = dataReader.GetDateTime(1);
          }
          return attempt_count;
        }
      }
      return 0;
    }
    #endregion
    /// <summary>
    /// Defaults used when config is missing. A maximum of 0 or less disables that check, and an
    /// account lock timeout of 0 means a permanent lock through Disabled.
    /// </summary>
    class ProtectorSetting
    {
      public string AdminEmail;
      public int CheckFailedLoginAttemptsForIP_Minutes = 10;
      public int MaxFailedLoginAttemptsForIP = 50;
      public int CheckFailedLoginAttemptsForAccount_Minutes = 10;
      public int MaxFailedLoginAttemptsForAccount = 50;
      public bool LockIPOnMaxAttemptsReached = true;
      public int LockIPTimeoutOnMaxAttemptsReached = 30;
      public bool LockAccountOnMaxAttemptsReached = true;
      public int LockAccountTimeoutOnMaxAttemptsReached = 0;
      public bool ResetAttemptsToAllUsersForIPOnSuccess = true;
      public bool SendMessageToAdminOnAccountLock = true;
      public bool SendMessageToUserOnAccountLock = true;
    }
  }
}
