/*
 * Models web font choices for CSS font-family settings. A WebFontFamily holds one font's name,
 * descriptions and stylesheet URL, a WebFontFamilyList groups a primary font with its fallbacks,
 * and ListWebFontFamilyList holds all such lists. LoadFromXml builds the lists from font elements
 * whose family, url and alternatives attributes give the primary name, its URL and a
 * comma-separated fallback list, and SaveToXml writes them back in the same shape. Fonts whose URL
 * is a Google Fonts stylesheet query get a fixed description and can have that query split apart.
 */
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  /// <summary>
  /// Families[0] is the primary font and the rest are fallbacks; AlternativeNames, UpdateWith,
  /// SaveToXml and ContainsName rely on that order.
  /// </summary>
  public class WebFontFamilyList
  {
    public WebFontFamilyList()
    {
      Families = new List<WebFontFamily>();
    }

    public string Title { get; set; }

    public string Names => getNamesList();

    public string AlternativeNames => getNamesList(1);

    public List<WebFontFamily> Families { get; private set; }

    public string Description => getDescription();

    public string ShortDescription => getShortDescription();

    private string getNamesList()
    {
      return getNamesList(0);
    }

    /// <summary>
    /// Joins names from fromIndex onward with a comma and space, wrapping names that contain a
    /// space in double quotes; for Open Sans and Arial, index 0 gives "Open Sans", Arial and index
    /// 1 gives Arial, while an empty list gives an empty string.
    /// </summary>
    private string getNamesList(int fromIndex)
    {
      string result = string.Empty;
      if (Families != null)
        for (int i = fromIndex; i < Families.Count; i++)
        {
          WebFontFamily fontFamily = Families[i];
          if (result != string.Empty)
            result += ", ";
          if (fontFamily.Name.Contains(" "))
          {
            result += "\"" + fontFamily.Name + "\"";
          }
          else
            result += fontFamily.Name;
        }
      return result;
    }

    /// <summary>
    /// The first family with a non-empty Description wins; a family without one but with a Google
    /// Fonts URL yields the fixed text instead, and families with neither are passed over.
    /// </summary>
    private string getDescription()
    {
      if (Families != null)
      {
        foreach (WebFontFamily family in Families)
        {
          if (!string.IsNullOrEmpty(family.Description))
            return family.Description;
          else if (!string.IsNullOrEmpty(family.Url))
          {
            if (family.isGoogleFont())
              return "Google web font";
          }
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// Same search as getDescription, over ShortDescription.
    /// </summary>
    private string getShortDescription()
    {
      if (Families != null)
      {
        foreach (WebFontFamily family in Families)
        {
          if (!string.IsNullOrEmpty(family.ShortDescription))
            return family.ShortDescription;
          else if (!string.IsNullOrEmpty(family.Url))
          {
            if (family.isGoogleFont())
              return "Google web font";
          }
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// The entry count must match Families, then each trimmed entry loses one matching pair of
    /// quotes and is compared by position, ignoring case. Blank entries are counted but not
    /// compared, so "Arial, " matches any two-font list whose first name is Arial.
    /// </summary>
    internal bool Equals(string familiesList)
    {
      string[] families = familiesList.Split(',');
      if (families.Length != Families.Count)
        return false;

      for (int i = 0; i < families.Length; i++)
      {
        string s = families[i];
        string fontName = s.Trim();
        if (!string.IsNullOrEmpty(fontName))
        {
          char firstChar = fontName[0];
          char lastChar = fontName[fontName.Length - 1];
          if ((firstChar == '\"' || firstChar == '\'') && lastChar == firstChar && fontName.Length > 1)
          {
            fontName = fontName.Substring(1, fontName.Length - 2);
          }

          if (fontName.ToLower() != Families[i].Name.ToLower())
          {
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Keeps the existing primary font object, so its descriptions survive, copies only the Url of
    /// the other list's primary font, and replaces every fallback with the other list's fallbacks;
    /// if either list is empty nothing changes.
    /// </summary>
    internal void UpdateWith(WebFontFamilyList newFamily)
    {
      if (Families.Count == 0 || newFamily.Families.Count == 0)
        return;

      WebFontFamily familyToUpdate = Families[0];
      WebFontFamily updateFrom = newFamily.Families[0];

      familyToUpdate.Url = updateFrom.Url;

      Families.Clear();
      Families.Add(familyToUpdate);

      for (int i = 1; i < newFamily.Families.Count; i++)
      {
        Families.Add(newFamily.Families[i]);
      }
    }
  }

  public class ListWebFontFamilyList : List<WebFontFamilyList>
  {
    /// <summary>
    /// Returns the trimmed text of the first node matching the XPath, or defValue when none
    /// matches.
    /// </summary>
    private static string getXmlValue(XmlNode node, string path, string defValue)
    {
      XmlNode selNode = node.SelectSingleNode(path);
      if (selNode != null)
      {
        return selNode.InnerText.Trim();
      }
      else
        return defValue;
    }

    private static string getXmlValue(XmlNode node, string path)
    {
      return getXmlValue(node, path, string.Empty);
    }

    /// <summary>
    /// A name starting with @ becomes an attribute on node, any other name a child element created
    /// when missing, and an existing match just gets its text replaced; node must belong to a
    /// document, since new nodes come from OwnerDocument.
    /// </summary>
    private static void setXmlValue(XmlNode node, string name, string value)
    {
      XmlNode childNode = node.SelectSingleNode(name);
      if (childNode == null)
      {
        if (name.StartsWith("@"))
        {
          string attrName = name.Substring(1);
          childNode = node.OwnerDocument.CreateAttribute(attrName);
          childNode.InnerText = value;

          node.Attributes.SetNamedItem(childNode);
          return;
        }
        else
        {
          childNode = node.OwnerDocument.CreateElement(name);
          node.AppendChild(childNode);
        }
      }

      childNode.InnerText = value;
    }

    /// <summary>
    /// Replaces the whole collection; font elements with an empty family attribute are skipped.
    /// Fallbacks are split at commas, trimmed and unquoted, and blanks are dropped, so a missing
    /// alternatives attribute adds none.
    /// </summary>
    internal void LoadFromXml(XmlNode fontsNode, Dictionary<string, WebFontFamily> predefinedFonts)
    {
      Clear();

      XmlNodeList fonts = fontsNode.SelectNodes("font");
      foreach (XmlNode fontNode in fonts)
      {
        string family = getXmlValue(fontNode, "@family");
        if (!string.IsNullOrEmpty(family))
        {
          WebFontFamilyList familyList = new WebFontFamilyList();
          WebFontFamily webFontFamily = new WebFontFamily(family);

          webFontFamily.Url = getXmlValue(fontNode, "@url");

          familyList.Title = webFontFamily.Name;

          string alternatives = getXmlValue(fontNode, "@alternatives");
          familyList.Families.Add(webFontFamily);
          string[] alternativeFonts = alternatives.Split(',');
          foreach (string alternativeFont in alternativeFonts)
          {
            string s = WebFontFamily.removeQuotes(alternativeFont.Trim());
            if (string.IsNullOrEmpty(s))
              continue;
            // A known fallback is the shared instance from predefinedFonts, not a new object.
            WebFontFamily font = getFont(s, predefinedFonts);

            familyList.Families.Add(font);
          }

          Add(familyList);
        }
      }

      // Freshly loaded data counts as unchanged.
      HasChanges = false;
    }

    bool hasChanges = false;
    public bool HasChanges
    {
      get
      {
        return hasChanges;
      }
      set
      {
        hasChanges = value;
      }
    }

    /// <summary>
    /// Lookup uses the lower-cased name, so predefinedFonts must be keyed in lower case; unknown
    /// names, or a null dictionary, give a new font with only a name.
    /// </summary>
    private WebFontFamily getFont(string familyName, Dictionary<string, WebFontFamily> predefinedFonts)
    {
      if (predefinedFonts != null)
      {
        if (predefinedFonts.ContainsKey(familyName.ToLower()))
          return predefinedFonts[familyName.ToLower()];
      }

      WebFontFamily webFontFamily = new WebFontFamily(familyName);
      return webFontFamily;
    }

    /// <summary>
    /// Clears the children and attributes of fontsNode first, then writes one font element per
    /// non-empty list; the quotes AlternativeNames puts around names with spaces are removed by
    /// removeQuotes on the next LoadFromXml.
    /// </summary>
    internal void SaveToXml(XmlNode fontsNode)
    {
      fontsNode.RemoveAll();

      foreach (WebFontFamilyList font in this)
      {
        if (font.Families.Count > 0)
        {
          XmlNode fontNode = fontsNode.OwnerDocument.CreateElement("font");

          setXmlValue(fontNode, "@family", font.Families[0].Name);
          setXmlValue(fontNode, "@url", font.Families[0].Url);
          setXmlValue(fontNode, "@alternatives", font.AlternativeNames);

          fontsNode.AppendChild(fontNode);
        }
      }
    } //SaveToXml

    /// <summary>
    /// Case-sensitive match on a list's Title or its primary font's name.
    /// </summary>
    internal bool ContainsName(string name)
    {
      foreach (WebFontFamilyList item in this)
      {
        if ((item.Title == name) || ((item.Families.Count > 0) && (item.Families[0].Name == name)))
        {
          return true;
        }
      }
      return false;
    } //ContainsName

    /// <summary>
    /// Lists match only when both Title and the full quoted Names string are equal.
    /// </summary>
    public bool Contains(WebFontFamilyList family)
    {
      foreach (WebFontFamilyList item in this)
      {
        if ((item.Title == family.Title) && (item.Names == family.Names))
          return true;
      }
      return false;
    }
  }

  public class WebFontFamily
  {
    public string Name { get; set; }

    public string Description { get; set; }

    public string ShortDescription { get; set; }

    public string Url { get; set; }

    public WebFontFamily(string name, string shortDescription, string description, string url)
    {
      Name = removeQuotes(name);
      ShortDescription = shortDescription;
      Description = description;
      Url = url;
    }

    public WebFontFamily(string name)
      : this(name, string.Empty, string.Empty, string.Empty)
    { }

    public WebFontFamily(string name, string shortDescription)
      : this(name, shortDescription, string.Empty, string.Empty)
    { }

    public WebFontFamily(string name, string shortDescription, string description)
      : this(name, shortDescription, description, string.Empty)
    { }

    /// <summary>
    /// Strips one pair of quotes only when both ends carry the same quote character, so 'Arial'
    /// becomes Arial while a mixed pair or a lone quote is returned unchanged; null and empty pass
    /// through.
    /// </summary>
    public static string removeQuotes(string value)
    {
      if (!string.IsNullOrEmpty(value) && value.Length >= 2)
      {
        char firstChar = value[0];
        char lastChar = value[value.Length - 1];
        if ((firstChar == lastChar) && (firstChar == '\"' || firstChar == '\''))
          return value.Substring(1, value.Length - 2);
      }
      return value;
    }

    internal bool isGoogleFont()
    {
      if (!string.IsNullOrEmpty(Url))
        return Url.StartsWith("http://fonts.googleapis.com/css?family=") || Url.StartsWith("https://fonts.googleapis.com/css?family=");
      else
        return false;
    }

    /// <summary>
    /// Returns the text after ?family= up to the first &amp;, so a query of
    /// family=Roboto:400&amp;subset=latin gives Roboto:400; the 8 skips the length of ?family=.
    /// Other URLs are returned whole.
    /// </summary>
    internal string getGoogleFamilyDef()
    {
      if (isGoogleFont())
      {
        string parts = Url.Substring(Url.IndexOf("?family=") + 8);
        string[] partsArr = parts.Split('&');
        return partsArr[0];
      }
      else
        return Url;
    }

    /// <summary>
    /// Collects the &amp;-separated parameters after the family value, subset=latin in the same
    /// example; empty for URLs that are not Google Fonts queries.
    /// </summary>
    internal List<string> getGoogleOtherUrlParts()
    {
      List<string> result = new List<string>();
      if (isGoogleFont())
      {
        string parts = Url.Substring(Url.IndexOf("?family=") + 8);
        string[] partsArr = parts.Split('&');
        for (int i = 1; i < partsArr.Length; i++)
        {
          result.Add(partsArr[i]);
        }
      }

      return result;
    }
  }
}
