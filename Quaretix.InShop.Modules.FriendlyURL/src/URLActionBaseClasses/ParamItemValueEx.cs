/*
 * Variant of ParamItem with the same string forms; its ToStringAsValueEx hides the base method, so
 * the declared type of the reference decides which one runs.
 */
using System;

namespace Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses
{
    public class ParamItemValueEx : ParamItem
    {
        public ParamItemValueEx(String ParamName, String ParamValue): base(ParamName, ParamValue)
        {
        }

        public override string ToString()
        {
            return ParamName + "=" + ParamValue;
        }

        public string ToStringAsValueEx()
        {
            return ParamName;
        }

    }
}
