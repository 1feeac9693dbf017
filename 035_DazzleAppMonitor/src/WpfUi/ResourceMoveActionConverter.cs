/*
 * Packs a resource and a destination playlist from a multi-binding into one ResourceMoveAction
 * object.
 */
using System;
using System.Windows.Data;
using Dazzle.Model;

namespace Dazzle.AppMonitor.WpfUi
{
    public class ResourceMoveAction
    {
        public IResource Resource;
        public PlaylistCategory DestinationPlaylist;
    }

    public class ResourceMoveActionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null unless the first value is an IResource and the second a PlaylistCategory.
            // Values beyond the second are ignored.
            if (values.Length >= 2)
            {
                if ((values[0] is IResource) && (values[1] is PlaylistCategory))
                {
                    return new ResourceMoveAction()
                    {
                        Resource = (IResource)values[0],
                        DestinationPlaylist = (PlaylistCategory)values[1]
                    };
                }
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
