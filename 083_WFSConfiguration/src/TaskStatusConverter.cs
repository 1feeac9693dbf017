/*
 * Maps a task Status to the matching status icon from the resources assembly, for one-way
 * bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace WFSConfiguration
{
    public class TaskStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing cast: a null value or a value of another type throws instead of giving
            // null.
            WFSConfigTaskBase.Status status = (WFSConfigTaskBase.Status)value;
            BitmapImage image = null;

            switch (status)
            {
                case WFSConfigTaskBase.Status.Failed:
                    image = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/Failed.png"));
                    break;
                case WFSConfigTaskBase.Status.Warning:
                    image = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/Warning.png"));
                    break;
                case WFSConfigTaskBase.Status.Succeeded:
                    image = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/Succeeded.png"));
                    break;
                case WFSConfigTaskBase.Status.Running:
                    image = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/Running.png"));
                    break;
            }

            // Any status without a case above yields null, so no image is shown.
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A Status cannot be recovered from an image, so two-way bindings fail here.
            throw new NotSupportedException();
        }
    }
}
