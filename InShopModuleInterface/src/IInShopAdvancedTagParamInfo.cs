/*
 * Assembly-internal description of a tag parameter: its name, description and list of value
 * entries, each with a default and profile ID.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
    interface IInShopAdvancedTagParamInfo
    {
        String ParamName
        {
            get;
            set;
        }

        String ParamDescription
        {
            get;
            set;
        }

        List<InShopAdvancedTagParamValueInfo> ParamValues
        {
            get;
            set;
        }

    }
}
