/*
 * A view task that shows client deployment for a site. CreateViewControl builds a
 * ClientDeploymentView from the extension's framework and the first selected object. IsVisible
 * also requires the site to have a configuration. The static field creates the single shared
 * instance.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;

using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.View;

namespace Obrotro.CMI.WIExt.Cmo.WITasks
{
    public class WIClientDeployView : AbstractViewTask
    {
        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WIClientDeployView() : base("$WI_ClientDeployView_Name", "$WI_ClientDeployView_Desc")
        {
            this.TaskPriority = 5285;
        }

        #endregion
        
        #region overriden methods ...
        public override UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            IConfigurableCmo site = null;
            
            // A null or empty selection, or a first object that is not an IConfigurableCmo, leaves
            // site null, and that null is still passed to the view.
            if (theCmos != null && theCmos.Count > 0)
            {
                site = theCmos[0] as IConfigurableCmo;
            }

            WIExtension wiextension = extension as WIExtension;
            UserControl control = null;

            // For any extension that is not a WIExtension, no control is built and null is
            // returned.
            if (wiextension != null)
            {
                control = new ClientDeploymentView(wiextension.Framework, site);
            }

            return (control);
        }

        public override Boolean IsVisible(IConfigurable configurable)
        {
            // A null Configuration hides the view even when the base check passes.
            return base.IsVisible(configurable) &&
                configurable.Configuration != null;
        }
        #endregion

        #region  Singleton instance ...
        /// <summary>
        /// Static WIClientDeployView instance
        /// </summary>
        private static WIClientDeployView s_instance = new WIClientDeployView();

        public static WIClientDeployView Instance
        {
            get
            {
                return (s_instance);
            }
        }
        
        #endregion
    }
}
