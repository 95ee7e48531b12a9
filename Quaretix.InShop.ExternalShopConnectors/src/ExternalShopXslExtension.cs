/*
 * Supplies the helper functions that the external shop's XSL templates call during import. Some
 * methods read the connector preferences loaded in the constructor: price list fallback, level
 * ordering, stock and discount switches. Others are pure string and number helpers that split
 * names, addresses, phone numbers and level paths, and compute VAT rates. CreateParameters and
 * OrderingLevels build small XML documents and hand back node iterators that a template can loop
 * over. Translation between external and InShop IDs throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using GotDotNet.XPath;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Misc.General;


namespace Quaretix.InShop.ExternalShopConnectors
{
    /// <summary>
    /// Module of XSL template Extensions 
    /// </summary>
    public class ExternalShopXslExtension : DataConnectorXslExtension
    {
        #region ExternalShopXslExtension

        /// <summary>
        /// Loaded once; every preference-based helper below reads from this instance.
        /// </summary>
        ExternalShopPreferenceWraper preferenceWraper;

        public ExternalShopXslExtension(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            preferenceWraper = Configuration.GetPreferenceWraper<ExternalShopPreferenceWraper>();
        }


        public override string TranslateExternalID(string externalID, string relationTable, string defaultInShopID)
        {
            throw new DataProviderException("TranslateExternalID is not supported!");
        }

        public override string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            throw new DataProviderException("TranslateInShopID is not supported!");
        }

        public override string CreateNewExternalID()
        {
            // A GUID without hyphens, so 32 hex characters; each call also writes a transform log
            // message.
            string newID = Guid.NewGuid().ToString().Replace("-", "");
            LogManager.TransformMessage(String.Format("Bylo vygenerováno nové ID '{0}'.", newID));
            return newID;
        }

        public override string TranslateExternalCurrencyType(string externalCode)
        {
            if (String.IsNullOrEmpty(externalCode))
            {
                // An empty source currency falls back to the home currency; if that is empty too,
                // the mapping fails with an exception instead of an empty result.
                externalCode = base.GetExternalHomeCurrency();

                if (String.IsNullOrEmpty(externalCode))
                    throw new UnmappingValueException("Není nastavena základní měna Externího zdroje.");
            }

            return base.TranslateExternalCurrencyType(externalCode);
        }

        public override bool CanTranslateExternalPricelistType(string externalCode)
        {
            if (String.IsNullOrEmpty(externalCode))
            {
                // Same fallback as TranslateExternalPricelistType: an empty code means the
                // preferred default price list, and no default means an exception.
                externalCode = preferenceWraper.DefaultExternalPriceList;

                if (String.IsNullOrEmpty(externalCode))
                    throw new UnmappingValueException("Není určen výchozí ceník externího zdroje.");
            }

            return base.CanTranslateExternalPricelistType(externalCode);
        }

        public override XPathNodeIterator TranslateExternalPricelistType(string externalCode)
        {
            if (String.IsNullOrEmpty(externalCode))
            {
                // Keeps the fallback the same as CanTranslateExternalPricelistType, so a code the
                // check accepts also translates.
                externalCode = preferenceWraper.DefaultExternalPriceList;

                if (String.IsNullOrEmpty(externalCode))
                    throw new UnmappingValueException("Není určen výchozí ceník externího zdroje.");
            }

            return base.TranslateExternalPricelistType(externalCode);
        }

        public string GetFirstName(string name)
        {
            if (String.IsNullOrEmpty(name)) return String.Empty;
            // Everything before the first space, e.g. "John Smith" gives "John"; a name without a
            // space has no first name and gives empty.
            if (name.IndexOf(' ') != -1) return name.Substring(0, name.IndexOf(' '));
            return String.Empty;
        }

        public string GetSurname(string name)
        {
            if (String.IsNullOrEmpty(name)) return String.Empty;
            // Everything after the first space, e.g. "Anna Maria Smith" gives "Maria Smith"; with
            // no space IndexOf gives -1, so the whole name is returned.
            return name.Substring(name.IndexOf(' ') + 1);
        }

        public override String GetStreetName(string address)
        {
            StringBuilder sb = new StringBuilder();
            int num;
            // Splits on spaces and commas and drops every token that parses as an integer; e.g.
            // "Main Street 12, Town" gives "Main Street Town", and "12a" stays in the name because
            // it is not an integer.
            foreach (String pom in address.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Int32.TryParse(pom, out num))
                {
                    continue;
                }
                else
                {
                    if (sb.Length > 0) sb.Append(" ");
                    sb.Append(pom);
                }
            }
            return sb.ToString();
        }

        public override String GetStreetNumber(string address)
        {
            StringBuilder sb = new StringBuilder();
            int num;
            // The mirror of GetStreetName: only integer tokens are kept, e.g. "Main Street 12/3"
            // gives empty because "12/3" does not parse, while "Street 12 3" gives "12 3".
            foreach (String pom in address.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Int32.TryParse(pom, out num))
                {
                    if (sb.Length > 0) sb.Append(" ");
                    sb.Append(pom);
                }
                else
                {
                    continue;
                }
            }
            return sb.ToString();
        }

        public string GetPhonePrefix(string phoneNumber)
        {
            // The prefix is the first four characters of a number that starts with "+", e.g.
            // "+420123456789" gives "+420".
            if (String.IsNullOrEmpty(phoneNumber) || phoneNumber.Length < 4) return String.Empty;
            if (phoneNumber.StartsWith("+")) return phoneNumber.Substring(0, 4);
            return String.Empty;
        }

        public string GetPhoneBody(string phoneNumber)
        {
            if (String.IsNullOrEmpty(phoneNumber)) return String.Empty;
            // Matches GetPhonePrefix: "+420123456789" gives "123456789"; a number that is exactly
            // four characters long, like "+420", is returned whole, so prefix and body then
            // overlap.
            if (phoneNumber.StartsWith("+") && phoneNumber.Length > 4) return phoneNumber.Substring(4);
            return phoneNumber;
        }

        /// <summary>
        /// Builds a values element with one value child per item in the comma-separated string,
        /// each carrying an id attribute, and returns an iterator over those children.
        /// </summary>
        public XPathNodeIterator CreateParameters(string parameterID, string valuesString)
        {
            XmlDocument result = new XmlDocument();
            result.AppendChild(result.CreateElement("values"));

            Dictionary<string, object> idList = new Dictionary<string, object>();
            if (!String.IsNullOrEmpty(valuesString))
            {
                foreach (string item in valuesString.SplitCSV())
                {
                    string value = item;
                    string id = ParameterValueID(parameterID, value);
                    // Items that produce the same id are kept once; the first one wins and later
                    // copies are skipped.
                    if (idList.ContainsKey(id)) continue;
                    idList.Add(id, null);
                    XmlElement el = result.CreateElement("value");
                    el.SetAttribute("id", id);
                    el.AppendChild(result.CreateTextNode(value));
                    result.DocumentElement.AppendChild(el);
                }
            }

            // An empty or null input still returns a valid, empty iterator.
            return result.DocumentElement.CreateNavigator().Select("*");
        }

        public string ParameterValueID(string parameterID, string valueString)
        {
            // The id is the parameter ID, a colon and the invariant hash of the value text, so the
            // same value under the same parameter always maps to the same id.
            return String.Format("{0}:{1}", parameterID, valueString.GetHashCodeInvariant());
        }

        /// <summary>
        /// Order level 
        /// When is selected prefer= Order by Descript - Choice is based on Descript
        /// When is selected preferences = Order by Name - Choice is based on Attribute Name
        /// When preferences is not selected unordered values are returned.
        /// </summary>
        /// <param name="input">XPathNodeList of items of the department</param>
        /// <returns>ordered XPathNodeList of items of the department</returns>
        public XPathNodeIterator OrderingLevels(XPathNodeIterator input)
        {
            // for preference None no ordering
            if (preferenceWraper.LevelsOrdering == LevelOrdering.None) return input;

            // Any setting other than ByName, which here can only be ByDescript, sorts by the
            // Descript child.
            string attribute = (preferenceWraper.LevelsOrdering == LevelOrdering.ByName) ? "Name" : "Descript";
            List<XPathNavigator> list = new List<XPathNavigator>();

            // first create list in a deserted order
            foreach (XPathNavigator item in input)
            {
                // SelectSingleNode returns null when the item lacks the chosen child, and reading
                // Value would then throw.
                string itemValue = item.SelectSingleNode(attribute).Value;
                int i = 0;
                foreach (XPathNavigator sortedItem in list)
                {
                    // Insertion sort: the item goes before the first sorted item that is strictly
                    // greater, so equal values keep their input order. With the values B, A, B the
                    // list goes [B], [A, B], then [A, B, B], with the second B last.
                    if (itemValue.CompareTo(sortedItem.SelectSingleNode(attribute).Value) < 0)
                    {
                        list.Insert(i, item);
                        break;
                    }
                    i++;
                }
                // The inner loop ran to the end without inserting, so the item is the largest so
                // far and goes to the end.
                if (i == list.Count) list.Add(item);
            }

            // create node XPathNodeList from list 
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<root/>");

            Int32 ordering = 0;
            foreach (XPathNavigator item in list)
            {
                // Each node is copied into a new document because the input nodes belong to the
                // source tree and cannot be re-parented or given attributes there.
                using (XmlReader r = item.ReadSubtree())
                {
                    XmlElement el = (XmlElement)doc.ReadNode(r);
                    // Ordering is zero-based and follows the sorted position: the first element
                    // gets "0".
                    el.SetAttribute("Ordering", ordering.ToString());
                    doc.DocumentElement.AppendChild(el);
                }
                ordering++;
            }

            return doc.DocumentElement.CreateNavigator().Select("/root/*");
        }

        public bool UseRealStateStockStage()
        {
            // Lets templates read the UseRealStateStockStage switch, since the preference object
            // is not visible to XSL.
            return preferenceWraper.UseRealStateStockStage;
        }

        public bool UseDiscountAsAction()
        {
            return preferenceWraper.UseDiscountAsAction;
        }


        public Int32 CalculateStockStage(Int32 stage, Int32 order, Int32 reserve)
        {
            // Stock available = on hand + on order - reserved, e.g. 10 + 5 - 3 = 12; the result
            // can be negative.
            return stage + order - reserve;
        }

        public Int32 GetDefaultAmountInStore()
        {
            return preferenceWraper.DefaultAmountInStore;
        }

        /// <summary>
        /// Derives the percentage from net and gross prices, rounded to whole percent, e.g. 100 and
        /// 121 give 21. A net price of 0 gives Infinity and an undefined cast.
        /// </summary>
        public string ComputeVatRate(double price, double priceWithVAT)
        {
            // Rounds to the nearest whole percent before converting to int, so 100 and 120.6 give
            // 21.
            return ((int)Math.Round((100 * priceWithVAT) / price - 100)).ToString();
        }

        public string ComputeVatRateIfNotExists(string rate, double price, double priceWithVAT)
        {
            // A rate supplied by the source wins; the computed rate is used only when it is null
            // or empty.
            if (!String.IsNullOrEmpty(rate)) return rate;

            return ComputeVatRate(price, priceWithVAT);
        }

        public Boolean GetUseTreeAsDepartment()
        {
            return preferenceWraper.UseTreeAsDepartment;
        }

        /// <summary>
        /// Caches the result across calls: null means not read yet, and after the first call it
        /// holds a boxed bool.
        /// </summary>
        private object ComponentGroupFromImportSchema = null;
        public Boolean GetComponentGroupFromImportSchema()
        {
            if (ComponentGroupFromImportSchema == null)
            {
                // Set to true before reading, so if the template cannot be opened or parsed, the
                // swallowed exception leaves true cached and the file is not read again.
                ComponentGroupFromImportSchema = true;
                try
                {
                    using (XPathReader reader = new XPathReader(Configuration.Channels.Import.Locations.ESConnectorTemplatePath,
                          "/EXCHANGE/ComponentGroup/@ItemImportMode"))
                    {
                        // Streams the import template to the first ItemImportMode attribute on
                        // EXCHANGE/ComponentGroup; if there is no such attribute, the value stays
                        // true.
                        if (reader.ReadUntilMatch(false))
                        {
                            switch (reader.ReadContentAsString())
                            {
                                // Only the exact value "None" turns component groups off; any
                                // other value, including a different case, keeps them on.
                                case "None":
                                    ComponentGroupFromImportSchema = false;
                                    break;
                                default:
                                    ComponentGroupFromImportSchema = true;
                                    break;
                            }
                        }
                    }
                }
                catch { }
            }

            return (Boolean)ComponentGroupFromImportSchema;
        }
        
        public String GetDefaultExternalPriceList()
        {
            return preferenceWraper.DefaultExternalPriceList;
        }

        /// <summary>
        /// Returns part of the expression from beginning to first separator.
        /// </summary>
        /// <param name="expression">Part of the path</param>
        /// <param name="separator">Separator</param>
        /// <returns>"first expression of the path"</returns>
        public string GetFirstLevel(string expression, string separator)
        {
            // The split stops after the first separator, so "a/b/c" with "/" gives "a".
            string[] result = expression.Split(new string[] { separator }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (result.Length >= 1) return result[0];
            return string.Empty;
        }

        /// <summary>
        /// Returns part of the expression from first separator.
        /// </summary>
        /// <param name="expression">Part of the path</param>
        /// <param name="separator">Separator</param>
        /// <returns>"expression after first separator of the path"</returns>
        public string GetNextLevels(string expression, string separator)
        {
            string[] result = expression.Split(new string[] { separator }, 2, StringSplitOptions.RemoveEmptyEntries);
            // With the same two-part split, "a/b/c" gives "b/c"; input without the separator gives
            // empty.
            if (result.Length >= 2) return result[1];
            return string.Empty;
        }

        /// <summary>
        /// Returns part of the expression between separators
        /// </summary>
        /// <param name="expression">Part of the path</param>
        /// <param name="separator">Separator</param> 
        /// <returns>"part of the path"</returns>
        public string GetFullPathLevels(string expression, string separator)
        {
            string result = string.Empty;
            // All parts are joined with no separator between them, e.g. "a/b/c" gives "abc", and
            // empty parts from doubled separators disappear.
            string[] res = expression.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string item in res)
            {
                result += item;
            }

            return result;
        }

        public string GetLevelHash(string name)
        {
            // Uses the runtime's String.GetHashCode rather than the invariant hash used by
            // ParameterValueID, so the two kinds of IDs are not interchangeable.
            return name.GetHashCode().ToString();
        }

        public string GetPathAndQueryFromURL(string URL)
        {
            try
            {
                Uri pom = new Uri(URL);
                return pom.PathAndQuery;
            }
            catch { }
            return URL;
        }

        #endregion ExternalShopXslExtension
    }
}
