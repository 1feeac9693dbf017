/*
 * Chooses the tree template for playlist categories: an empty name selects DazzleFolderTemplate,
 * and any other name, null included, selects DazzleSubFolderTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Dazzle.AppMonitor.WpfUi
{
    public class PlaylistTemplateSelector : DataTemplateSelector
    {
        
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            PlaylistCategory category = item as PlaylistCategory;
            if (category != null)
            {
                if (category.Name == "")
                {
                    // Dazzle folder
                    return DazzleFolderTemplate;
                }
                else
                {
                    // custom playlist
                    return DazzleSubFolderTemplate;
                }
            }
            // For anything that is not a PlaylistCategory, returning null leaves the choice of
            // template to WPF's usual lookup.
            return null; // defaults to Dazzle Category template
        }

        public DataTemplate DazzleFolderTemplate { get; set; }
        public DataTemplate DazzleSubFolderTemplate { get; set; } 
    }
}
