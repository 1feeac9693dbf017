using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// The console as its extensions see it: they register with it, tell it what changed,
    /// and ask it to run tasks, show help and messages.
    /// </summary>
    public interface ICmiFramework
    {
        void RegisterExtension(ICmiExtension extension);
        void UnRegisterExtension(ICmiExtension extension);

        /// <summary>The window that owns the console's dialogs while discovery runs.</summary>
        IWin32Window DiscoveryLock { get; }
        ToolTip ToolTip { get; }

        void ExecuteICmiTask(ICmiTask task);
        void NoteCmoChanged(ICmo cmo, NotificationFlags flags);
        void NoteCmosChanged(CollectionOfICmo cmos, NotificationFlags flags);

        CollectionOfCmoTreeNode GetCmoTreeNodesForObject(ICmo cmo);
        CollectionOfICmo GetCmosAssociatedWith(ICmo cmo);
        ICmiExtension GetExtensionInfoForCmo(ICmo cmo);
        IGlobalObject GetGlobalObject(string globalObjectIdentifier);
        void GetCmoIcons(CollectionOfICmo cmos, out Image smallIcon, out Image largeIcon);

        void ShowHelp(string topic);
        void ShowErrorMessageBox(string message, string caption, string details);
        void ShowErrorMessageBox(string message, string caption, MessageBoxIcon icon, string details, bool showDetails);
    }

    /// <summary>
    /// The console with discovery errors, the discovery of a subtree, alerts and legacy tools.
    /// </summary>
    public interface ICmiFramework2 : ICmiFramework
    {
        void AddDiscoveryError(string message, ErrorType errorType);
        void AddDiscoveryError(string message, string details, ErrorType errorType);
        void AddDiscoveryError(string message, StringCollection details, ErrorType errorType);

        /// <summary>Discovers the objects below the path again.</summary>
        void DiscoverCmoTree(StringCollection path);

        CollectionOfIAlertPrototype AllAvailableAlerts(IAlertScope alertScope);
        CollectionOfILegacyTool LegacyTools { get; }
    }

    /// <summary>
    /// The console with services, selection, navigation and refresh of views.
    /// </summary>
    public interface ICmiFramework3 : ICmiFramework2, IServiceProvider
    {
        event EventHandler InitialisationCompleted;
        event ActiveContentAddedEventHandler ActiveContentAdded;
        event EventHandler<PrefetchEventArgs> PrefetchCMOs;

        /// <summary>Invokes on the console's user interface thread.</summary>
        ISynchronizeInvoke UIThreadInvoker { get; }

        /// <summary>Every service of the type that the console or its extensions offer.</summary>
        ICollection GetServices(Type serviceType);

        CmoTreeNode GetCmoTreeNodeForPath(StringCollection path, string productGuid);
        void NavigateToPath(StringCollection path, ICmiTask task);
        void RefreshView(ICmo cmo, ICmiTask viewTask);

        ICmo SelectSingleObject(ICmiExtension extension, object context, CmoTreeNode root, CollectionOfICboType selectableTypes, CollectionOfICmo excluded);
        bool SelectDiscoveredCmos(object frameworkContext, ISelectedObject scope, Collection<string> cmoTypeNames, Collection<ISelectedObject> selection);
        Collection<ISelectedObject> GatherSelectionCandidates(Collection<string> cmoTypeNames);
        Collection<ISelectedObject> ExpandSelection(Collection<ISelectedObject> selection, Collection<string> cmoTypeNames, bool nodesInTree);
        Collection<ISelectedObject> RefreshSelection(Collection<ISelectedObject> selection, Collection<string> cmoTypeNames);
    }

    /// <summary>
    /// An object picked in the console's selection dialogs, named by its path of global object identifiers.
    /// </summary>
    public interface ISelectedObject
    {
        string Name { get; }
        string FullName { get; }
        StringCollection GoidPath { get; set; }
        string TypeName { get; }
        string TypeLocalisedName { get; }
        CollectionOfICmo Cmos { get; }
    }

    /// <summary>
    /// Tells extensions which objects the console is about to show, so they can fetch their data at once.
    /// </summary>
    public class PrefetchEventArgs : EventArgs
    {
        private readonly CollectionOfICmo m_cmos;
        private readonly StringCollection m_properties;

        public PrefetchEventArgs(CollectionOfICmo cmos, StringCollection properties)
        {
            m_cmos = cmos;
            m_properties = properties;
        }

        public CollectionOfICmo Cmos
        {
            get { return m_cmos; }
        }

        /// <summary>The properties that will be shown, e.g. the visible columns.</summary>
        public StringCollection Properties
        {
            get { return m_properties; }
        }
    }

    /// <summary>
    /// Tells extensions that the console added an active content host.
    /// </summary>
    public class ActiveContentAddedEventArgs : EventArgs
    {
        private readonly IActiveContentHost m_host;

        public ActiveContentAddedEventArgs(IActiveContentHost host)
        {
            m_host = host;
        }

        public IActiveContentHost Host
        {
            get { return m_host; }
        }
    }

    public delegate void ActiveContentAddedEventHandler(object sender, ActiveContentAddedEventArgs args);
}
