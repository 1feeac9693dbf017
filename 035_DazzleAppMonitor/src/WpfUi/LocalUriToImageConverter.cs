namespace Dazzle.AppMonitor.WpfUi
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;
    using Dazzle.DB;

    /// <summary>
    ///  This converter converts the string Uri by the client to a BitmapImage so that APPCAT can display 
    /// the images in a frozen thread.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Cannot reduce coupling, required for XAML")]
    public class LocalUriToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        ///  Converts the local Uri that is assigned to the PackageIconLocation in the resource object to a BitmapImage.
        /// </summary>
        /// <param name="value">The value to convert, i.e. PackageIconLocation</param>
        /// <param name="targetType">The type we are converting to.</param>
        /// <param name="parameter">The cuurent image width to resize the image.</param>
        /// <param name="culture">The culture we are using.</param>
        /// <returns>BitmapImage after conversion.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any exception is traced and swallowed. The value then comes back as it stands, which
            // is a Uri if a string was already converted. Values that are neither a string nor a
            // Uri also pass through unchanged.
            try
            {
                // a null value, return null;
                if (value == null)
                {
                    // Null passes through as null.
                    return null;
                }

                // -1 means no decode width; a parameter that is neither an int nor a parsable
                // string leaves it that way.
                int decodePixalWidth = -1;

                // sanitize the passed parameter
                if (parameter is string)
                {
                    if (!int.TryParse((string)parameter, out decodePixalWidth))
                    {
                        decodePixalWidth = -1;
                    }
                }
                else if (parameter is int)
                {
                    decodePixalWidth = (int)parameter;
                }

                if (value is string)
                {
                    // Only absolute URI strings succeed; otherwise the exception is traced and the
                    // original value is returned.
                    value = new Uri((string)value);
                }

                if (value is Uri)
                {
                    BitmapImage img = new BitmapImage();
                    img.BeginInit();
                    // Setting only the width decodes at that width and keeps the aspect ratio,
                    // saving memory for large icons; without it the full size is decoded.
                    if (decodePixalWidth > 0)
                    {
                        img.DecodePixelWidth = decodePixalWidth;
                    }

                    // Properties must be set between BeginInit and EndInit.
                    img.UriSource = (Uri)value;
                    img.EndInit();
                    if (img.CanFreeze)
                    {
                        // A frozen image can be used from threads other than the one that created
                        // it.
                        img.Freeze();
                    }

                    return img;
                }
            }
            catch (Exception e)
            {
                // Do not want to crash UI because of a value converter exception.
                Tracer.UI.UninterestingError(e, "exception in value converter (safe)");
            }

            // target type is set to bitmap something went wrong so return the value as it is.
            return value;
        }

        /// <summary>
        ///  Converts the BitmapImage back to Uri. Not supported as this is a unlikely scenario for this implementation.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target, i.e BitmapImage</param>
        /// <param name="targetType">The target type we are converting to</param>
        /// <param name="parameter">The parameter available during converting back</param>
        /// <param name="culture">The culture we are using during the conversion</param>
        /// <returns>The converted value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
