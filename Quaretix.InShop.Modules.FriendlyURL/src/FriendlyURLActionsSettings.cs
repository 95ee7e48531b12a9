/*
 * Holds five on/off flags for the module's action and script rewriting, filled either from an XML
 * node or from the database. LoadFromXML overwrites only the flags whose child element exists.
 * LoadFromDB first resets four flags to fixed values, then reads the ACTIONRULES rows of the
 * SEOSETTINGS section and passes each converted value to setValue, which acts on the key enabled
 * alone. ToString lists all five flags for logging.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Xml;
using Quaretix.Debug;
using Quaretix.InShop.Modules.Statistics;
using Quaretix.InShop.Misc.Utils;
using Quaretix.InShop.Common.BaseTypes;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DatabaseLayer.DataSettings;
using Quaretix.InShop.Data;//SQLDataAdapters
using Quaretix.InShop.BusinessLayerEx;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Management.Caching;
using Quaretix.InShop.Misc.Management.Caching.CacheManagers.Cis.Fri;//pro konstanty pro FriendlyURL modul
using Quaretix.InShop.Misc.Management.Caching.EntityCaches;
using Quaretix.InShop.Common.CoreTypes;//VisibleTextItemCollection
using Quaretix.InShop.Misc.UI;


namespace Quaretix.InShop.Modules.FriendlyURL
{    
  /// <summary>
  /// Nastavení pro FriendlyURL modul readonly vlastnosti jsem nechtěl otvírat...
  /// </summary>
  public class FriendlyURLActionsSettings
  {
    #region Merged from InshopModuleSettings Document

    #region Input

    /// <summary>
    /// All five fields start as false and stay so unless a loader sets them.
    /// </summary>
    public bool enabled = false; //true or false
    public bool findActionBeforeProductsAndCategories = false; //true or false
    public bool nativeURLToFriendlyURL = false; //true or false
    public bool nativeScriptsToActions = false; //true or false
    public bool actionsToNativeScripts = false; //true or false

    #endregion

    /// <summary>
    /// Each element's InnerText goes through Functions.AsBool. A missing element leaves the current
    /// value, so calling this after LoadFromDB keeps the database values for absent elements. It
    /// returns true in every case.
    /// </summary>
    public bool LoadFromXML(XmlNode ParentNode, FileLog debugLog)
    {
      XmlNode n = ParentNode.SelectSingleNode("Enabled");
      if (n != null)
      {
        this.enabled = Functions.AsBool(n.InnerText);
      }

      n = ParentNode.SelectSingleNode("FindActionBeforeProductsAndCategories");
      if (n != null)
      {
        this.findActionBeforeProductsAndCategories = Functions.AsBool(n.InnerText);
      }
      
      n = ParentNode.SelectSingleNode("NativeURLToFriendlyURL");
      if (n != null)
      {
        this.nativeURLToFriendlyURL = Functions.AsBool(n.InnerText);
      }

      n = ParentNode.SelectSingleNode("NativeScriptsToActions");
      if (n != null)
      {
        this.nativeScriptsToActions = Functions.AsBool(n.InnerText);
      }

      n = ParentNode.SelectSingleNode("ActionsToNativeScripts");
      if (n != null)
      {
        this.actionsToNativeScripts = Functions.AsBool(n.InnerText);
      }


      return true;
    }

    public override string ToString()
    {
      return "FriendlyURLActionsSettings: "
        + "Enabled(" + enabled.ToString() + "), "
        + "FindActionBeforeProductsAndCategories(" + findActionBeforeProductsAndCategories.ToString() + "), "
        + "NativeURLToFriendlyURL(" + nativeURLToFriendlyURL.ToString() + "), "
        + "NativeScriptsToActions(" + nativeScriptsToActions.ToString() + "), "
        + "ActionsToNativeScripts(" + actionsToNativeScripts.ToString() + ")";
    }
    #endregion

    #region "W" area - upravený kód z GetGlobalSettings()

    internal void LoadFromDB(Quaretix.InShop.DatabaseLayer.DBEngine dbEngine)
    {
      // enabled is not reset here, so it keeps its earlier value when no row sets it. The other
      // four get fixed values that no row in this method changes, since setValue handles only
      // enabled.
      findActionBeforeProductsAndCategories = false;
      nativeURLToFriendlyURL = true;
      nativeScriptsToActions = true;
      actionsToNativeScripts = true;


      // The LEFT JOIN keeps subsection keys that have no stored value; such rows have strValue as
      // DBNull and fall back to strDefaultValue.
      string SQL = @"Select strKeyName, strValue, strDefaultValue, strValueType from GlobalSettSection as S INNER JOIN GlobalSettSubSection as SS ON SS.intIDGlobalSettSection = S.intIDGlobalSettSection LEFT JOIN GlobalSettValue as V ON V.intIDGlobalSettSubSection=SS.intIDGlobalSettSubSection 
WHERE S.strSectionCode = 'SEOSETTINGS' and SS.strSubSectionCode = 'ACTIONRULES' ";

      using (SqlDataReader rd = dbEngine.ExecuteReader(CommandType.Text, SQL))
      {
        if (rd.HasRows)
        {
          while (rd.Read())
          {
            string keyName = rd["strKeyName"].ToString();

            string val = null;
            if (rd["strValue"] != DBNull.Value)
              val = Convert.ToString(rd["strValue"]);

            string defVal = null;
            if (rd["strDefaultValue"] != DBNull.Value)
              defVal = Convert.ToString(rd["strDefaultValue"]);

            string valType = Convert.ToString(rd["strValueType"]);

            // Type.GetType returns null when the type name cannot be resolved.
            Type T = System.Type.GetType(valType);

            //ošetření val = null
            if (val == null)
              val = defVal;
            // A row with neither a value nor a default is skipped, leaving the field as it was.
            if (val == null)
              continue;

            object outV;
            // The marker string.empty, compared case-insensitively, stands for an empty string
            // when the declared type is System.String. For example, "String.Empty" with type
            // "System.String" gives "".
            if (val.ToLower() == "string.empty" && valType.ToLower() == "system.string")
              outV = string.Empty;
            else
              outV = Quaretix.InShop.Misc.General.StaticFunctions.ConvertToSystemType(val, T);

            this.setValue(keyName, outV);
          }
        }
      }      
    }

    private void setValue(string name, object value)
    {
      // Keys match case-insensitively, so "ENABLED" sets enabled and any other key is ignored.
      // Convert.ToBoolean throws FormatException for a string that is neither true nor false.
      switch (name.ToLower())
      {
        case "enabled":
          enabled = Convert.ToBoolean(value);
          break;
        default:
          break;
      }
    }
    #endregion
  }
}
