/*
 * Supplies order values to a text template through properties marked with
 * StringFormatorMarkerAttribute, each pairing a marker name with a numeric id. Most marked
 * properties are plain slots that the caller fills in before formatting. The delivery address is
 * built instead: the caller hands over an XPath iterator of address nodes, and the first read of
 * ShowDeliveryAddress turns it into lines of text and caches them. The EET line is handed to a
 * nested EetStringFormator, which is fed a transfer record and a format string through two
 * write-only properties. The iterator must be set before ShowDeliveryAddress is first read,
 * because a later assignment does not clear the cache.
 */
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors.Utils;

namespace Quaretix.InShop.PohodaConnectors.Utils {
    public class OrderDescribeFormator : StringFormator {
        private string _showComment = null;
        private string _showPaymentName = null;
        private string _showDeliveryName = null;
        /// <summary>
        /// Source nodes for the delivery address; only ShowDeliveryAddress reads them, once.
        /// </summary>
        private XPathNodeIterator _DeliveryAddressOrder = null;
        /// <summary>
        /// Cached address text; null means it has not been built yet, and nothing but the
        /// constructor sets it back to null.
        /// </summary>
        private string _showDeliveryAddressOrder = null;
        private bool _TaxPaperNeeded = false;
        private string _ShowDeliveryPointId = null;
        /// <summary>
        /// Holds the last EET transfer record; it is created in the constructor, so the EET setter
        /// and getter never dereference null.
        /// </summary>
        private EetStringFormator _eetStringFormator = null;
        private string _eetFormatString = string.Empty;

        public OrderDescribeFormator():base() {
            _showDeliveryAddressOrder = null;
            _eetStringFormator = new EetStringFormator();
            _eetFormatString = string.Empty;
        }

        /// <summary>
        /// Marker ids in this class run from 5060 to 5066, one per marked property.
        /// </summary>
        [StringFormator.StringFormatorMarkerAttribute("ShowComment", 5060)]
        public string ShowComment {
            get {
                return _showComment;
            }
            set {
                _showComment = value;
            }
        }

        [StringFormator.StringFormatorMarkerAttribute("ShowPaymentName", 5061)]
        public string ShowPaymentName {
            get {
                return _showPaymentName;
            }
            set {
                _showPaymentName = value;
            }
        }

        [StringFormator.StringFormatorMarkerAttribute("ShowDeliveryName", 5062)]
        public string ShowDeliveryName {
            get {
                return _showDeliveryName;
            }
            set {
                _showDeliveryName = value;
            }
        }

        [StringFormator.StringFormatorMarkerAttribute("TaxPaperNeeded", 5063)]
        public bool TaxPaperNeeded {
            get {
                return _TaxPaperNeeded;
            }
            set {
                _TaxPaperNeeded = value;
            }
        }

        [StringFormator.StringFormatorMarkerAttribute("ShowDeliveryPointId", 5064)]
        public string ShowDeliveryPointId {
            get {
                return _ShowDeliveryPointId;
            }
            set {
                _ShowDeliveryPointId = value;
            }
        }

        /// <summary>
        /// Write-only; setting this after ShowDeliveryAddress has been read has no effect, because
        /// the cached string is returned instead.
        /// </summary>
        public XPathNodeIterator DeliveryAddressOrder {
            set {
                _DeliveryAddressOrder = value;
            }
        }

        /// <summary>
        /// Returns "" for a null iterator. Otherwise it visits every node and reads that node's
        /// child elements by name. Unknown names are ignored, and when several nodes carry the same
        /// child, the later value overwrites the earlier one.
        /// </summary>
        private string generateAdressFromNode(XPathNodeIterator lnodeIter) {
            if (null == lnodeIter) {
                return "";
            }

            string firstName = null;
            string surname = null;
            string firm = null;
            string postAcademic = null;
            string preAcademic = null;
            string street = null;
            string streetNo = null;
            string streetNo2 = null;
            string city = null;
            string zipCode = null;
            string email = null;
            string phone = null;
            string cellphone = null;
            string country = null;
            while (lnodeIter.MoveNext()) {
                // The children are walked on a clone, so the iterator's own Current is left
                // in place.
                XPathNavigator nav = lnodeIter.Current.Clone();
                if (nav.MoveToFirstChild()) {
                    do {
                        switch (nav.Name) {
                            case "FIRSTNAME": firstName = nav.Value; break;
                            case "SURNAME": surname = nav.Value; break;
                            case "FIRMNAME": firm = nav.Value; break;
                            case "POSTACADEMIC": postAcademic = nav.Value; break;
                            case "PREACADEMIC": preAcademic = nav.Value; break;
                            case "STREET": street = nav.Value; break;
                            case "STREETNO": streetNo = nav.Value; break;
                            case "STREETNO2": streetNo2 = nav.Value; break;
                            case "CITY": city = nav.Value; break;
                            case "ZIPCODE": zipCode = nav.Value; break;
                            case "EMAIL": email = nav.Value; break;
                            case "PHONE": phone = nav.Value; break;
                            case "CELLPHONE": cellphone = nav.Value; break;
                            case "COUNTRY": country = nav.Value; break;
                        }
                    } while (nav.MoveToNext());
                }
            }
            // Lines are emitted as firm, name, street, city, zip, email, phone, cellphone,
            // country. Each line ends with a newline, and empty fields are skipped. Example:
            // FIRSTNAME "A", SURNAME "B", CITY "C" give "A B \nC\n", with a trailing space after
            // the surname when there is no post-nominal title.
            string adr = "";
            if (!string.IsNullOrEmpty(firm)) adr += firm + "\n";
            if (!string.IsNullOrEmpty(firstName) || !string.IsNullOrEmpty(surname)) {
                string name = "";
                if (!string.IsNullOrEmpty(preAcademic)) name += preAcademic + " ";
                if (!string.IsNullOrEmpty(firstName)) name += firstName + " ";
                if (!string.IsNullOrEmpty(surname)) name += surname + " ";
                if (!string.IsNullOrEmpty(postAcademic)) name += postAcademic + "";
                adr += name + "\n";
            }
            if (!string.IsNullOrEmpty(street) || !string.IsNullOrEmpty(streetNo) || !string.IsNullOrEmpty(streetNo2)) {
                string str = "";
                if (!string.IsNullOrEmpty(street)) str += street + " ";
                if (!string.IsNullOrEmpty(streetNo)) str += streetNo + " ";
                if (!string.IsNullOrEmpty(streetNo2)) str += streetNo2 + "";
                adr += str + "\n";
            }
            if (!string.IsNullOrEmpty(city)) adr += city + "\n";
            if (!string.IsNullOrEmpty(zipCode)) adr += zipCode + "\n";
            if (!string.IsNullOrEmpty(email)) adr +=  email + "\n";
            if (!string.IsNullOrEmpty(phone)) adr += phone + "\n";
            if (!string.IsNullOrEmpty(cellphone)) adr += cellphone + "\n";
            if (!string.IsNullOrEmpty(country)) adr += country + "\n";

            return adr;
        }

        /// <summary>
        /// Lazily built; the first walk moves the iterator to its end, so building again would
        /// yield an empty string, which is why the result is cached.
        /// </summary>
        [StringFormator.StringFormatorMarkerAttribute("ShowDeliveryAddress", 5065)]
        public string ShowDeliveryAddress {
            get {
                if (null == _showDeliveryAddressOrder) {
                    _showDeliveryAddressOrder = generateAdressFromNode(_DeliveryAddressOrder);
                }

                return _showDeliveryAddressOrder; 
            }
        }

        /// <summary>
        /// Forwarded straight to the nested formatter; nothing is stored on this object.
        /// </summary>
        public XPathNodeIterator EETLastTransferRecord {
            set {
                _eetStringFormator.LastEETTransferRecord = value;
            }
        }

        /// <summary>
        /// Template applied by ShowEetLastRecord; it stays empty until set.
        /// </summary>
        public string EETFormatString {
            set {
                _eetFormatString = value;
            }
        }

        /// <summary>
        /// Not cached: each read formats the current record with the current format string.
        /// </summary>
        [StringFormator.StringFormatorMarkerAttribute("ShowEetLastRecord", 5066)]
        public string ShowEetLastRecord {
            get {
                return _eetStringFormator.Format(_eetFormatString);
            }
        }
    }
}
