using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// A task that an extension offers on its objects: the console lists it and runs it.
    /// </summary>
    public interface ICmiTask
    {
        string LocalisedName { get; }
        string LocalisedDescription { get; }
        string MenuLocationLocalisedName { get; }
        string MMCNewMenuName { get; }
        Image SmallIcon { get; }
        Image LargeIcon { get; }
        bool MultiSelectAllowed { get; }
        bool CommonTask { get; }
        int TaskPriority { get; }
        TaskType TaskType { get; }
        bool OpensInNewWindows { get; }
        ICannedSearch SearchQuery { get; }
        object SearchOperand { get; }

        /// <summary>Runs the task on the objects; returns a task to run next, or null.</summary>
        ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos);

        /// <summary>Creates the view the task shows in the console's result pane.</summary>
        UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos);
    }

    /// <summary>
    /// A task that is told the path of the objects it runs on and the console that runs it.
    /// </summary>
    public interface ICmiTask2 : ICmiTask
    {
        ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework);
    }

    /// <summary>
    /// A tool of an older console that an extension offers as a task.
    /// </summary>
    public interface ILegacyTool : ICmiTask
    {
    }

    /// <summary>
    /// A search that an extension offers; the console runs it over the objects in scope.
    /// </summary>
    public interface ICannedSearch
    {
        string Name { get; }
        int Priority { get; }
        SearchStatus Search(ISearchContext ctx, ICmiExtension extension);
    }

    /// <summary>
    /// An extension that searches its own objects.
    /// </summary>
    public interface ISearch
    {
        SearchStatus Search(ISearchContext ctx);
    }

    /// <summary>
    /// The objects a search starts from.
    /// </summary>
    public interface ISearchRoots : ICollection
    {
        /// <summary>Every root object of the search.</summary>
        ICollection GetRoots();

        /// <summary>The root objects that belong to the extension.</summary>
        ICollection GetRoots(ICmiExtension extension);
    }

    /// <summary>
    /// What the console hands a search: the search, the text to match and where to look.
    /// Services (e.g. <see cref="ISearchProgressService"/>) come from GetService.
    /// </summary>
    public interface ISearchContext : IServiceProvider
    {
        object TheSearch { get; }
        string TheMatchString { get; }
        ISearchRoots Roots { get; }
    }

    /// <summary>
    /// A search context that also tells the columns shown for a type.
    /// </summary>
    public interface ISearchContext2 : ISearchContext
    {
        StringCollection GetVisibleColumnsFor(string cmoTypeName);
    }

    /// <summary>
    /// Takes the objects a search finds; returns false when the search should stop.
    /// </summary>
    public interface ISearchProgressService
    {
        bool Update(CollectionOfICmo cmos);
    }


    /// <summary>
    /// A view of an extension that takes the console's refresh, print and delete commands.
    /// </summary>
    public interface IExtensionView
    {
        bool CanBeDeleted { get; set; }
        bool CanBePrinted { get; set; }
        bool CanBeRefreshed { get; set; }
        CollectionOfICmiTask ActionTasks { get; }
        void AddMenusAndVerbsChangeCallback(MenuAndVerbsChangedCallback menuChangeCallback);
        void OnCmosModified(CollectionOfICmo changedCmos, NotificationFlags notificationFlags);
        void OnDelete();
        void OnRefresh();
        void OnPrint();
    }

    /// <summary>
    /// A view that explains itself in on-screen help.
    /// </summary>
    public interface IAssistiveText
    {
        string OnScreenHelp { get; }
    }
}
