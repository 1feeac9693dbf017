namespace Dazzle.AppMonitor.WpfUi
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using Dazzle.Model;

    /// <summary>
    /// Converts the published categories into a single string
    /// </summary>
    internal class PublishedCategoriesConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">converter parameter</param>
        /// <param name="culture">converte culture</param>
        /// <returns>Converted value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only this collection type is handled; anything else, including null, gives null.
            if (value is OwnedObservableCollection<IResource, string>)
            {
                var observableStringCollection = (OwnedObservableCollection<IResource, string>)value;
                if (observableStringCollection.Count > 0)
                {
                    // Example: "Office" and "Tools" become "Office, Tools".
                    return string.Join(", ", observableStringCollection.ToArray());
                }
                else
                {
                    // An empty collection shows "None" rather than an empty string.
                    return "None";
                }
            }

            return null;
        }

        /// <summary>
        /// Convert back. Not supported.
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">converter parameter</param>
        /// <param name="culture">converter culture</param>
        /// <returns>Unused</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
