/*
 * Backs the connector's setup with the base configuration logic and exposes its typed preferences.
 * The preference wrapper is loaded once in the constructor and shared through a property. The
 * connection counts as working when validation reports no problems.
 */
using System;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;

namespace Quaretix.InShop.ExternalShopConnectors
{
    public class ExternalShopSetuper : BaseSetuper
    {
        #region ExternalShopSetuper

        private ExternalShopPreferenceWraper _preferenceWraper;

        public ExternalShopSetuper(String configurationPath)
            : base(configurationPath)
        {
            // Loaded once, so later changes made through the property use the same object that
            // saving reads.
            _preferenceWraper = Configuration.GetPreferenceWraper<ExternalShopPreferenceWraper>();
        }

        public ExternalShopPreferenceWraper PreferenceWraper
        {
            get { return _preferenceWraper; }
        }

        /// <summary>
        /// A plain name/code pair with no logic of its own.
        /// </summary>
        public class NameAndCode
        {
            #region NameAndCode

            String _name;
            public String Name
            {
                get { return _name; }
                set { _name = value; }
            }

            String _code;
            public String Code
            {
                get { return _code; }
                set { _code = value; }
            }

            #endregion
        }

        // #### base members ####

        public override ValidResult Valid()
        {
            // Adds no checks of its own; all results come from the base configuration check.
            ValidResult retVal = base.Valid();
            return retVal;
        }

        public override Boolean IsConnected()
        {
            ValidResult valid = Valid();
            // Connected only when validation returns an empty result set.
            return valid.Count == 0;
        }

        protected override void PrepareToSave()
        {
        }

        #endregion
    }
}
