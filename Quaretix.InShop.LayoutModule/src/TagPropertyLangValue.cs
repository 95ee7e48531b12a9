/*
 * Business object for a tag property value in one profile and language, stored as text with an
 * optional UrlRef. Unlike TagPropertiesValues it has no related TagProperty object. The type used
 * to convert Value comes from ValueType, a field kept outside the attributes, so it is not part of
 * the stored data. Until ValueType is set on an instance, Value converts as a string.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Hodnota vlastnosti tagu pro jazyk v profilu (tabulka TagPropertyLangValue); IsDefault
    /// oznacuje hodnotu vychoziho jazyka.
    /// </summary>
    public class TagPropertyLangValue : BaseBusinessObject
    {
        private TagPropertyLangValueAttributes _Attributes = new TagPropertyLangValueAttributes();
        /// <summary>
        /// Kept outside _Attributes, so it is not among the stored fields; it starts as
        /// typeof(string).
        /// </summary>
        private System.Type _ValueType = typeof(string);

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TagPropertyLangValueAttributes(); }

        public int IDTagPropertyLangValue
        {
            get { CheckAttributes("IDTagPropertyLangValue"); return _Attributes.IDTagPropertyLangValue; }
            set { _Attributes.IDTagPropertyLangValue = SetAttrribute(ref _Attributes.IDTagPropertyLangValue, value); }
        }

        public int IDTagProperties
        {
            get { CheckAttributes("IDTagProperties"); return _Attributes.IDTagProperties; }
            set { _Attributes.IDTagProperties = SetAttrribute(ref _Attributes.IDTagProperties, value); }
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

        public string strValue
        {
            get { CheckAttributes("strValue"); return _Attributes.strValue; }
            // strValue and UrlRef both store null as an empty string.
            set { _Attributes.strValue = SetAttrribute(ref _Attributes.strValue, value ?? string.Empty); }
        }

        public bool IsDefault
        {
            get { CheckAttributes("IsDefault"); return _Attributes.IsDefault; }
            set { _Attributes.IsDefault = SetAttrribute(ref _Attributes.IsDefault, value); }
        }

        /// <summary>
        /// Guid odkazu (URLReference skupiny tagu) se strankou, kterou hodnota v jazyce ukazuje;
        /// prazdny = zadny.
        /// </summary>
        public string UrlRef
        {
            get { CheckAttributes("UrlRef"); return _Attributes.UrlRef; }
            set { _Attributes.UrlRef = SetAttrribute(ref _Attributes.UrlRef, value ?? string.Empty); }
        }

        /// <summary>
        /// Typ hodnoty (typ vlastnosti); kolekce ho nastavuje podle sve vlastnosti.
        /// </summary>
        public System.Type ValueType
        {
            get { return _ValueType; }
            // Null resets the type to string instead of being kept, so Value always has a type to
            // convert to.
            set { _ValueType = value ?? typeof(string); }
        }

        /// <summary>
        /// Hodnota v typu vlastnosti.
        /// </summary>
        public object Value
        {
            // Conversion uses whatever ValueType holds at the time of the call. For example, text
            // read before ValueType is set comes back as a string, and the same text read after
            // ValueType is set is converted by LayoutValues.FromStored into that type.
            get { return LayoutValues.FromStored(strValue, _ValueType); }
            set { strValue = LayoutValues.ToStored(value); }
        }

        public bool IsRemoved
        {
            // No setter; mirrors the base IsSignedAsDeleted mark.
            get { return IsSignedAsDeleted; }
        }

        public TagPropertyLangValue(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public TagPropertyLangValue(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public TagPropertyLangValue(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
