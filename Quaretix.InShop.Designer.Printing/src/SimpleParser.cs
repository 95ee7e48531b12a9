/*
 * Parses a fragment of XML-like markup and rebuilds it as a string, letting subscribers of
 * TagProcessing replace the output for each element's start and end. Parse wraps the fragment in
 * one root element and hands its children to ProcessLevel. ProcessLevel walks the nodes, collects
 * attributes and raises the event for the start of each element and, when the element is handled,
 * again for its end. Unhandled elements are copied back out with their content passed through
 * Parse again; text and comments are copied as they are. The Cancelled flag stops every walk on
 * the instance, including nested ones.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.DataLayer;

namespace Quaretix.InShop.Designer.Printing
{
    public class SimpleParser
    {
        /// <summary>
        /// A handler sets handled to supply tagResult in place of the element; processChildTags and
        /// putCloseTag are used only from the opening call. With several subscribers, the out
        /// values of the last one to run are the ones used.
        /// </summary>
        public delegate void OnTagProcessing(object sender, string tagName, Hashtable parameters, bool isEndClosedTag, bool notFlag, out bool handled, out string tagResult, out bool processChildTags, out bool putCloseTag);
       
        public event OnTagProcessing TagProcessing;

        /// <summary>
        /// Checked before each node. Parse never clears it, so once it is set, every later call on
        /// this instance stops before its first node.
        /// </summary>
        bool cancelled;
        
        public SimpleParser()
        {
            SilentMode = false;            
        }

        #region Public properties

        /// <summary>
        /// When true, parse errors are rethrown to the caller; when false, they are shown in a
        /// message box and the original expression is returned.
        /// </summary>
        public bool SilentMode 
        { 
            get; 
            set; 
        }

        public string Parse(string expression)
        {
            if (expression == null || expression == string.Empty)
                return string.Empty;

            StringBuilder outStr = new StringBuilder();            
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // The html wrapper gives several top-level nodes a single root, and the internal
                // DTD defines nbsp so &nbsp; in the input loads as a character.
                string xmlExpression = "<html>" + expression.ToString() + "</html>";
                xmlExpression = "<?xml version=\"1.0\"?><!DOCTYPE simpleHtml [<!ENTITY nbsp \"&#160;\">]>"+xmlExpression;
                xDoc.LoadXml(xmlExpression);
                if (xDoc.DocumentElement != null && xDoc.DocumentElement.ChildNodes.Count > 0)
                    ProcessLevel(xDoc.DocumentElement.ChildNodes, null, outStr);                
                return outStr.ToString();
            }
            catch (Exception exc)
            {
                if (!SilentMode)
                    MessageBox.Show(exc.ToString());
                else
                    throw exc;
                return expression;
            }
        }

        /// <summary>
        /// Appends each node's output to stringBuilder in document order. The flags carry over
        /// between nodes, so a text node keeps the previous element's handled value, but it has no
        /// children and putCloseTag is false, so it adds no extra output.
        /// </summary>
        private void ProcessLevel(XmlNodeList nodes, XmlNode parentNode, StringBuilder stringBuilder)
        {
            bool handled=false;
            Hashtable parameters = null;
            string tagResult = string.Empty;
            bool processChilds = true;
            bool putCloseTag = false;
            bool notFlag = false;
            string tgName = string.Empty;
            foreach (XmlNode node in nodes)
            {
                if (cancelled)
                    break;

                if (string.Compare(node.Name, "#text", true) != 0 &&
                    string.Compare(node.Name, "#whitespace", true) != 0 &&
                    string.Compare(node.Name, "#comment", true) != 0)
                {
                    // A leading underscore on the element name sets notFlag and is stripped, so
                    // <_item> reaches handlers as tag "item" with notFlag true.
                    if(node.Name.StartsWith("_"))
                    {
                        notFlag = true;
                        tgName = node.Name.Substring(1);
                    }
                    else
                    {
                        notFlag = false;
                        tgName = node.Name;
                    }
                    handled = false;
                    processChilds = true;
                    putCloseTag = true;
                    parameters = null;
                    if (node.Attributes != null && node.Attributes.Count > 0)
                    {
                        parameters = new Hashtable();
                        foreach (XmlAttribute xmlAttr in node.Attributes)
                        {
                            // Ordinary attribute values are markup written with round brackets and
                            // single quotes: (b class='x')text(/b) becomes <b class="x">text</b>,
                            // which is parsed again and stored under the lowercased name. Names
                            // starting with an underscore lose it and keep the raw value. Two
                            // names that match after this, such as Name and name, make
                            // Hashtable.Add throw, which Parse catches.
                            if(!xmlAttr.Name.StartsWith("_"))
                                parameters.Add(xmlAttr.Name.ToLower(), Parse(xmlAttr.Value.Replace('(', '<').Replace("/)", "/>").Replace('\'', '"').Replace(")", ">")));
                            else
                                parameters.Add(xmlAttr.Name.Substring(1).ToLower(), xmlAttr.Value);
                        }
                    }
                    if (TagProcessing != null)
                        TagProcessing(this, tgName.ToLower(), parameters, false, notFlag, out handled, out tagResult, out processChilds, out putCloseTag);

                    if (handled)
                        stringBuilder.Append(tagResult);
                    else
                    {
                        // An unhandled childless element is copied verbatim. Otherwise the opening
                        // tag is rebuilt from the parameters, with lowercased names and processed
                        // values, and the inner markup is run through Parse separately.
                        if (!node.HasChildNodes)
                            stringBuilder.Append(node.OuterXml);
                        else
                        {
                            stringBuilder.Append("<" + node.Name);
                            if (parameters == null || parameters.Count == 0)
                                stringBuilder.Append(">");
                            else
                            {
                                stringBuilder.Append(" ");
                                foreach (object key in parameters.Keys)
                                    stringBuilder.Append(key.ToString() + "=\"" + parameters[key].ToString() + "\" ");
                                stringBuilder.Append(">");
                            }
                            stringBuilder.Append(Parse(node.InnerXml));
                            stringBuilder.Append("</" + node.Name + ">");
                        }
                    }
                }
                else
                {
                    // Text is appended as its decoded value, so &amp; in the source comes out as a
                    // bare ampersand; comments keep their markup.
                    if (String.Compare(node.Name, "#comment", true) != 0)
                        stringBuilder.Append(node.Value);
                    else
                        stringBuilder.Append(node.OuterXml);
                    putCloseTag = false;
                }

                // Children go through ProcessLevel only for handled elements whose handler asked
                // for it; unhandled ones were already emitted above.
                if (node.ChildNodes.Count > 0 & processChilds & handled)
                    ProcessLevel(node.ChildNodes, node, stringBuilder);
                // The closing call reuses the opening parameters with isEndClosedTag true, and its
                // putCloseTag output is discarded.
                if (putCloseTag & handled)
                {
                    if (TagProcessing != null)
                    {
                        bool ignore;
                        TagProcessing(this, tgName.ToLower(), parameters, true, notFlag, out handled, out tagResult, out processChilds, out ignore);
                    }
                    if (handled)
                        stringBuilder.Append(tagResult);
                }
            }
        }

        /// <summary>
        /// Shared by the outer call and the nested Parse calls for attributes and inner markup,
        /// since they all run on this instance.
        /// </summary>
        public bool Cancelled
        {
            get
            {
                return cancelled;
            }
            set
            {
                cancelled = value;
            }
        }        
        #endregion
    }    
}
