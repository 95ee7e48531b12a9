/*
 * Renders shop print templates by running them through a SimpleParser and answering each custom
 * tag it reports through the TagProcessing callback. Data comes from a stack of InShopCollection
 * objects. At least one collection must be in Collections before any data tag is parsed.
 * createcollection pushes a nested collection taken from the current item, and its closing tag
 * pops it; tags without a collectionname act on the top of the stack. Each collection's RecNo is
 * the cursor that getobject and the navigation tags read or move, and listcollection walks it row
 * by row while re-parsing a row template through the same parser. Template text is cached per file
 * name, and a shared table of named values set by setvalue also supplies date, currency, number
 * and boolean formats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.IO;
using System.Globalization;

using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Designer.Printing
{
    /// <summary>
    /// One instance keeps the collection stack, template cache and values across every Parse call,
    /// and values are never cleared, so a value set by one template is still visible to the next.
    /// </summary>
    public class PrintingCore
    {
        /// <summary>
        /// Raised by listcollection once per row, only for the collection chosen by the report tag;
        /// actualItem is the zero-based row index and totalItems the row count, so a three-row list
        /// reports 0, 1 and 2 of 3.
        /// </summary>
        public delegate void OnCollectionProgress(object sender, string reportText, int actualItem, int totalItems);
        public event OnCollectionProgress CollectionProgress;

        /// <summary>
        /// The one parser shared by top-level parsing and every nested parse from include and
        /// listcollection, so its SilentMode and Cancelled settings carry into those nested parses.
        /// </summary>
        private SimpleParser parser;
        /// <summary>
        /// Used as a stack: the last entry is the current collection, createcollection appends and
        /// its closing tag removes.
        /// </summary>
        private List<InShopCollection> collections;
        /// <summary>
        /// Cache from the file name actually read to the whole file text; entries are never
        /// removed, so once a file is cached, later edits to it on disk are not seen by this
        /// instance.
        /// </summary>
        private Hashtable templates;

        /// <summary>
        /// Base folder that include and listcollection join with their template parameter.
        /// </summary>
        private string templatesDir = string.Empty;
        /// <summary>
        /// Folder name cut out of a template path when the file is not found there, so the same
        /// name is looked up without that folder.
        /// </summary>
        private string userTemplatesDir = string.Empty;
        /// <summary>
        /// Collection named by the last report tag; it is the only collection that raises
        /// CollectionProgress during listcollection.
        /// </summary>
        private InShopCollection reportedCollection;
        private string reportMessage = string.Empty;
        /// <summary>
        /// Appended by include and listcollection to template names that have no extension, e.g.
        /// "row" becomes "row.dat".
        /// </summary>
        private string templateFileNameExtension = ".dat";
        /// <summary>
        /// Template variables from setvalue; the keys DateTimeFormat, CurrencyFormat, DoubleFormat,
        /// Boolean.True and Boolean.False also drive FormatObject and showcomponents.
        /// </summary>
        private Hashtable values;
        /// <summary>
        /// Mirrors parser.Cancelled; the Cancelled property sets both together.
        /// </summary>
        private bool cancelled;

        public PrintingCore()
        {
            parser = new SimpleParser();
            // The handler is attached once here, so Parse, ParseTemplate and every nested parse
            // send their tags through parser_TagProcessing.
            parser.TagProcessing += new SimpleParser.OnTagProcessing(parser_TagProcessing);

            collections = new List<InShopCollection>();
            templates = new Hashtable();
            values = new Hashtable();
        }

        /// <summary>
        /// Returns the live stack itself, which callers fill before parsing; every data tag throws
        /// while it is empty.
        /// </summary>
        public List<InShopCollection> Collections
        {
            get { return collections; }
        }

        public string TemplatesDir
        {
            get { return templatesDir; }
            set { templatesDir = value; }
        }

        public string UserTemplatesDir
        {
            get { return userTemplatesDir; }
            set { userTemplatesDir = value; }
        }

        public string TemplateFileNameExtension
        {
            get { return templateFileNameExtension; }
            set { templateFileNameExtension = value; }
        }

        /// <summary>
        /// Answers one tag for the parser. processChildTags decides whether the tag's inner content
        /// is rendered. putCloseTag stays set only for createcollection, the one tag whose closing
        /// form is handled below. handled false leaves the tag to the parser.
        /// </summary>
        private void parser_TagProcessing(object sender, string tagName, Hashtable parameters, bool isEndClosedTag, bool notFlag, out bool handled, out string tagResult, out bool processChildTags, out bool putCloseTag)
        {
            // Once cancelled, every tag is reported unhandled with empty output and its children
            // are skipped.
            if (cancelled)
            {              
                processChildTags = false;
                putCloseTag = false;
                handled = false;
                tagResult = string.Empty;
                return;
            }

            // Defaults for the cases below: children are rendered and the close tag kept unless a
            // case clears them.
            processChildTags = true;
            putCloseTag = true;
            if (!isEndClosedTag)
                switch (tagName)
                {
                    case "br":
                        handled = true;
                        putCloseTag = false;
                        tagResult = "<br/>";
                        return;

                    case "add":
                        handled = true;
                        tagResult = Tag_Add(parameters);
                        putCloseTag = false;
                        return;

                    // The comparison, parity and isobjectempty tags output nothing; their result
                    // only decides whether the enclosed content is rendered, and the not flag
                    // inverts it, so a negated equal renders its content only when x and y differ.
                    case "equal":
                        handled = true;
                        putCloseTag = false;
                        processChildTags = Tag_Equal(parameters);
                        if(notFlag)
                            processChildTags = !processChildTags;
                        tagResult = string.Empty;
                        return;

                    case "less":
                        handled = true;
                        putCloseTag = false;
                        processChildTags = Tag_Less(parameters);
                        if (notFlag)
                            processChildTags = !processChildTags;
                        tagResult = string.Empty;
                        return;

                    case "lessequal":
                        handled = true;
                        putCloseTag = false;
                        processChildTags = Tag_LessEqual(parameters);
                        tagResult = string.Empty;
                        if (notFlag)
                            processChildTags = !processChildTags;
                        return;

                    case "higher":
                        handled = true;
                        putCloseTag = false;
                        processChildTags = Tag_Higher(parameters);
                        tagResult = string.Empty;
                        if (notFlag)
                            processChildTags = !processChildTags;
                        return;

                    case "higherequal":
                        handled = true;
                        putCloseTag = false;
                        processChildTags = Tag_HigherEqual(parameters);
                        tagResult = string.Empty;
                        if (notFlag)
                            processChildTags = !processChildTags;
                        return;

                    case "odd":
                        handled = true;
                        putCloseTag = false;
                        processChildTags = Tag_Odd(parameters);
                        tagResult = string.Empty;
                        if (notFlag)
                            processChildTags = !processChildTags;
                        return;

                    case "even":
                        handled = true;
                        putCloseTag = false;
                        processChildTags = Tag_Even(parameters);
                        tagResult = string.Empty;
                        if (notFlag)
                            processChildTags = !processChildTags;
                        return;

                    // A null result, which includes a missing property, becomes empty text. prefix
                    // and postfix are added only around non-empty text: value 5 with prefix "("
                    // and postfix ")" gives "(5)", while a missing value gives nothing.
                    case "getobject":
                        handled = true;
                        object obj = Tag_GetObject(parameters);
                        tagResult = obj == null ? string.Empty : obj.ToString();
                        putCloseTag = false;
                        if (tagResult != string.Empty)
                        {
                            if (parameters.ContainsKey("prefix"))
                                tagResult = parameters["prefix"].ToString() + tagResult;
                            if(parameters.ContainsKey("postfix"))
                                tagResult += parameters["postfix"].ToString();
                        }
                        return;

                    // Pushes a nested collection and keeps both the close tag and the children, so
                    // the content between the tags runs against the new collection until the
                    // closing createcollection pops it.
                    case "createcollection":
                        handled = true;
                        tagResult = Tag_CreateCollection(parameters);
                        return;

                    case "next":
                        handled = true;
                        tagResult = Tag_Next(parameters);
                        putCloseTag = false;
                        return;

                    case "prev":
                        handled = true;
                        tagResult = Tag_Prev(parameters);
                        putCloseTag = false;
                        return;

                    case "first":
                        handled = true;
                        tagResult = Tag_First(parameters);
                        putCloseTag = false;
                        return;

                    case "last":
                        handled = true;
                        tagResult = Tag_Last(parameters);
                        putCloseTag = false;
                        return;

                    case "listcollection":
                        handled = true;
                        tagResult = Tag_ListCollection(parameters);
                        putCloseTag = false;
                        return;

                    case "include":
                        handled = true;
                        tagResult = Tag_Include(parameters);
                        putCloseTag = false;
                        return;

                    case "rowscount":
                        handled = true;
                        tagResult = Tag_RowsCount(parameters);
                        putCloseTag = false;
                        return;

                    case "decline":
                        handled = true;
                        tagResult = Tag_Decline(parameters);
                        putCloseTag = false;
                        return;

                    case "isobjectempty":
                        handled = true;
                        putCloseTag = false;
                        processChildTags = Tag_IsObjectEmpty(parameters);
                        tagResult = string.Empty;
                        if (notFlag)
                            processChildTags = !processChildTags;
                        return;

                    // Only records which collection to report on; progress is raised later by
                    // listcollection.
                    case "report":
                        handled = true;
                        Tag_Report(parameters);
                        tagResult = string.Empty;
                        putCloseTag = false;
                        return;

                    case "nbsp":
                        handled = true;
                        tagResult = "&nbsp;";
                        putCloseTag = false;
                        return;

                    case "write":
                        handled = true;
                        tagResult = Tag_Write(parameters);
                        putCloseTag = false;
                        return;

                    case "setvalue":
                        handled = true;
                        tagResult = string.Empty;
                        Tag_SetValue(parameters);
                        putCloseTag = false;
                        return;

                    case "getvalue":
                        handled = true;
                        tagResult = Tag_GetValue(parameters);
                        putCloseTag = false;
                        return;

                    case "showcomponents":
                        handled = true;
                        tagResult = Tag_ShowComponents(parameters);
                        putCloseTag = false;
                        return;

                    case "casevalue":
                        handled = true;
                        tagResult = Tag_CaseValue(parameters);
                        putCloseTag = false;
                        return;

                    case "collectioniteminfo":
                        handled = true;
                        tagResult = Tag_CollectionItemInfo(parameters);
                        putCloseTag = false;
                        return;
                }
            else
                switch (tagName)
                {
                    // The closing createcollection tag pops a collection: the one named by
                    // collectionname if given, otherwise the top of the stack.
                    case "createcollection":
                        handled = true;
                        tagResult = Tag_DeleteCollection(parameters);
                        return;
                }

            // Unknown tags, and closing tags other than createcollection, fall through to here and
            // are left to the parser.
            handled = false;
            tagResult = string.Empty;
        }

        /// <summary>
        /// Parses text with the same handler and state; nested templates use this as well as
        /// outside callers.
        /// </summary>
        public string Parse(string expression)
        {
            return parser.Parse(expression);
        }

        /// <summary>
        /// SilentMode is set on the shared parser and not reset, so it also applies to later Parse
        /// calls. The file name goes straight to GetTemplate, so no templatesDir or extension is
        /// added.
        /// </summary>
        public string ParseTemplate(string templateFile, bool silentMode)
        {
            parser.SilentMode = silentMode;
            return parser.Parse(GetTemplate(templateFile));
        }

        /// <summary>
        /// Finds a collection whose Tag text matches collectionname, ignoring case. The scan runs
        /// from the bottom of the stack, so when names repeat the earliest pushed match wins;
        /// untagged collections are skipped. With null parameters, no collectionname or no match it
        /// returns the top of the stack, so an unknown name acts on the current collection. Throws
        /// when the stack is empty.
        /// </summary>
        private InShopCollection GetCollection(Hashtable parameters)
        {
            if (collections.Count == 0) throw new Exception("No any collection available!");

            InShopCollection collection = null;
            if(parameters != null)
                if (parameters.ContainsKey("collectionname"))
                {
                    foreach (InShopCollection col in collections)
                    {
                        if (col.Tag != null)
                            if (string.Compare(col.Tag.ToString(), parameters["collectionname"].ToString(), true) == 0)
                            {
                                collection = col;
                                break;
                            }
                    }
                }

            if (collection == null)
                collection = collections[collections.Count - 1];

            return collection;
        }
        
        /// <summary>
        /// Sums every parameter value that parses as a float, ignoring the rest, and writes the
        /// total in en-US form: a="2", b="3", c="x" gives "5". Text values are parsed with the
        /// current culture; en-US only affects values that are not already strings.
        /// </summary>
        private string Tag_Add(Hashtable parameters)
        {
            float total = 0;
            foreach (string key in parameters.Keys)
            {
                float temp = 0;
                if (float.TryParse(Convert.ToString(parameters[key], CultureInfo.GetCultureInfo("en-US")), out temp))
                    total += temp;
            }

            return total.ToString(CultureInfo.GetCultureInfo("en-US"));
        }

        /// <summary>
        /// Needs both x and y, else throws. When both parse as floats they compare as numbers,
        /// otherwise as text ignoring case: x="10", y="9" is false as numbers, while x="10",
        /// y="abc" compares the two as text and is true.
        /// </summary>
        private bool Tag_Less(Hashtable parameters)
        {
            if (parameters.ContainsKey("x") && parameters.ContainsKey("y"))
            {
                float x;
                if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x))
                {
                    float y;
                    if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y))
                        return x < y;
                }

                return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) < 0);
            }
            else throw (new Exception("Tag_Less - No all parameters!"));
        }

        /// <summary>
        /// Same numbers-then-text rule as Tag_Less, with &lt;=; x="B", y="b" is true because the
        /// text comparison ignores case.
        /// </summary>
        private bool Tag_LessEqual(Hashtable parameters)
        {
            if (parameters.ContainsKey("x") && parameters.ContainsKey("y"))
            {
                float x;
                if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x))
                {
                    float y;
                    if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y))
                        return x <= y;
                }

                return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) <= 0);
            }
            else throw (new Exception("Tag_LessEqual - No all parameters!"));

        }


        /// <summary>
        /// Same rule with ==, so "5" equals "5.0" as numbers and "ABC" equals "abc" as text.
        /// </summary>
        private bool Tag_Equal(Hashtable parameters)
        {
            if (parameters.ContainsKey("x") && parameters.ContainsKey("y"))
            {
                float x;
                if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x))
                {
                    float y;
                    if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y))
                        return x == y;
                }

                return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) == 0);
            }
            else throw (new Exception("Tag_Equal - No all parameters!"));
        }

        /// <summary>
        /// Same rule with &gt;. A single non-numeric side switches both to text, so x="9", y="10x"
        /// compares "9" with "10x" as text and is true.
        /// </summary>
        private bool Tag_Higher(Hashtable parameters)
        {
            if (parameters.ContainsKey("x") && parameters.ContainsKey("y"))
            {
                float x;
                if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x))
                {
                    float y;
                    if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y))
                        return x > y;
                }

                return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) > 0);
            }
            else throw (new Exception("Tag_Higher - No all parameters!"));
        }

        /// <summary>
        /// Same rule with &gt;=.
        /// </summary>
        private bool Tag_HigherEqual(Hashtable parameters)
        {
            if (parameters.ContainsKey("x") && parameters.ContainsKey("y"))
            {
                float x;
                if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x))
                {
                    float y;
                    if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y))
                        return x >= y;
                }

                return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) >= 0);
            }
            else throw (new Exception("Tag_HigherEqual - No all parameters!"));
        }

        /// <summary>
        /// True when the float value leaves a remainder after division by 2, so 3 and 2.5 both
        /// count as odd; non-numeric text returns false, and a missing value parameter throws.
        /// </summary>
        private bool Tag_Odd(Hashtable parameters)
        {
            if (parameters.ContainsKey("value"))
            {
                float x;
                if (float.TryParse(Convert.ToString(parameters["value"], CultureInfo.GetCultureInfo("en-US")), out x))
                    return (x % 2 != 0);
                else return false;
            }
            else throw (new Exception("Tag_Odd - No all parameters!"));
        }

        /// <summary>
        /// True only for whole even values: 4 is even, 2.5 is not. Non-numeric text returns false.
        /// </summary>
        private bool Tag_Even(Hashtable parameters)
        {
            if (parameters.ContainsKey("value"))
            {
                float x;
                if (float.TryParse(Convert.ToString(parameters["value"], CultureInfo.GetCultureInfo("en-US")), out x))
                    return (x % 2 == 0);
                else return false;
            }
            else throw (new Exception("Tag_Even - No all parameters!"));
        }

        private object Tag_GetObject(Hashtable parameters)
        {
            if (collections.Count == 0) throw new Exception("No any collection available!");

            InShopCollection collection = GetCollection(parameters);
            try
            {
                string name = null;
                if (parameters.ContainsKey("name"))
                    name = parameters["name"].ToString();

                double temp;
                // @@row yields RecNo plus an optional numeric offset as a double: RecNo 2 with
                // offset "1" gives 3, which gives templates one-based row numbers; an offset that
                // does not parse is ignored.
                if (string.Compare(name, "@@row", true) == 0)
                {
                    if (!parameters.ContainsKey("offset"))
                        return collection.RecNo;

                    if (Double.TryParse(parameters["offset"].ToString(), out temp))
                        return collection.RecNo + temp;
                    else
                        return collection.RecNo;

                }
                else
                {
                    // A cursor before the first row or past the last, e.g. on an empty collection,
                    // renders empty instead of indexing out of range.
                    if (collection.RecNo<0 || collection.RecNo >= collection.Count)
                        return string.Empty;

                    object tempObject = collection[collection.RecNo];

                    if (tempObject == null)
                        return string.Empty;

                    if (parameters.ContainsKey("format"))
                    {
                        tempObject = ((IInShopItem)tempObject).GetValue(name);
                        if (tempObject == null)
                            return string.Empty;

                        // A double equal to int.MinValue counts as an unset value and renders
                        // empty, as DateTime.MinValue does below.
                        if (tempObject is double)
                        {
                            if (Convert.ToDouble(tempObject) == int.MinValue)
                                return string.Empty;
                        }
                        
                        if (tempObject.GetType() == typeof(DateTime))
                        {
                            DateTime tmp_DateTime = (DateTime)tempObject;
                            if(tmp_DateTime == DateTime.MinValue)
                            {
                                return string.Empty;
                            }
                            else
                                return ((DateTime)tempObject).ToString(parameters["format"].ToString());
                        }

                        // All integral types share the Int64 formatter, so a pattern such as "000"
                        // pads 7 to "007" whatever the property's width.
                        if(tempObject.GetType() == typeof(short) || tempObject.GetType()== typeof(int) || tempObject.GetType()== typeof(long))
                            return Convert.ToInt64(tempObject).ToString(parameters["format"].ToString());

                        if(tempObject.GetType()== typeof(float) || tempObject.GetType()==typeof(double))
                            return Convert.ToDouble(tempObject).ToString(parameters["format"].ToString());

                        // For booleans the format holds two texts split on ';', the true text
                        // first: "Yes;No" renders true as Yes. With fewer than two non-empty
                        // parts, e.g. "Yes;", it falls back to True or False.
                        if (tempObject.GetType() == typeof(bool))
                        {
                            string[] splitted = parameters["format"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            if (splitted.Length >= 2)
                                return (bool)tempObject ? splitted[0] : splitted[1];
                            else return ((bool)tempObject).ToString(CultureInfo.GetCultureInfo("en-US"));
                        }

                        return tempObject.ToString();
                    }
                    else
                    {
                        // An empty name or "." returns the item object itself instead of one of
                        // its properties.
                        if (string.IsNullOrEmpty(name) || name==".")
                        {
                            return tempObject;
                        }
                        else
                        {					   
                            tempObject = ((IInShopItem)tempObject).GetValue(name);
                            if (tempObject == null)
                                return string.Empty;

                            return FormatObject(tempObject);
                        }
                    }
                }
            }
            catch (EPropertyNotFound)
            {
                return null;
            }
        }

        /// <summary>
        /// Turns a property value into text using the shared values as settings. int.MinValue as an
        /// int or double renders empty. Dates use DateTimeFormat, and DateTime.MinValue renders
        /// empty only when that setting exists. Floats and doubles use CurrencyFormat, and booleans
        /// Boolean.True or Boolean.False. Without the matching setting, the value's own ToString is
        /// used.
        /// </summary>
        private string FormatObject(object o)
        {
            if (o == null) return string.Empty;

            if (o is double)
            {
                if (Convert.ToDouble(o) == int.MinValue)
                    return string.Empty;
            }

            if (o is int)
            {
                if (Convert.ToInt32(o) == Int32.MinValue)
                    return string.Empty;
            }

            if (o.GetType() == typeof(DateTime))
            {
                if (values.ContainsKey("DateTimeFormat"))
                {
                    DateTime tmp_DateTime = (DateTime)o;
                    if (tmp_DateTime == DateTime.MinValue)
                    {
                        return string.Empty;
                    }
                    else
                        return ((DateTime)o).ToString(values["DateTimeFormat"].ToString());
                }
                else
                    return o.ToString();
            }

            if (o.GetType() == typeof(short) || o.GetType() == typeof(int) || o.GetType() == typeof(long))
                return o.ToString();

            if (o.GetType() == typeof(float) || o.GetType() == typeof(double))
                if(values.ContainsKey("CurrencyFormat"))
                    return Convert.ToDouble(o).ToString(values["CurrencyFormat"].ToString());
                else
                    return o.ToString();

            if (o.GetType() == typeof(bool))
            {
                if ((bool)o)
                {
                    if (values.ContainsKey("Boolean.True"))
                        return values["Boolean.True"].ToString();
                    else
                        return o.ToString();
                }
                else
                {
                    if (values.ContainsKey("Boolean.False"))
                        return values["Boolean.False"].ToString();
                    else
                        return o.ToString();
                }
            }

            return o.ToString();
        }

        /// <summary>
        /// Requires name and value. value names the property of the outer collection's current item
        /// that holds the inner collection, and name becomes its Tag so later tags can reach it
        /// through collectionname. A null property gives an empty collection, so the nested block
        /// renders no rows instead of failing. First resets the inner cursor before the push.
        /// </summary>
        private string Tag_CreateCollection(Hashtable parameters)
        {
            if (!parameters.ContainsKey("name"))
                throw new Exception("Unknown collection name!");

            if (!parameters.ContainsKey("value"))
                throw new Exception("Unknown object value!");

            if (collections.Count == 0) throw new Exception("No any collection available!");

            InShopCollection outerCollection = collections[collections.Count - 1];
            // A RecNo of -1 means the outer collection has no current item, so an empty inner
            // collection is pushed for the matching closing tag to remove.
            if (outerCollection.RecNo == -1)
            {
                InShopCollection emptyCollection = new InShopCollection();
                emptyCollection.First();
                emptyCollection.Tag = parameters["name"].ToString();
                collections.Add(emptyCollection);
                return string.Empty;
            }

            string value = parameters["value"].ToString();

            // The property must hold an InShopCollection; the cast throws for any other type.
            InShopCollection innerCollection = (InShopCollection) ((IInShopItem) outerCollection[outerCollection.RecNo]).GetValue(value);
            if (innerCollection == null) innerCollection = new InShopCollection();
            if (innerCollection != null)
            {
                innerCollection.First();
                innerCollection.Tag = parameters["name"].ToString();

                collections.Add(innerCollection);
            }

            return string.Empty;
        }

        /// <summary>
        /// Removes the named collection or the top one. Because GetCollection falls back to the
        /// top, a closing tag naming an unknown collection still pops the top. Throws when the
        /// stack is empty.
        /// </summary>
        private string Tag_DeleteCollection(Hashtable parameters)
        {
            InShopCollection collection = GetCollection(parameters);

            if (collection != null)
                collections.Remove(collection);

            return string.Empty;
        }

        /// <summary>
        /// next and prev output nothing; they only move the chosen collection's cursor, which later
        /// getobject tags read.
        /// </summary>
        private string Tag_Next(Hashtable parameters)
        {
            InShopCollection collection = GetCollection(parameters);
            collection.Next();

            return string.Empty;
        }

        private string Tag_Prev(Hashtable parameters)
        {
            InShopCollection collection = GetCollection(parameters);
            collection.Prev();

            return string.Empty;
        }

        /// <summary>
        /// Sets the cursor to 0 even on an empty collection, where getobject then renders empty.
        /// </summary>
        private string Tag_First(Hashtable parameters)
        {
            InShopCollection collection = GetCollection(parameters);
            collection.RecNo = 0;

            return string.Empty;
        }


        /// <summary>
        /// Sets the cursor to Count - 1, which is -1 for an empty collection.
        /// </summary>
        private string Tag_Last(Hashtable parameters)
        {
            InShopCollection collection = GetCollection(parameters);
            collection.RecNo = collection.Count - 1;

            return string.Empty;
        }

        private string GetTemplate(string templateFileName)
        {
            if (templates.ContainsKey(templateFileName))
                return templates[templateFileName].ToString();

            if(!File.Exists(templateFileName))
                templateFileName = templateFileName.Replace("\\" + userTemplatesDir,"");
            
            if (templates.ContainsKey(templateFileName))
                return templates[templateFileName].ToString();

            string tempStr = string.Empty;
            using (StreamReader reader = new StreamReader(templateFileName, Encoding.UTF8))
            {
                tempStr = reader.ReadToEnd();
            }
            // Cached under the name actually read, so a fallback file is later found by the second
            // lookup after the existence check.
            templates.Add(templateFileName, tempStr);
            return tempStr;
        }

        /// <summary>
        /// Renders the template named by the template parameter once per row of the chosen
        /// collection, each followed by a line break. RecNo moves to each row before parsing, so
        /// getobject inside the template reads that row. The cursor stays on the last row
        /// afterwards. An empty collection renders nothing, but the template is still loaded and
        /// must exist.
        /// </summary>
        private string Tag_ListCollection(Hashtable parameters)
        {
            InShopCollection collection = GetCollection(parameters);
            string file = Path.Combine(templatesDir, parameters["template"].ToString());

            if (Path.GetExtension(file) == string.Empty)
                file += templateFileNameExtension;

            StringBuilder sb = new StringBuilder();
            string template = GetTemplate(file);
            if (collection.Count > 0)
            {
                collection.RecNo = 0;
                for (int i = 0; i < collection.Count; i++)
                {
                    collection.RecNo = i;
                    sb.Append(Parse(template));
                    sb.AppendLine("");

                    // Raised after each row is rendered, only for the collection chosen by report
                    // and only when a handler is attached.
                    if (reportedCollection == collection && CollectionProgress != null)
                    {
                        CollectionProgress(this, reportMessage, collection.RecNo, collection.Count);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Classifies the current row for grid layouts; the column count comes from the shared
        /// value whose name is in colcountname. Checks run in order, so the first row is F and a
        /// row ending a grid line is LIIR even if it is also the last: 3 columns and 5 rows give F,
        /// I, LIIR, FIIR, L. A non-integer count renders empty, and zero makes the modulo throw
        /// after the first row.
        /// </summary>
        private string Tag_CollectionItemInfo(Hashtable parameters)
        {
            InShopCollection collection = GetCollection(parameters);
            if (collection == null) return string.Empty;

            int columns;
            if (int.TryParse(GetValue(parameters["colcountname"].ToString()), out columns))
            {
                if (collection.RecNo == 0)//first
                    return "F";
                else if ((collection.RecNo + 1) % columns == 0)//last in row
                    return "LIIR";
                else if (collection.RecNo % columns == 0)//first in row
                    return "FIIR";
                else if (collection.RecNo == collection.Count - 1)//last		
                    return "L";
                else
                    return "I";
            }
            else return string.Empty;
        }

        /// <summary>
        /// Inserts another template, parsed with the same collections and values unless noparse is
        /// "1", in which case its raw text is returned. The user-folder fallback applies only when
        /// UserTemplatesDir is set, and the extension is added after it.
        /// </summary>
        private string Tag_Include(Hashtable parameters)
        {
            if (!parameters.ContainsKey("template"))
                throw new Exception("No template defined!");

            string templateFullName = Path.Combine(templatesDir, parameters["template"].ToString());

            // The existence check adds the extension only when the name has none, as is done to
            // the name itself below.
            if (!File.Exists(Path.GetExtension(templateFullName) == string.Empty ? templateFullName + templateFileNameExtension : templateFullName) && !string.IsNullOrEmpty(UserTemplatesDir))
            {
                // Removes every "\" plus UserTemplatesDir segment, so the same name is looked up
                // without that folder.
                templateFullName = templateFullName.Replace("\\" + UserTemplatesDir, "");
            }

            if (Path.GetExtension(templateFullName) == string.Empty)
                templateFullName += templateFileNameExtension;

            if (parameters.ContainsKey("noparse") && parameters["noparse"].ToString() == "1")
                return GetTemplate(templateFullName);
            else
                return Parse(GetTemplate(templateFullName));
        }

        /// <summary>
        /// Picks a word form by count from texts split on ';'. Four forms cover 0, 1, above 1 and
        /// below 5, and the rest. Otherwise the first three cover 1, above 1 and below 5, and
        /// everything else including 0. Value 3 with "file;files;many files" gives files. A value
        /// that does not parse as a double renders empty.
        /// </summary>
        private string Tag_Decline(Hashtable parameters)
        {
            if (!parameters.ContainsKey("value") || !parameters.ContainsKey("texts"))
                throw new Exception("No all parameters defined!");

            double value = 0;
            if (double.TryParse(parameters["value"].ToString(), out value))
            {
                string[] parts = parameters["texts"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length == 4)
                {
                    if (value == 0) return parts[0];
                    else if (value == 1) return parts[1];
                    else if (value > 1 && value < 5) return parts[2];
                    else return parts[3];
                }
                else
                {
                    if (value == 1) return parts[0];
                    else if (value > 1 && value < 5) return parts[1];
                    else return parts[2];
                }
            }
            else return string.Empty;
        }

        /// <summary>
        /// Outputs the chosen collection's row count, whatever its cursor.
        /// </summary>
        private string Tag_RowsCount(Hashtable parameters)
        {
            InShopCollection collection = GetCollection(parameters);
            return collection.Count.ToString();
        }

        /// <summary>
        /// True whenever getobject would render nothing: a missing property, a row outside the
        /// collection, or a value treated as unset. Like getobject, it throws when the stack is
        /// empty.
        /// </summary>
        private bool Tag_IsObjectEmpty(Hashtable parameters)
        {
            object obj = Tag_GetObject(parameters);
            if (obj == null) return true;
            else if (obj.ToString() == string.Empty) return true;
            else return false;
        }

        /// <summary>
        /// Each report tag replaces the previous choice, so only one collection reports at a time;
        /// the message resets to empty when none is given.
        /// </summary>
        private void Tag_Report(Hashtable parameters)
        {
            reportedCollection = GetCollection(parameters);
            reportMessage = string.Empty;
            if (parameters.ContainsKey("message"))
                reportMessage = parameters["message"].ToString();
        }

        /// <summary>
        /// Echoes the value parameter, or nothing when it is absent.
        /// </summary>
        private string Tag_Write(Hashtable parameters)
        {
            if (parameters.ContainsKey("value"))
                return parameters["value"].ToString();
            else return string.Empty;
        }

        /// <summary>
        /// Adds or overwrites a shared value; nothing happens unless both name and value are given.
        /// </summary>
        private void Tag_SetValue(Hashtable parameters)
        {
            if (parameters.ContainsKey("name") && parameters.ContainsKey("value"))
            {
                if (values.ContainsKey(parameters["name"]))
                    values[parameters["name"]] = parameters["value"];
                else
                    values.Add(parameters["name"], parameters["value"]);
            }
        }

        /// <summary>
        /// A missing name and an unknown value both render empty, so a template cannot tell an
        /// unset value from an empty one.
        /// </summary>
        private string Tag_GetValue(Hashtable parameters)
        {
            if (parameters.ContainsKey("name"))
                if (values.ContainsKey(parameters["name"]))
                    return values[parameters["name"]].ToString();

            return string.Empty;
        }

        /// <summary>
        /// String-keyed lookup used internally, e.g. for the column count in collectioniteminfo.
        /// </summary>
        private string GetValue(string valueName)
        {
            if (values.ContainsKey(valueName))
                return values[valueName].ToString();
            else return string.Empty;
        }

        /// <summary>
        /// Renders the components of the top collection's current item, which must be an
        /// OrderedProduct, grouped by IDComponentGroup; collectionname is ignored. groupname gets
        /// the group name as {0} and is wrapped in groupnameformat. componentname gets the
        /// component name, and componentformat gets {0} that text, {1} catalogue number, {2} pieces
        /// with unit, {3}/{4} piece price without/with VAT, {5} VAT rate with %, {6}/{7} total
        /// without/with VAT.
        /// </summary>
        private string Tag_ShowComponents(Hashtable parameters)
        {
            InShopCollection collection = GetCollection(null);
            OrderedProduct product = (OrderedProduct)collection[collection.RecNo];

            StringBuilder sb = new StringBuilder();
            Hashtable groups = new Hashtable();

            // Each group maps to the indexes of its components in list order, so the group's first
            // index supplies its name.
            for (int i = 0; i <= product.ComponentOfOrderedProducts.Count - 1; i++)
            {
                List<int> pos = (List<int>)groups[product.ComponentOfOrderedProducts[i].IDComponentGroup];
                if (pos == null)
                {
                    pos = new List<int>();
                    groups.Add(product.ComponentOfOrderedProducts[i].IDComponentGroup, pos);
                }

                pos.Add(i);
            }

            // Groups come out in Hashtable order, which need not match the order the components
            // appear in; each key is unboxed as int.
            foreach (int key in groups.Keys)
            {
                ComponentOfOrderedProduct tmpComponentOfOp = product.ComponentOfOrderedProducts[((List<int>)groups[key])[0]];

                // The customer name is preferred and the merchant name used when it is empty, here
                // and for component and property names below.
                string componentGroupName = tmpComponentOfOp.ComponentGroupNameForCust;
                if (string.IsNullOrEmpty(componentGroupName))
                    componentGroupName = tmpComponentOfOp.ComponentGroupNameForMerch;

                sb.Append(string.Format(parameters["groupnameformat"].ToString(), string.Format(parameters["groupname"].ToString(), componentGroupName)));

                List<int> positions = (List<int>)groups[key];
                for (int i = 0; i <= positions.Count - 1; i++)
                {
                    tmpComponentOfOp = product.ComponentOfOrderedProducts[positions[i]];

                    string componentName = tmpComponentOfOp.OrderedProductBase.ProductNameForCust;
                    if (string.IsNullOrEmpty(componentName))
                        componentName = tmpComponentOfOp.OrderedProductBase.ProductNameForMerch;

                    // Pieces use DoubleFormat and all prices use CurrencyFormat when those values
                    // are set; the VAT rate always uses its default text.
                    sb.Append(string.Format(parameters["componentformat"].ToString(),
                        string.Format(parameters["componentname"].ToString(), componentName),
                        tmpComponentOfOp.OrderedProductBase.CatalogueNumber,
                        (values.ContainsKey("DoubleFormat") ? tmpComponentOfOp.OrderedProductBase.Pieces.ToString(values["DoubleFormat"].ToString()) : tmpComponentOfOp.OrderedProductBase.Pieces.ToString()) + " " + tmpComponentOfOp.OrderedProductBase.MeasurementUnit,
                        values.ContainsKey("CurrencyFormat") ? tmpComponentOfOp.OrderedProductBase.PiecePrice.ToString(values["CurrencyFormat"].ToString()) : tmpComponentOfOp.OrderedProductBase.PiecePrice.ToString(),
                        values.ContainsKey("CurrencyFormat") ? tmpComponentOfOp.OrderedProductBase.PiecePriceWithVAT.ToString(values["CurrencyFormat"].ToString()) : tmpComponentOfOp.OrderedProductBase.PiecePriceWithVAT.ToString(),
                        tmpComponentOfOp.OrderedProductBase.VATRateValue.ToString() + "%",
                        values.ContainsKey("CurrencyFormat") ? tmpComponentOfOp.OrderedProductBase.AllPiecesPrice.ToString(values["CurrencyFormat"].ToString()) : tmpComponentOfOp.OrderedProductBase.AllPiecesPrice.ToString(),
                        values.ContainsKey("CurrencyFormat") ? tmpComponentOfOp.OrderedProductBase.AllPiecesPriceWithVAT.ToString(values["CurrencyFormat"].ToString()) : tmpComponentOfOp.OrderedProductBase.AllPiecesPriceWithVAT.ToString()
                        ));

                    // Each decided property follows its component: decidedproductpropertiesname
                    // gets {0} the property name and {1} the merchant value passed through
                    // FormatObject, and the result is wrapped in decidedproductpropertiesformat.
                    for (int j = 0; j <= tmpComponentOfOp.OrderedProductBase.DecidedProductProperties.Count - 1; j++)
                    {
                        string value = FormatObject(tmpComponentOfOp.OrderedProductBase.DecidedProductProperties[j].ValueForMerch);

                        string complPropertyName = tmpComponentOfOp.OrderedProductBase.DecidedProductProperties[j].PropertyNameForCust;
                        if (string.IsNullOrEmpty(complPropertyName))
                            complPropertyName = tmpComponentOfOp.OrderedProductBase.DecidedProductProperties[j].PropertyNameForMerch;

                        sb.Append(string.Format(
                            parameters["decidedproductpropertiesformat"].ToString(),
                            string.Format(parameters["decidedproductpropertiesname"].ToString(), complPropertyName, value)
                        ));
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Maps a value to text through textvalues pairs, split on ';' and then on each pair's
        /// first '='. Keys and the value are trimmed and compared ignoring case; the first match
        /// wins and its text comes back untrimmed. Value " B " with "a=Alpha;b=Beta" gives Beta,
        /// and "a=x=y" gives x=y for a. Pairs without '=' are skipped. With no match, the trimmed
        /// defaultvalue or empty text is returned.
        /// </summary>
        private string Tag_CaseValue(Hashtable parameters)
        {
            if (parameters.ContainsKey("value") && parameters.ContainsKey("textvalues"))
            {
                string value = parameters["value"].ToString().Trim();
                string[] splitted = parameters["textvalues"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string pair in splitted)
                {
                    int i = pair.IndexOf('=');
                    if (i > -1)
                        if (string.Compare(value, pair.Substring(0, i).Trim(), true) == 0)
                            return pair.Substring(i + 1);
                }

                if (parameters.ContainsKey("defaultvalue"))
                    return parameters["defaultvalue"].ToString().Trim();
                else return string.Empty;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Setting this stops the tag handler and passes the same flag to the parser. Parsing never
        /// clears it, so it must be set back to false before this instance renders again.
        /// </summary>
        public bool Cancelled
        {
            get { return cancelled; }
            set
            {
                cancelled = value;
                parser.Cancelled = value;
            }
        }

    }    
}
