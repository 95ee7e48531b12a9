/*
 * Holds one URL rewriting rule that links a native query string (an "action" parameter plus other
 * parameters) to a per-language friendly path, and converts in both directions. Rules are built
 * from XML, from SEOSETTINGS rows in the database, or by copying another rule.
 * ApplyRuleToFriendlyURL builds the path from the language item's friendly names and strips the
 * parameters it used. ApplyRuleToNativeURL puts those parameters back, reading "{...}" placeholder
 * values through the placeholder-to-parameter map or the query string. Static comparers and the
 * string helpers let callers order rules, test them for equality and serialize their parameters as
 * "name=value&..." strings.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using System.Data.SqlClient;
using Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses;
using Quaretix.InShop.Modules.Statistics;
using Quaretix.InShop.Misc.Utils;
using Quaretix.InShop.DatabaseLayer;
using System.Data;

namespace Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule
{
  /// <summary>
  /// Parameters whose value is wrapped in braces are ParamItemValueEx placeholders; every other
  /// parameter is a plain ParamItem with a fixed value.
  /// </summary>
  public class ActionDataRule
  {
    /// <summary>
    /// Rules built without a uid get "u" plus the hash code of a new Guid string, so a uid can look
    /// like "u-1234567".
    /// </summary>
    private string _uid = string.Empty;
    private Int32 _id = -1;
    /// <summary>
    /// Rank starts at Int32.MaxValue, and on ties CompareRuleByParamLengthAndRank sorts a higher
    /// rank first.
    /// </summary>
    private Int32 _rank = Int32.MaxValue;
    private string _name = String.Empty;
    private bool _builtIn = false;
    private bool _disabled = false;
    private ActionObjectTypeEnum _actionObjectType = ActionObjectTypeEnum.Undefined;

    private URLActionBaseClasses.ParamItem _actionParam;
    private List<URLActionBaseClasses.ParamItem> _othersParams;
    /// <summary>
    /// Keys are placeholder strings such as "{id}", looked up by ActNameEx names in
    /// ApplyRuleToFriendlyURL; values are the query parameter names those placeholders stand for.
    /// </summary>
    private Hashtable _otherParamExToParamName;
    private List<ActionsDataLanguageItem> _languageItems;
    private MappingParameters _mappingParams;

    public const string C_ParamProductIdName = "productid";
    public const string C_ActionParamProductIdName = "actionproductid";

    /// <summary>
    /// Lets IsEqualTo skip copying and sorting a rule whose other parameters were already sorted by
    /// SortOthersParamsAlphabeticaly.
    /// </summary>
    private bool _othersParamsSorted = false;
    
    /// <summary>
    /// Used only by LoadFromDB, which fills the remaining fields through setValue and then supplies
    /// defaults for the parameter list and mappings.
    /// </summary>
    private ActionDataRule()
    {
      _uid = "u" + Guid.NewGuid().ToString().GetHashCode().ToString();
      _languageItems = new List<ActionsDataLanguageItem>();
    }

    /// <summary>
    /// Null list, map and language arguments become empty collections, but MappingParameters is
    /// stored as given and may stay null. Non-null collections are kept by reference, not copied.
    /// </summary>
    public ActionDataRule(string uid, string RuleName, 
      ActionObjectTypeEnum ActionObjectType, string ActionParamValue, 
      List<URLActionBaseClasses.ParamItem> OthersParams, 
      Hashtable OtherParamExToParamName,
      List<ActionsDataLanguageItem> LanguageItems,
      URLActionBaseClasses.MappingParameters MappingParameters, int ID, int Rank,
      bool builtIn, bool disabled)
    {
      if (!String.IsNullOrEmpty(uid)) _uid = uid; else _uid = "u" + Guid.NewGuid().ToString().GetHashCode().ToString();

      _name = RuleName;
      _builtIn = builtIn;
      _disabled = disabled;
      _actionObjectType = ActionObjectType;

      // The action parameter is always named "action", and a null value becomes an empty string so
      // ParamValue is never null here.
      if (ActionParamValue == null)
      {
        _actionParam = new Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses.ParamItem("action", String.Empty);
      }
      else
      {
        _actionParam = new Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses.ParamItem("action", ActionParamValue);
      }

      if (OthersParams == null)
      {
        _othersParams = new List<URLActionBaseClasses.ParamItem>();
      }
      else
      {
        _othersParams = OthersParams;
      }

      // When no map is passed, every other parameter with an empty value is mapped to its own
      // name. Hashtable.Add throws ArgumentException if two of these parameters share a name.
      if (OtherParamExToParamName == null)
      {
        _otherParamExToParamName = new Hashtable();
        if ((OthersParams != null) && (OthersParams.Count > 0))
          foreach (Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses.ParamItem item in OthersParams)
          {
            if (String.IsNullOrEmpty(item.ParamValue))
            {
              _otherParamExToParamName.Add(item.ParamName, item.ParamName);
            }
          }
      }
      else
      {
        _otherParamExToParamName = OtherParamExToParamName;
      }

      if (LanguageItems == null)
      {
        _languageItems = new List<ActionsDataLanguageItem>();
      }
      else
      {
        _languageItems = LanguageItems;
      }

      _mappingParams = MappingParameters;

      _rank = Rank;
      _id = ID;
    }

    /// <summary>
    /// Deep copy: it builds new lists, items, map and mapping parameters, so changing the copy
    /// leaves the source untouched. _othersParamsSorted is not copied, so the copy starts marked
    /// unsorted.
    /// </summary>
    public ActionDataRule(ActionDataRule source)
    {
      _uid = source._uid;
      _id = source.ID;
      _builtIn = source._builtIn;
      _disabled = source._disabled;
      _rank = source._rank;
      _name = source._name;
      _actionObjectType = source._actionObjectType;
      _actionParam = new URLActionBaseClasses.ParamItem(source._actionParam);
      _languageItems = cloneLanguageItems(source._languageItems);
      _mappingParams = cloneMappingParams(source._mappingParams);
      _othersParams = cloneOtherParams(source._othersParams);
      _otherParamExToParamName = cloneOtherParamEx(source._otherParamExToParamName);
    }

    /// <summary>
    /// Copies the rank, name, object type, language items and mappings. The uid, ID, BuiltIn and
    /// Disabled stay as they are, and the action and other parameters are copied only when their
    /// flag is set.
    /// </summary>
    public void UpdateBy(ActionDataRule source, bool withAction, bool withParams)
    {
      _rank = source._rank;
      _name = source._name;
      _actionObjectType = source._actionObjectType;

      if (withAction) _actionParam = new URLActionBaseClasses.ParamItem(source._actionParam);
      _languageItems = cloneLanguageItems(source._languageItems);
      _mappingParams = cloneMappingParams(source._mappingParams);
      if (withParams)
      {
        _othersParams = cloneOtherParams(source._othersParams);
        _otherParamExToParamName = cloneOtherParamEx(source._otherParamExToParamName);
      }
    }

    public int ID
    {
      get { return _id; }
      set { _id = value; }
    }

    public string UID {
      get {return _uid;}
      set { _uid = value; }
    }

    public bool BuiltIn
    {
        get { return _builtIn;}
    }

    public bool Disabled
    {
      get { return _disabled; }
      set { _disabled = value; }
    }

    public string Name
    {
      get { return _name; }
    }

    public URLActionBaseClasses.ParamItem ActionParam
    {
      get { return _actionParam; }
    }

    public int OthersParamsCount
    {
      get { return _othersParams.Count; }
    }

    public int Rank
    {
      get {return _rank;}
    }

    public List<ActionsDataLanguageItem> LanguageItems {
      get { return _languageItems;}
    }

    /// <summary>
    /// Returns the first key in the Hashtable's enumeration order, whose order is unspecified, or
    /// an empty string when the map is null or empty.
    /// </summary>
    public string OtherParamExName {
      get {
        if (_otherParamExToParamName != null)
        {
          foreach (string key in _otherParamExToParamName.Keys)
          {
            return key;
          }
        }
        return string.Empty;
      }
    }

    public Hashtable OtherParamsExToParamName {
      get { return _otherParamExToParamName; }
      set { _otherParamExToParamName = value; }
    }

    public ActionObjectTypeEnum ActionObjectType {
      get { return _actionObjectType;}
    }

    public MappingParameters MappingParameters {
      get { return _mappingParams;}
    }

    /// <summary>
    /// A placeholder parameter takes its value from the caller's map, keyed by the placeholder
    /// string (e.g. "{id}"), before falling back to the query string entry with the parameter's own
    /// name. A plain parameter always returns its stored value.
    /// </summary>
    private string GetParamValue(ParamItem param, QueryStringHashtable QueryStringOtherParams, Hashtable ParamExMapping)
    {
      if (param is ParamItemValueEx)
      {
        //pokud existuje, použij param z ex
        if (ParamExMapping != null)
        {
          if (ParamExMapping.ContainsKey(param.ParamValue))
          {
            return (string)ParamExMapping[param.ParamValue];
          }  
        }
        //pokud existuje v parametrech, použij
        if (QueryStringOtherParams.ContainsKey(param.ParamName))
        {
          return (string)QueryStringOtherParams[param.ParamName];
        }
      }
      else
        return param.ParamValue;
      
      
      //pokud není k dispozici, vyhod exception
      throw new Exception("Param value not exist!");
    }

    /// <summary>
    /// Turns a friendly request back into native parameters. _mappingParams must not be null here,
    /// and renaming runs first so the renamed names are present before the other parameters are
    /// resolved.
    /// </summary>
    public void ApplyRuleToNativeURL(QueryStringParser_Lazy QueryStringActionParams, QueryStringHashtable QueryStringOtherParams, Hashtable ParamExMapping)
    {
      if (!_mappingParams.IsEmpty)
      {
        _mappingParams.RenameFrienlyParamsToParams(QueryStringOtherParams);
      }
      
      // Removing before adding overwrites any incoming "action" value with this rule's own value.
      QueryStringActionParams.Remove(_actionParam.ParamName);
      QueryStringActionParams.Add(_actionParam.ParamName, _actionParam.ParamValue);

      // Example: an item b={x}, with the caller's map holding "{x}"->"7", makes
      // QueryStringOtherParams["b"] equal "7" whether or not b already existed.
      foreach (ParamItem param in _othersParams)
      {
        string ValueParam = GetParamValue(param, QueryStringOtherParams, ParamExMapping);
        if (QueryStringOtherParams.ContainsKey(param.ParamName))
        {
          QueryStringOtherParams[param.ParamName] = ValueParam;
        }
        else
        {
          QueryStringOtherParams.Add(param.ParamName, ValueParam);
        }
      }
    }

    /// <summary>
    /// Returns true only when some language item has LanguageID, the rule's type is Product, and
    /// "actionproductid" parses as an Int32. A failed TryParse leaves productID at 0, not -1.
    /// </summary>
    public bool IsProductObjectType(Int32 LanguageID, QueryStringHashtable QueryStringParams, out Int32 productID)
    {
      productID = -1;
      foreach (ActionsDataLanguageItem item in _languageItems)
      {
        if (item.LanguagueID == LanguageID)
        {
          if (_actionObjectType == ActionObjectTypeEnum.Product)
          {
            if (QueryStringParams.ContainsKey(C_ActionParamProductIdName))
            {
              string ProductIdStr = (string)QueryStringParams[C_ActionParamProductIdName];
              if (Int32.TryParse(ProductIdStr, out productID))
              {
                return true;
              }
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Uses the first language item whose ID matches. Example: FriendlyNames ["products","{id}"],
    /// map "{id}"-&gt;"id" and query id=42 give "products/42". On a false return UrlPath may be
    /// partly built, but QueryStringParams has not been changed yet.
    /// </summary>
    public bool ApplyRuleToFriendlyURL(Int32 LanguageID, QueryStringHashtable QueryStringParams, out string UrlPath)
    {
      UrlPath = string.Empty;
      foreach (ActionsDataLanguageItem item in _languageItems)
      {
        if (item.LanguagueID == LanguageID)
        {
          foreach (ActName name in item.FriendlyNames)
          {
            // This is a reference comparison, so the slash goes before every name except the
            // object stored at index 0.
            if (name != item.FriendlyNames[0]) UrlPath += "/";

            if (name is ActNameEx)
            {
              if (!_otherParamExToParamName.ContainsKey(name.Name))
              {
                return false;
              }
              string ParamName = (string)_otherParamExToParamName[name.Name];
              if (QueryStringParams.ContainsKey(ParamName))
              {
                UrlPath += QueryStringParams[ParamName];
              }
              else
              {
                return false;
              }

            }
            else
            {
              UrlPath += name.Name;
            }

          }

          // Only after the whole path resolves are the action, the other parameters and, for
          // products, "actionproductid" removed, leaving only the parameters the path did not
          // consume.
          if (QueryStringParams.ContainsKey(_actionParam.ParamName))
            QueryStringParams.Remove(_actionParam.ParamName);

          foreach (ParamItem param in _othersParams)
          {
            if (QueryStringParams.ContainsKey(param.ParamName))
            {
              QueryStringParams.Remove(param.ParamName);
            }
          }

          if (_actionObjectType == ActionObjectTypeEnum.Product)
            if (QueryStringParams.ContainsKey(C_ActionParamProductIdName))
              QueryStringParams.Remove(C_ActionParamProductIdName);

          // Remaining parameters are renamed to their friendly names last, the reverse of the
          // first step in ApplyRuleToNativeURL.
          if (!_mappingParams.IsEmpty)
          {
            _mappingParams.RenameParamsToFrienlyParams(QueryStringParams);
          }

          return true;
        }
      }


      return false;
    }

    /// <summary>
    /// Copies "productid" into "actionproductid", which IsProductObjectType reads and
    /// ApplyRuleToFriendlyURL removes. Hashtable.Add throws if "actionproductid" is already
    /// present.
    /// </summary>
    public void UpdateQueryParamsToActionQueryParams(Hashtable QueryStringParams)
    {
      if (_actionObjectType != ActionObjectTypeEnum.Undefined)
      {
        //převod z externího tvaru ve tvaru productid na interní actionid
        if (QueryStringParams.ContainsKey(C_ParamProductIdName))
        {
          QueryStringParams.Add(C_ActionParamProductIdName, QueryStringParams[C_ParamProductIdName]);
        }
      }
    }

    /// <summary>
    /// Sorts the list in place, which changes the order GetOthersParamsAsString and the
    /// friendly-to-native pass use.
    /// </summary>
    public void SortOthersParamsAlphabeticaly()
    {
      _othersParams.Sort(CompareParamItemsAlphabeticaly);
      _othersParamsSorted = true;
    }

    /// <summary>
    /// Placeholder parameters become ActNameEx using their value-ex form, and the rest become plain
    /// ActName built from ParamItem.ToString.
    /// </summary>
    public List<ActName> GetOthersParamsAsListActNames()
    {
      List<ActName> list = new List<ActName>();
      foreach (ParamItem param in _othersParams)
      {
        if (param is ParamItemValueEx)
        {
          list.Add(new ActNameEx((param as ParamItemValueEx).ToStringAsValueEx()));
        }
        else
        {
          list.Add(new ActName(param.ToString()));
        }
      }
      return list;
    }

    public ActName GetActionParamAsActName()
    {
      return new ActName(_actionParam.ToString());
    }

    /// <summary>
    /// Gathers distinct parameter strings as keys with null values, so calling it for several rules
    /// builds a set across all of them.
    /// </summary>
    public void AddOthersParamsStringsToHashStrings(Hashtable htAllStringParams)
    {
      foreach (ParamItem param in _othersParams)
      {
        String strParam;
        if (param is ParamItemValueEx)
        {
          strParam = (param as ParamItemValueEx).ToStringAsValueEx();
        }
        else
        {
          strParam = param.ToString();
        }
        if (!htAllStringParams.ContainsKey(strParam))
        {
          htAllStringParams.Add(strParam, null);
        }
      }
    }

    /// <summary>
    /// Builds a one-line debug description, with other parameters shown as [name=value] and items
    /// separated by ", " by reference comparison against the first element.
    /// </summary>
    public override string ToString()
    {
      string result = "ActionDataRule: UID(" + _uid + "), ID(" + _id + "), Rank(" + _rank + 
        "), ActionObjectType(" + _actionObjectType.ToString() + "), ActionParam(" + _actionParam.ParamValue + "), OthersParams("; 
      if (_othersParams != null) {
        foreach (ParamItem item in _othersParams) {
          if (item != _othersParams[0]) result += ", ";
          result += "[" + item.ParamName + "=" + item.ParamValue + "]";
        }
      }
      result += "), LanguageItems(";
      foreach (ActionsDataLanguageItem item in _languageItems) {
        if (item != _languageItems[0]) result += ", ";
        result += "[" + item.ToString() + "]";
      }
      result += "), MappingParameters(";
      if (_mappingParams != null) result += _mappingParams.ToString();
      result += ")";
      return result;
    }

    public bool IsSimilarTo(ActionDataRule source)
    {
      // Unsorted rules are copied before sorting so this rule's own parameter order stays
      // unchanged.
      ActionDataRule thisRule = this;
      ActionDataRule sourceRule = source;

      if (String.Compare(thisRule.ActionParam.ParamValue, sourceRule.ActionParam.ParamValue, true) != 0) return false;
      if (thisRule.OthersParamsCount != sourceRule.OthersParamsCount) return true;

      string strParamsThisRule = string.Empty;
      string strParamsSourceRule = string.Empty;

      if (!thisRule._othersParamsSorted && (thisRule.OthersParamsCount>0))
      {
        thisRule = new ActionDataRule(thisRule);
        thisRule.SortOthersParamsAlphabeticaly();
      }
      strParamsThisRule = thisRule.GetOthersParamsAsString();
      if (!sourceRule._othersParamsSorted && (sourceRule.OthersParamsCount>0))
      {
        sourceRule = new ActionDataRule(sourceRule);
        sourceRule.SortOthersParamsAlphabeticaly();
      }
      strParamsSourceRule = sourceRule.GetOthersParamsAsString();

      bool bDifferent = (String.Compare(strParamsThisRule, strParamsSourceRule, true) != 0);

      return bDifferent;
    }

    /// <summary>
    /// Two rules are equal when their action values match ignoring case, their other-parameter
    /// counts match, and their alphabetically sorted "name=value&amp;..." strings match ignoring
    /// case. The original parameter order does not matter.
    /// </summary>
    public bool IsEqualTo(ActionDataRule source)
    {
      ActionDataRule thisRule = this;
      ActionDataRule sourceRule = source;

      if (String.Compare(thisRule.ActionParam.ParamValue, sourceRule.ActionParam.ParamValue, true) != 0) return false;
      if (!(thisRule.OthersParamsCount == sourceRule.OthersParamsCount)) return false;

      string strParamsThisRule = string.Empty;
      string strParamsSourceRule = string.Empty;

      // Sorting a copy made by the copy constructor leaves this rule's list order untouched, and
      // the copy is discarded after building the string.
      if (!thisRule._othersParamsSorted && (thisRule.OthersParamsCount>0))
      {
        thisRule = new ActionDataRule(thisRule);
        thisRule.SortOthersParamsAlphabeticaly();
      }
      strParamsThisRule = thisRule.GetOthersParamsAsString();
      if (!sourceRule._othersParamsSorted && (sourceRule.OthersParamsCount>0))
      {
        sourceRule = new ActionDataRule(sourceRule);
        sourceRule.SortOthersParamsAlphabeticaly();
      }
      strParamsSourceRule = sourceRule.GetOthersParamsAsString();

      bool bEqual = (String.Compare(strParamsThisRule, strParamsSourceRule, true) == 0);

      return bEqual;
    }

    /// <summary>
    /// Reads ActionParam, RuleName and ActionObjectType, then OthersParams/OthersParam,
    /// ActionsLanguages/ActionsLanguage and ActionMappingParameters/ActionMappingParameter. On any
    /// failure it logs, returns false and leaves ActionRule null.
    /// </summary>
    public static bool LoadFromXML(XmlNode ParentNode, FileLog DebugLog, LanguageList LanguagesCatalogue, 
      int Position, out ActionDataRule ActionRule)
    {
      ActionRule = null;

      XmlNode node;
      string ActionParam = string.Empty;
      string RuleName = string.Empty;
      ActionObjectTypeEnum ActionObjectType = ActionObjectTypeEnum.Undefined;

      node = ParentNode.SelectSingleNode("ActionParam");
      if (node != null)
      {
        ActionParam = Functions.AsString(node.InnerText);
      }

      node = ParentNode.SelectSingleNode("RuleName");
      if (node != null)
      {
        RuleName = Functions.AsString(node.InnerText);
      }

      node = ParentNode.SelectSingleNode("ActionObjectType");
      if (node != null) {
        ActionObjectType = ActionDataRule.GetActionObjectType(node.InnerText);
      }

      // The action value is the only required scalar, and a missing RuleName or ActionObjectType
      // falls back to an empty string and Undefined.
      if (String.IsNullOrEmpty(ActionParam)) {
        DebugLog.Write("Error action file loading: Action param is null or empty", LoggingPriority.ERROR);
        return false;
      }

      XmlNodeList nodeOtherParams;
      List<ParamItem> OtherParams = new List<ParamItem>();
      Hashtable htOtherParamExMappingToName = new Hashtable();
      nodeOtherParams = ParentNode.SelectNodes("OthersParams/OthersParam");
      if (nodeOtherParams.Count > 0)
      {
        string strOtherParamName;
        string strOtherParamValue;
        foreach (XmlNode node1 in nodeOtherParams)
        {
          strOtherParamName = string.Empty;
          strOtherParamValue = string.Empty;

          node = node1.SelectSingleNode("ParamName");
          if (node != null)
          {
            strOtherParamName = Functions.AsString(node.InnerText);
          }
          node = node1.SelectSingleNode("ParamValue");
          if (node != null)
          {
            strOtherParamValue = Functions.AsString(node.InnerText);
          }

          if (String.IsNullOrEmpty(strOtherParamName))
          {
            DebugLog.Write("Error action file loading: Other param is null or empty", LoggingPriority.ERROR);
            return false;
          }

          // A value such as "{id}" becomes a placeholder and is mapped "{id}"->name. A second
          // parameter with the same placeholder makes Hashtable.Add throw.
          if (!String.IsNullOrEmpty(strOtherParamValue) && strOtherParamValue[0] == '{' && strOtherParamValue[strOtherParamValue.Length-1] == '}')
          {
            ParamItemValueEx paramOtherEx = new ParamItemValueEx(strOtherParamName, strOtherParamValue);
            OtherParams.Add(paramOtherEx);
            htOtherParamExMappingToName.Add(paramOtherEx.ParamValue, paramOtherEx.ParamName);
          }
          else
          {
            OtherParams.Add(new ParamItem(strOtherParamName, strOtherParamValue));
          }
        }
      }

      List<ActionsDataLanguageItem> lsLanguageItems = new List<ActionsDataLanguageItem>();
      nodeOtherParams = ParentNode.SelectNodes("ActionsLanguages/ActionsLanguage");
      if (nodeOtherParams.Count > 0)
      {
        ActionsDataLanguageItem languageItem;
        foreach (XmlNode node1 in nodeOtherParams)
        {
          
          // A child that fails to load aborts the whole rule. A null item returned with success is
          // skipped, and at least one item must remain.
          if (!ActionsDataLanguageItem.LoadFromXML(node1, DebugLog, LanguagesCatalogue, out languageItem))
            return false;

          if (languageItem != null)
          {
            lsLanguageItems.Add(languageItem);
          }
        }
      }
      if (lsLanguageItems.Count == 0)
      {
        DebugLog.Write("Error action file loading: List ActionsLanguages is empty", LoggingPriority.ERROR);
        return false;
      }

      MappingParameters mappingParams = new MappingParameters();
      nodeOtherParams = ParentNode.SelectNodes("ActionMappingParameters/ActionMappingParameter");
      if (nodeOtherParams.Count > 0)
      {
        foreach (XmlNode node1 in nodeOtherParams)
        {
          if (!mappingParams.LoadFromXML(node1, DebugLog))
            return false;
        }
      }

      // Position serves as both ID and Rank, so rules keep their file order. The uid is a fresh
      // Guid string, and a loaded rule is never built-in or disabled.
      ActionRule = new ActionDataRule(
        System.Guid.NewGuid().ToString(),
        RuleName, ActionObjectType, ActionParam,
        OtherParams, htOtherParamExMappingToName, 
        lsLanguageItems, mappingParams, Position, Position, false, false);


      return true;
    }

    /// <summary>
    /// Returns null when the rule has no action value, is disabled while enabledOnly is set, or
    /// ends with no usable language item. Otherwise it returns a rule whose UID is subSectionID.
    /// </summary>
    public static ActionDataRule LoadFromDB(DBEngine dbEngine, string subSectionID, bool enabledOnly, LanguageList languages, FileLog DebugLog)
    {
      ActionDataRule actionDataRule = new ActionDataRule();
      actionDataRule.UID = subSectionID;

      // Single quotes in subSectionID are doubled before being joined into the subsection code
      // 'ACTIONRULE_<id>'.
      string query = "Select V.* from GlobalSettSection as S INNER JOIN GlobalSettSubSection as SS " +
        "ON S.intIDGlobalSettSection = SS.intIDGlobalSettSection " +
        "LEFT JOIN GlobalSettValue as V ON SS.intIDGlobalSettSubSection = V.intIDGlobalSettSubSection \nWHERE S.strSectionCode = 'SEOSETTINGS' " +
        "and SS.strSubSectionCode='ACTIONRULE_" + escapeSqlString(subSectionID) + "'";

      using (SqlDataReader sqlReader = dbEngine.ExecuteReader(CommandType.Text, query))
      {
        while (sqlReader.Read())
        {
          string strKeyName = sqlReader["strKeyName"].ToString();
          string value = null;
          if (sqlReader["strValue"] != DBNull.Value)
            value = Convert.ToString(sqlReader["strValue"]);
          string strDefaultValue = Convert.ToString(sqlReader["strDefaultValue"]);
          string strValueType = Convert.ToString(sqlReader["strValueType"]);
          Type type = Type.GetType(strValueType);
          // A NULL stored value falls back to the row's default value. The literal text
          // "string.empty" on a System.String row stands for an empty string, and every other
          // value is converted to the type named in strValueType.
          if (value == null)
            value = strDefaultValue;

          object convertedValue;

          if (value.ToLower() == "string.empty" && strValueType.ToLower() == "system.string")
            convertedValue = string.Empty;
          else
            convertedValue = Quaretix.InShop.Misc.General.StaticFunctions.ConvertToSystemType(value, type);

          // Each row sets one field by its key name, so rows can arrive in any order.
          actionDataRule.setValue(strKeyName, convertedValue);
        }
      }

      if (actionDataRule._actionParam == null || String.IsNullOrEmpty(actionDataRule._actionParam.ParamValue)) return null;
      if (enabledOnly && actionDataRule.Disabled)  return null;

      if (actionDataRule._othersParams == null)
        actionDataRule._othersParams = new List<ParamItem>();
      if (actionDataRule._mappingParams == null)
        actionDataRule._mappingParams = new MappingParameters();

      // Prefix length plus one for the separating underscore. Example: id "5" gives
      // "ACTIONRULELANG_5", length 16, so 17, and "ACTIONRULELANG_5_en".Substring(17) is "en".
      Int32 iSectionCodeLen = ("ACTIONRULELANG_" + subSectionID).Length + 1;

      // In the LIKE pattern "[_]" matches a literal underscore, and the escaped id keeps its own
      // wildcards from matching other rules.
      query = "select strSubSectionCode from GlobalSettSection as S INNER JOIN GlobalSettSubSection as SS " +
        "ON S.intIDGlobalSettSection = SS.intIDGlobalSettSection " +
        "WHERE S.strSectionCode = 'SEOSETTINGS' " +
        "and SS.strSubSectionCode like 'ACTIONRULELANG[_]" + escapeSqlLikePattern(subSectionID) + "[_]%'";

      using (SqlDataReader sqlReader = dbEngine.ExecuteReader(CommandType.Text, query))
      {
        while (sqlReader.Read())
        {
          String strSubSectionCode = sqlReader.GetString(0);
          string strSubSectionCodeLastPart = strSubSectionCode.Substring(iSectionCodeLen);

          ActionsDataLanguageItem langItem = ActionsDataLanguageItem.LoadFromDB(dbEngine, strSubSectionCode, strSubSectionCodeLastPart);

          // Items without a path are skipped, and so are disabled items when enabledOnly is set.
          // Items whose language code is unknown are logged and dropped.
          if (langItem != null && !string.IsNullOrEmpty(langItem.Path))
          {
            if (!enabledOnly || langItem.Enabled)
            {
              Int32 iLangId = languages.GetLanguageID(strSubSectionCodeLastPart);
              if (iLangId != -1)
              {
                langItem.LanguagueID = iLangId;
                actionDataRule._languageItems.Add(langItem);

                // Each "{x}" friendly name adds the map entry "{x}"->"x" and an other parameter x
                // with value "{x}". The first character and the last character are stripped, so
                // "{id}" becomes "id".
                List<ActName> lsActNameEx = langItem.FriendlyNames.FindAll(item => item is ActNameEx);
                if ((lsActNameEx != null) && (lsActNameEx.Count > 0))
                {
                  if (actionDataRule.OtherParamsExToParamName == null)
                    actionDataRule.OtherParamsExToParamName = new Hashtable();
                  
                  foreach (ActNameEx actNameEx in lsActNameEx)
                  {
                    string strParamName = actNameEx.Name;
                    if (strParamName.StartsWith("{"))
                      strParamName = strParamName.Substring(1, strParamName.Length - 2);

                    if (!actionDataRule.OtherParamsExToParamName.ContainsKey(actNameEx.Name))
                      actionDataRule.OtherParamsExToParamName.Add(actNameEx.Name, strParamName);

                    actionDataRule.SetOthersParam(strParamName, actNameEx.Name);

                  }
                }

              }
              else
                DebugLog.Write("WARNING Action loading: lang code not found in language list: " + strSubSectionCodeLastPart, LoggingPriority.ERROR);
            }
          }
        }
      }
      
      if (actionDataRule.LanguageItems.Count > 0) return actionDataRule; else return null;

    }

    /// <summary>
    /// Doubles single quotes so the value stays inside a T-SQL string literal. A null value becomes
    /// an empty string.
    /// </summary>
    private static string escapeSqlString(string value)
    {
      if (value == null) return string.Empty;
      return value.Replace("'", "''");
    }

    /// <summary>
    /// "[" must be escaped first, or the brackets added for "%" and "_" would themselves be escaped
    /// again. The quote is doubled last for the enclosing literal.
    /// </summary>
    private static string escapeSqlLikePattern(string value)
    {
      if (value == null) return string.Empty;
      return value.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]").Replace("'", "''");
    }

    /// <summary>
    /// Adds a parameter unless one with the same name exists. A placeholder replaces an existing
    /// plain parameter, but never the other way round.
    /// </summary>
    private void SetOthersParam(string name, string paramValue)
    {
      if (_othersParams == null)
        _othersParams = new List<ParamItem>();

      ParamItem paramOther = createParamItem(name, paramValue);
      bool bAddNew = true;

      ParamItem sameParamOther = _othersParams.Find(item => item.ParamName == paramOther.ParamName);
      if (sameParamOther != null)
      {
        if (paramOther is ParamItemValueEx && !(sameParamOther is ParamItemValueEx))
        {
          _othersParams.Remove(sameParamOther); //je přednější paramEx, proto odstraníme povrchový
        }
        else
          bAddNew = false;
      }

      if (bAddNew)
        _othersParams.Add(paramOther);
    }

    /// <summary>
    /// Matches keys case-insensitively and ignores unknown keys. "actionparam" keeps only string
    /// values, and any other type gives a null ParamValue.
    /// </summary>
    private void setValue(string property, object value)
    {
      string strValue = string.Empty;
      if (value != null) strValue = value.ToString();

      switch (property.ToLower())
      {
        case "actionparam":
          _actionParam = new URLActionBaseClasses.ParamItem("action", value as string);
          break;
        case "mappingparams":
          _mappingParams = MappingParameters.FromString(strValue);
          break;
        case "rulename":
          _name = strValue;
          break;
        case "otherparams":
          _othersParams = GetParamItems(strValue);
          _otherParamExToParamName = GetParamExItems(strValue);
          break;
        case "rank":
          _rank = Convert.ToInt32(value);
          break;
        case "ruleid":
          _id = Convert.ToInt32(value);
          break;
        case "disabled":
          _disabled = Convert.ToBoolean(value);
          break;
        case "builtin":
          _builtIn = Convert.ToBoolean(value);
          break;
        case "actionobjecttype":
          if (value is string)
          {
            // Matching ignores case, and an unknown name makes Enum.Parse throw out of LoadFromDB,
            // unlike GetActionObjectType, which falls back to Undefined.
            _actionObjectType = (ActionObjectTypeEnum)Enum.Parse(typeof(ActionObjectTypeEnum), (value as string), true);
          }
          break;
      }
    }

    /// <summary>
    /// Nulls sort first. Names are compared with string.CompareTo, which is culture-sensitive and
    /// case-aware.
    /// </summary>
    public static int CompareParamItemsAlphabeticaly(URLActionBaseClasses.ParamItem x, URLActionBaseClasses.ParamItem y)
    {
      if (x == null)
      {
        if (y == null)
        {
          return 0;
        }
        else
        {
          return -1;
        }
      }
      else
      {
        if (y == null)
        {
          return 1;
        }
        else
        {
          return x.ParamName.CompareTo(y.ParamName);
        }
      }
    }

    /// <summary>
    /// Orders by number of other parameters, fewest first.
    /// </summary>
    public static int CompareRuleByParamLengthAndRank(ActionDataRule x, ActionDataRule y)
    {
      if (x == null) {
        if (y == null) {
          return 0;
      } else {
          return -1;
        }
      } else {
        if (y == null) {
          return 1;
      } else
        {
          // Example: counts 2 and 3 put x first. With equal counts, ranks 1 and 5 put the rank-5
          // rule first because the operands are swapped.
          int retval = x._othersParams.Count.CompareTo(y._othersParams.Count);
          if (retval == 0)
          {
            retval = y._rank.CompareTo(x._rank); //Musí být v opačném pořadí, aby se při setřídění na začátek dostala nejnitší pravidla (hromadný přesum dolu do listu)
          }
          return retval;
        }
      }
    }

    /// <summary>
    /// Matching is case-sensitive, and any parse failure, including a null argument, quietly yields
    /// Undefined.
    /// </summary>
    public static ActionObjectTypeEnum GetActionObjectType(string strActionObjectType)
    {
      ActionObjectTypeEnum actionObjectType = ActionObjectTypeEnum.Undefined;

      try
      {
        actionObjectType = (ActionObjectTypeEnum)Enum.Parse(typeof(ActionObjectTypeEnum), strActionObjectType);
      }
      catch { }
      
      return actionObjectType;
    }

    /// <summary>
    /// Example: "a=1&amp;&amp;b={x}" gives ParamItem a="1" and ParamItemValueEx b="{x}". Empty
    /// segments between "&amp;&amp;" are dropped.
    /// </summary>
    public static List<URLActionBaseClasses.ParamItem> GetParamItems(string line)  {
      List<URLActionBaseClasses.ParamItem> paramItems = new List<URLActionBaseClasses.ParamItem>();
      string[] items = line.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
      foreach (string item in items)
      {
        string paramName;
        string paramValue;
        splitParamNameValue(item, out paramName, out paramValue);

        ParamItem paramItem = createParamItem(paramName, paramValue);
        paramItems.Add(paramItem);
      }
      return paramItems;
    }

    private static ParamItem createParamItem(string paramName, string paramValue)
    {
      ParamItem paramItem = null;
      if (!string.IsNullOrEmpty(paramValue) && paramValue[0] == '{' && paramValue[paramValue.Length-1] == '}')
        paramItem = new ParamItemValueEx(paramName, paramValue);
      else
        paramItem = new ParamItem(paramName, paramValue);
      return paramItem;
    }

    /// <summary>
    /// Keeps only placeholder entries, mapping value to name, e.g. "{x}"-&gt;"b". Empty segments
    /// become plain items and are skipped, and a repeated placeholder makes Hashtable.Add throw.
    /// </summary>
    public static Hashtable GetParamExItems(string line)
    {
      Hashtable ht = new Hashtable();
      string[] items = line.Split('&');
      foreach (string item in items)
      {
        string paramName;
        string paramValue;
        splitParamNameValue(item, out paramName, out paramValue);

        ParamItem paramItem = createParamItem(paramName, paramValue);

        if (paramItem is ParamItemValueEx)
        {
          ht.Add(paramItem.ParamValue, paramItem.ParamName);
        }
      }
      return ht;
    }

    /// <summary>
    /// Splits at the first "=" only, so "a=b=c" gives name "a" and value "b=c". An "=" at position
    /// 0 or no "=" makes the whole item the name with an empty value.
    /// </summary>
    private static void splitParamNameValue(string item, out string paramName, out string paramValue)
    {
      int equalPos = item.IndexOf('=');
      if (equalPos > 0)
      {
        paramName = item.Substring(0, equalPos);
        paramValue = item.Substring(equalPos + 1);
      }
      else
      {
        paramName = item;
        paramValue = string.Empty;
      }
    }

    /// <summary>
    /// Joins ParamItem.ToString results with "&amp;" in the current list order, so callers sort
    /// first when they need an order-independent string.
    /// </summary>
    public string GetOthersParamsAsString()
    {
      string str = string.Empty;
      for (int i = 0; i < _othersParams.Count; i++)
      {
        URLActionBaseClasses.ParamItem param = _othersParams[i];
        if (!String.IsNullOrEmpty(str)) str += "&";
        str += param.ToString();
      }
      return str;
    }

    public string GetMappingParametersAsString()
    {
      if (_mappingParams != null)
        return _mappingParams.ToString();
      else
        return string.Empty;
    }

    public static List<ActionsDataLanguageItem> cloneLanguageItems(List<ActionsDataLanguageItem>languageItems)
    {
      List<ActionsDataLanguageItem> cloneList = new List<ActionsDataLanguageItem>();
      if (languageItems == null) return cloneList;

      foreach (ActionsDataLanguageItem item in languageItems) 
      {
        cloneList.Add(new ActionsDataLanguageItem(item));
      }

      return cloneList;
    }

    /// <summary>
    /// Null stays null here, while the list and map cloners return empty collections for null.
    /// </summary>
    private static MappingParameters cloneMappingParams(MappingParameters mappingParameters)
    {
      if (mappingParameters == null) return null;
      MappingParameters clone = mappingParameters.Clone();
      return clone;
    }

    /// <summary>
    /// The subclass is kept so that cloned placeholders still resolve through the placeholder map.
    /// </summary>
    private List<URLActionBaseClasses.ParamItem> cloneOtherParams(List<URLActionBaseClasses.ParamItem> list) {
      List<URLActionBaseClasses.ParamItem> cloneList = new List<ParamItem>();
      if (list == null) return cloneList;

      foreach (URLActionBaseClasses.ParamItem item in list) 
      {
        if (item is ParamItemValueEx)
        {
          ParamItemValueEx paramItemEx = item as ParamItemValueEx;
          ParamItemValueEx clone = new ParamItemValueEx(paramItemEx.ParamName, paramItemEx.ParamValue);
          cloneList.Add(clone);
        }
        else 
        {   
          URLActionBaseClasses.ParamItem clone = new URLActionBaseClasses.ParamItem(item);
          cloneList.Add(clone);
        }
      }

      return cloneList;
    }

    /// <summary>
    /// Copies entries into a new Hashtable; keys and values are strings in every map built by this
    /// code.
    /// </summary>
    private Hashtable cloneOtherParamEx(Hashtable source)
    {
      Hashtable clone = new Hashtable();
      if (source == null) return clone;

      foreach (object sourceKey in source.Keys)
      {
        clone.Add(sourceKey, source[sourceKey]);
      }

      return clone;
    }

    /// <summary>
    /// Returns the first item whose code matches exactly, case included, or null.
    /// </summary>
    public ActionsDataLanguageItem FindLanguageItem(string langCode)
    {
      foreach (ActionsDataLanguageItem item in LanguageItems)
      {
        if (item.LangCode == langCode) return item;
      }
      return null;
    }

    /// <summary>
    /// Stores whatever GetLanguageID returns, including the -1 that LoadFromDB treats as an unknown
    /// code.
    /// </summary>
    internal void AssignLangID(LanguageList languages)
    {
      foreach (ActionsDataLanguageItem lang in LanguageItems)
      {
        lang.LanguagueID = languages.GetLanguageID(lang.LangCode);
      }
    }

    /// <summary>
    /// True also when the rule has no language items.
    /// </summary>
    public bool AllLangDisabled
    {
      get
      {
        for (int i = 0; i < _languageItems.Count; i++)
        {
          if (_languageItems[i].Enabled)
            return false;
        }
        return true;
      }
    }

    public void DisableAllLanguages()
    {
      for (int i = 0; i < _languageItems.Count; i++)
      {
        if (_languageItems[i].Enabled)
          _languageItems[i].Enabled = false;
      }
    }
  }
}
