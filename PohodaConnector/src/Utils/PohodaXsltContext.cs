/*
 * An XsltContext used as a namespace resolver for compiled XPath expressions. The constructor
 * binds each prefix to a Stormware version_2 schema namespace, and the static Default instance is
 * shared. ResponseParser calls SetContext(PohodaXsltContext.Default) on every expression so that
 * prefixes such as rsp and rdc resolve. Custom functions and variables throw
 * NotSupportedException, so expressions compiled against this context may use only built-in XPath
 * functions and no $variables.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Quaretix.InShop.PohodaConnectors.Utils {
    internal class PohodaXsltContext : System.Xml.Xsl.XsltContext {
        /// <summary>
        /// Shared instance behind Default; it is assigned once in the static constructor.
        /// </summary>
        static PohodaXsltContext _default;

        /// <summary>
        /// Runs before the type is first used, so Default is never null when read.
        /// </summary>
        static PohodaXsltContext() {
            Default = new PohodaXsltContext();
        }

        public PohodaXsltContext() {
            this.AddNamespace("rsp", "http://www.stormware.cz/schema/version_2/response.xsd");
            this.AddNamespace("rdc", "http://www.stormware.cz/schema/version_2/documentresponse.xsd");
            this.AddNamespace("typ", "http://www.stormware.cz/schema/version_2/type.xsd");
            this.AddNamespace("lst", "http://www.stormware.cz/schema/version_2/list.xsd");
            this.AddNamespace("acu", "http://www.stormware.cz/schema/version_2/accountingunit.xsd");
            this.AddNamespace("inv", "http://www.stormware.cz/schema/version_2/invoice.xsd");
            this.AddNamespace("vch", "http://www.stormware.cz/schema/version_2/voucher.xsd");
            this.AddNamespace("int", "http://www.stormware.cz/schema/version_2/intDoc.xsd");
            this.AddNamespace("stk", "http://www.stormware.cz/schema/version_2/stock.xsd");
            this.AddNamespace("ord", "http://www.stormware.cz/schema/version_2/order.xsd");
            this.AddNamespace("ofr", "http://www.stormware.cz/schema/version_2/offer.xsd");
            this.AddNamespace("enq", "http://www.stormware.cz/schema/version_2/enquiry.xsd");
            this.AddNamespace("vyd", "http://www.stormware.cz/schema/version_2/vydejka.xsd");
            this.AddNamespace("pri", "http://www.stormware.cz/schema/version_2/prijemka.xsd");
            this.AddNamespace("bal", "http://www.stormware.cz/schema/version_2/balance.xsd");
            this.AddNamespace("pre", "http://www.stormware.cz/schema/version_2/prevodka.xsd");
            this.AddNamespace("vyr", "http://www.stormware.cz/schema/version_2/vyroba.xsd");
            this.AddNamespace("pro", "http://www.stormware.cz/schema/version_2/prodejka.xsd");
            this.AddNamespace("con", "http://www.stormware.cz/schema/version_2/contract.xsd");
            this.AddNamespace("adb", "http://www.stormware.cz/schema/version_2/addressbook.xsd");
            this.AddNamespace("prm", "http://www.stormware.cz/schema/version_2/parameter.xsd");
            this.AddNamespace("ftr", "http://www.stormware.cz/schema/version_2/filter.xsd");
            // Bound to the same URI as "lst", so either prefix matches the same elements.
            this.AddNamespace("lst2", "http://www.stormware.cz/schema/version_2/list.xsd");
            this.AddNamespace("eStk", "http://www.stormware.cz/schema/version_2/List_stock.xsd");
        }

        /// <summary>
        /// The setter is private, so the shared instance cannot be replaced from outside.
        /// </summary>
        public static PohodaXsltContext Default {
            get {
                return _default;
            }
            private set {
                _default = value;
            }
        }

        /// <summary>
        /// Returns 0, so all documents are treated as equal in order.
        /// </summary>
        public override int CompareDocument(string baseUri, string nextbaseUri) {
            return 0;
        }

        /// <summary>
        /// Returns true for every node, so whitespace is kept everywhere.
        /// </summary>
        public override bool PreserveWhitespace(XPathNavigator node) {
            return true;
        }

        public override IXsltContextFunction ResolveFunction(string prefix, string name, XPathResultType[] ArgTypes) {
            throw new NotSupportedException();
        }

        public override IXsltContextVariable ResolveVariable(string prefix, string name) {
            throw new NotSupportedException();
        }

        public override bool Whitespace {
            get { return true; }
        }
    }
}
