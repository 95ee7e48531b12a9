using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

namespace Quaretix.ValleTra.Misc.Cache
{
    /// <summary>
    /// A thread-safe HashSet implementation using ReaderWriterLockSlim
    /// </summary>
    /// <typeparam name="T">The type of elements in the hash set</typeparam>
    public class LockHashSet<T> : IDisposable
    {
        /// <summary>
        /// SupportsRecursion lets a thread that already holds the lock take it again instead of
        /// getting LockRecursionException.
        /// </summary>
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private readonly HashSet<T> _hashSet = new HashSet<T>();
        
        /// <summary>
        /// Adds an element to the hash set thread-safely
        /// </summary>
        /// <param name="item">The element to add to the hash set</param>
        /// <returns>true if the element was added; false if the element already exists</returns>
        public bool Add(T item)
        {
            _lock.EnterWriteLock();
            try
            {
                return _hashSet.Add(item);
            }
            finally
            {
                // The lock is released only if this thread holds it, so the finally block cannot
                // throw SynchronizationLockException in place of the real exception.
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }
        
        /// <summary>
        /// Removes all elements from the hash set thread-safely
        /// </summary>
        public void Clear()
        {
            _lock.EnterWriteLock();
            try
            {
                _hashSet.Clear();
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }
        
        /// <summary>
        /// Determines whether the hash set contains a specific element
        /// </summary>
        /// <param name="item">The element to locate in the hash set</param>
        /// <returns>true if the element is found; otherwise false</returns>
        public bool Contains(T item)
        {
            _lock.EnterReadLock();
            try
            {
                return _hashSet.Contains(item);
            }
            finally
            {
                if (_lock.IsReadLockHeld) _lock.ExitReadLock();
            }
        }
        
        /// <summary>
        /// Removes the specified element from the hash set
        /// </summary>
        /// <param name="item">The element to remove</param>
        /// <returns>true if the element was successfully removed; otherwise false</returns>
        public bool Remove(T item)
        {
            _lock.EnterWriteLock();
            try
            {
                return _hashSet.Remove(item);
            }
            finally
            {
                if (_lock.IsWriteLockHeld) _lock.ExitWriteLock();
            }
        }
        
        /// <summary>
        /// Gets the number of elements in the hash set
        /// </summary>
        public int Count
        {
            get
            {
                _lock.EnterReadLock();
                try
                {
                    return _hashSet.Count;
                }
                finally
                {
                    if (_lock.IsReadLockHeld) _lock.ExitReadLock();
                }
            }
        }
        
        /// <summary>
        /// Creates a thread-safe snapshot of all elements in the hash set
        /// </summary>
        /// <returns>A new List&lt;T&gt; containing all elements</returns>
        public List<T> Clone()
        {
            _lock.EnterReadLock();
            try
            {
                // The copy is made under the read lock, so callers can enumerate it while other
                // threads change the set. Later changes do not show in the returned list.
                return _hashSet.ToList();
            }
            finally
            {
                if (_lock.IsReadLockHeld) _lock.ExitReadLock();
            }
        }
        
        /// <summary>
        /// Releases all resources used by the lock
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged and optionally the managed resources
        /// </summary>
        /// <param name="disposing">True if called from Dispose method; false if called from finalizer</param>
        protected virtual void Dispose(bool disposing)
        {
            // The lock is a managed object, so it is disposed only from Dispose() and never on the
            // finalizer path.
            if (disposing)
            {
                if (_lock != null)
                    _lock.Dispose();
            }
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~LockHashSet()
        {
            Dispose(false);
        }
    }
}
