/*
 * Formats the bound value using the converter parameter as a composite format string, for example
 * "{0} items" with 3 gives "3 items".
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dazzle.AppMonitor.WpfUi
{
    public class StringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or a parameter that is not a string gives null.
            if (value == null || !(parameter is string))
            {
                return null;
            }

            return string.Format((string)parameter, value);
        }
         
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
