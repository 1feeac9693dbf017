/*
 * Turns a bound value into a WPF Visibility, so an element shows only while the value, such as a
 * selected item, is non-null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace Obrotro.WorkflowStudio.WFSResources
{
    /// <summary>
    /// IValueConverter to check if an item is selected and return corresponding visibilty
    /// </summary>
    public class SelectedItemToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Ignores targetType, parameter and culture. Any non-null value, even false or an empty
        /// string, gives Visible, and null gives Collapsed, which also frees the element's layout
        /// space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility returnObj;

            if (value != null)
            {
                returnObj = Visibility.Visible;
            }
            else
            {
                returnObj = Visibility.Collapsed;
            }
            return returnObj;
        }

        /// <summary>
        /// Not supported
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings should use this converter, since writing back throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
