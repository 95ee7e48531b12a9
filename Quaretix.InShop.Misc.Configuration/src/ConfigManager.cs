using System;
using System.Collections;
using System.IO;
using Quaretix.Utils;
using System.Text;
using System.Xml;

namespace Quaretix.InShop.Misc.Configuration
{
  /// <summary>
  /// Konfigurace aplikace v XML souboru (napr. Config\config.xml), rozdelena do sekci s pojmenovanymi hodnotami:
  /// <code>
  /// &lt;Config&gt;
  ///   &lt;Section Name="Shop.Directories"&gt;
  ///     &lt;Value Key="Modules"&gt;Modules&lt;/Value&gt;
  ///     &lt;Value Key="PWD" Encrypted="true"&gt;...base64...&lt;/Value&gt;
  ///   &lt;/Section&gt;
  /// &lt;/Config&gt;
  /// </code>
  /// Jmena sekci a klicu se porovnavaji bez ohledu na velikost pismen. Chybejici hodnota (i sekce, i nenacteny
  /// soubor) se cte jako prazdny retezec. Hodnoty zapsane s priznakem sifrovani (hesla, loginy, servery) se
  /// ukladaji zasifrovane a ReadValue je vraci desifrovane.
  /// </summary>
  public class ConfigManager
  {
    #region private
    private const string RootElement = "Config";
    private const string SectionElement = "Section";
    private const string ValueElement = "Value";
    private const string NameAttribute = "Name";
    private const string KeyAttribute = "Key";
    private const string EncryptedAttribute = "Encrypted";

    // vestaveny klic pro sifrovane hodnoty konfigurace
    private const string CipherPassphrase = "Quaretix.InShop.Misc.Configuration.ConfigManager";

    private readonly bool _optionalFile;
    private XmlDocument _document;
    #endregion

    #region constructors
    public ConfigManager()
      : this(false)
    {
    }

    /// <summary>
    /// Konfigurace, jejiz soubor nemusi existovat.
    /// </summary>
    /// <param name="optionalFile">true: LoadConfig nad neexistujicim souborem necha konfiguraci prazdnou
    /// (globalni nastaveni aplikace, ktera soubor mit nemusi); false: vyhodi FileNotFoundException.</param>
    public ConfigManager(bool optionalFile)
    {
      _optionalFile = optionalFile;
      _document = createEmptyDocument();
    }
    #endregion

    #region load and save
    /// <summary>
    /// Nacte konfiguraci ze souboru; predchozi obsah se zahodi.
    /// </summary>
    public void LoadConfig(string fileName)
    {
      XmlDocument document = createEmptyDocument();
      if (File.Exists(fileName) || !_optionalFile)
      {
        document = new XmlDocument();
        document.Load(fileName);
        if (document.DocumentElement == null)
          document.AppendChild(document.CreateElement(RootElement));
      }
      lock (this)
        _document = document;
    }

    /// <summary>
    /// Ulozi konfiguraci do souboru.
    /// </summary>
    public void SaveConfig(string fileName)
    {
      lock (this)
      {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        settings.Encoding = new UTF8Encoding(false);
        using (XmlWriter writer = XmlWriter.Create(fileName, settings))
          _document.Save(writer);
      }
    }
    #endregion

    #region reading
    public bool SectionExists(string section)
    {
      lock (this)
        return findSection(section) != null;
    }

    public bool ValueExists(string section, string key)
    {
      lock (this)
        return findValue(findSection(section), key) != null;
    }

    /// <summary>
    /// Hodnota klice v sekci; chybejici sekce nebo klic da prazdny retezec.
    /// </summary>
    public string ReadValue(string section, string key)
    {
      lock (this)
      {
        XmlElement value = findValue(findSection(section), key);
        return value == null ? string.Empty : getValue(value);
      }
    }

    /// <summary>
    /// Vsechny hodnoty sekce (klic -> hodnota); chybejici sekce da prazdnou tabulku.
    /// </summary>
    public Hashtable ReadValues(string section)
    {
      Hashtable values = new Hashtable();
      lock (this)
      {
        XmlElement sectionElement = findSection(section);
        if (sectionElement != null)
          foreach (XmlNode node in sectionElement.ChildNodes)
          {
            XmlElement value = node as XmlElement;
            if (value != null && value.Name == ValueElement)
              values[value.GetAttribute(KeyAttribute)] = getValue(value);
          }
      }
      return values;
    }
    #endregion

    #region writing
    /// <summary>
    /// Domena obchodu skladu (host z WWW adresy sekce "Shop.Connection.&lt;index&gt;", viz ShopInfo.getDomain).
    /// </summary>
    public string GetShopDomain(int warehouseIndex)
    {
      return ShopInfo.getDomain(ReadValue("Shop.Connection." + warehouseIndex, "WWWAddress"));
    }

    public void WriteValue(string section, string key, string value)
    {
      WriteValue(section, key, value, false);
    }

    /// <summary>
    /// Zapise hodnotu klice v sekci (sekci i klic podle potreby zalozi).
    /// </summary>
    /// <param name="encrypted">true: hodnota se ulozi zasifrovana (hesla, loginy, adresy serveru).</param>
    public void WriteValue(string section, string key, string value, bool encrypted)
    {
      lock (this)
      {
        XmlElement sectionElement = findSection(section);
        if (sectionElement == null)
        {
          sectionElement = _document.CreateElement(SectionElement);
          sectionElement.SetAttribute(NameAttribute, section);
          _document.DocumentElement.AppendChild(sectionElement);
        }
        XmlElement valueElement = findValue(sectionElement, key);
        if (valueElement == null)
        {
          valueElement = _document.CreateElement(ValueElement);
          valueElement.SetAttribute(KeyAttribute, key);
          sectionElement.AppendChild(valueElement);
        }
        if (encrypted)
        {
          valueElement.SetAttribute(EncryptedAttribute, "true");
          valueElement.InnerText = encrypt(value ?? string.Empty);
        }
        else
        {
          valueElement.RemoveAttribute(EncryptedAttribute);
          valueElement.InnerText = value ?? string.Empty;
        }
      }
    }

    /// <summary>
    /// Odstrani sekci i se vsemi hodnotami; neexistujici sekce se ignoruje.
    /// </summary>
    public void DeleteSection(string section)
    {
      lock (this)
      {
        XmlElement sectionElement = findSection(section);
        if (sectionElement != null)
          sectionElement.ParentNode.RemoveChild(sectionElement);
      }
    }
    /// <summary>
    /// Zasifruje hodnotu stejne jako hodnoty konfigurace zapsane s priznakem sifrovani (napr. heslo ulozene k zaloze).
    /// </summary>
    public static string EncryptValue(string value)
    {
      return encrypt(value ?? string.Empty);
    }
    #endregion

    #region helpers
    private static XmlDocument createEmptyDocument()
    {
      XmlDocument document = new XmlDocument();
      document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
      document.AppendChild(document.CreateElement(RootElement));
      return document;
    }

    private XmlElement findSection(string section)
    {
      foreach (XmlNode node in _document.DocumentElement.ChildNodes)
      {
        XmlElement element = node as XmlElement;
        if (element != null && element.Name == SectionElement &&
            string.Equals(element.GetAttribute(NameAttribute), section, StringComparison.OrdinalIgnoreCase))
          return element;
      }
      return null;
    }

    private static XmlElement findValue(XmlElement section, string key)
    {
      if (section == null) return null;
      foreach (XmlNode node in section.ChildNodes)
      {
        XmlElement element = node as XmlElement;
        if (element != null && element.Name == ValueElement &&
            string.Equals(element.GetAttribute(KeyAttribute), key, StringComparison.OrdinalIgnoreCase))
          return element;
      }
      return null;
    }

    private static string getValue(XmlElement value)
    {
      if (string.Equals(value.GetAttribute(EncryptedAttribute), "true", StringComparison.OrdinalIgnoreCase))
        return decrypt(value.InnerText);
      return value.InnerText;
    }

    // sifrovani hodnot pres SimpleCrypter (Quaretix.Utils)
    private static string encrypt(string plain)
    {
      return SimpleCrypter.EncryptString(plain, CipherPassphrase);
    }

    private static string decrypt(string stored)
    {
      if (string.IsNullOrEmpty(stored)) return string.Empty;
      return SimpleCrypter.DecryptString(stored.Trim(), CipherPassphrase);
    }
    #endregion
  }
}
