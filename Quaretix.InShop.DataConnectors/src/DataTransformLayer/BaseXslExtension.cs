/*
 * Supplies helper functions shaped for XSLT stylesheets: string comparison, joining, splitting and
 * trimming, boolean and number parsing, current-date formatting, and loading a side XML document
 * as a node iterator. Every public method takes and returns simple strings, numbers, booleans or
 * an XPathNodeIterator. Most methods keep no state. The state they do share is the used-value list
 * filled by IsValueNotUse and the Route and related context objects assigned through the
 * properties. Route must be set before SetDiscardTargetDataFile is called, since that method
 * writes straight onto it.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Globalization;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
  public class BaseXslExtension
  {
    private Transform _transform;
    private TransformElement _transformElement;
    private Route _route;
    private RouteElement _routeElement;
    private List<string> valueUseTempTable = new List<string>();     //ukládá používané hodnoty pomocí IsValueNotUse

    public Transform Transform
    {
      get { return _transform; }
      set { _transform = value; }
    }

    public TransformElement TransformElement
    {
      get { return _transformElement; }
      set { _transformElement = value; }
    }

    public Route Route
    {
      get { return _route; }
      set { _route = value; }
    }

    public RouteElement RouteElement
    {
      get { return _routeElement; }
      set { _routeElement = value; }
    }

    /// <summary>
    /// Writes onto the assigned Route object, so the setting outlives this call; with Route unset
    /// this throws NullReferenceException.
    /// </summary>
    public void SetDiscardTargetDataFile(bool value)
    {
      Route.DiscardTargetDataFile = value;
    }

    /// <summary>
    /// Never returns normally: the reason text becomes the message of a DataTransformException.
    /// </summary>
    public void ThrowDataTransformException(string reason)
    {
      throw new DataTransformException(reason);
    }

    /// <summary>
    /// Case-insensitive mode lowercases with the current culture and treats null as empty, so
    /// (null, "", false) gives true. Case-sensitive mode uses ==, so (null, "", true) gives false.
    /// </summary>
    public bool IsStringEquals(string source, string test, bool caseSensitive)
    {
      if (!caseSensitive)
        return (source ?? string.Empty).ToLower() == (test ?? string.Empty).ToLower();
      else
        return source == test;
    }

    /// <summary>
    /// Formats local time with the current culture; an invalid format string throws
    /// FormatException.
    /// </summary>
    public string GetDateTimeNow(string format)
    {
      return DateTime.Now.ToString(format);
    }

    /// <summary>
    /// Uses the current culture's default pattern, so the text differs between machines with
    /// different regional settings.
    /// </summary>
    public string GetDateTimeNow()
    {
      return DateTime.Now.ToString();
    }

    /// <summary>
    /// Parses with the current culture before reformatting, so the input must follow that culture's
    /// date rules; unparsable text throws FormatException.
    /// </summary>
    public string DateTimeFormat(string dateTime, string format)
    {
      return DateTime.Parse(dateTime).ToString(format);
    }

    /// <summary>
    /// Null or empty gives false, and "true"/"false" in any letter case go through bool.TryParse.
    /// Any other text must be an integer, where only 1 gives true ("0" and "2" give false), and
    /// text such as "yes" throws FormatException.
    /// </summary>
    public bool GetBoolean(string expression)
    {
      if (string.IsNullOrEmpty(expression))
        return false;
      else
      {
        bool result;
        if (bool.TryParse(expression, out result))
          return result;
        else
          return int.Parse(expression) == 1;
      }
    }

    /// <summary>
    /// Logická negace
    /// </summary>
    public bool Not(string expression)
    {
      // Inherits GetBoolean's rules, so null or empty gives true and text that is neither boolean
      // nor integer throws.
      bool resultBool = !GetBoolean(expression);
      return resultBool;
    }

    /// <summary>
    /// Invariant culture fixes '.' as the decimal point: "1.5" gives 1.5, while the comma in "1,5"
    /// is read as a group separator, giving 15. Null gives 0, and the method is virtual, so a
    /// subclass may override the parsing.
    /// </summary>
    public virtual double GetNumber(string number)
    {
      return Convert.ToDouble(number, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Unlike GetBoolean, only "true" or "false" (any case) are accepted, so "1" throws
    /// FormatException; null or empty gives 0.
    /// </summary>
    public int GetBooleanAsInteger(string expression)
    {
      if (string.IsNullOrEmpty(expression))
        return 0;
      else
        return bool.Parse(expression) ? 1 : 0;
    }

    /// <summary>
    /// Fixed overloads of two to five arguments forward to one params helper.
    /// </summary>
    public string StringCombine(string string1, string string2)
    {
      return stringCombine(string1, string2);
    }

    public string StringCombine(string string1, string string2, string string3)
    {
      return stringCombine(string1, string2, string3);
    }

    public string StringCombine(string string1, string string2, string string3, string string4)
    {
      return stringCombine(string1, string2, string3, string4);
    }

    public string StringCombine(string string1, string string2, string string3, string string4, string string5)
    {
      return stringCombine(string1, string2, string3, string4, string5);
    }

    /// <summary>
    /// Same arities as StringCombine, but the pieces are joined by single spaces and empty pieces
    /// are skipped.
    /// </summary>
    public string StringCombineWithSpace(string value1, string value2)
    {
      return stringCombineWithSpace(value1, value2);
    }

    public string StringCombineWithSpace(string value1, string value2, string value3)
    {
      return stringCombineWithSpace(value1, value2, value3);
    }

    public string StringCombineWithSpace(string value1, string value2, string value3, string value4)
    {
      return stringCombineWithSpace(value1, value2, value3, value4);
    }

    public string StringCombineWithSpace(string value1, string value2, string value3,
                                         string value4, string value5)
    {
      return stringCombineWithSpace(value1, value2, value3, value4, value5);
    }

    /// <summary>
    /// A space is added only when both the text built so far and the next piece are non-empty. So
    /// ("a", "", "b") gives "a b" and ("", "b") gives "b", with no leading or doubled spaces.
    /// Whitespace-only pieces count as non-empty.
    /// </summary>
    private string stringCombineWithSpace(params string[] values)
    {
      string result = string.Empty;
      if (values != null)
      {
        foreach (string s in values)
        {
          if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(s))
            result += " ";
          result += s;
        }
      }
      return result;
    }

    /// <summary>
    /// Plain concatenation; null pieces append nothing, so ("a", null, "b") gives "ab".
    /// </summary>
    private string stringCombine(params string[] values)
    {
      string result = string.Empty;
      if (values != null)
      {
        foreach (string s in values)
        {
          result += s;
        }
      }
      return result;
    }

    public string StringCombineWithSeparator(string separator, string value1, string value2)
    {
      return stringCombineWithSeparator(separator, value1, value2);
    }

    public string StringCombineWithSeparator(string separator, string value1, string value2,
                                             string value3)
    {
      return stringCombineWithSeparator(separator, value1, value2, value3);
    }

    public string StringCombineWithSeparator(string separator, string value1, string value2,
                                             string value3, string value4)
    {
      return stringCombineWithSeparator(separator, value1, value2, value3, value4);
    }

    public string StringCombineWithSeparator(string separator, string value1, string value2,
                                             string value3, string value4, string value5)
    {
      return stringCombineWithSeparator(separator, value1, value2, value3, value4, value5);
    }

    /// <summary>
    /// Same skipping rule as stringCombineWithSpace but with a caller-chosen separator, so ("-",
    /// "a", null, "b") gives "a-b".
    /// </summary>
    private string stringCombineWithSeparator(string separator, params string[] values)
    {
      string result = string.Empty;
      if (values != null)
      {
        foreach (string s in values)
        {
          if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(s))
            result += separator;
          result += s;
        }
      }
      return result;
    }


    /// <summary>
    /// Uses string.Format with the current culture; a format that refers to an index beyond the
    /// supplied arguments throws FormatException.
    /// </summary>
    public string StringFormat(string format, string arg) { return string.Format(format, arg); }

    public string StringFormat(string format, string arg1, string arg2)
    {
      return string.Format(format, arg1, arg2);
    }

    /// <summary>
    /// Empty pieces are dropped before indexing, so ("a;;b", ";", 1) gives "b". Every failure,
    /// including a null source or an index outside the pieces, is caught and returns an empty
    /// string.
    /// </summary>
    public string GetWord(string source, string separator, int index)
    {
      try
      {
        return source.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries)[index];
      }
      catch
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Trims before testing, so "  " gives false here. IsNullOrEmpty, which does not trim, also
    /// gives false for it, so the two methods are not exact opposites.
    /// </summary>
    public bool IsNotNullOrEmpty(string expression)
    {
      if (!string.IsNullOrEmpty(expression))
        expression = expression.Trim();
      return !string.IsNullOrEmpty(expression);
    }

    public bool IsNullOrEmpty(string expression)
    {
      return string.IsNullOrEmpty(expression);
    }

    /// <summary>
    /// Only null or empty is replaced; whitespace-only input is returned unchanged.
    /// </summary>
    public string IsNotNullOrEmptyUseDefault(string testExpression, string defaultValue)
    {
      return string.IsNullOrEmpty(testExpression) ? defaultValue : testExpression;
    }

    /// <summary>
    /// Drops empty pieces like GetWord but lets errors through: an index past the last piece throws
    /// IndexOutOfRangeException and a null expression throws NullReferenceException.
    /// </summary>
    public string Split(string expression, string separator, int index)
    {
      string[] parts = expression.Split(new string[] { separator },
                                        StringSplitOptions.RemoveEmptyEntries);
      return parts[index];
    }

    /// <summary>
    /// Keeps empty pieces, so ("a;;b", ";", 1) gives "" and index 2 gives "b".
    /// </summary>
    public string SplitExact(string expression, string separator, int index)
    {
      string[] parts = expression.Split(new string[] { separator }, StringSplitOptions.None);
      return parts[index];
    }

    /// <summary>
    /// Only an index at or past the end maps to an empty string; a negative index still throws.
    /// </summary>
    public string SplitOrEmpty(string expression, string separator, int index)
    {
      string[] parts = expression.Split(new string[] { separator },
                                        StringSplitOptions.RemoveEmptyEntries);
      if (index < parts.Length)
        return parts[index];
      else
        return string.Empty;
    }

    /// <summary>
    /// Keeps empty pieces like SplitExact and maps an index past the end to an empty string.
    /// </summary>
    public string SplitExactOrEmpty(string expression, string separator, int index)
    {
      string[] parts = expression.Split(new string[] { separator }, StringSplitOptions.None);
      if (index < parts.Length)
        return parts[index];
      else
        return string.Empty;
    }

    /// <summary>
    /// Odstraní ze začátku a konce textu bílé znaky
    /// </summary>
    public string Trim(string expression)
    {
      // Null becomes an empty string instead of throwing.
      return (expression ?? string.Empty).Trim();
    }

    /// <summary>
    /// Převede text na lowercase
    /// </summary>
    public string ToLower(string expression)
    {
      return (expression ?? string.Empty).ToLower();
    }

    /// <summary>
    /// Nahraje dokument a pomocí zadaného XPath vybere NodeIterator
    /// </summary>
    public XPathNodeIterator LoadDocument(string path, string xpath)
    {
      // Defaults to rethrowing load and XPath errors.
      return LoadDocument(path, xpath, true);
    }

    public XPathNodeIterator LoadDocument(string path, string xpath, bool throwException)
    {
      XPathNodeIterator result;
      try
      {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external resources that the document refers to, such as a DTD, are not
        // fetched during Load.
        doc.XmlResolver = null;
        doc.Load(path);
        result = doc.CreateNavigator().Select(xpath);
      }
      catch (Exception exc)
      {
        // The message goes to the console in both outcomes, before the rethrow or the fallback.
        Console.WriteLine(exc.Message);
        if (throwException)
          throw;
        else
          result = new XmlDocument().CreateNavigator().Select("/");
      }
      return result;
    }

    /// <summary>
    /// Zkontroluje, zda testovaná hodnota nebyla již v rámci jedné instance extenze použita,
    /// pokud ne, uloží si ji jako použitou a vrací true
    /// </summary>
    /// <param name="tableName">Jméno tabulky, ve které se hodnota používá.</param>
    /// <param name="value">Testovaná hodnota.</param>
    /// <returns>True, pokud hodnota ještě nebyla použita; false, pokud již byla použita.</returns>
    public bool IsValueNotUse(string tableName, string value)
    {
      if (string.IsNullOrEmpty(tableName))
        throw new ArgumentNullException("tableName");

      // The key joins table and value with a hyphen, e.g. ("orders", "42") gives "orders-42". The
      // first call with that key stores it and returns true; every later call on this instance
      // returns false. A null value gives "orders-".
      string tableValue = string.Format("{0}-{1}", tableName, value);
      if (valueUseTempTable.Contains(tableValue) == true)
        return false;
      else
      {
        valueUseTempTable.Add(tableValue);
        return true;
      }
    }
  }
}
