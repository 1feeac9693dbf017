/*
 * Orders tree nodes by their displayed text, case-insensitively under the current culture, and
 * treats a null node as empty text so it sorts first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Cmo.Admin
{
    public class TreeNodeComparer : IComparer<TreeNode>
    {
        #region Properties
        public int Compare(TreeNode x, TreeNode y)
        {
            return String.Compare(x == null ? String.Empty : x.Text,
                y == null ? String.Empty : y.Text,
                StringComparison.CurrentCultureIgnoreCase);
        }
        #endregion
    }
}
