/*
 * Business object for one user text in one profile and language, linked to its UserText by
 * IDUserText and stored in UserLanguageTextAttributes. GetText picks between the merchant's text
 * and the default text according to the UseUserText flag. OriginalText is a plain auto-property
 * outside the attributes, so it is not among the stored fields.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Uzivatelsky text v jednom profilu a jazyce (tabulka UserLanguageText): vychozi text
    /// (DefaultText) a vlastni text obchodnika (Text), ktery plati, je-li UseUserText.
    /// OriginalText drzi Designer pro vraceni neulozene upravy.
    /// </summary>
    public class UserLanguageText : BaseBusinessObject
    {
        private UserLanguageTextAttributes _Attributes = new UserLanguageTextAttributes();
        /// <summary>
        /// Cache for UserText, filled by the getter through GetPropertyValue and replaced by the
        /// setter, which also writes IDUserText, or int.MinValue for null.
        /// </summary>
        private UserText _UserText = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new UserLanguageTextAttributes(); }

        public int IDUserLanguageText
        {
            get { CheckAttributes("IDUserLanguageText"); return _Attributes.IDUserLanguageText; }
            set { _Attributes.IDUserLanguageText = SetAttrribute(ref _Attributes.IDUserLanguageText, value); }
        }

        public int IDUserText
        {
            get { CheckAttributes("IDUserText"); return _Attributes.IDUserText; }
            set { _Attributes.IDUserText = SetAttrribute(ref _Attributes.IDUserText, value); }
        }

        public UserText UserText
        {
            get { return _UserText = (UserText)GetPropertyValue("UserText", _UserText, IDUserText); }
            set { _UserText = (UserText)SetProperty(_UserText, value, ref _Attributes.IDUserText, value != null ? value.IDUserText : int.MinValue); }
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

        public string Text
        {
            get { CheckAttributes("Text"); return _Attributes.Text; }
            // Text and DefaultText store null as an empty string, so GetText returns empty rather
            // than null for values assigned through these setters.
            set { _Attributes.Text = SetAttrribute(ref _Attributes.Text, value ?? string.Empty); }
        }

        public string DefaultText
        {
            get { CheckAttributes("DefaultText"); return _Attributes.DefaultText; }
            set { _Attributes.DefaultText = SetAttrribute(ref _Attributes.DefaultText, value ?? string.Empty); }
        }

        public bool UseUserText
        {
            get { CheckAttributes("UseUserText"); return _Attributes.UseUserText; }
            // Switching this flag does not touch Text or DefaultText; both are kept, and only the
            // choice GetText makes changes.
            set { _Attributes.UseUserText = SetAttrribute(ref _Attributes.UseUserText, value); }
        }

        /// <summary>
        /// Text pred upravou v Designeru (neuklada se).
        /// </summary>
        public string OriginalText { get; set; }

        /// <summary>
        /// Platny text: vlastni text obchodnika, je-li UseUserText, jinak vychozi text.
        /// </summary>
        public string GetText()
        {
            // For example, with Text "Sale" and DefaultText "Offers", UseUserText true gives
            // "Sale" and false gives "Offers"; true gives an empty result when Text is empty.
            return UseUserText ? Text : DefaultText;
        }

        /// <summary>
        /// The three constructors pass their arguments to the base unchanged.
        /// </summary>
        public UserLanguageText(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public UserLanguageText(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public UserLanguageText(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
