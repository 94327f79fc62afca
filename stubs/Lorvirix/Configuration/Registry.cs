// Stand-in for the maker's framework (Lorvirix): settings kept in a registry key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Microsoft.Win32;

namespace Lorvirix.Configuration
{
    /// <summary>
    /// Marks a property whose value is kept in the registry.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RegistryValueAttribute : Attribute
    {
    }

    /// <summary>
    /// The values of one registry key: Load reads them all, the indexer reads and changes them by
    /// value name, Save writes them back (a null value is deleted).
    /// </summary>
    public abstract class RegistryBase
    {
        private readonly RegistryHive hive;
        private readonly string keyPath;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        protected RegistryBase(RegistryHive hive, string keyPath)
        {
            Guard.DenyNullOrEmpty(keyPath, "keyPath");

            this.hive = hive;
            this.keyPath = keyPath;
        }

        public object this[string valueName]
        {
            get
            {
                object value;
                return this.values.TryGetValue(valueName, out value) ? value : null;
            }
            set
            {
                this.values[valueName] = value;
            }
        }

        /// <summary>
        /// Reads the key's values; a key that is missing or may not be read gives no values.
        /// </summary>
        public void Load()
        {
            this.values.Clear();
            try
            {
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(this.hive, RegistryView.Default))
                using (RegistryKey key = baseKey.OpenSubKey(this.keyPath))
                {
                    if (key == null)
                        return;
                    foreach (string name in key.GetValueNames())
                        this.values[name] = key.GetValue(name);
                }
            }
            catch (Exception e) when (e is SecurityException || e is UnauthorizedAccessException || e is IOException)
            {
            }
        }

        /// <summary>
        /// Writes the values to the key, creating it when missing; the machine's keys need
        /// administrator rights.
        /// </summary>
        public void Save()
        {
            if (this.hive == RegistryHive.LocalMachine)
                Security.WindowsUser.DenyUnelevated();

            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(this.hive, RegistryView.Default))
            using (RegistryKey key = baseKey.CreateSubKey(this.keyPath))
            {
                foreach (KeyValuePair<string, object> entry in this.values)
                {
                    if (entry.Value == null)
                        key.DeleteValue(entry.Key, false);
                    else
                        key.SetValue(entry.Key, entry.Value);
                }
            }
        }
    }
}
