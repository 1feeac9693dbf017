using System.Collections;
using System.Collections.Generic;

namespace Obrotro.CMI.PSE.Core.Classes.Discovery
{
    /// <summary>
    /// One node of the tree that farm discovery builds: the farm or a folder, the farm SDK object
    /// it stands for, its sub folders and the objects (servers, applications, or the whole server
    /// collection for the farm node) found in it.
    /// </summary>
    public class DiscoveryNode
    {
        private readonly NodeType m_type;
        private readonly string m_name;
        private object m_cpsObject;
        private readonly List<DiscoveryNode> m_subNodes = new List<DiscoveryNode>();
        private readonly ArrayList m_leafObjects = new ArrayList();

        private DiscoveryNode(NodeType type, string name)
        {
            m_type = type;
            m_name = name;
        }

        /// <summary>A node of the given type; name is its path within its tree ("/" for the farm).</summary>
        public static DiscoveryNode CreateNode(NodeType type, string name)
        {
            return new DiscoveryNode(type, name);
        }

        public NodeType Type
        {
            get { return m_type; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public object CpsObject
        {
            get { return m_cpsObject; }
            set { m_cpsObject = value; }
        }

        public IList<DiscoveryNode> SubNodes
        {
            get { return m_subNodes; }
        }

        /// <summary>In the order they were added. Application discovery runs on its own thread,
        /// so adding is locked.</summary>
        public IList LeafObjects
        {
            get { return m_leafObjects; }
        }

        public void AddSubNode(DiscoveryNode node)
        {
            lock (m_subNodes)
            {
                m_subNodes.Add(node);
            }
        }

        public void AddObject(object cpsObject)
        {
            lock (m_leafObjects)
            {
                m_leafObjects.Add(cpsObject);
            }
        }

        /// <summary>The first sub node of the given type, or null.</summary>
        public DiscoveryNode GetSubNode(NodeType type)
        {
            lock (m_subNodes)
            {
                return m_subNodes.Find(delegate(DiscoveryNode node) { return node.Type == type; });
            }
        }
    }
}
