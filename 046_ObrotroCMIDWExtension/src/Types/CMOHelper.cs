/*
 * Static helpers that find a farm's top level server folder and its tree node from selected CMOs,
 * reading the farm name out of each object's colon-separated global identifier.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension;

namespace Obrotro.CMI.DWExtension.Types
{
    public class CmoHelper
    {
        /// <summary>
        /// Private constructor to prevent instantiation
        /// </summary>
        CmoHelper()
        {
        }
        public static string GetFarmNameFromServerFolderGoid(ICmo cmo)
        {
            // Only an identifier with exactly three parts yields a farm name: for "x:farm1:y" this
            // returns "farm1", while "x:y" or an identifier with four parts returns an empty
            // string.
            string[] goids = cmo.GlobalObjectIdentifier.Split(new char[] {':'});

            if (goids.Length == 3)
            {
                return goids[1];
            }

            else return string.Empty;
        }

        /// <summary>
        /// Gets the top level ServerFolder Cmo associated with the given CMO.
        /// </summary>
        public static ICmo GetTopLevelServerCmoFromScopeCmos(CollectionOfICmo scopeCmos, DWCmiExtension extension)
        {
            if (scopeCmos != null && scopeCmos.Count != 0)
            {
                foreach (ICmo cmo in scopeCmos)
                {
                    // The first object whose identifier gives a non-empty farm name decides the
                    // result; later objects are not looked at.
                    string farmName = CmoHelper.GetFarmNameFromServerFolderGoid(cmo);

                    if (farmName != string.Empty)
                    {
                        return extension.GetTopLevelServerFolderCmoForFarm(farmName);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the CMO tree node for the top level ServerFolder Cmo
        /// </summary>
        public static CmoTreeNode GetTreeNodeForTopLevelServerFolderCmo(ICmo topLevelServerFolderCmo, DWCmiExtension extension)
        {
            if (topLevelServerFolderCmo != null)
            {

                CollectionOfCmoTreeNode cmoTreeNodes = extension.Framework.GetCmoTreeNodesForObject(topLevelServerFolderCmo);

                foreach (CmoTreeNode cmoTreeNode in cmoTreeNodes)
                {
                    // Of the tree nodes for the object, the first whose CMO name matches is
                    // returned; the result is null if none match or the input is null.
                    if (cmoTreeNode.Cmo.Name == topLevelServerFolderCmo.Name)
                        return cmoTreeNode;
                }
            }
            return null;
        }
    }
}
