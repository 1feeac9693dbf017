/*
 * Wraps a CMO in a list view row, showing its name and choosing an icon index by the CMO's
 * concrete class.
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.WISite;
using Obrotro.CMI.WIExt.Cmo.PNASite;
using Obrotro.CMI.WIExt.Cmo.MCMSite;
using Obrotro.CMI.WIExt.Cmo.Group;

namespace Obrotro.CMI.WIExt.Cmo
{
    /// <summary>
    /// Holds a Cmo, used for list view construction
    /// </summary>
    public class CmoListViewItem : ListViewItem
    {
        private ICmo2 m_Cmo;

        internal CmoListViewItem(ICmo2 cmo)
        {
            m_Cmo = cmo;
            Text = m_Cmo.Name;

            // Checked in order and the first match wins; a CMO of none of these classes keeps the
            // default ImageIndex of -1, unlike CmoTreeViewNode, which falls back to 0.
            if (cmo is WISiteCmo)
            {
                ImageIndex = 1;
            }
            else if( cmo is PNASiteCmo )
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
        }

        public ICmo2 Cmo
        {
            get
            {
                return m_Cmo;
            }
        }
    }
}
