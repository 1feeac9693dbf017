using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.View;

using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// View task that hosts a SecureAccessPane for the selected site.
    /// </summary>
    public class SecureAccessView : AbstractViewTask
    {
        #region Overrides
        /// <summary>
        /// Create the appropriate Secure Access form based on the Configurable Cmo passed in.
        /// </summary>
        public override UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            IConfigurableCmo cmo = null;
            if (theCmos != null && theCmos.Count > 0)
            {
                // Only the first selected object is used; an empty selection, or one that is not
                // an IConfigurableCmo, passes null to the pane.
                cmo = theCmos[0] as IConfigurableCmo;
            }

            WIExtension wiExtension = extension as WIExtension;
            UserControl result = null;
            // Any extension other than WIExtension produces no control.
            if (wiExtension != null)
            {
                result = new SecureAccessPane(wiExtension.Framework, cmo);
            }
            
            return result;
        }
        #endregion

        #region Support Decorator Properties
        public static SecureAccessView Instance
        {
            get { return s_instance; }
        }
        #endregion

        #region Decorators
        /// <summary>
        /// Need to make sure that we are only running the task for supported configurables, in this
        /// case we are checking to make sure that we can retrieve a Configuration for the object
        /// </summary>
        public override bool IsVisible(IConfigurable configurable)
        {
            // The && evaluates in order, so Configuration is read only after the base check has
            // passed.
            return base.IsVisible(configurable) && configurable.Configuration != null
                && AbstractSettingsTask.ShowICAOnlyTasks(configurable);
        }
        #endregion

        #region Internal Static
        /// <summary>
        /// Single shared instance, also returned by SecureAccessViewLauncher.Activate.
        /// </summary>
        private static SecureAccessView s_instance = new SecureAccessView();

        private SecureAccessView() : base("$SecureAccessView_Name", "$SecureAccessView_Desc")
        {
            TaskPriority = 5295;
        }
        #endregion

    }
}
