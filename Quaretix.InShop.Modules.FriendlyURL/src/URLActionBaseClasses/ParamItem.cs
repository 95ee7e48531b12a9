/*
 * Stores a parameter name and value, both lowercased on construction: ParamItem("Action","Cart")
 * prints "action=cart". The copy constructor copies the already lowered strings without changing
 * them.
 */
using System;

namespace Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses
{
    public class ParamItem
    {
        public ParamItem(String ParamName, String ParamValue)
        {
            _paramName = ParamName.ToLower();
            _paramValue = ParamValue.ToLower();
        }

        public ParamItem(ParamItem source)
        {
            _paramName = source._paramName;
            _paramValue = source._paramValue;
        }

        private String _paramName;
        private String _paramValue;

        public String ParamName { get { return _paramName; } }
        public String ParamValue { get { return _paramValue; } }

        public override string ToString()
        {
            return ParamName + "=" + ParamValue;
        }

        /// <summary>
        /// Returns only the name, with no value.
        /// </summary>
        public string ToStringAsValueEx()
        {
            return ParamName;
        }
    }
}
