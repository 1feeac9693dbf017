/*
 * Chooses a 16×16 status icon for a workflow grid cell. An int item is read as a WFStatus and
 * mapped to an image path. The image is loaded through ResourceHelper and cached by path in the
 * selector's dictionary, so each icon loads once per selector instance. Every call still builds
 * and seals a new template: a Grid holding one Image.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using DAL;
using UIHelper;

namespace WFSManagementUI
{
    public class WFStatusColumnConverter : DataTemplateSelector
    {
        private ResourceDictionary dictionary = new ResourceDictionary();
        
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            DataTemplate dt = new DataTemplate();
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(Grid));
            FrameworkElementFactory image = new FrameworkElementFactory(typeof(Image));
            // Default for null items, items that are not ints, and int values that match no case
            // below.
            string imageFile = "images/WorkflowReady16.png";

            if (item != null && item is int)
            {
                WFStatus status = (WFStatus)item;

                switch (status)
                {
                    case WFStatus.CheckedOut:
                        imageFile = "images/CheckOut.ico";
                        break;

                    case WFStatus.Disabled:
                        imageFile = "images/WorkflowDisabled16.ico";
                        break;

                    case WFStatus.NotCompiled:
                        imageFile = "images/NotCompiledWorkflow.ico";
                        break;

                    case WFStatus.Ready:
                        imageFile = "images/WorkflowReady16.png";
                        break;
                            
                }
            }
                
            ImageSource imageSource = null;
            // A cache miss loads the image and stores it, so later cells with the same status
            // reuse that ImageSource.
            if (dictionary.Contains(imageFile))
            {
                imageSource = (ImageSource)dictionary[imageFile];
            }
            else
            {
                imageSource = ResourceHelper.LoadResource<ImageSource>(imageFile);
                dictionary.Add(imageFile, imageSource);
            }

            image.SetValue(Image.HeightProperty, 16.0);     
            image.SetValue(Image.WidthProperty, 16.0);    
            // Fill in both directions stretches any source to exactly 16×16, so .ico and .png
            // icons line up.
            image.SetValue(Image.StretchProperty, Stretch.Fill);  
            image.SetValue(Image.StretchDirectionProperty, StretchDirection.Both);  
            image.SetValue(Image.SourceProperty, imageSource);
            panel.AppendChild(image);
            dt.VisualTree = panel;
            dt.Seal();
            return dt;
        }
    }

    
}
