/*
 * Sorts tree nodes whose CMOs are either configurable sites or PNA client configurations. Clients
 * come before every site and sort among themselves by name. Sites sort by type rank (WI, then MCM,
 * then PNA), then non-groups before groups, then by name. Any other pairing, or an argument that
 * is not a CmoTreeNode, throws ArgumentException, so a list sorted with this comparer must hold
 * only these two kinds of node.
 */
using System;
using System.Collections;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Cmo.WISite;
using Obrotro.CMI.WIExt.Cmo.MCMSite;
using Obrotro.CMI.WIExt.Cmo.PNASite;

namespace Obrotro.CMI.WIExt.Cmo
{
    /// <summary>
    /// Orders site and client configuration tree nodes.
    /// </summary>
    internal class ConfigurableSiteComparer : IComparer
    {
        // Ways of comparing site type
        private static ArrayList c_SiteTypeOrdering;

        //
        // IComparer
        //

        public int Compare(object x, object y)
        {
            int result;

            CmoTreeNode leftNode = x as CmoTreeNode;
            CmoTreeNode rightNode = y as CmoTreeNode;

            // Both arguments must be CmoTreeNode; null or any other type fails the as casts and
            // reaches the final throw.
            if (leftNode != null && rightNode != null)
            {
                IConfigurableCmo leftSite = leftNode.Cmo as IConfigurableCmo;
                IConfigurableCmo rightSite = rightNode.Cmo as IConfigurableCmo;

                PNAClientConfigCmo leftClient = leftNode.Cmo as PNAClientConfigCmo;
                PNAClientConfigCmo rightClient = rightNode.Cmo as PNAClientConfigCmo;

                // The site test runs first, so a CMO that matched both casts would be handled as a
                // site.
                if (leftSite != null)
                {
                    if (rightSite != null)
                    {
                        result = CompareConfigurableSites(leftSite, rightSite);

                    }
                    else if (rightClient != null)
                    {
                        // Put client above all sites 
                        result = 1;
                    }
                    else
                    {
                        throw new ArgumentException("Can't compare site with unknown");
                    }
                }
                else if (leftClient != null)
                {
                    // Clients will only be at top level so compare to right

                    if (rightClient != null)
                    {
                        // String.CompareTo is culture-sensitive, so client order follows the
                        // current culture's rules.
                        result = leftClient.Name.CompareTo(rightClient.Name);
                    }
                    else if (rightSite != null)
                    {
                        // Put client above all sites
                        result = -1;
                    }
                    else
                    {
                        throw new ArgumentException("Can't compare client with unknown");
                    }
                }
                else
                {
                    throw new ArgumentException("Not comparable Cmos");
                }
            }
            else
            {
                throw new ArgumentException("Not an ICmo");
            }

            return result;
        }

        public static int CompareConfigurableSites(
            IConfigurableCmo x,
            IConfigurableCmo y
            )
        {
            // Built lazily on first use; a site type's position in this list is its rank.
            if (c_SiteTypeOrdering == null)
            {
                c_SiteTypeOrdering = new ArrayList();
                c_SiteTypeOrdering.Add(SiteType.WI);
                c_SiteTypeOrdering.Add(SiteType.MCM);
                c_SiteTypeOrdering.Add(SiteType.PNA);
            }

            // IndexOf gives -1 for a type not in the list, so such a site sorts ahead of WI sites;
            // for example, MCM against PNA gives ranks 1 and 2, so the result is -1.
            int xTypeRank = c_SiteTypeOrdering.IndexOf(x.Type);
            int yTypeRank = c_SiteTypeOrdering.IndexOf(y.Type);

            int result = xTypeRank.CompareTo(yTypeRank);

            // Then order by whether the site is a group
            if (result == 0)
            {
                bool xIsGroup = x is Cmo.Group.GroupCmo;
                bool yIsGroup = y is Cmo.Group.GroupCmo;

                // false sorts before true, so a plain site comes before a group of the same type.
                result = xIsGroup.CompareTo(yIsGroup);
            }

            // Then compare by name
            if (result == 0)
            {
                result = x.Name.CompareTo(y.Name);
            }

            return result;
        }
    }
}
