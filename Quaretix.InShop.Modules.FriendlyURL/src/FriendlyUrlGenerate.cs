/*
 * Coordinates, through one shared database value, what the friendly-URL module still has to do:
 * generate friendly names and reload the FriendlyUrlManager, only reload it, or neither. The value
 * lives under the key FRIENDLYURLGENERATE in SVR_GARBAGE; GetFriendlyUrlGenerateMode reads it, and
 * SetFriendlyUrlGenerateMode writes it through SVR_Insert_Garbage. The public methods move it one
 * step: GenerateFriendlyNames to ReloadFriendlyUrlManager to ReloadDomainSettings, or back from
 * ReloadDomainSettings to ReloadFriendlyUrlManager. Each step is a check-then-write inside a
 * serializable transaction under one static lock, and LastWrittenValue lets two methods skip the
 * database.
 */
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using System.Data;
using System.Data.SqlClient;
using System;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  public static class FriendlyUrlGenerate
  {
    // Zamek, pomoci ktereho se jednotlive operace synchronizuji mezi sebou.
    private static object SyncRoot = new object();

    // Posledni hodnota FRIENDLYURLGENERATE, kterou jsme zapsali do databaze.
    private static FriendlyUrlGenerateEnum? LastWrittenValue = null;

    // FriendlyUrlManager byl znovu nacten.
    public static void FriendlyUrlManagerReloaded(DBEngine DB)
    {
      FriendlyURLLog.Log.Write("FriendlyUrlGenerate.FriendlyUrlManagerReloaded()", LoggingPriority.LOW);
      // The static lock keeps threads in this process apart, and the serializable transaction
      // keeps the read and the write atomic against other sessions. Only a value still at
      // ReloadFriendlyUrlManager moves on; any other value, for example GenerateFriendlyNames set
      // in the meantime, is left as it is.
      lock (SyncRoot)
      {
        DB.BeginTransaction(IsolationLevel.Serializable);
        try
        {
          if (GetFriendlyUrlGenerateMode(DB) == FriendlyUrlGenerateEnum.ReloadFriendlyUrlManager) {
            SetFriendlyUrlGenerateMode(DB, FriendlyUrlGenerateEnum.ReloadDomainSettings);
          }
          DB.CommitTransaction();
        }
        catch{
          // Any failure, including a failed read, rolls the transaction back and rethrows the
          // original exception.
          DB.RollbackTransaction();
          throw;
        }
      }
    }
    // Friendly nazvy byly vygenerovany, je potreba znovu nacist FriendlyUrlManager.
    public static void FriendlyNamesGenerated(DBEngine DB)
    {
      FriendlyURLLog.Log.Write("FriendlyUrlGenerate.FriendlyNamesGenerated()", LoggingPriority.LOW);
      lock (SyncRoot)
      {
        DB.BeginTransaction(IsolationLevel.Serializable);
        try
        {
          // Moves only GenerateFriendlyNames to ReloadFriendlyUrlManager. If the value has already
          // moved on, the transaction commits with no write.
          if (GetFriendlyUrlGenerateMode(DB) == FriendlyUrlGenerateEnum.GenerateFriendlyNames)
          {
            SetFriendlyUrlGenerateMode(DB, FriendlyUrlGenerateEnum.ReloadFriendlyUrlManager);
          }
          DB.CommitTransaction();
        }
        catch
        {
          DB.RollbackTransaction();
          throw;
        }
      }
    }

    // Prikaz, aby se mozna znovu nacetl FriendlyUrlManager.
    public static void FriendlyUrlManagerReloadingRequired(DBEngine DB)
    {
      FriendlyURLLog.Log.Write("FriendlyUrlGenerate.FriendlyUrlManagerReloadingRequired()", LoggingPriority.LOW);
      lock (SyncRoot)
      {
        // Returns without touching the database when this process last wrote
        // ReloadFriendlyUrlManager or GenerateFriendlyNames, so repeated calls cost nothing. This
        // relies on the cached value, so a change made by another process after that write is not
        // seen here.
        if (LastWrittenValue.HasValue && (
          LastWrittenValue.Value == FriendlyUrlGenerateEnum.ReloadFriendlyUrlManager ||
          LastWrittenValue.Value == FriendlyUrlGenerateEnum.GenerateFriendlyNames))
        {
          FriendlyURLLog.Log.Write("FRIENDLYURLGENERATE neni potreba aktualizovat.", LoggingPriority.DEBUG);
          return;
        }
        // Commits or rolls back only when BeginTransaction returned true; when it returned false,
        // an existing transaction is left to its owner.
        bool startedTransaction = DB.BeginTransaction(IsolationLevel.Serializable);
        try
        {
          // Only ReloadDomainSettings is raised. A pending GenerateFriendlyNames is kept, because
          // GetNeccessaryActions already reports a reload for it.
          if (GetFriendlyUrlGenerateMode(DB) == FriendlyUrlGenerateEnum.ReloadDomainSettings)
          {
            SetFriendlyUrlGenerateMode(DB, FriendlyUrlGenerateEnum.ReloadFriendlyUrlManager);
          }
          if (startedTransaction)
            DB.CommitTransaction();
        }
        catch
        {
          if (startedTransaction)
            DB.RollbackTransaction();
          throw;
        }
      }
    }

    // Funkce zjisti, jake akce je potreba provest: Nacitani stromu a substituci nebo jeste vytvoreni dalsich friendly nazvu.
    public static void GetNeccessaryActions(DBEngine DB, out bool GeneratingIsNecessary, out bool ReloadingIsNeccessary)
    {
      lock (SyncRoot)
      {
        FriendlyUrlGenerateEnum ProductNamesGenerationMode;
        // When this process last wrote GenerateFriendlyNames, the database is not read, and both
        // generation and reload are reported.
        if (LastWrittenValue.HasValue && LastWrittenValue.Value == FriendlyUrlGenerateEnum.GenerateFriendlyNames)
          ProductNamesGenerationMode = FriendlyUrlGenerateEnum.GenerateFriendlyNames;
        else
          ProductNamesGenerationMode = GetFriendlyUrlGenerateMode(DB);

        // Any number read from the database that is not one of these three values reaches the
        // default branch and throws.
        switch (ProductNamesGenerationMode)
        {
          case FriendlyUrlGenerateEnum.ReloadDomainSettings:
            GeneratingIsNecessary = false;
            ReloadingIsNeccessary = false;
            break;
          case FriendlyUrlGenerateEnum.ReloadFriendlyUrlManager:
            GeneratingIsNecessary = false;
            ReloadingIsNeccessary = true;
            break;
          case FriendlyUrlGenerateEnum.GenerateFriendlyNames:
            GeneratingIsNecessary = true;
            ReloadingIsNeccessary = true;
            break;
          default:
            throw new Exception("Unknown FriendlyUrlGenerateEnum value: " + ProductNamesGenerationMode.ToString());
        }
      }
      // Logged after the lock is released. Both out values are set on every path that reaches this
      // line.
      FriendlyURLLog.Log.Write("FriendlyUrlGenerate.GetNeccessaryActions: GeneratingIsNecessary=" + GeneratingIsNecessary.ToString() + ", ReloadingIsNeccessary=" + ReloadingIsNeccessary.ToString(), LoggingPriority.NORMAL);
    }

    // Precteni globalni hodnoty FRIENDLYURLGENERATE z databaze.
    private static FriendlyUrlGenerateEnum GetFriendlyUrlGenerateMode(DBEngine DB)
    {
      FriendlyURLLog.Log.Write("FriendlyUrlGenerate.GetFriendlyUrlGenerateMode()", LoggingPriority.LOW);
      // A missing row, a NULL or an empty string all leave the default ReloadDomainSettings.
      // Non-numeric text makes int.Parse throw FormatException before the try block is reached.
      FriendlyUrlGenerateEnum ProductNamesGenerationMode = FriendlyUrlGenerateEnum.ReloadDomainSettings;
      object ScalarOutput = DB.ExecuteScalar(CommandType.Text, @"SELECT strValue FROM SVR_GARBAGE WHERE strKey = 'FRIENDLYURLGENERATE'");
      if (ScalarOutput != null && ScalarOutput != DBNull.Value && !string.IsNullOrEmpty(ScalarOutput.ToString()))
      {
        int GlobalValue = int.Parse(ScalarOutput.ToString());
        try
        {
          ProductNamesGenerationMode = (FriendlyUrlGenerateEnum)GlobalValue;
        }
        catch (Exception ex)
        {
          throw new Exception("Undefined FriendlyUrlGenerateEnum value: " + GlobalValue, ex);
        }
      }
      FriendlyURLLog.Log.Write("Prectena hodnota FRIENDLYURLGENERATE: " + (int)ProductNamesGenerationMode + " (" + ProductNamesGenerationMode.ToString() + ")", LoggingPriority.NORMAL);
      return ProductNamesGenerationMode;
    }

    // Nastaveni globalni hodnoty, jake se maji provadet akce s friendly nazvy
    private static void SetFriendlyUrlGenerateMode(DBEngine DB, FriendlyUrlGenerateEnum Value)
    {
      FriendlyURLLog.Log.Write("Nastavuji hodnotu FRIENDLYURLGENERATE na " + (int)Value + " (" + Value + ")", LoggingPriority.NORMAL);
      try
      {
        SqlParameter[] param = new SqlParameter[2];
        param[0] = new SqlParameter("@strKey", "FRIENDLYURLGENERATE");
        // Stores the enum as its integer text, the form GetFriendlyUrlGenerateMode parses back.
        param[1] = new SqlParameter("@strValue", ((int)Value).ToString());
        DB.ExecuteNonQuery(CommandType.StoredProcedure, "SVR_Insert_Garbage", param);
        // Set only after the procedure call returns without error.
        LastWrittenValue = Value;


        // Jeste si do databaze zapiseme informaci, odkdy je nutne prenacist URLMngr.
        if (Value == FriendlyUrlGenerateEnum.ReloadFriendlyUrlManager)
        {
          // Also stores the current local time in round-trip ("o") format under
          // FRIENDLYURLRELOAD-REQUIRED whenever the value becomes ReloadFriendlyUrlManager.
          SqlParameter[] param_reloadtime = new SqlParameter[2];
          param_reloadtime[0] = new SqlParameter("@strKey", "FRIENDLYURLRELOAD-REQUIRED");
          param_reloadtime[1] = new SqlParameter("@strValue", DateTime.Now.ToString("o"));
          DB.ExecuteNonQuery(CommandType.StoredProcedure, "SVR_Insert_Garbage", param_reloadtime);
        }
      }
      catch
      {
        // Logs at HIGH priority and rethrows, so the calling method's catch rolls its transaction
        // back.
        FriendlyURLLog.Log.Write("Hodnotu se nepodarilo nastavit!", LoggingPriority.HIGH);
        throw;
      }
    }
  }
}
