/*
 * Describes one tag parameter: its name, a description, an untyped default value and a flag saying
 * whether the parameter must be given.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public interface IInShopModuleTagInfoParam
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

        Object DefaultValue
        {
            get;
            set;
        }

        Boolean Required
        {
            get;
            set;
        }

    }
}
