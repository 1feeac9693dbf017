namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// A task that edits its objects in the console's property dialog: the console lets it add
    /// its pages, then asks it to commit or tells it the dialog was cancelled.
    /// </summary>
    public interface IPropertyEditTask : ICmiTask
    {
        void AddPropertyPages(IPropertyDialog editor, CollectionOfICmo theObjects, ICmiExtension extension, ICmiFramework2 framework);
        bool Commit(ICmiExtension extension, ICmiFramework2 framework);
        void CommitFailed(ICmiExtension extension, ICmiFramework2 framework);
        void CommitSucceeded(ICmiExtension extension, ICmiFramework2 framework);
        void DialogCanceled();
        /// <summary>The id of the page the dialog opens on; null for its first page.</summary>
        string StartingPageID { get; }
        /// <summary>How the dialog shows its tree of pages.</summary>
        ExpandPropertyPages ExpandedPages { get; }
    }

    /// <summary>
    /// A task the user can cancel while it runs; rollback tells whether its changes are undone.
    /// </summary>
    public interface ICancellable
    {
        void UserCancelled(bool rollback);
    }
}

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// Marks the view task that the console shows first when its object is selected.
    /// </summary>
    public interface IDefaultView
    {
    }
}
