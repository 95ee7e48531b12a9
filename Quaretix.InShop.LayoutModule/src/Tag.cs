using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Konfiguracni tag vzhledu (tabulka Tag) ve skupine tagu: pojmenovana sada typovych
    /// vlastnosti (TagProperties). Hodnoty vlastnosti se ctou a nastavuji pro aktivni profil
    /// (GetTagValue, SetTagValue), jazykove hodnoty pro profil a jazyk (GetTagLangValue,
    /// SetTagLangValue); zapisi se pri Save tagu nebo jeho skupiny.
    /// </summary>
    public class Tag : BaseBusinessObject
    {
        private TagAttributes _Attributes = new TagAttributes();
        private TagGroups _TagGroups = null;
        private TagPropertiesCollection _TagProperties = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TagAttributes(); }

        public int IDTag
        {
            get { CheckAttributes("IDTag"); return _Attributes.IDTag; }
            set { _Attributes.IDTag = SetAttrribute(ref _Attributes.IDTag, value); }
        }

        public int IDTagGroups
        {
            get { CheckAttributes("IDTagGroups"); return _Attributes.IDTagGroups; }
            set { _Attributes.IDTagGroups = SetAttrribute(ref _Attributes.IDTagGroups, value); }
        }

        /// <summary>
        /// Skupina, do ktere tag patri.
        /// </summary>
        public TagGroups TagGroups
        {
            get { return _TagGroups = (TagGroups)GetPropertyValue("TagGroups", _TagGroups, IDTagGroups); }
            set { _TagGroups = (TagGroups)SetProperty(_TagGroups, value, ref _Attributes.IDTagGroups, value != null ? value.IDTagGroups : int.MinValue); }
        }

        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
        }

        public string Description
        {
            get { CheckAttributes("Description"); return _Attributes.Description; }
            set { _Attributes.Description = SetAttrribute(ref _Attributes.Description, value); }
        }

        public int Priority
        {
            get { CheckAttributes("Priority"); return _Attributes.Priority; }
            set { _Attributes.Priority = SetAttrribute(ref _Attributes.Priority, value); }
        }

        /// <summary>
        /// Vlastnosti tagu (kolekce TagPropertiesForTag).
        /// </summary>
        public TagPropertiesCollection TagProperties
        {
            get
            {
                if (_TagProperties == null)
                    _TagProperties = new TagPropertiesCollection(_BusinessCore, "TagPropertiesForTag", this);
                return _TagProperties;
            }
        }

        /// <summary>
        /// Vlastnost daneho jmena (bez ohledu na velikost pismen), jinak null.
        /// </summary>
        public TagProperties GetTagProperty(string Property)
        {
            return TagProperties.FindByName(Property);
        }

        /// <summary>
        /// Vlastnost daneho jmena; bez IgnoreCase jen pri shode velikosti pismen. Jinak null.
        /// </summary>
        public TagProperties GetTagProperty(string Property, bool IgnoreCase)
        {
            TagProperties prop = TagProperties.FindByName(Property);
            return prop != null && (IgnoreCase || prop.Name == Property) ? prop : null;
        }

        #region Values

        /// <summary>
        /// Hodnota vlastnosti v aktivnim profilu prevedena na typ vlastnosti; neni-li nastavena,
        /// vychozi hodnota vlastnosti, bez ni null. Neznama vlastnost vraci null.
        /// </summary>
        public object GetTagValue(string Property)
        {
            TagProperties prop = GetTagProperty(Property);
            return prop != null ? prop.GetTagPropertyValue() : null;
        }

        public int GetIntTagValue(string Property, int DefaultValue)
        {
            object value = GetTagValue(Property);
            return value != null ? Convert.ToInt32(value) : DefaultValue;
        }

        public bool GetBoolTagValue(string Property, bool DefaultValue)
        {
            object value = GetTagValue(Property);
            return value != null ? Convert.ToBoolean(value) : DefaultValue;
        }

        public string GetStrTagValue(string Property)
        {
            return GetStrTagValue(Property, null);
        }

        public string GetStrTagValue(string Property, string DefaultValue)
        {
            object value = GetTagValue(Property);
            return value != null ? LayoutValues.ToStored(value) : DefaultValue;
        }

        /// <summary>
        /// Nastavi hodnotu vlastnosti v aktivnim profilu; neznama vlastnost vyvola
        /// EPropertyNotFoundInTag.
        /// </summary>
        public void SetTagValue(string Property, object Value)
        {
            SetTagValue(Property, Value, false);
        }

        /// <summary>
        /// S CreateProperty se chybejici vlastnost zalozi (typ podle hodnoty, jinak retezec).
        /// </summary>
        public void SetTagValue(string Property, object Value, bool CreateProperty)
        {
            TagProperties prop = GetRequiredProperty(Property, Value, CreateProperty);
            TagPropertiesValues val = prop.TagValue ?? prop.CreateTagPropertiesValue();
            val.Value = Value;
        }

        /// <summary>
        /// Hodnota vlastnosti pro jazyk v aktivnim profilu; bez jazykove hodnoty hodnota profilu
        /// (GetTagValue).
        /// </summary>
        public object GetTagLangValue(string Property, int IDLanguage)
        {
            TagProperties prop = GetTagProperty(Property);
            if (prop == null)
                return null;
            TagPropertyLangValue langValue = prop.TagPropertyLangValues.GetValue(LayoutValues.ActiveProfileID(_BusinessCore), IDLanguage);
            return langValue != null ? langValue.Value : prop.GetTagPropertyValue();
        }

        public void SetTagLangValue(string Property, int IDLanguage, object Value)
        {
            TagProperties prop = GetRequiredProperty(Property, Value, false);
            prop.TagPropertyLangValues.SetTagPropertyLangValue(prop.IDTagProperties, IDLanguage, LayoutValues.ActiveProfileID(_BusinessCore),
                LayoutValues.ToStored(Value), prop.Type);
        }

        /// <summary>
        /// Zrusi jazykovou hodnotu vlastnosti v aktivnim profilu; jazyk pak bere hodnotu profilu.
        /// </summary>
        public void ResetLangValue(string Property, int IDLanguage)
        {
            TagProperties prop = GetTagProperty(Property);
            if (prop != null)
                prop.TagPropertyLangValues.RemoveValueForLanguage(LayoutValues.ActiveProfileID(_BusinessCore), IDLanguage);
        }

        /// <summary>
        /// Popis vlastnosti (pro Designer), neznama vlastnost prazdny text.
        /// </summary>
        public string GetTagPropDescription(string Property)
        {
            TagProperties prop = GetTagProperty(Property);
            return prop != null ? prop.Description : string.Empty;
        }

        /// <summary>
        /// Popisek vlastnosti: jeji TextID, bez nej jmeno.
        /// </summary>
        public string GetTagPropLabel(string Property)
        {
            TagProperties prop = GetTagProperty(Property);
            if (prop == null)
                return string.Empty;
            return string.IsNullOrEmpty(prop.TextID) ? prop.Name : prop.TextID;
        }

        private TagProperties GetRequiredProperty(string Property, object Value, bool CreateProperty)
        {
            TagProperties prop = GetTagProperty(Property);
            if (prop == null)
            {
                if (!CreateProperty)
                    throw new EPropertyNotFoundInTag(Name, Property);
                prop = new TagProperties(_BusinessCore);
                prop.TagItem = this;
                prop.Name = Property;
                prop.TextID = Property;
                prop.strType = Value != null ? Value.GetType().FullName : typeof(string).FullName;
                TagProperties.Add(prop);
            }
            return prop;
        }

        #endregion

        public Tag(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public Tag(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public Tag(BusinessCore inBusinessCore) : base(inBusinessCore) { }

        /// <summary>
        /// Tag se uklada pred svymi vlastnostmi (doplni jim svuj klic).
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            bool wasNew = IsNew;
            base.SaveAttrs(CheckVersion);
            if (_TagProperties != null && !IsSignedAsDeleted)
            {
                for (int i = 0; i < _TagProperties.Count; i++)
                    if (_TagProperties[i].IDTag == int.MinValue)
                        _TagProperties[i].TagItem = this;
                _TagProperties.SaveCollection(CheckVersion);
                if (wasNew)
                    _TagProperties = null;
            }
        }
    }
}
