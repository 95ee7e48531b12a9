using System;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
  /// <summary>
  /// Binding of one product property to the field its value is read from, with an optional code
  /// table that remaps codes to display values. Equality compares code table rows in order.
  /// </summary>
  public class PropertyValueBinding
  {
    /// <summary>
    /// Definice property, tj. označení property nesoucí hodnotu, viz XML;
    /// Např.: <Property>
    ///          <PropertyDefinition>
    ///             <PropertyByCategory Default="false" CategoryID="" Level="" />
    ///          </PropertyDefinition>
    ///          <PropertyValueField Value="FirstAvailablePrice"/>
    ///        </Property>
    /// </summary>
    public PropertyDefinition PropertyDefinition { get; set; }

    /// <summary>
    /// Field pro čtení hodnot, viz XML.
    /// Např.: <PropertyValueField Value="Value" /> 
    /// </summary>
    public FieldValueSetting PropertyValueField { get; set; }

    /// <summary>
    /// Příznak, že se nemá použít a vypsat načtená hodnota, ale code, kterým byla načtena.
    /// </summary>
    public bool UseValueAsCode { get; set; }

    /// <summary>
    /// Příznak, že se mají použít jen hodnoty z code tabulky pro takto načtené property hodnoty
    /// </summary>
    public bool UseOnlyKnownValues { get; set; }

    /// <summary>
    /// Tabulka odchylek od standardních hodnot uložených v property.
    /// </summary>
    public List<KeyValuePair<String, String>> CodeTable { get; set; }

    public PropertyValueBinding()
    {
      // Always created here, so Load, Save, CopyTo and Equals can use PropertyDefinition without a
      // null check; PropertyValueField has no such default and stays null until loaded.
      PropertyDefinition = new PropertyDefinition();
      if (
        (PropertyDefinition.PropertyByProductSetting != null)
        &&
        (PropertyDefinition.PropertyByProductSetting.ValueField.ToLower() == "cataloguenumber")
        )
        PropertyDefinition.PropertyByProductSetting.Partial = true;
      // Starts empty, so an unloaded binding adds no join and leaves the property value unchanged.
      CodeTable = new List<KeyValuePair<String, String>>();
    }

    /// <summary>
    /// Načítá definici property z XML uzlu (Property).
    /// 
    /// Např.: <Property>
    ///          <PropertyDefinition>
    ///             <PropertyByCategory Default="false" CategoryID="" Level="" />
    ///          </PropertyDefinition>
    ///          <PropertyValueField Value="FirstAvailablePrice"/>
    ///        </Property>
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    internal bool LoadFromXml(XmlNode node)
    {
      // Accepts several element names in three letter cases; XPath names are case sensitive, so
      // each casing is listed.
      XmlNode nodePropDef = node.SelectSingleNode("Property|PropertyDefinition|property|propertydefinition|PROPERTY|PROPERTYDEFINITION");
      if (nodePropDef != null)
      {
        // A missing or invalid definition ends loading with false, and the remaining fields stay
        // as they were.
        if (!PropertyDefinition.LoadFromXml(nodePropDef))
          return false;
      }
      else
        return false;

      // The value field is required; without it loading fails, even though the definition above
      // has already been read into this instance.
      XmlNode nodePropertyValueField = node.SelectSingleNode("Value|ValueField|PropertyValue|PropertyValueField|value|valuefield|propertyvalue|propertyvaluefield|VALUE|VALUEFIELD|PROPERTYVALUE|PROPERTYVALUEFIELD");
      if (nodePropertyValueField != null)
      {
        PropertyValueField = new FieldValueSetting();
        PropertyValueField.LoadFromXml(nodePropertyValueField);
      }
      else
        return false;

      UseValueAsCode = Functions.asBoolXmlNode(node, "UseValueAsCode");
      // LoadFromXml never touches CodeTable, so a table set earlier survives a reload from XML.
      UseOnlyKnownValues = Functions.asBoolXmlNode(node, "UseOnlyKnownValues", false);
      return true;
    }

    /// <summary>
    /// Vrací hodnoty v code tabulce jako XML string.
    /// </summary>
    /// <returns></returns>
    internal string getCodeTableAsXml()
    {
      // Codes and values are XML escaped before being joined in, so characters such as an
      // ampersand keep the document well formed.
      string sXmlCodeTable = "<table>";
      foreach (var keyValue in CodeTable)
      {
        string sXmlRow = "  <row>\n";
        sXmlRow += "\t<code>" + System.Security.SecurityElement.Escape(keyValue.Key) + "</code>\n";
        string sValue = keyValue.Value;
        // An empty value falls back to the code itself, e.g. row ("XL", "") is written as value
        // XL.
        if (String.IsNullOrEmpty(sValue))
          sValue = keyValue.Key;
        sXmlRow += "\t<value>" + System.Security.SecurityElement.Escape(sValue) + "</value>\n";
        sXmlRow += "  </row>\n";
        sXmlCodeTable += sXmlRow;
      }
      sXmlCodeTable += "</table>";

      return sXmlCodeTable;
    }

    /// <summary>
    /// Vrací join, kterým se provede mapování hodnot z code tabulky pro property.
    /// </summary>
    /// <returns></returns>
    internal string getJoinToCodeMapping(string codeSqlExpression)
    {
      string sJoin = string.Empty;
      if ((CodeTable != null) && (CodeTable.Count > 0))
      {
        // Reads the table produced by getCodeTableAsXml, passed as @xmlCodeTable; codes past 50
        // characters and values past 1000 are cut by the nvarchar sizes.
        string sqlSelect = "select tab.value('code[1]', 'nvarchar(50)') as strCode, tab.value('value[1]', 'nvarchar(1000)') as strValue from @xmlCodeTable.nodes('/table/row') as xmlTab(tab)";

        // INNER JOIN drops products whose code is not in the table; LEFT JOIN keeps them with a
        // null strValue, which getSqlPropertyValueByCode replaces with the product's own value.
        if (UseOnlyKnownValues)
          return "  INNER JOIN  ( " + sqlSelect + " ) as CodesTable ON CodesTable.strCode=" + codeSqlExpression + "  \n";
        else
          return "  LEFT JOIN  ( " + sqlSelect + " ) as CodesTable ON CodesTable.strCode=" + codeSqlExpression + "  \n";
      }
      else
        return string.Empty;
    }

    /// <summary>
    /// Vrací hodnotu, zda při použití code hodnoty nahradit hodnoty property z produktu jinou hodnotou.
    /// </summary>
    /// <param name="productPropertyValueField"></param>
    /// <returns></returns>
    internal string getSqlPropertyValueByCode(string productPropertyValueField)
    {
      // Must match getJoinToCodeMapping: both test the same condition, because the CodesTable
      // alias exists only when the join was emitted.
      if ((CodeTable != null) && (CodeTable.Count > 0))
        return "IsNull(CodesTable.strValue, " + productPropertyValueField + ")";
      else
        return productPropertyValueField;
    }

    #region Load/Save methods

    internal bool Load(GlobalSettSubSection subSection)
    {
      PropertyDefinition.Load(subSection, "PropDef");
      FieldValueSetting fvs = new FieldValueSetting();
      fvs.Load(subSection, "Value");
      // An empty ValueField means no value field was saved, so the property is null rather than an
      // empty setting.
      if (!String.IsNullOrEmpty(fvs.ValueField))
        PropertyValueField = fvs;
      else
        PropertyValueField = null;
      UseValueAsCode = Functions.asBool(subSection.GetSettValue("UseValueAsCode"), false);
      UseOnlyKnownValues = Functions.asBool(subSection.GetSettValue("UseOnlyKnownValues"), false);

      LoadCodeTable(subSection);

      return true;
    }

    internal void LoadCodeTable(GlobalSettSubSection subSection)
    {
      //Nově se code tabulka indexuje více položkami CodeTable-1, CodeTable-2 ....
      CodeTable = new List<KeyValuePair<String, String>>();
      // A single CodeTable entry takes precedence; the numbered chunks are read only when it is
      // missing or empty.
      string sCodeTable = (string)subSection.GetSettValue("CodeTable", string.Empty);
      if (String.IsNullOrEmpty(sCodeTable))
      {
        int iIndexTable = 0;
        // Chunks are numbered from 1 and the first missing or empty one ends the list, so a gap
        // hides all later chunks.
        while (true)
        {
          iIndexTable++;

          string sCodeRow = (string)subSection.GetSettValue("CodeTable-" + iIndexTable.ToString(), string.Empty);
          if (String.IsNullOrEmpty(sCodeRow))
            break;

          // Chunks are joined without a separator because SaveCodeTable cuts the string at fixed
          // lengths, possibly inside a row.
          sCodeTable += sCodeRow;
        }
      }

      deserializeCodeTable(sCodeTable);
    }

    /// <summary>
    /// Převede textovou reprezentaci code tabulky, která se ukládá do settings.xml na Code table.
    /// 
    /// Řádky ve tvaru code=value jsou v hodnotě oddělené středníkem.
    /// </summary>
    /// <param name="sCodeTable"></param>
    private void deserializeCodeTable(string sCodeTable)
    {
      if (!String.IsNullOrEmpty(sCodeTable))
      {
        string[] codeRows = sCodeTable.Split(new char[] { ';' });
        foreach (string codeRow in codeRows)
        {
          // Markers are restored only after splitting on ';', so escaped semicolons inside rows
          // stay intact.
          string codeRow2 = codeRow.Replace("<sep>", ";");
          int iEqPos = codeRow2.IndexOf('=');
          // A row with no '=' or starting with '=' is dropped; only the first '=' splits, so a
          // value may contain further '=' characters.
          if (iEqPos > 0)
          {
            string code = codeRow2.Substring(0, iEqPos).Replace("<eq>", "=");
            string value = codeRow2.Substring(iEqPos + 1);

            CodeTable.Add(new KeyValuePair<string, string>(code, value));
          }
        }
      }
    }

    internal void Save(GlobalSettSubSection subSection)
    {
      PropertyDefinition.Save(subSection, "PropDef");
      if (PropertyValueField != null)
        PropertyValueField.Save(subSection, "Value");
      subSection.SettGlobalValue("UseValueAsCode", UseValueAsCode, true);
      subSection.SettGlobalValue("UseOnlyKnownValues", UseOnlyKnownValues, true);

      SaveCodeTable(subSection);
    }

    internal void SaveCodeTable(GlobalSettSubSection subSection)
    {
      string sCodeTable = serializeCodeTable();
      // Strings shorter than 4000 characters go to one entry; longer ones are cut into 4000
      // character chunks, e.g. 9500 characters become CodeTable-1 and -2 of 4000 and CodeTable-3
      // of 1500.
      if (sCodeTable.Length < 4000)
      {
        subSection.SettGlobalValue("CodeTable", sCodeTable, true);
      }
      else
      {
        int iIndexTable = 0;
        // Old CodeTable or higher-numbered chunks are not cleared here, and LoadCodeTable prefers
        // a non-empty CodeTable over the chunks.
        while (true)
        {
          iIndexTable++;
          string codeRow = sCodeTable;
          if (codeRow.Length > 4000)
          {
            codeRow = codeRow.Substring(0, 4000);
            sCodeTable = sCodeTable.Substring(4000);
          }
          else
            sCodeTable = string.Empty;

          subSection.SettGlobalValue("CodeTable-" + iIndexTable.ToString(), codeRow, true);

          if (String.IsNullOrEmpty(sCodeTable))
            break;
        }
      }
    }

    /// <summary>
    /// Převede code table na textový string pro uložení do settings.xml
    /// 
    /// Řádky ve tvaru code=value jsou v hodnotě oddělené středníkem.
    /// </summary>
    private string serializeCodeTable()
    {
      string sCodeTable = string.Empty;
      if (CodeTable != null)
      {
        foreach (KeyValuePair<String, String> codeValue in CodeTable)
        {
          // Only the key has '=' escaped, since loading splits on the first '='; ';' is escaped in
          // the whole row because it separates rows.
          string codeRow = codeValue.Key.Replace("=", "<eq>") + "=" + codeValue.Value;
          codeRow = codeRow.Replace(";", "<sep>");

          if (!String.IsNullOrEmpty(sCodeTable))
            sCodeTable += ";";

          sCodeTable += codeRow;
        }
      }
      return sCodeTable;
    }
    #endregion

    public void CopyTo(PropertyValueBinding target)
    {
      // The target's PropertyDefinition must already exist; the default constructor guarantees
      // this.
      PropertyDefinition.CopyTo(target.PropertyDefinition);
      if (this.PropertyValueField != null)
      {
        target.PropertyValueField = new FieldValueSetting();
        this.PropertyValueField.CopyTo(target.PropertyValueField);
      }
      else
        target.PropertyValueField = null;
      target.UseValueAsCode = this.UseValueAsCode;
      target.UseOnlyKnownValues = this.UseOnlyKnownValues;

      if (this.CodeTable == null)
      {
        target.CodeTable = null;
      }
      else
      {
        // Rows are added to a new list, so later edits to either table do not affect the other.
        target.CodeTable = new List<KeyValuePair<String, String>>();
        foreach (KeyValuePair<String, String> keyvalue in this.CodeTable)
        {
          string code = keyvalue.Key;
          string value = keyvalue.Value;
          target.CodeTable.Add(new KeyValuePair<String, String>(code, value));
        }
      }
    }

    /// <summary>
    /// Porovnání dvou tříd
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public bool Equals(PropertyValueBinding target)
    {
      // Throws on a null target.
      if (!this.PropertyDefinition.Equals(target.PropertyDefinition))
        return false;

      if (!FieldValueSetting.Equals(this.PropertyValueField, target.PropertyValueField))
        return false;

      bool eq = (target.UseValueAsCode == this.UseValueAsCode);
      eq = eq && (target.UseOnlyKnownValues == this.UseOnlyKnownValues);
      eq = eq && EqualsCodeTable(this.CodeTable, target.CodeTable);

      return eq;
    }

    private bool EqualsCodeTable(List<KeyValuePair<string, string>> table1, List<KeyValuePair<string, string>> table2)
    {
      // Two null tables are equal, but null and empty are not.
      if (
        ((table1 != null) && (table2 == null))
        ||
        ((table2 != null) && (table1 == null))
        )
        return false;
      else
      {
        if ((table1 == null) && (table2 == null))
          return true;
        else
        {
          if (table1.Count != table2.Count)
            return false;
          else
          {
            // Order matters: the same rows in another order count as a difference.
            for (int i = 0; i < table1.Count; i++)
            {
              KeyValuePair<String, String> value1 = table1[i];
              KeyValuePair<String, String> value2 = table2[i];
              if (value1.Key != value2.Key)
                return false;
              if (value1.Value != value2.Value)
                return false;
            }
            return true;
          }
        }
      }
    }
  }
}
