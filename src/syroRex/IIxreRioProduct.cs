/*
 * Describes one installed product entry for data binding: its titles, version, product code,
 * install details and uninstall status, with change notification inherited from
 * INotifyPropertyChanged.
 */
using System;
using System.Collections.Generic;
using ixreRioproduct;

namespace syroRex
{
    /// <summary>
    /// Interface for IxreRio product.
    /// </summary>
    public interface IIxreRioProduct : System.ComponentModel.INotifyPropertyChanged
    {
        string AspenTitle { get; set; }
        string AspenVersion { get; set; }
        string InstalledProductCode { get; set; }
        string InstallDate { get; set; }
        string ProductVersion { get; set; }
        bool Is64Bit { get; set; }
        string ProdRegKeyName { get; set; }
        List<String> RequiredBy { get; set; }
        bool IsEnabled { get; set; }
        string ProductPrefix { get; set; }
        /// <summary>
        /// Holds a ProductStatus, the type that ItemStatusToBrushConv and ItemStatusToStringConv
        /// turn into a colour and a label.
        /// </summary>
        ProductStatus CurrentProductStatus { get; set; }
    }
}
