/*
 * The related TagProperty is loaded through GetPropertyValue and cached, and its Type drives the
 * conversion Value does in both directions via LayoutValues; without a TagProperty the value is
 * treated as a string. IsRemoved exposes the base deletion mark read-only.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Hodnota vlastnosti tagu v jednom profilu (tabulka TagPropertiesValues): ulozena jako text
    /// (strValue), Value ji vraci a prijima v typu vlastnosti.
    /// </summary>
    public class TagPropertiesValues : BaseBusinessObject
    {
        private TagPropertiesValuesAttributes _Attributes = new TagPropertiesValuesAttributes();
        /// <summary>
        /// Cache for TagProperty, filled by its getter; the IDTagProperties setter leaves it as it
        /// is.
        /// </summary>
        private TagProperties _TagProperty = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TagPropertiesValuesAttributes(); }

        public int IDTagPropertiesValues
        {
            get { CheckAttributes("IDTagPropertiesValues"); return _Attributes.IDTagPropertiesValues; }
            set { _Attributes.IDTagPropertiesValues = SetAttrribute(ref _Attributes.IDTagPropertiesValues, value); }
        }

        public int IDTagProperties
        {
            get { CheckAttributes("IDTagProperties"); return _Attributes.IDTagProperties; }
            set { _Attributes.IDTagProperties = SetAttrribute(ref _Attributes.IDTagProperties, value); }
        }

        public TagProperties TagProperty
        {
            get { return _TagProperty = (TagProperties)GetPropertyValue("TagProperty", _TagProperty, IDTagProperties); }
            // Assigning null writes int.MinValue to IDTagProperties, the same value the attribute
            // field starts with.
            set { _TagProperty = (TagProperties)SetProperty(_TagProperty, value, ref _Attributes.IDTagProperties, value != null ? value.IDTagProperties : int.MinValue); }
        }

        public int IDProfile
        {
            get { CheckAttributes("IDProfile"); return _Attributes.IDProfile; }
            set { _Attributes.IDProfile = SetAttrribute(ref _Attributes.IDProfile, value); }
        }

        /// <summary>
        /// Hodnota tak, jak je ulozena.
        /// </summary>
        public string strValue
        {
            get { CheckAttributes("strValue"); return _Attributes.strValue; }
            // Null is stored as an empty string, so this setter never writes null into the stored
            // text.
            set { _Attributes.strValue = SetAttrribute(ref _Attributes.strValue, value ?? string.Empty); }
        }

        /// <summary>
        /// Hodnota v typu vlastnosti.
        /// </summary>
        public object Value
        {
            // The getter reads TagProperty on each call, so the first read can load it; the setter
            // stores the output of LayoutValues.ToStored through strValue, which turns null into
            // an empty string.
            get { return LayoutValues.FromStored(strValue, TagProperty != null ? TagProperty.Type : typeof(string)); }
            set { strValue = LayoutValues.ToStored(value); }
        }

        /// <summary>
        /// Hodnota je oznacena ke smazani (RemoveValueForProfile).
        /// </summary>
        public bool IsRemoved
        {
            // There is no setter; the value mirrors IsSignedAsDeleted.
            get { return IsSignedAsDeleted; }
        }

        public TagPropertiesValues(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public TagPropertiesValues(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public TagPropertiesValues(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
