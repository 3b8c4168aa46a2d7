/*
 * Maps a ProductStatus to the text shown for an uninstall step, from Ready through in progress to
 * the final outcome, for one-way WPF binding; ConvertBack throws, so the binding cannot write a
 * value back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ixreRioproduct;

namespace syroRex
{
    /// <summary>
    /// To convert update status to string
    /// </summary>
    public class ItemStatusToStringConv : IValueConverter
    {
        //**********************
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        //**********************
        {
            // Only string targets are accepted; any other target type throws
            // InvalidOperationException.
            if (targetType != typeof(string))
                throw new InvalidOperationException("The target must be string");

            // Exact type check: a null value throws on GetType, and any value that is not a boxed
            // ProductStatus is rejected.
            if (value.GetType() != typeof(ProductStatus))
                throw new Exception("value passed in must be ProductStatus");

            // Stays empty for any status without a case below, so the bound text shows nothing.
            string strStatus = "";
            switch ((ProductStatus)value)
            {
                case ProductStatus.Ready:
                    strStatus = "Ready...";
                    break;
                // inProgress is reported as uninstalling, so every label reads as a step of an
                // uninstall.
                case ProductStatus.inProgress:
                    strStatus = "Uninstalling...";
                    break;
                case ProductStatus.Successful:
                    strStatus = "Uninstall Successful.";
                    break;
                case ProductStatus.SuccessfulReboot:
                    strStatus = "Successful: Reboot required.";
                    break;
                case ProductStatus.Cancelled:
                    strStatus = "Uninstall Cancelled.";
                    break;
                case ProductStatus.Failed:
                    strStatus = "Uninstall Failed.";
                    break;
            }
            return strStatus;
        }

        //**********************
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        //**********************
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
