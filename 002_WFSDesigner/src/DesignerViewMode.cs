namespace WFSDesigner
{
    /// <summary>
    /// How the designer window shows a workflow: Edit (the start mode), View (read-only, panes
    /// and toolbar hidden) or NoSavesAllowed (edit layout, nothing saved back). The management
    /// window's Normal and Modal name the edit mode.
    /// </summary>
    public enum DesignerViewMode
    {
        Edit = 0,
        View,
        NoSavesAllowed,
        Normal = Edit,
        Modal = Edit,
    }

    /// <summary>
    /// Manage lists the saved snippets for export and delete; Paste picks one to paste.
    /// </summary>
    public enum ManageSnippetsWindowMode
    {
        Manage,
        Paste,
    }
}
