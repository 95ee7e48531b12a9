/*
 * Two checks each build an AppCheckResult from shop data. SubmitOrderChecker counts recent orders
 * with scalar SQL queries and reads recent SubmitOrder rows from the error log, then picks an
 * error, a warning or an info line. XmlFeedsChecker combines stored export dates, the
 * search-engine config change state, and the current and last status XML files under the robots
 * directory to decide the feed export status. Both checkers catch any exception, set CHECK_FAILED,
 * add the message and log it to the database, so RunCheck returns a result instead of throwing.
 * Neither checker keeps state between calls.
 */
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.SearchEngines;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// CHECK_FAILED is set only in the catch blocks, when the check itself threw; FAILED reports
	/// that the checked feature failed.
	/// </summary>
	public enum AppCheckStatus
	{
		UNKNOWN = 0,
		DISABLED = 1,
		OK = 2,
		WITHPROBLEMS = 3,
		FAILED = 4,
		CHECK_FAILED = 5,
	}

	/// <summary>
	/// Every outcome other than SUCCESS is negative, so any value above zero means success.
	/// </summary>
	public enum EnumSystemCheckRunResult
	{
		CHECKNOTFOUND = -200,
		CHECKDEACTIVATED = -100,
		SKIPPED = -10,
		ACTIONMISSING = -2,
		FAILED = -1,
		SUCCESS = 1,
	}

	interface IAppChecker
    {
		string CheckName { get; }

		AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options);

		Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options);
	}

	interface IOptionalAppChecker: IAppChecker
	{
		bool IsEnabled(ShopManager shopMan);
	}
}

namespace Quaretix.InShop.ShopManager.AppChecks
{
	class SubmitOrderChecker : IAppChecker
	{
		public string CheckName => "Submit Order";

		public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
		{
			AppCheckResult ret = new AppCheckResult();
			if (options == null)
				options = new AppCheckOptions();

			// Captured before the try block, so the reported duration covers all three queries and
			// the decision logic.
			bool includeDuration = options.IncludeDuration;
			var started = DateTime.Now;  //for debug purpose, manual time measure
			try
			{
                ret.CheckName = this.CheckName;

                // Counts orders over a rolling 24 hours, whereas readErrorsLog counts today's
                // errors by calendar date (DateTime.Today).
                string qr = "select count(*) from [Order] as O where datCreatedOn >= DateAdd(hour, -24, GetDate())";

                int nToday = Convert.ToInt32(shopMan.DBEngine.ExecuteScalar(CommandType.Text, qr));

                qr = "select count(*) from [Order] as O where datCreatedOn >= DateAdd(day, -7, GetDate())";
				
				int nLast7Days = Convert.ToInt32(shopMan.DBEngine.ExecuteScalar(CommandType.Text, qr));

				qr = "Select TOP 50 datDateTime, strAction, strError" +
						" from Log_Errors" +
						" where strAction='SubmitOrder' and datDateTime >= DateAdd(day, -7, GetDate())" +
						" order by intIDRow desc";

				int nErrorsToday;
				// At most five items come back, but nErrorsToday counts over every row read (up to
				// 50), so nErrorsToday can exceed errors.Count.
				var errors = readErrorsLog(shopMan, qr, out nErrorsToday);
				if (errors.Count > 0)
				{
					// Example: 3 logged errors, none today and 12 orders in 24 hours gives a
					// warning; the same errors with 0 orders gives an error.
					if (nErrorsToday > 0 || nToday == 0)
					{
						if (nErrorsToday > 0)
							ret.AddError("There are {0} errors in log, today!", nErrorsToday);
						else
							ret.AddError("There are {0} errors in log in last 7 days and no Order was created today!");
					}
					else
					{
						// errors.Count here is the number of kept items, so it is at most 5.
						ret.AddWarning("There are {0} errors in log in last 7 days, but {1} Orders was created, today", errors.Count, nToday);
                    }

					foreach (var item in errors)
					{
						ret.Messages.Add($"ERROR IN LOG: {item.Time:yyyy-MM-dd H:mm} - {trimError(item.Message)}");
                    }

                }
				else
				{
					// With no logged errors, any order in 7 days gives OK; none at all leaves the
					// status UNKNOWN rather than failed.
					if (nLast7Days > 0)
					{
						ret.Status = AppCheckStatus.OK;
						if (nToday > 0)
							ret.AddInfo("There is {0} Orders created today, no error in log within 7 days", nToday);
						else
							ret.AddInfo("There is {0} Orders created within last 7 days, no error in log within 7 days", nLast7Days);
					}
					else
					{
						ret.Status = AppCheckStatus.UNKNOWN;
						ret.AddInfo("There is not any Order created within last 7 days, but no error in log recorded");
					}
				}

                // Added only when the checks complete; the catch path reports no duration.
                if (includeDuration)
				{
					var d = DateTime.Now - started;
					ret.Messages.Add($"DURATION: full {d.FormatDuration()}");
				}
			}
			catch (Exception exc)
			{
				ret.Status = AppCheckStatus.CHECK_FAILED;
				ret.Messages.Add("CHECK FAILED: " + exc.Message);
				shopMan.LogToDB($"CHECK {this.CheckName} FAILED: " + exc.Message, exc.ToString());
			}

			return ret;
		}

		/// <summary>
		/// Cuts the message at the first "  v " or, failing that, "  at " (the stack trace start),
		/// but only when found past position 0, then caps it at 350 characters. Example: "Timeout
		/// expired  at X.Run()" becomes "Timeout expired".
		/// </summary>
		private static string trimError(string value)
		{
			var s = value;
			int pos = s.IndexOf("  v ");
			if (pos == -1)
				pos = s.IndexOf("  at ");    //first stack trace
			if (pos > 0)
				s = s.Substring(0, pos).Trim();
			if (s.Length > 350)
				s = s.Substring(0, 350);    //max length to fit HTML in our alarm to fit into one e-mail line
			return s;
		}


		class ErrorLogItem
		{
			public DateTime Time;
			public string Message;
		}

		/// <summary>
		/// Rows arrive newest first, so the five kept items are the most recent. Rows containing
		/// "+EDeliveryPointNotSelected" are neither counted nor kept.
		/// </summary>
		static List<ErrorLogItem> readErrorsLog(ShopManager shopMan, string cmd, out int todaysErrorCount)
		{
			var result = new List<ErrorLogItem>();
			todaysErrorCount = 0;
			using (var reader = shopMan.DBEngine.ExecuteReader(CommandType.Text, cmd))
			{
				while (reader.Read())	//should not be more than 50
				{
					DateTime dt = reader.GetDateTime(0);
					// Column 1 (strAction) is not read; the query already filters on it.
					string err = reader.GetString(2);

                    if (err.Contains("+EDeliveryPointNotSelected"))
                        continue;

					var item = new ErrorLogItem { Time = dt, Message = err };
					if (dt.Date == DateTime.Today)
						++todaysErrorCount;

					// Reading continues past five rows so that todaysErrorCount covers all
					// returned rows.
					if (result.Count < 5)       //store only top 5 items
					{
						result.Add(item);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Callers must use RunCheck; this throws NotSupportedException.
		/// </summary>
		public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
		{
			throw new NotSupportedException();
		}
	}

	class XmlFeedsChecker: IAppChecker
	{
		public string CheckName => "XML Feeds";

		public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
		{
			AppCheckResult ret = new AppCheckResult();
			try
			{
				ret.CheckName = this.CheckName;

				// DateTime.MinValue stands for no stored date; for feedExportTime it marks an
				// export that was never started.
				DateTime fullExportTime = shopMan.BusinessCore.readSVRGarbageDate("FULLSEARCHENGINES", DateTime.MinValue);
				DateTime feedExportTime = shopMan.BusinessCore.readSVRGarbageDate("SEARCHENGINES", DateTime.MinValue);

				string seDir = ShopManager.getWebConfigValue("searchengines.outputdirectory", string.Empty);
                // Path.Combine adds a separator when the root lacks a trailing one.
                string root = System.Web.HttpRuntime.AppDomainAppPath;  //UNC or may not be ends with '\'
				var xmlDir = System.IO.Path.Combine(root, "robots\\" + seDir);
				var configDir = System.IO.Path.Combine(root, "searchengines\\config");

				// A null suffix concatenates as empty, so the file name is "_currentStatus.xml".
				string suffix = null;
				var filename = System.IO.Path.Combine(xmlDir, "_currentStatus" + suffix + ".xml");

				var current = default(SearchEnginesExportStatus);
				var last = default(SearchEnginesExportStatus);

				var config = new SearchEngineSettings(configDir, xmlDir);
                if (config.UserConfigExists())
                {
                    ret.AddInfo("User config found");
                }

                // The change time is reported only when a real date came back, not the MinValue
                // default.
                DateTime ctime = config.getConfigLastModification(shopMan.BusinessCore, (ILogger)null, out var cusmsg);
				if (ctime > DateTime.MinValue)
					ret.AddInfo("Config was changed at {0:yyyy-MM-dd H:mm}, detail: {1}", ctime, cusmsg);

				DateTime dateChange;
				string msg;
				bool bChanged = config.IsChangeXmlDataEx(shopMan.BusinessCore, out dateChange, out msg);
				if (bChanged)
				{
					// Example: a change at 08:00 checked at 15:00 is more than 6 hours old and
					// gives a warning.
					if (dateChange < DateTime.Now.AddHours(-6))
					{
						ret.AddWarning("New export is required more than 6 hours: {0}, last change: {1:yyyy-MM-dd H:mm}", msg, dateChange);
					}
					else
						ret.AddInfo("New export is required: {0}, last change: {1:yyyy-MM-dd H:mm}", msg, dateChange);
				}

				if (System.IO.File.Exists(filename))
				{
					current = new SearchEnginesExportStatus(filename, true);
				}

				var lastFilename = System.IO.Path.Combine(xmlDir, "_lastStatus" + suffix + ".xml");
				// With neither status file present, a never-started export is an error and ends
				// the check early; otherwise it is only a warning.
				if (!System.IO.File.Exists(lastFilename) && !System.IO.File.Exists(filename))
				{
					if (feedExportTime == DateTime.MinValue)
					{
						ret.AddError("XML feeds export was not started, yet!");
						return ret;
					}
					else
						ret.AddWarning("status file was not found");
				}

				if (!System.IO.File.Exists(lastFilename))
				{
					ret.AddWarning("Last status file was not found");
					// FAILED only when the last feed export is older than a day and a change is
					// still pending.
					if (feedExportTime < DateTime.Now.AddDays(-1) & bChanged)
						ret.Status = AppCheckStatus.FAILED;
				}
				else
				{
					last = new SearchEnginesExportStatus(lastFilename, true);

					if (last.IsFinished && last.Result == EnumFinishState.SUCCEEDED)
					{
						// The last successful export counts as current when nothing changed, or
						// during a 30-minute grace period after a change.
						if ((!bChanged) || (dateChange.AddMinutes(30) > DateTime.Now))
						{
							ret.Status = AppCheckStatus.OK;

							if (last.DifExport)
							{
								if (last.DateFinished.Date == DateTime.Today)
									ret.AddInfo("Last diff export succeeded today at {0:H:mm}, duration: {1}, last full export at {2:yyyy-MM-dd H:mm}", last.DateFinished, (last.DateFinished - last.DateStarted).FormatDuration(), fullExportTime);
								else
									ret.AddInfo("Last diff export succeeded at {0:yyyy-MM-dd H:mm}, duration: {1}, last full export at {2:yyyy-MM-dd H:mm}", last.DateFinished, (last.DateFinished - last.DateStarted).FormatDuration(), fullExportTime);
							}
							else
							{
								if (last.DateFinished.Date == DateTime.Today)
									ret.AddInfo("Last full export succeeded today at {0:H:mm}, duration: {1}", last.DateFinished, (last.DateFinished - last.DateStarted).FormatDuration());
								else
									ret.AddInfo("Last full export succeeded at {0:yyyy-MM-dd H:mm}, duration: {1}", last.DateFinished, (last.DateFinished - last.DateStarted).FormatDuration());
							}
						}
						else
						{
							// A change older than 30 minutes is pending, so the running or
							// just-finished export decides the status.
							if (current != null)
							{
								if (current.IsFinished)
								{
									if (current.Result != EnumFinishState.SUCCEEDED)
									{
										ret.Status = AppCheckStatus.FAILED;
									}
									else
									{
										// Only an export finished within the last 10 minutes sets
										// OK; an older one adds the info line but leaves the
										// status as it was.
										if ((DateTime.Now - current.DateFinished).TotalMinutes < 10)
											ret.Status = AppCheckStatus.OK;

										ret.AddInfo("Export is finished at {0:yyyy-MM-dd H:mm}", current.DateFinished);
									}
								}
								else
								{
									ret.Status = AppCheckStatus.OK;
									ret.AddInfo("Export is in progress, now, started at {0:yyyy-MM-dd H:mm}", current.DateStarted);
								}
							}
							else
							{
								ret.AddWarning("Export is needed but there is not any in progress more then 30 mins");
							}
						}
					}
					else
					{
						// Reached when the last export is unfinished or finished without
						// SUCCEEDED.
						if (last.DifExport)
							ret.AddError("Last diff export at {0:yyyy-MM-dd H:mm} failed, message: {1}", last.DateStarted, last.GetMessage());
						else
							ret.AddError("Last full export at {0:yyyy-MM-dd H:mm} failed, message: {1}", last.DateStarted, last.GetMessage());
					}
				}
			}
			catch (Exception exc)
			{
				ret.Status = AppCheckStatus.CHECK_FAILED;
				ret.Messages.Add("CHECK FAILED: " + exc.Message);
				shopMan.LogToDB($"CHECK {this.CheckName} FAILED: " + exc.Message, exc.ToString());
			}

			return ret;
		}

		/// <summary>
		/// Callers must use RunCheck; this throws NotSupportedException.
		/// </summary>
		public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
		{
			throw new NotSupportedException();
		}
	}
}
