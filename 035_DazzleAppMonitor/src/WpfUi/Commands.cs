/*
 * Declares the routed commands of the picker window as static instances, so markup and code refer
 * to the very same objects. It also declares the object that the Subscribe command carries. Each
 * RoutedUICommand is built from its display text, a name and this class as its owner type. Whether
 * a command can run, and what it does, is decided wherever it is bound.
 */
using System.Windows;
using System.Windows.Input;
using Dazzle.Model;

namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// The commands of the picker window; its CommandBindings carry out each one.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// The first argument is the text shown on buttons and menu items, and the second is the
        /// command's Name, which here always equals the field name.
        /// </summary>
        public static readonly RoutedUICommand Subscribe = new RoutedUICommand("Add", "Subscribe", typeof(Commands));
        public static readonly RoutedUICommand SubscribeAll = new RoutedUICommand("Add all", "SubscribeAll", typeof(Commands));
        public static readonly RoutedUICommand UnSubscribe = new RoutedUICommand("Remove", "UnSubscribe", typeof(Commands));
        public static readonly RoutedUICommand ClearSearch = new RoutedUICommand("Clear search", "ClearSearch", typeof(Commands));
        public static readonly RoutedUICommand AddPlaylist = new RoutedUICommand("New folder", "AddPlaylist", typeof(Commands));
        public static readonly RoutedUICommand EditPlaylist = new RoutedUICommand("Rename folder", "EditPlaylist", typeof(Commands));
        public static readonly RoutedUICommand RemovePlaylist = new RoutedUICommand("Delete folder", "RemovePlaylist", typeof(Commands));
        /// <summary>
        /// CancelDownload and DownloadErrorCancel share the text Cancel but are distinct commands,
        /// so a binding to one never handles the other.
        /// </summary>
        public static readonly RoutedUICommand CancelDownload = new RoutedUICommand("Cancel", "CancelDownload", typeof(Commands));
        public static readonly RoutedUICommand Help = new RoutedUICommand("Help", "Help", typeof(Commands));
        public static readonly RoutedUICommand Refresh = new RoutedUICommand("Refresh", "Refresh", typeof(Commands));
        public static readonly RoutedUICommand SortColumn = new RoutedUICommand("Sort", "SortColumn", typeof(Commands));
        public static readonly RoutedUICommand MoveResource = new RoutedUICommand("Move", "MoveResource", typeof(Commands));
        public static readonly RoutedUICommand DownloadErrorCancel = new RoutedUICommand("Cancel", "DownloadErrorCancel", typeof(Commands));
        public static readonly RoutedUICommand DownloadErrorRetry = new RoutedUICommand("Retry", "DownloadErrorRetry", typeof(Commands));
    }

    /// <summary>
    /// The parameter of the Subscribe command: the resource, and the element its icon flies from.
    /// </summary>
    public class SubscribeAction
    {
        /// <summary>
        /// Both fields are public and set by whoever raises the command, and neither is checked for
        /// null here.
        /// </summary>
        public IResource Resource;
        public FrameworkElement Container;
    }
}
