/*
 * Supplies fixed lists of code values for a configuration designer: payment type names, VAT rate
 * level names, two-letter country codes and three-letter currency codes. No data source is
 * queried, and each call builds and returns a new list, so callers may modify it. Every row is
 * built with the same string for both of its constructor arguments. Prices cannot be listed
 * through this class.
 */
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations.Designer;

namespace Quaretix.InShop.PohodaConnectors.Utils {
    public class PohodaAccess : ExternalDataSourceAccess {
        public PohodaAccess() {
        }

        /// <summary>
        /// Throws unconditionally, so callers must not request prices from this source.
        /// </summary>
        public override List<DatabaseRow> GetPrices() {
            throw new System.NotSupportedException();
        }

        public override List<DatabaseRow> GetPaymentTypes() {
            // Payment names are Czech text passed as given; "Dobírka" and "Dobírkou" are separate
            // entries, and both are offered.
            List<DatabaseRow> paymentTypes = new List<DatabaseRow>();
            paymentTypes.Add(new DatabaseRow("Příkazem", "Příkazem"));
            paymentTypes.Add(new DatabaseRow("Hotově", "Hotově"));
            paymentTypes.Add(new DatabaseRow("Složenkou", "Složenkou"));
            paymentTypes.Add(new DatabaseRow("Dobírka", "Dobírka"));
            paymentTypes.Add(new DatabaseRow("Dobírkou", "Dobírkou"));
            paymentTypes.Add(new DatabaseRow("Platební kartou", "Platební kartou"));
            paymentTypes.Add(new DatabaseRow("Zálohová faktura", "Zálohová faktura"));
            paymentTypes.Add(new DatabaseRow("Inkasem", "Inkasem"));
            paymentTypes.Add(new DatabaseRow("Šekem", "Šekem"));
            paymentTypes.Add(new DatabaseRow("Zápočtem", "Zápočtem"));
            return paymentTypes;
        }

        /// <summary>
        /// Rates are level names, not percentages, so callers receive "low", "high", "none" or
        /// "third" rather than a number.
        /// </summary>
        public override List<DatabaseRow> GetVatRates() {
            List<DatabaseRow> vatRates = new List<DatabaseRow>();
            vatRates.Add(new DatabaseRow("low", "low"));
            vatRates.Add(new DatabaseRow("high", "high"));
            vatRates.Add(new DatabaseRow("none", "none"));
            vatRates.Add(new DatabaseRow("third", "third"));

            return vatRates;
        }

        /// <summary>
        /// Codes are returned in the order listed here, which is not alphabetical.
        /// </summary>
        public override List<DatabaseRow> GetCountries() {
            List<DatabaseRow> countries = new List<DatabaseRow>();
            countries.Add(new DatabaseRow("CZ", "CZ"));
            countries.Add(new DatabaseRow("SK", "SK"));
            countries.Add(new DatabaseRow("AT", "AT"));
            countries.Add(new DatabaseRow("DE", "DE"));
            countries.Add(new DatabaseRow("FR", "FR"));
            countries.Add(new DatabaseRow("BE", "BE"));
            countries.Add(new DatabaseRow("BG", "BG"));
            countries.Add(new DatabaseRow("DK", "DK"));
            countries.Add(new DatabaseRow("FI", "FI"));
            countries.Add(new DatabaseRow("LU", "LU"));
            countries.Add(new DatabaseRow("LT", "LT"));
            countries.Add(new DatabaseRow("LV", "LV"));
            countries.Add(new DatabaseRow("EE", "EE"));
            countries.Add(new DatabaseRow("DK", "DK"));
            countries.Add(new DatabaseRow("PL", "PL"));
            countries.Add(new DatabaseRow("UK", "UK"));
            countries.Add(new DatabaseRow("HU", "HU"));
            countries.Add(new DatabaseRow("GB", "GB"));
            countries.Add(new DatabaseRow("CN", "CN"));
            countries.Add(new DatabaseRow("NL", "NL"));
            countries.Add(new DatabaseRow("NO", "NO"));
            countries.Add(new DatabaseRow("PT", "PT"));
            countries.Add(new DatabaseRow("RO", "RO"));
            countries.Add(new DatabaseRow("RU", "RU"));
            countries.Add(new DatabaseRow("GR", "GR"));
            countries.Add(new DatabaseRow("SI", "SI"));
            countries.Add(new DatabaseRow("ES", "ES"));
            countries.Add(new DatabaseRow("SE", "SE"));
            countries.Add(new DatabaseRow("CH", "CH"));
            countries.Add(new DatabaseRow("UA", "UA"));
            countries.Add(new DatabaseRow("IT", "IT"));
            countries.Add(new DatabaseRow("US", "US"));
            countries.Add(new DatabaseRow("HK", "HK"));
            countries.Add(new DatabaseRow("CY", "CY"));
            countries.Add(new DatabaseRow("BB", "BB"));

            return countries;
        }

        /// <summary>
        /// ISO 4217 currency codes, with CZK first.
        /// </summary>
        public override List<DatabaseRow> GetCurrencies() {
            List<DatabaseRow> currencies = new List<DatabaseRow>();
            currencies.Add(new DatabaseRow("CZK", "CZK"));
            currencies.Add(new DatabaseRow("EUR", "EUR"));
            currencies.Add(new DatabaseRow("USD", "USD"));
            currencies.Add(new DatabaseRow("HUF", "HUF"));
            currencies.Add(new DatabaseRow("PLN", "PLN"));
            currencies.Add(new DatabaseRow("GBP", "GBP"));
            currencies.Add(new DatabaseRow("CHF", "CHF"));
            currencies.Add(new DatabaseRow("JPY", "JPY"));
            currencies.Add(new DatabaseRow("DKK", "DKK"));
            currencies.Add(new DatabaseRow("NOK", "NOK"));
            currencies.Add(new DatabaseRow("SEK", "SEK"));
            currencies.Add(new DatabaseRow("CAD", "CAD"));
            currencies.Add(new DatabaseRow("AUD", "AUD"));
            currencies.Add(new DatabaseRow("HRK", "HRK"));
            currencies.Add(new DatabaseRow("RUB", "RUB"));
            currencies.Add(new DatabaseRow("UAH", "UAH"));

            return currencies;
        }
    }
}
