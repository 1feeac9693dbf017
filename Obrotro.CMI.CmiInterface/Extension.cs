using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using Obrotro.CMI.CmiInterface.Discovery;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// An extension of the console: the product it manages, its objects, tasks and searches,
    /// and the discovery that finds its objects.
    /// </summary>
    public interface ICmiExtension
    {
        Guid Guid { get; }
        WellKnownProductId ProductId { get; }
        string ProductLocalisedName { get; }
        string ProductFeatureLocalisedName { get; }
        int Priority { get; }
        Image SmallIcon { get; }
        Image LargeIcon { get; }
        Image SmallIcon16Colors { get; }
        Image LargeIcon16Colors { get; }
        bool Alerting { get; }

        /// <summary>The extension's own top object; the console sets it.</summary>
        ICmo ProductLevelExtensionCmo { get; set; }

        CollectionOfICeo CeoCollection { get; }
        CollectionOfCmoTreeNode StructuredCmoTreeNodes { get; }
        CollectionOfILegacyTool LegacyTools { get; }
        CollectionOfICannedSearch CannedSearches { get; }
        CollectionOfICboType CboTypes { get; }
        CollectionOfIActiveContentTask ActiveContentTasks { get; }

        /// <summary>Starts the extension with the console and the state it saved last time (null at the first start).</summary>
        void Initialise(ICmiFramework parent, Stream persistedStream);
        bool SavePersistentState(Stream persistedStream);

        bool StartDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallBack, DiscoveryCompleteCallback discoveryCompleteCallBack);
        bool StartFeatureDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, CmoTreeNode cmoTree);
        void DiscoveryCompleted(bool success);

        string GetLocalisedStringForID(string id);

        /// <summary>Adds the extension's tree nodes to the map from global object identifier to node.</summary>
        void GetCmoTreeNodes(IDictionary goidToTreeNodes);
        void UpdateCmos(CollectionOfICmo cmos);
    }

    /// <summary>
    /// An extension that also offers alerts, a discovery configuration wizard and local discovery.
    /// </summary>
    public interface ICmiExtension2 : ICmiExtension
    {
        string ExtensionLocalisedDescription { get; }
        bool DeserializedDataUpgraded { get; }

        CollectionOfIAlertPrototype AvailableAlerts(IAlertScope alertScope);

        bool RequiresDiscoveryConfiguration { get; }
        CollectionOfIWizardPage ConfigurationPages { get; }
        void SaveDiscoveryConfiguration();
        void CancelDiscoveryConfiguration();

        bool StartFeatureLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallBack, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallBack, string productLocalisedName, StringCollection path, CmoTreeNode cmoTree);
        bool StartLocalDiscovery(DiscoveryProgressCallback discoveryProgressCallback, DiscoveryCallback discoveryCallback, DiscoveryCompleteCallback discoveryCompleteCallback, StringCollection path);

        IDictionary GetSummaryInfo();
    }

    /// <summary>
    /// An extension that has its own help files.
    /// </summary>
    public interface IHelp
    {
    }

    /// <summary>
    /// An extension that supplies the text and images of its product's link in the console.
    /// </summary>
    public interface IExtensionSuppliedMarketing
    {
        string LocalisedName { get; }
        string[] LocalisedDescription { get; }
        string LinkName { get; }
        string LinkURL { get; }
        Image Icon16 { get; }
        Image Icon16LowRes { get; }
        Image Icon32 { get; }
        Image Icon32LowRes { get; }
        Image ProductImage { get; }
        Image ProductImageLowRes { get; }
    }

    /// <summary>
    /// A folder of monitoring profiles, as an extension hands it to another.
    /// </summary>
    public interface IMonitoringProfileFolder
    {
        string Name { get; }
        string FolderDN { get; }
        long FolderId { get; }
        System.Collections.Generic.List<IMonitoringProfileFolder> ChildNodes { get; }
        object GenericCall(object arg1, object arg2);
    }

    /// <summary>
    /// A service that lists the monitoring profile folders of a farm.
    /// </summary>
    public interface IMonitoringProfileFolderProvider
    {
        Guid ProviderExtensionsGuid { get; }
        System.Collections.Generic.List<IMonitoringProfileFolder> GetMonitoringProfileFolders(string farmName);
        object GenericCall(object arg1, object arg2);
    }

    /// <summary>
    /// A dialog that edits the permissions of a monitoring profile folder.
    /// </summary>
    public interface IPermissionsDialog
    {
        System.Windows.Forms.DialogResult ShowDialog();
        object GenericCall(object arg1, object arg2);
    }

    /// <summary>
    /// A service that makes permissions dialogs.
    /// </summary>
    public interface IPermissionsDialogProvider
    {
        Guid ProviderExtensionsGuid { get; }
        IPermissionsDialog GetPermissionsDialog(string farmName, IMonitoringProfileFolder monitoringProfileFolder);
    }
}
