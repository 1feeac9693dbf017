/*
 * Orders CmoTreeNode objects for sorting. Nodes whose Cmo counts as a collection come before all
 * other nodes, and within each group nodes are ordered by Cmo name. For example, a collection
 * named "Zeta" sorts before a non-collection named "Alpha".
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Core.Classes
{
    public class NodeComparer : IComparer
    {
        /// <summary>
        /// Both arguments must be non-null CmoTreeNode instances, otherwise an argument exception
        /// is thrown.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x == null)
            {
                throw new ArgumentNullException("x");
            }
            if (y == null)
            {
                throw new ArgumentNullException("y");
            }
            CmoTreeNode treeNodeX = x as CmoTreeNode;
            if (treeNodeX == null)
            {
                throw new ArgumentException("Must compare two CmoTreeNode objects", "x");
            }
            CmoTreeNode treeNodeY = y as CmoTreeNode;
            if (treeNodeY == null)
            {
                throw new ArgumentException("Must compare two CmoTreeNode objects", "y");
            }

            ICmo cmoX = treeNodeX.Cmo;
            ICmo cmoY = treeNodeY.Cmo;

            // A node counts as a collection if its CboType says so or if the runtime class of the
            // CboType object carries SortWithCollectionsAttribute, checked with inheritance.
            bool isCmoCollectionX = cmoX.CboType.IsCollection || cmoX.CboType.GetType().IsDefined(typeof(SortWithCollectionsAttribute), true);
            bool isCmoCollectionY = cmoY.CboType.IsCollection || cmoY.CboType.GetType().IsDefined(typeof(SortWithCollectionsAttribute), true);

            if (isCmoCollectionX == isCmoCollectionY)
            {
                // Two null names compare equal, and a null name on x sorts before a named y.
                if (cmoX.Name == null)
                {
                    if (cmoY.Name == null)
                    {
                        return 0;
                    }
                    return -1;
                }
                return cmoX.Name.CompareTo(cmoY.Name);
            }

            // Only reached when exactly one side is a collection, and that side goes first.
            if (isCmoCollectionX)
            {
                return -1;
            }
            return 1;
        }
    }

    /// <summary>
    /// Marks a CboType class whose nodes sort together with collections; subclasses inherit the
    /// mark.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited=true, AllowMultiple=false)]
    public sealed class SortWithCollectionsAttribute : Attribute
    {
    }
}
