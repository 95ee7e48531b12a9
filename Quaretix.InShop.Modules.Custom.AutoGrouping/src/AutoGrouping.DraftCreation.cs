/*
 * Builds and runs templated SQL for product grouping rules, and uses query results to create
 * missing drafts. The query methods find the grouping value of a given product or the products
 * coupled with it. Each method writes SQL containing {PLACEHOLDER} tokens, and
 * prepareTemplateQueryForStandardTables or prepareTemplateQueryForTables turns it into concrete
 * SQL. They substitute the rule's column expressions, conditions, draft conditions and language
 * IDs, and append SqlParameters to a shared list. The exec helpers join these two steps and pass
 * the finished text and parameters to the query runners. The draft-creation methods read product
 * IDs from such a query, load each product, and create, flag, save and segment a draft for each
 * one that still has none, logging the count at the end.
 */
using DynSql;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    internal partial class AutoGrouping
    {
        /// <summary>
        /// Vraci vyrobky seskupene se zadanym vyrobkem podle pravidla, u ktereho spojovaci vyrobek nemusi existovat.
        /// </summary>
        /// <param name="GivenIDProduct">ID zadaného, tedy vzorového vyrůbku</param>
        /// <param name="rule">Definice pravidla</param>
        /// <param name="rulesCount">Počet definovaných pravidel pro výrobky</param>
        /// <param name="draftMode">Mód zpracování - včetně verze draft vyrobků</param>
        private List<Tuple<int, int, bool>> getCoupledProductsListForGivenBanded_MainMayNotExists(int GivenIDProduct, GroupingRule rule, int rulesCount, EnumDraftMode draftMode)
        {
            string cmd = string.Empty;

            //Ridi se pravidlem, kde MainExists=false

            cmd = @" --CoupledProductsListForGivenBanded_MainMayNotExists
  Select DISTINCT BandedProduct.intIDProduct as intIDCoupledProduct, BandedISO.intIDRefObject, BandedISO.bitIsDraft  
  FROM Product as BandedProduct 
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase  
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and {DRAFT_BANDEDISO} 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as BandedDefPLA ON BandedDefPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
";

            // The main-product join is added only when the rule defines a main product. Without
            // it, the {DRAFT_MAINISO}, {MainGroupingField} and {MAINANDWHERE} tokens never appear
            // in the text.
            if (rule.MainSetting.IsMainProduct)

            {
                // Because this is a LEFT JOIN, a banded product stays in the result when no main
                // product matches. The main product must differ from the banded one and meet the
                // rule's main-value condition, which sits in the ON clause rather than in WHERE,
                // so it cannot drop banded rows.
                cmd += @"     LEFT JOIN (Product as MainProduct   
         INNER JOIN ISObject as MainISO ON MainProduct.intIDISObject = MainISO.intIDISObject and MainISO.bitIsDeleted=0 and {DRAFT_MAINISO} 
         INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase  
         LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase  and MainPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as MainDefPLA ON MainDefPLA.intIDProductBase = MainProduct.intIDProductBase  and MainDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
          ) ON {MainGroupingField}={MainGroupingFieldPrefix}{GroupingValueField}  
                AND MainProduct.intIDProduct <> BandedProduct.intIDProduct 
                 {MAINANDWHERE} 
";


            }

            // This INNER JOIN keeps only banded products whose grouping value equals that of the
            // given product. {WHERE} and {GIVENANDWHERE} are derived from the same rule condition,
            // so they are either both empty or both filled, and the AND never dangles. The given
            // product itself is not excluded and can appear among its own matches.
            cmd += @"     INNER JOIN (Product as GivenBandedProduct --musi obsahovat zadany produkt 
         INNER JOIN ProductBase as GivenBandedPB ON GivenBandedPB.intIDProductBase = GivenBandedProduct.intIDProductBase  
         INNER JOIN ISObject as GivenBandedISO ON GivenBandedISO.intIDISObject = GivenBandedProduct.intIDISObject and GivenBandedISO.bitIsDeleted=0  
         LEFT JOIN ProductBaseLangAttrs as GivenBandedPLA ON GivenBandedPLA.intIDProductBase = GivenBandedProduct.intIDProductBase  and GivenBandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as GivenBandedDefPLA ON GivenBandedDefPLA.intIDProductBase = GivenBandedProduct.intIDProductBase  and GivenBandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     ) ON {GroupingValueField}={GivenGroupingValueField} 
          AND GivenBandedProduct.intIDProduct=@GivenIDProduct 
 {WHERE}   
   {GIVENANDWHERE} --zadany vyrobek taky musi splnovat podminky pro seskupovani
";

            // Rows come back as (coupled product ID, intIDRefObject, bitIsDraft), in the order of
            // the SELECT columns.
            List<Tuple<int, int, bool>> retval = exec3TupleListTemplatedQuery(rule, draftMode, cmd, "getCoupledProductsListForGivenBanded_MainMayNotExists", new SqlParameter("@GivenIDProduct", GivenIDProduct));

            // Since the given product can match itself, one row under a single rule is a group of
            // one. Example: product 17 is alone with its value and rulesCount is 1, so [(17, …)]
            // becomes an empty list; with rulesCount 2 the row is kept. A null result passes
            // through unchanged.
            if (retval != null && retval.Count == 1 && rulesCount == 1)
            {
                //je-li prave jeden skupinovy vyrobek, ktery je zadany, vyradi se takovy zaznam, protoze neni uplatnitelny - seskupi se sam se sebou.
                retval = new List<Tuple<int, int, bool>>();
            }
            return retval;
        } //getCoupledProductsListForGivenBanded_MainMayNotExists


        /// <summary>
        /// Vraci hodnotu seskupovaciho pole pro zadany vyrobek podle pravidla, u ktereho je definovany spojovaci vyrobek.
        /// </summary>
        /// <param name="GivenIDProduct">ID zadaného, tedy vzorového vyrůbku</param>
        /// <param name="rule">Definice pravidla</param>
        /// <param name="rulesCount">Počet definovaných pravidel pro výrobky</param>
        /// <param name="draftMode">Mód zpracování - včetně verze draft vyrobků</param>
        private string getGroupingValueForGivenBanded_MainExists(int GivenIDProduct, GroupingRule rule, int rulesCount, EnumDraftMode draftMode)
        {
            string cmd = string.Empty;

            // With more than one rule, the HAVING filter below is left out, so a value with a
            // single joined row is still returned.
            bool isMutipleRule = (rulesCount > 1);

            // The main, banded and given products are all INNER joined. A value is found only when
            // a main product exists whose {MainGroupingField} matches, through the rule's prefix,
            // the value of a banded product and also of the given product. Grouping by the value
            // returns one row per distinct value.
            cmd = @"  Select {GroupingValueField} as GroupingValue  
  FROM Product as MainProduct   
     INNER JOIN ISObject as MainISO ON MainProduct.intIDISObject = MainISO.intIDISObject and MainISO.bitIsDeleted=0 and {DRAFT_MAINISO} 
     INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase  
     LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase  and MainPLA.intIDLanguage = {CURRENTLANGUAGEID}  
     LEFT JOIN ProductBaseLangAttrs as MainDefPLA ON MainDefPLA.intIDProductBase = MainProduct.intIDProductBase  and MainDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     INNER JOIN (Product as BandedProduct 
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase  
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and {DRAFT_BANDEDISO} 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as BandedDefPLA ON BandedDefPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     ) ON {MainGroupingField}={MainGroupingFieldPrefix}{GroupingValueField}  
     INNER JOIN (Product as GivenBandedProduct --musi obsahovat zadany produkt 
         INNER JOIN ProductBase as GivenBandedPB ON GivenBandedPB.intIDProductBase = GivenBandedProduct.intIDProductBase  
         INNER JOIN ISObject as GivenBandedISO ON GivenBandedISO.intIDISObject = GivenBandedProduct.intIDISObject and GivenBandedISO.bitIsDeleted=0  
         LEFT JOIN ProductBaseLangAttrs as GivenBandedPLA ON GivenBandedPLA.intIDProductBase = GivenBandedProduct.intIDProductBase  and GivenBandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as GivenBandedDefPLA ON GivenBandedDefPLA.intIDProductBase = GivenBandedProduct.intIDProductBase  and GivenBandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     ) ON {MainGroupingField}={MainGroupingFieldPrefix}{GivenGroupingValueField} 
          AND GivenBandedProduct.intIDProduct=@GivenIDProduct 
 WHERE MainProduct.intIDProduct <> BandedProduct.intIDProduct  
   {ANDWHERE} 
   {MAINANDWHERE} 
GROUP BY {GroupingValueField} 
";

            // For a single rule, a value needs more than one joined row. Example: one main product
            // linked to one banded product gives count 1 and is dropped; the same main product
            // with two banded products gives 2 and is kept.
            if (!isMutipleRule)
                cmd += "HAVING count(*)>1 ";


            // The method name is passed as the phase label along with the prepared text and
            // @GivenIDProduct.
            string retval = execStringTemplatedQuery(rule, draftMode, cmd, "getGroupingValueForGivenBanded_MainExists", new SqlParameter("@GivenIDProduct", GivenIDProduct));
            return retval;
        } //getGroupingValueForGivenBanded_MainExists





        /// <summary>
        /// Vraci hodnotu seskupovaciho pole pro zadany vyrobek podle pravidla, u ktereho spojovaci vyrobek nemusi existovat.
        /// </summary>
        /// <param name="GivenIDProduct">ID zadaného, tedy vzorového vyrůbku</param>
        /// <param name="rule">Definice pravidla</param>
        /// <param name="rulesCount">Počet definovaných pravidel pro výrobky</param>
        /// <param name="draftMode">Mód zpracování - včetně verze draft vyrobků</param>
        private string getGroupingValueForGivenBanded_MainMayNotExists(int GivenIDProduct, GroupingRule rule, int rulesCount, EnumDraftMode draftMode)
        {
            string cmd = string.Empty;
            bool isMutipleRule = (rulesCount > 1);

                // Unlike the MainExists variant, the main product is LEFT joined with its
                // conditions in the ON clause. A value is therefore returned for banded products
                // that share it with the given product even when no main product exists. When
                // several main products match, each adds a row to the group count.
                cmd = @"  Select {GroupingValueField} as GroupingValue  
  FROM Product as BandedProduct 
         INNER JOIN ProductBase as BandedPB ON BandedPB.intIDProductBase = BandedProduct.intIDProductBase  
         INNER JOIN ISObject as BandedISO ON BandedISO.intIDISObject = BandedProduct.intIDISObject and BandedISO.bitIsDeleted=0 and {DRAFT_BANDEDISO} 
         LEFT JOIN ProductBaseLangAttrs as BandedPLA ON BandedPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as BandedDefPLA ON BandedDefPLA.intIDProductBase = BandedProduct.intIDProductBase  and BandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     LEFT JOIN (Product as MainProduct   
         INNER JOIN ISObject as MainISO ON MainProduct.intIDISObject = MainISO.intIDISObject and MainISO.bitIsDeleted=0 and {DRAFT_MAINISO} 
         INNER JOIN ProductBase as MainPB ON MainPB.intIDProductBase = MainProduct.intIDProductBase  
         LEFT JOIN ProductBaseLangAttrs as MainPLA ON MainPLA.intIDProductBase = MainProduct.intIDProductBase  and MainPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as MainDefPLA ON MainDefPLA.intIDProductBase = MainProduct.intIDProductBase  and MainDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     ) ON {MainGroupingField}={MainGroupingFieldPrefix}{GroupingValueField}  
             and MainProduct.intIDProduct <> BandedProduct.intIDProduct 
             {MAINANDWHERE}  
     INNER JOIN (Product as GivenBandedProduct --musi obsahovat zadany produkt 
         INNER JOIN ProductBase as GivenBandedPB ON GivenBandedPB.intIDProductBase = GivenBandedProduct.intIDProductBase  
         INNER JOIN ISObject as GivenBandedISO ON GivenBandedISO.intIDISObject = GivenBandedProduct.intIDISObject and GivenBandedISO.bitIsDeleted=0  
         LEFT JOIN ProductBaseLangAttrs as GivenBandedPLA ON GivenBandedPLA.intIDProductBase = GivenBandedProduct.intIDProductBase  and GivenBandedPLA.intIDLanguage = {CURRENTLANGUAGEID}  
         LEFT JOIN ProductBaseLangAttrs as GivenBandedDefPLA ON GivenBandedDefPLA.intIDProductBase = GivenBandedProduct.intIDProductBase  and GivenBandedDefPLA.intIDLanguage = {DEFAULTLANGUAGEID}  
     ) ON {GroupingValueField}={GivenGroupingValueField} 
          AND GivenBandedProduct.intIDProduct=@GivenIDProduct 
 {WHERE}   
   {GIVENANDWHERE} --zadany vyrobek taky musi splnovat podminky pro seskupovani
 GROUP BY {GroupingValueField} 
";

            // Under a single rule, the value needs more than one row. Example: the given product
            // plus one other banded product, with no main product, gives 2 rows and the value is
            // returned. The given product alone gives 1 row and no value.
            if (!isMutipleRule)
                cmd += " HAVING count(*) > 1";

            string retval = execStringTemplatedQuery(rule, draftMode, cmd, "getGroupingValueForGivenBanded_MainMayNotExists", new SqlParameter("@GivenIDProduct", GivenIDProduct));
            return retval;
        } //getGroupingValueForGivenBanded_MainMayNotExists

        #region ExecIsListTempldate

        private List<int> execIntListTemplatedQuery(int GivenIDProduct, GroupingRule rule, EnumDraftMode draftMode, string cmd, string phase)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            string cmd2 = prepareTemplateQueryForStandardTables(cmd, rule, draftMode, DateTime.MinValue,  true, false, false, parameters);
            parameters.Add(new SqlParameter("@GivenIDProduct", GivenIDProduct));
            List<int> retval = execIntListQuery(cmd2, phase, parameters.ToArray());
            return retval;
        } //execIntListTemplatedQuery

        /// <summary>
        /// Pripravi sablonu dotazu a provede dotaz vracejici retezec.
        /// </summary>
        /// <param name="rule">definice pravidla</param>
        /// <param name="draftMode">Mod zpracovani</param>
        /// <param name="cmd">Dotaz</param>
        /// <param name="phase">Oznaceni ucelu</param>
        /// <param name="parameters">Parametry dotazu</param>
        private string execStringTemplatedQuery(GroupingRule rule, EnumDraftMode draftMode, string cmd, string phase, params SqlParameter [] parameters)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            if (parameters != null)
                _params.AddRange(parameters);
            // The templated helpers prepare with DateTime.MinValue, so no @datChangedOn is added.
            // Only the given-product table set is enabled, besides the main and banded sets.
            string cmd2 = prepareTemplateQueryForStandardTables(cmd, rule, draftMode, DateTime.MinValue, true, false, false, _params);
            string retval = execStringQuery(cmd2, phase, parameters);
            return retval;
        } //execStringTemplatedQuery

        private List<Tuple<int, int, bool>> exec3TupleListTemplatedQuery(GroupingRule rule, EnumDraftMode draftMode, string cmd, string phase, params SqlParameter[] parameters)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            if (parameters != null)
                _params.AddRange(parameters);
            string cmd2 = prepareTemplateQueryForStandardTables(cmd, rule, draftMode, DateTime.MinValue, true, false, false, _params);
            // The runner receives the extended list, so the parameters added during preparation
            // travel together with @GivenIDProduct.
            List<Tuple<int, int, bool>> retval = exec3TupleListQuery(cmd2, phase, _params.ToArray());
            return retval;
        } //exec3TupleListTemplatedQuery


        #endregion

        #region prepareQueryTemplate

        /// <summary>
        /// Pripravuje dotazovaci sablonu pro vsechny bezne pripady, na svubec nejobecnejsi reseni se nasazuje prepareTemplateQueryForTables
        /// </summary>
        /// <param name="command">Pripravovany prikaz vkladany jako sablona</param>
        /// <param name="rule">Definice pravidla</param>
        /// <param name="draftMode">Zpracovavaji se jen drafty nebo se zahrnuji i ne drafty</param>
        /// <param name="fromDate">Datum od kdy se zapocitavaji aktualizace - pouziva se u schvalovani zmen jako graniční datum</param>
        /// <param name="useGiven">Aktivuje se u dotazu generovanych pro ID zadaneho produktu</param>
        /// <param name="useSelBanded">Aktivuje se u dotazu generovanych pro spojeni ze zruseneho odberu</param>
        /// <param name="useChangeBanded">Aktivuje se u dotazu generovanych pro spojeni daneho seskupovanim na draftu</param>
        /// <param name="parameters">Parametry, ktere se budou predavat dotazu</param>
        private string prepareTemplateQueryForStandardTables(string command, GroupingRule rule, EnumDraftMode draftMode, DateTime fromDate, bool useGiven, bool useSelBanded, bool useChangeBanded, List<SqlParameter> parameters)
        {
            // The main and banded table sets are always built, using the PLA alias names that the
            // templates in this file expect. The other three sets are created only when their flag
            // is set and stay null otherwise.
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPLA", "MainDefPLA", "MainISO");
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPLA", "BandedDefPLA", "BandedISO");
            ProductTables SelBandedTables = null;
            ProductTables ChangeBandedTables = null;
            ProductTables GivenBandedTables = null;

            if (useSelBanded)
            {
                SelBandedTables = new ProductTables("SelBandedProduct", "SelBandedPB", "SelBandedPLA", "SelBandedDefPLA", "SelBandedISO");
            }

            if (useChangeBanded)
            {
                ChangeBandedTables = new ProductTables("ChangeBandedProduct", "ChangeBandedPB", "ChangeBandedPLA", "ChangeBandedDefPLA", "ChangeBandedISO");
            }

            if (useGiven)
            {
                GivenBandedTables = new ProductTables("GivenBandedProduct", "GivenBandedPB", "GivenBandedPLA", "GivenBandedDefPLA", "GivenBandedISO");
            }

            // A null set tells prepareTemplateQueryForTables to skip that set's placeholders.
            return prepareTemplateQueryForTables(command, rule, draftMode, fromDate, mainTables, bandedTables, SelBandedTables, GivenBandedTables, ChangeBandedTables, parameters);
        }

        /// <summary>
        /// Zbaveni se konkretnich nazvu tabulek ve prospch recyklace kodu
        /// </summary>
        private string prepareTemplateQueryForTables(string command, GroupingRule rule, EnumDraftMode draftMode, DateTime fromDate, ProductTables mainTables, ProductTables bandedTables, ProductTables SelBandedTables, ProductTables GivenBandedTables, ProductTables ChangeBandedTables, List<SqlParameter> parameters)
        {
            // Each placeholder is replaced by plain string substitution. A token whose table set
            // is null therefore remains in the SQL exactly as written.
            string cmd = command;

            // A fromDate of DateTime.MinValue means no date limit and adds no @datChangedOn. Of
            // the callers here, only getQueryForMissingDraftMembers passes on its caller's date.
            if (fromDate > DateTime.MinValue)
            {
                parameters.Add(new SqlParameter("@datChangedOn", fromDate));
            }

            // These two parameters are appended on every call, so a list reused across calls
            // collects them again each time. This is why getQueryForMissingDraftMembers clears its
            // list first.
            parameters.Add(new SqlParameter("@IDGroupingRule", rule.IDGroupingRule));
            // @bitIsDraft is true only for ONLYDRAFTS; every other mode gives false.
            parameters.Add(new SqlParameter("@bitIsDraft", (draftMode == EnumDraftMode.ONLYDRAFTS)));

            // The value and WHERE expressions are built against the banded aliases. The
            // given-product versions are derived from these same strings further down.
            string sqlGroupingValueField = rule.getSqlGroupingValueField(bandedTables);
            string sqlGroupingWhereCondition = rule.getSqlGroupingWhereCondition(bandedTables);
            string sqlAndGroupingWhereCondition = string.Empty;
            // An empty condition leaves both forms empty, so {WHERE} and {ANDWHERE} vanish.
            // Otherwise, for a condition c, {WHERE} becomes "WHERE c" and {ANDWHERE} becomes " AND
            // c".
            if (!string.IsNullOrEmpty(sqlGroupingWhereCondition))
            {
                sqlAndGroupingWhereCondition = " AND " + sqlGroupingWhereCondition;
                sqlGroupingWhereCondition = "WHERE " + sqlGroupingWhereCondition;
            }
            cmd = cmd.Replace("{GroupingValueField}", sqlGroupingValueField);
            // {ISDRAFT} becomes the literal 1 for ONLYDRAFTS and 0 for any other mode.
            int isdraft = 0;
            if (draftMode == EnumDraftMode.ONLYDRAFTS)
                isdraft = 1;
            cmd = cmd.Replace("{ISDRAFT}", isdraft.ToString());

            #region nepovinne tabulky
            // The Sel set fills its own value, WHERE and AND tokens. {SELANDWHERE} and
            // {ANDSELWHERE} receive the same text, so a template may use either spelling.
            if (SelBandedTables != null)
            {
                string sqlSelGroupingValueField = rule.getSqlGroupingValueField(SelBandedTables);
                string sqlSelGroupingWhereCondition = rule.getSqlGroupingWhereCondition(SelBandedTables);
                string sqlSelAndGroupingWhereCondition = string.Empty;
                if (!string.IsNullOrEmpty(sqlSelGroupingWhereCondition))
                {
                    sqlSelAndGroupingWhereCondition = " AND " + sqlSelGroupingWhereCondition;
                    sqlSelGroupingWhereCondition = "WHERE " + sqlSelGroupingWhereCondition;
                }

                cmd = cmd.Replace("{SelGroupingValueField}", sqlSelGroupingValueField);
                cmd = cmd.Replace("{SELWHERE}", sqlSelGroupingWhereCondition);
                cmd = cmd.Replace("{SELANDWHERE}", sqlSelAndGroupingWhereCondition);
                cmd = cmd.Replace("{ANDSELWHERE}", sqlSelAndGroupingWhereCondition);
            }

            // The Change set follows the same scheme and also gets its own draft condition on the
            // ChangeBandedISO alias.
            if (ChangeBandedTables != null)
            {
                string sqlChangeGroupingValueField = rule.getSqlGroupingValueField(ChangeBandedTables);
                string sqlChangeGroupingWhereCondition = rule.getSqlGroupingWhereCondition(ChangeBandedTables);
                string sqlChangeAndGroupingWhereCondition = string.Empty;
                if (!string.IsNullOrEmpty(sqlChangeGroupingWhereCondition))
                {
                    sqlChangeAndGroupingWhereCondition = " AND " + sqlChangeGroupingWhereCondition;
                    sqlChangeGroupingWhereCondition = "WHERE " + sqlChangeGroupingWhereCondition;
                }

                cmd = cmd.Replace("{ChangeGroupingValueField}", sqlChangeGroupingValueField);
                cmd = cmd.Replace("{CHANGEWHERE}", sqlChangeGroupingWhereCondition);
                cmd = cmd.Replace("{CHANGEANDWHERE}", sqlChangeAndGroupingWhereCondition);
                cmd = cmd.Replace("{ANDCHANGEWHERE}", sqlChangeAndGroupingWhereCondition);
                string draftCondition = getDraftISOCondition("ChangeBandedISO", draftMode);
                cmd = cmd.Replace("{DRAFT_CHANGEBANDEDISO}", draftCondition);
            }


            if (GivenBandedTables != null)
            {
                // The given-product expressions are not requested from the rule. They are made by
                // replacing every "Banded" in the banded text with "GivenBanded", so an expression
                // on BandedPLA.x becomes GivenBandedPLA.x. Any other "Banded" inside the
                // expression is rewritten as well.
                cmd = cmd.Replace("{GivenGroupingValueField}", sqlGroupingValueField.Replace("Banded", "GivenBanded"));
                // Only the AND form is derived for the given product, so templates place {WHERE}
                // before {GIVENANDWHERE}. When the rule has no condition, both are empty.
                cmd = cmd.Replace("{GIVENANDWHERE}", sqlAndGroupingWhereCondition.Replace("Banded", "GivenBanded"));

                string draftCondition = getDraftISOCondition("GivenBandedISO", draftMode);
                cmd = cmd.Replace("{DRAFT_GIVENBANDEDISO}", draftCondition);
            }
            #endregion

            // These run after the optional sets. The optional tokens contain these names only with
            // other text in front, such as {SELWHERE} or {GIVENANDWHERE}, so the order leaves them
            // intact.
            cmd = cmd.Replace("{WHERE}", sqlGroupingWhereCondition);
            cmd = cmd.Replace("{ANDWHERE}", sqlAndGroupingWhereCondition);

            #region main tabulka
            string sqlMainGroupingField = rule.getSqlMainGroupingField(mainTables, false);
            string sqlMainGroupingFieldPrefix = rule.getSqlMainGroupingFieldPrefix();
            // The main value condition honours the rule's default-language setting and feeds three
            // tokens: {MAINCONDITION} as is, {MAINANDWHERE} with a leading AND, and
            // {ANDMAINISNULLORCONDITION}.
            string sqlMainValueFieldCondition = rule.MainSetting.GroupingValueField.getSqlValueFieldCondition(mainTables, rule.UseDefLanguage);
            string sqlMainGroupingCondition = string.Empty;
            if (!string.IsNullOrEmpty(sqlMainValueFieldCondition))
                sqlMainGroupingCondition = " AND " + sqlMainValueFieldCondition;

            cmd = cmd.Replace("{MainGroupingField}", sqlMainGroupingField);
            cmd = cmd.Replace("{MainGroupingFieldPrefix}", sqlMainGroupingFieldPrefix);
            cmd = cmd.Replace("{MAINANDWHERE}", sqlMainGroupingCondition);
            cmd = cmd.Replace("{MAINCONDITION}", sqlMainValueFieldCondition);
            string andMainValueFieldCondition = string.Empty;
            // This keeps rows that have no left-joined main product. For a condition c it yields
            // "AND ( MainProduct.intIDProduct is null OR c) "; an empty condition yields nothing.
            if (!string.IsNullOrEmpty(sqlMainValueFieldCondition))
                andMainValueFieldCondition = "AND ( " + mainTables.Product + ".intIDProduct is null OR " + sqlMainValueFieldCondition + ") ";
            cmd = cmd.Replace("{ANDMAINISNULLORCONDITION}", andMainValueFieldCondition);
            #endregion


            // The main and banded draft conditions are substituted on every call.
            // getDraftISOCondition builds them from the alias and the draft mode.
            string mainDraftCondition = getDraftISOCondition("MainISO", draftMode);
            string bandedDraftCondition = getDraftISOCondition("BandedISO", draftMode);
            cmd = cmd.Replace("{DRAFT_MAINISO}", mainDraftCondition);
            cmd = cmd.Replace("{DRAFT_BANDEDISO}", bandedDraftCondition);

            if (SelBandedTables != null)
            {
                string selBandedDraftCondition = getDraftISOCondition("SelBandedISO", draftMode);
                cmd = cmd.Replace("{DRAFT_SELBANDEDISO}", selBandedDraftCondition);
            }
            // The current-language ID comes from the rule's language code and is written into the
            // language LEFT JOINs as a literal.
            Language langInfo = _core.GetLanguage(rule.LanguageCode);
            cmd = cmd.Replace("{CURRENTLANGUAGEID}", langInfo.IDLanguage.ToString());
            // Text occurrences of @IDGroupingRule are replaced with the rule's ID as a literal,
            // alongside the parameter of the same name added above.
            cmd = cmd.Replace("@IDGroupingRule", rule.IDGroupingRule.ToString());
            // Without the default-language option, the default-language joins get -1 instead of an
            // ID looked up from the core.
            int defaultLanguageid = -1;
            if (rule.UseDefLanguage)
            {
                defaultLanguageid = _core.GetDefaultLanguageID();
            }
            cmd = cmd.Replace("{DEFAULTLANGUAGEID}", defaultLanguageid.ToString());

            return cmd;
        } //prepareTemplateQueryForTables

        #endregion

        #region createMissingDraftProducts

        /// <summary>
        /// Pro skupiny, ktere jsou v produkci, ale zatim zadny jejich cilovy vyrole (C) nam automaticky nevytvoril draft, vytvori se ted draft
        /// </summary>
        private void createMissingDraftMainProducts(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount)
        {
            int cnt = 0;
            List<SqlParameter> parameters = new List<SqlParameter>();
            // The query builder fills the parameter list itself. It adds only @datChangedOn, and
            // only when changes is set.
            string cmd = getQueryForMissingDraftMainProducts(rule, changes, fromDate, rulesCount, parameters);
            logQuery(cmd, "createMissingDraftMainProducts");
            using (SqlDataReader reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, cmd, parameters.ToArray()))
            {

                while (reader.Read())
                {
                    // Column 0 holds the ID of the original main product.
                    int idOrig = reader.GetInt32(0);

                    Product OrigMainProduct = _core.GetProduct(idOrig, false);

                    // The query returns only products whose intIDRefObject is null, but the check
                    // is repeated on the loaded product. A product that has a draft by then is
                    // skipped and not counted.
                    if (!OrigMainProduct.HasDraftObject())
                    {
                        Product draftProduct = OrigMainProduct.GetDraftProduct(true);
                        // The draft's ISObject is flagged as autocreated before Save, so the flag
                        // is stored with the new draft.
                        draftProduct.ISObject.IsAutocreated = true;

                        draftProduct.Save();

                        // Main drafts are segmented with (true, false), while member drafts below
                        // use (false, true).
                        _core.AddProductToSegmentation(draftProduct, true, false);

                        cnt++;
                    }
                }
            }
            // cnt holds only the drafts created here, not the number of rows read.
            LogMessage("Created {0} missing main draft products", cnt);
        } //createMissingDraftMainProducts

        /// <summary>
        /// Asynchronni verze
        /// </summary>
        /// <param name="rule">Konkretni pravidlo</param>
        /// <param name="changes">Jen schvalene zmeny</param>
        /// <param name="fromDate">Schvalovat zmeny od data</param>
        /// <param name="rulesCount">Pocet definovanych pravidel</param>
        private async Task createMissingDraftMainProductsAsync(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount)
        {

            // Follows the same steps as createMissingDraftMainProducts, but awaits the reader, the
            // product load, the draft creation and the save. AddProductToSegmentation stays
            // synchronous.
            int cnt = 0;
            List<SqlParameter> parameters = new List<SqlParameter>();
            string cmd = getQueryForMissingDraftMainProducts(rule, changes, fromDate, rulesCount, parameters);
            logQuery(cmd, "createMissingDraftMainProducts");
            using (SqlDataReader reader = await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, cmd, parameters.ToArray()))
            {

                while (await reader.ReadAsync())
                {
                    int idOrig = await reader.GetFieldValueAsync<int>(0);

                    Product OrigMainProduct = await _core.GetProductAsync(idOrig, false);

                    if (!OrigMainProduct.HasDraftObject())
                    {
                        Product draftProduct = await OrigMainProduct.GetDraftProductAsync(true);
                        draftProduct.ISObject.IsAutocreated = true;

                        await draftProduct.SaveAsync();

                        _core.AddProductToSegmentation(draftProduct, true, false);

                        cnt++;
                    }

                }
            }
            LogMessage("Created {0} missing main draft products", cnt);
        } //createMissingDraftMainProductsAsync

        private string getQueryForMissingDraftMainProducts(GroupingRule rule, bool changes, DateTime dateFrom, int rulesCount, List<SqlParameter> parameters)
        {
            string cmd = string.Empty;
            // Selects main products of groupings that are neither deleted nor drafts and have no
            // draft (intIDRefObject is null). The grouping must also hold a non-draft member whose
            // intIDRefObject is greater than 0.
            cmd = @"SELECT OrigMainProduct.intIDProduct 
From   
    ProductGrouping 
     INNER JOIN Product as OrigMainProduct ON ProductGrouping.intIDMainProduct = OrigMainProduct.intIDProduct 
         INNER JOIN ISObject as OrigMainISO ON OrigMainISO.intIDISObject = OrigMainProduct.intIDISObject and OrigMainISO.bitIsDeleted=0 
         INNER JOIN ProductBase as OrigMainPB ON OrigMainPB.intIDProductBase = OrigMainProduct.intIDProductBase 
     WHERE OrigMainISO.bitIsDeleted=0   
         AND OrigMainISO.bitIsDraft=0 and OrigMainISO.intIDRefObject is null  --neni to draft a nema draft 
         AND  Exists (  -- a skupina obsahuje draft 
                SELECT * from ProductGroupingMember  
                     INNER JOIN Product ON ProductGroupingMember.intIDProduct = Product.intIDProduct 
                     INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDraft=0 and ISObject.intIDRefObject > 0 --ve skupine je clen, ktery ma draft 
                 WHERE intIDProductGrouping = ProductGrouping.intIDProductGrouping 
               ) 
                
";
            // With changes set, a grouping qualifies only if its main product or any member was
            // changed on or after @datChangedOn. IsNull falls back to the creation date for rows
            // never changed.
            if (changes)
                cmd += @"  AND ( 
    IsNull(OrigMainISO.datChangedOn, OrigMainISO.datCreatedOn) >= @datChangedOn  -- bud je zmeneny hlavni vyrobek 
     --nebo je zmeneny kterykoliv clen skupiny 
    OR Exists(  
    Select * from ProductGroupingMember 
         INNER JOIN Product ON ProductGroupingMember.intIDProduct = Product.intIDProduct 
         INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and IsNull(ISObject.datChangedOn, ISObject.datCreatedOn) >= @datChangedOn 
     WHERE intIDProductGrouping = ProductGrouping.intIDProductGrouping 
     ) 
     )";

            // The parameter is added only together with the clause that uses it, so without
            // changes the query carries no parameters.
            if (changes)
                parameters.Add(new SqlParameter("@datChangedOn", dateFrom));
            return cmd;
        } //getQueryForMissingDraftMainProducts

        #endregion

        #region createMissingDraftMembers

        private void createMissingDraftMembers(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount)
        {
            // The query comes from getQueryForMissingDraftMembers, which picks its template by
            // whether the rule defines a main product. The loop otherwise matches the main-product
            // version.
            List<SqlParameter> parameters = new List<SqlParameter>();
            string cmd = getQueryForMissingDraftMembers(rule, changes, fromDate, rulesCount, parameters);
            logQuery(cmd, "createMissingDraftMembers");
            int cnt = 0;
            using (SqlDataReader reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, cmd, parameters.ToArray()))
            {
                while (reader.Read())
                {
                    int idOrig = reader.GetInt32(0);
                    Product origProduct = _core.GetProduct(idOrig, false);

                    if(!origProduct.HasDraftObject())
                    {
                        Product draftProduct = origProduct.GetDraftProduct(true);
                        draftProduct.ISObject.IsAutocreated = true;

                        draftProduct.Save();

                        // Member drafts are segmented with (false, true), the reverse of main
                        // drafts.
                        _core.AddProductToSegmentation(draftProduct, false, true);
                        cnt++;
                    }
                }
            }
            LogMessage("Created {0} missing draft member products", cnt);
        } //createMissingDraftMembers

        /// <summary>
        /// Asynchronni varianta createMissingDraftMembers
        /// </summary>
        private async Task createMissingDraftMembersAsync(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, IAbortableAction  abortableAction)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // Opens a named sub-phase, so the progress reported below belongs to it.
            abortableAction.StartSubPhase("createMissingDraftMembers");
            // The first call builds the counting form of the same query (onlyCount true) to get
            // the total for progress reporting.
            string cmd = getQueryForMissingDraftMembers(rule, changes, fromDate, rulesCount, parameters, true);
            int missingCount = await execCountQueryAsync(cmd, parameters, "createMissingDraftMembersAsync-getMissingCount");

            // Rebuilding the row query reuses the same list. getQueryForMissingDraftMembers clears
            // it first, so the parameters from the count query are not doubled.
            cmd = getQueryForMissingDraftMembers(rule, changes, fromDate, rulesCount, parameters);
            logQuery(cmd, "createMissingDraftMembersAsync");
            int cnt = 0;
            int counter = 0;
            using (SqlDataReader reader = await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, cmd, parameters.ToArray()))
            {
                while (await reader.ReadAsync())
                {
                    int idOrig = await reader.GetFieldValueAsync<int>(0);
                    Product origProduct = await _core.GetProductAsync(idOrig, false);

                    if (!origProduct.HasDraftObject())
                    {
                        Product draftProduct = await origProduct.GetDraftProductAsync(true);
                        draftProduct.ISObject.IsAutocreated = true;

                        await draftProduct.SaveAsync();

                        _core.AddProductToSegmentation(draftProduct, false, true);
                        cnt++;
                    }
                    // counter advances for every row read, including products skipped because they
                    // already have a draft, so progress can reach missingCount while cnt stays
                    // lower. Example: 10 rows with 3 already drafted report 10 of 10 and log 7
                    // created.
                    counter++;
                    abortableAction.Progress(counter, missingCount);
                    
                }
            }
            LogMessage("Created {0} missing draft member products", cnt);
        } //createMissingDraftMembersAsync


        /// <summary>
        /// Shorthand for the row-returning form, passing onlyCount as false.
        /// </summary>
        private string getQueryForMissingDraftMembers(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, List<SqlParameter> parameters)
        {
            return getQueryForMissingDraftMembers(rule, changes, fromDate, rulesCount, parameters, false);
        }
        /// <summary>
        /// Sestavi dotaz na cleny skupin, kterym chybi draft; pri onlyCount jen pro zjisteni jejich poctu.
        /// </summary>
        private string getQueryForMissingDraftMembers(GroupingRule rule, bool changes, DateTime fromDate, int rulesCount, List<SqlParameter> parameters, bool onlyCount)
        {
            // The list is cleared because callers reuse one list for the count and row queries,
            // and the preparation below appends @IDGroupingRule and @bitIsDraft on each call.
            parameters.Clear();

            string cmd = string.Empty;

            // Both variant builders receive the cleared list together with onlyCount, which
            // selects between the counting and row-returning forms.
            if (rule.MainSetting.IsMainProduct)
                cmd = getQueryForMissingDraftMembers_MainExists(rule, changes, fromDate, rulesCount, parameters, onlyCount);
            else
                cmd = getQueryForMissingDraftMembers_NoMain(rule, changes, fromDate, rulesCount, parameters, onlyCount);



            // These aliases differ from those of prepareTemplateQueryForStandardTables (PBLA where
            // those use PLA), so the variant templates must name the language tables exactly as
            // listed here.
            ProductTables mainTables = new ProductTables("MainProduct", "MainPB", "MainPBLA", "MainDefPBLA", "MainISO");
            ProductTables bandedTables = new ProductTables("BandedProduct", "BandedPB", "BandedPBLA", "BandedDefBLA", "BandedISO");
            ProductTables SelBandedTables = new ProductTables("SelBandedProduct", "SelBandedPB", "SelBandedPBLA", "SelBandedDefPBLA", "SelBandedISO");
            ProductTables ChangeBandedTables = null;
            // The Change set, and with it the {CHANGE...} tokens and their draft condition, is
            // filled only when changes is set. The Sel set is always filled, and the given-product
            // set is never filled.
            if (changes)
                ChangeBandedTables = new ProductTables("ChangeBandedProduct", "ChangeBandedPB", "ChangeBandedPBLA", "ChangeBandedDefPBLA", "ChangeBandedISO");

            // Preparation always uses WITHDRAFTS mode, so @bitIsDraft is false and {ISDRAFT}
            // becomes 0 whatever the caller asked for. The caller's fromDate adds @datChangedOn
            // only when it is later than DateTime.MinValue.
            cmd = prepareTemplateQueryForTables(cmd, rule, EnumDraftMode.WITHDRAFTS, fromDate, mainTables, bandedTables, SelBandedTables, null, ChangeBandedTables, parameters);
            return cmd;
        } //getQueryForMissingDraftMembers
        #endregion
    }
}
