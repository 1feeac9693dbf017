using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    /// <summary>
    /// This page is used for setting parameters related to HealthCheck/Remediation.
    /// </summary>
    public class FarmHCAPage : ValidatingPageBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FarmHCAPage()
            : base("PSE:Farmwide:FarmHCAPage")
        {
            InitializeComponent();
        }

        /// <summary>
        /// Whether the page can be contained by the particular datamodel.
        /// </summary>
        /// <param name="dataModel"></param>
        /// <returns></returns>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // The rights check comes before the licence check. The cast requires the model to
            // implement IUseFarmSettings.
            if (!((IUseFarmSettings)dataModel).CanEditSettings)
            {
                // if you don't have rights to edit the values, you shouldn't see this page
                return false;
            }

            // The cast requires the model to implement ISupportEditionChecks.
            return LicensableFeature.HealthCheckAgent.IsSupportedOn((ISupportEditionChecks)dataModel);
        }

        /// <summary>
        /// Create databindings
        /// </summary>
        /// <returns></returns>
        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(FarmPropertyModel));

            bindings.Add("HCAPercentMaxOfflineServers", u_MaxPercentServers);
            // The label is computed once here for the bound value, then again on every text
            // change.
            u_MaxPercentServers.TextChanged += new EventHandler(u_MaxPercentServers_TextChanged);
            UpdateTextLabel();

            return bindings;
        }

        //pressing an up/down or manually typing will fire the TextChanged event
        void u_MaxPercentServers_TextChanged(object sender, EventArgs e)
        {
            UpdateTextLabel();
            IsDirty = true; //this need to be here in order for the value to get another set through the binding
        }
        
        /// <summary>
        /// Calculate and update the subtext that displays the number of offline machines
        /// </summary>
        private void UpdateTextLabel()
        {
            // The cast requires the page's model to be a FarmPropertyModel.
            FarmPropertyModel farmPropertyModel = (FarmPropertyModel)DataModel;

            //the user-provided percentage
            float dPercentage = ((float)u_MaxPercentServers.Value) / 100;

            //the number of servers in the farm
            float dServerCount = farmPropertyModel.ServerCount;

            //the number of servers we'll allow to be down
            float dProduct = dPercentage * dServerCount;

            //we give the user a "1" if the product is below 1
            if (dProduct < 1)
                dProduct = 1;

            //give the formatted string to the subscriber
            labelOfflineServerCount.UText = strings.Format("HMRServersOffline", Math.Floor(dProduct));
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            } 
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FarmHCAPage));
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_MaxPercentServers = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.labelOfflineServerCount = new Obrotro.WinFormsControls.Forms.TLabel();
            this.strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_MaxPercentServers)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label3.MultiLine = true;
            this.label3.Name = "label3";
            this.label3.TruncatedToolTipText = null;
            this.label3.UnTruncatedToolTipText = null;
            // 
            // u_MaxPercentServers
            // 
            resources.ApplyResources(this.u_MaxPercentServers, "u_MaxPercentServers");
            this.u_MaxPercentServers.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.u_MaxPercentServers.Name = "u_MaxPercentServers";
            this.u_MaxPercentServers.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // labelOfflineServerCount
            // 
            this.labelOfflineServerCount.AccessibleName = null;
            resources.ApplyResources(this.labelOfflineServerCount, "labelOfflineServerCount");
            this.labelOfflineServerCount.BackColor = System.Drawing.SystemColors.Control;
            this.labelOfflineServerCount.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelOfflineServerCount.Name = "labelOfflineServerCount";
            this.labelOfflineServerCount.TruncatedToolTipText = null;
            this.labelOfflineServerCount.UnTruncatedToolTipText = null;
            // 
            // strings
            // 
            this.strings["HMRServersOffline"] = resources.GetString("HMRServersOffline");
            // 
            // FarmHCAPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.labelOfflineServerCount);
            this.Controls.Add(this.u_MaxPercentServers);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            resources.ApplyResources(this, "$this");
            this.Name = "FarmHCAPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_MaxPercentServers)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Member Variables

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label4;
        private Obrotro.WinFormsControls.Forms.TLabel label3;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_MaxPercentServers;
        private Obrotro.WinFormsControls.Forms.TLabel labelOfflineServerCount;

        /// <summary>
        /// This string dictionary provides format \ interpolation for strings represnting english words
        /// </summary>
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary strings;

        #endregion //Member Variables
    }
}
