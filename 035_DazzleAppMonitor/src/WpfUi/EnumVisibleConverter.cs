/*
 * Turns an enum-to-bool conversion into visibility: true becomes Visible, false Collapsed, and any
 * non-bool result UnsetValue; converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Dazzle.AppMonitor.WpfUi {
   public class EnumVisibleConverter : IValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         EnumBoolConverter converter = new EnumBoolConverter();

         object rtn = converter.Convert(value, targetType, parameter, culture);
         if (rtn is bool) {
            return (bool)rtn ? Visibility.Visible : Visibility.Collapsed;
         } else {
            // UnsetValue tells the binding that no value was produced, so the target property
            // keeps its fallback or default.
            return DependencyProperty.UnsetValue;
         }
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }
   }
}
