using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dazzle.AppMonitor.WpfUi {
   /// <summary>
   /// True when the bound enum value is the one the parameter names, e.g. ViewStyle against
   /// "Icons"; a value that is no enum, or a parameter that names none of its values, gives
   /// UnsetValue. One way only, like EnumVisibleConverter.
   /// </summary>
   public class EnumBoolConverter : IValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         string name = parameter as string;
         if (value == null || name == null || !value.GetType().IsEnum || !Enum.IsDefined(value.GetType(), name)) {
            return DependencyProperty.UnsetValue;
         }
         return value.Equals(Enum.Parse(value.GetType(), name));
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }
   }
}
