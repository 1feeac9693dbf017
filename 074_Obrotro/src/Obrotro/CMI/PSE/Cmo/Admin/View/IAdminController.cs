using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    /// <summary>
    /// Interface that is implemented by all Controller classes used in conjunction with the IAdminView.
    /// </summary>
    public interface IAdminController
    {
        /// <summary>
        /// Accepts the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        bool AcceptKey(char key);

        /// <summary>
        /// Copies to subfolder.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        void CopyToSubfolder(TreeNode treeNode);
    }
}
