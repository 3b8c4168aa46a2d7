using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Xunit;

// The tests share the machine's registry, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorviLin.Tests
{
    /// <summary>
    /// Products written under HKLM\SOFTWARE\BelneLia\Setup\Products for one test and removed after it.
    /// Key names are lower case, as Mono's registry lists them.
    /// </summary>
    sealed class SeededProducts : IDisposable
    {
        const string ProductsKey = "SOFTWARE\\BelneLia\\Setup\\Products";
        readonly List<string> _keyNames = new List<string>();

        /// <summary> Writes a product key with the given value names and values, in pairs </summary>
        public void Add(string keyName, params string[] namesAndValues)
        {
            _keyNames.Add(keyName);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ProductsKey + "\\" + keyName))
            {
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    key.SetValue(namesAndValues[i], namesAndValues[i + 1]);
            }
        }

        public void Remove(string keyName)
        {
            Registry.LocalMachine.DeleteSubKeyTree(ProductsKey + "\\" + keyName, false);
        }

        public void Dispose()
        {
            foreach (string keyName in _keyNames)
            {
                // A key that msiexec deleted in its own process is still known to this one's registry.
                try { Remove(keyName); }
                catch (IOException) { }
            }
        }
    }
}
