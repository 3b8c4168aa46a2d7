/*
 * Turns a ProductStatus into a brush for one-way WPF binding, giving fixed hex colours to the
 * successful, reboot-needed and failed outcomes and black to any other status.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;
using ixreRioproduct;

namespace syroRex
{
    /// <summary>
    /// To convert Item status to brush
    /// </summary>
    public class ItemStatusToBrushConv : IValueConverter
    {
        //**********************
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        //**********************
        {
            // Only a Brush target is accepted; any other target type throws
            // InvalidOperationException.
            if (targetType != typeof(Brush))
                throw new InvalidOperationException("The target must be Brush");

            // Exact type check: a null value throws on GetType, and any value that is not a boxed
            // ProductStatus is rejected.
            if (value.GetType() != typeof(ProductStatus))
                throw new Exception("value passed in must be ProductStatus");

            // Default for statuses with no case below, such as Ready, inProgress or Cancelled.
            Brush brushPara = new SolidColorBrush(Colors.Black);

            switch ((ProductStatus)value)
            {
                case ProductStatus.Successful:
                    // BrushConverter parses the hex string into a new brush on each call.
                    brushPara = (Brush)new BrushConverter().ConvertFrom("#4DAF4E");
                    break;
                case ProductStatus.SuccessfulReboot:
                    brushPara = (Brush)new BrushConverter().ConvertFrom("#1D77BC");
                    break;
                case ProductStatus.Failed:
                    brushPara = (Brush)new BrushConverter().ConvertFrom("#EF4438");
                    break;
            }
            return brushPara;
        }

        //**********************
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        //**********************
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
