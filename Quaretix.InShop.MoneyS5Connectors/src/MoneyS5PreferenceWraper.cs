/*
 * Gives typed access to the connector's custom preferences. Each property reads a named preference
 * through the base GetAsBoolean, GetAsInteger or GetAsDouble with a fixed default when it is
 * absent. Setters write the value back through SavePreference under the same name. An instance can
 * wrap a raw preference list or an existing wrapper, and getSqlDataProvider uses the second form
 * on the configuration's PreferenceWraper.
 */
using System.Collections.Generic;

using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.MoneyS5Connectors
{
    /// <summary>
    /// Metoda pro práci s custom nastavením konektoru
    /// </summary>
    public class MoneyS5PreferenceWraper : PreferenceWraper
    {
        public MoneyS5PreferenceWraper(List<Preference> preferenceCollection)
            : base(preferenceCollection) { }

        public MoneyS5PreferenceWraper(PreferenceWraper wrapper)
            : base(wrapper) { }

        #region Import

        /// <summary>
        /// Přeskakovat kontrolu namapování ceníků u exportu vazeb a ostatními věcmi (nedoperovaný klon)
        /// </summary>
        public bool IgnoreCheckPricelistMapping
        {
            // The preference name string must match the getter's and setter's keys exactly, or
            // values saved here are never read back.
            get { return base.GetAsBoolean("IgnoreCheckPricelistMapping", false); }
            set { base.SavePreference("IgnoreCheckPricelistMapping", value); }
        }

        /// <summary>
        /// Importovat obrazky kategorii
        /// </summary>
        public bool ImportCategoryImg
        {
            get { return base.GetAsBoolean("ImportCategoryImg", false); }
            set { base.SavePreference("ImportCategoryImg", value); }
        }

        /// <summary>
        /// Importovat obrazky produktu
        /// </summary>
        public bool ImportProductImg
        {
            get { return base.GetAsBoolean("ImportProductImg", false); }
            set { base.SavePreference("ImportProductImg", value); }
        }


        public bool ImportProductImgDB
        {
            get { return base.GetAsBoolean("ImportProductImgDB", false); }
            set { base.SavePreference("ImportProductImgDB", value); }
        }

        public bool ImportProductAttachmentDB
        {
            get { return base.GetAsBoolean("ImportProductAttachmentDB", false); }
            set { base.SavePreference("ImportProductAttachmentDB", value); }
        }

        public bool PrioritizeImageFromDB
        {
            // Unlike the other flags here, this one defaults to true when the preference is
            // absent.
            get { return base.GetAsBoolean("PrioritizeImageFromDB", true); }
            set { base.SavePreference("PrioritizeImageFromDB", value); }
        }

        public int SizeByteDBArrayToTempFile
        {
            // getSqlDataProvider hands this value to
            // MoneyS5SQLDataProvider.SizeByteDBArrayToTempFile; unset, it is int.MaxValue, the
            // largest int.
            get { return base.GetAsInteger("SizeByteDBArrayToTempFile", int.MaxValue); }
            set { base.SavePreference("SizeByteDBArrayToTempFile", value); }
        }

        public int ProductTypeForMoneySet
        {
            // This and ProductTypeForMoneyProduct both default to 1 when absent.
            get { return base.GetAsInteger("ProductTypeForMoneySet", 1); }
            set { base.SavePreference("ProductTypeForMoneySet", value); }
        }

        public int ProductTypeForMoneyProduct
        {
            get { return base.GetAsInteger("ProductTypeForMoneyProduct", 1); }
            set { base.SavePreference("ProductTypeForMoneyProduct", value); }
        }

        public double DefaultDeliveryTime
        {
            // Read as a double and 0 when absent.
            get { return base.GetAsDouble("DefaultDeliveryTime", 0); }
            set { base.SavePreference("DefaultDeliveryTime", value); }
        }

        #endregion
    }
}
