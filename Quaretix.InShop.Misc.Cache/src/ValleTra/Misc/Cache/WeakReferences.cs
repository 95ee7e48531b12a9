using System.Collections.Concurrent;

namespace Quaretix.ValleTra.Misc.Cache
{
    /// <summary>
    /// Manages weak references to objects using a thread-safe dictionary with string keys.
    /// Weak references allow objects to be garbage collected when no strong references exist.
    /// </summary>
    public class WeakReferences
    {
        private ConcurrentDictionary<string, System.WeakReference> _htReferences = new ConcurrentDictionary<string, System.WeakReference>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WeakReferences"/> class.
        /// </summary>
        public WeakReferences()
        {
        }

        /// <summary>
        /// Returns the default key used for the main cache item.
        /// </summary>
        /// <returns>A string representing the default key ("-1;-1").</returns>
        public static string DefaultKey()
        {
            // Get falls back to this key, so the entry stored under it is the shared default for
            // every other key.
            return "-1;-1";
        }

        /// <summary>
        /// Creates a composite key by combining two integers with a semicolon separator.
        /// </summary>
        /// <param name="i1">The first integer value.</param>
        /// <param name="i2">The second integer value.</param>
        /// <returns>A string in the format "i1;i2".</returns>
        public static string CreateKey(int i1, int i2)
        {
            // Example: CreateKey(3, 7) gives "3;7". CreateKey(-1, -1) equals DefaultKey(), so that
            // pair reads and writes the default entry.
            return i1.ToString() + ";" + i2.ToString();
        }

        /// <summary>
        /// Adds a weak reference to the specified object with the given key.
        /// If a reference with the key already exists, it is updated.
        /// </summary>
        /// <param name="key">The key to associate with the weak reference.</param>
        /// <param name="o">The object to create a weak reference to.</param>
        public void Add(string key, object o)
        {
            if (_htReferences.ContainsKey(key))
            {
                // Only a WeakReference is kept, so the object can be collected unless the caller
                // holds a strong reference to it.
                _htReferences[key] = new System.WeakReference(o);
            }
            else
            {
                _htReferences.TryAdd(key, new System.WeakReference(o));
            }
        }

        /// <summary>
        /// Clears all existing weak references and adds a new one with the specified key.
        /// </summary>
        /// <param name="key">The key to associate with the weak reference.</param>
        /// <param name="o">The object to create a weak reference to.</param>
        public void AddFirst(string key, object o)
        {
            // Clearing first leaves this as the only entry, and any default entry is dropped as
            // well.
            _htReferences.Clear();
            Add(key, o);
        }

        /// <summary>
        /// Removes all weak references from the collection.
        /// </summary>
        public void Clear()
        {
            _htReferences.Clear();
        }

        /// <summary>
        /// Retrieves the object associated with the specified key.
        /// If the object is not found, attempts to retrieve the default object.
        /// </summary>
        /// <param name="key">The key of the object to retrieve.</param>
        /// <returns>The object associated with the key, or the default object if not found; null if neither exists.</returns>
        public object Get(string key)
        {
            object retObject = null;
            if (_htReferences.ContainsKey(key))
            {
                // Target is null once the object has been collected, and that case is treated like
                // a missing key.
                retObject = _htReferences[key].Target;
            }

            // The key check stops the fallback after one step. If the default entry is missing or
            // collected, the result is null.
            if (retObject == null && key != DefaultKey())
            {
                retObject = Get(DefaultKey());
            }

            return retObject;
        }
    }
}
