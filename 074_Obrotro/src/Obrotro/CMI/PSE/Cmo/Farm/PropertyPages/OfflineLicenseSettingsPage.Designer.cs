using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.CommonUI;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Utils;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
	public class OfflineLicenseSettingsPage : ValidatingPageBase
	{
        private System.ComponentModel.IContainer components;
        private Obrotro.WinFormsControls.Forms.TLabel periodInfoLbl;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown licensePeriod;
        private System.Windows.Forms.Label periodLbl;
        private Core.CommonUI.Controls.StringDictionary strings;

        public OfflineLicenseSettingsPage()
            : base("PSE:OfflineAccess:OfflineLicenseSettingsPage")
		{
            InitializeComponent();

		}

        protected override DataSourceBindings CreateBindings()
        {
            DataSourceBindings bindings = new DataSourceBindings(typeof(FarmPropertyModel));
            
            bindings.Add("OfflineLicensePeriod", this.licensePeriod);
            this.licensePeriod.TextChanged += new EventHandler(this.SetDirty);

            FarmPropertyModel model = (FarmPropertyModel)DataModel;
            if (!model.LicenseServerOk)
            {
                throw new PseException(
                    Core.ServiceManager.Services.ResString.GetGlobal("$Exception_LicenseServerUnreachable") );
            }

            this.periodLbl.Text = strings.Format("EnterLicensePeriod", model.OfflineLicensePeriodMin, model.OfflineLicensePeriodMax);
            this.licensePeriod.AccessibleName = strings.Format("EnterLicensePeriodAccessibleName", model.OfflineLicensePeriodMin, model.OfflineLicensePeriodMax);

            this.licensePeriod.Minimum = model.OfflineLicensePeriodMin;
            this.licensePeriod.Maximum = model.OfflineLicensePeriodMax;

            return bindings;
        }

        void SetDirty(object sender, EventArgs e)
        {
            this.IsDirty = true;
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            if (dataModel == null) throw new ArgumentNullException("dataModel");
            if (!((IUseFarmSettings)dataModel).CanEditSettings)
                return false;

            return Utils.LicensableFeature.ApplicationStreaming.IsSupportedOn(dataModel);
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfflineLicenseSettingsPage));
            this.licensePeriod = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.periodLbl = new System.Windows.Forms.Label();
            this.periodInfoLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.strings = new Core.CommonUI.Controls.StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licensePeriod)).BeginInit();
            this.SuspendLayout();
            // 
            // licensePeriod
            // 
            resources.ApplyResources(this.licensePeriod, "licensePeriod");
            this.licensePeriod.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.licensePeriod.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.licensePeriod.Name = "licensePeriod";
            this.licensePeriod.Value = new decimal(new int[] {
            21,
            0,
            0,
            0});
            // 
            // periodLbl
            // 
            resources.ApplyResources(this.periodLbl, "periodLbl");
            this.periodLbl.Name = "periodLbl";
            // 
            // periodInfoLbl
            // 
            this.periodInfoLbl.AccessibleName = null;
            resources.ApplyResources(this.periodInfoLbl, "periodInfoLbl");
            this.periodInfoLbl.BackColor = System.Drawing.SystemColors.Control;
            this.periodInfoLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.periodInfoLbl.MultiLine = true;
            this.periodInfoLbl.Name = "periodInfoLbl";
            this.periodInfoLbl.TruncatedToolTipText = null;
            this.periodInfoLbl.UnTruncatedToolTipText = null;
            // 
            // Strings
            // 
            this.strings["EnterLicensePeriod"] = resources.GetString("EnterLicensePeriod");
            this.strings["EnterLicensePeriodAccessibleName"] = resources.GetString("EnterLicensePeriodAccessibleName");
            // 
            // OfflineLicenseSettingsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.licensePeriod);
            this.Controls.Add(this.periodLbl);
            this.Controls.Add(this.periodInfoLbl);
            this.Name = "OfflineLicenseSettingsPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licensePeriod)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
