/*
 * Scans HKLM under one Setup\Products path for installed products and builds a list of
 * ixreRioproduct objects from them, first through the 32-bit registry view and then, on a 64-bit
 * OS, through the 64-bit view. The constructor runs the whole scan. Each subkey name becomes a
 * product prefix, and its title, versions, product code, install date and RequiredBy values are
 * read one at a time. Entries without a title or ProductVersion are dropped, and the rest are
 * ordered. The shared flag64bit field picks the view for every registry read, so the two passes
 * must run in order.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Win32;

namespace syroRex
{
    public class findProducts
    {
        public findProducts()
        {
            InitializefindProducts();
        }

        /// <summary>
        /// Chooses the registry view for GetRegKeysCollection and GetEachProdValue: false means
        /// Registry32, true means Registry64. It starts false so that the first pass reads the
        /// 32-bit view.
        /// </summary>
        private bool flag64bit = false;

        private ObservableCollection<string> _lst32ixreRioproductsKeysCollection = new ObservableCollection<string>();

        private ObservableCollection<ixreRioproduct> _lst32ixreRioproducts = new ObservableCollection<ixreRioproduct>();

        private ObservableCollection<string> _lst64ixreRioproductsKeysCollection = new ObservableCollection<string>();

        private ObservableCollection<ixreRioproduct> _lst64ixreRioproducts = new ObservableCollection<ixreRioproduct>();

        /// <summary>
        /// Products found through the 32-bit view; stays the empty initial collection if the
        /// Products key is absent or cannot be enumerated.
        /// </summary>
        public ObservableCollection<ixreRioproduct> Lst32ixreRioproducts
        {
            get
            {
                if (_lst32ixreRioproducts == null)
                {
                    InitializefindProducts();
                }

                return _lst32ixreRioproducts;
            }
        }

        /// <summary>
        /// Products found through the 64-bit view; stays empty on a 32-bit OS or when the key is
        /// absent there.
        /// </summary>
        public ObservableCollection<ixreRioproduct> Lst64ixreRioproducts
        {
            get
            {
                if (_lst64ixreRioproducts == null)
                {
                    InitializefindProducts();
                }

                return _lst64ixreRioproducts;
            }
        }

        /// <summary>
        /// Reads the 32-bit view, then sets flag64bit and reads the same path again through the
        /// 64-bit view. Each pass stores both its key names and the detailed product list.
        /// </summary>
        void InitializefindProducts()
        {
            string aspenProdRegistry = "SOFTWARE\\BelneLia\\Setup\\Products";
            // A null result (missing key or failed enumeration) skips the detail reads and leaves
            // the product list empty.
            _lst32ixreRioproductsKeysCollection = GetRegKeysCollection(aspenProdRegistry);
            
            if (_lst32ixreRioproductsKeysCollection != null)
            {
                _lst32ixreRioproducts = GetEachAspenProdInfo(_lst32ixreRioproductsKeysCollection, aspenProdRegistry);
            }

            if (bool64BitOs())
            {
                // This must be set before the second read. GetRegKeysCollection and GetEachProdValue
                // pick the 64-bit view from this flag, so the same path reads the other view.
                flag64bit = true;

                string aspenProdRegistry64 = "SOFTWARE\\BelneLia\\Setup\\Products";

                _lst64ixreRioproductsKeysCollection = GetRegKeysCollection(aspenProdRegistry64);

                if (_lst64ixreRioproductsKeysCollection != null)
                {
                    _lst64ixreRioproducts = GetEachAspenProdInfo(_lst64ixreRioproductsKeysCollection, aspenProdRegistry64);
                }
            }
        }

        bool bool64BitOs()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// Opens the HKLM base key in the view chosen by flag64bit, opens the products key
        /// read-only and collects its subkey names. It returns null when that key does not exist.
        /// </summary>
        ObservableCollection<string> GetRegKeysCollection(string prodRegistry)
        {
            ObservableCollection<string> lstProd = new ObservableCollection<string>();
            RegistryKey baseKey = null;

            if (!flag64bit)
            {
                baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            }
            else
            {
                baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            }

            // OpenSubKey gives null for an absent path; GetProductList turns that into a null
            // result.
            RegistryKey subkeyContainsProd = baseKey.OpenSubKey(prodRegistry);

            lstProd = GetProductList(subkeyContainsProd, lstProd);
            subkeyContainsProd?.Dispose();
            baseKey.Dispose();

            return lstProd;
        }


        /// <summary>
        /// Appends the subkey names to the given list. It returns null if the key is null or
        /// enumeration throws, which discards any names already added.
        /// </summary>
        ObservableCollection<string> GetProductList(RegistryKey subkeyContainsProd, ObservableCollection<string> lstProd)
        {
            if (subkeyContainsProd == null)
            {
                return null;
            }

            try
            {
                foreach (string name in subkeyContainsProd.GetSubKeyNames())
                {
                    lstProd.Add(name);
                }
                return lstProd;
            }
            catch (Exception)
            {
                return null;
            }
        }

        ObservableCollection<ixreRioproduct> GetEachAspenProdInfo(ObservableCollection<string> lstAspenProd,
            string aspenProdRegistry)
        {
            var lstAspenProductsInstalled = new ObservableCollection<ixreRioproduct>();
            bool dependency = false;

            foreach (string keyName in lstAspenProd)
            {
                var prod = new ixreRioproduct();
                // Each value read reopens the base key and the product subkey. A missing subkey
                // yields null; a missing value yields an empty string.
                prod.AspenTitle = GetEachProdValue(aspenProdRegistry + "\\" + keyName, "ATProductTitle");
                prod.AspenVersion = GetEachProdValue(aspenProdRegistry + "\\" + keyName, "ATProductVersion");
                prod.ProductVersion = GetEachProdValue(aspenProdRegistry + "\\" + keyName, "ProductVersion");
                prod.InstalledProductCode = GetEachProdValue(aspenProdRegistry + "\\" + keyName, "ProductCode");
                prod.InstallDate = GetEachProdValue(aspenProdRegistry + "\\" + keyName, "AspenInstallDate");
                prod.ProductPrefix = keyName;

                string ReqBy = GetEachProdValue(aspenProdRegistry + "\\" + keyName, "RequiredBy");

                // add the requirement to this product
                if(!string.IsNullOrEmpty(ReqBy))
                {
                    // Split keeps empty pieces but does not trim: "A,,B" adds "A" and "B", while
                    // "A, B" adds "A" and " B" with the space kept.
                    foreach (string each in ReqBy.Split(','))
                    {
                        if (!string.IsNullOrEmpty(each))
                        {
                            prod.RequiredBy.Add(each);
                        }
                    }
                }

                // check ProtuctVersion null to unsure it's the real product
                if (!string.IsNullOrEmpty(prod.AspenTitle) && !string.IsNullOrEmpty(prod.ProductVersion))
                {
                    lstAspenProductsInstalled.Add(prod);
                    // Only a kept product's requirements switch the ordering below.
                    dependency |= prod.RequiredBy.Count > 0;
                }
            }

            ObservableCollection<ixreRioproduct> lstProductsOrdered;

            if (dependency)
            {
                // For example, if X has RequiredBy "Y" and Y is among the kept products, X is
                // disabled. If RequiredBy names only prefixes that are not listed, X stays
                // enabled.
                foreach (ixreRioproduct prod in lstAspenProductsInstalled)
                {
                    if (prod.RequiredBy.Count > 0)
                    {
                        foreach (string reqproduct in prod.RequiredBy)
                        {
                            // Compares with ordinal, case-sensitive string equality against the
                            // subkey names.
                            if (lstAspenProductsInstalled.Any(prop => prop.ProductPrefix.Equals(reqproduct)))
                            {
                                prod.IsEnabled = false;
                                break;
                            }
                        }
                    }
                }

                // Ordering by a bool puts false before true, and OrderBy is stable. Products with
                // no RequiredBy therefore come first in discovery order, then the rest; titles are
                // not sorted in this branch.
                lstProductsOrdered = new ObservableCollection<ixreRioproduct>(lstAspenProductsInstalled.OrderBy(prod => prod.RequiredBy.Count>0));
            }
            else
            {
                // Sorts by title with the default culture-sensitive string comparer.
                lstProductsOrdered = new ObservableCollection<ixreRioproduct>(lstAspenProductsInstalled.OrderBy(prod => prod.AspenTitle));
            }

            return lstProductsOrdered;
        }

        string GetEachProdValue(string pathToSpecificProd, string valueName)
        {
            // Values are read through the same view as the key names (see flag64bit). A missing
            // subkey leaves prodInfoKey null, and the resulting exception is caught here and gives null.
            RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, flag64bit ? RegistryView.Registry64 : RegistryView.Registry32);
            RegistryKey prodInfoKey = baseKey.OpenSubKey(pathToSpecificProd, true);

            try
            {
                // Convert.ToString turns a missing value into an empty string and non-string data
                // such as a DWORD into its text.
                return Convert.ToString(prodInfoKey.GetValue(valueName));
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // The subkey may be null here, so it is disposed conditionally; the base key
                // always exists by this point.
                prodInfoKey?.Dispose();
                baseKey.Dispose();
            }
        }
    }
}
