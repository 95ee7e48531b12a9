/*
 * Reports the health of the email module from timestamps, counters and an error message kept in
 * the shop's BusinessCore store, without sending any mail itself. RunCheck and RunCheckAsync read
 * the same keys in the same order and hand them to updateCheckResult, which picks the status and
 * messages. Today's counts are read only when the matching timestamp falls on today, so counters
 * left from an earlier day count as zero. Only the synchronous path catches exceptions and can add
 * a duration message.
 */
using System;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web;
using System.Threading.Tasks;

using DbEngine;
using DbEngine.DbDefs;
using DynSql;
using Quaretix.InShop.ShopManager.AppChecks.Misc;
using Quaretix.WebToolkit.Core.CrossCutting;
using Quaretix.WebToolkit.Core.DbToolsHelpers;

namespace Quaretix.InShop.ShopManager.AppChecks {
	internal class EmailChecker: IAppChecker {
		public string CheckName { get { return @"Email Module"; } }

		public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options) {
			AppCheckResult result = new AppCheckResult();
			result.CheckName = CheckName;

			if (options == null)
				options = new AppCheckOptions();
			bool measureDuration = options.IncludeDuration;

			result.Status = AppCheckStatus.UNKNOWN;

			var fullStart = DateTime.Now;

			try {
				TimeSpan duration;
				// DateTime.MinValue is the fallback for a missing key and stands for "never
				// happened" in the comparisons below.
				var lastSuccessTime = shopMan.BusinessCore.readSVRGarbageDate(@"MailModule.LastSuccessDate", DateTime.MinValue);
				var lastErrorTime = shopMan.BusinessCore.readSVRGarbageDate(@"MailModule.LastErrorDate", DateTime.MinValue);

				int todayErrorCount = 0;
				int todaySuccessCount = 0;
				string lastError = string.Empty;

				// A stored counter is used only when its timestamp is today; with the last error
				// yesterday and a stored count of 3, todayErrorCount stays 0.
				if (lastErrorTime.Date == DateTime.Today) {
					todayErrorCount = shopMan.BusinessCore.readSVRGarbageInt("MailModule.TodayErrorCount", 0);
				}

				if (lastSuccessTime.Date == DateTime.Today) {
					todaySuccessCount = shopMan.BusinessCore.readSVRGarbageInt("MailModule.TodaySuccessCount", 0);
				}

				// The last error message is read only once some error time has been recorded.
				if (lastErrorTime > DateTime.MinValue) {
					lastError = shopMan.BusinessCore.readSVRGarbage("MailModule.LastError");
				}

				updateCheckResult(result, lastSuccessTime, lastErrorTime, todayErrorCount, todaySuccessCount, lastError);

				if (measureDuration) {
					duration = DateTime.Now - fullStart;
					result.Messages.Add($"DURATION: full {Quaretix.InShop.Misc.General.StaticFunctions.FormatDuration(duration)}");
				}
			} catch (Exception e) {
				result.Status = AppCheckStatus.CHECK_FAILED;
				result.Messages.Add(@"CHECK FAILED: " + e.Message);
				shopMan.LogToDB($"CHECK {CheckName} FAILED: " + e.Message, e.ToString());
			}

			return result;
		}

		/// <summary>
		/// When both timestamps are equal, for example both MinValue because nothing was ever
		/// recorded, no branch matches and the status stays UNKNOWN.
		/// </summary>
		private static void updateCheckResult(AppCheckResult result, DateTime lastSuccessTime, DateTime lastErrorTime, int todayErrorCount, int todaySuccessCount, string lastError) {
			if (todayErrorCount == 0 && todaySuccessCount > 0) {
				result.Status = AppCheckStatus.OK;
				result.AddInfo("All {0} sendings succeeded, today", todaySuccessCount);
			} else if (lastErrorTime > lastSuccessTime) {
				if (todaySuccessCount == 0 && todayErrorCount > 0) {
					result.AddError("All {0} sendings failed today, last sending failed at {1:yyyy-MM-dd H:mm}, message: {2}", todayErrorCount, lastErrorTime, lastError);
				} else {
					result.AddWarning("Last sending failed at {0:yyyy-MM-dd H:mm}, message: {1}", lastErrorTime, lastError);
				}
			} else if (lastSuccessTime > lastErrorTime) {
				// The last sending succeeded but an error also happened today, so an OK line is
				// added beside a warning and the status is not set to OK here.
				if (lastErrorTime.Date == DateTime.Today) {
					result.Messages.Add($"OK: Last sending was successfull, today succeeded {todaySuccessCount} sendings");
					result.AddWarning("Today failed {0} sending, last error: {1}", todayErrorCount, lastError);
				} else {
					result.Status = AppCheckStatus.OK;
					// With 7 successes and 0 errors today the message reads 7/7; with no success
					// today it shows the last success time instead.
					if (todaySuccessCount > 0)
						result.Messages.Add($"OK: today succeeded {todaySuccessCount}/{todaySuccessCount + todayErrorCount} sendings");
					else
						result.Messages.Add($"OK: last sending succeeded at {lastSuccessTime:yyyy-MM-dd H:mm}");
				}
			}
		}

		/// <summary>
		/// Performs the same reads as RunCheck with awaited calls, but options are not used, no
		/// duration is measured and exceptions from the store reach the caller.
		/// </summary>
		public async Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options) {

			AppCheckResult result = new AppCheckResult();
			result.CheckName = CheckName;


			result.Status = AppCheckStatus.UNKNOWN;

			var lastSuccessTime = await shopMan.BusinessCore.readSVRGarbageDateAsync(@"MailModule.LastSuccessDate", DateTime.MinValue);
			var lastErrorTime = await shopMan.BusinessCore.readSVRGarbageDateAsync(@"MailModule.LastErrorDate", DateTime.MinValue);

			int todayErrorCount = 0;
			int todaySuccessCount = 0;
			string lastError = string.Empty;

			if (lastErrorTime.Date == DateTime.Today) {
				todayErrorCount = await shopMan.BusinessCore.readSVRGarbageIntAsync("MailModule.TodayErrorCount", 0);
			}

			if (lastSuccessTime.Date == DateTime.Today) {
				todaySuccessCount = await shopMan.BusinessCore.readSVRGarbageIntAsync("MailModule.TodaySuccessCount", 0);
			}

			if (lastErrorTime > DateTime.MinValue) {
				lastError = await shopMan.BusinessCore.readSVRGarbageAsync("MailModule.LastError");
			}

			updateCheckResult(result, lastSuccessTime, lastErrorTime, todayErrorCount, todaySuccessCount, lastError);

			return result;
		}
	}
}
