/*
 * Holds one installed product's registry data and the state the window binds to. IsSelected,
 * IsEnabled and CurrentProductStatus raise PropertyChanged on every set, even an unchanged one, so
 * row check boxes and summary status cells follow the changes made by the view model and its
 * uninstall worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ixreRioproduct;

namespace syroRex
{
    /// <summary>
    /// An ixreRio product registered under SOFTWARE\BelneLia\Setup\Products, as findProducts reads it.
    /// </summary>
    public class ixreRioproduct : IIxreRioProduct
    {
        bool _isSelected;
        /// <summary>
        /// Products start enabled; the view model's IsAllSelected touches only enabled products.
        /// </summary>
        bool _isEnabled = true;
        /// <summary>
        /// Defaults to Ready, the enum's first member, until an uninstall run sets it.
        /// </summary>
        ProductStatus _currentProductStatus;

        public event PropertyChangedEventHandler PropertyChanged;

        public string AspenTitle { get; set; }
        public string AspenVersion { get; set; }
        public string InstalledProductCode { get; set; }
        public string InstallDate { get; set; }
        public string ProductVersion { get; set; }
        public bool Is64Bit { get; set; }
        public string ProdRegKeyName { get; set; }
        /// <summary>
        /// Starts as an empty list, so readers can enumerate it without a null check.
        /// </summary>
        public List<String> RequiredBy { get; set; } = new List<String>();
        public string ProductPrefix { get; set; }

        /// <summary> Bound to the check box of the product's row </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; OnPropertyChanged("IsEnabled"); }
        }

        public ProductStatus CurrentProductStatus
        {
            get { return _currentProductStatus; }
            set { _currentProductStatus = value; OnPropertyChanged("CurrentProductStatus"); }
        }

        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
