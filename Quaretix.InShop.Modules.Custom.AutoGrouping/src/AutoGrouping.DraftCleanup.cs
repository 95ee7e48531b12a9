/*
 * Builds SQL for the auto-grouping pass that finds and removes draft products and draft groupings,
 * and runs it through the shared query helpers in sync and async twins that take the same steps in
 * the same order. Two builders return query templates that still hold brace placeholders, and they
 * leave their parameter list cleared. The other commands are complete SQL over fixed tables, the
 * session temp tables #AGMainProduct, #AGCoupledProduct and #UnmodifiedDraftGroups, and the tables
 * named by TempProductGroupingTable and TempProductGroupingMemberTable. Each cancel command is a
 * select of product ids that cancelDraftProductsInSelect walks row by row, cancelling a draft
 * through its original product or marking it deleted and saving it. Removing unmodified draft
 * groupings fills #UnmodifiedDraftGroups, prunes it, cancels the drafts of what is left, flags
 * their temp rows deleted and drops the table, while RemoveProductGrouping deletes a stored
 * grouping with its members and coupled rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Shared.AppUtil;
using Quaretix.InShop.BusinessLayer.ShopManager;
using Quaretix.Util;
using System.Data.SqlTypes;
using LayoutModule;
using System.Web;
using BussinesLayer;
using Quaretix.InShop.Shared.Intf;
using System.Data.Common;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping {
    internal partial class AutoGrouping {
        /// <summary>
        /// The explicit numbers fix each member's integer value, so casts to and from int keep the
        /// same meaning even if the members are reordered.
        /// </summary>
        public enum EnumDraftMode { WITHOUTDRAFTS=0, WITHDRAFTS=1 , ONLYDRAFTS=2 };

        /// <summary>
        /// Static, so one value is shared by every AutoGrouping instance; it starts as true.
        /// </summary>
        static bool _debugEnabled = true;

        private delegate void DraftCreatedDelegate(int IDOriginal, int IDDraft, PreparedDraftGrouping preparedGrouping);

        private string getQueryForMissingDraftMembers_MainExists(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, List<SqlParameter> parameters, bool onlyCount) {
            // Clearing first means parameters left from an earlier query never go out with this
            // text.
            parameters.Clear();
            // The label is an SQL comment; the trailing \n ends it, or the Select added next would
            // be commented out as well.
            string result = "--QueryForMissingDraftMembers_MainExists \n";
            // With onlyCount the query returns a single number, the count of distinct member ids;
            // otherwise it returns one row per distinct id. For example, three non-draft products
            // matching a draft main give either 3 or three rows.
            if (onlyCount)
                result += "Select Count(DISTINCT BandedProduct.intIDProduct) \n";
            else
              result += "Select DISTINCT BandedProduct.intIDProduct \n";
            // The main side keeps only draft objects. The bracketed join nests the member product
            // with its ISObject, ProductBase and language attributes, and matches it to the main
            // product's grouping field through {MainGroupingFieldPrefix}{GroupingValueField}.
            // Language rows are LEFT JOINs, so a product without attributes in the current or
            // default language still joins.
            result += "FROM Product as MainProduct \n" +
                     "   INNER JOIN ISObject as MainISO ON MainProduct.intIDISObject = MainISO.intIDISObject and MainISO.bitIsDraft = 1 \n" +
                     "   INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase \n" +
                     "   LEFT JOIN ProductBaseLangAttrs as MainPBLA ON MainPBLA.intIDProductBase = MainProduct.intIDProductBase AND MainPBLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                     "   LEFT JOIN ProductBaseLangAttrs as MainDefPBLA ON MainDefPBLA.intIDProductBase = MainProduct.intIDProductBase AND MainDefPBLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                     "   INNER JOIN ( Product as BandedProduct \n" +
                     "      INNER JOIN ISObject as BandedISO ON BandedProduct.intIDISObject = BandedISO.intIDISObject and BandedISO.bitIsDeleted=0 and BandedISO.bitIsDraft=0  -- jen nedraftove cleny\n" +
                     "     INNER JOIN ProductBase as BandedPB ON BandedProduct.intIDProductBase = BandedPB.intIDProductBase \n" +
                     "      LEFT JOIN ProductBaseLangAttrs as BandedPBLA ON BandedProduct.intIDProductBase = BandedPBLA.intIDProductBase and BandedPBLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                     "      LEFT JOIN ProductBaseLangAttrs as BandedDefPBLA ON BandedProduct.intIDProductBase = BandedDefPBLA.intIDProductBase and BandedDefPBLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                     "       ) ON {MainGroupingFieldPrefix}{GroupingValueField} = {MainGroupingField} \n" +
                     "  -- nasledujici JOIN na vsechny seskupene hodnoty zajisti, ze se nebudou brat v potaz jednoclenne skupiny \n" +
                     "   INNER JOIN ( Select {GroupingValueField} as GroupingValue \n" +
                     "     from Product as BandedProduct \n" +
                     "          INNER JOIN ISObject as BandedISO ON BandedProduct.intIDISObject = BandedISO.intIDISObject and BandedISO.bitIsDeleted=0 and {DRAFT_BANDEDISO} \n" +
                     "         INNER JOIN ProductBase as BandedPB ON BandedProduct.intIDProductBase = BandedPB.intIDProductBase \n" +
                     "          LEFT JOIN ProductBaseLangAttrs as BandedPBLA ON BandedProduct.intIDProductBase = BandedPBLA.intIDProductBase and BandedPBLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                     "          LEFT JOIN ProductBaseLangAttrs as BandedDefPBLA ON BandedProduct.intIDProductBase = BandedDefPBLA.intIDProductBase and BandedDefPBLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                     "     {WHERE}  \n" +
                     "    GROUP BY {GroupingValueField}  \n " ;
            // Single-member groups are left out only when rulesCount is 1; the derived table
            // TFullGrouping is closed either way.
            if (rulesCount == 1) result += "  HAVING count(*) > 1    \n";
            // TFullGrouping holds one row per grouping value among products picked by
            // {DRAFT_BANDEDISO} and {WHERE}, and the inner join drops members whose value is not
            // in it. Example: with rulesCount 1, a value carried by a single product is filtered
            // out by HAVING, so no member comes back for that value.
            result += "       ) as TFullGrouping ON {MainGroupingFieldPrefix}TFullGrouping.GroupingValue = {MainGroupingField} \n";
            // With changes, TChange adds a second inner join. It keeps only the grouping values of
            // products created or changed on or after @datChangedOn, using datCreatedOn when
            // datChangedOn is null, so a group whose products all predate it returns nothing.
            if(changes) result += "  -- nasledujici JOIN zajisti, ze se berou jen skupiny obsahujici zmenene polozky  \n"+
                     "   INNER JOIN ( Select {ChangeGroupingValueField} as GroupingValue \n" +
                     "        from Product as ChangeBandedProduct \n" +
                     "             INNER JOIN ISObject as ChangeBandedISO ON ChangeBandedProduct.intIDISObject = ChangeBandedISO.intIDISObject and ChangeBandedISO.bitIsDeleted=0 and {DRAFT_CHANGEBANDEDISO} and IsNull(ChangeBandedISO.datChangedOn, ChangeBandedISO.datCreatedOn) >= @datChangedOn \n" +
                     "            INNER JOIN ProductBase as ChangeBandedPB ON ChangeBandedProduct.intIDProductBase = ChangeBandedPB.intIDProductBase \n" +
                     "             LEFT JOIN ProductBaseLangAttrs as ChangeBandedPBLA ON ChangeBandedProduct.intIDProductBase = ChangeBandedPBLA.intIDProductBase and ChangeBandedPBLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                     "             LEFT JOIN ProductBaseLangAttrs as ChangeBandedDefPBLA ON ChangeBandedProduct.intIDProductBase = ChangeBandedDefPBLA.intIDProductBase and ChangeBandedDefPBLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                     "         {CHANGEWHERE} \n" +
                     "        GROUP BY {ChangeGroupingValueField} \n" +
                     "       ) as TChange ON {MainGroupingFieldPrefix}TChange.GroupingValue = {MainGroupingField} \n";
            // The outer filter repeats the non-draft test on the member ISObject, so only
            // non-draft products come back, whatever the substituted WHERE texts add.
            result += " {WHERE} \n" +
                      " {MAINANDWHERE} \n" +
                       "  AND BandedISO.bitIsDraft=0";

            return result;
        }

        private string getQueryForMissingDraftMembers_NoMain(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, List<SqlParameter> parameters, bool onlyCount) {
            string result = "--QueryForMissingDraftMembers_NoMain \n";
            parameters.Clear();
            // Count mode uses count(DISTINCT ...) so it matches the number of rows that list mode
            // returns.
            if (onlyCount)
                result += "Select count(DISTINCT BandedProduct.intIDProduct) \n";
            else
                result += "Select DISTINCT BandedProduct.intIDProduct \n";
            // The Draft derived table is not grouped, so a value appears once per draft carrying
            // it and the joins can repeat a member; DISTINCT in both modes removes the repeats.
            // For example, two drafts with value X and one selected product give two rows per
            // member before DISTINCT.
            result += "FROM Product as SelBandedProduct \n" +
                "  INNER JOIN ISObject as SelBandedISO ON SelBandedISO.intIDISObject = SelBandedProduct.intIDISObject and (SelBandedISO.bitIsDraft=1 or SelBandedISO.intIDRefObject is null) --bud to jsou drafty nebo nemaji drafty \n" +
                "  INNER JOIN ProductBase as SelBandedPB ON SelBandedPB.intIDProductBase = SelBandedProduct.intIDProductBase \n" +
                "  INNER JOIN ProductBaseLangAttrs as SelBandedPBLA ON SelBandedPBLA.intIDProductBase = SelBandedProduct.intIDProductBase and SelBandedPBLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                "  INNER JOIN ProductBaseLangAttrs as SelBandedDefPBLA ON SelBandedDefPBLA.intIDProductBase = SelBandedProduct.intIDProductBase and SelBandedDefPBLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                "  INNER JOIN (Product as BandedProduct \n" +
                "     INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and (BandedISO.bitIsDraft=1 or BandedISO.intIDRefObject is null) \n" +
                "     INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n" +
                "     LEFT JOIN ProductBaseLangAttrs as BandedPBLA ON BandedPBLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPBLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                "     LEFT JOIN ProductBaseLangAttrs as BandedDefPBLA ON BandedDefPBLA.intIDProductBase = BandedProduct.intIDProductBase and BandedDefPBLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                "  ) ON {SelGroupingValueField} = {GroupingValueField} and BandedProduct.intIDProduct <> SelBandedProduct.intIDProduct \n" +
                "    -- nasledujici join na grupovanou skupinu draftu zajisti, ze se vyberou jen polozky skupin obsahujici draft \n" +
                "  INNER JOIN (Select {GroupingValueField} as GroupingValue \n" +
                "      FROM Product as BandedProduct \n" +
                "         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and (BandedISO.bitIsDraft=1) \n" +
                "         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n" +
                "         LEFT JOIN ProductBaseLangAttrs as BandedPBLA ON BandedPBLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPBLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                "         LEFT JOIN ProductBaseLangAttrs as BandedDefPBLA ON BandedDefPBLA.intIDProductBase = BandedProduct.intIDProductBase and BandedDefPBLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                "      {WHERE} \n" +
                "      ) as Draft ON Draft.GroupingValue = {SelGroupingFieldValue} \n";
            // With changes, the Changes table keeps only values carried by a draft or unreferenced
            // product created or changed on or after @datChangedOn, using datCreatedOn when
            // datChangedOn is null.
            if(changes) result +=
                "    -- nasledujici join na grupovanou skupinu draftu zajisti, ze se vyberou jen polozky skupin obsahujici zmenenou polozku \n" +
                "  INNER JOIN (Select {GroupingValueField} as GroupingValue \n" +
                "      FROM Product as BandedProduct \n" +
                "         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and (BandedISO.bitIsDraft=1 or BandedISO.intIDRefObject is null) and ISNULL(BandedISO.datChangedOn, BandedISO.datCreatedOn) >= @datChangedOn \n" +
                "         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase \n" +
                "         LEFT JOIN ProductBaseLangAttrs as BandedPBLA ON BandedPBLA.intIDProductBase = BandedProduct.intIDProductBase and BandedPBLA.intIDLanguage = {CURRENTLANGUAGEID} \n" +
                "         LEFT JOIN ProductBaseLangAttrs as BandedDefPBLA ON BandedDefPBLA.intIDProductBase = BandedProduct.intIDProductBase and BandedDefPBLA.intIDLanguage = {DEFAULTLANGUAGEID} \n" +
                "      {WHERE} \n" +
                "      ) as Changes ON Changes.GroupingValue = {SelGroupingFieldValue} \n";
            result += "  {WHERE}    \n" +
                      "  {SELANDWHERE}    \n";
            return result;
        }

        /// <summary>
        /// The CASE over EXISTS yields exactly one row holding 1 or 0. It is 1 when at least one
        /// product's ISObject is a non-deleted draft, and EXISTS stops at the first match instead
        /// of counting.
        /// </summary>
        private static string getCommandForExistDraftProducts() {
            return "select case when exists(Select * from Product INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDraft=1 and ISObject.bitIsDeleted=0) then 1 else 0 end";
        }

        /// <summary>
        /// Any value from execCountQuery other than 1 counts as false.
        /// </summary>
        private bool ExistDraftProducts() {
            var cmd = getCommandForExistDraftProducts();

            int iValue = execCountQuery(cmd);
            return (iValue == 1);
        }

        /// <summary>
        /// Async twin of ExistDraftProducts over the same command.
        /// </summary>
        private async Task<bool> ExistDraftProductsAsync() {
            var cmd = getCommandForExistDraftProducts();

            int iValue = await execCountQueryAsync(cmd);
            return (iValue == 1);
        }

        /// <summary>
        /// Cancels leftover autocreated drafts in two passes. The first takes those coupled to a
        /// product listed in #AGMainProduct. The second takes those linked to members flagged
        /// deleted in temp groupings without a main product. #AGMainProduct, #AGCoupledProduct and
        /// both grouping temp tables must exist in the session before this runs.
        /// </summary>
        private void cancelUnnecessaryDraftMemberProducts() {
            var cmd = getCommand1ForCancelUnnecessaryDraftMemberProducts();

            cancelDraftProductsInSelect(cmd, "cancelUnnecessaryDraftMemberProducts-with main product");

            cmd = getCommand2ForCancelUnnecessaryDraftMemberProducts();

            cancelDraftProductsInSelect(cmd, "cancelUnnecessaryDraftMemberProducts-without main product");
        }

        /// <summary>
        /// Async twin with the same two passes in the same order; the second starts only after
        /// every draft of the first has been handled.
        /// </summary>
        private async Task cancelUnnecessaryDraftMemberProductsAsync() {
            var cmd = getCommand1ForCancelUnnecessaryDraftMemberProducts();

            await cancelDraftProductsInSelectAsync(cmd, "cancelUnnecessaryDraftMemberProducts-with main product");

            cmd = getCommand2ForCancelUnnecessaryDraftMemberProducts();

            await cancelDraftProductsInSelectAsync(cmd, "cancelUnnecessaryDraftMemberProducts-without main product");
        }

        /// <summary>
        /// Selects stored members of a grouping whose temp copy has no main product. A member
        /// qualifies when a member of the same grouping is flagged deleted in the temp member table
        /// and an autocreated CoupledProduct row couples that deleted member to it. Only
        /// non-deleted, autocreated drafts without user modifications qualify. Nothing removes
        /// repeats, so a draft coupled to two deleted members is returned twice.
        /// </summary>
        private string getCommand2ForCancelUnnecessaryDraftMemberProducts() {
            return "Select DraftProduct.intIDProduct \n" +
           " FROM   " + TempProductGroupingTable + " as SelectedGrouping   \n" +
           "   INNER JOIN " + TempProductGroupingMemberTable + " as DeletedMembers ON SelectedGrouping.intIDProductGrouping = DeletedMembers.intIDProductGrouping  and DeletedMembers.bitIsDeleted=1 \n" +
           "   INNER JOIN ProductGroupingMember as PrevMembers ON SelectedGrouping.intIDProductGrouping = PrevMembers.intIDProductGrouping   --puvodni clenove stejne skupiny \n" +
           "   INNER JOIN CoupledProduct  \n" +
           "        ON  (DeletedMembers.intIDProduct = CoupledProduct.intIDProduct and CoupledProduct.intIDCoupledProduct = PrevMembers.intIDProduct)  \n" +
           "   INNER JOIN Product as DraftProduct ON PrevMembers.intIDProduct = DraftProduct.intIDProduct  \n" +
           "   INNER JOIN ISObject as DraftISO ON DraftISO.intIDISObject = DraftProduct.intIDISObject and DraftISO.bitIsDeleted=0 and DraftISO.bitIsDraft=1 and DraftISO.bitHasUserModifications=0 and DraftISO.bitIsAutocreated=1 \n" +
           "WHERE CoupledProduct.bitAutocreated=1  AND SelectedGrouping.intIDMainProduct IS NULL ";
        }

        /// <summary>
        /// Selects autocreated, unmodified, non-deleted drafts that CoupledProduct couples with
        /// intSignificance 7 to a product in #AGMainProduct, when #AGCoupledProduct has no row for
        /// the same product and coupled-product pair. The LEFT JOIN tested with TNew.intIDProduct
        /// is null is the anti-join. For example, a stored pair (10, 55) with #AGCoupledProduct
        /// holding only (10, 56) returns 55.
        /// </summary>
        private static string getCommand1ForCancelUnnecessaryDraftMemberProducts() {
            string result = "Select DraftProduct.intIDProduct  \n" +
           "FROM CoupledProduct \n" +
           "   INNER JOIN Product as DraftProduct ON CoupledProduct.intIDCoupledProduct = DraftProduct.intIDProduct \n" +
           "   INNER JOIN ISObject as DraftISO ON DraftProduct.intIDISObject = DraftISO.intIDISObject and DraftISO.bitIsDeleted=0 and DraftISO.bitIsDraft=1 and DraftISO.bitHasUserModifications=0 and DraftISO.bitIsAutocreated=1 --rusit se budou jen automaticky vytvorene bez uzivatelskych zmen \n" +
           "   INNER JOIN #AGMainProduct ON CoupledProduct.intIDProduct = #AGMainProduct.intIDProduct \n" +
           "   LEFT JOIN #AGCoupledProduct as TNew WITH (TABLOCK) ON TNew.intIDProduct= CoupledProduct.intIDProduct  \n" +
           "       and TNew.intIDCoupledProduct = CoupledProduct.intIDCoupledProduct  \n" +
           "       and CoupledProduct.intSignificance = 7    \n" +
           "WHERE CoupledProduct.intSignificance = 7 and TNew.intIDProduct is null     "  ;
            return result;
        }

        /// <summary>
        /// Runs a select whose first column holds draft product ids and handles each row while the
        /// reader stays open. A draft with an original object is cancelled by calling
        /// CancelDraftObject on the original product; a draft without one is marked deleted and
        /// saved. The first column must be a non-null int, since GetInt32 reads it. cnt counts rows
        /// read, so a repeated id is counted, and handled, once per row.
        /// </summary>
        private void cancelDraftProductsInSelect(String cmd, string phase, params SqlParameter[] sqlParameters) {
            logQuery(cmd, phase);

            int cnt = 0;
            // The using block closes the reader even if handling a row throws; the exception then
            // ends the loop and skips the log line.
            using (var reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, cmd, sqlParameters)) {
                while (reader.Read()) {
                    int idDraftProduct = reader.GetInt32(0);
                    var draftProduct = _core.GetProduct(idDraftProduct, false);
                    if (draftProduct.HasOriginalObject()) {
                        Product origProduct = draftProduct.GetOriginalObject() as Product;
                        origProduct.CancelDraftObject();
                    }
                    else {
                        draftProduct.SignedAsDeleted(true);
                        draftProduct.Save();
                    }
                    cnt++;
                }
            }
            LogMessage("Cancelled {0} draft products", cnt);
        }

        /// <summary>
        /// Async twin of cancelDraftProductsInSelect; each row is read and handled, with every call
        /// awaited, before the next read starts.
        /// </summary>
        private async Task cancelDraftProductsInSelectAsync(String cmd, string phase, params SqlParameter[] sqlParameters) {
            logQuery(cmd, phase);

            int cnt = 0;
            using (var reader = await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, cmd, sqlParameters)) {
                while (await reader.ReadAsync()) {
                    int idDraftProduct = await reader.GetFieldValueAsync<int>(0);
                    var draftProduct = _core.GetProduct(idDraftProduct, false);
                    if (draftProduct.HasOriginalObject()) {
                        Product origProduct = draftProduct.GetOriginalObject() as Product;
                        await origProduct.CancelDraftObjectAsync();
                    }
                    else {
                        draftProduct.SignedAsDeleted(true);
                        await draftProduct.SaveAsync();
                    }
                    cnt++;
                }
            }
            LogMessage("Cancelled {0} draft products", cnt);
        }

        /// <summary>
        /// Picks draft groupings from the temp grouping table that have no user-modified draft
        /// member or main draft. It removes those whose linked stored grouping differs in size or
        /// that link to several stored groupings. It then cancels the drafts of the rest and flags
        /// their temp rows deleted. The steps run in a fixed order: fill, prune, cancel, flag
        /// members, flag groupings, drop. The cancel select reads #UnmodifiedDraftGroups, so it
        /// must come before the drop.
        /// </summary>
        private void removeDraftGroupingsWithoutModifications() {
            // One column with a primary key: a grouping id can be listed only once, and the fill
            // fails if the temp grouping table holds the same id twice.
            var cmd = "create table #UnmodifiedDraftGroups (intIDProductGrouping int not null primary key) ";
            execQuery(cmd, null, "removeDraftGroupingsWithoutModifications-creating temp table");
            writeTableToLog("#UnmodifiedDraftGroups", 100, null);

            cmd = getCommand1ForRemoveDraftGroupingsWithoutModifications();
            execQuery(cmd, null, "removeDraftGroupingsWithoutModifications-fill table #UnmodifiedDraftGroups");
            writeTableToLog("#UnmodifiedDraftGroups", 100, null);

            // A count of 0 means no grouping qualified, so every later step would find nothing to
            // do.
            int cnt = execCountQuery("Select count(*) from #UnmodifiedDraftGroups");
            // Returning early here or at the next check drops #UnmodifiedDraftGroups first,
            // so a later create table with the same name works in that session.
            if (cnt == 0) {
                execQuery("Drop table #UnmodifiedDraftGroups", null, "ruseni temp tabulky #UnmodifiedDraftGroups");
                return;
            }


            // Prune step: after it, only groupings whose drafts were not found to differ from
            // their stored grouping remain to be cancelled.
            cmd = getCommand2ForRemoveDraftGroupingsWithoutModifications();
            execQuery(cmd, 0, "removeDraftGroupingsWithoutModifications-removing modified members count from #UnmodifiedDraftGroups ");
            writeTableToLog("#UnmodifiedDraftGroups", 100, null);

            cnt = execCountQuery("Select count(*) from #UnmodifiedDraftGroups");
            if (cnt == 0) {
                execQuery("Drop table #UnmodifiedDraftGroups", null, "ruseni temp tabulky #UnmodifiedDraftGroups");
                return;
            }


            // Cancels both the main product and every temp member of each remaining grouping.
            cmd = getCommand3ForRemoveDraftGroupingsWithoutModifications();
            cancelDraftProductsInSelect(cmd, "removeDraftGroupingsWithoutModifications-cancelling unnecessary draft products");

            // Members and then groupings are flagged bitIsDeleted=1 rather than removed from the
            // temp tables.
            cmd = getCommand4ForRemoveDraftGroupingsWithoutModifications();
            execQuery(cmd, 0, "mazani z tabulky " + TempProductGroupingMemberTable + " zaznamy nepotrebnych skupin");

            cmd = getCommand5ForRemoveDraftGroupingsWithoutModifications();
            execQuery(cmd, 0, "mazani z tabulky " + TempProductGroupingTable + " zaznamy nepotrebnych skupin");

            execQuery("Drop table #UnmodifiedDraftGroups", null, "ruseni temp tabulky #UnmodifiedDraftGroups");
        }

        /// <summary>
        /// Async twin of removeDraftGroupingsWithoutModifications with the same step order and the
        /// same early returns, which also drop #UnmodifiedDraftGroups before returning.
        /// </summary>
        private async Task removeDraftGroupingsWithoutModificationsAsync() {
            var cmd = "create table #UnmodifiedDraftGroups (intIDProductGrouping int not null primary key) ";
            await execQueryAsync(cmd, null, "removeDraftGroupingsWithoutModifications-creating temp table");
            await writeTableToLogAsync("#UnmodifiedDraftGroups", 100, null);

            cmd = getCommand1ForRemoveDraftGroupingsWithoutModifications();
            await execQueryAsync(cmd, null, "removeDraftGroupingsWithoutModifications-fill table #UnmodifiedDraftGroups");
            await writeTableToLogAsync("#UnmodifiedDraftGroups", 100, null);

            int cnt = await execCountQueryAsync("Select count(*) from #UnmodifiedDraftGroups");
            if (cnt == 0) {
                await execQueryAsync("Drop table #UnmodifiedDraftGroups", null, "ruseni temp tabulky #UnmodifiedDraftGroups");
                return;
            }


            cmd = getCommand2ForRemoveDraftGroupingsWithoutModifications();
            await execQueryAsync(cmd, 0, "removeDraftGroupingsWithoutModifications-removing modified members count from #UnmodifiedDraftGroups ");
            await writeTableToLogAsync("#UnmodifiedDraftGroups", 100, null);

            cnt = await execCountQueryAsync("Select count(*) from #UnmodifiedDraftGroups");
            if (cnt == 0) {
                await execQueryAsync("Drop table #UnmodifiedDraftGroups", null, "ruseni temp tabulky #UnmodifiedDraftGroups");
                return;
            }


            cmd = getCommand3ForRemoveDraftGroupingsWithoutModifications();
            // Awaited, so the flags below are written only after every listed draft has been
            // handled.
            await cancelDraftProductsInSelectAsync(cmd, "removeDraftGroupingsWithoutModifications-cancelling unnecessary draft products");

            cmd = getCommand4ForRemoveDraftGroupingsWithoutModifications();
            await execQueryAsync(cmd, 0, "mazani z tabulky " + TempProductGroupingMemberTable + " zaznamy nepotrebnych skupin");

            cmd = getCommand5ForRemoveDraftGroupingsWithoutModifications();
            await execQueryAsync(cmd, 0, "mazani z tabulky " + TempProductGroupingTable + " zaznamy nepotrebnych skupin");

            await execQueryAsync("Drop table #UnmodifiedDraftGroups", null, "ruseni temp tabulky #UnmodifiedDraftGroups");
        }

        /// <summary>
        /// Flags each temp grouping row listed in #UnmodifiedDraftGroups as deleted; rows that are
        /// not listed are untouched.
        /// </summary>
        private string getCommand5ForRemoveDraftGroupingsWithoutModifications() {
            return "Update " + TempProductGroupingTable + " \n" +
            "  SET bitIsDeleted= 1 \n" +
            "FROM " + TempProductGroupingTable + " \n" +
            "   INNER JOIN #UnmodifiedDraftGroups ON " + TempProductGroupingTable + ".intIDProductGrouping = #UnmodifiedDraftGroups.intIDProductGrouping \n";
        }

        /// <summary>
        /// Flags the temp member rows of the listed groupings as deleted, matched by grouping id.
        /// </summary>
        private string getCommand4ForRemoveDraftGroupingsWithoutModifications() {
            return "UPDATE " + TempProductGroupingMemberTable + " \n" +
            "  SET bitIsDeleted=1 \n" +
            "FROM " + TempProductGroupingMemberTable + "  \n" +
            "   INNER JOIN #UnmodifiedDraftGroups ON " + TempProductGroupingMemberTable + ".intIDProductGrouping = #UnmodifiedDraftGroups.intIDProductGrouping \n";
        }

        /// <summary>
        /// Lists the ids to cancel: the non-null main product of each remaining grouping, then
        /// every temp member of it. UNION ALL keeps repeats, so an id that is both a main product
        /// and a member, or sits in two groupings, is listed twice.
        /// </summary>
        private string getCommand3ForRemoveDraftGroupingsWithoutModifications() {
            return "SELECT intIDMainProduct from #UnmodifiedDraftGroups INNER JOIN " + TempProductGroupingTable + " as tmpProductGrouping ON #UnmodifiedDraftGroups.intIDProductGrouping = tmpProductGrouping.intIDProductGrouping WHERE intIDMainProduct is not null \n" +
                   "UNION ALL \n" +
                   "Select tmpProductGroupingMember.intIDProduct \n" +
                   "from #UnmodifiedDraftGroups \n" +
                   "   INNER JOIN " + TempProductGroupingMemberTable + " as tmpProductGroupingMember ON #UnmodifiedDraftGroups.intIDProductGrouping = tmpProductGroupingMember.intIDProductGrouping \n";
        }

        /// <summary>
        /// EquivGrouping links each temp grouping's draft members, through ISObject.intIDRefObject,
        /// to stored ProductGroupingMember rows. It counts the links and the distinct stored
        /// groupings and keeps the lowest grouping id, while OrigGrouping counts members of
        /// non-draft stored groupings. A row is deleted when those counts differ or the drafts link
        /// to more than one stored grouping. Example: drafts 101 and 102 linked into stored
        /// grouping 40 give 2 links, so the row is deleted if 40 has 3 members and stays if it has
        /// 2. All joins are inner, so a grouping with no linked draft stays.
        /// </summary>
        private string getCommand2ForRemoveDraftGroupingsWithoutModifications() {
            return "DELETE #UnmodifiedDraftGroups  \n" +
            "FROM #UnmodifiedDraftGroups \n" +
            "    INNER JOIN (     \n" +
            "        SELECT tmpMembers.intIDProductGrouping, count(*) as PocetVsechClenu  \n" +
            "        FROM " + TempProductGroupingMemberTable + " as tmpMembers \n" +
            "        GROUP BY tmpMembers.intIDProductGrouping \n" +
            "     ) as SpocitaneDrafty  ON SpocitaneDrafty.intIDProductGrouping = #UnmodifiedDraftGroups.intIDProductGrouping   \n" +
            "    INNER JOIN ( --spocitane prvky sparovane s originalni skupinou  \n" +
            "      Select tmpProductGroupingMember.intIDProductGrouping, Count(*) as PocetSparovanychDraftu, Count(distinct ProductGroupingMember.intIDProductGrouping) as PocetOriginalnichSkupin, MIn(ProductGroupingMember.intIDProductGrouping) as IDOrigGrouping  \n" +
            "      FROM " + TempProductGroupingMemberTable + " as tmpProductGroupingMember   \n" +
            "       INNER JOIN Product ON tmpProductGroupingMember.intIDProduct = Product.intIDProduct \n" +
            "       INNER JOIN ISObject ON Product.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDraft=1   \n" +
            "       INNER JOIN ProductGroupingMember ON ISObject.intIDRefObject = ProductGroupingMember.intIDProduct  \n" +
            "      GROUP BY tmpProductGroupingMember.intIDProductGrouping   \n" +
            "      HAVING  Count(distinct ProductGroupingMember.intIDProductGrouping) >= 1 --sparovani musi probehnout jen s jednou originalni skupinou \n" +
            "     ) as EquivGrouping ON #UnmodifiedDraftGroups.intIDProductGrouping = EquivGrouping.intIDProductGrouping   \n" +
            "    INNER JOIN ( --\n" +
            "         Select OrigProductGrouping.intIDProductGrouping, count(*) as OrigPocetClenu \n" +
            "         FROM ProductGrouping as OrigProductGrouping \n" +
            "             INNER JOIN ProductGroupingMember ON OrigProductGrouping.intIDProductGrouping = ProductGroupingMember.intIDProductGrouping \n" +
            "         WHERE OrigProductGrouping.bitIsDraft = 0 \n" +
            "         GROUP BY OrigProductGrouping.intIDProductGrouping \n" +
            "     ) as OrigGrouping ON OrigGrouping.intIDProductGrouping = EquivGrouping.IDOrigGrouping \n" +
            "where (OrigGrouping.OrigPocetClenu != EquivGrouping.PocetSparovanychDraftu or EquivGrouping.PocetOriginalnichSkupin > 1) \n";
        }

        /// <summary>
        /// Fills #UnmodifiedDraftGroups with each temp grouping that has no temp member whose
        /// product is a draft with user modifications. Its main product must be missing, not a
        /// draft, or a draft without user modifications. Both LEFT JOINs act as anti-joins tested
        /// in WHERE. For example, a grouping with an unmodified main draft and no modified member
        /// is inserted, while a single modified draft member keeps it out.
        /// </summary>
        private string getCommand1ForRemoveDraftGroupingsWithoutModifications() {
            return "insert into #UnmodifiedDraftGroups (intIDProductGrouping)  \n" +
            "Select tmpProductGrouping.intIDProductGrouping  \n" +
            " FROM " + TempProductGroupingTable + " as tmpProductGrouping  \n" +
            "    LEFT JOIN (" + TempProductGroupingMemberTable + " as tmpProductGroupingMember   \n" +
            "       INNER JOIN Product ON tmpProductGroupingMember.intIDProduct = Product.intIDProduct \n" +
            "       INNER JOIN ISObject ON Product.intIDISObject = ISObject.intIDISObject and ISObject.bitIsDraft=1 and ISObject.bitHasUserModifications=1  \n" +
            "     ) ON tmpProductGrouping.intIDProductGrouping = tmpProductGroupingMember.intIDProductGrouping  \n" +
            "    LEFT JOIN (Product as MainProduct  \n" +
            "       INNER JOIN ISObject as MainISO ON MainProduct.intIDISObject = MainISO.intIDISObject and MainISO.bitIsDraft=1   \n" +
            "       INNER JOIN ProductBase MainPB ON MainProduct.intIDProductBase = MainPB.intIDProductBase   \n" +
            "      ) ON tmpProductGrouping.intIDMainProduct = MainProduct.intIDProduct  \n" +
            " WHERE tmpProductGroupingMember.intIDProduct IS NULL  -- jen skupiny s neexistujicimi uzivatelem zmenenymi produkty \n" +
            "    AND (MainISO.intIDISObject is null OR MainISO.bitHasUserModifications = 0) --a bez hlavniho produktu nebo s nezmenenym hlavnim produktem \n" +
            " \n";
        }


        /// <summary>
        /// Deletes one stored grouping in three statements. First go CoupledProduct rows with
        /// intSignificance 7 whose coupled product is a member of the grouping, then the grouping's
        /// members, then the grouping row. The coupled rows are found through the members, so they
        /// must go first. An id with no grouping deletes nothing. The first delete matches on the
        /// coupled product only, so those rows go whatever product owns them.
        /// </summary>
        internal void RemoveProductGrouping(int idProductGrouping, string context) {
            string cmd = "Delete CoupledProduct from ProductGroupingMember  \n" +
                " INNER JOIN CoupledProduct ON CoupledProduct.intIDCoupledProduct = ProductGroupingMember.intIDProduct and CoupledProduct.intSignificance=7 \n" +
                "WHERE ProductGroupingMember.intIDProductGrouping=@IDProductGrouping \n";
            List<SqlParameter> pars = new List<SqlParameter>();
            pars.Add(new SqlParameter("@IDProductGrouping", idProductGrouping));
            execQuery(cmd, pars, context + "-RemoveProductGrouping.Deleting CoupledProducts");

            // Each statement gets a new list and a new SqlParameter, because one SqlParameter
            // object can belong to only one SqlCommand's parameter collection at a time.
            pars = new List<SqlParameter>();
            pars.Add(new SqlParameter("@IDProductGrouping", idProductGrouping));
            cmd = "Delete from ProductGroupingMember where intIDProductGrouping = @IDProductGrouping";
            execQuery(cmd, pars, context + "-RemoveProductGrouping.Deleting ProductGroupingMember");

            pars = new List<SqlParameter>();
            pars.Add(new SqlParameter("@IDProductGrouping", idProductGrouping));
            cmd = "Delete from ProductGrouping where intIDProductGrouping = @IDProductGrouping";
            execQuery(cmd, pars, context + "-RemoveProductGrouping.Deleting ProductGrouping");
        }


    }
}
