/*
 * Connects an exchange to a store room's database and shop server, using values from an XML
 * configuration, then runs an exchange method on a background thread and reports its progress as
 * main actions and subactions. Either constructor calls Connect, which builds the business core,
 * and then logs in. StartExchange starts RunExchange on a new thread. RunExchange resets the
 * result and protocol, registers the run in a process-wide dictionary and an exclusive lock file,
 * announces the actions and runs the body. It then turns any exception into a finish state and
 * always releases the lock, ends the server registration and saves the protocol. Inside the body,
 * main actions must be begun in announced order, and subactions are attached to them by parent
 * GUID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataExchange.Server;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Pripojeni vymeny k databazi skladu (sekce Shop.DatabaseLayer.ConnectionString.&lt;sklad&gt; souboru
	/// config.xml) a k serveru obchodu (Shop.Connection.&lt;sklad&gt;), prihlaseni a beh metody vymeny ve
	/// vlastnim vlakne: hlavni akce, podakce, postup, protokol a vysledek.
	/// </summary>
	public partial class MainExchanger
	{
		#region Polozky
		/// <summary>
		/// Created once per instance; Connect fills its server credentials and every run clears its
		/// record counts.
		/// </summary>
		private readonly ExchangeUserData _UserData = new ExchangeUserData();
		private ConfigManager _ConfigManager;
		private BusinessCore _BusinessCore;
		private string _ConfigPath;
		private string _StoreRoom;
		private string _RootDir;
		private EnumExchangeMethod _ExchangeMethod;
		/// <summary>
		/// Volatile because CancelAsyncOperation sets it on the caller's thread while the worker
		/// thread reads it.
		/// </summary>
		private volatile bool _CancelAction;

		private ResultData _Result;
		private ExchangeProtocolWriter _Protocol;
		private ActionInfoList _Actions;
		private Guid[] _ActionGuids;
		/// <summary>
		/// Stays at -1 until the first main action; BeginMainAction increments it before indexing,
		/// so the first action gets index 0.
		/// </summary>
		private int _ActionIndex;
		/// <summary>
		/// True from BeginMainAction until FinishMainAction; RunExchange uses it to close an action
		/// left open by an exception.
		/// </summary>
		private bool _ActionOpen;
		/// <summary>
		/// Set only when ServerLogin registered the exchange with the server, so RunExchange knows
		/// to send EndExchange.
		/// </summary>
		private ExchangeLogin _Server;
		#endregion

		#region Konstruktory
		/// <summary>
		/// Vymena skladu StoreRoom (cislo sekce pripojeni v config.xml) s prihlasenim uctem obchodu;
		/// spatne jmeno nebo heslo: EAccountNotFound, EInvalidPassword.
		/// </summary>
		public MainExchanger(string ConfigPath, string StoreRoom, string User, string Password, EnumExchangeMethod ExchangeMethod)
		{
			// Connect must run first because it creates _BusinessCore.
			Connect(ConfigPath, StoreRoom, ExchangeMethod);
			_BusinessCore.Login(User, Password);
		}

		/// <summary>
		/// Vymena v relaci IDSession, kterou uz otevrel Manager (ucet relace se prihlasi znovu).
		/// </summary>
		public MainExchanger(string ConfigPath, string StoreRoom, int IDSession, EnumExchangeMethod ExchangeMethod)
		{
			Connect(ConfigPath, StoreRoom, ExchangeMethod);
			// The session is loaded by its ID and its user account is logged in again.
			Session session = new Session(_BusinessCore, IDSession);
			_BusinessCore.Login(session.UserAccount);
		}

		private void Connect(string ConfigPath, string StoreRoom, EnumExchangeMethod ExchangeMethod)
		{
			// A path not ending in .xml is treated as a directory, so "Config" becomes
			// "Config/config.xml".
			if (!ConfigPath.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
				ConfigPath = Path.Combine(ConfigPath, "config.xml");
			_ConfigPath = Path.GetFullPath(ConfigPath);
			// A null or empty store room defaults to "0"; otherwise it is trimmed, so " 2 "
			// becomes "2".
			_StoreRoom = string.IsNullOrEmpty(StoreRoom) ? "0" : StoreRoom.Trim();
			_ExchangeMethod = ExchangeMethod;
			// The root is the parent of the config file's directory, e.g. root/Config/config.xml
			// gives root; ExchangeClientDir and a relative business config path are resolved
			// against it.
			_RootDir = Path.GetDirectoryName(Path.GetDirectoryName(_ConfigPath));
			_ConfigManager = new ConfigManager();
			_ConfigManager.LoadConfig(_ConfigPath);

			string section = "Shop.DatabaseLayer.ConnectionString." + _StoreRoom;
			// Fails with a user message before anything is opened when the store room has no
			// connection section.
			if (!_ConfigManager.SectionExists(section))
				throw new UserMessageException("Datovy sklad " + _StoreRoom + " neni v konfiguraci " + _ConfigPath + ".");
			string connectionString = _ConfigManager.ReadValue(section, "CS");
			// Placeholders such as %UID% in the CS value are replaced by the values of keys with
			// the same name in the same section.
			foreach (string key in new string[] { "SQLSERVER", "DATABASENAME", "UID", "PWD" })
				connectionString = connectionString.Replace("%" + key + "%", _ConfigManager.ReadValue(section, key));
			// The builder parses the assembled string, so a malformed result throws here, before
			// the database engine is created.
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
			builder.ApplicationName = "QuaretixInShopDataExchange";

			string logDir = Path.Combine(Path.GetTempPath(), "InShopDataExchange");
			// CreateDirectory does nothing if the directory exists; logs and the disk cache live
			// under this temp folder.
			Directory.CreateDirectory(logDir);
			LogObject log = new LogObject(true, logDir);
			CacheManager cache = new CacheManager(_ConfigManager.ReadValue("Shop.Cache", "DiskImplementationName"), _ConfigManager.ReadValue("Shop.Cache", "MemoryImplementationName"), Path.Combine(logDir, "Cache"), logDir, null);
			DBEngine db = new DBEngine(builder.ConnectionString, _ConfigManager.ReadValue(section, "PersonalDataKeyPassword"), log, null, "DataExchange");
			Hashtable settings = new Hashtable();
			string businessConfig = _ConfigManager.ReadValue("Shop.Directories.BusinessCore", "Config");
			// A relative business config path is combined with the application root.
			settings.Add("ConfigPath", Path.IsPathRooted(businessConfig) ? businessConfig : Path.Combine(_RootDir, businessConfig));
			_BusinessCore = new BusinessCore(db, log, cache, settings);

			string connection = "Shop.Connection." + _StoreRoom;
			// Server credentials are optional; ServerLogin substitutes empty strings for missing
			// ones.
			if (_ConfigManager.SectionExists(connection))
			{
				_UserData.ServerUser = _ConfigManager.ReadValue(connection, "ServerUser");
				_UserData.ServerPassword = _ConfigManager.ReadValue(connection, "ServerPassword");
			}
		}
		#endregion

		#region Vlastnosti
		public ExchangeUserData UserData
		{
			get { return _UserData; }
		}

		public BusinessCore BusinessCore
		{
			get { return _BusinessCore; }
		}

		public ExchangeInvokeInfo InvokeInfo { get; set; }

		public object UserState { get; set; }

		public bool ProfileEnabled { get; set; }

		/// <summary>
		/// Bylo pozadano o preruseni bezici vymeny.
		/// </summary>
		public bool CancelAction
		{
			get { return _CancelAction; }
		}

		public EnumExchangeMethod ExchangeMethod
		{
			get { return _ExchangeMethod; }
		}

		/// <summary>
		/// Adresar konfiguraci a sablon vymeny (ExchangeClient v koreni aplikace).
		/// </summary>
		public string ExchangeClientDir
		{
			get { return Path.Combine(_RootDir, "ExchangeClient"); }
		}

		/// <summary>
		/// Returns an empty string when the store room has no Shop.Connection section.
		/// </summary>
		private string ConnectionValue(string key)
		{
			string section = "Shop.Connection." + _StoreRoom;
			return _ConfigManager.SectionExists(section) ? _ConfigManager.ReadValue(section, key) : string.Empty;
		}

		/// <summary>
		/// Adresa webove sluzby vymeny obchodu (WWWAddress sekce Shop.Connection skladu).
		/// </summary>
		public string ExchangeServiceUrl
		{
			get
			{
				string www = ConnectionValue("WWWAddress");
				if (string.IsNullOrEmpty(www))
					return string.Empty;
				// A scheme is added only when missing, https when HTTPSIsEnabled is "1"; the
				// trailing slash is trimmed so the service path is not joined with a double slash.
				if (!www.Contains("://"))
					www = (ConnectionValue("HTTPSIsEnabled") == "1" ? "https://" : "http://") + www;
				return www.TrimEnd('/') + "/inshop/webservices/exchange.asmx";
			}
		}
		#endregion

		/// <summary>
		/// Pozada o preruseni vymeny; vymena skonci po dokonceni rozpracovaneho kroku.
		/// </summary>
		public void CancelAsyncOperation()
		{
			// Only sets the flag; the worker notices it at the next CheckCancel or after the body
			// returns.
			_CancelAction = true;
		}

		/// <summary>
		/// Je v nastaveni obchodu zapnuta vymena s ekonomickym systemem (ESSETTINGS/ESEnabled)?
		/// </summary>
		public bool IsESEnabled()
		{
			// Parameterized query for the ESEnabled value in the ESSETTINGS section, through the
			// joined section, subsection and value tables.
			object value = _BusinessCore.DBEngineMod.ExecuteScalar("", CommandType.Text,
				"SELECT v.strValue FROM GlobalSettValue v JOIN GlobalSettSubSection ss ON ss.intIDGlobalSettSubSection = v.intIDGlobalSettSubSection " +
				"JOIN GlobalSettSection s ON s.intIDGlobalSettSection = ss.intIDGlobalSettSection WHERE s.strSectionCode = @section AND v.strKeyName = @key",
				new SqlParameter("@section", "ESSETTINGS"), new SqlParameter("@key", "ESEnabled"));
			// A missing row or DBNull gives an empty string and so false; "1" or "true", in any
			// case and with surrounding spaces, gives true.
			string text = value == null || value is DBNull ? string.Empty : value.ToString().Trim().ToLowerInvariant();
			return text == "1" || text == "true";
		}

		#region Bezici vymena
		/// <summary>
		/// Static, so all instances in the process share it, keyed by RunKey; access is serialized
		/// by locking the dictionary itself.
		/// </summary>
		private static readonly Dictionary<string, MainExchanger> _Running = new Dictionary<string, MainExchanger>();
		private FileStream _RunLock;

		private string RunKey
		{
			// Lower-casing the path makes the same config reached with different letter case map
			// to one key and one lock file.
			get { return _ConfigPath.ToLowerInvariant() + "|" + _StoreRoom; }
		}

		/// <summary>
		/// Bezi uz vymena tohoto skladu? Na tomto pocitaci (jina vymena v procesu nebo jiny proces
		/// DataExchange se zamkem skladu) nebo jinde (server obchodu hlasi bezici vymenu jineho pocitace,
		/// jmena pocitacu vrati who). Chybu dotazu na server zapise errorLogger a vymenu nebrani.
		/// </summary>
		public bool ExchangeAlreadyRuning(out bool isRemote, out List<string> who, ILogger errorLogger)
		{
			isRemote = false;
			who = new List<string>();
			lock (_Running)
			{
				MainExchanger running;
				// Another instance registered under the same key means a local run; this
				// instance's own entry does not count.
				if (_Running.TryGetValue(RunKey, out running) && running != this)
					return true;
			}
			try
			{
				// Probes the lock by opening it exclusively and closing it at once; an IOException
				// means another process holds it, since EnterRunning keeps its stream open.
				using (new FileStream(LockFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None)) { }
			}
			catch (IOException)
			{
				return true;
			}
			// Without a service address only local runs are detected.
			if (string.IsNullOrEmpty(ExchangeServiceUrl))
				return false;
			try
			{
				// Logs in without registering; a null list counts as empty and this machine's own
				// name is skipped.
				foreach (string machine in ServerLogin(false).GetRunningExchanges() ?? new string[0])
					if (!string.Equals(machine, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
						who.Add(machine);
			}
			catch (Exception e)
			{
				// A failed server query is only logged; the answer then rests on the names
				// collected before the failure.
				if (errorLogger != null)
					errorLogger.Write("MainExchanger.ExchangeAlreadyRuning", e);
			}
			isRemote = who.Count > 0;
			return isRemote;
		}

		private string LockFileName
		{
			get { return Path.Combine(Path.GetTempPath(), "InShopDataExchange." + Math.Abs(RunKey.GetHashCode()) + ".lock"); }
		}

		private void EnterRunning()
		{
			// Registers in the process before taking the file lock; if the lock fails, the entry
			// is removed by LeaveRunning in RunExchange's finally block.
			lock (_Running)
				_Running[RunKey] = this;
			try
			{
				// The stream stays open with FileShare.None for the whole run, so probes and runs
				// from other processes fail.
				_RunLock = new FileStream(LockFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
			}
			catch (IOException)
			{
				throw new ELocalExchangeRunning("Nelze spustit vice datovych vymen soucasne.");
			}
		}

		private void LeaveRunning()
		{
			lock (_Running)
				if (_Running.ContainsKey(RunKey) && _Running[RunKey] == this)
					_Running.Remove(RunKey);
			if (_RunLock != null)
			{
				// Disposing releases the file lock; the field is cleared so a repeated call does
				// nothing.
				_RunLock.Dispose();
				_RunLock = null;
			}
		}
		#endregion

		#region Server
		/// <summary>
		/// Klient webove sluzby vymeny prihlaseny uctem UserData.ServerUser (pri registerExchange ohlasi
		/// serveru bezici vymenu tohoto pocitace).
		/// </summary>
		private ExchangeLogin ServerLogin(bool registerExchange)
		{
			if (string.IsNullOrEmpty(ExchangeServiceUrl))
				throw new UserMessageException("Adresa obchodu (WWWAddress) neni v konfiguraci skladu " + _StoreRoom + " nastavena.");
			ExchangeLogin server = new ExchangeLogin(ExchangeServiceUrl);
			// NestID is optional; an empty value is sent as "0".
			string nest = _ConfigManager.SectionExists("Shop.Exchange.Config") ? _ConfigManager.ReadValue("Shop.Exchange.Config", "NestID") : string.Empty;
			if (!server.SimpleLogin(_UserData.ServerUser ?? string.Empty, _UserData.ServerPassword ?? string.Empty, string.IsNullOrEmpty(nest) ? "0" : nest))
				throw new UserMessageException("Server obchodu odmitl prihlaseni uzivatele " + _UserData.ServerUser + ".");
			if (registerExchange)
			{
				// The server is stored only after BeginExchange succeeds, so EndExchange is sent
				// only for a registered run.
				CheckResult(server.BeginExchange(Environment.MachineName, _ExchangeMethod.ToString()), "BeginExchange");
				_Server = server;
			}
			return server;
		}

		private static void CheckResult(RequestResult result, string call)
		{
			// A null result and a false Result both fail; the message shows the error type and
			// text when a result exists.
			if (result == null || !result.Result)
				throw new UserMessageException(string.Format("Server obchodu: {0} selhalo ({1}: {2}).", call, result == null ? "" : result.ErrorType, result == null ? "" : result.Error));
		}
		#endregion

		#region Beh metody
		/// <summary>
		/// Spusti metodu vymeny ve vlastnim vlakne; udalosti jdou do vlakna volajiciho, nakonec
		/// onExchangeCompleted s vysledkem.
		/// </summary>
		private void StartExchange(string method, string[] mainActions, Action body)
		{
			// Taken on the calling thread before the worker starts, which has no context of its
			// own.
			_CallerContext = SynchronizationContext.Current;
			// Cleared so a cancel request from an earlier run does not stop this one.
			_CancelAction = false;
			Thread thread = new Thread(() => RunExchange(method, mainActions, body));
			// A background thread does not keep the process alive.
			thread.IsBackground = true;
			thread.Name = "DataExchange." + method;
			thread.Start();
		}

		/// <summary>
		/// Beh metody: ohlaseni akci, telo, zachyceni chyb do vysledku a protokolu, ukonceni.
		/// </summary>
		private ResultData RunExchange(string method, string[] mainActions, Action body)
		{
			// Each run starts with a fresh result that stays OK unless an exception or item errors
			// change it.
			_Result = new ResultData();
			_Result.Result = EnumFinishState.OK;
			_UserData.RecordCounts.Clear();
			_Protocol = new ExchangeProtocolWriter(_UserData.ProtocolPath, method, _UserData.ExportType, _UserData.ExchangeMode.ToString(), ConnectionValue("WWWAddress"), ConnectionValue("FtpAddress"));
			_ActionIndex = -1;
			_ActionOpen = false;
			try
			{
				Debug("MainExchanger." + method + " start");
				// EnterRunning sits inside try, so a lock conflict becomes an Error result, and
				// the finally block still cleans up.
				EnterRunning();
				AnnounceActions(mainActions);
				body();
				// A cancel requested after the last CheckCancel is still reported as stopped by
				// the user.
				if (_CancelAction)
					throw new OperationCanceledException();
			}
			catch (Exception e)
			{
				// Unwraps a TargetInvocationException so the real cause decides the state and is
				// recorded.
				Exception error = e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				if (error is OperationCanceledException)
				{
					_Result.Result = EnumFinishState.StoppedByUser;
					_Protocol.Cancelled();
				}
				else
				{
					// A WebException becomes ErrorInNetwork; any other exception becomes Error.
					_Result.Result = error is System.Net.WebException ? EnumFinishState.ErrorInNetwork : EnumFinishState.Error;
					_Result.Error = error;
					_Protocol.Exception(CurrentActionName, error);
				}
				// Closes an action interrupted by the exception, so listeners receive its finish
				// with the failure state.
				if (_ActionOpen)
					FinishMainAction(_Result.Result);
			}
			finally
			{
				if (_Server != null)
				{
					// Failure to end the server registration is only logged, so it cannot replace
					// the run's result.
					try { _Server.EndExchange(Environment.MachineName); }
					catch (Exception e) { Debug("EndExchange: " + e.Message); }
					_Server = null;
				}
				// Runs even after a failure, releasing the process entry and the file lock.
				LeaveRunning();
				try { _Protocol.Save(); }
				catch (Exception e) { Debug("Protokol nelze ulozit: " + e.Message); }
			}
			// Item errors recorded by ItemError without stopping the run turn OK into
			// FinishedWithWarnings; failure states are kept.
			if (_Result.Result == EnumFinishState.OK && _Result.Errors.Count > 0)
				_Result.Result = EnumFinishState.FinishedWithWarnings;
			Debug("MainExchanger." + method + " end: " + _Result.Result);
			// Copied to a local variable so the lambda captures this run's result.
			ResultData result = _Result;
			if (onExchangeCompleted != null)
				Raise(() => onExchangeCompleted(result));
			ReportProgress(100, result);
			return result;
		}

		private string CurrentActionName
		{
			// Empty when no main action has begun yet or the index is outside the list.
			get { return _Actions != null && _ActionIndex >= 0 && _ActionIndex < _Actions.Count ? _Actions[_ActionIndex].Name : string.Empty; }
		}

		private void AnnounceActions(string[] mainActions)
		{
			Guid[] guids = null;
			if (OnBeforeAction != null)
				Raise(() => OnBeforeAction(mainActions, out guids));
			// GUIDs supplied by the handler are used only when their count matches; with 3 actions
			// and 2 GUIDs, three new ones are generated.
			if (guids == null || guids.Length != mainActions.Length)
			{
				guids = new Guid[mainActions.Length];
				for (int i = 0; i < guids.Length; i++)
					guids[i] = Guid.NewGuid();
			}
			_ActionGuids = guids;
			_Actions = new ActionInfoList();
			for (int i = 0; i < mainActions.Length; i++)
			{
				// Main actions have an empty parent GUID and begin with an empty subaction list.
				ActionInfo action = new ActionInfo(guids[i], Guid.Empty, mainActions[i]);
				action.Subactions = new ActionInfoList();
				_Actions.Add(action);
			}
			ActionsCreatedEventArgs args = new ActionsCreatedEventArgs(_Actions);
			if (OnActionsCreated != null)
				Raise(() => OnActionsCreated(this, args));
		}

		/// <summary>
		/// Zacne dalsi hlavni akci (v poradi ohlaseni) s maxSteps podakcemi; tables jsou ObjectTable nebo
		/// ImportObjectTable jejich radku.
		/// </summary>
		private Guid BeginMainAction(int maxSteps, object tables)
		{
			// Checks for cancellation before advancing, so a cancelled run never opens another
			// action.
			CheckCancel();
			_ActionIndex++;
			_ActionOpen = true;
			ActionInfo action = _Actions[_ActionIndex];
			action.MaxValue = maxSteps;
			_Protocol.BeginAction(action.Name);
			// Listeners get at least 1 step, so maxSteps 0 is sent as 1 while the action keeps 0.
			InitActionArgs args = new InitActionArgs() { GuidAction = action.GUID, MaxValue = Math.Max(maxSteps, 1), UserData = tables };
			if (OnInitAction != null)
				Raise(() => OnInitAction(args));
			else
				args.InitFinishedSignal.Set();
			// Waits at most 30 seconds for the listener's initialization, then continues whether
			// or not it signalled.
			args.InitFinishedSignal.WaitOne(30000, false);
			ReportProgress(0, args);
			return action.GUID;
		}

		private void FinishMainAction(EnumFinishState state)
		{
			ActionInfo action = _Actions[_ActionIndex];
			_Protocol.EndAction(ProtocolResult(state));
			// The error text comes from the run's Error, which only RunExchange's catch sets, so a
			// normal finish sends an empty message.
			FinishActionArgs args = new FinishActionArgs(action.GUID, state, _Result.Error == null ? string.Empty : _Result.Error.Message);
			if (OnFinishAction != null)
				Raise(() => OnFinishAction(args));
			ReportProgress(100, args);
			_ActionOpen = false;
		}

		/// <summary>
		/// Ukonci bezici hlavni akci: stav podle chyb zaznamu, ktere v ni vznikly.
		/// </summary>
		private void EndMainAction(int errorsBefore)
		{
			// Compares the current error count with the one taken when the action began: 4 before
			// and 6 now gives MULTIPLE_ERROR.
			FinishMainAction(_Result.Errors.Count > errorsBefore ? EnumFinishState.MULTIPLE_ERROR : EnumFinishState.OK);
		}

		private static string ProtocolResult(EnumFinishState state)
		{
			switch (state)
			{
				case EnumFinishState.OK: return "SUCCESS";
				case EnumFinishState.MULTIPLE_ERROR: return "WITHERRORS";
				case EnumFinishState.StoppedByUser: return "ABORT";
				// Every other state, including Error and ErrorInNetwork, is written as FAILED.
				default: return "FAILED";
			}
		}

		/// <summary>
		/// Zacne podakci hlavni akce parent (guid z ObjectTable, jinak novy).
		/// </summary>
		private Guid BeginSubAction(Guid parent, Guid guid, EnumAction action, string label, long maxValue, bool isFileSize, LoggingActionCategory category)
		{
			CheckCancel();
			// An empty GUID means the caller has none, so a new one is generated.
			NextActionArgs args = new NextActionArgs() { Guid = guid == Guid.Empty ? Guid.NewGuid() : guid, ParentGuid = parent, Action = action.ToString(), MaxActionValue = maxValue, IsFileSize = isFileSize, ActionCategory = category };
			if (OnNextAction != null)
				Raise(() => OnNextAction(args));
			ActionInfo main = _Actions.FindGuid(parent);
			// The subaction is recorded only once under a known parent, so beginning it again with
			// the same GUID adds no duplicate.
			if (main != null && main.Subactions.FindGuid(args.Guid) == null)
				main.Subactions.Add(new ActionInfo(args.Guid, parent, action.ToString()) { Label = label, MaxValue = maxValue });
			ReportProgress(0, args);
			return args.Guid;
		}

		private void SubActionProgress(Guid guid, long position, long? fullCount, object details)
		{
			ProgressActionArgs args = new ProgressActionArgs() { Guid = guid, Position = position, FullCount = fullCount, Details = details };
			if (OnProgressAction != null)
				Raise(() => OnProgressAction(args));
			ReportProgress(0, args);
		}

		private void Preloading(Guid guid, long position, long maxCount, string description)
		{
			ProgressPreloadingActionArgs args = new ProgressPreloadingActionArgs() { Guid = guid, Position = position, MaxCount = maxCount, Description = description };
			if (OnProgressPreloadAction != null)
				Raise(() => OnProgressPreloadAction(args));
			ReportProgress(0, args);
		}

		private void EndSubAction(Guid parent, Guid guid, EnumFinishState state)
		{
			FinishSubActionArgs args = new FinishSubActionArgs() { Guid = guid, ParentGuid = parent, State = state };
			if (OnFinishSubAction != null)
				Raise(() => OnFinishSubAction(args));
			ReportProgress(0, args);
		}

		/// <summary>
		/// Jednoducha podakce: ohlaseni, prace, ukonceni se stavem podle vysledku prace.
		/// </summary>
		private void SubAction(Guid parent, EnumAction action, string label, Action work)
		{
			Guid guid = BeginSubAction(parent, Guid.Empty, action, label, 1, false, LoggingActionCategory.None);
			// If the work throws, no finish event is raised and the exception ends the run in
			// RunExchange.
			work();
			SubActionProgress(guid, 1, null, null);
			// A simple subaction has no record counts, so every count is passed as -1.
			_Protocol.SubAction(action.ToString(), "SUCCESS", -1, -1, -1, -1, -1);
			EndSubAction(parent, guid, EnumFinishState.OK);
		}

		private void CheckCancel()
		{
			if (_CancelAction)
				throw new OperationCanceledException();
		}

		/// <summary>
		/// Chyba zaznamu: do vysledku a protokolu, vymena pokracuje.
		/// </summary>
		private void ItemError(string objectName, string identity, Exception error)
		{
			// The error is recorded and the exchange continues; the identity goes to MissingUIDs
			// only when it is not empty.
			_Result.Errors.Add(error);
			if (!string.IsNullOrEmpty(identity))
				_Result.MissingUIDs.Add(identity);
			_Protocol.ErrorItem(objectName, identity, error);
		}
		#endregion
	}
}
