namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// The columns of the resource list that can be sorted on.
    /// </summary>
    public enum SortListviewColumn
    {
        Name,
        Description,
        WorksOffline,
        Action
    }

    public enum SortOrder
    {
        Ascending,
        Descending
    }

    /// <summary>
    /// The action cell a resource shows: the button or progress state for its subscription.
    /// </summary>
    public enum ResourceCellStyle
    {
        Blank,
        Add,
        Adding,
        Added,
        Remove,
        Removing,
        Removed
    }

    /// <summary>
    /// What the main area shows: a store's resources, a playlist folder, or the start menu.
    /// </summary>
    public enum ViewType
    {
        Store,
        Playlist,
        StartMenu
    }

    /// <summary>
    /// How resources are laid out in the main area.
    /// </summary>
    public enum ViewStyleType
    {
        List,
        Icons
    }

    public enum StatusPanelViewType
    {
        Messages,
        Downloads
    }

    /// <summary>
    /// The Add-all control: hidden outside an unsearched Recommended list, disabled when nothing
    /// listed can be subscribed.
    /// </summary>
    public enum CanAddAllState
    {
        Hidden,
        Disabled,
        Enabled
    }
}
