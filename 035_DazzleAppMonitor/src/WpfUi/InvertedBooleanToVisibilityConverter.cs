using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;



namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// Wraps BooleanToVisibilityConverter with the bool inverted, so true gives Collapsed and false
    /// gives Visible.
    /// </summary>
    public class InvertedBooleanToVisibilityConverter : IValueConverter
    {
        BooleanToVisibilityConverter regularConverter = new BooleanToVisibilityConverter();

        /// <summary>
        /// Converts a boolean to a visibility.
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="targetType">targetType.</param>
        /// <param name="parameter">parameter.</param>
        /// <param name="culture">culture.</param>
        /// <returns>result.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values that are not bool reach the inner converter without being inverted.
            if (value is bool)
            {
                value = !((bool)value);
            }

            return regularConverter.Convert(value, targetType, parameter, culture);
        }

        /// <summary>
        /// The inverse of convert.
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="targetType">targetType.</param>
        /// <param name="parameter">parameter.</param>
        /// <param name="culture">culture.</param>
        /// <returns>result.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The inner result is inverted only when it is a bool. Other results pass through
            // unchanged.
            object result = regularConverter.ConvertBack(value, targetType, parameter, culture);
            if (result is bool)
            {
                return !((bool)result);
            }

            return result;
        }
    }
}
