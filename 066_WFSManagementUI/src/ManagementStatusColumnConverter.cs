/*
 * Chooses the template for a job-status cell: a 16×16 icon inside a grid, with the icon picked by
 * the JobStatus value. Each selector instance caches the loaded images by path and builds a new
 * sealed template on every call.
 */
namespace WFSManagementUI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Xceed.Wpf.DataGrid;
    using System.Windows.Controls.Primitives;
    using UIHelper;

    public class ManagementStatusColumnConverter : DataTemplateSelector
    {
        private ResourceDictionary dictionary = new ResourceDictionary();

        /// <summary>
        /// An item that is not a JobStatus, or a status with no case below, gets the Stopped icon.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = new DataTemplate();
            FrameworkElementFactory imageFactory = new FrameworkElementFactory(typeof(Image));
            
              

            string button_ImageSource = "images/Stopped.ico";

            ImageSource deployButtonImageSource;
            if (item != null && item is JobStatus)
            {
                JobStatus mgtStatus = (JobStatus)item;

                switch (mgtStatus)
                {
                    case JobStatus.Scheduled:
                        button_ImageSource = "images/JobScheduled.ico";
                        break;

                    case JobStatus.Deployed:
                        button_ImageSource = "images/DeployedJob.ico";
                        break;

                    case JobStatus.Disabled:
                        button_ImageSource = "images/DisableJob.ico";
                        break;

                    case JobStatus.Deleted:
                        button_ImageSource = "images/DeletedJob.ico";
                        break;

                    default:
                        break;
                }
            }

            // The cache is keyed by the image path, so each icon is loaded from embedded resources
            // at most once per selector instance.
            if (dictionary.Contains(button_ImageSource))
            {
                // if resource has already been cached
                deployButtonImageSource = (ImageSource)dictionary[button_ImageSource];
            }
            else
            {
                // load ImageSource from embedded resources
                deployButtonImageSource = UIHelper.ResourceHelper.LoadResource<ImageSource>(button_ImageSource);
                dictionary.Add(button_ImageSource, deployButtonImageSource);
            }



            // The fixed 16×16 size with Fill stretch scales every icon to the same size.
            imageFactory.SetValue(Image.HeightProperty, 16.0);
            imageFactory.SetValue(Image.WidthProperty, 16.0);
            imageFactory.SetValue(Image.StretchProperty, Stretch.Fill);
            imageFactory.SetValue(Image.StretchDirectionProperty, StretchDirection.Both);
            imageFactory.SetValue(Image.SourceProperty, deployButtonImageSource);
            
            FrameworkElementFactory gridFactory = new FrameworkElementFactory(typeof(Grid));
           
           
            gridFactory.AppendChild(imageFactory);
           
            template.VisualTree = gridFactory;
            // Sealing makes the template read-only before it is returned.
            template.Seal();

            return template;
        }
    }
}
