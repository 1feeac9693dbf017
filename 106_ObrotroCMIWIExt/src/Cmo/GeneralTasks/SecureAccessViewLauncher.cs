/*
 * Opens the Secure Access view when activated. Activate ignores its arguments and returns
 * SecureAccessView.Instance as the next task, where other tasks here return null.
 * SecureAccessEditPropertiesTask executes this launcher after each commit to bring that view back
 * up.
 */
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.Cmo.Site;

using Obrotro.CMI.WIExt.WIForms.SecureAccess;

using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    public class SecureAccessViewLauncher : AbstractSettingsTask
    {
        private static SecureAccessViewLauncher s_instance =
            new SecureAccessViewLauncher();
        #region ICmiTask Implementation

        public override ICmiTask Activate(
            object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            return SecureAccessView.Instance;
        }

        public override bool IsVisible(IConfigurable site)
        {
            // Visible only where the base settings task is visible and ShowICAOnlyTasks also
            // accepts the site.
            return base.IsVisible(site) && ShowICAOnlyTasks(site);
        }
        #endregion

        #region Support Decorator Properties

        public static SecureAccessViewLauncher Instance
        {
            get {return s_instance;}
        }
        #endregion

        private SecureAccessViewLauncher() : base(
            "$SecureAccessViewLauncher_Name",
            "$SecureAccessViewLauncher_Desc",
            new string[] {"$SecureAccess_Name"})
        {
            CommonTask = true;
            TaskPriority = 2165;
        }
    }
}
