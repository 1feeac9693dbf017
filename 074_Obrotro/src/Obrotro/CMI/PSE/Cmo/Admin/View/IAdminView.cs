using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    /// <summary>
    /// An interface that is implemented by all Admin views.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")] // All implementing view controls perform handling of Dispose method.
    public interface IAdminView : IDisposable
    {
        /// <summary>
        /// Gets or sets the priv type.
        /// </summary>
        /// <value>The type of the priv.</value>
        Obrotro.CpsSdk.Common.PrivilegeType PrivType
        {
            // Written with its full namespace, so the type stays
            // Obrotro.CpsSdk.Common.PrivilegeType even if another PrivilegeType comes into scope.
            get;
            set;
        }
    }
}
