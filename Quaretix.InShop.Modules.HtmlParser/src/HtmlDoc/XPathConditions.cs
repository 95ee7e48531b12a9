/*
 * Evaluates the value side of XPath conditions over parsed HTML nodes. createInstance turns an
 * expression string into a typed XPathValue. It tries, in order, a single-quoted string, an
 * integer, a float, one of four known functions and, failing all of these, an XPath expression.
 * Function arguments go through createInstance again, so calls can nest. Each getValue evaluates
 * against the node passed in, so one parsed value can be reused across many nodes.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public abstract class XPathConditionTreeItem
    {
        public abstract bool match(HtmlTagNode htmlTag);
    }

    internal abstract class XPathValue
    {
        protected enum ValueTypeEnum
        {
            STRING_CONST,
            NUMBER_CONST,
            FUNCTION,
            XPATH
        }

        protected XPathValue()
        {

        }

        protected ValueTypeEnum _type = ValueTypeEnum.STRING_CONST;

        public abstract object getValue(HtmlTagNode tag);

        /// <summary>
        /// Examples: "'abc'" gives the string abc, "12" an integer, "1.5" a float (parsed with the
        /// current culture) and "count(//a)" a function. "//a", or an unknown call such as
        /// "foo(x)", becomes an XPath expression because a failed function parse falls through.
        /// </summary>
        public static XPathValue createInstance(string value)
        {
            if (value.StartsWith("'") && value.EndsWith("'"))
            {
                XPathString xps = new XPathString(value);
                return xps;
            }

            int i;
            // Integers are tried first so that whole numbers stay int.
            if (int.TryParse(value.Trim(), out i))
            {
                return new XPathIntNumber(i);
            }

            float f;
            if (float.TryParse(value.Trim(), out f))
            {
                return new XPathFloatNumber(f);
            }

            XPathFunction xpf;
            if (XPathFunction.TryParse(value, out xpf))
            {
                return xpf;
            }

            XPathValueXPath xpValue = new XPathValueXPath(value);
            return xpValue;
        }

        public string getStringValue(HtmlTagNode tag)
        {
            object o = getValue(tag);
            return Functions.AsString(o);
        }
    }

    internal class XPathString : XPathValue
    {
        private string _value;

        public XPathString(string value):base()
        {
            _value = value;
            _type = ValueTypeEnum.STRING_CONST;
            // A matching pair of double or single quotes is stripped; a value whose ends do not
            // match is kept as given.
            if (!string.IsNullOrEmpty(_value))
            {
                char first = _value[0];
                if (first == '"' || first == '\'')
                {
                    char check = first;
                    char last = _value[_value.Length - 1];
                    if (last == check)
                    {
                        _value = _value.Substring(1, _value.Length - 2);
                    }
                }
            }
        }

        public override object getValue(HtmlTagNode tag)
        {
            return _value;
        }
    }

    internal class XPathIntNumber : XPathValue
    {
        private int _value = short.MinValue;

        public XPathIntNumber(int value)
        {
            _value = value;
            _type = ValueTypeEnum.NUMBER_CONST;
        }

        public override object getValue(HtmlTagNode tag)
        {
            return _value;
        }
    }

    internal class XPathFloatNumber : XPathValue
    {
        private double _value = double.NaN;

        public XPathFloatNumber(double value)
        {
            _value = value;
            _type = ValueTypeEnum.NUMBER_CONST;
        }

        public override object getValue(HtmlTagNode tag)
        {
            return _value;
        }
    }

    internal class XPathValueXPath:XPathValue
    {
        private string _xpath = null;

        public XPathValueXPath(string value):base()
        {
            _xpath = value;
            _type = ValueTypeEnum.XPATH;
        }

        /// <summary>
        /// Result type depends on the match count. No match gives an empty string, one match gives
        /// its inner text, and several matches give the HtmlNodeList. count() on an HtmlTag selects
        /// the nodes itself, so it does not rely on this.
        /// </summary>
        public override object getValue(HtmlTagNode tag)
        {
            if (tag is HtmlTag)
            {
                HtmlTag tagPath = tag as HtmlTag;
                HtmlNodeList resultCollection = tagPath.SelectNodes(_xpath);
                if (resultCollection.Count == 0)
                    return string.Empty;
                else
                if (resultCollection.Count == 1)
                {
                    return resultCollection[0].innerText;
                }
                else
                    return resultCollection;
            }
            else
            {
                // Other node kinds look up only the first match.
                HtmlNode resultNode = tag.SelectSingleNode(_xpath);
                if (resultNode is HtmlTag)
                {
                    HtmlTag tmp = resultNode as HtmlTag;
                    return tmp.innerText;
                }
                else
                if (resultNode is HtmlText && !(resultNode is HtmlRemark) && !(resultNode is HtmlWhitespace))
                {
                    return (resultNode as HtmlText).value;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Unlike getValue, this returns null for no match or for a comment or whitespace match,
        /// and it returns a tag's inner text even when several nodes match.
        /// </summary>
        public object getFirstValue(HtmlTagNode tag)
        {
            HtmlNode resultNode = tag.SelectSingleNode(_xpath);
            if (resultNode != null)
            {
                if (resultNode is HtmlTag)
                {
                    return resultNode.innerText;
                }
                else
                    if (resultNode is HtmlText && !(resultNode is HtmlRemark) && !(resultNode is HtmlWhitespace))
                    return (resultNode as HtmlText).value;
            }
            return null;
        }

        public string xpath { get { return _xpath; } }
    }

    internal class XPathFunction:XPathValue
    {

        private string _functionName = null;
        private List<XPathValue> _arguments = null;

        public XPathFunction(string value):base()
        {
            string s = value;
            // parts[0] is taken as the function name and parts[1] as the bracketed argument list.
            string [] parts = Functions.SplitByBrackets(s, true, false);
            if (parts.Length > 1)
            {
                _functionName = parts[0].ToLower();
                // Any name outside isKnownFunction throws, and TryParse turns that into false.
                if (!isKnownFunction(_functionName))
                    throw new UnknownFunctionException(_functionName);
                _type = ValueTypeEnum.FUNCTION;
                _arguments = new List<XPathValue>();

                string args = Functions.RemoveBrackets(parts[1]);

                // Each argument is parsed by createInstance, so concat(text(//h1), ' - ', //title)
                // gets a function, a string and an XPath argument.
                string[] argParts = Functions.SplitBySeparatorUseBracketing(args, ",", true);
                foreach (var item in argParts)
                {
                    string argItem = Functions.RemoveBrackets(item, '(', ')');
                    XPathValue argvalue = createInstance(argItem);
                    if (argvalue != null)
                    {
                        _arguments.Add(argvalue);
                    }
                }
            }
            else
            {
                // With no argument part, _functionName is still null, so the message ends with an
                // empty name.
                throw new UnknownFunctionException(_functionName);
            }
        }

        private static bool isKnownFunction(string funcName)
        {
            // This list must match the cases in getValue; a name added here but not there
            // evaluates to an empty string.
            string[] s = new string[] { "count", "concat", "text", "number" };
            int i = Functions.IndexInArray(s, funcName);
            return i >= 0;
        }

        public static bool TryParse(string value, out XPathFunction function)
        {
            // Any exception during parsing, not only UnknownFunctionException, makes this return
            // false.
            try
            {
                XPathFunction f = new XPathFunction(value);
                function = f;
                return true;
            }
            catch (Exception)
            {
                function = null;
                return false;
            }
        }

        public override object getValue(HtmlTagNode tag)
        {
            switch (_functionName)
            {
                case "count":
                    return getFuncCount(tag);

                case "text":
                    return getFuncText(tag);

                case "concat":
                    return getFuncConcat(tag);

                case "number":
                    return getFuncNumber(tag);

                default:
                    return string.Empty;
            }
        }

        private int getFuncCount(HtmlTagNode tag)
        {
            if (_arguments != null && _arguments.Count > 0)
            {
                // An XPath argument on an HtmlTag counts every match directly. Any other argument,
                // or a node that is not a tag, goes through getValue, where string and number
                // results count as 0; only an HtmlNodeList result is counted.
                if (_arguments[0] is XPathValueXPath && tag is HtmlTag)
                {
                    return (tag as HtmlTag).SelectNodes((_arguments[0] as XPathValueXPath).xpath).Count;
                }
                object o = _arguments[0].getValue(tag);
                if (o is HtmlNodeList)
                {
                    return (o as HtmlNodeList).Count;
                }
            }
            return 0;
        }

        private string getFuncText(HtmlTagNode tag)
        {
            if (_arguments != null && _arguments.Count > 0)
                return _arguments[0].getStringValue(tag);
            else
                return string.Empty;
        }

        private double getFuncNumber(HtmlTagNode tag)
        {
            if (_arguments != null && _arguments.Count > 0)
            {
                // Only an XPath argument is evaluated, using its first match. Any other kind of
                // argument, no match, or text that double.TryParse rejects gives NaN.
                if (_arguments[0] is XPathValueXPath)
                {
                    object o = (_arguments[0] as XPathValueXPath).getFirstValue(tag);
                    double n;
                    if (double.TryParse((string)o, out n))
                        return n;
                }
            }
            return double.NaN;
        }

        private string getFuncConcat(HtmlTagNode tag)
        {
            string result = string.Empty;
            // _arguments is always set once the constructor succeeds, because it otherwise throws,
            // so no null check is needed here.
            foreach (var item in _arguments)
            {
                result += item.getStringValue(tag);
            }
            return result;
        }
    }

    public class UnknownFunctionException : Exception
    {
        /// <summary>
        /// The message is a fixed prefix followed by the function name.
        /// </summary>
        public UnknownFunctionException(string msg) : base("Neznámá funkce v XPath: " +msg)
        {
        }
    }
}
