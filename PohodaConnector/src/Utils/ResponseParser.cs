/*
 * Reads an XML response pack from a file into an object tree. The result is a ResponsePack made of
 * items, and each item holds a response state, a list of import details and a produced ID. Before
 * parsing, removeInvalidXmlDeclaration may truncate the file in place when a second XML
 * declaration follows the first. After parsing, ResponsePack.IsValid turns Error states into a
 * yes/no answer. GetErrors turns every note into an ErrorDescribe, mapping a few known Czech
 * messages to an error code and a solution text.
 */
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Quaretix.InShop.PohodaConnectors.Utils {
    internal class ResponseParser {
        /// <summary>
        /// The file may be rewritten, so the path must be writable. GetAttribute yields "" for a
        /// missing state attribute, and ParseResponseResultState rejects "" with ArgumentException,
        /// so such input aborts the parse.
        /// </summary>
        public static ResponsePack Parse(string responsePath) {
            // Must run before the file is opened below, because it may rewrite the file.
            removeInvalidXmlDeclaration(responsePath);
            ResponsePack responsePack = new ResponsePack();
                
            using (Stream fs = File.Open(responsePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                XPathDocument documents = new XPathDocument(fs);
                XPathNavigator document;
                document = documents.CreateNavigator();

                // Each compiled expression gets the shared context; without it, selecting with a
                // prefixed name such as rsp: throws.
                XPathExpression xpExpression = document.Compile("/rsp:responsePack");
                xpExpression.SetContext(PohodaXsltContext.Default);
                // A document has one root element, so this loop runs at most once.
                foreach (XPathNavigator node3 in document.Select(xpExpression))
                {
                responsePack.State = ParseResponseResultState(node3.GetAttribute("state", ""));
                responsePack.Note = node3.GetAttribute("note", "");
                }


                xpExpression = document.Compile("/rsp:responsePack/rsp:responsePackItem");
                xpExpression.SetContext(PohodaXsltContext.Default);
                foreach (XPathNavigator node in document.Select(xpExpression)) {
                    ResponsePackItem responsePackItem = new ResponsePackItem();
                    responsePackItem.ID = node.GetAttribute("id", "");
                    responsePackItem.State = ParseResponseResultState(node.GetAttribute("state", ""));
                    responsePackItem.Note = node.GetAttribute("note", "");

                    // Selects every child node of the item, and each one overwrites
                    // Response.State, so the last child's state wins.
                    xpExpression = document.Compile("node()");
                    xpExpression.SetContext(PohodaXsltContext.Default);
                    foreach (XPathNavigator node2 in node.Select(xpExpression)) {
                        responsePackItem.Response.State = ParseResponseResultState(node2.GetAttribute("state", ""));
                    }

                    // Finds rdc:detail at any depth below the item's children; each match becomes
                    // one ImportDetail.
                    xpExpression = document.Compile("node()//rdc:detail");
                    xpExpression.SetContext(PohodaXsltContext.Default);
                    foreach (XPathNavigator detail in node.Select(xpExpression)) {
                        ImportDetail importDetail = new ImportDetail();
                        // When no rdc:state is present, State keeps its default Ok (0); when
                        // several are present, the last one wins. The same holds for note, errno,
                        // valueRequested and XPath below, except that missing strings stay null.
                        xpExpression = document.Compile("rdc:state");
                        xpExpression.SetContext(PohodaXsltContext.Default);
                        foreach (XPathNavigator subnode in detail.Select(xpExpression)) {
                            importDetail.State = ParseResponseResultState(subnode.Value);
                        }

                        xpExpression = document.Compile("rdc:note");
                        xpExpression.SetContext(PohodaXsltContext.Default);
                        foreach (XPathNavigator subnode in detail.Select(xpExpression)) {
                            importDetail.Note = subnode.Value;
                        }

                        xpExpression = document.Compile("rdc:errno");
                        xpExpression.SetContext(PohodaXsltContext.Default);
                        foreach (XPathNavigator subnode in detail.Select(xpExpression)) {
                            importDetail.Errno = subnode.Value;
                        }

                        xpExpression = document.Compile("rdc:valueRequested");
                        xpExpression.SetContext(PohodaXsltContext.Default);
                        foreach (XPathNavigator subnode in detail.Select(xpExpression)) {
                            importDetail.ValueReq = subnode.Value;
                        }

                        xpExpression = document.Compile("rdc:XPath");
                        xpExpression.SetContext(PohodaXsltContext.Default);
                        foreach (XPathNavigator subnode in detail.Select(xpExpression)) {
                            importDetail.XPath = subnode.Value;
                        }

                        // Added even when no sub-element was found.
                        responsePackItem.Response.ImportDetails.Add(importDetail);
                    }

                    // Looks first for producedDetails/id directly under a child of the item; the
                    // last match wins.
                    xpExpression = document.Compile("node()/rdc:producedDetails/rdc:id");
                    xpExpression.SetContext(PohodaXsltContext.Default);
                    foreach (XPathNavigator subnode in node.Select(xpExpression)) {
                        responsePackItem.Response.ProducedDetails.ID = subnode.Value;
                    }
                    // Fallback: any rdc:id at any depth under the item's children, with the last
                    // match in document order kept.
                    if (null == responsePackItem.Response.ProducedDetails.ID) {
                        xpExpression = document.Compile("node()//rdc:id");
                        xpExpression.SetContext(PohodaXsltContext.Default);
                        foreach (XPathNavigator subnode in node.Select(xpExpression)) {
                            responsePackItem.Response.ProducedDetails.ID = subnode.Value;
                        }
                    }

                    responsePack.ResponsePackItems.Add(responsePackItem);
                }
            }

            return responsePack;
        }

        /// <summary>
        /// Files of 16384 bytes or more are left untouched. Otherwise the method finds the first
        /// "&lt;?xml", its closing "?&gt;" and the next "&lt;?xml", then cuts the file at that
        /// point. Example: "&lt;?xml v?&gt;&lt;r/&gt;&lt;?xml v?&gt;&lt;r/&gt;" has its first
        /// declaration at 0, "?&gt;" at 7 and the next "&lt;?xml" at 13, so "&lt;?xml
        /// v?&gt;&lt;r/&gt;" is kept.
        /// </summary>
        private static void removeInvalidXmlDeclaration(string responsePath) {
            FileInfo fi = new FileInfo(responsePath);

            if (fi.Length >= (1024 * 16)) {
                return;
            }

            string responseOut;
            Encoding responseEncoding;
            int secondOccurrenceXmlIndex;
            int thirdOccurrenceXmlIndex;
            // Code page 1250 is only the fallback; a byte order mark overrides it because
            // detection is enabled.
            using (StreamReader sr = new StreamReader(responsePath, Encoding.GetEncoding(1250), true)) {
                responseOut = sr.ReadToEnd();
                responseEncoding = sr.CurrentEncoding;
            }
            secondOccurrenceXmlIndex = responseOut.IndexOf("<?xml");

            if (secondOccurrenceXmlIndex < 0) {
                return;
            }
                            
            // The search starts just past "<?" so the opening text is not matched again.
            thirdOccurrenceXmlIndex = responseOut.IndexOf("?>", secondOccurrenceXmlIndex + 2);

            if (thirdOccurrenceXmlIndex <= 0) {
                return;
            }

            int fourtOccurrenceXmlIndex = responseOut.IndexOf("<?xml", thirdOccurrenceXmlIndex + 2);

            if (fourtOccurrenceXmlIndex <= 0) {
                return;
            }
                        
            // Everything from the second declaration onward is dropped, including any content
            // after it.
            responseOut = responseOut.Substring(0, fourtOccurrenceXmlIndex);

            // Rewrites the file with the same encoding that was used for reading.
            using (StreamWriter sw = new StreamWriter(responsePath, false, responseEncoding)) {
                sw.Write(responseOut);
            }
        }

        /// <summary>
        /// Matching ignores case, so "ok" and "OK" both give Ok. An unknown or empty name throws
        /// ArgumentException.
        /// </summary>
        private static ResponseResultState ParseResponseResultState(string state) {
            return (ResponseResultState)System.Enum.Parse(typeof(ResponseResultState), state, true);
        }
    }

    /// <summary>
    /// Root of the parsed tree; its list is created in the constructor and is never null.
    /// </summary>
    internal class ResponsePack {
        public ResponseResultState State;
        public string Note;
        public List<ResponsePackItem> ResponsePackItems;

        public ResponsePack() {
            this.ResponsePackItems = new List<ResponsePackItem>();
        }

        /// <summary>
        /// Any item whose own state or whose response state is Error makes the pack invalid.
        /// Otherwise the pack's own state decides, and Warning counts as valid.
        /// </summary>
        public bool IsValid() {
            foreach (ResponsePackItem item in this.ResponsePackItems) {
                if (!item.IsValid()) {
                    return false;
                }
            }

            return (this.State != ResponseResultState.Error);
        }

        /// <summary>
        /// Collects every non-empty note regardless of state: the pack note first, then each item's
        /// note followed by its details' notes.
        /// </summary>
        public List<ErrorDescribe> GetErrors() {
            List<ErrorDescribe> errorDescribes = new List<ErrorDescribe>();
            if (!string.IsNullOrEmpty(Note)) {
                errorDescribes.Add(CreateErrorDescribe(Note));
            }
            foreach (ResponsePackItem item in this.ResponsePackItems) {
                if (!string.IsNullOrEmpty(item.Note)) {
                    errorDescribes.Add(CreateErrorDescribe(item.Note));
                }
                foreach (ImportDetail detail in item.Response.ImportDetails) {
                    if (!string.IsNullOrEmpty(detail.Note)) {
                        errorDescribes.Add(CreateErrorDescribe(detail.Note));
                    }
                }
            }

            return errorDescribes;
        }

        /// <summary>
        /// Exact matches for three messages, plus a prefix test that runs afterwards and can
        /// override. Any other text gets a null ErrorCode and a null Solution.
        /// </summary>
        private static ErrorDescribe CreateErrorDescribe(string text) {
            ErrorDescribe errorDescribe = new ErrorDescribe();
            errorDescribe.Describe = text;
            switch (text) {
                case "Obálku dokumentu se nepodařilo ověřit podle schématu.": {
                        errorDescribe.ErrorCode = "InvalidSchema";
                        break;
                    }
                case "Tento balíček není určen pro tuto jednotku.": {
                        errorDescribe.ErrorCode = "InvalidIco";
                        break;
                    }
                case "Nepodařila se validace dokumentu podle schématu.": {
                        errorDescribe.ErrorCode = "InvalidSchema";
                        break;
                    }
            }
            if (text.StartsWith("Neznámá žádost")) {
                errorDescribe.ErrorCode = "InvalidSchema";
            }

            switch (errorDescribe.ErrorCode) {
                case "InvalidSchema": {
                        // string.Format is called with no arguments, so the text is used as
                        // written.
                        errorDescribe.Solution = string.Format("Importní soubor není ve správném formátu. To je pravděpodobně způsobeno jeho špatnou transformací. Zkontrolujte šablonu.");
                        break;
                    }
                case "InvalidIco": {
                        errorDescribe.Solution = "Aktuální ičo z nastavení není totožné s ičo, které je nastaveno v aplikaci Pohoda.";
                        break;
                    }
            }

            return errorDescribe;
        }
    }

    internal class ResponsePackItem {
        public string ID;
        public ResponseResultState State;
        public string Note;
        public Response Response;

        public ResponsePackItem() {
            this.Response = new Response();
        }

        /// <summary>
        /// Valid unless the item's own state or its response state is Error.
        /// </summary>
        public bool IsValid() {
            return (this.State != ResponseResultState.Error && this.Response.State != ResponseResultState.Error);
        }
    }

    internal class Response {
        public ResponseResultState State;
        public List<ImportDetail> ImportDetails;
        public ProducedDetails ProducedDetails;

        public Response() {
            this.ImportDetails = new List<ImportDetail>();
            this.ProducedDetails = new ProducedDetails();
        }
    }

    internal class ImportDetail {
        public ResponseResultState State;
        public string Errno;
        public string Note;
        public string ValueReq;
        public string XPath;
    }

    internal class ProducedDetails {
        public string ID;
    }

    /// <summary>
    /// Ok is 0, so a state that was never set reads as Ok.
    /// </summary>
    internal enum ResponseResultState {
        Ok = 0,
        Warning = 1,
        Error = 2,
    }

    /// <summary>
    /// Public, unlike the parse types, so error descriptions can leave this assembly.
    /// </summary>
    public class ErrorDescribe {
        public string Describe;
        public string ErrorCode;
        public string Solution;

        public ErrorDescribe() {
        }

        public ErrorDescribe(string describe, string errorCode, string solution) {
            this.Describe = describe;
            this.ErrorCode = errorCode;
            this.Solution = solution;
        }
    }
}
