/*
 * Routes log messages and timed actions either to a SQL logging database through stored procedures
 * or, in designer mode, to an in-memory queue that is flushed to daily text files. Each public
 * write first fills in missing shop and user IDs, then checks priority thresholds. A lower number
 * means more important, and a request passes when its priority is at or below the threshold.
 * Actions come in pairs: StartAction stores a tracking entry under a new GUID, and FinishAction
 * must be called with that GUID to get the duration and emit the record. A static LogLimiter
 * shared by all instances throttles database message writes, and optional WMI events are fired
 * alongside.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using Microsoft.ApplicationBlocks.Data;
using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.Misc.Logging
{
	/// <summary>
	/// The public write paths lock on the instance itself, so outside code that locks the same
	/// object will contend with logging.
	/// </summary>
	public class LogObject
	{
		/// <summary>
		/// Database mode: no queue is created and useInDesigner stays false, so every write goes
		/// through SendMessageToService.
		/// </summary>
		public LogObject()
		{
			hashTable = new Hashtable();
		}

		/// <summary>
		/// With useInDesigner false this behaves like the parameterless constructor and
		/// logDirectoryName is ignored. With true, logDirectoryName is the directory for daily
		/// files, WMI is forced off, and old files are swept at once; a missing directory makes
		/// Directory.GetFiles throw out of the constructor.
		/// </summary>
		public LogObject(bool useInDesigner, string logDirectoryName)
		{
			hashTable = new Hashtable();
			if (useInDesigner)
			{
				queue = new Queue();
				logFileName = logDirectoryName;
				this.useInDesigner = true;
				this.wmiEventsEnabled = false;
				DeleteOldLogFiles();
			}
		}

		/// <summary>
		/// The field starts false, so StartCodeAction and FinishCodeAction do nothing until this
		/// setter is called with any value.
		/// </summary>
		public bool EnableCodeLogging
		{
			get
			{
				return enableCodeLogging;
			}
			set
			{
				//Don't use it, active allways enabled for logging!
				enableCodeLogging = true;
			}
		}
		/// <summary>
		/// Read on every database write, so a change takes effect from the next call.
		/// </summary>
		public String ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		/// <summary>
		/// Clamped to the range 1..MAX_LOG_AGE (10): setting 0 stores 1 and setting 15 stores 10.
		/// Messages and non-SQL actions pass when their priority is at or below this value.
		/// </summary>
		public int MinimalMessagePriority
		{
			get { return minimalMessagePriority; }
			set
			{
				if (value < 1) minimalMessagePriority = 1;
				else
				{
					if (value > MAX_LOG_AGE) minimalMessagePriority = MAX_LOG_AGE;
					else minimalMessagePriority = value;
				}
			}
		}

		public int ShopID
		{
			get { return shopID; }
			set { shopID = value; }
		}

		public int UserID
		{
			get { return userID; }
			set { userID = value; }
		}

		/// <summary>
		/// Same clamp. It replaces MinimalMessagePriority for SQLActionLogRequest actions in
		/// StartAction and FinishAction, and for CanLogActions when sql is true.
		/// </summary>
		public int MinimalSQLMessagePriority
		{
			get { return minimalSQLMessagePriority; }
			set
			{
				if (value < 1) minimalSQLMessagePriority = 1;
				else
				{
					if (value > MAX_LOG_AGE) minimalSQLMessagePriority = MAX_LOG_AGE;
					else minimalSQLMessagePriority = value;
				}
			}
		}

		/// <summary>
		/// Same clamp. WMI events fire for priorities at or below this value, regardless of whether
		/// the database or file write happens.
		/// </summary>
		public int MinimalWMIMessagePriority
		{
			get { return minimalWMIMessagePriority; }
			set
			{
				if (value < 1) minimalWMIMessagePriority = 1;
				else
				{
					if (value > MAX_LOG_AGE) minimalWMIMessagePriority = MAX_LOG_AGE;
					else minimalWMIMessagePriority = value;
				}
			}
		}

		/// <summary>
		/// In designer mode the setter stores false, so WMI cannot be switched on there.
		/// </summary>
		public bool WMIEventsEnabled
		{
			get { return wmiEventsEnabled; }
			set
			{
				if (useInDesigner) wmiEventsEnabled = false;
				else wmiEventsEnabled = value;
			}
		}

		/// <summary>
		/// Zapise message do logu.
		/// </summary>
		/// <param name="messageLogRequest"></param>
		/// <returns></returns>
		public bool WriteMessage(IMessageLogRequest messageLogRequest)
		{
			lock (this)
			{

				// A zero ID counts as unset. The caller's request object is changed to carry this
				// instance's defaults before it is fired or stored.
				if (messageLogRequest.ShopID == 0) messageLogRequest.ShopID = shopID;
				if (messageLogRequest.UserID == 0) messageLogRequest.UserID = userID;

				// WMI fires before the storage filter runs. With a WMI threshold of 5 and a
				// message threshold of 3, a priority 4 message raises an event and then returns
				// true at the next check without being stored.
				if (wmiEventsEnabled && (!(messageLogRequest.Priority > minimalWMIMessagePriority))) FireWMIMessageLogRequest(messageLogRequest);
				// A filtered-out message reports success; false comes only from a failed write.
				if (messageLogRequest.Priority > minimalMessagePriority) return true;

				return PutMessageToLogFile(messageLogRequest);
			}
		}

		/// <summary>
		/// Zapise message do logu asinchronnì.
		/// Await je nutno volat ve zvláštním tasku, ne v hlavním threadu, jinak tam vznikají deadlocky.
		/// </summary>
		/// <param name="messageLogRequest"></param>
		/// <returns></returns>
		public async System.Threading.Tasks.Task<bool> WriteMessageAsync(IMessageLogRequest messageLogRequest)
		{
			bool canSend = false;
			// Filtering happens under the lock, but the write runs after the lock is released,
			// because await cannot appear inside a lock statement.
			lock (this)
			{

				if (messageLogRequest.ShopID == 0) messageLogRequest.ShopID = shopID;
				if (messageLogRequest.UserID == 0) messageLogRequest.UserID = userID;

				if (wmiEventsEnabled && (!(messageLogRequest.Priority > minimalWMIMessagePriority))) FireWMIMessageLogRequest(messageLogRequest);
				if (messageLogRequest.Priority > minimalMessagePriority) return true;

				canSend = true;
			}
			if (canSend)
				return await PutMessageToLogFileAsync(messageLogRequest);
			else
				return true;
		}

		/// <summary>
		/// Lets callers skip building an expensive request. It ignores WMI, so it can return false
		/// in a case where StartAction would still track the action for a WMI event.
		/// </summary>
		public bool CanLogActions(int Priority, bool sql)
		{
			bool ret;
			if (sql) ret = (Priority <= minimalSQLMessagePriority); else ret = (Priority <= minimalMessagePriority);
			return ret;
		}

		/// <summary>
		/// Zapise signalizaci pocatku akce do logu.
		/// </summary>
		/// <param name="actionLogRequest"></param>
		/// <returns></returns>
		public Guid StartAction(IActionLogRequest actionLogRequest)
		{
			lock (this)
			{
				bool canWrite;
				if (actionLogRequest is SQLActionLogRequest) canWrite = (actionLogRequest.Priority <= minimalSQLMessagePriority); else canWrite = (actionLogRequest.Priority <= minimalMessagePriority);

				bool canFire = (wmiEventsEnabled && !(actionLogRequest.Priority > minimalWMIMessagePriority));

				// When neither output wants the action, nothing is tracked and the per-instance
				// sentinel GUID is returned; FinishAction recognises it and returns true.
				if (!canWrite && !canFire) return this.messageWithoutMinimalPriorityID;

				if (actionLogRequest.ShopID == 0) actionLogRequest.ShopID = shopID;
				if (actionLogRequest.UserID == 0) actionLogRequest.UserID = userID;

				ActionIdentifier id = new ActionIdentifier(Guid.NewGuid(), actionLogRequest);
				actionLogRequest.ActionID = id.ID;
				actionLogRequest.ActionType = ActionType.ActionStart;
				// The entry stays here until FinishAction removes it, so an action that is never
				// finished stays for the life of the instance.
				hashTable.Add(id.ID.ToString(), id);
				// In database mode PutActionToLogFile drops start records, so only the designer
				// queue receives them.
				if (canWrite) PutActionToLogFile(actionLogRequest);
				if (canFire) FireWMIActionLogRequest(actionLogRequest);

				return id.ID;
			}
		}

		/// <summary>
		/// Zapise signalizaci konce akce do logu.
		/// </summary>
		/// <param name="actionID"></param>
		/// <param name="res"></param>
		/// <returns></returns>
		public bool FinishAction(Guid actionID, object res)
		{
			lock (this)
			{
				if (actionID == this.messageWithoutMinimalPriorityID) return true;
				// An unknown or already-finished ID returns false and logs nothing.
				ActionIdentifier id = hashTable[actionID.ToString()] as ActionIdentifier;
				if (id == null) return false;
				// The duration is read from the identifier's stopwatch before that stopwatch is
				// disposed.
				id.LogRequest.Duration = id.ResetStopWatch();
				id.DisposeStopWatch();
				id.LogRequest.Result = res;
				hashTable.Remove(actionID.ToString());
				id.LogRequest.ActionType = ActionType.ActionFinish;

				bool ok = false;
				bool canWrite = false;

				// A later storage write overwrites this result, so the return value reflects the
				// last output attempted.
				if (wmiEventsEnabled && !(id.LogRequest.Priority > minimalWMIMessagePriority)) ok = FireWMIActionLogRequest(id.LogRequest);

				if (id.LogRequest is SQLActionLogRequest) canWrite = (id.LogRequest.Priority <= minimalSQLMessagePriority); else canWrite = (id.LogRequest.Priority <= minimalMessagePriority);

				// A Duration above 100 forces the write past the priority filter. This is reached
				// only when StartAction tracked the action for WMI; for example, priority 8
				// against a storage threshold of 5, a WMI threshold of 10 and a Duration of 250 is
				// still written.
				if (canWrite || id.LogRequest.Duration > 100) ok = PutActionToLogFile(id.LogRequest);

				return ok;
			}
		}
		/// <summary>
		/// Finishes the action with a null result.
		/// </summary>
		public bool FinishAction(Guid actionID)
		{
			return FinishAction(actionID, null);
		}

		#region Methods used only in Desing-time mode

		public bool FlushQueue()
		{
			// Outside designer mode nothing is queued. The Put methods call this while already
			// holding lock(this); Monitor locks are reentrant, so the inner lock does not block.
			if (!useInDesigner)
				return true;

			lock (this)
			{
				if ((queue != null) && (queue.Count > 0))
				{
					StreamWriter fs = null;
					try
					{
						// Appends to one file per day, named yyyyMMdd.logfile, inside the designer
						// log directory.
						string logFile = Path.Combine(logFileName, DateTime.Now.ToString("yyyyMMdd") + LOG_FILE_EXTENSION);
						fs = new StreamWriter(logFile, true);
						while (queue.Count > 0)
							fs.Write((string)queue.Dequeue() + "\r\n");
						fs.Flush();
					}
					catch (UnauthorizedAccessException)
					{
						// When the directory is not writable, the remaining entries go to the
						// per-user fallback location instead.
						SaveQueue(queue);
					}
					catch (Exception ex)
					{
						// After any other failure, entries not yet dequeued stay in the queue for
						// the next flush.
						Console.WriteLine(ex.Message);
					}
					finally
					{
						if (fs != null)
							fs.Close();
					}
				}
			}
			// Reports true even when writing failed.
			return true;
		}

		/// <summary>
		/// Uklada neulozene zpravy do souboru v adresari UserSettings
		/// </summary>
		/// <param name="queue">Queue, ktery se ma ulozit</param>
		private void SaveQueue(Queue queue)
		{
			StreamWriter fs = null;
			try
			{
				// Uses the WinForms per-user application data path, with a Logs folder created
				// under it when missing.
				string logDirectory = Path.Combine(System.Windows.Forms.Application.LocalUserAppDataPath, "Logs");
				if (!Directory.Exists(logDirectory))
				{
					Directory.CreateDirectory(logDirectory);
				}
				string logFile = Path.Combine(logDirectory, DateTime.Now.ToString("yyyyMMdd") + LOG_FILE_EXTENSION);
				fs = new StreamWriter(logFile, true);
				while (queue.Count > 0)
					fs.Write((string)queue.Dequeue() + "\r\n");
				fs.Flush();
			}
			catch (Exception)
			{
			}
			finally
			{
				if (fs != null)
					fs.Close();
			}
		}
		#endregion

		#region Deep code logging

		public string StartCodeAction(int accountID, params object[] parameters)
		{
			// Returns the sentinel as a string; FinishCodeAction also returns early in this state,
			// so the sentinel is never looked up.
			if (!enableCodeLogging)
				return this.messageWithoutMinimalPriorityID.ToString();

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
			// Frame 1 is the method that called StartCodeAction. A line number of 0 means it is
			// unknown, and then only the qualified method name is written.
			System.Diagnostics.StackFrame frame = stackTrace.GetFrame(1);
			System.Reflection.MethodBase method = frame.GetMethod();
			int line = frame.GetFileLineNumber();
			string file = frame.GetFileName();
			System.Reflection.ParameterInfo[] paramsInfo = method.GetParameters();

			sb.AppendFormat(line == 0 ? "{2}" : "{0} - line {1}, {2}", file, line, method.DeclaringType.FullName + "." + method.Name);
			if (paramsInfo.Length == 0)
			{
				sb.Append("()\n");
			}
			else
			{
				sb.Append("(");
				for (int i = 0, cnt = paramsInfo.Length; i < cnt; i++)
				{
					Type t = paramsInfo[i].ParameterType;
					// Values are matched to the declared parameters by position, and missing or
					// null ones print as "?". Example: Shop.Cart.Add(int qty, string sku) passing
					// (3, null) produces Shop.Cart.Add((System.Int32)qty="3",
					// (System.String)sku="?").
					sb.AppendFormat("({0}){1}=\"{2}\"", t.ToString(), paramsInfo[i].Name, (i > parameters.Length - 1 || parameters[i] == null) ? "?" : parameters[i].ToString());
					if (i < cnt - 1)
						sb.Append(", ");
				}
				sb.Append(")\n");
			}
			// The returned GUID string is what FinishCodeAction expects; filtering and tracking
			// follow StartAction.
			return this.StartAction(new ActionLogRequest(LogFileIdentifier.DeepCodeScan, 0, accountID, sb.ToString(), String.Empty, LogRequestType.Information)).ToString();
		}

		public void FinishCodeAction(string actionID, object result)
		{
			if (!enableCodeLogging)
				return;

			// new Guid throws FormatException for a string that is not a GUID, and nothing here
			// catches it.
			this.FinishAction(new Guid(actionID), result);
		}

		#endregion

		#region Private methods

		private void DeleteOldLogFiles()
		{
			// Age is measured from creation time. Failures on single files are ignored so that one
			// locked file does not stop the sweep.
			String[] files = Directory.GetFiles(logFileName, "*" + LOG_FILE_EXTENSION);
			foreach (String file in files)
			{
				try
				{
					FileInfo fileInfo = new FileInfo(file);
					if (fileInfo.CreationTime.AddDays(MAX_LOG_AGE) < DateTime.Now)
						File.Delete(file);
				}
				catch (Exception)
				{ }
			}
		}

		private bool FireWMIMessageLogRequest(IMessageLogRequest messageLogRequest)
		{

			try
			{
				if (wmiEventsEnabled)
				{
					WMIMessageLogRequest wmiMLR = new WMIMessageLogRequest();
					wmiMLR.Description = messageLogRequest.Description;
					wmiMLR.LogFileID = (int)messageLogRequest.LogFileID;
					wmiMLR.Message = messageLogRequest.Message;
					// This cast requires the concrete MessageLogRequest type; any other
					// implementation throws, and the catch turns that into false.
					wmiMLR.MessageID = ((MessageLogRequest)messageLogRequest).MessageID.ToString();
					wmiMLR.Priority = messageLogRequest.Priority;
					wmiMLR.RequestType = (int)messageLogRequest.RequestType;
					wmiMLR.ShopID = messageLogRequest.ShopID;
					// Timestamps are sent as ticks.
					wmiMLR.TimeStamp = messageLogRequest.TimeStamp.Ticks;
					wmiMLR.UserID = messageLogRequest.UserID;
					wmiMLR.Fire();
				}
				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
				return false;
			}
		}

		private bool FireWMIActionLogRequest(IActionLogRequest actionLogRequest)
		{
			try
			{
				if (wmiEventsEnabled)
				{
					// SQL actions use a separate event type that carries server, database and
					// query; their Description is sent as the SQL parameters.
					if (actionLogRequest is SQLActionLogRequest)
					{
						WMISQLActionLogRequest wmiSQLALR = new WMISQLActionLogRequest();
						// The action type becomes a bool: true for finish, false for start.
						wmiSQLALR.ActionType = (actionLogRequest.ActionType == ActionType.ActionFinish);
						wmiSQLALR.Duration = actionLogRequest.Duration;
						wmiSQLALR.LogFileID = (int)actionLogRequest.LogFileID;
						wmiSQLALR.Message = actionLogRequest.Message;
						wmiSQLALR.ActionID = actionLogRequest.ActionID.ToString();
						wmiSQLALR.Priority = actionLogRequest.Priority;
						wmiSQLALR.RequestType = (int)actionLogRequest.RequestType;
						wmiSQLALR.ShopID = actionLogRequest.ShopID;
						wmiSQLALR.SqlDatabaseName = ((SQLActionLogRequest)actionLogRequest).SqlDatabaseName;
						wmiSQLALR.SqlParameters = ((SQLActionLogRequest)actionLogRequest).Description;
						wmiSQLALR.SqlQuery = ((SQLActionLogRequest)actionLogRequest).SQLQuery;
						wmiSQLALR.SqlServerName = ((SQLActionLogRequest)actionLogRequest).SqlServerName;
						wmiSQLALR.TimeStamp = actionLogRequest.TimeStamp.Ticks;
						wmiSQLALR.UserID = actionLogRequest.UserID;
						wmiSQLALR.Fire();
					}
					else
					{
						WMIActionLogRequest wmiALR = new WMIActionLogRequest();
						wmiALR.ActionID = actionLogRequest.ActionID.ToString();
						wmiALR.ActionType = (actionLogRequest.ActionType == ActionType.ActionFinish);
						wmiALR.Description = actionLogRequest.Description;
						wmiALR.Duration = actionLogRequest.Duration;
						wmiALR.LogFileID = (int)actionLogRequest.LogFileID;
						wmiALR.Message = actionLogRequest.Message;
						wmiALR.Priority = actionLogRequest.Priority;
						wmiALR.RequestType = (int)actionLogRequest.RequestType;
						wmiALR.ShopID = actionLogRequest.ShopID;
						wmiALR.TimeStamp = actionLogRequest.TimeStamp.Ticks;
						wmiALR.UserID = actionLogRequest.UserID;
						wmiALR.Fire();
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
				return false;
			}
		}

		private bool PutActionToLogFile(IActionLogRequest actionLogRequest)
		{
			if (!useInDesigner)
			{
				// In database mode start records are dropped; only finish records, which carry
				// duration and result, reach the database.
				if (actionLogRequest.ActionType == ActionType.ActionFinish) return SendMessageToService(actionLogRequest); else return true;
			}
			else
			{
				// Queued line format: numeric log file ID, a tab, the priority, a tab, then the
				// request's own ToString.
				queue.Enqueue(((int)actionLogRequest.LogFileID).ToString() + "\t" + actionLogRequest.Priority.ToString() + "\t" + actionLogRequest.ToString());
				// A flush is triggered once the queue reaches 100 entries.
				if (queue.Count >= MAX_ITEMS_IN_QUEUE) FlushQueue();
				return true;
			}
		}
		private bool PutMessageToLogFile(IMessageLogRequest messageLogRequest)
		{
			if (!useInDesigner)
			{
				return SendMessageToService(messageLogRequest);
			}
			else
			{
				queue.Enqueue(((int)messageLogRequest.LogFileID).ToString() + "\t" + messageLogRequest.Priority.ToString() + "\t" + messageLogRequest.ToString());
				if (queue.Count >= MAX_ITEMS_IN_QUEUE) FlushQueue();
				return true;
			}
		}
		private async System.Threading.Tasks.Task<bool> PutMessageToLogFileAsync(IMessageLogRequest messageLogRequest)
		{
			if (!useInDesigner)
			{
				return await SendMessageToServiceAsync(messageLogRequest);
			}
			else
			{
				// Locks again because WriteMessageAsync released its own lock before awaiting.
				lock (this)
				{
					queue.Enqueue(((int)messageLogRequest.LogFileID).ToString() + "\t" + messageLogRequest.Priority.ToString() + "\t" + messageLogRequest.ToString());
					if (queue.Count >= MAX_ITEMS_IN_QUEUE) FlushQueue();
				}
				return true;
			}
		}

		private bool SendMessageToService(IMessageLogRequest message)
		{
			try
			{
				if (message != null)
				{
					// Only message writes go through the shared limiter; action records are never
					// throttled.
					if (_LogLimiter.CanWrite(message.Message))
					{
						if (_LogLimiter.IsLimited)
						{
							// While limited, stored messages are tagged and descriptions are cut
							// to 1000 characters, so a 2500-character description keeps its first
							// 1000.
							message.Message = "[LIMITED] " + message.Message;
							if (!String.IsNullOrEmpty(message.Description) && message.Description.Length > 1000)
								message.Description = message.Description.Substring(0, 1000);
						}

						// The Application Blocks helper binds these values to the procedure's
						// parameters by position, so their order must match LOG_InsertMessage.
						SqlHelper.ExecuteNonQuery(connectionString, "LOG_InsertMessage",
							new object[] {
							Guid.NewGuid(),
							(int)message.LogFileID,
							message.ShopID,
							message.UserID,
							message.Priority,
							message.TimeStamp,
							(int)message.RequestType,
							message.Message,
							message.Description
						});
					}
				}
				// A message rejected by the limiter still reports success.
				return true;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("id: ERROR : " + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Propoji se service pro zaznam message asinchronnì
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		private async System.Threading.Tasks.Task<bool> SendMessageToServiceAsync(IMessageLogRequest message)
		{
			try
			{
				if (message != null)
				{
					// Same limiter gate and truncation as the synchronous version; only the
					// database call is awaited.
					if (_LogLimiter.CanWrite(message.Message))
					{
						if (_LogLimiter.IsLimited)
						{
							message.Message = "[LIMITED] " + message.Message;
							if (!String.IsNullOrEmpty(message.Description) && message.Description.Length > 1000)
								message.Description = message.Description.Substring(0, 1000);
						}

						await SqlHelper.ExecuteNonQueryAsync(connectionString, "LOG_InsertMessage",
							new object[] {
							Guid.NewGuid(),
							(int)message.LogFileID,
							message.ShopID,
							message.UserID,
							message.Priority,
							message.TimeStamp,
							(int)message.RequestType,
							message.Message,
							message.Description
										});
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("id: ERROR : " + ex.ToString());
				return false;
			}
		}


		private bool SendMessageToService(IActionLogRequest action)
		{
			try
			{
				// Runs only for finish records. For SQL actions the query text is appended to the
				// description on a new line before storing.
				if (action.ActionType == ActionType.ActionFinish)
				{
					String description = action.Description;
					if (action is SQLActionLogRequest) description += "\n" + (action as SQLActionLogRequest).SQLQuery;

					SqlHelper.ExecuteNonQuery(connectionString, "LOG_InsertAction",
						new object[] {
						action.ActionID,
						(int)action.LogFileID,
						action.ShopID,
						action.UserID,
						action.Priority,
						action.TimeStamp,
						action.Duration,
						(int)action.RequestType,
						action.Message,
						description
					});

				}
				return true;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("id: ERROR : " + ex.ToString());
				return false;
			}
		}
		#endregion

		#region private Classes
		/// <summary>
		/// Omezuje nadmerny zapis do DB
		/// </summary>
		private class LogLimiter
		{
			#region constructor

			/// <summary>
			/// Sliding-window throttle: a window of intervalsCount × secondsPerInterval seconds is
			/// split into bands, each with its own counter. The (15, 60) used below gives 15 bands
			/// of 60 s, a 900 s window and a limit of 10 × 15 × 60 = 9000 writes.
			/// </summary>
			public LogLimiter(int intervalsCount, int secondsPerInterval)
			{
				_IntervalsCount = intervalsCount;
				_SecondsPerInterval = secondsPerInterval;
				_TotalSeconds = _IntervalsCount * _SecondsPerInterval;
				_MaxWritesLimit = LIMIT_PER_SECOND * intervalsCount * secondsPerInterval;

				// The counters must exist before CanWrite runs; InitCounters is also reused later
				// to reset them.
				InitCounters();
			}


			#endregion

			#region publicProps

			public bool IsLimited
			{
				get
				{
					return this._isLimited.Bool;
				}
			}

			#endregion

			#region publicMethods

			/// <summary>
			/// Below the limit every message passes and the seen-message set is cleared. Above it,
			/// a message passes only if it differs from the previous call's message and is new
			/// among at most 1000 distinct texts, or if more than 5 s have passed since the last
			/// allowed write.
			/// </summary>
			public bool CanWrite(string message)
			{
				try
				{
					// Stale bands are cleared before summing so that old writes do not count.
					EraseAbandonedBands();

					bool canWrite = true;

					int sum = this.GetSum();

					if (sum > _MaxWritesLimit)
					{
						canWrite = false;
						_isLimited.Bool = true;

						if (message != this.LastMessage)
						{
							if (this.CountOfMessages < _limitMessages)
							{
								// IsUsedMessage also records the text, so each distinct text gets
								// through once per limited period.
								if (!this.IsUsedMessage(message))
									canWrite = true;
							}
						}

						if (!canWrite)
						{
							DateTime lastAllowed = _lastAllowedWriteTime.DateTime;
							if ((DateTime.Now - lastAllowed).TotalSeconds > LIMITED_WRITE_PER_SECONDS)
								canWrite = true;
						}
					}
					else
					{
						_isLimited.Bool = false;
						//Vycist vsechny hodnoty, podle kterych LogOvani limituje. A vycistit je
						if (_messagesInPeriod.Count > 0)
							_messagesInPeriod.Clear();
					}
					// Stored even when the message is rejected, so an immediate repeat of the same
					// text fails the comparison above.
					this.LastMessage = message;

					if (canWrite)
						IncrementWrite();

					_lastWriteTryTime.DateTime = DateTime.Now;

					return canWrite;
				}
				catch (Exception)
				{
					// Errors fail open and the message is allowed. For example, a null message
					// over the limit makes the dictionary lookup throw and is therefore allowed.
					return true;
				}
			}

			#endregion

			#region privateMethods


			/// <summary>
			/// Inicializuje pocitadla
			/// </summary>
			private void InitCounters()
			{
				// Replaces every counter and the seen-message set. _StartTime is left unchanged,
				// so band positions stay aligned to it.
				this._messagesInPeriod = new ConcurrentDictionary<string, bool>();
				_writes = new LockLong[this._IntervalsCount];
				for (int i = 0; i < _IntervalsCount; i++)
				{
					_writes[i] = new LockLong();
				}
			}

			private int CountOfMessages
			{
				get
				{
					return this._messagesInPeriod.Count;
				}
			}

			/// <summary>
			/// Returns false and adds the text the first time it is seen; later calls return true.
			/// </summary>
			private bool IsUsedMessage(string message)
			{
				ConcurrentDictionary<string, bool> dictionary = _messagesInPeriod;
				if (!dictionary.ContainsKey(message))
				{
					dictionary.TryAdd(message, true);
					return false;
				}
				else
					return true;
			}

			/// <summary>
			/// Inkrementuje pocitadlo
			/// </summary>
			private void IncrementWrite()
			{
				// Counts into the band for the current time and stamps the time used for the
				// 5-second allowance.
				_writes[CurrentIndex].Inc();
				_lastAllowedWriteTime.DateTime = DateTime.Now;
			}

			/// <summary>
			/// Vycisti casti pole, na ktere se dlouho nemysliu
			/// </summary>
			private void EraseAbandonedBands()
			{
				// Zeroes the bands the clock has moved past since the previous call, so a band
				// reused after wrapping starts from zero. With 15 bands, last 13 and current 1
				// clears 14, 0 and then 1; last 3 and current 6 clears 4, 5 and 6; equal indices
				// clear nothing.
				DateTime now = DateTime.Now;
				DateTime lastWrite = _lastWriteTryTime.DateTime;

				// After a gap longer than the whole window (900 s) every band is stale, so all
				// counters are recreated.
				if ((now - lastWrite).TotalSeconds > _TotalSeconds)
				{
					InitCounters();
					return;
				}

				int tryIndex = CurrentIndex;
				int lastIndex = LastIndex;

				if (tryIndex < lastIndex)
				{
					if (GetNextIndex(lastIndex) != tryIndex)
					{
						for (int i = (GetNextIndex(lastIndex)); i != tryIndex; i = GetNextIndex(i))
						{
							_writes[i].Int = 0;
						}
					}
					_writes[tryIndex].Int = 0;
				}
				else if (tryIndex > lastIndex)
				{
					for (int i = (lastIndex + 1); i <= tryIndex; i++)
					{
						_writes[i].Int = 0;
					}
				}
			}



			/// <summary>
			/// Vrati index posledniho pokusu o zapis datumove
			/// </summary>
			private int CurrentIndex
			{
				get
				{
					// Maps elapsed time since _StartTime to a band. For example, 1925 s with 60 s
					// bands is band 32, and 32 % 15 = 2.
					TimeSpan span = DateTime.Now - _StartTime;
					int totalSeconds = (int)span.TotalSeconds;
					int division = (totalSeconds / _SecondsPerInterval);
					int index = division % _IntervalsCount;
					return index;
				}
			}

			/// <summary>
			/// Vrati index datumove
			/// </summary>
			private int LastIndex
			{
				get
				{
					// Same mapping, applied to the time of the previous CanWrite call.
					DateTime lastTime = _lastWriteTryTime.DateTime;
					TimeSpan span = lastTime - _StartTime;
					int totalSeconds = (int)span.TotalSeconds;
					int division = (totalSeconds / _SecondsPerInterval);
					int index = division % _IntervalsCount;
					return index;
				}
			}

			private int GetNextIndex(int index)
			{
				int next = index + 1;
				if (next >= _IntervalsCount) next = 0;
				return next;
			}

			private int GetPrevIndex(int index)
			{
				int prev = index - 1;
				if (prev < 0) prev = _IntervalsCount - 1;
				return prev;
			}

			private int GetSum()
			{
				return GetSum(this._IntervalsCount);
			}

			/// <summary>
			/// Walks backwards from the current band over pocetIntervalu bands. With the full count
			/// every band is visited once, so the sum is the window total compared against
			/// _MaxWritesLimit.
			/// </summary>
			private int GetSum(int pocetIntervalu)
			{
				int index = CurrentIndex;
				int sum = 0;
				for (int i = 0; i < pocetIntervalu; i++)
				{
					LockLong lockLong = _writes[index];
					sum += lockLong.Int;
					index = this.GetPrevIndex(index);
				}
				return sum;
			}

			#endregion

			#region Fields

			LockLong[] _writes;

			private LockDateTime _lastWriteTryTime = new LockDateTime();
			private LockDateTime _lastAllowedWriteTime = new LockDateTime();

			/// <summary>
			/// The constructor replaces these defaults, except _limitMessages.
			/// </summary>
			private int _IntervalsCount = 10; //Na kolik casti se dzeli limitace
			private int _MaxWritesLimit = 40000; //Maximalni pocet zápisù do logu pro _IntervalCount*_SecondsPerInterval sekund
			/// <summary>
			/// Maximum number of distinct message texts let through while limited.
			/// </summary>
			int _limitMessages = 1000;
			private int _SecondsPerInterval = 60; //Po kolika sekundach se zapise do dalsi sekce limituju
			private int _TotalSeconds = 600;
			private const int LIMIT_PER_SECOND = 10;
			/// <summary>
			/// Once limited, the minimum gap in seconds between allowed writes for messages that
			/// fail the distinct-text test.
			/// </summary>
			private const int LIMITED_WRITE_PER_SECONDS = 5;

			private DateTime _StartTime = DateTime.Now; //Cas zacatku teto instance, kvuli prevraceni casu
			private ConcurrentDictionary<string, bool> _messagesInPeriod;

			private string _LastMessage = string.Empty;
			private object _locker = new object();
			/// <summary>
			/// Guarded by _locker because CanWrite runs on many threads through the shared static
			/// limiter.
			/// </summary>
			private string LastMessage
			{
				get
				{
					lock (_locker)
					{
						return _LastMessage;
					}
				}
				set
				{
					lock (_locker)
					{
						_LastMessage = value;
					}
				}
			} 
			private LockBool _isLimited = new LockBool(false);

			#endregion
		}
		#endregion

		#region Class variables
		private int shopID;
		private int userID;
		/// <summary>
		/// Static, so throttling applies across all LogObject instances in the process.
		/// </summary>
		private static LogLimiter _LogLimiter = new LogLimiter(15, 60);

		private const string COMMAND_GetServiceStatus = "$$GET_SERVICE_STATUS";
		private const string COMMAND_FlushQueue = "$$FLUSH_QUEUE";

		private String connectionString = "Data Source=sqlserver.example;Initial Catalog=iss_log;User ID=sa;Password=<password>;Connection Timeout=3";

		/// <summary>
		/// Holds the designer log directory, not a file name.
		/// </summary>
		private string logFileName;
		private Queue queue;
		private const int MAX_ITEMS_IN_QUEUE = 100;
		private const int MAX_LOG_SIZE = 1024 * 1024;
		private const string LOG_FILE_EXTENSION = ".logfile";
		/// <summary>
		/// Used both as the age in days for deleting log files and as the upper bound of the
		/// priority thresholds.
		/// </summary>
		private const int MAX_LOG_AGE = 10;

		/// <summary>
		/// Maps action GUID strings to in-flight ActionIdentifier entries between StartAction and
		/// FinishAction.
		/// </summary>
		private Hashtable hashTable = null;
		private int minimalMessagePriority = 5;
		private int minimalSQLMessagePriority = 5;
		private int minimalWMIMessagePriority = 5;
		private bool wmiEventsEnabled = false;
		/// <summary>
		/// Sentinel for untracked actions. It is new for each instance, so only the instance that
		/// produced it recognises it.
		/// </summary>
		private Guid messageWithoutMinimalPriorityID = Guid.NewGuid();
		private bool useInDesigner = false;
		private bool enableCodeLogging = false;
		#endregion
	}
}
