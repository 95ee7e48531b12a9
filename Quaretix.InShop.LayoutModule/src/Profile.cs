using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Profil obchodu (tabulka LAY_Profile): jedna podoba obchodu s vlastnimi jazyky; vychozi profil
    /// (IsDefault) je aktivni v Designeru.
    /// </summary>
    public class Profile : ISObjectBase
    {
        private ProfileAttributes _Attributes = new ProfileAttributes();
        private ProfileLanguageCollection _ProfileLanguages = null;
        private SkinUsageConditionCollection _AllSkinUsageConditions = null;
        private Level _DefaultLevel = null;
        private PriceList _DefaultPriceList = null;
        private PaymentMethod _DefaultPayment = null;
        private DeliveryMethod _DefaultDelivery = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProfileAttributes(); }

        public int IDProfile
        {
            get { CheckAttributes("IDProfile"); return _Attributes.IDProfile; }
            set { _Attributes.IDProfile = SetAttrribute(ref _Attributes.IDProfile, value); }
        }

        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
        }

        public bool IsDefault
        {
            get { CheckAttributes("IsDefault"); return _Attributes.IsDefault; }
            set { _Attributes.IsDefault = SetAttrribute(ref _Attributes.IsDefault, value); }
        }

        public int IDISObject
        {
            get { CheckAttributes("IDISObject"); return _Attributes.IDISObject; }
        }

        /// <summary>
        /// Uroven katalogu, kterou obchod v profilu zobrazi na zacatku; null = zadna.
        /// </summary>
        public Level DefaultLevel
        {
            get { return _DefaultLevel = (Level)GetPropertyValue("DefaultLevel", _DefaultLevel, _Attributes.IDDefaultLevel); }
            set { _DefaultLevel = (Level)SetProperty(_DefaultLevel, value, ref _Attributes.IDDefaultLevel, value != null ? value.PrimaryKey : int.MinValue); }
        }

        /// <summary>
        /// Cenik profilu; null = cenik obchodu.
        /// </summary>
        public PriceList DefaultPriceList
        {
            get { return _DefaultPriceList = (PriceList)GetPropertyValue("DefaultPriceList", _DefaultPriceList, _Attributes.IDDefaultPriceList); }
            set { _DefaultPriceList = (PriceList)SetProperty(_DefaultPriceList, value, ref _Attributes.IDDefaultPriceList, value != null ? value.PrimaryKey : int.MinValue); }
        }

        /// <summary>
        /// Predvybrany zpusob platby v profilu; null = zadny.
        /// </summary>
        public PaymentMethod DefaultPayment
        {
            get { return _DefaultPayment = (PaymentMethod)GetPropertyValue("DefaultPayment", _DefaultPayment, _Attributes.IDDefaultPayment); }
            set { _DefaultPayment = (PaymentMethod)SetProperty(_DefaultPayment, value, ref _Attributes.IDDefaultPayment, value != null ? value.PrimaryKey : int.MinValue); }
        }

        /// <summary>
        /// Predvybrany zpusob dopravy v profilu; null = zadny.
        /// </summary>
        public DeliveryMethod DefaultDelivery
        {
            get { return _DefaultDelivery = (DeliveryMethod)GetPropertyValue("DefaultDelivery", _DefaultDelivery, _Attributes.IDDefaultDelivery); }
            set { _DefaultDelivery = (DeliveryMethod)SetProperty(_DefaultDelivery, value, ref _Attributes.IDDefaultDelivery, value != null ? value.PrimaryKey : int.MinValue); }
        }

        /// <summary>
        /// Vychozi jazyk profilu (jazyk profilu s IsDefault, jinak prvni); bez jazyku null.
        /// </summary>
        public Language DefaultLanguage
        {
            get
            {
                for (int i = 0; i < ProfileLanguages.Count; i++)
                    if (ProfileLanguages[i].IsDefault)
                        return ProfileLanguages[i].Language;
                return ProfileLanguages.Count > 0 ? ProfileLanguages[0].Language : null;
            }
        }

        /// <summary>
        /// Je jazyk mezi jazyky profilu?
        /// </summary>
        public bool IsLanguageEnabled(Language language)
        {
            for (int i = 0; i < ProfileLanguages.Count; i++)
                if (language != null && ProfileLanguages[i].IDLanguage == language.IDLanguage)
                    return true;
            return false;
        }

        /// <summary>
        /// Muze navstevnik profilu platit menou? Mena je povolena, je-li menou nektereho jazyka profilu
        /// nebo mezi menami povolenymi k nekteremu jazyku profilu.
        /// </summary>
        public bool IsCurrencyEnabled(Currency currency)
        {
            if (currency == null)
                return false;
            for (int i = 0; i < ProfileLanguages.Count; i++)
            {
                Language language = ProfileLanguages[i].Language;
                if (language == null)
                    continue;
                if (language.IDCurrency == currency.IDCurrency || language.EnabledCurrencies.FindByCurrency(currency) >= 0)
                    return true;
            }
            return false;
        }

        private ProfileFilterCollection _Filters = null;

        /// <summary>
        /// Stale filtry vypisu profilu (kolekce ProfileFilters).
        /// </summary>
        public ProfileFilterCollection Filters
        {
            get
            {
                if (_Filters == null)
                    _Filters = new ProfileFilterCollection(_BusinessCore, "ProfileFilters", this);
                return _Filters;
            }
        }

        /// <summary>
        /// Libovolny objekt, ktery si k profilu pripojuje Designer (neuklada se).
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Jazyky profilu (kolekce ProfileLanguages vlastnena profilem).
        /// </summary>
        public ProfileLanguageCollection ProfileLanguages
        {
            get
            {
                if (_ProfileLanguages == null)
                    _ProfileLanguages = new ProfileLanguageCollection(_BusinessCore, "ProfileLanguages", this);
                return _ProfileLanguages;
            }
        }

        /// <summary>
        /// Podminky pouziti vzhledu v profilu (kolekce SkinUsageConditionsForProfile).
        /// </summary>
        public SkinUsageConditionCollection AllSkinUsageConditions
        {
            get
            {
                if (_AllSkinUsageConditions == null)
                    _AllSkinUsageConditions = new SkinUsageConditionCollection(_BusinessCore, "SkinUsageConditionsForProfile", this);
                return _AllSkinUsageConditions;
            }
        }

        /// <summary>
        /// Prida podminku pouziti vzhledu do profilu a ulozi ji.
        /// </summary>
        public void AddNewSkinUsageCondition(SkinUsageCondition condition)
        {
            condition.Profile = this;
            condition.Save();
            AllSkinUsageConditions.Refresh();
        }

        /// <summary>
        /// Ulozi zmenenou podminku pouziti vzhledu.
        /// </summary>
        public void EditSkinUsageCondition(SkinUsageCondition condition)
        {
            condition.Save();
            AllSkinUsageConditions.Refresh();
        }

        /// <summary>
        /// Smaze podminku pouziti vzhledu.
        /// </summary>
        public void DeleteSkinUsageCondition(SkinUsageCondition condition)
        {
            condition.SignedAsDeleted();
            condition.Save();
            AllSkinUsageConditions.Refresh();
        }

        public Profile(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public Profile(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public Profile(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
