/*
 * Wraps a CMO in a tree node, showing its name and choosing an icon index by the CMO's concrete
 * class. The shared classes get the same indexes as in CmoListViewItem, and PNA client
 * configurations get one more.
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.CMI.WIExt.Cmo.PNASite;
using Obrotro.CMI.WIExt.Cmo.WISite;
using Obrotro.CMI.WIExt.Cmo.MCMSite;

namespace Obrotro.CMI.WIExt.Cmo
{
    /// <summary>
    /// Holds a Cmo, used for tree view construction
    /// </summary>
    public class CmoTreeViewNode : TreeNode
    {
        private ICmo m_Cmo;

        internal CmoTreeViewNode(ICmo cmo)
        {
            m_Cmo = cmo;
            this.Text = cmo.Name;

            // Checked in order and the first match wins; any other CMO class gets index 0.
            if (cmo is WISiteCmo)
            {
                ImageIndex = 1;
            }
            else if (cmo is PNASiteCmo)
            {
                ImageIndex = 2;
            }
            else if (cmo is MCMSiteCmo)
            {
                ImageIndex = 3;
            }
            else if (cmo is GroupCmo)
            {
                ImageIndex = 4;
            }
            else if (cmo is PNAClientConfigCmo)
            {
                ImageIndex = 7;
            }
            else
            {
                ImageIndex = 0;
            }

            // Selected and unselected states use the same index, so selecting the node does not
            // change its icon.
            SelectedImageIndex = ImageIndex;
        }

        public ICmo Cmo
        {
            get
            {
                return m_Cmo;
            }
        }
    }
}
