/*
 * Gives access to the Money application for one agenda, year and shop identifier, which are
 * checked once in the constructor. Price levels are the only data it returns. It reads them
 * through the agenda currently selected in MoneySetuper, using the stored identifier. The country,
 * currency, payment type and VAT rate lookups throw instead of returning data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;


namespace Quaretix.InShop.MoneyConnectors.Utils {
    /// <summary>
    /// Třída pro komunikaci s programem Money
    /// </summary>
    public class MoneyAccess : Quaretix.InShop.DataConnectors.Configurations.Designer.ExternalDataSourceAccess {

        public MoneyAccess( string appPath, string agenda, string year, int iMoneyID) {

            // A null or empty string raises ArgumentNullException, even when it is only empty.
            // These checks run before the file check, so File.Exists only ever sees a non-empty
            // path.
            if ( string.IsNullOrEmpty( appPath)) throw new ArgumentNullException( "appPath");
            if ( string.IsNullOrEmpty( agenda)) throw new ArgumentNullException( "agenda");
            if ( string.IsNullOrEmpty( year)) throw new ArgumentNullException( "year");
            if ( !File.Exists( appPath)) throw new FileNotFoundException( string.Format( "Aplikace Money nebyla na zadané cestě {0} nalezena.", appPath));

            this.appPath = appPath;
            this.agenda = agenda;
            this.year = year;
            // The identifier is not checked, so any int, including zero or a negative, is stored
            // and later passed to GetBasicPriceLists.
            _iMiShop = iMoneyID;

        }

        #region Properties

        private string appPath;
        private string agenda;
        private string year;
        private int _iMiShop;

        #endregion

        /// <summary>
        /// Ziskani vsech zakladnich cenovych hladin
        /// </summary>
        /// <returns>Seznam cenovych hladin</returns>
        public override System.Collections.Generic.List<Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow> GetPrices() {
            var prices = new List<Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow>();
            // The list comes from whatever agenda MoneySetuper.SelectedAgenda holds when the call
            // is made, not from the agenda string held here. The empty list created above is
            // discarded in its favour.
            prices = MoneySetuper.SelectedAgenda.GetBasicPriceLists( _iMiShop);
            return prices;
        }

        /// <summary>
        /// Callers asking for countries, currencies or payment types get NotImplementedException.
        /// </summary>
        public override System.Collections.Generic.List<Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow> GetCountries() {
            throw new NotImplementedException( "The method or operation is not implemented.");
        }

        public override System.Collections.Generic.List<Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow> GetCurrencies() {
            throw new NotImplementedException( "The method or operation is not implemented.");
        }

        public override System.Collections.Generic.List<Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow> GetPaymentTypes() {
            throw new NotImplementedException( "The method or operation is not implemented.");
        }

        public override System.Collections.Generic.List<Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow> GetVatRates() {
            // This throws a plain Exception rather than NotImplementedException, so a handler
            // catching only NotImplementedException does not catch it.
            throw new Exception("Function 'GetVatRates' not implemented");
        }
    }
}
