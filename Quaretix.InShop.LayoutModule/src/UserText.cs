using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Uzivatelsky text obchodu (tabulka UserText) s identifikatorem, pod kterym ho sablony ctou
    /// (shop:GetText TextID=...). Text je pro kazdy profil a jazyk v UserLanguageText: vychozi
    /// text a vlastni text obchodnika, ktery plati, je-li UseUserText.
    /// </summary>
    public class UserText : ISObjectBase
    {
        /// <summary>
        /// Druh textu (razeni v Designeru): priorita 1 az 3 pohledu Designeru (texty obchodnika, navigacni,
        /// systemove); 0 je text bez druhu, ktery Designer radi k textum obchodnika.
        /// </summary>
        public enum TextCategory
        {
            MerchantLabel = 1,
            NavLabel = 2,
            SystemLabel = 3
        }

        private UserTextAttributes _Attributes = new UserTextAttributes();
        private UserLanguageTextCollection _AllUserLanguageTexts = null;
        private UserTextInTextGroupCollection _UserTextInTextGroups = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new UserTextAttributes(); }

        public int IDUserText
        {
            get { CheckAttributes("IDUserText"); return _Attributes.IDUserText; }
            set { _Attributes.IDUserText = SetAttrribute(ref _Attributes.IDUserText, value); }
        }

        public string UserTextIdentifier
        {
            get { CheckAttributes("UserTextIdentifier"); return _Attributes.UserTextIdentifier; }
            set { _Attributes.UserTextIdentifier = SetAttrribute(ref _Attributes.UserTextIdentifier, value); }
        }

        /// <summary>
        /// Druh textu, cislo z TextCategory.
        /// </summary>
        public int Category
        {
            get { CheckAttributes("Category"); return _Attributes.Category; }
            set { _Attributes.Category = SetAttrribute(ref _Attributes.Category, value); }
        }

        /// <summary>
        /// Nazev textu pro obchodnika (TextID jeho ISObjectu).
        /// </summary>
        public string TextID
        {
            get { return ISObject.TextID; }
            set { ISObject.TextID = value; }
        }

        #region Language texts

        /// <summary>
        /// Texty ve vsech profilech a jazycich.
        /// </summary>
        public UserLanguageTextCollection AllUserLanguageTexts
        {
            get
            {
                if (_AllUserLanguageTexts == null)
                    _AllUserLanguageTexts = new UserLanguageTextCollection(_BusinessCore, "UserLanguageTextsForText", this);
                return _AllUserLanguageTexts;
            }
        }

        /// <summary>
        /// Text pro aktivni profil a jazyk, neni-li zadny, null.
        /// </summary>
        public UserLanguageText UserLanguageText
        {
            get { return GetUserLanguageText(LayoutValues.ActiveLanguageID(_BusinessCore)); }
        }

        /// <summary>
        /// Text pro aktivni profil a dany jazyk, jinak null.
        /// </summary>
        public UserLanguageText GetUserLanguageText(int IDLanguage)
        {
            return AllUserLanguageTexts.GetByProfileAndLang(LayoutValues.ActiveProfileID(_BusinessCore), IDLanguage);
        }

        /// <summary>
        /// Zalozi (prazdny) text pro aktivni profil a jazyk, neni-li; vrati ho.
        /// </summary>
        public UserLanguageText CreateUserLanguageText()
        {
            return CreateUserLanguageText(LayoutValues.ActiveLanguageID(_BusinessCore));
        }

        private UserLanguageText CreateUserLanguageText(int IDLanguage)
        {
            UserLanguageText text = GetUserLanguageText(IDLanguage);
            if (text == null)
            {
                text = new UserLanguageText(_BusinessCore);
                text.UserText = this;
                text.IDProfile = LayoutValues.ActiveProfileID(_BusinessCore);
                text.IDLanguage = IDLanguage;
                AllUserLanguageTexts.Add(text);
            }
            return text;
        }

        /// <summary>
        /// Platny text pro aktivni profil a jazyk (GetText textu jazyka); bez textu null.
        /// </summary>
        public string GetTextValue()
        {
            return GetTextValue(LayoutValues.ActiveLanguageID(_BusinessCore));
        }

        public string GetTextValue(int IDLanguage)
        {
            UserLanguageText text = GetUserLanguageText(IDLanguage);
            return text != null ? text.GetText() : null;
        }

        /// <summary>
        /// Platny text pro aktivni profil a jazyk, nastaveni zapise vlastni text obchodnika.
        /// </summary>
        public string TextValue
        {
            get { return GetTextValue(); }
            set { SetTextValue(value, LayoutValues.ActiveLanguageID(_BusinessCore), true); }
        }

        /// <summary>
        /// Nastavi vlastni text obchodnika pro jazyk v aktivnim profilu; UseUserText rika, zda plati.
        /// </summary>
        public void SetTextValue(string Value, int IDLanguage, bool UseUserText)
        {
            UserLanguageText text = CreateUserLanguageText(IDLanguage);
            text.Text = Value;
            text.UseUserText = UseUserText;
        }

        public void SetTextValue(string Value, Language Language)
        {
            SetTextValue(Value, Language.IDLanguage, true);
        }

        /// <summary>
        /// Vrati jazyk k vychozimu textu (vlastni text obchodnika prestane platit).
        /// </summary>
        public void ResetTextValue(Language Language)
        {
            UserLanguageText text = GetUserLanguageText(Language.IDLanguage);
            if (text != null)
                text.UseUserText = false;
        }

        /// <summary>
        /// Zalozi text jazyka s vychozim textem (v aktivnim profilu).
        /// </summary>
        public void AddLanguageText(Language Language, string DefaultText)
        {
            CreateUserLanguageText(Language.IDLanguage).DefaultText = DefaultText;
        }

        /// <summary>
        /// Text jazyka v danem profilu; neni-li, zalozi ho (prazdny). Vrati ho.
        /// </summary>
        public UserLanguageText AddLanguageText(Language Language, Profile Profile)
        {
            UserLanguageText text = AllUserLanguageTexts.GetByProfileAndLang(Profile, Language);
            if (text == null)
            {
                text = new UserLanguageText(_BusinessCore);
                text.UserText = this;
                text.IDProfile = Profile.IDProfile;
                text.IDLanguage = Language.IDLanguage;
                AllUserLanguageTexts.Add(text);
            }
            return text;
        }

        public string DefaultTextCS
        {
            get { return GetDefaultText("CS"); }
            set { SetDefaultText("CS", value); }
        }

        public string DefaultTextEN
        {
            get { return GetDefaultText("EN"); }
            set { SetDefaultText("EN", value); }
        }

        public string DefaultTextSK
        {
            get { return GetDefaultText("SK"); }
            set { SetDefaultText("SK", value); }
        }

        public string DefaultTextDE
        {
            get { return GetDefaultText("DE"); }
            set { SetDefaultText("DE", value); }
        }

        /// <summary>
        /// Vychozi text jazyka s kodem (CS i CZ pro cestinu) v aktivnim profilu; obchod bez
        /// takoveho jazyka nic neulozi a vraci null.
        /// </summary>
        private string GetDefaultText(string Code)
        {
            Language language = FindLanguage(Code);
            UserLanguageText text = language != null ? GetUserLanguageText(language.IDLanguage) : null;
            return text != null ? text.DefaultText : null;
        }

        private void SetDefaultText(string Code, string Value)
        {
            Language language = FindLanguage(Code);
            if (language != null)
                CreateUserLanguageText(language.IDLanguage).DefaultText = Value;
        }

        private Language FindLanguage(string Code)
        {
            Language language = _BusinessCore.GetLanguage(Code);
            if (language == null && Code == "CS")
                language = _BusinessCore.GetLanguage("CZ");
            return language;
        }

        #endregion

        #region Groups

        /// <summary>
        /// Zarazeni textu do skupin.
        /// </summary>
        public UserTextInTextGroupCollection UserTextInTextGroups
        {
            get
            {
                if (_UserTextInTextGroups == null)
                    _UserTextInTextGroups = new UserTextInTextGroupCollection(_BusinessCore, "UserTextInTextGroupsForText", this);
                return _UserTextInTextGroups;
            }
        }

        /// <summary>
        /// Prvni skupina, do ktere text patri, jinak null.
        /// </summary>
        public TextGroup TextGroup
        {
            get { return UserTextInTextGroups.Count > 0 ? UserTextInTextGroups[0].TextGroup : null; }
        }

        #endregion

        /// <summary>
        /// Zkopiruje identifikator, nazev, druh a texty vsech profilu a jazyku do jineho textu.
        /// </summary>
        public void CopyTo(UserText Target)
        {
            Target.UserTextIdentifier = UserTextIdentifier;
            Target.TextID = TextID;
            Target.Category = Category;
            for (int i = 0; i < AllUserLanguageTexts.Count; i++)
            {
                UserLanguageText source = AllUserLanguageTexts[i];
                UserLanguageText text = Target.AllUserLanguageTexts.GetByProfileAndLang(source.IDProfile, source.IDLanguage);
                if (text == null)
                {
                    text = new UserLanguageText(_BusinessCore);
                    text.UserText = Target;
                    text.IDProfile = source.IDProfile;
                    text.IDLanguage = source.IDLanguage;
                    Target.AllUserLanguageTexts.Add(text);
                }
                text.Text = source.Text;
                text.DefaultText = source.DefaultText;
                text.UseUserText = source.UseUserText;
            }
        }

        /// <summary>
        /// Stav textu vcetne jeho textu v jazycich: Added pro novy text, Changed, zmenil-li se on
        /// nebo nektery jeho text.
        /// </summary>
        public override EnumSaveState GetTotalSaveState()
        {
            EnumSaveState state = base.GetTotalSaveState();
            if (state == EnumSaveState.ReadyForSave && _AllUserLanguageTexts != null)
                for (int i = 0; i < _AllUserLanguageTexts.Count; i++)
                    if (_AllUserLanguageTexts[i].GetTotalSaveState() != EnumSaveState.ReadyForSave)
                        return EnumSaveState.Changed;
            return state;
        }

        public UserText(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public UserText(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public UserText(BusinessCore inBusinessCore) : base(inBusinessCore) { }

        /// <summary>
        /// Text podle identifikatoru (bez ohledu na velikost pismen); neexistujici vyvola EdbItmNotExists.
        /// </summary>
        public UserText(BusinessCore inBusinessCore, string UserTextIdentifier)
            : base(inBusinessCore, FindID(inBusinessCore, UserTextIdentifier))
        {
        }

        private static int FindID(BusinessCore core, string UserTextIdentifier)
        {
            object id = core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT intIDUserText FROM UserText WHERE UPPER(strUserTextIdentifier) = UPPER(@strUserTextIdentifier)",
                new SqlParameter("@strUserTextIdentifier", UserTextIdentifier ?? string.Empty));
            if (id == null || id is DBNull)
                throw new EdbItmNotExists(string.Format("UserText {0} does not exist", UserTextIdentifier));
            return Convert.ToInt32(id);
        }

        /// <summary>
        /// Text se uklada pred svymi texty v jazycich (doplni jim svuj klic).
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            bool wasNew = IsNew;
            base.SaveAttrs(CheckVersion);
            if (_AllUserLanguageTexts != null && !IsSignedAsDeleted)
            {
                for (int i = 0; i < _AllUserLanguageTexts.Count; i++)
                    if (_AllUserLanguageTexts[i].IDUserText == int.MinValue)
                        _AllUserLanguageTexts[i].UserText = this;
                _AllUserLanguageTexts.SaveCollection(CheckVersion);
                if (wasNew)
                    _AllUserLanguageTexts = null;
            }
        }
    }
}
