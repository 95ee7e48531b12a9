/*
 * Reads codebook rows, such as price lists, languages, currencies, countries, VAT rates, payment
 * types and delivery methods, from XML files in a folder set through ExternalMappingFilesPath.
 * Each getter joins that folder with its file name field and passes both to
 * GetExternalMappingValues, which deserializes the file into a list of DatabaseRow. The folder
 * must be set before any getter is called, or every getter returns null. A file that exists but
 * cannot be read also returns null, so a null result alone does not tell an unset folder from an
 * unreadable file.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.IO;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors.Configurations.Designer;

namespace Quaretix.InShop.UniversalXMLConnectors.Utils
{
    public class UniversalXMLAccess : ExternalDataSourceAccess
    {
        private string _externalMappingFilesPath = string.Empty;
                
        /// <summary>
        /// File names are per-instance fields and can be replaced before a getter runs. Because
        /// they go through Path.Combine, a rooted name replaces the folder entirely.
        /// </summary>
        public string FileNameCodebookPriceList = "CodebookPriceList.xml";
        public string FileNameCodebookLanguages = "CodebookLanguages.xml";
        public string FileNameCodebookCurrency = "CodebookCurrency.xml";
        public string FileNameCodebookCountry = "CodebookCountry.xml";
        public string FileNameCodebookVatRateTypes = "CodebookVatRateTypes.xml";
        public string FileNameCodebookPayment = "CodebookPayment.xml";
        public string FileNameCodebookDeliveryMethods = "CodebookDeliveryMethods.xml";
        public string FileNameCodebookOrderState = "CodebookOrderState.xml";

        public UniversalXMLAccess()
            : base()
        {
        }

        public string ExternalMappingFilesPath
        {
            get { return _externalMappingFilesPath; }
            set { _externalMappingFilesPath = value; }
        }

        /// <summary>
        /// Price lists, payment types, VAT rates, countries and currencies override base members.
        /// GetLanguages and GetDeliveryMethods are declared here, so they are reached only through
        /// this type.
        /// </summary>
        public override List<DatabaseRow> GetPrices()
        {
            return GetExternalMappingValues(_externalMappingFilesPath, FileNameCodebookPriceList);
        }

        public List<DatabaseRow> GetLanguages()
        {
            return GetExternalMappingValues(_externalMappingFilesPath, FileNameCodebookLanguages);
        }

        public override List<DatabaseRow> GetPaymentTypes()
        {
            return GetExternalMappingValues(_externalMappingFilesPath, FileNameCodebookPayment);
        }

        public List<DatabaseRow> GetDeliveryMethods()
        {
            return GetExternalMappingValues(_externalMappingFilesPath, FileNameCodebookDeliveryMethods);
        }

        public override List<DatabaseRow> GetVatRates()
        {
            return GetExternalMappingValues(_externalMappingFilesPath, FileNameCodebookVatRateTypes);
        }

        public override List<DatabaseRow> GetCountries()
        {
            return GetExternalMappingValues(_externalMappingFilesPath, FileNameCodebookCountry);
        }

        public override List<DatabaseRow> GetCurrencies()
        {
            return GetExternalMappingValues(_externalMappingFilesPath, FileNameCodebookCurrency);
        }

        /// <summary>
        /// Returns null when no mapping path is set, an empty list when the file is missing, and
        /// whatever Deserialize returns otherwise.
        /// </summary>
        private List<DatabaseRow> GetExternalMappingValues(string MappingPath, string FileName)
        {
            if (!string.IsNullOrEmpty(MappingPath))
            {
                // Path.Combine adds a directory separator when the folder does not end with one,
                // so a folder "maps" and "CodebookCountry.xml" give "maps", a separator, then the
                // file name.
                string lExternalMappingFilesPath = Path.Combine(MappingPath, FileName);
                if (File.Exists(lExternalMappingFilesPath))
                {
                    return Deserialize(lExternalMappingFilesPath);
                }
                return (new List<DatabaseRow>()); 
            }
            return null;
        }

        /// <summary>
        /// Returns null for a missing file or any read or deserialization error.
        /// </summary>
        public static List<DatabaseRow> Deserialize(string path)
        {
            // The existence check is repeated because this method is public and can be called
            // directly with any path.
            if (!File.Exists(path)) return null;

            try
            {
                
                // An empty root name is passed to the serializer cache in place of the default
                // root for List<DatabaseRow>.
                XmlRootAttribute xRoot = new XmlRootAttribute(string.Empty);

                XmlSerializer serializer = XmlSerializerCache.GetSerializer(typeof(List<DatabaseRow>), xRoot);
                // The stream is disposed even when Deserialize throws, before the catch turns the
                // error into null.
                using (FileStream fs = File.OpenRead(path))
                {
                    return (List<DatabaseRow>)serializer.Deserialize(fs);
                }
            }
            catch (Exception) 
            {
                // Every exception, including malformed XML, is swallowed without logging, so the
                // cause of a null result is lost.
                return null;
            }
        }        
    }
}
