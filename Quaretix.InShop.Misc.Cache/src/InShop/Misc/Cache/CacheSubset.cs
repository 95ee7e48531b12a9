/*
 * Holds a string id that cannot be changed after construction; a null or empty id throws
 * ArgumentException.
 */
using System;

namespace Quaretix.InShop.Misc.Cache
{
    public class CacheSubset
    {
        public CacheSubset(string id)
        {
            if (string.IsNullOrEmpty(id))
                throw new ArgumentException();

            ID = id;
        }

        public string ID
        {
            get;
            private set;
        }
    }
}
