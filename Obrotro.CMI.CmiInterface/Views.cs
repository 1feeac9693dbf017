using System;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// The console's property dialog that an extension fills with pages.
    /// </summary>
    public interface IPropertyDialog
    {
        void AddPage(Control page);
        void AddPage(string parentPageId, Control page);
        void AddCategoryPage(string parentPageId, string pageId, string title, string description);
        bool ContainsPage(string pageId);
        event EventHandler Closed;
    }

    /// <summary>
    /// A page of a wizard the console shows for an extension.
    /// </summary>
    public interface IWizardPage
    {
        /// <summary>Whether the wizard disposes of the page when it closes.</summary>
        bool DisposeOnClose { get; set; }
    }

    /// <summary>
    /// The columns of a view, as the console saves them with the view.
    /// </summary>
    public interface IColumnConfig
    {
    }

    /// <summary>
    /// The columns that a view shows, and how it sorts them.
    /// </summary>
    public interface IColumnConfigSettings
    {
        CollectionOfIColumnConfigItem Items { get; }
        void SetSorting(int primaryColumn, int secondaryColumn, SortOrder order);
    }

    /// <summary>
    /// One column of a view.
    /// </summary>
    public interface IColumnConfigItem : ICloneable
    {
        string PropertyName { get; }
        int ColumnIndex { get; set; }
        int Width { get; set; }
        bool Default { get; }
    }

    /// <summary>
    /// How the console's object explorer control shows its objects.
    /// </summary>
    public enum ICmoExplorerView
    {
        List,
        Small,
        SmallIcon,
        IconView,
        Graphical,
        ModernTaskView,
        CmoExplorerViewItemsOnly
    }
}

namespace Obrotro.CMI.CmiInterface.Advanced
{
    /// <summary>
    /// A column whose data is costly to fetch, so the console asks before showing it.
    /// </summary>
    public interface IExpensiveColumn
    {
        bool ExpensiveData { get; }
    }
}
