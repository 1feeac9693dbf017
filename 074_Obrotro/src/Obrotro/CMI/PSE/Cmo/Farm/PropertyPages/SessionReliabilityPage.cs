using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    public partial class SessionReliabilityPage : BaseClasses.ValidatingPageBase
    {
        /// <summary>
        /// Initializes a new instance of the SessionReliabilityPage class.  
        /// </summary>
        public SessionReliabilityPage()
            : base("PSE:FarmWide:SessionReliability")
        {
            // Controls must exist before the controller can register them.
            InitializeComponent();

            CreateUIController();

            u_infoIcon.Image = ResIcon.GetCachedImage(IconId.Warning, IconType.CategoryIcon, IconColorDepth.High);
        }

        /// <summary>
        /// Create and initialize the UIController. 
        /// </summary>
        private void CreateUIController()
        {
            // UIController is a media to control the state of the controls in the form.
            m_uiController = new UIController();
            // Checking the box enables the port and timeout fields and their labels. Unchecking
            // disables them.
            m_uiController.Add(u_cbViewSessions, EnableChildrenWhen.Checked).Add(u_lblPortNumber).Add(u_portNumber).Add(u_lblKeepSessionActive).Add(u_keepSessionsActive);
            
            // Runs after all Add calls so the initial enabled state follows the checkbox.
            m_uiController.InitializeController();
        }

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(FarmPropertyModel));

            bindings.Add("SessionReliabilityEnabled", u_cbViewSessions, "Checked");

            // The designer limits the port to 1–65535 with a default of 2598. The timeout is
            // capped at 999999999 with a default of 300.
            bindings.Add("SessionReliabilityPort", u_portNumber);
            // Any text change marks the page dirty.
            u_portNumber.TextChanged += SetDirty;

            bindings.Add("SessionReliabilityTimeout", u_keepSessionsActive);
            u_keepSessionsActive.TextChanged += SetDirty;
     
            return bindings;
        }

        private void SetDirty(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Check to see if the current page is applicable for this dataModel
        /// </summary>
        /// <param name="dataModel">Data Model</param>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (null == dataModel)
            {
                throw new ArgumentNullException("dataModel");
            }

            // Throws InvalidCastException if the model does not implement IUseFarmSettings.
            return ((IUseFarmSettings)dataModel).CanEditSettings;
        }

    }
}
