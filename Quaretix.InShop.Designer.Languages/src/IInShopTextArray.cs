using System;

namespace Quaretix.InShop.Designer.Languages {

    // marker of a language pack's numbered text array (static field "strings"), read by BaseLanguage.LoadAllTables as the "legacy" table
    public interface IInShopTextArray {
    }
}
