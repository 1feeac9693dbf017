using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// Maps true to opacity 0 (hidden) and false to 1.
    /// </summary>
    public class InvertedBooleanToOpacityConverter : IValueConverter
    {
        /// <summary>
        /// Converts a boolean into an opacity.
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="targetType">targetType.</param>
        /// <param name="parameter">parameter.</param>
        /// <param name="culture">culture.</param>
        /// <returns>result.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The target type must be exactly double. Any other input, including null, throws
            // ArgumentException.
            if (value is bool && targetType == typeof(double))
            {
                bool boolValue = (bool)value;

                return boolValue ? 0.0 : 1.0;
            }

            throw new ArgumentException("we can only convert booleans to a double", "value");
        }

        /// <summary>
        /// Converts an opacity back into a boolean.
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="targetType">targetType.</param>
        /// <param name="parameter">parameter.</param>
        /// <param name="culture">culture.</param>
        /// <returns>result.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any opacity below 1.0 means true. For example, 0.5 gives true and 1.0 gives false.
            if (value is double && targetType == typeof(bool))
            {               
                double dblValue = (double)value;

                return dblValue < 1.0;
            }

            throw new ArgumentException("we can only convert doubles to a bool", "value");
        }
    }
}
