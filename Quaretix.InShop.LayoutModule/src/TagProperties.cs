using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vlastnost konfiguracniho tagu (tabulka TagProperties): jmeno, typ (strType, napr.
    /// System.Boolean), vychozi hodnota, pripadne povolene hodnoty s texty. Hodnota se drzi pro
    /// kazdy profil (TagPropertiesValues, TagValue je hodnota aktivniho profilu), jazykove hodnoty
    /// pro profil a jazyk (TagPropertyLangValues) a vychozi hodnota muze zaviset na sade sablon
    /// (DefaultValuesForTemplates).
    /// </summary>
    public class TagProperties : BaseBusinessObject
    {
        private TagPropertiesAttributes _Attributes = new TagPropertiesAttributes();
        private Tag _TagItem = null;
        private TagPropertiesValuesCollection _Values = null;
        private TagPropertyLangValueCollection _TagPropertyLangValues = null;
        private TagPropertiesDefValueForTemplateCollection _DefaultValuesForTemplates = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TagPropertiesAttributes(); }

        public int IDTagProperties
        {
            get { CheckAttributes("IDTagProperties"); return _Attributes.IDTagProperties; }
            set { _Attributes.IDTagProperties = SetAttrribute(ref _Attributes.IDTagProperties, value); }
        }

        public int IDTag
        {
            get { CheckAttributes("IDTag"); return _Attributes.IDTag; }
            set { _Attributes.IDTag = SetAttrribute(ref _Attributes.IDTag, value); }
        }

        /// <summary>
        /// Tag, ktery vlastnost ma.
        /// </summary>
        public Tag TagItem
        {
            get { return _TagItem = (Tag)GetPropertyValue("TagItem", _TagItem, IDTag); }
            set { _TagItem = (Tag)SetProperty(_TagItem, value, ref _Attributes.IDTag, value != null ? value.IDTag : int.MinValue); }
        }

        public Tag Tag
        {
            get { return TagItem; }
            set { TagItem = value; }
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

        /// <summary>
        /// Jmeno typu hodnoty (System.String, System.Boolean, System.Int32, System.String[], ...).
        /// </summary>
        public string strType
        {
            get { CheckAttributes("strType"); return _Attributes.strType; }
            set { _Attributes.strType = SetAttrribute(ref _Attributes.strType, value); }
        }

        /// <summary>
        /// Typ hodnoty podle strType (nezname jmeno dava string).
        /// </summary>
        public Type Type
        {
            get { return LayoutValues.GetType(strType); }
            set { strType = value != null ? value.FullName : string.Empty; }
        }

        public string TextID
        {
            get { CheckAttributes("TextID"); return _Attributes.TextID; }
            set { _Attributes.TextID = SetAttrribute(ref _Attributes.TextID, value); }
        }

        /// <summary>
        /// Vychozi hodnota (typu vlastnosti), neni-li zadna, null.
        /// </summary>
        public object DefaultValue
        {
            get { CheckAttributes("DefaultValue"); return string.IsNullOrEmpty(_Attributes.DefaultValue) ? null : LayoutValues.FromStored(_Attributes.DefaultValue, Type); }
            set { string stored = LayoutValues.ToStored(value) ?? string.Empty; _Attributes.DefaultValue = SetAttrribute(ref _Attributes.DefaultValue, stored); }
        }

        /// <summary>
        /// Povolene hodnoty v typu vlastnosti (prazdny seznam = libovolna hodnota).
        /// </summary>
        public List<object> PossibleValues
        {
            get { CheckAttributes("PossibleValues"); return SplitList(_Attributes.PossibleValues, Type); }
            set { _Attributes.PossibleValues = SetAttrribute(ref _Attributes.PossibleValues, JoinList(value)); }
        }

        /// <summary>
        /// Texty povolenych hodnot (ve stejnem poradi jako PossibleValues).
        /// </summary>
        public List<string> PossibleTexts
        {
            get { CheckAttributes("PossibleTexts"); return SplitTexts(_Attributes.PossibleTexts); }
            set { _Attributes.PossibleTexts = SetAttrribute(ref _Attributes.PossibleTexts, JoinTexts(value)); }
        }

        public bool LangDependant
        {
            get { CheckAttributes("LangDependant"); return _Attributes.LangDependant; }
            set { _Attributes.LangDependant = SetAttrribute(ref _Attributes.LangDependant, value); }
        }

        public bool Hidden
        {
            get { CheckAttributes("Hidden"); return _Attributes.Hidden; }
            set { _Attributes.Hidden = SetAttrribute(ref _Attributes.Hidden, value); }
        }

        public bool ManagerHidden
        {
            get { CheckAttributes("ManagerHidden"); return _Attributes.ManagerHidden; }
            set { _Attributes.ManagerHidden = SetAttrribute(ref _Attributes.ManagerHidden, value); }
        }

        public bool IsRequired
        {
            get { CheckAttributes("IsRequired"); return _Attributes.IsRequired; }
            set { _Attributes.IsRequired = SetAttrribute(ref _Attributes.IsRequired, value); }
        }

        public int Priority
        {
            get { CheckAttributes("Priority"); return _Attributes.Priority; }
            set { _Attributes.Priority = SetAttrribute(ref _Attributes.Priority, value); }
        }

        /// <summary>
        /// Hodnota neni v profilu nastavena (plati vychozi).
        /// </summary>
        public bool IsDefault
        {
            get { return TagValue == null; }
        }

        /// <summary>
        /// Vychozi hodnota tak, jak je ulozena (text).
        /// </summary>
        public string StrDefaultValue
        {
            get { CheckAttributes("DefaultValue"); return _Attributes.DefaultValue; }
        }

        /// <summary>
        /// Je hodnota mezi povolenymi (bez vyctu povolenych je povolena kazda) a mezi hodnotami
        /// zuzenymi v Designeru (AllowedValues)?
        /// </summary>
        public bool IsAllowedValue(object Value)
        {
            List<object> possible = PossibleValues;
            string stored = LayoutValues.ToStored(Value) ?? string.Empty;
            if (!string.IsNullOrEmpty(AllowedValues) && Array.IndexOf(AllowedValues.Split(';'), stored) < 0)
                return false;
            return possible.Count == 0 || possible.Exists(p => LayoutValues.ToStored(p) == stored);
        }

        /// <summary>
        /// Je povolena hodnota na danem miste PossibleValues?
        /// </summary>
        public bool IsAllowedValue(int Index)
        {
            return IsAllowedValue(PossibleValues[Index]);
        }

        /// <summary>
        /// Hodnota v profilu neni mezi povolenymi hodnotami pro sadu sablon (vlastnimi hodnotami
        /// sady, jinak vlastnosti)?
        /// </summary>
        public bool IsInvalidValue(TemplateSet templateSet)
        {
            TagPropertiesValues value = TagValue;
            if (value == null)
                return false;
            TagPropertiesDefValueForTemplate forTemplate = GetDefaultForTemplate(templateSet);
            List<object> possible = forTemplate != null && forTemplate.PossibleValues.Count > 0 ? forTemplate.PossibleValues : PossibleValues;
            string stored = value.strValue ?? string.Empty;
            return possible.Count > 0 && !possible.Exists(p => LayoutValues.ToStored(p) == stored);
        }

        /// <summary>
        /// Text hodnoty: text povolene hodnoty (u logicke hodnoty prvni text pro ano, druhy pro ne),
        /// jinak hodnota sama.
        /// </summary>
        public string GetValueText(object Value)
        {
            string text = GetValueText(Value, PossibleValues, PossibleTexts, Type);
            return text ?? (Value != null ? Value.ToString() : string.Empty);
        }

        /// <summary>
        /// Text hodnoty podle seznamu povolenych hodnot a jejich textu, nema-li zadny, null.
        /// </summary>
        internal static string GetValueText(object Value, List<object> Values, List<string> Texts, Type ValueType)
        {
            if (Value == null || Texts.Count == 0)
                return null;
            if (ValueType == typeof(bool) && Values.Count == 0 && Texts.Count >= 2)
                return Convert.ToBoolean(Value) ? Texts[0] : Texts[1];
            string stored = LayoutValues.ToStored(Value);
            int index = Values.FindIndex(p => LayoutValues.ToStored(p) == stored);
            return index >= 0 && index < Texts.Count ? Texts[index] : null;
        }

        #region Dependencies

        /// <summary>
        /// Hodnoty, na ktere Designer zuzil povolene hodnoty podle voleb sablon ("2;3;4"); null = bez
        /// zuzeni. Neuklada se.
        /// </summary>
        public string AllowedValues { get; set; }

        /// <summary>
        /// Jmeno vlastnosti tehoz tagu, na jejiz hodnote tato vlastnost zavisi (z napovedy Designeru);
        /// null = nezavisi. Neuklada se.
        /// </summary>
        public string DependsOn { get; set; }

        /// <summary>
        /// Hodnoty nadrizene vlastnosti, pri kterych je tato vlastnost povolena; null = vzdy.
        /// </summary>
        public string[] EnabledForValues { get; set; }

        /// <summary>
        /// Zakazana vlastnost (nadrizena ma jinou hodnotu) se v Designeru skryje.
        /// </summary>
        public bool HideWhenDisabled { get; set; }

        /// <summary>
        /// Vlastnosti, ktere na teto zavisi (plni AddDependent); null = zadne.
        /// </summary>
        public List<TagProperties> DependentProperties { get; private set; }

        /// <summary>
        /// Prida zavislou vlastnost (kazdou jen jednou).
        /// </summary>
        public void AddDependent(TagProperties Dependent)
        {
            if (DependentProperties == null)
                DependentProperties = new List<TagProperties>();
            if (!DependentProperties.Exists(d => d == Dependent || (d.IDTagProperties == Dependent.IDTagProperties && d.IDTagProperties != int.MinValue)))
                DependentProperties.Add(Dependent);
        }

        #endregion

        #region Values

        /// <summary>
        /// Hodnoty vlastnosti ve vsech profilech.
        /// </summary>
        public TagPropertiesValuesCollection Values
        {
            get
            {
                if (_Values == null)
                    _Values = new TagPropertiesValuesCollection(_BusinessCore, "TagPropertiesValuesForProperty", this);
                return _Values;
            }
        }

        /// <summary>
        /// Hodnota v aktivnim profilu, neni-li nastavena, null.
        /// </summary>
        public TagPropertiesValues TagValue
        {
            get { return Values.GetForProfile(LayoutValues.ActiveProfileID(_BusinessCore)); }
        }

        /// <summary>
        /// Zalozi hodnotu vlastnosti v aktivnim profilu (prazdnou) a vrati ji.
        /// </summary>
        public TagPropertiesValues CreateTagPropertiesValue()
        {
            TagPropertiesValues value = new TagPropertiesValues(_BusinessCore);
            value.TagProperty = this;
            value.IDProfile = LayoutValues.ActiveProfileID(_BusinessCore);
            Values.Add(value);
            return value;
        }

        /// <summary>
        /// Zrusi hodnotu v profilu (smaze se pri Save); vlastnost pak ma vychozi hodnotu.
        /// </summary>
        public void RemoveValueForProfile(int IDProfile)
        {
            Values.RemoveForProfile(IDProfile);
        }

        /// <summary>
        /// Hodnota v aktivnim profilu, jinak vychozi hodnota (pro sadu sablon aktivniho vzhledu,
        /// je-li nastaven); vlastnost hodnotoveho typu bez obou ma hodnotu typu (false, 0), jak ji
        /// moduly ctou (napr. (bool)GetTagPropertyValue()).
        /// </summary>
        public object GetTagPropertyValue()
        {
            TagPropertiesValues value = TagValue;
            if (value != null)
                return value.Value;
            Skin skin = _BusinessCore.ActiveSkin as Skin;
            object defaultValue = GetDefaultValue(skin != null ? (skin.TemplateSet ?? skin.DefaultTemplateSet) : null);
            return defaultValue ?? (Type.IsValueType ? Activator.CreateInstance(Type) : null);
        }

        /// <summary>
        /// Nastavi hodnotu v aktivnim profilu (zalozi ji, neni-li).
        /// </summary>
        public void SetValue(object Value)
        {
            (TagValue ?? CreateTagPropertiesValue()).Value = Value;
        }

        /// <summary>
        /// Se jmenem teto vlastnosti tagu nastavi jeji hodnotu v aktivnim profilu (SetValue(Value)),
        /// jinak vlastnost objektu.
        /// </summary>
        public override void SetValue(string Name, object Value)
        {
            if (string.Compare(Name, this.Name, true) == 0)
                SetValue(Value);
            else
                base.SetValue(Name, Value);
        }

        /// <summary>
        /// Jazykove hodnoty vlastnosti (pro profil a jazyk).
        /// </summary>
        public TagPropertyLangValueCollection TagPropertyLangValues
        {
            get
            {
                if (_TagPropertyLangValues == null)
                    _TagPropertyLangValues = new TagPropertyLangValueCollection(_BusinessCore, "TagPropertyLangValuesForProperty", this);
                return _TagPropertyLangValues;
            }
        }

        /// <summary>
        /// Zajisti jazykovou hodnotu vychoziho jazyka v aktivnim profilu (z hodnoty profilu).
        /// </summary>
        public void EnsureDefaultLanguage()
        {
            EnsureLanguage(_BusinessCore.GetDefaultLanguageID());
        }

        /// <summary>
        /// Zajisti jazykovou hodnotu jazyka v aktivnim profilu (z hodnoty profilu).
        /// </summary>
        public void EnsureLanguage(Language Language)
        {
            EnsureLanguage(Language.IDLanguage);
        }

        private void EnsureLanguage(int idLanguage)
        {
            int idProfile = LayoutValues.ActiveProfileID(_BusinessCore);
            if (idLanguage != int.MinValue && TagPropertyLangValues.GetValue(idProfile, idLanguage) == null)
            {
                TagPropertiesValues value = TagValue;
                TagPropertyLangValue langValue = TagPropertyLangValues.SetTagPropertyLangValue(IDTagProperties, idLanguage, idProfile,
                    value != null ? value.strValue : LayoutValues.ToStored(DefaultValue), Type);
                langValue.IsDefault = true;
            }
        }

        /// <summary>
        /// Vychozi hodnoty pro jednotlive sady sablon.
        /// </summary>
        public TagPropertiesDefValueForTemplateCollection DefaultValuesForTemplates
        {
            get
            {
                if (_DefaultValuesForTemplates == null)
                    _DefaultValuesForTemplates = new TagPropertiesDefValueForTemplateCollection(_BusinessCore, "TagPropertiesDefValuesForProperty", this);
                return _DefaultValuesForTemplates;
            }
        }

        /// <summary>
        /// Vychozi hodnota pro sadu sablon, jinak null.
        /// </summary>
        public TagPropertiesDefValueForTemplate GetDefaultForTemplate(TemplateSet templateSet)
        {
            if (templateSet == null)
                return null;
            for (int i = 0; i < DefaultValuesForTemplates.Count; i++)
                if (DefaultValuesForTemplates[i].IDTemplateSet == templateSet.IDTemplateSet)
                    return DefaultValuesForTemplates[i];
            return null;
        }

        /// <summary>
        /// Vychozi hodnota pro sadu sablon, nema-li sada vlastni, DefaultValue.
        /// </summary>
        public object GetDefaultValue(TemplateSet templateSet)
        {
            TagPropertiesDefValueForTemplate forTemplate = GetDefaultForTemplate(templateSet);
            return forTemplate != null ? forTemplate.Value : DefaultValue;
        }

        #endregion

        /// <summary>
        /// Seznam ulozeny po radcich, polozky v danem typu.
        /// </summary>
        internal static List<object> SplitList(string value, Type type)
        {
            List<object> result = new List<object>();
            if (!string.IsNullOrEmpty(value))
                foreach (string item in value.Split(LayoutValues.ARRAY_SEPARATOR))
                    result.Add(LayoutValues.FromStored(item, type));
            return result;
        }

        internal static string JoinList(List<object> value)
        {
            return value == null ? string.Empty : string.Join(LayoutValues.ARRAY_SEPARATOR.ToString(), value.ConvertAll(LayoutValues.ToStored).ToArray());
        }

        /// <summary>
        /// Seznam textu ulozeny po radcich.
        /// </summary>
        internal static List<string> SplitTexts(string value)
        {
            return SplitList(value, typeof(string)).ConvertAll(t => (string)t);
        }

        internal static string JoinTexts(List<string> value)
        {
            return value == null ? string.Empty : string.Join(LayoutValues.ARRAY_SEPARATOR.ToString(), value.ToArray());
        }

        public TagProperties(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public TagProperties(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public TagProperties(BusinessCore inBusinessCore) : base(inBusinessCore) { }

        /// <summary>
        /// Vlastnost se uklada pred svymi hodnotami (doplni jim svuj klic).
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            bool wasNew = IsNew;
            base.SaveAttrs(CheckVersion);
            if (IsSignedAsDeleted)
                return;
            if (_Values != null)
            {
                for (int i = 0; i < _Values.Count; i++)
                    if (_Values[i].IDTagProperties == int.MinValue)
                        _Values[i].TagProperty = this;
                _Values.SaveCollection(CheckVersion);
            }
            if (_TagPropertyLangValues != null)
            {
                for (int i = 0; i < _TagPropertyLangValues.Count; i++)
                    if (_TagPropertyLangValues[i].IDTagProperties == int.MinValue)
                        _TagPropertyLangValues[i].IDTagProperties = PrimaryKey;
                _TagPropertyLangValues.SaveCollection(CheckVersion);
            }
            if (_DefaultValuesForTemplates != null)
            {
                for (int i = 0; i < _DefaultValuesForTemplates.Count; i++)
                    if (_DefaultValuesForTemplates[i].IDTagProperties == int.MinValue)
                        _DefaultValuesForTemplates[i].IDTagProperties = PrimaryKey;
                _DefaultValuesForTemplates.SaveCollection(CheckVersion);
            }
            if (wasNew)
            {
                _Values = null;
                _TagPropertyLangValues = null;
                _DefaultValuesForTemplates = null;
            }
        }
    }
}
