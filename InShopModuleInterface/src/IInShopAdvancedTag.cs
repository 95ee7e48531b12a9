/*
 * Describes advanced-tag metadata as a settable name, description, group ID and list of parameter
 * infos, and lets a tag supply its metadata through a single method.
 */
using System.Collections.Generic;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    public interface IInShopAdvancedTagInfo
    {
        string TagName { get; set; }
        string TagDescription { get; set; }
        int TagGroupID { get; set; }

        List<InShopAdvancedTagParamInfo> TagParams { get;  set; }
    }

    public interface IInShopAdvancedTag
    {
        InShopAdvancedTagInfo GetAdvancedTagInfo();
    }
}
