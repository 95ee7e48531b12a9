/*
 * Hands out one lock object per name from a concurrent dictionary, so code locking on the same
 * name runs one at a time. GetOrAdd may create a spare object, but only the stored one is
 * returned. After RemoveLock, later callers get a new object while threads holding the old one
 * keep it, so removal and locking on the same name can overlap.
 */
using System;
using System.Collections.Concurrent;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Provides lock objects identified by name
    /// </summary>
    public class NamedLocker
    {
        private readonly ConcurrentDictionary<string, object> _lockDict =
            new ConcurrentDictionary<string, object>();

        public object GetLock(string name)
        {
            return _lockDict.GetOrAdd(name, new object());
        }

        public TResult RunWithLock<TResult>(string name, Func<TResult> body)
        {
            lock(_lockDict.GetOrAdd(name, new object()))
            {
                return body();
            }
        }

        public void RunWithLock(string name, Action body)
        {
            lock(_lockDict.GetOrAdd(name, new object()))
            {
                body();
            }
        }

        public void RemoveLock(string name)
        {
            object retrieved;
            _lockDict.TryRemove(name,out retrieved);
        }

    }
}
