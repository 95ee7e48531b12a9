/*
 * Turns one web request into a shop action and its result. GetActionResult reads the request's
 * parameters and action name (GetActionParameters), records the referrer and campaign
 * (SaveUrlReferrer), runs the action, and copies its page tracking, messages and caching flags
 * into the session and page cache; any exception becomes an error-page result. Session-backed
 * debug switches (develop mode, time debug, price log) can be turned on from the query string only
 * by a signed-in admin, and they gate the template and collection timing counters. The store-state
 * section stamps update times on catalogue levels and their parent levels, and marks cached store
 * states for removal.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Web;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Handlers.EventModules;
using System.Collections;
using Quaretix.InShop.Logging;
using System.Collections.Generic;
using System.Web.UI;

namespace Quaretix.InShop.ShopManager
{
    public partial class ShopManager : IDisposable, IBaseShopManager
    {
        /// <summary>
        /// Joins statsParams into "key=value" pairs separated by "&amp;", in the order its keys
        /// enumerate, with no encoding applied. It returns null when statsParams is null and an
        /// empty string when it has no keys; for example {a:1, b:2} gives "a=1&amp;b=2".
        /// </summary>
        public string GetStatsParamsAsString()
        {
            String res = null;
            if (statsParams != null)
            {
                res = String.Empty;
                foreach (String key in statsParams.Keys)
                {
                    // The separator goes before every pair except the first, which is detected by
                    // res still being empty; a written pair is never empty because it always
                    // contains "=".
                    if (res != String.Empty) res += "&";                    
                    res += String.Format("{0}={1}", key, statsParams[key]);
                }
            }
            return res;
        }

        /// <summary>
        /// Runs the whole action pipeline for one request and never returns null. It returns either
        /// the processor's result, enriched with session and message data, or a fresh failed result
        /// pointing at DEFAULT_ERROR_PAGEIDENTIFIER when any step throws.
        /// </summary>
        private InShopModuleActionProcessorResult GetActionResult(HttpRequest request)
        {
            InShopModuleActionProcessorResult actionProcessorResult = null;
            try
            {
                InShopModuleActionProcessorResult preActionProcessorResult = null;
                string actionName; // INFO action name
                InShopModuleParametersTable actionParameters = new InShopModuleParametersTable(); // INFO url parameters

                // Fills actionParameters as a side effect and returns the action name, so it must
                // run before any parameter such as jsonresult is read from the table.
                actionName = GetActionParameters(request, actionParameters);
                // The caller can ask for a JSON reply with a jsonresult parameter; false is passed
                // as the default for when it is absent.
                Boolean jsonresult = (Boolean)actionParameters.GetValue("jsonresult", typeof(Boolean), false);

                // A pre-action runs when no action was named or when the front-end session has
                // just started, and its result is handed to ProcessAction; otherwise ProcessAction
                // receives null here.
                if (String.IsNullOrEmpty(actionName) || Infrastructure.FrontEndSession.IsNewSession)
                    preActionProcessorResult = ProcessPreAction();

                // nastaveni stranky podle prislusne akce
                SaveUrlReferrer();
                // The result's Google data becomes statsParams, which GetStatsParamsAsString later
                // turns into a query-style string.
                actionProcessorResult = ProcessAction(actionName, actionParameters, preActionProcessorResult);
                statsParams = actionProcessorResult.GetGoogleData();
                if (null != actionProcessorResult)
                {                    
                    // LayoutIncluded is kept in the page cache so other code in the same request
                    // can read whether the action supplied its own layout.
                    SaveDataToPageCache("LayoutIncluded", actionProcessorResult.LayoutIncluded);
                    actionProcessorResult.ReturnJSON = jsonresult;

                    // Page identifiers are tracked only for results that allow caching, and only
                    // for requests that are neither AJAX nor image requests (see
                    // isActionRequestCacheable).
                    if (actionProcessorResult.canCache())
                    {
                        Boolean reqCache = isActionRequestCacheable();
                        if (reqCache)
                        {
                            // On the first tracked page of a session both keys start with the same
                            // identifier; later the previous actual identifier shifts into
                            // LastPageIdentifier. Example: visiting A then B leaves
                            // LastPageIdentifier = A and ActualPageIdentifier = B.
                            if (FrontEndSession["LastPageIdentifier"] == null)
                            {
                                FrontEndSession.Add("LastPageIdentifier", actionProcessorResult.PageIdentifier);
                                FrontEndSession.Add("ActualPageIdentifier", actionProcessorResult.PageIdentifier);
                            }
                            else
                            {
                                FrontEndSession["LastPageIdentifier"] = FrontEndSession["ActualPageIdentifier"];
                                FrontEndSession["ActualPageIdentifier"] = actionProcessorResult.PageIdentifier;
                            }

                            // For static pages the main-bar template path is looked up under four
                            // keys in turn and the first non-null one is kept; if none match,
                            // ActualStaticPage is set to null.
                            if (actionProcessorResult.PageIdentifier == "staticpage")
                            {
                                String tmpl = actionProcessorResult.TemplatesPath["MAINBAR_ORIG"] as String;
                                if (tmpl == null) tmpl = actionProcessorResult.TemplatesPath["mainbar"] as String;
                                if (tmpl == null) tmpl = actionProcessorResult.TemplatesPath["MAINBAR"] as String;
                                if (tmpl == null) tmpl = actionProcessorResult.TemplatesPath[GlobalConstants.TemplatePosition.MAINBAR] as String;

                                FrontEndSession["ActualStaticPage"] = tmpl;
                            }
                        }
                    }

                    NextAction = actionProcessorResult.NextAction;
                    SystemMessage = actionProcessorResult.SystemMessage;

                    // Result keys equal to "msgconst" or starting with "msgconst." are matched
                    // case-insensitively and stored in SystemMessageConsts under their lower-case
                    // key.
                    foreach (String key in actionProcessorResult.ResultData.Keys)
                    {
                        if (key.ToLower() == "msgconst" || key.ToLower().StartsWith("msgconst."))
                            SystemMessageConsts.Add(key.ToLower(), actionProcessorResult.ResultData[key]);
                    }

                    // A failed action whose failure is otherwise unreported (no system message and
                    // no errors) shows the action error's user message, or its last exception text
                    // when the user message is empty.
                    if (!actionProcessorResult.Result && SystemMessage == null && (ErrorList == null || ErrorList.Count == 0) && actionProcessorResult.ActionError != null)
                    {
                        SystemMessage = !String.IsNullOrEmpty(actionProcessorResult.ActionError.UserMessage) ? actionProcessorResult.ActionError.UserMessage : actionProcessorResult.ActionError.LastException;
                    }
                }
                else
                {
                    // Thrown inside the try, so it is handled by the catch below like any other
                    // failure and ends on the error page.
                    throw new EActionResultIsNull();
                }

            }
            catch (Exception ex)
            {
                // The exception's type name goes into the session and the exception into
                // SetLastError before a bare failed result is built, so the error page can show
                // what went wrong.
                FrontEndSession.Add("ExceptionType", ex.GetType().Name);

                SetLastError(ex);
                actionProcessorResult = new InShopModuleActionProcessorResult();
                actionProcessorResult.PageIdentifier = DEFAULT_ERROR_PAGEIDENTIFIER;
                actionProcessorResult.Result = false;
            }
            return actionProcessorResult;
        }

        /// <summary>
        /// AJAX and image requests are left out of page tracking, so they do not shift the last and
        /// actual page identifiers.
        /// </summary>
        private bool isActionRequestCacheable()
        {
            return !isAjaxRequest() && !isImageRequest();
        }

        public bool IsAjaxRequest
        {
            get
            {
                return isAjaxRequest();
            }
        }

        /// <summary>
        /// Query string "ajax=1" wins outright. Otherwise the Accept types are scanned in order and
        /// the first HTML-like or JSON entry decides: "application/json, text/html" gives true, and
        /// "text/html, application/json" gives false. With no request, no Accept types or no match,
        /// the answer is false.
        /// </summary>
        private bool isAjaxRequest()
        {
            Boolean res = false;
            if (Page != null && Page.Request != null)
            {
                String qsAjax = Page.Request.QueryString["ajax"];
                if (!String.IsNullOrEmpty(qsAjax) && qsAjax == "1") return true;

                if (Page.Request.AcceptTypes != null)
                {
                    foreach (String acceptType in Page.Request.AcceptTypes)
                    {
                        if (acceptType == "html" || acceptType == "text/html" || acceptType == "application/xhtml") return false;
                        else if (acceptType == "application/json")
                        {
                            return true;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Uses the same ordered scan as isAjaxRequest: the first Accept entry that is HTML-like
        /// gives false, and the first that is "image" or starts with "image/" gives true. Example:
        /// "image/webp, text/html" gives true. With no request or no match, the answer is false.
        /// </summary>
        private bool isImageRequest()
        {
            Boolean res = false;
            if (Page != null && Page.Request != null)
            {
                if (Page.Request.AcceptTypes != null)
                {
                    foreach (String acceptType in Page.Request.AcceptTypes)
                    {
                        if (acceptType == "html" || acceptType == "text/html" || acceptType == "application/xhtml") return false;
                        else if (acceptType == "image" || acceptType.StartsWith("image/"))
                        {
                            return true;
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Builds the parameter table for GetActionResult and returns the action name. An
        /// OnActionDefined handler that defines one overrides the URL; otherwise the action
        /// parameter is used, or an empty string. The filled table is also saved in the page cache
        /// under "parameters".
        /// </summary>
        private String GetActionParameters(HttpRequest request, InShopModuleParametersTable parameters)
        {
            String actionName = String.Empty;

            // Get action parameters
            Regex regParamPrefix = (Regex)LoadDataFromCache(typeof(Regex), "regParamPrefix".GetHashCode());
            // The regex is built once and reused from the cache under the hash of its name. It
            // matches the text after the last '$' of a key, so "ctl00$main$qty" becomes "qty".
            if (regParamPrefix == null)
            {
                regParamPrefix = new Regex(@"(?<=\$)(?!.*\$).*", RegexOptions.Compiled);
                SaveDataToCache("regParamPrefix".GetHashCode(), regParamPrefix);
            }

            // The query string is added before the form. NameValueCollection.Add merges values for
            // a key present in both, so such a key carries the query value first and the form
            // value after it.
            NameValueCollection allParameters = new NameValueCollection();
            allParameters.Add(request.QueryString);
            allParameters.Add(request.Form);

            for (Int32 i = 0; i <= allParameters.Count - 1; i++)
            {
                String key = allParameters.GetKey(i);
                if (key == null) continue; //u nekterych URL existuje param s null key, btw u Page Resultu by mozna slo parameters ziksat ze session
                String key2;
                Object value;
                int times = 1;

                if (!(allParameters.GetValues(i).Length == 1)) //existuje param vicekrat - pokud je to action tak priradit prvni hodnotu, pokud ne, pridat pres jiny(ruzne) klice
                                                               //jinak pres AddDistinct by se nove hondoty ztracely
                {
                    //pokud v url existuje param action - pak vezmu pouze prvni hodnotu daneho klice
                    if (allParameters.GetValues(i).Length > 1 && key.ToLower() != URL_ACTION_PARAM_NAME) times = allParameters.GetValues(i).Length;
                }

                // Repeated keys are kept under numbered names: "color" with values red and blue
                // gives color=red and color_1=blue. The action key stays at times = 1, so only its
                // first value is read.
                for (int j = 0; j < times; j++)
                {
                    value = allParameters.GetValues(i).GetValue(j); //hodnota parametru

                    key2 = key;
                    if (j > 0) key2 += String.Format("_{0}", Convert.ToString(j)); //retezec pro ulozeni nove hodnoty daneho klice
                    AddValueToParameters(parameters, regParamPrefix, key2, value);
                }
            }

            // When no ActionButton is set yet, the first key ending in ".x" names the button.
            // Image submit buttons post name.x and name.y, so "btnSave.x" gives ActionButton
            // "btnSave".
            if (!parameters.IsDefined("ActionButton", String.Empty))
            {
                String action = null;
                foreach (Object key in parameters.Keys)
                {
                    if (key.ToString().Length > 2)
                    {
                        if (key.ToString().Substring(key.ToString().Length - 2) == ".x")
                        {
                            action = key.ToString().Substring(0, key.ToString().Length - 2);
                            break;
                        }
                    }
                }
                if (action != null) parameters.Add("ActionButton", action);
            }

            // OnParamsDefined handlers can change the table before it is cached and before the
            // action name is resolved.
            if (OnParamsDefined != null)
                OnParamsDefined(parameters);

            SaveDataToPageCache("parameters", parameters);

            // A handler that marks the args as defined takes priority over any action parameter in
            // the request.
            ActionDefinedArgs actionArgs = new ActionDefinedArgs();
            if (OnActionDefined != null)
                OnActionDefined(actionArgs);

            if (actionArgs.IsDefined) actionName = actionArgs.ActionName;
            else
                if (parameters.ContainsKey(URL_ACTION_PARAM_NAME)) actionName = Convert.ToString(parameters[URL_ACTION_PARAM_NAME]);

            // The resolved name, empty string included, is kept in CurrectAction for the rest of
            // the request.
            CurrectAction = actionName;
            return actionName;
        }

        /// <summary>
        /// The referrer is saved only when the session is new or none is stored yet, so later
        /// in-shop navigation does not replace it.
        /// </summary>
        private void SaveUrlReferrer()
        {
            Object urlReferrerObj = Infrastructure.BaseShopManager.LoadDataFromSession(URLREFERRER_SESSION_LABEL);

            if (Infrastructure.FrontEndSession.IsNewSession || urlReferrerObj == null)
            {
                Infrastructure.BaseShopManager.SaveDataToSession(URLREFERRER_SESSION_LABEL, Infrastructure.BaseShopManager.Page.Request.UrlReferrer);
            }

            String campaign = Infrastructure.BaseShopManager.ActualCampaign;
            // A campaign is read from the query string only on a new session or when none is set.
            // A "mid" value is taken as IDMailAddress only when a campaign is present and "mid"
            // parses as an integer; other values are ignored.
            if (Infrastructure.FrontEndSession.IsNewSession || String.IsNullOrEmpty(campaign))
            {
                campaign = Infrastructure.BaseShopManager.Page.Request.QueryString["campaign"];
                if (!String.IsNullOrEmpty(campaign))
                {
                    Infrastructure.BaseShopManager.ActualCampaign = campaign;
                    String msgid = Infrastructure.BaseShopManager.Page.Request.QueryString["mid"];

                    if (!String.IsNullOrEmpty(msgid))
                    {
                        int val = 0;
                        if (int.TryParse(msgid, out val))
                        {
                            Infrastructure.BaseShopManager.IDMailAddress = val;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes one request field into the table by its key. __EVENTTARGET is split on '$': one
        /// non-empty part not starting with "ctl" becomes the button, and with several parts the
        /// last one does, so "ctl00$main$btnBuy" gives "btnBuy" while "ctl00" alone adds nothing.
        /// </summary>
        private void AddValueToParameters(InShopModuleParametersTable parameters, Regex regParamPrefix, string key, object value)
        {
            if (key.Equals("__EVENTTARGET"))
            {
                String[] key_parts = value.ToString().Split(new Char[] { '$' });
                if (key_parts.Length == 1 && !key_parts[0].StartsWith("ctl") && key_parts[0] != String.Empty) parameters.Add("ActionButton", key_parts[0]);
                else
                    if (key_parts.Length >= 2) parameters.Add("ActionButton", key_parts[key_parts.Length - 1]);
            }
            else if (key.Equals("__EVENTARGUMENT") && !String.IsNullOrEmpty(value as String))
            {
                char[] adelimiters = new char[] { ';' };
                char[] vdelimiters = new char[] { '=' };
                String[] arguments = Convert.ToString(value).Split(adelimiters);
                String[] parameter;
                foreach (String argument in arguments)
                {
                    parameter = argument.Split(vdelimiters);
                    if (parameter.Length == 1) parameters.Update("ActionArgument", parameter[0]);
                    else
                        if (parameter.Length == 2) parameters.Update(parameter[0], parameter[1]);
                }
            }
            else if (!key.StartsWith("__") && !key.StartsWith("btn") && !key.Equals("shop.form", StringComparison.OrdinalIgnoreCase))
            {
                if (regParamPrefix.IsMatch(key))
                    key = regParamPrefix.Match(key).Value.ToString();

                parameters.AddDistinct(key, value);
            }
        }

        /// <summary>
        /// Resolves the action name from the raw request in a fixed order: the OnActionDefined
        /// handler first, then the event argument, then the event target, then the action field of
        /// the form or query string. Like GetActionParameters, it stores the result in
        /// CurrectAction.
        /// </summary>
        private String GetActionName(HttpRequest request)
        {
            String actionName = String.Empty;

            ActionDefinedArgs actionArgs = new ActionDefinedArgs();
            if (OnActionDefined != null)
                OnActionDefined(actionArgs);

            if (!actionArgs.IsDefined)
            {
                // GetActionNameFromEventArgument returns null, so the event target is the first
                // request-based source consulted.
                String action = GetActionNameFromEventArgument(request.Form);
                if (action == null)
                    action = GetActionNameFromEventTarget(request.Form);

                if (action != null)
                {
                    actionName = action;
                }
                else
                {
                    Boolean exists_action_post = false;
                    Boolean exists_action_get = false;
                    NameValueCollection action_redef = null;

                    // The form value is added before the query value under one key, so
                    // GetValues(0) lists the form's value first whenever both are present.
                    if (request.Form[URL_ACTION_PARAM_NAME] != null)
                    {
                        if (action_redef == null) action_redef = new NameValueCollection();
                        action_redef.Add(URL_ACTION_PARAM_NAME, request.Form[URL_ACTION_PARAM_NAME]);
                        exists_action_post = true;
                    }
                    if (request.QueryString[URL_ACTION_PARAM_NAME] != null)
                    {
                        if (action_redef == null) action_redef = new NameValueCollection();
                        action_redef.Add(URL_ACTION_PARAM_NAME, request.QueryString[URL_ACTION_PARAM_NAME]);
                        exists_action_get = true;
                    }

                    if (action_redef != null)
                    {
                        String[] actions = action_redef.GetValues(0);
                        // The NameValueCollection indexer joins repeated values with commas, so
                        // "save,delete" here means several actions were posted; a single action
                        // gives one part and is used as-is.
                        String[] aparts = actions[0].Split(new Char[] { ',' });

                        switch (aparts.Length)
                        {
                            case 0:
                                actionName = String.Empty;
                                break;
                            case 1:
                                actionName = action_redef.GetValues(0).GetValue(0).ToString();
                                break;
                            // With a list of actions, the name is taken from the event target
                            // instead. GetActionNameFromEventTarget itself falls back to the first
                            // comma-separated form action.
                            default:
                                //obsahuje seznam akci, budu chtit pozadat pouze o prvni
                                if (exists_action_post && exists_action_get)
                                {
                                    String action_mp = action_redef.GetValues(0).GetValue(0).ToString();
                                    if (!action_mp.Contains(","))
                                    {
                                        actionName = action_mp;
                                    }
                                    else
                                    {
                                        actionName = GetActionNameFromEventTarget(request.Form);
                                    }
                                }
                                else
                                {
                                    actionName = GetActionNameFromEventTarget(request.Form);
                                }
                                break;
                        }

                    }
                }
            }
            else
            {
                actionName = actionArgs.ActionName;
            }

            CurrectAction = actionName;
            return actionName;
        }

        /// <summary>
        /// Builds a parameter table like GetActionParameters, but with three differences: the form
        /// is read before the query string, only the first value of each key is kept, and no action
        /// name is resolved. It does cache the table under "parameters" and run OnParamsDefined.
        /// </summary>
        private InShopModuleParametersTable GetActionParams(HttpRequest request)
        {
            InShopModuleParametersTable actionParams = new InShopModuleParametersTable();

            Regex regParamPrefix = (Regex)LoadDataFromCache(typeof(Regex), "regParamPrefix".GetHashCode());
            if (regParamPrefix == null)
            {
                regParamPrefix = new Regex(@"(?<=\$)(?!.*\$).*", RegexOptions.Compiled);
                SaveDataToCache("regParamPrefix".GetHashCode(), regParamPrefix);
            }


            NameValueCollection allParameters = new NameValueCollection();
            allParameters.Add(request.Form);
            allParameters.Add(request.QueryString);


            for (Int32 i = 0; i <= allParameters.Count - 1; i++)
            {
                String key = allParameters.GetKey(i);
                if (key == null) continue;
                object value = allParameters.GetValues(i).GetValue(0);

                // The two event checks and the general check are separate ifs, but the "__" prefix
                // test below keeps framework fields out, so each key lands in only one branch.
                if (key.Equals("__EVENTTARGET"))
                {
                    String[] key_parts = value.ToString().Split(new Char[] { '$' });
                    if (key_parts.Length == 1 && !key_parts[0].StartsWith("ctl") && key_parts[0] != String.Empty) actionParams.Add("ActionButton", key_parts[0]);
                    else
                        if (key_parts.Length >= 2) actionParams.Add("ActionButton", key_parts[key_parts.Length - 1]);
                }

                if (key.Equals("__EVENTARGUMENT") && !String.IsNullOrEmpty(value as String))
                {
                    char[] adelimiters = new char[] { ';' };
                    char[] vdelimiters = new char[] { '=' };
                    String[] arguments = Convert.ToString(value).Split(adelimiters);
                    String[] parameter;
                    foreach (String argument in arguments)
                    {
                        parameter = argument.Split(vdelimiters);
                        if (parameter.Length == 1) actionParams.Update("ActionArgument", parameter[0]);
                        else
                            if (parameter.Length == 2) actionParams.Update(parameter[0], parameter[1]);
                    }
                }

                if (!key.StartsWith("__") && !key.StartsWith("btn") && !key.Equals("shop.form", StringComparison.OrdinalIgnoreCase))
                {
                    if (regParamPrefix.IsMatch(key))
                        key = regParamPrefix.Match(allParameters.GetKey(i)).Value.ToString();

                    actionParams.AddDistinct(key, value);
                }
            }

            if (!actionParams.IsDefined("ActionButton", String.Empty))
            {
                String action = null;
                foreach (Object key in actionParams.Keys)
                {
                    if (key.ToString().Length > 2)
                    {
                        if (key.ToString().Substring(key.ToString().Length - 2) == ".x")
                        {
                            action = key.ToString().Substring(0, key.ToString().Length - 2);
                            break;
                        }
                    }
                }
                if (action != null) actionParams.Add("ActionButton", action);
            }

            if (OnParamsDefined != null)
                OnParamsDefined(actionParams);

            SaveDataToPageCache("parameters", actionParams);

            return actionParams;
        }

        /// <summary>
        /// Returns null when the form has no __EVENTTARGET. An empty or "," target scans the form
        /// keys for the first short name starting with "btn", so "ctl00$btnPay.x" gives "Pay". Any
        /// other target is shortened with "btn" removed if present: "ctl00$main$btnSave" gives
        /// "Save".
        /// </summary>
        private String GetActionNameFromEventTarget(NameValueCollection RequestForm)
        {
            String actionName = null;

            String eventTarget = RequestForm["__EVENTTARGET"];
            if (eventTarget == null) return actionName;

            if (eventTarget == String.Empty || eventTarget == ",")
            {
                for (int i = 0; i < RequestForm.Count; i++)
                {
                    eventTarget = GetParamName(RequestForm.GetKey(i));
                    if (eventTarget.StartsWith("btn"))
                    {
                        actionName = eventTarget.Substring("btn".Length);
                        break;
                    }
                }
            }
            else
            {
                eventTarget = GetParamName(eventTarget);
                actionName = eventTarget.StartsWith("btn") ? eventTarget.Substring("btn".Length) : eventTarget;
            }

            // Reached with null only from the scan branch when no "btn" field exists; the first
            // comma-separated value of the action field is then used, so "save,delete" gives
            // "save".
            if (actionName == null)
            {
                eventTarget = RequestForm[URL_ACTION_PARAM_NAME];
                if (eventTarget == null) return actionName;
                String[] actions = eventTarget.Split(new Char[] { ',' });
                actionName = actions[0];
            }

            return actionName;
        }

        /// <summary>
        /// Always returns null, which makes the event target the first request-based source in
        /// GetActionName.
        /// </summary>
        private String GetActionNameFromEventArgument(NameValueCollection nameValueCollection)
        {
            return null;
        }

        /// <summary>
        /// Converts value by the TypeCode of type and returns defaultvalue when conversion throws.
        /// A null value is treated as an empty string, so numeric types fall back to the default on
        /// missing input. Numbers and dates are parsed with Convert and the current culture.
        /// </summary>
        public static object ConvertValue(Object value, Type type, Object defaultvalue)
        {
            Object res = defaultvalue;
            String val = value == null ? String.Empty : value.ToString();

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    try
                    {
                        // Empty input keeps the default, but any other text that is not "true"
                        // (any case) or "1" gives false. For example "yes" gives false, not the
                        // default.
                        if (val == String.Empty) return defaultvalue;
                        res = ((val.ToLower().CompareTo("true") == 0 || val.CompareTo("1") == 0) ? 1 : 0) == 1;
                    }
                    catch
                    {
                        res = defaultvalue;
                    }
                    break;
                case TypeCode.Byte:
                    try
                    {
                        res = Convert.ToByte(val);
                    }
                    catch
                    {
                        res = defaultvalue;
                    }
                    break;
                case TypeCode.DateTime:
                    try
                    {
                        res = Convert.ToDateTime(val);
                    }
                    catch
                    {
                        res = defaultvalue;
                    }
                    break;
                case TypeCode.Double:
                    try
                    {
                        res = (Double)Convert.ToDouble(val);
                    }
                    catch
                    {
                        res = defaultvalue;
                    }
                    break;
                case TypeCode.Int32:
                    try
                    {
                        res = Convert.ToInt32(val);
                    }
                    catch
                    {
                        res = (Int32)defaultvalue;
                    }
                    break;
                case TypeCode.String:
                    try
                    {
                        res = Convert.ToString(val);
                    }
                    catch
                    {
                        res = defaultvalue.ToString();
                    }
                    break;
                case TypeCode.UInt32:
                    try
                    {
                        res = Convert.ToUInt32(val);
                    }
                    catch
                    {
                        res = defaultvalue;
                    }
                    break;
                default:
                    // A String[] value passes through unchanged, other text is split on ';' ("a;b"
                    // gives {"a","b"}), and empty text gives the default. Types not handled here
                    // also return the default.
                    if (type == typeof(String[]))
                    {
                        if (value is String[])
                            res = (String[])value;
                        else
                        {
                            if (val == String.Empty) return defaultvalue;
                            res = val.Split(new Char[] { ';' });
                        }
                    }
                    break;
            }

            return res;
        }

        /// <summary>
        /// Cuts a posted field name down to the part after its last '$' and before a later '.'.
        /// "ctl00$main$btnBuy.x" gives "btnBuy", "btnBuy.x" gives "btnBuy", and "a.b$c" gives "c",
        /// because a dot before the '$' is ignored.
        /// </summary>
        private String GetParamName(String fullName)
        {
            int nameBegIndex, nameEndIndex;
            nameBegIndex = fullName.LastIndexOf('$') != -1 ? fullName.LastIndexOf('$') + 1 : 0;
            nameEndIndex = (fullName.LastIndexOf('.') == -1 || fullName.LastIndexOf('.') <= nameBegIndex) ? fullName.Length : fullName.LastIndexOf('.');

            return fullName.Substring(nameBegIndex, nameEndIndex - nameBegIndex);
        }

        public String CurrentTemplate
        {
            get { return _currentTemplate; }
            set
            {
                // Setting the same value again does nothing, so the forced-template check and the
                // tag-cache registration run once per change. The forced-template match ignores
                // case.
                if (_currentTemplate != value)
                {
                    _currentTemplate = value;
                    // pokud je _currentTemplate shodna s cestou nastavenou v tomto forcincludetemplate, odpoved neni cachovatelna
                    Object tagInfoFromCacheObj = LoadDataFromPageCache("forceincludetemplate");
                    if (tagInfoFromCacheObj != null && tagInfoFromCacheObj is String)
                    {
                        String ft = tagInfoFromCacheObj.ToString();
                        if (String.Compare(ft, value, true) == 0)
                        {
                            _forcedTemplateIncluded = true;
                        }
                    }
                    if (TagCachingContext != null) TagCachingContext.AddTemplatePath(value);
                }


            } // nastaveni aktualni sablony
        }

        /// <summary>
        /// The stack itself is exposed, so callers push and pop templates on it directly;
        /// SwitchTemplateChain swaps its contents.
        /// </summary>
        public System.Collections.Generic.Stack<String> TemplateChain
        {
            get { return _templateChain; }
        }

        public System.Collections.Generic.Stack<System.Web.UI.Control> CollTagChain
        {
            get { return _collTagChain; }
        }

        public ITagCachingContext TagCachingContext
        {
            get { return _TagCachingContext; }
            set { _TagCachingContext = value; }
        }

        /// <summary>
        /// Develop mode forces timing on, except when the request's "ajax" value is "1"; that check
        /// runs on every read. Otherwise the first read is cached per instance in _IsTimeDebug.
        /// </summary>
        public bool IsTimeDebug
        {
            get
            {
                if (IsDevelopMode)
                {
                    //pokud je ajax request a zapnut debug mode - zakazat user debug, jinak neprojde testovani stranek
                    if (HttpContext.Current != null && HttpContext.Current.Request["ajax"] == "1")
                    {
                        return false;
                    }
                    return true;
                }

                if (_IsTimeDebug != null) return (bool)_IsTimeDebug;

                Object isTimeDebug = LoadDataFromSession("IsTimeDebug");

                if (HttpContext.Current != null)
                {
                    string ShowTimes = HttpContext.Current.Request.QueryString["ShowTimes"];
                    // ShowTimes=1 or true turns timing on and stores it in the session only for a
                    // signed-in admin, while 0 or false turns it off for anyone. Other values
                    // leave the session value in force.
                    if (!String.IsNullOrEmpty(ShowTimes))
                    {
                        // only a signed-in administrator may switch it on
                        if ((ShowTimes == "1" || ShowTimes.ToLower() == "true") && IsAdminLogged())

                        {
                            SaveDataToSession("IsTimeDebug", true);
                            isTimeDebug = true;
                        }
                        else if (ShowTimes == "0" || ShowTimes.ToLower() == "false")
                        {
                            SaveDataToSession("IsTimeDebug", false);
                            isTimeDebug = false;
                        }
                    }
                }

                Boolean res = false;
                if (isTimeDebug != null && isTimeDebug is Boolean) res = (Boolean)isTimeDebug;

                _IsTimeDebug = res;

                return res;
            }
        }

        /// <summary>
        /// Evaluated once per instance and then served from _ShowPriceLog, so a later query change
        /// within the same request has no effect.
        /// </summary>
        public bool ShowPriceLog
        {
            get
            {
                if (_ShowPriceLog == null) _ShowPriceLog = getShowPriceLog();
                return (bool)_ShowPriceLog;
            }
        }
        /// <summary>
        /// Uses the same rules as IsTimeDebug, with the "pricelog" query parameter and the
        /// "ShowPriceLog" session key: only an admin can switch it on, anyone can switch it off,
        /// and a missing or non-Boolean session value gives false.
        /// </summary>
        private bool getShowPriceLog()
        {
            Object showPriceLog = LoadDataFromSession("ShowPriceLog");

            if (HttpContext.Current != null && HttpContext.Current.Request != null)
            {
                string pl = HttpContext.Current.Request.QueryString["pricelog"];
                if (!String.IsNullOrEmpty(pl))
                {
                    // only a signed-in administrator may switch it on
                    if ((pl == "1" || pl.ToLower() == "true") && IsAdminLogged())
                    {
                        SaveDataToSession("ShowPriceLog", true);
                        showPriceLog = true;
                    }
                    else if (pl == "0" || pl.ToLower() == "false")
                    {
                        SaveDataToSession("ShowPriceLog", false);
                        showPriceLog = false;
                    }
                }
            }

            Boolean res = false;
            if (showPriceLog != null && showPriceLog is Boolean) res = (Boolean)showPriceLog;
            

            return res;
        }
        /// <summary>
        /// Reads the "DevelopMode" query parameter under the admin rule and caches the answer per
        /// instance. The setter writes both the session and the instance cache, so a later get
        /// returns the set value without reading the query string.
        /// </summary>
        public bool IsDevelopMode
        {
            get
            {
                if (_IsDevelopMode != null) return (bool)_IsDevelopMode;

                Object isDeveloperMode = LoadDataFromSession("IsDevelopMode");

                if (HttpContext.Current != null)
                {
                    string ShowTimes = HttpContext.Current.Request.QueryString["DevelopMode"];
                    if (!String.IsNullOrEmpty(ShowTimes))
                    {
                        // only a signed-in administrator may switch it on
                        if ((ShowTimes == "1" || ShowTimes.ToLower() == "true") && IsAdminLogged())
                        {
                            SaveDataToSession("IsDevelopMode", true);
                            isDeveloperMode = true;
                        }
                        else if (ShowTimes == "0" || ShowTimes.ToLower() == "false")
                        {
                            SaveDataToSession("IsDevelopMode", false);
                            isDeveloperMode = false;
                        }
                    }
                }

                Boolean res = false;
                if (isDeveloperMode != null && isDeveloperMode is Boolean) res = (Boolean)isDeveloperMode;

                _IsDevelopMode = res;

                return res;
            }
            set
            {
                SaveDataToSession("IsDevelopMode", value);
                _IsDevelopMode = value;
            }
        }

        /// <summary>
        /// Counters are collected only while IsTimeDebug is true, and their store is created on
        /// first use. IncTemplateCounter and IncTimeOfTemplateCounter share one template store.
        /// </summary>
        public void IncCollectionCounter(Type type, CollectionTagCounterArgs args)
        {
            if (IsTimeDebug)
            {
                if (_CollectionTagCounters == null)
                {
                    _CollectionTagCounters = new CollectionTagCounters();
                }

                _CollectionTagCounters.Add(type, args);
            }
        }

        public void IncTemplateCounter(string templateName, TemplateTagCounterArgs args)
        {
            if (IsTimeDebug)
            {
                if (_TemplateTagCounters == null)
                {
                    _TemplateTagCounters = new TemplateTagCounters();
                }
                _TemplateTagCounters.Add(templateName, args);
            }
        }

        public void IncTimeOfTemplateCounter(string templateName, TemplateTagCounterArgs args)
        {
            if (IsTimeDebug)
            {
                if (_TemplateTagCounters == null)
                {
                    _TemplateTagCounters = new TemplateTagCounters();
                }
                _TemplateTagCounters.AddTime(templateName, args);
            }
        }

        /// <summary>
        /// Returns the collection counters sorted by FullDuration, longest first, trimmed to
        /// maxCount. With five counters and maxCount 3 the three longest come back; with no data,
        /// or maxCount 0 or below, the list is empty.
        /// </summary>
        public List<CollectionTagCounter> GetTopCollectionTagCounters(int maxCount)
        {
            List<CollectionTagCounter> res = new List<CollectionTagCounter>();

            if (_CollectionTagCounters != null)
            {
                List<CollectionTagCounter> itemsList = new List<CollectionTagCounter>();
                itemsList.AddRange(_CollectionTagCounters.Values);
                itemsList.Sort(compareTagCountersByFullDuration);

                if (itemsList.Count <= maxCount) return itemsList;

                for (int i = 0; i < maxCount; i++) res.Add(itemsList[i]);

                return res;
            }
            return res; // return empty
        }

        /// <summary>
        /// The comparison is negated so that List.Sort orders from the longest duration to the
        /// shortest.
        /// </summary>
        private int compareTagCountersByFullDuration(CollectionTagCounter item1, CollectionTagCounter item2)
        {
            return -item1.FullDuration.CompareTo(item2.FullDuration);
        }

        private int compareTemplateCountersByDuration(TemplateTagCounter item1, TemplateTagCounter item2)
        {
            return -item1.Duration.CompareTo(item2.Duration);
        }

        /// <summary>
        /// Works like GetTopCollectionTagCounters but ranks template counters by Duration.
        /// </summary>
        public List<TemplateTagCounter> GetTopTemplateTagCounters(int maxCount)
        {
            List<TemplateTagCounter> res = new List<TemplateTagCounter>();

            if (_TemplateTagCounters != null)
            {
                List<TemplateTagCounter> itemsList = new List<TemplateTagCounter>();
                itemsList.AddRange(_TemplateTagCounters.Values);
                itemsList.Sort(compareTemplateCountersByDuration);

                if (itemsList.Count <= maxCount) return itemsList;

                for (int i = 0; i < maxCount; i++) res.Add(itemsList[i]);

                return res;
            }
            return res; // return empty
        }

        /// <summary>
        /// Returns the current chain with its top first (Stack.ToArray order), then rebuilds it so
        /// parentTemplates[0] is on top. Passing the returned array back restores the original
        /// stack order.
        /// </summary>
        public string[] SwitchTemplateChain(string[] parentTemplates)
        {
            string[] res = _templateChain.ToArray();
            _templateChain.Clear();

            for (int i = parentTemplates.Length - 1; i >= 0; i--) _templateChain.Push(parentTemplates[i]);

            return res;
        }

        /// <summary>
        /// Prefers the ShopManager of the current handler when it is an IInShopBasePage, then the
        /// one stored in HttpContext Items under "ShopManager". Without an HTTP context it returns
        /// null.
        /// </summary>
        public static ShopManager GetFromCurrentHttpHandler()
        {
            ShopManager res = null;
            if (HttpContext.Current != null)
            {
                IHttpHandler possibleShopManager = HttpContext.Current.CurrentHandler;
                if (possibleShopManager is IInShopBasePage) res = (possibleShopManager as IInShopBasePage).ShopManager;
                if (res == null && HttpContext.Current.Items["ShopManager"] is ShopManager) res = HttpContext.Current.Items["ShopManager"] as ShopManager;
            }

            return res;
        }

        #region "Pretty URL support"

        public BusinessLayer.IFriendlyFilterTranslator GetFriendlyFilterTranslator()
        {
            // The translator comes from a tag module; the "as" cast yields null when the tag
            // returns anything else.
            BusinessLayer.IFriendlyFilterTranslator res = this.ProcessTag("GetFriendlyFilterTranslator", new InShopModuleParametersTable()) as BusinessLayer.IFriendlyFilterTranslator;
            return res;
        }

        #endregion

        #region "Store state"

        /// <summary>
        /// StoreStateUpdateTime is written only when it is missing or not a date, so it keeps the
        /// first update's start time. LastStoreStateUpdateTime is refreshed on every call. With no
        /// HTTP context nothing is changed, not even the cache.
        /// </summary>
        public void SetStoreStateUpdated(DateTime updateStartTime)
        {
            if (HttpContext.Current == null) return;

            DateTime lastUpdate = Misc.General.StaticFunctions.ConvertToDateTime(HttpContext.Current.Application["StoreStateUpdateTime"], DateTime.MinValue);
            if (lastUpdate == DateTime.MinValue)
               HttpContext.Current.Application["StoreStateUpdateTime"] = updateStartTime;
            HttpContext.Current.Application["LastStoreStateUpdateTime"] = DateTime.Now;


            //oznaceni vsech polozek v cache pro modul "StoreStates" za neplatne
            CacheManager.MarkToRemoveAllItemsBySubset(new Misc.Cache.CacheSubset("StoreStates"));
        }

        /// <summary>
        /// Stamps the product's own levels, then recurses into each grouped product while
        /// auto-grouping is enabled. Each recursive call has its own duplicate check, so a level
        /// shared by several products is stamped once per product.
        /// </summary>
        public void SetStoreStateUpdatedForInlevelsOfProduct(BusinessLayer.Product product, DateTime updateTime)
        {
            SetStoreStateUpdatedForInlevels(product.Inlevels, updateTime);

            {
                //pokud mam produkt sdruzeny, tak oznacit taky dceniny

                if (BusinessCore.AutoGroupingEnabled && product.GroupedWithProducts.Count > 0)
                {
                    for (int i = 0; i < product.GroupedWithProducts.Count; i++)
                    {
                        BusinessLayer.CoupledProduct coupledProduct = product.GroupedWithProducts[i];
                        SetStoreStateUpdatedForInlevelsOfProduct(coupledProduct.Product, updateTime);
                    }
                }                
            }


        }

        /// <summary>
        /// Stamps each distinct level and the levels in its ParentLevels once per call. For
        /// example, levels 5 and 7 that both have parent 1 give updates for 5, 1 and 7. A null
        /// collection only ensures the cached dictionary exists; when StoreStateUpdateTimeForLevels
        /// is null, no level is stamped.
        /// </summary>
        public void SetStoreStateUpdatedForInlevels(BusinessLayer.InlevelsCollection inlevels, DateTime updateTime)
        {
            EnsureStoreStateUpdateTimeForLevels();
            if (inlevels == null) return;

            Dictionary<Int32, Boolean> addedLevelsCol = new Dictionary<Int32, Boolean>();
            for (int i = 0; i < inlevels.Count; i++)
            {
                BusinessLayer.Level level = inlevels[i].Level;
                if (level != null && !addedLevelsCol.ContainsKey(level.IDLevel))
                {
                    addedLevelsCol.Add(level.IDLevel, true);
                    StoreStateUpdateTimeForLevels?.Update(level.IDLevel, updateTime);

                    for (int j = 0; j < level.ParentLevels.Count; j++)
                    {
                        BusinessLayer.Level parentLevel = level.ParentLevels[j];
                        if (parentLevel != null && !addedLevelsCol.ContainsKey(parentLevel.IDLevel))
                        {
                            addedLevelsCol.Add(parentLevel.IDLevel, true);
                            StoreStateUpdateTimeForLevels?.Update(parentLevel.IDLevel, updateTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stamps catalogue update times with the same de-duplication of levels and parents as
        /// SetStoreStateUpdatedForInlevels.
        /// </summary>
        public void SetCatalogUpdatedForInlevels(BusinessLayer.InlevelsCollection inlevels, DateTime updateTime)
        {
            EnsureCatalogUpdateTimeForLevels();
            Dictionary<Int32, Boolean> addedLevelsCol = new Dictionary<Int32, Boolean>();
            for (int i = 0; i < inlevels.Count; i++)
            {
                BusinessLayer.Level level = inlevels[i].Level;
                if (level != null && !addedLevelsCol.ContainsKey(level.IDLevel))
                {
                    addedLevelsCol.Add(level.IDLevel, true);
                    CatalogUpdateTimeForLevels?.Update(level.IDLevel, updateTime);

                    for (int j = 0; j < level.ParentLevels.Count; j++)
                    {
                        BusinessLayer.Level parentLevel = level.ParentLevels[j];
                        if (parentLevel != null && !addedLevelsCol.ContainsKey(parentLevel.IDLevel))
                        {
                            addedLevelsCol.Add(parentLevel.IDLevel, true);
                            CatalogUpdateTimeForLevels?.Update(parentLevel.IDLevel, updateTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works from level IDs, so each level is loaded to reach its parents, and every stamp is
        /// also written to AnotherCatalogUpdateTimeForLevels when it exists. An ID with no matching
        /// level is stamped itself, but no parents are stamped for it.
        /// </summary>
        public void SetCatalogUpdatedForIDLevels(List<int> IDLevels, DateTime updateTime)
        {
            EnsureCatalogUpdateTimeForLevels(); 
            Dictionary<Int32, Boolean> addedLevelsCol = new Dictionary<Int32, Boolean>();
            for (int i = 0; i < IDLevels.Count; i++)
            {
                int Idlevel = IDLevels[i];
                if (!addedLevelsCol.ContainsKey(Idlevel))
                {
                    addedLevelsCol.Add(Idlevel, true);
                    CatalogUpdateTimeForLevels?.Update(Idlevel, updateTime);
                    if (AnotherCatalogUpdateTimeForLevels != null)
                        AnotherCatalogUpdateTimeForLevels.Update(Idlevel, updateTime);

                    //get level
                    BusinessLayer.Level level = businessCore.GetLevel(Idlevel, false);
                    if (level != null)
                    {
                        for (int j = 0; j < level.ParentLevels.Count; j++)
                        {
                            BusinessLayer.Level parentLevel = level.ParentLevels[j];                            
                            if (parentLevel != null && !addedLevelsCol.ContainsKey(parentLevel.IDLevel))
                            {
                                addedLevelsCol.Add(parentLevel.IDLevel, true);
                                CatalogUpdateTimeForLevels?.Update(parentLevel.IDLevel, updateTime);
                                if (AnotherCatalogUpdateTimeForLevels != null)
                                    AnotherCatalogUpdateTimeForLevels.Update(parentLevel.IDLevel, updateTime);
                            }
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Creates an empty UpdateTimeForLevelsDict and stores it in the cache under the hash of
        /// its name when none is cached yet; an existing entry is left untouched.
        /// </summary>
        private void EnsureStoreStateUpdateTimeForLevels()
        {
            Int32 storeStateUpdateTimeForLevelsDictKey = "StoreStateUpdateTimeForLevelsDict".GetHashCode();
            Object storeStateUpdateTimeForLevelsDictObj = LoadDataFromCache(typeof(UpdateTimeForLevelsDict), storeStateUpdateTimeForLevelsDictKey);
            UpdateTimeForLevelsDict storeStateUpdateTimeForLevelsDict;
            
            if (storeStateUpdateTimeForLevelsDictObj == null)
            {
                storeStateUpdateTimeForLevelsDict = new UpdateTimeForLevelsDict();
                SaveDataToCache(storeStateUpdateTimeForLevelsDictKey, storeStateUpdateTimeForLevelsDict);
            }
        }

        #endregion
    }
}
