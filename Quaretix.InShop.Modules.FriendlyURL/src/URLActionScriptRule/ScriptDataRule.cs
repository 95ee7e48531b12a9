/*
 * Ties an action parameter value to a script name and uses it to rewrite query strings and URLs.
 * The constructor fixes the parameter name to "action", lowercases the value through ParamItem,
 * and falls back to "shop.aspx" when no script name is given. LoadFromXML builds rules from the
 * Name and ActionParam nodes and uses the caller's position as the ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses;
using Quaretix.InShop.Modules.Statistics;
using Quaretix.InShop.Misc.Utils;

namespace Quaretix.InShop.Modules.FriendlyURL.URLActionScriptRule
{
    public class ScriptDataRule
    {
        String _scriptName;
        ParamItem _actionParam;
        /// <summary>
        /// Starts at -1, but the constructor always overwrites it with ID.
        /// </summary>
        int _id = -1;

        public ScriptDataRule(String ScriptName, String ActionParamValue, int ID)
        {
            if (String.IsNullOrEmpty(ScriptName))
                _scriptName = "shop.aspx"; //default agregate script
            else
                _scriptName = ScriptName;


            if (ActionParamValue == null)
                _actionParam = new ParamItem("action", String.Empty);
            else
                _actionParam = new ParamItem("action", ActionParamValue);

            _id = ID;
        }

        public int ID { get { return _id; } }
        public String ScriptName { get { return _scriptName; } }

        public ParamItem ActionParam { get { return _actionParam; } }

        /// <summary>
        /// Sets action to this rule's value, replacing any existing value; always returns true.
        /// </summary>
        public bool ApplyRuleToNativeParams(IDictionary<string, string> QueryStringParams)
        {
            if (QueryStringParams.ContainsKey(_actionParam.ParamName))
                QueryStringParams[_actionParam.ParamName] = _actionParam.ParamValue;
            else
                QueryStringParams.Add(_actionParam.ParamName, _actionParam.ParamValue);
            return true;
        }

        /// <summary>
        /// UrlPath is always the fixed shop.aspx path, whatever the script name or language. The
        /// existing action entry is removed first, so Add never meets that key.
        /// </summary>
        public bool ApplyRuleToFriendlyURL(int LanguageID, QueryStringHashtable QueryStringParams, out String UrlPath)
        {
            UrlPath = "inshop/scripts/shop.aspx";
            if (QueryStringParams.ContainsKey(_actionParam.ParamName))
                QueryStringParams.Remove(_actionParam.ParamName);

            QueryStringParams.Add(_actionParam.ParamName, _actionParam.ParamValue);
            return true;
        }

        /// <summary>
        /// Removes the action parameter from the URL and points its document at this rule's script;
        /// always returns true.
        /// </summary>
        public bool ApplyRuleToNativeURL(URLParser NativeURL)
        {

            NativeURL.QueryStringItems.Remove(_actionParam.ParamName);
            NativeURL.Document = _scriptName;
            return true;
        }

        public override string ToString()
        {
            String s = "ScriptDataRule: Name(" + _scriptName + "), ActionParam(" + _actionParam.ParamValue + ")";
            return s;
        }

        #region XML

        /// <summary>
        /// Both Name and ActionParam must be non-empty. Otherwise the error is logged, ScriptRule
        /// stays null and the method returns false. Position becomes the rule's ID.
        /// </summary>
        public static bool LoadFromXML(XmlNode ParentNode, FileLog DebugLog, int Position, out ScriptDataRule ScriptRule)
        {
            ScriptRule = null;
            XmlNode xmlNode;
            string name = String.Empty;

            xmlNode = ParentNode.SelectSingleNode("Name");
            if (xmlNode != null)
            {
                name = Functions.AsString(xmlNode.InnerText);
            }

            if (String.IsNullOrEmpty(name))
            {
                DebugLog.Write("Error action file loading: Script name is null or empty", LoggingPriority.ERROR);
                return false;
            }


            string actionPArameter = String.Empty;
            xmlNode = ParentNode.SelectSingleNode("ActionParam");
            if (xmlNode != null)
            {
                actionPArameter = Functions.AsString(xmlNode.InnerText);
            }

            if (String.IsNullOrEmpty(actionPArameter))
            {
                DebugLog.Write("Error action file loading: Script action param is null or empty", LoggingPriority.ERROR);
                return false;
            }

            ScriptRule = new ScriptDataRule(name, actionPArameter, Position);


            return true;
        }

        #endregion XML


    }
}
