namespace Dazzle.AppMonitor.WpfUi
{
    using System;
    using System.Windows.Data;
    using System.Windows.Markup;
    using Dazzle.DB;

    /// <summary>
    /// Converter that adds the converter parameter to the value
    /// </summary>
    public class ArithmeticConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        ///   Access the only instance
        /// </summary>
        private static ArithmeticConverter singletonInstance = new ArithmeticConverter();

        #region IValueConverter Members

        /// <summary>
        /// Adds the parameter to the value
        /// </summary>
        /// <param name="value"> value to convert</param>
        /// <param name="targetType"> Target type to convert to</param>
        /// <param name="parameter"> parameter</param>
        /// <param name="culture"> culture</param>
        /// <returns> converted value </returns>
        public object Convert(
          object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Example: value 10 with parameter "5" gives 15.0. System.Convert parses strings
                // with the current thread culture rather than the culture argument, and a null
                // value counts as 0.
                return System.Convert.ToDouble(value) + System.Convert.ToDouble(parameter);
            }
            catch
            {
                // Any conversion failure is traced, and null goes back to the binding.
                Tracer.UI.Trace("Failed arithmetic conversion {0}, {1}", value, parameter);
            }

            return null;
        }

        /// <summary>
        /// converts the data back to the original format
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(
            object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Reverses Convert: 15 with parameter "5" gives 10.0.
                return System.Convert.ToDouble(value) - System.Convert.ToDouble(parameter);
            }
            catch
            {
                Tracer.UI.Trace("Failed arithmetic conversion {0}, {1}", value, parameter);
            }

            return null;            
        }

        /// <summary>
        /// XAML Creation code
        /// </summary>
        /// <param name="serviceProvider">service provider</param>
        /// <returns> The instance of this class.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Every XAML use receives the same shared instance.
            return singletonInstance;
        }
        #endregion
    }
}
