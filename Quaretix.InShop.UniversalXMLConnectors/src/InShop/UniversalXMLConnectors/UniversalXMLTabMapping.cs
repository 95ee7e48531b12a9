/*
 * Converts text to a codebook mapping type, giving Unknown for anything that does not match a
 * member.
 */
using System;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.UniversalXMLConnectors
{
    /// <summary>
    /// Members are numbered from 0, so PriceList is 1 and OrderState is 8. StringToTabMappingType
    /// matches them ignoring case.
    /// </summary>
    public enum eTabMappingType { Unknown = 0, PriceList, Languages, Currency, Country, VatRateTypes, Payment, DeliveryMethods, OrderState };

    public class UniversalXMLTabMapping
    {
        #region Publics Methods

        public static eTabMappingType StringToTabMappingType(string s)
        {
            eTabMappingType tmt = eTabMappingType.Unknown;
            if (Enum.TryParse<eTabMappingType>(s, true, out tmt))
                return tmt;
            else
                return eTabMappingType.Unknown;
        }

        #endregion Publics Methods
    }
}
