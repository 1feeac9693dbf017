namespace WFSManagementUI
{
    /// <summary>
    /// A result view of the centre pane: the main window activates it when it is shown and
    /// deactivates it when another takes its place; RefreshView shows the given data (null
    /// reloads what it shows).
    /// </summary>
    public interface IView
    {
        string Title { get; set; }

        void Activate();

        void Deactivate();

        void Delete();

        void RefreshView(object data);
    }
}
