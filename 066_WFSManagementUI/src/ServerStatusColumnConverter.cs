/*
 * Picks the icon template for a server status cell: a 16x16 image inside a Grid. A boxed boolean
 * true shows the server icon. False, null or any non-boolean item shows the folder icon. Loaded
 * images are cached in a ResourceDictionary per selector instance, so each resource is loaded at
 * most once, while a new sealed template is built on every call.
 */
namespace WFSManagementUI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.IO.Packaging;
    using System.Windows.Resources;

    using UIHelper;

    public class ServerStatusColumnConverter : System.Windows.Controls.DataTemplateSelector
    {
        #region Private Members
        /// <summary>
        /// Cache of loaded images, keyed by resource path such as "images/Server.ico".
        /// </summary>
        ResourceDictionary dictionary = new ResourceDictionary();
        #endregion

        #region Public Methods

        public override DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            DataTemplate template = new DataTemplate();
            FrameworkElementFactory gridFactory = new FrameworkElementFactory(typeof(Grid));
            FrameworkElementFactory image = new FrameworkElementFactory(typeof(System.Windows.Controls.Image));

            string resourceName = "images/TreeOpenFolder.png";
            if (item != null && item is System.Boolean)
            {
                bool start = (bool)item;
                if (start == true)
                {
                    resourceName = "images/Server.ico";
                }
            }

            ImageSource source;
            // A cache hit skips reloading the resource; on a miss the image is loaded once and
            // stored under its path.
            if (dictionary.Contains(resourceName))
            {
                source = (ImageSource)dictionary[resourceName];
            }
            else
            {
                source = UIHelper.ResourceHelper.LoadResource<ImageSource>(resourceName);
                dictionary.Add(resourceName, source);
            }

            image.SetValue(FrameworkElement.HeightProperty, 16.0);
            image.SetValue(FrameworkElement.WidthProperty, 16.0);
            image.SetValue(System.Windows.Controls.Image.StretchProperty, System.Windows.Media.Stretch.Fill);
            image.SetValue(System.Windows.Controls.Image.StretchDirectionProperty, StretchDirection.Both);
            image.SetValue(System.Windows.Controls.Image.SourceProperty, source);
            gridFactory.AppendChild(image);

            template.VisualTree = gridFactory;
            // Sealing makes the template read-only before it is handed to WPF.
            template.Seal();
            return template; ;
        }
        #endregion
    }
}
