using System.Windows.Forms;

using Microsoft.Win32;
using System.Security.Cryptography;

namespace UITests.Support
{
    /// <summary>
    /// Describes the ways in which something in a Form can be incorrect
    /// Each category is something that can be individually ignored
    /// </summary>
    public enum IgnoreCategory
    {
        /// <summary>
        /// Values are explicit, so each category keeps its number. IgnoreCompletely, 0, is the
        /// default.
        /// </summary>
        IgnoreCompletely = 0,
        ResizableDialog = 1, 
        AcceptButton = 2,
        TabOrder = 3, 
        AccessibleName = 4,    
        CloseButton = 5,
        HotKey = 6,
        ButtonHotKey = 7
    }
}
