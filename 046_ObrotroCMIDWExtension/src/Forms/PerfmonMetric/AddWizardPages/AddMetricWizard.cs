using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Farm = Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Localisation;

using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Monitoring;

namespace Obrotro.CMI.DWExtension.Forms.PerfmonMetric.AddWizardPages
{
	/// <summary>
	/// Wizard that collects Performance Monitoring Metric information for monitoring profiles.
	/// </summary>
    public class AddMetricWizard : WizardDialog
    {
		#region Members

		#region Control Members
		private IContainer components;
        #endregion Control Members

        private AddMetric m_addMetricPage;
        private EditMetric m_editMetricPage;
        private DWCmiExtension m_extension;
        private bool m_confirmCancel = true;

		#endregion Members

		#region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        private AddMetricWizard() : base()
		{
			InitializeComponent();
		}

        public AddMetricWizard(
            ICmiFramework3 framework,
            MonitoringProfileCmoBase profile,
            Farm.Cmo farmCmo,
            object context) : 
            this()
        {
            // The page gets the wizard so it can close it on a connection failure.
            // IdentifySourceServer throws when the farm has no suitable server.
            m_addMetricPage = new AddMetric(IdentifySourceServer(farmCmo), context, profile, this);
            m_editMetricPage = new EditMetric(framework);

            this.EditorSize = EditorSize.Medium;
            this.ShowSteps = false;

            // The width follows the edit page plus 18 pixels, so that page fits.
            this.Size = new Size(m_editMetricPage.Width + 18, this.Height);
            this.Title = LocalisedString.Load("$AddPerfmonMetricWizardTitle");

            this.DescriptionPanelHeight = 90;
            
            // Page order matters: the metric is chosen first, then configured on the edit page.
            AddPage(m_addMetricPage);
            AddPage(m_editMetricPage);

            // Capture extension so we can use it to show help with.
            m_extension = farmCmo.Extension;
        }

		#endregion Constructors

        private Cmo IdentifySourceServer(Farm.Cmo farmCmo)
        {

            Cmo server;
            // The farm's connection server is preferred when it is known and is an RM server.
            // Otherwise the first RM server found is used.
            if (farmCmo.Extension.SdkConnectionService.IsNewFarmConnected(farmCmo.Name))
            {
                string connectionServer = farmCmo.Extension.SdkConnectionService.GetConnectionServerForNewFarm(farmCmo.Name);

                // Reads of the shared lookup collections are serialized through their SyncRoot
                // with any other code that locks it.
                lock (((ICollection)farmCmo.DiscoveredObjectsLookup.PseServers).SyncRoot)
                {
                    if (farmCmo.DiscoveredObjectsLookup.PseServers.ContainsKey(connectionServer))
                    {
                        server = farmCmo.DiscoveredObjectsLookup.PseServers[connectionServer];
                        if (server.IsRMServer)
                        {
                            return server;
                        }
                    }
                }
            }
            
            lock (((ICollection)farmCmo.DiscoveredObjectsLookup.RmServers).SyncRoot)
            {
                // just pull out the first server
                foreach (Cmo cmo in farmCmo.DiscoveredObjectsLookup.RmServers.Values)
                {
                    // Whichever server comes first in enumeration is used; no ordering is applied.
                    return cmo;
                }
            }

            // Reached only when no RM server is known for the farm.
            throw new InvalidOperationException("Unable to identify a suitable server to enumerate the metrics from");
        }
        internal bool WriteToMetricComObject(Obrotro.CpsSdk.MonitoringProfile profile)
        {           
            try
            {
                // There are two metrics arrays in use here - the one in the MonitoringProfileCmo
                // should be updated when the CMO for the profile is next being updated after we write
                // back the profile.

                // For WI 15080 - when not in an SE configuration the server or services can go missing.
                //
                // To resolve this issue, create a clone of the profile SDK object until we know that
                // We can write the values back properly.
                // If things fail, no need to reflect the profile issues in the CMO issues.

                Cursor.Current = Cursors.WaitCursor;

                Obrotro.CpsSdk.MonitoringProfile clonedProfileSdk = profile.Clone();
                //create a server performance metric object in the MonitoringProfile
                ServerPerformanceMetric metricComObject = m_addMetricPage.CreateMetricComObject(clonedProfileSdk);

                if (null == metricComObject)
                {
                    // Creation failed and has already been reported; nothing is saved.
                    return false;
                }

                // The edit page settings are written before Save, so the metric is stored fully
                // configured in a single save.
                m_editMetricPage.WriteToMetricComObject(metricComObject);

                try
                {
                    clonedProfileSdk.Save();
                }
                catch (Exception exception)
                {
                    m_extension.SDKErrorHandler.HandleSdkException(exception);
                    return false;
                }

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// Wizard Override. Called when navigating to the next page of the wizard.
        /// </summary>
        protected override void u_nextButton_Click(object sender, EventArgs e)
        {
            if (this.CurrentPage == m_addMetricPage )
            {
                // null means no objects were enumerated. The header is left unchanged and the base
                // navigation still runs.
                if (m_addMetricPage.SelectedPerfomanceCounter != null)
                {
                    // get the metric
                    string object_name = m_addMetricPage.SelectedPerfomanceCounter[0];
                    string counter_name = m_addMetricPage.SelectedPerfomanceCounter[1];
                    string instance_name = m_addMetricPage.SelectedPerfomanceCounter[2];
                    // An empty instance selects the description variant without an instance name.
                    if (instance_name == null || instance_name.Length == 0)
                    {
                        m_editMetricPage.WizardHeaderDescription = LocalisedString.Load(
                            "$ConfigurePerfMetricsDescriptionNoInstance", object_name, counter_name);
                    }
                    else
                    {
                        m_editMetricPage.WizardHeaderDescription = LocalisedString.Load(
                            "$ConfigurePerfMetricsDescription", object_name, counter_name, instance_name);
                    }
                }
            }
            // The base click runs after the edit page header has been set.
            base.u_nextButton_Click(sender, e);
        }

        public bool ShowCancelConfirmation
        {
            get
            {
                return m_confirmCancel;
            }
            set
            {
                m_confirmCancel = value;
            }
        }

        /// <summary>
        /// showing this part when we found we are not able to connect to the farm. 
        /// It will overwrite the original one from base class which pop up with a message confirming that the user really want to cancel.
        /// </summary>
        /// <returns></returns>
        protected override bool ConfirmCancel()
        {
            // AddMetric clears this on a connection failure, so its Close does not prompt the
            // user.
            if (!m_confirmCancel)  
            {
                return true;
            }
            else
            {
                return base.ConfirmCancel();
            }
        }

        #region overrides
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion overrides

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMetricWizard));
            this.SuspendLayout();
            // 
            // AddMetricWizard
            // 
            resources.ApplyResources(this, "$this");
            this.HeaderImage = Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.WizardGraphic.ServicesTopLeft;
            this.Name = "AddMetricWizard";
            this.ShowIcon = false;
            this.Tag = "";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AddMetricWizard_HelpRequested);
            this.ResumeLayout(false);

        }
        private void AddMetricWizard_HelpRequested(Object sender, HelpEventArgs hlpevent)
        {
            // m_extension is set only by the public constructor, as its last step.
            if (null != m_extension)
            {
                m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }
		#endregion
	}
}
