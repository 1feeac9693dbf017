/*
 * One-way binding converter that shows a double as a whole-number string; the value is rounded but
 * not scaled, so 37.6 becomes "38".
 */
using System;
using System.Windows.Data;

namespace Dazzle.AppMonitor.WpfUi
{
    public class DoubleToStringPercentageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is double && targetType == typeof(string))
            {
                // Convert.ToInt32 rounds half to even, so 42.5 gives "42" and 43.5 gives "44".
                return System.Convert.ToInt32((double)value).ToString();
            }

            throw new ArgumentException("value");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
