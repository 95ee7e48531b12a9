/*
 * Specializes RegistryValue for strings. A read turns whatever value is stored into text with
 * ToString, and a write always stores the value as a string type. A missing value throws here, and
 * the base read catches that and falls back to the default.
 */
using System;
using Microsoft.Win32;

namespace Quaretix.InShop.DataExchange
    {
    public class RegistryString : RegistryValue<string>
        {
        public RegistryString(RegistryKey kRootKey, string kRegistryKeyName, string kRegistryValueName, string kDefault, bool kReadCacheEnabled, bool kWriteCacheEnabled) :
            base(kRootKey, kRegistryKeyName, kRegistryValueName, kDefault, kReadCacheEnabled, kWriteCacheEnabled)
            {
            }
        public RegistryString(RegistryKey kRootKey, string kRegistryKeyName, string kRegistryValueName, bool kReadCacheEnabled, bool kWriteCacheEnabled) :
            base(kRootKey, kRegistryKeyName, kRegistryValueName, kReadCacheEnabled, kWriteCacheEnabled)
            {
            }
        /// <summary>
        /// For example, a stored DWORD 5 reads as "5". The exception for a missing value is caught
        /// in the base read, which then yields the default, or null with the constructor that takes
        /// no default.
        /// </summary>
        protected override string GetValue(RegistryKey Key, string RegistryValueName)
            {
            object Result = Key.GetValue(RegistryValueName);
            if (Result == null)
                throw new System.Exception("Nelze načíst neexistující hodnotu " + RegistryValueName + " z registru");

            return Result.ToString();
            }
        protected override void SetValue(RegistryKey Key, string RegistryValueName, string Value)
            {
            Key.SetValue(RegistryValueName, Value, RegistryValueKind.String);
            }
        }
    }
