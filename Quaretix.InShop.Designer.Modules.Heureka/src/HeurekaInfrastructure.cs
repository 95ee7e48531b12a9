/*
 * Builds and persists the Heureka settings of the shop designer, kept both as language-neutral
 * defaults and as per-language overrides in one "Heureka" tag and one "Heureka" text group.
 * LoadHeurekaInfrastructure fetches those stores and the shop languages. The first read of
 * HeurekaLanguages then builds one entry with a null Language for the default profile, plus one
 * entry per language. Each profile's Load and UpdateInfrastructure move values between objects and
 * stores: Default* subclasses use plain tag values, the base classes use per-language values.
 * Edits become stored by calling UpdateInfrastructure and then Save.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Web;
using Quaretix.InShop.Misc.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
    /// <summary>
    /// Holds the tag and text group that every profile part reads and writes, plus the shop
    /// language list and the lazily built list of per-language entries.
    /// </summary>
    public class HeurekaInfrastructure
    {
        /// <summary>
        /// All three names are "Heureka"; LoadHeurekaInfrastructure looks up the tag group, the tag
        /// and the text group using HEUREKA_TAG alone.
        /// </summary>
        public const String HEUREKA_TAGGROUP = "Heureka";
        public const String HEUREKA_TAG = "Heureka";
        /// <summary>
        /// User text keys are this prefix plus a name, e.g. "Heureka_" + HEUREKA_ID gives
        /// "Heureka_ID".
        /// </summary>
        public const String HEUREKA_TEXTPREFIX = "Heureka_";
        public const String HEUREKA_TEXTGROUP = "Heureka";

        /// <summary>
        /// Names used as tag value keys or, with the prefix, as user text keys; ID and the
        /// request-server name are read as plain tag values for the default profile but as user
        /// texts for a language.
        /// </summary>
        public const String HEUREKA_CONFIRMTEXT = "CustomerConfirm";
        public const String HEUREKA_ID = "ID";
        public const String HEUREKA_CARTKEY = "CartKey";
        public const String HEUREKA_CARTENABLED = "CartEnabled";
        public const String HEUREKA_DEFAULTPAYMENT = "Cart_DefaultPayment";
        public const String HEUREKA_CART_PAYMENTBINDING = "Cart_PaymentBinding";
        public const String HEUREKA_CART_DELIVERYBINDING = "Cart_DeliveryBinding";
        public const String HEUREKA_CART_ORDERSTATEBINDING = "Cart_OrderStateBinding";
        public const String HEUREKA_CONVERSIONENABLED = "ConversionEnabled";
        public const String HEUREKA_CONVERSIONKEY = "ConversionKey";
        public const String HEUREKA_WIDGETCODE = "WidgetCode";
        public const String HEUREKA_REQUEST_SERVER = "Requestserver"; //"Heureka_Requestserver"
        public const String HEUREKA_ASKCUSTOMER = "AskCustomer";
        public const String HEUREKA_DELIVERYBINDING = "DeliveryBinding";
        public const String HEUREKA_PAYMENTBINDING = "PaymentBinding";
        public const String HEUREKA_ORDERSTATEBINDING = "OrderstateBinding";
        public const String HEUREKA_ORDERINFO = "OrderInfo";
        public const String HEUREKA_TEXT_CERTIFICATENABLED = "CertificatEnabled";
        /// <summary>
        /// Tag key of the certificate's enabled flag, read per language or plainly depending on the
        /// certificate class.
        /// </summary>
        public const String HEUREKA_CERTIFICATENABLED = "Enabled";
        public const String HEUREKA_WIDGETENABLED = "WidgetEnabled";
        public const String HEUREKA_AVAILABILITYENABLED = "AvailabilityFeed";
        /// <summary>
        /// Per-language value holding a formatted Boolean (profile present or not) or the DISABLED
        /// marker; an empty value means the language was never initialised and triggers the setup
        /// in LoadHeurekaLanguages.
        /// </summary>
        public const String HEUREKA_PROFILEENABLED = "ProfileEnabled";

        
        #region default support
        private const String HEUREKA_DEFTEXTCS = "Souhlasím se zařazením do průzkumu Heureka.cz - ověřeno zákazníky";
        private const String HEUREKA_DEFTEXTEN = "I agree to the inclusion in the survey Heureka.cz - Verified Customers";
        private const String HEUREKA_DEFTEXTDE = "Ich bin mit der Aufnahme in die Studie Heureka.cz - Verified Customer";
        private const String HEUREKA_DEFTEXTSK = "Súhlasím so zaradením do prieskumu Heureka.cz - overené zákazníkmi";

        private const String CZECH = "CS";
        private const String SLOVAK = "SK";
        private const String ENGLISH = "EN";
        private const String DEUTCH = "DE";

        public const String REQUEST_SERVER = "RequestServer";
        /// <summary>
        /// Marker compared against the ProfileEnabled language value and, in lower case, against an
        /// older request-server text during initialisation.
        /// </summary>
        public const String DISABLED = "disabled";
        #endregion
        /// <summary>
        /// One tag carries both the language-neutral values (GetTagValue/SetTagValue) and
        /// per-language values (GetTagLangValue/SetTagLangValue, keyed by language id).
        /// </summary>
        public Tag DefaultHeurekaSetting { get; set; }
        public TagGroups DefaultHeurekaGroupSetting { get; set; }
        public TextGroup HeurekaTexts { get; private set; }
        public String VYPNUTO = String.Empty;
        /// <summary>
        /// Linear search that skips the default entry, whose Language is null, and returns null
        /// when no entry matches. It walks the backing field, so HeurekaLanguages must have been
        /// read first; otherwise the field is still null.
        /// </summary>
        public HeurekaLanguage FindHeurekaLanguage(int idlanguage)
        {
            foreach (var languageLink in heurekaLanguages)
            {
                if (languageLink.Language != null && languageLink.Language.IDLanguage == idlanguage)
                    return languageLink;
            }
            return null;
        }
        public HeurekaCartCodeBook HeurekaCartCodeBook { get; set; }
        /// <summary>
        /// Fetches the tag group, the tag inside it and the text group, all named by HEUREKA_TAG,
        /// then copies the shop languages. Per-language entries are not built here; that happens on
        /// the first read of HeurekaLanguages, which needs these members in place.
        /// </summary>
        public static HeurekaInfrastructure LoadHeurekaInfrastructure(LayoutModule.LayoutModule layoutManager)
        {
            HeurekaInfrastructure infrastructure = new HeurekaInfrastructure();
            
            infrastructure.DefaultHeurekaGroupSetting = layoutManager.GetTagGroups(HEUREKA_TAG);
            infrastructure.DefaultHeurekaSetting = infrastructure.DefaultHeurekaGroupSetting.Tags.FindTag(HEUREKA_TAG);
            infrastructure.HeurekaTexts = layoutManager.GetTextGroup(HEUREKA_TAG);
            infrastructure.Languages.Clear();

            LanguageCollection languages = layoutManager.Core.GetLanguages();
            for (int i = 0; i < languages.Count; i++)
            {
                infrastructure.Languages.Add(languages[i]);
            }

            return infrastructure;
        }
        /// <summary>
        /// Returns the profile of the entry with a null Language, which LoadHeurekaLanguages always
        /// adds first; like FindHeurekaLanguage it needs HeurekaLanguages to have been read.
        /// </summary>
        public HeurekaProfile GetDefaultProfile()
        {
            foreach (var languageLink in heurekaLanguages)
            {
                if (languageLink.Language == null)
                    return languageLink.Profile;
            }
            return null;
        }
        /// <summary>
        /// Saves the user texts and then the tag group; UpdateInfrastructure has to run first so
        /// the objects' current values have been written into these stores.
        /// </summary>
        public void Save()
        {
            HeurekaTexts.AllUserTexts.SaveCollection(true);
            DefaultHeurekaGroupSetting.Save(true);
        }
        /// <summary>
        /// Set only inside LoadHeurekaLanguages and at first the same object as the default entry's
        /// Profile.
        /// </summary>
        public HeurekaProfile DefaultHeurekaProfile { get;private set; }
        public List<Language> Languages = new List<Language>();
        /// <summary>
        /// Stays null until the HeurekaLanguages getter runs LoadHeurekaLanguages once; later reads
        /// return the same list.
        /// </summary>
        private List<HeurekaLanguage> heurekaLanguages = null; //set up by languages
        public List<HeurekaLanguage> HeurekaLanguages
        {
            get
            {
                if (heurekaLanguages == null)
                    heurekaLanguages = LoadHeurekaLanguages();
                return heurekaLanguages;
            }
        }
        public static string[] REQUEST_SERVERS = new string[] { "heureka.cz", "heureka.sk" };
        /// <summary>
        /// Writes every entry back, the default one included, into the tag and text group; nothing
        /// is stored until Save is called.
        /// </summary>
        public void UpdateInfrastructure()
        {
            foreach (var heurekaLanguage in heurekaLanguages)
            {
                heurekaLanguage.UpdateInfrastructure(this);
            }
        }
        /// <summary>
        /// Marks the language as having a profile, then loads one from whatever values are already
        /// stored for that language. The language must be in Languages, because a null result from
        /// FindHeurekaLanguage is used without a check.
        /// </summary>
        public void AddNewProfile(Language lang)
        {
            DefaultHeurekaSetting.SetTagLangValue(HEUREKA_PROFILEENABLED, lang.IDLanguage, true);
            HeurekaProfile profile = HeurekaProfile.LoadHeurekaProfile(this, lang);
            HeurekaLanguage language = FindHeurekaLanguage(lang.IDLanguage);
            language.Profile = profile;
        }
        /// <summary>
        /// Builds the entry list: the default profile first, then one entry per shop language, in
        /// the order of Languages. A language gets a Profile only when its stored state says so;
        /// otherwise Profile stays null. When the ProfileEnabled value is empty, the stored state
        /// is derived from the request-server and ID texts and written back.
        /// </summary>
        private List<HeurekaLanguage> LoadHeurekaLanguages()
        {
            List<HeurekaLanguage> languages = new List<HeurekaLanguage>();
            // The default profile is loaded with a null language, so the constructor picks the
            // Default* parts that read plain tag values.
            DefaultHeurekaProfile = HeurekaProfile.LoadHeurekaProfile(this, null);

            HeurekaLanguage heurekaLangDef = new HeurekaLanguage();
            heurekaLangDef.Profile = DefaultHeurekaProfile;
            languages.Add(heurekaLangDef);
            String developerEnabled = String.Empty;
            Boolean developerText = false;
            Boolean developerProfile = false;
            String disabled;
            String stringid;
            HeurekaLanguage heurekaLang = null;
            for (int i = 0; i < Languages.Count; i++)
            {
                heurekaLang = new HeurekaLanguage();
                heurekaLang.Language = Languages[i];

                //if enabled profile tag is not initialized => inicialization
                developerEnabled = (String)DefaultHeurekaSetting.GetTagLangValue(HEUREKA_PROFILEENABLED, Languages[i].IDLanguage);
                // Uninitialised language: derive the state from the per-language request-server
                // and ID texts and store it.
                if (String.IsNullOrEmpty(developerEnabled))
                {
                    //for czech language set off enabled profile
                    disabled = HeurekaTexts.GetUserText(HEUREKA_TEXTPREFIX + HEUREKA_REQUEST_SERVER).GetTextValue(Languages[i].IDLanguage);
                    stringid = HeurekaTexts.GetUserText(HEUREKA_TEXTPREFIX + HEUREKA_ID).GetTextValue(Languages[i].IDLanguage);

                    Boolean setprofile = false;
                    // A request-server text equal to "disabled", in any letter case, marks the
                    // language as disabled. The text is then cleared, so it no longer counts
                    // towards developerText below.
                    if (!String.IsNullOrEmpty(disabled))
                    {
                        setprofile = disabled.ToLower() == HeurekaInfrastructure.DISABLED;
                        if (setprofile)
                        {
                            disabled = String.Empty;
                            HeurekaTexts.GetUserText(HEUREKA_TEXTPREFIX + HEUREKA_REQUEST_SERVER).SetTextValue(disabled, Languages[i]);
                        }
                    }
                    heurekaLang.Disabled = setprofile;
                    
                    
                    // Example: request-server "heureka.sk" with an empty ID gives true, so
                    // ProfileEnabled is set to true and a profile is loaded. Request-server
                    // "Disabled" with an empty ID is cleared first, giving false and no profile.
                    developerText = !String.IsNullOrEmpty(disabled) || !String.IsNullOrEmpty(stringid); //if there is old text from developer set up different language
                    DefaultHeurekaSetting.SetTagLangValue(HEUREKA_PROFILEENABLED, Languages[i].IDLanguage, developerText.Format()); //initialization
                    if (developerText)
                    {
                        heurekaLang.Profile = HeurekaProfile.LoadHeurekaProfile(this, Languages[i]);
                    }
                }
                else
                {
                    // Exact, case-sensitive comparison here, unlike the lower-cased check on the
                    // request-server text above.
                    if (developerEnabled == HeurekaInfrastructure.DISABLED)
                        heurekaLang.Disabled = true;
                    else
                    {
                        // Any value other than the marker must convert to a Boolean; the cast
                        // fails if the conversion returns something else.
                        developerProfile = (Boolean)StaticFunctions.ConvertValueFromString(developerEnabled, typeof(Boolean));
                        //for language without profile return null (null profile is language without heureka profile)
                        if (developerProfile)
                            heurekaLang.Profile = HeurekaProfile.LoadHeurekaProfile(this, Languages[i]);
                    }
                }

                languages.Add(heurekaLang);
            }

            

            return languages;
        }

    }

    /// <summary>
    /// Groups five code lists, each searched by code with FindCode; the lower-case member names are
    /// kept as they are.
    /// </summary>
    public class HeurekaCartCodeBook
    {
        public BasicCodeEnevelope payment_state;
        public BasicCodeEnevelope payment_type;
        public BasicCodeEnevelope order_state;
        public BasicCodeEnevelope delivery_time;
        public BasicCodeEnevelope delivery_type;
        
        public HeurekaCartCodeBook() { }
    }

    public class BasicCodeEnevelope
    {
        public Code[] codes;

        /// <summary>
        /// Linear search with ordinal string equality; returns the first match or null. The codes
        /// array must not be null.
        /// </summary>
        public Code FindCode(String code)
        {
            for (int i = 0; i < codes.Length; i++)
            {
                if (code == codes[i].code)
                    return codes[i];
            }
            return null;
        }

        public BasicCodeEnevelope() { }
    }

    public class Code
    {
        public String code { get; set; }
        public String title { get; set; }
        public Code() { }
    }

    /// <summary>
    /// A pickup place with numeric id and type; JavaScriptSerializer skips FormatedName because of
    /// ScriptIgnore.
    /// </summary>
    public class HeurekaDepot
    {
        public int id { get; set; }
        public int type { get; set; }
        public String name { get; set; }
        public String city { get; set; }

        [ScriptIgnore]
        public string FormatedName
        {
            get
            {
                // Example: id 12, name "Depot", city "Brno" gives "12 - Depot,Brno", with no space
                // after the comma; an id of 0 or less yields the name alone.
                if (id > 0)
                    return String.Format("{0} - {1},{2}", id, name, city);
                return name;
            }
        }
    }
    /// <summary>
    /// Pairs a shop language with its profile. A null Language marks the default entry; a null
    /// Profile means the language has no Heureka profile.
    /// </summary>
    public class HeurekaLanguage
    {
        public HeurekaProfile Profile { get; set; }
        public Language Language { get; set; }
        public Boolean Disabled { get; set; }

        /// <summary>
        /// Only clears the flag; Profile stays null until EnableProfile is called.
        /// </summary>
        public void SwitchOn()
        {
            Disabled = false;
        }

        /// <summary>
        /// Profile must already exist, and the copy targets this entry's Language.
        /// </summary>
        public void AssignFromProfile(HeurekaProfile defProfile)
        {
            Profile.AssignFromProfile(defProfile, Language);
        }

        /// <summary>
        /// Disables the language and drops the profile, so the next UpdateInfrastructure writes the
        /// marker and resets that language's stored values.
        /// </summary>
        public void SwitchOff()
        {
            Disabled = true;
            Profile = null;
        }

        /// <summary>
        /// For a real language, first records its state in ProfileEnabled: the DISABLED marker, or
        /// whether a profile exists. Then it either writes the profile's values or resets every
        /// per-language value of that language. The default entry must keep its Profile, since the
        /// reset path reads lang.IDLanguage.
        /// </summary>
        public void UpdateInfrastructure(HeurekaInfrastructure infrastructure)
        {
            if (Language != null)
            {
                if (Disabled)
                {
                    // Dropping the profile here sends control to ResetLangVersion below, so a
                    // disabled language keeps no stale per-language values.
                    infrastructure.DefaultHeurekaSetting.SetTagLangValue(HeurekaInfrastructure.HEUREKA_PROFILEENABLED, Language.IDLanguage, HeurekaInfrastructure.DISABLED);
                    Profile = null;
                }
                else
                    infrastructure.DefaultHeurekaSetting.SetTagLangValue(HeurekaInfrastructure.HEUREKA_PROFILEENABLED, Language.IDLanguage, (Profile != null).Format());
            }
            if (Profile != null)
                Profile.UpdateInfrastructure(infrastructure);
            else
                HeurekaProfile.ResetLangVersion(Language, infrastructure);
        }
        
        /// <summary>
        /// Unlike SwitchOff this leaves Disabled untouched, so the next update stores "no profile"
        /// rather than the marker.
        /// </summary>
        public void DisableProfile()
        {
            Profile = null;
        }
        /// <summary>
        /// Creates an empty profile (blank Server, fresh parts) only when none exists; stored
        /// values are not loaded here, unlike AddNewProfile.
        /// </summary>
        public void EnableProfile()
        {
            if (Profile == null)
            {
                Profile = new HeurekaProfile(Language);
            }
        }
    }

    /// <summary>
    /// One set of Heureka settings: request server, certificate, conversion and cart. A null
    /// Language makes it the default profile, using the language-neutral storage.
    /// </summary>
    public class HeurekaProfile
    {
        public String Server { get; set; }
        public HeurekaCertificat Certificat { get; private set; }
        public HeurekaConversion Conversion { get; private set; }
        public HeurekaCartSettings Cart { get; private set; }
        public Language Language { get; set; }
        /// <summary>
        /// use for new profile in specific language (default profile must be loaded in other instance)
        /// </summary>
        public void AssignFromProfile(HeurekaProfile defProfile, Language forLanguage)
        {
            // defProfile must be a fully loaded profile in another instance; each part is copied
            // from it into this profile's parts.
            Cart.AssignFromCart(defProfile.Cart);
            // The certificate is copied from the source into this one through the source's CopyTo.
            // With a default source, this also writes the confirm text for forLanguage into the
            // text group, so forLanguage must not be null.
            defProfile.Certificat.CopyTo(Certificat, forLanguage);
            Conversion.AssignFromConversion(defProfile.Conversion);
            Server = defProfile.Server;
        }


        /// <summary>
        /// Chooses the part classes once; whether the profile reads and writes plain or
        /// per-language values depends on this choice.
        /// </summary>
        public HeurekaProfile(Language lang)
        {
            Language = lang;
            Server = String.Empty;
            if (lang == null)
            {
                Certificat = new DefaultHeurekaCertificat();
                Conversion = new DefaultHeurekaConversion();
                Cart = new DefaultHeurekaCart();
            }
            else
            {
                Certificat = new HeurekaCertificat();
                Conversion = new HeurekaConversion();
                Cart = new HeurekaCartSettings();
            }
        }


        /// <summary>
        /// Clears every per-language value of lang: its request-server text and the cart,
        /// certificate and conversion values. lang must not be null.
        /// </summary>
        public static void ResetLangVersion(Language lang, HeurekaInfrastructure infrastructure)
        {
            infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_REQUEST_SERVER).ResetTextValue(lang);
            HeurekaCartSettings.ResetLangVersion(lang, infrastructure);
            HeurekaCertificat.ResetLangVersion(lang, infrastructure);
            HeurekaConversion.ResetLangVersion(lang, infrastructure);
        }
        /// <summary>
        /// Fills Server and the three parts from the stores. The default profile reads plain tag
        /// values; a language profile reads its own text and language values.
        /// </summary>
        public void LoadFromInfrastructure(HeurekaInfrastructure infrastructure)
        {

            if (Language == null)
                Server = (String)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_REQUEST_SERVER);
            else
                Server = infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_REQUEST_SERVER)
                    .GetTextValue(Language.IDLanguage);

            // Language id 0 is passed for the default profile; the default parts ignore the id
            // anyway.
            Certificat.Load(infrastructure, Language == null ? 0 : Language.IDLanguage);
            Conversion.Load(infrastructure, Language == null ? 0 : Language.IDLanguage);
            Cart.Load(infrastructure, Language == null ? 0 : Language.IDLanguage);
        }

        /// <summary>
        /// Mirror of LoadFromInfrastructure: writes Server and each part back to the same place it
        /// was read from.
        /// </summary>
        public void UpdateInfrastructure(HeurekaInfrastructure infrastructure)
        {
            if (Language == null)
                infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_REQUEST_SERVER, Server);
            else
                infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_REQUEST_SERVER)
                    .SetTextValue(Server, Language);

            // The Language is passed through; the base parts use its IDLanguage, so it is null
            // only for the default profile, whose Default* parts ignore it.
            Certificat.UpdateInfrastructure(infrastructure, Language);
            Conversion.UpdateInfrastructure(infrastructure, Language);
            Cart.UpdateInfrastructure(infrastructure, Language);
        }           
        /// <summary>
        /// Loads profile assigned to language, if lang = null then it loads default profile
        /// </summary>
        public static HeurekaProfile LoadHeurekaProfile(HeurekaInfrastructure infrastructure, Language lang)
        {
            // Constructs the profile with the right part classes for lang, then loads its values;
            // both steps are needed, as the constructor leaves only blanks.
            HeurekaProfile profile = new HeurekaProfile(lang);
            profile.LoadFromInfrastructure(infrastructure);
            return profile;
        }

    }

    /// <summary>
    /// Certificate settings of one language. The values are held in properties until
    /// UpdateInfrastructure, except the confirm text, which is read and written straight in the
    /// text group.
    /// </summary>
    public class HeurekaCertificat
    {
        /// <summary>
        /// language of this profile
        /// </summary>
        protected int IDLanguage = 0;
        protected bool canUpdateConfirmText = true;

        /// <summary>
        /// Set by Load, CopyTo or AssignFromCertificat; the ConfirmText and IsDefaultConfirmText
        /// accessors need it set first.
        /// </summary>
        protected HeurekaInfrastructure Infrastructure;
        public String HeurekaID { get; set; }
        public Boolean Enabled { get; set; }
        public Boolean AskCustomer { get; set; }
        public Boolean OrderInfoEnabled { get; set; }


        /// <summary>
        /// resets the language specific values of the certificat
        /// </summary>
        public static void ResetLangVersion(Language lang, HeurekaInfrastructure infrastructure)
        {
            // Resets the ID user text and the five per-language certificate values of lang; lang
            // must not be null.
            infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_ID).ResetTextValue(lang);
            infrastructure.DefaultHeurekaSetting.ResetLangValue(HeurekaInfrastructure.HEUREKA_WIDGETCODE, lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue(HeurekaInfrastructure.HEUREKA_CERTIFICATENABLED, lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue(HeurekaInfrastructure.HEUREKA_ASKCUSTOMER, lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue(HeurekaInfrastructure.HEUREKA_ORDERINFO, lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue(HeurekaInfrastructure.HEUREKA_WIDGETENABLED, lang.IDLanguage);
        }

        /// <summary>
        /// gets|sets confirmtext in selected language
        /// </summary>
        public virtual String ConfirmText
        {
            // No backing field: each get or set goes to the text group for the language in
            // IDLanguage.
            get { return getConfirmText(); }
            set { setConfirmText(value); }
        }
        /// <summary>
        /// gets|sets default texts these texts are placed in infrastructure tags but it is profile information
        /// if true => textvalue is default to language stored in infrastructure
        /// </summary>
        public virtual Boolean IsDefaultConfirmText
        {
            // True means UseUserText is off for this language, so the stored value is not the
            // user's own text.
            get { return getIsDefaultConfirmText(); }
            set { setIsDefaultConfirmText(value); }
        }
        public Boolean WidgetEnabled { get; set; }
        public String WidgetCode { get; set; }

        #region usertext section
        //gets|sets ConfirmText for this certificat
        private String getConfirmText()
        {
            // Reads the "Heureka_CustomerConfirm" user text in the language chosen by IDLanguage.
            return Infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_CONFIRMTEXT).GetTextValue(IDLanguage);
        }
        //sets texts
        private void setConfirmText(String value)
        {
            // Writes straight into the text group; UpdateInfrastructure does not write the confirm
            // text again.
            Infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_CONFIRMTEXT).SetTextValue(value, IDLanguage, true);
        }
        //returns is default
        private Boolean getIsDefaultConfirmText()
        {
            UserLanguageText userLang = Infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_CONFIRMTEXT).GetUserLanguageText(IDLanguage);
            // Inverted: a language not using its user text counts as using the default text.
            return !userLang.UseUserText;
        }
        //sets if is default
        private void setIsDefaultConfirmText(Boolean value)
        {
            //get userlanguagetext
            UserLanguageText userLang = Infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_CONFIRMTEXT).GetUserLanguageText(IDLanguage);

            // Stored inverted, matching the getter.
            userLang.UseUserText = !value;
        }
        #endregion
        /// <summary>
        /// Copies the store reference and the six plain values. IDLanguage is not changed, and the
        /// base class does not use forLanguage.
        /// </summary>
        public virtual void AssignFromCertificat(HeurekaCertificat defaultCertificate, Language forLanguage)
        {
            Infrastructure = defaultCertificate.Infrastructure;
            HeurekaID = defaultCertificate.HeurekaID;
            Enabled = defaultCertificate.Enabled;
            AskCustomer = defaultCertificate.AskCustomer;
            OrderInfoEnabled = defaultCertificate.OrderInfoEnabled;
            WidgetCode = defaultCertificate.WidgetCode;
            WidgetEnabled = defaultCertificate.WidgetEnabled;
        }
        /// <summary>
        /// Copies the same values as AssignFromCertificat but into target, and also sets target's
        /// language id; forLanguage must not be null.
        /// </summary>
        public virtual void CopyTo(HeurekaCertificat target, Language forLanguage)
        {
            target.Infrastructure = Infrastructure;
            target.IDLanguage = forLanguage.IDLanguage;
            target.HeurekaID = HeurekaID;
            target.Enabled = Enabled;
            target.AskCustomer = AskCustomer;
            target.OrderInfoEnabled = OrderInfoEnabled;
            target.WidgetCode = WidgetCode;
            target.WidgetEnabled = WidgetEnabled;
        }
        /// <summary>
        /// Sets the language id and store first, because the ConfirmText accessors rely on both.
        /// The ID comes from the per-language user text; the flags and widget code come from
        /// per-language tag values.
        /// </summary>
        public virtual void Load(HeurekaInfrastructure infrastructure,int IDLanguage)
        {
            //the confirmText is get or set by this id => this id chooses the language
            this.IDLanguage = IDLanguage;
            Infrastructure = infrastructure;
            HeurekaID = infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_ID)
                .GetTextValue(IDLanguage);

            // These casts require GetTagLangValue to return a Boolean for each key.
            Enabled = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagLangValue(HeurekaInfrastructure.HEUREKA_CERTIFICATENABLED, IDLanguage);
            AskCustomer = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagLangValue(HeurekaInfrastructure.HEUREKA_ASKCUSTOMER, IDLanguage);
            OrderInfoEnabled = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagLangValue(HeurekaInfrastructure.HEUREKA_ORDERINFO, IDLanguage);
            WidgetEnabled = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagLangValue(HeurekaInfrastructure.HEUREKA_WIDGETENABLED, IDLanguage);
            WidgetCode = (String)infrastructure.DefaultHeurekaSetting.GetTagLangValue(HeurekaInfrastructure.HEUREKA_WIDGETCODE, IDLanguage);
        }
        /// <summary>
        /// Writes the ID as a user text and five tag values for lang; the confirm text is not
        /// written here, because its setter already writes it directly.
        /// </summary>
        public virtual void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_ID).SetTextValue(HeurekaID, lang);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue(HeurekaInfrastructure.HEUREKA_WIDGETCODE, lang.IDLanguage, WidgetCode);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue(HeurekaInfrastructure.HEUREKA_CERTIFICATENABLED, lang.IDLanguage, Enabled);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue(HeurekaInfrastructure.HEUREKA_ASKCUSTOMER, lang.IDLanguage, AskCustomer);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue(HeurekaInfrastructure.HEUREKA_ORDERINFO, lang.IDLanguage, OrderInfoEnabled);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue(HeurekaInfrastructure.HEUREKA_WIDGETENABLED, lang.IDLanguage, WidgetEnabled);
        }

    }


    /// <summary>
    /// The language-neutral certificate: plain tag values, and the confirm text handled as a whole
    /// UserText across all languages instead of one language.
    /// </summary>
    public class DefaultHeurekaCertificat : HeurekaCertificat
    {
        /// <summary>
        /// Fixes the language id at 0; Load does not change it.
        /// </summary>
        public DefaultHeurekaCertificat()
        {
            canUpdateConfirmText = false;
            IDLanguage = 0;
        }
        /// <summary>
        /// This class has AllConfirmText for all languages no only for one language which the standart certificat has
        /// </summary>
        public UserText AllConfirmText { get; set; }

        /// <summary>
        /// Single-language access is blocked; callers must use AllConfirmText with a language id.
        /// </summary>
        public override String ConfirmText
        {
            get { throw new NotImplementedException("Use AllConfirmText for selected language instead"); }
            set { throw new NotImplementedException("Use AllConfirmText for selected language instead"); }
        }
        public override bool IsDefaultConfirmText
        {
            get
            {
                throw new NotImplementedException("Use AllConfirmText for selected language instead");
            }
            set
            {
                throw new NotImplementedException("Use AllConfirmText for selected language instead");
            }
        }
        public override void AssignFromCertificat(HeurekaCertificat defaultCertificate, Language forLanguage)
        {
            // The base copy also takes over the Infrastructure of defaultCertificate.
            base.AssignFromCertificat(defaultCertificate, forLanguage);
            if (defaultCertificate is DefaultHeurekaCertificat)
                (defaultCertificate as DefaultHeurekaCertificat).AllConfirmText.CopyTo(AllConfirmText);
            if (forLanguage != null && defaultCertificate is DefaultHeurekaCertificat)
                ConfirmText = (defaultCertificate as DefaultHeurekaCertificat).AllConfirmText.GetTextValue(forLanguage.IDLanguage);

        }
        
        public override void CopyTo(HeurekaCertificat target, Language forLanguage)
        {
            // The base copy runs first because it sets target.Infrastructure and
            // target.IDLanguage, which the ConfirmText setter below needs.
            base.CopyTo(target, forLanguage);
            if(target is DefaultHeurekaCertificat)
                (target as DefaultHeurekaCertificat).AllConfirmText.CopyTo(AllConfirmText);
            // For a per-language target, the confirm text for forLanguage is taken from
            // AllConfirmText and written into the text group through target.
            if (forLanguage != null && !(target is DefaultHeurekaCertificat))
                target.ConfirmText = AllConfirmText.GetTextValue(forLanguage.IDLanguage);

        }
        /// <summary>
        /// The IDLanguage argument is ignored; all values come from the language-neutral tag
        /// values.
        /// </summary>
        public override void Load(HeurekaInfrastructure infrastructure, int IDLanguage)
        {
            Infrastructure = infrastructure;

            HeurekaID = (String)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_ID);
            Enabled = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_CERTIFICATENABLED);
            OrderInfoEnabled = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_ORDERINFO);
            AskCustomer = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_ASKCUSTOMER);
            WidgetCode = (String)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_WIDGETCODE);
            WidgetEnabled = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_WIDGETENABLED);
            // Keeps the UserText object that the text group returns for the confirm text, covering
            // every language.
            AllConfirmText = infrastructure.HeurekaTexts.GetUserText(HeurekaInfrastructure.HEUREKA_TEXTPREFIX + HeurekaInfrastructure.HEUREKA_CONFIRMTEXT);
        }

        /// <summary>
        /// lang is ignored, and AllConfirmText is not written here.
        /// </summary>
        public override void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_ID, HeurekaID);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_CERTIFICATENABLED, Enabled);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_ORDERINFO, OrderInfoEnabled);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_ASKCUSTOMER, AskCustomer);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_WIDGETCODE, WidgetCode);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_WIDGETENABLED, WidgetEnabled);
        }
    }
    /// <summary>
    /// Conversion key and flag of one language; the base class uses per-language tag values.
    /// </summary>
    public class HeurekaConversion
    {
        public Boolean Enabled { get; set; }
        public String Key { get; set; }


        /// <summary>
        /// resets the language specific values of the conversion
        /// </summary>
        public static void ResetLangVersion(Language lang, HeurekaInfrastructure infrastructure)
        {
            // lang must not be null; its key and flag values are reset.
            infrastructure.DefaultHeurekaSetting.ResetLangValue(HeurekaInfrastructure.HEUREKA_CONVERSIONKEY, lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue(HeurekaInfrastructure.HEUREKA_CONVERSIONENABLED, lang.IDLanguage);
        }
        /// <summary>
        /// The cast requires the stored flag to be a Boolean.
        /// </summary>
        public virtual void Load(HeurekaInfrastructure infrastructure, int IDLanguage)
        {
            Key = (String)infrastructure.DefaultHeurekaSetting.GetTagLangValue(HeurekaInfrastructure.HEUREKA_CONVERSIONKEY,IDLanguage);
            Enabled = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagLangValue(HeurekaInfrastructure.HEUREKA_CONVERSIONENABLED, IDLanguage);
        }
        /// <summary>
        /// lang must not be null, because its IDLanguage selects the value slot.
        /// </summary>
        public virtual void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.DefaultHeurekaSetting.SetTagLangValue(HeurekaInfrastructure.HEUREKA_CONVERSIONKEY, lang.IDLanguage, Key);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue(HeurekaInfrastructure.HEUREKA_CONVERSIONENABLED, lang.IDLanguage, Enabled);
        }
        /// <summary>
        /// assignfrom another HeurekaConversion definition(it allows to copy from default conversion to another language)
        /// </summary>
        /// <param name="defConversion"></param>
        public void AssignFromConversion(HeurekaConversion defConversion)
        {
            // Copies only the two values; no store is touched until UpdateInfrastructure.
            this.Key = defConversion.Key;
            this.Enabled = defConversion.Enabled;
        }
    }

    /// <summary>
    /// Default conversion: the same two values, kept as plain tag values regardless of language.
    /// </summary>
    public class DefaultHeurekaConversion : HeurekaConversion
    {
        public override void Load(HeurekaInfrastructure infrastructure, int IDLanguage)
        {
            Key = (String)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_CONVERSIONKEY);
            Enabled = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_CONVERSIONENABLED);
        }
        public override void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_CONVERSIONKEY, Key);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_CONVERSIONENABLED, Enabled);
        }
    }
    /// <summary>
    /// Default cart: key, enabled flag and default payment as plain tag values, plus three binding
    /// lists stored as serialized strings.
    /// </summary>
    public class DefaultHeurekaCart : HeurekaCartSettings
    {
        /// <summary>
        /// The IDLanguage argument is ignored. Each binding list is deserialized from its tag
        /// string and replaced by an empty list when the result is null, so no list is null after
        /// Load.
        /// </summary>
        public override void Load(HeurekaInfrastructure infrastructure, int IDLanguage)
        {
            Key = (String)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_CARTKEY);
            CartEnabled = (Boolean)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_CARTENABLED);
            DefaultPayment = (String)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_DEFAULTPAYMENT);

            String bindings = (String)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_CART_DELIVERYBINDING);
            // The as-cast also yields null when the deserialized object is of another type, which
            // falls back to an empty list as well.
            DeliveryBindings = DeSerializeObject(bindings, typeof(List<DeliveryBinding>)) as List<DeliveryBinding>;
            if (DeliveryBindings == null)
                DeliveryBindings = new List<DeliveryBinding>();

            bindings = (String)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_CART_PAYMENTBINDING);
            PaymentBindings = DeSerializeObject(bindings, typeof(List<PaymentBinding>)) as List<PaymentBinding>;
            if (PaymentBindings == null)
                PaymentBindings = new List<PaymentBinding>();

            bindings = (String)infrastructure.DefaultHeurekaSetting.GetTagValue(HeurekaInfrastructure.HEUREKA_CART_ORDERSTATEBINDING);
            OrderstateBindings = DeSerializeObject(bindings, typeof(List<OrderStateBinding>)) as List<OrderStateBinding>;
            if (OrderstateBindings == null)
                OrderstateBindings = new List<OrderStateBinding>();
        }
        /// <summary>
        /// lang is ignored. The three plain values are written first, then each binding list is
        /// serialized and written back to the tag it was loaded from.
        /// </summary>
        public override void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_CARTKEY, Key);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_DEFAULTPAYMENT, DefaultPayment);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_CARTENABLED, CartEnabled);

            // One variable holds the serialized delivery, payment and order-state lists in turn.
            String serializedDeliveryBinding = SerializeObject(DeliveryBindings);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_CART_DELIVERYBINDING, serializedDeliveryBinding);
            
            serializedDeliveryBinding = SerializeObject(PaymentBindings);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_CART_PAYMENTBINDING, serializedDeliveryBinding);

            serializedDeliveryBinding = SerializeObject(OrderstateBindings);
            infrastructure.DefaultHeurekaSetting.SetTagValue(HeurekaInfrastructure.HEUREKA_CART_ORDERSTATEBINDING, serializedDeliveryBinding);
            
        }
    }
}
