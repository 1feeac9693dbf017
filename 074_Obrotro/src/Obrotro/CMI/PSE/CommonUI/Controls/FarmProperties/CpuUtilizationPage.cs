/*
 * Lets the user choose a CPU management level for either farm defaults or one server.
 * CanIncludePage shows the page only when the settings are editable and the edition supports it.
 * CreateBindings then ties three radio buttons to CpuManagementLevel, adding a use-farm-settings
 * header over the panel on server pages. It also hides the user-preferential option when the
 * farm's server is missing or too old.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    /// <summary>
    /// A class that represents the Cpu utilization page
    /// </summary>
    public partial class CpuUtilizationPage : UseFarmPageBase
    {
        public CpuUtilizationPage() : base("PSE:ServerDefault:Memory:CpuUtilization")
        {
            InitializeComponent();
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            
            // A model that does not implement IUseFarmSettings makes this cast throw
            // InvalidCastException instead of returning false.
            if (!((IUseFarmSettings)dataModel).CanEditSettings)
            {
                return false;
            }

            return LicensableFeature.CpuDllOptimisation.IsSupportedOn((ISupportEditionChecks)dataModel);
        }

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindingList = new DataSourceBindings(typeof(UseFarmSettingsPropertyModelBase));

            if (DataModel is ServerPropertyModel)
            {
                EnableFarmSettingHeader(bindingList, "UseFarmSettingsForCpuManagement", panel1);
            }

            // Buttons and values pair up by position: no management maps to NotSet, fair share to
            // Fair, and user preferential to UserPreferential.
            bindingList.Add("CpuManagementLevel", new RadioButton[] { u_rbNoCpuMgmt, u_rbFairShareCpuMgmt, u_rbUserPreferentialCpu }, CpsSdk.Common.CpuManagementLevel.NotSet, CpsSdk.Common.CpuManagementLevel.Fair, CpsSdk.Common.CpuManagementLevel.UserPreferential);

            // The option stays visible only when the edition supports it and the farm's server
            // passes the version check.
            u_rbUserPreferentialCpu.Visible = LicensableFeature.PreferentialCpuUtilization.IsSupportedOn((ISupportEditionChecks)DataModel) && !HideUserPreferentialCpuByDiscoveryServer(Farm);

            return bindingList;
        }

        private static bool HideUserPreferentialCpuByDiscoveryServer(FarmCmo farm)
        {
            CpsSdk.Server server = farm.ComServer;
            // The null test short-circuits, so ServerInfo is read only when a server exists.
            if (server == null || new Version(server.ServerInfo.Version) < LicensableFeature.PLT_50.Version)
            {
                return true;
            }
            return false;
        }

        private FarmCmo Farm
        {
            get
            {
                var serverPropertyModel = DataModel as ServerPropertyModel;
                // Any model that is not a ServerPropertyModel is cast to FarmPropertyModel, so
                // other model types throw here.
                return serverPropertyModel != null ? serverPropertyModel.Server.Farm : ((FarmPropertyModel) DataModel).Farm;
            }
        }
    }
}
