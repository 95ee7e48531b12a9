using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Read-query setting: a SQL template holding placeholder tags plus the flags, tables and
    /// defaults that say which tags it may carry and how it is run.
    /// </summary>
    public class SqlReadQueryConfig
    {
        //konstanty reprezentujici prvky v SQL dotazu
        public const string TAG_WHERE = "{WHERE}";
        public const string TAG_INNERWHERE = "{INNERWHERE}";
        public const string TAG_ANDWHERE = "{ANDWHERE}";
        public const string TAG_ANDINNERWHERE = "{ANDINNERWHERE}";
        public const string TAG_ORDERBY = "{ORDERBY}";
        public const string TAG_FIELDS = "{FIELDS}";
        public const string TAG_CURRENTUSER = "{CURRENTUSERID}";
        public const string TAG_PAGESIZE = "{PAGESIZE}";
        public const string TAG_PAGEINDEX = "{PAGEINDEX}";
        public const string TAG_IDOWNER = "{IDOWNER}";
        public const string TAG_CURRENTLANG = "{CURRENTLANGUAGEID}";
        public const string TAG_DEFAULTLANG = "{DEFAULTLANGUAGEID}";
        public const string TAG_PRICECONTEXTID = "{PRICECONTEXTID}";
        public const string TAG_CURRENCYID = "{CURRENCYID}";
        public const string TAG_VATCOUNTRYID = "{VATCOUNTRYID}";
        public const string TAG_TARGETCOUNTRYID = "{TARGETCOUNTRYID}";
        public const string TAG_INOPERATOR = "{INVALUES}";
        public const string TAG_INOPERATORLIST = "{INVALUESLIST}";
        public const string TAG_ANDEXCHANGECOND = "{ANDEXCHANGECOND}";
        public const string TAG_WHEREEXCHANGECOND = "{WHEREEXCHANGECOND}";
        public const string TAG_EXCHANGECOND = "{EXCHANGECOND}";
        public const string TAG_LASTCHANGE = "{LASTEXCHANGE}";
        public const string TAG_JOINCHANGETABLE = "{JOINCHANGETABLE}";
        public const string TAG_CHANGETABLE = "{CHANGETABLE}";
        public const string TAG_RNDCOND = "{RNDCOND}";
        public const string TAG_PARAMSEARCH = "{PARAMSEARCH}";
        public const string TAG_ANDPARAMSEARCH = "{ANDPARAMSEARCH}";
        public const string TAG_FULLTEXTSEARCH = "{FULLTEXTSEARCH}";
        public const string TAG_WHEREJOINS = "{WHEREJOIN}";
        public const string TAG_INNERWHEREJOINS = "{INNERWHEREJOIN}";
        public const string TAG_INCLUDEJOIN = "{INCLUDEJOIN}";
        public const string TAG_FULLTEXTJOIN = "{FULLTEXTJOIN}";
        public const string TAG_INNERFULLTEXTJOIN = "{INNERFULLTEXTJOIN}";
        public const string TAG_ORDERINGJOIN = "{ORDERINGJOIN}";
        public const string TAG_MAXRANK = "{MAXRANK}";
        public const string TAG_SELECTEDFIELDS = "{SELECTEDFIELDS}";
        /// <summary>
        /// This tag begins with a comma, so where a template uses it the comma is written only when
        /// the field list fills it.
        /// </summary>
        public const string TAG_ANDSELECTEDFIELDS = "{,SELECTEDFIELDS}";
        public const string TAG_MAXLEVELSCOUNT = "{MAXLEVELSCOUNT}";
        public const string TAG_PREVIEWISOBJECT = "{PREVIEWISOBJECT}";
        public const string TAG_ANDPREVIEWISOBJECT = "{ANDPREVIEWISOBJECT}";
        public const string TAG_ANDPREVIEWBANDEDISOBJECT = "{ANDPREVIEWBANDEDISOBJECT}";

        public const string TAG_ANDPREVIEWPRODUCTISOBJECT = "{ANDPREVIEWPRODUCTISOBJECT}";
        public const string TAG_ANDPREVIEWISOBJECTPRODUCT = "{ANDPREVIEWISOBJECTPRODUCT}";
        public const string TAG_ANDPREVIEWISOBJECTMAINPRODUCT = "{ANDPREVIEWISOBJECTMAINPRODUCT}";

        /// <summary>
        /// Pomocn√° tabulka, kter√° je p≈ôedvykon√°na ve FAP a je vyu≈æ√°v√° pouze pro Parametrick√© t≈ô√≠dƒõn√≠
        /// </summary>
        public static string[] PREVIEWPRECALCULATEDTABLES = { "ProductCountInLevel", "ManufacturerUsedInLevel", "PropertyUsedInLevel", "PropertyTextValueUsedInLevel", "ProductCountInLevelEx" };

        private bool _ForExchange = false;
        private string _ExchangeChangesCond;
        private string _ExchangeAllCond;
        private string _ExportToCond;
        private string _JoinToChangeTable;

        protected BusinessLayerConfig _Config;
        private string _Name;
        /// <summary>
        /// This field is public, so it can be set without going through InnerWhereSupported; both
        /// paths write the same value.
        /// </summary>
        public bool _InnerWhereSupported = false;

        private bool _InOperatorSupported = false;
        private bool _InStrOperatorSupported = false;
        private bool _IsLanguageDepend = false;
        private EnumServerLocalUsage _ServerLocal = EnumServerLocalUsage.BOTH;
        /// <summary>
        /// Rights are on by default; StoreProcedureConfig then always declares a session account
        /// parameter unless this is turned off.
        /// </summary>
        private bool _IsRightsSuported = true;
        private bool _ParamSearchSuported = false;
        private bool _WhereJoinSupported = false;
        private bool _IncludeJoinSupported = false;
        private bool _OrderingJoinSupported = false;
        private List<SelectedTable> _SelectedTables = new List<SelectedTable>(); //tabulky ketr√© se ucastni vyberu
        private bool _IsTreeQuery = false;
        private EnumDataProtection _Protection = EnumDataProtection.NONE;

        public SqlReadQueryConfig(BusinessLayerConfig Config)
        {
            _Config = Config;
        }

        public SqlReadQueryConfig(BusinessLayerConfig Config, XmlNode Node)
        {
            _Config = Config;
            // Loading runs after _Config is set, so whatever the loader does through this object
            // can already reach the configuration.
            BusinessLayerConfig.LoadFromNode(this, Node);
        }

        /// <summary>
        /// Slu≈æ√≠ k p≈ô√≠stup√∫ na kofiguraci
        /// </summary>
        public BusinessLayerConfig Config
        {
            get { return _Config; }
        }

        /// <summary>
        /// Urƒçuje, zda dan√Ω Reader podporuje kenshu In operator nebo ne
        /// </summary>
        public bool InOperatorSupported
        {
            get { return _InOperatorSupported; }
            set { _InOperatorSupported = value; }
        }

        /// <summary>
        /// Urƒçuje, zda Reader podporuje StrInOperator
        /// </summary>
        public bool InStrOperatorSupported
        {
            get { return _InStrOperatorSupported; }
            set { _InStrOperatorSupported = value; }
        }

        /// <summary>
        /// Urƒçuje, dali obsahuj√≠ ReadQuery({WHERE, ...}) obsahuje tag, kter√Ω je z√°visl√Ω na Preview
        /// </summary>
        public bool IsPreviewSupported { get; set; }

        /// <summary>
        /// Urƒçuje, dali {SELECTEDFIELDS} je v COUNT selectu podporov√°no
        /// </summary>
        public bool SelectedFieldsInCountSupported { get; set; }

        /// <summary>
        /// Pokud je dan√° config vyu≈æivan pro fulltext search, obsahuje PredicateName odpov√≠daj√≠c√≠ fultextov√© podm√≠nce
        /// </summary>
        public string FullTextSearch { get; set; }

        /// <summary>
        /// Urƒçuje, zda-li query je z√°visl√Ω na ID jazyka
        /// </summary>
        public bool IsLanguageDepend
        {
            get { return _IsLanguageDepend; }
            set { _IsLanguageDepend = value; }
        }
        /// <summary>
        /// Urƒçuje, zda dotaz je prov√°dƒõn pro vymƒõnn√© √∫ƒçely. Proto≈æe pouze pro vymƒõnu je nutn√© vyu≈æ√≠t tabulku Object
        /// </summary>
        public bool ForExchange
        {
            get { return _ForExchange; }
            set { _ForExchange = value; }
        }
        /// <summary>
        /// U≈æivatel√Ω ovladatn√© nastaven√≠, zda dan√Ω dotaz bude ƒçten ze serveru, nebo pokud je podporov√°n, z lok√°ln√≠ho zdroje
        /// </summary>
        public EnumServerLocalUsage ServerLocal
        {
            get { return _ServerLocal; }
            set { _ServerLocal = value; }
        }

        public string ExchangeChangesCond
        {
            get { return _ExchangeChangesCond; }
            set { _ExchangeChangesCond = value; }
        }
        public string ExchangeAllCond
        {
            get { return _ExchangeAllCond; }
            set { _ExchangeAllCond = value; }
        }
        public string ExportToCond
        {
            get { return _ExportToCond; }
            set { _ExportToCond = value; }
        }
        public string JoinToChangeTable
        {
            get { return _JoinToChangeTable; }
            set { _JoinToChangeTable = value; }
        }

        /// <summary>
        /// Jedn√°n√≠ o n√°zev kofigurace.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Pokud je true p≈ôi p≈ôedkom√°ln√°n√≠ se p≈ôidavaj√≠ SQL podm√≠nky pro p≈ô√≠stanov√° pr√°va vy≈æ√°daluj√≠c√≠ ho ≈æivotn√≠ho cyklu objektu
        /// </summary>
        public bool IsRightSupported
        {
            get { return _IsRightsSuported; }
            set { _IsRightsSuported = value; }
        }

        public bool ParamSearchSupported
        {
            get { return _ParamSearchSuported; }
            set { _ParamSearchSuported = value; }
        }
        public bool WhereJoinSupported
        {
            get { return _WhereJoinSupported; }
            set { _WhereJoinSupported = value; }
        }

        public bool InnerWhereSupported
        {
            get { return _InnerWhereSupported; }
            set { _InnerWhereSupported = value; }
        }

        public bool IncludeJoinSupported
        {
            get { return _IncludeJoinSupported; }
            set { _IncludeJoinSupported = value; }
        }

        public bool OrderingJoinSupported
        {
            get { return _OrderingJoinSupported; }
            set { _OrderingJoinSupported = value; }
        }

        /// <summary>
        /// Makscim√°ln√≠ poƒçet v√Ωsledk≈Ø p≈ôi prohled√°v√°n√≠ zad√°v√°no jako parametr
        /// </summary>
        public bool MaxCountAsParameter { get; set; }

        /// <summary>
        /// Indikuje jestli se ma vracet pouze pocet celkovem pocet zaznamu splnujicich dany dotaz, ber se v potaz MaxCount
        /// </summary>
        public bool CountOnly { get; set; }

        public List<SelectedTable> SelectedTables
        {
            get { return _SelectedTables; }
        }

        public SelectedTable AddNewSelectedTable()
        {
            SelectedTable o = new SelectedTable();
            // The new table is appended, so its fields appear after those of every earlier table
            // in GenerateFields.
            _SelectedTables.Add(o);
            return o;
        }

        /// <summary>
        /// Same as GenerateFields(false): the field list for every selected table, not just short
        /// data.
        /// </summary>
        public string GenerateFields()
        {
            return GenerateFields(false);
        }

        /// <summary>
        /// Joins each selected table's field list with ",\n" in SelectedTables order. With no
        /// tables the result is an empty string.
        /// </summary>
        public string GenerateFields(bool onlyShortData)
        {
            BusinessObjectConfig objConfig;
            List<string> tableFields = new List<string>();
            int totalLength = 0;
            StringBuilder StrBld;
            foreach (SelectedTable sTable in _SelectedTables)
            {
                // The object type is upper-cased for the lookup, so BusinessObjects must be keyed
                // in upper case.
                objConfig = (BusinessObjectConfig)_Config.BusinessObjects[sTable.ObjectType.ToUpper()];
                string fields = sTable.GenerateFields(objConfig, onlyShortData);
                // The lengths are summed first only to size the builder; the ",\n" separators are
                // not counted, so it may grow once.
                totalLength += fields.Length;
                tableFields.Add(fields);
            }
            StrBld = new StringBuilder(totalLength);
            foreach (string fields in tableFields)
            {
                // A separator goes in only when something is already written. A table that gives
                // an empty string adds nothing, and no separator comes before the next one.
                if (StrBld.Length > 0 && fields.Length > 0) StrBld.Append(",\n");
                StrBld.Append(fields);
            }
            return StrBld.ToString();
        }

        /// <summary>
        /// Urƒçuje, zda SQL dotaz je generick√Ω Tree dotaz
        /// </summary>
        public bool IsTreeQuery
        {
            get { return _IsTreeQuery; }
            set { _IsTreeQuery = value; }
        }

        /// <summary>
        /// Urƒçuje, zda dan√Ω dotaz obsahuje n√°mi definovan√Ω typ dat ov√Ωch ochran
        /// </summary>
        public EnumDataProtection Protection
        {
            get { return _Protection; }
            set { _Protection = value; }
        }

        /// <summary>
        /// Jm√©no parametru
        /// </summary>
        public string DefaultParameter { get; set; }

        /// <summary>
        /// Implciitn√≠ hodnota Default Parametru, pokud nen√≠ default paratemr nastaven p≈ôi volruj√≠ch se bere v potaz tato hodnota
        /// </summary>
        public object DefaultParameterValue { get; set; }

        /// <summary>
        /// Defualt Parmater Typ
        /// </summary>
        public Type DefaultParameterType { get; set; }

        /// <summary>
        /// Urƒçuje, zda dotaz je nyn√≠ vypnut√Ω
        /// </summary>
        public bool Disabled { get; set; }

        /// <summary>
        /// Matches on TableAlias, not ObjectType, ignoring case with ToLower; the first match wins.
        /// A null tableName throws.
        /// </summary>
        public SelectedTable FindTable(string tableName)
        {
            foreach (SelectedTable sTable in SelectedTables)
            {
                if (sTable.TableAlias.ToLower() == tableName.ToLower())
                    return sTable;
            }
            return null;
        }

        /// <summary>
        /// Hled√° tabulku v dan√©m dotazu podle typu busniess objektu
        /// </summary>
        /// <param name="typeName">Jm√©no typu</param>
        /// <returns>Pokud je nalezen prvek je vr√°cen, pokud ne je vr√°cena hodnta null</returns>
        public SelectedTable FindTableByObjectType(string typeName)
        {
            foreach (SelectedTable sTable in SelectedTables)
            {
                // Case is ignored, and with several tables of the same type only the first one in
                // SelectedTables is found.
                if (sTable.ObjectType.ToLower() == typeName.ToLower())
                {
                    return sTable;
                }
            }
            return null;
        }
        /// <summary>
        /// Urƒçuje, zda Cict pricecontext je povinn√Ω pÅ˜i proveden dotazu
        /// </summary>
        public bool PriceContextNeeded { get; set; }
    }
}
