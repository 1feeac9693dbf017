using System;
using System.Collections;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;

namespace Obrotro.CMI.DWExtension.SortComparers
{
    /// <summary class="public">
    /// Sort comparer that compares monitoring profiles and monitoring profile folders.
    /// Causes monitoring profile folders to sort to the top and monitoring profiles
    /// to be sorted alphabetically.
    /// </summary>
    public class MpfAndMpComparer : IComparer 
    {
        /// <summary>Singleton Constructor</summary>
        private MpfAndMpComparer()
        {
        }

        /// <summary class="public">Gets instance of MpfAndMpComparer.</summary>
        public static MpfAndMpComparer Instance
        {
            get { return s_instance; }
        }

        /// <summary class="public">Compares this monitoring config model object to another.</summary>
        /// <param name="x">A node</param>
        /// <param name="y">A node</param>
        /// <returns>-1 if the first node's name is less than the second, 0 if they're equal, 1 if the first name is greater than the second.</returns>
        public int Compare(object x, object y)
        {
            // Anything that is not a CmoTreeNode, including null, is treated as null. A null first
            // argument sorts first, even when both arguments are null.
            CmoTreeNode nodeX = x as CmoTreeNode;
            CmoTreeNode nodeY = y as CmoTreeNode;

            // handle null's
            if (nodeX == null)
                return -1;
            if (nodeY == null)
                return 1;
            
            // force the monitoring profile folders to the top
            if (nodeX.Cmo is MonitoringProfileCmo && nodeY.Cmo is MonitoringProfileFolderCmo)
                return 1;
            else if (nodeX.Cmo is MonitoringProfileFolderCmo && nodeY.Cmo is MonitoringProfileCmo)
                return -1;

            // comparison both are monitoring profiles or both are monitoring profile folders - make the comparison by name
            return nodeX.Cmo.Name.CompareTo(nodeY.Cmo.Name);
        }

        /// <summary class="private">Singleton instance of MpfAndMpComparer.</summary>
        private static MpfAndMpComparer s_instance = new MpfAndMpComparer();
    }
}
