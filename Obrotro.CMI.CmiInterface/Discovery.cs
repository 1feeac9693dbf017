using System;
using System.Collections.Specialized;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>Reports discovery progress, in percent.</summary>
    public delegate void DiscoveryProgressCallback(int percentComplete);

    /// <summary>Hands the console the objects found below a tree node.</summary>
    public delegate void DiscoveryCallback(CmoTreeNode parentNode, CmoTreeNode structuredNodes, CollectionOfICmo unstructuredCmos);

    /// <summary>Tells the console that discovery ended, with its error level and whether it was cancelled.</summary>
    public delegate void DiscoveryCompleteCallback(int errorLevel, bool cancelled);

    /// <summary>Tells the console that a view's menus and verbs changed.</summary>
    public delegate void MenuAndVerbsChangedCallback();

    /// <summary>Decides whether a tree node is left out.</summary>
    public delegate bool ExcludeCmoTreeNodeDelegate(CmoTreeNode node);
}

namespace Obrotro.CMI.CmiInterface.Discovery
{
    /// <summary>
    /// What a local discovery runs on: the product, the path below which to discover and the operation.
    /// </summary>
    public interface ILocalDiscoveryContext
    {
        string ProductLocalisedName { get; }
        StringCollection Path { get; }
        LocalDiscoveryOperations Operation { get; }
    }

    /// <summary>
    /// The console's callbacks for a local discovery.
    /// </summary>
    public interface ILocalDiscoveryCallbacks
    {
        DiscoveryProgressCallback DiscoveryProgressCallback { get; }
        DiscoveryCallback DiscoveryCallback { get; }
        DiscoveryCompleteCallback DiscoveryCompleteCallback { get; }
    }

    /// <summary>
    /// An extension that runs local discovery for a context the console gives.
    /// </summary>
    public interface IContextBasedDiscoveryHandler
    {
        bool StartContextBasedLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context);
        bool StartContextBasedFeatureLocalDiscovery(ILocalDiscoveryCallbacks callbacks, ILocalDiscoveryContext context);
        void LocalDiscoveryCompleted(ILocalDiscoveryContext context);
    }

    /// <summary>What a local discovery is run for.</summary>
    public enum LocalDiscoveryOperations
    {
        Discover,
        Add,
        Update,
        Delete
    }

    /// <summary>
    /// An extension whose local discovery the console runs when it starts.
    /// </summary>
    public interface IRunLocalDiscoveryOnStart
    {
    }

    /// <summary>
    /// An extension that needs the configuration tools discovery when the console starts.
    /// </summary>
    public interface IRequireConfigToolsDiscoveryOnStart
    {
    }
}
