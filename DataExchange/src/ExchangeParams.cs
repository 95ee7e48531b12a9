/*
 * Turns command-line arguments into a dictionary and into typed settings for the data exchange.
 * ParamsList.AddParam splits each token into key and value, strips surrounding quotes, keeps the
 * first entry for each exact key and then calls the ParamAdded hook. ExchangeParams builds its
 * tokens either from one raw string, protecting spaces inside quotes, or from an already split
 * array. Its ParamAdded override normalises the key and stores the value in the matching field,
 * which read-only properties expose. Bad values for some keys raise
 * CommandlineArgumentValueException or the exception from Enum.Parse, and that aborts
 * construction.
 */
using System;
using System.Collections.Generic;

using BaseExchanger;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.WinApps.Business;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Vyhození, pokud je nějaká hodnota parametrů z příkazové řádky chybná.
    /// </summary>
    public class CommandlineArgumentValueException : Exception
    {

        /// <summary>
        /// Holds the argument name as the throwing code spells it (lower case for most keys, but
        /// ProtocolFileNameMode in mixed case) and the raw value. The base Exception gets no
        /// message, so handlers must read these fields to report the problem.
        /// </summary>
        public readonly string ParamName;
        public readonly string ParamValue;

        public CommandlineArgumentValueException(string ParamName, string ParamValue)
        {
            this.ParamName = ParamName;
            this.ParamValue = ParamValue;
        }

    }


    /// <summary>
    /// Seznam parametrů skrze commandline.
    /// </summary>
    public class ParamsList : Dictionary<string, string>
    {

        /// <summary>
        /// Zpracuje zadaný parametr. Text by měl být ve tvaru Klíč=Hodnota, ale může být i Klíč pouze.
        /// </summary>
        protected void AddParam(string Param)
        {
            if (!string.IsNullOrEmpty(Param))
            {
                string key;
                string value;

                // Only the first '=' splits the token, so "A=b=c" gives key "A" and value "b=c".
                // Only the value is trimmed here, not the key.
                int p = Param.IndexOf('=');
                if (p >= 0)
                {
                    key = Param.Substring(0, p);
                    value = Param.Substring(p + 1, Param.Length - p - 1).Trim();

                    // Zbavím se také uvozovky, pokud jich tam je více najednou.
                    // Používá se u zvláště formátovaného DatumOd="yyyy...
                    if (value.StartsWith("\"") && value.EndsWith("\"") && value.Length >= 2)
                        value = value.Substring(1, value.Length - 2);

                    // Odeberu uvozovky, pokud tedy byl coomandline zabalen kvůli výskytu mezery
                    if (key.StartsWith("\"") && key.EndsWith("\"") && key.Length >= 2)
                        key = key.Substring(1, key.Length - 2);
                    // Handles a token quoted as a whole, such as "Key=a b". The split leaves a
                    // quote at the start of the key and another at the end of the value, which the
                    // checks above do not remove, so one character is cut from each side.
                    if (key.StartsWith("\"") && value.EndsWith("\"") && key.Length >= 1)
                    {
                        // celý parametr byl v uvozovkách, tj. "klíč=hodnota"
                        key = key.Substring(1, key.Length - 1);
                        value = value.Substring(0, value.Length - 1);
                    }

                }
                else
                {
                    // A token without '=' is a bare switch or a file name such as an .osf path.
                    // Its value is the empty string, never null, which ParseBoolValue turns into
                    // its default.
                    key = Param;
                    value = "";
                    if (key.StartsWith("\"") && key.EndsWith("\"") && key.Length >= 2)
                        key = key.Substring(1, key.Length - 2);
                }

                // Tokens whose key ends up empty, such as "=x" or a bare pair of quotes, are
                // dropped without calling ParamAdded.
                if (!string.IsNullOrEmpty(key))
                {
                    // The dictionary compares keys case-sensitively. A repeated "UserName" is
                    // ignored, but "username" after "UserName" is added too and reaches
                    // ParamAdded, where the later value overwrites the field.
                    if (!ContainsKey(key))
                    {
                        Add(key, value);

                        // Runs after Add, so an override already finds the entry in the
                        // dictionary. If the override throws, the entry stays added.
                        ParamAdded(key, value);
                    }
                }
            }
        }


        /// <summary>
        /// Volá se pokud byl parametr přidán
        /// </summary>
        protected virtual void ParamAdded(string Key, string Value)
        {
        }

    }


    /// <summary>
    /// Parametry zadané z příkazové řádky, tj. Správce inshopu.
    /// </summary>
    public class ExchangeParams : ParamsList
    {
        /// <summary>
        /// Rozsah stahovani ze serveru (hodnota ExchangeMode vymeny): jen nova data, vse, nebo data od data.
        /// </summary>
        public enum DataExchangeMode
        {
            /// <summary>
            /// The numbers are set explicitly, so reordering the members does not change their
            /// values.
            /// </summary>
            NEW = 0,
            ALL = 1,
            DATEFROM = 2
        }


        /// <summary>
        /// Holds the text that ToString returns: the raw input for the string constructor, or the
        /// tokens joined with single spaces for the array constructor.
        /// </summary>
        string _AllParams = null;

        /// <summary>
        /// Holds the last bare token ending in .osf, with its original spelling, and stays empty
        /// when there is none.
        /// </summary>
        string _OSFFile = "";
        /// <summary>
        /// _Test, _ImportFromInShop3 and _ShowSettingsPath only go from false to true. A later
        /// token cannot reset them.
        /// </summary>
        bool _Test = false;
        bool _ImportFromInShop3 = false;
        bool _ShowSettingsPath = false;
        string _UserName ="";
        string _Password="";
        string _StoreRoom="";
        string _StoreName = "";
        string _SessionID = "";
        bool _AutoCredentials = false;

        string _ES_TO_LOCAL_CustomTransformationSchemaFile;
        string _ES_TO_LOCAL_CustomTransformationSchemaType;
        /// <summary>
        /// Stays null until es_to_local_importmode is given. _LOCAL_TO_SERVER_ExchangeMode behaves
        /// the same way for its own key.
        /// </summary>
        EnumImportMode? _ES_TO_LOCAL_ImportMode;
        bool _ES_TO_LOCAL_InsertDisabled = false;

        /// <summary>
        /// Null means the key was absent. A bare local_to_server_withfiles sets true, and any value
        /// other than 1, true or ano sets false.
        /// </summary>
        bool? _LOCAL_TO_SERVER_WithFiles = null;
        bool _LOCAL_TO_SERVER_UploadStore = false;
        EnumExchangeMode? _LOCAL_TO_SERVER_ExchangeMode = null;
        string _LOCAL_TO_SERVER_ExchangeType = null;
        bool _LOCAL_TO_SERVER_Disabled = false;

        /// <summary>
        /// Both integers stay 0 unless their key is given. A value that int.TryParse rejects throws
        /// instead of keeping the old value.
        /// </summary>
        int _SpecialImportProduct_SpecialWay;
        int _SpecialImportProduct_Department;
        string _SpecialImportProduct_CategorizationTextID;
        string _SpecialImportProduct_DepartmentTextID;
        string _SpecialImportProduct_LevelTextID;
        string _SpecialImportProduct_SupplierTextID;
        string _SpecialImportProduct_PriceListTextID;
        string _SpecialImportProduct_CurrencyCode;
        bool _SpecialImportProduct_PreserveEndPrices = false;
        bool _SpecialImportProduct_KeepAmountInStoreValidity = false;
        bool _SpecialImportProduct_JoinDifferentStorerooms = false;
        /// <summary>
        /// Stays null unless a non-empty value is given. "cs;en" becomes two entries, and empty
        /// segments such as in "cs;;en" are kept as empty strings.
        /// </summary>
        string[] _SpecialImportProduct_PreserveLanguages = null;

        /// <summary>
        /// _DatumOd is parsed leniently and stays null when parsing fails. _DatumDo keeps the raw
        /// text and is never parsed.
        /// </summary>
        DateTime? _DatumOd;
        string _DatumDo;
        bool _Vsechny;

        /// <summary>
        /// CSV export is on and XML export off by default. "ExportCSV=0" turns CSV off, and a bare
        /// "ExportXML" turns XML on.
        /// </summary>
        bool _ExportCSV = true;
        bool _ExportXML = false;
        string _ExportDir = null;
        /// <summary>
        /// Parsed strictly against fixed formats, and unlike _DatumOd a bad value throws.
        /// </summary>
        DateTime? _DateFrom = null;

        string _ProtocolFileName;
        /// <summary>
        /// Stays at the enum's zero value until a non-empty protocolfilenamemode is given.
        /// </summary>
        ProtocolFileNameModeEnum _ProtocolFileNameMode;

        bool _SuppressErrorMessages;

        string _ExportXmlSchemaForOrders = null;

        /// <summary>
        /// Pokud existuje soubor přidružený aplikaci, pak se sem doplní. Používá se k jeho převodnímu importu.
        /// </summary>
        public string OSFFile
        {
            get { return _OSFFile; }
        }


        /// <summary>
        /// Pokud je nastaveno, znamená to, že inshop3.mdb předal informace Správci. Pak se soubory (katalog, zákazníci) genereují na odlišné místo než zakodované na cestě nahoře.
        /// </summary>
        public bool ImportFromInShop3
        {
            get { return _ImportFromInShop3; }
        }


        /// <summary>
        /// Pokud je nastaveno, znamená to, že aplikace Správce byla spuštěna s přepínačem /SettingsPath, a má se tedy pouze vypíše adresář, kde hledá data - nastavení.
        /// </summary>
        public bool ShowSettingsPath
        {
            get { return _ShowSettingsPath; }
        }


        /// <summary>
        /// Uživatelské jméno zadané v příkazové řádce.
        /// </summary>
        public string UserName
        {
            get
            {
                return _UserName;
            }
        }


        public string Password
        {
            get
            {
                return _Password;
            }
        }
        public string StoreRoom
        {
            get
            {
                return _StoreRoom;
            }
        }
        public string StoreName
        {
            get
            {
                return _StoreName;
            }
        }
        public string ExportXmlSchemaForOrders
        {
            get
            {
                return _ExportXmlSchemaForOrders;
            }
        }

        /// <summary>
        /// ID relace zadané v příkazové řádce.
        /// </summary>
        public string SessionID
        {
            get
            {
                return _SessionID;
            }
        }


        /// <summary>
        /// Pokud je nastaveno na true a jsou nastaveny přihlašovací údaje, pak na dané místo v ~/Store/<username>/ukládá soubor ManagerCredentials.xml, který obsahuje textově UserName a zašfrovaný password pomocí CryptTools Triple DES
        /// </summary>
        public bool AutoCredentials
        {
            get
            {
                return _AutoCredentials;
            }
        }

        public string ES_TO_LOCAL_CustomTransformationSchemaFile
        {
            get
            {
                return _ES_TO_LOCAL_CustomTransformationSchemaFile;
            }
        }

        public string ES_TO_LOCAL_CustomTransformationSchemaType
        {
            get
            {
                return _ES_TO_LOCAL_CustomTransformationSchemaType;
            }
        }
        public EnumImportMode? ES_TO_LOCAL_ImportMode
        {
            get
            {
                return _ES_TO_LOCAL_ImportMode;
            }
        }
        public bool ES_TO_LOCAL_InsertDisabled
        {
            get
            {
                return _ES_TO_LOCAL_InsertDisabled;
            }
        }


        public bool? LOCAL_TO_SERVER_WithFiles
        {
            get
            {
                return _LOCAL_TO_SERVER_WithFiles;
            }
        }


        public bool LOCAL_TO_SERVER_UploadStore
        {
            get
            {
                return _LOCAL_TO_SERVER_UploadStore;
            }
        }
        public EnumExchangeMode? LOCAL_TO_SERVER_ExchangeMode
        {
            get
            {
                return _LOCAL_TO_SERVER_ExchangeMode;
            }
        }
        public string LOCAL_TO_SERVER_ExchangeType
        {
            get
            {
                return _LOCAL_TO_SERVER_ExchangeType;
            }
        }
        public bool LOCAL_TO_SERVER_Disabled
        {
            get
            {
                return _LOCAL_TO_SERVER_Disabled;
            }
        }


        public int SpecialImportProduct_SpecialWay
        {
            get
            {
                return _SpecialImportProduct_SpecialWay;
            }
        }
        public int SpecialImportProduct_Department
        {
            get
            {
                return _SpecialImportProduct_Department;
            }
        }
        public string SpecialImportProduct_CategorizationTextID
        {
            get
            {
                return _SpecialImportProduct_CategorizationTextID;
            }
        }
        public string SpecialImportProduct_DepartmentTextID
        {
            get
            {
                return _SpecialImportProduct_DepartmentTextID;
            }
        }
        public string SpecialImportProduct_LevelTextID
        {
            get
            {
                return _SpecialImportProduct_LevelTextID;
            }
        }
        public string SpecialImportProduct_SupplierTextID
        {
            get
            {
                return _SpecialImportProduct_SupplierTextID;
            }
        }
        public string SpecialImportProduct_PriceListTextID
        {
            get
            {
                return _SpecialImportProduct_PriceListTextID;
            }
        }
        public string SpecialImportProduct_CurrencyCode
        {
            get
            {
                return _SpecialImportProduct_CurrencyCode;
            }
        }
        public bool SpecialImportProduct_PreserveEndPrices
        {
            get
            {
                return _SpecialImportProduct_PreserveEndPrices;
            }
        }
        public bool SpecialImportProduct_KeepAmountInStoreValidity
        {
            get
            {
                return _SpecialImportProduct_KeepAmountInStoreValidity;
            }
        }
        public bool SpecialImportProduct_JoinDifferentStorerooms
        {
            get
            {
                return _SpecialImportProduct_JoinDifferentStorerooms;
            }
        }

        public string[] SpecialImportProduct_PreserveLanguages
        {
            get
            {
                return _SpecialImportProduct_PreserveLanguages;
            }
        }

        public DateTime? DatumOd
        {
            get
            {
                return _DatumOd;
            }
        }
        public string DatumDo
        {
            get
            {
                return _DatumDo;
            }
        }

        public bool Vsechny
        {
            get
            {
                return _Vsechny;
            }
        }


        /// <summary>
        /// Pokud je to nastaveno, vyexportovat csv soubory.
        /// </summary>
        public bool ExportCSV
        {
            get
            {
                return _ExportCSV;
            }
        }


        /// <summary>
        /// Pokud je to nastaveno, vyexportovat xml soubory.
        /// </summary>
        public bool ExportXML
        {
            get
            {
                return _ExportXML;
            }
        }


        /// <summary>
        /// Adresář, kam exportovat.
        /// </summary>
        public string ExportDir
        {
            get
            {
                return _ExportDir;
            }
        }


        public string ProtocolFileName
        {
            get
            {
                return _ProtocolFileName;
            }
        }
        public ProtocolFileNameModeEnum ProtocolFileNameMode
        {
            get
            {
                return _ProtocolFileNameMode;
            }
        }
        /// <summary>
        /// Recomputed on each read from ProtocolFileName, the mode and DataExchangeInfo.Runned.
        /// Both date modes read Runned.Value, which throws when Runned has no value, so Runned must
        /// be set before this property is read in those modes.
        /// </summary>
        public string ProtocolFileNameByMode
        {
            get
            {
                // A missing file name yields null, not an empty string.
                if (string.IsNullOrEmpty(ProtocolFileName))
                    return null;
                else
                {
                    // A relative name is resolved against the current working directory at the
                    // time of the call, not against the application path.
                    string fn = System.IO.Path.GetFullPath(ProtocolFileName);

                    switch (this.ProtocolFileNameMode)
                    {
                        case ProtocolFileNameModeEnum.None:
                            break;
                        case ProtocolFileNameModeEnum.PrefixDateTime:
                            {
                                string s2 = System.IO.Path.GetDirectoryName(fn);
                                DateTime dt = DataExchangeInfo.Runned.Value;
                                // Keeps the directory and prefixes the file name with the run
                                // time, so log.xml becomes yyyy-MM-dd_HH-mm-ss_log.xml filled with
                                // the digits of Runned.
                                fn = System.IO.Path.Combine(s2, dt.ToString("yyyy-MM-dd_HH-mm-ss_") + System.IO.Path.GetFileName(fn));
                            }
                            break;
                        case ProtocolFileNameModeEnum.CreateDateTimeDirectory:
                            {
                                string s2 = System.IO.Path.GetDirectoryName(fn);
                                DateTime dt = DataExchangeInfo.Runned.Value;
                                // Inserts a directory named after the run time between the
                                // directory and the file name. This property does not create that
                                // directory.
                                fn = System.IO.Path.Combine(System.IO.Path.Combine(s2, dt.ToString("yyyy-MM-dd_HH-mm-ss")), System.IO.Path.GetFileName(fn));
                            }
                            break;
                        default:
                            // Reached only for a value outside the named members, for instance an
                            // integer cast to the enum.
                            throw new Exception("Unknown ProtocolFileNameMode: " + this.ProtocolFileNameMode.ToString());
                    }

                    return fn;
                }
            }
        }
        public bool SuppressErrorMessages
        {
            get
            {
                return _SuppressErrorMessages;
            }
        }

        public DateTime? DateFrom
        {
            get
            {
                return _DateFrom;
            }
        }


        /// <summary>
        /// Vytvoří seznam parametrů rozdělením zadaného stringu na parametry.
        /// </summary>
        public ExchangeParams(string ParamStr)
        {
            // Stored before parsing, so ToString returns the input exactly as given, quotes and
            // spacing included. A null string throws NullReferenceException at the split below.
            _AllParams = ParamStr;
            // Problém: "aaa bbb" -> rozpadne se na {"aaa" a "bbb"}
            // Napřed toto najít a nedělit
            string[] parts = ParamStr.Split('"');
            // Splitting on quotes puts quoted text at the odd indices, and their spaces are masked
            // so the later split on spaces keeps each quoted part in one token. For UserName="a b"
            // Test the parts are "UserName=", "a b" and " Test", giving the tokens
            // UserName="a*#SPACE#*b" and Test, so AddParam sees UserName="a b". An unbalanced
            // quote masks spaces to the end of the string, and a literal *#SPACE#* in the input
            // also becomes a space.
            for (int i = parts.GetLowerBound(0) + 1; i <= parts.GetUpperBound(0); i += 2)
            {
                parts[i] = parts[i].Replace(" ", "*#SPACE#*");
            }
            // Repeated spaces produce empty tokens, which AddParam skips.
            ParamStr = string.Join("\"", parts);
            // Rozparsuj
            foreach (string s in ParamStr.Split(new char[] { ' ' }))
                //nemusí se ToLower - je možnost zadat Path="...
                AddParam(s.Replace("*#SPACE#*", " "));
        }

        /// <summary>
        /// Vytvoří sezam parametrů ne z jednoho stringu, ale již rozparsovaného
        /// </summary>
        public ExchangeParams(string[] Params)
        {
            // Each element is one token with no space splitting, so quoted spaces need no masking.
            // _AllParams is set only after all tokens are parsed and is joined with single spaces,
            // so it can differ from the text the arguments came from.
            foreach (string s in Params)
                AddParam(s);
            _AllParams = string.Join(" ", Params);
        }


        /// <summary>
        /// Volá se pokud byl parametr přidán
        /// </summary>
        protected override void ParamAdded(string Key, string Value)
        {
            base.ParamAdded(Key, Value);

            // Matching ignores case, surrounding spaces and one leading '/', '\' or '-', so
            // "/UserName", "-username" and "USERNAME" all reach the same case. Only one prefix
            // character is removed, so "--username" does not match.
            string k = Key.Trim().ToLower();
            if (k.StartsWith("/") || k.StartsWith("\\") || k.StartsWith("-"))
            {
                k = k.Remove(0, 1);
            }

            if (!_Test)
            {
                if (k.StartsWith("test=") || k == "test")
                {
                    _Test = true;
                }
            }

            // První bez '='
            if (k.EndsWith(".osf") && string.IsNullOrEmpty(Value))
            {
                // Stores the original Key rather than the lower-cased k, so the path keeps its
                // case and any leading '/' or '-'. Each later .osf token replaces the earlier one.
                _OSFFile = Key;
            }


            if (!this._ImportFromInShop3)
            {
                if (k == "importfrominshop3")
                {
                    this._ImportFromInShop3 = true;
                }
            }


            if (!this._ShowSettingsPath)
            {
                if (k == "showsettingspath")
                {
                    this._ShowSettingsPath = true;
                }
            }


            // Unknown keys fall through without error and remain only in the dictionary. When a
            // key repeats in different case, the later value wins here.
            switch (k)
            {
                case "username":
                    this._UserName = Value;
                    break;
                case "password":
                    this._Password = Value;
                    break;
                case "storeroom":
                    this._StoreRoom = Value;
                    break;
                case "storename":
                    this._StoreName = Value;
                    break;
                case "sessionid":
                    this._SessionID = Value;
                    break;
                case "autocredentials":
                    // Passing true as the default lets a bare switch such as "AutoCredentials"
                    // turn the option on. Keys parsed with false as the default need an explicit
                    // true value.
                    this._AutoCredentials = ParseBoolValue(Value, true);
                    break;
                case "es_to_local_customtransformationschemafile":
                    _ES_TO_LOCAL_CustomTransformationSchemaFile = Value;
                    break;
                case "es_to_local_customtransformationschematype":
                    _ES_TO_LOCAL_CustomTransformationSchemaType = Value;
                    break;
                case "es_to_local_importmode":
                    // This Enum.Parse is case-sensitive and not wrapped, so an unknown name or an
                    // empty value throws ArgumentException directly, not
                    // CommandlineArgumentValueException. Numeric text is accepted as an enum
                    // value.
                    _ES_TO_LOCAL_ImportMode = (EnumImportMode)Enum.Parse(typeof(EnumImportMode), Value);
                    break;
                case "es_to_local_insertdisabled":
                    _ES_TO_LOCAL_InsertDisabled = ParseBoolValue(Value, true);
                    break;
                case "local_to_server_withfiles":
                    this._LOCAL_TO_SERVER_WithFiles = ParseBoolValue(Value, true);
                    break;
                case "local_to_server_uploadstore":
                    // An empty value gives false here, unlike most other flags.
                    _LOCAL_TO_SERVER_UploadStore = ParseBoolValue(Value, false);
                    break;
                case "local_to_server_exchangemode":
                    // Same parsing rules as es_to_local_importmode.
                    _LOCAL_TO_SERVER_ExchangeMode = (EnumExchangeMode)Enum.Parse(typeof(EnumExchangeMode), Value);
                    break;
                case "local_to_server_exchangetype":
                    _LOCAL_TO_SERVER_ExchangeType = Value;
                    break;
                case "local_to_server_disabled":
                    _LOCAL_TO_SERVER_Disabled = ParseBoolValue(Value, true);
                    break;
                case "specialimportproduct_specialway":
                    // int.TryParse uses the current culture and sets the field to 0 on failure
                    // before the exception is thrown.
                    if (!int.TryParse(Value, out _SpecialImportProduct_SpecialWay))
                        throw new CommandlineArgumentValueException("specialimportproduct_specialway", Value);
                    break;
                case "specialimportproduct_department":
                    if (!int.TryParse(Value, out _SpecialImportProduct_Department))
                        throw new CommandlineArgumentValueException("specialimportproduct_department", Value);
                    break;
                case "specialimportproduct_categorizationtextid":
                    _SpecialImportProduct_CategorizationTextID = Value;
                    break;
                case "specialimportproduct_departmenttextid":
                    _SpecialImportProduct_DepartmentTextID = Value;
                    break;
                case "specialimportproduct_leveltextid":
                    _SpecialImportProduct_LevelTextID = Value;
                    break;
                case "specialimportproduct_suppliertextid":
                    _SpecialImportProduct_SupplierTextID = Value;
                    break;
                case "specialimportproduct_pricelisttextid":
                    _SpecialImportProduct_PriceListTextID = Value;
                    break;
                case "specialimportproduct_currencycode":
                    _SpecialImportProduct_CurrencyCode = Value;
                    break;
                case "exportxmlschemafororders":
                    _ExportXmlSchemaForOrders = Value;
                    break;
                case "specialimportproduct_preserveendprices":
                    _SpecialImportProduct_PreserveEndPrices = ParseBoolValue(Value, false);
                    break;
                case "specialimportproduct_preservelanguages":
                    if (!string.IsNullOrEmpty(Value))
                        _SpecialImportProduct_PreserveLanguages = Value.Split(';');
                    break;
                case "specialimportproduct_keepamountinstorevalidity":
                    _SpecialImportProduct_KeepAmountInStoreValidity = ParseBoolValue(Value, false);
                    break;
                case "specialimportproduct_joindifferentstorerooms":
                    _SpecialImportProduct_JoinDifferentStorerooms = ParseBoolValue(Value, false);
                    break;
                case "datumod":
                    DateTime d;
                    // The invariant culture is tried before the current one, so an ambiguous day
                    // and month order follows the invariant month-first reading. If neither parse
                    // succeeds, the value is ignored and any earlier DatumOd stays.
                    if (DateTime.TryParse(Value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out d) ||
                        DateTime.TryParse(Value, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out d)) //napřed invariantní kultura, pak aktuální
                        this._DatumOd = d;
                    break;
                case "datumdo":
                    this._DatumDo = Value;
                    break;
                case "vsechny":
                    // The default is false, so a bare "Vsechny" leaves the flag off.
                    this._Vsechny = ParseBoolValue(Value, false);
                    break;
                case "exportcsv":
                    this._ExportCSV = ParseBoolValue(Value, true);
                    break;
                case "exportxml":
                    this._ExportXML = ParseBoolValue(Value, true);
                    break;
                case "exportdir":
                    this._ExportDir = Value;
                    break;
                case "protocolfilename":
                    this._ProtocolFileName = Value;
                    break;
                case "protocolfilenamemode":
                    if (!string.IsNullOrEmpty(Value))
                    {
                        try
                        {
                            // Parsing is case-insensitive here, unlike the other enum keys, and an
                            // empty value leaves the mode unchanged.
                            this._ProtocolFileNameMode = (ProtocolFileNameModeEnum)Enum.Parse(typeof(ProtocolFileNameModeEnum), Value, true);
                        }
                        catch (ArgumentException)
                        {
                            // Only ArgumentException is translated, and the reported name keeps
                            // its mixed case.
                            throw new CommandlineArgumentValueException("ProtocolFileNameMode", Value);
                        }
                    }
                    break;
                case "suppresserrormessages":
                    this._SuppressErrorMessages = ParseBoolValue(Value, true);
                    break;
                case "datefrom":
                    DateTime dt;
                    // Only these exact patterns are accepted, read in the current culture, and an
                    // empty value throws as well. Because tokens are split on spaces, the forms
                    // with a time or with spaces after the dots must be quoted on a single
                    // command-line string.
                    if (DateTime.TryParseExact(Value, new string[] { "yyyy-M-d", "yyyy-M-d H:m", "yyyy-M-d H:m:s", "d.M.yyyy", "d.M.yyyy H:m", "d.M.yyyy H:m:s", "d. M. yyyy", "d. M. yyyy H:m", "d. M. yyyy H:m:s" }, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out dt))
                    {
                        _DateFrom = dt;
                    }
                    else
                    {
                        throw new CommandlineArgumentValueException("datefrom", Value);
                    }
                    break;
            }
        }


        /// <summary>
        /// Parsne text hodnoty parametru (typu Klíč=Hodnota) na boolean.
        /// </summary>
        /// <param name="ValueStr">Text hodnoty.</param>
        /// <param name="DefaultForEmptyValue">Defaultní hodnota v případě, že je ValueStr prázdný.</param>
        /// <returns></returns>
        private bool ParseBoolValue(string ValueStr, bool DefaultForEmptyValue)
        {
            // Empty or null text returns the caller's default. Otherwise only "1", "true" and
            // "ano", in any letter case, count as true, and anything else, including "yes", is
            // false.
            bool ret;
            if (string.IsNullOrEmpty(ValueStr))
                ret = DefaultForEmptyValue;
            else if (0 == string.Compare(ValueStr, "1", true) || 0 == string.Compare(ValueStr, "true", true) ||
                0 == string.Compare(ValueStr, "ano", true))
                ret = true;
            else
                ret = false;
            return ret;
        }



        /// <summary>
        /// Jsou to zadané parametry.
        /// </summary>
        public override string ToString()
        {
            return _AllParams;
        }

    }
}
