/*
 * Wraps one named value under a subkey of a root key, with optional read and write caching. The
 * getter returns the cached field or reads the registry. The setter writes at once unless write
 * caching is on, and it always updates the field. Switching the caches changes data: turning
 * reading on reloads the field, and turning writing off writes the field out. IsFlushed tracks
 * whether the last assignment reached the registry, and the finalizer acts on it.
 */
using System;
using Microsoft.Win32;

namespace Quaretix.InShop.DataExchange
    {
    /// <summary>
    /// provede zjednoduseni prace s objekty registry a poskytuje..
    /// </summary>
    public abstract class RegistryValue<RegistryDataType> where RegistryDataType : class
        {
        private RegistryKey RootKey;
        private string RegistryKeyName;
        private string RegistryValueName;
        private RegistryDataType fValue;
        private bool fReadCacheEnabled;
        private bool fWriteCacheEnabled;
        private bool ReadExceptionEnabled;
        private RegistryDataType DefaultValue;
        private bool IsFlushed;
        /// <summary>
        /// With the read cache on, the getter returns the cached field, which every assignment
        /// also updates.
        /// </summary>
        public RegistryDataType Value
            {
            get
                {
                if (fReadCacheEnabled) return fValue;
                else return ReadFromRegistry();
                }
            // With write caching on and read caching off, the getter reads the registry and does
            // not see assignments that are not yet flushed. A write that throws leaves the field
            // unchanged, because the field is assigned after the write.
            set
                {
                this.IsFlushed = false;
                if (!WriteCacheEnabled) WriteToRegistry(value);
                fValue = value;
                }
            }
        public bool ReadCacheEnabled
            {
            get { return fReadCacheEnabled; }
            set
                {
                // Reloads only when the cache goes from off to on, which discards any assigned
                // value that has not been flushed.
                if (!fReadCacheEnabled & value) fValue = ReadFromRegistry();
                fReadCacheEnabled = value;
                }
            }
        public bool WriteCacheEnabled
            {
            get { return fWriteCacheEnabled; }
            set
                {
                // Going from on to off writes the cached field even if nothing was assigned.
                if (fWriteCacheEnabled && !value)
                    WriteToRegistry(fValue);
                fWriteCacheEnabled = value;
                }
            }
        /// <summary>
        /// ReadExceptionEnabled is set false here and in the other constructor and nowhere else, so
        /// read failures never throw; they yield the default.
        /// </summary>
        public RegistryValue(RegistryKey kRootKey, string kRegistryKeyName, string kRegistryValueName, RegistryDataType kDefault, bool kReadCacheEnabled, bool kWriteCacheEnabled)
            {
            RootKey = kRootKey;
            RegistryKeyName = kRegistryKeyName;
            RegistryValueName = kRegistryValueName;
            this.DefaultValue = kDefault;
            this.ReadExceptionEnabled = false;
            fReadCacheEnabled = kReadCacheEnabled;
            fWriteCacheEnabled = kWriteCacheEnabled;
            if (kReadCacheEnabled)
                fValue = ReadFromRegistry();
            }
        /// <summary>
        /// DefaultValue stays null here, so a failed read yields null.
        /// </summary>
        public RegistryValue(RegistryKey kRootKey, string kRegistryKeyName, string kRegistryValueName, bool kReadCacheEnabled, bool kWriteCacheEnabled)
            {
            RootKey = kRootKey;
            RegistryKeyName = kRegistryKeyName;
            RegistryValueName = kRegistryValueName;
            this.ReadExceptionEnabled = false;
            fReadCacheEnabled = kReadCacheEnabled;
            fWriteCacheEnabled = kWriteCacheEnabled;
            if (kReadCacheEnabled)
                fValue = ReadFromRegistry();
            }
        /// <summary>
        /// Runs on the finalizer thread; it writes only when both caches are on, and a write error
        /// there is ignored.
        /// </summary>
        ~RegistryValue()
            {
            if (!this.IsFlushed)
                {
                try { FlushCaches(); }
                catch { }
                }
            }

        /// <summary>
        /// With both caches on, this writes whatever the field holds. For example, a default loaded
        /// at construction because the value was missing gets written and so created.
        /// </summary>
        public void FlushCaches()
            {
            if (fReadCacheEnabled) // esli neni cteni povoleno tak nemohla jeste probehnout ani zapis cteni
                {
                if (fWriteCacheEnabled)
                    WriteToRegistry(fValue);
                }
            }
        /// <summary>
        /// The as cast yields null when the stored data is of another type, such as a string when
        /// the type parameter is string[].
        /// </summary>
        protected virtual RegistryDataType GetValue(RegistryKey Key, string RegistryValueName)
            {
            return Key.GetValue(RegistryValueName) as RegistryDataType;
            }
        protected virtual void SetValue(RegistryKey Key, string RegistryValueName, RegistryDataType Value)
            {
            Key.SetValue(RegistryValueName, Value);
            }

        /// <summary>
        /// A missing subkey or any exception from GetValue leaves OperationCompleted false, so the
        /// default is returned.
        /// </summary>
        private RegistryDataType ReadFromRegistry()
            {
            bool OperationCompleted = false;
            RegistryDataType ResultValue = DefaultValue;
            try
                {
                RegistryKey SubKey = RootKey.OpenSubKey(RegistryKeyName);
                if (SubKey != null)
                    {
                    ResultValue = GetValue(SubKey, RegistryValueName);
                    OperationCompleted = true;
                    }
                }
            catch { }
            if (!OperationCompleted)
                {
                if (this.ReadExceptionEnabled) throw new System.Exception("ERROR: Nelze precist hodnotu z registru: " + RootKey.Name + "\\" + RegistryKeyName + "\\" + RegistryValueName);
                ResultValue = DefaultValue;
                }
            return ResultValue;
            }
        /// <summary>
        /// Exceptions are not caught, so a failed write propagates to the setter or flush that
        /// called it.
        /// </summary>
        private bool WriteToRegistry(RegistryDataType NewValue)
            {
            bool OperationCompleted = false;
            try
                {
                // Writes go under the same RootKey that reads use.
                RegistryKey SubKey = RootKey.OpenSubKey(RegistryKeyName, true);
                if (SubKey == null)
                    {
                    // CreateSubKey is followed by a fresh OpenSubKey with write access, and the
                    // set uses that reopened handle.
                    RootKey.CreateSubKey(RegistryKeyName);
                    SubKey = RootKey.OpenSubKey(RegistryKeyName, true); // znovu otevru  nove zalozeny subkey, jiz v require/ReadWrite modu
                    }
                SetValue(SubKey, RegistryValueName, NewValue);
                OperationCompleted = true;
                }
            finally { }
            // Only a write that completes marks the value flushed.
            if (OperationCompleted)
                this.IsFlushed = true;
            return OperationCompleted;
            }
        }
    }
