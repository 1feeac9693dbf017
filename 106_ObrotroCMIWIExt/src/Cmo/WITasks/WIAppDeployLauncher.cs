/*
 * A launcher task for the client deployment view. Activate shows nothing and returns
 * WIClientDeployView.Instance as its result; every other task shown returns null. The static field
 * creates the single instance.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.CMI.CmiLib;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.Cmo.WITasks
{
    public class WIAppDeployLauncher : AbstractSettingsTask
    {
        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WIAppDeployLauncher() :
            base("$WI_ClientDeployViewLauncher_Name", "$WI_ClientDeployViewLauncher_Desc", new string[] { "$AppDeploy_Name" })
        {
            // Common task in the same "$AppDeploy_Name" group as WIAppTypeTask and
            // WIClientDeployTask.
            this.CommonTask = true;
            this.TaskPriority = 2135;
        }
        #endregion
        #region Override Activate Method...
        public override Obrotro.CMI.CmiInterface.ICmiTask Activate(Object context, Obrotro.CMI.CmiInterface.ICmiExtension extension, Obrotro.CMI.CmiInterface.CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, Obrotro.CMI.CmiInterface.ICmiFramework2 framework)
        {
            // All parameters are ignored, and every activation yields the same shared view
            // instance.
            return WIClientDeployView.Instance;
        }

        /// <summary>
        /// Static WIAppDeployLauncher instance
        /// </summary>
        private static WIAppDeployLauncher s_instance = new WIAppDeployLauncher();

        public static WIAppDeployLauncher Instance
        {
            get
            {
                return (s_instance);
            }
        }
        #endregion
    }
}
