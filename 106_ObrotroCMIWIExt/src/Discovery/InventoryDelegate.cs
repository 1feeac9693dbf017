/*
 * Callback types that act on one tree node, on a cmo collection, or on a node added under a root
 * along a path.
 */
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.Discovery
{
    public delegate void TreeNodeOperationDelegate(CmoTreeNode node);
    public delegate void CmoCollectionOperationDelegate(CollectionOfICmo cmos);
    public delegate void CmoTreeNodeAddedDelegate(CmoTreeNode node, CmoTreeNode rootNode, StringCollection path);
}
