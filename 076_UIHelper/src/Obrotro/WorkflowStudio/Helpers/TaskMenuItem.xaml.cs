/*
 * Builds WPF menu items for routed commands and copies them into context menus.
 * CreateNewMenuItemHelper stores the icon's resource path in Tag, and AddClonedItemToContextMenu
 * later reads that path back through LoadResource to build a new 16x16 icon for each clone.
 * PopulateContextMenu rebuilds a context menu from a mixed list: it clones menu items, adds
 * separators as they are, and bolds the item whose position among the menu items equals
 * defaultIndex. TaskMenuItem is a user control whose constructor only loads its XAML.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System.Windows.Media;


namespace Obrotro.WorkflowStudio.Helpers
{
    public partial class TaskMenuItem : UserControl
    {
        public TaskMenuItem()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }

    public class TaskHelpers
    {
        /// <summary>
        /// The private constructor means no instances can be made; every helper is static.
        /// </summary>
        private TaskHelpers()
        { 
        }

        public static MenuItem CreateNewMenuItemHelper(RoutedUICommand command, string imageURI, string tooltip)
        {
            MenuItem item = new MenuItem();

            item.Name = command.Name;
            item.Header = command.Text;

            // Both tooltip and imageURI must be non-null because both are read through Length, so
            // null throws NullReferenceException. An empty string means no tooltip or no icon.
            if (tooltip.Length > 0)
                item.ToolTip = tooltip;
            else
                item.ToolTip = null;

            item.Command = command;
            if (imageURI.Length > 0)
            {
                // The path kept in Tag is what AddClonedItemToContextMenu uses later to rebuild
                // the icon.
                item.Tag = imageURI;

                // Load icon resource for context menu item.
                Image image = new Image();
                image.Width = 16;
                image.Height = 16;
                image.Source = LoadResource<ImageSource>(imageURI);
                item.Icon = image;
            }
            return item;
        }

        /// <summary>
        /// Loads an application resource by relative or absolute URI and returns it as T. A
        /// resource that is neither XAML nor an image returns default(T).
        /// </summary>
        public static T LoadResource<T>(string path)
        {
            T ret = default(T);

            System.Windows.Resources.StreamResourceInfo sri = Application.GetResourceStream(new Uri(
                    path, UriKind.RelativeOrAbsolute));

            // ContentType decides the loader. A XAML resource is parsed and cast straight to T, so
            // T must match the XAML root object or the cast throws InvalidCastException. Any
            // content type containing "image", in any case, is decoded as a bitmap.
            if (sri.ContentType == "application/xaml+xml")
            {
                ret = (T)System.Windows.Markup.XamlReader.Load(sri.Stream);
            }
            else if (sri.ContentType.IndexOf("image", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                BitmapImage res = new BitmapImage();
                res.BeginInit();
                // OnLoad reads the whole image during EndInit, so the bitmap stays usable after
                // the stream is closed below.
                res.CacheOption = BitmapCacheOption.OnLoad;
                res.StreamSource = sri.Stream;
                res.EndInit();

                // For image resources, only ImageSource and Image are produced; any other T leaves
                // ret at default(T), which is null for a reference type.
                if (typeof(T) == typeof(ImageSource))
                {
                    ret = (T)(object)res;
                }
                else if (typeof(T) == typeof(Image))
                {
                    ret = (T)(object)new Image() { Source = res };
                }
            }

            // The stream is closed on both paths only after the object is built; XamlReader.Load
            // has read it in full by then.
            sri.Stream.Close();
            sri.Stream.Dispose();

            return ret;
        }

        // http://stackoverflow.com/questions/739614/make-a-copy-of-a-menuitem
        public static MenuItem CopyMenuItem(MenuItem menuItem)
        {
            // Copies Header, Command, ToolTip and Icon and recurses into children. Name, Tag,
            // CommandParameter and FontWeight are not carried over, and Icon is the same object
            // reference in both items.
            MenuItem newMenuItem = new MenuItem();
            newMenuItem.Header = menuItem.Header;
            newMenuItem.Command = menuItem.Command;
            newMenuItem.ToolTip = menuItem.ToolTip;
            newMenuItem.Icon =  menuItem.Icon;
            
            // Every child must be a MenuItem, because the foreach casts each entry; a Separator
            // child throws InvalidCastException.
            foreach (MenuItem subItem in menuItem.Items)
            {
                newMenuItem.Items.Add(CopyMenuItem(subItem));
            }
            return newMenuItem;
        }

        public static TaskControlMenuItem CopyMenuItemAsTaskControlMenuItem(MenuItem menuItem)
        {
            // Makes the same copy as CopyMenuItem, but the top item is a TaskControlMenuItem while
            // its children are copied as plain MenuItem instances.
            TaskControlMenuItem newMenuItem = new TaskControlMenuItem();
            newMenuItem.Header = menuItem.Header;
            newMenuItem.Command = menuItem.Command;
            newMenuItem.ToolTip = menuItem.ToolTip;
            newMenuItem.Icon = menuItem.Icon;

            foreach (MenuItem subItem in menuItem.Items)
            {
                newMenuItem.Items.Add(CopyMenuItem(subItem));
            }
            return newMenuItem;
        }

        /// <summary>
        /// Unlike CopyMenuItem, this also copies CommandParameter and rebuilds the icon from the
        /// path in Tag instead of sharing the Icon object, so each call yields its own Image
        /// element. Tag must hold a string resource path, as CreateNewMenuItemHelper sets it, or
        /// the cast throws.
        /// </summary>
        public static void AddClonedItemToContextMenu(ContextMenu contextMenu, MenuItem menuItem, bool defaultItem)
        {
            MenuItem cloneItem = new MenuItem();
            cloneItem.Header = menuItem.Header;
            cloneItem.ToolTip = menuItem.ToolTip;
            cloneItem.Command = menuItem.Command;
            if (defaultItem == true)
            {
                cloneItem.FontWeight = FontWeights.Bold;
            }
            cloneItem.CommandParameter = menuItem.CommandParameter;
            if (menuItem.Tag != null)
            {
                // Load icon resource for context menu item.
                Image image = new Image();
                image.Width = 16;
                image.Height = 16;
                image.Source = LoadResource<ImageSource>((string)menuItem.Tag);
                cloneItem.Icon = image;
            }
            contextMenu.Items.Add(cloneItem);
        }


        public static void PopulateContextMenu(
            ContextMenu contextMenu, 
            ObservableCollection<object> menuItems, int defaultIndex)
        {
            // Clearing first means each call replaces the menu's contents instead of appending to
            // them.
            contextMenu.Items.Clear();
            int itemIndex = 0;
            // itemIndex counts only MenuItem entries, so separators do not shift the default. For
            // example, with [Open, Separator, Delete] and defaultIndex 1, Delete is bolded. A
            // negative or too-large defaultIndex bolds nothing.
            foreach (object item in menuItems)
            {
                if (item is MenuItem)
                {
                    MenuItem menuItem = (MenuItem)item;
                    bool defaultItem = false;
                    if (defaultIndex == itemIndex)
                    {
                        defaultItem = true;
                    }
                    AddClonedItemToContextMenu(contextMenu, menuItem, defaultItem);

                    itemIndex++;
                }
                else if (item is Separator)
                {
                    Separator sep = (Separator)item;
                    // Separators are added as the same instance, not cloned, and entries of any
                    // other type are skipped.
                    contextMenu.Items.Add(sep);
                }


            }
        }

    }

}
