/*
 * Holds one enquiry's texts in one language (a title, a question and ten answer strings) as a
 * business object keyed by an enquiry id and a language id. The values live in one
 * EnquiryLangAttrsAttributes instance, which the base class also reaches through the Attributes
 * override. Each getter calls CheckAttributes with its property name before reading a field. Each
 * setter passes the field by reference to SetAttrribute and stores what it returns. The internal
 * constructor either loads the row for an enquiry and language pair or fills in a new one, and the
 * Enquiry and Language properties resolve their objects through GetPropertyValue and cache them in
 * private fields.
 */
using System.Reflection;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Enquiry
{
    public class EnquiryLangAttrs : BaseBusinessObject
    {
        /// <summary>
        /// These five constructors pass their arguments unchanged to BaseBusinessObject, so any
        /// loading or filling they cause happens there.
        /// </summary>
        public EnquiryLangAttrs(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public EnquiryLangAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property ) : base(inBusinessCore, Data, Property ){}
        public EnquiryLangAttrs(BusinessCore inBusinessCore) : base(inBusinessCore) { }
        public EnquiryLangAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects): base(inBusinessCore, propertyInfos, KeyObjects) {}
        public EnquiryLangAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects): base(inBusinessCore, propertyInfos, KeyObjects) {}

        //конструктор проверяет, есть-li атрибуты с ключами inLanguage.IDLanguage и inEnquiry.IDEnquiry,
        //если их там нет, создает их, если да, нагружает значениями из БД
        internal EnquiryLangAttrs(BusinessCore inBusinessCore, Enquiry inEnquiry, Language inLanguage, bool CreateNewIfNotExists) : base(inBusinessCore)
        {
            // Both objects are checked before either id is read, so a null argument surfaces as
            // ENullObject rather than a NullReferenceException.
            if (inEnquiry == null || inLanguage == null)
                throw (new ENullObject());
            // An id of int.MinValue marks an object that has no id yet, so no lookup is possible;
            // the else branch then either creates a new record or throws EObjectNotInserted.
            if (inEnquiry.IDEnquiry != int.MinValue && inLanguage.IDLanguage != int.MinValue )
            {
                // Names and values pair by position: intIDLanguage with the language id and
                // intIDEnquiry with the enquiry id, so both arrays must keep the same order.
                string[] strProperties = new string[] {"intIDLanguage", "intIDEnquiry"};
                object[] objValues = new object[] { inLanguage.IDLanguage, inEnquiry.IDEnquiry  };
                try
                {
                    this.LoadByForeignKeys(strProperties, objValues);
                }
                catch (EdbItmNotExists e) 
                {
                    // Only EdbItmNotExists is handled here, and every other failure from
                    // LoadByForeignKeys propagates. When nothing matches, the flag decides between
                    // creating a new record and rethrowing.
                    if (CreateNewIfNotExists) CreateNew(inEnquiry, inLanguage);
                    else throw e;
                } 
            }
            else
                if (CreateNewIfNotExists)
                    CreateNew(inEnquiry, inLanguage);
                else throw (new
                    EObjectNotInserted());
        }

        //заполнение при создании нового
        private void CreateNew(Enquiry inEnquiry, Language inLanguage)
        {
            // The caller's objects go straight into the caches, so the Enquiry and Language
            // getters pass them to GetPropertyValue instead of null. If the parents have no ids
            // yet, both id attributes are set to int.MinValue.
            _Language = inLanguage;
            _Enquiry = inEnquiry;
            _Attributes.IDLanguage = inLanguage.IDLanguage;
            _Attributes.IDEnquiry = inEnquiry.IDEnquiry;
            _SaveState = EnumSaveState.New;
        }
        /// <summary>
        /// The base class works on this same instance, so changes made through it and through the
        /// typed properties are the same changes.
        /// </summary>
        protected override BaseAttributes Attributes      
        {
            get
            {
                return this._Attributes;
            }
        } 
        /// <summary>
        /// The field initializer already creates an instance, so this only allocates when the field
        /// has been set to null and never discards existing values.
        /// </summary>
        protected override void CreateAttributes()
        {
            if (_Attributes == null)
                _Attributes = new EnquiryLangAttrsAttributes();
        }
        private EnquiryLangAttrsAttributes _Attributes  = new EnquiryLangAttrsAttributes();

        public int IDEnquiryLangAttrs
        {
            get 
            {
                // The property name is passed as a string and must match the property itself. A
                // renamed property needs the literal renamed too.
                CheckAttributes("IDEnquiryLangAttrs");
                return _Attributes.IDEnquiryLangAttrs;
            }
            set
            {
                // The assignment stores SetAttrribute's return value back into the same field it
                // received by reference.
                this._Attributes.IDEnquiryLangAttrs = SetAttrribute( ref _Attributes.IDEnquiryLangAttrs, value);
            }
        }
 
        public int IDEnquiry
        {
            get 
            {
                CheckAttributes("IDEnquiry");
                return _Attributes.IDEnquiry;
            }
            set
            {
                this._Attributes.IDEnquiry = SetAttrribute( ref _Attributes.IDEnquiry, value);
            }
        }
 
        public int IDLanguage
        {
            get 
            {
                CheckAttributes("IDLanguage");
                return _Attributes.IDLanguage;
            }
            set
            {
                this._Attributes.IDLanguage = SetAttrribute( ref _Attributes.IDLanguage, value);
            }
        }
 
        public string Title
        {
            get 
            {
                CheckAttributes("Title");
                return _Attributes.Title;
            }
            set
            {
                this._Attributes.Title = SetAttrribute( ref _Attributes.Title, value);
            }
        }
 
        public string Question
        {
            get 
            {
                CheckAttributes("Question");
                return _Attributes.Question;
            }
            set
            {
                this._Attributes.Question = SetAttrribute( ref _Attributes.Question, value);
            }
        }
 
        public string Answer1
        {
            get 
            {
                CheckAttributes("Answer1");
                return _Attributes.Answer1;
            }
            set
            {
                this._Attributes.Answer1 = SetAttrribute( ref _Attributes.Answer1, value);
            }
        }
 
        public string Answer2
        {
            get 
            {
                CheckAttributes("Answer2");
                return _Attributes.Answer2;
            }
            set
            {
                this._Attributes.Answer2 = SetAttrribute( ref _Attributes.Answer2, value);
            }
        }
 
        public string Answer3
        {
            get 
            {
                CheckAttributes("Answer3");
                return _Attributes.Answer3;
            }
            set
            {
                this._Attributes.Answer3 = SetAttrribute( ref _Attributes.Answer3, value);
            }
        }
 
        public string Answer4
        {
            get 
            {
                CheckAttributes("Answer4");
                return _Attributes.Answer4;
            }
            set
            {
                this._Attributes.Answer4 = SetAttrribute( ref _Attributes.Answer4, value);
            }
        }
 
        public string Answer5
        {
            get 
            {
                CheckAttributes("Answer5");
                return _Attributes.Answer5;
            }
            set
            {
                this._Attributes.Answer5 = SetAttrribute( ref _Attributes.Answer5, value);
            }
        }
 
        public string Answer6
        {
            get 
            {
                CheckAttributes("Answer6");
                return _Attributes.Answer6;
            }
            set
            {
                this._Attributes.Answer6 = SetAttrribute( ref _Attributes.Answer6, value);
            }
        }
 
        public string Answer7
        {
            get 
            {
                CheckAttributes("Answer7");
                return _Attributes.Answer7;
            }
            set
            {
                this._Attributes.Answer7 = SetAttrribute( ref _Attributes.Answer7, value);
            }
        }
 
        public string Answer8
        {
            get 
            {
                CheckAttributes("Answer8");
                return _Attributes.Answer8;
            }
            set
            {
                this._Attributes.Answer8 = SetAttrribute( ref _Attributes.Answer8, value);
            }
        }
 
        public string Answer9
        {
            get 
            {
                CheckAttributes("Answer9");
                return _Attributes.Answer9;
            }
            set
            {
                this._Attributes.Answer9 = SetAttrribute( ref _Attributes.Answer9, value);
            }
        }
 
        public string Answer10
        {
            get 
            {
                CheckAttributes("Answer10");
                return _Attributes.Answer10;
            }
            set
            {
                this._Attributes.Answer10 = SetAttrribute( ref _Attributes.Answer10, value);
            }
        }
 
        /// <summary>
        /// Resolves to the base module held by MicroCore.Bases, not to a module specific to
        /// enquiries.
        /// </summary>
        protected override BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Bases.BaseModule;
		}
		/// <summary>
		/// Cache for the related enquiry; the Enquiry getter fills it and CreateNew may preset it.
		/// </summary>
		private Enquiry _Enquiry;
        //Объект Enquiry
        public Enquiry Enquiry
        {
            get
            {
                // The cached object and the current IDEnquiry go to GetPropertyValue, and the
                // result replaces the cache, so later calls pass the resolved object back in.
                return this._Enquiry = (Enquiry)GetPropertyValue("Enquiry", this._Enquiry, IDEnquiry);
            }
            set
            {
                // The assignment only takes effect while IDEnquiry is still int.MinValue. For
                // example, once a row with IDEnquiry 5 is loaded, assigning another Enquiry does
                // nothing. A null value passes int.MinValue as the new id.
                if (_Attributes.IDEnquiry == int.MinValue)
                    _Enquiry = (Enquiry)SetProperty(_Enquiry, value, ref _Attributes.IDEnquiry, value?.IDEnquiry ?? int.MinValue);
            }
        }
 
		private Language _Language;
        //Объект Language
        public Language Language
        {
            get
            {
                // Works like the Enquiry getter, keyed by IDLanguage and cached in _Language.
                return this._Language = (Language)GetPropertyValue("Language", this._Language, IDLanguage);
            }
            set
            {
                // As with Enquiry, this is ignored once IDLanguage holds a real id. A null value
                // passes int.MinValue.
                if (_Attributes.IDLanguage == int.MinValue)
                    _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value?.IDLanguage ?? int.MinValue);
            }
        }
        /// <summary>
        /// Adds nothing to the base save and just forwards CheckVersion.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
        }
    }
}
