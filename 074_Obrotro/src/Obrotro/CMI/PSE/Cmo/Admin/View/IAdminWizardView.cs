using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Cmo.Admin.Model;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    /// <summary>
    /// Interface that is implemented by AdminWizardView.
    /// </summary>
    /// <seealso cref="IAdminView"/>
    /// <seealso cref="AdminWizardView"/>
    [SuppressMessage("Microsoft.Usage", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")] // All implementing view controls perform handling of Dispose method.
    public interface IAdminWizardView : IAdminView
    {
        /// <summary>
        /// Method that updates the view with the current version of the IAdminWizardModel.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="model">The model.</param>
        void Act(IWin32Window window, IAdminWizardModel model);

        /// <summary>
        /// Sets a value indicating whether [enable next button].
        /// </summary>
        /// <value><c>true</c> if [enable next button]; otherwise, <c>false</c>.</value>
        bool EnableNextButton
        {
            // Set-only, so the Next button state is pushed into the view and cannot be read back
            // through this interface. The decision to enable Next is made outside the view.
            set;
        }
    }
}
