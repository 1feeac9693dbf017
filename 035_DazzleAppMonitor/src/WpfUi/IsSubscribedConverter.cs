namespace Dazzle.AppMonitor.WpfUi
{
    using System;
    using System.Windows.Data;
    using Dazzle.Model;

    /// <summary>
    ///  IsSubscribedConverter class.
    /// </summary>
    public class IsSubscribedConverter : IValueConverter
    {
        /// <summary>
        /// Convert Method.
        /// </summary>
        /// <param name="value">value in.</param>
        /// <param name="targetType">targetType.</param>
        /// <param name="parameter">parameter.</param>
        /// <param name="culture">culture.</param>
        /// <returns>returns.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or any value that is not a SubscriptionState gives false, so the binding always
            // gets a bool.
            if (value is SubscriptionState)
            {
                var status = (SubscriptionState)value;
                return SubscriptionStateUtils.IsSubscribed(status);
            }

            return false;
        }

        /// <summary>
        /// ConvertBack Method. Not supported.
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="targetType">targetType.</param>
        /// <param name="parameter">parameter.</param>
        /// <param name="culture">culture.</param>
        /// <returns>returns converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; a two-way binding throws here.
            throw new NotSupportedException();
        }
    }
}
