/*
 * Maps text names to the exchange entity kinds used by the XML connector, and returns Unknown when
 * the text matches no member.
 */
using System;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.UniversalXMLConnectors
{
    /// <summary>
    /// Import kinds run from 1 to 4, and export kinds start at 12, so ExportOrder is 13 and
    /// ExportInvoices is 14.
    /// </summary>
    public enum eImportExportObjectNames { Unknown = 0, ImportProduct = 1, ImportCustomer = 2, ImportOrder = 3, ImportInvoices = 4, ExportCustomer = 0xC, ExportOrder, ExportInvoices }

    public class UniversalXMLImportExportObject
    {
        #region Publics Methods

        public static eImportExportObjectNames StringToImportExportObjectNames(string s)
        {
            eImportExportObjectNames tmt = eImportExportObjectNames.Unknown;
            // Matching ignores case, so "importorder" gives ImportOrder, and numeric text such as
            // "13" also parses.
            if (Enum.TryParse<eImportExportObjectNames>(s, true, out tmt))
                return tmt;
            else
                return eImportExportObjectNames.Unknown;
        }
        #endregion Publics Methods
    }
}
