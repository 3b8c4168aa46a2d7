using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace syroRex
{
    /// <summary>
    /// Converter used to bind to top menu controls on menu bars.
    /// </summary>
    public class CurPageToStyleConverter : IValueConverter
    {
        //**********************
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        //**********************
        {
            // Only Style targets are accepted; binding this converter to any other property type
            // throws.
            if (targetType != typeof(Style))
                throw new InvalidOperationException("The target must be a Style");

            // Assuming this function is called when there is a paramter passed in, for the converter and this is string, return when value or parameter is null.
            var param = parameter as String;
            // A missing page or a parameter that is not a string gives a null style instead of an
            // error.
            if (value == null || param == null)
                return null;

            // Exact type check, so the value must be a ViewPage and not just any enum.
            if (value.GetType() != typeof(ViewPage))
                throw new Exception("value passed in must be ViewPage");

            // Convert parameter into int.
            int intParam = System.Convert.ToInt32(parameter);
            int intValue = ((ViewPage)value).ToInt();

            // The current page is shown as selected, and any other page as not selected unless the
            // test below finds it in ColPagesVisited.
            var styleName = intParam == intValue ? "resMenuSel" : "resMenuNotSel";

            // No other options to look for Visited.
            if ((intParam != intValue) && (Application.Current != null) && (Application.Current.Windows != null) && (Application.Current.Windows.Count > 0) && (Application.Current.Windows[0].DataContext != null) && (Application.Current.Windows[0].DataContext is ViewModel) && (((ViewModel)Application.Current.Windows[0].DataContext).ColPagesVisited.Contains((ViewPage)intParam)))
                styleName = "resMenuVisited";

            Style style = null;
            // Styles are looked up in the first open window's resources, so with no window open,
            // or no matching key, this returns null.
            if ((Application.Current != null) && (Application.Current.Windows != null) && (Application.Current.Windows.Count > 0))
                style = Application.Current.Windows[0].TryFindResource(styleName) as Style;

            return style;
        }

        //**********************
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        //**********************
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
