/*
 * Models a poll that has a visibility window, a captcha flag, ten vote counters and texts kept per
 * language. EnquiryAttributes holds the raw column values. Enquiry wraps them in properties that
 * call CheckAttributes before each read and SetAttrribute on each write. The title, question and
 * answer texts live in a lazily created collection of EnquiryLangAttrs: reads use the active
 * language's entry and fall back to the default language's entry, and writes create an
 * active-language entry when none exists. Sum, MaxValue and Enabled are derived from the counters
 * and the visibility settings, and CheckEnquiry validates the texts of every language. Saving
 * writes the enquiry's own attributes first and then the language collection.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using System.Data.SqlClient;
using System.Data;


namespace Quaretix.InShop.Modules.Enquiry
{
    /// <summary>
    /// Attributes that represents ISObject enquiry.
    /// </summary>
    public class EnquiryAttributes : ISObjectBaseAttributes
    {
        protected BusinessCore _BusinessCore;

        /// <summary>
        /// Function of BaseAtributes - see description there.
        /// </summary>
        public override int GetPrimaryKey()
        {
            // The primary key of enquiry attributes is IDEnquiry, so SetPrimaryKey and the
            // IDEnquiry property setter both write the same field.
            return IDEnquiry;
        }
        /// <summary>
        /// Function of BaseAtributes - see description there.
        /// </summary>
        public override void SetPrimaryKey(int Value)
        {
            IDEnquiry = Value;
        }
        /// <summary>
        /// Numeric columns start at int.MinValue and keep that value until data is loaded or a
        /// setter assigns them.
        /// </summary>
        public int IDEnquiry = int.MinValue;
        public int Period = int.MinValue;
        public bool ShowResult = false;
        /// <summary>
        /// A freshly constructed enquiry has captcha switched on and visibility switched off until
        /// these fields are set otherwise.
        /// </summary>
        public bool Captcha = true;
		public bool Visibility = false;
		/// <summary>
		/// DBEngine.DATETIME_NULL_VALUE means "no bound" here: Enabled switches to window mode as
		/// soon as either bound differs from it, and it uses the Visibility flag only when both
		/// bounds still hold this value.
		/// </summary>
		public DateTime VisibilityFrom = DBEngine.DATETIME_NULL_VALUE;
		public DateTime VisibilityTo = DBEngine.DATETIME_NULL_VALUE;


        #region COUNTS
        /// <summary>
        /// All ten counters start at int.MinValue, and CalcSum adds only counters greater than
        /// zero, so an unloaded counter adds nothing to Sum or MaxValue.
        /// </summary>
        public int Count1 = int.MinValue;
        public int Count2 = int.MinValue;
        public int Count3 = int.MinValue;
        public int Count4 = int.MinValue;
        public int Count5 = int.MinValue;
        public int Count6 = int.MinValue;
        public int Count7 = int.MinValue;
        public int Count8 = int.MinValue;
        public int Count9 = int.MinValue;
        public int Count10 = int.MinValue;
        #endregion

        private string Language = null;
    }

    /// <summary>
    /// Represents ISObject enquiry for business layer architecture.
    /// </summary>
    public class Enquiry : ISObjectBase
    {
        /// <summary>
        /// Enqury had ISObjectType 6010.
        /// </summary>
        public const int ENQUIRY_ISOBJECTTYPE = 6010;
        /// <summary>
        /// The holder is created as the object is built, and CreateAttributes replaces it only if
        /// it has become null, so loaded values are never thrown away by that call.
        /// </summary>
        EnquiryAttributes _Attributes = new EnquiryAttributes();
        /// <summary>
        /// CalcSum sets this to true, after which Sum and MaxValue return their stored results.
        /// Nothing in this class sets it back to false, so after changing counters you must call
        /// CalcSum directly to refresh the totals.
        /// </summary>
        bool _CalcValue = false;
        /// <summary>
        /// Collection of enquires.
        /// </summary>
        public EnquiryCollection _EnquiryCollection = null;

        /// <summary>
        /// Function of BusinessObject - see description there.
        /// </summary>
        protected override BaseAttributes Attributes 
        {
            // Hands the base class the same EnquiryAttributes instance that every property below
            // reads and writes.
            get { return _Attributes;}
        }

        /// <summary>
        /// Function of BusinessObject - see description there.
        /// </summary>
        protected override void CreateAttributes()
        {
            // A null check keeps existing values intact when the base class asks for attributes a
            // second time.
            if (_Attributes == null)
                _Attributes = new EnquiryAttributes();
        }

        #region P R O P E R T Y
        /// <summary>
        /// Directly corresponds to column IDEnquiry in table tbISObjectEnquiry (FK to ISObject table).
        /// </summary>
        /// <value>The enquiry ID.</value>
        public int IDEnquiry
        {
            // Each getter first calls CheckAttributes with its own property name and only then
            // returns the stored field.
            get
            {
                CheckAttributes("IDEnquiry");
                return _Attributes.IDEnquiry;
            }
            set
            {
                // The field is passed by reference to SetAttrribute, and that method's return
                // value is then stored back into the same field; every setter in this class
                // follows this pattern.
                _Attributes.IDEnquiry = SetAttrribute(ref _Attributes.IDEnquiry, value);
            }
        }
        /// <summary>
        /// Directly corresponds to column Period in table tbISObjectEnquiry - period of voting in days.
        /// </summary>
        public int Period
        {
            get
            {
                CheckAttributes("Period");
                return _Attributes.Period;
            }
            set
            {
                _Attributes.Period = SetAttrribute(ref _Attributes.Period, value);
            }
        }
        /// <summary>
        /// Directly corresponds to column ShowResult in table tbISObjectEnquiry.
        /// </summary>
        public bool ShowResult
        {
            get
            {
                CheckAttributes("ShowResult");
                return _Attributes.ShowResult;
            }
            set
            {
                _Attributes.ShowResult = SetAttrribute(ref _Attributes.ShowResult, value);
            }
        }
        /// <summary>
        /// Directly corresponds to column Captcha in table tbISObjectEnquiry.
        /// </summary>
        public bool Captcha
        {
            get
            {
                CheckAttributes("Captcha");
                return _Attributes.Captcha;
            }
            set
            {
                _Attributes.Captcha = SetAttrribute(ref _Attributes.Captcha, value);
            }
        }    
        /// <value>If enquiry is visible.</value>
		public bool Visibility
		{
			get
			{
				CheckAttributes("Visibility");
				return _Attributes.Visibility;
			}
			set
			{
				_Attributes.Visibility = SetAttrribute(ref _Attributes.Visibility, value);
			}
		}
		public DateTime VisibilityFrom
		{
			get
			{
				CheckAttributes("VisibilityFrom");
				return _Attributes.VisibilityFrom;
			}
			set
			{
				_Attributes.VisibilityFrom = SetAttrribute(ref _Attributes.VisibilityFrom, value);
			}
		}
		public DateTime VisibilityTo
		{
			get
			{
				CheckAttributes("VisibilityTo");
				return _Attributes.VisibilityTo;
			}
			set
			{
				_Attributes.VisibilityTo = SetAttrribute(ref _Attributes.VisibilityTo, value);
			}
		}

        #region COUNTS
        /// <summary>
        /// Count of votes for answer 1.
        /// </summary>
        public int Count1
        {
            // Count1 to Count10 share one pattern, and CalcSum reads all ten through these
            // getters, so each of them also runs CheckAttributes.
            get
            {
                CheckAttributes("Count1");
                return _Attributes.Count1;
            }
            set
            {
                _Attributes.Count1 = SetAttrribute(ref _Attributes.Count1, value);
            }
        }
        /// <summary>
        /// Count of votes for answer 2.
        /// </summary>
        public int Count2
        {
            get
            {
                CheckAttributes("Count2");
                return _Attributes.Count2;
            }
            set
            {
                _Attributes.Count2 = SetAttrribute(ref _Attributes.Count2, value);
            }
        }
        /// <summary>
        /// Count of votes for answer 3.
        /// </summary>
        public int Count3
        {
            get
            {
                CheckAttributes("Count3");
                return _Attributes.Count3;
            }
            set
            {
                _Attributes.Count3 = SetAttrribute(ref _Attributes.Count3, value);
            }
        }
        /// <summary>
        /// Count of votes for answer 4.
        /// </summary>
        public int Count4
        {
            get
            {
                CheckAttributes("Count4");
                return _Attributes.Count4;
            }
            set
            {
                _Attributes.Count4 = SetAttrribute(ref _Attributes.Count4, value);
            }
        }
        /// <summary>
        /// Count of votes for answer 5.
        /// </summary>
        public int Count5
        {
            get
            {
                CheckAttributes("Count5");
                return _Attributes.Count5;
            }
            set
            {
                _Attributes.Count5 = SetAttrribute(ref _Attributes.Count5, value);
            }
        }
        /// <summary>
        /// Count of votes for answer 6.
        /// </summary>
        public int Count6
        {
            get
            {
                CheckAttributes("Count6");
                return _Attributes.Count6;
            }
            set
            {
                _Attributes.Count6 = SetAttrribute(ref _Attributes.Count6, value);
            }
        }
        /// <summary>
        /// Count of votes for answer 7.
        /// </summary>
        public int Count7
        {
            get
            {
                CheckAttributes("Count7");
                return _Attributes.Count7;
            }
            set
            {
                _Attributes.Count7 = SetAttrribute(ref _Attributes.Count7, value);
            }
        }
        /// <summary>
        /// Count of votes for answer 8.
        /// </summary>
        public int Count8
        {
            get
            {
                CheckAttributes("Count8");
                return _Attributes.Count8;
            }
            set
            {
                _Attributes.Count8 = SetAttrribute(ref _Attributes.Count8, value);
            }
        }
        /// <summary>
        /// Count of votes for answer 9.
        /// </summary>
        public int Count9
        {
            get
            {
                CheckAttributes("Count9");
                return _Attributes.Count9;
            }
            set
            {
                _Attributes.Count9 = SetAttrribute(ref _Attributes.Count9, value);
            }
        }
        /// <summary>
        /// Count of votes for answer 10.
        /// </summary>
        public int Count10
        {
            get
            {
                CheckAttributes("Count10");
                return _Attributes.Count10;
            }
            set
            {
                _Attributes.Count10 = SetAttrribute(ref _Attributes.Count10, value);
            }
        }
        #endregion
        #endregion

        #region RETRIEVING DATA
        /// <summary>
        /// Constructor for comon enquiry creating by primary key.
        /// </summary>
        /// <param name="inBusinessCore">Data access point to business layer.</param>
        /// <param name="PrimaryKey">Primary key from ISObject.IDObject columns.</param>
        public Enquiry (BusinessCore inBusinessCore, int PrimaryKey) : base (inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// Load enquiry form database
        /// </summary>
        /// <param name="inBusinessCore">Data access point to business layer.</param>
        /// <param name="Valid">TRUE = Get valid enquiry, FALSE = only the default constructor</param>
        public Enquiry(BusinessCore inBusinessCore, bool Valid) : base(ENQUIRY_ISOBJECTTYPE, inBusinessCore)
        {
            // With Valid set to true, the currently valid enquiry is read from the database inside
            // the constructor. With false, the object stays a barebones enquiry of type 6010.
            if (Valid)
            {
                LoadValidEnquiry();    
            }
        }

        /// <summary>
        /// Constructor for composed object stored in ObjectData.
        /// </summary>
        /// <param name="inBusinessCore">Data access point to business layer.</param>
        /// <param name="Data">Data that stores information about object.</param>
        /// <param name="Property">Name of property to find enquiry in DataTables.</param>
        public Enquiry (BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
        {
        }

        /// <summary>
        /// Function for creating new enquiry (the same as create barebones constructor).
        /// </summary>
        /// <param name="inBusinessCore">Data access point to business layer.</param>
        public Enquiry (BusinessCore inBusinessCore) : base (ENQUIRY_ISOBJECTTYPE, inBusinessCore)
        {
        }


        /// <summary>
        /// Load valid enquiry from databese with default language if no valid language version exists.
        /// </summary>
        protected void LoadValidEnquiry()
        {
            RESULT_STATE res;
            BaseData outData = null;
            // The module comes from Get_Module, which returns the shared BaseModule of the
            // business core's MicroCore.
            BaseModule tmod = Get_Module();
            // The stored procedure is looked up under the key "VALIDENQUIRY"; its SqlName is what
            // gets executed and its MappedTables are applied to the result.
            BusinessConfig.SimpleProcedure ThisSimpleProcedure = GetProcedure("VALIDENQUIRY");

            // Names and values are matched by index: intIDActiveLanguage takes the active
            // language's ID, and intIDDefaultLanguage takes the ID that GetDefaultLanguageID
            // returns.
            string[] TAttrsNames = new string[]{"intIDActiveLanguage", "intIDDefaultLanguage"};
            object[] TAttrsValues = new object[]{_BusinessCore.ActiveLanguage.IDLanguage, _BusinessCore.GetDefaultLanguageID()};

            // Both language IDs go to the procedure together, so any choice between the active and
            // default text happens in the database, not in this method.
            res = tmod.ReadObjectRequest(TAttrsNames, TAttrsValues, ref outData, ThisSimpleProcedure.SqlName, false, false, string.Empty);

            // Any result other than SUCCESS becomes the business core's matching exception. The
            // steps below then never run, and _ObjectData stays as it was.
            if (res != RESULT_STATE.SUCCESS)
            {
                throw _BusinessCore.GetExceptionByResult(res);
            }

            // The procedure's mapped tables replace the Tables of the returned data before that
            // data becomes _ObjectData for this enquiry.
            outData.Data.Tables = ThisSimpleProcedure.MappedTables;
            _ObjectData = outData.Data;

            // The prefix and the primary key are both derived from the same returned data, so they
            // must be set after _ObjectData is assigned.
            _Prefix = BaseBusinessObject.GetDataPrefix(outData);
            SetPrimaryKey(outData.Data);

            // Caching comes last, after the data, the prefix and the primary key are all in place.
            SaveDataToCache(_ObjectData);
        }
        #endregion
        #region RETRIEVING DATA (EXTERNAL IDENTIFICATION)
        /// <summary>
        /// Enquiry constructor for business layer architecture, suitable for creating new object in specified nest.
        /// </summary>
        /// <param name="inBusinessCore">Data access point to business layer.</param>
        /// <param name="inExternalID">External identification of enquiry.</param>
        /// <param name="NestID">ID of the nest.</param>
        /// <param name="InvokeErrorOnMissing">TRUE if error invoked when object is not found; FALSE if this constructor
        /// creates barebone instead of flawed object.</param>
        public Enquiry (BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base (ENQUIRY_ISOBJECTTYPE, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
        }
        #endregion

        /// <summary>
        /// Function of BusinessObject - see description there.
        /// </summary>
        protected override BaseModule Get_Module()
        {
            // LoadValidEnquiry uses this module to run its read request.
            return _BusinessCore.MicroCore.Bases.BaseModule;
        }

        #region CALCULATING VALUES
        /// <summary>
        /// Calculates value of MaxValue and Sum variable.
        /// </summary>
        public void CalcSum()
        {
            // Both totals are reset first so that repeated calls recompute them instead of adding
            // onto earlier results.
            _Sum = 0;
            _MaxValue = 0;
            // Only counts greater than zero are used. For example, Count1=3, Count2=0, Count3=7
            // with the rest at int.MinValue gives Sum 10 and MaxValue 7. If every count is zero or
            // unset, both totals stay 0.
            if (Count1 > 0)
            {
                _Sum += Count1;
                if (Count1 > _MaxValue)
                    _MaxValue = Count1;
            }
            if (Count2 > 0)
            {
                _Sum += Count2;
                if (Count2 > _MaxValue)
                    _MaxValue = Count2;
            }
            if (Count3 > 0)
            {
                _Sum += Count3;
                if (Count3 > _MaxValue)
                    _MaxValue = Count3;
            }
            if (Count4 > 0)
            {
                _Sum += Count4;
                if (Count4 > _MaxValue)
                    _MaxValue = Count4;
            }
            if (Count5 > 0)
            {
                _Sum += Count5;
                if (Count5 > _MaxValue)
                    _MaxValue = Count5;
            }
            if (Count6 > 0)
            {
                _Sum += Count6;
                if (Count6 > _MaxValue)
                    _MaxValue = Count6;
            }
            if (Count7 > 0)
            {
                _Sum += Count7;
                if (Count7 > _MaxValue)
                    _MaxValue = Count7;
            }
            if (Count8 > 0)
            {
                _Sum += Count8;
                if (Count8 > _MaxValue)
                    _MaxValue = Count8;
            }
            if (Count9 > 0)
            {
                _Sum += Count9;
                if (Count9 > _MaxValue)
                    _MaxValue = Count9;
            }
            if (Count10 > 0)
            {
                _Sum += Count10;
                if (Count10 > _MaxValue)
                    _MaxValue = Count10;
            }
            // From here on, Sum and MaxValue return these stored values without recalculating
            // them.
            _CalcValue = true;
        }
        private int _Sum;
        /// <summary>
        /// Sum of votes (calcualted by CalcSum).
        /// </summary>
        public int Sum
        {
            get
            {
                // The totals are computed on first access. Reading either Sum or MaxValue computes
                // both of them.
                if (!_CalcValue)
                    CalcSum();
                return _Sum;
            }
        }
        private int _MaxValue;
        /// <summary>
        /// Maximum votes for answer (calcualted by CalcSum).
        /// </summary>
        public int MaxValue
        {
            get
            {
                if (!_CalcValue)
                    CalcSum();
                return _MaxValue;
            }
        }
        #endregion

        #region SAVING
        /// <summary>
        /// Saves Enquiry.
        /// </summary>
        /// <param name="CheckVersion">TRUE for checking versions; otherwise FALSE</param>
        protected override void SaveAttrs(bool CheckVersion)
        {
            // The base save runs first, so the enquiry's own record is written before its language
            // rows, which carry IDEnquiry as a foreign key.
            base.SaveAttrs(CheckVersion);

            // If the EnquiryLangAttrs property was never read, the collection was never created
            // and no language rows are saved.
            if (_EnquiryLangAttrs != null)
                _EnquiryLangAttrs.SaveCollection(true);


        }

        /// <summary>
        /// This stays null until the EnquiryLangAttrs getter first builds the collection.
        /// </summary>
        private EnquiryLangAttrsCollection _EnquiryLangAttrs = null;

        /// <summary>
        /// Returns state of the save operation.
        /// </summary>
        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState s = base.GetPropertiesState();

            // A changed language collection upgrades the state to UPDATING; otherwise the base
            // state stands. For example, base NOTCHANGED plus an edited title gives UPDATING.
            s = WriteCollectionToSaveInfos(_EnquiryLangAttrs, "EnquiryLangAttributes") == EnumSaveState.NOTCHANGED ? s : EnumSaveState.UPDATING;

            return s;
        }

        #endregion

        #region LANGUAGE ATTRIBUTES

        /// <summary>
        /// These are cached entries for the active language and the default language, resolved on
        /// demand by SetLangAttrs and SetDefaultLangAttrs.
        /// </summary>
        EnquiryLangAttrs _SelectedEnquiryLangAttrs = null;
        EnquiryLangAttrs _DefaultEnquiryLangAttrs = null;

        [ExchangeAttrs(true, "Enquiry")]
        public EnquiryLangAttrsCollection EnquiryLangAttrs
        {
            // The collection is built on first use with the property name "EnquiryLangAttrs" and
            // this enquiry as its owner, and later reads return the same instance.
            get
            {
                if (_EnquiryLangAttrs == null)
                    _EnquiryLangAttrs = new EnquiryLangAttrsCollection(_BusinessCore, "EnquiryLangAttrs", this);
                return _EnquiryLangAttrs;
            }
        }

        /// <summary>
        /// Returns an existing entry when Language.Compare matches, so calling this twice with the
        /// same language yields one entry. Otherwise it creates a new entry with the flag set to
        /// true and appends it to the collection.
        /// </summary>
        public EnquiryLangAttrs AddNewEnquiryAttrs(Language inLanguage)
        {
            EnquiryLangAttrs language = null;
            for (int i = 0; i < EnquiryLangAttrs.Count; i++)
            {
                if (EnquiryLangAttrs[i].Language.Compare(inLanguage))
                {
                    language = EnquiryLangAttrs[i];
                    return language;
                }
            }
            language = new EnquiryLangAttrs(_BusinessCore, this, inLanguage, true);
            EnquiryLangAttrs.Add(language);
            return language;
        }

        /// <summary>
        /// The texts per language, for ExistLangTexts and CopyLangTexts of the business object.
        /// </summary>
        protected override BasicCollection LangTexts
        {
            // The base class works on the same collection the enquiry uses, so texts it copies or
            // checks are the enquiry's own entries.
            get { return EnquiryLangAttrs; }
        }

        protected override BaseBusinessObject AddLangTexts(Language language)
        {
            // Routing through AddNewEnquiryAttrs keeps the one-entry-per-language rule for entries
            // that the base class adds.
            return AddNewEnquiryAttrs(language);
        }

        /// <summary>
        /// The same enquiry: the same key, or for unsaved ones the same instance.
        /// </summary>
        public bool Compare(Enquiry other)
        {
            // A null argument never matches, and the same instance always does.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Two different objects match only when both are saved and share IDEnquiry. Two
            // distinct unsaved enquiries therefore never match, even if their keys hold the same
            // value.
            return !IsNew && !other.IsNew && IDEnquiry == other.IDEnquiry;
        }

        public EnquiryLangAttrs SelectedEnquiryLangAttrs
        {
            get
            {
                // The entry is resolved again whenever it is missing or belongs to a different
                // language than the current active one, so changing ActiveLanguage changes which
                // texts are returned. After a failed lookup it stays null, and the next access
                // tries again.
                if (_SelectedEnquiryLangAttrs == null || (_SelectedEnquiryLangAttrs.IDLanguage != _BusinessCore.ActiveLanguage.IDLanguage))
                    SetLangAttrs(_BusinessCore.ActiveLanguage); 

                return _SelectedEnquiryLangAttrs;
            }
        }
        public EnquiryLangAttrs DefaultEnquiryLangAttrs
        {
            get
            {
                // The default entry is resolved once, and after that it is reused without checking
                // the language again.
                if (_DefaultEnquiryLangAttrs == null)
                    SetDefaultLangAttrs(_BusinessCore.GetDefaultLanguage());

                return _DefaultEnquiryLangAttrs;
            }
        }

        private void SetLangAttrs(Language language)
        {
            if (_BusinessCore.ActiveLanguage != null)
            {
                if (_SelectedEnquiryLangAttrs == null || _SelectedEnquiryLangAttrs.IDLanguage != language.IDLanguage)
                {
                    // The lookup path is nested under this enquiry's own property name when it has
                    // one. For example, "Enquiry" gives "Enquiry.SelectedEnquiryLangAttrs"; an
                    // empty name gives just "SelectedEnquiryLangAttrs".
                    string prop = GetThisPropertyName();
                    prop = prop == string.Empty ? "SelectedEnquiryLangAttrs" : prop + ".SelectedEnquiryLangAttrs";

                    // First the entry is taken from already loaded object data. EPrimaryKeyIsNull
                    // means the data holds no row there, so the field is left null.
                    if (IsExistsPropertyObjectData(prop))
                        try
                        {
                            _SelectedEnquiryLangAttrs = new EnquiryLangAttrs(_BusinessCore, _ObjectData, prop);
                        }
                        catch (EPrimaryKeyIsNull)
                        {
                            _SelectedEnquiryLangAttrs = null;
                        }

                    // If the loaded data gave nothing, or gave an entry in another language, the
                    // entry is read for the requested language with the flag set to false. A
                    // missing or uninserted row leaves it null instead of throwing.
                    if (_SelectedEnquiryLangAttrs == null || _SelectedEnquiryLangAttrs.IDLanguage != language.IDLanguage)
                        try
                        {
                            _SelectedEnquiryLangAttrs = new EnquiryLangAttrs(_BusinessCore, this, language, false);
                        }
                        catch (EObjectNotInserted)
                        {
                            _SelectedEnquiryLangAttrs = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            _SelectedEnquiryLangAttrs = null;
                        }
                }
            }
            else
            {
                // The selected entry depends on an active language, so its absence is reported as
                // EActiveLanguageNotSet rather than ending as a null result.
                throw new EActiveLanguageNotSet();
            }
        }
        private void SetDefaultLangAttrs(Language language)
        {
            if (_BusinessCore.ActiveLanguage != null)
            {
                if (_DefaultEnquiryLangAttrs == null || _DefaultEnquiryLangAttrs.IDLanguage != language.IDLanguage)
                {
                    string prop = GetThisPropertyName();
                    prop = prop == string.Empty ? "DefaultEnquiryLangAttrs" : prop + ".DefaultEnquiryLangAttrs";

                    // Unlike SetLangAttrs, the database lookup here runs only when the property
                    // has no object data. If the data exists but its key is null, the entry stays
                    // null without a database read.
                    if (IsExistsPropertyObjectData(prop))
                        try
                        {
                            _DefaultEnquiryLangAttrs = new EnquiryLangAttrs(_BusinessCore, _ObjectData, prop);
                        }
                        catch (EPrimaryKeyIsNull)
                        {
                            _DefaultEnquiryLangAttrs = null;
                        }
                    else
                        try
                        {
                            _DefaultEnquiryLangAttrs = new EnquiryLangAttrs(_BusinessCore, this, language, false);
                        }
                        catch (EObjectNotInserted)
                        {
                            _DefaultEnquiryLangAttrs = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            _DefaultEnquiryLangAttrs = null;
                        }
                }
            }
            else
            {
                // Even though this method resolves the default language, it still requires an
                // active language and throws when none is set.
                throw new EActiveLanguageNotSet();
            }
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// enquiry title.
        /// </summary>
        public string Title
        {
            get
            {
                // Reads prefer the active-language entry and fall back to the default-language
                // entry; with neither, the result is null. An active entry whose Title is empty
                // returns that empty value and does not fall back.
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Title;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Title;
                else
                    return null;
            }
            set
            {
                // When no active-language entry exists, one is found or created through
                // AddNewEnquiryAttrs, so a write never lands in the default language.
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Title = value;
            }
        }
        /// <summary>
        /// enquiry question.
        /// </summary>
        public string Question
        {
            get
            {
                // The question, like Answer1 to Answer10 below, uses the same read fallback and
                // create-on-write rule as Title.
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Question;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Question;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Question = value;
            }
        }
        /// <summary>
        /// first answer.
        /// </summary>
        public string Answer1
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer1;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer1;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer1 = value;
            }
        }   
        /// <summary>
        /// second answer.
        /// </summary>
        public string Answer2
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer2;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer2;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer2 = value;
            }
        }
        /// <summary>
        /// third answer.
        /// </summary>
        public string Answer3
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer3;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer3;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer3 = value;
            }
        }
        /// <summary>
        /// fourth answer.
        /// </summary>
        public string Answer4
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer4;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer4;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer4 = value;
            }
        }
        /// <summary>
        /// fifth answer.
        /// </summary>
        public string Answer5
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer5;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer5;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer5 = value;
            }
        }
        /// <summary>
        /// sixth answer.
        /// </summary>
        public string Answer6
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer6;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer6;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer6 = value;
            }
        }
        /// <summary>
        /// seventh answer.
        /// </summary>
        public string Answer7
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer7;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer7;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer7 = value;
            }
        }
        /// <summary>
        /// eighth answer.
        /// </summary>
        public string Answer8
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer8;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer8;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer8 = value;
            }
        }
        /// <summary>
        /// ninth answer.
        /// </summary>
        public string Answer9
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer9;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer9;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer9 = value;
            }
        }
        /// <summary>
        /// tenth answer.
        /// </summary>
        public string Answer10
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer10;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer10;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null)
                    _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);

                SelectedEnquiryLangAttrs.Answer10 = value;
            }
        }
        #endregion

        /// <summary>
        /// The enumeration of Enqurity availability.
        /// </summary>
        public enum EnumEnquiryAvailability
        {
            /// <summary>
            /// Availible.
            /// </summary>
            ACTUAL,
            /// <summary>
            /// Prepare.
            /// </summary>
            PREPARE,
            /// <summary>
            /// Not display.
            /// </summary>
            NOTDISPLAY,
            /// <summary>
            /// Already displayed.
            /// </summary>
            ALREADYDISPLAYED,

            // names the Designer's polls module (073) uses for the states above
            Enabled = ACTUAL, Available = ACTUAL,
            /// <summary>
            /// Several names share one value, so comparing the enum values themselves is reliable.
            /// Converting a value back to its name may give any of its names.
            /// </summary>
            FutureEnabled = PREPARE, OnlyAdmintor = PREPARE,
            Disabled = NOTDISPLAY, NotAvailable = NOTDISPLAY,
            ActualMedia = ALREADYDISPLAYED, NotAccesible = ALREADYDISPLAYED
        }

        /// <summary>
        /// Current state of enquiry.
        /// </summary>
        public EnumEnquiryAvailability Enabled
        {
            get
            {
                // Window mode applies when either bound is set, and in that mode the Visibility
                // flag is ignored. A missing upper bound counts as DateTime.MaxValue. A missing
                // lower bound keeps the null value and is compared as it is.
                if ((VisibilityFrom != DBEngine.DATETIME_NULL_VALUE || VisibilityTo != DBEngine.DATETIME_NULL_VALUE))
                {
                    DateTime To = VisibilityTo == DBEngine.DATETIME_NULL_VALUE ? DateTime.MaxValue : VisibilityTo;
                    // Both comparisons are strict. For example, From yesterday with no To gives
                    // ACTUAL, To yesterday gives ALREADYDISPLAYED, and From tomorrow gives
                    // PREPARE. NOTDISPLAY is reached only when a bound equals the current time
                    // exactly.
                    if (VisibilityFrom < DateTime.Now && To > DateTime.Now)
                        return EnumEnquiryAvailability.ACTUAL;
                    else
                    {
                        if (To < DateTime.Now)
                            return EnumEnquiryAvailability.ALREADYDISPLAYED;
                        else if (VisibilityFrom > DateTime.Now)
                            return EnumEnquiryAvailability.PREPARE;
                        else

                            return EnumEnquiryAvailability.NOTDISPLAY;
                    }
                }
                else
                {
                    // With no dates set, the Visibility flag alone decides between ACTUAL and
                    // NOTDISPLAY.
                    if (Visibility)
                        return EnumEnquiryAvailability.ACTUAL;
                    else
                        return EnumEnquiryAvailability.NOTDISPLAY;
                }
            }
        }

        /// <summary>
        /// Resetting count.
        /// </summary>
        public void ResetCount()
        {
            // The reset runs only when the save state is not CHANGED; otherwise the method does
            // nothing and reports nothing.
            if (_SaveState != EnumSaveState.CHANGED)
            {
                SqlParameter[] param = new SqlParameter[1];
                param[0] = new SqlParameter("@intIDEnquiry", IDEnquiry);

                // The stored procedure receives only IDEnquiry. The counters and the stored totals
                // on this instance keep their old values.
                _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_update_ENQ_ResetCount", param);
                // Dropping the cached copy makes a later load read the reset counters from the
                // database.
                RemoveFromCache();
            }
        }

        /// <summary>
        /// The enumeration of Missing attribute.
        /// </summary>
        public enum EnumMissingAttribute
        {
            /// <summary>
            /// None.
            /// </summary>
            NONE = 0,
            /// <summary>
            /// Title.
            /// </summary>
            TITLE = 1,
            /// <summary>
            /// Question.
            /// </summary>
            QUESTION = 2,
            /// <summary>
            /// Answer.
            /// </summary>
            ANSWER = 3,

            // names the Designer's polls module (073) uses
            Title = TITLE, Question = QUESTION, AnyAnswer = ANSWER
        };


        private int GetCount(EnquiryLangAttrs langAttrs)
        {

            // Counts the answers that are neither null nor empty, wherever they sit. For example,
            // Answer1 and Answer5 filled gives 2. An answer made only of spaces counts as filled.
            int count = 0;
            if (!string.IsNullOrEmpty(langAttrs.Answer1))
                count++;
            if (!string.IsNullOrEmpty(langAttrs.Answer2))
                count++;
            if (!string.IsNullOrEmpty(langAttrs.Answer3))
                count++;
            if (!string.IsNullOrEmpty(langAttrs.Answer4))
                count++;
            if (!string.IsNullOrEmpty(langAttrs.Answer5))
                count++;
            if (!string.IsNullOrEmpty(langAttrs.Answer6))
                count++;
            if (!string.IsNullOrEmpty(langAttrs.Answer7))
                count++;
            if (!string.IsNullOrEmpty(langAttrs.Answer8))
                count++;
            if (!string.IsNullOrEmpty(langAttrs.Answer9))
                count++;
            if (!string.IsNullOrEmpty(langAttrs.Answer10))
                count++;

            return count;
        }


        /// <summary>
        /// Cheking of enquiry. <param name="lang">Return language.</param> <returns>Return enum <see cref="EnumMissingAttribute"/>.</returns>
        /// </summary>
        public EnumMissingAttribute CheckEnquiry(out Language lang)
        {
            lang = null;
            EnumMissingAttribute result = EnumMissingAttribute.NONE;

            // Every language entry is checked. A later failing entry overwrites the result and
            // lang of an earlier one, and a passing entry does not clear them. With no entries,
            // the result is NONE and lang is null.
            for (int lng = 0; lng < EnquiryLangAttrs.Count; lng++)
            {
                // For each entry, only the first problem is reported, in this order: title, then
                // question, then fewer than two answers. For example, entries [one with no title,
                // one with a single answer] give ANSWER with the second entry's language.
                if (string.IsNullOrEmpty(EnquiryLangAttrs[lng].Title))
                {
                    lang = EnquiryLangAttrs[lng].Language;
                    result = EnumMissingAttribute.TITLE;
                }
                else if (string.IsNullOrEmpty(EnquiryLangAttrs[lng].Question))
                {
                    lang = EnquiryLangAttrs[lng].Language;
                    result = EnumMissingAttribute.QUESTION;
                }
                else if (GetCount(EnquiryLangAttrs[lng]) < 2)
                {
                    lang = EnquiryLangAttrs[lng].Language;
                    result = EnumMissingAttribute.ANSWER;
                }
            }
            return result;
        }

    }
}
