/*
 * Property page, registered under the id PSE:VirtualIP, for a server's virtual IP settings. Four
 * check boxes are bound to same-named properties of ServerPropertyModel, and the configured ranges
 * are listed in a sortable list view. The constructor builds the controls, then wires enable rules
 * between the check boxes, then attaches column sorting. CanIncludePage shows the page only when
 * the model allows editing settings and the virtual IP feature is supported for it.
 */
namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
	using System;
	using System.Windows.Forms;

	using Obrotro.CMI.PSE.BaseClasses;
	using Obrotro.CMI.PSE.Core.Classes;
	using Obrotro.CMI.PSE.Core.Classes.Binding;
	using Obrotro.CMI.PSE.Core.Classes.UIController;
	using Obrotro.CMI.PSE.CommonUI.Controls;
	using Obrotro.CMI.PSE.Interfaces;
	using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
	using Obrotro.CMI.PSE.Utils;

	public class VirtualIPPage : ValidatingPageBase
	{
		#region constructors

		public VirtualIPPage() : 
				base("PSE:VirtualIP")
		{

			InitializeComponent();

			InitializeUIController();

		    ListViewColumnSorter.Attach(u_ranges);
		}

		#endregion


		#region IPropertyPage members

		public override bool CanIncludePage(IDataModel dataModel)
		{
			if (dataModel == null)
				throw new ArgumentNullException("dataModel");

			// A model that does not implement IUseFarmSettings makes this cast throw
			// InvalidCastException; a null model was already rejected above.
			IUseFarmSettings model = (IUseFarmSettings) dataModel;
			if (!model.CanEditSettings)
				return false;

			return Utils.LicensableFeature.VirtualIPAddress.IsSupportedOn(dataModel);
		}

		#endregion

		#region helper methods

		private void InitializeUIController()
		{
			UIController cnr = new UIController();
			// Checking u_enableVip enables u_useFarm. The second rule enables u_enableLogging only
			// while u_useFarm is unchecked, so per-server logging is editable only when farm
			// settings are not used.
			cnr.Add(u_enableVip, EnableChildrenWhen.CheckBoxIsChecked). 
				Add(u_useFarm);

			cnr.Add(u_useFarm, EnableChildrenWhen.CheckBoxIsNotChecked). 
				Add(u_enableLogging);

			cnr.InitializeController();
		}

		#endregion

		#region Base overrides

		protected override DataSourceBindings CreateBindings()
		{
			// The DataModel is cast to ServerPropertyModel, which is the type the bindings are
			// declared for and the source of the ranges.
			ServerPropertyModel model = (ServerPropertyModel) DataModel;
			DataSourceBindings bindings = new DataSourceBindings(typeof(ServerPropertyModel));
			bindings.Add("EnableVIPForServer", u_enableVip, "Checked");
			bindings.Add("VirtualLoopbackEnabled", u_enableLoopback, "Checked");
			bindings.Add("UseFarmSettingsForVirtualIPLogging", u_useFarm, "Checked");
			bindings.Add("VirtualIPLoggingEnabled", u_enableLogging, "Checked");

			using (ListViewUpdateHelper.CreateInstance(this.u_ranges))
			{
				foreach(VirtualIPRange vipRange in model.VipRanges)
				{
					// Each row holds start, end and subnet mask, in the order of the three column
					// headers.
					String[] values = {vipRange.Start.ToString(), vipRange.End.ToString(), vipRange.SubnetMask.ToString()};
					ListViewItem item = new ListViewItem(values);
					u_ranges.Items.Add(item);
				}
			}
			// With no ranges, the enable box is greyed out. For example, zero VipRanges leaves
			// u_enableVip disabled even if its bound value is true.
			u_enableVip.Enabled = (u_ranges.Items.Count > 0);
			return bindings;
		}


		#endregion

		#region dispose / windows generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualIPPage));
			this.u_enableVip = new System.Windows.Forms.CheckBox();
			this.u_tabelLabel = new System.Windows.Forms.Label();
			this.u_ranges = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.u_enableLogging = new System.Windows.Forms.CheckBox();
			this.u_useFarm = new System.Windows.Forms.CheckBox();
			this.u_enableLoopback = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// u_enableVip
			// 
			resources.ApplyResources(this.u_enableVip, "u_enableVip");
			this.u_enableVip.Name = "u_enableVip";
			this.u_enableVip.UseVisualStyleBackColor = true;
			// 
			// u_tabelLabel
			// 
			resources.ApplyResources(this.u_tabelLabel, "u_tabelLabel");
			this.u_tabelLabel.Name = "u_tabelLabel";
			// 
			// u_ranges
			// 
			resources.ApplyResources(this.u_ranges, "u_ranges");
			this.u_ranges.AllowColumnReorder = true;
			this.u_ranges.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this.u_ranges.FullRowSelect = true;
			this.u_ranges.MultiSelect = false;
			this.u_ranges.Name = "u_ranges";
			this.u_ranges.UseCompatibleStateImageBehavior = false;
			this.u_ranges.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// u_enableLogging
			// 
			resources.ApplyResources(this.u_enableLogging, "u_enableLogging");
			this.u_enableLogging.MaximumSize = new System.Drawing.Size(395, 34);
			this.u_enableLogging.Name = "u_enableLogging";
			this.u_enableLogging.UseVisualStyleBackColor = true;
			// 
			// u_useFarm
			// 
			resources.ApplyResources(this.u_useFarm, "u_useFarm");
			this.u_useFarm.Name = "u_useFarm";
			this.u_useFarm.UseVisualStyleBackColor = true;
			// 
			// u_enableLoopback
			// 
			resources.ApplyResources(this.u_enableLoopback, "u_enableLoopback");
			this.u_enableLoopback.Name = "u_enableLoopback";
			this.u_enableLoopback.UseVisualStyleBackColor = true;
			// 
			// VirtualIPPage
			// 
			this.Controls.Add(this.u_enableLogging);
			this.Controls.Add(this.u_useFarm);
			this.Controls.Add(this.u_enableLoopback);
			this.Controls.Add(this.u_tabelLabel);
			this.Controls.Add(this.u_enableVip);
			this.Controls.Add(this.u_ranges);
			this.Name = "VirtualIPPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

		#region Private datamembers

		#region Designer Datamembers
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox u_enableVip;
		private System.Windows.Forms.Label u_tabelLabel;
		private System.Windows.Forms.ListView u_ranges;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
        private CheckBox u_useFarm;
        private CheckBox u_enableLogging;
        private CheckBox u_enableLoopback;

		#endregion

		#endregion

	}

}
