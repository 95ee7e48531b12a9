/*
 * String list that keeps only the first of any items equal under current-culture, case-insensitive
 * comparison, tracked in a side dictionary.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Utils
{
    public class UniqueList : List<string>
    {
        private Dictionary<string, bool> _uniqTable = new Dictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);

        public UniqueList() : base()
        {
            //do nothing
        }

        /// <summary>
        /// Because 'new' hides List.Add, calls through a List&lt;string&gt; reference skip this
        /// check.
        /// </summary>
        public new void Add( string item )
        {
            if (!_uniqTable.ContainsKey(item))
            {
                _uniqTable.Add(item, true);
                base.Add(item);
            }
        }

        public new void AddRange(IEnumerable<string> items)
        {
            foreach (string item in items)
            {
                Add(item);
            }
        }

    }
}
