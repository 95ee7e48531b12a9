/*
 * Defines the data passed between the shop core and its modules. An action processor fills an
 * InShopModuleActionProcessorResult with its outcome, page identifier, redirect and layout
 * choices, template paths, system message and a free Hashtable of result data. BriefActionResult
 * condenses such a result into read-only values, which LayoutInfo.ActionResult carries next to the
 * schema and template paths. The tag, action, parameter and page identifier info types describe
 * module features, and parameter defaults are limited to a few simple types.
 * InShopModuleInfrastructure hands out shared services and sends recorded errors to the shop
 * manager's ErrorList and database log.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Cache;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Misc.Logging;
using System.Web.UI.WebControls;
using System.Web;


/// <summary>
/// Contains all properties and classes used for connecting Modules and Inshop.net.
/// </summary>
namespace Quaretix.InShop.Modules
  {
  #region Classes
  #region Result

  /// <summary>
  /// Its only flag, IsPrecompilable, stays false unless the code that builds the result sets it.
  /// </summary>
  public class InShopTagPrecompilationResult
    {
    public bool IsPrecompilable = false;

    public InShopTagPrecompilationResult()
      {
      }
    }

  /// <summary>
  /// One selectable answer attached to a system message. ActionParams stays null unless the
  /// four-argument constructor is used.
  /// </summary>
  public class UserAnswer
    {
    public string Action;
    public string ActionCode;
    public string ActionTextCode;
    public string ActionParams;

    public UserAnswer(string action, string actionCode, string actionTextCode)
      {
      Action = action;
      ActionCode = actionCode;
      ActionTextCode = actionTextCode;
      }
    /// <summary>
    /// Chains to the three-argument constructor so the shared fields are set in one place, then
    /// adds the parameters.
    /// </summary>
    public UserAnswer(string action, string actionCode, string actionTextCode, string actionParams)
      : this(action, actionCode, actionTextCode)
      {
      ActionParams = actionParams;
      }
    }

  /// <summary>
  /// A message code and text plus the answers offered with it. This is one of the value kinds that
  /// the result's SystemMessage property may hold.
  /// </summary>
  public class SystemMessageWithAnswers
    {
    public UserAnswer[] Answers;
    public string MessageCode;
    public string Message;

    /// <summary>
    /// Because answers is a params array, calling with no answers yields an empty array, not null.
    /// </summary>
    public SystemMessageWithAnswers(string code, string msg, params UserAnswer[] answers)
      {
      Answers = answers;
      MessageCode = code;
      Message = msg;
      }
    }

  /// <summary>
  /// A mutable result that an action processor fills and returns. Most properties are plain get/set
  /// pairs; the exceptions are TemplatesPath, the Google data helpers and canCache.
  /// </summary>
  public class InShopModuleActionProcessorResult : IInShopModuleActionProcessorResult
    {
    #region Promenne
    private bool result;
    private string pageIdentifier;
    private string error;
    /// <summary>
    /// Typed as object so it can hold either a SystemMessageWithAnswers or any other value that is
    /// only printed.
    /// </summary>
    private object _SystemMessage;
    private string _SystemMessageCode;
    

    #region consts
    /// <summary>
    /// hashtable key for data transfer to googleGTM.
    /// </summary>
    public const string GOOGLE_RESULTDATA = "GA_KEY";
    #endregion
    #endregion
    #region metody
    /// <summary>
    /// Set Google data.
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void SetGoogleData(string key, string value)
      {
      // Google values live in a nested dictionary stored under GOOGLE_RESULTDATA inside
      // ResultData, so they travel with the rest of the result data.
      System.Collections.Generic.Dictionary<string, string> coll = null;
      if (_ResultData.ContainsKey(GOOGLE_RESULTDATA))
        {
        // The as cast yields null when the entry holds some other type. That case falls through to
        // creating a new dictionary, which replaces the entry.
        coll = _ResultData[GOOGLE_RESULTDATA] as System.Collections.Generic.Dictionary<string, string>;
        }
      if (coll == null)
        {
        coll = new Dictionary<string, string>();
        _ResultData[GOOGLE_RESULTDATA] = coll;
        }
      // Writing an existing key overwrites it. For example, SetGoogleData("value", "10") on a
      // fresh result leaves ResultData["GA_KEY"] holding a dictionary with the single pair
      // value=10.
      coll[key] = value;
      }
    /// <summary>
    /// Get Google Data.
    /// </summary>
    /// <returns></returns>
    public System.Collections.Generic.Dictionary<string, string> GetGoogleData()
      {
      // The Hashtable indexer gives null for a missing key, so this returns null until
      // SetGoogleData has run at least once. It does not throw.
      return _ResultData[GOOGLE_RESULTDATA] as System.Collections.Generic.Dictionary<string, string>;
      }
    #endregion
    #region properties
    /// <summary>
    /// Add result data with parameters
    /// </summary> 
    public Hashtable ResultData
      {
      // Returns the live table, not a copy, so callers add entries to it directly. CopyTo and
      // BriefActionResult share the same table.
      get { return _ResultData; }
      }
    #endregion
    #region data
    private bool redirected = false;
    private string redirectUrl = string.Empty;
    private bool returnNotChanged = false;
    /// <summary>
    /// Defaults to true, so a result includes the layout unless a constructor or the setter turns
    /// it off.
    /// </summary>
    private bool _LayoutIncluded = true;
    private InShopNextAction nextAction = null;
    /// <summary>
    /// Left null until first read; the TemplatesPath getter creates it on demand.
    /// </summary>
    private Hashtable templatesPath = null;
    /// <summary>
    /// Created for each instance, so ResultData and the Google helpers can use it without a null
    /// check.
    /// </summary>
    private Hashtable _ResultData = new Hashtable();
    public bool ShowMainActionResult = false;
    private string _PageIdentifierSubType = string.Empty;
    private Error _ActionError = null;
    #endregion
    /// <summary>
    /// Public field behind LayoutDisabledByParameter. canCache tests it first, and CopyTo carries
    /// it across.
    /// </summary>
    public bool _LayoutDisabledByParameter = false;
    #region konstruktory
    /// <summary>
    /// Leaves Result false and PageIdentifier null, so HasPageIdentifier returns false until an
    /// identifier is set.
    /// </summary>
    public InShopModuleActionProcessorResult()
      {
      }

    public InShopModuleActionProcessorResult(bool result, string pageIdentifier)
      {
      this.result = result;
      this.pageIdentifier = pageIdentifier;
      }

    public InShopModuleActionProcessorResult(bool result, string pageIdentifier, bool layInclude)
      {
      this.result = result;
      this.pageIdentifier = pageIdentifier;
      _LayoutIncluded = layInclude;
      }

    /// <summary>
    /// Packs the follow-up action name and its parameters into a new InShopNextAction.
    /// </summary>
    public InShopModuleActionProcessorResult(bool result, string pageIdentifier, string nextActName, InShopModuleParametersTable param)
      {
      this.result = result;
      this.pageIdentifier = pageIdentifier;
      nextAction = new InShopNextAction(nextActName, param);
      }

    /// <summary>
    /// Stores the caller's table itself, so later changes made on either side are seen by both.
    /// </summary>
    public InShopModuleActionProcessorResult(bool result, string pageIdentifier, Hashtable tempPath)
      {
      this.result = result;
      this.pageIdentifier = pageIdentifier;
      templatesPath = tempPath;
      }
    #endregion
    #region akce
    #endregion
    #region Vlastnosti teto tridy

    public bool Result
      {
      get
        {
        return result;
        }
      set
        {
        result = value;
        }
      }

    public string PageIdentifier
      {
      get
        {
        return pageIdentifier;
        }
      set
        {
        pageIdentifier = value;
        }
      }

    public bool ReturnJSON { get; set; }
    
    public bool Redirected
      {
      get
        {
        return redirected;
        }
      set
        {
        redirected = value;
        }
      }

    public string RedirectUrl
      {
      get
        {
        return redirectUrl;
        }
      set
        {
        redirectUrl = value;
        }
      }

    public string RedirectReason { get; set; }

    public bool ReturnNotChanged
      {
      get
        {
        return returnNotChanged;
        }
      set
        {
        returnNotChanged = value;
        }
      }

    public bool LayoutIncluded
      {
      get
        {
        return _LayoutIncluded;
        }
      set
        {
        _LayoutIncluded = value;
        }
      }

    public bool LayoutDisabledByParameter
      {
      get
        {
        return _LayoutDisabledByParameter;
        }
      set
        {
        _LayoutDisabledByParameter = value;
        }
      }

    public InShopNextAction NextAction
      {
      get
        {
        return nextAction;
        }
      set
        {
        nextAction = value;
        }
      }

    public Hashtable TemplatesPath
      {
      get
        {
        // The getter recreates the table whenever the field is null, so reading TemplatesPath
        // never returns null, even after the setter was given null.
        if (templatesPath == null)
          templatesPath = new Hashtable();
        return templatesPath;
        }
      set
        {
        templatesPath = value;
        }
      }

    public string Error
      {
      get
        {
        return error;
        }
      set
        {
        error = value;
        }
      }
    /// <summary>
    /// Show print messaging with handling from main program
    /// <para></para>
    /// SystemMessage can be of type SystemMessageWithAnswers=> System Message with answers.
    /// When it is other type SimplyPrintMessage
    /// </summary>
    public object SystemMessage
      {
      get
        {
        return _SystemMessage;
        }
      set
        {
        _SystemMessage = value;
        }
      }
    public string SystemMessageCode
      {
      get { return _SystemMessageCode; }
      set { _SystemMessageCode = value; }
      }

    /// <summary>
    /// Vlastnost page identifier - napr. HOMEPAGE, detail,....
    /// </summary>
    public string PageIdentifierSubType
      {
      get { return _PageIdentifierSubType; }
      set { _PageIdentifierSubType = value; }
      }

    public Error ActionError
      {
      get { return _ActionError; }
      set { _ActionError = value; }
      }
    #endregion
    public bool HasPageIdentifier(string PageIdent)
      {
      // The comparison is ordinal and case-insensitive, so "HOMEPAGE" matches "homepage". A null
      // identifier yields false instead of an exception.
      if (pageIdentifier != null)
        return pageIdentifier.Equals(PageIdent, StringComparison.OrdinalIgnoreCase);
      return false;
      }
    /// <summary>
    /// Vraci zda je mozno pro danou result pouzit cachovani dat. V podstate rozhodoval jen LayoutInclude a LayoutEnabled
    /// </summary>
    /// <returns></returns>
    public bool canCache()
      {
      // A result whose layout was disabled by a parameter is never cached, whatever its templates
      // are.
      if (_LayoutDisabledByParameter)
        return false; // sem se vubec nemusi dostat
      // NoHtmlOutput holds only for the exact, case-sensitive identifier "staticpage", and only
      // when each of the three checked positions is empty or holds a path containing "404".
      // "mainbar" and "MAINBAR" are tested separately because Hashtable string keys are
      // case-sensitive. Example: staticpage with mainbar "~/T/404.ascx" and nothing else gives
      // NoHtmlOutput true, so canCache returns false. A mainbar of "~/T/page.ascx" makes the
      // result cacheable. Reading TemplatesPath here also creates an empty table if none existed.
      bool NoHtmlOutput =
        (this.PageIdentifier == "staticpage")
          && (this.TemplatesPath != null)
          && (this.TemplatesPath["mainbar"] == null || this.TemplatesPath["mainbar"].ToString().Contains("404"))
          && (this.TemplatesPath["MAINBAR"] == null || this.TemplatesPath["MAINBAR"].ToString().Contains("404"))
          && (this.TemplatesPath[(GlobalConstants.TemplatePosition)GlobalConstants.TemplatePositionValues.MAINHEAD] == null || this.TemplatesPath[(GlobalConstants.TemplatePosition)GlobalConstants.TemplatePositionValues.MAINHEAD].ToString().Contains("404"))
          ;
      // Any result that is not such a static page counts as cacheable, including one whose Result
      // is false.
      return !NoHtmlOutput;
      }
    /// <summary>
    /// Shallow copy of this result's values into target.
    /// </summary>
    public void CopyTo(InShopModuleActionProcessorResult target)
      {
      // Only references are copied, so ResultData, TemplatesPath, NextAction and ActionError end
      // up shared between source and target. ShowMainActionResult, SystemMessageCode and
      // RedirectReason are not assigned, so the target keeps its own values for those.
      target._ActionError = _ActionError;
      target._LayoutDisabledByParameter = _LayoutDisabledByParameter;
      target._LayoutIncluded = _LayoutIncluded;
      target._PageIdentifierSubType = _PageIdentifierSubType;
      target._ResultData = _ResultData;
      target._SystemMessage = _SystemMessage;
      target.error = error;
      target.nextAction = nextAction;
      target.pageIdentifier = pageIdentifier;
      target.redirected = redirected;
      target.redirectUrl = redirectUrl;
      target.result = result;
      target.ReturnJSON = ReturnJSON;
      target.returnNotChanged = returnNotChanged;
      // Copies the raw field, so a null templatesPath stays null in the target until its getter
      // creates a table.
      target.templatesPath = templatesPath;

      }
    }

  /// <summary>
  /// An action name to run next, paired with its parameters. The parameterless constructor gives an
  /// empty name and null parameters.
  /// </summary>
  public class InShopNextAction
    {
    #region data
    private string nextActionName = string.Empty;
    private InShopModuleParametersTable parameters = null;
    #endregion 
    #region konstruktory
    public InShopNextAction()
      {
      }

    public InShopNextAction(string actName, InShopModuleParametersTable pars)
      {
      nextActionName = actName;
      parameters = pars;
      }
    #endregion
    #region props

    public string NextActionName
      {
      get
        {
        return nextActionName;
        }
      set
        {
        nextActionName = value;
        }
      }
    #region tools

    public InShopModuleParametersTable Parameters
      {
      get
        {
        return parameters;
        }
      set
        {
        parameters = value;
        }
      }
    #endregion
    #endregion
    #region akce
    #endregion
    }

  /// <summary>
  /// Describes one tag: its name, description, type, precompilability and parameter list.
  /// </summary>
  public class InShopModuleTagInfo : IInShopModuleTagInfo
    {
    #region data
    /// <summary>
    /// Name of inshop tag WITHOUT prefix and name of module for example: ListOfMenu for IN_KPM_ListOfMenu
    /// </summary>
    private string tagName;
    private string tagDescription;
    private InShopModuleTagType tagType;
    private List<InShopModuleTagInfoParam> tagParameters;
    private InShopModulePrecompilableType precompilableType;
    #endregion
    #region konstruktory

    public InShopModuleTagInfo()
      {
      // Every constructor creates an empty parameter list, so TagParameters is not null unless a
      // caller assigns null.
      tagParameters = new List<InShopModuleTagInfoParam>();
      }

    public InShopModuleTagInfo(string tagName, string tagDescription, InShopModuleTagType tagType)
      {
      tagParameters = new List<InShopModuleTagInfoParam>();
      this.tagName = tagName;
      this.tagDescription = tagDescription;
      this.tagType = tagType;
      // The three-argument form marks the tag NotPrecompilable. The parameterless constructor
      // leaves the field at the enum's default value.
      this.precompilableType = InShopModulePrecompilableType.NotPrecompilable;
      }
    public InShopModuleTagInfo(string tagName, string tagDescription, InShopModuleTagType tagType, InShopModulePrecompilableType precompType)
      {
      tagParameters = new List<InShopModuleTagInfoParam>();
      this.tagName = tagName;
      this.tagDescription = tagDescription;
      this.tagType = tagType;
      precompilableType = precompType;
      }

    #endregion
    #region props

    /// <summary>
    /// Name of inshop tag WITHOUT prefix and name of module for example: ListOfMenu for IN_KPM_ListOfMenu
    /// </summary>
    public string TagName
      {
      get
        {
        return tagName;
        }
      set
        {
        tagName = value;
        }
      }

    public string TagDescription
      {
      get
        {
        return tagDescription;
        }
      set
        {
        tagDescription = value;
        }
      }

    public List<InShopModuleTagInfoParam> TagParameters
      {
      get
        {
        return tagParameters;
        }
      set
        {
        tagParameters = value;
        }
      }

    public InShopModuleTagType TagType
      {
      get
        {
        return tagType;
        }
      set
        {
        tagType = value;
        }
      }

    public InShopModulePrecompilableType PrecompilableType
      {
      get
        {
        return precompilableType;
        }
      set
        {
        precompilableType = value;
        }
      }
    #endregion
    #region metody
    #endregion
    }

  /// <summary>
  /// Describes one tag parameter: its name, description, default value and whether it is required.
  /// </summary>
  public class InShopModuleTagInfoParam : IInShopModuleTagInfoParam
    {
    #region data
    private string paramName;
    private string paramDescription;
    private object defaultValue;
    private bool required;
    #endregion
    #region konstruktory
    public InShopModuleTagInfoParam()
      {
      }

    public InShopModuleTagInfoParam(string paramName, string paramDescription, object defaultValue, bool required)
      {
      this.paramName = paramName;
      this.paramDescription = paramDescription;
      // The constructor stores defaultValue directly, without the type check that the DefaultValue
      // setter applies.
      this.defaultValue = defaultValue;
      this.required = required;
      }
    #endregion
    #region props
    public string ParamName
      {
      get
        {
        return paramName;
        }
      set
        {
        paramName = value;
        }
      }

    public string ParamDescription
      {
      get
        {
        return paramDescription;
        }
      set
        {
        paramDescription = value;
        }
      }

    public object DefaultValue
      {
      get
        {
        return defaultValue;
        }
      // The setter accepts only values whose exact runtime type is string, short, int, long, bool,
      // float, double or DateTime; System.Type.GetType resolves each name to that core type. A
      // decimal or byte, for example, throws EInShopModuleWrongParamTypeException. A null value
      // throws NullReferenceException from value.GetType() before any type is compared.
      set
        {
        //*** Povolene typy Default values pro parametry ***
        if ((value.GetType() == System.Type.GetType("System.String")) ||
           (value.GetType() == System.Type.GetType("System.Int16")) ||
           (value.GetType() == System.Type.GetType("System.Int32")) ||
           (value.GetType() == System.Type.GetType("System.Int64")) ||
           (value.GetType() == System.Type.GetType("System.Boolean")) ||
           (value.GetType() == System.Type.GetType("System.Single")) ||
           (value.GetType() == System.Type.GetType("System.Double")) ||
           (value.GetType() == System.Type.GetType("System.DateTime"))
           )
          {
          // Example: 5 (an int) or "abc" is stored, while a boxed enum value is rejected, because
          // the test compares exact types.
          defaultValue = value;
          }
        else
          throw new EInShopModuleWrongParamTypeException();
        }
      }

    public bool Required
      {
      get
        {
        return required;
        }
      set
        {
        required = value;
        }
      }

    #endregion
    #region metody
    #endregion
    }

  /// <summary>
  /// Describes one action with its name, description and parameter list. Both constructors start
  /// with an empty parameter list.
  /// </summary>
  public class InShopModuleActionInfo : IInShopModuleActionInfo
    {
    #region data
    private string actionName;
    private string actionDescription;
    private List<InShopModuleActionInfoParam> actionParameters;
    #endregion
    #region konstruktory
    public InShopModuleActionInfo()
      {
      actionParameters = new List<InShopModuleActionInfoParam>();
      }

    public InShopModuleActionInfo(string actionName, string actionDescription)
      {
      actionParameters = new List<InShopModuleActionInfoParam>();
      this.actionName = actionName;
      this.actionDescription = actionDescription;
      }
    #endregion
    #region props
    public string ActionName
      {
      get
        {
        return actionName;
        }
      set
        {
        actionName = value;
        }
      }

    public string ActionDescription
      {
      get
        {
        return actionDescription;
        }
      set
        {
        actionDescription = value;
        }
      }

    public List<InShopModuleActionInfoParam> ActionParameters
      {
      get
        {
        return actionParameters;
        }
      set
        {
        actionParameters = value;
        }
      }
    #endregion
    #region metody
    #endregion
    }

  /// <summary>
  /// Describes one action parameter, following the same rules as InShopModuleTagInfoParam.
  /// </summary>
  public class InShopModuleActionInfoParam : IInShopModuleActionInfoParam
    {
    #region data
    private string paramName;
    private string paramDescription;
    private object defaultValue;
    private bool required;
    #endregion
    #region konstruktory
    public InShopModuleActionInfoParam()
      {
      }

    public InShopModuleActionInfoParam(string paramName, string paramDescription, object defaultValue, bool required)
      {
      this.paramName = paramName;
      this.paramDescription = paramDescription;
      // As with tag parameters, the constructor bypasses the type check in DefaultValue.
      this.defaultValue = defaultValue;
      this.required = required;
      }
    #endregion
    #region props
    public string ParamName
      {
      get
        {
        return paramName;
        }
      set
        {
        paramName = value;
        }
      }

    public string ParamDescription
      {
      get
        {
        return paramDescription;
        }
      set
        {
        paramDescription = value;
        }
      }

    public object DefaultValue
      {
      get
        {
        return defaultValue;
        }
      // Accepts the same eight types and throws the same exceptions as the tag parameter's
      // DefaultValue setter.
      set
        {
        //*** Povolene typy Default values pro parametry ***
        if ((value.GetType() == System.Type.GetType("System.String")) ||
           (value.GetType() == System.Type.GetType("System.Int16")) ||
           (value.GetType() == System.Type.GetType("System.Int32")) ||
           (value.GetType() == System.Type.GetType("System.Int64")) ||
           (value.GetType() == System.Type.GetType("System.Boolean")) ||
           (value.GetType() == System.Type.GetType("System.Single")) ||
           (value.GetType() == System.Type.GetType("System.Double")) ||
           (value.GetType() == System.Type.GetType("System.DateTime"))
           )
          {
          defaultValue = value;
          }
        else
          throw new EInShopModuleWrongParamTypeException();
        }
      }

    public bool Required
      {
      get
        {
        return required;
        }
      set
        {
        required = value;
        }
      }
    #endregion
    #region metody
    #endregion
    }

  /// <summary>
  /// Describes one page identifier with a description, a default flag and a keyword.
  /// </summary>
  public class InshopModulePageIdentifierInfo : IInShopModulePageIdentifierInfo
    {
    #region data
    private string pageIdentName;
    private string pageIdentDescription;
    private bool isDefault;
    private string keyword;

    #endregion
    #region konstruktory
    /// <summary>
    /// keyword stays null here, whereas the three-argument constructor sets it to an empty string.
    /// </summary>
    public InshopModulePageIdentifierInfo()
      {
      }

    public InshopModulePageIdentifierInfo(string pageIdentName, string pageIdentDescription, bool isDefault)
      {
      this.pageIdentName = pageIdentName;
      this.pageIdentDescription = pageIdentDescription;
      this.isDefault = isDefault;
      this.keyword = string.Empty;
      }

    public InshopModulePageIdentifierInfo(string pageIdentName, string pageIdentDescription, bool isDefault, string keyword)
      {
      this.pageIdentName = pageIdentName;
      this.pageIdentDescription = pageIdentDescription;
      this.isDefault = isDefault;
      this.keyword = keyword;
      }
    #endregion
    #region props
    public string PageIdentName
      {
      get
        {
        return pageIdentName;
        }
      set
        {
        pageIdentName = value;
        }
      }

    public string PageIdentDescription
      {
      get
        {
        return pageIdentDescription;
        }
      set
        {
        pageIdentDescription = value;
        }
      }

    public bool IsDefault
      {
      get
        {
        return isDefault;
        }
      set
        {
        isDefault = value;
        }
      }
    public string Keyword
      {
      get
        {
        return keyword;
        }
      set
        {
        keyword = value;
        }
      }

    #endregion
    #region metody
    #endregion
    }

  /// <summary>
  /// A read-only snapshot of an InShopModuleActionProcessorResult that keeps only the outcome,
  /// error text, messages and result data. LayoutInfo.ActionResult carries one.
  /// </summary>
  public class BriefActionResult
    {
    public bool Result { get; private set; }    

    public string Error { get; private set; }   

    public string SystemMessage { get; private set; }

    public string SystemMessageCode { get; private set; }

    public Hashtable ResultData { get; private set; }

    #region construtors
    public BriefActionResult(InShopModuleActionProcessorResult actionResult)
      {
      Result = actionResult.Result;
      Error = actionResult.Error;
      // Error falls back step by step: first the result's Error string, then
      // ActionError.UserMessage, then the exception message. Example: Error null, UserMessage
      // empty and an exception whose message is "Timeout" gives "Timeout".
      if (string.IsNullOrEmpty(Error) && (actionResult.ActionError != null))
        {
        Error = actionResult.ActionError.UserMessage;
        if (string.IsNullOrEmpty(Error) && (actionResult.ActionError.LastException != null))
          Error = actionResult.ActionError.LastException.Message;
        }
      // The table is shared, not copied, so entries added to the source result later also appear
      // here.
      ResultData = actionResult.ResultData;
      // Stored as text. A SystemMessageWithAnswers has no ToString override, so it becomes its
      // type name and its answers are not carried.
      if (actionResult.SystemMessage != null)
        SystemMessage = actionResult.SystemMessage.ToString();
      SystemMessageCode = actionResult.SystemMessageCode;
      // When no code was given, the exception's short type name is used, for example
      // "InvalidOperationException".
      if (string.IsNullOrEmpty(SystemMessageCode) && (actionResult.ActionError != null) && (actionResult.ActionError.LastException != null))
        {
        SystemMessageCode = actionResult.ActionError.LastException.GetType().Name;
        }
      }

    #endregion
    }

  #endregion
  #region layout
  /// <summary>
  /// Info about used layout (schema and templates)
  /// </summary>
  public class LayoutInfo
    {
    #region data

    /// <summary>
    /// Holds the schema path from before a schema redirect. The constructor leaves it null.
    /// </summary>
    private string _originalSchemaPath;
    private string _schemaPath;
    private Hashtable _templatesPath;
    private bool redirected = false;
    private string redirectUrl = string.Empty;
    #endregion
    #region konstruktory
    /// <summary>
    /// Starts with an empty schema path and an empty template table, so TemplatesPath is not null
    /// on a new instance.
    /// </summary>
    public LayoutInfo()
      {
      _schemaPath = "";
      _templatesPath = new Hashtable();
      }
    #endregion
    #region props
    /// <summary>
    /// Path to OriginalSchema (Before using SchemaRedirect)
    /// </summary>
    public string OriginalSchemaPath
      {
      get
        {
        return _originalSchemaPath;
        }
      set
        {
        _originalSchemaPath = value;
        }
      }

    /// <summary>
    /// Path to Current Schema 
    /// !!! When is used on SchemaRedirect is Path different that OriginalSchema !!!
    /// </summary>
    public string SchemaPath
      {
      get
        {
        return _schemaPath;
        }
      set
        {
        _schemaPath = value;
        }
      }
    /// <summary>
    /// Hashtable with Templates.
    /// Key is string value of usage (like MAIN, LEFT, HEADERAFTER....)
    /// Value is string with path to template
    /// </summary>
    public Hashtable TemplatesPath
      {
      get
        {
        return _templatesPath;
        }
      set
        {
        _templatesPath = value;
        }
      }
    /// <summary>
    /// Determines if layout is redirected. (It means that page will be send to client immediatly)
    /// </summary>
    public bool Redirected
      {
      get
        {
        return redirected;
        }
      set
        {
        redirected = value;
        }
      }

    public string RedirectUrl
      {
      get
        {
        return redirectUrl;
        }
      set
        {
        redirectUrl = value;
        }
      }

    public string RedirectStatus { get; set; }

    public string RedirectReason { get; set; }

    public bool ReturnNotChanged { get; set; }

    /// <summary>
    /// Unlike the action result's LayoutIncluded, this auto-property starts false.
    /// </summary>
    public bool LayoutIncluded { get; set; }

    public bool ReturnJSON { get; set; }

    /// <summary>
    /// passes than info from action result. (Show action result method require LayoutInfo)
    /// </summary>
    public BriefActionResult ActionResult { get; set; }
    #endregion
    #region akce

    /// <summary>
    /// Copies the schema path, the redirect flag and the URL. The template entries go into a new
    /// table, so later additions or removals in either table stay separate. OriginalSchemaPath and
    /// the auto-properties such as RedirectStatus, ReturnJSON and ActionResult are not copied, so
    /// this instance keeps its own values for them.
    /// </summary>
    public void Copy(LayoutInfo LI)
      {
      _schemaPath = LI._schemaPath;
      _templatesPath = new Hashtable();
      foreach (DictionaryEntry item in LI._templatesPath)
        {
        _templatesPath.Add(item.Key, item.Value);
        }
      redirected = LI.redirected;
      redirectUrl = LI.redirectUrl;
      }

    public void UpdateTemplateByUsageType(object usage, string path)
      {
      // Keys are normalised with ToString().ToUpper(), so a usage of mainbar, given as a string or
      // as an enum value, lands under "MAINBAR". An existing entry is overwritten; otherwise a new
      // one is added.
      string SendKey = usage.ToString().ToUpper();
      if (TemplatesPath.Contains(SendKey))
        TemplatesPath[SendKey] = path;
      else
        TemplatesPath.Add(SendKey, path);
      }

    public bool ContainsTemplate(object key)
      {
      // Uses the same upper-casing as UpdateTemplateByUsageType. An entry added under a lower-case
      // key directly through TemplatesPath is therefore not found.
      return TemplatesPath.Contains(key.ToString().ToUpper());
      }

    public string GetTemplatePathByPosition(object position)
      {
      // An absent or empty table yields null. With a non-empty table, a missing position yields an
      // empty string: the Hashtable indexer returns null, and Convert.ToString turns a null object
      // into "".
      if ((TemplatesPath != null) && (TemplatesPath.Count > 0))
        return Convert.ToString(TemplatesPath[position.ToString().ToUpper()]);
      return null;
      }

    /// <summary>
    /// Vrati prvni path v TemplatesPath krome MAINBAR_ORIG
    /// </summary>
    /// <returns></returns>
    public string GetFirstTemplatePath()
      {
      if ((TemplatesPath != null) && (TemplatesPath.Count > 0))
        {
        // Hashtable enumeration does not follow insertion order, so "first" means the first key
        // the table yields, skipping MAINBAR_ORIG and API. The path comes back upper-cased, or
        // null when no other key exists.
        foreach (var k in TemplatesPath.Keys)
          {
          if (k.ToString() != "MAINBAR_ORIG" && k.ToString() != "API")
            {
            return Convert.ToString(TemplatesPath[k]).ToUpper();
            }
          }
        }
      return null;
      }

    #endregion
    }
  #endregion
  #region struktury

  /// <summary>
  /// An image path with pixel dimensions. The constructor takes height before width.
  /// </summary>
  public struct ImageInfo
    {
    public string Path;
    public int Height;
    public int Width;
    /// <summary>
    /// Only Path is checked, so default(ImageInfo) counts as empty whatever its sizes are.
    /// </summary>
    public bool IsEmpty
      {
      get { return string.IsNullOrEmpty(Path); }
      }

    public ImageInfo(string path, int height, int width)
      {
      this.Path = path; this.Height = height; this.Width = width;
      }
    }

  #endregion
  /// <summary>
  /// Objekt shromazdujici informace o direktivach modulu nutnych pro beh
  /// </summary>
  public class InShopModuleInfrastructure
    {
    #region vnitrni data
    /// <summary>
    /// Bundles the services a module uses. They are handed over once at construction and exposed
    /// read-only.
    /// </summary>
    private DBEngine dbEngine;
    private LogObject logObject;
    private CacheManager cacheManager;
    private BusinessCore businessCore;
    private System.Web.SessionState.HttpSessionState frontEndSession;
    private IBaseShopManager shopManager;
    private Modules.StatLog.IStatLogger statLogger;
    #endregion
    #region inicializace

    /// <summary>
    /// Without the statLogger argument, StatLogger stays null.
    /// </summary>
    public InShopModuleInfrastructure(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, BusinessCore businessCore, System.Web.SessionState.HttpSessionState session, IBaseShopManager shopManager)
      {
      this.dbEngine = dbEngine;
      this.logObject = logObject;
      this.cacheManager = cacheManager;
      this.businessCore = businessCore;
      this.frontEndSession = session;
      this.shopManager = shopManager;
      }

    public InShopModuleInfrastructure(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, BusinessCore businessCore, System.Web.SessionState.HttpSessionState session, IBaseShopManager shopManager, Modules.StatLog.IStatLogger statLogger)
      {
      this.dbEngine = dbEngine;
      this.logObject = logObject;
      this.cacheManager = cacheManager;
      this.businessCore = businessCore;
      this.frontEndSession = session;
      this.shopManager = shopManager;
      this.statLogger = statLogger;
      }

    #endregion
    #region vlasnosti
    public DBEngine DBEngine
      {
      get { return this.dbEngine; }
      }

    public LogObject LogObject
      {
      get { return this.logObject; }
      }

    public CacheManager CacheManager
      {
      get { return this.cacheManager; }
      }

    public BusinessCore BusinessCore
      {
      get { return this.businessCore; }
      }
    /// <summary>
    /// Description see in IBaseShopManager
    /// </summary>
    public IBaseShopManager BaseShopManager
      {
      get { return shopManager; }
      }
    public System.Web.SessionState.HttpSessionState FrontEndSession
      {
      get { return this.frontEndSession; }
      }

    public Modules.StatLog.IStatLogger StatLogger
      {
      get { return statLogger; }
      }
    #endregion
    #region funkce pro prenos ErrorInfo

    /// <summary>
    /// Error handling goes through the shop manager's list, so BaseShopManager must be set for any
    /// of these members to work.
    /// </summary>
    public ErrorList ErrorList { get { return this.BaseShopManager.ErrorList; } }

    public Error GetFirstError()
      {
      Error result = null;
      // Returns null instead of throwing when the manager has no error list. The SetLastError
      // overloads below do not make this check and use ErrorList directly.
      if (this.BaseShopManager.ErrorList != null)
        result = this.BaseShopManager.ErrorList.GetFirstError();
      return result;
      }
    public Error GetLastError()
      {
      Error result = null;
      if (this.BaseShopManager.ErrorList != null)
        result = this.BaseShopManager.ErrorList.GetLastError();
      return result;
      }

    public void SetLastError(Error error)
      {
      // A null argument clears the whole list and records nothing. A non-null error is appended
      // and also written to the database log.
      if (error == null)
        BaseShopManager.ErrorList.Clear();
      else
        {
        BaseShopManager.ErrorList.Add(error);
        BaseShopManager.LogToDB(error);
        }
      }

    public void SetLastError(Exception lastException)
      {
      // Follows the same clear-on-null rule as the Error overload; a non-null exception is added
      // and logged as given.
      if (lastException == null)
        BaseShopManager.ErrorList.Clear();
      else
        {
        BaseShopManager.ErrorList.Add(lastException);
        BaseShopManager.LogToDB(lastException);
        }
      }

    public void SetLastError(Exception lastException, string userMessage)
      {
      // The list receives the exception and message through its own Add overload, while a separate
      // Error built from the same values goes to LogToDB. A null exception is not treated as a
      // request to clear here.
      BaseShopManager.ErrorList.Add(lastException, userMessage);
      Error error = new Error(lastException, userMessage, null);
      BaseShopManager.LogToDB(error);
      }

    public void SetLastError(Exception lastException, ArrayList userArray)
      {
      // The same pattern with the user array; the logged Error has no user message.
      BaseShopManager.ErrorList.Add(lastException, userArray);
      Error error = new Error(lastException, null, userArray);
      BaseShopManager.LogToDB(error);
      }

    public void SetLastError(Exception lastException, string userMessage, ArrayList userArray)
      {
      // Both the message and the array go into the list entry and into the logged Error.
      BaseShopManager.ErrorList.Add(lastException, userMessage, userArray);
      Error error = new Error(lastException, userMessage, userArray);
      BaseShopManager.LogToDB(error);
      }
    #endregion
    }
  /// <summary>
  /// Chyba pri provadeni akce
  /// </summary>
  public class Error
    {
    #region vnitrni data
    /// <summary>
    /// Informace o chybe ktera nastala pri provadeni prikazu pro pluginu.
    /// </summary>
    private Exception lastException;
    /// <summary>
    /// Pripadna informace o chybe mirena vyslovne pro uzivatele.
    /// </summary>
    private string userMessage;
    private ArrayList userArray;
    /// <summary>
    /// Set only through the four-argument constructor or the UserTable property.
    /// </summary>
    private Hashtable userTable;
    #endregion
    #region property

    /// <summary>
    /// Informace o chybe ktera nastala pri provadeni prikazu pro pluginu.
    /// </summary>
    public Exception LastException
      {
      get
        {
        return lastException;
        }
      set
        {
        lastException = value;
        }
      }
    /// <summary>
    /// Pripadna informace o chybe mirena vyslovne pro uzivatele.
    /// </summary>
    public string UserMessage
      {
      get
        {
        return userMessage;
        }
      set
        {
        userMessage = value;
        }
      }

    public ArrayList UserArray
      {
      get
        {
        return userArray;
        }
      set
        {
        userArray = value;
        }
      }

    public Hashtable UserTable
      {
      get
        {
        return userTable;
        }
      set
        {
        userTable = value;
        }
      }
    #endregion
    #region construktory
    public Error()
      {
      }

    /// <summary>
    /// Delegates with a null user array.
    /// </summary>
    public Error(Exception lastException, string userMessage)
      : this(lastException, userMessage, null)
      {
      }

    public Error(Exception lastException, string userMessage, ArrayList userArray)
      {
      this.lastException = lastException;
      this.userMessage = userMessage;
      this.userArray = userArray;
      }

    public Error(Exception lastException, string userMessage, ArrayList userArray, Hashtable userTable)
      {
      this.lastException = lastException;
      this.userMessage = userMessage;
      this.userArray = userArray;
      this.userTable = userTable;
      }
    #endregion
    #region metody
    public string Formated()
      {
      // Produces HTML with <br/> line breaks and four labelled sections: message, source, stack
      // trace and target method. Without an exception the result is an empty string, and a null
      // part such as TargetSite renders as nothing.
      string result = string.Empty;
      string resForm = "--- Zpráva ---<br/>{0}<br/>--- Zdroj ---<br/>{1}<br/>--- Zásobník ---<br/>{2}<br/>--- Skript ---<br/>{3}<br/><br/>";
      if (lastException != null)
        result = string.Format(resForm, lastException.Message, lastException.Source, lastException.StackTrace, lastException.TargetSite);
      return result;
      }
    #endregion
    }
  #endregion
  }
