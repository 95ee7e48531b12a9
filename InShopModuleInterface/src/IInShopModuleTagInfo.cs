/*
 * Describes a tag that a module supports: its name, a description and the list of parameters the
 * tag accepts.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
    public interface IInShopModuleTagInfo
    {
        String TagName
        {
            get;
            set;
        }

        String TagDescription
        {
            get;
            set;
        }


        List<InShopModuleTagInfoParam> TagParameters
        {
            get;
            set;
        }
    }
}
