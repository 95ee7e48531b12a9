using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Parametry dotazu bez vyloucenych jmen (kopie zdroje se stejnym porovnavanim klicu).
    /// </summary>
    internal class FilteredDictionary : Dictionary<string, string>
    {
        public FilteredDictionary(Dictionary<string, string> Source, ICollection<string> ExcludedKeys)
            : base(Source.Comparer)
        {
            HashSet<string> excluded = new HashSet<string>(ExcludedKeys, Source.Comparer);
            foreach (KeyValuePair<string, string> item in Source)
                if (!excluded.Contains(item.Key))
                    Add(item.Key, item.Value);
        }
    }
}
