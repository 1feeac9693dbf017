using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Discovery;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CpsSdk.Base;

namespace Obrotro.CMI.PSE.BaseClasses
{
    public abstract partial class FolderCmoBase<T, U>
    {
        /// <summary>
        /// Builds the cmos below this folder from the folder's discovery node: a subfolder for
        /// each sub node, discovered in turn, and a child for each object found in the folder.
        /// Their tree nodes are put under this folder's node, sorted. Returns false as soon as
        /// the user cancels; what was built until then stays.
        /// </summary>
        public bool Discover(DiscoveryNode discoveryNode, DiscoveryProgress progress)
        {
            if (discoveryNode == null)
                throw new System.ArgumentNullException("discoveryNode");
            if (progress == null)
                throw new System.ArgumentNullException("progress");

            foreach (DiscoveryNode subNode in discoveryNode.SubNodes)
            {
                if (progress.UserCancelDiscovery)
                    return false;

                IFolderCmo subfolder = CreateSubfolder((U)subNode.CpsObject);
                Node.AddChild(subfolder.Node);
                if (!subfolder.Discover(subNode, progress))
                    return false;
            }

            foreach (object cpsObject in discoveryNode.LeafObjects)
            {
                if (progress.UserCancelDiscovery)
                    return false;

                T cpsChild = cpsObject as T;
                if (cpsChild == null)
                    continue;

                IFolderChild child = CreateChild(cpsChild);
                Node.AddChild(child.Node);
            }

            Node.SortChildren(new NodeComparer());
            return true;
        }
    }
}
