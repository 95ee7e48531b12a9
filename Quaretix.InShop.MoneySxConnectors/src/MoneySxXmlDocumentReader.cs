/*
 * Builds the SQL text and parameters that the base SqlAsXmlDocumentReader runs for one shop.
 * getFormatedQuery fills a query template: first the positional slots for the column and the shop
 * database name, then every [:Name:] placeholder from a dictionary. PrepareParamsQueryWhere builds
 * that dictionary from the flag, own-field and store mappings and the connector preferences, and
 * CreateSqlParameters builds the parameter list in the same way. Both results are cached on the
 * shared SQL provider, so they are computed on first use and reused by later queries through that
 * provider. getLastTransferParameterValue depends on CreateSqlParameters having run and on
 * @LastTransfer staying first in the list.
 */
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataHolderEntity;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using static Quaretix.InShop.MoneySxConnectors.MoneySxPropertyPrefixMapping;

namespace Quaretix.InShop.MoneySxConnectors
{
    internal class MoneySxXmlDocumentReader : SqlAsXmlDocumentReader
    {
        /// <summary>
        /// Typed reference used to read the connector's Configuration (language and store mappings)
        /// and its LastTransfer.
        /// </summary>
        private MoneySxConnector _connector;
        /// <summary>
        /// Fetched once in the constructor. It supplies the shop name and GUID, the feature
        /// switches and preferences, and the two caches this class fills.
        /// </summary>
        private MoneySxSQLDataProvider _sqlProvider;

        #region Constructor Of Class
        public MoneySxXmlDocumentReader(MoneySxConnector connector)
            : base(connector)
        {
            this._connector = connector;
            this._sqlProvider = this._connector.getSqlDataProvider();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// string.Format runs first, so the template must escape literal braces as {{ and }}; it
        /// may use {0} for Column and {1} for the shop database name. Fragments substituted
        /// afterwards are never parsed as format items, so braces inside them need no escaping.
        /// </summary>
        override public string getFormatedQuery(string Query, string Column)
        {
            string result = string.Format(Query, Column, _sqlProvider.eShopDbName);
            result = result.Replace("[:eShopDbName:]", _sqlProvider.eShopDbName);
            // The placeholder dictionary is built only when the provider has none yet. Preference
            // or mapping changes made later are not seen until SqlQueryFormatedData is set back to
            // null.
            if (_sqlProvider.SqlQueryFormatedData == null) _sqlProvider.SqlQueryFormatedData = PrepareParamsQueryWhere();
            // Replace is ordinal and case-sensitive, so a template placeholder must match its key
            // exactly, including [:userDataParams:] with a lower-case u. Every key is present, so
            // a placeholder whose feature is off becomes an empty string rather than staying in
            // the SQL.
            foreach (var item in _sqlProvider.SqlQueryFormatedData.Keys) result = result.Replace(item, _sqlProvider.SqlQueryFormatedData[item]);
            return result;
        }

        /// <summary>
        /// The two mapping loops first gather column lists into the Flags, UserData and PlusPriznak
        /// variables. The PLUS block afterwards wraps the two PlusPriznak lists into full LEFT JOIN
        /// subqueries, overwriting those variables, so the loops must run before that block.
        /// </summary>
        private Dictionary<string, string> PrepareParamsQueryWhere()
        {
            Dictionary<string, string> Result = new Dictionary<string, string>();

            string FlagsParams = string.Empty;
            string FlagsQuery = string.Empty;
            string UserDataParams = string.Empty;
            string UserDataQuery = string.Empty;
            // Within this method, mappings whose ExternalCode starts with none of these four
            // prefixes add nothing to any fragment.
            string prefixFlags = MoneySxPropertyPrefixMapping.EnumToPrefix(ePropertyMapping.ProductKey);
            string prefixUserData = MoneySxPropertyPrefixMapping.EnumToPrefix(ePropertyMapping.UserData);

            // Eshop x Order and Invoice
            string ImportInvoiceWithCustomerQuery = string.Empty;
            string ImportInvoiceWithCustomerWhere = string.Empty;
            string ImportOrderWithCustomerQuery = string.Empty;
            string ImportOrderWithCustomerWhere = string.Empty;

            // PLUS
            string PlusProductQuery = string.Empty;
            string PlusProductWhere = string.Empty;

            string PlusProductStavAndTypParams = string.Empty;
            string PlusProductStavAndTypQuery = string.Empty;
            string PlusProductStavAndTypWhere = string.Empty;

            string PlusPriznakBoolParams = string.Empty;
            string PlusPriznakBoolQuery = string.Empty;
            string PlusPriznakBoolWhere = string.Empty;

            string PlusPriznakParams = string.Empty;
            string PlusPriznakQuery = string.Empty;
            string PlusPriznakWhere = string.Empty;

            string PlusProductNazevPopisParams = string.Empty;
            string PlusProductNazevPopisQuery = string.Empty;
            string PlusProductNazevPopisWhere = string.Empty;

            string PlusParametrParams = string.Empty;
            string PlusParametrQuery = string.Empty;
            string PlusParametrWhere = string.Empty;

            string CustomerGroupQuery = string.Empty;
            string CustomerGroupWhere = string.Empty;

            // for Storeroom fileds and queries
            string StoreroomsColumn = string.Empty;
            string StoreroomsQuery = string.Empty;

            // for PLUS pozice
            string PlusKategorieParams = string.Empty;
            string PlusKategorieQuery = string.Empty;
            string PlusKategorieWhere = string.Empty;

            // PRIZNAK Prefix
            string prefixFLUSPriznakBool = MoneySxPropertyPrefixMapping.EnumToPrefix(ePropertyMapping.ProductPLUSPriznakBool);
            string prefixFLUSPriznak = MoneySxPropertyPrefixMapping.EnumToPrefix(ePropertyMapping.ProductPLUSPriznak);

            string CreateDateLimitWhere = string.Empty;

            // Each flag mapping starting with "__PK__" becomes one aggregated column that is 1
            // when the product has a flag with that code. For example, "__PK__Akce" with
            // InShopCode 5 gives MAX(case when Priznaky.Kod = 'Akce' then 1 else 0 end) AS b5 in
            // the grouped subquery. It also gives ISNULL(Priznaky.b5, 0) as b5 in the outer list,
            // so products with no flag rows read 0.
            foreach (Mapping mapping in _sqlProvider.FlagsMapping)
            {
                if (mapping.ExternalCode.IndexOf(prefixFlags) == 0 && !string.IsNullOrEmpty(mapping.ExternalCode))
                {
                    string flagName = mapping.ExternalCode.Substring(prefixFlags.Length);

                    if (!string.IsNullOrEmpty(FlagsQuery)) FlagsQuery += ", ";
                    // Single quotes in the code are doubled so it stays a valid SQL literal: O'K
                    // becomes 'O''K'. Items are joined with ", " only between them, so this list
                    // has no leading comma.
                    FlagsQuery += "MAX(case when Priznaky.Kod = '" + flagName.Replace("'", "''") + "' then 1 else 0 end) AS b" + mapping.InShopCode;
                    if (!string.IsNullOrEmpty(FlagsParams)) FlagsParams += ", ";
                    FlagsParams += "ISNULL(Priznaky.b" + mapping.InShopCode + ", 0) as b" + mapping.InShopCode;
                }

                if (_sqlProvider.UserDataViewIncluded)
                {
                    if (mapping.ExternalCode.IndexOf(prefixUserData) == 0 && !string.IsNullOrEmpty(mapping.ExternalCode))
                    {
                        // Both prefixes are six characters long, so cutting by the flags prefix
                        // length leaves the bare user-data column name. Changing the length of
                        // either prefix would change this result.
                        string flagName = mapping.ExternalCode.Substring(prefixFlags.Length);
                        // Unlike FlagsQuery, each user-data and PLUS column fragment begins with
                        // ", " because it is appended after existing columns of a select list.
                        UserDataParams += ", ";
                        UserDataParams += "UserDataView." + flagName;
                    }
                }
                if (_sqlProvider.PlusConnectorIncluded)
                {
                    if (mapping.ExternalCode.IndexOf(prefixFLUSPriznakBool) == 0 && !string.IsNullOrEmpty(mapping.ExternalCode))
                    {
                        string prefixedName = mapping.ExternalCode.Substring(prefixFLUSPriznakBool.Length);

                        PlusPriznakBoolQuery += ", ";
                        // A boolean PLUS flag takes RawHodnotaBool from the row whose Kod matches,
                        // and falls back to 0 through MAX and the outer ISNULL when the product
                        // has no such row.
                        PlusPriznakBoolQuery += "MAX(case when PLUSPriznakBool.Kod = '" + prefixedName.Replace("'", "''") + "' then PLUSPriznakBool.RawHodnotaBool else 0 end) AS b" + mapping.InShopCode;
                        PlusPriznakBoolParams += ", ";
                        PlusPriznakBoolParams += "ISNULL(PLUSPriznakBool.b" + mapping.InShopCode + ", 0) as b" + mapping.InShopCode;
                    }
                }
            }

            // Own-field mappings supply user-data columns and the text-valued PLUS flags.
            foreach (Mapping mapping in _sqlProvider.OwnFieldsMapping)
            {
                if (mapping.ExternalCode.IndexOf(prefixUserData) == 0 && !string.IsNullOrEmpty(mapping.ExternalCode))
                {
                    string flagName = mapping.ExternalCode.Substring(prefixFlags.Length);
                    UserDataParams += ", ";
                    UserDataParams += "UserDataView." + flagName;
                }
                if (_sqlProvider.PlusConnectorIncluded)
                {
                    if (mapping.ExternalCode.IndexOf(prefixFLUSPriznak) == 0 && !string.IsNullOrEmpty(mapping.ExternalCode))
                    {
                        string prefixedName = mapping.ExternalCode.Substring(prefixFLUSPriznak.Length);

                        PlusPriznakQuery += ", ";
                        // A text PLUS flag takes ViewHodnota and uses '' as its empty value, with
                        // the alias prefix p. For example, "__PLUS_PP__Barva" with InShopCode 7
                        // yields p7.
                        PlusPriznakQuery += "MAX(case when PLUSPriznak.Kod = '" + prefixedName.Replace("'", "''") + "' then PLUSPriznak.ViewHodnota else '' end) AS p" + mapping.InShopCode;
                        PlusPriznakParams += ", ";
                        PlusPriznakParams += "ISNULL(PLUSPriznak.p" + mapping.InShopCode + ", '') as p" + mapping.InShopCode;
                    }
                }
            }
            // When invoices and orders count as customer changes, two joins give each customer Z
            // the latest change date of their invoices or orders, and of the documents attached to
            // them in the eShopDbName + "_Doc" database. Both Where parts start with "or", so they
            // widen an existing condition rather than stand alone.
            if (_sqlProvider.PreferenceWrapper.ImportInvoiceWithCustomer)
            {
                ImportInvoiceWithCustomerQuery = @"LEFT JOIN 
 (
        SELECT F.ObchAdresa_ID as Zakaznik_ID, MAX(F.Modify_Date) AS Modify_Date, MAX(FDokument.Modify_Date) as Dokument_Modify_Date
        FROM[CSW_EObchod_Faktura] as F
        LEFT JOIN
        (
            SELECT  FDok.Object_ID as Faktura_ID, MAX(FDok.Modify_Date) AS Modify_Date
            FROM[" + _sqlProvider.eShopDbName + @"_Doc].[dbo].[CSW_EObchod_Dokument] as FDok
            where Object_Name = 'FakturaVydana' or Object_Name = 'ZalohovaFakturaVydana'
            GROUP BY FDok.Object_ID
        ) as FDokument ON FDokument.Faktura_ID = F.ID
        where F.Deleted = 0
        GROUP BY F.ObchAdresa_ID
  ) as Faktura ON Z.ID = Faktura.Zakaznik_ID ";
                ImportInvoiceWithCustomerWhere = @"or (Faktura.Modify_Date IS NOT NULL AND Faktura.Modify_Date >= @LastTransfer) or (Faktura.Dokument_Modify_Date IS NOT NULL AND Faktura.Dokument_Modify_Date >= @LastTransfer)";
                // The inner filter on ODokument.Modify_Date IS NOT NULL drops orders that have no
                // ObjednavkaPrijata document, as well as orders with no customer.
                ImportOrderWithCustomerQuery = @"LEFT JOIN 
 (
        SELECT O.ObchAdresa_ID as Zakaznik_ID, MAX(O.Modify_Date) AS Modify_Date, MAX(ODokument.Modify_Date) as Dokument_Modify_Date
        FROM[CSW_EObchod_Objednavka] as O
        LEFT JOIN
        (
            SELECT ODok.Object_ID as Objednavka_ID, MAX(ODok.Modify_Date) AS Modify_Date
            FROM[" + _sqlProvider.eShopDbName + @"_Doc].[dbo].[CSW_EObchod_Dokument] as ODok
            where Object_Name = 'ObjednavkaPrijata'
            GROUP BY ODok.Object_ID
        ) as ODokument ON ODokument.Objednavka_ID = O.ID
        where O.Deleted = 0 and O.ObchAdresa_ID IS NOT NULL AND ODokument.Modify_Date IS NOT NULL
        GROUP BY O.ObchAdresa_ID
  ) as Objednavka ON Z.ID = Objednavka.Zakaznik_ID ";
                ImportOrderWithCustomerWhere = @"or (Objednavka.Modify_Date IS NOT NULL AND Objednavka.Modify_Date >= @LastTransfer) or (Objednavka.Dokument_Modify_Date IS NOT NULL AND Objednavka.Dokument_Modify_Date >= @LastTransfer)";
            }
            if (_sqlProvider.UserDataViewIncluded)
            {
                // One user-data row is joined per product on Z.ID; it supplies the columns listed
                // in UserDataParams.
                UserDataQuery = @"LEFT JOIN  
  [CSW_EObchod_Artikl_UserData] as UserDataView ON UserDataView.ID = Z.ID";
            }
            if (_sqlProvider.PlusConnectorIncluded)
            {
                // Both PLUSProduct fragments expose the alias PLUSProduct. The flag and
                // name/description joins below join on PLUSProduct.PLUSProductID, so a template
                // using them also needs one of these two fragments.
                PlusProductQuery = @"LEFT JOIN 
 (
     SELECT PLUSProduct.ID as PLUSProductID, PLUSProduct.Parent_ID as ProductID, PLUSProduct.Modify_Date
     FROM CSW_EObchodPlus_Artikl AS PLUSProduct
   ) AS PLUSProduct ON Z.ID = PLUSProduct.ProductID";
                PlusProductWhere = @"or PLUSProduct.Modify_Date >= @LastTransfer";

                PlusProductStavAndTypParams = @", PLUSProduct.PLUSStavProduktu, PLUSProduct.PLUSTypProduktu";
                PlusProductStavAndTypQuery = @"LEFT JOIN 
 (
     SELECT PLUSProduct.ID as PLUSProductID, PLUSProduct.Parent_ID as ProductID, PLUSProduct.KodStavuProduktu as PLUSStavProduktu, PLUSProduct.KodTypuProduktu as PLUSTypProduktu, PLUSProduct.Modify_Date
     FROM CSW_EObchodPlus_Artikl AS PLUSProduct
   ) AS PLUSProduct ON Z.ID = PLUSProduct.ProductID";
                PlusProductStavAndTypWhere = @"or PLUSProduct.Modify_Date >= @LastTransfer";

                // The column list collected in the loop is spliced into the grouped subquery here
                // and replaces the variable's content. With no boolean mappings, the subquery
                // still yields the product ID and its latest Modify_Date.
                PlusPriznakBoolQuery = @"LEFT JOIN 
 (
     SELECT PLUSPriznakBool.Parent_ID as PLUSProductID, MAX(PLUSPriznakBool.Modify_Date) AS Modify_Date" + PlusPriznakBoolQuery + @"
     FROM CSW_EObchodPlus_ArtiklPriznak AS PLUSPriznakBool
     GROUP BY PLUSPriznakBool.Parent_ID
    ) AS PLUSPriznakBool ON PLUSProduct.PLUSProductID = PLUSPriznakBool.PLUSProductID";
                PlusPriznakBoolWhere = @"or PLUSPriznakBool.Modify_Date >= @LastTransfer";

                // Reads the same flag table as the boolean join but under the alias PLUSPriznak,
                // so both joins can appear in one query.
                PlusPriznakQuery = @"LEFT JOIN 
 (
     SELECT PLUSPriznak.Parent_ID as PLUSProductID, MAX(PLUSPriznak.Modify_Date) AS Modify_Date" + PlusPriznakQuery + @"
     FROM CSW_EObchodPlus_ArtiklPriznak AS PLUSPriznak
     GROUP BY PLUSPriznak.Parent_ID
    ) AS PLUSPriznak ON PLUSProduct.PLUSProductID = PLUSPriznak.PLUSProductID";
                PlusPriznakWhere = @"or PLUSPriznak.Modify_Date >= @LastTransfer";

                PlusProductNazevPopisParams = @", PLUSProductText.PLUSNazevsLanguage, PLUSProductText.PLUSNazev, PLUSProductPopis.PLUSPopissLanguage, PLUSProductPopis.PLUSKratkyPopis, PLUSProductPopis.PLUSDlouhyPopis";
                // Names and descriptions are full-joined per product and language code, so a
                // language that has only one of the two still yields a row. ISNULL takes the
                // product ID from whichever side has it, and a product can give one row per
                // language.
                PlusProductNazevPopisQuery = @"LEFT JOIN (
    (
      SELECT PLUSProductText.Parent_ID as PLUSProductID, PLUSProductText.KodJazyka as PLUSNazevsLanguage, PLUSProductText.Nazev as PLUSNazev, PLUSProductText.Modify_Date
      FROM CSW_EObchodPlus_ArtiklMutaceTextu as PLUSProductText
    ) AS PLUSProductText
    FULL JOIN 
      (
          SELECT PLUSProductPopis.Parent_ID as PLUSProductID, PLUSProductPopis.KodJazyka as PLUSPopissLanguage, PLUSProductPopis.KratkyPopis as PLUSKratkyPopis, PLUSProductPopis.DlouhyPopis as PLUSDlouhyPopis, PLUSProductPopis.Modify_Date
          FROM CSW_EObchodPlus_ArtiklMutacePopisu as PLUSProductPopis
      ) AS PLUSProductPopis
    ON PLUSProductText.PLUSProductID = PLUSProductPopis.PLUSProductID and PLUSProductText.PLUSNazevsLanguage = PLUSProductPopis.PLUSPopissLanguage
) ON PLUSProduct.PLUSProductID = ISNULL(PLUSProductText.PLUSProductID, PLUSProductPopis.PLUSProductID) ";
                PlusProductNazevPopisWhere = @"or PLUSProductText.Modify_Date >= @LastTransfer or PLUSProductPopis.Modify_Date >= @LastTransfer";

                PlusParametrParams = @", PLUSParametr.PLUSsLanguage, PLUSParametr.PLUSNazev, PLUSParametr.PLUSsParamDescription";
                // Joins on Parametr.ID, so the template must alias its parameter table as
                // Parametr. Likewise, the category fragment below needs the alias C.
                PlusParametrQuery = @"LEFT JOIN (
   SELECT PLUSParametr.Root_ID as ParametrID, PLUSParametr.KodJazyka as PLUSsLanguage, PLUSParametr.Nazev as PLUSNazev, PLUSParametr.Poznamka as PLUSsParamDescription ,PLUSParametr.Modify_Date as Modify_Date
   FROM CSW_EObchodPlus_ParametrArtikluMutaceTextu AS PLUSParametr
  ) AS PLUSParametr ON Parametr.ID = PLUSParametr.ParametrID";
                PlusParametrWhere = @"or PLUSParametr.Modify_Date >= @LastTransfer";

                PlusKategorieParams = @", PLUSKategorie.PLUSsLanguage, PLUSKategorie.PLUSNazev";
                PlusKategorieQuery = @"LEFT JOIN (
   SELECT PLUSKategorie.Root_ID as KategorieID, PLUSKategorie.KodJazyka as PLUSsLanguage, PLUSKategorie.Nazev as PLUSNazev, PLUSKategorie.Modify_Date as Modify_Date
   FROM CSW_EObchodPlus_KategorieArtikluMutaceNazvu AS PLUSKategorie
  ) AS PLUSKategorie ON C.ID = PLUSKategorie.KategorieID";
                PlusKategorieWhere = @"or PLUSKategorie.Modify_Date >= @LastTransfer";
            }
            // The group lookup applies only when unregistered customers are exported, no fixed
            // CustomerGroup is set, and the group view is available. Its Where part starts with
            // AND and keeps customers whose group has an empty Object_ID; the group name is shown
            // as Nazev (Kod).
            if (_sqlProvider.PreferenceWrapper.ExportNotRegCustomerToES 
                && string.IsNullOrEmpty(_sqlProvider.PreferenceWrapper.CustomerGroup) 
                && _sqlProvider.PreferenceWrapper.IsCustomerGroupViewIncluded)
            {
                CustomerGroupQuery = @" LEFT JOIN (SELECT ID, Object_ID, Nazev + ' (' + Kod + ')' as NAZEV FROM CSW_EObchod_Zakaznik_Skupina) AS G ON G.ID = Z.Group_ID";
                CustomerGroupWhere = @" AND G.Object_ID = ''";
            }
            // When no "__PK__" mapping exists, a dummy 0 column takes the place of the flag
            // columns, so the select list still has a column at the placeholder.
            if (string.IsNullOrEmpty(FlagsParams)) FlagsParams = "0 as FlagsParams";
            if (string.IsNullOrEmpty(FlagsQuery)) FlagsQuery = "0 as FlagsQuery";

            // Per-store stock is produced only when store differentiation is on and at least one
            // store mapping exists; otherwise both store placeholders are empty.
            if (_sqlProvider.PreferenceWrapper.DifferentiateStorerooms && _connector.Configuration.StoreMapping != null && _connector.Configuration.StoreMapping.Count > 0)
            {
                StoreroomsColumn = string.Empty;
                StoreroomsQuery = @"LEFT JOIN (SELECT Zas.Artikl_ID AS Artikl_ID";
                foreach (var item in _connector.Configuration.StoreMapping)
                {
                    StoreroomsColumn += ", ISNULL(Zasoba.[STORE@" + item.ExternalCode + "], 0) as [STORE@" + item.ExternalCode + "]";
                    // Each store gets a column [STORE@code] holding stock minus reservations, with
                    // nulls counted as 0, for the store whose ID equals the code. For example,
                    // stock 10 with 3 reserved gives 7; other stores give 0 and MAX keeps the
                    // match.
                    StoreroomsQuery += ", MAX(case when Sk.ID = '" + item.ExternalCode.Replace("'", "''") + "' then (ISNULL(Zas.ZustatekMnozstvi, 0) - ISNULL(Zas.Rezervovano, 0)) else 0 end) AS [STORE@" + item.ExternalCode + "]";
                }
                // Only stores linked to this shop, where S.Parent_ID = @eShopGUID, are counted.
                // The reads use NOLOCK, so uncommitted stock changes may be visible.
                StoreroomsQuery += @" FROM [CSW_EObchod_Zasoba] AS Zas WITH (NOLOCK) INNER JOIN[CSW_EObchod_ObchodSklad] AS S(nolock) ON S.Sklad_ID = Zas.Sklad_ID LEFT JOIN[CSW_EObchod_Sklad] AS Sk(nolock) ON Sk.ID = Zas.Sklad_ID WHERE S.Parent_ID = @eShopGUID GROUP BY Zas.Artikl_ID) AS Zasoba ON Zasoba.Artikl_ID = Z.ID ";
            }

            if (_sqlProvider.PreferenceWrapper.UsingCreateDateTimeLimit)
            {
                // The configured operator is inserted as written, and the limit is written as a
                // literal in yyyy-MM-dd HH:mm:ss form; with the option off, the placeholder is
                // empty.
                CreateDateLimitWhere = string.Format(" AND Z.Create_Date {0} '{1}'", _sqlProvider.PreferenceWrapper.CreateDateTimeLimitOperator, _sqlProvider.PreferenceWrapper.CreateDateTimeLimit.ToString("yyyy-MM-dd HH:mm:ss")); 
            }
            // Every key is added even when its fragment is empty, so getFormatedQuery always
            // removes the placeholder. Add throws on a duplicate key.
            Result.Add("[:ImportInvoiceWithCustomerQuery:]", ImportInvoiceWithCustomerQuery);
            Result.Add("[:ImportInvoiceWithCustomerWhere:]", ImportInvoiceWithCustomerWhere);
            Result.Add("[:ImportOrderWithCustomerQuery:]", ImportOrderWithCustomerQuery);
            Result.Add("[:ImportOrderWithCustomerWhere:]", ImportOrderWithCustomerWhere);

            Result.Add("[:PlusProductQuery:]", PlusProductQuery);
            Result.Add("[:PlusProductWhere:]", PlusProductWhere);

            Result.Add("[:PlusProductStavAndTypParams:]", PlusProductStavAndTypParams);
            Result.Add("[:PlusProductStavAndTypQuery:]", PlusProductStavAndTypQuery);
            Result.Add("[:PlusProductStavAndTypWhere:]", PlusProductStavAndTypWhere);

            Result.Add("[:PlusPriznakBoolParams:]", PlusPriznakBoolParams);
            Result.Add("[:PlusPriznakBoolQuery:]", PlusPriznakBoolQuery);
            Result.Add("[:PlusPriznakBoolWhere:]", PlusPriznakBoolWhere);

            Result.Add("[:PlusPriznakParams:]", PlusPriznakParams);
            Result.Add("[:PlusPriznakQuery:]", PlusPriznakQuery);
            Result.Add("[:PlusPriznakWhere:]", PlusPriznakWhere);

            Result.Add("[:FlagsParams:]", FlagsParams);
            Result.Add("[:FlagsQuery:]", FlagsQuery);

            Result.Add("[:PlusProductNazevPopisParams:]", PlusProductNazevPopisParams);
            Result.Add("[:PlusProductNazevPopisQuery:]", PlusProductNazevPopisQuery);
            Result.Add("[:PlusProductNazevPopisWhere:]", PlusProductNazevPopisWhere);

            Result.Add("[:PlusParametrParams:]", PlusParametrParams);
            Result.Add("[:PlusParametrQuery:]", PlusParametrQuery);
            Result.Add("[:PlusParametrWhere:]", PlusParametrWhere);

            Result.Add("[:CustomerGroupQuery:]", CustomerGroupQuery);
            Result.Add("[:CustomerGroupWhere:]", CustomerGroupWhere);

            Result.Add("[:StoreroomsColumn:]", StoreroomsColumn);
            Result.Add("[:StoreroomsQuery:]", StoreroomsQuery);

            Result.Add("[:PlusKategorieParams:]", PlusKategorieParams);
            Result.Add("[:PlusKategorieQuery:]", PlusKategorieQuery);
            Result.Add("[:PlusKategorieWhere:]", PlusKategorieWhere);

            Result.Add("[:userDataParams:]", UserDataParams);
            Result.Add("[:userDataQuery:]", UserDataQuery);

            Result.Add("[:CreateDateLimitWhere:]", CreateDateLimitWhere);

            return Result;
        }

        override public void CreateSqlParameters()
        {
            // The list is built once and kept on the provider, so values such as LastTransfer stay
            // as they were on the first call until SqlListParameters is reset. The base class
            // still gets a new array on each call.
            if (_sqlProvider.SqlListParameters == null) _sqlProvider.SqlListParameters = PrepareParametrs();
            base.SqlParametrs = _sqlProvider.SqlListParameters.ToArray();
        }

        private List<SqlParameter> PrepareParametrs()
        {
            // @LastTransfer must stay the first entry, because getLastTransferParameterValue reads
            // index 0.
            List<SqlParameter> _sqlIndependentParameters = new List<SqlParameter>();

            string defaulLanguageCode = "CZ";

            // The first DefaultMapping entry in the language mappings decides the language. Its
            // DefaultExternalCode replaces "CZ" only when it is non-empty.
            DefaultMapping defMap = _connector.Configuration.LanguagesMapping.FirstOrDefault(i => (i as DefaultMapping) != null) as DefaultMapping;
            if (defMap != null && !string.IsNullOrEmpty(defMap.DefaultExternalCode)) defaulLanguageCode = defMap.DefaultExternalCode;

            // Last Transfer
            _sqlIndependentParameters.Add(new SqlParameter("@LastTransfer", _connector.LastTransfer));
            _sqlIndependentParameters.Add(new SqlParameter("@eShopGUID", _sqlProvider.eShopGUID));
            _sqlIndependentParameters.Add(new SqlParameter("@eShopDbName", _sqlProvider.eShopDbName));
            _sqlIndependentParameters.Add(new SqlParameter("@LanguageDefaulCode", defaulLanguageCode));

            // Boolean preferences are sent as the integers 1 or 0. The key values next to them are
            // passed as stored.
            _sqlIndependentParameters.Add(new SqlParameter("@UseAdrKeyCustomer", _sqlProvider.PreferenceWrapper.UseAdrKeyCustomer ? 1 : 0));
            _sqlIndependentParameters.Add(new SqlParameter("@AdrKeyCustomer", _sqlProvider.PreferenceWrapper.AdrKeyCustomer));
            _sqlIndependentParameters.Add(new SqlParameter("@AdrKeySendNews", _sqlProvider.PreferenceWrapper.AdrKeySendNews));
            _sqlIndependentParameters.Add(new SqlParameter("@UseKatKeyRoot", _sqlProvider.PreferenceWrapper.UseKatKeyRoot ? 1 : 0));
            _sqlIndependentParameters.Add(new SqlParameter("@KatKeyRoot", _sqlProvider.PreferenceWrapper.KatKeyRoot));
            _sqlIndependentParameters.Add(new SqlParameter("@AlternativeIsCoupled", _sqlProvider.PreferenceWrapper.AlternativaIsCoupled ? 1 : 0));
            _sqlIndependentParameters.Add(new SqlParameter("@SupplementIsCoupled", _sqlProvider.PreferenceWrapper.DoplnekIsCoupled ? 1 : 0));
            _sqlIndependentParameters.Add(new SqlParameter("@SubstituteIsCoupled", _sqlProvider.PreferenceWrapper.NahradaIsCoupled ? 1 : 0));

            _sqlIndependentParameters.Add(new SqlParameter("@UseProductKeyElectornic", _sqlProvider.PreferenceWrapper.UseProductKeyElectornic ? 1 : 0));
            _sqlIndependentParameters.Add(new SqlParameter("@ProductKeyElectornic", _sqlProvider.PreferenceWrapper.ProductKeyElectornic));

            _sqlIndependentParameters.Add(new SqlParameter("@UseProductKeyService", _sqlProvider.PreferenceWrapper.UseProductKeyService ? 1 : 0));
            _sqlIndependentParameters.Add(new SqlParameter("@ProductKeyService", _sqlProvider.PreferenceWrapper.ProductKeyService));

            _sqlIndependentParameters.Add(new SqlParameter("@UseProductKeySeconhand", _sqlProvider.PreferenceWrapper.UseProductKeySeconhand ? 1 : 0));
            _sqlIndependentParameters.Add(new SqlParameter("@ProductKeySeconhand", _sqlProvider.PreferenceWrapper.ProductKeySeconhand));

            _sqlIndependentParameters.Add(new SqlParameter("@UseProductKeyReconditioned", _sqlProvider.PreferenceWrapper.UseProductKeyReconditioned ? 1 : 0));
            _sqlIndependentParameters.Add(new SqlParameter("@ProductKeyReconditioned", _sqlProvider.PreferenceWrapper.ProductKeyReconditioned));

            _sqlIndependentParameters.Add(new SqlParameter("@UseProductKeyDamaged", _sqlProvider.PreferenceWrapper.UseProductKeyDamaged ? 1 : 0));
            _sqlIndependentParameters.Add(new SqlParameter("@ProductKeyDamaged", _sqlProvider.PreferenceWrapper.ProductKeyDamaged));


            return _sqlIndependentParameters;
        }

        override public string getSqlParametrToLog()
        {
            string logMetadata = "@UseAdrKeyCustomer='" + (_sqlProvider.PreferenceWrapper.UseAdrKeyCustomer ? 1 : 0) +
        "';@AdrKeyCustomer='" + _sqlProvider.PreferenceWrapper.AdrKeyCustomer +
        "';@AdrKeySendNews='" + _sqlProvider.PreferenceWrapper.AdrKeySendNews +
        "';@UseKatKeyRoot='" + (_sqlProvider.PreferenceWrapper.UseKatKeyRoot ? 1 : 0) +
        "';@KatKeyRoot='" + _sqlProvider.PreferenceWrapper.KatKeyRoot +
        "';@AlternativeIsCoupled='" + (_sqlProvider.PreferenceWrapper.AlternativaIsCoupled ? 1 : 0) +
        "';@SupplementIsCoupled='" + (_sqlProvider.PreferenceWrapper.DoplnekIsCoupled ? 1 : 0) +
        "';@SubstituteIsCoupled='" + (_sqlProvider.PreferenceWrapper.NahradaIsCoupled ? 1 : 0) +
        "';@UseProductKeyElectornic='" + (_sqlProvider.PreferenceWrapper.UseProductKeyElectornic ? 1 : 0) +
        "';@ProductKeyElectornic='" + _sqlProvider.PreferenceWrapper.ProductKeyElectornic +
        "';@UseProductKeyService='" + (_sqlProvider.PreferenceWrapper.UseProductKeyService ? 1 : 0) +
        "';@ProductKeyService='" + _sqlProvider.PreferenceWrapper.ProductKeyService +
        "';@UseProductKeySeconhand='" + (_sqlProvider.PreferenceWrapper.UseProductKeySeconhand ? 1 : 0) +
        "';@ProductKeySeconhand='" + _sqlProvider.PreferenceWrapper.ProductKeySeconhand +
        "';@UseProductKeyReconditioned='" + (_sqlProvider.PreferenceWrapper.UseProductKeyReconditioned ? 1 : 0) +
        "';@ProductKeyReconditioned='" + _sqlProvider.PreferenceWrapper.ProductKeyReconditioned +
        "';@UseProductKeyDamaged='" + (_sqlProvider.PreferenceWrapper.UseProductKeyDamaged ? 1 : 0) +
        "';@ProductKeyDamaged='" + _sqlProvider.PreferenceWrapper.ProductKeyDamaged + "';";
            return logMetadata;
        }

        override public string getLastTransferParameterValue()
        {
            // Needs CreateSqlParameters to have run, so that base.SqlParametrs is set. Entry 0
            // must be @LastTransfer, created from a DateTime so that its SqlValue is a
            // SqlDateTime.
            SqlParameter isntance = base.SqlParametrs[0];
            if (isntance.Value != System.DBNull.Value)
            {
                System.Data.SqlTypes.SqlDateTime lTransfer = (System.Data.SqlTypes.SqlDateTime)isntance.SqlValue;
                // The "s" format gives the sortable form yyyy-MM-ddTHH:mm:ss; a DBNull value
                // returns an empty string instead.
                return ((System.DateTime)lTransfer).ToString("s");
            }
            return "";
        }
        #endregion
    }
}
