using System;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.DiscoveryManager
{
    /// <summary>
    /// Hands the discovery manager a node that a feature found, with the objects found beside it;
    /// cancel comes back true when the discovery was aborted.
    /// </summary>
    public delegate void FeatureDiscoveryCallback(CmoTreeNode node, CollectionOfICmo unstructuredCmos, out bool cancel);

    /// <summary>Hands the discovery manager the objects found below a product's node.</summary>
    public delegate void CrossProductDiscoveryCallback(CmoTreeNode parentNode, CmoTreeNode structuredNodes, CollectionOfICmo unstructuredCmos);

    /// <summary>
    /// What every discovery state does when the product it builds on changes under it.
    /// </summary>
    public interface ICommonDiscoveryState : IDisposable
    {
        /// <summary>
        /// Takes a node added below the top-level node: returns the state's object for it (an ICmo
        /// shown beside the product's nodes, or a CmoTreeNode placed below them) or null to ignore it.
        /// </summary>
        object AddCmoOrTreeNode(CmoTreeNode node, CmoTreeNode topLevelNode, StringCollection path);
        void ProcessAddedCmos(CollectionOfICmo cmos);
        void ProcessMovedCmos(CollectionOfICmo cmos);
        void DeleteStructuredCmos(CollectionOfICmo cmos);
        void DeleteUnstructuredCmos(CollectionOfICmo cmos);

        /// <summary>Holds back the state's own updates while a local discovery runs.</summary>
        void Pause();
        void Resume();
    }

    /// <summary>The state of one discovery of a feature extension.</summary>
    public interface IFeatureDiscoveryState : ICommonDiscoveryState
    {
        void Discover(FeatureDiscoveryCallback discoveryCallback, string productLocalisedName, CmoTreeNode cmoTree);
    }

    /// <summary>Makes the discovery states of a feature extension and is told which one is active.</summary>
    public interface IFeatureDiscoveryFactory
    {
        ICmiExtension2 CmiExtension { get; }
        IFeatureDiscoveryState CreateDiscoveryState();
        void SetDiscoveryState(IFeatureDiscoveryState activeState);
    }

    /// <summary>The state of one discovery of an extension that builds on several products.</summary>
    public interface ICrossProductDiscoveryState : ICommonDiscoveryState
    {
        void Discover(CrossProductDiscoveryCallback discoveryCallback, string productLocalisedName, CmoTreeNode cmoTree);
    }

    /// <summary>Makes the discovery states per product and is told which one is active for a product.</summary>
    public interface ICrossProductDiscoveryFactory
    {
        ICmiExtension2 CmiExtension { get; }
        ICrossProductDiscoveryState CreateDiscoveryState(string productGoid);
        void SetDiscoveryState(ICrossProductDiscoveryState activeState, string productGoid);
    }

    /// <summary>The state of one discovery of a product extension.</summary>
    public interface IProductDiscoveryState : IDisposable
    {
        void Discover(DiscoveryCallback discoveryCallback);
    }

    /// <summary>Makes the discovery states of a product extension and is told which one is active.</summary>
    public interface IProductDiscoveryFactory
    {
        ICmiExtension2 CmiExtension { get; }
        IProductDiscoveryState CreateDiscoveryState();
        void SetDiscoveryState(IProductDiscoveryState activeState);
    }

    /// <summary>A node to add, with the path of the node it goes below.</summary>
    public class PathTreeNodePair
    {
        private readonly CmoTreeNode m_node;
        private readonly StringCollection m_path;

        public PathTreeNodePair(CmoTreeNode node, StringCollection path)
        {
            m_node = node;
            m_path = path;
        }

        public CmoTreeNode Node { get { return m_node; } }
        public StringCollection Path { get { return m_path; } }
    }

    /// <summary>The path of a node to move and the path of the node it moves below.</summary>
    public class PathPair
    {
        private readonly StringCollection m_source;
        private readonly StringCollection m_destination;

        public PathPair(StringCollection source, StringCollection destination)
        {
            m_source = source;
            m_destination = destination;
        }

        public StringCollection Source { get { return m_source; } }
        public StringCollection Destination { get { return m_destination; } }
    }
}
