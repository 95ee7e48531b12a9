/*
 * Builds one XML document by copying the top-level children of several files under a single new
 * root. It can then rewrite a placeholder import mode and save the result, keeping a backup of any
 * file it replaces. Call AddXML for each source before ReplaceRewriteOnServer and Save, since both
 * work on the children joined so far.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace Quaretix.InShop.DataExchange
{
    public class XMLJoiner
    {
        protected XmlDocument _JoinedXML;
        private string _JoinedXMLTypes;   // jen pro evidenci
        private string _FileName;

        public XMLJoiner(string DocumentElement)
        {
            _JoinedXML = new XmlDocument();

            // The root name is inserted as raw text, so a name that is not a valid XML element
            // name makes LoadXml throw. Save writes with the declared Windows-1250 encoding.
            _JoinedXML.LoadXml("<?xml version=\"1.0\" encoding=\"Windows-1250\"?><" + DocumentElement + ">\r\n</" + DocumentElement + ">");

            _JoinedXMLTypes = "";
            _FileName = "";
        }

        public void AddXML(string FileName)
        {
            XmlDocument LoadedFile = new XmlDocument();
            LoadedFile.Load(FileName);

            if (LoadedFile.DocumentElement != null && _JoinedXML.DocumentElement != null)
            { 
                // Comments and other non-element children never match an element name in the check
                // below, so each of them is appended.
                foreach (XmlNode LoadedNode in LoadedFile.DocumentElement.ChildNodes)
                {
                    // The child's name is looked up among the joined root's child elements, so a
                    // second element with the same name is skipped.
                    if (_JoinedXML.DocumentElement[LoadedNode.Name] == null)
                    {
                        XmlNode ImportedNode = _JoinedXML.ImportNode(LoadedNode,true);
                        _JoinedXML.DocumentElement.AppendChild(ImportedNode);
                    }
                }
            }
        }

        public void ReplaceRewriteOnServer(string Mode)
        {
            if (_JoinedXML != null && _JoinedXML.DocumentElement != null)
            {
                foreach (XmlNode Node in _JoinedXML.DocumentElement.ChildNodes)
                {
                    // Only element children have attributes. A comment or text child has none and
                    // is skipped.
                    if (Node.Attributes == null) continue;
                    XmlNode ModeNode = Node.Attributes.GetNamedItem("RemoteImportMode");

                    if (ModeNode != null)
                    {
                        // The match ignores case after ToUpper, so ##RewriteOnServer is replaced
                        // as well; only top-level children are checked, not nested elements.
                        if (ModeNode.Value.ToString().ToUpper() == "##REWRITEONSERVER")
                        {
                            ModeNode.Value = Mode;
                        }
                    }
                }
            }
        }

        #region - Save -
        public bool Save(string Path, string FileName)
        {
            return Save(System.IO.Path.Combine(Path,FileName));
        }

        /// <summary>
        /// Returns false instead of throwing on any failure; FileName changes only after a
        /// successful save.
        /// </summary>
        public bool Save(string FileName)
        {
            bool Success = false;

            try
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FileName));

                // An existing target is renamed to its name plus .bak, replacing any older backup;
                // if saving then fails, the previous content survives only in the .bak file.
                if (System.IO.File.Exists(FileName))
                {
                    string SaveFileName = FileName + ".bak";

                    if (System.IO.File.Exists(SaveFileName))
                        System.IO.File.Delete(SaveFileName);

                    System.IO.File.Move(FileName, SaveFileName);
                }

                _JoinedXML.Save(FileName);
                _FileName = FileName;
                Success = true;
            }
            catch (Exception)
            {
                Success = false;
            }

            return Success;
        }
        #endregion

        public string FileName
        {
            get
            {
                return _FileName;
            }
        }
    }
}
