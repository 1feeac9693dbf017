/*
 * Converts a Boolean binding value to Visibility for one-way bindings: true gives Visible and
 * false gives Collapsed, so hidden elements take no layout space, and ConvertBack throws
 * NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Obrotro.WorkflowStudio.Helpers.UISecurityHelper
{
    public class RoleVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility;
            // Unboxing cast, so a null or non-Boolean value throws here.
            Boolean boolean = (Boolean)value;
            if (boolean)
                visibility = Visibility.Visible;
            else
                visibility = Visibility.Collapsed;

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
