/*
 * Checks whether the shop's catalogue maintenance has kept up with catalogue data, and gathers
 * messages and a status into one AppCheckResult. RunCheck first reads the exchange log for
 * catalogue uploads. It then takes the newest change timestamps from the ISObject, Product and
 * Currency tables and passes them as cut-off dates to the checks of catalogue finalization,
 * autogrouping, product save rules and price precalculation. Each of these compares start and
 * finish markers read through BusinessCore against its cut-off. Every step writes into the same
 * result object, and an exception in any step stops the later ones. A missing timestamp is
 * DateTime.MinValue throughout, so "never happened" is older than any real change.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BL.Configuration;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.ShopManager.AppChecks
{
    /// <summary>
    /// Has no fields, so every RunCheck call reads all its state fresh from the database and the
    /// BusinessCore stores.
    /// </summary>
    class CatalogueChecker : IAppChecker
    {
        public string CheckName
        {
            // Copied into result.CheckName and into the text logged when the check throws.
            get { return "Catalog Updates"; }
        }

        public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
        {
            // The result starts with Status UNKNOWN, as the check at the end relies on, and is
            // filled in by each step below in turn.
            AppCheckResult result = new AppCheckResult();
            result.CheckName = this.CheckName;
            try
            {
                // The upload check runs before any timestamps are read and does not use them. It
                // can set Status to FAILED directly, which CheckPricePrecalculation later leaves
                // in place.
                CheckCatalogUpload(shopMan, result);
                
                // This cut-off includes product changes made by autogrouping but leaves out
                // deleted products, and adds level and currency changes. It is the newest input
                // that the precalculated prices must be younger than.
                DateTime lastCatalogChanges4PriceCalc = getLastCatalogChangeForPricePrecalculation(shopMan);
                // This cut-off leaves out changes written by autogrouping and adds property and
                // manufacturer changes, so autogrouping's own writes do not make its last run look
                // outdated.
                DateTime lastCatalogChange = getLastCatalogChange(shopMan, true, false);
                // Only product and level changes count for finalization, excluding autogrouping
                // changes but including deleted products.
                DateTime lastProductChange = getLastProductLevelChange(shopMan, false);

                CheckCatalogFinalizations(shopMan, result, lastProductChange);
                CheckAutogrouping(shopMan, result, lastCatalogChange);
                CheckRules(shopMan, result);
                CheckPricePrecalculation(shopMan, result, lastCatalogChanges4PriceCalc);

                // No step moved the status away from UNKNOWN, so the check counts as passed.
                if (result.Status == AppCheckStatus.UNKNOWN)
                    result.Status = AppCheckStatus.OK;
            }
            catch (Exception ex)
            {
                // An exception from any query or store read ends up here. Steps that already ran
                // keep their messages, but the status is overwritten.
                result.Status = AppCheckStatus.CHECK_FAILED;
                result.Messages.Add("CHECK FAILED: " + ex.Message);                
                // The short message goes into the result, and the full exception text including
                // the stack trace goes to the database log.
                shopMan.LogToDB(string.Format("CHECK {0} FAILED: ", CheckName) + ex.Message, ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Returns the latest of three timestamps. For example, product 10:00, level 11:00 and
        /// currency MinValue give 11:00. If nothing is found at all, the result is MinValue.
        /// </summary>
        DateTime getLastCatalogChangeForPricePrecalculation(ShopManager shopMan)
        {
            bool includingChangesByAutogrouping = true;
            DateTime lastProductChange = getLastProductChange(shopMan, includingChangesByAutogrouping, false);
            DateTime lastLevelChange = getLastLevelChange(shopMan);
            DateTime lastCurrencyChange = getLastCurrencyChange(shopMan);
            
            // Running maximum that starts from the product date. A MinValue input can never win.
            DateTime result = lastProductChange;
            if (lastLevelChange > result)
                result = lastLevelChange;
            if (lastCurrencyChange > result)
                result = lastCurrencyChange;
            return result;
        }

        /// <summary>
        /// ziskani datumu poslednich zmen v katalogu - v produktech, leveals, jmenech, manufacturers, currencies, beze zmen sp. dodavatelu
        /// </summary>
        DateTime getLastCatalogChange(ShopManager shopMan, bool allChanges, bool includingChangesByAutogrouping)
        {
            // Unlike the price cut-off, deleted products are included here (third argument true).
            DateTime lastProductChange = getLastProductChange(shopMan, includingChangesByAutogrouping, true);
            DateTime lastLevelChange = getLastLevelChange(shopMan);
            DateTime lastCurrencyChange = getLastCurrencyChange(shopMan);
            
            // When allChanges is false, these stay MinValue and so never raise the maximum.
            DateTime lastPropertyChange = DateTime.MinValue;
            DateTime lastManufacturerChange = DateTime.MinValue;
            if (allChanges)
            {
                lastPropertyChange = getLastPropertyChange(shopMan, includingChangesByAutogrouping);
                lastManufacturerChange = getLastManufacturerChange(shopMan);
            }

            DateTime result = lastProductChange;
            if (lastLevelChange > result)
                result = lastLevelChange;
            if (lastCurrencyChange > result)
                result = lastCurrencyChange;
            if (lastPropertyChange > result)
                result = lastPropertyChange;
            if (lastManufacturerChange > result)
                result = lastManufacturerChange;

            return result;
        }
        DateTime getLastProductLevelChange(ShopManager shopMan, bool includingChangesByAutogrouping)
        {
            // Same folding as above, limited to products and levels.
            DateTime lastProductChange = getLastProductChange(shopMan, includingChangesByAutogrouping, true);
            DateTime lastLevelChange = getLastLevelChange(shopMan);
            
            DateTime result = lastProductChange;
            if (lastLevelChange > result)
                result = lastLevelChange;
            return result;
        }

        DateTime getLastProductChange(ShopManager shopMan, bool includingChangesByAutogrouping, bool includingDeleted)
        {
            // The optional filters below are appended to the ON clause of the ISObject join. The
            // ORDER BY must therefore be added last, after them. A product without a change date
            // falls back to its creation date.
            string sql = @"Declare @AGNestID int
Select @AGNestID = intIDNest from dbo.Nest where strTextID = 'AUTOGROUPING'

SELECT TOP 1 intIDProduct, IsNull(datChangedOn, datCreatedOn) 
FROM Product 
    INNER JOIN ISObject 
        ON ISObject.intIDISObject = Product.intIDISObject 
            and ISObject.intIDISObjectType=4 
            and ISObject.bitIsDraft=0 ";
            // Leaves out rows whose last change was made by the nest whose text id is
            // AUTOGROUPING, looked up in @AGNestID.
            if (! includingChangesByAutogrouping)
                sql+= @"           and intChangedByNest != @AGNestID

";
            // Deleted products are removed only on request, so the default callers here
            // (includingDeleted true) also see deletions.
            if (!includingDeleted)
                sql += @"            and IsObject.bitIsDeleted=0
";
            sql+=@"ORDER BY IsNull(datChangedOn, datCreatedOn) desc";           
            // Only the first (newest) row is read. The using disposes the reader on both returns,
            // and an empty table gives MinValue.
            using (SqlDataReader r = shopMan.DBEngine.ExecuteReader(CommandType.Text, sql))
                if (r.Read())
                {
                    // Column 1 is the date, because column 0 is the product id. If both dates are
                    // NULL, GetDateTime throws, and RunCheck turns that into CHECK_FAILED.
                    DateTime dt = r.GetDateTime(1);
                    return dt;
                }
            return DateTime.MinValue;
 
        }

        DateTime getLastLevelChange(ShopManager shopMan)
        {
            // No deleted, draft or autogrouping filter is applied, so any level row with a change
            // or creation date counts.
            return getLastISObjectTypeChange(shopMan, ISObjectTypeEnum.iotLevel);                      
        }
        DateTime getLastPropertyChange(ShopManager shopMan, bool includingChangesByAutogrouping)
        {
            // The flag is inverted because the overload below asks which changes to omit, not
            // which to include.
            return getLastISObjectTypeChange(shopMan, ISObjectTypeEnum.iotProperty, ! includingChangesByAutogrouping);
        }

        DateTime getLastManufacturerChange(ShopManager shopMan)
        {
            return getLastISObjectTypeChange(shopMan, ISObjectTypeEnum.iotManufacturer);
        }

        DateTime getLastISObjectTypeChange(ShopManager shopMan, ISObjectTypeEnum isObjectType)
        {
            // By default autogrouping changes are kept.
            return getLastISObjectTypeChange(shopMan, isObjectType, false);
        }

        DateTime getLastISObjectTypeChange(ShopManager shopMan, ISObjectTypeEnum isObjectType, bool omitChangesByAutogrouping)
        {
            // The {0} placeholder receives the numeric object type. No other braces occur in
            // either query, so string.Format can fill them safely.
            string sql = @"SELECT TOP 1 IsNull(datChangedOn, datCreatedOn) 
FROM ISObject 
WHERE ISObject.intIDISObjectType={0} 
ORDER BY IsNull(datChangedOn, datCreatedOn) desc";

            // Same query, but it skips rows last changed by the AUTOGROUPING nest.
            string sql2 = @"Declare @AGNestID int
Select @AGNestID = intIDNest from dbo.Nest where strTextID = 'AUTOGROUPING'

SELECT TOP 1 IsNull(datChangedOn, datCreatedOn) 
FROM ISObject 
WHERE ISObject.intIDISObjectType={0} 
    and intChangedByNest != @AGNestID  
ORDER BY IsNull(datChangedOn, datCreatedOn) desc";
            string s;
            if (omitChangesByAutogrouping)
                s = sql2;
            else
                s = sql;
            // The enum is cast to int, so the SQL gets a plain number literal rather than the enum
            // name.
            s = string.Format(s, (int) (isObjectType));

            using (SqlDataReader r = shopMan.DBEngine.ExecuteReader(CommandType.Text, s))
                if (r.Read())
                {
                    // Only one column is selected here, so the date is at index 0, unlike in the
                    // product and currency queries.
                    DateTime dt = r.GetDateTime(0);
                    return dt;
                }
            return DateTime.MinValue;
        }

        DateTime getLastCurrencyChange(ShopManager shopMan)
        {
            // The object type is matched by the literal 14, and neither deleted nor draft rows are
            // filtered out. The date is in column 1, after the currency id.
            string sql = @"Select top 1 intIDCurrency, IsNull(datChangedOn, datCreatedOn) FROM [Currency] INNER JOIN ISObject ON ISObject.intIDISObject = [Currency].intIDISObject and ISObject.intIDISObjectType=14 ORDER BY IsNull(datChangedOn, datCreatedOn) desc";
            using (SqlDataReader r = shopMan.DBEngine.ExecuteReader(CommandType.Text, sql))
                if (r.Read())
                {
                    DateTime dt = r.GetDateTime(1);
                    return dt;
                }
            return DateTime.MinValue;
        }

        /// <summary>
        /// detekce priznaku pro dokonceni vypocitavani inlevel, ordering q, friendly names.
        /// </summary>
        /// <param name="shopMan"></param>
        /// <param name="result"></param>
        /// <param name="lastCatalogChange">datum zmeny v katalogu pri kterem je potreba vsechny udaje vypocist</param>
        void CheckCatalogFinalizations(ShopManager shopMan, AppCheckResult result, DateTime lastCatalogChange)
        {

            // Start and finish markers of the inlevels run. An absent marker reads as MinValue.
            DateTime inlevelsStart = shopMan.BusinessCore.readSVRGarbageDate("CatalogueFinalization.AllInlevelsStart", DateTime.MinValue);
            DateTime inlevelsEnd = shopMan.BusinessCore.readSVRGarbageDate("CatalogueFinalization.AllInlevelsFinished", DateTime.MinValue);
            // The last logged error of each finalization step, fetched with the argument 7. A null
            // result means nothing was found, and the code below checks for null before use.
            ErrorLogItem inLevelsError = ErrorLogItem.getLastErrorLog(shopMan, "CatalogueFinalization", "GenerateInlevels", 7);
            ErrorLogItem orderQByPriceError = ErrorLogItem.getLastErrorLog(shopMan, "CatalogueFinalization", "GenerateOrderingQByPrice", 7);
            ErrorLogItem friendlyUrlsError = ErrorLogItem.getLastErrorLog(shopMan, "FriendlyUrlManager", "GenerateAutoFriendlyNames", 7);


            // Age of the cut-off. It is used only when inlevels has not run since the change, to
            // allow a 30-minute grace period.
            TimeSpan tsUpdEnd = DateTime.Now - lastCatalogChange;

            AppCheckStatus inLevelsStatus = AppCheckStatus.UNKNOWN;
            string inLevelsMessage = string.Empty;
            // A run that never started only adds a plain message and leaves the status UNKNOWN.
            // The combination at the end then reports neither an error nor a warning for it.
            if (inlevelsStart == DateTime.MinValue)
            {
                result.Messages.Add("GenerateInlevels was not started, yet");
            }
            else if (inlevelsStart > lastCatalogChange)
            {
                if (inlevelsEnd >= inlevelsStart)
                {   //zmeny v levelech byly provedeny a dopocitane data v tabulce Inlevels byla sesynchronizovana
                    inLevelsStatus =  AppCheckStatus.OK;
                }
                else
                {   //zmeny v levelech byly provedeny, ale dopocitane data v tabulce Inlevels nebyla sesynchronizovana
                    TimeSpan tsStart = DateTime.Now - inlevelsStart;
                    // An error logged at or after this start belongs to the current run, so the
                    // run counts as failed even if it is young.
                    if (inLevelsError != null && inLevelsError.Time >= inlevelsStart)
                    {
                        inLevelsStatus = AppCheckStatus.FAILED;
                        inLevelsMessage = string.Format("GenerateInlevels FAILED at {0:yyyy-MM-dd H:mm} with error: {1}", inLevelsError.Time, trimError(inLevelsError.Error));
                    }
                    else if (tsStart.TotalSeconds < 60)
                    {
                        inLevelsStatus = AppCheckStatus.WITHPROBLEMS;
                        inLevelsMessage = string.Format("GenerateInlevels was started at {0:H:mm:ss} but not finished yet", inlevelsStart);
                    }
                    else
                    {
                        inLevelsStatus = AppCheckStatus.FAILED;
                        inLevelsMessage = string.Format("GenerateInlevels was started at {0:yyyy-MM-dd H:mm} but not finished after last catalog change", inlevelsStart);
                    }
                }
            }
            else
            {   //generateInlevels se nespustil po zmene kat

                // Grace period after a change. With a change at 10:00, a check at 10:20 (20
                // minutes) gives a warning, and one at 10:45 gives FAILED.
                if (tsUpdEnd.TotalMinutes < 30)
                {
                    inLevelsStatus = AppCheckStatus.WITHPROBLEMS;
                    inLevelsMessage = string.Format("GenerateInlevels was not started yet after todays catalog change at {0:H:mm}", lastCatalogChange);
                }
                else
                {
                    inLevelsStatus = AppCheckStatus.FAILED;
                    // Only the message wording depends on whether the change happened today. The
                    // status is FAILED either way.
                    if (lastCatalogChange.Date == DateTime.Today)
                        inLevelsMessage = string.Format("GenerateInlevels was not started after todays catalog change at {0:H:mm}", lastCatalogChange);
                    else
                        inLevelsMessage = string.Format("GenerateInlevels was not started after last catalog change: {0:yyyy-MM-dd H:mm}", lastCatalogChange);
                }
            }

            DateTime orderQByPriceStart = shopMan.BusinessCore.readSVRGarbageDate("CatalogueFinalization.OrderingQByPriceStart", DateTime.MinValue);
            DateTime orderQByPriceEnd = shopMan.BusinessCore.readSVRGarbageDate("CatalogueFinalization.OrderingQByPriceFinished", DateTime.MinValue);

            DateTime friendlyUrlStart = shopMan.BusinessCore.readSVRGarbageDate("CatalogueFinalization.AutoFriendlyNamesStart", DateTime.MinValue);
            DateTime friendlyUrlEnd = shopMan.BusinessCore.readSVRGarbageDate("CatalogueFinalization.AutoFriendlyNamesFinished", DateTime.MinValue);

            // A missing duration reads as TimeSpan.MinValue. Its TotalSeconds is negative, so the
            // duration test below never fires.
            TimeSpan tsFriendlyDur = shopMan.BusinessCore.readSVRGarbageTime("CatalogueFinalization.AutoFriendlyNames.Duration", TimeSpan.MinValue);
            AppCheckStatus orderQByPriceStatus = AppCheckStatus.UNKNOWN;
            string orderQByPriceMessage = string.Empty;
            // Same decision tree as for inlevels, with one difference: when the run has not
            // started since the change, there is no 30-minute grace and the status is FAILED at
            // once.
            if (orderQByPriceStart == DateTime.MinValue)
            {
                result.Messages.Add("OrderingQByPrice was not started, yet");
            }
            else if (orderQByPriceStart > lastCatalogChange)
            {
                if (orderQByPriceEnd >= orderQByPriceStart)
                {
                    orderQByPriceStatus = AppCheckStatus.OK;
                }
                else
                {
                    if (orderQByPriceError != null && orderQByPriceError.Time >= orderQByPriceStart)
                    {
                        orderQByPriceStatus = AppCheckStatus.FAILED;
                        orderQByPriceMessage = string.Format("OrderingQByPrice FAILED at {0:yyyy-MM-dd H:mm} with error {1}", orderQByPriceError.Time, trimError(orderQByPriceError.Error));
                    }
                    else if ((DateTime.Now - orderQByPriceStart).TotalSeconds < 60)
                    {
                        orderQByPriceStatus = AppCheckStatus.WITHPROBLEMS;
                        orderQByPriceMessage = string.Format("OrderingQByPrice was started at {0:H:mm:ss} but not finished yet", orderQByPriceStart);
                    }
                    else
                    {
                        orderQByPriceStatus = AppCheckStatus.FAILED;
                        orderQByPriceMessage = string.Format("OrderingQByPrice was started at {0:yyyy-MM-dd H:mm} but not finished.", orderQByPriceStart);
                    }
                }
            }
            else
            {
                // Reached when the last start is not later than the cut-off.
                orderQByPriceStatus = AppCheckStatus.FAILED;
                if (lastCatalogChange.Date == DateTime.Today)
                    orderQByPriceMessage = string.Format("OrderingByPrice was not started after todays catalog change: {0:H:mm}", lastCatalogChange);
                else
                    orderQByPriceMessage = string.Format("OrderingByPrice was not started after last catalog change: {0:yyyy-MM-dd H:mm}", lastCatalogChange);
            }

            // Friendly names are judged only by how long their last run took, and only when that
            // run started after the cut-off.
            if (friendlyUrlStart > lastCatalogChange)
            {
                //przi rucnim stringu to byva i sekund
                if (tsFriendlyDur.TotalSeconds > 120)
                {
                    // Above 120 s but at most 5 minutes gives a warning, and above 5 minutes gives
                    // an error. For example, 3 minutes gives a warning and 7 minutes gives an
                    // error.
                    if (tsFriendlyDur.TotalMinutes > 5)
                        result.AddError("GenerateAutoFriendlyNames too long: {0}", StaticFunctions.FormatDuration(tsFriendlyDur));
                    else
                        result.AddWarning("GenerateAutoFriendlyNames long: {0}", StaticFunctions.FormatDuration(tsFriendlyDur));
                }
            }

            // Both steps must be OK for the success message. Even then, any error found by
            // getLastErrorLog is still reported as a warning, including one older than the current
            // run.
            if (inLevelsStatus == AppCheckStatus.OK && orderQByPriceStatus == AppCheckStatus.OK)
            {
                result.AddMainInfo("Catalogue finalization finished", new object[0]);
                if (inLevelsError != null)
                {
                    // Age of that error. Below one day it is shown in whole hours, for example 5.4
                    // hours shows as "last 5 hours". Otherwise it is shown in days.
                    TimeSpan ts = DateTime.Now - inLevelsError.Time;
                    if (ts.TotalDays < 1)
                        result.AddWarning("Error in catalogue finalization occured in last {0:f0} hours (GenerateInlevels): {1}", ts.TotalHours, trimError(inLevelsError.Error));
                    else
                        result.AddWarning("Error in catalogue finalization occured in last {0:f0} days (GenerateInlevels): {1}", ts.TotalDays, trimError(inLevelsError.Error));                    
                }
                if (orderQByPriceError != null)
                {
                    TimeSpan ts = DateTime.Now - orderQByPriceError.Time;
                    if (ts.TotalDays < 1)
                        result.AddWarning("Error in catalogue finalization occured in last {0:f0} hours (GenerateOrderingQByPrice): {1}", ts.TotalHours, trimError(orderQByPriceError.Error));
                    else
                        result.AddWarning("Error in catalogue finalization occured in last {0:f0} days (GenerateOrderingQByPrice): {1}", ts.TotalDays, trimError(orderQByPriceError.Error));
                }
                
            }
            else if (inLevelsStatus == AppCheckStatus.FAILED)
                result.AddError(inLevelsMessage, new object[0]);
            else if (orderQByPriceStatus == AppCheckStatus.FAILED)
                result.AddError(orderQByPriceMessage, new object[0]);
            else
            {
                // Reached only when neither step is FAILED and they are not both OK, so only
                // WITHPROBLEMS states add text. UNKNOWN states add nothing.
                if (inLevelsStatus == AppCheckStatus.WITHPROBLEMS)
                    result.AddWarning(inLevelsMessage, new object[0]);
                if (orderQByPriceStatus == AppCheckStatus.WITHPROBLEMS)
                    result.AddWarning(orderQByPriceMessage, new object[0]);
            }
        }

        void CheckAutogrouping(ShopManager shopMan, AppCheckResult result, DateTime lastCatalogChange)
        {
            // With autogrouping off, only an info line is added and no dates are read.
            bool agEnabled = shopMan.BusinessCore.AutoGroupingEnabled;
            if (agEnabled)
            {
                result.AddInfo("Autogrouping is ENABLED", new object[0]);
                // This date is taken as the last successful finish. If it is at or after the
                // cut-off, autogrouping is up to date.
                DateTime agDate = shopMan.BusinessCore.readSVRGarbageDate("AUTOGROUPINGDATE", DateTime.MinValue);
                if (agDate >= lastCatalogChange)
                {
                    if (agDate.Date == DateTime.Today)
                        result.AddMainInfo("Autogrouping finished successfully today at {0:H:mm}", agDate);
                    else
                        result.AddMainInfo("Autogrouping finished successfully at {0:yyyy-MM-dd H:mm}", agDate);
                }
                else
                {
                    // Otherwise the last execution record decides between a failure, a success
                    // with nothing to report, and a run that has not started.
                    DateTime lastExec = shopMan.BusinessCore.readSVRGarbageDate("LASTAUTOGROUPING-DateExecuted", DateTime.MinValue);
                    if (lastExec > DateTime.MinValue)
                    {
                        // hledat nejnovejsi info o ag
                        if (lastExec > lastCatalogChange)
                        {
                            // Result, reason and action are read only when the execution is newer
                            // than the cut-off. A missing result reads as false, which means
                            // failure.
                            bool result2 = shopMan.BusinessCore.readSVRGarbageBool("LASTAUTOGROUPING-Result", false);
                            string reason = shopMan.BusinessCore.readSVRGarbage("LASTAUTOGROUPING-Reason");
                            string lastAction = shopMan.BusinessCore.readSVRGarbage("LASTAUTOGROUPING-LastAction");
                            if (!result2)
                            {
                                result.AddError("Autogrouping FAILED at {0:yyyy-MM-dd H:mm} in action {1}, reason {2}", lastExec, lastAction, reason);
                            }
                            //else idealni situace, vse je provedeno az do posledni zmeny
                        }
                        else
                        {   // last autogrouping was done before lastCatalogUpdate
                            // Severity grows with the age of the change. For example, a change 30
                            // minutes ago gives a warning, 90 minutes gives an error and 30
                            // seconds gives only info.
                            TimeSpan ts = DateTime.Now - lastCatalogChange;
                            if (ts.TotalMinutes > 60)
                                result.AddError("Autogrouping NOT STARTED after last catalog update: {0:yyyy-MM-dd H:mm}!", lastCatalogChange);
                            else if (ts.TotalMinutes > 1)
                                result.AddWarning("Autogrouping NOT STARTED after todays catalog update: {0:H:mm}!", lastCatalogChange);
                            else
                                result.AddInfo("Autogrouping not started after todays catalog update: {0:H:mm}!", lastCatalogChange);
                        }


                    }
                    else
                    {   // No GC set, no execution of AG yet
                        // No execution record at all counts as an error whenever autogrouping is
                        // enabled.
                        result.AddError("Autogrouping was not started, yet!", new object[0]);
                    }
                }
            }
            else
            {
                result.AddInfo("Autogrouping is disabled", new object[0]);
            }
        }

        /// <summary>
        /// Reads three stored markers, compares them with the price cut-off, and then counts stale
        /// or missing precalculated prices directly in the tables.
        /// </summary>
        static void CheckPricePrecalculation(ShopManager shopMan, AppCheckResult result, DateTime lastCatalogChange)
        {
            DateTime start = shopMan.BusinessCore.readSVRGarbageDate("FINALPRICES.LASTSTART", DateTime.MinValue);
            DateTime end = shopMan.BusinessCore.readSVRGarbageDate("FINALPRICES.LASTFINISHED", DateTime.MinValue);
            // A missing LASTRESULT reads as false. That covers both a failed run and one that
            // never ran, which the start marker then tells apart.
            bool result2 = shopMan.BusinessCore.readSVRGarbageBool("FINALPRICES.LASTRESULT", false);
            if (!result2)
            {
                if (start > DateTime.MinValue)
                {
                    result.AddWarning("Last price precalculation FAILED at {0:yyyy-MM-dd H:mm}", end);
                }
                else
                {
                    result.AddWarning("Price precalculation was not started, yet", new object[0]);
                }
            }

            //if result2 then do not check the dates - only the completeness
            if (end > start && start > lastCatalogChange)
            {
                if (result2)
                {
                    if (lastCatalogChange.Date == DateTime.Today)
                        result.AddMainInfo("Prices precalculated today at {0:H:mm:ss} after last catalogue change: {1:H:mm:ss}", end, lastCatalogChange);
                    else
                        result.AddMainInfo("Prices precalculated at {0:yyyy-MM-dd H:mm} after last catalogue change: {1:yyyy-MM-dd H:mm}", end, lastCatalogChange);
                }

            }
            else
            {
                // Lowers the status to WITHPROBLEMS, but does not override a FAILED set by the
                // upload check.
                if (result.Status != AppCheckStatus.FAILED)
                    result.Status = AppCheckStatus.WITHPROBLEMS;
                if (lastCatalogChange.Date == DateTime.Today)
                    result.AddWarning("Price precalculation was not started after last catalog change today at {0:H:mm}", lastCatalogChange);
                else
                    result.AddWarning("Price precalculation was not started after last catalog change at {0:yyyy-MM-dd H:mm}", lastCatalogChange);
            }

            // Six separate count queries, each run on every check.
            int countRecalc4 = getProductsCountWithoutPrecalculatedPrice(shopMan);
            int countRecalc = getProductsCountWithOutdatedPrecalculatedPrice(shopMan);
            int countRecalc4prodchg = getProductsCountWithOutdatedPrecalculatedPriceByProductDiscount(shopMan);
            int countRecalc4lvl = getProductsCountWithOutdatedPrecalculatedPriceByLevelDiscount(shopMan);
            int countRecalc4Curr = getProductsCountWithOutdatedPrecalculatedPriceByCurrency(shopMan);
            int countRecalc4Setting = getProductsCountWithOutdatedPrecalculatedPriceBySetting(shopMan);
            // Products without any precalculated price are kept out of recalcNeed. They are
            // reported on their own at the next step.
            bool recalcNeed = (countRecalc + countRecalc4prodchg + countRecalc4lvl + countRecalc4Curr + countRecalc4Setting) > 0;
            bool infoIsOk = false;
            // If prices are missing, a warning is added. Otherwise, when nothing is outdated
            // either, one combined info line is added and infoIsOk stops the branch below from
            // adding a second one.
            if (countRecalc4 > 0)
                result.AddWarning("Found {0} products without precalculated price!", countRecalc4);
            else
			    if (! recalcNeed)
			    {
				    result.AddInfo("No products without precalculated price, no outdated prices found", new object[0]);
                    infoIsOk = true;
			    }
                
			



            // Example: no missing prices, 3 prices older than their product and the rest 0. That
            // gives recalcNeed true, the plain WARNING* message and then the "No products without
            // precalculated price" info.
            if (! recalcNeed) 
            {
                if (! infoIsOk)
                    result.AddInfo("No products with outdated precalculated price", new object[0]);
            }  
            else
            {
                if (countRecalc > 0)
                    result.Messages.Add(string.Format("WARNING*: Found {0} products with PRICE OLDER than last PRODUCT CHANGE. (*It is possible when only amount in store is updated.)", countRecalc));
                if (countRecalc4Setting > 0)
                    result.AddError("Found {0} products with PRICE OLDER than last PRICE-SETTING CHANGE", countRecalc4Setting);
                if (countRecalc4prodchg > 0)
                    result.AddError("Found {0} products with PRICE OLDER than last PRODUCT DISCOUNT CHANGE", countRecalc4prodchg);
                if (countRecalc4lvl > 0)
                    result.AddError("Found {0} products with PRICE OLDER than last LEVEL DISCOUNT CHANGE", countRecalc4lvl);
                if (countRecalc4Curr > 0)
                    result.AddError("Found {0} products with PRICE OLDER than last CURRENCY CHANGE", countRecalc4Curr);
                if (countRecalc4 == 0)
                    result.AddInfo("No products without precalculated price", new object[0]);
            }
        }

        static int getProductsCountWithoutPrecalculatedPrice(ShopManager shopMan)
        {
            // Counts live, non-draft, non-forbidden products of object type 4 that have at least
            // one Price row but no FinalProductPrices row. DISTINCT is needed because the Price
            // join repeats a product once per price. NOLOCK reads do not wait for locks, so the
            // count can include uncommitted rows.
            string sql = @"SELECT COUNT(DISTINCT Product.intIDProduct) 
from Product WITH (NOLOCK) 
    INNER JOIN ISObject  WITH (NOLOCK) 
            ON Product.intIDISObject = ISObject.intIDISObject 
                and ISObject.bitIsDeleted=0 
                and ISObject.intIDISObjectType=4 
                and ISObject.bitIsDraft=0
    LEFT JOIN FinalProductPrices  WITH (NOLOCK) ON FinalProductPrices.intIDProduct = Product.intIDProduct 
    LEFT JOIN Price  WITH (NOLOCK) ON Product.intIDProduct = Price.intIDProduct
WHERE FinalProductPrices.intIDProduct is null and Price.intIDPrice is not null and Product.bitForbidden=0";
            object obj = shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql);
            // COUNT always returns one row, so the scalar is a number and converts directly.
            return Convert.ToInt32(obj);
        }
        static int getProductsCountWithOutdatedPrecalculatedPrice(ShopManager shopMan)
        {
            //Produkty, ktere maji novejsi vstupni hodnoty nez mely pri posledním přepočítání ceny nebo se výsledná cena (ceny - pro všechny kategorie kupujících) nepočítala vůbec.
            //Nejednoduzsi je porovnani datumu posledni modifikaci produktu
            string sql = @"SELECT COUNT(DISTINCT FinalProductPrices.intIDProduct) 
from Product INNER JOIN ISObject 
        ON Product.intIDISObject = ISObject.intIDISObject 
            and ISObject.bitIsDeleted=0 
            and ISObject.intIDISObjectType=4 
            and ISObject.bitIsDraft=0
    INNER JOIN FinalProductPrices ON FinalProductPrices.intIDProduct = Product.intIDProduct 
WHERE FinalProductPrices.datCreatedOn < IsNull(ISObject.datChangedOn, ISObject.datCreatedOn)
    and Product.bitForbidden=0";
            object obj = shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql);
            return Convert.ToInt32(obj);
        }
        static int getProductsCountWithOutdatedPrecalculatedPriceBySetting(ShopManager shopMan)
        {
            //Produkty, ktere maji novejsi vstupni hodnoty nez mely pri posledním přepočítání ceny nebo se výsledná cena (ceny - pro všechny kategorie kupujících) nepočítala vůbec.
            //Nejednoduzsi je porovnani datumu posledni modifikaci produktu
            DateTime settingChanged = shopMan.BusinessCore.PriceModule.PriceSettingLastModification;
            string sql = @"SELECT COUNT(DISTINCT FinalProductPrices.intIDProduct) 
from Product 
    INNER JOIN ISObject 
        ON Product.intIDISObject = ISObject.intIDISObject 
            and ISObject.bitIsDeleted=0 
            and ISObject.intIDISObjectType=4 
            and ISObject.bitIsDraft=0
    INNER JOIN FinalProductPrices ON FinalProductPrices.intIDProduct = Product.intIDProduct 
WHERE FinalProductPrices.datCreatedOn < @settingChange and Product.bitForbidden=0
";
            // The date is passed as a parameter rather than formatted into the SQL text.
            object obj = shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@settingChange", settingChanged));
            return Convert.ToInt32(obj);
        }
        static int getProductsCountWithOutdatedPrecalculatedPriceByProductDiscount(ShopManager shopMan)
        {
            // Product-level discounts are restricted to those assigned to the rights holder of
            // role 1. A price is outdated if it predates the discount's last change, or predates a
            // validity start or end that has already passed. Missing validity dates default to
            // 2000-01-01 and 3000-01-01. For example, a discount valid since yesterday and a price
            // computed two days ago count, while a missing end date never counts as passed.
            string sql = @"declare @roleRightsHolderID int
select @roleRightsHolderID = intIDRightsHolder from Role where intIDRole = 1 -- role=CUSTOMER

SELECT COUNT(DISTINCT FinalProductPrices.intIDProduct) 
from Product 
    INNER JOIN ISObject 
        ON Product.intIDISObject = ISObject.intIDISObject 
            and ISObject.bitIsDeleted=0 
            and ISObject.intIDISObjectType=4 
            and ISObject.bitIsDraft=0
    INNER JOIN ProductInDiscount ON Product.intIDProduct = ProductInDiscount.intIDProduct
    INNER JOIN Discount ON ProductInDiscount.intIDDiscount = Discount.intIDDiscount
	INNER JOIN DiscountForRightsHolder WITH (NOLOCK) ON DiscountForRightsHolder.intIDDiscount = Discount.intIDDiscount and DiscountForRightsHolder.intIDRightsHolder = @roleRightsHolderID
    INNER JOIN ISObject as DiscountISO ON DiscountISO.intIDISObject = Discount.intIDISObject and DiscountISO.intIDISObjectType = 22
    INNER JOIN FinalProductPrices ON FinalProductPrices.intIDProduct = Product.intIDProduct 
WHERE (FinalProductPrices.datCreatedOn < IsNull(DiscountISO.datChangedOn, DiscountISO.datCreatedOn)  -- pred zmenou slevy
    OR (    -- pred zacatkem platnosti slevy
            IsNull(Discount.datValidSince, '2000-01-01') < GetDate() -- platnost slevy uz zacala
            and FinalProductPrices.datCreatedOn < IsNull(Discount.datValidSince, '2000-01-01') --cena spocitana pred platnosti slevy
       )
    OR ( 
            -- pred skoncenim platnosti slevy
            IsNull(Discount.datValidThru, '3000-01-01') < GetDate()  -- platnost slevy uz skoncila
            and FinalProductPrices.datCreatedOn < IsNull(Discount.datValidThru, '3000-01-01') -- ale cena spocitana pred koncem platnosti slevy
       ) 
    )
    AND Product.bitForbidden=0
            ";
            object obj = shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql);
            return Convert.ToInt32(obj);
        }

        static int getProductsCountWithOutdatedPrecalculatedPriceByLevelDiscount(ShopManager shopMan)
        {
            // Same rules as for product discounts, but the discount is reached through the
            // product's Inlevels rows and Discount.intIDLevel instead of ProductInDiscount.
            string sql = @"declare @roleRightsHolderID int
select @roleRightsHolderID = intIDRightsHolder from Role where intIDRole = 1 -- role=CUSTOMER

SELECT COUNT(DISTINCT FinalProductPrices.intIDProduct) 
from Product WITH (NOLOCK)
    INNER JOIN ISObject 
        ON Product.intIDISObject = ISObject.intIDISObject 
            and ISObject.bitIsDeleted=0 
            and ISObject.intIDISObjectType=4 
            and ISObject.bitIsDraft=0
    INNER JOIN Inlevels WITH (NOLOCK) ON Product.intIDProduct = Inlevels.intIDProduct
    INNER JOIN Discount WITH (NOLOCK) ON inlevels.intIDLevel = Discount.intIDLevel
	INNER JOIN DiscountForRightsHolder WITH (NOLOCK) ON DiscountForRightsHolder.intIDDiscount = Discount.intIDDiscount and DiscountForRightsHolder.intIDRightsHolder = @roleRightsHolderID

    INNER JOIN ISObject as DiscountISO WITH (NOLOCK) ON DiscountISO.intIDISObject = Discount.intIDISObject and DiscountISO.intIDISObjectType = 22 
    INNER JOIN FinalProductPrices WITH (NOLOCK) ON FinalProductPrices.intIDProduct = Product.intIDProduct 
WHERE (FinalProductPrices.datCreatedOn < IsNull(DiscountISO.datChangedOn, DiscountISO.datCreatedOn)  -- pred zmenou slevy
    OR (    -- pred zacatkem platnosti slevy
            IsNull(Discount.datValidSince, '2000-01-01') < GetDate() -- platnost slevy uz zacala
            and FinalProductPrices.datCreatedOn < IsNull(Discount.datValidSince, '2000-01-01') --cena spocitana pred platnosti slevy
       )
    OR ( 
            -- pred skoncenim platnosti slevy
            IsNull(Discount.datValidThru, '3000-01-01') < GetDate()  -- platnost slevy uz skoncila
            and FinalProductPrices.datCreatedOn < IsNull(Discount.datValidThru, '3000-01-01') -- ale cena spocitana pred koncem platnosti slevy
       ) 
    )
    AND Product.bitForbidden=0
            ";
            object obj = shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql);
            return Convert.ToInt32(obj);
        }
        static int getProductsCountWithOutdatedPrecalculatedPriceByCurrency(ShopManager shopMan)
        {
            // Counts products whose final price in some price context was created before that
            // context currency's last change. Only currencies that are not deleted are used.
            string sql = @"SELECT COUNT(DISTINCT Product.intIDProduct) 
from Product 
    INNER JOIN ISObject 
        ON Product.intIDISObject = ISObject.intIDISObject 
            and ISObject.bitIsDeleted=0
            and ISObject.intIDISObjectType=4 
            and ISObject.bitIsDraft=0
    INNER JOIN FinalProductPrices ON FinalProductPrices.intIDProduct = Product.intIDProduct 
    INNER JOIN PriceContextCountryCurrency as PriceContextCC ON FinalProductPrices.intIDPriceContextCC = PriceContextCC.intIDPriceContextCC
    INNER JOIN Currency ON PriceContextCC.intIDCurrency = Currency.intIDCurrency
    INNER JOIN ISObject as CurrencyISO ON Currency.intIDISObject = CurrencyISO.intIDISObject and CurrencyISO.bitIsDeleted=0 and CUrrencyISO.intIDISObjectType = 14
WHERE FinalProductPrices.datCreatedOn < IsNull(CurrencyISO.datChangedOn, CurrencyISO.datCreatedOn) 
    and FinalProductPrices.intIDInitCurrency != Currency.intIDCurrency --ceny v mene, spocitane z ceny zadane ve stejne mene, se pri zmene kurzu nemeni
    and Product.bitForbidden=0
            ";
            object obj = shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql);
            return Convert.ToInt32(obj);
        }

        void CheckCatalogUpload(ShopManager shopMan, AppCheckResult result)
        {
            // The newest catalogue exchange of any status within 14 days. If there is none, only
            // the final main-info line is added.
            ExchangeRecord lastUpload = getLastCatalogUpload(shopMan, null, 14);
            if (lastUpload != null)
            {
                ExchangeRecord lastSuccessUpload;
                // The 30-day window for the last success is wider than the 14-day window for the
                // last upload. A success from 20 days ago is still found even though the latest
                // upload failed.
                if (lastUpload.Status == EnumExchangeStatus.Success)
                    lastSuccessUpload = lastUpload;
                else
                    lastSuccessUpload = getLastCatalogUpload(shopMan, EnumExchangeStatus.Success, 30);
                ExchangeRecord lastErrorUpload = getLastCatalogUpload(shopMan, EnumExchangeStatus.Error, 14);

                TimeSpan ts = DateTime.Now - lastUpload.Time;
                // A processing upload is reported only by age. For example, 3 hours gives a
                // warning and 1 hour gives info with its start time.
                if (lastUpload.Status == EnumExchangeStatus.Processing)
                {
                    if (ts.TotalHours > 2)
                    {
                        result.AddWarning("Last upload of catalog is in process more than {0:f0} hours!", ts.TotalHours);                        
                    }                        
                    else
                        result.AddInfo("Last upload of catalog is in process since {0:H:mm}", lastUpload.Time);                                    
                }

                // A null here is possible only when the latest upload is not a success, because a
                // successful latest upload is reused above.
                if (lastSuccessUpload == null)                
                {
                    if (lastErrorUpload != null && lastUpload.Status != EnumExchangeStatus.Processing)
                    {
                        if (lastUpload.Time.Date == DateTime.Today)
                            result.AddError("Last upload of catalog FAILED at {0:H:mm}, no success in 30 days!", lastUpload.Time);
                        else
                            result.AddError("Last upload of catalog FAILED at {0:yyyy-MM-dd H:mm}, no success in 30 days!", lastUpload.Time);                        
                    }
                    else
                    {
                        result.AddWarning("No successfull upload of catalog in 30 days!");
                    }
                        
                }
                else
                {
                    // The latest upload neither succeeded nor is still running, so it is judged
                    // against the last success.
                    if (lastUpload.Status != EnumExchangeStatus.Success && lastUpload.Status != EnumExchangeStatus.Processing)
                    {
                        TimeSpan ts2 = DateTime.Now - lastSuccessUpload.Time;
                        // A success older than one day makes this an error and forces Status to
                        // FAILED. Otherwise only an Error status adds an error, and other statuses
                        // add nothing.
                        if (ts2.TotalDays > 1)
                        {
                            if (lastUpload.Time.Date == DateTime.Today)
                                result.AddError("Upload of catalog FAILED today at {0:H:mm}, last success more than {1:f0} days ago.", lastUpload.Time, ts2.TotalDays);
                            else
                                result.AddError("Upload of catalog FAILED at {0:yyyy-MM-dd H:mm}, last success more than {1:f0} days ago.", lastUpload.Time, ts2.TotalDays);
                            result.Status = AppCheckStatus.FAILED;
                        }
                        else
                        {
                            // Pokud je chyba v ranni uploadu, pak se musi kontrolovat i pozdejsi pozadavky (je poslano nove Replace nebo Append), 
                            // takze je mozna pozdejsi upload success.
                            if (lastUpload.Status == EnumExchangeStatus.Error)
                            {                            
                                if (lastUpload.Time.Date == DateTime.Today)
                                    result.AddError("Upload of catalog FAILED today at {0:H:mm}, last success at {1:yyyy-MM-dd H:mm}", lastUpload.Time, lastSuccessUpload.Time);
                                else
                                    result.AddError("Upload of catalog FAILED at {0:yyyy-MM-dd H:mm}, last success at {1:yyyy-MM-dd H:mm}", lastUpload.Time, lastSuccessUpload.Time);
                            }
                        }                    
                    }
                    else if (lastUpload.Status == EnumExchangeStatus.Success)
                    {
                        if (lastUpload.Time.Date == DateTime.Today)
                            result.AddMainInfo("Last upload of catalog SUCCEEDED today at {0:H:mm}", lastUpload.Time);
                        else
                            result.AddMainInfo("Last upload of catalog SUCCEEDED at {0:yyyy-MM-dd H:mm}", lastUpload.Time);
                    }
                }

                // kontrolovat posledni tydny, co probehlo s upload
                int errors = getCatalogUploadErrors(shopMan, 1);
                // Failures counted over the last day. Two or more give an error and exactly one
                // gives a warning. Only when there are none is the 7-day count read.
                if (errors > 0)
                {
                    if (errors > 1)
                    {
                        result.AddError("{0} uploads FAILED in 24 hours!", errors);
                    }
                    else
                    {   // test if there is Success exchange later than the error one
                        // The time is shown only when the last error upload is itself younger than
                        // 24 hours.
                        if (lastErrorUpload != null && (DateTime.Now - lastErrorUpload.Time).TotalHours < 24)
                            result.AddWarning("1 upload FAILED in 24 hours at {0:H:mm}", lastErrorUpload.Time);                            
                        else
                            result.AddWarning("1 upload FAILED in 24 hours!");                            
                    }
                }
                else
                {
                    int errors7Days = getCatalogUploadErrors(shopMan, 7);
                    if (errors7Days > 0)
                    {
                        result.AddWarning("{0} uploads FAILED in last 7 days.", errors7Days);
                    }
                    else
                        result.AddInfo("No failed uploads in last 7 days");
                }
            }
            else
            {
                // No upload in 14 days is reported as main info, not as a problem.
                result.AddMainInfo("No upload of catalog in last 14 days.");
            }
        }

        /// <summary>
        /// getLastExchange with: direct=0 and type=SETTINGS_CATALOGUE
        /// </summary>
        ExchangeRecord getLastCatalogUpload(ShopManager shopMan, EnumExchangeStatus? WithStatus, int days)
        {
            // Picks catalogue uploads in the incoming direction within the last @days days. The
            // status, when given, is appended as a number literal. Sorting by intIDRow rather than
            // datDateTime makes the most recently inserted row count as the latest.
            string sql = @"SELECT TOP 1 * 
from EXCH_Exchange 
where intExchangeDirect=@direct 
    AND (strExchangeType like 'SETTINGS_CATALOGUE%' or strExchangeType like 'ES_CATALOGUE' )
    and datDateTime > DateAdd(day, -@days, GetDate()) ";
            if (WithStatus != null)
                sql += string.Format(" AND intExchangeStatus={0}", (int) WithStatus.Value);
            // spolecny sort
            sql += " ORDER BY intIDRow desc";
            // The direction goes in as a parameter, together with @days.
            int dir = (int)EnumExchangeDirect.eedIn;
            using (SqlDataReader r = shopMan.DBEngine.ExecuteReaderTypedParams("getLastCatalogUpload", CommandType.Text, sql,
                new SqlParameter("@direct", dir),
                new SqlParameter("@days", days)
                ))
                if (r.Read())
                {
                    // The record is built from the reader's current row before the using disposes
                    // the reader.
                    ExchangeRecord x = new ExchangeRecord(r);
                    return x;
                }
            return null;
        }

        int getCatalogUploadErrors(ShopManager shopMan, int days)
        {
            // Counts only exchanges whose type equals 'SETTINGS_CATALOGUE' (LIKE without a
            // wildcard), in the incoming direction with status Error, within @days days.
            string sql = string.Format(@"SELECT count(*) from EXCH_Exchange where intExchangeDirect={0} AND strExchangeType like 'SETTINGS_CATALOGUE' and datDateTime > DateAdd(day, -@days, GetDate()) ", (int)EnumExchangeDirect.eedIn);
            sql += string.Format(" AND intExchangeStatus={0}", (int)EnumExchangeStatus.Error);
            object obj = shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql,
                    new SqlParameter("@days", days));
            return Convert.ToInt32(obj);
        }

        void CheckRules(ShopManager shopMan, AppCheckResult result)
        {
            // Counts active rules whose ISObject is not deleted.
            string sql = @"Select count(*) from ProductSaveRule 
    INNER JOIN ISObject ON ProductSaveRule.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDeleted=0
where bitActive=1";
            object obj = shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql);
            int cnt = Convert.ToInt32(obj);
            if (cnt == 0)
                result.AddMainInfo("No active product save rules found");
            else if (cnt == 1)
                result.AddInfo("{0} active product save rule found", cnt);
            else
                result.AddInfo("{0} active product save rules found", cnt);


            // novinka in2.9.0 - parametrizace
            DateTime changedOn = getLastProductSaveRulesChange(shopMan);
            // The apply state is checked only when at least one rule has a change date.
            if (changedOn > DateTime.MinValue)
            {
                DateTime appliedOn = shopMan.BusinessCore.readSVRGarbageDate("ProductSaveRules.LastFullAppliedOn", DateTime.MinValue);
                DateTime lastFullStart = shopMan.BusinessCore.readSVRGarbageDate("ProductSaveRules.LastFullStart", DateTime.MinValue);
                // Without a start marker, the applied date stands in as the start, so the first
                // test below uses it.
                if (lastFullStart == DateTime.MinValue)
                    lastFullStart = appliedOn;

                // Example with rules changed at 10:00: a start at 9:00 gives an error; a start at
                // 10:30 with the last apply finishing at 9:00 gives a warning; a start and finish
                // both after 10:00 give main info.
                if(lastFullStart < changedOn)
                    result.AddError("Full save rules apply was not started after rules change at {0:yyyy-MM-dd H:mm}!", changedOn);
                else if(appliedOn < changedOn)
                    result.AddWarning("Full save rules apply on catalog was not finished.");
                else
                    result.AddMainInfo("Full save rules applied at {0:yyyy-MM-dd H:mm}", appliedOn);

                string lastFullApplyError = shopMan.BusinessCore.readSVRGarbage("ProductSaveRules.LastFullError");
                DateTime lastFullApplyErrorDate = shopMan.BusinessCore.readSVRGarbageDate("ProductSaveRules.LastFullErrorDate", DateTime.MinValue);
                // Only errors from the last 3 days with non-empty text are reported. A missing
                // date reads as MinValue, which makes the age huge, so it is skipped.
                if (((DateTime.Now - lastFullApplyErrorDate).TotalDays < 3) && !string.IsNullOrEmpty(lastFullApplyError))                
                {
                    result.AddError("Full apply of save rules error: " + lastFullApplyError);
                }
            }            
            
        }

        static DateTime getLastProductSaveRulesChange(ShopManager shopManager)
        {
            // MAX returns NULL when the table is empty or no row has a change date. That case is
            // mapped to MinValue below.
            string sql = @"Select Max(datChangedOn) from dbo.ProductSaveRule";
            // This query goes through BusinessCore.DBEngineMod, while the other queries use
            // shopMan.DBEngine.
            object obj = shopManager.BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql);
            if (obj != null && obj != DBNull.Value)
            {
                DateTime result = Convert.ToDateTime(obj);
                return result;
            }
            else                
                return DateTime.MinValue;
        }

        static string trimError(string value)
        {
            String v = value;
            // Cuts the error text at the first stack-trace marker, trying "  v " first and then "
            // at ". It cuts only when the marker is not at position 0.
            int pos = v.IndexOf("  v ");
            if (pos == -1)
                pos = v.IndexOf("  at ");
            if (pos > 0)
                v = v.Substring(0, pos).Trim();
            // Caps the text at 350 characters. For example, a 500-character message with no marker
            // keeps its first 350 characters.
            if (v.Length > 350)
                v = v.Substring(0, 350);
            return v;
        }
        #region IAppChecker Members


        public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
        {
            // Only the synchronous RunCheck is implemented. This method always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion
    }
}
