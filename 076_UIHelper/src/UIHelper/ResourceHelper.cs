/*
 * Loads an application resource by relative URI. XAML content is parsed with XamlReader, and image
 * content is decoded into a BitmapImage, returned either as the ImageSource or wrapped in a new
 * Image. Any other content type, or an image requested as another T, yields default(T).
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Resources;

using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
namespace UIHelper
{
    public class ResourceHelper
    {
        public static T LoadResource<T>(string path)
        {
            T result = default(T);
            StreamResourceInfo info = Application.GetResourceStream(new Uri(path, UriKind.Relative));
            if (info.ContentType == "application/xaml+xml")
            {
                // The cast throws InvalidCastException when the XAML root is not a T.
                result = (T)XamlReader.Load(info.Stream);
            }
            else if (info.ContentType.IndexOf("image", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole image during EndInit, so the stream can be closed below
                // without losing the bitmap.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = info.Stream;
                image.EndInit();
                if (typeof(T) == typeof(ImageSource))
                {
                    result = (T)(object)image;
                }
                else if (typeof(T) == typeof(Image))
                {
                    result = (T)(object)new Image() { Source = image };
                }
            }
            info.Stream.Close();
            info.Stream.Dispose();
            return result;
        }
    }
}
