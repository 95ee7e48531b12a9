/*
 * Business object linking a profile to a language, with IsDefault marking the profile's default
 * language. The identifiers and the flag live in ProfileLanguageAttributes, and the Language
 * property resolves IDLanguage to a Language object.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Jazyk profilu (tabulka LAY_ProfileLanguage); IsDefault oznacuje vychozi jazyk profilu.
    /// </summary>
    public class ProfileLanguage : BaseBusinessObject
    {
        private ProfileLanguageAttributes _Attributes = new ProfileLanguageAttributes();
        /// <summary>
        /// Cached Language object, kept in step with _Attributes.IDLanguage by the Language
        /// property.
        /// </summary>
        private Language _Language = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProfileLanguageAttributes(); }

        public int IDProfileLanguage
        {
            get { CheckAttributes("IDProfileLanguage"); return _Attributes.IDProfileLanguage; }
            // Setters go through SetAttrribute, and the value it returns is what gets stored back
            // into the field.
            set { _Attributes.IDProfileLanguage = SetAttrribute(ref _Attributes.IDProfileLanguage, value); }
        }

        public int IDProfile
        {
            get { CheckAttributes("IDProfile"); return _Attributes.IDProfile; }
            set { _Attributes.IDProfile = SetAttrribute(ref _Attributes.IDProfile, value); }
        }

        public int IDLanguage
        {
            get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
            set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
        }

        public Language Language
        {
            // The getter reads IDLanguage through the property, so CheckAttributes runs before the
            // lookup; the result is cached in _Language.
            get { return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage); }
            // Assigning null writes int.MinValue into IDLanguage; assigning a Language writes that
            // language's own IDLanguage.
            set { _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue); }
        }

        public bool IsDefault
        {
            get { CheckAttributes("IsDefault"); return _Attributes.IsDefault; }
            set { _Attributes.IsDefault = SetAttrribute(ref _Attributes.IsDefault, value); }
        }

        /// <summary>
        /// The constructors build the object by primary key, from ObjectData under a property name,
        /// or empty.
        /// </summary>
        public ProfileLanguage(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public ProfileLanguage(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public ProfileLanguage(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
