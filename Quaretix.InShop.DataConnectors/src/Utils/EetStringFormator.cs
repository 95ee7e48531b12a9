/*
 * Exposes fields of the last EET transfer record, read from an XPath node set, as named
 * placeholders that the inherited Format method substitutes into text. A caller assigns
 * LastEETTransferRecord, and the first read of any Show property parses the nodes into a
 * ShowLastEETTransferRecord, which is then cached for the life of the instance. Format reads every
 * marked property through reflection, so the first Format call already triggers that parse. Every
 * Show property yields an empty string when the record is missing or its paid amount did not parse
 * as a non-negative number.
 */
using System;
using System.Globalization;
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.DataConnectors.Utils
{
    /// <summary>
    /// Each property carrying StringFormatorMarker can be used in a Format template under its own
    /// property name, for example "{:ShowFIK:}".
    /// </summary>
    public class EetStringFormator : StringFormator
    {

        /// <summary>
        /// Parsed once and kept; stays null until the first Show property is read.
        /// </summary>
        private ShowLastEETTransferRecord _EetLastRecord;
        /// <summary>
        /// Raw node set, advanced to its end while parsing, so it is read at most once.
        /// </summary>
        private XPathNodeIterator _XPathEetLastRecord;

        public EetStringFormator()
            :base()
        {
            _EetLastRecord = null;
            _XPathEetLastRecord = null;
        }

        /// <summary>
        /// Builds the record only on the first call, so assigning LastEETTransferRecord afterwards
        /// does not change the values returned. If no node set was assigned, the record is built
        /// from null and every value stays empty.
        /// </summary>
        private void CheckInitializeEetLastRecord()
        {
            if (_EetLastRecord == null)
            {
                _EetLastRecord = new ShowLastEETTransferRecord(_XPathEetLastRecord);
            }
        }

        /// <summary>
        /// Write-only and unmarked, so Format cannot reference it; it must be assigned before the
        /// first Show property read or Format call.
        /// </summary>
        public XPathNodeIterator LastEETTransferRecord
        {
            set { _XPathEetLastRecord = value; }
        }

        [StringFormatorMarker]
        public string ShowTransferID { 
            get 
            {
                // Returns the TRANSFERDOCID element value.
                CheckInitializeEetLastRecord();

                return _EetLastRecord.TRANSFERDOCID;
            }
        }

        [StringFormatorMarker]
        public string ShowFIK
        {
            get
            {
                // Returns the RECEIVEDTRANSFERID element value.
                CheckInitializeEetLastRecord();

                return _EetLastRecord.RECEIVEDTRANSFERID;
            }
        }

        [StringFormatorMarker]
        public string ShowBKP
        {
            get
            {
                // Returns the SIGNINGCODEDIGEST element value, not SIGNINGCODE.
                CheckInitializeEetLastRecord();

                return _EetLastRecord.SIGNINGCODEDIGEST;
            }
        }

        [StringFormatorMarker]
        public string ShowPaidAmount
        {
            get
            {
                // Returns PAIDAMOUNT as the raw element text; the parsed number is only used for
                // the validity check.
                CheckInitializeEetLastRecord();

                return _EetLastRecord.PAIDAMOUNT;
            }
        }

        [StringFormatorMarker]
        public string ShowPaidCurrency
        {
            get
            {
                CheckInitializeEetLastRecord();

                // The currency is not read from the record; any valid record yields the fixed text
                // "CZK".
                if (_EetLastRecord.IsInicialized)
                    return "CZK";
                else
                    return string.Empty;
            }
        }

        [StringFormatorMarker]
        public string ShowOriginalAmount
        {
            get
            {
                // Returns the raw ORIGINALAMOUNT text; nothing checks that it parses.
                CheckInitializeEetLastRecord();

                return _EetLastRecord.ORIGINALAMOUNT;
            }
        }

        [StringFormatorMarker]
        public string ShowOriginalCurrency
        {
            get
            {
                // Returns ORIGINALCURRENCY as stored, which may differ from the fixed text of
                // ShowPaidCurrency.
                CheckInitializeEetLastRecord();

                return _EetLastRecord.ORIGINALCURRENCY;
            }
        }

        /// <summary>
        /// Copies selected child element values of the given nodes into string fields, and its
        /// getters return them only when the paid amount is valid.
        /// </summary>
        private class ShowLastEETTransferRecord
        {
            /// <summary>
            /// Set only by generateLastEETFromNode; every public getter checks it and returns an
            /// empty string while it is false.
            /// </summary>
            private bool _isInicialized = false;
            /// <summary>
            /// Only the eight fields named in the switch below are ever filled; the rest keep their
            /// empty default.
            /// </summary>
            private string _EETPROVIDER = string.Empty;
            private string _UUID = string.Empty;
            private string _TRANSFERDATE = string.Empty;
            private string _SENDON = string.Empty;
            private string _SERVERDATE = string.Empty;
            private string _STATE = string.Empty;
            private string _PAIDAMOUNT = string.Empty;
            private string _ISPOSTPONED = string.Empty;
            private string _ISTEST = string.Empty;
            private string _SIGNINGCODE = string.Empty;
            private string _SIGNINGCODEDIGEST = string.Empty;
            private string _TRANSFERDOCID = string.Empty;
            private string _RECEIVEDTRANSFERID = string.Empty;
            private string _AMOUNTNOVAT = string.Empty;
            private string _AMOUNTVAT1 = string.Empty;
            private string _AMOUNTVAT2 = string.Empty;
            private string _AMOUNTVAT3 = string.Empty;
            private string _VAT1 = string.Empty;
            private string _VAT2 = string.Empty;
            private string _VAT3 = string.Empty;
            private string _USEDAMOUNT1 = string.Empty;
            private string _USEDAMOUNT2 = string.Empty;
            private string _USEDAMOUNT3 = string.Empty;
            private string _AMOUNTFORNEXTUSE = string.Empty;
            private string _NEXTUSEAMOUNT = string.Empty;
            private string _MODE = string.Empty;
            private string _ISWARNING = string.Empty;
            private string _ERRORS = string.Empty;
            private string _WARNINGS = string.Empty;
            private string _STR1 = string.Empty;
            private string _STR2 = string.Empty;
            private string _STR3 = string.Empty;
            private string _ORIGINALAMOUNT = string.Empty;
            private string _RATETOMAINCURRENCY = string.Empty;
            private string _ORIGINALCURRENCY = string.Empty;
            private string _REMARK = string.Empty;

            public ShowLastEETTransferRecord(XPathNodeIterator lnodeIter)
            {
                generateLastEETFromNode(lnodeIter);
            }

            private void generateLastEETFromNode(XPathNodeIterator lnodeIter)
            {
                // A null node set leaves the record uninitialised, with all values empty.
                if (lnodeIter == null)
                    return;

                while (lnodeIter.MoveNext())
                {
                    // Cloning lets the navigator move through the children without moving the
                    // iterator's current node.
                    XPathNavigator nav = lnodeIter.Current.Clone();
                    if (nav.MoveToFirstChild())
                    {
                        do
                        {
                            // Names are matched exactly and case-sensitively, and unknown elements
                            // are skipped. When several nodes are iterated, a later node's value
                            // overwrites an earlier one.
                            switch (nav.Name)
                            {
                                case "TRANSFERDATE":
                                    this._TRANSFERDATE = nav.Value;
                                    break;
                                case "TRANSFERDOCID":
                                    this._TRANSFERDOCID = nav.Value;
                                    break;
                                case "RECEIVEDTRANSFERID":
                                    this._RECEIVEDTRANSFERID = nav.Value;
                                    break;
                                case "SIGNINGCODE":
                                    this._SIGNINGCODE = nav.Value;
                                    break;
                                case "SIGNINGCODEDIGEST":
                                    this._SIGNINGCODEDIGEST = nav.Value;
                                    break;
                                case "PAIDAMOUNT":
                                    this._PAIDAMOUNT = nav.Value;
                                    break;
                                case "ORIGINALAMOUNT":
                                    this._ORIGINALAMOUNT = nav.Value;
                                    break;
                                case "ORIGINALCURRENCY":
                                    this._ORIGINALCURRENCY = nav.Value;
                                    break;

                            }
                        }
                        while (nav.MoveToNext());
                    }
                }

                double lPA = 0;
                // The record counts as valid only if PAIDAMOUNT parses with the invariant culture
                // and is zero or more: "1,234.50" gives 1234.5 and passes, while "-10" fails, and
                // an empty or missing PAIDAMOUNT fails too, which blanks every getter.
                if (Double.TryParse(this._PAIDAMOUNT, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out lPA))
                {
                    if (lPA >= 0)
                    {
                        this._isInicialized = true;
                    }
                }

            }

            public bool IsInicialized
            {
                get { return this._isInicialized; }
            }

            /// <summary>
            /// Each getter below returns its field only when the record is valid, and an empty
            /// string otherwise.
            /// </summary>
            public string TRANSFERDATE
            {
                get
                {
                    if (this._isInicialized)
                        return this._TRANSFERDATE;
                    else
                        return String.Empty;
                }
            }

            public string TRANSFERDOCID
            {
                get
                {
                    if (this._isInicialized)
                        return this._TRANSFERDOCID;
                    else
                        return String.Empty;
                }
            }
            public string RECEIVEDTRANSFERID
            {
                get
                {
                    if (this._isInicialized)
                        return this._RECEIVEDTRANSFERID;
                    else
                        return String.Empty;
                }
            }
            public string SIGNINGCODE
            {
                get
                {
                    if (this._isInicialized)
                        return this._SIGNINGCODE;
                    else
                        return String.Empty;
                }
            }
            public string SIGNINGCODEDIGEST
            {
                get
                {
                    if (this._isInicialized)
                        return this._SIGNINGCODEDIGEST;
                    else
                        return String.Empty;
                }
            }
            public string PAIDAMOUNT
            {
                get
                {
                    if (this._isInicialized)
                        return this._PAIDAMOUNT;
                    else
                        return String.Empty;
                }
            }
            public string ORIGINALAMOUNT
            {
                get
                {
                    if (this._isInicialized)
                        return this._ORIGINALAMOUNT;
                    else
                        return String.Empty;
                }
            }
            public string ORIGINALCURRENCY
            {
                get
                {
                    if (this._isInicialized)
                        return this._ORIGINALCURRENCY;
                    else
                        return String.Empty;
                }
            }

        }
    }
}
