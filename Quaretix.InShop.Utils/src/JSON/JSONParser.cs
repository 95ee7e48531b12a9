/*
 * Turns JSON text into JSONObject instances and object arrays by running a StringTokenizer through
 * hand-written state machines. There are two paths. Parse with splitParts cuts a top-level object
 * into name and raw value text pairs for JSONObject.AddItem. Parse2 and the public ParseArray
 * instead drive recursive readObject and readArray calls that build finished values and pass each
 * completed nested object to an optional ReportProgressDelegate. The recursive readers share one
 * tokenizer: each is entered just after its opening bracket has been consumed and returns just
 * after consuming the matching closing one, so the caller resumes at the next token. The internal
 * ParseArray and addItemToList split bracket-less array text and recurse into Parse or ParseArray
 * for nested items.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Quaretix.InShop.Utils.JSON
{
    public static class JSONParser
    {
        #region Public methods

        /// <summary>
        /// Called only by the Parse2 and public ParseArray paths, after a nested object has been
        /// fully read, so inner objects are reported before the objects that contain them. For an
        /// object held in a property, path is the parent path plus "/" and the name as read (before
        /// its quotes are stripped), and index is -1. For an object inside an array, path is the
        /// array's own path and index is the position the element takes.
        /// </summary>
        public delegate void ReportProgressDelegate(string path, JSONObject parsedObject, int index);

        /// <summary>
        /// Returns null only when the file does not exist. A read failure is swallowed and leaves
        /// text empty, so Parse2 then throws ArgumentException rather than returning null. Content
        /// that is not wrapped in braces raises JSONParseException.
        /// </summary>
        public static JSONObject ParseFromFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                string text = string.Empty;
                try
                {
                    text = File.ReadAllText(filePath);
                }
                catch { }

                JSONObject retVal = Parse2(text);
                return retVal;

            }
            return null;
        }

        /// <summary>
        /// Same contract as ParseFromFile, but the file is read asynchronously through a
        /// StreamReader. Only the read is awaited; parsing with Parse2 then runs synchronously.
        /// </summary>
        public static async System.Threading.Tasks.Task<JSONObject> ParseFromFileAsync(string filePath)
        {
            if (File.Exists(filePath))
            {
                string text = string.Empty;
                try
                {
                    using (FileStream fs = File.OpenRead(filePath))
                    {
                        using (StreamReader sr = new System.IO.StreamReader(fs))
                        {
                            text = await sr.ReadToEndAsync();
                        }
                    }


                }
                catch { }

                JSONObject retVal = Parse2(text);
                return retVal;
            }
            return null;
        }


        #region Jednoduchá verze

        /// <summary>
        /// Jednoduchá verze
        /// </summary>
        /// <param name="jsonText"></param>
        /// <returns></returns>
        public static JSONObject Parse(string jsonText)
        {
            // Whitespace-only or empty input throws ArgumentException. Text that does not start
            // with '{' and end with '}' after trimming throws JSONParseException.
            if (string.IsNullOrEmpty(jsonText) || string.IsNullOrEmpty(jsonText.Trim())) throw new ArgumentException("jsonText cannot be empty");
            jsonText = jsonText.Trim();
            if (!jsonText.StartsWith("{") || !jsonText.EndsWith("}")) throw new JSONParseException("Opening or closing bracket missing");

            // Both outer braces are removed because splitParts expects the bare member list.
            // Values stay as raw text and are handed to AddItem unconverted.
            string stripped = jsonText.Substring(1, jsonText.Length - 2).Trim();

            List<KeyValuePair<string, string>> properties = splitParts(stripped);

            JSONObject result = new JSONObject();
            foreach (KeyValuePair<string, string> kvp in properties)
            {
                result.AddItem(kvp.Key, kvp.Value);
            }
            return result;
        }

        #endregion

        #region Normálmí verze

        public static JSONObject Parse2(string jsonText)
        {
            // Same as the overload below with no progress callback.
            return Parse2(jsonText, null);
        }

        public static JSONObject Parse2(string jsonText, ReportProgressDelegate onProgress)
        {

            // Same input validation as Parse; the difference lies in how the body is read.
            if (string.IsNullOrEmpty(jsonText) || string.IsNullOrEmpty(jsonText.Trim())) throw new ArgumentException("jsonText cannot be empty");
            jsonText = jsonText.Trim();
            if (!jsonText.StartsWith("{") || !jsonText.EndsWith("}")) throw new JSONParseException("Opening or closing bracket missing");

            // Only the opening brace is dropped. readObject expects to start after '{' and ends at
            // the closing '}', so that brace must stay in the token stream. Anything after the
            // first brace that closes the object is left unread.
            string stripped = jsonText.Substring(1).Trim();
            StringTokenizer tokenizer = new StringTokenizer(stripped);
            // These tokenizer settings are repeated in splitParts and the public ParseArray, so
            // all three paths see the same token kinds.
            tokenizer.QuoteString = true;
            tokenizer.SymbolChars = new char[] { ',', '{', '}', '[', ']', ':' };
            tokenizer.IgnoreWhiteSpace = true;
            tokenizer.IgnoreEscapeQuotationInQuoteString = true;

            // The top-level object is returned, not reported; onProgress sees only nested objects.
            JSONObject result = readObject(tokenizer, string.Empty, onProgress);

            return result;
        }

        /// <summary>
        /// Převod na pole. Tady je onProgress pro čtení položek z CSV
        /// </summary>
        /// <param name="jsonText"></param>
        /// <param name="onProgress"></param>
        /// <returns></returns>
        public static Array ParseArray(string jsonText, ReportProgressDelegate onProgress)
        {

            // Array counterpart of Parse2: the trimmed text must start with '[' and end with ']',
            // otherwise JSONParseException is thrown.
            if (string.IsNullOrEmpty(jsonText) || string.IsNullOrEmpty(jsonText.Trim())) throw new ArgumentException("jsonText cannot be empty");
            jsonText = jsonText.Trim();
            if (!jsonText.StartsWith("[") || !jsonText.EndsWith("]")) throw new JSONParseException("Opening or closing bracket missing");

            // As in Parse2, only the opening bracket is removed so readArray can see and consume
            // the closing ']'. Top-level object elements are reported with an empty path and their
            // index.
            string stripped = jsonText.Substring(1).Trim();
            StringTokenizer tokenizer = new StringTokenizer(stripped);
            tokenizer.QuoteString = true;
            tokenizer.SymbolChars = new char[] { ',', '{', '}', '[', ']', ':' };
            tokenizer.IgnoreWhiteSpace = true;
            tokenizer.IgnoreEscapeQuotationInQuoteString = true;

            Array result = readArray(tokenizer, string.Empty, onProgress);

            return result;
        }

        #endregion

        #region Privámí tvorba Parts

        /// <summary>
        /// Splits bare object content into (name, raw value) pairs without converting any value. A
        /// name is the concatenation of tokens up to ':', and a value runs to the next top-level
        /// ','. Nested objects and arrays are copied as text with their brackets. A name wrapped in
        /// double quotes loses those quotes; the value keeps its token text as is.
        /// </summary>
        private static List<KeyValuePair<string, string>> splitParts(string text)
        {
            List<KeyValuePair<string, string>> retval = new List<KeyValuePair<string, string>>();

            StringTokenizer tokenizer = new StringTokenizer(text);
            tokenizer.QuoteString = true;
            tokenizer.SymbolChars = new char[] { ',', '{', '}', '[', ']', ':' };
            tokenizer.IgnoreWhiteSpace = true;
            tokenizer.IgnoreEscapeQuotationInQuoteString = true;

            // object_state and level track a brace-delimited value and its depth; array_state and
            // array_level do the same for brackets. Only the kind that opened the value is
            // counted, so inside an object value brackets are simply copied, and the reverse holds
            // for an array value.
            bool object_state = false;
            int level = 0;

            bool array_state = false;
            int array_level = 0;

            bool valueStart = false;
            Token token = null;
            bool nameState = true;
            bool valueState = false;
            KeyValuePair<string, string> item;
            string name = string.Empty;
            StringBuilder valueBuilder = new StringBuilder();

            // Ends on an EOF token or when the tokenizer returns null. Members still pending at
            // that point are flushed after the loop.
            while ((token = tokenizer.Next()) != null)
            {
                if (token.Kind == TokenKind.EOF)
                {
                    break;
                }
                else
                {
                    if (valueState)
                    {
                        if (object_state)
                        {
                            // Every token, including the closing brace, is copied into the value.
                            // With "a":{"b":{"c":1}},"d":2 the value for a becomes {"b":{"c":1}}:
                            // level climbs 1, 2, then falls 1, 0, and only then can a ',' end the
                            // member. With whitespace ignored, the copy is compacted.
                            valueBuilder.Append(token.Value);
                            if (token.Kind == TokenKind.Symbol)
                            {
                                if (token.Value == "}")
                                {
                                    level--;
                                    if (level == 0)
                                    {
                                        object_state = false;
                                    }
                                    else
                                    {
                                        //tyto závorky jsou místní a nikam se nepropisují
                                    }
                                }
                                else if (token.Value == "{")
                                {
                                    level++;
                                }
                                else
                                {
                                    //tokeny které nic neřeší
                                }
                            }
                            else
                            {
                                //tokeny které nic neřeší
                            }


                        }
                        else if (array_state)
                        {
                            // Same depth tracking as the object case, counting only '[' and ']'.
                            valueBuilder.Append(token.Value);
                            if (token.Kind == TokenKind.Symbol)
                            {
                                if (token.Value == "]")
                                {
                                    array_level--;
                                    if (array_level == 0)
                                    {
                                        array_state = false;
                                    }
                                    else
                                    {
                                        //tyto závorky jsou místní a nikam se nepropisují
                                    }
                                }
                                else if (token.Value == "[")
                                {
                                    array_level++;
                                }
                                else
                                {
                                    //tokeny které nic neřeší
                                }
                            }
                            else
                            {
                                //tokeny které nic neřeší
                            }
                        }
                        else
                        {
                            //valueState, kde nějaké informace už byly
                            switch (token.Kind)
                            {
                                // At the top level of a value, '{' or '[' may only start the
                                // value. If text has already been collected, JSONParseException is
                                // thrown. Other symbols such as ':', '}' or ']' match no case and
                                // are dropped.
                                case TokenKind.Symbol:
                                    switch (token.Value[0])
                                    {
                                        case '{':
                                            if (valueBuilder.Length > 0) throw new JSONParseException("Invalid char '{' in value " + valueBuilder.ToString() + " of property " + name);

                                            // The builder is restarted with the opening bracket so
                                            // that the copied value is a complete bracketed text.
                                            valueBuilder = new StringBuilder("{");

                                            object_state = true;
                                            level = 1;
                                            // read object
                                            break;
                                        case '[':
                                            if (valueBuilder.Length > 0) throw new JSONParseException("Invalid char '[' in value " + valueBuilder.ToString() + " of property " + name);

                                            valueBuilder = new StringBuilder("[");
                                            array_state = true;
                                            array_level = 1;
                                            break;
                                        case ',':
                                            //konec jedné vlastnosti

                                            valueState = false;
                                            // A top-level ',' closes the member: the pair is
                                            // stored and the name and builder are reset for the
                                            // next member. An empty value such as "a":, is stored
                                            // as an empty string without complaint.
                                            nameState = true;
                                            if (!string.IsNullOrEmpty(name) && name.StartsWith("\"") && name.EndsWith("\"")) name = name.Substring(1, name.Length - 2);

                                            item = new KeyValuePair<string, string>(name, valueBuilder.ToString());
                                            retval.Add(item);
                                            name = string.Empty;
                                            valueBuilder = new StringBuilder();
                                            break;
                                    }
                                    break;
                                default:
                                    // Non-symbol tokens, scalars and quoted strings alike, are
                                    // appended as raw token text.
                                    valueBuilder.Append(token.Value);
                                    break;
                            }




                        }
                    }
                    else
                    {
                        //name state
                        if (token.Kind == TokenKind.EOL)
                        {
                            // Line-end tokens are skipped only while reading a name; in a value
                            // they fall into the default append.
                            continue;
                        }
                        else if (token.Kind == TokenKind.Symbol)
                        {
                            if (token.Value == ":")
                            {
                                // The first ':' ends the name. Until then every other token,
                                // including symbols such as '{' or ',', is concatenated into the
                                // name.
                                nameState = false;
                                valueState = true;
                                valueBuilder = new StringBuilder();
                            }
                            else
                            {
                                //any other symbol
                                name += token.Value;
                            }
                        }
                        else
                        {
                            name += token.Value;
                        }
                    }
                }
            }
            // The last member has no trailing comma, so it is flushed here. An empty body or a
            // trailing comma leaves name empty and adds nothing. A name with no ':' is added with
            // an empty value.
            if (!string.IsNullOrEmpty(name))
            {
                if (!string.IsNullOrEmpty(name) && name.StartsWith("\"") && name.EndsWith("\"")) name = name.Substring(1, name.Length - 2);

                item = new KeyValuePair<string, string>(name, valueBuilder.ToString());
                retval.Add(item);

            }

            return retval;
        }


        #endregion

        #region Privámí Reads


        /// <summary>
        /// Reads one object's members from the shared tokenizer, which must sit just after '{', and
        /// returns once the matching '}' is consumed. Nested objects and arrays recurse into
        /// readObject and readArray with an extended path. Quoted values are unescaped strings;
        /// other value text goes through JSONObject.CastValue. Members are collected in source
        /// order and passed to the JSONObject constructor.
        /// </summary>
        private static JSONObject readObject(StringTokenizer tokenizer, string parentPath, ReportProgressDelegate onProgress)
        {

            bool valueStarted = false;
            int level = 0;
            bool array_state = false;
            int array_level = 0;
            Token token = null;
            bool nameState = true;
            bool valueState = false;
            bool finalObject = false;
            KeyValuePair<string, object> item;
            string name = string.Empty;
            string valueText = string.Empty;
            JSONObject retval = null;
            List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();
            // valueObject holds the finished value of the current member, and valueFounded records
            // that a quoted string supplied it, which keeps the value text away from CastValue.
            object valueObject = null;

            bool valueFounded = false;

            // The loop ends when finalObject is set by '}' in a value, on a '}' while a name is
            // expected (through break), or when the tokenizer returns null.
            while (!finalObject && (token = tokenizer.Next()) != null)
            {
                if (token.Kind == TokenKind.EOF)
                {
                    // Reaching the end of the text before the closing brace throws FormatException
                    // with the token's line and column.
                    throw new System.FormatException("Neočekávaný konec textu, chybí '}'. Řádek: " + token.Line + ", sloupec: " + token.Column);
                }
                else
                {
                    if (valueState)
                    {
                        //valueState, kde nějaké informace už byly
                        if (array_state)
                        {
                            if (token.Value == "'")
                            {
                                valueObject += "\"";
                                //toto není string !!!
                                array_state = false;
                            }
                            else
                            {
                                valueText += token.Value;
                                valueFounded = true;
                            }
                        }
                        else
                        {
                            switch (token.Kind)
                            {
                                case TokenKind.Symbol:
                                    switch (token.Value[0])
                                    {
                                        case '{':
                                            // jedná se o položku - vnitřní objekt
                                            string objectPath = parentPath + "/" + name; //bacha může bít null
                                            // The recursive call consumes the nested object up to
                                            // and including its '}', so the next token here is the
                                            // ',' or '}' after it. The object is reported only
                                            // after it is complete, with index -1.
                                            JSONObject jo = readObject(tokenizer, objectPath, onProgress);
                                            valueObject = jo;
                                            RaiseOnProgress(objectPath, jo, -1, onProgress);
                                            valueText = "JSONObject";
                                            break;
                                        case '[':
                                            //array
                                            string arrayPath = parentPath + "/" + name; //bacha může bít null
                                            // The array itself is not reported; readArray reports
                                            // the objects inside it.
                                            valueObject = readArray(tokenizer, arrayPath, onProgress);
                                            valueText = string.Empty;
                                            break;
                                        case '}':
                                            // The member being read is still pending; it is added
                                            // after the loop.
                                            finalObject = true;
                                            break;
                                        case ',':
                                            // Ends a member. If no quoted string or nested value
                                            // was seen, the collected text is converted, e.g. the
                                            // token true becomes CastValue("true"). An empty value
                                            // such as "a":, throws FormatException.
                                            valueState = false;
                                            nameState = true;
                                            if (!string.IsNullOrEmpty(name) && name.StartsWith("\"") && name.EndsWith("\"")) name = name.Substring(1, name.Length - 2);
                                            if (!valueFounded && valueObject == null)
                                            {
                                                if (!string.IsNullOrEmpty(valueText))
                                                    valueObject = JSONObject.CastValue(valueText);
                                                else
                                                    throw new System.FormatException("Neočekávaný znak ',', chybí hodnota vlastnosti " + name + ". Řádek: " + token.Line + ", sloupec: " + token.Column);
                                            }

                                            item = new KeyValuePair<string, object>(name, valueObject);
                                            items.Add(item);
                                            name = string.Empty;
                                            // Reset to an empty string here, but the next ':'
                                            // resets it to null before any value is read.
                                            valueObject = string.Empty;
                                            break;
                                    }
                                    break;
                                case TokenKind.QuotedString:
                                    // Outer quotes are removed and escapes are resolved. Other
                                    // tokens that follow in the same value only add to valueText
                                    // and do not replace this string.
                                    valueText = token.Value;
                                    if (!string.IsNullOrEmpty(valueText) && valueText.StartsWith("\"") && valueText.EndsWith("\"")) valueText = valueText.Substring(1, valueText.Length - 2);
                                    valueText = JSONObject.UnescapeCharacters(valueText);
                                    valueObject = valueText;
                                    valueFounded = true;
                                    break;
                                case TokenKind.EOL:
                                    break;
                                default:
                                    // Unquoted scalar text is built from every non-symbol token in
                                    // the value until the member ends.
                                    valueText += token.Value;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        //name state
                        if (token.Kind == TokenKind.Symbol)
                        {
                            // Names must be quoted strings. Any symbol other than ':' or '}', and
                            // any token kind other than whitespace, line end or quoted string,
                            // throws FormatException. ':' clears the value state for the new
                            // member.
                            if (token.Value == ":")
                            {
                                //konec name state
                                nameState = false;
                                valueState = true;
                                valueText = string.Empty;
                                valueObject = null;
                                valueFounded = false;
                            }
                            else if (token.Value == "}")
                            {
                                // A '}' where a name is expected ends the object without adding a
                                // member. This covers {} and a trailing comma before the closing
                                // brace.
                                name = string.Empty;
                                break;
                            }
                            else throw new System.FormatException("Neočekávaný znak '" + token.Value + "', na řádku " + token.Line + ", sloupec: " + token.Column + ". Je očekáván identifikátor v uvozovkách.");
                        }
                        else if (token.Kind == TokenKind.WhiteSpace || token.Kind == TokenKind.EOL)
                        {
                            continue;
                        }
                        else if (token.Kind == TokenKind.QuotedString) name = token.Value;
                        else throw new System.FormatException("Neočekávaný text '" + token.Value + "', na řádku " + token.Line + ", sloupec: " + token.Column + ". Je očekáván identifikátor v uvozovkách.");
                    }
                }
            }
            // Flushes the last member, which ends at '}' rather than ','. It gets the same
            // conversion and empty-value check as the comma path.
            if (!string.IsNullOrEmpty(name))
            {
                if (!string.IsNullOrEmpty(name) && name.StartsWith("\"") && name.EndsWith("\"")) name = name.Substring(1, name.Length - 2);
                if (!valueFounded && valueObject == null)
                {
                    if (!string.IsNullOrEmpty(valueText))
                        valueObject = JSONObject.CastValue(valueText);
                    else
                    {
                        // token is null only when the tokenizer ran out, so no position is
                        // available for the message.
                        if (token != null) throw new System.FormatException("Neočekávaný konec objektu, chybí hodnota vlastnosti " + name + ". Řádek: " + token.Line + ", sloupec: " + token.Column);
                        else throw new System.FormatException("Neočekávaný konec objektu");
                    }
                }


                item = new KeyValuePair<string, object>(name, valueObject);
                items.Add(item);

            }

            // Members are passed in the order they appeared in the text.
            retval = new JSONObject(items);

            return retval;
        }

        /// <summary>
        /// Ručně volá delegáta. Jedna se spíš o vyvolání události. Ale protože je to za běhu potřeba aby bylo možné načítat po kouskách.
        /// Hlavně z nějakého zdroje velkých CSV/JSON a podobných kolekcí
        /// </summary>
        /// <param name="path"></param>
        /// <param name="jsonObject"></param>
        /// <param name="index"></param>
        /// <param name="onProgress"></param>
        private static void RaiseOnProgress(string path, JSONObject jsonObject, int index, ReportProgressDelegate onProgress)
        {
            if (onProgress != null)
            {
                onProgress(path, jsonObject, index);
            }
        }

        /// <summary>
        /// Reads array elements from the shared tokenizer, which must sit just after '[', until ']'
        /// is consumed. Object and array elements recurse. A quoted element becomes an unescaped
        /// string; other element text goes through CastValue.
        /// </summary>
        private static Array readArray(StringTokenizer tokenizer, string parentPath, ReportProgressDelegate onProgress)
        {
            List<object> items = new List<object>();

            bool valueStarted = false;
            int level = 0;
            bool array_state = true;
            int array_level = 0;
            Token token = null;
            bool nameState = true;
            bool valueState = false;
            bool finalObject = false;
            KeyValuePair<string, string> item;
            string name = string.Empty;
            object itemValue = null;
            string valueText = string.Empty;
            bool valueFounded = false;



            // Unlike readObject, an EOF token here just ends the array without an error.
            while (!finalObject && (token = tokenizer.Next()) != null)
            {
                if (token.Kind == TokenKind.EOF)
                {
                    break;
                }
                else
                {

                    if (valueStarted)
                    {
                        if (token.Value == "'")
                        {
                            valueText += "\"";
                            valueStarted = false;
                        }
                        else
                        {
                            valueText += token.Value;
                            valueFounded = true;
                        }
                    }
                    else
                    {
                        //valueState, kde nějaké informace už byly

                        switch (token.Kind)
                        {
                            case TokenKind.Symbol:
                                switch (token.Value[0])
                                {
                                    case '{':
                                        // Members of an element object get the path of this array
                                        // plus "/[]". The element itself is reported under the
                                        // array's own path, with items.Count as its index: the
                                        // third element is reported with index 2 before it is
                                        // added at the following ','.
                                        string parentObj = parentPath + "/[]";
                                        JSONObject jo = readObject(tokenizer, parentObj, onProgress);
                                        itemValue = jo;

                                        RaiseOnProgress(parentPath, jo, items.Count, onProgress);
                                        break;
                                    case '[':
                                        //array
                                        itemValue = readArray(tokenizer, parentPath + "/[]", onProgress);
                                        break;
                                    case ']':
                                        finalObject = true;
                                        break;
                                    case ',':

                                        // A quoted element stays a string, and other text goes
                                        // through CastValue. With nothing collected, null is
                                        // added, so [1,,2] yields CastValue("1"), null,
                                        // CastValue("2").
                                        if (itemValue == null)
                                        {
                                            if (valueFounded) itemValue = valueText;
                                            else if (!string.IsNullOrEmpty(valueText))
                                                itemValue = JSONObject.CastValue(valueText);
                                        }

                                        items.Add(itemValue);
                                        name = string.Empty;
                                        // Per-element state is cleared so the next element starts
                                        // fresh.
                                        itemValue = null;
                                        valueText = string.Empty;
                                        valueFounded = false;

                                        break;
                                }
                                break;
                            case TokenKind.QuotedString:
                                valueFounded = true;
                                valueText = token.Value;
                                // Quotes are stripped and escapes resolved exactly as for object
                                // member values.
                                if (!string.IsNullOrEmpty(valueText) && valueText.StartsWith("\"") && valueText.EndsWith("\"")) valueText = valueText.Substring(1, valueText.Length - 2);
                                valueText = JSONObject.UnescapeCharacters(valueText);
                                itemValue = valueText;
                                break;
                            case TokenKind.EOL:
                                break;
                            default:
                                valueText += token.Value;
                                break;
                        }

                    }
                }
            }
            // The last element has no trailing comma, so it is added here. [] and a trailing comma
            // add nothing. For [1,2], "1" is added at the ',' and "2" at this point.
            if (itemValue != null || !string.IsNullOrEmpty(valueText))
            {

                if (itemValue == null && !string.IsNullOrEmpty(valueText))
                {
                    if (valueFounded) itemValue = valueText;
                    else itemValue = JSONObject.CastValue(valueText);
                }

                items.Add(itemValue);

            }


            // Returned as object[] typed as Array; elements are JSONObject, nested Array, string
            // or CastValue results.
            return items.ToArray();
        }

        #endregion



        /// <summary>
        /// Takes array content without its outer brackets and splits it on top-level commas. Brace
        /// and bracket items are captured whole by depth counting, and single-quoted items are
        /// rewritten with double quotes. Each raw item goes to addItemToList, which converts it.
        /// </summary>
        internal static object[] ParseArray(string text)
        {
            List<object> items = new List<object>();

            StringTokenizer tokenizer = new StringTokenizer(text);
            // Only the escape option is set here; quoting, symbol characters and whitespace stay
            // at the tokenizer's defaults, unlike the other methods.
            tokenizer.IgnoreEscapeQuotationInQuoteString = true;


            Token token;

            StringBuilder valueBuilder = new StringBuilder();

            bool object_state = false;
            int level = 0;

            bool array_state = false;
            int array_level = 0;

            bool quote_state = false;

            while ((token = tokenizer.Next()) != null && token.Kind != TokenKind.EOF)
            {

                if (object_state)
                {
                    // Copies tokens until the brace that returns level to 0; brackets inside are
                    // copied without counting.
                    valueBuilder.Append(token.Value);
                    if (token.Kind == TokenKind.Symbol)
                    {
                        if (token.Value == "}")
                        {
                            level--;
                            if (level == 0)
                            {
                                object_state = false;
                            }
                            else
                            {
                                //tyto závorky jsou místní a nikam se nepropisují
                            }
                        }
                        else if (token.Value == "{")
                        {
                            level++;
                        }
                        else
                        {
                            //tokeny které nic neřeší
                        }
                    }
                    else
                    {
                        //tokeny které nic neřeší
                    }
                }
                else if (array_state)
                {
                    // Copies tokens until the bracket that returns array_level to 0; braces inside
                    // are copied without counting.
                    valueBuilder.Append(token.Value);
                    if (token.Kind == TokenKind.Symbol)
                    {
                        if (token.Value == "]")
                        {
                            array_level--;
                            if (array_level == 0)
                            {
                                array_state = false;
                            }
                            else
                            {
                                //tyto závorky jsou místní a nikam se nepropisují
                            }
                        }
                        else if (token.Value == "[")
                        {
                            array_level++;
                        }
                        else
                        {
                            //tokeny které nic neřeší
                        }
                    }
                    else
                    {
                        //tokeny které nic neřeší
                    }
                }
                else if (quote_state)
                {
                    // Inside a single-quoted item, tokens are copied until the next "'" symbol,
                    // which is written as '"'. So 'abc' reaches CastValue as "abc".
                    if (token.Value == "'")
                    {
                        valueBuilder.Append("\"");
                        quote_state = false;
                    }
                    else
                    {
                        valueBuilder.Append(token.Value);
                    }
                }
                else
                {
                    if (token.Kind == TokenKind.Symbol)
                    {
                        switch (token.Value[0])
                        {
                            // A nested object may only start an item; text before it throws
                            // JSONParseException. The same applies to '[' and "'" below.
                            case '{':
                                if (valueBuilder.Length > 0) throw new JSONParseException("Invalid char '{' in array item " + (valueBuilder.ToString()??""));

                                valueBuilder = new StringBuilder("{");
                                object_state = true;
                                level = 1;
                                break;
                            case '[':
                                if (valueBuilder.Length > 0) throw new JSONParseException("Invalid char '[' in array item " + valueBuilder.ToString());

                                valueBuilder = new StringBuilder("[");
                                array_state = true;
                                array_level = 1;
                                break;
                            case '\'':
                                if (valueBuilder.Length > 0) throw new JSONParseException("Invalid char \"'\" in array item " + valueBuilder.ToString());

                                quote_state = true;
                                valueBuilder = new StringBuilder("\"");
                                break;
                            case ',':
                                // Each top-level comma flushes the builder. An empty item between
                                // two commas is passed on as an empty string.
                                addItemToList(items, valueBuilder.ToString());
                                valueBuilder = new StringBuilder();
                                break;
                        }
                    }
                    else
                    {
                        valueBuilder.Append(token.Value);
                    }
                }
            }
            // The trailing item has no comma after it, so it is flushed here if any text remains.
            if (valueBuilder.Length > 0) addItemToList(items, valueBuilder.ToString());

            return items.ToArray();
        }

        /// <summary>
        /// Chooses the conversion from the item's outer characters. Braces go to the simple Parse,
        /// brackets are stripped and passed back to the internal ParseArray, and anything else goes
        /// to CastValue.
        /// </summary>
        private static void addItemToList(List<object> List, string item)
        {
            if (item != null && item.StartsWith("{") && item.EndsWith("}"))
            {
                JSONObject jsonObject = Parse(item);
                List.Add(jsonObject);
            }
            else if (item != null && item.StartsWith("[") && item.EndsWith("]"))
            {
                // The brackets are removed because the internal ParseArray expects bare array
                // content.
                string arrayString = item.Substring(1, item.Length - 2);
                Object[] array = ParseArray(arrayString);
                List.Add(array);
            }
            else
            {
                Object value = JSONObject.CastValue(item);
                List.Add(value);
            }
        }

        #endregion
    }

    public class JSONOptions
    {
        public bool OneLineString = false;
    }
}
