/*
 * Reports the health of the shipping integration configured under the "BALIKOBOT" parcel service
 * code. IsEnabled gates the check on that service's Active flag. RunCheck stops early when
 * credentials are missing; otherwise it queries failed communication requests, the latest error
 * log entry, parcels and parcel sets over fixed time windows, and records errors, warnings and
 * info in one AppCheckResult. Private helpers group failing parcel sets per carrier, collect
 * carrier names and shorten error text, and RunCheckAsync simply wraps the synchronous run.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.BusinessLayer.Communication;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.ParcelServices;
using Quaretix.InShop.Utils;

#endregion

namespace Quaretix.InShop.ShopManager.AppChecks
{
    class BalikobotChecker : IOptionalAppChecker
    {
        /// <summary>
        /// A new ParcelService is built on every call, so the Active flag reflects the stored
        /// configuration at the time the check runs.
        /// </summary>
        public bool IsEnabled(ShopManager shopMan)
        {
            ParcelService balikobot = new ParcelService(shopMan.BusinessCore, "BALIKOBOT");
            return balikobot.Active;
        }

        public string CheckName => "Balikobot";


        public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
        {

            AppCheckResult result = new AppCheckResult();
            ParcelService balikobot = new ParcelService(shopMan.BusinessCore, "BALIKOBOT");
            result.CheckName = CheckName;

            // Either attribute being null or empty returns the result at once with a single error,
            // skipping every database query below.
            string username = balikobot.GetAttr("username");
            string apikey = balikobot.GetAttr("api_key");

            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(apikey)) {
                result.AddError("API credentials missing!");
                return result;
            }

            CommService comService = new CommService(shopMan.BusinessCore, "BALIKOBOT");
            CommRequestCollection failedReqs = new CommRequestCollection(shopMan.BusinessCore, "FailedRequests");
            // Counts requests whose Status is -100 or -10, created from midnight today onward.
            failedReqs.setOrFilterCondition("Status", -100, "Status", -10, null, null);
            failedReqs.setFilterCondition("DateCreated", DateTime.Today, EnumCompareOperator.opGE);
            int countFailed = failedReqs.Count;
            // Failures today are reported as an error; only when today is clean is the window
            // widened to three days, and older failures then produce just a warning.
            if (countFailed > 0) { // some errors
                result.AddError("FAILED API calls today: {0}.", countFailed);
                failedReqs.MaxCount = 5;

            } else {
                // The DateCreated filter is set again with a start three days back and the
                // collection is counted a second time.
                failedReqs.setFilterCondition("DateCreated", DateTime.Today.AddDays(-3), EnumCompareOperator.opGE);
                countFailed = failedReqs.Count;
                if (countFailed > 0)
                    result.AddWarning("FAILED API calls in last 3 days: {0}", countFailed);
            }

            // Only the single latest matching entry is shown, with its message passed through
            // trimError.
            var lastErr = ErrorLogItem.getLastErrorLog(shopMan, "ParcelServiceManager", null, 7);
            if (lastErr != null) {
                string error = trimError(lastErr.Error);
                result.AddWarning("{0:yyyy-MM-dd HH:mm} – {1}: {2}", lastErr.Time, lastErr.Action, error);
            }

            // parcels that failed in last 3 days
            DeliveringParcelCollection failedParcels = new DeliveringParcelCollection(shopMan.BusinessCore, "FailedParcels");
            // Parcels with negative Status whose last request lies between three days and two
            // hours ago; requests from the most recent two hours are left out of this count.
            failedParcels.setFilterCondition("Status", 0, EnumCompareOperator.opLT);
            failedParcels.setFilterCondition("LastRequestOn", DateTime.Now.AddDays(-3), EnumCompareOperator.opGE);
            failedParcels.setFilterCondition("LastRequestOn", DateTime.Now.AddHours(-2), EnumCompareOperator.opLT);
            if (failedParcels.Count > 0)
                result.AddWarning("Failed parcels in last 3 days: {0}", failedParcels.Count);



            // Balikobot API calls that were not succefull in last [3] days
            DeliveringParcelSetCollection failedParcelSets = new DeliveringParcelSetCollection(shopMan.BusinessCore, "FailedParcelSets");
            failedParcelSets.setFilterCondition("Status", 0, EnumCompareOperator.opLT);
            failedParcelSets.setFilterCondition("LastRequestOn", DateTime.Now.AddDays(-3), EnumCompareOperator.opGE);
            if (failedParcelSets.Count > 0) {
                // Only the first set in the collection has its Errors text shown; the count covers
                // all matching sets.
                DeliveringParcelSet apiCall = failedParcelSets[0];
                result.AddError("Failed ordering ParcelSet in last 3 days: {0}, Error: {1}", failedParcelSets.Count, apiCall.Errors);
            }


            //  Opened ParcelSets older than 3 days
            DeliveringParcelSetCollection openedParcelSets = new DeliveringParcelSetCollection(shopMan.BusinessCore, "OpenedParcelSets");
            // Sets still not closed and created more than three days ago are listed with the
            // distinct carriers involved.
            openedParcelSets.setBoolFilterConditionNullable("IsClosed", false);
            openedParcelSets.setFilterCondition("DateCreated", DateTime.Now.AddDays(-3), EnumCompareOperator.opLT);
            if (openedParcelSets.Count > 0) {
                var carrierNames = getCarrierNames(openedParcelSets);
                result.AddWarning("Long opened ParcelSets: {0}, carriers: {1}", openedParcelSets.Count, String.Join(",", carrierNames));
            }

            // Looks back five days; a carrier with more than one failed set becomes an error,
            // exactly one becomes a warning.
            var unsuccessCarriers = getUnsuccessCarriers(shopMan, 5);
            if (unsuccessCarriers.Count > 0) {
                foreach (var item in unsuccessCarriers) {
                    if (item.Item2 > 1)
                        result.AddError("{1} FAILED ParcelSets for Carrier '{0}'", item.Item1.Name, item.Item2);
                    else
                        result.AddWarning("1 Failed ParcelSet for Carrier '{0}'", item.Item1.Name);
                }
            }



            // Information about Todays registered Parcels + unregistered
            DeliveringParcelCollection todaysRegistered = new DeliveringParcelCollection(shopMan.BusinessCore, "TodaysRegisteredParcels");
            // The unregistered side below uses the nullable boolean filter, while this side uses
            // the plain one.
            todaysRegistered.setBoolFilterCondition("Registered", true);
            todaysRegistered.setFilterCondition("DateCreated", DateTime.Today, EnumCompareOperator.opGE);

            DeliveringParcelCollection todaysUnregistered = new DeliveringParcelCollection(shopMan.BusinessCore, "TodaysUnRegisteredParcels");
            todaysUnregistered.setBoolFilterConditionNullable("Registered", false);
            todaysUnregistered.setFilterCondition("DateCreated", DateTime.Today, EnumCompareOperator.opGE);
            // Which info line is written depends on registered parcels first, then unregistered
            // ones; the message texts reflect the three cases.
            if (todaysRegistered.Count > 0) {
                result.AddInfo("Today registered {0} parcels, {1} not registered.", todaysRegistered.Count, todaysUnregistered.Count);
            } else if (todaysUnregistered.Count > 0) {
                result.AddInfo("NO registered parcels today, {0} unregistered.", todaysUnregistered.Count);
            } else {
                result.AddInfo("NO registered, NO unregistered parcels, today.");
            }

            // Information about Daily Handlings (ParcelSet)
            var closedParcelSets = new DeliveringParcelSetCollection(shopMan.BusinessCore, "ClosedParcelSets");
            // No closed sets in three days is reported as a warning rather than info.
            closedParcelSets.setBoolFilterConditionNullable("IsClosed", true);
            closedParcelSets.setFilterCondition("DateCreated", DateTime.Now.AddDays(-3), EnumCompareOperator.opGE);

            if (closedParcelSets.Count > 0) {
                result.AddInfo("{0} closed ParcelSets in last 3 days", closedParcelSets.Count);
            } else
                result.AddWarning("NO closed ParcelSets in last 3 days");


            // A status still at UNKNOWN after all the Add calls is promoted to OK before
            // returning.
            if (result.Status == AppCheckStatus.UNKNOWN)
                result.Status = AppCheckStatus.OK;
            return result;
        }

        private static List<string> getCarrierNames(DeliveringParcelSetCollection parcelSets) {
            // Names go into a UniqueList, so the joined carrier text in RunCheck comes from this
            // list rather than from one entry per set.
            List<string> result = new UniqueList();
            for (int i = 0; i < parcelSets.Count; i++) {
                result.Add(parcelSets[i].Carrier.Name);
            }
            return result;
        }

        /// <summary>
        /// vraci pro kazdeho dopravce POSLEDNI nepodareny nakladovy list
        /// </summary>
        /// <param name="shopMan"></param>
        /// <param name="daysCount"></param>
        /// <returns></returns>
        private static List<Tuple<ParcelServiceCarrier, int>>  getUnsuccessCarriers(ShopManager shopMan, int daysCount) {
            // Status 0 is excluded by the filter, so the loop only sees sets with a non-zero
            // status from the last daysCount days.
            DeliveringParcelSetCollection allParcelSets = new DeliveringParcelSetCollection(shopMan.BusinessCore, "AllParcelSets");
            allParcelSets.setFilterCondition("DateCreated", DateTime.Now.AddDays(-daysCount), EnumCompareOperator.opGE);
            allParcelSets.setFilterCondition("Status", 0, EnumCompareOperator.opNE);
            allParcelSets.setOrdering("DateCreated", true);

            // idCarrier -> parcelSets
            Dictionary<int, DeliveringParcelSetCollection> unsuccessCarriers = new Dictionary<int, DeliveringParcelSetCollection>();
            // The first set met for each carrier decides its entry: a failing one creates a
            // collection that then receives every failing set of that carrier met later; a
            // successful one stores null, so that carrier is never reported. For example, the
            // sequence Error, OK, Error for one carrier gives a count of 2, while OK, Error gives
            // nothing.
            for (int i = 0; i < allParcelSets.Count; i++) {
                DeliveringParcelSet item = allParcelSets[i];
                DeliveringParcelSetCollection coll = null;
                if (!unsuccessCarriers.ContainsKey(item.IDCarrier)) {
                    coll = new DeliveringParcelSetCollection(shopMan.BusinessCore, "ParcelSetsForCarrier");
                    coll.ManuallyFilled = true;
                    // A set counts as failing when its state is Error or its numeric status is
                    // negative.
                    if ((item.Status == EnumDeliveringParcelSetState.Error) || ((int)item.Status<0))
                        unsuccessCarriers.Add(item.IDCarrier, coll); // prvni nalezeny je zaroven i posledni
                    else
                        unsuccessCarriers.Add(item.IDCarrier, null); // prvni nalezeny je uspesny -> vsichni "failed" below this are omitted
                } else {
                    coll = unsuccessCarriers[item.IDCarrier];
                }
                if (coll != null) {
                    if ((item.Status == EnumDeliveringParcelSetState.Error) || ((int)item.Status < 0))
                        coll.Add(item);

                }
            }


            var answer = new List<Tuple<ParcelServiceCarrier, int>>();
            foreach (var idCarrier in unsuccessCarriers.Keys) {
                var ps = unsuccessCarriers[idCarrier];
                if (ps!=null && ps.Count > 0) {
                    // The carrier is read from the first collected set; all sets in a collection
                    // share the same IDCarrier.
                    var lastPs = ps[0];
                    answer.Add(new Tuple<ParcelServiceCarrier, int>(lastPs.Carrier, ps.Count));
                }
            }

            return answer;
        }

        public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
        {
            // The work runs synchronously on the calling thread and the finished result is wrapped
            // in a completed task.
            return Task.FromResult(RunCheck(shopMan, options));
        }

        private static String trimError(string value) {
            string result = value;
            // The text is cut at the first "  v " marker, or at "  at " when that is absent; a
            // marker at position 0 leaves the text uncut.
            int pos = result.IndexOf("  v ");
            if (pos == -1)
                pos = result.IndexOf("  at ");
            if (pos > 0)
                result = result.Substring(0, pos).Trim();
            // The result is capped at 350 characters, so a 500-character message with no marker
            // keeps its first 350.
            if (result.Length>350)
                result = result.Substring(0, 350);
            return result;
        }
    }
}
