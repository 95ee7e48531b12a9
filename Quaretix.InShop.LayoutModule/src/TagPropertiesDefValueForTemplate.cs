/*
 * Business object holding a tag property's default value and allowed values for one template set.
 * Everything is stored as text in TagPropertiesDefValueForTemplateAttributes. The typed views
 * (Value, PossibleValues, GetValueText) convert on every read, using the type of the related
 * TagProperty loaded through the TagProperty getter. When no TagProperty is found, string is used
 * as the type, so values come back as text.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vychozi hodnota vlastnosti tagu pro sadu sablon (tabulka TagPropertiesDefValueForTemplate).
    /// </summary>
    public class TagPropertiesDefValueForTemplate : BaseBusinessObject
    {
        private TagPropertiesDefValueForTemplateAttributes _Attributes = new TagPropertiesDefValueForTemplateAttributes();
        /// <summary>
        /// Cache for TagProperty; reading Value, PossibleValues or GetValueText goes through the
        /// getter and can fill it.
        /// </summary>
        private TagProperties _TagProperty = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TagPropertiesDefValueForTemplateAttributes(); }

        public int IDTagPropertiesDefValueForTemplate
        {
            get { CheckAttributes("IDTagPropertiesDefValueForTemplate"); return _Attributes.IDTagPropertiesDefValueForTemplate; }
            set { _Attributes.IDTagPropertiesDefValueForTemplate = SetAttrribute(ref _Attributes.IDTagPropertiesDefValueForTemplate, value); }
        }

        public int IDTagProperties
        {
            get { CheckAttributes("IDTagProperties"); return _Attributes.IDTagProperties; }
            set { _Attributes.IDTagProperties = SetAttrribute(ref _Attributes.IDTagProperties, value); }
        }

        public TagProperties TagProperty
        {
            get { return _TagProperty = (TagProperties)GetPropertyValue("TagProperty", _TagProperty, IDTagProperties); }
            set { _TagProperty = (TagProperties)SetProperty(_TagProperty, value, ref _Attributes.IDTagProperties, value != null ? value.IDTagProperties : int.MinValue); }
        }

        public int IDTemplateSet
        {
            get { CheckAttributes("IDTemplateSet"); return _Attributes.IDTemplateSet; }
            set { _Attributes.IDTemplateSet = SetAttrribute(ref _Attributes.IDTemplateSet, value); }
        }

        public string DefaultValue
        {
            get { CheckAttributes("DefaultValue"); return _Attributes.DefaultValue; }
            // A null assignment is stored as an empty string.
            set { _Attributes.DefaultValue = SetAttrribute(ref _Attributes.DefaultValue, value ?? string.Empty); }
        }

        /// <summary>
        /// Povolene hodnoty pro sadu sablon (prazdny seznam = plati povolene hodnoty vlastnosti).
        /// </summary>
        public System.Collections.Generic.List<object> PossibleValues
        {
            // Each read splits the stored text with TagProperties.SplitList into items of the
            // property's type; the stored text only changes through the setter, which joins the
            // assigned list with TagProperties.JoinList.
            get { CheckAttributes("PossibleValues"); return TagProperties.SplitList(_Attributes.PossibleValues, TagProperty != null ? TagProperty.Type : typeof(string)); }
            set { _Attributes.PossibleValues = SetAttrribute(ref _Attributes.PossibleValues, TagProperties.JoinList(value)); }
        }

        public System.Collections.Generic.List<string> PossibleTexts
        {
            // Texts are split and joined without a type, unlike PossibleValues; the two lists are
            // handed to GetValueText together.
            get { CheckAttributes("PossibleTexts"); return TagProperties.SplitTexts(_Attributes.PossibleTexts); }
            set { _Attributes.PossibleTexts = SetAttrribute(ref _Attributes.PossibleTexts, TagProperties.JoinTexts(value)); }
        }

        /// <summary>
        /// Text hodnoty podle povolenych hodnot a textu sady sablon, nema-li zadny, prazdny text.
        /// </summary>
        public string GetValueText(object Value)
        {
            // Passes this template set's own lists, not the property's, to
            // TagProperties.GetValueText, and turns a null result into an empty string, so callers
            // always get a string.
            return TagProperties.GetValueText(Value, PossibleValues, PossibleTexts, TagProperty != null ? TagProperty.Type : typeof(string)) ?? string.Empty;
        }

        /// <summary>
        /// Vychozi hodnota v typu vlastnosti.
        /// </summary>
        public object Value
        {
            // Reads convert DefaultValue with LayoutValues.FromStored; writes go through the
            // DefaultValue setter, so a null result of ToStored is stored as an empty string.
            get { return LayoutValues.FromStored(DefaultValue, TagProperty != null ? TagProperty.Type : typeof(string)); }
            set { DefaultValue = LayoutValues.ToStored(value); }
        }

        public TagPropertiesDefValueForTemplate(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public TagPropertiesDefValueForTemplate(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public TagPropertiesDefValueForTemplate(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
