using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
  /// <summary>
  /// nacita definice viditelnosti objektu ze souboru options.xml a testuje je
  /// </summary>
  public class TemplateOptionsProvider
  {
    /// <summary>
    /// nacte options.xml... musi byt nasledne testovano zda byl uspesny (Loaded)
    /// </summary>
    /// <param name="fileName"></param>
    public bool Load(string fileName)
    {
      // A fresh document is made on every call, but loaded is never reset here, so a later call
      // with a missing file still returns true and queries then run against an empty document.
      _optionsXml = new XmlDocument();
      // With no resolver, loading does not fetch external DTDs or entities referenced by the file.
      _optionsXml.XmlResolver = null;

      if (File.Exists(fileName))
      {
        // A malformed file throws XmlException here, and loaded stays as it was.
        _optionsXml.Load(fileName);
        loaded = true;
      }

      return loaded;
    }

    /// <summary>
    /// vrati hodnotu jako retezcovy literal pro XPath dotaz
    /// </summary>
    /// <param name="value">hodnota</param>
    private static string toXPathLiteral(string value)
    {
      if (value == null)
        value = string.Empty;

      // XPath 1.0 literals have no escape character, so the value is wrapped in whichever quote it
      // does not contain.
      if (value.IndexOf('\'') < 0)
        return "'" + value + "'";

      if (value.IndexOf('"') < 0)
        return "\"" + value + "\"";

      // The value contains both quote kinds, so it is split at each apostrophe and rebuilt with
      // concat. Example: a'b"c becomes concat('a',"'",'b"c').
      return "concat('" + value.Replace("'", "',\"'\",'") + "')";
    }

    /// <summary>
    /// je jmeno mezi pouzitymi sablonami?
    /// </summary>
    /// <param name="name">jmeno</param>
    /// <param name="usedTemplates">pouzite sablony</param>
    /// <returns></returns>
    private bool isUsedTemplate(string name, List<TemplateSet> usedTemplates)
    {
      foreach (TemplateSet ts in usedTemplates)
      {
        // Template names are compared case-insensitively using the current culture's lower-casing.
        if (ts.Name.ToLower() == name.ToLower())
          return true;
      }

      return false;
    }

    /// <summary>
    /// projde seznam nodu a vrati ten ktery ma attribut name shodny se zadanym parametrem,
    /// pokud neni takovy nalezen vraci null
    /// </summary>
    /// <param name="nodes">nodeList</param>
    /// <param name="name">jmeno hledaneho nodu</param>
    private XmlNode getXmlNodeByNameAttr(XmlNodeList nodes, string name)
    {
      foreach (XmlNode n in nodes)
      {
        XmlNode xNameNode = n.SelectSingleNode("@name");

        if (xNameNode != null)
        {
          string nodeName = xNameNode.InnerText.Trim();

          // Unlike the XPath lookups elsewhere, this match trims the name attribute and ignores
          // case, so it can find a node that an [@name=...] query would miss.
          if (nodeName.ToLower() == name.ToLower())
            return n;
        }
      }

      return null;
    }

    /// <summary>
    /// vrati seznam sablon ve ktere je zadany obrazek pouzit
    /// </summary>
    private string[] getImageTemplates(string imageIdentifier)
    {
      return getTemplatesForNode("/TEMPLATE-OPTIONS/IMAGES/IMAGE", imageIdentifier);
    }

    /// <summary>
    /// vrati seznam sablon ve ktere je zadane schema pouzito
    /// </summary>
    private string[] getSchemaTemplates(string schemaName)
    {
      return getTemplatesForNode("/TEMPLATE-OPTIONS/SCHEMAS/SCHEMA", schemaName);
    }

    /// <summary>
    /// vrati seznam sablon ve ktere je zadany objekt pouzit
    /// </summary>
    private string[] getTemplatesForNode(string nodePath, string name)
    {
      // When several nodes share a name, only the first in document order is used.
      XmlNode nNode = getXmlNodeByNameAttr(_optionsXml.SelectNodes(nodePath), name);

      if (nNode != null)
      {
        XmlNode n = nNode.SelectSingleNode("@templates");

        if (n != null && n.InnerText != null)
        {
          // Both comma and semicolon separate template names. Entries are not trimmed here, so
          // callers trim each one, and an empty attribute gives one empty entry.
          string ss = n.InnerText.Trim().Replace(',', ';');
          return ss.Split(';');
        }
      }

      // Null means "no restriction", and callers treat that as visible.
      return null;
    }
    
    /// <summary>
    /// byl pouzit jiny nez builtin template set nebo je obrazek visible?
    /// </summary>
    /// <param name="usedTemplates">vsechny pouzite sablony</param>
    /// <returns></returns>
    public bool getIsSliderVisible(List<TemplateSet> usedTemplates)
    {
      // Any non-built-in template set shows the slider no matter what the options file says.
      bool isCustomTS = isCustomTemplateSet(usedTemplates);
      
      if (isCustomTS)
        return true;
      else
      {
        bool isSlider1ImageVisible = getIsImageVisible("slider1", usedTemplates);
        return isSlider1ImageVisible;
      }
    } 

    /// <summary>
    /// byl pouzit jiny nez builtin template set?
    /// </summary>
    /// <param name="usedTemplates">vsechny pouzite sablony</param>
    public bool isCustomTemplateSet(List<TemplateSet> usedTemplates)
    {
      foreach (TemplateSet ts in usedTemplates)
      {
        if (!ts.ISObject.BuiltIn)
          return true;
      }

      return false;
    }

    /// <summary>
    /// je pouzit v jedne ze zadanych sablon?
    /// </summary>
    /// <param name="imageIdentifier">obrazek</param>
    /// <param name="usedTemplates">vsechny pouzite sablony</param>
    /// <returns></returns>
    public bool getIsImageVisible(string imageIdentifier, List<TemplateSet> usedTemplates)
    {
      // With no options file, every visibility check answers true, so nothing is hidden.
      if (!loaded)
        return true;

      // This query matches the name exactly and is case-sensitive, unlike the string overload,
      // which goes through getXmlNodeByNameAttr.
      XmlNode n =
        _optionsXml.SelectSingleNode("/TEMPLATE-OPTIONS/IMAGES/IMAGE[@name=" + toXPathLiteral(imageIdentifier) + "]/@templates");

      if (n != null)
      {
        string s = n.InnerText.Trim();
        string[] templates = s.Replace(',', ';').Split(';');

        foreach (string t in templates)
        {
          if (isUsedTemplate(t.Trim(), usedTemplates))
          {
            return true;
          }
        }

        // An IMAGE with a templates attribute that names none of the used sets is hidden. An empty
        // attribute hides it too, because the single empty entry matches no name.
        return false;
      }

      // No IMAGE entry, or no templates attribute, means the image is shown everywhere.
      return true;
    }

    /// <summary>
    /// je pouzit v zadane sablone?
    /// </summary>
    /// <param name="imageIdentifier">obrazek</param>
    /// <param name="templateSetName">sablona</param>
    public bool getIsImageVisible(string imageIdentifier, string templateSetName)
    {
      if (!loaded)
        return true;

      string[] imgTemplates = getImageTemplates(imageIdentifier);

      if (imgTemplates != null)
      {
        foreach (string t in imgTemplates)
        {
          if (templateSetName.ToLower() == t.Trim().ToLower())
          {
            return true;
          }
        }

        return false;
      }

      return true;
    }

    /// <summary>
    /// je pouzit v zadane sablone?
    /// </summary>
    /// <param name="schemaName">schema</param>
    /// <param name="templateSetName">sablona</param>
    public bool getIsSchemaVisible(string schemaName, string templateSetName)
    {
      if (!loaded)
        return true;

      string[] sTemplates = getSchemaTemplates(schemaName);

      if (sTemplates != null)
      {
        foreach (string t in sTemplates)
        {
          if (templateSetName.ToLower() == t.Trim().ToLower())
          {
            return true;
          }
        }

        return false;
      }

      return true;
    }

    /// <summary>
    /// je pouzit v jedne ze zadanych sablon?
    /// </summary>
    /// <param name="tag">tag</param>
    /// <param name="tagProperties">vlastnost tagu</param>
    /// <param name="usedTemplates">vsechny pouzite sablony</param>
    /// <param name="possibleValues">predem definovane mozne hodnoty param pro tuto sablonu</param>
    /// <returns></returns>
    public bool getIsTagPropertyVisible(Tag tag, TagProperties tagProperties,
       List<TemplateSet> usedTemplates, out string possibleValues)
    {
      // Set before any early return so the out parameter is always assigned; null means no preset
      // values.
      possibleValues = null;

      if (!loaded)
        return true;

      XmlNode n = _optionsXml.SelectSingleNode("/TEMPLATE-OPTIONS/TAGPROPERTIES/" +
        "GROUP[@name=" + toXPathLiteral(tag.TagGroups.Name) + "]" +
          "/TAG[@name=" + toXPathLiteral(tag.Name) + "]" +
            "/PROPERTY[@name=" + toXPathLiteral(tagProperties.Name) + "]");

      // A property not listed in the file is visible and has no preset values.
      if (n == null)
        return true;

      XmlNode nn = n.SelectSingleNode("@templates");

      if (nn != null)
      {
        string s = nn.InnerText.Trim();
        string[] templates = s.Replace(',', ';').Split(';');

        foreach (string t in templates)
        {
          if (isUsedTemplate(t.Trim(), usedTemplates))
          {
            // neco bylo nalezeno, dopln predem definovane hodnoty a break

            XmlNodeList xPVs = n.SelectNodes("POSSIBLEVALUES");

            foreach(XmlNode x in xPVs)
            {
              if (x.Attributes["template"] != null)
              {
                // This template attribute is passed to isUsedTemplate without being trimmed, so
                // surrounding spaces stop it from matching.
                string xtv = x.Attributes["template"].InnerText;
              
                if (isUsedTemplate(xtv, usedTemplates))
                {
                  // The first POSSIBLEVALUES whose template is in use wins; later matches are
                  // ignored.
                  possibleValues = x.InnerText.Trim();
                  break;
                }
              }
            }

            // Visible even when no POSSIBLEVALUES matched; in that case possibleValues stays null.
            return true;
          }
        }

        // The property is listed for other templates only, so it is hidden and possibleValues
        // stays null.
        return false;
      }
      else
      {
        // bez templates = bez filtru, dopln predem definovane hodnoty, pokud jsou

        XmlNodeList xPVs = n.SelectNodes("POSSIBLEVALUES");

        foreach (XmlNode x in xPVs)
        {
          if (x.Attributes["template"] != null)
          {
            string xtv = x.Attributes["template"].InnerText;

            if (isUsedTemplate(xtv, usedTemplates))
            {
              possibleValues = x.InnerText.Trim();
              break;
            }
          }
        }

        // Without a templates filter the property is always visible. Presets are still chosen by
        // template.
        return true;
      }
    }

    /// <summary>
    /// je pouzit v jedne ze zadanych sablon?
    /// </summary>
    /// <param name="tag">tag</param>
    /// <param name="usedTemplates">vsechny pouzite sablony</param>
    public bool getIsTagVisible(Tag tag,  List<TemplateSet> usedTemplates)
    {
      if (!loaded)
        return true;

      // A tag is found only under its own group, so a tag with the same name in another group does
      // not affect it.
      XmlNode n =
        _optionsXml.SelectSingleNode("/TEMPLATE-OPTIONS/TAGPROPERTIES/GROUP[@name=" +
          toXPathLiteral(tag.TagGroups.Name) + "]/TAG[@name=" + toXPathLiteral(tag.Name) + "]/@templates");

      if (n != null)
      {
        string s = n.InnerText.Trim();
        string[] templates = s.Replace(',', ';').Split(';');

        foreach (string t in templates)
        {
          if (isUsedTemplate(t.Trim(), usedTemplates))
          {
            return true;
          }
        }

        return false;
      }

      return true;
    }

    /// <summary>
    /// je pouzit v jedne ze zadanych sablon?
    /// </summary>
    /// <param name="tagGroup">tag group</param>
    /// <param name="usedTemplates">vsechny pouzite sablony</param>
    public bool getIsTagGroupVisible(TagGroups tagGroup, List<TemplateSet> usedTemplates)
    {
      if (!loaded)
        return true;

      XmlNode n =
        _optionsXml.SelectSingleNode("/TEMPLATE-OPTIONS/TAGPROPERTIES/GROUP[@name=" +
          toXPathLiteral(tagGroup.Name) + "]/@templates");

      if (n != null)
      {
        string s = n.InnerText.Trim();
        string[] templates = s.Replace(',', ';').Split(';');

        foreach (string t in templates)
        {
          if (isUsedTemplate(t.Trim(), usedTemplates))
          {
            return true;
          }
        }

        return false;
      }

      return true;
    }

    /// <summary>
    /// byl soubor options nacten?
    /// </summary>
    public bool Loaded
    {
      get { return loaded; }
    }

    /// <summary>
    /// je pouzit v jedne ze zadanych sablon?
    /// </summary>
    /// <param name="userText">uzivatelsky text</param>
    /// <param name="usedTemplates">vsechny pouzite sablony</param>
    public bool getIsUserTextVisible(UserText userText, List<TemplateSet> usedTemplates)
    {
      if (!loaded)
        return true;

      // User texts are keyed by the UniqueID attribute, not by name. The ID is converted to text,
      // so the attribute must match that text exactly.
      XmlNode n =
        _optionsXml.SelectSingleNode("/TEMPLATE-OPTIONS/TEXTS/USERTEXT[@UniqueID=" + toXPathLiteral(Convert.ToString(userText.UniqueID)) + "]/@templates");

      if (n != null)
      {
        string s = n.InnerText.Trim();
        string[] templates = s.Replace(',', ';').Split(';');

        foreach (string t in templates)
        {
          if (isUsedTemplate(t.Trim(), usedTemplates))
          {
            return true;
          }
        }

        return false;
      }

      return true;
    }

    /// <summary>
    /// byl options nacten
    /// </summary>
    private bool loaded = false;

    /// <summary>
    /// jaka options se budou pouzivat
    /// </summary>
    private XmlDocument _optionsXml;
  }
}
