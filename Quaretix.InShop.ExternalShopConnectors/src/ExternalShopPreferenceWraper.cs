/*
 * Exposes the connector's named preferences as typed properties; each getter reads a stored
 * preference under a fixed key and each setter saves one.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.ExternalShopConnectors
{
    public class ExternalShopPreferenceWraper : PreferenceWraper
    {

        #region Constructors

        public ExternalShopPreferenceWraper(List<Preference> preferenceCollection)
            : base(preferenceCollection)
        {

        }

        #endregion

        #region Properties

        public Boolean UseTreeAsDepartment
        {
            // Unset or unreadable values fall back to false here and in the other boolean getters.
            get { return GetAsBoolean("UseTreeAsDepartment", false); }
            set { SavePreference("UseTreeAsDepartment", value); }
        }

        public LevelOrdering LevelsOrdering
        {
            // No default is passed, so what an unset value gives depends on GetAsEnum; the XSL
            // extension sorts levels by this value.
            get { return GetAsEnum<LevelOrdering>("LevelsOrdering"); }
            set { SavePreference("LevelsOrdering", value); }
        }

        public String DefaultExternalPriceList
        {
            // Read by the XSL extension as the price list to use when the source gives none.
            get { return GetSavePreference("DefaultExternalPriceList").Value; }
            set { SavePreference("DefaultExternalPriceList", value); }
        }

        public Boolean UseRealStateStockStage
        {
            get { return GetAsBoolean("UseRealStateStockStage", false); }
            set { SavePreference("UseRealStateStockStage", value); }
        }
        public Boolean UseDiscountAsAction
        {
            get { return GetAsBoolean("UseDiscountAsAction", false); }
            set { SavePreference("UseDiscountAsAction", value); }
        }
        public Int32 DefaultAmountInStore
        {
            // Falls back to 0 when the preference is not set.
            get { return GetAsInteger("DefaultAmountInStore", 0); }
            set { SavePreference("DefaultAmountInStore", value); }
        }

        #endregion Properties
    }
}
